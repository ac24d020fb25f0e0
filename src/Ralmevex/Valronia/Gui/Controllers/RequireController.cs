/*
 * Serves a set of configuration and setup pages, most of which only render their view after
 * recording where the user came from. The shared state is the session "referrer" entry:
 * SetReferrer writes it from the request's referrer header, and ReturnPage later reads it, clears
 * it and redirects there, so a page opened through one of the recording actions can send the user
 * back. Actions that take a name pass it to the view through TempData, with a null or empty name
 * turned into an empty string.
 */
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.SessionState;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public class RequireController : AbstractController
    {
        /// <summary>
        /// Runs before every action in this controller, so each rendered view can read the
        /// "function" TempData entry.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            TempData["function"] = "function";
        }


        public ActionResult ADSearch()
        {
            SetReferrer();
            return View();
        }


        public ActionResult ServerConfig()
        {
            SetReferrer();
            return View();
        }

        /// <summary>
        /// Unlike most actions here it does not record a referrer, so a later ReturnPage goes to
        /// whatever page the session last stored.
        /// </summary>
        public ActionResult LinkView(string viewId)
        {
            TempData["viewId"] = viewId;
            return View();
        }
        [HttpGet]
        public ActionResult PrinterGroupEdit()
        {
 
            return View();
        }

        [HttpGet]
        public ActionResult PrinterGroup(string from)
        {
            SetReferrer();

            return View();
        }

        public ActionResult SendMail()
        {
            SetReferrer();
            return View();
        }

        public ActionResult PrintView(string actionName)
        {
            SetReferrer();
            // A null or empty name becomes string.Empty so the view always reads a non-null
            // TempData value.
            if (string.IsNullOrEmpty(actionName))
            {
                actionName = string.Empty;
            }
            TempData["actionName"] = actionName;
            return View();
        }
        /// <summary>
        /// discovery
        /// </summary>
        /// <param name="actionName"></param>
        /// <returns></returns>
        public ActionResult Discovery(string actionName)
        {
            SetReferrer();
            if (string.IsNullOrEmpty(actionName))
            {
                actionName = string.Empty;
            }
            TempData["actionName"] = actionName;
            return View();
        }
       
        public ActionResult SetupView(string actionName)
        {
            SetReferrer();
            if(string.IsNullOrEmpty(actionName))
            {
                actionName = string.Empty;
            }
            TempData["actionName"] = actionName;
            return View();
        }
        public ActionResult MailTemplate(string templateName)
        {
            SetReferrer();
            if (string.IsNullOrEmpty(templateName))
            {
                templateName = string.Empty;
            }
            TempData["TemplateName"] = templateName;
            return View();
        }
        public ActionResult ReportColumn()
        {
            SetReferrer();
            return View();
        }
        public ActionResult OtherSetting()
        {
            SetReferrer();
            return View();
        }

        /// <summary>
        /// Does nothing when no referrer is stored; otherwise the value is copied to a local before
        /// the session entry is cleared, so the redirect still has its target and a second call
        /// does nothing.
        /// </summary>
        public void ReturnPage()
        {
            var referrerValue = SessionContent.GetProperty("referrer");
            if (referrerValue == null)
            {
                return;
            }
            var referrer = referrerValue.ToString();
            CleanReferrer();
            Response.Redirect(referrer);
        }

        public ActionResult AddInformation()
        {
            return View();
        }

        private void CleanReferrer()
        {
            SessionContent.SetProperty("referrer", null);
        }

        /// <summary>
        /// When the request carries no referrer header, the value stored earlier is left in place
        /// rather than overwritten.
        /// </summary>
        private void SetReferrer()
        {
            if (Request.UrlReferrer != null)
            {
                SessionContent.SetProperty("referrer", Request.UrlReferrer.ToString());
            }
        }
    }
}
