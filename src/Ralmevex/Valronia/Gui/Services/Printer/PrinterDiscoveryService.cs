/*
 * Wraps an imported discovery part for the web layer: the Discovery and DiscoveryList overloads
 * forward an IP list, an IP range or search criteria to it and return its result string unchanged,
 * while GetIPList turns uploaded text files into the list that the first overload takes. MEF must
 * set the import before any discovery call. Dispose releases the base resources and then the part.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Web;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    /// <summary>
    /// 发现打印机服务
    /// </summary>
    public class PrinterDiscoveryService : CommonService, IPrinterDiscovery
    {
        /// <summary>
        /// 发现打印机服务实现
        /// </summary>
        [Import]
        public IDiscoveryService Discoveryer { get; set; }

        #region IPrinterDiscovery メンバ

        /// <summary>
        /// 发现打印机服务[IP列表]
        /// </summary>
        /// <param name="ipList">IP列表</param>
        /// <returns>打印机XML数据</returns>
        public string Discovery(List<string> ipList)
        {

            // The list is forwarded unchanged; no address check happens here.
            return Discoveryer.Discovery(ipList);
        }

        /// <summary>
        /// 发现打印机服务[范围]
        /// </summary>
        /// <param name="fromIP">从IP</param>
        /// <param name="toIP">至IP</param>
        /// <returns>打印机XML数据</returns>
        public string Discovery(string fromIP, string toIP)
        {
            return Discoveryer.Discovery(fromIP, toIP);
        }

        /// <summary>
        /// 提取IP列表从文本文件
        /// </summary>
        /// <param name="files">文件</param>
        /// <returns>IP列表</returns>
        public List<string> GetIPList(HttpFileCollectionBase files)
        {
            var ips = new List<string>();
            // Each uploaded file is read to the end and its CRLF line breaks become commas before
            // splitting, so a file holding "a\r\nb,c" yields a, b and c; null entries are skipped,
            // blank lines or a trailing line break give empty strings, duplicates are kept, and
            // files are appended in collection order.
            files.Cast<string>()
                 .Select(upload => files[upload])
                 .Where(httpPostedFileBase => httpPostedFileBase != null)
                 .Select(httpPostedFileBase => httpPostedFileBase.InputStream)
                 .Select(stream => new StreamReader(stream))
                 .Select(reader => reader.ReadToEnd().Replace("\r\n", ","))
                 .Select(ipstring => new List<string>(ipstring.Split(',')))
                 .ToList()
                 .ForEach(ip => ips.AddRange(ip));
            return ips;
        }


        /// <summary>
        /// 发现打印机（批量发现查询）
        /// </summary>
        /// <param name="searchList">查询所表达式</param>
        /// <param name="excludeList">排除所表达式</param>
        /// <param name="name">发现打印机名字</param>
        /// <param name="usbType">发现的USB类型</param>
        /// <param name="condition">条件表达式</param>
        /// <returns>打印机XML数据</returns>
        public string DiscoveryList(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition)
        {
            return Discoveryer.DiscoveryList(searchList, excludeList, name, usbType, condition);       
        }
        #endregion

        #region IDisposable メンバ
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            if (this.Discoveryer != null)
            {
                this.Discoveryer.Dispose();
            }
        }
        #endregion
    }
}
