/*
 * Keeps an in-memory cache of printers and printer groups loaded from the PrinterDataBaseAccesser
 * singleton, runs network discovery through DiscoveryUtil, and stores alert event handlers by
 * action name in a dictionary that is mirrored to the database. Initialize and Release queue Init
 * and Final on a delegate, and those methods report their outcome only through observer.SetEvent.
 * Init and Final both hold mainLock, and Init fills printerList, printerGroupList and
 * alertEventHandlerList, which most public methods then read. Notified adds objects to the two
 * cached lists or removes them from those lists. DiscoveryPlural and Synchronize replace the two
 * cached lists with fresh copies from the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.Serialization;
using System.Diagnostics;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Setting;


namespace Ralmevex.Valronia.Biz.Printer {
    /// <summary>
    /// コンポーネント制御クラス
    /// </summary>
    public class PrinterComponent : IPrinterComponent, IComponentProcess, IObserver
    {
        /// <summary>
        /// Reads the flag without taking mainLock. Init sets it only after every load step
        /// succeeds, and Final clears it.
        /// </summary>
        internal bool Initialized
        {
            get
            {
                return this.initialized;
            }
        }

        private readonly object mainLock = new object(); // Init/Release時のシンクロに利用
        /// <summary>
        /// Only Notified takes this lock, around its changes to printerList. The database reloads
        /// assign printerList without it.
        /// </summary>
        private readonly object printerListLock = new object();
        private readonly object fileLock = new object();
        /// <summary>
        /// Held by the reloads in DiscoveryPlural and Synchronize, by AddPrinterGroup and
        /// GetOrAddPrinterGroup, and by Notified when it changes groups. These callers are
        /// serialised on the group list.
        /// </summary>
        private readonly object groupListLock = new object();

        /// <summary>
        /// 機種情報ファイルの定義オブジェクトインスタンス
        /// </summary>
        private List<IPrinter> printerList;

        /// <summary>
        /// IPrinterGroupを格納しておくオブジェクト
        /// </summary>
        private List<IPrinterGroup> printerGroupList;

        /// <summary>
        /// 初期化済みフラグ
        /// </summary>
        private bool initialized;

        /// <summary>
        /// PrinterComponent用DatabaseAccesserオブジェクトインスタンス
        /// </summary> 
        private PrinterDataBaseAccesser dataBaseAccesser;

        /// <summary>
        /// アラートイベントハンドラのリスト
        /// アクション名をキーにアラートイベントハンドラを格納しておくディクショナリ
        /// </summary>
        private Dictionary<string, IAlertEventHandler> alertEventHandlerList;

        /// <summary>
        /// ハンドラ
        /// </summary>
        internal DoInitPrinterHandler initPrinterHandler;

        /// <summary>
        /// 非同期処理結果
        /// </summary>
        internal IAsyncResult asyncResult;

        /// <summary>
        /// コンポーネントを立ち上げたのち、機種一覧を生成したかのフラグ
        /// </summary>
        internal bool isPrinterLoadOk = false; // 台帳をメモリに取り込めたか

        /// <summary>
        /// 非同期初期化処理ハンドラです。</summary>
        /// <param name="observer">観測者</param>
        private delegate void AsyncInitializeHandler(ISystemObserver observer);

        /// <summary>
        /// システムモニタ監視インスタンス
        /// </summary>
        private ISystemMonitor _systemMonitor;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterComponent()
        {
            // Caches the system monitor at construction. WriteDebugLog fetches it again if this
            // field is null.
            _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
        }

        /// <summary>
        /// レコメンド
        /// PrinterComponentが所有する機種リストをスキャンして、新たに検出された機種情報を返す
        /// 指定されたターゲット情報をもとに探索を行う
        /// </summary>
        /// <param name="searchList">検索IPアドレスリスト</param>
        /// <param name="excludeList">検索除外IPアドレスリスト</param>
        /// <param name="names">コミュニティ名リスト</param>
        /// <returns>機器情報IForceの新たに検出されたリスト</returns>
        public List<IPrinter> Discovery(List<string> searchList, List<string> excludeList, List<string> names)
        {
            // 指定したIPアドレスの条件に一致する要素をコピー
            List<IPrinter> results = new List<IPrinter>();

            // Builds an order-keeping copy of searchList without duplicates. Where is evaluated
            // lazily while the loop adds, so each check sees the entries kept so far. For example,
            // [A, B, A] becomes [A, B].
            List<string> searchListTemp = new List<string>();
            foreach (string searchIp in searchList.Where(searchIp => !searchListTemp.Contains(searchIp)))
            {
                searchListTemp.Add(searchIp);
            }

            // Removes duplicate exclusion entries the same way before they are handed to every
            // per-target scan.
            List<string> exListTemp = new List<string>();
            foreach (string exIp in excludeList.Where(exIp => !exListTemp.Contains(exIp)))
            {
                exListTemp.Add(exIp);
            }

            // Scans each unique target on its own and merges the hits. A printer already in
            // results, by the printers' own equality, is skipped, so a device reached through two
            // targets appears once.
            foreach (string searchIp in searchListTemp)
            {
                foreach (IPrinter printer in Discovery(searchIp, exListTemp, names).Where(printer => !results.Contains(printer)))
                {
                    results.Add(printer);
                }
            }

            // This overload neither checks initialized nor expands "*" entries. Targets are passed
            // exactly as given.
            return results;
        }
        /// <summary>
        /// Logs how many agent entries came in and delegates the work. deleteAgentPrinters is
        /// passed by ref, so DiscoveryUtil may replace the caller's list object.
        /// </summary>
        public Dictionary<int, IPrinter> DiscoveryAgentPrinter(Dictionary<int, Dictionary<string, string>> agentDatalist, ref List<IPrinter> deleteAgentPrinters)
        {
            WriteDebugLog("discovery", "Acton ----------------------- start", "AgentDiscoveryCount: " + agentDatalist.Count());

            return new DiscoveryUtil().DiscoveryAgentPrinter(agentDatalist, ref deleteAgentPrinters);
        }
        /// <summary>
        /// Expands wildcards, scans every target in one DiscoveryUtil call, then reloads the cached
        /// printer and group lists from the database. Any exception in these steps leads to a
        /// service restart request.
        /// </summary>
        public List<IPrinter> DiscoveryPlural(List<string> searchList, List<string> excludeList, List<string> names)
        {
            this.WriteDebugLog("discovery", "Acton ----------------------- start", string.Format("InputDiscoveryCount: {0}", searchList.Count()));

            List<IPrinter> results = new List<IPrinter>();

            try
            {
                List<string> searchListTemp = new List<string>();
                // Changes the caller's list object in place: "*" entries are removed and their 255
                // expansions are appended, so the caller sees the expanded list afterwards.
                this.AnalyzeStarIP(ref searchList);
                foreach (string searchIp in searchList.Where(searchIp => !searchListTemp.Contains(searchIp)))
                {
                    searchListTemp.Add(searchIp);
                }

                // The deduplicated exclusion list is the one handed to the scan below.
                List<string> exListTemp = new List<string>();
                foreach (string exIp in excludeList.Where(exIp => !exListTemp.Contains(exIp)))
                {
                    exListTemp.Add(exIp);
                }

                this.WriteDebugLog("discovery", "ProcessedIP Search ----------------------- start", "InputDiscoveryCount: " + searchList.Count());
                IEnumerable<IPrinter> discoveries = new DiscoveryUtil().DiscoveryPlural(searchList, exListTemp, names);
                // Reuses the result if it is already an array; otherwise it is materialised once.
                // This keeps the count log and the merge loop from running a lazy discovery
                // enumeration twice.
                IPrinter[] discoveryDataBase = discoveries as IPrinter[] ?? discoveries.ToArray();
                this.WriteDebugLog("discovery", "searched DiscoveryPlural------------------------- end", "DiscoveryCount: " + discoveryDataBase.Count());

                // DB/メモリ情報の整合性を取る
                this.WriteDebugLog("discovery", "Synchronize printer --------------------------- start", "DiscoveryCount: " + this.printerList.Count());
                // Commits first so the reload reads the committed state. The out arguments replace
                // printerList and printerGroupList with new list objects rather than updating them
                // in place.
                PrinterDataBaseAccesser dataBaseAccesser = PrinterDataBaseAccesser.GetInstance();

                dataBaseAccesser.Commit();
                lock (this.groupListLock)
                {
                    dataBaseAccesser.GetPrinterList(out printerList, out printerGroupList);
                }
                this.WriteDebugLog("discovery", "Synchronize printer ----------------------------- end", "DiscoveryCount: " + this.printerList.Count());

                // Merges the scan results and drops entries already present, so duplicates from
                // overlapping targets are returned once.
                foreach (IPrinter discoveryData in discoveryDataBase.Where(p => !results.Contains(p)))
                {
                    results.Add(discoveryData);
                }
            }
            catch
            {
                // On any failure in expansion, scanning or reloading, this requests a restart. The
                // method still returns results, which is empty or holds only what was added before
                // the exception.
                RestarGaiaService();
            }

            return results;
        }

        /// <summary>
        /// Performs the same commit-and-reload as DiscoveryPlural as a parameterless method, so it
        /// can be wrapped in a ThreadRunDelegate and handed to DiscoveryUtil.
        /// </summary>
        private void Synchronize()
        {
            this.WriteDebugLog("discovery", "Synchronize printer --------------------------- start", "DiscoveryDataBaseCount: " + this.printerList.Count());
            PrinterDataBaseAccesser dataBaseAccesser = PrinterDataBaseAccesser.GetInstance();

            dataBaseAccesser.Commit();
            lock (this.groupListLock)
            {
                dataBaseAccesser.GetPrinterList(out printerList, out printerGroupList);
            }
            this.WriteDebugLog("discovery", "Synchronize printer ----------------------------- end", "DiscoveryDataBaseCount: " + this.printerList.Count());
        }

        /// <summary>
        /// Like DiscoveryPlural, but uses DiscoveryPluralMultiNic and hands it Synchronize instead
        /// of reloading here. The method itself does not remove duplicate results.
        /// </summary>
        public List<IPrinter> DiscoveryPluralBaseSerNum(List<string> searchList, List<string> excludeList, List<string> names)
        {
            this.WriteDebugLog("discovery", "Acton ----------------------- start", string.Format("InputDiscoveryCount: {0}", searchList.Count()));

            List<IPrinter> results = new List<IPrinter>();

            try
            {
                List<string> searchListTemp = new List<string>();
                this.AnalyzeStarIP(ref searchList);
                foreach (string searchIp in searchList.Where(searchIp => !searchListTemp.Contains(searchIp)))
                {
                    searchListTemp.Add(searchIp);
                }

                List<string> exListTemp = new List<string>();
                foreach (string exIp in excludeList.Where(exIp => !exListTemp.Contains(exIp)))
                {
                    exListTemp.Add(exIp);
                }

                this.WriteDebugLog("discovery", "ProcessedIP Search ----------------------- start", "InputDiscoveryCount: " + searchList.Count());
                // Synchronize is passed as a delegate; when it runs is up to
                // DiscoveryPluralMultiNic.
                IEnumerable<IPrinter> discoveries = new DiscoveryUtil().DiscoveryPluralMultiNic(searchList, exListTemp, names, new ThreadRunDelegate(Synchronize));
                IPrinter[] discoveryDataBase = discoveries as IPrinter[] ?? discoveries.ToArray();
                this.WriteDebugLog("discovery", "searched DiscoveryPlural------------------------- end", "DiscoveryCount: " + discoveryDataBase.Count());
                // Adds everything returned as is, unlike DiscoveryPlural, which filters with
                // Contains.
                results.AddRange(discoveryDataBase);
            }
            catch
            {
                RestarGaiaService();
            }

            return results;
        }
        /// <summary>
        /// データベースから機種情報を再取得し、機種リストを返す
        /// </summary>
        /// <returns>機種情報リスト</returns>
        public List<IPrinter> SynchAllPrinterFromDB()
        {
            // Commits and reloads both lists without an initialized check and without
            // groupListLock.
            PrinterDataBaseAccesser dataBaseAccesser = PrinterDataBaseAccesser.GetInstance();

            dataBaseAccesser.Commit();
            dataBaseAccesser.GetPrinterList(out printerList, out printerGroupList);

            // Returns the same List object now held in printerList, not a copy, so changes made by
            // the caller also affect the cache.
            return printerList;
        }

        public IPrinter AddPrinter(PrinterInfo newPrinter)
        {
            // Searches the cached list linearly by comparing MAC text exactly. It needs
            // printerList to be loaded, and each printer's "Mac" property must be non-null for
            // ToString to succeed.
            foreach (IPrinter p in this.printerList)
            {
                if (newPrinter.MacAddress == p.GetProperty("Mac").ToString())
                {
                    return p;
                }
            }

            // With no MAC match, this builds a new Printer from the info. This method does not put
            // the new object into printerList.
            return new Printer(newPrinter, true, true);
        }

        /// <summary>
        /// ターゲットリストの「*」を1～255に変換する
        /// </summary>
        /// <param name="searchList">対象リスト</param>
        private void AnalyzeStarIP(ref List<string> searchList)
        {
            // Collects the wildcard entries first so the list is not changed while it is being
            // enumerated.
            List<string> starIPList = searchList.FindAll(delegate (string listIp) { return listIp.Contains("*"); });
            foreach (string starIP in starIPList)
            {
                // Removes each collected entry. A pattern listed twice is collected twice and
                // removed twice, and so it also expands twice.
                searchList.Remove(starIP);
            }

            foreach (string starIP in starIPList)
            {
                // Runs from 1 to 255, so 0 is never produced. For example, "x.y.z.*" becomes 255
                // entries ending in 1 through 255, appended after the untouched entries.
                for (int i = 1; i < 256; i++)
                {
                    // Replace swaps every "*" for the same number. "x.*.z.*" therefore gives 255
                    // entries, not 255 × 255.
                    searchList.Add(starIP.Replace("*", i.ToString()));
                }
            }
        }

        /// <summary>
        /// Writes through the cached system monitor and fetches it again if the field is null. Any
        /// exception falls back to the static SystemMonitor.Log, and a failure there is swallowed,
        /// so logging never throws to callers.
        /// </summary>
        private void WriteDebugLog(string logFileName, string action, string logMessage)
        {
            // write system monitor debug log
            try
            {
                if (this._systemMonitor != null)
                {
                    _systemMonitor.WriteLog(logFileName, action, logMessage);
                }
                else
                {
                    this._systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
                    _systemMonitor.WriteLog(logFileName, action, logMessage);
                }
            }
            catch (Exception)
            {
                try
                {
                    SystemMonitor.Log.WriteLog(logFileName, action, logMessage);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 指定したIPアドレスに存在する機種を取得する
        /// </summary>
        /// <param name="searchIp">探索IPアドレス</param>
        /// <param name="excludeList">検索除外IPアドレスリスト</param>
        /// <param name="name">コミュニティ名リスト</param>
        /// <returns>対象機種情報リスト</returns>
        private IEnumerable<IPrinter> Discovery(string searchIp, List<string> excludeList, List<string> name)
        {
            // Creates a new DiscoveryUtil for each target. The caller deduplicates the results.
            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            return discoveryUtil.Discovery(searchIp, excludeList, name);
        }

        /// <summary>
        /// 指定したブロードキャスト上で存在する機種を取得する ※デバイスディスカバリ
        /// </summary>
        /// <param name="broadcastIP">ブロードキャストIPアドレス (input string format: xxx.xxx.xxx.xxx)</param>
        /// <returns>対象機種情報リスト</returns>
        public List<IPrinter> Discovery(string broadcastIP)
        {
            // The public discovery overloads from here on throw this warning-level exception until
            // Init has completed.
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            List<IPrinter> result = new List<IPrinter>();

            // Unlike Discovery(List<string>), this overload does not expand wildcards. It returns
            // an empty list without contacting DiscoveryUtil.
            if (broadcastIP.Contains("*"))
            { // "*"を含むIPを引いて探索する場合、探索時間がかかりすぎてしまうため、探索を行わない
                return result; // nothing
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            result = discoveryUtil.Discovery(broadcastIP);
            return result;
        }

        /// <summary>
        /// 指定したブロードキャスト上で存在する機種を取得する
        /// </summary>
        /// <param name="fromIP">探索範囲開始時IP</param>
        /// <param name="toIP">探索範囲終了時IP</param>
        /// <returns>対象機種情報リスト</returns>
        public List<IPrinter> Discovery(string fromIP, string toIP)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Passes the range bounds through unchanged. Any parsing or ordering of fromIP and
            // toIP happens in DiscoveryUtil.
            return discoveryUtil.Discovery(fromIP, toIP);
        }

        /// <summary>
        /// 探索のためにブロードキャスト（サブネット内）を順次アクセスして、見つかった機種情報を返す
        /// </summary>
        /// <param name="broadcastIP">ブロードキャストIPアドレス (input string format: xxx.xxx.xxx.xxx)</param>
        /// <param name="excludeIP">検索除外IPアドレス</param>
        /// <returns>検出された機種情報からなるリスト</returns>
        public List<IPrinter> ExcludeDiscovery(string broadcastIP, List<string> excludeIP)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Exclusion entries are passed as given; they are not deduplicated here, unlike in the
            // list-based overloads above.
            return discoveryUtil.ExcludeDiscovery(broadcastIP, excludeIP);
        }

        /// <summary>
        /// 探索のためにブロードキャスト（サブネット内）を順次アクセスして、見つかった機種情報を返す
        /// </summary>
        /// <param name="fromIP">探索範囲開始時IP</param>
        /// <param name="toIP">検索範囲終了時IP</param>
        /// <param name="excludeIP">検索除外IPアドレス</param>
        /// <returns>検出された機種情報からなるリスト</returns>
        public List<IPrinter> ExcludeDiscovery(string fromIP, string toIP, List<string> excludeIP)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            return discoveryUtil.ExcludeDiscovery(fromIP, toIP, excludeIP);
        }

        /// <summary>
        /// 指定したブロードキャスト上で存在する機種を取得する デバイスディスカバリ
        /// </summary>
        /// <param name="fromIP">探索範囲開始時IP</param>
        /// <param name="toIP">探索範囲終了時IP</param>
        /// <param name="handler">処理デリゲート</param>
        public void Discovery(string fromIP, string toIP, DiscoveryHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Results reach the caller through handler. This method returns nothing once
            // DiscoveryUtil.Discovery returns.
            discoveryUtil.Discovery(fromIP, toIP, handler);
        }

        /// <summary>
        /// 指定したブロードキャスト上で存在する機種を取得する
        /// </summary>
        /// <param name="fromIP">探索範囲開始時IP</param>
        /// <param name="toIP">探索範囲終了時IP</param>
        /// <param name="handler">処理デリゲート</param>
        public void Discovery(string fromIP, string toIP, DiscoverySingleHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Same as the DiscoveryHandler variant, with the DiscoverySingleHandler delegate type
            // chosen by overload resolution.
            discoveryUtil.Discovery(fromIP, toIP, handler);
        }

        /// <summary>
        /// 指定したブロードキャスト上で存在する機種を取得する デバイスディスカバリ
        /// </summary>
        /// <param name="broadcastIP">ブロードキャストIPアドレス (input string format: xxx.xxx.xxx.xxx)</param>
        /// <param name="handler">処理デリゲート</param>
        public void Discovery(string broadcastIP, DiscoveryHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Delegates a scan of a single broadcast address with a callback. Unlike
            // Discovery(string), it sends "*" on to DiscoveryUtil.
            discoveryUtil.Discovery(broadcastIP, handler);
        }

        /// <summary>
        /// 指定したブロードキャスト上で存在する機種を取得する デバイスディスカバリ
        /// </summary>
        /// <param name="broadcastIP">ブロードキャストIPアドレス (input string format: xxx.xxx.xxx.xxx)</param>
        /// <param name="handler">処理デリゲート</param>
        public void Discovery(string broadcastIP, DiscoverySingleHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            discoveryUtil.Discovery(broadcastIP, handler);
        }


        /// <summary>
        /// 除外アドレスを考慮した探索　デバイスディスカバリ
        /// </summary>
        /// <param name="broadcastIP">ブロードキャストIPアドレス</param>
        /// <param name="excludeIP">検索除外IPアドレス</param>
        /// <param name="handler">処理デリゲート</param>
        public void ExcludeDiscovery(string broadcastIP, List<string> excludeIP, DiscoveryHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Combines the exclusion list with callback delivery. All filtering is done by
            // DiscoveryUtil.
            discoveryUtil.ExcludeDiscovery(broadcastIP, excludeIP, handler);
        }

        /// <summary>
        /// 除外アドレスを考慮した探索
        /// </summary>
        /// <param name="broadcastIP">ブロードキャストIPアドレス</param>
        /// <param name="excludeIP">検索除外IPアドレス</param>
        /// <param name="handler">処理デリゲート</param>
        public void ExcludeDiscovery(string broadcastIP, List<string> excludeIP, DiscoverySingleHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            discoveryUtil.ExcludeDiscovery(broadcastIP, excludeIP, handler);
        }

        /// <summary>
        /// 除外アドレスを考慮した探索
        /// </summary>
        /// <param name="fromIP">探索範囲開始時IP</param>
        /// <param name="toIP">探索範囲終了時IP</param>
        /// <param name="excludeIP">検索除外IPアドレス</param>
        /// <param name="handler">処理デリゲート</param>
        public void ExcludeDiscovery(string fromIP, string toIP, List<string> excludeIP, DiscoveryHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            // Range scan with exclusions and callback. This overload and the next differ only in
            // the handler delegate type.
            discoveryUtil.ExcludeDiscovery(fromIP, toIP, excludeIP, handler);
        }

        /// <summary>
        /// 除外アドレスを考慮した探索
        /// </summary>
        /// <param name="fromIP">探索範囲開始時IP</param>
        /// <param name="toIP">探索範囲終了時IP</param>
        /// <param name="excludeIP">検索除外IPアドレス</param>
        /// <param name="handler">処理デリゲート</param>
        public void ExcludeDiscovery(string fromIP, string toIP, List<string> excludeIP, DiscoverySingleHandler handler)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            discoveryUtil.ExcludeDiscovery(fromIP, toIP, excludeIP, handler);
        }

        /// <summary>
        /// プリンタリストのポインタを返します
        /// </summary>
        /// <returns>機種情報リストのポインタ</returns>
        public IPrinterGroup GetAllPrinters()
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            // Returns null, not an empty group, when the printer list has not been loaded or has
            // been cleared.
            if (this.printerList == null)
            {
                return null;
            }

            // Builds a fresh PrinterGroup on each call, so changes to the returned group do not
            // touch printerGroupList.
            PrinterGroup printerGroup = new PrinterGroup();

            foreach (IPrinter printer in this.printerList)
            {
                printerGroup.SetPrinter(printer);
            }

            return printerGroup;
        }

        /// <summary>
        /// "RX"を含む名前のプリンタリストのポインタを返し
        /// </summary>
        /// <returns>機種情報リストのポインタ</returns>
        public IPrinterGroup GetAllFxPrinters()
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            if (this.printerList == null)
            {
                return null;
            }

            PrinterGroup printerGroup = new PrinterGroup();

            foreach (IPrinter printer in this.printerList)
            {
                // Same construction as GetAllPrinters, except that each printer goes through
                // SetFxPrinter instead of SetPrinter.
                printerGroup.SetFxPrinter(printer);
            }

            return printerGroup;
        }

        /// <summary>
        /// 指定されたPRINTER IDに対応する、IPrinter情報を取得する
        /// </summary>
        /// <param name="printerId">指定する機種情報ファイルのPRINTER ID</param>
        /// <returns>機種情報ファイルの機種がない場合はnull</returns>
        public IPrinter GetPrinter(int printerId)
        {
            // Has no initialized check and needs printerList to be non-null. It returns the first
            // printer with that ID, or null if none matches.
            return this.printerList.Find(delegate (IPrinter p) { return p.GetPrinterID() == printerId; });
        }

        /// <summary>
        /// PRINTER IDとupdatetimeがより新しいマスタ値を取得する
        /// </summary>
        /// <param name="printerId">指定する機種情報ファイルのPRINTER ID</param>
        /// <param name="updateTime">指定する機種情報ファイルのUpdatetime </param>
        /// <returns>機種情報ファイルの機種がない場合はnull</returns>
        public IPrinter GetPrinter(int printerId, DateTime updateTime)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            // A printer matches only if its stored update time is not later than updateTime. For
            // example, a printer stored at 10:00 matches a query for 10:05 but not one for 09:55,
            // which returns null.
            return this.printerList.Find(delegate (IPrinter p)
            {
                return p.GetPrinterID() == printerId &&
                       DateTime.Compare(p.GetUpdatetime(), updateTime) <= 0;
            });
        }

        /// <summary>
        /// IPrinterGroup内からグループIDが一致するIPrinterGroupを得る
        /// </summary>
        public IPrinterGroup GetPrinterGroup(int groupId)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            // Returns the first group with that ID, or null. It reads without groupListLock.
            return this.printerGroupList.Find(delegate (IPrinterGroup p) { return p.GetGroupId() == groupId; });
        }

        /// <summary>
        /// グループ名を指定して該当グループ名のIPrinterGroupを返す
        /// </summary>
        /// <param name="groupName">グループ名</param>
        /// <returns>追加したIPrinterGroup</returns>
        public IPrinterGroup AddPrinterGroup(string groupName)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }
            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("groupName is null", GaiaError.InvalidArgumentError, GaiaLevel.WarningLevel);
            }

            lock (this.groupListLock)
            {
                // Creates an empty group list if none exists, so this method works even when no
                // groups have been loaded.
                if (this.printerGroupList == null)
                {
                    this.printerGroupList = new List<IPrinterGroup>();
                }
                // Group names are compared with ordinal, case-sensitive string equality. A
                // duplicate throws, using the NotInitializeError code.
                if (this.printerGroupList.Exists(delegate (IPrinterGroup p) { return p.GetGroupName() == groupName; }))
                {
                    throw new GaiaException("Add exists groupName error", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
                }
                // The new group is only constructed and returned; this method does not add it to
                // printerGroupList.
                return new PrinterGroup(groupName);
            }
        }

        /// <summary>
        /// グループ名を指定して該当グループ名がリスト内にあればPrinterGroupを返し、なければ作成してその参照を返す。
        /// </summary>
        /// <param name="groupName">グループ名</param>
        /// <returns>該当グループ名のGroup</returns>
        public IPrinterGroup GetOrAddPrinterGroup(string groupName)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }
            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("groupName is null", GaiaError.InvalidArgumentError, GaiaLevel.WarningLevel);
            }

            lock (this.groupListLock)
            {
                if (this.printerGroupList == null)
                {
                    this.printerGroupList = new List<IPrinterGroup>();
                }
                // Scans twice, once with Exists and once with Find. It returns the first group
                // with the same name, matched case-sensitively.
                if (this.printerGroupList.Exists(delegate (IPrinterGroup p) { return p.GetGroupName() == groupName; }))
                {
                    return this.printerGroupList.Find(delegate (IPrinterGroup p) { return p.GetGroupName() == groupName; });
                }
                // If no group has that name, returns a new PrinterGroup that is not added to
                // printerGroupList.
                return new PrinterGroup(groupName);
            }
        }

        /// <summary>
        /// メモリに保持したプリンタグループリストを返す
        /// </summary>
        public List<IPrinterGroup> GetPrinterGroup()
        {
            // Returns the live cached list, or null before Init or after Final. There is no
            // initialized check.
            return this.printerGroupList;
        }

        /// <summary>
        /// ローカルの探索
        /// </summary>
        /// <returns>検出された機種情報からなるリスト</returns>
        public List<IPrinter> DiscoveryLocal()
        {
            var discoveryUtil = new DiscoveryUtil();
            // Has no initialized check. ToList copies whatever sequence DiscoveryUtil returns.
            var result = discoveryUtil.Discovery();
            return result.ToList();
        }

        /// <summary>
        /// アクションとアクションに紐づくアラートイベントハンドラを登録します
        /// </summary>
        /// <param name="actionname">アクション</param>
        /// <param name="handler">アラートイベントハンドラ</param>
        public void ResistAlertEventHandler(string actionname, IAlertEventHandler handler)
        {
            // Needs alertEventHandlerList to have been loaded by Init; otherwise this throws. A
            // name not yet present is added to the dictionary, and its serialised form is stored
            // through AddEvent.
            if (!this.alertEventHandlerList.ContainsKey(actionname))
            {
                this.alertEventHandlerList.Add(actionname, handler);
                this.dataBaseAccesser.AddEvent(actionname, Serializer(handler));
            }
            else
            {
                // A name that is already registered is replaced in memory and in the database
                // through UpdateEvent.
                this.UpdateAlertEventHandler(actionname, handler);
            }
        }

        /// <summary>
        /// アクションとアクションに紐づくアラートイベントハンドラを更新します
        /// </summary>
        /// <param name="actionname">アクション</param>
        /// <param name="handler">アラートイベントハンドラ</param>
        public void UpdateAlertEventHandler(string actionname, IAlertEventHandler handler)
        {
            // The indexer adds or replaces. If this is called directly for a new name, the
            // dictionary gains the entry while the database receives UpdateEvent.
            this.alertEventHandlerList[actionname] = handler;
            this.dataBaseAccesser.UpdateEvent(actionname, Serializer(handler));
        }

        private String Serializer(IAlertEventHandler handler)
        {

            // Registers the handler's concrete runtime type as a known type, so
            // DataContractSerializer can write the instance while the declared type is the
            // interface.
            Type[] strType = { handler.GetType() }; //Typeのタイプ配列
            DataContractSerializer serializer = new DataContractSerializer(typeof(IAlertEventHandler), strType); //Typeのオブジェクト用のシリアライザを作成

            Stream stream = new MemoryStream(); //シリアライズしたものを格納するストリーム

            try
            {
                serializer.WriteObject(stream, handler); //シリアライズを行いストリームに格納
                // Rewinds before reading; without this, Read would start at the end of the written
                // data and copy nothing.
                stream.Position = 0;

                Byte[] bIpaddr = new Byte[stream.Length];
                stream.Read(bIpaddr, 0, bIpaddr.Length);
                stream.Seek(0, SeekOrigin.Begin);

                var u8enc = new UTF8Encoding();
                // Decodes the bytes as UTF-8, the encoding that DataContractSerializer.WriteObject
                // uses for a Stream. The stored event text is therefore the XML document.
                return u8enc.GetString(bIpaddr);
            }
            finally
            {
                ((IDisposable)stream).Dispose();
            }
        }
        /// <summary>
        /// アクションに紐づくアラートイベントハンドラを削除します
        /// </summary>
        /// <param name="actionname">アクション</param>
        public void DeleteAlertEventHandler(string actionname)
        {
            // Does nothing for an unknown name. Otherwise it removes the entry from memory and
            // then from the database.
            if (this.alertEventHandlerList.ContainsKey(actionname))
            {
                this.alertEventHandlerList.Remove(actionname);
                this.dataBaseAccesser.DeleteEvent(actionname);
            }
        }

        /// <summary>
        /// アクションに紐づくアラートイベントハンドラを返します
        /// </summary>
        /// <param name="actionname">アクション</param>
        /// <returns>アラートイベントハンドラ</returns>
        public IAlertEventHandler GetAlertEventHandler(string actionname)
        {
            // Returns null before Init or after Final, when the dictionary is null.
            if (this.alertEventHandlerList == null)
            {
                return null;
            }
            IAlertEventHandler result;
            // TryGetValue leaves result null for an unknown name. A null actionname throws from
            // the dictionary itself.
            this.alertEventHandlerList.TryGetValue(actionname, out result);

            return result;
        }

        /// <summary>
        /// 登録済み全アラートイベントハンドラを返します
        /// </summary>
        /// <returns>アラートイベントハンドラ</returns>
        public Dictionary<string, IAlertEventHandler> GetAllAlertEventHandler()
        {
            // Returns the live dictionary, so changes by callers bypass the database mirroring
            // done in Resist, Update and Delete.
            return this.alertEventHandlerList;
        }

        /// <summary>
        /// ログデータベースをクリアする。
        /// 
        /// 機種台帳に定義されている機種情報を元にログ毎にデータベースをクリアします。
        /// </summary>
        public void ClearLog()
        {
            // When nothing is loaded, this creates an empty list and returns without clearing any
            // log.
            if (this.printerList == null)
            {
                printerList = new List<IPrinter>();
                return;
            }
            List<int> idList = this.printerList.Select(p => p.GetPrinterID()).ToList();
            List<string> tableList = new List<string>();

            // Cast<Printer> throws if any cached element is a different IPrinter type. The keys of
            // every printer's infos are collected once each, in first-seen order. For example, {A,
            // B} and {B, C} give [A, B, C].
            foreach (string name in
              printerList.Cast<Printer>().SelectMany(p => p.GetInfos().Keys.Where(name => !tableList.Contains(name))))
            {
                tableList.Add(name);
            }

            // Hands the distinct table names and every cached printer ID to the database accessor
            // in one call.
            PrinterDataBaseAccesser.GetInstance().ClearLog(tableList, idList);
        }

        /// <summary>
        /// IPアドレスから機器IDを取得する
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <returns>機器ID</returns>
        public int GetPrinterIdByIp(string ip)
        {
            foreach (IPrinter p in this.printerList)
            {
                // Uses exact string equality on the "IP" basic property and returns the first
                // match. It returns -1 if nothing matches.
                if (p.GetBasicProperty("IP") == ip)
                {
                    return p.GetPrinterID();
                }
            }
            return -1;
        }

        /// <summary>
        /// IPアドレスから機器情報を取得する
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <returns>機器情報</returns>
        public IPrinter GetPrinterByIp(string ip)
        {
            // Same match rule as GetPrinterIdByIp, but returns the printer itself, or null if none
            // matches.
            return this.printerList.FirstOrDefault(printer => printer.GetBasicProperty("IP") ==
                ip);
        }

        /// <summary>
        /// 機種台帳の更新通知メソッド。
        /// 内部保持しているListに、更新内容のオブジェクトを置き換える
        /// </summary>
        /// <param name="observable">
        /// 観測パラメータ。
        /// </param>
        /// <param name="action">
        /// 動作パラメータ。（Inset,Delete）
        /// </param>
        public void Notified(object observable, ObservableAction action)
        {
            // On Insert, the observed object is added to the printer list, the group list, or both
            // if it implements both interfaces. A missing list is created and a duplicate is
            // skipped.
            if (action == ObservableAction.Insert)
            {
                IPrinter printer = observable as IPrinter;
                if (printer != null)
                {
                    lock (this.printerListLock)
                    {
                        if (this.printerList == null)
                        {
                            this.printerList = new List<IPrinter>();
                        }
                        if (!printerList.Contains(printer))
                        {
                            printerList.Add(printer);
                        }
                    }
                }

                IPrinterGroup group = observable as IPrinterGroup;
                if (group != null)
                {
                    lock (this.groupListLock)
                    {
                        if (this.printerGroupList == null)
                        {
                            this.printerGroupList = new List<IPrinterGroup>();
                        }
                        if (!printerGroupList.Contains(group))
                        {
                            printerGroupList.Add(group);
                        }
                    }
                }
            }

            // Only Delete is handled here. Insert was handled above, and any other action leaves
            // both lists unchanged.
            switch (action)
            {
                case ObservableAction.Delete:
                    {
                        IPrinter printer = observable as IPrinter;
                        if (printer != null)
                        {
                            lock (this.printerListLock)
                            {
                                // Unlike Insert, Delete does not create a missing list. It throws
                                // when the list is null.
                                if (this.printerList == null)
                                {
                                    throw new GaiaException("printerList is null", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
                                }
                                if (printerList.Contains(printer))
                                {
                                    printerList.Remove(printer);
                                }
                            }
                        }

                        IPrinterGroup group = observable as IPrinterGroup;
                        if (group != null)
                        {
                            lock (this.groupListLock)
                            {
                                if (this.printerGroupList == null)
                                {
                                    throw new GaiaException("printerGroupList is null", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
                                }
                                if (printerGroupList.Contains(group))
                                {
                                    printerGroupList.Remove(group);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// コンポーネントを初期化する。(非同期処理版)
        /// </summary>
        /// <param name="observer">監視処理オブジェクト</param>
        /// <exception cref="GaiaException">引数に<c>null</c>を指定した時に発生する。</exception>
        public void Initialize(ISystemObserver observer)
        {
            // Returns as soon as Init is queued on the delegate. The result is known only when
            // Init calls observer.SetEvent.
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.InvalidArgumentError, GaiaLevel.WarningLevel);
            }

            AsyncInitializeHandler handler = new AsyncInitializeHandler(this.Init);
            handler.BeginInvoke(observer, null, null);
        }

        /// <summary>
        /// コンポーネントを開放する。(非同期処理版)
        /// </summary>
        /// <param name="observer">監視処理オブジェクト</param>
        /// <exception cref="GaiaException">引数に<c>null</c>を指定した時に発生する。</exception>
        public void Release(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.InvalidArgumentError, GaiaLevel.WarningLevel);
            }

            // Final is queued the same way, on the same delegate type, so callers learn the
            // outcome only through the observer.
            AsyncInitializeHandler handler = new AsyncInitializeHandler(this.Final);
            handler.BeginInvoke(observer, null, null);
        }

        public void ClearJobLogDBconnect()
        {
            // Has no initialized check. The call goes straight to the singleton accessor.
            PrinterDataBaseAccesser aa = PrinterDataBaseAccesser.GetInstance();
            aa.ClearJobLogDBconnect();
        }

        /// <summary>
        /// コンポーネントを初期化する。(非同期処理用)
        /// </summary>
        /// <param name="observer">監視処理オブジェクト</param>
        private void Init(ISystemObserver observer)
        {
            GaiaException systemMonitorArgs;
            // Serialises Init with Final so the cached fields are never filled and cleared at the
            // same time.
            lock (mainLock)
            {
                try
                {
                    // A second Init only reports an info-level event; it does not reload anything.
                    if (this.initialized)
                    {
                        systemMonitorArgs =
                                new GaiaException("initialized is true",
                                                  GaiaError.NotInitializeError, GaiaLevel.InfoLevel);
                        observer.SetEvent(systemMonitorArgs);
                        return;
                    }

                    this.dataBaseAccesser = PrinterDataBaseAccesser.GetInstance();

                    // Tables are prepared before any reads below, since the handler and printer
                    // loads query them.
                    this.dataBaseAccesser.InitializeTables();

                    AccessController.InitAccessCommandString();
                    FxAccessController.InitAccessCommandString();

                    // Fills the handler dictionary directly through the out parameter; a failure
                    // here leaves it unassigned.
                    this.dataBaseAccesser.GetAlertEventHandlerList(out this.alertEventHandlerList);

                    this.DoInitPrinterAndGroup();

                    // Set only after every step above has succeeded. After an exception it stays
                    // false, so a later Initialize runs the whole sequence again.
                    this.initialized = true;

                    systemMonitorArgs =
                            new GaiaException("Init Success",
                                              GaiaError.NormalEnd, GaiaLevel.DebugLevel);
                    observer.SetEvent(systemMonitorArgs);
                }
                catch (Exception e)
                {
                    // Any failure is reported as CanNotAllocResourceError at info level and is not
                    // rethrown, because nothing waits on the queued call.
                    systemMonitorArgs =
                            new GaiaException("Init Error", e,
                                              GaiaError.CanNotAllocResourceError, GaiaLevel.InfoLevel);
                    observer.SetEvent(systemMonitorArgs);
                }
            }
        }

        /// <summary>
        /// コンポーネント起動時の初期化を行います。
        /// </summary>
        private void DoInitPrinterAndGroup()
        {
            this.dataBaseAccesser.GetPrinterAndGroupList(out this.printerList, out this.printerGroupList);
            // Set only after the load call returns without an exception. Final does not clear this
            // flag.
            this.isPrinterLoadOk = true;
        }

        /// <summary>
        /// コンポーネントを開放する。(非同期処理用)
        /// </summary>
        /// <param name="observer">監視処理オブジェクト</param>
        private void Final(ISystemObserver observer)
        {
            GaiaException systemMonitorArgs;

            lock (mainLock)
            {
                try
                {
                    // When nothing is initialized, this reports an event and returns. The finally
                    // block below still runs on that path.
                    if (!this.initialized)
                    {
                        systemMonitorArgs =
                                new GaiaException("initialized is false",
                                                  GaiaError.NotInitializeError, GaiaLevel.DebugLevel);
                        observer.SetEvent(systemMonitorArgs);
                        return;
                    }

                    // Dropping the caches makes the dictionary and group getters return null, and
                    // the guarded methods throw until the next Init.
                    this.printerList = null;
                    this.alertEventHandlerList = null;
                    this.printerGroupList = null;

                    this.initialized = false;
                    systemMonitorArgs =
                            new GaiaException("Release Success",
                                              GaiaError.NormalEnd, GaiaLevel.DebugLevel);
                    observer.SetEvent(systemMonitorArgs);
                }
                catch
                {
                    systemMonitorArgs =
                            new GaiaException("Release error",
                                              GaiaError.CanNotInitializeError, GaiaLevel.InfoLevel);
                    observer.SetEvent(systemMonitorArgs);
                }
                finally
                {
                    // Runs on every path out of the try, including the early return and the error
                    // case, so the accessor and the factory server are released each time.
                    this.dataBaseAccesser.Release();

                    PrinterMetaParser.ClearInstance();
                    PrinterPJLPropertyMaster.GetInstance().ClearInstance();

                    PrinterFactory factory = PrinterFactory.GetInstance();
                    factory.StopServer();
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary, or null before Init or after Final.
        /// </summary>
        internal Dictionary<String, IAlertEventHandler> GetAlertEventHandlerList()
        {
            return this.alertEventHandlerList;
        }


        /// <summary>
        /// 指定されたブロードキャストリストで探索を行う
        /// </summary>
        /// <param name="broadcasts">ブロードキャストIPアドレスリスト</param>
        /// <returns>検出された機種情報リスト</returns>
        public List<PrinterInfo> Discovery(List<string> broadcasts)
        {
            if (!this.initialized)
            {
                throw new GaiaException("PrinterComponent is not initialized", GaiaError.NotInitializeError, GaiaLevel.WarningLevel);
            }

            // Expands "*" entries in the caller's list object before scanning, so the caller sees
            // the expanded list afterwards.
            AnalyzeStarIP(ref broadcasts);

            DiscoveryUtil discoveryUtil = new DiscoveryUtil();
            return discoveryUtil.Discovery(broadcasts);
        }

        /// <summary>
        /// 例外が発生した場合にサービス再起動を行う
        /// </summary>
        private static void RestarGaiaService()
        {
            // Starts a hidden process by a bare file name with the argument "restart" and does not
            // wait for it to exit. An exception from Start propagates out of the calling catch
            // block.
            Process p = new Process();
            string serviceController = "ServiceController.exe";

            p.StartInfo = new ProcessStartInfo(serviceController, "restart")
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardOutput = true
            };
            p.Start();
        }
    }
}
