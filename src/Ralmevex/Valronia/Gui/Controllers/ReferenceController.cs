/*
 * Returns the default view for the printer list function page.
 */
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public class ReferenceController : Controller
    {
        public ActionResult PrinterListFunction()
        {
            return View();
        }
    }
}
