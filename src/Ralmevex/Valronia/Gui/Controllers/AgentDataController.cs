/*
 * Receives compressed printer data posted by an agent, stores it through IAgentDataService and
 * answers with a small XML command document, "OK" for a test request or "NG" when nothing could be
 * read. Index creates the service when none was injected, runs RetrieveAndSaveData and then
 * disposes the service, so the service lives for one request. The body travels from PostedData
 * (raw ASCII text) to GzDecompressBase64Utf8 (Base64, then a 4-byte length prefix plus gzip), to
 * LogPost (an optional copy on disk) and then to SaveAgentPrinter. Replies are written straight to
 * Response, and the action returns null so MVC adds nothing further.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Xml;
using Ralmevex.Valronia.Gui.Services.Interface;
namespace Ralmevex.Valronia.Gui.Controllers
{
    public class AgentDataController : Controller
    {
        public IAgentDataService AgentDataService { get; set; }
        public IGetSystemSetting SystemSetting { get; set; }

        /// <summary>
        /// Used in two ways: when this folder exists, every decoded post is written below it by
        /// LogPost; when it is absent, logging is skipped.
        /// </summary>
        const string sFolder = @"c:\tmp\gaia\";

        //
        // GET: /AgentData/
        public ActionResult Index()
        {
            // Read through HttpContext.Current, so the value may come from the query string, form,
            // cookies or server variables.
            var sMode = System.Web.HttpContext.Current.Request["mode"];
            if (sMode == "test") {
                Response.Write("OK");
            }
            else {
                if (AgentDataService == null) {
                    AgentDataService = new Gui.Services.AgentData.AgentDataService();
                }

                // RetrieveAndSaveData relies on AgentDataService being non-null, which the lines
                // above ensure.
                RetrieveAndSaveData();

                if (AgentDataService!=null)
                {
                    AgentDataService.Dispose();
                }
            }
            return null;
        }

        private void RetrieveAndSaveData() {
            string strCompressedData;
            var strPlainData = RetrieveData(Request, out strCompressedData, true);

            if (!string.IsNullOrEmpty(strPlainData))
            {
                var doc = new XmlDocument();
                // Reply skeleton; the root element always exists after this load, so the
                // DocumentElement checks below always pass.
                doc.LoadXml("<commands/>");
                if (doc.DocumentElement != null)
                {
                    doc.DocumentElement.SetAttribute("Message", "Welcome!\r\n\r\n");
                }

                // The job-log settings are consulted only after a successful save; a failed save
                // still gets the welcome XML, without EnableDeviceLogs.
                if (AgentDataService.SaveAgentPrinter(strPlainData))
                {
                    if (SystemSetting == null) {
                        SystemSetting = new Services.User.SystemSetting();
                    }
                    var useUserAcquireJobLog = SystemSetting.GetSystemSetting("CollectDeviceJobLogsDis");
                    // On a successful post while CollectDeviceJobLogsDis is missing or not "1",
                    // the setting is switched to "1" and no body is written, so the agent receives
                    // an empty response; later posts take the else branch and get the XML with
                    // EnableDeviceLogs.
                    if (useUserAcquireJobLog == null ||
                        useUserAcquireJobLog.ToString() != "1")
                    {
                        SystemSetting.SetSystemSetting("CollectDeviceJobLogsDis", "1");
                    }
                    else
                    {
                        if (doc.DocumentElement != null)
                        {
                            var useGetJobLog = SystemSetting.GetSystemSetting("CollectDeviceJobLogsGet");
                            if (useGetJobLog != null &&
                            useGetJobLog.ToString() == "1")
                            {
                                // EnableDeviceLogs is "true" only when CollectDeviceJobLogsGet is
                                // exactly "1"; a missing setting gives "false".
                                doc.DocumentElement.SetAttribute("EnableDeviceLogs", "true");
                            }
                            else
                            {
                                doc.DocumentElement.SetAttribute("EnableDeviceLogs", "false");
                            }
                        }

                        Response.Write(doc.OuterXml);
                    }
                }
                else {
                    Response.Write(doc.OuterXml);
                }
            }
            else
            {
                // Reached for an empty body: an empty string Base64-decodes to zero bytes,
                // GzDecompress returns null and the IsNullOrEmpty test sends "NG".
                Response.Write("NG");
            }
        }


        private string RetrieveData(HttpRequestBase Request, out string strCompressedData, bool bUncompress)
        {
            var sContentType = Request.ContentType;
            strCompressedData = PostedData(Request);
            string strPlainData = string.Empty;

            // With bUncompress true, as RetrieveAndSaveData passes it, decoding always happens;
            // with false it happens only when sFolder exists, and otherwise an empty string is
            // returned while strCompressedData still holds the raw body.
            if (bUncompress || System.IO.Directory.Exists(sFolder))
            {
                strPlainData = GzDecompressBase64Utf8(strCompressedData);
                // Local requests are logged under the name "localhost", others under the client
                // host name, which becomes part of the log file name.
                if (!Request.IsLocal)
                {
                    LogPost(strPlainData, Request.UserHostName);
                }
                else
                {
                    LogPost(strPlainData, "localhost");
                }
            }
            return strPlainData;
        }

        private string PostedData(HttpRequestBase Request)
        {
            Stream readStream = Request.InputStream;
            // The whole body is read at once into an array sized from the stream length; ASCII
            // decoding suits Base64 text, which is plain ASCII.
            Int32 len = Convert.ToInt32(readStream.Length);

            var data = new Byte[len];
            readStream.Read(data, 0, len);

            ASCIIEncoding encoding = new ASCIIEncoding();
            string s = encoding.GetString(data);

            return s;
        }

        private string GzDecompressBase64Utf8(string compressedText)
        {
            var compressedBytes = Convert.FromBase64String(compressedText);
            return GzDecompress(compressedBytes, Encoding.UTF8);
        }

        /// <summary>
        /// Returns the decompressed content of <c>data</c>.
        /// <para>Note: See http://tools.ietf.org/html/rfc1952 for details of the gzip file format.</para>
        /// </summary>
        private string GzDecompress(byte[] data, Encoding encoding)
        {
            if (data == null)
                return null;
            if (data.Length <= 0)
                return null;

            using (var ms = new MemoryStream())
            {
                // Expected layout: a 4-byte decompressed length, read with BitConverter and so in
                // machine byte order, followed by a gzip stream; a negative length throws
                // InvalidDataException.
                int size = BitConverter.ToInt32(data, 0);
                if (size < 0)
                    throw new InvalidDataException("Invalid decompressed size.");
                ms.Write(data, 4, data.Length - 4);

                ms.Position = 0;
                using (var output = new MemoryStream())
                {
                    using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        var chunk = new byte[4096];
                        int remaining = size;
                        int read;
                        // Stops at the declared length or at the end of the gzip data, whichever
                        // comes first. Example: a length of 10000 with full reads takes 4096, 4096
                        // and then 1808 bytes; a stream that ends after 3000 bytes yields just
                        // those 3000.
                        while (remaining > 0 && (read = zip.Read(chunk, 0, Math.Min(chunk.Length, remaining))) > 0)
                        {
                            output.Write(chunk, 0, read);
                            remaining -= read;
                        }
                    }

                    // GetBuffer may be longer than the data written, so only output.Length bytes
                    // are decoded.
                    return encoding.GetString(output.GetBuffer(), 0, (int)output.Length);
                }
            }
        }
        static void LogPost(string sData, string sType) {
            if (!System.IO.Directory.Exists(sFolder))
                return;

            // One subfolder per day, named yyyy-MM-dd; posts from the same source within the same
            // second get the same file name, and the later one replaces the earlier because
            // StreamWriter overwrites an existing file.
            string sDir = sFolder + DateTime.Now.ToString("yyyy-MM-dd");
            if (!System.IO.Directory.Exists(sDir)) {
                System.IO.Directory.CreateDirectory(sDir);
            }

            string sFileName = DateTime.Now.ToString("yyyyMMdd_hhmmss_") + sType + ".xml";
            using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(sDir + "\\" + sFileName)) {
                streamWriter.Write(sData);
            }
        }
    }
}
