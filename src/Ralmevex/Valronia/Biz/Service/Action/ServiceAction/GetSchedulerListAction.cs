/*
 * Builds a display table of the scheduled actions of one type. DoExecute loads the configurations
 * for _type and the session user's name, then MakeTable turns each configuration into a row. A row
 * holds the name, type, next run date and time, repeat text, protocol, mail recipient, comment and
 * last run. For "DeviceInfoReport" the rows are filtered by report type according to the user
 * name. The table then goes through the aggregate object for _type with a "Table" output
 * formatter, and its output becomes the result.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
	public class GetSchedulerListAction:Action
    {
        private readonly string _type;
        private readonly string _sessionId;

		public GetSchedulerListAction(string type,string sessionId)
		{
		    _type = type;
            _sessionId = sessionId;
		}

        public override void DoExecute(Action act)
        {
            var sc = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> listConfig = sc.GetActionConfigByType(_type);
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(_sessionId);
            // Without a user in the session, userName stays empty, and such users get the default
            // report filter.
            IUser user = session.GetProperty("User") as IUser;
            string userName=string.Empty;
            if (user != null)
            {
                userName = user.GetUserName();
            }
            // With no configurations the method returns without setting any result, not even an
            // empty table.
            if (listConfig == null || listConfig.Count == 0)
            {
                return ;
            }

	        const string devicereportscheduler = "DeviceInfoReport";

            var dataTable = new DataTable();
            dataTable.Columns.Add("actionName");
            dataTable.Columns.Add("actionType");
            dataTable.Columns.Add("date");
            dataTable.Columns.Add("time");
            dataTable.Columns.Add("repeat");
            dataTable.Columns.Add("protocol");
            dataTable.Columns.Add("mail");
            dataTable.Columns.Add("comment");
            dataTable.Columns.Add("lastExe");
            if (devicereportscheduler == _type)
            {
                // Each of the two listed account names sees only its own report types, and every
                // other user sees all but those three. Example: reportType "ErrorLog_Daily"
                // lowercased contains "errorlog", so it is shown to "spsvmpsadmin" and hidden by
                // the default filter.
                switch (userName)
                {
                    case "spsvevaticadmin":
                        MakeTable(listConfig, new List<string>{"evatic" }, new List<string>(), ref dataTable);
                        break;
                    case "spsvmpsadmin":
                        MakeTable(listConfig, new List<string> { "amount", "errorlog" }, new List<string>(), ref dataTable);
                        break;
                    default:
                        MakeTable(listConfig, new List<string>(), new List<string> { "evatic", "amount", "errorlog" }, ref dataTable);
                        break;
                }
                
            }
            else
            {
                // Other types pass empty filter lists, so every configuration becomes a row.
                MakeTable(listConfig, new List<string>(), new List<string>(), ref dataTable);
            }
            #region //调用聚合组件，获取默认的Action格式

            IAggregateComponent iAggregateComponent = AggregateFactory.GetInstance().GetComponent();
            {
                IAggregateObject iAggregateObject = iAggregateComponent.CreateAggregateObject(_type);
                {                   
                    iAggregateObject.InitOutputFormater("Table");
                    act.SetResult(iAggregateObject.Execute(dataTable, _sessionId));
                }
            }
            #endregion
         

        }

        /// <summary>
        /// A configuration with no ActionInfoL, or with an empty "reportType", skips both filters
        /// and is always added. Otherwise the lowercased report type must contain some entry of
        /// onlyShowType when that list is non-empty, and no entry of notShowType when that list is
        /// non-empty. Because the filter entries are lower-case, the match ignores case.
        /// </summary>
        private static void MakeTable(IEnumerable<IActionConfig> list, List<string> onlyShowType, List<string> notShowType, ref DataTable dataTable)
        {
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            if (list == null)
            {
                return;
            }
            foreach (IActionConfig sc in list)
            {
	            #region 过滤..
	            if (sc.ActionInfoL != null)
	            {
		            // Only the first value stored under "reportType" is checked.
		            var reportType = sc.ActionInfoL.ContainsKey("reportType")
			            ? sc.ActionInfoL["reportType"].FirstOrDefault()
			            : null;
					if (!string.IsNullOrEmpty(reportType))
					{
						var isshow = false;
						if (onlyShowType.Count > 0)
						{
							if (onlyShowType.Any(type => reportType.ToLowerInvariant().Contains(type)))
							{
								isshow = true;
							}
							if (!isshow)
							{
								continue;
							}
						}

						if (notShowType.Count > 0)
						{
							isshow = notShowType.All(type => !reportType.ToLowerInvariant().Contains(type));
							if (!isshow)
							{
								continue;
							}
						}
					}
	            }
				#endregion
	            DataRow dr = dataTable.NewRow();
                dr["actionName"] = sc.ActionName;
                dr["actionType"] = sc.ActionType;
                // Next run time as two-digit hour and minute; 7:05 becomes "07:05".
                dr["time"] = string.Format("{0:00}", sc.DateTimeConfig.NextExecuteTime.TimeOfDay.Hours)
                             + ":" + string.Format("{0:00}", sc.DateTimeConfig.NextExecuteTime.TimeOfDay.Minutes);
                // DateTime.MinValue means the action has never run and shows as blank; other dates
                // use the invariant culture.
                dr["lastExe"] = sc.LastExecuteDate == DateTime.MinValue
                             ? ""
                             : sc.LastExecuteDate.ToString(CultureInfo.InvariantCulture);
                string pr;
                sc.ActionInfo.TryGetValue("protocol", out pr);
                var p = ProtocolUnit.None; 
                // Enum.TryParse ignores case; when parsing fails, including a missing "protocol"
                // entry, p is set to the enum's zero value.
                Enum.TryParse(pr, true, out p);
                switch (p)
				 {
					 case ProtocolUnit.None:
                        dr["protocol"] = "";
						break;
                     case ProtocolUnit.Mail:
                        dr["protocol"] = "0302030144";
						break;
                     case ProtocolUnit.Http:
                        dr["protocol"] = "HTTP";
						break;

					 default:
                        dr["repeat"] = "";
						break;
				 }
				 
                string t, r;
                sc.ActionInfo.TryGetValue("repeatTimes", out t);
                sc.ActionInfo.TryGetValue("repeat", out r);
                var re = RepeatUnit.None;
                // Repeat text is the "repeatTimes" count followed by the language text for the
                // unit's key; for example, repeatTimes "3" with repeat "Day" gives "3" plus the
                // translation of "000581". CutoffDate always uses "1" with the same key as Month.
                Enum.TryParse(r, true, out re);
	            switch (re)
                {
                    case RepeatUnit.None:
                        dr["repeat"] = " ";
                        break;
                    case RepeatUnit.Munite:
                        dr["repeat"] = t + InitLanguage("000610");
                        break;
                    case RepeatUnit.Hour:
                        dr["repeat"] = t + InitLanguage("000469");
                        break;
                    case RepeatUnit.Day:
                        dr["repeat"] = t + InitLanguage("000581");
                        break;
                    case RepeatUnit.Week:
                        dr["repeat"] = t + InitLanguage("000486");
                        break;
                    case RepeatUnit.Month:
                        dr["repeat"] = t + InitLanguage("000184");
                        break;
                    case RepeatUnit.CutoffDate:
                        dr["repeat"] = "1" + InitLanguage("000184");
                        break;
                    default:
                        // This value is written as the raw key and is not translated.
                        dr["repeat"] = "000423";
                        break;


                }
	            //邮箱用户
	            String m;
                sc.ActionInfo.TryGetValue("mail", out m);
	            bool isgroup = false;
                // A "g." anywhere in the value marks a group; Substring(2) drops the first two
                // characters, so "g.12" becomes group 12.
                if (m != null && m.Contains("g."))
                {
                    isgroup = true;
                    m = m.Substring(2);
                }
                int id;
                // A value that fails to parse, including a missing "mail" entry, leaves id at 0.
                Int32.TryParse(m, out id);
                // A non-negative user ID shows that user's name, or blank if the lookup returns
                // null or throws; a group ID, or a negative ID, goes to the group lookup instead.
                if (id > -1 && isgroup == false)
                {
                    try
                    {
                        IUser user = uc.GetUser(id);
                        if (user != null)
                        {
                            dr["mail"] = user.GetUserName();
                        }
                        else
                        {
                            dr["mail"] = string.Empty;
                        }
						
                    }
                    catch
                    {
                        dr["mail"] = string.Empty;
                    }
                }
                else
                {
                    IUserGroup iug = uc.GetGroup(id);
                    dr["mail"] = iug.GetGroupName();
                }

				//备注内容..
                string c;
                dr["comment"] = sc.ActionInfo.TryGetValue("comment", out c);
                // The column ends up with the stored "comment" text, or null when the entry is
                // missing.
                dr["comment"] = c;

                // The short date uses the current culture's format.
                dr["date"] = sc.DateTimeConfig.NextExecuteTime.ToShortDateString();
                dataTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Reads the "language" system setting on every call, uses "GUI.Lang.EN" when the setting
        /// is null, and loads that package to translate one key.
        /// </summary>
        private static string InitLanguage(string name)
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            string language = setting.GetSystemSetting("language") == null ? "GUI.Lang.EN" : setting.GetSystemSetting("language").ToString(CultureInfo.InvariantCulture);
            LanguagePackage languagePackage = new LanguagePackage(language);
            var dictionary = languagePackage.GetLangDic();
            return ChangeLanguage(name, dictionary);
        }


        /// <summary>
        /// An unknown key is returned unchanged, so missing translations show the raw key.
        /// </summary>
        private static string ChangeLanguage(string key, IDictionary<string, string> ld)
        {
            string value;
            if (!ld.TryGetValue(key, out value))
            {
                return key;
            }
            return value;
        }
	}
}
