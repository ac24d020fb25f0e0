/*
 * Finds printers over SNMP across a list or a range of IPv4 addresses by giving each address, or
 * each batch of addresses, to a ComDiscoveryEntity with DealResult as its callback. Found printers
 * arrive as non-null PrinterInfo values, and each request reports its end with a null. overCount
 * counts those nulls against ipcount, the number of requests sent. In synchronous mode results
 * collect in PrinterList while the caller polls until the two counts match. In asynchronous mode
 * each result and a final null go to ComDisHandler instead, so that handler must be set before
 * Discovery is called.
 */
using System;
using Ralmevex.Valronia.Biz.Common.ComApi;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Net;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Text;
using System.Collections;
using System.IO;
using System.Threading;


namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// ComApiの検索機能を実装するクラス
    /// </summary>
    public class ComDiscoveryUtil
    {
        //COMMON共通検索応答の時間
        private const string COMMONLEVEL = "ComApiDisLevel";

        //COMMON共通検索タイムアウトの時間
        private const string COMMONDISTIMEOUT = "ComApiDisTimeOut";

        //COMMON検索タイムアウトの時間
        private const string COMMONSNMPTIMEOUT = "ComApiSnmpTimeOut";

        //バックアップ取得対象機器のMACアドレス取得のMIBオブジェクトID
        private const string BACKUPMACMIBOID = "BackUpMacMIBOid";

        //検索件数
        private const string DISCOVERCOUNT = "DiscoverCout";

        private const int IPLENGHT1 = 255;
        private const int IPLENGHT2 = 256;

        /// <summary>
        /// 非同期モード。
        /// </summary>
        private bool asynchrony = false;

        /// <summary>
        /// 検索完了後のイベント。
        /// </summary>
        private ComDiscoveryHandler disHandler;

        /// <summary>
        /// プリンターの情報。
        /// </summary>
        private List<PrinterInfo> printerList = new List<PrinterInfo>();

        /// <summary>
        /// IPfrom_to_のカウント。
        /// </summary>
        private int ipcount;
        /// <summary>
        /// 終了したカウント。
        /// </summary>
        private int overCount;

        /// <summary>
        /// 検索完了後のイベントプロパティ。
        /// </summary>
        public ComDiscoveryHandler ComDisHandler
        {
            set { disHandler = value; }
            get { return disHandler; }
        }

        /// <summary>
        /// 非同期モードプロパティ。
        /// </summary>
        public bool Asynchrony
        {
            set { asynchrony = value; }
            get { return asynchrony; }
        }

        /// <summary>
        /// プリンターの情報プロパティ。
        /// </summary>
        public List<PrinterInfo> PrinterList
        {
            get { return printerList; }
        }

        /// <summary>
        /// Static, so one lock is shared by every instance of the class; DealResult holds it while
        /// it changes printerList or overCount and while it calls the handler.
        /// </summary>
        private static volatile object printListLock = new object();

        /// <summary>
        /// 範囲検索条件でプリンターを検索する機能（Snmp-Getコマンドによる）。
        /// </summary>
        /// <param name="ipfrom">IPfrom</param>
        /// <param name="ipto">IPTO</param>
        /// <param name="community">Community</param>
        public void Discovery(string ipfrom, string ipto, string community)
        {
            if (string.IsNullOrEmpty(ipfrom))
            {
                throw new GaiaException("IPFrom is null", GaiaError.FATAL, GaiaLevel.ERROR);
            }

            if (string.IsNullOrEmpty(ipto))
            {
                throw new GaiaException("IPTo is null", GaiaError.FATAL, GaiaLevel.ERROR);
            }

            if (string.IsNullOrEmpty(community))
            {
                throw new GaiaException("community is null", GaiaError.FATAL, GaiaLevel.ERROR);
            }

            List<string> ipList = new List<string>();
            //ipfromとipto 両方同じ場合は検索IPを作成不要。
            if (ipfrom.Equals(ipto))
            {
                ipcount = 1;
                ipList.Add(ipfrom);
            }
            else
            {
                // ConvertToList expands every address between the two ends, inclusive, and accepts
                // the ends in either order.
                ipList = ConvertToList(ipfrom, ipto);
            }
            // One entity is started per address, and each is expected to send one null when it
            // ends, so overCount must reach this count.
            ipcount = ipList.Count;
            overCount = 0;

            // Parse throws if a setting is missing or not a number, so a bad setting stops the
            // search before any request is sent.
            UInt32 level = UInt32.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONLEVEL));
            Int32 timeout = Int32.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONDISTIMEOUT));
            int snmptimeout = Int32.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONSNMPTIMEOUT));
            // The MAC OID setting is read and passed only in this single-address overload.
            string macOid = SettingFactory.GetInstance().GetComponent().GetSystemSetting(BACKUPMACMIBOID);

            for (int i = 0; i < ipList.Count; i++)
            {
                ComDiscoveryEntity comDis = new ComDiscoveryEntity();
                // DealResult can be called from other threads while this loop is still starting
                // requests.
                comDis.Discovery(level, ipList[i], community, DealResult, timeout, snmptimeout, macOid);
            }
            if (!asynchrony)
            {
                // Polls every 100 ms for at most timeout + 1 seconds: with timeout 5 that is
                // (5+1)*1000/100 = 60 passes, about 6 s. After that the method returns with
                // whatever printers have arrived, even if some requests have not ended.
                for (int i = 0; i < (timeout + 1) * 1000 / 100; i++)
                {
                    Thread.Sleep(100);
                    // Stops early once every request has sent its null.
                    if (ipcount == overCount)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// IP範囲検索のプロトコルへ提供する機能
        /// </summary>
        /// <param name="ipList">IPアドレス一覧</param>
        /// <param name="community">コミュニティ</param>
        public void Discovery(List<string> ipList, string community)
        {
            // Only community is checked here; ipList is used as given.
            if (string.IsNullOrEmpty(community))
            {
                throw new GaiaException("community is null", GaiaError.FATAL, GaiaLevel.ERROR);
            }
            // Counters are reset because the same instance can run several searches.
            ipcount = 0;
            overCount = 0;

            UInt32 level = UInt32.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONLEVEL));
            Int32 timeout = Int32.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONDISTIMEOUT));
            int snmptimeout = Int32.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONSNMPTIMEOUT));
            string discountStr = SettingFactory.GetInstance().GetComponent().GetSystemSetting(DISCOVERCOUNT);
            // Batch size falls back to 500 when the DiscoverCout setting cannot be parsed.
            int disCount = 500;
            int timeoutMal = timeout;
            try
            {
                disCount = int.Parse(discountStr);
            }
            catch
            {
                disCount = 500;
            }

            // Asynchronous mode counts every batch up front, so DealResult compares against the
            // final total. For 1200 addresses and a batch size of 500, ipcount is 3 (batches of
            // 500, 500 and 200). If batches were counted one at a time, the first batch's null
            // could match the count and signal the end early.
            if (asynchrony) for (int k = 0; k < ipList.Count; k += disCount) ipcount++;
            for (int j = 0; j < ipList.Count; j += disCount)
            {
                // Synchronous mode raises the count just before sending each batch, so the wait
                // below ends when that batch's null arrives.
                if (!asynchrony) ipcount++;
                int tempCount = ipList.Count - j;
                // The last batch takes only what is left, for example 200 of 1200.
                if (tempCount > disCount) tempCount = disCount;

                List<string> ipTemp = ipList.GetRange(j, tempCount);
                // The batch goes to the entity as one NUL-separated ASCII block rather than as a
                // list.
                byte[] addrs = TransformIp(ipTemp);

                ComDiscoveryEntity comDis = new ComDiscoveryEntity();
                comDis.Discovery(level, addrs, community, DealResult, timeoutMal, snmptimeout);

                // In asynchronous mode every batch is sent without waiting. In
                // synchronous mode each batch is awaited with no time limit, so a batch that never
                // sends its null completion blocks this call forever.
                if (asynchrony) continue;
                while (true)
                {
                    Thread.Sleep(100);
                    if (ipcount == overCount)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 検索完了後のイベント処理。
        /// </summary>
        /// <param name="printerInfo">プリンター情報。</param>
        private void DealResult(PrinterInfo printerInfo)
        {
            // In synchronous mode printers are kept for PrinterList, and a null only moves the
            // finished count forward.
            if (!asynchrony)
            {
                lock (printListLock)
                {
                    if (printerInfo != null)
                    {
                        printerList.Add(printerInfo);
                    }
                    else
                    {
                        overCount++;
                    }
                }
            }

            if (asynchrony)
            {
                lock (printListLock)
                {
                    // In asynchronous mode nothing is stored: each printer goes straight to the
                    // caller's handler, under the lock.
                    if (printerInfo != null)
                    {
                        disHandler(printerInfo);
                    }
                    else
                    {
                        overCount++;
                    }
                }

                // When the last expected null has arrived, disHandler(null) tells the caller that
                // every request has finished.
                if (overCount == ipcount)
                {
                    disHandler(null);
                }
            }
        }

        #region 私有メソッド

        /// <summary>
        /// IP範囲からIP一覧を作成する。
        /// </summary>
        /// <param name="ipfrom">IPfrom</param>
        /// <param name="ipto">IPto</param>
        /// <returns>IPList</returns>
        private List<string> ConvertToList(string ipfrom, string ipto)
        {
            //ipfrom ipto の大小かどうかのチェック
            byte[] from = new Stack<byte>(IPAddress.Parse(ipfrom).GetAddressBytes()).ToArray();
            byte[] to = new Stack<byte>(IPAddress.Parse(ipto).GetAddressBytes()).ToArray();

            UInt32 fromIP = BitConverter.ToUInt32(from, 0);
            UInt32 toIP = BitConverter.ToUInt32(to, 0);

            // Swapping the ends lets a range given high-to-low produce the same list.
            if (fromIP > toIP)
            {
                UInt32 temp = fromIP;
                fromIP = toIP;
                toIP = temp;
            }

            List<string> ipList = new List<string>();
            for (UInt32 u = fromIP; u <= toIP; u++)
            {
                // new IPAddress(u) stores the value low byte first, so reversing once more
                // restores the dotted order.
                ipList.Add(new IPAddress(new Stack<byte>(new IPAddress(u).GetAddressBytes()).ToArray()).ToString());
            }
            return ipList;
        }

        /// <summary>
        /// 検索ログをファイルに出力する。
        /// </summary>
        /// <param name="strFuncName">機能名</param>
        /// <param name="message">メッセージ</param>
        private static void logger(string strFuncName, string message)
        {
            FileStream fs = null;
            try
            {
                string path = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                string logFile = path + "\\discovery.txt";
                // OpenOrCreate keeps the existing text but starts at position 0, which is why the
                // writer seeks to the end and each call appends one line.
                fs = new FileStream(logFile, FileMode.OpenOrCreate);
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    // The StreamWriter now owns the stream and disposes it. Clearing fs stops the
                    // finally block from disposing it a second time, while still covering a
                    // failure in the StreamWriter constructor.
                    fs = null;
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    // Each line holds the date and time, the milliseconds, the function name and
                    // the message. Errors are not caught and reach the caller.
                    sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, message);
                    sw.Flush();
                }
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// IP一覧からNUL区切りのASCIIバイト列を作成する。
        /// </summary>
        /// <param name="ipList">IP一覧</param>
        /// <returns>バイト列</returns>
        private byte[] TransformIp(List<string> ipList)
        {
            // The array stays null for an empty list, and null is what the method returns in that
            // case.
            byte[] addresses = null;

            foreach (string ip in ipList)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(ip);
                if (addresses == null)
                {
                    addresses = new byte[bytes.Length];
                    bytes.CopyTo(addresses, 0);
                }
                else
                {
                    int length = addresses.Length;
                    Array.Resize<byte>(ref addresses, length + bytes.Length);
                    bytes.CopyTo(addresses, length);
                }
                // Every address is followed by a NUL.
                Array.Resize<byte>(ref addresses, addresses.Length + 1);
                addresses[addresses.Length - 1] = 0;
            }

            if (addresses != null)
            {
                Array.Resize<byte>(ref addresses, addresses.Length + 1);
                addresses[addresses.Length - 1] = 0;
            }

            return addresses;
        }

        #endregion
    }
}
