/*
 * Serves the Tool index page by returning its default view unchanged.
 */
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public class ToolController : AbstractController
    {
        // GET: /Tool/
        public ActionResult Index()
        {
            return View();
        }
    }
}
