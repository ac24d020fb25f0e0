/*
 * Wraps the current request's ASP.NET session with static read, write and clear helpers. Each
 * write also goes to an ISessionSetting through SetPropertyValue.
 */
using System.ComponentModel.Composition;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    public class SessionContent : CommonService
    {
        [Import]
        public ISessionSetting SessionSetting { get; set; }

        public static object GetProperty(string key)
        {
            return HttpContext.Current.Session[key];
        }

        public static void SetProperty(string key, object value)
        {
            HttpContext.Current.Session[key] = value;
            var service = new SessionContent();
            // A new instance is made for each write, and its SessionSetting is disposed by the
            // using block right after the single call, so nothing is held between writes.
            using (var dao = service.SessionSetting)
            {
                dao.SetPropertyValue(key, value);
            }
        }

        public static void CleanSession()
        {
            HttpContext.Current.Session.RemoveAll();
        }

        /// <summary>
        /// Marked new, this Dispose hides the base one and runs only when called through a
        /// SessionContent-typed reference.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            if (SessionSetting != null)
            {
                SessionSetting.Dispose();
            }
        }
    }
}
