/*
 * Turns raw printer and user values, mostly strings, into display strings for aggregate views.
 * These include remaining and used percentages, toner size, summed page counts, flags, names, HTML
 * image and link fragments, and printer status words. Most methods are independent static
 * conversions that parse their inputs with double.Parse or int.Parse and return an empty string
 * when there is nothing to show. The printer methods look up a printer by numeric id through the
 * printer factory and read named settings through PrinterEx. GetPrinterStatus and
 * StatusForLanguage both hand a comma-separated status list to the private getStatus, which loads
 * a rating type by name and folds the list into one result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using System.Globalization;

using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Aggregate;

using System.Reflection;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// Holds only static members apart from getStatus, so the status methods create a throwaway
    /// instance just to call it.
    /// </summary>
    public class Algorithm
    {
        /// <summary>
        /// 废色带盒状态码列表
        /// </summary>
        public static List<string> WasteBox = new List<string>() { "10948", "10949", "40942" };

        /// <summary>
        /// 余量计算转换
        /// </summary>
        /// <param name="param1">分子</param>
        /// <param name="param2">分母</param>
        /// <returns>余量比</returns>
        public static string Remind(string param1, string param2)
        {
            // A null or empty input counts as zero, but any other text that double.Parse cannot
            // read under the current culture throws instead of being treated as zero.
            double target = string.IsNullOrEmpty(param1) ? double.Parse("0") : double.Parse(param1);
            double convert = string.IsNullOrEmpty(param2) ? double.Parse("0") : double.Parse(param2);

            double result = 0;
            if (convert != double.Parse("0"))
            {
                // The result is the fraction left, not used: for param1 "25" and param2 "100",
                // (100 - 25) / 100 = 0.75.
                result = (convert - target) / convert;
            }
            else
            {
                // A zero or missing denominator yields an empty string rather than a division
                // result, so callers show nothing.
                return string.Empty;
            }

            NumberFormatInfo nf = new NumberFormatInfo();
            nf.PercentDecimalDigits = 1;
            // PercentPositivePattern 1 puts the percent sign straight after the number, so 0.75
            // formats as "75.0%" with one decimal digit.
            nf.PercentPositivePattern = 1;
            return result.ToString("P", nf);
        }

        /// <summary>
        /// 余量比转图片地址
        /// </summary>
        /// <param name="remind">余量比</param>
        /// <param name="color">色带颜色</param>
        /// <returns>余量比img色带html</returns>
        public static string RemindPic(string remind, string color)
        {
            string path;
            if (color.Equals("cyan"))
            {
                path = "R0lGODlhAQAPALMAACOxsCSxsRN/fzjv7yvJyT7//wVYWSzIyTnv7wtqahuYmDz7+zPe3gAAAAAAAAAAACH5BAAAAAAALAAAAAABAA8AAAQLEByGVlmDkaBEMhEAOw==";
            }
            else if (color.Equals("magenta"))
            {
                path = "R0lGODlhAQAPALMAALMxsvtV+95H3ss9y10HXW8QbvtV+psmnO9P78o9yfBP8LMys4Qbg/9X/+BH3wAAACH5BAAAAAAALAAAAAABAA8AAAQLECSBTAvKjXVYIREAOw==";
            }
            else if (color.Equals("yellow"))
            {
                path = "R0lGODlhAQAPALMAAMHBLKmqI/7+QcHBK1RUBdbWNPf3PpGRGnp6Ev7+QtbWM/f2P2VlC+npOgAAAAAAACH5BAAAAAAALAAAAAABAA8AAAQLcJS2kjBNgXAQIxEAOw==";
            }
            else if (color.Equals("black"))
            {
                path = "R0lGODlhAQAPALMAACMiIlZWVzs7Ow4ODnJzcnNzc8fHx46Ojrq6uqanpszMzAAAAAAAAAAAAAAAAAAAACH5BAAAAAAALAAAAAABAA8AAAQLkJyEjDIonRIEGBEAOw==";
            }
            else if (color.Equals("clear"))
            {
                path = "R0lGODlhAQAQAIMAAJqamtHR0b29ve3t7bW1teTk5MzMzPv7+6enp9nZ2cPDw/f39wAAAAAAAAAAAAAAACH5BAAAAAAALAAAAAABABAAAAgUAAUYSFBgwYEBBQIoIIAAgEMAAQEAOw==";
            } 
            else if (color.Equals("white"))
            {
                path = "R0lGODlhAQAQAIMAAJqamtHR0b29ve3t7bW1teTk5MzMzPv7+6enp9nZ2cPDw/f39wAAAAAAAAAAAAAAACH5BAAAAAAALAAAAAABABAAAAgUAAUYSFBgwYEBBQIoIIAAgEMAAQEAOw==";
            }
            else
            {
                // Any other color value is used as the base64 data itself, so callers may pass
                // their own image data in place of a color name.
                path = color;
            }
            // The remaining ratio becomes the image width in percent, for example "75" gives width
            // 75%. Both values are HTML-encoded before they go into the attributes.
            return "<img width='" + HttpUtility.HtmlEncode(remind) + "%' height='15'  src='data:image/gif;base64," + HttpUtility.HtmlEncode(path) + "'/>";
        }

        /// <summary>
        /// 余量计算转换
        /// </summary>
        /// <param name="param1">分母</param>
        /// <param name="param2">分子</param>
        /// <returns>余量比</returns>
        public static string NewRemind(string param1, string param2)
        {
            double target;
            double convert;
            try
            {
                // The empty string is returned only when both inputs are missing. When only one is
                // missing, it counts as zero.
                if (string.IsNullOrEmpty(param1) && string.IsNullOrEmpty(param2))
                {
                    return string.Empty;
                }
                target = string.IsNullOrEmpty(param1) ? double.Parse("0") : double.Parse(param1);
                convert = string.IsNullOrEmpty(param2) ? double.Parse("0") : double.Parse(param2);
            }
            catch
            {
                // Unparseable input is folded to zero on both sides, which then falls into the
                // empty-string return just below.
                target = double.Parse("0");
                convert = double.Parse("0");
            }

            // Zero or a negative total means there is no meaningful ratio, so nothing is shown.
            if (target <= 0)
            {
                return string.Empty;
            }

            double result = 0;
            if (target != double.Parse("0"))
            {
                // For param1 "200" and param2 "50", (200 - 50) * 100 / 200 = 75, and the result is
                // "75". Floor drops any fraction, so 74.9 becomes 74.
                double num = (target - convert) * 100 / target;
                result = Math.Floor(num);
                // The value is clamped to 0 through 100. A used amount larger than the total gives
                // 0, and a negative used amount would otherwise exceed 100.
                if (result < 0) { result = 0; }
                if (result > 100) { result = 100; }
            }

            // InvariantCulture keeps the output a plain integer string such as "75", with no
            // culture-specific digits or separators.
            return result.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 墨粉尺寸计算转换
        /// </summary>
        /// <param name="param1">墨粉量</param>
        /// <returns>墨粉量K</returns>
        public static string TonerSize(string param1)
        {
            if (string.IsNullOrEmpty(param1))
            {
                return string.Empty;
            }

            double capacity = string.IsNullOrEmpty(param1) ? double.Parse("0") : double.Parse(param1);

            double result = 0;
            if (capacity != double.Parse("0"))
            {
                // The amount is divided by 100, rounded to one decimal, then divided by 10. For
                // example, "12340" becomes 123.4, then 12.34, which the "N" format below prints as
                // "12.3K".
                result = Math.Round(capacity / 100, 1) / 10;
            }

            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalDigits = 1;
            // A value of "0" still produces "0.0K". Only null or empty input returns an empty
            // string.
            return result.ToString("N", nf) + "K";
        }

        /// <summary>
        /// 累计页数计算转换
        /// </summary>
        /// <param name="param1">单色打印</param>
        /// <param name="param2">全彩打印</param>
        /// <param name="param3">双色打印</param>
        /// <param name="param4">复印合计</param>
        /// <returns>累计页数合计</returns>
        public static string CalcPage(string param1, string param2, string param3, string param4)
        {
            double oneColorPrint = string.IsNullOrEmpty(param1) ? double.Parse("0") : double.Parse(param1);
            double fullColorPrint = string.IsNullOrEmpty(param2) ? double.Parse("0") : double.Parse(param2);
            double twoColorPrint = string.IsNullOrEmpty(param3) ? double.Parse("0") : double.Parse(param3);
            double copyTotal = string.IsNullOrEmpty(param4) ? double.Parse("0") : double.Parse(param4);

            // A negative count contributes zero, so one bad counter cannot pull the total below
            // the others.
            double result = (oneColorPrint > 0 ? oneColorPrint : 0) + (fullColorPrint > 0 ? fullColorPrint : 0) + (twoColorPrint > 0 ? twoColorPrint : 0) + (copyTotal > 0 ? copyTotal : 0);

            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalDigits = 0;
            // The "G" format ignores NumberDecimalDigits and prints no group separators, so a
            // total of 1500 becomes "1500".
            string res = result.ToString("G", nf);
            // The empty result is kept for the case where all four inputs are missing. Explicit
            // zeros such as "0","","","" still return "0".
            if (res == "0"
                && string.IsNullOrEmpty(param1)
                && string.IsNullOrEmpty(param2)
                && string.IsNullOrEmpty(param3)
                && string.IsNullOrEmpty(param4))
            {
                return string.Empty;
            }
            return res;
        }

        /// <summary>
        /// 废色带盒状态值
        /// </summary>
        /// <param name="status">"10948", "10949", "40942"其中一个</param>
        /// <returns>1=有</returns>
        public static string AmountWasteBox(string status)
        {
            if (string.IsNullOrEmpty(status))
            { return "0";}
            // Returns "1" as soon as any piece matches. For "10001,10948", the second piece is in
            // WasteBox.
            if (status.Split(new char[] { ',' }).Any(WasteBox.Contains))
            { return "1";}
            return "0";
        }

        /// <summary>
        /// 验证数字是否大于0
        /// </summary>
        /// <param name="num">数量</param>
        /// <returns>大于0时返回原值，否则为空</returns>
        public static string NumberConfirm(string num)
        {
            try
            {
                // A null input makes double.Parse throw, and that is caught below, so null and
                // unreadable text both give "".
                double number = double.Parse(num);
                if(number > 0)
                {
                    // On success the caller's original text is returned unchanged, not a
                    // reformatted number.
                    return num;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 使用量计算转换
        /// </summary>
        /// <param name="param1">分子</param>
        /// <param name="param2">分母</param>
        /// <returns>使用比</returns>
        public static string Used(string param1, string param2)
        {
            double target = string.IsNullOrEmpty(param1) ? double.Parse("0") : double.Parse(param1);
            double convert = string.IsNullOrEmpty(param2) ? double.Parse("0") : double.Parse(param2);

            double result = 0;
            if (convert != double.Parse("0"))
            {
                // Unlike Remind, this gives the fraction used. For example, "30" over "120" is
                // 0.25, which formats as "25.0%".
                result = target / convert;
            }
            else
            {
                return string.Empty;
            }

            NumberFormatInfo nf = new NumberFormatInfo();
            nf.PercentDecimalDigits = 1;
            nf.PercentPositivePattern = 1;
            return result.ToString("P", nf);
        }

        /// <summary>
        /// 全称对照
        /// </summary>
        /// <param name="firstname">姓</param>
        /// <param name="lastname">名</param>
        /// <returns>拼接结果</returns>
        public static string FullName(string firstname, string lastname)
        {
            // Returns empty only when both parts are null or empty. If just one is present, the
            // result keeps the separating space, so "Li" with an empty last name gives "Li ".
            if (string.IsNullOrEmpty(firstname + lastname))
            {
                return string.Empty;
            }

            return firstname + " " + lastname;
        }

        /// <summary>
        /// 账户管理匹配表
        /// </summary>
        /// <param name="printerId">打印机ID</param>
        /// <returns>匹配结果</returns>
        public static string ResolveXml(string printerId)
        {
            IPrinterComponent components = PrinterFactory.GetInstance().GetComponent();
            // printerId must be an integer string, or int.Parse throws before any lookup.
            IPrinter printer = components.GetPrinter(int.Parse(printerId));
            string setResult = PrinterEx.GetPrinterSetting(printer, "jobaccountmode");
            if (string.IsNullOrEmpty(setResult))
            {
                // With no "jobaccountmode" setting stored, the fixed code "6" is returned in place
                // of a value read from XML.
                return "6";
            }

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(setResult);
            // InnerText concatenates the text of every node in the stored XML. A setting that is
            // not well-formed XML makes LoadXml throw.
            return xmlDocument.InnerText;
        }

        /// <summary>
        /// 查询登录用户所属主用户组
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>组名</returns>
        public static string GetParent(string userID)
        {
            // The checks run in a fixed order and the first match wins. The two exact "p." ids
            // must be tested before the general "p." prefix, or they would get the "3_" result.
            if (userID == "0")
            {
                return "0_qwer1234";
            }
            if (userID == "p.1879048192" || userID == "p.1879048194")
            {
                return "1_asdf1234";
            }
            if (userID.StartsWith("l.") || userID.Contains("|"))
            {
                return "2_zxcv1234";
            }
            if (userID.StartsWith("p."))
            {
                return "3_uiop1234";
            }

            IUserComponent component = UserFactory.GetInstance().GetComponent();

            // Ids starting with "g." return "-" without a user lookup. Anything reaching int.Parse
            // below must be a plain integer or it throws.
            if(userID.StartsWith("g."))
            {
                return "-";
            }

            int id = int.Parse(userID);
            var user = component.GetUser(id);

            List<IUserGroup> Usergroups = user.GetUserGroup();
            if (Usergroups == null || Usergroups.Count == 0)
            {
                return "-";
            }

            IEnumerable<string> groupNames = from p in Usergroups
                                             select p.GetGroupName();

            // Group names are joined with ";", for example "Sales;Admin". A user with no groups
            // gets "-".
            return string.Join(";", groupNames);
        }

        /// <summary>
        /// 生成链接
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="authIdentity">用户名</param>
        /// <returns>链接地址</returns>
        public static string GetURL(string userID, string authIdentity)
        {
            IUserComponent component = UserFactory.GetInstance().GetComponent();

            if (userID.StartsWith("g"))
            {
                // Replace removes every "g" in the id, not only the prefix. For "g12" this leaves
                // "12", and the link points to UserGroupAdd?groupId=12.
                int nGId = int.Parse(userID.Replace("g", ""));
                // Only the display name is HTML-encoded. The id is inserted as the parsed integer.
                return "<a href=\"../Option/UserGroupAdd?groupId=" + nGId + "\">" + HttpUtility.HtmlEncode(authIdentity) +"</a>";
            }
            else if (userID.StartsWith("u"))
            {
                int nUid = int.Parse(userID.Replace("u", ""));
                return "<a href=\"../Option/UserAdd?userId=" + nUid + "\">" + HttpUtility.HtmlEncode(authIdentity) + "</a>";
            }
            else
            {
                // Ids with any other first letter produce no link.
                return string.Empty;
            }
        }


        /// <summary>
        /// Reports as "True" or "False", the bool.ToString forms, whether a name exists. It looks
        /// up an AD user when DiscoveryType equals the name of UserKind.ADUser, and a common group
        /// otherwise.
        /// </summary>
        public static  string GetUserAD(string UserName, string DiscoveryType)
        {
            IUserComponent component = UserFactory.GetInstance().GetComponent();

            if (DiscoveryType.Equals(UserKind.ADUser.ToString()))
            {
                IUser user = component.GetUser(UserName, UserKind.ADUser);

                if (user == null)
                {
                    return false.ToString();
                }
            }
            else 
            {
                IUserGroup userGroup = component.GetGroup(UserName, GroupType.CommonGroup);

                if (userGroup == null)
                {
                    return false.ToString();
                }
            }
            return true.ToString();
        }

        /// <summary>
        /// 取得打印机最终状态
        /// </summary>
        /// <param name="typeString">打印机类型定义字符串</param>
        /// <param name="printerId">打印机ID</param>
        /// <param name="status">打印机状态</param>
        /// <returns>打印机最终状态</returns>
        public static string GetPrinterStatus(string typeString, string printerId, string status)
        {
            string finalResult = string.Empty;
            IPrinterComponent components = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = components.GetPrinter(int.Parse(printerId));
            string setResult = PrinterEx.GetPrinterSetting(printer, "printerStatus");
            if (!string.IsNullOrEmpty(setResult))
            {
                // The stored "printerStatus" is compared to the CantConnection enum name
                // case-insensitively. A match overrides whatever the status codes say.
                if (PrinterDiscoveryStatus.CantConnection.ToString().ToLowerInvariant().Equals(setResult.ToLowerInvariant()))
                {
                    finalResult = "CantConnection";
                }
                else
                {
                    // Passing true asks getStatus for a level word, "Error", "Warning" or
                    // "OnLine", rather than a code's own text.
                    finalResult = new Algorithm().getStatus(typeString, status, true);
                }
            }
            else 
            {
                finalResult = new Algorithm().getStatus(typeString, status, true);
            }
            return finalResult;
        }

        public static string StatusForLanguage(string typeString, string printerId, string status)
        {
            string finalResult = string.Empty;
            IPrinterComponent components = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = components.GetPrinter(int.Parse(printerId));
            // Passing false makes getStatus return the text of the winning code, or empty when no
            // code rates error or warning. The stored printer settings are not consulted.
            finalResult = new Algorithm().getStatus(typeString, status, false);
            return finalResult;
        }
        
        
        /// <summary>
        /// 取得发现状态
        /// </summary>
        /// <param name="printerId">打印机ID</param>
        /// <returns>发现状态</returns>
        public static string DiscoveryStatus(string printerId)
        {
            IPrinterComponent components = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = components.GetPrinter(int.Parse(printerId));
            string setResult = PrinterEx.GetPrinterSetting(printer, "printerStatus");
            if (string.IsNullOrEmpty(setResult))
            {
                // "new" means no "printerStatus" setting has been stored for the printer yet, and
                // "old" means one exists.
                return "new";
            }
            else
            {
                return "old";
            }
        }

        /// <summary>
        /// 获取主界面IP地址状态
        /// </summary>
        /// <param name="printerId">打印机ID</param>
        /// <param name="status">打印机状态</param>
        /// <returns>打印机最终状态</returns>
        public static string GetPrinterSettingStatus(string printerId, string status)
        {
            string finalResult = string.Empty;
            IPrinterComponent components = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = components.GetPrinter(int.Parse(printerId));
            string setResult = PrinterEx.GetPrinterSetting(printer, "printerStatus");
            if (!string.IsNullOrEmpty(setResult))
            {
                if (PrinterDiscoveryStatus.CantConnection.ToString().ToLowerInvariant().Equals(setResult.ToLowerInvariant()))
                {
                    finalResult = "CantConnection";
                } 
                else
                {
                    // Here the stored "printerStatusCode" setting is returned as is rather than
                    // rated by getStatus. A missing code defaults to "OnLine".
                    finalResult = PrinterEx.GetPrinterSetting(printer, "printerStatusCode");
                    if (string.IsNullOrEmpty(finalResult))
                    {
                        finalResult = "OnLine";
                    }
                }
            }
            else 
            {
                finalResult = PrinterEx.GetPrinterSetting(printer, "printerStatusCode");
                if (string.IsNullOrEmpty(finalResult)) 
                {
                    finalResult = "OnLine";
                }
            }
            return finalResult;
        }

        public static string ChangeMap(string groupid,string mapid)
        {
             // Both ids are URL-encoded into the query string. For groupid "3" and mapid "7", the
             // link targets PrinterGroupMapView?groupId=3&mapId=7.
             string coverLink = "<a href=\"PrinterGroupMapView?groupId="+ HttpUtility.UrlEncode(groupid) + "&mapId="+ HttpUtility.UrlEncode(mapid) + "\"><img src=\"../../../Resource/images/map.png\" /></a>";
            try
            {
                // Without a map id the icon link is suppressed and an empty string is returned.
                if (string.IsNullOrEmpty(mapid))
                {
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }

            return coverLink;
        }

        #region private method

        /// <summary>
        /// Folds a comma-separated list of status codes into one result by loading the type named
        /// typeString from the assembly in the "Assembly" system setting. The first code the type
        /// rates "error" wins, else the first it rates "warning", so an earlier warning does not
        /// mask a later error. With isLevel true the result is "Error", "Warning" or the default
        /// "OnLine"; with isLevel false it is that code's own text, or empty when no code rates
        /// error or warning.
        /// </summary>
        private string getStatus(string typeString, string status, bool isLevel)
        {
            string finalResult = isLevel? "OnLine":string.Empty;
            
            #region 加载服务器xml文件
            ISettingComponent component = SettingFactory.GetInstance().GetComponent();
            string assemblyPath = component.GetSystemSetting("Assembly");
            // The setting holds an assembly name for Assembly.Load, and the rating type is
            // searched for inside it.
            Assembly assembly = Assembly.Load(assemblyPath);
            Type[] types = assembly.GetTypes();
            Type type = null;
            // Scans all types in the assembly and keeps the first whose full name equals
            // typeString exactly.
            foreach (Type t in types)
            {
                if (t.FullName == typeString)
                {
                    type = t;
                    break;
                }
            }
            #endregion
            // The true argument lets Activator use a non-public parameterless constructor. The
            // type must implement IAggretateStatus for the cast to succeed.
            IAggretateStatus objInstance = (IAggretateStatus)Activator.CreateInstance(type, true);
            #region 合并状态串分析
            List<KeyValuePair<string, string>> bundle = new List<KeyValuePair<string, string>>();
            // The list is split on commas without trimming, so each piece, including any empty one
            // from ",,", is rated exactly as written.
            string[] statusArray = status.Split(new char[] { ',' });
            foreach (string statusCode in statusArray)
            {
                // The first pass stores each code with its text form, which is the false flag. The
                // second loop asks the same type for the level form, the true flag, to decide the
                // winner.
                bundle.Add(new KeyValuePair<string, string>(statusCode, objInstance.GetPrinterStatusUtil(statusCode, false)));
            }
            bool warned = false;
            foreach (KeyValuePair<string, string> coupleString in bundle)
            {
                // Lower-casing the level makes "Error" and "ERROR" both match. For "A,B" where A
                // rates warning and B error, A first sets Warning, then B overwrites it with Error
                // and stops the loop.
                string tmp = objInstance.GetPrinterStatusUtil(coupleString.Key, true).ToLowerInvariant();
                if (tmp.Equals("error"))
                {
                    finalResult = isLevel ? "Error" : coupleString.Value;
                    break;
                }
                // The warned flag keeps the first warning, so a later warning cannot replace it,
                // but a later error still can.
                if (tmp.Equals("warning") && !warned)
                {
                    finalResult = isLevel ? "Warning" : coupleString.Value;
                    warned = true;
                }
            }
            #endregion
            return finalResult;
        }

        #endregion
    }
}
