/*
 * Wraps one printer, known by its id, for job accounting. It fetches the printer object lazily,
 * opens and closes its connection through a counter, and reads capabilities and supply limits.
 * Capability checks go through IsJaVersionbitEnable, which caches a bit string taken from the
 * settings store or the printer. Most other queries test one of its bits to choose between a
 * connected engine query and a plain property read. Cached answers (version string, vendor id,
 * access-control support) live in fields, where null or -1 means not yet known, so the next call
 * tries again. StartCalculateUserUsage pages through job logs, totals one user's usage and leaves
 * an XML element in JAResult for a caller to collect.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Ralmevex.Valronia.Biz.Common.Printer;
namespace Ralmevex.Valronia.Biz.JobAccount
{
    internal class TargetPrinter
    {
        private int printerid;
        /// <summary>
        /// Version bit string cache; null until IsJaVersionbitEnable loads it, and still null after
        /// a failed load so the next call retries.
        /// </summary>
        private string javersion = null;
        /// <summary>
        /// -1 means the vendor id is not known yet; GetVenderId fills it and leaves -1 after any
        /// failure, so the printer is asked again next time.
        /// </summary>
        private int venderid = -1;
        /// <summary>
        /// Tri-state cache for SupportAccessControl: -1 unknown, 1 supported, 0 not supported.
        /// </summary>
        private int supportaccesscontrol = -1;
        /// <summary>
        /// Result of the last StartCalculateUserUsage run: a printer element with one child per
        /// usage key and type, or null after an exception in that run.
        /// </summary>
        private XmlElement jaresult;
        /// <summary>
        /// Filled lazily by GetPrinter; stays null while the lookup fails.
        /// </summary>
        private IPrinter printer;
        /// <summary>
        /// Used by Connect and Disconnect. Connect opens only while it is 0 and then raises it by
        /// one; Disconnect closes only while it is above 0 and then lowers it.
        /// </summary>
        private int operationCounter;
        /// <summary>
        /// Connection policy. With 1, each Connect opens and each Disconnect closes. With 2,
        /// Connect opens once and Disconnect leaves the link open. With any other value, Connect
        /// reports success without opening.
        /// </summary>
        private int connectMode;
        public int PrinterID
        {
            get { return printerid; }
        }
        public string Javersion
        {
            get { return javersion; }
            set { javersion = value; }
        }
        public int Venderid
        {
            get { return venderid; }
            set { venderid = value; }
        }
        public int Supportaccesscontrol
        {
            get { return supportaccesscontrol; }
            set { supportaccesscontrol = value; }
        }
        public XmlElement JAResult
        {
            get { return jaresult; }
        }
        
        /// <summary>
        /// Only records the id and sets connection mode 1; the printer object is looked up on the
        /// first GetPrinter call.
        /// </summary>
        public TargetPrinter(int id)
        {
            this.printerid = id;
            this.printer = null;
            this.operationCounter = 0;
            this.connectMode = 1;
        }

        /// <summary>
        /// Asks the printer factory for the printer on first use. Any exception is swallowed and
        /// leaves the field null, so a later call tries the lookup again; callers must handle a
        /// null result.
        /// </summary>
        public IPrinter GetPrinter()
        {
            if (printer == null)
            {
                try
                {
                    this.printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID);
                }
                catch
                {
                    this.printer = null;
                }
            }
            return printer;
        }

        public int OperationCounter
        {
            get { return operationCounter; }
            set { operationCounter = value; }
        }
        public int ConnectMode
        {
            get { return connectMode; }
            set { connectMode = value; }
        }
        /// <summary>
        /// Returns an empty string on success or an error message on failure, and callers test for
        /// the empty string. An open is attempted only when the mode is 1 or 2 and the counter is
        /// 0; in every other case it returns empty at once. Example: in mode 2 the first call opens
        /// and sets the counter to 1, Disconnect then does nothing, and later Connect calls return
        /// empty without reopening.
        /// </summary>
        public string Connect()
        {
            String errmsg = String.Empty;
            
            if ((ConnectMode == 1) || (ConnectMode == 2))
            {
                if (OperationCounter == 0)
                {
                    Boolean result = true;
                    // A missing printer object is reported with the same connect error text as a
                    // refused open.
                    IPrinter printer = this.GetPrinter();
                    if (printer != null)
                    {
                        try
                        {
                            // A false return and an exception both count as failure; the exception
                            // path keeps the printer's own message when it is a GaiaException.
                            result = PrinterEx.Open(printer);
                            if (result == false)
                            {
                                errmsg = JobAccount.Properties.Resources.STR_XML_JA_CONNECTERR;
                            }
                        }
                        catch (Exception e)
                        {
                            result = false;
                            if (e is Biz.Common.SystemMonitor.GaiaException)
                            {
                                errmsg = ((Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                            }
                            else
                            {
                                errmsg = JobAccount.Properties.Resources.STR_XML_JA_CONNECTERR;
                            }                            
                        }

                    }
                    else
                    {
                        result = false;
                        errmsg = JobAccount.Properties.Resources.STR_XML_JA_CONNECTERR;
                    }
                    // The counter is raised only after a successful open, so a failed Connect
                    // leaves it at 0 and the next call tries again.
                    if (result == true)
                    {
                        OperationCounter += 1;
                    }
                }
            }
            return errmsg;
        }
        /// <summary>
        /// Closes the link only in mode 1 with the counter above 0, then lowers the counter. It
        /// returns empty on success or when nothing had to be closed, otherwise an error message.
        /// In mode 2 the link opened by Connect stays open.
        /// </summary>
        public string Disconnect()
        {
            String errmsg = String.Empty;

            if (ConnectMode == 1)
            {
                if (OperationCounter > 0)
                {
                    Boolean result = true;
                    IPrinter printer = this.GetPrinter();
                    if (printer != null)
                    {
                        try
                        {
                            PrinterEx.Close(printer);
                        }
                        catch (Exception e)
                        {
                            result = false;
                            if (e is Biz.Common.SystemMonitor.GaiaException)
                            {
                                errmsg = ((Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                            }
                            else
                            {
                                errmsg = JobAccount.Properties.Resources.STR_XML_JA_DISCONNECTERR;
                            }
                        }
                    }
                    else
                    {
                        result = false;
                        errmsg = JobAccount.Properties.Resources.STR_XML_JA_DISCONNECTERR;
                    }
                    // If Close throws, the counter is not lowered and the link is still counted as
                    // open.
                    if (result == true)
                    {
                        OperationCounter -= 1;
                    }
                }
            }
            return errmsg;
        }

        public void GetJobLog(Nullable<DateTime> startTime, Nullable<DateTime> endTime)
        {
        }

        public void GetUserJobLog(Nullable<DateTime> startTime, Nullable<DateTime> endTime,Int32 userID)
        {
        }

        public void StartCalculateUsage(Nullable<DateTime> startTime, Nullable<DateTime> endTime)
        {
        }

        /// <summary>
        /// Totals one user's usage on this printer between startTime and endTime and stores it in
        /// JAResult. It returns early, leaving JAResult as it was, when the user has no stored
        /// PIN2, no user name, or InfoVelrotroSystem returns -1. Any exception during the run sets
        /// JAResult to null.
        /// </summary>
        public void StartCalculateUserUsage(Nullable<DateTime> startTime, Nullable<DateTime> endTime,Int32 userID)
        {
            try
            {
                string pin2 = DatabaseAccessor.GetInstance().GetStringData(JobAccount.Properties.Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Biz.JobAccount.Properties.Resources.STR_XML_PIN2);
                //現状PIN2が設定されていない場合は、
                if (pin2 == null)
                {
                    return;
                }
                String username = Common.User.UserFactory.GetInstance().GetComponent().GetUser(userID).GetUserName();
                if (username == null)
                {
                    return;
                }
                // The flags from InfoVelrotroSystem are handed to the totalling helper; -1 means
                // they could not be read, so nothing is totalled.
                int systemFlags = this.InfoVelrotroSystem();
                if (systemFlags == -1)
                {
                    return;
                }
                // Keyed by usage name, then by type; the helper adds each matching log's amounts
                // into it.
                Dictionary<string, Dictionary<string, Int32>> usagetotal = new Dictionary<string, Dictionary<string, int>>();
                Nullable<DateTime> fromDatetimeTemp = startTime;
                // Each request starts at fromDatetimeTemp and asks for a batch sized by
                // GetGetLogCount from the settings store; the loop ends only when a page comes
                // back null or empty.
                while (true)
                {
                    List<PrinterJobLog> logs = PrinterKakinEx.GetJobLogByInfo(PrinterFactory.GetInstance().GetComponent(), this.PrinterID, fromDatetimeTemp, endTime, null, null, null, null, DatabaseAccessor.GetInstance().GetGetLogCount());
                    if ((logs == null) || (logs.Count == 0))
                    {
                        break;
                    }
                    foreach (PrinterJobLog log in logs)
                    {
                        // Reassigned for every log, so the next page starts from the time derived
                        // from the last log's update time.
                        fromDatetimeTemp = XmlUtility.GetInstance().GetNextFromDateTime(log.GetUpdateTime());
                        if (log.GetPrinterID() == this.PrinterID)
                        {
                            Dictionary<string, object> allprop = log.GetAllProperties();
                            if (allprop != null)
                            {
                                string logUserID = (string)allprop[Biz.JobAccount.Properties.Resources.STR_LOG_USERID];
                                string logPIN2 = (string)allprop[Biz.JobAccount.Properties.Resources.STR_LOG_PINID];
                                string loginName = (string)allprop[Biz.JobAccount.Properties.Resources.STR_LOG_LOGINNAME];
                                string logUsername = (string)allprop[Biz.JobAccount.Properties.Resources.STR_LOG_USERNAME];
                                // A log counts for the user if its user id, login name or user
                                // name equals the user's name, or if its PIN id equals the stored
                                // PIN2. A log missing any of these four keys makes the dictionary
                                // indexer throw, which ends the run with JAResult null.
                                if ((logUserID == username) || (logPIN2 == pin2) || (loginName == username) || (logUsername == username))
                                {
                                    XmlUtility.GetInstance().GetUsageTotalInJobLog(allprop, usagetotal, systemFlags);
                                }
                            }
                        }
                    }
                }

                // Output shape: a printer element with an id attribute and one child per key and
                // type. Example: key A with type B totalling 120 becomes an element named A with
                // type attribute B and text 120.
                XmlDocument doc = new XmlDocument();
                this.jaresult = doc.CreateElement(JobAccount.Properties.Resources.STR_XML_PRINTER);
                this.jaresult.SetAttribute(JobAccount.Properties.Resources.STR_XML_ID, this.PrinterID.ToString());
                foreach (String key in usagetotal.Keys)
                {
                    foreach (String type in usagetotal[key].Keys)
                    {
                        XmlElement e = doc.CreateElement(key);
                        e.SetAttribute(JobAccount.Properties.Resources.STR_XML_TYPE, type);
                        e.InnerText = usagetotal[key][type].ToString();
                        this.jaresult.AppendChild(e);
                    }
                }
            }
            catch (System.Exception)
            {
                this.jaresult = null;
            }
        }

        /// <summary>
        /// Tests one bit of the cached version string, counting from the right end: bit 0 is the
        /// last character, and a bit is on only when its character is '1'. Example: for "0110", bit
        /// 1 reads index 4-1-1=2, which is '1', so the result is true. Bit 3 reads index 0, which
        /// is '0', so false. Bit 4 or -1 is out of range, so false.
        /// </summary>
        public Boolean IsJaVersionbitEnable(int bit)
        {
            Boolean result = true;
            if (this.Javersion == null)
            {
                // On first use the string comes from the printer settings store. Only when that is
                // null or empty does the method connect and ask the printer, and the value it gets
                // back is kept in the field only.
                String dbkakinver = DatabaseAccessor.GetInstance().GetStringData(JobAccount.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), JobAccount.Properties.Resources.STR_XML_KAKINVERSION);
                if ((dbkakinver == null) || (dbkakinver == ""))
                {
                    string errormes = this.Connect();
                    if (errormes == "")
                    {
                        try
                        {
                            this.Javersion = PrinterEx.GetKakinVersion(this.GetPrinter());
                        }
                        catch (System.Exception)
                        {
                            result = false;
                        }
                        // Runs whether or not the read threw, pairing the Connect above.
                        this.Disconnect();
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    this.Javersion = dbkakinver;
                }
            }
            // Reached with a null string after a failed connect or read, so this call returns
            // false and the load is retried next time.
            if (this.Javersion == null)
            {
                result = false;
            }
            else if ((bit >= this.Javersion.Length) || (bit < 0))
            {
                result = false;
            }
            else if (this.Javersion[this.Javersion.Length - 1 - bit] != '1')
            {
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// Returns the toner capacity for a colour type, or 0 when it is unknown. For the colour
        /// type it is the smallest of cyan, magenta and yellow. A channel reading 0, including a
        /// failed read, sets the result to 0, and a later positive value cannot raise it again.
        /// Example: 20000, 15000 and 18000 give 15000; 20000, a failure and 18000 give 0.
        /// </summary>
        public Int32 GetTonerMax(String colorType)
        {

            if (colorType == JobAccount.Properties.Resources.STR_XML_COLOR2)
            {
                int MinTonerMax = Int32.MaxValue;
                int CyanTonerMax;
                int MagentaTonerMax;
                int YellowTonerMax;
                try
                {
                    // Each read asks the factory for the printer again. An exception from the
                    // lookup, the property or the parsing is caught and counts as 0.
                    string CyanTonerMax_s = (String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.CyanTonerMax");
                    CyanTonerMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(CyanTonerMax_s);
                }
                catch
                {
                    CyanTonerMax = 0;
                }
                if ((CyanTonerMax != 0) && (CyanTonerMax < MinTonerMax))
                {
                    MinTonerMax = CyanTonerMax;
                }
                else if (CyanTonerMax == 0)
                {
                    MinTonerMax = 0;
                }

                try
                {
                    MagentaTonerMax = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.MagentaTonerMax"));
                }
                catch
                {
                    MagentaTonerMax = 0;
                }
                if ((MagentaTonerMax != 0) && (MagentaTonerMax < MinTonerMax))
                {
                    MinTonerMax = MagentaTonerMax;
                }
                else if (MagentaTonerMax == 0)
                {
                    MinTonerMax = 0;
                }

                try
                {
                    YellowTonerMax = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.YellowTonerMax"));
                }
                catch
                {
                    YellowTonerMax = 0;
                }
                if ((YellowTonerMax != 0) && (YellowTonerMax < MinTonerMax))
                {
                    MinTonerMax = YellowTonerMax;
                }
                else if (YellowTonerMax == 0)
                {
                    MinTonerMax = 0;
                }
                return MinTonerMax;
            }
            // The mono type uses the black value alone, with a failure giving 0.
            if (colorType == JobAccount.Properties.Resources.STR_XML_MONO2)
            {
                int BlackTonerMax;
                try
                {
                    BlackTonerMax = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.BlackTonerMax"));
                }
                catch
                {
                    BlackTonerMax = 0;
                }
                return BlackTonerMax;
            }
            // White and clear are read only when version bit 22 is on; otherwise, like any
            // unlisted type, the method ends with 0.
            if (colorType == JobAccount.Properties.Resources.STR_XML_WHITE2 || colorType == JobAccount.Properties.Resources.STR_XML_CLEAR2)
            {
                if (this.IsJaVersionbitEnable(22))
                {
                    int result;
                    try
                    {
                        if (colorType == JobAccount.Properties.Resources.STR_XML_WHITE2 )
                        {
                            result = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.WTonerMax"));
                        }
                        else
                        {
                            result = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.CLTonerMax"));
                        }
                    }
                    catch
                    {
                        result = 0;
                    }
                    return result;
                }
            }                                
            return 0;
        }

        /// <summary>
        /// Returns the drum capacity as the smallest usable value over black, cyan, magenta, yellow
        /// and, when bit 22 is on, white or clear. With bit 21 on, each colour is read from the
        /// printer engine inside its own Connect/Disconnect pair; without it, the value comes from
        /// a printer property. A reading becomes -2 when the text is null, empty or one of the two
        /// no-response strings, and 0 when the read throws or the connect fails.
        /// </summary>
        public Int32 GetDrumMax()
        {
            int MinDrumMax = Int32.MaxValue;   // 取得した最小値を保持
            int BlackDrumMax;
            int CyanDrumMax;
            int MagentaDrumMax;
            int YellowDrumMax;
            int WhiteDrumMax;
            int ClearDrumMax;

            // 印刷装置オブジェクトを取得
            IPrinter printer = this.GetPrinter();
            // With no printer object nothing can be read, so the result is 0 before any connect.
            if (printer == null)
            {
                return 0;
            }

            // 黒ドラム――――――――――――――――――――――――――――――――――――――
            if (this.IsJaVersionbitEnable(21) != false)       // 課金対応プロトコル
            {
                // ① 印刷装置とTCP/IP接続する
                string errormes = this.Connect();

                // 接続成功の場合
                if (errormes == String.Empty)	
                {
                    // ② 印刷装置から黒ドラムの残量最大値を取得する
                    try
                    {
                        string valueString = PrinterEx.GetEngineBlackDrumLimit(printer);

                        // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                        // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                        if ( valueString == null || valueString == string.Empty ||
                            valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2)
                        {
                            BlackDrumMax = -2;
                        }
                        else
                        {
                            BlackDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                        }                        
                    }
                    catch
                    {
                        BlackDrumMax = 0;
                    }
                    
                    // ③ 接続を終了する    // 内部でOperationCounterの値を見て接続を切るかどうか判断する
                    this.Disconnect();
                }
                else	// 接続失敗の場合
                {
                    BlackDrumMax = 0;
                }
            }
            else
            {
                // ① 機種依存コマンドから黒ドラムの残量最大値を取得する
                try
                {
                    string valueString = (String)printer.GetProperty("Supply.BlackDrumMax");
                    // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                    // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                    if ( valueString == null || valueString == string.Empty ||
                        valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                    {
                        BlackDrumMax = -2;
                    }
                    else
                    {
                        BlackDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                    }                    
                }
                catch
                {
                    BlackDrumMax = 0;
                }
            }

            // 一度取得した値がある場合は最小値とする。
            // ただし、0 および -2 の場合は、次の取得先から値を取得するために、ここでは最大値にしない
            if (BlackDrumMax == -2)
            {
                MinDrumMax = 0;   // 0を挿入
            }
            else if ((BlackDrumMax != 0) && (BlackDrumMax < MinDrumMax))
            {
                MinDrumMax = BlackDrumMax;
            }
            else if (BlackDrumMax == 0)
            {
                MinDrumMax = 0;   // 0を挿入し、この後の処理終了とする
            }

            // シアンドラム――――――――――――――――――――――――――――――――――――――
            if (this.IsJaVersionbitEnable(21) != false )      // 課金対応プロトコル
            {
                // ① 印刷装置とTCP/IP接続する
                string errormes = this.Connect();

                // 接続成功の場合
                if (errormes == String.Empty)	
                {
                    // ② 印刷装置からシアンドラムの残量最大値を取得する
                    try
                    {
                        string valueString = PrinterEx.GetEngineCyanDrumLimit(printer);
                        
                        // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                        // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                        if ( valueString == null || valueString == string.Empty ||
                            valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                        {
                            CyanDrumMax = -2;
                        }
                        else
                        {
                            CyanDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                        }                        
                    }
                    catch
                    {
                        CyanDrumMax = 0;
                    }
                    
                    // ③ 接続を終了する    // 内部でOperationCounterの値を見て接続を切るかどうか判断する
                    this.Disconnect();
                }
                else	// 接続失敗の場合
                {
                    CyanDrumMax = 0;
                }
            }
            else
            {
                // ① 機種依存コマンドからシアンドラムの残量最大値を取得する
                try
                {
                    string valueString = (String)printer.GetProperty("Supply.CyanDrumMax");
                    // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                    // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                    if ( valueString == null || valueString == string.Empty || 
                        valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                    {
                        CyanDrumMax = -2;
                    }
                    else
                    {
                        CyanDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                    }                    
                }
                catch
                {
                    CyanDrumMax = 0;
                }
            }

            // 一度取得した値がある場合は最小値とする。
            // ただし、0 および -2 の場合は、次の取得先から値を取得するために、ここでは最大値にしない
            if (CyanDrumMax != -2)
            {
                if ((CyanDrumMax != 0) && (CyanDrumMax < MinDrumMax))
                {
                    MinDrumMax = CyanDrumMax;
                }
                else if (CyanDrumMax == 0)
                {
                    MinDrumMax = 0;   // 0を挿入し、この後の処理終了とする
                }
            }

            // マゼンダドラム――――――――――――――――――――――――――――――――――――――
            if (this.IsJaVersionbitEnable(21) != false )      // 課金対応プロトコル
            {
                // ① 印刷装置とTCP/IP接続する
                string errormes = this.Connect();

                // 接続成功の場合
                if (errormes == String.Empty)	
                {
                    // ② 印刷装置からマゼンダドラムの残量最大値を取得する
                    try
                    {
                        string valueString = PrinterEx.GetEngineMagentaDrumLimit(printer);
                        
                        // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                        // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                        if ( valueString == null || valueString == string.Empty ||
                            valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                        {
                            MagentaDrumMax = -2;
                        }
                        else
                        {
                            MagentaDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                        }                        
                    }
                    catch
                    {
                        MagentaDrumMax = 0;
                    }
                    
                    // ③ 接続を終了する    // 内部でOperationCounterの値を見て接続を切るかどうか判断する
                    this.Disconnect();
                }
                else	// 接続失敗の場合
                {
                    MagentaDrumMax = 0;
                }
            }
            else
            {
                // ① 機種依存コマンドからマゼンダドラムの残量最大値を取得する
                try
                {
                    string valueString = (String)printer.GetProperty("Supply.MagentaDrumMax");
                    // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                    // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                    if ( valueString == null || valueString == string.Empty ||
                       valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                    {
                        MagentaDrumMax = -2;
                    }
                    else
                    {
                        MagentaDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                    }                    
                }
                catch
                {
                    MagentaDrumMax = 0;
                }
            }

            // 一度取得した値がある場合は最小値とする。
            // ただし、0 および -2 の場合は、次の取得先から値を取得するために、ここでは最大値にしない
            if (MagentaDrumMax != -2)
            {
                if ((MagentaDrumMax != 0) && (MagentaDrumMax < MinDrumMax))
                {
                    MinDrumMax = MagentaDrumMax;
                }
                else if (MagentaDrumMax == 0)
                {
                    MinDrumMax = 0;   // 0を挿入し、この後の処理終了とする
                }
            }

            // イエロードラム――――――――――――――――――――――――――――――――――――――
            if (this.IsJaVersionbitEnable(21) != false )      // 課金対応プロトコル
            {
                // ① 印刷装置とTCP/IP接続する
                String errormes = this.Connect();

                // 接続成功の場合
                if (errormes == String.Empty)	
                {
                    // ② 印刷装置からイエロードラムの残量最大値を取得する
                    try
                    {
                        string valueString = PrinterEx.GetEngineYellowDrumLimit(printer);
                        
                        // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                        // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                        if ( valueString == null || valueString == string.Empty ||
                            valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                        {
                            YellowDrumMax = -2;
                        }
                        else
                        {
                            YellowDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                        }                        
                    }
                    catch
                    {
                        YellowDrumMax = 0;
                    }
                    
                    // ③ 接続を終了する    // 内部でOperationCounterの値を見て接続を切るかどうか判断する
                    this.Disconnect();
                }
                else	// 接続失敗の場合
                {
                    YellowDrumMax = 0;
                }
            }
            else
            {
                // ① 機種依存コマンドからイエロードラムの残量最大値を取得する
                try
                {
                    string valueString = (String)printer.GetProperty("Supply.YellowDrumMax");
                    // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                    // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                    if ( valueString == null || valueString == string.Empty ||
                       valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2 )
                    {
                        YellowDrumMax = -2;
                    }
                    else
                    {
                        YellowDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                    }
                }
                catch
                {
                    YellowDrumMax = 0;
                }
            }

            // 一度取得した値がある場合は最小値とする。
            // ただし、0 および -2 の場合は、次の取得先から値を取得するために、ここでは最大値にしない
            if (YellowDrumMax != -2)
            {
                if ((YellowDrumMax != 0) && (YellowDrumMax < MinDrumMax))
                {
                    MinDrumMax = YellowDrumMax;
                }
                else if ( YellowDrumMax == 0)
                {
                    MinDrumMax = 0;   // 0を挿入し、この後の処理終了とする
                }
            }





            // 2010/08/09ホワイトドラムとクリアドラムを取得する
            if (this.IsJaVersionbitEnable(22))
            {

                // ホワイトドラム――――――――――――――――――――――――――――――――――――――

                // ① 印刷装置とTCP/IP接続する
                string errormes = this.Connect();

                // 接続成功の場合
                if (errormes == String.Empty)
                {
                    // ② 印刷装置からホワイトドラムの残量最大値を取得する
                    try
                    {
                        string valueString = PrinterEx.GetWhiteDrumLimit(printer);

                        // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                        // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                        if (valueString == null || valueString == string.Empty ||
                            valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2)
                        {
                            WhiteDrumMax = -2;
                        }
                        else
                        {
                            WhiteDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                        }
                    }
                    catch
                    {
                        WhiteDrumMax = 0;
                    }

                    // ③ 接続を終了する    // 内部でOperationCounterの値を見て接続を切るかどうか判断する
                    this.Disconnect();
                }
                else	// 接続失敗の場合
                {
                    WhiteDrumMax = 0;
                }

                // 取得した値がある場合は最小値とする。
                if ((WhiteDrumMax != 0) && (WhiteDrumMax != -2) && (WhiteDrumMax < MinDrumMax))
                {
                    MinDrumMax = WhiteDrumMax;
                }
                // Clearドラム――――――――――――――――――――――――――――――――――――――
                // ホワイトドラムの取得に失敗したときだけ行う
                else if (WhiteDrumMax == 0 || WhiteDrumMax == -2)
                {
                    // ① 印刷装置とTCP/IP接続する
                    string errormes2 = this.Connect();

                    // 接続成功の場合
                    if (errormes2 == String.Empty)
                    {
                        // ② 印刷装置からClearドラムの残量最大値を取得する
                        try
                        {
                            string valueString = PrinterEx.GetClearDrumLimit(printer);

                            // 取得した値が "" または "x" または "NORESPONSE" なら "-2?とする
                            // （取得した値が空白または"x"または"NORESPONSE"の場合は機種非依存用に取得した値を使わない。）
                            if (valueString == null || valueString == string.Empty ||
                                valueString == Properties.Resources.STR_NORESPONSE || valueString == Properties.Resources.STR_NORESPONSE2)
                            {
                                ClearDrumMax = -2;
                            }
                            else
                            {
                                ClearDrumMax = JobAccountFormulaManager.GetInstance().ParseStringToInt(valueString);
                            }
                        }
                        catch
                        {
                            ClearDrumMax = 0;
                        }

                        // ③ 接続を終了する    // 内部でOperationCounterの値を見て接続を切るかどうか判断する
                        this.Disconnect();
                    }
                    else	// 接続失敗の場合
                    {
                        ClearDrumMax = 0;
                    }

                    // 一度取得した値がある場合は最小値とする。
                    // ただし、0 および -2 の場合は、次の取得先から値を取得するために、ここでは最大値にしない
                    if (ClearDrumMax != -2)
                    {
                        if ((ClearDrumMax != 0) && (ClearDrumMax < MinDrumMax))
                        {
                            MinDrumMax = ClearDrumMax;
                        }
                        else if (ClearDrumMax == 0)
                        {
                            MinDrumMax = 0;   // 0を挿入し、この後の処理終了とする
                        }
                    }
                }
            }

            // 最小値を返す
            return MinDrumMax;
        }

        /// <summary>
        /// Returns the belt or fuser capacity from printer properties. Any other type, or any
        /// exception in the lookup, the property read or the parsing, gives 0.
        /// </summary>
        public Int32 GetMaintenanceMax(String type)
        {
            int result = 0;
            try
            {
                if (type == JobAccount.Properties.Resources.STR_XML_BELT2)
                {
                    result = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.BeltMax"));
                }
                else if (type == JobAccount.Properties.Resources.STR_XML_FUSER2)
                {
                    result = JobAccountFormulaManager.GetInstance().ParseStringToInt((String)PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID).GetProperty("Supply.FuserMax"));
                }
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns a flag set for this printer: 2 when the reported id type equals one resource
        /// value, 4 when the toner type equals another, so both give 6 and neither gives 0. A
        /// stored value is returned straight away through Int32.Parse, which throws if the text is
        /// not an integer. Otherwise the printer is queried over a Connect/Disconnect pair. A
        /// missing printer, a failed connect, a null answer or an exception gives -1, which is not
        /// stored and so is retried on the next call.
        /// </summary>
        public Int32 InfoVelrotroSystem()
        {
            String storedFlags = DatabaseAccessor.GetInstance().GetStringData(JobAccount.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), JobAccount.Properties.Resources.STR_XML_INFOOKISYSTEM);
            if ((storedFlags != null) && (storedFlags != string.Empty))
            {
                return Int32.Parse(storedFlags);
            }
            else
            {
                int result;
                IPrinter printer = this.GetPrinter();
                if (printer != null)
                {
                    string errormes = this.Connect();
                    if (errormes == "")
                    {
                        try
                        {
                            Dictionary<String, String> systemInfo = PrinterEx.InfoVelrotroSystem(printer);
                            if (systemInfo == null)
                            {
                                this.Disconnect();
                                return -1;
                            }
                            int systemFlags = 0;
                            if ((systemInfo.ContainsKey(JobAccount.Properties.Resources.STR_IDTYPE) == true) && 
                                (systemInfo[JobAccount.Properties.Resources.STR_IDTYPE] == JobAccount.Properties.Resources.STR_4COLOR_COMBI))
                            {
                                systemFlags = systemFlags | 2;
                            }
                            if ((systemInfo.ContainsKey(JobAccount.Properties.Resources.STR_TONERTYPE) == true) && 
                                (systemInfo[JobAccount.Properties.Resources.STR_TONERTYPE] == JobAccount.Properties.Resources.STR_COMBINATION))
                            {
                                systemFlags = systemFlags | 4;
                            }
                            // Saved before disconnecting, so even 0 is stored as the text "0",
                            // which is non-empty and is returned from the store next time.
                            DatabaseAccessor.GetInstance().SetStringData(JobAccount.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture),JobAccount.Properties.Resources.STR_XML_INFOOKISYSTEM, systemFlags.ToString());
                            this.Disconnect();
                            result = systemFlags;
                        }
                        catch
                        { 
                            // The exception path also disconnects, keeping Connect and Disconnect
                            // paired.
                            this.Disconnect();
                            result = -1;
                        }
                        
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns 1 or 0 once known, or -1 when it cannot be decided; only 0 and 1 are cached.
        /// With version bit 6 on, it connects, and support counts only when the vendor id equals
        /// VenderID.TTech and the printer reports support. With bit 6 off and bit 0 on, support is
        /// assumed without asking. With both off, or after a connect failure or exception, -1 is
        /// returned and the next call tries again.
        /// </summary>
        public Int32 SupportAccessControl()
        {
            if (this.Supportaccesscontrol == -1)
            {
                bool bRet;

                if (this.IsJaVersionbitEnable(6))
                {
                    string errormes = this.Connect();
                    if (errormes == "")
                    {
                        try
                        {
                            // A local variable, so the Venderid cache is not filled by this call.
                            int venderid = PrinterEx.GetVenderId(this.GetPrinter());
                            if (venderid == (int)VenderID.TTech)
                            {
                                bRet = PrinterEx.SupportAccessControl(this.GetPrinter());
                            }
                            else
                            {
                                bRet = false;
                            }
                        }
                        catch (System.Exception)
                        {
                            // Disconnects before leaving so the link opened above is closed, then
                            // reports -1 without caching.
                            this.Disconnect();
                            return this.Supportaccesscontrol;
                        }
                        this.Disconnect();
                    }
                    else
                    {
                        return this.Supportaccesscontrol;
                    }
                }
                else if (this.IsJaVersionbitEnable(0))
                {
                    bRet = true;
                }
                else
                {
                    return this.Supportaccesscontrol;
                }

                if (bRet == true)
                {
                    this.Supportaccesscontrol = 1;
                }
                else
                {
                    this.Supportaccesscontrol = 0;
                }
            }
            return this.Supportaccesscontrol;
        }

        /// <summary>
        /// Reads the vendor id from the printer on first use, inside a Connect/Disconnect pair. On
        /// a connect failure or exception it stays -1, so the next call asks again.
        /// </summary>
        public Int32 GetVenderId()
        {
            if (this.Venderid == -1)
            {
                string errormes = this.Connect();
                if (errormes == "")
                {
                    try
                    {
                        this.Venderid = PrinterEx.GetVenderId(this.GetPrinter());
                    }
                    catch (System.Exception)
                    {
                        this.Venderid = -1;
                    }
                    this.Disconnect();
                }
                else
                {
                    this.Venderid = -1;
                }
            }
            return this.Venderid;
        }

        /// <summary>
        /// The conditions run in order and short-circuit. Bit 6 is checked first, so a printer
        /// without it is never contacted; then the vendor id must be TTech, and finally
        /// SupportAccessControl must return 1.
        /// </summary>
        public bool IsTtecAccessControlSupport()
        {
            if ((this.IsJaVersionbitEnable(6) != false) &&
                (this.GetVenderId() == (int)VenderID.TTech) &&
                (this.SupportAccessControl() == 1))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the agent flag without calling Connect; any exception gives false.
        /// </summary>
        public bool IsAgent()
        {
            bool ret = false;
            try
            {
                ret = PrinterEx.GetAgentFlag(this.GetPrinter());
            }
            catch(Exception e)
            {
                if (e is Biz.Common.SystemMonitor.GaiaException)
                {
                    String errormes = ((Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                }
                return ret;
            }
            return ret;
        }
    }
}
