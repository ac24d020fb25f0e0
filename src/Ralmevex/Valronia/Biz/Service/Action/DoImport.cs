using System.Security.Cryptography;
using System.Linq;
using System;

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
        /// True when DBgetVer is at least newVer, compared part by part as integers: "2.10" vs
        /// "2.9" is true, "2.1" vs "2.3" is false, and equal versions are true. newVer needs at
        /// least as many parts as DBgetVer.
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
        /// Each input byte becomes a pair: a random key in 1..254, then key XOR byte. For example,
        /// 0x41 with key 0x07 gives 07 46. Output is twice the byte count, Base64-encoded.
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
                    if (szNew[N + 1].Equals(0))
                    {
                        // A zero second byte means the key equalled the input byte, so this byte
                        // is redone with a new key.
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
