/*
 * Returns the default views for three error pages: a light box, a login error and a printer search
 * error.
 */
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public class ErrorController : Controller
    {
        public ActionResult LightBox()
        {
            return View();
        }

        public ActionResult LoginError()
        {
            return View();
        }


        public ActionResult PrinterSearchError()
        {
            return View();
        }
    }
}
