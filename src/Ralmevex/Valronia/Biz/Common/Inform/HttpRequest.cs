/*
 * Holds a send target, a data title and a file path. It cuts the file into UTF-8 part files no
 * larger than the HTTP request size limit, then sends them through DominoSender.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /// <summary>
    /// HTTP 送信要求の基底クラス。送信先 Url、データ名 TitleOfData、送信ファイル PostFile を持つ。
    /// </summary>
    public class HttpRequest
    {
        public string Url { get; set; }

        public string TitleOfData { get; set; }

        public string PostFile { get; set; }

        /// <summary>
        /// PostFile を UTF-8 で HttpManager.GetMaxHttpRequestSize() バイト以下の部分ファイルに分ける。
        /// 部分ファイルは一時フォルダに「元の名前_番号.拡張子」で作り、番号は 1 から振る。
        /// </summary>
        public Dictionary<int, string> SplitFile()
        {
            string text = File.ReadAllText(PostFile, Encoding.UTF8);
            int maxSize = HttpManager.GetInstance().GetMaxHttpRequestSize();
            // Each call makes its own randomly named temp folder, so parts from separate calls
            // never collide.
            string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(directory);

            var parts = new Dictionary<int, string>();
            var part = new StringBuilder();
            int size = 0;
            for (int i = 0; i < text.Length; i++)
            {
                // サロゲートペアは分けない
                string c = char.IsHighSurrogate(text[i]) && i + 1 < text.Length ? text.Substring(i++, 2) : text.Substring(i, 1);
                int bytes = Encoding.UTF8.GetByteCount(c);
                // A part is closed before any character that would overflow it. With a 5-byte
                // limit, "abcあ" gives "abc" (3 bytes) and then "あ" (3 bytes), because 6 would
                // exceed 5. The part.Length check stops a character larger than the limit from
                // leaving an empty part behind.
                if (size + bytes > maxSize && part.Length > 0)
                {
                    WritePart(parts, directory, part.ToString());
                    part.Clear();
                    size = 0;
                }
                part.Append(c);
                size += bytes;
            }
            // An empty file still yields one empty part, numbered 1.
            if (part.Length > 0 || parts.Count == 0)
            {
                WritePart(parts, directory, part.ToString());
            }
            return parts;
        }

        private void WritePart(Dictionary<int, string> parts, string directory, string content)
        {
            int number = parts.Count + 1;
            string path = Path.Combine(directory, string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(PostFile), number, Path.GetExtension(PostFile)));
            // UTF8Encoding(false) writes no byte order mark, so each part's byte size matches the
            // counts made above.
            File.WriteAllText(path, content, new UTF8Encoding(false));
            parts.Add(number, path);
        }

        /// <summary>
        /// 分割したファイルを送信する。結果は DominoSender の RESULT / RESULTEXCEPTION
        /// </summary>
        public Dictionary<string, string> Send()
        {
            return new DominoSender(this).Send();
        }
    }
}
