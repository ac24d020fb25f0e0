/*
 * Runs the web application's lifecycle. At start it registers routes and installs
 * GuiControllerFactory; for each session it stores the default language, and when the session ends
 * it destroys the server-side session record. It also serves shared lookups: language packages
 * cached by language code, the screen permission document, and the edition read from the
 * permission file named in SystemConfig.xml. Every default-language decision goes through
 * GetDefaultLanguage, whose result always begins with LanguagePrefix, and Session_Start relies on
 * that when it cuts the prefix off. All XML is loaded through LoadXml relative to the application
 * root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml;
using Ralmevex.Valronia.Gui.Services.Language;
using Ralmevex.Valronia.Gui.Services.Printer;

namespace Ralmevex.Valronia.Gui
{
    /// <summary>
    /// Web GUI のアプリケーション（Global.asax）
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        private const string DefaultLanguage = "GUI.Lang.EN";

        private const string LanguagePrefix = "GUI.Lang.";

        // 言語コード → 言語パッケージ
        private static readonly Dictionary<string, GuiLanguagePackage> languagePackages = new Dictionary<string, GuiLanguagePackage>();

        /// <summary>
        /// Loaded on the first call to GetPermissionDocument and kept for the life of the
        /// application domain, so later edits to the file are not seen.
        /// </summary>
        private static XmlDocument permissionDocument;

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // Registered before Default so the bare root URL goes to Account/Top. Default sets no
            // controller default, so other URLs must name one.
            routes.MapRoute("Top", string.Empty, new { controller = "Account", action = "Top" });
            // The agent posts to /AgentData/.
            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
            ControllerBuilder.Current.SetControllerFactory(new GuiControllerFactory());
        }

        protected void Session_Start()
        {
            string language = GetDefaultLanguage();
            SessionContent.SetProperty("language", language);
            // The cut cannot fail because GetDefaultLanguage always returns a value starting with
            // the prefix; for example GUI.Lang.EN becomes en.
            SessionContent.SetProperty("pageLang", language.Substring(LanguagePrefix.Length).ToLower());
        }

        protected void Session_End()
        {
            // Any exception from DestroySession is discarded, so ending a session never raises.
            try
            {
                using (var userService = new Services.Interface.UserService())
                {
                    userService.DestroySession(this.Session.SessionID);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 言語パッケージのテキスト（lang が null なら既定の言語）
        /// </summary>
        public static string GetText(object lang, string code)
        {
            string language = lang == null ? GetDefaultLanguage() : lang.ToString();
            GuiLanguagePackage package;
            // The lock guards only the check-and-add, so each language code gets one package for
            // the process; GetValue runs outside it.
            lock (languagePackages)
            {
                if (!languagePackages.TryGetValue(language, out package))
                {
                    package = new GuiLanguagePackage(language);
                    languagePackages.Add(language, package);
                }
            }
            return package.GetValue(code);
        }

        /// <summary>
        /// セッションの言語を既定の言語にして、その言語パッケージを読み込む
        /// </summary>
        public static void InitLanguagePackage()
        {
            string language = GetDefaultLanguage();
            HttpContext.Current.Session["language"] = language;
            // Called with an empty code only to create and cache the package; the returned text is
            // discarded.
            GetText(language, string.Empty);
        }

        /// <summary>
        /// システム設定 language、なければ SystemConfig.xml の DefaultLanguage、なければ英語
        /// </summary>
        public static string GetDefaultLanguage()
        {
            using (var setting = new Services.User.SystemSetting())
            {
                var language = setting.GetSystemSetting("language") as string;
                // A setting that is empty, is not a string, or lacks the prefix falls through to
                // SystemConfig.xml.
                if (!string.IsNullOrEmpty(language) && language.StartsWith(LanguagePrefix))
                {
                    return language;
                }
            }

            XmlElement node = LoadXml(Path.Combine("xml", "SystemConfig.xml")).SelectSingleNode("/GaiaSystemConfig/Property[@name='DefaultLanguage']") as XmlElement;
            // The attribute is trimmed before both the check and the return, so surrounding spaces
            // in the file are ignored.
            if (node != null && node.GetAttribute("value").Trim().StartsWith(LanguagePrefix))
            {
                return node.GetAttribute("value").Trim();
            }
            return DefaultLanguage;
        }

        /// <summary>
        /// 画面の権限定義 xml\GuiPermission.xml（GaiaPage/Controller/Action、TopPage/sub/item）
        /// </summary>
        public static XmlDocument GetPermissionDocument()
        {
            if (permissionDocument == null)
            {
                permissionDocument = LoadXml(Path.Combine("xml", "GuiPermission.xml"));
            }
            return permissionDocument;
        }

        /// <summary>
        /// エディション（SystemConfig.xml の SystemMonitor.Service.Permission.Xml が指すファイルの Permission@edition）
        /// </summary>
        public static string GetEdition()
        {
            XmlElement property = LoadXml(Path.Combine("xml", "SystemConfig.xml")).SelectSingleNode("/GaiaSystemConfig/Property[@name='SystemMonitor.Service.Permission.Xml']") as XmlElement;
            if (property == null)
            {
                return string.Empty;
            }
            // Backslashes in the configured path become the platform separator. A missing
            // property, or no Permission element with an edition attribute, gives an empty string.
            XmlElement permission = LoadXml(property.GetAttribute("value").Replace('\\', Path.DirectorySeparatorChar)).SelectSingleNode("//Service/Permission[@edition]") as XmlElement;
            return permission == null ? string.Empty : permission.GetAttribute("edition");
        }

        private static XmlDocument LoadXml(string relativePath)
        {
            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched.
            doc.XmlResolver = null;
            doc.Load(Path.Combine(HttpRuntime.AppDomainAppPath, relativePath));
            return doc;
        }
    }
}
