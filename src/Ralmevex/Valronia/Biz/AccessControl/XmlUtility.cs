/*
 * Provides shared helpers for access-control code: searching and building XML for ACL
 * registrations, comparing stored restriction settings with incoming ones, a reversible
 * byte-pairing scheme for strings, error text lookup and delivery, and an error log. GetInstance
 * hands out one lazily created object, and none of the other methods read its fields. Error
 * delivery takes two steps: SendError asks GetErrorString for the message text, which comes from
 * an XML file under a configured folder, then passes that text to each registered handler.
 * IsUpdateMember does more than compare. For assigned roles it writes add and delete lists back
 * into the spec restriction's attributes, and callers read those lists after the check.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.User;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class XmlUtility
    {
        /// <summary>
        /// Holds the shared instance, which is created by the first GetInstance call and reused by
        /// every later one.
        /// </summary>
        private static XmlUtility xmlUtility;
        private string logpath = null;

        public static XmlUtility GetInstance()
        {
            if (xmlUtility == null)
            {
                xmlUtility = new XmlUtility();
            }
            return xmlUtility;
        }

        //--------------------------------------------------
        //  ファイル名:GetAttributeElement
        //  処理内容：属性を含むXmlElementを取得
        //  処理費用：AcE－007
        //--------------------------------------------------
        public XmlElement GetAttributeElement(XmlElement xeInput, string name, string attributekey, string attributevalue)
        {
            if (xeInput == null)
            {
                return null;
            }

            // Matches descendants at any depth in document order, so the first qualifying element
            // wins. With a null attribute key or value, the first element with the tag is returned
            // without checking attributes. GetAttribute yields an empty string for a missing
            // attribute, so an empty attributevalue also matches elements that lack the attribute.
            // A null input or no match gives null.
            XmlNodeList nl = xeInput.GetElementsByTagName(name);
            for(int i=0; i < nl.Count; i++)
            {
                XmlElement xeResult = (XmlElement)nl.Item(i);
                if (attributekey == null || attributevalue == null)
                {
                    return xeResult;
                }
                if (xeResult.GetAttribute(attributekey) == attributevalue)
                {
                    return xeResult;
                }
            }
            return null;
        }

        public byte[] EncryptedData(byte[] bytes)
        {
            // Each input byte becomes two output bytes: a random mask, then the input XORed with
            // that mask. The output is therefore twice as long. For example, input 0x41 with mask
            // 0x10 gives the pair 0x10, 0x51.
            byte[] results = new byte[bytes.Length * 2];
            Random rd = new Random();
            int tem;
            int k = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                // The upper bound of Next is exclusive, so masks fall in 1 to 254. A zero mask,
                // which would leave the byte unchanged, is never drawn.
                tem = rd.Next(1, 255);
                results[k] = Convert.ToByte(tem & 255);
                results[k + 1] = Convert.ToByte(results[k] ^ bytes[i]);
                k = k + 2;
            }
            return results;
        }

        public byte[] DecryptedData(byte[] bytes)
        {
            // Undoes EncryptedData by XORing each pair back together, so the pair 0x10, 0x51
            // yields 0x41. The result holds length / 2 bytes, so with an odd length the last byte
            // has no partner and is dropped.
            byte[] results = new byte[bytes.Length / 2];
            int j = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                // Only odd indexes complete a pair, and the byte before each one is its mask.
                if ((i % 2) != 0)
                {
                    results[j++] = Convert.ToByte(bytes[i-1] ^ bytes[i]);
                }
            }
            return results;
        }

        public String EncryptedData(String str)
        {
            // An empty string is returned as it is, without masking.
            if (str == String.Empty)
            {
                return str;
            }
            String results, temp;
            // Masked bytes are turned into text through code page 932, and some byte sequences do
            // not survive that conversion. The string is therefore masked again with new random
            // bytes until decoding the result gives back the input.
            do
            {
                // On runtimes where new Random() is seeded from the clock, this pause makes each
                // try draw a different mask sequence.
                Thread.Sleep(100);
                results = Encoding.GetEncoding(932).GetString(EncryptedData(Encoding.GetEncoding(932).GetBytes(str)));
                temp = DecryptedData(results);
            }
            while (temp != str);
            return results;
        }

        public String DecryptedData(String str)
        {
            if (str == String.Empty)
            {
                return str;
            }
            // Uses the same code page as the encoding side, turning the text back into the masked
            // byte pairs before unmasking them.
            return Encoding.GetEncoding(932).GetString(DecryptedData(Encoding.GetEncoding(932).GetBytes(str)));
        }

        public String GetLogPath()
        {
            // The log path is a fixed constant, so the null-or-empty check in WriteErrorLog passes
            // with it.
            return "C:\\temp\\err.log";
        }

        public void WriteErrorLog(string message)
        {
            string sLogPath = GetLogPath();
            if (sLogPath!=null && sLogPath != string.Empty)
            {
                Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
                // Opens the file in append mode and creates it when it is absent. An exception
                // while opening is not caught here and reaches the caller.
                StreamWriter sw = new StreamWriter(sLogPath, true, sjisEnc);
                // Each entry is one line of the form "Time = <local time in the current culture's
                // format>, <message>".
                string sParseMessage = "Time = " + DateTime.Now.ToString() + ", " + message;

                // Failures while writing are swallowed so they do not reach the caller, and the
                // finally block closes the writer in either case.
                try
                {
                    sw.WriteLine(sParseMessage);
                }
                catch
                {
                }
                finally
                {
                    sw.Close();
                }
            }
        }

        public DateTime ParseElapseTimeToDateTime(int elapsetime)
        {
            // Elapsed time counts whole seconds from a fixed origin. For example, 90 becomes the
            // origin plus one minute thirty seconds, and negative values give times before the
            // origin.
            DateTime orgDate = new DateTime(2000, 1, 1, 0, 0, 0);
            TimeSpan addsecond = TimeSpan.FromSeconds(elapsetime);
            return orgDate + addsecond;
        }

        public int ParseDateTimeToElapseTime(DateTime time)
        {
            DateTime orgDate = new DateTime(2000, 1, 1, 0, 0, 0);
            // The cast truncates fractional seconds toward zero, so the origin plus 90.7 seconds
            // gives 90. The span must fit in the Int32 range of seconds.
            return (Int32)(time - orgDate).TotalSeconds;
        }

        public void ConvertAclAttributeXmlToAclRegistration(XmlElement xeAclAttribute, List<AclRegistration> supportedAclRegs)
        {
            //get supportedAcl XmlElement
            XmlNodeList xnl = xeAclAttribute.GetElementsByTagName(Properties.Resources.STR_XML_ACL);

            // Each ACL element at any depth under xeAclAttribute becomes one registration appended
            // to the caller's list. The list is not cleared first, so repeated calls add to it.
            foreach (XmlElement xe in xnl)
            {
                AclRegistration ar = new AclRegistration();
                ar.SetName(xe.GetAttribute(Properties.Resources.STR_XML_NAME));
                List<String> possibleValues = new List<String>();

                // Every child node is cast to XmlElement, so an ACL element with a text or comment
                // child throws InvalidCastException. Children with other names are ignored.
                foreach (XmlElement xeChild in xe.ChildNodes)
                {
                    if (xeChild.Name == Properties.Resources.STR_XML_VALUE)
                    {
                        // When there are several value children, SetValue is called once for each,
                        // in document order.
                        ar.SetValue(xeChild.InnerText);
                        continue;
                    }

                    if (xeChild.Name == Properties.Resources.STR_XML_POSSIBLEVALUE)
                    {
                        // Possible values keep their document order, including duplicates.
                        possibleValues.Add(xeChild.InnerText);
                    }
                }
                ar.SetPossibleValues(possibleValues);
                supportedAclRegs.Add(ar);
            }
        }

        /// <summary>
        /// Does the reverse of ConvertAclAttributeXmlToAclRegistration. Each registration becomes
        /// one ACL element with the name attribute, one value child, then one possible-value child
        /// per list entry in list order. The elements are created by xdacresult, so xeRestriction
        /// must belong to that document, otherwise AppendChild throws.
        /// </summary>
        public void ConvertAclRegistrationToAclAttributeXml(List<AclRegistration> aclRegs, XmlElement xeRestriction, XmlDocument xdacresult)
        {
            foreach (AclRegistration ar in aclRegs)
            {
                XmlElement xeacl = xdacresult.CreateElement(Properties.Resources.STR_XML_ACL);
                xeacl.SetAttribute(Properties.Resources.STR_XML_NAME, ar.GetName());
                XmlElement xevalue = xdacresult.CreateElement(Properties.Resources.STR_XML_VALUE);
                xevalue.InnerText = ar.GetValue();
                xeacl.AppendChild(xevalue);
                List<String> possiblevalues = ar.GetPossibleValues();
                foreach (String s in possiblevalues)
                {
                    XmlElement xepopssiblevalue = xdacresult.CreateElement(Properties.Resources.STR_XML_POSSIBLEVALUE);
                    xepopssiblevalue.InnerText = s;
                    xeacl.AppendChild(xepopssiblevalue);
                }
                xeRestriction.AppendChild(xeacl);
            }
        }

        /// <summary>
        /// Returns the message text whose code attribute equals sid. It returns an empty string
        /// when the setting cannot be read, the file cannot be loaded, or no entry matches.
        /// </summary>
        public string GetErrorString(string sid)
        {
            string path;
            try
            {
                // The folder comes from the system setting, and any exception while reading it is
                // treated as no message.
                path = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Properties.Resources.STR_GAIAABSPATH);
            }
            catch
            {
                return string.Empty;
            }

            if (path == null)
                return string.Empty;

            // The relative path of the error file, taken from resources, is joined to that folder.
            string filepath = Path.Combine(path, Properties.Resources.STR_ERRORSTRINGFILEPATH);
            if (filepath != null)
            {
                XmlDocument doc = new XmlDocument();

                try
                {
                    // The file is loaded again on every call.
                    doc.Load(filepath);
                }
                catch
                {
                    return string.Empty;
                }

                if (doc.DocumentElement == null)
                    return string.Empty;

                XmlNodeList nl = doc.DocumentElement.GetElementsByTagName(Properties.Resources.STR_XML_TEXT);
                if (nl == null) return string.Empty;

                // Text elements are searched at any depth under the root, and the first one whose
                // code matches wins. An element without a code attribute matches only an empty
                // sid.
                for (int i = 0; i < nl.Count; i++)
                {
                    XmlElement e = (XmlElement)nl.Item(i);
                    if (e.GetAttribute(Properties.Resources.STR_XML_CODE) == sid)
                        return e.InnerText;
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Sends the same message to every handler registered on the component. Nothing is sent
        /// when the handler dictionary is null.
        /// </summary>
        public void SendError(string sid, AccessControlComponent accomponent)
        {
            if (accomponent.ErrorEventHandlers != null)
            {
                foreach (string str in accomponent.ErrorEventHandlers.Keys)
                {
                    // GetErrorString runs once per handler, so the error file is read once for
                    // each handler.
                    accomponent.ErrorEventHandlers[str].Send(this.GetErrorString(sid));
                }
            }
        }

        /// <summary>
        /// Maps each listed error reason to its resource string. Any other value gives an empty
        /// string.
        /// </summary>
        public string GetOpenAPIErrorReason(SxpSoap.sxp.ErrorReasonType ert)
        {
            if (ert == SxpSoap.sxp.ErrorReasonType.AccessDenied)
            {
                return Properties.Resources.STR_XML_ACCESSDENIED;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.AlreadyExists)
            {
                return Properties.Resources.STR_XML_ALREADYEXISTS;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.AuthenticationError)
            {
                return Properties.Resources.STR_XML_AUTHENTICATIONERROR;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.InvalidArgument)
            {
                return Properties.Resources.STR_XML_INVALIDARGUMENT;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.InvalidSession)
            {
                return Properties.Resources.STR_XML_INVALIDSESSION;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.MaximumNumberExceeded)
            {
                return Properties.Resources.STR_XML_MAXIMUMNUMBEREXCEEDED;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.NotFound)
            {
                return Properties.Resources.STR_XML_NOTFOUND;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.UnexpectedError)
            {
                return Properties.Resources.STR_XML_UNEXPECTEDERROR;
            }
            else if (ert == SxpSoap.sxp.ErrorReasonType.UnsupportedOperation)
            {
                return Properties.Resources.STR_XML_UNSUPPORTEDOPERATION;
            }
            else
            {
                return string.Empty;
            }
        }

        public XmlElement ConvertStringToXmlElement(String s)
        {
            XmlDocument doc = new XmlDocument();
            // With a null resolver the parser does not fetch external DTDs or entities. Whitespace
            // nodes are kept so the returned element matches the text exactly. Malformed text
            // throws XmlException. The root stays owned by the new document, so adding it to
            // another document needs ImportNode.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            doc.Load(new StringReader(s));
            return doc.DocumentElement;
        }

        //--------------------------------------------------
        //  ファイル名:IsUpdateAcl
        //  処理内容：Aclが更新されたか判定
        //  処理費用：AcE－007
        //--------------------------------------------------
        public Boolean IsUpdateAcl(AccessRestriction arSpec, AccessRestriction arDB)
        {
            // Checks a fixed list of fourteen attributes in order and returns true at the first
            // one that is present in both restrictions with different text. An attribute missing
            // from either side never counts as changed. For example, STR_PRINT "1" in the spec
            // against "0" in the database gives true. STR_PRINT present only in the spec gives
            // false, unless a later attribute differs.
            Boolean bIsUpdated = false;
            if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_PCPRINT) && arDB.Attributes.ContainsKey(Properties.Resources.STR_PCPRINT) && arSpec.Attributes[Properties.Resources.STR_PCPRINT] != arDB.Attributes[Properties.Resources.STR_PCPRINT])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_PCPRINTCOLOR) && arDB.Attributes.ContainsKey(Properties.Resources.STR_PCPRINTCOLOR) && arSpec.Attributes[Properties.Resources.STR_PCPRINTCOLOR] != arDB.Attributes[Properties.Resources.STR_PCPRINTCOLOR])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_PRINT) && arDB.Attributes.ContainsKey(Properties.Resources.STR_PRINT) && arSpec.Attributes[Properties.Resources.STR_PRINT] != arDB.Attributes[Properties.Resources.STR_PRINT])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_COLOR) && arDB.Attributes.ContainsKey(Properties.Resources.STR_COLOR) && arSpec.Attributes[Properties.Resources.STR_COLOR] != arDB.Attributes[Properties.Resources.STR_COLOR])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_COPY) && arDB.Attributes.ContainsKey(Properties.Resources.STR_COPY) && arSpec.Attributes[Properties.Resources.STR_COPY] != arDB.Attributes[Properties.Resources.STR_COPY])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_COPYCOLOR) && arDB.Attributes.ContainsKey(Properties.Resources.STR_COPYCOLOR) && arSpec.Attributes[Properties.Resources.STR_COPYCOLOR] != arDB.Attributes[Properties.Resources.STR_COPYCOLOR])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_USBPRINT) && arDB.Attributes.ContainsKey(Properties.Resources.STR_USBPRINT) && arSpec.Attributes[Properties.Resources.STR_USBPRINT] != arDB.Attributes[Properties.Resources.STR_USBPRINT])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_USBCOLOR) && arDB.Attributes.ContainsKey(Properties.Resources.STR_USBCOLOR) && arSpec.Attributes[Properties.Resources.STR_USBCOLOR] != arDB.Attributes[Properties.Resources.STR_USBCOLOR])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_SCANTOEMAIL) && arDB.Attributes.ContainsKey(Properties.Resources.STR_SCANTOEMAIL) && arSpec.Attributes[Properties.Resources.STR_SCANTOEMAIL] != arDB.Attributes[Properties.Resources.STR_SCANTOEMAIL])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_SCANTOSERVER) && arDB.Attributes.ContainsKey(Properties.Resources.STR_SCANTOSERVER) && arSpec.Attributes[Properties.Resources.STR_SCANTOSERVER] != arDB.Attributes[Properties.Resources.STR_SCANTOSERVER])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_SCANTOUSBMEMORY) && arDB.Attributes.ContainsKey(Properties.Resources.STR_SCANTOUSBMEMORY) && arSpec.Attributes[Properties.Resources.STR_SCANTOUSBMEMORY] != arDB.Attributes[Properties.Resources.STR_SCANTOUSBMEMORY])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_FAX) && arDB.Attributes.ContainsKey(Properties.Resources.STR_FAX) && arSpec.Attributes[Properties.Resources.STR_FAX] != arDB.Attributes[Properties.Resources.STR_FAX])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_SCANTOIFAX) && arDB.Attributes.ContainsKey(Properties.Resources.STR_SCANTOIFAX) && arSpec.Attributes[Properties.Resources.STR_SCANTOIFAX] != arDB.Attributes[Properties.Resources.STR_SCANTOIFAX])
            {
                bIsUpdated = true;
            }
            else if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_SCANTOFAXSERVER) && arDB.Attributes.ContainsKey(Properties.Resources.STR_SCANTOFAXSERVER) && arSpec.Attributes[Properties.Resources.STR_SCANTOFAXSERVER] != arDB.Attributes[Properties.Resources.STR_SCANTOFAXSERVER])
            {
                bIsUpdated = true;
            }

            return bIsUpdated;
        }

        //--------------------------------------------------
        //  ファイル名:IsUpdateMember
        //  処理内容：Restriction Memberが更新されたか判定
        //  処理費用：AcE－007
        //--------------------------------------------------
        public Boolean IsUpdateMember(AccessRestriction arSpec, AccessRestriction arDB, String key)
        {
            // Each side holds its member list as an XML string under key, and a missing or empty
            // entry means no list. Whitespace is not preserved, so indentation adds no child nodes
            // to the counts below. Malformed text throws XmlException.
            XmlElement xeSpec = null;
            if (arSpec.Attributes.ContainsKey(key) && arSpec.Attributes[key] != String.Empty)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.PreserveWhitespace = false;
                doc.Load(new StringReader(arSpec.Attributes[key]));
                xeSpec = doc.DocumentElement;
            }
            XmlElement xeDB = null;
            if (arDB.Attributes.ContainsKey(key) && arDB.Attributes[key] != String.Empty)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.PreserveWhitespace = false;
                doc.Load(new StringReader(arDB.Attributes[key]));
                xeDB = doc.DocumentElement;
            }

            // A list present on only one side is a change, and a list absent on both sides is not.
            if ((xeSpec == null && xeDB != null) || (xeDB == null && xeSpec != null))
            {
                return true;
            }
            else if (xeSpec == null && xeDB == null)
            {
                return false;
            }
            else if (xeSpec.ChildNodes.Count == 0 && xeDB.ChildNodes.Count != 0)
            {
                // 全て削除
                if (key == Properties.Resources.STR_XML_ASSIGNEDROLES)
                {
                    // 削除リストを登録
                    if (!arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE))
                    {
                        // In this case the delete list replaces any earlier one, and no add list
                        // is written.
                        arSpec.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE, xeDB.OuterXml);
                    }
                    else
                    {
                        arSpec.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE] = xeDB.OuterXml;
                    }
                }
                return true;
            }
            else if (xeSpec.ChildNodes.Count != 0 && xeDB.ChildNodes.Count == 0)
            {
                // 全て追加
                if (key == Properties.Resources.STR_XML_ASSIGNEDROLES)
                {
                    // 追加リストを登録
                    if (!arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD))
                    {
                        // Adding to an empty database list records the whole spec list as the add
                        // list, replacing any earlier one.
                        arSpec.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD, xeSpec.OuterXml);
                    }
                    else
                    {
                        arSpec.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_ADD] = xeSpec.OuterXml;
                    }
                }
                return true;
            }
            else if (xeSpec.ChildNodes.Count == 0 && xeDB.ChildNodes.Count == 0)
            {
                // Two empty lists count as equal.
                return false;
            }

            // Each spec member needs a database member with the same id. For the permissions key
            // the inner text must also match, so a changed permission value counts as a mismatch
            // even though the id exists. For example, spec id 3 with text r against database id 3
            // with text w is not found, and the method returns true.
            foreach (XmlElement xeChild in xeSpec.ChildNodes)
            {
                Boolean isFind = false;
                foreach (XmlElement xeDBChild in xeDB.ChildNodes)
                {
                    if (xeChild.GetAttribute(Properties.Resources.STR_XML_ID) == xeDBChild.GetAttribute(Properties.Resources.STR_XML_ID))
                    {
                        if (key == Properties.Resources.STR_XML_PERMISSIONS)
                        {
                            if (xeChild.InnerText == xeDBChild.InnerText)
                            {
                                isFind = true;
                                break;
                            }
                        }
                        else
                        {
                            isFind = true;
                            break;
                        }
                    }
                }
                if (!isFind)
                {
                    // 削除リストを登録
                    if (key == Properties.Resources.STR_XML_ASSIGNEDROLES)
                    {
                        // 削除リストを登録
                        if (!arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE))
                        {
                            // For assigned roles a mismatch is recorded as a full replacement: the
                            // delete list is the whole database list and the add list is the whole
                            // spec list, not only the members that differ. For example, spec ids 1
                            // and 2 against database id 1 give delete = database list and add =
                            // spec list.
                            arSpec.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE, xeDB.OuterXml);
                        }
                        else
                        {
                            arSpec.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE] = xeDB.OuterXml;
                        }

                        // 追加リストを登録
                        if (!arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD))
                        {
                            arSpec.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD, xeSpec.OuterXml);
                        }
                        else
                        {
                            arSpec.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_ADD] = xeSpec.OuterXml;
                        }
                    }
                    return true;
                }
            }

            // This reverse pass catches database members that are missing from the spec. It
            // compares ids only, because differing permission text was already caught in the first
            // pass.
            foreach (XmlElement xeDBChild in xeDB.ChildNodes)
            {
                Boolean isFind = false;
                foreach (XmlElement xeChild in xeSpec.ChildNodes)
                {
                    if (xeDBChild.GetAttribute(Properties.Resources.STR_XML_ID) == xeChild.GetAttribute(Properties.Resources.STR_XML_ID))
                    {
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                {
                    // 削除リストを登録
                    if (key == Properties.Resources.STR_XML_ASSIGNEDROLES)
                    {
                        // 削除リストを登録
                        if (!arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE))
                        {
                            arSpec.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE, xeDB.OuterXml);
                        }
                        else
                        {
                            arSpec.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE] = xeDB.OuterXml;
                        }

                        // 追加リストを登録
                        if (!arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD))
                        {
                            arSpec.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD, xeSpec.OuterXml);
                        }
                        else
                        {
                            arSpec.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_ADD] = xeSpec.OuterXml;
                        }
                    }
                    return true;
                }
            }

            // Every member matches on both sides, so nothing has been written to arSpec.
            return false;
        }
    }
}
