using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Serialization;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class CompareController : AbstractController
    {
        #region Gui ビューコア データ変更比較
        /// <summary>
        /// Gui ビューコア データ変更比較  
        /// </summary>
        /// <param name="model">検索条件</param>
        /// <returns>bool</returns>
        [HttpPost]
        public bool SetupViewCoreDataCompare(PrinterInfoModel model)
        {
            // A null action name means there is no scheduled task to compare against, so the
            // submitted form is checked against the defaults.
            if (model.ActionName != null)
            {

                // スケジューラセットアップ上に定時プリンタ情報はないの場合
                SchedulerObject sObj = SchedulerService.GetScheduler(model.ActionName);
                // Every way the saved settings can be missing, whether no scheduler, no condition,
                // no "model" entry, an empty list or a blank string, leads to the same comparison
                // with the defaults.
                if (sObj == null)
                {
                    return CheckDefaltSetupViewCore(model);
                }
                if (sObj.Condition == null)
                {
                    return CheckDefaltSetupViewCore(model);
                }
                if (!sObj.Condition.ContainsKey("model"))
                {
                    return CheckDefaltSetupViewCore(model);
                }
                if (sObj.Condition["model"].Count < 1)
                {
                    return CheckDefaltSetupViewCore(model);
                }

                PrinterInfoModel printerInfoModel;

                // Only the first saved "model" entry is deserialized; any further entries are
                // ignored.
                string sObjCondition = sObj.Condition["model"].FirstOrDefault();

                if (string.IsNullOrEmpty(sObjCondition))
                {
                    return CheckDefaltSetupViewCore(model);
                }

                // The saved condition is XML held as a string, read back as UTF-8 bytes into the
                // same model type as the form.
                MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(sObjCondition));

                XmlReader reader = XmlReader.Create(memStream);

                //XmlSerializer作成
                XmlSerializer serializer = new XmlSerializer(typeof(PrinterInfoModel));

                // デシリアライズ
                printerInfoModel = (PrinterInfoModel)serializer.Deserialize(reader);

                // 定時情報を設定
                printerInfoModel.SetSchedulerInfo(sObj, model.ActionName);

                if (CheckSetupViewCoreData(model, printerInfoModel))
                {
                    return true;
                }
            }
            else
            {
                return CheckDefaltSetupViewCore(model);
            }
            // 変更してないの場合
            return false;
        }

        /// <summary>
        /// Gui ビューコア デフォルトデータが変更した場合チェック。
        /// </summary>
        /// <param name="model">viewModel</param>
        /// <returns>bool</returns>
        private bool CheckDefaltSetupViewCore(PrinterInfoModel model)
        {
            // Default values for a new scheduled task; a form that matches them all counts as
            // unchanged.
            PrinterInfoModel printerInfoModelOld = new PrinterInfoModel()
            {
                SearchKey = "SQL_ALL_VALUE",

                Toner = "true",
                Drum = "true",
                Belt = "true",
                Fuser = "true",

                OldToner = "true",
                Remain = "true",
                StartDate = "false",
                PredictionChangeDay = "true",
                PredictionRemainDay = "true",
                ValidDay = "7",
                ThresholdPerent = "10",
                ThresholdValue = "30"
            };

            // When a view type is required, the submitted one is taken as the default so that it
            // alone never reports a change.
            if (model.IsRequireCore)
            {
                printerInfoModelOld.ViewType = model.ViewType;
            }

            // These user names replace the defaults with their own view type and CSV format; the
            // switch runs after the IsRequireCore step, so it overrides the view type copied
            // there.
            switch (model.ActionUser)
            {
                case "spsvevaticadmin":
                    printerInfoModelOld.ViewType = "evaticReport";
                    printerInfoModelOld.ViewFormat = "CSV";
                    break;
                case "spsvmpsadmin":
                    printerInfoModelOld.ViewType = "amountInfoReport";
                    printerInfoModelOld.AmountColumnConfig = "standard";
                    printerInfoModelOld.ViewFormat = "CSV";
                    break;
            }

            // Passing nulls gives the default model default scheduler details, matching what
            // SetSchedulerInfo sets on saved models.
            printerInfoModelOld.SetSchedulerInfo(null, null);
            return CheckSetupViewCoreData(model, printerInfoModelOld);
        }

        /// <summary>
        /// Gui ビューコア ダービー データが変更した場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterInfoModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckSetupViewCoreData(PrinterInfoModel model, PrinterInfoModel oldPrinterInfoModel)
        {
            #region:定時設定状態を通じて内容を表示:
            /// <summary>
            /// 定時設定状態を通じて内容を表示
            /// </summary>
            if (model.SearchKey != oldPrinterInfoModel.SearchKey)
            {
                return true;
            }
            #endregion
            #region:収集モード
            /// <summary>
            /// 収集モード
            /// </summary>
            if (model.CollectFlag != oldPrinterInfoModel.CollectFlag)
            {
                return true;
            }
            #endregion
            #region:画面表示形式
            /// <summary>
            /// 画面表示形式
            /// </summary>
            if (model.ViewType != oldPrinterInfoModel.ViewType)
            {
                return true;
            }
            #endregion
            #region:type = DeviceInfoTypeSummaryの場合選択された項目
            /// <summary>
            /// type = DeviceInfoTypeSummaryの場合選択された項目
            /// </summary>
            if (CheckDeviceInfoTypeSummary(model, oldPrinterInfoModel))
            {
                return true;
            }
            #endregion
            #region:type = DeviceInfoConsumablesRemainingの場合選択された項目
            /// <summary>
            /// type = DeviceInfoConsumablesRemainingの場合選択された項目
            /// </summary>
            if (CheckTypeDeviceInfoConsumablesRemaining(model, oldPrinterInfoModel))
            {
                return true;
            }
            #endregion
            #region:type = DeviceInfoPageCounterの場合選択された項目
            /// <summary>
            /// type = DeviceInfoPageCounterの場合選択された項目
            /// </summary>
            if (CheckTypeDeviceInfoPageCounter(model, oldPrinterInfoModel))
            {
                return true;
            }
            #endregion
            #region:type = DeviceInfoStatusLogの場合選択された項目:
            /// <summary>
            /// type = DeviceInfoStatusLogの場合選択された項目
            /// </summary>
            if (CheckTypeDeviceInfoStatusLog(model, oldPrinterInfoModel))
            {
                return true;
            }
            #endregion
            #region:ビューコア特殊キー項目表示状態:
            /// <summary>
            /// ビューコア特殊キー項目表示状態
            /// </summary>
            if (model.AmountColumnConfig != oldPrinterInfoModel.AmountColumnConfig)
            {
                return true;
            }
            #endregion
            #region:表示形式を通じて内容を表示 
            /// <summary>
            /// 表示形式を通じて内容を表示
            /// </summary>
            if (model.ViewFormat != oldPrinterInfoModel.ViewFormat)
            {
                return true;
            }
            #endregion
            #region:scheduler通知メモリーデータの比較
            /// <summary>
            /// scheduler通知メモリーデータの比較
            /// </summary>
            if (CheckReportNotificationSettings(model,oldPrinterInfoModel))
            {
                return true;
            }
            #endregion
            return false;
        }

        /// <summary>
        /// Gui ビューコア タイプ区分が : 概要 場合 : 選択された項目が変更した 場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterInfoModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckDeviceInfoTypeSummary(PrinterInfoModel model, PrinterInfoModel oldPrinterInfoModel)
        {
            if (model.ColumnConfig != oldPrinterInfoModel.ColumnConfig)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gui ビューコア タイプ区分が : 消耗品の残数 場合 : 選択された項目が変更した 場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterInfoModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckTypeDeviceInfoConsumablesRemaining(PrinterInfoModel model, PrinterInfoModel oldPrinterInfoModel)
        {
            if (model.Toner != oldPrinterInfoModel.Toner)
            {
                return true;
            }
            if (model.Drum != oldPrinterInfoModel.Drum)
            {
                return true;
            }
            if (model.Belt != oldPrinterInfoModel.Belt)
            {
                return true;
            }
            if (model.Fuser != oldPrinterInfoModel.Fuser)
            {
                return true;
            }
            if (model.OldToner != oldPrinterInfoModel.OldToner)
            {
                return true;
            }
            if (model.Remain != oldPrinterInfoModel.Remain)
            {
                return true;
            }
            if (model.StartDate != oldPrinterInfoModel.StartDate)
            {
                return true;
            }
            if (model.PredictionChangeDay != oldPrinterInfoModel.PredictionChangeDay)
            {
                return true;
            }
            if (model.PredictionRemainDay != oldPrinterInfoModel.PredictionRemainDay)
            {
                return true;
            }
            if (model.ValidDay != oldPrinterInfoModel.ValidDay)
            {
                return true;
            }
            if (model.ThresholdPerent != oldPrinterInfoModel.ThresholdPerent)
            {
                return true;
            }
            if (model.ThresholdValue != oldPrinterInfoModel.ThresholdValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gui ビューコア タイプ区分が : ページカウンタ 場合 : 選択された項目が変更した 場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterInfoModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckTypeDeviceInfoPageCounter(PrinterInfoModel model, PrinterInfoModel oldPrinterInfoModel)
        {
            if (model.PageCountType != oldPrinterInfoModel.PageCountType)
            {
                return true;
            }
            if (model.AggUnit != oldPrinterInfoModel.AggUnit)
            {
                return true;
            }
            if (model.DataRangeSetting != oldPrinterInfoModel.DataRangeSetting)
            {
                return true;
            }
            // Length and unit are only compared for the sample range setting, so values left over
            // from another setting do not count as changes.
            if (model.DataRangeSetting == "DataRangeSampleSetting")
            {
                if (model.DataRangeLenth != oldPrinterInfoModel.DataRangeLenth)
                {
                    return true;
                }
                if (model.DataRangeUnit != oldPrinterInfoModel.DataRangeUnit)
                {
                    return true;
                }
            }
            if (model.DataRangeSetting == "DataRangeCustomSetting")
            {
                // The guard treats null and empty as equal, because a form post and a deserialized
                // model can carry either for a blank field.
                if (!(string.IsNullOrEmpty(model.BeginDate) && string.IsNullOrEmpty(oldPrinterInfoModel.BeginDate)))
                {
                    if (model.BeginDate != oldPrinterInfoModel.BeginDate)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.EndDate) && string.IsNullOrEmpty(oldPrinterInfoModel.EndDate)))
                {
                    if (model.EndDate != oldPrinterInfoModel.EndDate)
                    {
                        // When the custom range is chosen, a begin or end date that is null on one
                        // side and empty on the other counts as unchanged; only a real difference
                        // between values reports a change.
                        return true;
                    }
                }
            }

            if (model.PageCountCulumns != oldPrinterInfoModel.PageCountCulumns)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gui ビューコア タイプ区分が : ステータスログ 場合 : 選択された項目が変更した 場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterInfoModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckTypeDeviceInfoStatusLog(PrinterInfoModel model, PrinterInfoModel oldPrinterInfoModel)
        {
            // The two arrays must hold the same number of entries before their items are matched;
            // any length difference is already a change.
            if (model.CatLogs.Length == oldPrinterInfoModel.CatLogs.Length)
            {
                // Order is ignored: each submitted entry only has to appear somewhere in the saved
                // array, so the same items in another order count as unchanged. Duplicates are not
                // counted, so {a, a, b} and {a, b, b} compare as equal.
                return model.CatLogs.Select(catLogs =>
                       oldPrinterInfoModel.CatLogs.Any(oldCatLogs => catLogs == oldCatLogs)).Any(isFind => !isFind);
            }
            return true;
        }
        #endregion
        #region Gui プリントビューコア データ変更比較
        /// <summary>
        /// Gui プリントビューコア データ変更比較  
        /// </summary>
        /// <param name="model">検索条件</param>
        /// <returns>bool</returns>
        [HttpPost]
        public bool PrintViewCoreDataCompare(PrinterJobLogModel model)
        {
            // A null form is reported as unchanged rather than being compared.
            if (model == null)
            {
                return false;
            }
            if (model.ActionName != null)
            {

                // スケジューラセットアップ上に定時プリンタ情報はないの場合
                SchedulerObject sObj = SchedulerService.GetScheduler(model.ActionName);
                if (sObj == null)
                {
                    return CheckDefaltPrintViewCore(model);
                }
                if (sObj.Condition == null)
                {
                    return CheckDefaltPrintViewCore(model);
                }
                if (!sObj.Condition.ContainsKey("model"))
                {
                    return CheckDefaltPrintViewCore(model);
                }

                if (sObj.Condition["model"].Count < 1)
                {
                    return CheckDefaltPrintViewCore(model);
                }

                PrinterJobLogModel newModel;

                string sObjCondition = sObj.Condition["model"].FirstOrDefault();

                if (string.IsNullOrEmpty(sObjCondition))
                {
                    return CheckDefaltPrintViewCore(model);
                }

                MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(sObjCondition));

                XmlReader reader = XmlReader.Create(memStream);

                //XmlSerializer作成
                XmlSerializer serializer = new XmlSerializer(typeof(PrinterJobLogModel));

                // デシリアライズ
                newModel = (PrinterJobLogModel)serializer.Deserialize(reader);
                // A null result from deserializing is replaced by a new empty model, so it is
                // compared as blank settings, not as the defaults.
                if (newModel == null)
                {
                    newModel = new PrinterJobLogModel();
                }

                // 定時情報を設定
                newModel.SetSchedulerInfo(sObj, model.ActionName);

                if (CheckPrintViewCoreData(model, newModel))
                {
                    return true;
                }
            }
            else
            {
                return CheckDefaltPrintViewCore(model);
            }
            // 変更してないの場合
            return false;

        }

        /// <summary>
        /// Gui プリンコア デフォルトデータが変更した場合チェック。
        /// </summary>
        /// <param name="model">viewModel</param>
        /// <returns>bool</returns>
        private bool CheckDefaltPrintViewCore(PrinterJobLogModel model)
        {
            PrinterJobLogModel newModel = new PrinterJobLogModel()
            {
                PrinterList = "SQL_ALL_VALUE",
                FeeChartDetail = "FEE,",
                PaperChartDetail = "NUMPAPER,",
                PageChartDetail = "NUMPAGE,",
                JobChartDetail = "TOTALNUMJOB,",
                TimeChartDetail = "processTimeShow,"
            };
            // 特殊データを修正
            newModel.IsFeeChartDetailCheck += ",";
            newModel.IsPaperChartDetailCheck += ",";
            newModel.IsPageChartDetailCheck += ",";
            newModel.IsJobChartDetailCheck += ",";
            newModel.IsTimeChartDetailCheck += ",";

            // 定時情報を設定
            newModel.SetSchedulerInfo(null, null);

            return CheckPrintViewCoreData(model, newModel);
        }

        /// <summary>
        /// Gui プリントビューコア ダービー データが変更した場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterJobLogModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckPrintViewCoreData(PrinterJobLogModel model, PrinterJobLogModel oldPrinterJobLogModel)
        {
            #region:部署ツリー 

            /// <summary>
            /// 部署ツリー
            /// </summary>
            if (model.PrinterList != oldPrinterJobLogModel.PrinterList)
            {
                return true;
            }
            #endregion
            #region:収集モード

            /// <summary>
            /// 収集モード
            /// </summary>
            if (model.CollectFlag != oldPrinterJobLogModel.CollectFlag)
            {
                return true;
            }
            #endregion
            #region:印刷方式
            /// <summary>
            /// 印刷方式
            /// </summary>
            if (model.PrintType != oldPrinterJobLogModel.PrintType)
            {
                return true;
            }

            #endregion

            #region:出力形式:
            /// <summary>
            /// 出力形式
            /// </summary>
            if (model.ViewType != oldPrinterJobLogModel.ViewType)
            {
                return true;
            }
            #endregion
            #region:集計区分 
            /// <summary>
            /// 集計区分
            /// </summary>
            if (model.AggregateType != oldPrinterJobLogModel.AggregateType)
            {
                return true;
            }
            #endregion
            #region:次の画面表示カレンダー欄:
            /// <summary>
            /// 次の画面表示カレンダー欄
            /// </summary>
            if (model.RangeSet != oldPrinterJobLogModel.RangeSet)
            {
                return true;
            }
            // Length and type are only compared for the sample range setting; start and end dates
            // only for "detail".
            if (model.RangeSet == "DataRangeSampleSetting")
            {
                if (model.DateRangeLength != oldPrinterJobLogModel.DateRangeLength)
                {
                    return true;
                }
                if (model.DateRangeType != oldPrinterJobLogModel.DateRangeType)
                {
                    return true;
                }
            }

            if (model.RangeSet == "detail")
            {
                // Null and empty are treated as the same value here, so a blank date on both sides
                // does not report a change even if one side is null and the other empty.
                if (!(string.IsNullOrEmpty(model.StartDate) && string.IsNullOrEmpty(oldPrinterJobLogModel.StartDate)))
                {
                    if (model.StartDate != oldPrinterJobLogModel.StartDate)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.EndDate) && string.IsNullOrEmpty(oldPrinterJobLogModel.EndDate)))
                {
                    if (model.EndDate != oldPrinterJobLogModel.EndDate)
                    {
                        return true;
                    }
                }
            }
            #endregion
            #region:出力内容
            /// <summary>
            /// 出力内容
            /// </summary>
            if (model.Format != oldPrinterJobLogModel.Format)
            {
                return true;
            }
            #endregion
            #region:グラフ表示データの比較:
            /// <summary>
            /// グラフ表示データの比較
            /// </summary>
            if (CheckPrintViewCoreGraphicDisplayData(model, oldPrinterJobLogModel))
            {
                return true;
            }
            #endregion
            #region:scheduler通知メモリーデータの比較
            /// <summary>
            /// scheduler通知メモリーデータの比較
            /// </summary>
            if (CheckReportNotificationSettings(model, oldPrinterJobLogModel))
            {
                return true;
            }
            #endregion
            return false;
        }

        /// <summary>
        /// Gui プリントビューコア グラフ表示データが変更した場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldPrinterJobLogModel">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckPrintViewCoreGraphicDisplayData(PrinterJobLogModel model, PrinterJobLogModel oldPrinterJobLogModel)
        {
            #region:コスト:
            /// <summary>
            /// コスト
            /// </summary>
            if (model.ShowFeeChart != oldPrinterJobLogModel.ShowFeeChart)
            {
                return true;
            }
            // Detail fields for a chart are only compared while that chart is shown; with it
            // hidden, leftover detail values are ignored.
            if (model.ShowFeeChart)
            {
                // Null and empty are treated as the same value in every detail check below, so a
                // blank field on both sides never reports a change.
                if (!(string.IsNullOrEmpty(model.IsFeeChartDetailCheck) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.IsFeeChartDetailCheck)))
                {
                    if (model.IsFeeChartDetailCheck != oldPrinterJobLogModel.IsFeeChartDetailCheck)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.FeeChartDetail) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.FeeChartDetail)))
                {
                    if (model.FeeChartDetail != oldPrinterJobLogModel.FeeChartDetail)
                    {
                        return true;
                    }
                }
            }
            #endregion
            #region:用紙:
            /// <summary>
            /// 用紙
            /// </summary>
            if (model.ShowPaperChart != oldPrinterJobLogModel.ShowPaperChart)
            {
                return true;
            }
            if (model.ShowPaperChart)
            {
                if (!(string.IsNullOrEmpty(model.IsPaperChartDetailCheck) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.IsPaperChartDetailCheck)))
                {
                    if (model.IsPaperChartDetailCheck != oldPrinterJobLogModel.IsPaperChartDetailCheck)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PaperChartDetail) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PaperChartDetail)))
                {
                    if (model.PaperChartDetail != oldPrinterJobLogModel.PaperChartDetail)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PaperSize) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PaperSize)))
                {
                    if (model.PaperSize != oldPrinterJobLogModel.PaperSize)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PaperType) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PaperType)))
                {
                    if (model.PaperType != oldPrinterJobLogModel.PaperType)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PaperThick) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PaperThick)))
                {
                    if (model.PaperThick != oldPrinterJobLogModel.PaperThick)
                    {
                        return true;
                    }

                }
                if (!(string.IsNullOrEmpty(model.PaperSingle) &&
                     string.IsNullOrEmpty(oldPrinterJobLogModel.PaperSingle)))
                {
                    if (model.PaperSingle != oldPrinterJobLogModel.PaperSingle)
                    {
                        return true;
                    }

                }
                if (!(string.IsNullOrEmpty(model.PaperMethod) &&
                     string.IsNullOrEmpty(oldPrinterJobLogModel.PaperMethod)))
                {
                    if (model.PaperMethod != oldPrinterJobLogModel.PaperMethod)
                    {
                        return true;
                    }

                }
            }
            #endregion
            #region:ページ:
            /// <summary>
            /// ページ
            /// </summary>
            if (model.ShowPageChart != oldPrinterJobLogModel.ShowPageChart)
            {
                return true;
            }
            if (model.ShowPageChart)
            {
                if (!(string.IsNullOrEmpty(model.IsPageChartDetailCheck) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.IsPageChartDetailCheck)))
                {
                    if (model.IsPageChartDetailCheck != oldPrinterJobLogModel.IsPageChartDetailCheck)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PageChartDetail) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PageChartDetail)))
                {
                    if (model.PageChartDetail != oldPrinterJobLogModel.PageChartDetail)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PageColorMode) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PageColorMode)))
                {
                    if (model.PageColorMode != oldPrinterJobLogModel.PageColorMode)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PageToner) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PageToner)))
                {
                    if (model.PageToner != oldPrinterJobLogModel.PageToner)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PageResolution) && 
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PageResolution)))
                {
                    if (model.PageResolution != oldPrinterJobLogModel.PageResolution)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.PageScanMode) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.PageScanMode)))
                {
                    if (model.PageScanMode != oldPrinterJobLogModel.PageScanMode)
                    {
                        return true;
                    }
                }
            }

            #endregion
            #region:ジョブ:
            /// <summary>
            /// ジョブ
            /// </summary>
            if (model.ShowJobChart != oldPrinterJobLogModel.ShowJobChart)
            {
                return true;
            }
            if (model.ShowJobChart)
            {
                if (!(string.IsNullOrEmpty(model.IsJobChartDetailCheck) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.IsJobChartDetailCheck)))
                {
                    if (model.IsJobChartDetailCheck != oldPrinterJobLogModel.IsJobChartDetailCheck)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobChartDetail) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobChartDetail)))
                {
                    if (model.JobChartDetail != oldPrinterJobLogModel.JobChartDetail)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobStatus) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobStatus)))
                {
                    if (model.JobStatus != oldPrinterJobLogModel.JobStatus)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobMultiPage) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobMultiPage)))
                {
                    if (model.JobMultiPage != oldPrinterJobLogModel.JobMultiPage)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobScan) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobScan)))
                {
                    if (model.JobScan != oldPrinterJobLogModel.JobScan)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobService) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobService)))
                {
                    if (model.JobService != oldPrinterJobLogModel.JobService)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobFunction) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobFunction)))
                {
                    if (model.JobFunction != oldPrinterJobLogModel.JobFunction)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobMode) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobMode)))
                {
                    if (model.JobMode != oldPrinterJobLogModel.JobMode)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobPrintJobType) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobPrintJobType)))
                {
                    if (model.JobPrintJobType != oldPrinterJobLogModel.JobPrintJobType)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.JobAccountType) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.JobAccountType)))
                {
                    if (model.JobAccountType != oldPrinterJobLogModel.JobAccountType)
                    {
                        return true;
                    }
                }
            }
            #endregion
            #region:時刻分布 

            /// <summary>
            /// 時刻分布
            /// </summary>
            if (model.ShowTimeChart != oldPrinterJobLogModel.ShowTimeChart)
            {
                return true;
            }
            if (model.ShowTimeChart)
            {
                if (!(string.IsNullOrEmpty(model.IsTimeChartDetailCheck) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.IsTimeChartDetailCheck)))
                {
                    if (model.IsTimeChartDetailCheck != oldPrinterJobLogModel.IsTimeChartDetailCheck)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.TimeChartDetail) &&
                    string.IsNullOrEmpty(oldPrinterJobLogModel.TimeChartDetail)))
                {
                    if (model.TimeChartDetail != oldPrinterJobLogModel.TimeChartDetail)
                    {
                        return true;
                    }
                }
            }
            #endregion
            return false;
        }
        #endregion

        #region Gui レポートログ データ変更比較
        /// <summary>
        /// Gui レポートログ データ変更比較  
        /// </summary>
        /// <param name="model">検索条件</param>
        /// <returns>bool</returns>
        [HttpPost]
        public bool ReportLogCompare(ReportLogModel model)
        {

            // スケジューラセットアップ上に定時プリンタ情報はないの場合
            if (string.IsNullOrEmpty(model.ActionName))
            {
                return CheckDefaltReportLog(model);
            }
            ReportLogModel newModel;
            SchedulerObject sObj = SchedulerService.GetScheduler(model.ActionName);
            if (sObj == null)
            {
                return CheckDefaltReportLog(model);
            }
            if (sObj.Condition == null)
            {
                return CheckDefaltReportLog(model);
            }
            if (!sObj.Condition.ContainsKey("model"))
            {
                return CheckDefaltReportLog(model);
            }

            if (sObj.Condition["model"].Count < 1)
            {
                return CheckDefaltReportLog(model);
            }
            string sObjCondition = sObj.Condition["model"].FirstOrDefault();

            if (string.IsNullOrEmpty(sObjCondition))
            {
                return CheckDefaltReportLog(model);
            }

            MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(sObjCondition));

            XmlReader reader = XmlReader.Create(memStream);

            //XmlSerializer作成
            XmlSerializer serializer = new XmlSerializer(typeof(ReportLogModel));

            // デシリアライズ
            newModel = (ReportLogModel)serializer.Deserialize(reader);
            // A null result from deserializing falls back to the defaults, unlike the print view,
            // which compares against an empty model.
            if (newModel == null)
            {
                return CheckDefaltReportLog(model);
            }
            // The saved report-log model gets the scheduler details before comparing, as the
            // default model gets SetSchedulerInfo(null, null).
            newModel.SetSchedulerInfo(sObj, model.ActionName);
            return CheckReportLogData(model, newModel);
        }

        /// <summary>
        /// Gui レポートログ デフォルトデータが変更した場合チェック。
        /// </summary>
        /// <param name="model">viewModel</param>
        /// <returns>bool</returns>
        private bool CheckDefaltReportLog(ReportLogModel model)
        {
            // The defaults for the report log are the model's own initial values, with default
            // scheduler details.
            ReportLogModel newModel = new ReportLogModel();
            newModel.SetSchedulerInfo(null, null);
            return CheckReportLogData(model, newModel);
        }

        /// <summary>
        /// Gui レポートログ ダービー データが変更した場合チェック。
        /// </summary>
        /// <param name="model">今の状態</param>
        /// <param name="oldReportLog">ダービー状態</param>
        /// <returns>bool</returns>
        private bool CheckReportLogData(ReportLogModel model, ReportLogModel oldReportLog)
        {
            #region:ログの種類 
            /// <summary>
            /// ログの種類
            /// </summary>
            if (model.LogType != oldReportLog.LogType)
            {
                return true;
            }

            // The schedule selection only matters when the log type is SchedulerLog.
            if (model.LogType == "SchedulerLog")
            {
                if (model.ScheduleSelect != oldReportLog.ScheduleSelect)
                {
                    return true;
                }
            }

            #endregion
            #region:次の画面表示カレンダー欄:
            /// <summary>
            /// 次の画面表示カレンダー欄
            /// </summary>
            if (model.RangeSet != oldReportLog.RangeSet)
            {
                return true;
            }
            // Length and type are only compared for the sample range setting; start and end times
            // are compared in every other case.
            if (model.RangeSet == "DataRangeSampleSetting")
            {
                if (model.DateRangeLength != oldReportLog.DateRangeLength)
                {
                    return true;
                }
                if (model.DateRangeType != oldReportLog.DateRangeType)
                {
                    return true;
                }
            }
            else
            {
                // Every range setting other than DataRangeSampleSetting falls into this branch, so
                // start and end times are compared for any other value, including null or empty.
                if (!(string.IsNullOrEmpty(model.StartTime) && string.IsNullOrEmpty(oldReportLog.StartTime)))
                {
                    if (model.StartTime != oldReportLog.StartTime)
                    {
                        return true;
                    }
                }
                if (!(string.IsNullOrEmpty(model.EndTime) && string.IsNullOrEmpty(oldReportLog.EndTime)))
                {
                    if (model.EndTime != oldReportLog.EndTime)
                    {
                        return true;
                    }
                }
            }
            #endregion
            #region:出力内容
            /// <summary>
            /// 出力内容
            /// </summary>
            if (model.Format != oldReportLog.Format)
            {
                return true;
            }
            #endregion
            #region:scheduler通知メモリーデータの比較
            /// <summary>
            /// scheduler通知メモリーデータの比較
            /// </summary>
            if (CheckReportNotificationSettings(model,oldReportLog))
            {
                return true;
            }
            #endregion

            return false;
        }
        #endregion
        #region Gui モデル情報 データ変更比較
        /// <summary>
        /// Gui モデル情報 データ変更比較  
        /// </summary>
        /// <param name="model">検索条件</param>
        /// <returns>bool</returns>
        [HttpPost]
        public bool AddInformationCoreCompare(InfomationAddModel model)
        {
            // A changed type is always reported as a change, before any saved settings are loaded.
            if (model.TypeChange == "true")
            {
                return true;
            }
            // Stays null when no action name is given, so the defaults are used.
            InfomationAddModel oldInfomationAddModel = null;
            if (!string.IsNullOrEmpty(model.ActionName))
            {
                // Only "printer" and "gaia" load saved settings; any other status type, or a
                // scheduler with nothing saved, falls back to the defaults.
                if (model.StatusType == "printer")
                {
                    oldInfomationAddModel = SchedulerService.GetPrinterInfomationScheduler(model.ActionName);
                }
                if (model.StatusType == "gaia")
                {
                    oldInfomationAddModel = SchedulerService.GetGaiaInfomationScheduler(model.ActionName);
                }

            }
            // The submitted model's size flag is set to false for a SqlClient database before
            // comparing, so that it matches the defaults and does not read as a change.
            var dic = OptionService.GetSystemConfig("Database");
            string dataType = GetDictionaryStringValue(dic, "DatabaseType");
            //sqlclientの場合
            if ("SqlClient".Equals(dataType, StringComparison.CurrentCultureIgnoreCase))
            {
                model.DataBaseSizeChooseEnable = false;
            }
            if (oldInfomationAddModel != null)
            {
                return CheckAddInformationCoreData(model, oldInfomationAddModel);
            }
            return CheckDefaltAddInformationCore(model);
        }

        /// <summary>
        /// Gui モデル情報 デフォルトデータが変更した場合チェック。
        /// </summary>
        /// <param name="model">viewModel</param>
        /// <returns>bool</returns>
        private bool CheckDefaltAddInformationCore(InfomationAddModel model)
        {
            var dic = OptionService.GetSystemConfig("Database");
            string dataType = GetDictionaryStringValue(dic, "DatabaseType");
            InfomationAddModel defaultModel = new InfomationAddModel
            {
                TonerRemains = "10",
                ImageDrumLife = "10",
                BeltUnitLife = "10",
                StapleLife = "10",
                DiscardTonerBox = "10",
                DataBaseSizeChooseEnable = !"SqlClient".Equals(dataType, StringComparison.CurrentCultureIgnoreCase),
            };
            // Receiver falls back to "1" whenever the default instance has no receiver set; only
            // when it already holds one is the submitted value copied in, which makes that field
            // compare equal.
            defaultModel.Receiver = !string.IsNullOrEmpty(defaultModel.Receiver) ? model.Receiver : "1";
            return CheckAddInformationCoreData(model, defaultModel);
        }
        #endregion

    }
}
