/*
 * Serves debug pages for the access-control server. AccessControlDebug fills a
 * DebugAcessControlMode with printer, printer group, user and user group choices from the
 * services, plus a fixed list of method names. The page then posts a chosen method and input text
 * to GetDebugData. GetDebugData passes the text through an XML load where it can, sends both
 * values to PrinterAccessController and returns its message as the response body. The four
 * services are set through public properties and released in Dispose.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public class DebugController : AbstractController
    {
        /// <summary>
        /// プリンターアクセス制御推奨設定値取得機能処理
        /// </summary>
        public IPrinterAccessController PrinterAccessController { get; set; }

        /// <summary>
        /// プリンタ情報編集インターフェース
        /// </summary>
        public IEditPrinterInfoService EditPrinterInfoService { get; set; }

        /// <summary>
        /// プリンターグループ操作インターフェース
        /// </summary>
        public IPrinterGroupService PrinterGroupService { get; set; }

        /// <summary>
        /// ユーザ情報操作インターフェース
        /// </summary>
        public IUserService UserService { get; set; }

        /// <summary>
        /// Each non-null service is cast to IDisposable and disposed, so every implementation
        /// assigned here must implement IDisposable or the cast throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (PrinterAccessController != null)
            {
                ((IDisposable)PrinterAccessController).Dispose();
            }
            if (EditPrinterInfoService != null)
            {
                ((IDisposable)EditPrinterInfoService).Dispose();
            }
            if (PrinterGroupService != null)
            {
                ((IDisposable)PrinterGroupService).Dispose();
            }
            if (UserService != null)
            {
                ((IDisposable)UserService).Dispose();
            }
        }

        /// <summary>
        /// メインメニュー
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            return View();
        }

        #region アクセス制御サーバー用デバックページ
        /// <summary>
        /// アクセス制御サーバー用デバックページ
        /// </summary>
        /// <returns></returns>
        public ActionResult AccessControlDebug()
        {
            // These names are offered as-is for selection; the chosen one is later sent unchanged
            // as the Method entry.
            var actionNames = new List<string>
                                  {
                                      "SetRestriction",
                                      "GetRestriction",
                                      "AccessControl",
                                      "Syncronize",
                                      "CompareRestriction",
                                      "GetUserGroupLimitPriority",
                                      "SetUserGroupLimitPriority",
                                      "GetUserProperty",
                                      "SetUserProperty",
                                      "GetUserGroupProperty",
                                      "SetUserGroupProperty",
                                      "SyncronizeUser"};
            var model = new DebugAcessControlMode();
            model.PrinterID = EditPrinterInfoService.GetSelectPrinterID();
            model.PrinterGroupID = PrinterGroupService.PrinterGroupIDListItemView();
            model.UserID = UserService.GetSelectUserID();
            model.UserGroupID = UserService.GetSelectUserGroupID();
            // Value and Text are the same string. The Select is lazy and is only enumerated when
            // the view renders the list.
            model.Method = actionNames.Select(M => new SelectListItem { Value = M, Text = M });
            return View(model);
        }

        /// <summary>
        /// アクセス制御サーバー用デバック
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public string GetDebugData(DebugAcessControlMode model)
        {
            var input = new Dictionary<string, string>();
            var doc = new XmlDocument();
            // Turning off the resolver and prohibiting DTDs means input carrying a DTD throws
            // during the load and falls through to the raw-text branch.
            doc.XmlResolver = null;
            try
            {
                //XMLファイルか判定する
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                // The string overload of XmlReader.Create treats InputText as a URI to read from.
                // On success, the loaded document's InnerXml replaces the text.
                using (var reader = XmlReader.Create(model.InputText, settings))
                {
                    doc.Load(reader);
                }
                input["InputText"] = doc.InnerXml;
            }
            catch
            {
                // Any failure to read or parse the input sends the original text unchanged.
                input["InputText"] = model.InputText;
            }
            input["Method"] = model.MethodSelected;

            // The dictionary always holds exactly the InputText and Method keys when it reaches
            // the access controller.
            return PrinterAccessController.GetDebugAcessControlMessage(input);
        }            
        #endregion
    }
}
