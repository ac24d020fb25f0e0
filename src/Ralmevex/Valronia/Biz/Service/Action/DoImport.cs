/*
 * Provides shared helpers for import actions. Subclasses implement the abstract merge, delete and
 * save steps. The static helpers merge XML records into a synch document, compare dotted version
 * strings and encode a password string with a random key for each byte. The helpers keep no state
 * between calls, so they can be called in any order.
 */
using System.Security.Cryptography;
using System.Linq;
using System;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public abstract class DoImport
    {
        public abstract void MergeID(string importPrinterId, string CurrentPrinterId);
        public abstract void DeleteS();
        public abstract void DeleteWithoutS();
        public abstract void MergeData(string PrinterId);
        public abstract void Dosave(string path);

        /// <summary>
        /// Appends each imported record under the root of the synch document unless a synch record already has the same
        /// PrinterId and an equal parsed UpdateTime. A record with a missing or empty PrinterId, or an UpdateTime that does
        /// not parse, is skipped.
        /// </summary>
        protected static void MergeByPrinterIdAndUpdateTime(XmlNodeList importNodes, XmlDocument synch, string rootName)
        {
            // The root is looked up by absolute path, so rootName must be the name of the document
            // element; if it is not, nothing is merged.
            XmlNode root = synch.SelectSingleNode("/" + rootName);
            if (importNodes == null || root == null)
            {
                return;
            }
            foreach (XmlNode importNode in importNodes)
            {
                XmlNode printerId = importNode.SelectSingleNode("PrinterId");
                XmlNode updateTime = importNode.SelectSingleNode("UpdateTime");
                DateTime importTime;
                if (printerId == null || string.IsNullOrEmpty(printerId.InnerText) || updateTime == null || !DateTime.TryParse(updateTime.InnerText, out importTime))
                {
                    continue;
                }
                // The query runs against the live document for each import record, so a record
                // appended earlier in this loop also counts. It counts only when its element name
                // equals rootName, because the query matches only /rootName/rootName children.
                bool exists = synch.SelectNodes("/" + rootName + "/" + rootName).Cast<XmlNode>().Any(synchNode =>
                {
                    XmlNode synchPrinterId = synchNode.SelectSingleNode("PrinterId");
                    XmlNode synchUpdateTime = synchNode.SelectSingleNode("UpdateTime");
                    DateTime synchTime;
                    return synchPrinterId != null && synchPrinterId.InnerText == printerId.InnerText && synchUpdateTime != null
                        && DateTime.TryParse(synchUpdateTime.InnerText, out synchTime) && synchTime.Equals(importTime);
                });
                if (!exists)
                {
                    // importNode belongs to another document, so a new element is created in synch
                    // and only its children are copied through InnerXml. Attributes on the
                    // imported element itself are not carried over.
                    XmlElement record = synch.CreateElement(importNode.Name);
                    record.InnerXml = importNode.InnerXml;
                    root.AppendChild(record);
                }
            }
        }

        /// <summary>
        /// Walks the parts of DBgetVer from left to right. It returns false at the first part
        /// smaller than the matching part of newVer, and true at the first larger part or when all
        /// compared parts are equal. For example, 1.2.9 against 1.3.0 gives false, and 1.4 against
        /// 1.3.9 gives true. Every part must parse as an int, and newVer needs at least as many
        /// parts as DBgetVer, or the parse or the index throws.
        /// </summary>
        public static bool VerCompare(string DBgetVer, string newVer)
        {
            var result = true;
            var sourceVers = DBgetVer.Split('.').ToList();
            var targetVers = newVer.Split('.').ToList();
            for (var i = 0; i < sourceVers.Count; i++)
            {
                if (int.Parse(sourceVers[i]) < int.Parse(targetVers[i]))
                {
                    return false;
                }
                if (int.Parse(sourceVers[i]) > int.Parse(targetVers[i]))
                {
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Encodes each byte of the trimmed string as a pair: a random key byte from 1 to 254, then
        /// that key XORed with the source byte. The pairs are returned as Base64 of an array twice
        /// the byte count.
        /// </summary>
        public static string EncryptedPasswordData(string szString)
        {
            szString = szString.Trim();
            byte[] szByte = System.Text.Encoding.Default.GetBytes(szString);

            int keys;
            byte[] szNew = new byte[szByte.Length * 2];
            using (RandomNumberGenerator key = RandomNumberGenerator.Create())
            {
                byte[] keyByte = new byte[1];
                int n = 0, N = 0;
                for (; n < szByte.Length; ++n)
                {
                    do
                    {
                        key.GetBytes(keyByte);
                    } while (keyByte[0] == 0 || keyByte[0] == 255);
                    keys = keyByte[0];
                    szNew[N] = (byte)(keys & 0xff);
                    szNew[N + 1] = (byte)(szNew[N] ^ szByte[n]);
                    // A zero XOR result means the key equalled the source byte. n is stepped back
                    // so the same byte is encoded again with a fresh key, which keeps every second
                    // output byte non-zero. For example, source 0x41 with key 0x41 gives 0, so a
                    // new key is drawn for that byte.
                    if (szNew[N + 1].Equals(0))
                    {
                        --n;
                    }
                    else
                    {
                        N += 2;
                    }
                }
            }
            return Convert.ToBase64String(szNew);
        }

    }
}
