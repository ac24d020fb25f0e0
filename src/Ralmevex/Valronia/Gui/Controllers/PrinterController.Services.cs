/*
 * Holds the service properties of PrinterController. GuiControllerFactory fills each writable one
 * that is still null when its type is a key in its map. The two constants give the user id used
 * when nobody is logged on and the default printer-list refresh interval of 300 seconds.
 */
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        /// <summary>
        /// ログオンしていない時のユーザID
        /// </summary>
        private const int DEFAULTUSERID = 100;

        /// <summary>
        /// プリンタ一覧の既定の更新間隔（秒）
        /// </summary>
        private const int RESEARCHTIMER = 300;

        public IPrinterListService PrinterListService { get; set; }

        public IUserService UserService { get; set; }

        public IGetSystemSetting SystemSetting { get; set; }

        public IAddPrinterToGroupService AddPrinterToGroupService { get; set; }

        public IOptionService OptionService { get; set; }

        public IPrinterMapService MapService { get; set; }

        public ICustomizeService CustomizeService { get; set; }

        public IJobAccountEdit JobAccountEdit { get; set; }
    }
}
