/*
 * Encodes name and value pairs into bytes in which each data byte travels as a random key byte
 * followed by that key XORed with the data byte, and decodes printer replies in the same pair
 * format back to text. The list encoder writes each pair as key, tab, value and CRLF, encodes it
 * as UTF-8, and reports both lengths for the command header its callers build. The single-pair
 * overload wraps its pair in a list and delegates. The byte-list decoder first skips the reply's
 * header up to the first CRLF and then undoes the pairs.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController
    {
        /// <summary>
        /// 簡易暗号化した名寄帳の復号化
        /// </summary>
        /// <param name="result">復号化対象文字列</param>
        /// <returns>解析された名寄帳</returns>
        private String DoConvertCanNotReadDataTStringEx(List<Byte> result)
        {
            // A null reply gives null. A reply with no CRLF leaves tmp empty and decodes to an
            // empty string.
            if (result == null)
            {
                return null;
            }
            List<Byte> tmp = new List<byte>();
            for (Int32 i = 0; i < result.Count; i++)
            {
                if (result[i] == 0x0D && result[i + 1] == 0x0A)
                {
                    // Keeps the bytes after the first CRLF but drops the reply's final byte. For
                    // example, 10 bytes with CRLF at indices 2 and 3 keep indices 4 to 8.
                    tmp = result.GetRange(i + 2, result.Count - (i + 2) - 1);
                    break;
                }
            }
            Byte[] exChangeEx = new Byte[tmp.Count];
            Byte[] exChangeEx1 = tmp.ToArray();
            // Encoded data always comes in key and data pairs, so an odd count returns null.
            if (exChangeEx1.Length % 2 != 0)
            {
                return null;
            }
            for (int i = 0; i < exChangeEx1.Length; i += 2)
            {
                // The key XORed with (key XOR data) gives back the data byte: the pair 0x12, 0x53
                // gives 0x41. Results are written only to even indices, and the odd slots stay
                // zero.
                exChangeEx[i] = (Byte)(exChangeEx1[i] ^ exChangeEx1[i + 1]);
            }
            Byte[] exChangeEx2 = new Byte[exChangeEx.Length / 2];
            // Compacts the even slots into a half-length array before the UTF-8 decode.
            for (int i = 0; i < exChangeEx.Length / 2; i++)
            {
                exChangeEx2[i] = exChangeEx[i * 2];
            }
            String result2 = Encoding.UTF8.GetString(exChangeEx2);
            return new string(result2.ToCharArray());
        }

        /// <summary>
        /// 簡易暗号化した名寄帳の復号化
        /// </summary>
        /// <param name="result">復号化対象文字列</param>
        /// <returns>解析された名寄帳</returns>
        private string DoConvertCanNotReadDataTString(String result)
        {
            // Only the first line that does not start with @PJL is decoded, even if it is empty.
            // If every line is a PJL line, the result is null.
            foreach (string s in System.Text.RegularExpressions.Regex.Split(result, "\r\n"))
            {
                if (!s.StartsWith("@PJL"))
                {
                    List<char> exChange = new List<char>();
                    // Bytes come from the system default code page, and each XOR result becomes
                    // one char, so multi-byte characters are not rebuilt here.
                    Byte[] data = Encoding.Default.GetBytes(s);
                    if (data.Length % 2 != 0)
                    {
                        return null;
                    }
                    for (int i = 0; i < data.Length; i += 2)
                    {
                        exChange.Add((Char)(data[i] ^ data[i + 1]));
                    }
                    return new string(exChange.ToArray());
                }
            }
            return null;
        }

        /// <summary>
        /// 簡易暗号化した名寄帳の復号化
        /// </summary>
        /// <param name="result">復号化対象文字列</param>
        /// <returns>解析された名寄帳</returns>
        private String DoConvertCanNotReadDataTString(Byte[] result)
        {
            // Returns null for any input.
            return null;
        }

        /// <summary>
        /// 名寄せリストを簡易暗号化して返却する
        /// </summary>
        /// <param name="namePin">簡易暗号化対象名寄せリスト.</param>
        /// <param name="beforeCovertLength">[out]暗号化前のバイトサイズ</param>
        /// <param name="afterCovertLength">[out]暗号化後のバイトサイズ</param>
        /// <returns>簡易暗号化した名寄せリスト</returns>
        internal Byte[] DoConvertToCanNotReadData(KeyValuePair<String, String> namePin, out Int32 beforeCovertLength, out Int32 afterCovertLength)
        {
            return this.DoConvertToCanNotReadData(
                new List<KeyValuePair<String, String>>() { namePin },
                out beforeCovertLength,
                out afterCovertLength);
        }

        /// <summary>
        /// 名寄せリストを簡易暗号化して返却する
        /// </summary>
        /// <param name="namePins">簡易暗号化対象名寄せリスト.</param>
        /// <param name="beforeCovertLength">[out]暗号化前のバイトサイズ</param>
        /// <param name="afterCovertLength">[out]暗号化後のバイトサイズ</param>
        /// <returns>簡易暗号化した名寄せリスト</returns>
        private Byte[] DoConvertToCanNotReadData(IEnumerable<KeyValuePair<String, String>> namePins, out Int32 beforeCovertLength, out Int32 afterCovertLength)
        {
            StringBuilder namePinString = new StringBuilder();
            foreach (KeyValuePair<string, string> p in namePins)
            {
                namePinString.Append(p.Key);
                namePinString.Append("\t");
                namePinString.Append(p.Value);
                namePinString.Append("\r\n");
            }
            // Counts characters of the serialised text, not UTF-8 bytes. The two counts match only
            // when every character is one byte in UTF-8.
            beforeCovertLength = namePinString.Length;
            List<Byte> exChange = new List<byte>();
            Byte[] data = Encoding.UTF8.GetBytes(namePinString.ToString());
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                Byte[] random = new Byte[1];
                foreach (Byte b in data)
                {
                    // Key bytes 0x00 and 0xFF are drawn again, so no key byte is zero or all ones.
                    do
                    {
                        rng.GetBytes(random);
                    }
                    while (random[0] == 0x00 || random[0] == 0xFF);
                    exChange.Add(random[0]);
                    // Each input byte becomes two bytes, so afterCovertLength is twice the UTF-8
                    // length. For example, key A with value B gives the text A, tab, B, CRLF: 5
                    // characters and 10 output bytes.
                    exChange.Add((Byte)(random[0] ^ b));
                }
            }
            afterCovertLength = exChange.Count;
            return exChange.ToArray();
        }
    }
}
