/*
 * Holds the report page's selections as lazily defaulted string properties and turns them, through
 * GetCondition, into a dictionary of named string lists for the report request. GetCondition reads
 * the language and user from SessionContent, picks a report id from one of four static lookup
 * tables depending on ViewType, and builds the date range with the inherited CalcDueDayQuick or
 * CalcDueDay. It then adds the consumable flags built by SetDataByModel, the page-count subtypes
 * and the log categories. Construction runs the Basicinfo constructor, so every new instance also
 * loads the user list and the cut-off setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Ralmevex.Valronia.Gui.Services.Printer;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Report conditions from the page: the view type and column choices map to report ids, and the
    /// date range comes from the cut-off logic in the base class.
    /// </summary>
    [Serializable]
    public class PrinterInfoModel : Basicinfo
    {
        /// <summary>
        /// Report id lookup for view types without column choices; a type missing here sends a null
        /// reportID.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private static readonly Dictionary<string, string> _reportId = new Dictionary<string, string>
                                                                           {
                                                                               {"consumables","ReportSupplyUsage"},
                                                                               { "errorlog","errorlog" },
                                                                               {"amountInfoReport","AmountInfoReport"},
                                                                               { "statuslog","PrinterStatusLog" },
                                                                               {"evaticReport","EvaticReport"}
                                                                           };
        /// <summary>
        /// The page count report select
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private static readonly Dictionary<string, string> _deviceInfo = new Dictionary<string, string>
                                                                           {
                                                                               { "all", "ReportPrinterInfoAll" },
                                                                               { "standard", "ReportPrinterInfoStandard" },
                                                                               { "custom", "ReportPrinterInfoCustom" },
                                                                               { "consumables", "ReportPrinterInfoConsumables" },
                                                                               {"MaxPage","ReportMaxPage"},
                                                                               {"A4LetterTotal","ReportA4LetterTotal"},
                                                                               {"MFPScanTotalPages","ReportMFPScanTotalPages"},
                                                                               {"MFPFaxReceiveCount","ReportMFPFaxReceiveCount"}
                                                                           };
        /// <summary>
        /// The pagecount report select "Pagecount type" List
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private static readonly Dictionary<string, List<string>> _pageCountType =
           new Dictionary<string, List<string>>
               {
                   {
                       "MaxPage",
                       new List<string>
                           {
                               "ColorPage",
                               "MonoPage",
                               "Extra1",
                               "Extra2"
                           }
                       },
                   {"A4LetterTotal",new List<string>{"A4LetterColor","A4LetterMono","A4LetterExtra1","A4LetterExtra2"}},
                   {"MFPScanTotalPages",new List<string>{"MFPScanPages","MFPScanAdfPage"}},
                   {"MFPFaxReceiveCount",new List<string>{"MFPFaxReceiveCount","MFPFaxSendCount"}}
               };
        /// <summary>
        /// AmountInfoReport
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private static readonly Dictionary<string, string> AmountInfoReport = new Dictionary<string, string>
                                                                                  {
                                                                                      {"all","AmountInfoReportAll"},
                                                                                      {"standard","AmountInfoReportStandard"},
                                                                                      {"custom","AmountInfoReport"}
                                                                                  };
        //chart or table
        private string _chartFormat;
        /// <summary>
        /// This attribute sits on a private field, not a property, so model validation does not see
        /// it.
        /// </summary>
        [Required]
        private string _viewType;
        /// <summary>
        /// Backing field for PageCountType; it stays null until the getter first runs and stores
        /// "MaxPage".
        /// </summary>
        private string pageCountType;
        private string _ggUnit;
        private string _viewFormat;
        /// <summary>
        /// Backing field for PageCountCulumns, filled with "LC" on first read.
        /// </summary>
        private string _pageCountCulumns;
        //ColumnConfig
        private string _columnConfig;
        /// <summary>
        /// Backing field for AmountColumnConfig, whose value is the key into the AmountInfoReport
        /// table.
        /// </summary>
        private string _amountColumnConfig;
        /// <summary>
        /// Holds the choice between a range built from unit and length and the typed BeginDate and
        /// EndDate.
        /// </summary>
        private string _dataRangeSetting;
        /// <summary>
        /// Length and unit are passed to CalcDueDayQuick as its range and due arguments.
        /// </summary>
        private string _dataRangeLenth;
        private string _dataRangeUnit;
        /// <summary>
        /// A null value here means the getter supplies the seven default categories.
        /// </summary>
        private string[] _catLogs;
        public bool IsRequireCore { get; set; }
        public string ActionUser { get; set; }
        public string ViewTypeTitle { get; set; }
        public string ViewTypeDesc { get; set; }
        /// <summary>
        /// Sent unchanged under "searchKey", so a null value goes into the request as a null list
        /// item.
        /// </summary>
        public string SearchKey { get; set; }

        /// <summary>
        /// Only "devoiceinfo", "pagecount" and "amountInfoReport" have their own lookup in
        /// GetCondition; every other value is looked up in _reportId.
        /// </summary>
        public string ViewType
        {
            get
            {
                // Unset view types default to the device information report.
                return _viewType ?? (_viewType = "devoiceinfo");
            }
            set { _viewType = value; }
        }

        public string ResultChart { get; set; }

        public string ResultTable { get; set; }

        public string ReportDate { get; set; }

        /// <summary>
        /// Sent as "True" or "False" through bool.ToString.
        /// </summary>
        public bool CollectFlag { get; set; }

        /// <summary>
        /// Passed through unchanged under the "ConnetFlag" key.
        /// </summary>
        public string ConnetFlag { get; set; }
        public string HtmlPath { get; set; }
        public string File { get; set; }
        public bool IsFinish { get; set; }
        public string AggCheck { get; set; }

        /// <summary>
        /// Used as a key in both _deviceInfo and _pageCountType, so the default "MaxPage" gives the
        /// ReportMaxPage id and four subtypes.
        /// </summary>
        public string PageCountType
        {
            get
            {
                // Setting this property to null brings the default back on the next read, so the
                // getter never returns null; the other lazily defaulted properties work the same
                // way.
                return pageCountType ?? (pageCountType = "MaxPage");
            }
            set { pageCountType = value; }
        }

        /// <summary>
        /// Sent only as the "aggUnit" entry, with "Month" when unset.
        /// </summary>
        public string AggUnit
        {
            get
            {
                return _ggUnit ?? (_ggUnit = "Month");
            }
            set { _ggUnit = value; }
        }

        public string TotleCount { get; set; }
        public string AvgCount { get; set; }
        public string PerDevice { get; set; }
        public string GraphIsShow { get; set; }

        /// <summary>
        /// Report output format: Table(ReportUsageTable),Chart(ReportUsageFigure)
        /// </summary>
        public string ViewFormat
        {
            // Sent as "reportFormat"; "Table" when unset.
            get
            {
                return _viewFormat ?? (_viewFormat = "Table");
            }
            set { _viewFormat = value; }
        }

        public string ChartFormat
        {
            get
            {
                return _chartFormat ?? (_chartFormat = "Bar");
            }
            set { _chartFormat = value; }
        }

        /// <summary>
        /// The day culumn about chart or table
        /// </summary>
        public string PageCountCulumns
        {
            get
            {
                return _pageCountCulumns ?? (_pageCountCulumns = "LC");
            }
            set { _pageCountCulumns = value; }
        }

        #region consumable

        /// <summary>
        /// The consumable fields hold checkbox text, and SetDataByModel treats every value other
        /// than "false" as checked.
        /// </summary>
        public string Toner { get; set; }
        public string Drum { get; set; }
        public string Belt { get; set; }
        public string Fuser { get; set; }
        public string OldToner { get; set; }
        //printer status log
        public string Remain { get; set; }

        #endregion

        #region consumptionchangepostion

        public string Usage { get; set; }//1

        public string PresentValue { get; set; }//2

        public string MaxValue { get; set; }//3

        /// <summary>
        /// SetDataByModel reads this as a checkbox flag, not as a date, so any text other than
        /// "false" counts as checked.
        /// </summary>
        public string StartDate { get; set; }//4

        public string StartValue { get; set; }//5

        /// <summary>
        /// Both prediction fields are checkbox flags in the same way as StartDate.
        /// </summary>
        public string PredictionChangeDay { get; set; } //6
        public string PredictionRemainDay { get; set; } //7
        /// <summary>
        /// Both threshold values are forwarded as text under consumInfo keys, with null replaced by
        /// an empty string.
        /// </summary>
        public string ThresholdPerent { get; set; }
        public string ThresholdValue { get; set; }

        #endregion

        #region threshold

        /// <summary>
        /// Sent twice: as is under "ValidDay", where it may be null, and as "consumInfo.ValidDay",
        /// where null becomes empty.
        /// </summary>
        public string ValidDay { get; set; }

        #endregion

        #region eventlog

        public string ReturnAction { get; set; }

        #endregion

        /// <summary>
        /// the "all" or "custom" or "standard" select report in Device information and MaxPage
        /// and the "standard" or "custom" select in amount infomation
        /// </summary>
        public string ColumnConfig
        {
            // Keys the _deviceInfo lookup for device information reports and is also sent as
            // "columnConfig" for every view type; amount reports use AmountColumnConfig instead.
            get
            {
                return _columnConfig ?? (_columnConfig = "standard");
            }
            set { _columnConfig = value; }
        }

        /// <summary>
        /// AmountInfoReport
        /// </summary>
        public string AmountColumnConfig
        {
            get
            {
                return _amountColumnConfig ?? (_amountColumnConfig = "standard");
            }
            set { _amountColumnConfig = value; }
        }
        /// <summary>
        /// The data range for amount information report
        /// </summary>
        public string DataRangeSetting
        {
            // With the default value, GetCondition takes the BeginDate and EndDate path; only
            // "DataRangeSampleSetting" switches to the unit-and-length path.
            get
            {
                return _dataRangeSetting ?? (_dataRangeSetting = "DataRangeCustomSetting");
            }
            set { _dataRangeSetting = value; }
        }

        /// <summary>
        /// Kept as text; CalcDueDayQuick treats any non-numeric length as 1.
        /// </summary>
        public string DataRangeLenth
        {
            get
            {
                return _dataRangeLenth ?? (_dataRangeLenth = "1");
            }
            set { _dataRangeLenth = value; }
        }

        /// <summary>
        /// CalcDueDayQuick accepts Day, Week or Month in capitalised or lower case; any other unit
        /// gives the whole range from MinValue to MaxValue.
        /// </summary>
        public string DataRangeUnit
        {
            get
            {
                return _dataRangeUnit ?? (_dataRangeUnit = "Month");
            }
            set { _dataRangeUnit = value; }
        }

       

        /// <summary>
        /// Free text parsed with DateTime.TryParse under the current culture; an empty or
        /// unparsable value leaves that end of the range open.
        /// </summary>
        public string BeginDate { get; set; }

        public string EndDate { get; set; }
        /// <summary>
        /// Log Category
        /// </summary>
        public string[] CatLogs
        {
            get
            {
                // The default array is created once for each instance and then reused by later
                // reads.
                return _catLogs ?? (_catLogs = new[]
                {
                    "FirmwareError", "FirmwareWarning", "HardwareError", "HardwareWarning", "ServiceCall", "SuppliesError", "SuppliesWarning"
                });
            }
            set { _catLogs = value; }
        }

        /// <summary>
        /// Get Condition from Scheduler
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetCondition()
        {
            // Every value is a list, even for single values, so the request has one shape;
            // Dictionary.Add throws on a repeated key, so each key below must be distinct.
            var retResult = new Dictionary<string, List<string>>();
            // Any stored language object is sent through ToString.
            var language = SessionContent.GetProperty("Language") ?? "GUI.Lang.EN";
            retResult.Add("language", new List<string>
                {
                    language.ToString()
                });
            var user = SessionContent.GetProperty("User") as Biz.Common.User.IUser;
            // With no IUser in the session the "user" key is left out entirely rather than sent as
            // null.
            if (user != null)
            {
                retResult.Add("user", new List<string>
                    {
                        user.GetUserID().ToString()
                    });
            }
            retResult.Add("searchKey", new List<string>
                {
                    SearchKey
                });
            retResult.Add("collectFlag", new List<string>
                {
                    CollectFlag.ToString()
                });
            retResult.Add("reportType", new List<string>
                {
                    ViewType
                });
            retResult.Add("reportFormat", new List<string>
                {
                    ViewFormat
                });
            retResult.Add("ConnetFlag", new List<string>
                {
                    ConnetFlag
                });

            // TryGetValue sets reportID to null when the key is missing, so every branch below
            // leaves it either found or null.
            string reportID; //convert form viewtype to restful reportId
            // string.Equals is case-sensitive here, so a view type that differs only in case falls
            // through to _reportId and usually gets a null id.
            if ("devoiceinfo".Equals(ViewType))
            {
                // Device information reports choose their id from the column setting: all,
                // standard or custom.
                _deviceInfo.TryGetValue(ColumnConfig, out reportID);
            }
            else if ("pagecount".Equals(ViewType))
            {
                // Page-count reports share the device table, keyed by the page-count type.
                _deviceInfo.TryGetValue(PageCountType, out reportID);
            }
            else if ("amountInfoReport".Equals(ViewType))
            {
                // Only "all", "standard" and "custom" are keys; "custom" maps to the plain
                // AmountInfoReport id.
                AmountInfoReport.TryGetValue(AmountColumnConfig, out reportID);
            }
            else
            {
                // For example "statuslog" gives "PrinterStatusLog"; the "consumables" key here is
                // separate from the "consumables" column setting in _deviceInfo.
                _reportId.TryGetValue(ViewType, out reportID);
            }

            // reportID stays null when no table has the key, and it is still added.
            retResult.Add("reportID", new List<string>
                {
                    reportID
                });

            // A non-numeric ValidDay parses to 0 here, as the converted value is never used;
            // null gives 0.
            int validDay;
            // validDay is not read after this call, so the parse has no effect on the result.
            int.TryParse(ValidDay, out validDay);
            retResult.Add("ValidDay", new List<string>
                {
                    ValidDay
                });

            // Both branches below assign these out values, so the initial values are always
            // replaced.
            DateTime fromDate = DateTime.MinValue, toDate = DateTime.MaxValue;

            retResult.Add("DataRangeSetting", new List<string>
                {
                    DataRangeSetting
                });

            retResult.Add("DataRangeUnit", new List<string>
                {
                    DataRangeUnit
                });

            retResult.Add("DataRangeLength", new List<string>
                {
                    DataRangeLenth
                });

            // The sample setting builds the range from unit and length; any other value uses the
            // typed begin and end dates.
            if ("DataRangeSampleSetting".Equals(DataRangeSetting))
            {
                // Example: unit "Day" with length "1" gives today from 00:00 to 23:59:59.999.
                CalcDueDayQuick(DataRangeUnit, DataRangeLenth, out fromDate, out toDate);
            }
            else
            {
                // With empty BeginDate and EndDate the range stays MinValue to MaxValue, and both
                // are still formatted and sent.
                CalcDueDay(BeginDate, EndDate, out fromDate, out toDate);
            }

            // The fixed format with escaped separators keeps dates culture-independent, e.g.
            // "2024/05/21 00:00:00 000".
            retResult.Add("fromDate", new List<string>
                {
                    fromDate.ToString(@"yyyy\/MM\/dd\ HH\:mm\:ss fff")
                });
            // The Day, Month and typed-date paths end at millisecond 999, which "fff" keeps; the
            // Week path ends at 23:59:59 with 000.
            retResult.Add("toDate", new List<string>
                {
                    toDate.ToString(@"yyyy\/MM\/dd\ HH\:mm\:ss fff")
                });
            // Sent for every view type, even those whose report id does not depend on it.
            retResult.Add("columnConfig", new List<string>
                {
                    ColumnConfig
                });

            //consuminfo
            var consInfo = SetDataByModel();
            // Each consumable flag is sent under its own prefixed key, e.g. "consumInfo.Toner".
            foreach (var key in consInfo.Keys)
            {
                // The "consumInfo." prefix keeps "ValidDay" from colliding with the plain
                // "ValidDay" key, which would make Add throw.
                retResult.Add(string.Format("consumInfo.{0}", key), new List<string>
                    {
                        consInfo[key]
                    });
            }

            //pagecountType
            List<string> pageCountTypes;
            // Only the four page-count keys have subtypes; values such as "all" or "standard"
            // leave pageCountTypes null.
            _pageCountType.TryGetValue(PageCountType, out pageCountTypes);
            retResult.Add("pageCountType", new List<string>
                {
                    PageCountType
                });
            // Null when the page-count type has no list of subtypes.
            retResult.Add("pageCountTypes", pageCountTypes);

            //agg
            retResult.Add("aggUnit", new List<string>
                {
                    AggUnit
                });

            //pageCountCulumns
            retResult.Add("pageCountCulumns", new List<string>
                {
                    PageCountCulumns
                });

            //catLogs
            if (CatLogs != null)
            {
                // CatLogs is never null through its getter; an empty array still sends an empty
                // list.
                var _catLog = CatLogs.ToList();
                // A new list copied from the array is sent, so changes to the result do not alter
                // CatLogs.
                retResult.Add("catLogs", _catLog);
            }
            return retResult;
        }
        /// <summary>
        /// Keep consumINFO for list 
        /// </summary>
        /// <returns>the text of consumable </returns>
        private Dictionary<string, string> SetDataByModel()
        {
            // Only the literal "false" turns a flag off, so a null or missing checkbox value
            // counts as "on".
            return new Dictionary<string, string>
                {
                    {
                        "Toner",
                        Toner == "false" ? string.Empty : "on"
                        },
                    {
                        "Drum",
                        Drum == "false" ? string.Empty : "on"
                        },
                    {
                        "Belt",
                        Belt == "false" ? string.Empty : "on"
                        },
                    {
                        "Fuser",
                        Fuser == "false" ? string.Empty : "on"
                        },
                    {
                        "OldToner", OldToner == "false" ? string.Empty : "on"
                        },
                    {
                        "Remain", Remain == "false" ? string.Empty : "on"
                        },
                    {
                        "StartDate", StartDate == "false" ? string.Empty : "on"
                        },
                    {
                        "PredictionChangeDay", PredictionChangeDay == "false" ? string.Empty : "on"
                        },
                    {
                        "PredictionRemainDay", PredictionRemainDay == "false" ? string.Empty : "on"
                        },
                    {
                        "ValidDay", ValidDay ?? string.Empty
                        },
                    {
                        "ThresholdPerent", ThresholdPerent ?? string.Empty
                        },
                    {
                        "ThresholdValue", ThresholdValue ?? string.Empty
                        }
                };
        }

    }
}
