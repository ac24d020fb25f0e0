/*
 * Holds the form state of the job-log and aggregate report screens and turns it into the condition
 * map passed on for report output. Many string properties fall back to a default on first read, so
 * a form that binds nothing still yields a complete condition set. GetCondition reads language and
 * user from the session. It combines PrintType and ViewType into a report ID through a static
 * table, packs the shown charts into one delimited string, and resolves the date range through one
 * of two helpers before formatting both dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// The static report ID table is not instance state, so it is not serialized with the model.
    /// </summary>
    [Serializable]
    public class PrinterJobLogModel : Basicinfo
    {
        /// <summary>
        /// プリンタ、フォルダ選択情報
        /// </summary>
        public string PrinterList { set; get; }
        public string StartDate { set; get; }
        public string EndDate { set; get; }

        /// <summary>
        /// アグリゲート、Systemオプション選択
        /// </summary>
        private string _printType;
        public string PrintType
        {
            // The getter stores the default into the backing field the first time it sees null, so
            // assigning null brings the default back on the next read. Every lazily defaulted
            // property below follows this pattern.
            get { return _printType ?? (_printType = "Aggregate"); }
            set { _printType = value; }
        }

        public string ReportId { set; get; }

        /// <summary>
        /// 出力形式
        /// </summary>
        private string _format;

        public string Format
        {
            // Defaults to Table and is sent as reportFormat.
            get { return _format ?? (_format = "Table"); }
            set { _format = value; }
        }

        public string ViewResult { set; get; }
        public string ResultChart { set; get; }
        public bool CollectFlag { set; get; }

        /// <summary>
        /// 標準帳票、ビング帳票、カスタム帳票
        /// </summary>
        private string _viewType;
        public string ViewType 
        {
            // Defaults to Standard. Appended to PrintType, it forms the _reportId key.
            get { return _viewType ?? (_viewType = "Standard"); }
            set { _viewType = value; }
        }

        private string _aggregateType;
        public string AggregateType
        { 
            // Defaults to Pin and is sent unchanged as aggregateType.
            get { return _aggregateType ?? (_aggregateType = "Pin"); }
            set { _aggregateType = value; }
        }
        public string ReturnAction { set; get; }

        /// <summary>
        /// 日付選択ラジオ
        /// </summary>
        private string _dateRangeLength;
        public string DateRangeLength
        {
            // Defaults to 1 and is paired with DateRangeType. Both are always sent, but they only
            // shape the dates when RangeSet is DataRangeSampleSetting.
            get { return _dateRangeLength ?? (_dateRangeLength = "1"); }
            set { _dateRangeLength = value; }
        }

        private string _dateRangeType;
        public string DateRangeType
        {
            get { return _dateRangeType ?? (_dateRangeType = "month"); }
            set { _dateRangeType = value; }
        }

        private string _rangeSet;
        public string RangeSet
        {
            // The default detail does not equal DataRangeSampleSetting, so an untouched model
            // takes the StartDate/EndDate branch of GetCondition.
            get { return _rangeSet ?? (_rangeSet = "detail"); }
            set { _rangeSet = value; }
        }

        /// <summary>
        ///  各グラフ選択
        ///  その他集計結果
        ///  fee: 料金  paper: 用紙  page: ページ  job: ジョブダ  Time: 装置時間
        /// </summary>
        public string FeeChart { set; get; }
        public string PaperChart { set; get; }
        public string PageChart { set; get; }
        public string JobChart { set; get; }
        public string TimeChart { set; get; }
        /// <summary>
        /// 各グラフの具体的な選択情報
        /// ドロップダップの選択情報
        /// </summary>
        public string FeeChartDetail { get; set; }
        public string ErrorMessage { get; set; }
        private string _isFeeChartDetailCheck;
        public string IsFeeChartDetailCheck
        {
            // GetCondition sends the ChartDetail strings, not these Is...Check values. The
            // defaults here and in the matching properties below matter only to code that reads
            // these properties.
            get { return _isFeeChartDetailCheck ?? (_isFeeChartDetailCheck = "FEE"); }
            set { _isFeeChartDetailCheck = value; }
        }


        public string PaperChartDetail { get; set; }
        public string PaperSize { get; set; }
        public string PaperType { get; set; }
        public string PaperThick { get; set; }
        public string PaperSingle { get; set; }
        public string PaperMethod { get; set; }
        private string _isPaperChartDetailCheck;
        public string IsPaperChartDetailCheck
        {
            get { return _isPaperChartDetailCheck ?? (_isPaperChartDetailCheck = "pagerSum"); }
            set { _isPaperChartDetailCheck = value; }
        }


        public string PageChartDetail { get; set; }
        public string PageColorMode { get; set; }
        public string PageToner { get; set; }
        public string PageResolution { get; set; }
        public string PageScanMode { get; set; }
        private string _isPageChartDetailCheck;
        public string IsPageChartDetailCheck
        {
            get { return _isPageChartDetailCheck ?? (_isPageChartDetailCheck = "pageSum"); }
            set { _isPageChartDetailCheck = value; }
        }


        public string JobChartDetail { get; set; }
        public string JobStatus { get; set; }
        public string JobMultiPage { get; set; }
        public string JobScan { get; set; }
        public string JobService { get; set; }
        public string JobFunction { get; set; }
        public string JobMode { get; set; }
        public string JobPrintJobType { get; set; }
        public string JobAccountType { get; set; }
        private string _isJobChartDetailCheck;
        public string IsJobChartDetailCheck
        {
            get { return _isJobChartDetailCheck ?? (_isJobChartDetailCheck = "jobSum"); }
            set { _isJobChartDetailCheck = value; }
        }

        public string TimeChartDetail { get; set; }
        private string _isTimeChartDetailCheck;
        public string IsTimeChartDetailCheck
        {
            get { return _isTimeChartDetailCheck ?? (_isTimeChartDetailCheck = "processTime"); }
            set { _isTimeChartDetailCheck = value; }
        }


        /// <summary>
        /// アグリゲートジョブログ画面表示用パラメータ
        /// </summary>
        public string SeriesGroups { get; set; }
        public string SeriesList { get; set; }
        public string Graphs { get; set; }
        public bool ShowFeeChart { get; set; }
        public bool ShowPageChart { get; set; }
        /// <summary>
        /// Paper is the only chart shown by default, so an unbound model still puts a PaperChart
        /// entry into graphcol.
        /// </summary>
        private bool _showPaperChart = true;
        public bool ShowPaperChart 
        {
            get { return _showPaperChart; }
            set { _showPaperChart = value; }
        }
        public bool ShowJobChart { get; set; }
        public bool ShowTimeChart { get; set; }

        /// <summary>
        /// データ件数
        /// 表示件数（テンプレート側で決める）
        /// </summary> 
        public int JobLogHtmlPageIndex { get; set; }
        public int JobLogHtmlPageCount { get; set; }

        /// <summary>
        /// jobログの表示が完成するかどうか、レポート画面
        /// </summary>
        public bool IsFinish { get; set; }

        /// <summary>
        /// プリンター接続フラグ
        /// </summary>
        public string ConnetFlag { get; set; }

        /// <summary>
        /// アグリゲートジョブログ画面用出力ファイル(CSVファイル)
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// アグリゲートジョブログ画面用出力ファイル(HTMLファイル)
        /// </summary>
        public string HtmlPath { get; set; }

        /// <summary>
        /// ReportHtmlParbolarに渡すパラメータ
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetCondition()
        {
            var optionsCondition = new Dictionary<string, List<string>>();

            object language = Services.Printer.SessionContent.GetProperty("Language");
            // When the session has no Language entry, the language falls back to GUI.Lang.EN.
            optionsCondition.Add("language", new List<string> { language == null ? "GUI.Lang.EN" : language.ToString() });

            //ジョブログ通常 
            var user = Services.Printer.SessionContent.GetProperty("User") as Ralmevex.Valronia.Biz.Common.User.IUser;
            // The user key is added only when the session holds an IUser. Otherwise the key is
            // absent rather than empty.
            if (user != null)
            {
                optionsCondition.Add("user", new List<string> { user.GetUserID().ToString() });
            }
            // Every value is wrapped in a one-element list, so a null property becomes a list
            // holding null rather than a missing key.
            optionsCondition.Add("searchKey", new List<string> { this.PrinterList });
            optionsCondition.Add("collectFlag", new List<string> { this.CollectFlag.ToString() });
            // The key is PrintType followed by ViewType, and the table has six entries covering
            // Log/Aggregate with All/Standard/Custom. With the defaults, "Aggregate" + "Standard"
            // gives AggregateStandard, which maps to PrintJobLogAggStandard. Any other combination
            // throws KeyNotFoundException.
            optionsCondition.Add("reportID", new List<string> { _reportId[this.PrintType + this.ViewType] });
            optionsCondition.Add("reportType", new List<string> { this.ViewType });
            optionsCondition.Add("reportFormat", new List<string> { this.Format });

            //アグリゲートジョブログ 
            optionsCondition.Add("seriesGroups", new List<string> { this.SeriesGroups });
            optionsCondition.Add("seriesList", new List<string> { this.SeriesList });

            //グラフ
            StringBuilder graphsValue = new StringBuilder();
            // Each shown chart appends Name|Detail; in the fixed order fee, paper, page, job,
            // time. With only the default paper chart and a PaperChartDetail of size, the value is
            // PaperChart|size; and with no chart shown it is an empty string.
            if (this.ShowFeeChart)
            {
                graphsValue.Append("FeeChart" + "|");
                graphsValue.Append(this.FeeChartDetail);
                graphsValue.Append(";");
            }
            if (this.ShowPaperChart)
            {
                graphsValue.Append("PaperChart" + "|");
                graphsValue.Append(this.PaperChartDetail);
                graphsValue.Append(";");
            }
            if (this.ShowPageChart)
            {
                graphsValue.Append("PageChart" + "|");
                graphsValue.Append(this.PageChartDetail);
                graphsValue.Append(";");
            }
            if (this.ShowJobChart)
            {
                graphsValue.Append("JobChart" + "|");
                graphsValue.Append(this.JobChartDetail);
                graphsValue.Append(";");
            }
            if (this.ShowTimeChart)
            {
                graphsValue.Append("TimeChart" + "|");
                graphsValue.Append(this.TimeChartDetail);
                graphsValue.Append(";");
            }
            optionsCondition.Add("graphcol", new List<string> { graphsValue.ToString() });



            optionsCondition.Add("aggregateType", new List<string> { this.AggregateType });

            //取集日付が「指定した期間のデータを集計」
            DateTime fromDate = DateTime.MinValue;
            // Both helpers assign the dates through out parameters, so these starting values are
            // always replaced before use.
            DateTime toDate = DateTime.MaxValue;

            optionsCondition.Add("DataRangeSetting", new List<string> { this.RangeSet });
            optionsCondition.Add("DataRangeUnit", new List<string> { this.DateRangeType });
            optionsCondition.Add("DataRangeLength", new List<string> { this.DateRangeLength });

            //最近のデータを集計
            if ("DataRangeSampleSetting".Equals(this.RangeSet))
            {
                // An exact, case-sensitive match on RangeSet selects the relative range built from
                // DateRangeType and DateRangeLength. Any other value, including the default, uses
                // StartDate and EndDate.
                CalcDueDayQuick(this.DateRangeType, this.DateRangeLength, out fromDate, out toDate);
            }
            else //指定した期間のデータを集計
            {
                CalcDueDay(this.StartDate, this.EndDate, out fromDate, out toDate);
            }
            // The separators are escaped so they stay literal whatever the current culture's
            // separators are. The result is year/month/day, 24-hour time, then a space and
            // milliseconds.
            optionsCondition.Add("fromDate", new List<string> { fromDate.ToString("yyyy\\/MM\\/dd\\ HH\\:mm\\:ss fff") });
            optionsCondition.Add("toDate", new List<string> { toDate.ToString("yyyy\\/MM\\/dd\\ HH\\:mm\\:ss fff") });
            optionsCondition.Add("ConnetFlag", new List<string> { this.ConnetFlag });
            return optionsCondition;
        }

        /// <summary>
        /// 印刷種別と帳票種別からレポートIDを求める
        /// </summary>
        [XmlIgnore]
        private static readonly Dictionary<string, string> _reportId = new Dictionary<string, string>()                                                               {
                                                                             {"LogAll", "PrintJobLogAll"},
                                                                             {"LogStandard", "PrintJobLogStandard"},
                                                                             {"LogCustom", "PrintJobLog"},
                                                                             {"AggregateAll", "PrintJobLogAggAll"},
                                                                             {"AggregateStandard", "PrintJobLogAggStandard"},
                                                                             {"AggregateCustom", "PrintJobLogAgg"},
                                                                         };

    }//End of Class
}//End of namespace
