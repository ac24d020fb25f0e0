/*
 * Reads device data from printers over SNMP and PJL through sender objects, most passed in by the
 * caller and one created from an address via the ComApi factory. The MAC readers query a primary
 * OID and repeat the query with a second OID when the reply is missing or matches a known default
 * pattern. GetPrinterInfo sends Get entries as single requests and walks GetNext entries until the
 * reply leaves the requested subtree, joining the values with commas. It then merges both into one
 * dictionary keyed by entry Name. PJL queries send each command and hand the reply to that entry's
 * parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class DeviceInfoGetter
    {
        /// <summary>
        /// Each entry holds two OIDs joined by a comma into a single string, in the same form as
        /// UniMib.
        /// </summary>
        private static readonly List<string> AnsiMib = 
            new List<string>
                {
                    "1.3.6.1.4.1.2001.1.1.1.1.1.220.0," +
                    "1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.4",

                    "1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1," +
                    "1.3.6.1.2.1.43.11.1.1.9.1.1",

                    "1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.2," +
                    "1.3.6.1.2.1.43.11.1.1.9.1.2",

                    "1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.3," +
                    "1.3.6.1.2.1.43.11.1.1.9.1.3",

                    "1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.4," +
                    "1.3.6.1.2.1.43.11.1.1.9.1.4",
                };

        /// <summary>
        /// Each entry is two OIDs joined by a comma into one string; DoSubGetSnmp compares a
        /// request's whole Mib text with these entries, so only a request carrying exactly such a
        /// pair is sent through SnmpPostMessageGetUni.
        /// </summary>
        private static readonly List<string> UniMib = new List<string>
            {
                "1.3.6.1.4.1.1129.2.3.50.1.2.3.1.2.1.1," +
                "1.3.6.1.2.1.1.5.0",

                "1.3.6.1.2.1.1.4.0," +
                "1.3.6.1.4.1.1129.2.3.50.1.2.3.1.10.1.1",

                "1.3.6.1.2.1.1.6.0," +
                "1.3.6.1.4.1.1129.2.3.50.1.2.4.1.4.1.1"
            };

        /// <summary>
        /// Every MAC reader except GetFxMac asks MAC_MIB first; MAC_MIB_FX is the second request
        /// when the first reply is null or a default pattern.
        /// </summary>
        private const string MAC_MIB = "1.3.6.1.2.1.2.2.1.6.1";
        private const string MAC_MIB_FX = "1.3.6.1.2.1.2.2.1.6.2";//FX用MIB
        private const string LEGACYMIB = "1.3.6.1.4.1.2001.1.1.1.1.11.1.10.800.0";
        private const string SERNUM_PJL = "@PJL DINQUIRE PRINTERSERIALNUMBER\r\n";

        public static string GetMac(string ip)
        {
            // This overload owns the sender: it is opened here and closed after at most two
            // requests.
            var factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            IComSnmpSender sender = component.GetSnmpManager().GetSnmpSender(ip);
            sender.Open();
            var mibInfo = new MibInfo() { Community = "public", Method = "get", Mib = MAC_MIB, Name = "MAC" };
            // The check after this request short-circuits, so IsDefaultMacEx only sees a non-null
            // ReturnValue; a second request replaces mibInfo, so the result always reflects the
            // last reply.
            sender.SnmpPostMessage(mibInfo);
            //PS2000etc対応:返ってきたMACがAB-00-00-02-06-00だったらMIBをかけなおし
            if (mibInfo.ReturnValue == null || IsDefaultMacEx(mibInfo))
            {
                mibInfo = new MibInfo() { Community = "public", Method = "get", Mib = MAC_MIB_FX, Name = "MAC" };
                sender.SnmpPostMessage(mibInfo);
            }
            sender.Close();
            if (mibInfo.ReturnValue == null)
            {
                return null;
            }
            return mibInfo.ReturnValue.ToString();
        }

        public static string GetMac(IComSnmpSender sender)
        {
            return GetMac(sender, "public");
        }

        /// <summary>
        /// Same two-step lookup as the address overload, but on a caller-owned sender that is
        /// neither opened nor closed here; a null or empty community becomes public.
        /// </summary>
        public static string GetMac(IComSnmpSender sender, string communityName)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                communityName = "public";
            }
            var mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = MAC_MIB, Name = "MAC" };
            sender.SnmpPostMessage(mibInfo);
            //PS2000etc対応:返ってきたMACがAB-00-00-02-06-00だったらMIBをかけなおし
            if (mibInfo.ReturnValue == null || IsDefaultMacEx(mibInfo))
            {
                mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = MAC_MIB_FX, Name = "MAC" };
                sender.SnmpPostMessage(mibInfo);
            }
            if (mibInfo.ReturnValue == null)
            {
                return null;
            }
            return mibInfo.ReturnValue.ToString();
        }

        /// <summary>
        /// Instance counterpart of the static community overload, with identical fallback logic.
        /// </summary>
        public string GetMacS(IComSnmpSender sender, string communityName)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                communityName = "public";
            }
            var mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = MAC_MIB, Name = "MAC" };
            sender.SnmpPostMessage(mibInfo);
            //PS2000etc対応:返ってきたMACがAB-00-00-02-06-00だったらMIBをかけなおし
            if (mibInfo.ReturnValue == null || IsDefaultMacEx(mibInfo))
            {
                mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = MAC_MIB_FX, Name = "MAC" };
                sender.SnmpPostMessage(mibInfo);
            }
            if (mibInfo.ReturnValue == null)
            {
                return null;
            }
            return mibInfo.ReturnValue.ToString();
        }

        /// <summary>
        /// Asks only the second MAC OID, without the default-pattern check or any fallback.
        /// </summary>
        public string GetFxMac(IComSnmpSender sender, string communityName)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                communityName = "public";
            }
            var mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = MAC_MIB_FX, Name = "MAC" };
            sender.SnmpPostMessage(mibInfo);
            if (mibInfo.ReturnValue == null)
            {
                return null;
            }
            return mibInfo.ReturnValue.ToString();
        }
        /// <summary>
        /// 返回打印机的序列号
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static string GetSerNum(IComPjlSender sender)
        {
            // The reply's first line echoes the command, so everything up to the first CRLF is
            // removed and the remaining line breaks are stripped. A reply with no CRLF is kept as
            // it is.
            string pjlString = sender.PjlPostMessage(SERNUM_PJL, true);
            int index = pjlString.IndexOf("\r\n", System.StringComparison.Ordinal);
            // Remove(0, index) keeps the CRLF itself, so a reply of echo, CRLF, ABC, CRLF becomes
            // CRLF ABC CRLF here and ABC after the next line.
            pjlString = index < 0 ? pjlString : pjlString.Remove(0, index);
            pjlString = pjlString.Replace("\r\n", "");
            return pjlString;
        }

        public static Dictionary<string, string> GetPrinterInfo(List<MibInfo> mibs, string communityName, IComSnmpSender sender)
        {
            // The override writes into the caller's MibInfo objects, so it persists after the
            // call; a null, empty or public name leaves each entry's own community untouched.
            if (!string.IsNullOrEmpty(communityName) && communityName != "public")
            {
                foreach (MibInfo mibInfo in mibs)
                {
                    mibInfo.Community = communityName;
                }
            }
            // Method is compared case-sensitively, so entries whose Method is neither exactly Get
            // nor exactly GetNext are left out of the result.
            var result = GetSnmpCal(mibs.Where(mibInfo => mibInfo.Method == "Get").ToList(), sender);
            var next = GetNextSnmpCal(mibs.Where(mibInfo => mibInfo.Method == "GetNext").ToList(), sender);
            foreach (var kvp in next)
            {
                // Names must be unique across both groups, because Dictionary.Add throws on a key
                // already present.
                result.Add(kvp.Key, kvp.Value);
            }
            return result;
        }

        public static Dictionary<string, string> GetPrinterInfoForPJL(List<PJLinfo> pjls, IComPjlSender sender)
        {
            return GetPjlCal(pjls, sender);
        }

        /// <summary>
        /// Single request by raw OID; the value is returned as the sender left it, which may be
        /// null.
        /// </summary>
        public static object GetPrinterInfo(string mib, string communityName, IComSnmpSender sender)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                communityName = "public";
            }
            var mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = mib, Name = mib };
            sender.SnmpPostMessage(mibInfo);
            return mibInfo.ReturnValue;
        }

        /// <summary>
        /// Same single request, against the fixed LEGACYMIB.
        /// </summary>
        public static object GetPrinterInfoForLegacy(string communityName, IComSnmpSender sender)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                communityName = "public";
            }
            var mibInfo = new MibInfo() { Community = communityName, Method = "get", Mib = LEGACYMIB, Name = LEGACYMIB };
            sender.SnmpPostMessage(mibInfo);
            return mibInfo.ReturnValue;
        }

        private static Dictionary<string, string> GetNextSnmpCal(ICollection<MibInfo> mibs, IComSnmpSender sender)
        {
            /*mibs中的mib可能有两中情况
             * 1. 情况1:mib=mib1,mib2 中间有逗号，表示mib1取得的值为“”那么继续取得mib2代表的值
             * 2. 情况2:mib 取得的返回值类似于1.3.6.1.4.1.2001.1.1.1.1.100.1.3.1.3.1.
             *      表示一个有序的集合，1.3.6.1.4.1.2001.1.1.1.1.100.1.3.1.3.1.1,
             *      1.3.6.1.4.1.2001.1.1.1.1.100.1.3.1.3.1.,2为三个，将这三个返回值拼成用逗号分割串状的字符串
             *      1.3.6.1.4.1.2001.1.1.1.1.100.1.3.1.3.1.1,1.3.6.1.4.1.2001.1.1.1.1.100.1.3.1.3.1.2
             */
            if (mibs == null || mibs.Count == 0)
            {
                return new Dictionary<string, string>();
            }
            var retResult = new Dictionary<string, string>();
            foreach (MibInfo mib in mibs)
            {
                //将mibInfo中的mib分割处理。1.1，1.2
                List<string> mibStrs = mib.Mib.Split(new[] { ',' }).ToList();
                foreach (var str in mibStrs)
                {
                    // Each candidate overwrites mib.Mib, so afterwards the caller's object holds
                    // the last OID tried instead of the original comma list.
                    mib.Mib = str;
                    string ret = DoParseNext(mib, sender);
                    // DoParseNext ends every collected value with a comma, so the last character
                    // is dropped: a walk returning a and b gives a,b, which becomes a,b.
                    if (ret.Length > 0)
                    {
                        ret = ret.Substring(0, ret.Length - 1);
                    }
                    if (!string.IsNullOrEmpty(ret))
                    {
                        // The first candidate that yields a non-empty walk is stored and the rest
                        // are skipped; a candidate that yields nothing moves on to the next one.
                        retResult.Add(mib.Name, ret);
                        break;
                    }
                }

            }
            return retResult;


        }

        /// <summary>
        /// Walks a subtree recursively, one request and one stack frame per row: each step asks
        /// from the OID the previous reply returned and appends that reply's value plus a comma.
        /// The walk stops with an empty string when a reply has no OID or Steadfast rejects it, and
        /// empty values are skipped without a comma. Example: replies X.1=a, X.2=b, then an OID
        /// outside the subtree give a,b, as the result.
        /// </summary>
        private static string DoParseNext(MibInfo mib, IComSnmpSender sender)
        {
            sender.SnmpPostMessageGet(mib);
            if (mib.ReturnMib == null)
            {
                return string.Empty;
            }
            //检查mib和返回值的相似性，1.3>1.3.5,那么认为是合理的，相反认为不合理
            //那么就放弃获取了,1.3.5>1.3,那么认为是不合理的，那么就放弃这次的获取
            if (!mib.Steadfast())
            {
                return string.Empty;
            }
            var newMib = new MibInfo() { Community = mib.Community, Method = "GetNext", Name = mib.Name, Mib = mib.ReturnMib };
            //取得的值为空
            if (string.IsNullOrEmpty(mib.ReturnValue.ToString()))
            {
                return DoParseNext(newMib, sender);
            }
            //尚可以取得的值,并且尚能取得的数目
            return mib.ReturnValue + "," + DoParseNext(newMib, sender);
        }
        /// <summary>
        /// Entries are split by Action; an entry whose Action is neither list nor alone is not
        /// requested at all.
        /// </summary>
        private static Dictionary<string, string> GetSnmpCal(ICollection<MibInfo> mibs, IComSnmpSender sender)
        {
            if (mibs == null || mibs.Count == 0)
            {
                return new Dictionary<string, string>();
            }

            var listMib = new List<MibInfo>();
            var aloneMib = new List<MibInfo>();
            foreach (MibInfo mib in mibs)
            {
                if (mib.Action == "list")
                {
                    listMib.Add(mib);
                }
                if (mib.Action == "alone")
                {
                    aloneMib.Add(mib);
                }
            }
            // List entries share one DoSubGetSnmp pass, which stops at the first failed send,
            // whereas each alone entry gets its own pass, so a failure there loses only that
            // entry.
            var result = DoGetSnmp(listMib, sender);
            List<Dictionary<string, string>> tempResults = aloneMib.Select(mib => DoGetSingleMibInfo(mib, sender)).ToList();

            // Add throws if an alone entry's Name is already among the list results.
            foreach (var kvp in tempResults.SelectMany(tempResult => tempResult))
            {
                result.Add(kvp.Key, kvp.Value);
            }
            return result;
        }

        private static Dictionary<string, string> DoGetSingleMibInfo(MibInfo mib, IComSnmpSender sender)
        {
            return DoGetSnmp(new List<MibInfo>() { mib }, sender);
        }

        private static Dictionary<string, string> GetPjlCal(ICollection<PJLinfo> pjls, IComPjlSender sender)
        {
            if (pjls == null || pjls.Count == 0)
            {
                return new Dictionary<string, string>();
            }
            return DoGetPjl(pjls, sender);
        }
        private static Dictionary<string, string> DoGetSnmp(ICollection<MibInfo> mibs, IComSnmpSender sender)
        {
            if (mibs.Count == 0)
            {
                return new Dictionary<string, string>();
            }
            return DoSubGetSnmp(mibs, sender);

        }
        private static Dictionary<string, string> DoGetPjl(ICollection<PJLinfo> pjls, IComPjlSender sender)
        {
            if (pjls.Count == 0)
            {
                return new Dictionary<string, string>();
            }
            return DoSubGetPjl(pjls, sender);
        }

        /// <summary>
        /// Results are keyed by Name: a null reply value is stored as an empty string, and a
        /// repeated Name keeps the later value.
        /// </summary>
        private static Dictionary<string, string> DoSubGetSnmp(IEnumerable<MibInfo> mibs, IComSnmpSender sender)
        {
            var resultDic = new Dictionary<string, string>();
            foreach (MibInfo mibInfo in mibs)
            {
                if (UniMib.Contains(mibInfo.Mib))
                {
                    if (!sender.SnmpPostMessageGetUni(mibInfo))
                    {
                        // A failed send ends the whole batch; entries read before it are still
                        // returned.
                        break;
                    }
                    try
                    {
                        if (!resultDic.ContainsKey(mibInfo.Name))
                        {
                            resultDic.Add(mibInfo.Name, mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                        }
                        else
                        {
                            resultDic[mibInfo.Name] = (mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                        }
                        // Skips the ordinary Get request below, so a UniMib entry is sent only
                        // once.
                        continue;
                    }
                    catch (Exception ex)
                    {
                        // Any error while storing the value is rethrown with the entry's Name
                        // appended to the message.
                        throw new GaiaException("DoSubGetSnmp---->" + ex.Message + ":" + mibInfo.Name, GaiaError.ArgumentNull, GaiaLevel.MonitorException);
                    }
                }
                if (!sender.SnmpPostMessageGet(mibInfo))
                {
                    break;
                }
                try
                {
                    if (!resultDic.ContainsKey(mibInfo.Name))
                    {
                        resultDic.Add(mibInfo.Name, mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                    }
                    else
                    {
                        resultDic[mibInfo.Name] = (mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                    }
                }
                catch (Exception ex)
                {
                    throw new GaiaException("DoSubGetSnmp---->" + ex.Message + ":" + mibInfo.Name, GaiaError.ArgumentNull, GaiaLevel.MonitorException);
                }
            }

            return resultDic;
        }

        /// <summary>
        /// Each reply is reduced by the entry's ParserMethod and stored under the command text
        /// itself, so a repeated command makes Add throw.
        /// </summary>
        private static Dictionary<string, string> DoSubGetPjl(IEnumerable<PJLinfo> pjls, IComPjlSender sender)
        {
            var resultDic = new Dictionary<string, string>();
            foreach (var pjlInfo in pjls)
            {
                string pjlString = sender.PjlPostMessage(pjlInfo.PJL, true);
                string str = pjlInfo.ParserMethod.DoAction(pjlString);
                resultDic.Add(pjlInfo.PJL, str);
            }
            return resultDic;
        }
        /// <summary>
        /// AB-00-00-02-06-◆：MAC取得不到应答返回默认值的情况1
        /// 00-99-00-02-06-00：MAC取得不到应答返回默认值的情况2
        /// </summary>
        /// <param name="mibInfo"></param>
        /// <returns></returns>
        private static bool IsDefaultMacEx(MibInfo mibInfo)
        {
            // The reply reads like "ab 00 00 02 06 00"; case 1 leaves its last byte open.
            string mac = mibInfo.ReturnValue.ToString();
            // 17 is six two-character bytes plus five spaces, so case 1 accepts any final byte
            // after the fixed prefix while case 2 must match exactly; both comparisons are
            // case-sensitive.
            return (mac.Length == 17 && mac.StartsWith("ab 00 00 02 06 ", System.StringComparison.Ordinal)) || mac == "00 99 00 02 06 00";
        }

    }
}
