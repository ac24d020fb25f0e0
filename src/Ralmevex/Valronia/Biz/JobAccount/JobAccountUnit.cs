/*
 * Computes print usage and charges for users and user groups, turns printer job logs into XML
 * records, and manages usage limits, carry-over and resets. SetTime and SetUserPrinterInformation
 * store a period and a target description in fields that StartJobAccount and StartCalculateUsage
 * read later. CreateUsers and CreatePrinters expand that target into TargetUser objects, whose
 * results are merged into one usage element that JobAccountCalculator can price. AnalyzeJobLog
 * walks raw PrinterJobLog entries and appends records under per-printer elements, and both
 * GetJobLog overloads fetch logs and pass them to it. The current-usage, remaining-usage and reset
 * methods read and write per-user and per-group settings through DatabaseAccessor, storing the
 * last reset as seconds since 2000-01-01, which then bounds the usage period; formula methods
 * delegate to the JobAccountFormulaManager singleton.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.JobAccount;

namespace Ralmevex.Valronia.Biz.JobAccount
{
	/// <summary>
	/// 課金の業務ロジッククラス。
	/// </summary>
	public class JobAccountUnit
	{
		/// <summary>
		/// 集計対象ユーザリスト
		/// </summary>
		private List<TargetUser> targetUsers = new List<TargetUser>();

		/// <summary>
		/// 集計対象プリンタリスト
		/// </summary>
		private List<TargetPrinter> targetPrinters = new List<TargetPrinter>();

        /// <summary>
        /// 課金開始時間
        /// </summary>
        private DateTime? startTime = null;

        /// <summary>
        /// 課金集計終了時間
        /// </summary>
        private DateTime? endTime = null;

        /// <summary>
        /// 集計対象ユーザ・プリンタの情報
        /// </summary>
        private XmlElement userPrinterInfo;

        /// <summary>
        /// 集計期間を設定する
        /// </summary>
        /// <param name="startTime">課金開始時間</param>
        /// <param name="endTime">課金終了時間</param>
        public void SetTime(DateTime? startTime, DateTime? endTime)
        {
            // Both bounds are kept exactly as passed, including null, and are read only when
            // StartCalculateUserUsage hands them to every TargetUser.StartCalculateUsage call.
            // GetUserCurrentUsage and GetUserGroupCurrentUsage call this with the last reset time
            // (or null) and DateTime.Now just before computing usage.
            this.startTime = startTime;
            this.endTime = endTime;
        }

        /// <summary>
        /// 集計対象を設定する
        /// </summary>
        /// <param name="userPrinterInfo">課金集計対象ユーザ/ユーザグループ/プリンタ/プリンタグループ情報</param>
        public void SetUserPrinterInformation(XmlElement userPrinterInfo)
        {
            // Must be set before StartJobAccount or StartCalculateUsage, which read
            // userPrinterInfo.Name without a null check. The root name picks the user or printer
            // path, and its child elements are what CreateUsers expands into target users and
            // their printers.
            this.userPrinterInfo = userPrinterInfo;
        }

        /// <summary>
        /// 課金開始
        /// </summary>
        /// <returns>課金結果(XMLElement)</returns>
        public XmlElement StartJobAccount()
        {
            XmlElement jobLog;
            // Roots named STR_XML_USERS or STR_XML_USERGROUPS take the per-user path. Every other
            // root name, including an unrecognised one, falls through to the printer path.
            if (this.userPrinterInfo.Name == Properties.Resources.STR_XML_USERS || this.userPrinterInfo.Name == Properties.Resources.STR_XML_USERGROUPS)
            {
                jobLog = this.StartCalculateUserUsage();
            }
            else
            {
                jobLog = this.StartCalculatePrinterUsage();
            }

            // The usage element holds one imported child per user plus a combined summation. A new
            // JobAccountCalculator prices it, and that calculator's result is returned unchanged;
            // counts without prices are available through StartCalculateUsage.
            JobAccountCalculator jobAccountCalculator = new JobAccountCalculator();
            return jobAccountCalculator.StartCalculate(jobLog);
        }

        /// <summary>
        /// 課金開始
        /// ただしログ課金ではなく、課金された部数を算出する
        /// </summary>
        /// <returns>課金結果(XMLElement)</returns>
        public XmlElement StartCalculateUsage()
        {
            // Uses the same dispatch as StartJobAccount but returns the raw usage counts without
            // running JobAccountCalculator. Callers can then read paper and staple counts and
            // price the same element themselves, as GetUserCurrentUsage does.
            if (this.userPrinterInfo.Name == Properties.Resources.STR_XML_USERS || this.userPrinterInfo.Name == Properties.Resources.STR_XML_USERGROUPS)
            {
                return this.StartCalculateUserUsage();
            }
            else
            {
                // The printer branch returns whatever StartCalculatePrinterUsage returns, which is
                // null, so callers of this method check the result for null before reading it.
                return this.StartCalculatePrinterUsage();
            }
        }

        /// <summary>
        /// ユーザ課金開始
        /// </summary>
        /// <returns>課金結果(XMLElement)</returns>
        private XmlElement StartCalculateUserUsage()
        {
            // 課金対象ユーザリスト作成
            this.targetUsers = this.CreateUsers(this.userPrinterInfo);

            // 各ユーザの課金データ集計
            foreach (TargetUser targetUser in this.targetUsers)
            {
                // Each user computes its result for the same start and end bounds and exposes it
                // through JAResult. This loop has to finish before the merge below, which reads
                // JAResult of every user.
                targetUser.StartCalculateUsage(this.startTime, this.endTime);
            }

            // 各ユーザの課金データを一つに結合する
            XmlDocument xmlDocument = new XmlDocument();
            // Each per-user result belongs to another XmlDocument, so each is brought in with
            // ImportNode before AppendChild. Appending a node owned by a different document throws
            // ArgumentException.
            XmlElement xmlUsage = xmlDocument.CreateElement(Properties.Resources.STR_XML_USAGE);
            // Maps element name to type attribute to running total. Example: user 1 has summation
            // children X type t1 = 3, and user 2 has X type t1 = 2 and X type t2 = 1. After the
            // loop the map holds X: {t1: 5, t2: 1}.
            Dictionary<string, Dictionary<string, int>> summationList = new Dictionary<string, Dictionary<string, int>>();
            foreach (TargetUser targetUser in this.targetUsers)
            {
                // The deep import copies the whole user result. Each user's own summation
                // therefore stays inside its copy, while its counters are also added to the
                // combined summation built afterwards.
                xmlUsage.AppendChild((XmlElement)xmlDocument.ImportNode(targetUser.JAResult, true));
                // GetElementsByTagName searches every descendant, not only direct children. Only
                // the first match in document order is treated as this user's summation, and a
                // user without one adds nothing to the totals.
                XmlNodeList users = targetUser.JAResult.GetElementsByTagName(Properties.Resources.STR_XML_SUMMATION);
                if (users.Count != 0)
                {
                    XmlElement user = (XmlElement)users.Item(0);
                    // Every child of the summation must be an element, because each one is cast to
                    // XmlElement. A text or comment child would raise InvalidCastException and
                    // stop the merge.
                    for (int i = 0; i < user.ChildNodes.Count; i++)
                    {
                        XmlElement info = (XmlElement)user.ChildNodes.Item(i);
                        // A summation nested inside the summation is skipped, so only leaf
                        // counters are added.
                        if (info.Name != Properties.Resources.STR_XML_SUMMATION)
                        {
                            // Two steps keep the nested map complete. A new element name gets its
                            // own inner map seeded with this type, and the next check adds a type
                            // that is new for an already known name. Both start at 0, so the +=
                            // below always finds its key.
                            if (!summationList.ContainsKey(info.Name))
                            {
                                Dictionary<string, int> innerSummationList = new Dictionary<string, int>();
                                innerSummationList.Add(info.GetAttribute(Properties.Resources.STR_XML_TYPE), 0);
                                summationList.Add(info.Name, innerSummationList);
                            }
                            if (!summationList[info.Name].ContainsKey(info.GetAttribute(Properties.Resources.STR_XML_TYPE)))
                            {
                                summationList[info.Name].Add(info.GetAttribute(Properties.Resources.STR_XML_TYPE), 0);
                            }
                            // int.Parse uses the current culture and throws FormatException on
                            // empty or non-numeric text, and OverflowException beyond int range.
                            // Nothing here catches it, so one bad counter aborts the whole user
                            // calculation. A running total above int.MaxValue wraps around in the
                            // default unchecked context.
                            summationList[info.Name][info.GetAttribute(Properties.Resources.STR_XML_TYPE)] += int.Parse(info.InnerText);
                        }
                    }
                }
            }
            // The combined summation is appended after all user elements, so it is the last direct
            // child of the usage element. GetUserGroupCurrentUsage reads it by scanning direct
            // children.
            XmlElement xmlSummation = xmlDocument.CreateElement(Properties.Resources.STR_XML_SUMMATION);
            Dictionary<string, Dictionary<string, int>>.KeyCollection infotypes = summationList.Keys;
            foreach (string infotype in infotypes)
            {
                // One element is written per name and type pair, with the total as its text.
                // Dictionary enumeration order is not part of its contract, so consumers should
                // find counters by name and type attribute rather than by position.
                foreach (string key in summationList[infotype].Keys)
                {
                    XmlElement info = xmlDocument.CreateElement(infotype);
                    info.SetAttribute(Properties.Resources.STR_XML_TYPE, key);
                    info.InnerText = summationList[infotype][key].ToString();
                    xmlSummation.AppendChild(info);
                }
            }
            xmlUsage.AppendChild(xmlSummation);
            // The returned element is owned by xmlDocument but never attached to it as the
            // document element, so callers import it or query it directly.
            return xmlUsage;
        }

        /// <summary>
        /// プリンタ課金開始
        /// </summary>
        /// <returns>課金結果(XMLElement)</returns>
        private XmlElement StartCalculatePrinterUsage()
        {
            // Returns null for every input, so the printer-based branch of StartCalculateUsage
            // yields null.
            return null;
        }

        /// <summary>
        /// 現在の課金計算式を取得する
        /// </summary>
        /// <returns>取得した現在の課金計算式。</returns>
        public XmlElement GetCostProfile()
        {
            // Every formula method below fetches the JobAccountFormulaManager singleton through
            // GetInstance and forwards its arguments unchanged. This class keeps no formula state
            // of its own, so results reflect whatever the manager holds at call time.
            return JobAccountFormulaManager.GetInstance().GetCostProfile();
        }

        /// <summary>
        /// 課金計算式リストを取得する
        /// </summary>
        /// <returns>取得した課金計算式リスト。</returns>
        public XmlElement GetCustomFormula()
        {
            return JobAccountFormulaManager.GetInstance().GetCustomFormula();
        }

        /// <summary>
        /// すべてのプリンタの課金計算式を取得する
        /// </summary>
        /// <returns>取得したすべてのプリンタの課金計算式。</returns>
        public XmlElement GetAllPrinterFormula()
        {
            return JobAccountFormulaManager.GetInstance().GetAllPrinterFormula();
        }

        /// <summary>
        /// 課金計算式を取得する
        /// </summary>
        /// <param name="costname">課金計算式名称</param>
        /// <returns>課金計算式</returns>
        public XmlElement GetFormula(string costname)
        {
            // costname is passed through as given; how an unknown name is handled is decided
            // inside JobAccountFormulaManager.GetFormula.
            return JobAccountFormulaManager.GetInstance().GetFormula(costname);
        }

        /// <summary>
        /// 指定したプリンタのXML規格情報に応じた課金計算式を生成する
        /// </summary>
        /// <param name="costname">課金計算式名称</param>
        /// <param name="printerID">プリンタID</param>
        /// <param name="spec">XML規格</param>
        /// <returns>課金計算式</returns>
        public XmlElement CreateFormula(string costname, int printerID, XmlElement spec)
        {
            // All three arguments go to the manager unchanged; building the formula from the spec
            // element for that printer happens there.
            return JobAccountFormulaManager.GetInstance().CreateFormula(costname, printerID, spec);
        }

        /// <summary>
        /// 課金計算式を追加する
        /// </summary>
        /// <param name="formula">課金計算式</param>
        public void AddFormula(XmlElement formula)
        {
            // The formula element is handed over as is; any validation or storage happens inside
            // the manager.
            JobAccountFormulaManager.GetInstance().AddFormula(formula);
        }

        /// <summary>
        /// 課金計算式を更新する
        /// </summary>
        /// <param name="formula">課金計算式</param>
        public void UpdateFormula(XmlElement formula)
        {
            JobAccountFormulaManager.GetInstance().UpdateFormula(formula);
        }

        /// <summary>
        /// 既定の課金計算式名称かどうかを判定する
        /// </summary>
        /// <param name="costname">課金計算式名称</param>
        /// <returns>既定の名称であればtrue</returns>
        public bool IsDefaultCostName(string costname)
        {
            // Pure delegation: the set of default names lives in JobAccountFormulaManager.
            return JobAccountFormulaManager.GetInstance().IsDefaultCostName(costname);
        }

        /// <summary>
        /// 課金計算式を削除する
        /// </summary>
        /// <param name="costname">課金計算式名称</param>
        public void DeleteFormula(string costname)
        {
            // Deletion is done entirely by the manager, keyed by the formula name.
            JobAccountFormulaManager.GetInstance().DeleteFormula(costname);
        }

        /// <summary>
        /// プリンタの課金計算式を取得する
        /// </summary>
        /// <param name="pid">プリンタID</param>
        /// <returns>課金計算式</returns>
        public XmlElement GetPrinterFormula(int pid)
        {
            return JobAccountFormulaManager.GetInstance().GetPrinterFormula(pid);
        }

        /// <summary>
        /// プリンタに課金計算式を設定する
        /// </summary>
        /// <param name="pid">プリンタID</param>
        /// <param name="costname">課金計算式名称</param>
        public void SetPrinterFormula(int pid, string costname)
        {
            // Assigns the named formula to printer pid through the manager. pid is the same
            // printer ID that GetPrinterFormula reads back.
            JobAccountFormulaManager.GetInstance().SetPrinterFormula(pid, costname);
        }

        /// <summary>
        /// Takes no arguments and returns null on every call.
        /// </summary>
        public XmlElement GetPrinterProperty()
        {
            return null;
        }

        /// <summary>
        /// Takes no arguments, changes no state and returns null on every call.
        /// </summary>
        public XmlElement SetPrinterProperty()
        {
            return null;
        }

        /// <summary>
        /// ジョブログを解析し、課金結果をレコードとしてジョブログ要素に追加する
        /// </summary>
        /// <param name="printerID">プリンタID(0の場合はすべて)</param>
        /// <param name="infoVelrotroSystem">プリンタのシステム情報フラグ</param>
        /// <param name="bOpenApiJobLog">時刻をUTCからローカル時刻に変換する場合はtrue</param>
        /// <param name="totalRecordNum">レコードIDの開始値</param>
        /// <param name="logNumber">ログIDの開始値</param>
        /// <param name="xdJobLog">ジョブログのXMLドキュメント</param>
        /// <param name="xeJobLog">ジョブログ要素</param>
        /// <param name="joblogs">ジョブログ</param>
        /// <returns>次回取得用From日時とログIDを格納した辞書</returns>
        public Dictionary<string, object> AnalyzeJobLog(int printerID, int infoVelrotroSystem, bool bOpenApiJobLog,
		                                                int totalRecordNum, int logNumber,
		                                                XmlDocument xdJobLog, XmlElement xeJobLog,
		                                                List<PrinterJobLog> joblogs)
		{
			// ret holds at most two keys, STR_XML_NEXTFROMDATETIME and STR_XML_NEXTLOGID. It stays
			// empty when the display setting check fails or joblogs is empty; the GetJobLog
			// overload that returns JobAccountLog then keeps its defaults of null and 0.
			Dictionary<string, object> ret = new Dictionary<string, object>();

			// A false result ends the method before any log is read, leaving xeJobLog untouched
			// and returning the empty dictionary. The IsDisplayRealValue checks made later for
			// toner and drum output run only after this call has succeeded.
			if (!XmlUtility.GetInstance().UpdateDisplayRealValue())
			{
				return ret;
			}

			DateTime dtNext;
			// localTimeZone stays null unless bOpenApiJobLog is true and the lookup succeeds.
			// While it is null, start and end times are written as stored, without UTC conversion.
			TimeZoneInfo localTimeZone = null;

			if (bOpenApiJobLog)
			{
				try
				{
					// Looking the local zone up again by its Id gives a TimeZoneInfo for the same
					// zone from the system. Any exception, such as the zone not being found, is
					// swallowed and conversion is simply turned off.
					localTimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
				}
				catch
				{
					localTimeZone = null;
				}
			}

			// Each log produces one main record, plus one extra record for every page-detail entry
			// after the first. totalRecordNum and logNumber are value parameters, so incrementing
			// them changes only the local copies; the next log ID reaches the caller through ret.
			foreach(PrinterJobLog joblog in joblogs)
			{
				// printerID 0 means every printer. A log for another printer gets no record but
				// still moves the next From time forward, so a later fetch starting from ret does
				// not return it again.
				if (printerID != 0 && joblog.GetPrinterID() != printerID)
				{
					// The key is overwritten on every log, so ret ends with the value derived from
					// the last log in list order, not from the latest time. GetNextFromDateTime
					// computes it from the log's update time.
					dtNext = XmlUtility.GetInstance().GetNextFromDateTime(joblog.GetUpdateTime());
					if (ret.ContainsKey(Properties.Resources.STR_XML_NEXTFROMDATETIME))
					{
						ret[Properties.Resources.STR_XML_NEXTFROMDATETIME] = dtNext;
					}
					else
					{
						ret.Add(Properties.Resources.STR_XML_NEXTFROMDATETIME, dtNext);
					}
					continue;
				}

				// An existing printer element under xeJobLog with the same id attribute is reused,
				// so all records for one printer share one element. Otherwise a new one is created
				// in xdJobLog, and it is attached only at the end of this iteration.
				XmlElement xePrintElement = XmlUtility.GetInstance().GetAttributeElement(
					            xeJobLog,
					            Properties.Resources.STR_XML_PRINTER,
					            Properties.Resources.STR_XML_ID,
					            joblog.GetPrinterID().ToString());
				if (xePrintElement == null)
				{
					xePrintElement = xdJobLog.CreateElement(Properties.Resources.STR_XML_PRINTER);
					xePrintElement.SetAttribute(Properties.Resources.STR_XML_ID, joblog.GetPrinterID().ToString());
				}

				Dictionary<string, object> allProperties = joblog.GetAllProperties();
				// A log without properties is skipped like a filtered one: no record is written
				// and no record ID or log ID is used, but the next From time still advances. The
				// printer element created just above for it is not attached.
				if (allProperties == null)
				{
					dtNext = XmlUtility.GetInstance().GetNextFromDateTime(joblog.GetUpdateTime());
					if (ret.ContainsKey(Properties.Resources.STR_XML_NEXTFROMDATETIME))
					{
						ret[Properties.Resources.STR_XML_NEXTFROMDATETIME] = dtNext;
					}
					else
					{
						ret.Add(Properties.Resources.STR_XML_NEXTFROMDATETIME, dtNext);
					}
					continue;
				}

				// strUsage becomes the job's fee text. It stays empty when the calculator result
				// has no direct summation child.
				string strUsage = String.Empty;
				// GetUsageTotalInJobLog fills usageTotal as element name to type to count. It
				// feeds the single-job pricing below, and later decides whether white and clear
				// drum usage is counted.
				Dictionary<string, Dictionary<string, int>> usageTotal = new Dictionary<string, Dictionary<string, int>>();
				// infoVelrotroSystem is passed on so the per-job totals follow the same printer
				// capability flags used for consumables below.
				XmlUtility.GetInstance().GetUsageTotalInJobLog(allProperties, usageTotal, infoVelrotroSystem);

				// A throwaway document holds a one-job usage tree shaped like the user path's
				// result: usage, a user with id STR_ZERO, one printer with this log's ID, and one
				// counter element per name and type. This lets JobAccountCalculator price a single
				// job.
				XmlDocument xmldoc = new XmlDocument();
				XmlElement xeUsage = xmldoc.CreateElement(Properties.Resources.STR_XML_USAGE);
				XmlElement xeUser = xmldoc.CreateElement(Properties.Resources.STR_XML_USER);
				xeUser.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_ZERO);
				XmlElement xePrinter = xmldoc.CreateElement(Properties.Resources.STR_XML_PRINTER);
				xePrinter.SetAttribute(Properties.Resources.STR_XML_ID, joblog.GetPrinterID().ToString());
				Dictionary<string, Dictionary<string, int>>.KeyCollection elements = usageTotal.Keys;
				foreach (string element in elements)
				{
					foreach (string key in usageTotal[element].Keys)
					{
						XmlElement info = xmldoc.CreateElement(element);
						info.SetAttribute(Properties.Resources.STR_XML_TYPE, key);
						info.InnerText = usageTotal[element][key].ToString();
						xePrinter.AppendChild(info);
					}
				}
				xeUser.AppendChild(xePrinter);
				xeUsage.AppendChild(xeUser);

				// Only direct children of the result are scanned, and the first summation child's
				// InnerText is taken as the fee. Every direct child must be an element, because
				// foreach casts each one to XmlElement.
				JobAccountCalculator jobAccountCalculator = new JobAccountCalculator();
				XmlElement xeResult = jobAccountCalculator.StartCalculate(xeUsage);
				foreach (XmlElement xeInfo in xeResult.ChildNodes)
				{
					if (xeInfo.Name == Properties.Resources.STR_XML_SUMMATION)
					{
						strUsage = xeInfo.InnerText;
						break;
					}
				}


				// Record IDs come from totalRecordNum, which is incremented for the main record
				// and again for each extra page-detail record, so within one call they are
				// consecutive and unique. Example: starting at 0, a job with three page-detail
				// entries uses 0 for its main record and 1 and 2 for the extras.
				XmlElement xeRecord = xdJobLog.CreateElement(Properties.Resources.STR_XML_RECORD);
				xeRecord.SetAttribute(Properties.Resources.STR_XML_ID, totalRecordNum.ToString());
				totalRecordNum++;
				
				// ログID
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_LOGID,
						logNumber.ToString()));
				// Each job gets one log ID. The main record takes logNumber and the counter moves
				// on, so extra page-detail records reuse logNumber - 1 to point at the same job.
				logNumber++;

				// PIN番号
				string pin = string.Empty;
				// pin is captured only for the extra page-detail records. The main record gets the
				// PIN through the CreateElement overload that takes allProperties and looks the
				// key up itself. Casting a stored non-string value to string throws
				// InvalidCastException, which nothing here catches.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_PINID) && 
				    (string)allProperties[Properties.Resources.STR_LOG_PINID] != null && 
				    (string)allProperties[Properties.Resources.STR_LOG_PINID] != string.Empty)
				{
					pin = (string)allProperties[Properties.Resources.STR_LOG_PINID];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PINID,
						allProperties));
				
				// ユーザID
				string userid = string.Empty;
				// A non-empty user name wins: it is written under the USERID element name and
				// saved as userid. Only when it is missing or empty is the stored user ID written,
				// through the allProperties overload.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_USERNAME) &&
				    (string)allProperties[Properties.Resources.STR_LOG_USERNAME] != null && 
				    (string)allProperties[Properties.Resources.STR_LOG_USERNAME] != string.Empty)
				{
					xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
							xdJobLog,
							Properties.Resources.STR_LOG_USERID,
							(string)allProperties[Properties.Resources.STR_LOG_USERNAME]));
					userid = (string)allProperties[Properties.Resources.STR_LOG_USERNAME];
				}
				else
				{
					if (allProperties.ContainsKey(Properties.Resources.STR_LOG_USERID) &&
					    (string)allProperties[Properties.Resources.STR_LOG_USERID] != null && 
					    (string)allProperties[Properties.Resources.STR_LOG_USERID] != string.Empty)
					{
						userid = (string)allProperties[Properties.Resources.STR_LOG_USERID];
					}
					// This overload writes whatever the USERID key holds. userid keeps
					// string.Empty when that value is null or empty, so extra records get an empty
					// user ID in that case.
					xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
							xdJobLog,
							Properties.Resources.STR_LOG_USERID,
							allProperties));
				}

				// アカウント種別
				string _accounttype = string.Empty;
				// Account type, account name and login name all follow one pattern. The main
				// record takes the raw property through the allProperties overload, and a
				// non-empty copy is kept for the extra page-detail records.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_ACCOUNTTYPE) && 
				    (string)allProperties[Properties.Resources.STR_LOG_ACCOUNTTYPE] != null && 
				    (string)allProperties[Properties.Resources.STR_LOG_ACCOUNTTYPE] != string.Empty)
				{
					_accounttype = (string)allProperties[Properties.Resources.STR_LOG_ACCOUNTTYPE];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_ACCOUNTTYPE,
						allProperties));
				
				// アカウント名
				string _username = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_ACCOUNTNAME) &&
				    (string)allProperties[Properties.Resources.STR_LOG_ACCOUNTNAME] != null && 
				    (string)allProperties[Properties.Resources.STR_LOG_ACCOUNTNAME] != string.Empty)
				{
					_username = (string)allProperties[Properties.Resources.STR_LOG_ACCOUNTNAME];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_ACCOUNTNAME,
						allProperties));
				
				// ログイン名
				string loginname = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_LOGINNAME) &&
				    (string)allProperties[Properties.Resources.STR_LOG_LOGINNAME] != null && 
				    (string)allProperties[Properties.Resources.STR_LOG_LOGINNAME] != string.Empty)
				{
					loginname = (string)allProperties[Properties.Resources.STR_LOG_LOGINNAME];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_LOGINNAME,
						allProperties));
				
				// ジョブ名
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_JOBNAME,
						allProperties));
				
				// AP名
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_APNAME,
						allProperties));
				
				// コンピュータ名
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_COMPUTERNAME,
						allProperties));
				
				// ポート名
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PORTNAME,
						allProperties));
				
				// 課金額
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_FEE,
						strUsage));

				// 使用ポイント
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_USAGEPOINT,
						allProperties));
				
				// 印刷用紙枚数
				string _numpapers = string.Empty;
				// The paper count is copied as stored text under STR_XML_TOTALNUMPAPER. Unlike
				// most fields here, a present key with a null value is not replaced by
				// string.Empty.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_NUMPAPER))
				{
					_numpapers = (string)allProperties[Properties.Resources.STR_LOG_NUMPAPER];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_XML_TOTALNUMPAPER,
						_numpapers));
                
				
				// 合計印刷ページ枚数
				int _numpages = 0;
				string _numpages2 = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
				{
					// _numpages holds the parsed total page count and is used only for black toner
					// usage below, as _numpages minus extra2Total. _numpages2 keeps the raw text
					// written to the record.
					int copies = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)allProperties[Properties.Resources.STR_LOG_NUMPAGE]);
					_numpages += copies;
					_numpages2 = (string)allProperties[Properties.Resources.STR_LOG_NUMPAGE];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_NUMPAGE,
						_numpages2));
				
				// PJL状態取得結果
				string status = Properties.Resources.STR_LOG_OTHER;
				// Defaults are STR_LOG_OTHER with STR_LOG_STATUSDETAIL_NOTHING. Agent printers get
				// both empty, and other printers may replace them from JOBENDSTATUS and
				// JOBENDSTATUSDETAIL.
				string details = Properties.Resources.STR_LOG_STATUSDETAIL_NOTHING;
				// The printer is built from the log's own printer ID, not from printerID. With
				// printerID 0, each log is therefore handled according to its own printer's
				// capabilities. A new TargetPrinter is created for every log.
				TargetPrinter targetPrinter = new TargetPrinter(joblog.GetPrinterID());
				if (targetPrinter.IsAgent())
				{
					status = string.Empty;
					details = string.Empty;
				}
				else
				{
					if (allProperties.ContainsKey(Properties.Resources.STR_LOG_JOBENDSTATUS))
					{
						// Version bit 18 or Ttec access control support selects the new option
						// path, which copies the status text. Otherwise the old option path maps
						// old status codes to a new status plus a detail.
						if (targetPrinter.IsJaVersionbitEnable(18) || targetPrinter.IsTtecAccessControlSupport())
						{
							// 新オプション
							if (((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] != null && (string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] != string.Empty) ||
							     (((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED) ||
							      ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_NEWSTATUS_CANCELED) ||
							      ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_NEWSTATUS_ABORTED) ||
							      ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_NEWSTATUS_ABNORMALCOMPLETED)))
							{
								status = (string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS];
							}
						}
						else
						{
							// 旧オプション
							if ((((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] != null &&
							      (string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] != string.Empty))
							    && (((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_OTHER)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_PRINTED)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_JOBCANCEL)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTID)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINT)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLOR)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTLOGFULL)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTED)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFORAPNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFORURL)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFORLOGINNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFFORHOSTNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFORAPNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFORURL)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFORLOGINNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFFORHOSTNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORAPNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORURL)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORLOGINNAME)
							        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORHOSTNAME)))
							{
								// 新実行結果
								if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_OTHER)
								{
									// Mapping from old code to new status and detail. Printed
									// codes become COMPLETED and job cancel becomes CANCELED.
									// Every reject code becomes ABORTED with a detail naming the
									// control that rejected it, and colour-to-mono codes become
									// COMPLETED with a MONOPRINT detail. Example:
									// STR_LOG_STATUS_REJECTCOLORFORURL gives ABORTED with
									// STR_LOG_STATUSDETAIL_COLORCONTROLURL.
									status = Properties.Resources.STR_LOG_OTHER;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_NOTHING;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_PRINTED)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_NOTHING;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_JOBCANCEL)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_CANCELED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_NOTHING;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTID)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									// REJECTID maps to ABORTED with the RIPERROR detail, not an
									// access-control detail.
									details = Properties.Resources.STR_LOG_STATUSDETAIL_RIPERROR;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINT)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROL;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLOR)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROL;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTLOGFULL)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_LOGGINGCONTROL;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTED)
								{
									// COLORMONOPRINTED counts as completed; the detail records
									// that the colour job came out in mono.
									status = Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINT;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFORAPNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLAP;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFORURL)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLURL;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFORLOGINNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLLOGINNAME;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTPRINTFFORHOSTNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLHOSTNAME;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFORAPNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLAP;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFORURL)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLURL;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFORLOGINNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLLOGINNAME;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_REJECTCOLORFFORHOSTNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_ABORTED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLHOSTNAME;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORAPNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTAP;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORURL)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTURL;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORLOGINNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTLOGINNAME;
								}
								else if ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUS] == Properties.Resources.STR_LOG_STATUS_COLORMONOPRINTEDFORHOSTNAME)
								{
									status = Properties.Resources.STR_LOG_NEWSTATUS_COMPLETED;
									details = Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTHOSTNAME;
								}
							}
						}
					}

					// Runs for both option paths after the status is chosen, so a non-empty
					// JOBENDSTATUSDETAIL overrides any detail set by the old-code mapping. As with
					// the status, the first operand admits every non-empty value, so the listed
					// values do not narrow it.
					if (allProperties.ContainsKey(Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL))
					{
						if (((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] != null &&
						     (string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] != string.Empty)
						    || (((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_LOGGINGCONTROL)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROL)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_MEMORYOVERFLOW)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROL)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINT)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLLOGINNAME)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLAP)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLURL)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_ACCESSCONTROLHOSTNAME)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLLOGINNAME)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLAP)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLURL)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_COLORCONTROLHOSTNAME)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTLOGINNAME)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTAP)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTURL)
						        || ((string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL] == Properties.Resources.STR_LOG_STATUSDETAIL_MONOPRINTHOSTNAME)))
						{
							details = (string)allProperties[Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL];
						}
					}
				}
				// Status and detail are always written, even as empty strings for agent printers,
				// so every main record has both elements.
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_JOBENDSTATUS,
						status));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_JOBENDSTATUSDETAIL,
						details));
				
				// ジョブログ書き込み時間
				DateTime timestamp = joblog.GetUpdateTime();
				// DateTime.ToString() without a format uses the current culture, so every time
				// field in the record follows the machine's date format.
				string gettime = timestamp.ToString();
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_GETTIME,
						gettime));
				
				// ジョブ開始時間
				string starttime = string.Empty;
				// Start and end times are the only fields converted from UTC. Unboxing throws when
				// the stored value is null or not a DateTime, and ConvertTimeFromUtc throws
				// ArgumentException for a Local-kind value. Each failure is caught and leaves the
				// field empty.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_STARTTIME))
				{
					if (bOpenApiJobLog && localTimeZone != null)
					{
						try
						{
							DateTime tmpStarttime = TimeZoneInfo.ConvertTimeFromUtc((DateTime)allProperties[Properties.Resources.STR_LOG_STARTTIME],
							                                                        localTimeZone);
							starttime = tmpStarttime.ToString();
						}
						catch
						{
							starttime = string.Empty;
						}
					}
					else
					{
						try
						{
							timestamp = (DateTime)allProperties[Properties.Resources.STR_LOG_STARTTIME];
							starttime = timestamp.ToString();
						}
						catch
						{
							starttime = string.Empty;
						}
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_STARTTIME,
						starttime));
				
				// 処理開始時間
				string processstarttime = string.Empty;
				// Process start, process end and print start times are written as stored, with no
				// UTC conversion even when bOpenApiJobLog is set.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_PROCESSSTARTTIME))
				{
					try
					{
						timestamp = (DateTime)allProperties[Properties.Resources.STR_LOG_PROCESSSTARTTIME];
						processstarttime = timestamp.ToString();
					}
					catch
					{
						processstarttime = string.Empty;
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PROCESSSTARTTIME,
						processstarttime));

				// 処理終了時間
				string processendtime = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_PROCESSENDTIME))
				{
					try
					{
						timestamp = (DateTime)allProperties[Properties.Resources.STR_LOG_PROCESSENDTIME];
						processendtime = timestamp.ToString();
					}
					catch
					{
						processendtime = string.Empty;
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PROCESSENDTIME,
						processendtime));

				// 印刷開始時間
				string printstarttime = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_PRINTSTARTTIME))
				{
					try
					{
						timestamp = (DateTime)allProperties[Properties.Resources.STR_LOG_PRINTSTARTTIME];
						printstarttime = timestamp.ToString();
					}
					catch
					{
						printstarttime = string.Empty;
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PRINTSTARTTIME,
						printstarttime));

				// ジョブ終了時間
				string endtime = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_ENDTIME))
				{
					if (bOpenApiJobLog && localTimeZone != null)
					{
						try
						{
							DateTime tmpEndtime = TimeZoneInfo.ConvertTimeFromUtc((DateTime)allProperties[Properties.Resources.STR_LOG_ENDTIME],
							                                                      localTimeZone);
							endtime = tmpEndtime.ToString();
						}
						catch
						{
							endtime = string.Empty;
						}
					}
					else
					{
						try
						{
							timestamp = (DateTime)allProperties[Properties.Resources.STR_LOG_ENDTIME];
							endtime = timestamp.ToString();
						}
						catch
						{
							endtime = string.Empty;
						}
					}
				}
                // If ENDTIME is absent or could not be read, PRINTENDTIME is used instead with the
                // same conversion rule. The end time element may therefore hold the print end
                // time.
                if(endtime == string.Empty && allProperties.ContainsKey(Properties.Resources.STR_LOG_PRINTENDTIME))
				{
					if (bOpenApiJobLog && localTimeZone != null)
					{
						try
						{
							DateTime tmpPrintendtime = TimeZoneInfo.ConvertTimeFromUtc((DateTime)allProperties[Properties.Resources.STR_LOG_PRINTENDTIME],
							                                                      localTimeZone);
							endtime = tmpPrintendtime.ToString();
						}
						catch
						{
							endtime = string.Empty;
						}
					}
					else
					{
                    	try
                    	{
                        	timestamp = (DateTime)allProperties[Properties.Resources.STR_LOG_PRINTENDTIME];
                        	endtime = timestamp.ToString();
                    	}
                    	catch
                    	{
                        	endtime = string.Empty;
                    	}
					}
                }
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_ENDTIME,
						endtime));		
				
				// 処理オフライン時間
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_PROCESSOFFLINETIME))
				{
					xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PROCESSOFFLINETIME,
						(string)allProperties[Properties.Resources.STR_LOG_PROCESSOFFLINETIME]));
				}
				
				// 印刷オフライン時間
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_PRINTOFFLINETIME))
				{
					xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PRINTOFFLINETIME,
						(string)allProperties[Properties.Resources.STR_LOG_PRINTOFFLINETIME]));
				}
				
				// 各用紙サイズ毎の課金明細
				bool bBlackOnly = true;
				bool bColorOnly = true;
				bool bDuplex = true;

				// Job-wide totals. colorTotal, extra1Total and extra2Total feed toner usage, while
				// the drum, belt and fuser totals are weighted by each entry's paper-size
				// equivalent.
				int colorTotal = 0;
				int monoTotal = 0;
				int extra1Total = 0;
				int extra2Total = 0;
				int drumcyanTotal = 0;
				int drummagentaTotal = 0;
				int drumyellowTotal = 0;
				int drumblackTotal = 0;
				int drumclearTotal = 0;
				int drumwhiteTotal = 0;
				int beltTotal = 0;
				int fuserTotal = 0;
				// The indexer is used rather than ContainsKey, so allProperties must hold
				// STR_LOG_PAGEDETAIL, though a null value is allowed. Otherwise
				// KeyNotFoundException escapes AnalyzeJobLog. The same holds for the drum usage,
				// toner usage, paper feed and resolution keys below.
				List<PrinterJobLogProperty> _pagedetail = (List<PrinterJobLogProperty>)allProperties[Properties.Resources.STR_LOG_PAGEDETAIL];
				if (_pagedetail != null)
				{
					for (int j = 0; j < _pagedetail.Count; j++)
					{
						// Per-entry values start empty or zero for each entry, so a key missing
						// from one entry does not inherit the previous entry's value.
						string _papersize = string.Empty;
						string _mediatype = string.Empty;
						string _mediaweight = string.Empty;
						string _duplex = string.Empty;
						int bwTmp = 0;
						int colorTmp = 0;
						int monoTmp = 0;
						int extra1Tmp = 0;
						int extra2Tmp = 0;
						string _numpapers2 = string.Empty;
						string _colorpages = string.Empty;
						string _monopages = string.Empty;
						string _extra1pages = string.Empty;
						string _extra2pages = string.Empty;

						string _xsize = string.Empty;
						string _ysize = string.Empty;

						List<KeyValuePair<string, object>> pageDetailProperties = _pagedetail[j].GetAllKeyAndValues();
						if (pageDetailProperties != null)
						{
							foreach (KeyValuePair<string, object> _pagedetailProperty in pageDetailProperties)
							{
								if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_PAPERSIZE)
								{
									_papersize = (string)_pagedetailProperty.Value;
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_MEDIATYPE)
								{
									_mediatype = (string)_pagedetailProperty.Value;
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_MEDIAWEIGHT)
								{
									_mediaweight = (string)_pagedetailProperty.Value;
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_DUPLEX)
								{
									_duplex = (string)_pagedetailProperty.Value;
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_NUMPAPER)
								{
									// The text is kept only when non-empty, but ParseStringToInt
									// is still called on the raw value, even when it is null or
									// empty.
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_numpapers2 = (string)_pagedetailProperty.Value;
									}
									int copies = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									bwTmp +=copies;
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_COLORNUMPAGE)
								{
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_colorpages = (string)_pagedetailProperty.Value;
									}
									int copies = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									colorTmp +=copies;
									// Each entry normally carries one colour key, so colorTotal
									// grows by that entry's count. Example: entries with 4 and 6
									// colour pages give colorTotal 10 and clear bBlackOnly.
									colorTotal += colorTmp;
									if (colorTmp != 0)
									{
										bBlackOnly = false;
									}
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_MONONUMPAGE)
								{
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_monopages = (string)_pagedetailProperty.Value;
									}
									int copies = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									monoTmp += copies;
									// Mono pages clear only bDuplex, so a mono-only job keeps
									// bBlackOnly and bColorOnly true.
									monoTotal += monoTmp;
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_EXTRA1NUMPAGE)
								{
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_extra1pages = (string)_pagedetailProperty.Value;
									}
									int copies = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									extra1Tmp += copies;
									extra1Total += extra1Tmp;
									// Extra1 pages clear bColorOnly. They also count toward colour
									// toner and colour drums below.
									if (extra1Tmp != 0)
									{
										bColorOnly = false;
									}
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_EXTRA2NUMPAGE)
								{
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_extra2pages = (string)_pagedetailProperty.Value;
									}
									int copies = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									extra2Tmp += copies;
									extra2Total += extra2Tmp;
									// Extra2 pages clear bColorOnly but, unlike extra1, do not
									// clear bDuplex and do not count toward colour or black drums.
									if (extra2Tmp != 0)
									{
										bColorOnly = false;
									}
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_XSIZE)
								{
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_xsize = (string)_pagedetailProperty.Value;
										int xsize = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									}
								}
								else if (_pagedetailProperty.Key == Properties.Resources.STR_LOG_YSIZE)
								{
									if ((string)_pagedetailProperty.Value != null && (string)_pagedetailProperty.Value != string.Empty)
									{
										_ysize = (string)_pagedetailProperty.Value;
										int ysize = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)_pagedetailProperty.Value);
									}
								}
							}
						}
						
						// bDuplex stays true only if every entry has nothing but extra2 pages, or
						// no pages at all.
						if (colorTmp != 0 || monoTmp != 0 || extra1Tmp != 0)
						{
							bDuplex = false;
						}

						// 2件目以降の明細は新しいレコードに出力する
						XmlElement xeListRoot;
						// Entry 0 writes its detail into the main record. Every later entry gets a
						// new record that repeats the identifying fields and times captured above,
						// but not the fee, status or consumables. Example: logNumber was 7 for
						// this job, so the counter is now 8 and each extra record writes log ID 7.
						if (j != 0)
						{
							xeListRoot = xdJobLog.CreateElement(Properties.Resources.STR_XML_RECORD);
							xeListRoot.SetAttribute(Properties.Resources.STR_XML_ID, totalRecordNum.ToString());
							totalRecordNum++;
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_LOGID,
									(logNumber - 1).ToString()));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_PINID,
									pin));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_USERID,
									userid));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_LOGINNAME,
									loginname));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_ACCOUNTTYPE,
									_accounttype));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_ACCOUNTNAME,
									_username));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_GETTIME,
									gettime));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_STARTTIME,
									starttime));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_PROCESSSTARTTIME,
									processstarttime));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_PROCESSENDTIME,
									processendtime));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_PRINTSTARTTIME,
									printstarttime));
							xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
									xdJobLog,
									Properties.Resources.STR_LOG_ENDTIME,
									endtime));
						}
						else
						{
							xeListRoot = xeRecord;
						}
						// These nine detail fields go into whichever record xeListRoot points at,
						// so the main record carries entry 0's paper size, media and page counts.
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_PAPERSIZE,
								_papersize));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_MEDIATYPE,
								_mediatype));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_MEDIAWEIGHT,
								_mediaweight));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_DUPLEX,
								_duplex));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_NUMPAPER,
								_numpapers2));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_COLORNUMPAGE,
								_colorpages));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_MONONUMPAGE,
								_monopages));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_EXTRA1NUMPAGE,
								_extra1pages));
						xeListRoot.AppendChild(XmlUtility.GetInstance().CreateElement(
								xdJobLog,
								Properties.Resources.STR_LOG_EXTRA2NUMPAGE,
								_extra2pages));

						// Extra records are attached to the printer element at once, so they come
						// before the main record, which is attached only after all its fields are
						// written.
						if (j != 0)
						{
							xePrintElement.AppendChild(xeListRoot);
						}

						// 消耗品集計
						int equivalent = JobAccountFormulaManager.GetInstance().GetEquivalent(_papersize);
						drumcyanTotal += equivalent * (colorTmp + extra1Tmp);
						drummagentaTotal += equivalent * (colorTmp + extra1Tmp);
						drumyellowTotal += equivalent * (colorTmp + extra1Tmp);
						drumblackTotal += equivalent * (colorTmp + monoTmp + extra1Tmp);
						// White and clear drums are counted only when the job's usage totals hold
						// a non-zero DRUMUSAGE for that drum. The ContainsKey chain prevents
						// KeyNotFoundException when the entry is missing.
						if ((usageTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMWHITE)) &&
						    (usageTotal[Properties.Resources.STR_LOG_DRUMWHITE].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE)) &&
						    (usageTotal[Properties.Resources.STR_LOG_DRUMWHITE][Properties.Resources.STR_LOG_DRUMUSAGE] != 0))
						{
							drumwhiteTotal += equivalent * (extra1Tmp + extra2Tmp);
						}
						if ((usageTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCLEAR)) &&
						    (usageTotal[Properties.Resources.STR_LOG_DRUMCLEAR].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE)) &&
						    (usageTotal[Properties.Resources.STR_LOG_DRUMCLEAR][Properties.Resources.STR_LOG_DRUMUSAGE] != 0))
						{
							drumclearTotal += equivalent * (extra1Tmp + extra2Tmp);
						}
						beltTotal += equivalent * (colorTmp + monoTmp + extra1Tmp + extra2Tmp);
						fuserTotal += equivalent * (colorTmp + monoTmp + extra1Tmp + extra2Tmp);
					}
				}

				// ドラム集計
				string _drumcyan = string.Empty;
				string _drummagenta = string.Empty;
				string _drumyellow = string.Empty;
				string _drumblack = string.Empty;
				string _drumclear = string.Empty;
				string _drumwhite = string.Empty;
				// Drum values are the printer's own reported strings. Across entries the last
				// value for each colour wins, and a null or empty value resets that colour to
				// empty.
				List<PrinterJobLogProperty> _drumusage = (List<PrinterJobLogProperty>)allProperties[Properties.Resources.STR_LOG_DRUMUSAGE];
				if (_drumusage != null)
				{
					foreach (PrinterJobLogProperty _dusagedetail in _drumusage)
					{
						List<KeyValuePair<string, object>> _dusagedetail_properties = _dusagedetail.GetAllKeyAndValues();
						if (_dusagedetail_properties != null)
						{
							foreach (KeyValuePair<string, object> _dusagedetail_property in _dusagedetail_properties)
							{
								string temp = string.Empty;
								// Every value must be a string or null; any other type makes this
								// cast throw InvalidCastException.
								string _temp = (string)_dusagedetail_property.Value;
								if ((_temp != null) && (_temp != string.Empty))
								{
									temp = _temp;
								}

								if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_CYAN)
								{
									_drumcyan = temp;
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_MAGENTA)
								{
									_drummagenta = temp;
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_YELLOW)
								{
									_drumyellow = temp;
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_BLACK)
								{
									_drumblack = temp;
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_WHITE)
								{
									_drumwhite = temp;
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_CLEAR)
								{
									_drumclear = temp;
								}
							}
						}
					}
				}

				// 複数用紙対応
				string _multipage = Properties.Resources.STR_ZERO;
				// Defaults to STR_ZERO when the job has no multipage key.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_MULTIPAGE))
				{
					_multipage = (string)allProperties[Properties.Resources.STR_LOG_MULTIPAGE];
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_MULTIPAGE,
						_multipage));
				
				// トナー集計
				int tonercyan = 0;
				int tonermagenta = 0;
				int toneryellow = 0;
				int tonerblack = 0;
				int tonerclear = 0;
				int tonerwhite = 0;
				string _tonercyan = string.Empty;
				string _tonermagenta = string.Empty;
				string _toneryellow = string.Empty;
				string _tonerblack = string.Empty;
				string _tonerclear = string.Empty;
				string _tonerwhite = string.Empty;
				// Toner usage starts from the printer's reported level for each colour, which
				// GetUsageTonerLevel converts together with a page count. Cyan, magenta and yellow
				// use colorTotal + extra1Total, black uses _numpages - extra2Total, and white and
				// clear use extra1Total + extra2Total.
				List<PrinterJobLogProperty> _tonerusage = (List<PrinterJobLogProperty>)allProperties[Properties.Resources.STR_LOG_TONERUSAGE];
				if (_tonerusage != null)
				{
					foreach (PrinterJobLogProperty _dusagedetail in _tonerusage)
					{
						List<KeyValuePair<string, object>> _dusagedetail_propertyies = _dusagedetail.GetAllKeyAndValues();
						if (_dusagedetail_propertyies != null)
						{
							foreach (KeyValuePair<string, object> _dusagedetail_property in _dusagedetail_propertyies)
							{
								string temp = string.Empty;
								string _temp = (string)_dusagedetail_property.Value;
								if ((_temp != null) && (_temp != string.Empty))
								{
									temp = _temp;
								}
								
								if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_CYAN)
								{
									if ((temp != null) && (temp != string.Empty))
									{
										_tonercyan = temp;
										// XmlUtility parses the level text as a double. The raw
										// text is also kept for output when real values are
										// displayed.
										double level = XmlUtility.GetInstance().ParseStringToDouble((string)_dusagedetail_property.Value);
										tonercyan += JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(level, colorTotal + extra1Total);
									}
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_MAGENTA)
								{
									if ((temp != null) && (temp != string.Empty))
									{
										_tonermagenta = temp;
										double level = XmlUtility.GetInstance().ParseStringToDouble((string)_dusagedetail_property.Value);
										tonermagenta += JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(level, colorTotal + extra1Total);
									}
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_YELLOW)
								{
									if ((temp != null) && (temp != string.Empty))
									{
										_toneryellow = temp;
										double level = XmlUtility.GetInstance().ParseStringToDouble((string)_dusagedetail_property.Value);
										toneryellow += JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(level, colorTotal + extra1Total);
									}
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_BLACK)
								{
									if ((temp != null) && (temp != string.Empty))
									{
										_tonerblack = temp;
										double level = XmlUtility.GetInstance().ParseStringToDouble((string)_dusagedetail_property.Value);
										// Black uses the job's total page count minus extra2
										// pages. Example: 10 pages in total with 2 extra2 pages
										// passes 8.
										tonerblack += JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(level, _numpages - extra2Total);
									}
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_WHITE)
								{
									if ((temp != null) && (temp != string.Empty))
									{
										_tonerwhite = temp;
										double level = XmlUtility.GetInstance().ParseStringToDouble((string)_dusagedetail_property.Value);
										tonerwhite += JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(level, extra1Total + extra2Total);
									}
								}
								else if (_dusagedetail_property.Key == Properties.Resources.STR_LOG_CLEAR)
								{
									if ((temp != null) && (temp != string.Empty))
									{
										_tonerclear = temp;
										double level = XmlUtility.GetInstance().ParseStringToDouble((string)_dusagedetail_property.Value);
										tonerclear += JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(level, extra1Total + extra2Total);
									}
								}
							}
						}
					}
				}

				// Adjustments after counting. When bColorOnly holds and the job also had no colour
				// pages, cyan, magenta and yellow toner and drums are cleared. In the bColorOnly
				// case, flag bit 0x2 then clears those three drums, otherwise bit 0x4 clears all
				// four drums, and white and clear are always cleared. Failing bColorOnly, bDuplex
				// clears the four colour toners and three colour drums. Example: colour 0 with
				// mono 5 keeps black toner, and keeps black drum unless bit 0x4 is set.
				if (bColorOnly)
				{
					if (bBlackOnly)
					{
						// Both the string and the number are cleared. Output below is produced
						// only when the string is non-empty, so clearing the string is what
						// removes the value from the record.
						tonercyan = 0;
						tonermagenta = 0;
						toneryellow = 0;
						drumcyanTotal = 0;
						drummagentaTotal = 0;
						drumyellowTotal = 0;
						_tonercyan = string.Empty;
						_tonermagenta = string.Empty;
						_toneryellow = string.Empty;
						_drumcyan = string.Empty;
						_drummagenta = string.Empty;
						_drumyellow = string.Empty;
					}
					
					// These are bit tests on infoVelrotroSystem. 0x2 is checked first, so when
					// both bits are set only that branch runs and the black drum is kept.
					if ((infoVelrotroSystem & 0x00000002) != 0)
					{
						drumcyanTotal = 0;
						drummagentaTotal = 0;
						drumyellowTotal = 0;
						_drumcyan = string.Empty;
						_drummagenta = string.Empty;
						_drumyellow = string.Empty;
					}
					else if ((infoVelrotroSystem & 0x00000004) != 0)
					{
						drumcyanTotal = 0;
						drummagentaTotal = 0;
						drumyellowTotal = 0;
						drumblackTotal = 0;
						_drumcyan = string.Empty;
						_drummagenta = string.Empty;
						_drumyellow = string.Empty;
						_drumblack = string.Empty;
					}

					// White and clear toner and drums are cleared whenever bColorOnly holds,
					// regardless of the flag bits.
					tonerwhite = 0;
					tonerclear = 0;
					drumwhiteTotal = 0;
					drumclearTotal = 0;
					_tonerwhite = string.Empty;
					_tonerclear = string.Empty;
					_drumwhite = string.Empty;
					_drumclear = string.Empty;
				}
				else if (bDuplex)
				{
					tonercyan = 0;
					tonermagenta = 0;
					toneryellow = 0;
					tonerblack = 0;
					drumcyanTotal = 0;
					drummagentaTotal = 0;
					drumyellowTotal = 0;
					_tonercyan = string.Empty;
					_tonermagenta = string.Empty;
					_toneryellow = string.Empty;
					_tonerblack = string.Empty;
					_drumcyan = string.Empty;
					_drummagenta = string.Empty;
					_drumyellow = string.Empty;
				}

				// These are the strings actually written. Each stays empty unless the printer
				// reported a value for that colour.
				string ctonercyan = string.Empty;
				string ctonermagenta = string.Empty;
				string ctoneryellow = string.Empty;
				string ctonerblack = string.Empty;
				string ctonerclear = string.Empty;
				string ctonerwhite = string.Empty;
				string cdrumcyan = string.Empty;
				string cdrummagenta = string.Empty;
				string cdrumyellow = string.Empty;
				string cdrumblack = string.Empty;
				string cdrumwhite = string.Empty;
				string cdrumclear = string.Empty;

				// トナー
				if (_tonercyan != null && _tonercyan != string.Empty)
				{
					// When real-value display is on, the printer's reported text is written;
					// otherwise the computed count is. Example: a reported cyan text of 12.5 with
					// a computed usage of 3 writes 12.5 or 3.
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						ctonercyan = _tonercyan.ToString();
					}
					else
					{
						ctonercyan = tonercyan.ToString();
					}
				}
				if (_tonermagenta != null && _tonermagenta != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						ctonermagenta = _tonermagenta.ToString();
					}
					else
					{
						ctonermagenta = tonermagenta.ToString();
					}
				}
				if (_toneryellow != null && _toneryellow != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						ctoneryellow = _toneryellow.ToString();
					}
					else
					{
						ctoneryellow = toneryellow.ToString();
					}
				}
				if (_tonerblack != null && _tonerblack != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						ctonerblack = _tonerblack.ToString();
					}
					else
					{
						ctonerblack = tonerblack.ToString();
					}
				}
				if (_tonerclear != null && _tonerclear != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						ctonerclear = _tonerclear.ToString();
					}
					else
					{
						ctonerclear = tonerclear.ToString();
					}
				}
				if (_tonerwhite != null && _tonerwhite != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						ctonerwhite = _tonerwhite.ToString();
					}
					else
					{
						ctonerwhite = tonerwhite.ToString();
					}
				}
				// ドラム
				if (_drumcyan != null && _drumcyan != string.Empty)
				{
					// Drums follow the toner rule: the reported string or the computed weighted
					// total, and only when a drum value was reported. Computed totals for drums
					// the printer did not report are never written.
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						cdrumcyan = _drumcyan.ToString();
					}
					else
					{
						cdrumcyan = drumcyanTotal.ToString();
					}
				}
				if (_drummagenta != null && _drummagenta != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						cdrummagenta = _drummagenta.ToString();
					}
					else
					{
						cdrummagenta = drummagentaTotal.ToString();
					}
				}
				if (_drumyellow != null && _drumyellow != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						cdrumyellow = _drumyellow.ToString();
					}
					else
					{
						cdrumyellow = drumyellowTotal.ToString();
					}
				}
				if (_drumblack != null && _drumblack != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						cdrumblack = _drumblack.ToString();
					}
					else
					{
						cdrumblack = drumblackTotal.ToString();
					}
				}
				if (_drumclear != null && _drumclear != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						cdrumclear = _drumclear.ToString();
					}
					else
					{
						cdrumclear = drumclearTotal.ToString();
					}
				}
				if (_drumwhite != null && _drumwhite != string.Empty)
				{
					if (XmlUtility.GetInstance().IsDisplayRealValue())
					{
						cdrumwhite = _drumwhite.ToString();
					}
					else
					{
						cdrumwhite = drumwhiteTotal.ToString();
					}
				}

				// All six toner and six drum elements are always written in this fixed order,
				// empty when not applicable.
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TONERCYAN,
						ctonercyan));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TONERMAGENTA,
						ctonermagenta));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TONERYELLOW,
						ctoneryellow));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TONERBLACK,
						ctonerblack));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TONERWHITE,
						ctonerwhite));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TONERCLEAR,
						ctonerclear));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DRUMCYAN,
						cdrumcyan));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DRUMMAGENTA,
						cdrummagenta));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DRUMYELLOW,
						cdrumyellow));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DRUMBLACK,
						cdrumblack));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DRUMWHITE,
						cdrumwhite));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DRUMCLEAR,
						cdrumclear));
				// ベルト
				string strService = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_SERVICE))
				{
					strService = (string)allProperties[Properties.Resources.STR_LOG_SERVICE];
				}
				string beltusage = string.Empty;
				// Belt and fuser totals are written only when the service text equals the literal
				// print, using an ordinal case-sensitive comparison. Any other service, or no
				// service key, gives empty elements.
				if (strService == "print")
				{
					beltusage = beltTotal.ToString();
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_BELT,
						beltusage));
				// 定着器
				string fuserusage = string.Empty;
				if (strService == "print")
				{
					fuserusage = fuserTotal.ToString();
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_FUSER,
						fuserusage));
				
				// ステープル
				string staple = string.Empty;
				// Staple text is copied only when the value is a non-empty string; a null or empty
				// value writes an empty element.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_STAPLE))
				{
					if (allProperties[Properties.Resources.STR_LOG_STAPLE] != null)
					{
						string strStaple = (string)allProperties[Properties.Resources.STR_LOG_STAPLE];
						if (strStaple != string.Empty)
						{
							staple = strStaple;
						}
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_STAPLE,
						staple));

				// 給紙明細
				string _tray1use = string.Empty;
				string _tray2use = string.Empty;
				string _tray3use = string.Empty;
				string _tray4use = string.Empty;
				string _tray5use = string.Empty;
				string _frontUsage = string.Empty;
				string _envelopeUsage = string.Empty;
				// Paper-feed entries are scanned in order, and the last value for each tray wins.
				// Values are copied as stored, so a null value stays null.
				List<PrinterJobLogProperty> _papeFeed = (List<PrinterJobLogProperty>)allProperties[Properties.Resources.STR_LOG_PAPERFEED];
				if (_papeFeed != null)
				{
					for (int j = 0; j < _papeFeed.Count; j++)
					{
						List<KeyValuePair<string, object>> _tmpusage_pro = _papeFeed[j].GetAllKeyAndValues();
						if (_tmpusage_pro != null)
						{
							foreach (KeyValuePair<string, object> _usage_pro in _tmpusage_pro)
							{
								if (_usage_pro.Key == Properties.Resources.STR_LOG_TRAY1)
								{
									_tray1use = (string)_usage_pro.Value;
								}
								else if (_usage_pro.Key == Properties.Resources.STR_LOG_TRAY2)
								{
									_tray2use = (string)_usage_pro.Value;
								}
								else if (_usage_pro.Key == Properties.Resources.STR_LOG_TRAY3)
								{
									_tray3use = (string)_usage_pro.Value;
								}
								else if (_usage_pro.Key == Properties.Resources.STR_LOG_TRAY4)
								{
									_tray4use = (string)_usage_pro.Value;
								}
								else if (_usage_pro.Key == Properties.Resources.STR_LOG_TRAY5)
								{
									_tray5use = (string)_usage_pro.Value;
								}
								else if (_usage_pro.Key == Properties.Resources.STR_LOG_FRONTTRAY)
								{
									_frontUsage = (string)_usage_pro.Value;
								}
								else if (_usage_pro.Key == Properties.Resources.STR_LOG_ENVELOPEFEEDER)
								{
									_envelopeUsage = (string)_usage_pro.Value;
								}
							}
						}
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TRAY1,
						_tray1use));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TRAY2,
						_tray2use));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TRAY3,
						_tray3use));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TRAY4,
						_tray4use));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TRAY5,
						_tray5use));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_FRONTTRAY,
						_frontUsage));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_ENVELOPEFEEDER,
						_envelopeUsage));

				// 解像度
				string r600 = string.Empty;
				string r600Y1200 = string.Empty;
				string r1200 = string.Empty;
				string r300 = string.Empty;
				string r600Y2400 = string.Empty;
				string r1200Y2400 = string.Empty;
				string r1200Y600 = string.Empty;
				// Resolution values are gathered from every entry, with the last value winning,
				// like the tray values above.
				List<PrinterJobLogProperty> _resolution = (List<PrinterJobLogProperty>)allProperties[Properties.Resources.STR_LOG_RESOLUTION];
				if (_resolution != null)
				{
					for (int j = 0; j < _resolution.Count; j++)
					{
						List<KeyValuePair<string, object>> _tmpresol_pro = _resolution[j].GetAllKeyAndValues();
						if (_tmpresol_pro != null)
						{
							foreach (KeyValuePair<string, object> _resol_property in _tmpresol_pro)
							{
								if (_resol_property.Key == Properties.Resources.STR_LOG_600)
								{
									r600 = (string)_resol_property.Value;
								}
								else if (_resol_property.Key == Properties.Resources.STR_LOG_X600Y1200)
								{
									r600Y1200 = (string)_resol_property.Value;
								}
								else if (_resol_property.Key == Properties.Resources.STR_LOG_1200)
								{
									r1200 = (string)_resol_property.Value;
								}
								else if (_resol_property.Key == Properties.Resources.STR_LOG_300)
								{
									r300 = (string)_resol_property.Value;
								}
								else if (_resol_property.Key == Properties.Resources.STR_LOG_X600Y2400)
								{
									r600Y2400 = (string)_resol_property.Value;
								}
								else if (_resol_property.Key == Properties.Resources.STR_LOG_X1200Y2400)
								{
									r1200Y2400 = (string)_resol_property.Value;
								}
								else if (_resol_property.Key == Properties.Resources.STR_LOG_X1200Y600)
								{
									r1200Y600 = (string)_resol_property.Value;
								}
							}
						}
					}
				}
				// Element names are built by joining STR_XML_RESOLUTION with the resolution key,
				// so changing either resource renames these elements.
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_XML_RESOLUTION + Properties.Resources.STR_LOG_600,
						r600));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_XML_RESOLUTION + Properties.Resources.STR_LOG_X600Y1200,
						r600Y1200));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_XML_RESOLUTION + Properties.Resources.STR_LOG_1200,
						r1200));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_XML_RESOLUTION + Properties.Resources.STR_LOG_300,
						r300));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_XML_RESOLUTION + Properties.Resources.STR_LOG_X600Y2400,
						r600Y2400));
				
				// These fields are written straight from allProperties through the overload that
				// looks up the key by element name.
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_COLORSCANPAGES,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_GRAYSCALESCANPAGES,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_SCANPAGEPRINTINFO,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_URID,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_FUNCTION,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_SERVICE,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_SCANPAGESIZE,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_COMMUNICATIONTIME,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_DESTINATION,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_COMMUNICATIONMODE,
						allProperties));

				string manual = string.Empty;
				string timespecified = string.Empty;
				string polling = string.Empty;
				string fcode = string.Empty;
				string incoming = string.Empty;
				// Fax communication flags are decoded only when the mode bits exist and FUNCTION
				// is one of the three fax service values. Otherwise all five stay empty.
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_COMMUNICATIONMODEBIT))
				{
					bool bFaxService = false;
					if (allProperties.ContainsKey(Properties.Resources.STR_LOG_FUNCTION))
					{
						if ((string)allProperties[Properties.Resources.STR_LOG_FUNCTION]
						    == Properties.Resources.STR_LOG_SERVICE_FAX)
						{
							bFaxService = true;
						}
						else if ((string)allProperties[Properties.Resources.STR_LOG_FUNCTION]
						         == Properties.Resources.STR_LOG_SERVICE_FAXTX)
						{
							bFaxService = true;
						}
						else if ((string)allProperties[Properties.Resources.STR_LOG_FUNCTION]
						         == Properties.Resources.STR_LOG_SERVICE_FAXRX)
						{
							bFaxService = true;
						}
					}

					if (bFaxService)
					{
						// iMode starts at -1, and bParse records whether ParseStringToInt or the
						// string cast threw. Only a successful parse sets any flag.
						int iMode = -1;
						bool bParse = true;
						try
						{
							iMode = JobAccountFormulaManager.GetInstance().ParseStringToInt(
								(string)allProperties[Properties.Resources.STR_LOG_COMMUNICATIONMODEBIT]
							);
						}
						catch
						{
							bParse = false;
						}
						if (bParse)
						{
							// manual is set when bit 0x2 is clear, and each other flag is set when
							// its bit is set. Example: iMode 0x24 turns on manual (0x2 clear),
							// timespecified (0x4) and polling (0x20), and leaves fcode and
							// incoming empty.
							if ((iMode & 0x00000002) == 0)
							{
								manual = Properties.Resources.STR_XML_ON;
							}
							if ((iMode & 0x00000004) != 0)
							{
								timespecified = Properties.Resources.STR_XML_ON;
							}
							if ((iMode & 0x00000020) != 0)
							{
								polling = Properties.Resources.STR_XML_ON;
							}
							if ((iMode & 0x00000040) != 0)
							{
								fcode = Properties.Resources.STR_XML_ON;
							}
							if ((iMode & 0x00000080) != 0)
							{
								incoming = Properties.Resources.STR_XML_ON;
							}
						}
					}
				}

				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_MANUAL,
						manual));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_TIMESPECIFIED,
						timespecified));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_POLLING,
						polling));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_FCODE,
						fcode));
				
				string strDirection = string.Empty;
				if (allProperties.ContainsKey(Properties.Resources.STR_LOG_CALLDIRECTION))
				{
					int iDirection = -1;
					bool bParse = true;
					try
					{
						iDirection = JobAccountFormulaManager.GetInstance().ParseStringToInt((string)allProperties[Properties.Resources.STR_LOG_CALLDIRECTION]);
					}
					catch
					{
						bParse = false;
					}
					if (bParse)
					{
						// Bit 0x1 takes priority, so a value of 3 gives STR_XML_OUTGOING and 2
						// gives STR_XML_INCOMING. A value with neither bit, or text that cannot be
						// parsed, leaves the element empty.
						if ((iDirection & 0x00000001) != 0)
						{
							strDirection = Properties.Resources.STR_XML_OUTGOING;
						}
						else if ((iDirection & 0x00000002) != 0)
						{
							strDirection = Properties.Resources.STR_XML_INCOMING;
						}
					}
				}
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_CALLDIRECTION,
						strDirection));
				// The FAXFORWARDING element takes incoming, which comes from bit 0x80 of the fax
				// mode bits, not from the call direction.
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_FAXFORWARDING,
						incoming));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_COMMUNICATIONPAGES,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_SERVICECODE,
						allProperties));
				xeRecord.AppendChild(XmlUtility.GetInstance().CreateElement(
						xdJobLog,
						Properties.Resources.STR_LOG_PRINTJOBTYPE,
						allProperties));
				
				
				// 課金結果を計上
				xePrintElement.AppendChild(xeRecord);
				// XmlNode.AppendChild first removes a node that is already in the tree, so a
				// reused printer element is moved to the end of xeJobLog rather than duplicated.
				xeJobLog.AppendChild(xePrintElement);
				
				// 次回取得用From日時
				dtNext = XmlUtility.GetInstance().GetNextFromDateTime(joblog.GetUpdateTime());
				if (ret.ContainsKey(Properties.Resources.STR_XML_NEXTFROMDATETIME))
				{
					ret[Properties.Resources.STR_XML_NEXTFROMDATETIME] = dtNext;
				}
				else
				{
					ret.Add(Properties.Resources.STR_XML_NEXTFROMDATETIME, dtNext);
				}
				
				// 次回取得用LogID
				if (ret.ContainsKey(Properties.Resources.STR_XML_NEXTLOGID))
				{
					ret[Properties.Resources.STR_XML_NEXTLOGID] = logNumber;
				}
				else
				{
					ret.Add(Properties.Resources.STR_XML_NEXTLOGID, logNumber);
				}
			}
			
			return ret;
		}

        /// <summary>
        /// プリンタIDに対応したジョブログ情報を件数指定で取得する
        /// </summary>
        /// <returns>ジョブログ情報。取得できない場合はnullを返す。</returns>
        public JobAccountLog GetJobLog(int printerID, DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId, string loginName, string userName, int startLogId, int count)
        {
            // Defaults returned when no log is processed: no next From time and a next log ID of
            // 0.
            JobAccountLog retJobAccountLog = new JobAccountLog();
            retJobAccountLog.NextFromDateTime = null;
            retJobAccountLog.NextLogId = 0;
            // Record IDs restart at 0 on every call, while log IDs continue from startLogId. When
            // paging through logs, log IDs keep increasing but record IDs repeat.
            int nTmpTotalRecordNum = 0;
            int nTmpLogId = startLogId;

            // 業務ログ取得
            List<PrinterJobLog> joblogs;
            try
            {
                // count is passed to the fetch call, which also filters by printer, time range,
                // PIN, user ID, login name and user name. Any exception or a null list yields
                // null.
                joblogs = PrinterKakinEx.GetJobLogByInfo(
                    PrinterFactory.GetInstance().GetComponent(),
                    printerID,
                    fromDateTime,
                    toDateTime,
                    pin,
                    userId,
                    loginName,
                    userName,
                    count);
            }
            catch
            {
                return null;
            }
            if (joblogs == null)
            {
                return null;
            }

            XmlDocument xdJobLog = new XmlDocument();
            XmlElement xeJobLog = xdJobLog.CreateElement(Properties.Resources.STR_XML_PRINTERJOBLOG);

            TargetPrinter tprinter;
            try
            {
                // If no TargetPrinter can be built for printerID, the whole result is null, even
                // though logs were fetched.
                tprinter = new TargetPrinter(printerID);
            }
            catch
            {
                return null;
            }
            Dictionary<string, object> logRet;
            // Agent printers are analysed with flags 0 and no UTC conversion. Other printers pass
            // their system info flags and use version bit 25 to decide whether start and end times
            // are converted from UTC.
            if (tprinter.IsAgent())
            {
                logRet = AnalyzeJobLog(printerID, 0, false,
                                       nTmpTotalRecordNum, nTmpLogId, xdJobLog, xeJobLog, joblogs);
            }
            else
            {
                int JA_FLAG = tprinter.InfoVelrotroSystem();
                // If InfoVelrotroSystem returns -1, the method returns null before any analysis.
                if (JA_FLAG == -1)
                {
                    return null;
                }
                logRet = AnalyzeJobLog(printerID, JA_FLAG, tprinter.IsJaVersionbitEnable(25),
                                       nTmpTotalRecordNum, nTmpLogId, xdJobLog, xeJobLog, joblogs);
            }

            // Next values are copied only when the analysis set them. An early return, or a list
            // with no processed logs, leaves the defaults.
            if (logRet != null)
            {
                if (logRet.ContainsKey(Properties.Resources.STR_XML_NEXTFROMDATETIME))
                {
                    retJobAccountLog.NextFromDateTime
                        = (DateTime?)logRet[Properties.Resources.STR_XML_NEXTFROMDATETIME];
                }
                if (logRet.ContainsKey(Properties.Resources.STR_XML_NEXTLOGID))
                {
                    retJobAccountLog.NextLogId = (int)logRet[Properties.Resources.STR_XML_NEXTLOGID];
                }
            }
            
            // Logs is the job-log root element even when it has no children.
            retJobAccountLog.Logs = xeJobLog;

            return retJobAccountLog;
        }

		/// <summary>
        /// プリンタIDに対応したジョブログ情報を取得する
        /// </summary>
        /// <returns>
        /// ジョブログ情報。取得できない場合はnullを返す。<br></br>
        /// <i>&lt;printer_joblog&gt;</i><br></br>
        /// <i>&lt;printer id=&quot;プリンタID&quot;&gt;</i><br></br>
        /// 具体的なログ情報<br></br>
        /// <i>&lt;/printer&gt;</i><br></br>
        /// <i>&lt;/printer_joblog&gt;</i>
        /// </returns>
        public XmlElement GetJobLog(int printerID, DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId, string loginName, string userName)
        {
            // This overload always numbers log IDs from 1 and record IDs from 0. It also drops
            // AnalyzeJobLog's result, so no next From time or log ID is reported.
            int nTmpTotalRecordNum = 0;
            int nTmpLogId = 1;

            List<PrinterJobLog> joblogs;
            try
            {
                // No printer ID is passed to this fetch. printerID is used only for TargetPrinter
                // and for the per-printer filter inside AnalyzeJobLog, where 0 keeps logs of every
                // printer.
                joblogs = PrinterKakinEx.GetJobLogByInfo(
                    PrinterFactory.GetInstance().GetComponent(),
                    fromDateTime,
                    toDateTime,
                    pin,
                    userId,
                    loginName,
                    userName);
            }
            catch
            {
                return null;
            }
            if (joblogs == null)
            {
                return null;
            }

            XmlDocument xdJobLog = new XmlDocument();
            XmlElement xeJobLog = xdJobLog.CreateElement(Properties.Resources.STR_XML_PRINTERJOBLOG);

            TargetPrinter tprinter;
            try
            {
                tprinter = new TargetPrinter(printerID);
            }
            catch
            {
                return null;
            }
            if (tprinter.IsAgent())
            {
                AnalyzeJobLog(printerID, 0, false,
                              nTmpTotalRecordNum, nTmpLogId, xdJobLog, xeJobLog, joblogs);
            }
            else
            {
                int JA_FLAG = tprinter.InfoVelrotroSystem();
                if (JA_FLAG == -1)
                {
                    return null;
                }
                AnalyzeJobLog(printerID, JA_FLAG, tprinter.IsJaVersionbitEnable(25),
                              nTmpTotalRecordNum, nTmpLogId, xdJobLog, xeJobLog, joblogs);
            }
            return xeJobLog;
        }

        /// <summary>
        /// ユーザの現在の利用量を取得する
        /// </summary>
        /// <param name="uid">ユーザID</param>
        /// <returns>用紙枚数・課金額・ステープル数</returns>
        public XmlElement GetUserCurrentUsage(int uid)
        {
            // Totals stay 0 when no printer lists this user or the printer lookup fails. The
            // method always returns a usage element with paper, cost and staple.
            int paperTotal = 0;
            int stapleTotal = 0;
            double costTotal = 0;
            // Only printers whose setting lists this user ID are included.
            List<int> printerIDList = GetPrinterIDRelatesToUser(uid);
            if (printerIDList != null && printerIDList.Count != 0)
            {
                // Builds users, then a user element with id uid, then one printer element per ID.
                // StartCalculateUsage therefore takes the user path with exactly this user and
                // these printers.
                XmlElement xeUserPrinter = CreateUserPrinterElement(Properties.Resources.STR_XML_USERS, Properties.Resources.STR_XML_USER, uid, Properties.Resources.STR_XML_PRINTER, printerIDList);
                DateTime? fromDateTime;
                // ResetCurrentUsage stores the last reset time as seconds since 2000-01-01; a
                // missing or empty value means no lower bound. int.Parse throws on malformed text,
                // and nothing catches it.
                string resetDate = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERSETTING, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_LATESTRESETUSAGEDATE);
                if (resetDate == null || resetDate == string.Empty)
                {
                    fromDateTime = null;
                }
                else
                {
                    fromDateTime = ParseElapseTimeToDateTime(int.Parse(resetDate));
                }
                // SetTime and SetUserPrinterInformation overwrite this instance's fields. A later
                // StartJobAccount on the same instance uses this user and period unless they are
                // set again.
                SetTime(fromDateTime, DateTime.Now);
                SetUserPrinterInformation(xeUserPrinter);
                XmlElement xeUsage = StartCalculateUsage();
                if (xeUsage != null)
                {
                    // Paper and staple come from the summation inside the element whose id
                    // attribute equals uid. The first summation child found is used, and then the
                    // loop stops.
                    XmlElement xeUser = XmlUtility.GetInstance().GetAttributeElement(xeUsage, Properties.Resources.STR_XML_USER, Properties.Resources.STR_XML_ID, uid.ToString());
                    if (xeUser != null)
                    {
                        foreach (XmlElement xeInfo in xeUser.ChildNodes)
                        {
                            if (xeInfo.Name == Properties.Resources.STR_XML_SUMMATION)
                            {
                                XmlElement xePaper = XmlUtility.GetInstance().GetAttributeElement(xeInfo, Properties.Resources.STR_XML_PAPER, null, null);
                                if (xePaper != null && xePaper.InnerText != string.Empty)
                                {
                                    paperTotal += int.Parse(xePaper.InnerText);
                                }
                                XmlElement xeStaple = XmlUtility.GetInstance().GetAttributeElement(xeInfo, Properties.Resources.STR_LOG_STAPLE, null, null);
                                if (xeStaple != null && xeStaple.InnerText != string.Empty)
                                {
                                    stapleTotal += int.Parse(xeStaple.InnerText);
                                }
                                break;
                            }
                        }
                    }

                    // The cost comes from pricing the same usage element and reading the summation
                    // text of this user's element in the calculator result, parsed as a double.
                    JobAccountCalculator jobAccountCalculator = new JobAccountCalculator();
                    XmlElement xeResult = jobAccountCalculator.StartCalculate(xeUsage);
                    if (xeResult != null)
                    {
                        XmlElement xeResultUser = XmlUtility.GetInstance().GetAttributeElement(xeResult, Properties.Resources.STR_XML_USER, Properties.Resources.STR_XML_ID, uid.ToString());
                        if (xeResultUser != null)
                        {
                            foreach (XmlElement xeInfo in xeResultUser.ChildNodes)
                            {
                                if (xeInfo.Name == Properties.Resources.STR_XML_SUMMATION && xeInfo.InnerText != string.Empty)
                                {
                                    costTotal += XmlUtility.GetInstance().ParseStringToDouble(xeInfo.InnerText);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            XmlDocument xmlDocument = new XmlDocument();
            XmlElement xmlUsage = xmlDocument.CreateElement(Properties.Resources.STR_XML_USAGE);
            // The paper element name is the lower-cased resource, using the invariant culture.
            // GetRestUsage and ResetCurrentUsage look it up by the same lower-cased name.
            XmlElement xmlPaper = xmlDocument.CreateElement(Properties.Resources.STR_XML_PAPER.ToLower(CultureInfo.InvariantCulture));
            xmlPaper.InnerText = paperTotal.ToString();
            xmlUsage.AppendChild(xmlPaper);
            XmlElement xmlCost = xmlDocument.CreateElement(Properties.Resources.STR_XML_COST);
            // The cost text is produced by XmlUtility.ParseDoubleToString, and GetRestUsage reads
            // it back with ParseStringToDouble.
            xmlCost.InnerText = XmlUtility.GetInstance().ParseDoubleToString(costTotal);
            xmlUsage.AppendChild(xmlCost);
            XmlElement xmlStaple = xmlDocument.CreateElement(Properties.Resources.STR_XML_STAPLE);
            xmlStaple.InnerText = stapleTotal.ToString();
            xmlUsage.AppendChild(xmlStaple);
            return xmlUsage;
        }

        /// <summary>
        /// ユーザグループの現在の利用量を取得する
        /// </summary>
        /// <param name="ugid">ユーザグループID</param>
        /// <returns>用紙枚数・課金額・ステープル数</returns>
        public XmlElement GetUserGroupCurrentUsage(int ugid)
        {
            int paperTotal = 0;
            int stapleTotal = 0;
            double costTotal = 0;
            // Works like GetUserCurrentUsage but for a group. Only printers whose setting lists
            // the group are used, and CreateUsers expands the user-group element into its members.
            List<int> printerIDList = GetPrinterIDRelatesToUserGroup(ugid);
            if (printerIDList != null && printerIDList.Count != 0)
            {
                XmlElement xeUserPrinter = CreateUserPrinterElement(Properties.Resources.STR_XML_USERS, Properties.Resources.STR_XML_USERGROUP, ugid, Properties.Resources.STR_XML_PRINTER, printerIDList);
                DateTime? fromDateTime;
                string resetDate = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, ugid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_LATESTRESETUSAGEDATE);
                if (resetDate == null || resetDate == string.Empty)
                {
                    fromDateTime = null;
                }
                else
                {
                    fromDateTime = ParseElapseTimeToDateTime(int.Parse(resetDate));
                }
                SetTime(fromDateTime, DateTime.Now);
                SetUserPrinterInformation(xeUserPrinter);
                XmlElement xeUsage = StartCalculateUsage();
                if (xeUsage != null)
                {
                    // Reads the combined summation that StartCalculateUserUsage appends as a
                    // direct child of the usage element, so paper and staple are totals over every
                    // included member.
                    foreach (XmlElement xeInfo in xeUsage.ChildNodes)
                    {
                        if (xeInfo.Name == Properties.Resources.STR_XML_SUMMATION)
                        {
                            XmlElement xePaper = XmlUtility.GetInstance().GetAttributeElement(xeInfo, Properties.Resources.STR_XML_PAPER, null, null);
                            if (xePaper != null && xePaper.InnerText != string.Empty)
                            {
                                paperTotal += int.Parse(xePaper.InnerText);
                            }
                            XmlElement xeStaple = XmlUtility.GetInstance().GetAttributeElement(xeInfo, Properties.Resources.STR_LOG_STAPLE, null, null);
                            if (xeStaple != null && xeStaple.InnerText != string.Empty)
                            {
                                stapleTotal += int.Parse(xeStaple.InnerText);
                            }
                            break;
                        }
                    }

                    JobAccountCalculator jobAccountCalculator = new JobAccountCalculator();
                    XmlElement xeResult = jobAccountCalculator.StartCalculate(xeUsage);
                    if (xeResult != null)
                    {
                        // The cost comes from the first direct summation child of the calculator
                        // result, covering the whole group rather than one member.
                        foreach (XmlElement xeInfo in xeResult.ChildNodes)
                        {
                            if (xeInfo.Name == Properties.Resources.STR_XML_SUMMATION && xeInfo.InnerText != string.Empty)
                            {
                                costTotal += XmlUtility.GetInstance().ParseStringToDouble(xeInfo.InnerText);
                                break;
                            }
                        }
                    }
                }
            }

            XmlDocument xmlDocument = new XmlDocument();
            XmlElement xmlUsage = xmlDocument.CreateElement(Properties.Resources.STR_XML_USAGE);
            XmlElement xmlPaper = xmlDocument.CreateElement(Properties.Resources.STR_XML_PAPER.ToLower(CultureInfo.InvariantCulture));
            xmlPaper.InnerText = paperTotal.ToString();
            xmlUsage.AppendChild(xmlPaper);
            XmlElement xmlCost = xmlDocument.CreateElement(Properties.Resources.STR_XML_COST);
            xmlCost.InnerText = XmlUtility.GetInstance().ParseDoubleToString(costTotal);
            xmlUsage.AppendChild(xmlCost);
            XmlElement xmlStaple = xmlDocument.CreateElement(Properties.Resources.STR_XML_STAPLE);
            xmlStaple.InnerText = stapleTotal.ToString();
            xmlUsage.AppendChild(xmlStaple);
            return xmlUsage;
        }

        /// <summary>
        /// 残り利用可能量を取得する
        /// </summary>
        /// <param name="settingname">設定カテゴリ(ユーザ設定/ユーザグループ設定)</param>
        /// <param name="uid">ユーザID またはユーザグループID</param>
        /// <returns>残り用紙枚数・課金額・ステープル数</returns>
        public XmlElement GetRestUsage(string settingname, int uid)
        {
            // 繰越量
            int carryOverPaper = 0;
            // Carry-over amounts come from the setting store, and missing or empty values count as
            // 0. int.Parse and ParseStringToDouble are not guarded, so malformed stored text
            // throws.
            int carryOverStaple = 0;
            double carryOverCost = 0;
            string strCarryOverPaper = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVERPAPER);
            string strCarryOverCost = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVERCOST);
            string strCarryOverStaple = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVERSTAPLE);
            if (strCarryOverPaper != null && strCarryOverPaper != string.Empty)
            {
                carryOverPaper = int.Parse(strCarryOverPaper);
            }
            if (strCarryOverCost != null && strCarryOverCost != string.Empty)
            {
                carryOverCost = XmlUtility.GetInstance().ParseStringToDouble(strCarryOverCost);
            }
            if (strCarryOverStaple != null && strCarryOverStaple != string.Empty)
            {
                carryOverStaple = int.Parse(strCarryOverStaple);
            }

            // 上限値
            int limitPaper = 0;
            int limitStaple = 0;
            double limitCost = 0;
            // Limits use the PAPER2, COST2 and STAPLE2 keys. A limit of 0 later makes that amount
            // display as STR_XML_HYPEN.
            string strLimitPaper = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_PAPER2);
            string strLimitCost = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_COST2);
            string strLimitStaple = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_STAPLE2);
            if (strLimitPaper != null && strLimitPaper != string.Empty)
            {
                limitPaper = int.Parse(strLimitPaper);
            }
            if (strLimitCost != null && strLimitCost != string.Empty)
            {
                limitCost = XmlUtility.GetInstance().ParseStringToDouble(strLimitCost);
            }
            if (strLimitStaple != null && strLimitStaple != string.Empty)
            {
                limitStaple = int.Parse(strLimitStaple);
            }

            // 現在の利用量
            int currentPaper = 0;
            int currentStaple = 0;
            double currentCost = 0;
            XmlElement xeCurrentUsage = null;
            // Only the two known setting names compute current usage; any other settingname leaves
            // all current amounts at 0.
            if (settingname == Properties.Resources.STR_XML_USERSETTING)
            {
                xeCurrentUsage = GetUserCurrentUsage(uid);
            }
            else if (settingname == Properties.Resources.STR_XML_USERGROUPSETTING)
            {
                xeCurrentUsage = GetUserGroupCurrentUsage(uid);
            }
            if (xeCurrentUsage != null)
            {
                foreach (XmlElement xeInfo in xeCurrentUsage.ChildNodes)
                {
                    if (xeInfo.Name == Properties.Resources.STR_XML_PAPER.ToLower(CultureInfo.InvariantCulture))
                    {
                        currentPaper = int.Parse(xeInfo.InnerText);
                    }
                    else if (xeInfo.Name == Properties.Resources.STR_XML_COST)
                    {
                        currentCost = XmlUtility.GetInstance().ParseStringToDouble(xeInfo.InnerText);
                    }
                    else if (xeInfo.Name == Properties.Resources.STR_XML_STAPLE)
                    {
                        currentStaple = int.Parse(xeInfo.InnerText);
                    }
                }
            }

            // The remaining amount is carry-over plus limit minus current, and it may be negative.
            // Example: limit 100 pages, carry-over 10 and 120 used give -10.
            int restPaper = carryOverPaper + limitPaper - currentPaper;
            int restStaple = carryOverStaple + limitStaple - currentStaple;
            int costDecimal = JobAccountFormulaManager.GetInstance().GetCostDecimal();
            // Cost is computed in scaled units and divided back. Example: with 2 decimals,
            // carry-over 10.5, limit 100 and 30.25 used give (1050 + 10000 - 3025) / 100 = 80.25.
            double restCost = (carryOverCost * Math.Pow(10, costDecimal)
                               + limitCost * Math.Pow(10, costDecimal)
                               - currentCost * Math.Pow(10, costDecimal)) / Math.Pow(10, costDecimal);

            XmlDocument xmlDocument = new XmlDocument();
            XmlElement xmlUsage = xmlDocument.CreateElement(Properties.Resources.STR_XML_USAGE);
            XmlElement xmlPaper = xmlDocument.CreateElement(Properties.Resources.STR_XML_PAPER.ToLower(CultureInfo.InvariantCulture));
            // Each amount shows STR_XML_HYPEN when its limit is 0 or its enable flag is not
            // exactly STR_ONE. ResetCurrentUsage treats the hyphen as no carry-over.
            if (limitPaper == 0 || DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_PAPERENABLE2) != Properties.Resources.STR_ONE)
            {
                xmlPaper.InnerText = Properties.Resources.STR_XML_HYPEN;
            }
            else
            {
                xmlPaper.InnerText = restPaper.ToString();
            }
            xmlUsage.AppendChild(xmlPaper);
            XmlElement xmlCost = xmlDocument.CreateElement(Properties.Resources.STR_XML_COST);
            if (limitCost == 0 || DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_COSTENABLE2) != Properties.Resources.STR_ONE)
            {
                xmlCost.InnerText = Properties.Resources.STR_XML_HYPEN;
            }
            else
            {
                xmlCost.InnerText = XmlUtility.GetInstance().ParseDoubleToString(restCost);
            }
            xmlUsage.AppendChild(xmlCost);
            XmlElement xmlStaple = xmlDocument.CreateElement(Properties.Resources.STR_XML_STAPLE);
            if (limitStaple == 0 || DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_STAPLEENABLE2) != Properties.Resources.STR_ONE)
            {
                xmlStaple.InnerText = Properties.Resources.STR_XML_HYPEN;
            }
            else
            {
                xmlStaple.InnerText = restStaple.ToString();
            }
            xmlUsage.AppendChild(xmlStaple);
            return xmlUsage;
        }

        /// <summary>
        /// ユーザの残り利用可能量を取得する
        /// </summary>
        /// <param name="uid">ユーザID</param>
        /// <returns>残り利用可能量</returns>
        public XmlElement GetUserRestUsage(int uid)
        {
            // Uses the user setting category, so current usage comes from GetUserCurrentUsage.
            return GetRestUsage(Properties.Resources.STR_XML_USERSETTING, uid);
        }

        /// <summary>
        /// ユーザグループの残り利用可能量を取得する
        /// </summary>
        /// <param name="ugid">ユーザグループID</param>
        /// <returns>残り利用可能量</returns>
        public XmlElement GetUserGroupRestUsage(int ugid)
        {
            // Uses the user-group setting category, so current usage comes from
            // GetUserGroupCurrentUsage.
            return GetRestUsage(Properties.Resources.STR_XML_USERGROUPSETTING, ugid);
        }

        /// <summary>
        /// 現在の利用量をリセットする
        /// </summary>
        /// <param name="category">設定カテゴリ</param>
        /// <param name="id">ユーザID またはユーザグループID</param>
        /// <param name="bCheckCarryOver">繰越設定を確認する場合はtrue</param>
        public void ResetCurrentUsage(string category, int id, bool bCheckCarryOver)
        {
            // Carry-over defaults to STR_ZERO, so a reset without carry-over, or with a hyphen as
            // the remaining value, stores zero.
            string carryOverPaper = Properties.Resources.STR_ZERO;
            string carryOverCost = Properties.Resources.STR_ZERO;
            string carryOverStaple = Properties.Resources.STR_ZERO;
            if (bCheckCarryOver)
            {
                string carryOver = DatabaseAccessor.GetInstance().GetStringData(category, id.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVER);
                // Carry-over applies only when bCheckCarryOver is true and the CARRYOVER setting
                // equals STR_ONE. The remaining amounts then become the new carry-over texts,
                // negative values included.
                if (carryOver != null && carryOver != string.Empty && carryOver == Properties.Resources.STR_ONE)
                {
                    // GetRestUsage must run before the reset time is written below. It computes
                    // current usage from the stored reset time, and after the overwrite it would
                    // measure from now.
                    XmlElement xeRestUsage = GetRestUsage(category, id);
                    if (xeRestUsage != null)
                    {
                        foreach (XmlElement xeInfo in xeRestUsage.ChildNodes)
                        {
                            if (xeInfo.Name == Properties.Resources.STR_XML_PAPER.ToLower(CultureInfo.InvariantCulture))
                            {
                                if (xeInfo.InnerText != Properties.Resources.STR_XML_HYPEN)
                                {
                                    carryOverPaper = xeInfo.InnerText;
                                }
                            }
                            else if (xeInfo.Name == Properties.Resources.STR_XML_COST)
                            {
                                if (xeInfo.InnerText != Properties.Resources.STR_XML_HYPEN)
                                {
                                    carryOverCost = xeInfo.InnerText;
                                }
                            }
                            else if (xeInfo.Name == Properties.Resources.STR_XML_STAPLE)
                            {
                                if (xeInfo.InnerText != Properties.Resources.STR_XML_HYPEN)
                                {
                                    carryOverStaple = xeInfo.InnerText;
                                }
                            }
                        }
                    }
                }
            }
            // The three carry-over values are written as text, and then the reset time as whole
            // seconds since 2000-01-01 from the local clock. GetUserCurrentUsage and
            // GetUserGroupCurrentUsage use that time as their start bound.
            DatabaseAccessor.GetInstance().SetStringData(category, id.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVERPAPER, carryOverPaper);
            DatabaseAccessor.GetInstance().SetStringData(category, id.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVERCOST, carryOverCost);
            DatabaseAccessor.GetInstance().SetStringData(category, id.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_CARRYOVERSTAPLE, carryOverStaple);
            DatabaseAccessor.GetInstance().SetStringData(category, id.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_LATESTRESETUSAGEDATE, ParseDateTimeToElapseTime(DateTime.Now).ToString());
        }

        /// <summary>
        /// ユーザの現在の利用量をリセットする
        /// </summary>
        /// <param name="uid">ユーザID</param>
        /// <returns>リセットした場合はtrue</returns>
        public bool ResetUserCurrentUsage(int uid)
        {
            // A user whose GROUPPROCESS is null, empty or STR_XML_GROUPPROCESSON follows the
            // group. For such a user the method returns false when any of the user's groups has a
            // paper, cost or staple limit enabled, when the user is not found, or when a lookup
            // throws. Any other GROUPPROCESS value resets the user directly.
            string process = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERSETTING, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_GROUPPROCESS);
            if (process == null || process == string.Empty || process == Properties.Resources.STR_XML_GROUPPROCESSON)
            {
                try
                {
                    IUser user = UserFactory.GetInstance().GetComponent().GetUser(uid);
                    if (user == null)
                    {
                        return false;
                    }
                    List<IUserGroup> usergroups = user.GetUserGroup();
                    if (usergroups != null && usergroups.Count != 0)
                    {
                        foreach (IUserGroup usergroup in usergroups)
                        {
                            string paperEnable = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, usergroup.GetGroupID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_PAPERENABLE2);
                            string costEnable = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, usergroup.GetGroupID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_COSTENABLE2);
                            string stapleEnable = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, usergroup.GetGroupID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_STAPLEENABLE2);
                            if ((paperEnable != null && paperEnable == Properties.Resources.STR_ONE) ||
                                (costEnable != null && costEnable == Properties.Resources.STR_ONE) ||
                                (stapleEnable != null && stapleEnable == Properties.Resources.STR_ONE))
                            {
                                return false;
                            }
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            // The manual reset never carries over; only the expire variants pass true.
            ResetCurrentUsage(Properties.Resources.STR_XML_USERSETTING, uid, false);

            Dictionary<string, string> target = new Dictionary<string, string>();
            target.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USER);
            target.Add(Properties.Resources.STR_XML_ID, uid.ToString());
            // After the reset, access control is re-evaluated for this user, with category user
            // and the user ID.
            AccessControlFactory.GetInstance().GetComponent().AccessControl(target);
            return true;
        }

        /// <summary>
        /// ユーザグループと所属ユーザの現在の利用量をリセットする
        /// </summary>
        /// <param name="ugid">ユーザグループID</param>
        /// <returns>リセットした対象のリスト</returns>
        public List<Dictionary<string, string>> ResetUserGroupCurrentUsage(int ugid)
        {
            // The group is reset first and always listed first. Members are added only if they
            // pass the filters below.
            ResetCurrentUsage(Properties.Resources.STR_XML_USERGROUPSETTING, ugid, false);
            List<Dictionary<string, string>> resetList = new List<Dictionary<string, string>>();
            Dictionary<string, string> groupTarget = new Dictionary<string, string>();
            groupTarget.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USERGROUP);
            groupTarget.Add(Properties.Resources.STR_XML_ID, ugid.ToString());
            resetList.Add(groupTarget);

            List<IUser> userlist;
            try
            {
                // If the group or its member list cannot be read, the list holding only the group
                // is returned, and access control is not re-evaluated.
                userlist = UserFactory.GetInstance().GetComponent().GetGroup(ugid).GetUserNoReserved();
            }
            catch
            {
                return resetList;
            }
            if (userlist == null)
            {
                return resetList;
            }
            foreach (IUser user in userlist)
            {
                // The three administrator account names are never reset through a group.
                if ((user.GetUserName() != Properties.Resources.STR_ADMIN) &&
                    (user.GetUserName() != Properties.Resources.STR_EVATICADMIN) &&
                    (user.GetUserName() != Properties.Resources.STR_MPSADMIN))
                {
                    string process = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_GROUPPROCESS);
                    // Members whose GROUPPROCESS is null, empty or STR_XML_GROUPPROCESSON follow
                    // the group and are reset without carry-over; all other members keep their
                    // usage.
                    if (process == null || process == string.Empty || process == Properties.Resources.STR_XML_GROUPPROCESSON)
                    {
                        ResetCurrentUsage(Properties.Resources.STR_XML_USERSETTING, user.GetUserID(), false);
                        Dictionary<string, string> userTarget = new Dictionary<string, string>();
                        userTarget.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USER);
                        userTarget.Add(Properties.Resources.STR_XML_ID, user.GetUserID().ToString());
                        resetList.Add(userTarget);
                    }
                }
            }

            Dictionary<string, string> target = new Dictionary<string, string>();
            target.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USERGROUP);
            target.Add(Properties.Resources.STR_XML_ID, ugid.ToString());
            // Access control is re-evaluated once for the group, after all member resets.
            AccessControlFactory.GetInstance().GetComponent().AccessControl(target);
            if (resetList.Count != 0)
            {
                return resetList;
            }
            return null;
        }

        /// <summary>
        /// 期限切れによりユーザの現在の利用量をリセットする(繰越設定を考慮する)
        /// </summary>
        /// <param name="uid">ユーザID</param>
        /// <returns>リセットした場合はtrue</returns>
        public bool ResetUserCurrentUsageExpire(int uid)
        {
            // Uses the same gate as ResetUserCurrentUsage. The difference is that the reset below
            // passes true, so the CARRYOVER setting can turn the remaining amounts into
            // carry-over.
            string process = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERSETTING, uid.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_GROUPPROCESS);
            if (process == null || process == string.Empty || process == Properties.Resources.STR_XML_GROUPPROCESSON)
            {
                try
                {
                    IUser user = UserFactory.GetInstance().GetComponent().GetUser(uid);
                    if (user == null)
                    {
                        return false;
                    }
                    List<IUserGroup> usergroups = user.GetUserGroup();
                    if (usergroups != null && usergroups.Count != 0)
                    {
                        foreach (IUserGroup usergroup in usergroups)
                        {
                            string paperEnable = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, usergroup.GetGroupID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_PAPERENABLE2);
                            string costEnable = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, usergroup.GetGroupID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_COSTENABLE2);
                            string stapleEnable = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERGROUPSETTING, usergroup.GetGroupID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_STAPLEENABLE2);
                            if ((paperEnable != null && paperEnable == Properties.Resources.STR_ONE) ||
                                (costEnable != null && costEnable == Properties.Resources.STR_ONE) ||
                                (stapleEnable != null && stapleEnable == Properties.Resources.STR_ONE))
                            {
                                return false;
                            }
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            // Carry-over is checked here, so the remaining amounts are computed before the reset
            // time moves.
            ResetCurrentUsage(Properties.Resources.STR_XML_USERSETTING, uid, true);

            Dictionary<string, string> target = new Dictionary<string, string>();
            target.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USER);
            target.Add(Properties.Resources.STR_XML_ID, uid.ToString());
            AccessControlFactory.GetInstance().GetComponent().AccessControl(target);
            return true;
        }

        /// <summary>
        /// 期限切れによりユーザグループと所属ユーザの現在の利用量をリセットする(繰越設定を考慮する)
        /// </summary>
        /// <param name="ugid">ユーザグループID</param>
        /// <returns>リセットした対象のリスト</returns>
        public List<Dictionary<string, string>> ResetUserGroupCurrentUsageExpire(int ugid)
        {
            // Follows the same flow as ResetUserGroupCurrentUsage, but the group and each eligible
            // member are reset with carry-over checking, each using its own remaining amounts.
            ResetCurrentUsage(Properties.Resources.STR_XML_USERGROUPSETTING, ugid, true);
            List<Dictionary<string, string>> resetList = new List<Dictionary<string, string>>();
            Dictionary<string, string> groupTarget = new Dictionary<string, string>();
            groupTarget.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USERGROUP);
            groupTarget.Add(Properties.Resources.STR_XML_ID, ugid.ToString());
            resetList.Add(groupTarget);

            List<IUser> userlist;
            try
            {
                userlist = UserFactory.GetInstance().GetComponent().GetGroup(ugid).GetUserNoReserved();
            }
            catch
            {
                return resetList;
            }
            if (userlist == null)
            {
                return resetList;
            }
            foreach (IUser user in userlist)
            {
                if ((user.GetUserName() != Properties.Resources.STR_ADMIN) &&
                    (user.GetUserName() != Properties.Resources.STR_EVATICADMIN) &&
                    (user.GetUserName() != Properties.Resources.STR_MPSADMIN))
                {
                    string process = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_GROUPPROCESS);
                    if (process == null || process == string.Empty || process == Properties.Resources.STR_XML_GROUPPROCESSON)
                    {
                        ResetCurrentUsage(Properties.Resources.STR_XML_USERSETTING, user.GetUserID(), true);
                        Dictionary<string, string> userTarget = new Dictionary<string, string>();
                        userTarget.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USER);
                        userTarget.Add(Properties.Resources.STR_XML_ID, user.GetUserID().ToString());
                        resetList.Add(userTarget);
                    }
                }
            }

            Dictionary<string, string> target = new Dictionary<string, string>();
            target.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_USERGROUP);
            target.Add(Properties.Resources.STR_XML_ID, ugid.ToString());
            AccessControlFactory.GetInstance().GetComponent().AccessControl(target);
            if (resetList.Count != 0)
            {
                return resetList;
            }
            return null;
        }

        /// <summary>
        /// Flattens a user element's children into distinct printer IDs in first-seen order.
        /// Printer-group children expand to their member printers, and every other child
        /// contributes its id attribute. A group whose lookup fails or returns null adds nothing.
        /// </summary>
        private List<TargetPrinter> CreatePrinters(XmlElement printerInfo)
        {
            List<string> printerids = new List<string>();
            if (printerInfo.ChildNodes.Count != 0)
            {
                for (int i = 0; i < printerInfo.ChildNodes.Count; i++)
                {
                    // Each child must be an element because of the cast. CreateUsers passes the
                    // user or user-group element whose children describe printers.
                    XmlElement xmlPrinter = (XmlElement)printerInfo.ChildNodes[i];
                    if (xmlPrinter.Name == Properties.Resources.STR_XML_PRINTERGROUP)
                    {
                        string printergroupid = xmlPrinter.GetAttribute(Properties.Resources.STR_XML_ID);
                        IPrinterGroup printergroup = null;
                        try
                        {
                            printergroup = PrinterFactory.GetInstance().GetComponent().GetPrinterGroup(int.Parse(printergroupid));
                        }
                        catch (Exception)
                        {
                            // エラー時はnullのまま処理を続ける
                        }
                        if (printergroup != null)
                        {
                            List<IPrinter> printers = printergroup.GetPrinters();
                            if (printers != null)
                            {
                                foreach (IPrinter printer in printers)
                                {
                                    string printerid = printer.GetPrinterID().ToString();
                                    if (!printerids.Contains(printerid))
                                    {
                                        printerids.Add(printerid);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Deduplication compares ID text, so 7 from a group and 07 from an
                        // attribute would both be kept. int.Parse below throws FormatException for
                        // any non-numeric id.
                        if (!printerids.Contains(xmlPrinter.GetAttribute(Properties.Resources.STR_XML_ID)))
                        {
                            printerids.Add(xmlPrinter.GetAttribute(Properties.Resources.STR_XML_ID));
                        }
                    }
                }
            }

            List<TargetPrinter> printers2 = new List<TargetPrinter>();
            for (int i = 0; i < printerids.Count; i++)
            {
                // One TargetPrinter is built per distinct ID; construction errors are not caught
                // here.
                TargetPrinter printer = new TargetPrinter(int.Parse(printerids[i]));
                printers2.Add(printer);
            }

            return printers2;
        }

        /// <summary>
        /// 集計対象ユーザを格納する
        /// </summary>
        /// <param name="userInfo">ユーザ情報</param>
        /// <returns>ユーザリスト</returns>
        private List<TargetUser> CreateUsers(XmlElement userInfo)
        {
            // Userを格納するリスト
            List<TargetUser> users = new List<TargetUser>();

            // userids deduplicates across all children, so a user who appears twice keeps the
            // printer list from the first appearance. Example: a user-group child listing user 5
            // with printer 1, placed before a user child 5 with printer 2, gives user 5 only
            // printer 1.
            List<string> userids = new List<string>();
            for (int i = 0; i < userInfo.ChildNodes.Count; i++)
            {
                XmlElement xmlUser = (XmlElement)userInfo.ChildNodes[i];
                if (xmlUser.Name == Properties.Resources.STR_XML_USERGROUP)
                {
                    IUserGroup usergroup;
                    try
                    {
                        // A group that cannot be looked up, or whose member list throws, is
                        // skipped without affecting other children.
                        usergroup = UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(xmlUser.GetAttribute(Properties.Resources.STR_XML_ID)));
                    }
                    catch
                    {
                        // エラー時は何もしない
                        continue;
                    }
                    if (usergroup != null)
                    {
                        List<IUser> userlist;
                        try
                        {
                            userlist = usergroup.GetUserNoReserved();
                        }
                        catch
                        {
                            // エラー時は次の要素へ進む
                            continue;
                        }
                        if (userlist != null)
                        {
                            foreach (IUser user in userlist)
                            {
                                if ((user.GetUserName() != Properties.Resources.STR_ADMIN) &&
                                    (user.GetUserName() != Properties.Resources.STR_EVATICADMIN) &&
                                    (user.GetUserName() != Properties.Resources.STR_MPSADMIN))
                                {
                                    string userid = user.GetUserID().ToString();

                                    // ＜データベースアクセス＞
                                    // ユーザ設定テーブルにアクセスしグループ処理フラグを確認する
                                    string process = DatabaseAccessor.GetInstance().GetStringData(Properties.Resources.STR_XML_USERSETTING, userid, Properties.Resources.STR_XML_GROUPPROCESS);
                                    // Unlike the reset methods, a missing GROUPPROCESS setting
                                    // excludes the member here. Only a non-null value other than
                                    // STR_XML_GROUPPROCESSOFF, empty text included, includes it.
                                    if (process != null && process != Properties.Resources.STR_XML_GROUPPROCESSOFF)
                                    {
                                        if (!userids.Contains(userid))
                                        {
                                            userids.Add(userid);

                                            TargetUser targetuser = new TargetUser(user.GetUserID());
                                            // Every member of the group gets the printers listed
                                            // under the group element.
                                            targetuser.Targetprinters = CreatePrinters(xmlUser);
                                            users.Add(targetuser);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A direct user child is included without any GROUPPROCESS check. int.Parse
                    // throws FormatException for a non-numeric id, and nothing here catches it.
                    string userid = xmlUser.GetAttribute(Properties.Resources.STR_XML_ID);
                    if (!userids.Contains(userid))
                    {
                        userids.Add(userid);

                        TargetUser targetuser = new TargetUser(int.Parse(userid));
                        targetuser.Targetprinters = CreatePrinters(xmlUser);
                        users.Add(targetuser);
                    }
                }
            }

            return users;
        }
        /// <summary>
        /// 指定したユーザに関係しているすべてのプリンタのリストを取得する
        /// </summary>
        /// <param name="uid">ユーザのID</param>
        /// <returns>
        /// プリンタIDのリスト。
        /// ただし、null の場合がある。
        /// </returns>
        public List<int> GetPrinterIDRelatesToUser(int uid)
        {
            // Returns null when the printer list cannot be obtained, and an empty list when no
            // printer lists the user. GetUserCurrentUsage treats both as zero usage.
            List<int> printerIDList = new List<int>();
            IPrinterGroup allPrinterGroup;
            try
            {
                allPrinterGroup = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            }
            catch
            {
                return null;
            }
            if (allPrinterGroup == null)
            {
                return null;
            }

            List<IPrinter> printers;
            try
            {
                printers = allPrinterGroup.GetPrinters();
            }
            catch
            {
                return null;
            }
            if (printers == null)
            {
                return null;
            }
            foreach (IPrinter printer in printers)
            {
                // Each printer's users setting lists the users assigned to it. A match on the id
                // attribute text adds the printer once and stops scanning that printer's list.
                XmlElement xeUserIDList = DatabaseAccessor.GetInstance().GetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_USERS, null, null);
                if ((xeUserIDList != null) && (xeUserIDList.ChildNodes != null) && (xeUserIDList.ChildNodes.Count != 0))
                {
                    foreach (XmlElement xeUserID in xeUserIDList.ChildNodes)
                    {
                        if (xeUserID.GetAttribute(Properties.Resources.STR_XML_ID) == uid.ToString())
                        {
                            printerIDList.Add(printer.GetPrinterID());
                            break;
                        }
                    }
                }
            }
            return printerIDList;
        }

        /// <summary>
        /// 指定したユーザグループに関係しているすべてのプリンタのリストを取得する
        /// </summary>
        /// <param name="ugid">ユーザグループのID</param>
        /// <returns>
        /// プリンタIDのリスト。
        /// ただし、null の場合がある。
        /// </returns>
        public List<int> GetPrinterIDRelatesToUserGroup(int ugid)
        {
            // Same scan as GetPrinterIDRelatesToUser, but it reads each printer's user-group list
            // and matches the group ID.
            List<int> printerIDList = new List<int>();
            IPrinterGroup allPrinterGroup;
            try
            {
                allPrinterGroup = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            }
            catch
            {
                return null;
            }
            if (allPrinterGroup == null)
            {
                return null;
            }

            List<IPrinter> printers;
            try
            {
                printers = allPrinterGroup.GetPrinters();
            }
            catch
            {
                return null;
            }
            if (printers == null)
            {
                return null;
            }
            foreach (IPrinter printer in printers)
            {
                // A printer is added once when any entry's id attribute text equals ugid;
                // GetUserGroupCurrentUsage treats a null or empty result as zero usage.
                XmlElement xeUserGroupIDList = DatabaseAccessor.GetInstance().GetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_USERGROUPS, null, null);
                if ((xeUserGroupIDList != null) && (xeUserGroupIDList.ChildNodes != null) && (xeUserGroupIDList.ChildNodes.Count != 0))
                {
                    foreach (XmlElement xeUserGroupID in xeUserGroupIDList.ChildNodes)
                    {
                        if (xeUserGroupID.GetAttribute(Properties.Resources.STR_XML_ID) == ugid.ToString())
                        {
                            printerIDList.Add(printer.GetPrinterID());
                            break;
                        }
                    }
                }
            }
            return printerIDList;
        }

        /// <summary>
        /// ユーザエレメントとプリンタエレメントを作成する
        /// </summary>
        /// <param name="root">ルート要素</param>
        /// <param name="usertype">ユーザ要素</param>
        /// <param name="u">ユーザ</param>
        /// <param name="printertype">プリンタ要素</param>
        /// <param name="ps">プリンタ</param>
        /// <returns>作成した要素</returns>
        public XmlElement CreateUserPrinterElement(string root, string usertype, int u, string printertype, List<int> ps)
        {
            // Builds root, then a usertype element with id u, then one printertype child per ID in
            // list order, all in a new document. An empty list gives a user element with no
            // printers, and a null list throws in foreach.
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement xmlRoot = xmlDocument.CreateElement(root);
            XmlElement xmlUsertype = xmlDocument.CreateElement(usertype);
            xmlUsertype.SetAttribute(Properties.Resources.STR_XML_ID, u.ToString());
            foreach (int p in ps)
            {
                XmlElement xmlPrinter = xmlDocument.CreateElement(printertype);
                xmlPrinter.SetAttribute(Properties.Resources.STR_XML_ID, p.ToString());
                xmlUsertype.AppendChild(xmlPrinter);
            }
            xmlRoot.AppendChild(xmlUsertype);

            return xmlRoot;
        }

        /// <summary>
        /// Returns seconds since 2000-01-01 00:00 with DateTimeKind Unspecified. Example: 90061
        /// gives 2000-01-02 01:01:01; negative values give times before 2000.
        /// </summary>
        public DateTime ParseElapseTimeToDateTime(int elapsetime)
        {
            DateTime tempdate = new DateTime(2000, 1, 1, 0, 0, 0);
            TimeSpan tempspan = TimeSpan.FromSeconds(elapsetime);
            return tempdate + tempspan;
        }

        /// <summary>
        /// Inverse of ParseElapseTimeToDateTime. The cast truncates fractional seconds, and times
        /// after about January 2068 exceed int.MaxValue seconds. Example: 2000-01-01 01:00:30.9
        /// gives 3630.
        /// </summary>
        public int ParseDateTimeToElapseTime(DateTime time)
        {
            DateTime tempdate = new DateTime(2000, 1, 1, 0, 0, 0);
            return (int)(time - tempdate).TotalSeconds;
        }
	}
}
