namespace Ralmevex.Valronia.Gui.Controllers
{
    using System;
    using System.Collections.Generic;

    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;

    using Ralmevex.Valronia.Biz.Common.User;

    using Ralmevex.Valronia.Gui.Models;

    using Ralmevex.Valronia.Gui.Services.Interface;
    using Ralmevex.Valronia.Gui.Services.Printer;

    using IUserService = Ralmevex.Valronia.Gui.Services.Interface.IUserService;

    /// <summary>
    /// Login/out controller class
    /// </summary>
    [HandleError]
    public class AccountController : AbstractController
    {
        /// <summary>
        /// Gets or sets the Forms service
        /// </summary>
        public IFormsAuthenticationService FormsService { get; set; }

        /// <summary>
        /// Gets or sets the membership service
        /// </summary>
        public IMembershipService MembershipService { get; set; }

        /// <summary>
        /// Gets or sets the login service 
        /// </summary>
        public ILoginService LoginService { get; set; }

        /// <summary>
        /// Gets or sets the user service.
        /// </summary>
        public IUserService UserService { get; set; }

        /// <summary>
        /// Gets or sets the system setting.
        /// </summary>
        public IGetSystemSetting SystemSetting { get; set; }

        /// <summary>
        /// Gets or sets the option service.
        /// </summary>
        public IOptionService OptionService { get; set; }

        /// <summary>
        /// Releases unmanaged and optionally managed resources
        /// </summary>
        /// <param name="disposing">The flag to remove object</param>
        protected override void Dispose(bool disposing)
        {
            // The services are property-injected and may never have been set, so each one is
            // disposed only if present.
            if (this.LoginService != null)
            {
                this.LoginService.Dispose();
            }

            if (this.UserService != null)
            {
                this.UserService.Dispose();
            }
        }

        /// <summary>
        /// Logs the off.
        /// </summary>
        /// <returns>To index page not logged.</returns>
        public ActionResult LogOff()
        {
            // The login flag and permission are cleared first, so they are gone even if the logout
            // call below throws.
            this.Session["LogOnFlag"] = null;
            this.Session["permission"] = null;

            // If no IUser is in the session, userId stays -1 and the service logout is skipped.
            var user = SessionContent.GetProperty("User") as IUser;
            var userId = -1;
            if (user != null)
            {
                userId = user.GetUserID();
            }

            // Language and page language are read before CleanSession wipes the session, then
            // restored, so the next page keeps the user's language.
            var language = SessionContent.GetProperty("Language");
            var pageLanguage = SessionContent.GetProperty("pageLang");
            if (userId > -1)
            {
                this.UserService.LogOut(userId);
            }

            SessionContent.CleanSession();
            SessionContent.SetProperty("Language", language);
            SessionContent.SetProperty("pageLang", pageLanguage);

            return this.RedirectToAction("Top", "Account");
        }

        /// <summary>
        /// Logins the top.
        /// </summary>
        /// <returns>To Menu page logged.</returns>
        public ActionResult Top()
        {
            // The stored object is cast directly to IUser, so anything else stored under "User"
            // throws here. These two account names always go straight to the printer page.
            if (this.Session["User"] != null)
            {
                var userName = ((IUser)this.Session["User"]).GetUserName();
                if (userName == "spsvevaticadmin" || userName == "spsvmpsadmin")
                {
                    return this.RedirectToAction("PrintersMain", "Main");
                }
            }

            // A "showMainMenu" cookie of "false", in any case, also skips the top menu.
            var show = this.Request.Cookies["showMainMenu"];
            if (show != null && "false".Equals(show.Value, System.StringComparison.CurrentCultureIgnoreCase))
            {
                return this.RedirectToAction("PrintersMain", "Main");
            }

            return View();
        }

        public ActionResult ToTop()
        {
            return View("Top");
        }

        /// <summary>
        /// Websites the index.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="permission">The permission.</param>
        /// <returns>
        /// The result.
        /// </returns>
        public ActionResult Index(string url, string permission)
        {
            // The flag is cleared before the check, so a throwing ConfigDatabase call leaves null
            // rather than the previous result.
            SessionContent.SetProperty("dbSizeExceed", null);
            var checkExceedData = new Dictionary<string, string>();
            checkExceedData.Add("CheckDBSizeExceed", "true");
            // Session["language"] must already be set, or this line throws NullReferenceException.
            checkExceedData.Add("language", this.Session["language"].ToString());
            var dbSizeExceed = this.OptionService.ConfigDatabase(string.Empty, checkExceedData);
            SessionContent.SetProperty("dbSizeExceed", dbSizeExceed);
            SessionContent.SetProperty("LogOnFlag", null);

            // Permission and URL are stored only when non-empty, so empty values leave any earlier
            // session value in place.
            if (!string.IsNullOrEmpty(permission))
            {
                SessionContent.SetProperty("permission", permission);
            }

            if (!string.IsNullOrEmpty(url))
            {
                SessionContent.SetProperty("RedirectURL", url);
            }

            return View();
        }

        /// <summary>
        /// To Login, Logout and switch of language action
        /// </summary>
        /// <param name="model">The User Account model</param>
        /// <returns>Return to Home/Index</returns>
        [HttpPost]
        public ActionResult Index(AccountModel model)
        {
            ViewData["Message"] = "Welcome to valroNia!";

            var userName = model.UserName;
            var password = model.Password;
            this.Session["permission"] = null;
            // The login service is disposed when this block exits, including when an exception is
            // thrown.
            using (var loginService = this.LoginService)
            {
                // ValidateUser receives the password only after EncryptedPasswordData, and returns
                // null when the login fails.
                var user = LoginService.ValidateUser(userName, EncryptedPasswordData(password));
                if (user != null)
                {
                    SessionContent.SetProperty("LogOnFlag", true);
                    SessionContent.SetProperty("User", user);
                    // The session language is saved as the user's setting, so "language" must be
                    // present in the session.
                    this.SystemSetting.SetUserSettingNoSync(
                        user.GetUserID(), 
                        "language", 
                        SessionContent.GetProperty("language").ToString());
                }
                else
                {
                    // GetUser(2) is Guest. 2011/12/20
                    var guest = this.UserService.GetUserByUserName("Guest") ?? this.UserService.GetUser(2);
                    // A failed login still sets a session user, the Guest account, with LogOnFlag
                    // false so later code can tell it apart. Guest may be null if both lookups
                    // fail.
                    SessionContent.SetProperty("LogOnFlag", false);
                    SessionContent.SetProperty("User", guest);
                }

                // Both outcomes render the same view. Only LogOnFlag and User show which one
                // happened.
                return this.View("Index");
            }
        }
    }
}
