using System.Web;
using System.ServiceModel;
using System.Web.Mvc;
using System.Web.Security;
using System.Transactions;


using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;

using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;


namespace Ralmevex.Valronia.Gui.Controllers
{
    /// <summary>
    /// Parbolar Supports　にて使うジョブファイルを印刷するコントローラー
    /// </summary>
    public class ServiceController : AbstractController
    {

    }
}
