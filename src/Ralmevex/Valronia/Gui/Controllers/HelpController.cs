/*
 * Serves the version information page. Version puts the edition and the Version and ServerID
 * system settings into TempData for the view to read. SystemSetting is set through its public
 * property.
 */
using System;
using System.Web.Mvc;


using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;

using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Controllers
{
    /// <summary>
    /// ヘルプ画面のページ制御を行うクラス
    /// </summary>
    public class HelpController : AbstractController
    {
        /// <summary>
        /// オプションサービス
        /// </summary>
        public IOptionService OptionService { get; set; }

        public IGetSystemSetting SystemSetting { get; set; }

        /// <summary>
        /// バージョン情報
        /// </summary>
        public ActionResult Version()
        {
            // TempData keeps these values until they are read, so the rendered view can pick them
            // up.
            TempData["edition"] = MvcApplication.GetEdition();
            TempData["version"] = SystemSetting.GetSystemSetting("Version");
            TempData["serverid"] = SystemSetting.GetSystemSetting("ServerID");
            return View();
        }
    }
}
