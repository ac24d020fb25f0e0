/*
 * Serves the main navigation pages of the GUI, mostly by returning the view named after the
 * action, sometimes after putting a title or user name into TempData for that view. SetLanguage
 * stores the chosen UI language in the session, the user's settings and system settings, then
 * redirects back. GetPermission walks a three-level menu permission document from MvcApplication
 * and builds a comma-separated list of menu ids, using GetUserType to turn each permission
 * attribute into a UserType. UserService and SystemSetting are set from outside, and SetLanguage
 * needs SystemSetting to be non-null.
 */
using System;
using System.Web;
using System.Web.Compilation;
using System.Web.Mvc;
using System.Xml;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer;

namespace Ralmevex.Valronia.Gui.Controllers
{
    /// <summary>
    ///这个Controller很屌，几乎所有的链接都是通过它进行跳转的
    /// </summary>
    public class MainController : AbstractController
    {
        public IUserService UserService { get; set; }
        /// <summary>
        /// No fallback instance is created in this controller, so this property must be assigned
        /// before SetLanguage runs.
        /// </summary>
        public IGetSystemSetting SystemSetting { get; set; }
        [HttpPost]
        public ActionResult MyView(MyModel model, string returnUrl)
        {
            // TempData keeps the value across the redirect, so the About page can read it on the
            // following request.
            TempData["MyValue"] = model.MyValue;
            return Redirect("/Home/About");
        }



        //correspondent to page /Main/LinkList
        public ActionResult LinkList(string title)
        {
            // TempData holds the title until it is read, which lets the view get it without a
            // model.
            TempData["title"] = title;
            return View();
        }


        //Page: PrintersMain.cshtml  /Main/PrintersMain
        public ActionResult PrintersMain()
        {
            return View();
        }
       
        //Page: ServicesMain.cshtml  /Main/ServicesMain
        public ActionResult ServicesMain()
        {
            return View();
        }
        //Page: ReportsMain.cshtml  /Main/ReportsMain
        public ActionResult ReportsMain()
        {
            return View();
        }
        //Page: OptionsMain.cshtml  /Main/OptionsMain
        public ActionResult OptionsMain()
        {
            return View();
        }
        //Page: HelpMain.cshtml  /Main/HelpMain
        public ActionResult HelpMain()
        {
            return View();
        }
        //Page: WelCome.cshtml  /Main/WelCome
        public ActionResult WelCome()
        {
            return View();
        }

        //Page: ReportsShow.cshtml  Main/ReportsShow
        [HttpGet]
        public ActionResult ReportsShow()
        {
            return View();
        }
        //Page: NoticeSettings   /Main/NoticeSettings        
        [HttpGet]
        public ActionResult NoticeSettings()
        {
            return View();
        }

        //Page: EnvironmentSetting  /Main/EnvironmentSetting
        [HttpGet]
        public ActionResult EnvironmentSetting()
        {
            // Requires a user in the session: a missing entry casts to null and GetUserName throws
            // NullReferenceException, and an object that is not an IUser throws
            // InvalidCastException.
            TempData["userName"] = ((IUser)Session["User"]).GetUserName();
            return View();
        }

        public ActionResult Error()
        {
            return View("Error");
        }

        public ActionResult HeaderBar(string title)
        {
            TempData["title"] = title;
            return View();
        }
        [HttpGet]
        public ContentResult Dummy()
        {
            // The payload is only an empty string, so the response body is the two characters ""
            // served as JSON.
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            return new ContentResult
            {
                Content = serializer.Serialize(""),
                ContentType = "application/json",
            };
        }


        public void SetLanguage()
        {
            // Both lang and url must be in the query string, since a missing one throws
            // NullReferenceException at ToString; the code is lower-cased, so "JP" and "jp" match
            // the same case.
            string lang = Request.QueryString["lang"].ToString().ToLower();
            string language = "GUI.Lang.EN";
            string url = Request.QueryString["url"].ToString();
            // Unknown codes leave the English default. Example: lang=zh gives language
            // "GUI.Lang.EN", while pageLang below still stores "zh".
            switch (lang)
            {
                case "jp":
                    language = "GUI.Lang.JP";
                    break;
                case "en":
                    language = "GUI.Lang.EN";
                    break;
                case "de":
                    language = "GUI.Lang.DE";
                    break;
                case "fr":
                    language = "GUI.Lang.FR";
                    break;
                case "it":
                    language = "GUI.Lang.IT";
                    break;
                case "es":
                    language = "GUI.Lang.ES";
                    break;
                case "pt_br":
                    language = "GUI.Lang.PT_BR";
                    break;
                case "pl":
                    language = "GUI.Lang.PL";
                    break;
                case "ko":
                    language = "GUI.Lang.KO";
                    break;


            }
           
            User u = System.Web.HttpContext.Current.Session["User"] as User; // your user object
            SessionContent.SetProperty("language", language); // session stuff
            SessionContent.SetProperty("pageLang", lang);
            // Only a logged-in user gets a per-user setting; the session and system settings are
            // written in every case.
            if (u != null)
            {
                SystemSetting.SetUserSettingNoSync(u.GetUserID(), "language", language); // set what is in DB       
            }
            SystemSetting.SetSystemSetting("pageLang", lang);
            SystemSetting.SetSystemSetting("language", language);
            // Only local URLs are followed; anything else, such as an absolute URL to another
            // host, leads to the site root.
            Response.Redirect(Url.IsLocalUrl(url) ? url : "/");
        }
        /// <summary>
        /// Collects ids whose GetUserType(permission) compares less than the user's type. A
        /// top-level or sub menu that passes contributes only its own id and its children are not
        /// examined; only a failing node has its children checked. Top and sub menus are read
        /// without null checks, so they must carry a permission attribute, and an id when they
        /// pass, while items without an id are skipped and items without a permission count as
        /// guest.
        /// </summary>
        private string GetPermission(IUser user)
        {
            UserType type = user.GetUserType();
            string userPermission = string.Empty;
            XmlDocument doc = MvcApplication.GetPermissionDocument();
            foreach (XmlNode topLevelMenu in doc.GetElementsByTagName("TopPage"))
            {
                if (topLevelMenu.Attributes != null)
                {
                    if (GetUserType(topLevelMenu.Attributes["permission"].Value) < type)
                    {
                        userPermission += topLevelMenu.Attributes["id"].Value + ",";
                    }
                    else
                    {
                        foreach (XmlNode subMenu in topLevelMenu.ChildNodes)
                        {
                            if (subMenu.Attributes != null)
                            {
                                if (GetUserType(subMenu.Attributes["permission"].Value) < type)
                                {
                                    userPermission += subMenu.Attributes["id"].Value + ",";
                                }
                                else
                                {
                                    foreach (XmlNode item in subMenu.ChildNodes)
                                    {
                                        if (item.Attributes != null)
                                        {
                                            string id = item.Attributes["id"] == null
                                                            ? string.Empty
                                                            : item.Attributes["id"].Value;

                                            string permission = item.Attributes["permission"] == null
                                                                    ? string.Empty
                                                                    : item.Attributes["permission"].Value;

                                            if (!string.IsNullOrEmpty(id) && GetUserType(permission) < type)
                                            {
                                                userPermission += id + ",";
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Example: ids "A," and "B," give "A,B,", trimmed to "A,B"; when nothing matches the
            // result is "".
            if (userPermission.EndsWith(","))
            {
                userPermission = userPermission.Substring(0, userPermission.Length - 1);
            }
            return userPermission;
        }

        /// <summary>
        /// Case-sensitive: "Admin" or an empty string falls through to Guest, the same as "guest".
        /// </summary>
        private UserType GetUserType(string permission)
        {
            switch (permission)
            {
                case "admin":
                    return UserType.Admin;
                case "user":
                    return UserType.Normal;
                case "guest":
                    return UserType.Guest;

            }
            return UserType.Guest;
        }
    }
}
