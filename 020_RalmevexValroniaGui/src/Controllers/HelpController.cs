using System;
using System.Web.Mvc;

using log4net;

using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Form;
using Ralmevex.Valronia.Biz.Common.Version;
using Ralmevex.Valronia.Biz.Common.Option;
using Ralmevex.Valronia.Biz.Common.Exception;
using Ralmevex.Valronia.Biz.Common.Common;
using Ralmevex.Valronia.Biz.Common.Restriction;

using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Services.Configuration;
using Ralmevex.Valronia.Gui.Services.Common;
using Ralmevex.Valronia.Gui.Services.Parbolar;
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
            TempData["edition"] = MvcApplication.GetEdition();
            TempData["version"] = SystemSetting.GetSystemSetting("Version");
            TempData["serverid"] = SystemSetting.GetSystemSetting("ServerID");
            return View();
        }
    }
}
