/*
 * Serves the printer list page with data built from injected components. It fills drop-down lists
 * for groups, statuses, view types and model classes. It runs aggregate queries for the printer
 * table, starts data collection and deletes printers and their logs. The list methods read the UI
 * language from session state, so they must run inside a web request that has a session. They put
 * a "0" placeholder first where a filter can be left open. Status and view choices come from an
 * XML mapping file under the application base directory. Dispose releases the base class and then
 * each imported component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    /// <summary>
    /// サービスクラスするの推進源へ。
    /// </summary>
    public class PrinterListService : CommonService, IPrinterListService, IDisposable
    {
        /// <summary>
        /// プリンターコードのマッピングファイルのパスです。
        /// </summary>
        private readonly string filePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, FILEPATH);

        /// <summary>
        /// ファイルパスです。
        /// </summary>
        private const string FILEPATH = @"xml\aggregate\codemapping.xml";

        /// <summary>
        /// ソードです。
        /// </summary>
        private const string NODEID = "type";

        /// <summary>
        /// ソードです。
        /// </summary>
        private const string TYPE = "status";
        
        /// <summary>
        /// ソードです。
        /// </summary>
        private const string VIEWTYPE = "view";
        
        /// <summary>
        /// プロパティを取得して与えるへのチャネルプリンター群。
        /// </summary>
        [Import]
        public IGetPrinterGroup PrinterGroupGetter { get; set; }

        /// <summary>
        /// プロパティを取得して与えるへのチャネル。
        /// </summary>
        [Import]
        public IGetPrinter PrinterGetter { get; set; }

        /// <summary>
        /// バッチ集積を実行。
        /// </summary>
        [Import]
        public IExecuteAggregate ExecuteAggregater { get; set; }

        /// <summary>
        /// 作業は集め。
        /// </summary>
        [Import]
        public IExecuteCollection ExecuteCollection { get; set; }

        /// <summary>
        /// サービス削除プリンター。
        /// </summary>
        [Import]
        public IDeletePrinter PrinterDeleter { get; set; }

        /// <summary>
        /// プリンターリストの削除。
        /// </summary>
        [Import]
        public IDeletePrinterList PrinterDeleterList { get; set; }

        /// <summary>
        /// すべての印刷装置グループの名前を取得する
        /// </summary>
        /// <returns>列挙値を選択する</returns>
        public IEnumerable<SelectListItem> GetAllPrinterGroupName()
        {
            // Requires a current request with session state. Outside a request HttpContext.Current
            // is null and this throws.
            var language = HttpContext.Current.ApplicationInstance.Session["language"];
            // The placeholder item comes first so that its value "0" means no group filter.
            var printerGroupNameList = new List<SelectListItem>
                                                        {
                                                            new SelectListItem
                                                                {
                                                                    // With no language in session, null is passed so
                                                                    // that GetText picks its own default. Otherwise the
                                                                    // session value's text is used.
                                                                    Text =  (language == null? MvcApplication.GetText(null, "01080214"):MvcApplication.GetText(language.ToString(), "01080214"))
                                                                    , Value = "0"
                                                                }
                                                        };

            // Groups are appended in the order the getter returns them. Ids are formatted
            // invariantly so that the posted value parses the same under any culture.
            printerGroupNameList.AddRange(PrinterGroupGetter.GetPrinterGroup().Select(printerGroup => new SelectListItem
                                                                                                           {
                                                                                                               Text = printerGroup.GetGroupName(),
                                                                                                               Value = printerGroup.GetGroupId().ToString(CultureInfo.InvariantCulture)
                                                                                                           }));
            // The list always has at least the placeholder item.
            return printerGroupNameList;
        }

        /// <summary>
        /// マッピングファイルを取得してすべてのプリンタステータスを取得する
        /// </summary>
        /// <returns>列挙値を選択する</returns>
        public IEnumerable<SelectListItem> GetAllPrinterStatus()
        {
            // Same session requirement as GetAllPrinterGroupName.
            var language = HttpContext.Current.ApplicationInstance.Session["language"];
            var printerStatusList = new List<SelectListItem>
                                            {
                                                new SelectListItem
                                                    {
                                                        // Status placeholder, value "0", shown before the
                                                        // mapped statuses.
                                                        Text =  (language == null? MvcApplication.GetText(null, "000516"):MvcApplication.GetText(language.ToString(), "000516"))
                                                        , Value = "0"
                                                    }
                                            };

            // Reads the mapping file from disk on every call, selecting the status entries by the
            // type node.
            var statusMap = XmlTypeService.ParseXml(filePath, NODEID, TYPE);

            // Each mapping entry's key becomes the posted value, and its value is used as a text
            // key to look up the label.
            printerStatusList.AddRange(from temp in statusMap
                                       select new SelectListItem
                                       {
                                                   // The label text is looked up in the session
                                                   // language, or in the default when none is set.
                                                   Text = (language == null ? MvcApplication.GetText(null, temp.Value) : MvcApplication.GetText(language.ToString(), temp.Value)),
                                                   Value = temp.Key
                                               });
            return printerStatusList;
        }

        /// <summary>
        /// プリンタービューのタイプを取得する
        /// </summary>
        /// <returns>列挙値を選択する</returns>
        public IEnumerable<SelectListItem> GetPrinterViewType()
        {
            // Same session requirement as the other list methods.
            var language = HttpContext.Current.ApplicationInstance.Session["language"];
            // No placeholder is added, so a view type is always chosen.
            var printerStatusList = new List<SelectListItem>();


            // Same mapping file, filtered to view entries instead of status entries.
            var printerView = XmlTypeService.ParseXml(filePath, NODEID, VIEWTYPE);

            // Key to value and translated text, as for statuses.
            printerStatusList.AddRange(from temp in printerView
                                       select new SelectListItem
                                       {
                                           Text = (language == null ? MvcApplication.GetText(null, temp.Value) : MvcApplication.GetText(language.ToString(), temp.Value)),
                                           Value = temp.Key
                                       });
            return printerStatusList;
        }

        /// <summary>
        /// プリンターグループのすべてのモデルタイプを取得する
        /// </summary>
        /// <returns>列挙値を選択する</returns>
        public IEnumerable<SelectListItem> GetModelClassByGroupId()
        {
            // Passes the all-printer result where a group is expected, so the model list covers
            // every printer.
            return GetModelClassByGroup(PrinterGetter.GetAllPrinter());
        }

        /// <summary>
        /// タイプからプリンターモデルのグループすべて取得する
        /// </summary>
        /// <returns>列挙値を選択する</returns>
        /// <param name="group">プリンターグループのID</param>
        private IEnumerable<SelectListItem> GetModelClassByGroup(IPrinterGroup group)
        {
            // Session language for the placeholder label.
            var language = HttpContext.Current.ApplicationInstance.Session["language"];
            var modelTypelist = new List<SelectListItem>
                                                        {
                                                            new SelectListItem
                                                                {
                                                                    // Placeholder value "0" is what
                                                                    // PrinterListModel.ModelClass turns into ALLVALUE.
                                                                    Text =  (language == null? MvcApplication.GetText(null, "01080215"):MvcApplication.GetText(language.ToString(), "01080215"))
                                                                    , Value = "0"
                                                                }
                                                        };

            // Takes each printer's ModelClass property and drops duplicates with case-sensitive
            // string equality. Printers of models A, B and A give the choices A and B after the
            // placeholder, with text and value the same.
            modelTypelist.AddRange(group.GetPrinters().Select(printer => printer.GetBasicProperty("ModelClass"))
                                           .ToList().Distinct().Select(xxx => new SelectListItem
                                           {
                                               Text = xxx,
                                               Value = xxx
                                           }));
            // Never empty, since the placeholder is always present.
            return modelTypelist;
        }
       
        /// <summary>
        /// プリンタグループのid取得するすべてのモデルタイプ
        /// </summary>
        /// <returns>列挙値を選択する</returns>
        /// <param name="i">プリンターグループのID</param>
        public IEnumerable<SelectListItem> GetModelClassByGroupId(int i)
        {
            // Looks up a single group by id and lists only its printers' model classes.
            return GetModelClassByGroup(PrinterGroupGetter.GetPrinterGroup(i));
        }

        /// <summary>
        /// すべてのプリンタのリストを取得する
        /// </summary>
        /// <returns>集文字列</returns>
        /// <param name="modelClass">印刷装置のモデルのタイプ</param>
        /// <param name="status">状態</param>
        /// <param name="viewType">ビュイメージのタイプ</param>
        /// <param name="sortCondition">ソート条件</param>
        /// <exception cref="ArgumentNullException">入力パラメータが空の場合</exception>
        public string GetAllPrinterList(string modelClass, string status, string viewType, Dictionary<string, string> sortCondition)
        {
            // A null sortCondition is replaced so that the added keys have somewhere to go.
            if (sortCondition == null)
            {
                // The new dictionary exists only for this call.
                sortCondition = new Dictionary<string, string>();
            }

            // Dictionary.Add throws ArgumentException if the caller's dictionary already holds
            // ModelClass or StatusText. A passed-in dictionary is changed in place, so reusing it
            // for a second call fails.
            sortCondition.Add("ModelClass", modelClass);
            // Status filter, passed as given; "0" from the status placeholder is not converted
            // here.
            sortCondition.Add("StatusText", status);

            // The view type selects the aggregate, and "Table" is passed as the output form.
            return ExecuteAggregater.ExecuteAggregate(viewType, sortCondition, "Table");
        }


        /// <summary>
        /// 内容からグループ化された特定のプリンタのリストを取得する
        /// </summary>
        /// <returns>集文字列</returns>
        /// <param name="groupID">グループのID</param>
        /// <param name="modelClass">印刷装置のモデルのタイプ</param>
        /// <param name="status">状態</param>
        /// <param name="viewType">ビュイメージのタイプ</param>
        /// <param name="sortCondition">ソート条件</param>
        /// <exception cref="ArgumentNullException">入力パラメータが空の場合</exception>
        public string GetPrinterList(int groupID, string modelClass, string status, string viewType, Dictionary<string, string> sortCondition)
        {
            // Same null handling as GetAllPrinterList.
            if (sortCondition == null)
            {
                sortCondition = new Dictionary<string, string>();
            }

            sortCondition.Add("ModelClass", modelClass);
            sortCondition.Add("StatusText", status);
            // Group id 0, the placeholder value, becomes ALLVALUE. Any other id is written
            // invariantly, so 12 becomes "12".
            sortCondition.Add("GroupId", (0 == groupID ? SystemCode.ALLVALUE : groupID.ToString(CultureInfo.InvariantCulture)));

            // Same aggregate call as for all printers, with the group added to the conditions.
            return ExecuteAggregater.ExecuteAggregate(viewType, sortCondition, "Table");
        }

        /// <summary>
        /// プリンタ情報をすべて収集
        /// </summary>
        public void CollectionAllPrinterData()
        {
            // One instruction set that asks for a refresh of all printers.
            var instruction = new Dictionary<string, string>
                                  {
                                      {"PrinterType.OperationMode", "AllPrinter"},
                                      {"SeachMode.SearchSetting", "Refresh"}
                                  };

            // The instruction is keyed 1 in the outer map as the only entry.
            var list = new Dictionary<int, Dictionary<string, string>> { { 1, instruction } };

            // Hands the instructions to the collection component under the refresh-all name.
            ExecuteCollection.ExecuteCollection("CollectComponent.RefreshAll", list);
        }

        /// <summary>
        /// プリンターのIDに基づいた印刷削除機。
        /// </summary>
        /// <param name="printerID">プリンタのID</param>
        /// <exception cref="ArgumentNullException">入力パラメータが空の場合</exception>
        public void DeletePrinter(int printerID)
        {
            // Passes the id through unchanged.
            PrinterDeleter.DeletePrinter(printerID);
        }

        /// <summary>
        /// プリンターのIDで削除された印刷リスト。
        /// </summary>
        /// <param name="printerIDList">プリンターのIDリスト</param>
        /// <exception cref="ArgumentNullException">入力パラメータが空の場合</exception>
        public void DeletePrinterList(List<string> printerIDList)
        {
            // The ids are strings here, unlike DeletePrinter, and go to the list deleter as given.
            PrinterDeleterList.DeletePrinterList(printerIDList);
        }

        /// <summary>
        /// プリンタとログを削除します。
        /// </summary>
        /// <param name="printerList">プリンターのIDリスト</param>
        /// <param name="userFlag">ユーザーのフラグを削除する</param>
        /// <param name="printerFlag">プリンタのロゴを削除</param>
        /// <returns>結果</returns>
        /// <exception cref="ArgumentNullException">入力パラメータが空の場合</exception>
        public string DeletePrinterAndLog(List<string> printerList, string userFlag, string printerFlag)
        {
            // The flags are strings and are passed on uninterpreted. The result string comes
            // straight from the deleter.
            return PrinterDeleterList.DeletePrinterAndLog(printerList, userFlag, printerFlag);
        }

        /// <summary>
        /// Ajaxすべてのプリンタ情報のリストを取得します。
        /// </summary>
        /// <returns>結果</returns>
        /// <param name="viewCode">ビューコードのタイプ</param>
        public string AjaxGetPrinterList(string viewCode)
        {
            // The view code is forwarded unchanged, and the getter's string is returned as is.
            return PrinterGetter.AjaxGetPrinter(viewCode);
        }

        /// <summary>
        /// プリンタ情報をすべて収集
        /// </summary>
        /// <param name="filter">を指示する</param>
        public void AjaxCollectionAllPrinterData(Dictionary<string, string> filter)
        {
            // The filter dictionary is passed through unchanged.
            this.ExecuteCollection.ExecuteAjaxCollection(filter);
        }
        /// <summary>
        /// プリンタ状態をすべて取得します。
        /// </summary>
        /// <returns>結果が削除されるかどうかのフラグを設定する</returns>
        /// <param name="printerList">プリンターのIDリスト</param>
        /// <param name="joblogFlag">プリンタジョブログフラグを削除</param>
        public bool GetPrinterDeleteFlag(List<string> printerList, bool joblogFlag)
        {
            // Asks the list deleter whether the printers may be deleted, including the job-log
            // flag.
            return PrinterDeleterList.GetPrinterDeleteFlag(printerList, joblogFlag);
        }

#region リソースの解放
        /// <summary>
        /// リソースの解放
        /// </summary>
        public void Dispose()
        {
            // マネージリソースのクリーンアップ。
            base.Dispose();

            // Each imported component is checked for null because imports may not have been
            // filled. Each is disposed after the base class.
            if (this.PrinterGroupGetter != null)
            {
                this.PrinterGroupGetter.Dispose();
            }

            // Same null-guarded disposal for the printer getter.
            if (this.PrinterGetter != null)
            {
                this.PrinterGetter.Dispose();
            }

            // Disposes the aggregate executor if it was imported.
            if (this.ExecuteAggregater != null)
            {
                this.ExecuteAggregater.Dispose();
            }

            // Disposes the collection executor if it was imported.
            if (this.ExecuteCollection != null)
            {
                this.ExecuteCollection.Dispose();
            }

            // Disposes the single-printer deleter if it was imported.
            if (this.PrinterDeleter != null)
            {
                this.PrinterDeleter.Dispose();
            }

            // Disposes the list deleter last.
            if (this.PrinterDeleterList != null)
            {
                this.PrinterDeleterList.Dispose();
            }
        }
#endregion
    }
}
