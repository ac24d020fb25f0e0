/*
 * Sends PJL commands to the printer whose address comes from the printer's "IP" basic property,
 * using PJLInfoGetter, to upload, download and delete device files, set an IC card mode, reboot,
 * manage name/password lists, check a password, read a number and add PINs or login names. Most
 * operations come in pairs: one sends by address alone, the other takes an IComPjlSender and calls
 * ResetResponse on it before anything is sent. A null or empty reply throws GaiaException with
 * JA_WSCONNECTERR. Text replies are split on CR LF and lines beginning with "@PJL" are dropped
 * before the payload is read. List operations go through ListSeparate and send one request per
 * chunk, combining the per-chunk results into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using SxpSoap;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        #region IAccessController 成员

        public string FSUpload(Common.Printer.IPrinter printer,string name, int offset, int size)
        {
            // The format arguments go in the order name, offset, size, so they must match the
            // placeholders of getFsUpload.
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), string.Format(getFsUpload, name, offset, size), true);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            // The payload is the first line that neither starts with "@PJL" nor is empty, with
            // every double quote removed. For example, the lines "@PJL X", "" and "\"abc\"" give
            // abc. If no line qualifies, the method returns an empty string rather than throwing.
            string[] resultlines = Regex.Split(result, "\r\n");
            // The loop returns on its first pass, so only the first qualifying line is used and
            // any later lines are ignored.
            foreach (string line in from s in resultlines where !s.StartsWith("@PJL") && !String.IsNullOrEmpty(s) select s)
            {
                return Regex.Replace(line, "[\"]", String.Empty);
            }

            return String.Empty;
        }

        public string FSUpload(IComPjlSender sender, Common.Printer.IPrinter printer, string name, int offset, int size)
        {
            // The reset happens before the request so that this call runs from the sender's reset
            // state. The parsing after it is the same as in the address-only overload.
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), string.Format(getFsUpload, name, offset, size), true);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            string[] resultlines = Regex.Split(result, "\r\n");
            foreach (string line in from s in resultlines where !s.StartsWith("@PJL") && !String.IsNullOrEmpty(s) select s)
            {
                return Regex.Replace(line, "[\"]", String.Empty);
            }

            return String.Empty;
        }

        public void FSDownload(Common.Printer.IPrinter printer, int size, string name , byte[] data)
        {
            // Here the format arguments go in the order size, name, which differs from the upload
            // order. CR LF is added after the command line and before the raw data. The reply is
            // only checked for being non-empty; its text is never inspected, so a device-side
            // rejection that still answers is not reported.
            string result = PJLInfoGetter.GetPJLInfoWithBytesData(printer.GetBasicProperty("IP"), string.Format(getFsDownload, size, name) + "\r\n", data,false);
            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        public void FSDownload(IComPjlSender sender, Common.Printer.IPrinter printer, int size, string name, byte[] data)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfoWithBytesData(sender,printer.GetBasicProperty("IP"), string.Format(getFsDownload, size, name) + "\r\n", data, false);
            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        public void DefaultVelrotroICcardSecondAuthable(Common.Printer.IPrinter printer, string mode)
        {
            // The mode string is formatted into setICCardMode as it is given, with no checking.
            // Success means only that some reply came back.
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), string.Format(setICCardMode, mode), false);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        public void DefaultVelrotroICcardSecondAuthable(IComPjlSender sender, Common.Printer.IPrinter printer, string mode)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), string.Format(setICCardMode, mode), false);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }



        public void VelrotroSystemReboot(Common.Printer.IPrinter printer)
        {
            // The restart command is sent as a fixed string. Like the calls above, it fails only
            // when the reply is null or empty.
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), restart, false);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        public void VelrotroSystemReboot(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), restart, false);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        public void FSDelete(Common.Printer.IPrinter printer, String name)
        {
            // The file name is formatted into deleteFile as it is given. The reply content is not
            // examined.
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), string.Format(deleteFile, name), false);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        public void FSDelete(IComPjlSender sender, Common.Printer.IPrinter printer, String name)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), string.Format(deleteFile, name), false);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        private Dictionary<string, string> ParseIC_CardResult(string result)
        {
            string[] lines = Regex.Split(result, "\r\n");
            var resultList = from s in lines where !s.StartsWith("@PJL") select s;
            var resultMap =
                from s1 in (from s in resultList select Regex.Split(s.Trim(), "=")) where s1.Length == 2 select s1;

            // ToDictionary throws ArgumentException if two lines share the same key, so duplicate
            // keys in the reply make the whole parse fail.
            return resultMap.ToDictionary(slist => slist[0], slist => slist[1]);
        }

        #region 表示一组键值对（新版本）

        /// <summary>
        /// 获取"[name]password"列表。
        /// </summary>
        /// <returns>[key]name [value]password 格式。</returns>
        public List<KeyValuePair<string, string>> GetNamePwList(Common.Printer.IPrinter printer)
        {
            // The request carries no data bytes (null). The reply comes back as raw bytes, not
            // text, so it is handed to DoConvertCanNotReadDataToListEx instead of being split on
            // CR LF.
            List<byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(
                printer.GetBasicProperty("IP"),
                getNamePwList + "\r\n", null, true);

            // An empty byte list counts as a lost connection, the same as null.
            if (result == null || result.Count == 0)
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            return DoConvertCanNotReadDataToListEx(result);
        }

        /// <summary>
        /// 获取"[name]password"列表。
        /// </summary>
        /// <returns>[key]name [value]password 格式。</returns>
        public List<KeyValuePair<string, string>> GetNamePwList(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            // ResetResponse is called once here, before the single request.
            sender.ResetResponse();
            List<byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(sender,
                printer.GetBasicProperty("IP"),
                getNamePwList + "\r\n", null, true);

            if (result == null || result.Count == 0)
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            return DoConvertCanNotReadDataToListEx(result);
        }

        /// <summary>
        /// 设置"[name]password"列表。
        /// </summary>
        /// <param name="list">[key]name [value]password 格式。</param>
        /// <returns>[key]name [value]password 格式，返回POST失败的。</returns>
        public List<KeyValuePair<string, string>> SetNamePw(Common.Printer.IPrinter printer, List<KeyValuePair<string, string>> list)
        {
            List<KeyValuePair<string, string>> postedFailedResultList = new List<KeyValuePair<string, string>>();
            // The list is sent in chunks, one request per chunk. A chunk that fails on the device
            // does not stop the later chunks; only a null or empty reply aborts the loop, and
            // chunks already sent stay applied.
            List<List<KeyValuePair<string, string>>> listOfList = ListSeparate(list);

            foreach (List<KeyValuePair<string, string>> myList in listOfList)
            {
                int totalHex;
                int bytesNum;

                // DoConvertToCanNotReadData encodes the chunk into the data bytes. Through its out
                // parameters it also yields bytesNum and totalHex, which fill setNamePwList in
                // that order, so the command header describes exactly the bytes sent after it.
                byte[] param = DoConvertToCanNotReadData(myList, out totalHex, out bytesNum);

                List<byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(printer.GetBasicProperty("IP"),
                                                                    string.Format(setNamePwList, bytesNum, totalHex) + "\r\n",
                                                                    param,
                                                                    true);

                if (result == null || result.Count == 0)
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

                // The reply bytes are turned into a string only to test for "FAILED". The failed
                // pairs themselves are decoded from the raw reply bytes.
                string strResult = DoConvertCanNotReadDataTStringEx(result);

                if (strResult.Contains("FAILED")) //[POST]FAILED; [Name][Password);
                {
                    postedFailedResultList.AddRange(DoConvertCanNotReadDataToListEx(result));
                }
            }

            // Null, not an empty list, means every chunk succeeded. Callers must check for null.
            // If ListSeparate yields no chunks, the loop never runs and null is returned as well.
            if (postedFailedResultList.Count == 0) //表示都设置成功了。
                return null;
            return postedFailedResultList;
        }

        /// <summary>
        /// 设置"[name]password"列表。
        /// </summary>
        /// <param name="list">[key]name [value]password 格式。</param>
        /// <returns>[key]name [value]password 格式，返回POST失败的。</returns>
        public List<KeyValuePair<string, string>> SetNamePw(IComPjlSender sender, Common.Printer.IPrinter printer, List<KeyValuePair<string, string>> list)
        {
            // The sender is reset once for the whole method, not before each chunk. Every chunk
            // request below reuses the same sender.
            sender.ResetResponse();
            List<KeyValuePair<string, string>> postedFailedResultList = new List<KeyValuePair<string, string>>();
            // Chunks are sent one by one; a null or empty reply throws midway and leaves the
            // earlier chunks applied.
            List<List<KeyValuePair<string, string>>> listOfList = ListSeparate(list);

            foreach (List<KeyValuePair<string, string>> myList in listOfList)
            {
                int totalHex;
                int bytesNum;

                // Each chunk is encoded on its own, so bytesNum and totalHex describe only that
                // chunk's data.
                byte[] param = DoConvertToCanNotReadData(myList, out totalHex, out bytesNum);

                List<byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(sender, printer.GetBasicProperty("IP"),
                                                                    string.Format(setNamePwList, bytesNum, totalHex) + "\r\n",
                                                                    param,
                                                                    true);

                if (result == null || result.Count == 0)
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

                string strResult = DoConvertCanNotReadDataTStringEx(result);

                // Any reply containing "FAILED" adds all pairs decoded from that reply to the
                // result. Chunks whose reply lacks it add nothing.
                if (strResult.Contains("FAILED")) //[POST]FAILED; [Name][Password);
                {
                    postedFailedResultList.AddRange(DoConvertCanNotReadDataToListEx(result));
                }
            }

            if (postedFailedResultList.Count == 0) //表示都设置成功了。
                return null;
            return postedFailedResultList;
        }

        /// <summary>
        /// 重置"[name]password"信息。
        /// </summary>
        public void ResetNamePw(Common.Printer.IPrinter printer)
        {
            // resetNamePwList is sent as a fixed command with no data. Only a missing reply raises
            // an error.
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"),
                                                     resetNamePwList, true);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        /// <summary>
        /// 重置"[name]password"信息。
        /// </summary>
        public void ResetNamePw(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            // Apart from the sender reset, this follows the address-only ResetNamePw.
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"),
                                                     resetNamePwList, true);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);
        }

        /// <summary>
        /// 根据[Name]包括的字符，来删除[name]password 列表。
        /// </summary>
        /// <param name="pair">[key]name [value]password 格式。</param>
        /// <returns>[key]name [value]password 格式。返回删除失败的。</returns>
        public List<KeyValuePair<string, string>> DeleteNamePw(Common.Printer.IPrinter printer, List<KeyValuePair<string, string>> pair)
        {
            List<KeyValuePair<string, string>> postedFailedResultList = new List<KeyValuePair<string, string>>();
            // Deletion follows the same chunk, encode and send cycle as SetNamePw, with
            // deleteNamePwList as the command format. A null or empty reply throws partway
            // through, leaving earlier chunks already applied on the device.
            List<List<KeyValuePair<string, string>>> listOfList = ListSeparate(pair);

            foreach (List<KeyValuePair<string, string>> myList in listOfList)
            {
                int totalHex;
                int bytesNum;

                byte[] param = DoConvertToCanNotReadData(myList, out totalHex, out bytesNum);

                List<byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(printer.GetBasicProperty("IP"),
                                                                    string.Format(deleteNamePwList, bytesNum, totalHex) + "\r\n",
                                                                    param,
                                                                    true);

                if (result == null || result.Count == 0)
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

                string strResult = DoConvertCanNotReadDataTStringEx(result);

                // Failures are detected by the substring "FAILED" anywhere in the decoded reply.
                // The pairs decoded from that reply are kept as the deletions that did not
                // succeed.
                if (strResult.Contains("FAILED")) //[POST]FAILED; [Name][Password);
                {
                    postedFailedResultList.AddRange(DoConvertCanNotReadDataToListEx(result));
                }
            }

            if (postedFailedResultList.Count == 0) //表示都设置成功了。
                return null;
            return postedFailedResultList;
        }

        /// <summary>
        /// 根据[Name]包括的字符，来删除[name]password 列表。
        /// </summary>
        /// <param name="pair">[key]name [value]password 格式。</param>
        /// <returns>[key]name [value]password 格式。返回删除失败的。</returns>
        public List<KeyValuePair<string, string>> DeleteNamePw(IComPjlSender sender, Common.Printer.IPrinter printer, List<KeyValuePair<string, string>> pair)
        {
            sender.ResetResponse();
            List<KeyValuePair<string, string>> postedFailedResultList = new List<KeyValuePair<string, string>>();
            // The sender is reset once before the first chunk, as in the sender overload of
            // SetNamePw.
            List<List<KeyValuePair<string, string>>> listOfList = ListSeparate(pair);

            foreach (List<KeyValuePair<string, string>> myList in listOfList)
            {
                int totalHex;
                int bytesNum;

                byte[] param = DoConvertToCanNotReadData(myList, out totalHex, out bytesNum);

                List<byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(sender, printer.GetBasicProperty("IP"),
                                                                    string.Format(deleteNamePwList, bytesNum, totalHex) + "\r\n",
                                                                    param,
                                                                    true);

                if (result == null || result.Count == 0)
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

                string strResult = DoConvertCanNotReadDataTStringEx(result);

                if (strResult.Contains("FAILED")) //[POST]FAILED; [Name][Password);
                {
                    postedFailedResultList.AddRange(DoConvertCanNotReadDataToListEx(result));
                }
            }

            if (postedFailedResultList.Count == 0) //表示都设置成功了。
                return null;
            return postedFailedResultList;
        }


        #endregion

        /// <summary>
        /// The method either returns true or throws. It never returns false, so callers must catch
        /// the JA_INCORRECTPWD exception to learn that a password was rejected.
        /// </summary>
        public bool CheckPassword(Common.Printer.IPrinter printer, byte[] bytes)
        {
            // CR LF is placed before the caller's bytes in the posted data. The count formatted
            // into checkPassWord is bytes.Length, which is the caller's payload without those two
            // leading bytes.
            byte[] checkBytes = Encoding.Default.GetBytes("\r\n");
            byte[] sum = checkBytes.Concat(bytes).ToArray();
            List<byte> result = PJLInfoGetter.PjlPostBytes(
                printer.GetBasicProperty("IP"),
                string.Format(checkPassWord, bytes.Length),
                sum);

            if (result == null || result.Count == 0)
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            // The reply is scanned for CR LF followed by two bytes. The guard i < Count - 3 keeps
            // i + 3 in range, so a reply of four bytes is checked only at i = 0.
            for (int i = 0; i < result.Count; i++)
            {
                if (i < result.Count - 3)
                {
                    if (result[i] == 0x0d && result[i + 1] == 0x0A)
                    {
                        // Convert.ToString(b, 16) gives hex without zero padding. Bytes 0x01, 0x01
                        // give "1" + "1" = "11", which matches. Bytes 0x11, 0x00 give "110" and
                        // bytes 0x00, 0x11 give "011", neither of which matches. So only the byte
                        // pair 01 01 after a CR LF is accepted.
                        string stu = Convert.ToString(result[i + 2], 16) + Convert.ToString(result[i + 3], 16);

                        if (stu.Equals("11", StringComparison.CurrentCultureIgnoreCase))
                            return true;
                    }
                }
            }
            // This is reached when no CR LF pair in the reply is followed by 01 01, including
            // replies too short to hold one.
            throw new Common.SystemMonitor.GaiaException("JA_INCORRECTPWD", GaiaError.INCORRECT_PASSWORD, GaiaLevel.FATAL);
        }

        public bool CheckPassword(IComPjlSender sender, Common.Printer.IPrinter printer, byte[] bytes)
        {
            sender.ResetResponse();
            byte[] checkBytes = Encoding.Default.GetBytes("\r\n");
            // The payload layout and the reply scan below are the same as in the address-only
            // overload; only the transport differs.
            byte[] sum = checkBytes.Concat(bytes).ToArray();
            List<byte> result = PJLInfoGetter.PjlPostBytes(sender,
                printer.GetBasicProperty("IP"),
                string.Format(checkPassWord, bytes.Length),
                sum);

            if (result == null || result.Count == 0)
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            for (int i = 0; i < result.Count; i++)
            {
                if (i < result.Count - 3)
                {
                    if (result[i] == 0x0d && result[i + 1] == 0x0A)
                    {
                        string stu = Convert.ToString(result[i + 2], 16) + Convert.ToString(result[i + 3], 16);

                        if (stu.Equals("11", StringComparison.CurrentCultureIgnoreCase))
                            return true;
                    }
                }
            }
            throw new Common.SystemMonitor.GaiaException("JA_INCORRECTPWD", GaiaError.INCORRECT_PASSWORD, GaiaLevel.FATAL);
        }

        public int DinquireNum(Common.Printer.IPrinter printer)
        {
            // getLogInterval is sent as a fixed command, and the reply is read as text.
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getLogInterval, true);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            string[] resultLines = Regex.Split(result, "\r\n");

            string strResult = String.Empty;
            // Unlike FSUpload, empty lines are not skipped. The first non-"@PJL" line is taken
            // even if it is empty, and an empty line then fails to parse.
            foreach (string line in from s in resultLines where !s.StartsWith("@PJL") select s)
            {
                strResult = line;
                break;
            }

            int intResult;
            // Int32.TryParse accepts a sign and surrounding whitespace. For example, the lines
            // "@PJL X" and " 30" give 30, while "abc" or an empty first line gives -1.
            if (Int32.TryParse(strResult, out intResult))
                return intResult;

            // -1 is the in-band marker for an unreadable number, so a device value of -1 cannot be
            // told apart from a parse failure.
            return -1;
        }
        public int DinquireNum(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            sender.ResetResponse();
            // The sender is reset before the request, and the parsing that follows matches the
            // address-only overload.
            string result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getLogInterval, true);

            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

            string[] resultLines = Regex.Split(result, "\r\n");

            string strResult = String.Empty;
            foreach (string line in from s in resultLines where !s.StartsWith("@PJL") select s)
            {
                strResult = line;
                break;
            }

            int intResult;
            if (Int32.TryParse(strResult, out intResult))
                return intResult;

            return -1;
        }



        public string DecryptedData(Common.Printer.IPrinter printer)
        {
            return null;
        }

        public void DeleteAllPin(Common.Printer.IPrinter printer)
        {
        }

        public void DeleteAllPin(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
        }

        public int GetJobLogVersion(Common.Printer.IPrinter printer)
        {
            return 0;
        }

        public int GetJobLogVersion(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            return 0; 
        }

        public bool SupportAccessControl(Common.Printer.IPrinter printer)
        {
            return false;
        }

        public bool SupportAccessControl(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            return false;
        }

        public void SetDuplexMode(Common.Printer.IPrinter printer, int value)
        {
        }

        public void SetDuplexMode(IComPjlSender sender, Common.Printer.IPrinter printer, int value)
        {
        }

        public int GetVenderId(Common.Printer.IPrinter printer)
        {
            return 0;
        }

        public int GetVenderId(IComPjlSender sender, Common.Printer.IPrinter printer)
        {
            return 0;
        }

        public bool RegistPassword(Common.Printer.IPrinter printer, string password)
        {
            return true;
        }

        public bool RegistPassword(IComPjlSender sender, Common.Printer.IPrinter printer, string password)
        {
            return true;
        }

        public List<Pin> AddPin(IComPjlSender sender, Common.Printer.IPrinter printer, List<string> pinId)
        {
            sender.ResetResponse();
            List<Pin> resultList = new List<Pin>();

            // PIN ids are split into chunks by ListSeparate, and each chunk is sent as one
            // command.
            List<List<string>> listOfList = ListSeparate(pinId);

            foreach (List<string> myList in listOfList)
            {
                // PjlCommandMontage builds one command string from addPinCommand and every id in
                // the chunk.
                string command = PjlCommandMontage(addPinCommand, myList);
                // SetPjlNumber is given the chunk's id count before the send, so the sender is set
                // for this chunk's size before GetPJLInfoNoRn runs.
                sender.SetPjlNumber(myList.Count);
                string result = PJLInfoGetter.GetPJLInfoNoRn(sender,printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

                // InitPinPossibleAttributesEx is evaluated once per chunk, using the same sender
                // and address. Its result is passed with the parsed reply to InitPinEx, and the
                // pins built from each chunk are appended in chunk order.
                resultList.AddRange(InitPinEx(printer.GetBasicProperty("IP"), AddPinResultParse(result), InitPinPossibleAttributesEx(sender, printer.GetBasicProperty("IP"))));
            }

            // As in SetNamePw, null stands for an empty result. Because a null or empty reply
            // throws midway, pins from earlier chunks are not returned, even though those chunks
            // were already sent.
            if (resultList.Count == 0)
                return null;
            return resultList;
        }

        public List<CapmLoginName> AddCapmLoginName(IComPjlSender sender, Common.Printer.IPrinter printer, List<string> capmLoginName)
        {
            sender.ResetResponse();
            List<CapmLoginName> resultList = new List<CapmLoginName>();

            // Login names follow the same per-chunk cycle as AddPin, using addCapmLoginameCommand,
            // AddCapmResultParse and InitCapmLoginNameEx in place of the PIN counterparts.
            List<List<string>> listOfList = ListSeparate(capmLoginName);

            foreach (List<string> myList in listOfList)
            {
                string command = PjlCommandMontage(addCapmLoginameCommand, myList);
                // The count is set to this chunk's size before each send, so a smaller final chunk
                // sends its own smaller count.
                sender.SetPjlNumber(myList.Count);
                string result = PJLInfoGetter.GetPJLInfoNoRn(sender,printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SPECIFIC_ERROR, GaiaLevel.FATAL);

                // InitCapmLoginNamePossibleAttributesEx is evaluated again for every chunk, and
                // the login names built from each reply are appended in chunk order.
                resultList.AddRange(InitCapmLoginNameEx(printer.GetBasicProperty("IP"), AddCapmResultParse(result), InitCapmLoginNamePossibleAttributesEx(sender, printer.GetBasicProperty("IP"))));
            }

            // Null is returned when no login names were produced, including when ListSeparate
            // yields no chunks.
            if (resultList.Count == 0)
                return null;
            return resultList;
        }

        #endregion
    }
}
