using System.Web;
using System.ServiceModel;
using System.Web.Mvc;
using System.Web.Security;
using System.Transactions;

using log4net;

using Ralmevex.Valronia.Gui.ParbolarSupportService;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services;
using Ralmevex.Valronia.Gui.Services.Device;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Exception;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Services.Configuration;
using Ralmevex.Valronia.Gui.Services.Common;

using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Common;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Scan;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Status;
using Ralmevex.Valronia.Biz.Common.Option;
using Ralmevex.Valronia.Biz.Common.Version;
using Ralmevex.Valronia.Biz.Common.Condition;
using Ralmevex.Valronia.Biz.Common.FileFolder;
using Ralmevex.Valronia.Biz.Common.SchedulePrint;
using Ralmevex.Valronia.Biz.Common.SchedulePrintCommon;
using Ralmevex.Valronia.Biz.Common.Server;
using Ralmevex.Valronia.Biz.Common.Exception;
using Ralmevex.Valronia.Biz.Common.UIControl;
using Ralmevex.Valronia.Biz.Common.Syncronize;
using Ralmevex.Valronia.Biz.Common.Tool.DataAccess;


namespace Ralmevex.Valronia.Gui.Controllers
{
    /// <summary>
    /// Parbolar Supports　にて使うジョブファイルを印刷するコントローラー
    /// </summary>
    public class ServiceController : AbstractController
    {

    }
}
