/*
 * Sends PJL commands to a printer, at the address read from its basic property "IP", that delete,
 * save or set access-control data: PINs, card-authentication entries, default access control,
 * print policy, authentication modes and the Kakin server ID and log-full mode. Each method fills
 * a command template (a field of the class) with its argument and passes it to
 * PJLInfoGetter.GetPJLInfo. A null or empty reply is taken as a failed exchange and raised as
 * GaiaException "JA_WSCONNECTERR". Overloads taking an IComPjlSender first call ResetResponse on
 * it and then send through that sender. The Save methods join the caller's attributes into one
 * quoted command, then read the allowed values back and attach them to those same attribute
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        /// <summary>
        /// Static readonly, so the language allows it to be assigned only in its initializer or in
        /// a static constructor.
        /// </summary>
        private static readonly string RESTRICTION_SET_PACK_NUM;
        private static readonly string RESTRICTION_SET_PACK_NUM_NAME_PW;

        /// <summary>
        /// PINの削除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="id">PINのID</param>
        public void DeletePin(IPrinter printer, String id)
        {
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // The id is passed as a format argument and goes wherever deletePinCommand places {0}.
            // For example, a template containing {0} with id "12" sends that template with "12" in
            // its place.
            String r = PJLInfoGetter.GetPJLInfo(ip, String.Format(deletePinCommand, id), false);
            // Every device call in this class is checked the same way. Null and "" both count as
            // no reply, and any other non-empty text counts as success.
            if (String.IsNullOrEmpty(r))
            {
                // Every failure in this class is reported with the same code, error and level, so
                // callers cannot tell from the exception which command failed.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        #region CardAuthenticate

        /// <summary>
        /// CAPM LOGIN NAME削除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="id"></param>
        public void DeleteCapmLoginName(IPrinter printer, String id)
        {
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // Same delete pattern as DeletePin, using the login-name template. Only the template
            // differs among the four card-authentication deletes.
            String r = PJLInfoGetter.GetPJLInfo(ip, String.Format(deleteCapmLoginNameCommand, id), false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }

        }

        /// <summary>
        /// CAPM APPLICATION削除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="id"></param>
        public void DeleteCapmApplication(IPrinter printer, String id)
        {
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // The id fills the application delete template. A failed reply is handled exactly as
            // in the other deletes.
            String r = PJLInfoGetter.GetPJLInfo(ip, String.Format(deleteCapmApplicationCommand, id), false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }

        }

        /// <summary>
        /// CAPM DOCUMENT削除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="id"></param>
        public void DeleteCapmDocument(IPrinter printer, String id)
        {
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // The id fills the document delete template before the command is sent.
            String r = PJLInfoGetter.GetPJLInfo(ip, String.Format(deleteCapmDocumentCommand, id), false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }

        }

        /// <summary>
        /// CAPM HOSTNAME削除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="id"></param>
        public void DeleteCapmHostName(IPrinter printer, String id)
        {
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // The id fills the host-name delete template before the command is sent.
            String r = PJLInfoGetter.GetPJLInfo(ip, String.Format(deleteCapmHostNameCommand, id), false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }

        }

        #endregion CardAuthenticate

        /// <summary>
        /// DefaultAccessControlの削除
        /// </summary>
        /// <param name="printer"></param>
        public void DeleteDefaultAccessControl(IPrinter printer)
        {
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // The command is sent unchanged because this delete has no id argument.
            String r = PJLInfoGetter.GetPJLInfo(ip, deleteDefaultAccessControlCommand, false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// DefaultAccessControlの削除
        /// </summary>
        /// <param name="printer"></param>
        public void DeleteDefaultAccessControl(IComPjlSender sender,IPrinter printer)
        {
            // Runs before the command is sent through the same sender, so the reply checked below
            // is read after the reset.
            sender.ResetResponse();
            //データクリア
            String ip = printer.GetBasicProperty("IP");
            // This overload sends through the caller's sender instead of the ip-only call used by
            // the overload above.
            String r = PJLInfoGetter.GetPJLInfo(sender, ip, deleteDefaultAccessControlCommand, false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// PINに指定された属性情報を保存する
        /// </summary>
        /// <param name="id">PIN ID</param>
        /// <param name="attributes">格納する属性情報</param>
        public void SavePin(String id, ref List<Attribute> attributes, IPrinter printer)
        {
            // Saving comes first. If it throws, the possible values below are never fetched and
            // the caller's attributes are left as they were.
            SaveWithCommand(String.Format(setAllPinAttributeCommand, id), printer.GetBasicProperty("IP"), attributes);

            // A second device query, made only after the save succeeded, builds a map from
            // attribute name to its allowed values.
            Dictionary<String, List<String>> possiblevalues = InitPinPossibleAttributes(printer.GetBasicProperty("IP"));
            // The list passed by ref is never replaced. Only its elements change, so the caller
            // sees PossibleValues set on the objects it passed in.
            foreach (Attribute a in attributes)
            {
                // Attributes whose names are missing from the map are skipped, and so keep their
                // current PossibleValues.
                if (possiblevalues.ContainsKey(a.Name))
                {
                    List<String> list = possiblevalues[a.Name];
                    // A null entry in the map also leaves the attribute untouched, so earlier
                    // values are never replaced by null.
                    if (list != null)
                    {
                        a.PossibleValues = list;
                    }
                }
            }
        }

        #region CardAuthenticate

        /// <summary>
        /// Card Authenticate Protocol Module APPLICATION属性情報の保存
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmApplication(String name, ref List<Attribute> attributes, IPrinter printer)
        {
            // The name fills the application template. The attributes are then appended to it as
            // one quoted, space-separated list by SaveWithCommand.
            SaveWithCommand(String.Format(setAllCapmApplicationAttributeCommand, name), printer.GetBasicProperty("IP"), attributes);

            // Fetched only after the save succeeded, as in SavePin.
            Dictionary<String, List<String>> possiblevalues = InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP"));

            foreach (Attribute a in attributes)
            {
                // Unlike SavePin, there is no ContainsKey check here, so the indexer throws
                // KeyNotFoundException when an attribute name is not in the map. The same holds
                // for the other three card-authentication saves.
                List<String> list = possiblevalues[a.Name];

                // A null list leaves the attribute's current PossibleValues in place.
                if (list != null)
                {
                    a.PossibleValues = list;
                }
            }
        }

        /// <summary>
        /// Card Authenticate Protocol Module DOCUMENT属性情報の保存
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmDocument(String name, ref List<Attribute> attributes, IPrinter printer)
        {
            // Same save-then-refresh sequence as SaveCapmApplication, using the document template
            // and its own possible-values query.
            SaveWithCommand(String.Format(setAllCapmDocumentAttributeCommand, name), printer.GetBasicProperty("IP"), attributes);

            Dictionary<String, List<String>> possiblevalues = InitCapmDocumentPossibleAttributes(printer.GetBasicProperty("IP"));

            foreach (Attribute a in attributes)
            {
                // Throws KeyNotFoundException for an attribute name that is not in the map.
                List<String> list = possiblevalues[a.Name];

                if (list != null)
                {
                    a.PossibleValues = list;
                }
            }
        }

        /// <summary>
        /// Card Authenticate Protocol Module HOST NAME属性情報の保存
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmHostName(String name, ref List<Attribute> attributes, IPrinter printer)
        {
            // Same sequence as the other card-authentication saves, using the host-name template.
            SaveWithCommand(String.Format(setAllCapmHostNameAttributeCommand, name), printer.GetBasicProperty("IP"), attributes);

            Dictionary<String, List<String>> possiblevalues = InitCapmHostNamePossibleAttributes(printer.GetBasicProperty("IP"));

            foreach (Attribute a in attributes)
            {
                // Throws KeyNotFoundException for an attribute name that is not in the map.
                List<String> list = possiblevalues[a.Name];

                if (list != null)
                {
                    a.PossibleValues = list;
                }
            }
        }

        /// <summary>
        /// Card Authenticate Protocol Module LOGIN NAME属性情報の保存
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmLoginName(String name, ref List<Attribute> attributes, IPrinter printer)
        {
            // Same sequence as the other card-authentication saves, using the login-name template.
            SaveWithCommand(String.Format(setAllCapmLoginNameAttributeCommand, name), printer.GetBasicProperty("IP"), attributes);

            Dictionary<String, List<String>> possiblevalues = InitCapmLoginNamePossibleAttributes(printer.GetBasicProperty("IP"));
            foreach (Attribute a in attributes)
            {
                // Throws KeyNotFoundException for an attribute name that is not in the map.
                List<String> list = possiblevalues[a.Name];
                if (list != null)
                {
                    a.PossibleValues = list;
                }
            }
        }

        #endregion CardAuthenticate

        /// <summary>
        /// Shared by every Save method. It turns an already formatted command prefix and the
        /// attributes into one command and sends it.
        /// </summary>
        private static void SaveWithCommand(String command, String ip, IEnumerable<Attribute> attributes)
        {
            // The opening quote is added here. Each attribute's ToString output follows it, in
            // enumeration order.
            String c = command + "\"";
            foreach (Attribute a in attributes)
            {
                // Each step appends the attribute's text plus one space. With command X and
                // attributes printing "A=1" and "B=2", c becomes X"A=1 B=2 after the loop.
                c = String.Format("{0}{1}", c, a + " ");
            }
            // Removes the final character, which is the trailing space: X"A=1 B=2 becomes X"A=1
            // B=2. With no attributes, the removed character is the opening quote, and the result
            // after the next line is X".
            c = c.Substring(0, c.Length - 1);
            // Closes the quoted list, giving X"A=1 B=2" in the example above.
            c += "\"";

            // As in the delete and set methods, a null or empty device reply raises
            // JA_WSCONNECTERR.
            String r = PJLInfoGetter.GetPJLInfo(ip, c, false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// 印刷ポリシーの設定
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="policy"></param>
        public void SetPrintPolicy(IPrinter printer, PrintPolicy policy)
        {
            String ip = printer.GetBasicProperty("IP");
            // The two branches test different enum values, so at most one command is sent. A value
            // that is neither ON nor OFF sends nothing and throws nothing.
            if (policy.Equals(PrintPolicy.ON))
            {
                // ON sends the fixed on-command, which has no format arguments.
                String r = PJLInfoGetter.GetPJLInfo(ip, setPrintPolicyOnCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            // Checked even after the ON branch ran, but one value cannot equal both members.
            if (policy.Equals(PrintPolicy.OFF))
            {
                // For example, policy OFF skips the first branch and sends
                // setPrintPolicyOffCommand here.
                String r = PJLInfoGetter.GetPJLInfo(ip, setPrintPolicyOffCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }

        /// <summary>
        /// Sender-based variant of SetPrintPolicy with the same branching. A value other than ON or
        /// OFF still resets the sender but sends no command.
        /// </summary>
        public void SetPrintPolicy(IComPjlSender sender, IPrinter printer, PrintPolicy policy)
        {
            // The reset happens before the policy is checked, so it occurs even when no command
            // follows.
            sender.ResetResponse();
            String ip = printer.GetBasicProperty("IP");
            if (policy.Equals(PrintPolicy.ON))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setPrintPolicyOnCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            if (policy.Equals(PrintPolicy.OFF))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setPrintPolicyOffCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }

        /// <summary>
        /// DefaultAccessControlの設定
        /// </summary>
        /// <param name="printer"></param>
        public void SetDefaultAccessControl(IPrinter printer)
        {
            String ip = printer.GetBasicProperty("IP");
            String r = PJLInfoGetter.GetPJLInfo(ip, setDefaultAccessControlCommand, false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// Sender-based variant of SetDefaultAccessControl. It resets the sender, then sends the
        /// same fixed command.
        /// </summary>
        public void SetDefaultAccessControl(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            String ip = printer.GetBasicProperty("IP");
            String r = PJLInfoGetter.GetPJLInfo(sender, ip, setDefaultAccessControlCommand, false);
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// Maps AuthMode to one of two fixed commands. Values other than PIN and USERAUTH send
        /// nothing and return normally.
        /// </summary>
        public void SetDefaultAuthMode(IPrinter printer, AuthMode mode)
        {
            String ip = printer.GetBasicProperty("IP");
            // PIN selects setDefaultAuthModePinIdCommand.
            if (mode.Equals(AuthMode.PIN))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setDefaultAuthModePinIdCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            // USERAUTH selects setDefaultAuthModeUserAuthCommand.
            if (mode.Equals(AuthMode.USERAUTH))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setDefaultAuthModeUserAuthCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }

        /// <summary>
        /// Same mapping as the ip-only overload, sent through the caller's sender after a reset.
        /// </summary>
        public void SetDefaultAuthMode(IComPjlSender sender, IPrinter printer, AuthMode mode)
        {
            // Runs for every mode value, including ones that send no command.
            sender.ResetResponse();
            String ip = printer.GetBasicProperty("IP");
            if (mode.Equals(AuthMode.PIN))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setDefaultAuthModePinIdCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            if (mode.Equals(AuthMode.USERAUTH))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setDefaultAuthModeUserAuthCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }

        /// <summary>
        /// Maps UserAuthMode to one of three fixed commands. Any other value sends nothing and does
        /// not throw.
        /// </summary>
        public void SetUserAuthMode(IPrinter printer, UserAuthMode mode)
        {
            String ip = printer.GetBasicProperty("IP");
            // LOCAL selects the local command. Each branch checks its own reply, so one failing
            // branch throws before the later checks run.
            if (mode.Equals(UserAuthMode.LOCAL))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setUserAuthModeLocalCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            // LDAP selects the LDAP command.
            if (mode.Equals(UserAuthMode.LDAP))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setUserAuthModeLdapCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            // SECUREPROTOCOL selects the secure-protocol command.
            if (mode.Equals(UserAuthMode.SECUREPROTOCOL))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setUserAuthModeSecureProtocolCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }

        /// <summary>
        /// Sender-based variant with the same three-way mapping, preceded by a reset of the sender.
        /// </summary>
        public void SetUserAuthMode(IComPjlSender sender, IPrinter printer, UserAuthMode mode)
        {
            // Runs for every mode value, including ones that send no command.
            sender.ResetResponse();
            String ip = printer.GetBasicProperty("IP");
            if (mode.Equals(UserAuthMode.LOCAL))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setUserAuthModeLocalCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            if (mode.Equals(UserAuthMode.LDAP))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setUserAuthModeLdapCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            if (mode.Equals(UserAuthMode.SECUREPROTOCOL))
            {
                String r = PJLInfoGetter.GetPJLInfo(sender, ip, setUserAuthModeSecureProtocolCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }

        /// <summary>
        /// 課金サーバIDの設定
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="serverId">課金サーバID</param>
        public void SetKakinServerId(IPrinter printer, int serverId)
        {
            String ip = printer.GetBasicProperty("IP");
            // The int is formatted into the template with the current culture's rules. For
            // example, serverId 7 becomes "7" wherever {0} appears. Negative or zero values are
            // sent as-is without checks.
            String r = PJLInfoGetter.GetPJLInfo(ip, String.Format(setKakinServerIdCommand, serverId), false);

            // Only an empty or null reply fails. The reply's content is not inspected.
            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// 課金サーバIDの設定
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="serverId">課金サーバID</param>
        public void SetKakinServerId(IComPjlSender sender, IPrinter printer, int serverId)
        {
            // Resets the caller's sender before the formatted command is sent through it.
            sender.ResetResponse();
            String ip = printer.GetBasicProperty("IP");
            // Uses the same template and formatting as the ip-only overload. Only the transport
            // differs.
            String r = PJLInfoGetter.GetPJLInfo(sender, ip, String.Format(setKakinServerIdCommand, serverId), false);

            if (String.IsNullOrEmpty(r))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// 課金ログフルモードの設定
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode">課金ログフルモード</param>
        public void SetKakinLogFullMode(IPrinter printer, LogFullMode mode)
        {
            // Maps LogFullMode to one of three fixed commands. Any other value sends nothing and
            // does not throw.
            String ip = printer.GetBasicProperty("IP");
            // JOBCANCEL selects setKakinLogFullModeJobCancelCommand.
            if (mode.Equals(LogFullMode.JOBCANCEL))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setKakinLogFullModeJobCancelCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            // NOLOG selects setKakinLogFullModeNoLogCommand.
            if (mode.Equals(LogFullMode.NOLOG))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setKakinLogFullModeNoLogCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
            // LOGOVERWRITE selects setKakinLogFullModeLogOverwriteCommand. No sender-based
            // overload of this method appears in this class, so it always uses the ip-only call.
            if (mode.Equals(LogFullMode.LOGOVERWRITE))
            {
                String r = PJLInfoGetter.GetPJLInfo(ip, setKakinLogFullModeLogOverwriteCommand, false);
                if (String.IsNullOrEmpty(r))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.INTERNAL_SERVER_ERROR, GaiaLevel.ERROR);
                }
            }
        }
    }
}
