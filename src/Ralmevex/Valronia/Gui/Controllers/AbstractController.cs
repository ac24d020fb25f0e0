/*
 * Serves as a base for MVC controllers. It provides INI-file helpers, sends exceptions to a shared
 * error page, and hides page elements according to an XML permission document. It also has a
 * reversible byte-pair encoding for password strings. GetCurrentPagePermission reads the document
 * from MvcApplication and uses GetUserType to turn each element's permission attribute into a
 * UserType, which it compares with the current user's. The encode and decode methods only
 * round-trip when both run with the same Encoding.Default.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Gui.Models;
using System.Web;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public abstract class AbstractController : Controller
    {
        // kernel32's INI calls, through the managed stand-in (no kernel32 on Linux)
        public static long WritePrivateProfileString(string section , string key , string val , string filePath ) { return Kernel32Ini.PrivateProfile.WritePrivateProfileString(section, key, val, filePath); }
        public static int GetPrivateProfileString(string section , string key , string def , StringBuilder retVal , int size , string filePath ) { return Kernel32Ini.PrivateProfile.GetPrivateProfileString(section, key, def, retVal, size, filePath); }

        /// <summary>
        /// Renders the named view as the result of the current request; no HTTP redirect is sent,
        /// so the browser stays on the current URL.
        /// </summary>
        public ActionResult Redirect(string pageName)
        {
            return View(pageName);
        }

        protected override void OnException(ExceptionContext filterContext)
        {
            //// エラー情報をセッションに保存
            Exception ex = filterContext.Exception;
            // The exception goes into session state so the error page can read it after the
            // transfer; passing true keeps the query string and form collection.
            Session["Error"] = ex;

            // エラーページを表示
            Server.Transfer("/Views/Shared/Error.aspx", true);
        }

        private UserType GetUserType(string permission)
        {
            switch (permission)
            {
                case "admin":
                    return UserType.SuperAdmin;
                case "user":
                    return UserType.GroupAdmin;
                case "guest":
                    return UserType.Guest;
            }
            // Any other permission text, including an empty or missing attribute, falls back to
            // Guest.
            return UserType.Guest;
        }

        private string GetCurrentPagePermission(string controllerName, string actionName, IUser currentUser)
        {
            UserType currentUserType = currentUser.GetUserType();
            string hidenElements = string.Empty;

            XmlDocument xmldoc = MvcApplication.GetPermissionDocument();
            XmlNode xmlnode = xmldoc.SelectSingleNode(@"/GaiaPage/Controller[@id='" + controllerName + @"']/Action[@id='" + actionName + @"']");
            if (xmlnode != null)
            {
                foreach (XmlNode erea in xmlnode.ChildNodes)
                {
                    if (erea.Attributes != null)
                    {
                        string tag = erea.Name.ToLower();
                        string id = erea.Attributes["id"] == null ? string.Empty : erea.Attributes["id"].Value;
                        string permission = erea.Attributes["permission"] == null ? string.Empty : erea.Attributes["permission"].Value;
                        bool isavailable = !(erea.Attributes["available"] != null && "false".Equals(erea.Attributes["available"].Value, StringComparison.CurrentCultureIgnoreCase));

                        if (!string.IsNullOrEmpty(id))
                        {
                            UserType userType = GetUserType(permission);
                            // An element is hidden when the numeric value of its required UserType
                            // is below the current user's, or when it has available="false" in any
                            // letter case. Elements without an id are never listed.
                            if ((int)userType < (int)currentUserType || !isavailable)
                            {
                                // Builds a selector-style list: child elements <button id="save">
                                // and <div id="panel"> give "button[id=save],div[id=panel]," and
                                // the trailing comma is then cut. An unmatched controller or
                                // action yields an empty string.
                                hidenElements += tag + @"[id=" + id + @"],";
                            }
                        }
                    }
                }
            }
            if (hidenElements.EndsWith(","))
            {
                hidenElements = hidenElements.Substring(0, hidenElements.Length - 1);
            }
            return hidenElements;
        }

        public static string EncryptedPasswordData(string szString)
        {
            if (string.IsNullOrEmpty(szString))
            {
                return string.Empty;
            }
            szString = szString.Trim();
            var baData = Encoding.Default.GetBytes(szString);
            // The output holds two bytes per input byte: a random key byte, then the input byte
            // XORed with that key.
            var iBuff = new byte[baData.Length * 2];

            using (var randomGenerator = new RNGCryptoServiceProvider())
            {
                var randomByte = new byte[1];
                for (int i = 0, j = 0; i < baData.Length; i++)
                {
                    do
                    {
                        randomGenerator.GetBytes(randomByte);
                    } while (randomByte[0] == 0 || randomByte[0] == 255);
                    iBuff[j] = randomByte[0];

                    iBuff[j + 1] = (byte)((int)(iBuff[j]) ^ (int)(baData[i]));
                    if (iBuff[j + 1].Equals(0))
                    {
                        // A zero XOR means the key equalled the data byte. Decrementing i cancels
                        // the loop's increment and j is not advanced, so the same byte is retried
                        // with a fresh key. Example: data 0x41 with key 0x13 stores the pair 0x13,
                        // 0x52.
                        i--;
                        continue;
                    }
                    j += 2;
                }
            }
            return Convert.ToBase64String(iBuff);
        }
        public static string DecryptedPasswordData(string szString)
        {
            if (string.IsNullOrEmpty(szString))
            {
                return string.Empty;
            }
            var iBuff = Convert.FromBase64String(szString);
            var baPassword = new byte[iBuff.Length / 2];
            // Each odd index is XORed with the byte before it: 0x13 ^ 0x52 gives back 0x41. With
            // an odd-length buffer, the last byte is ignored.
            for (int i = 0, j = 0; i < iBuff.Length; i++)
            {
                if (i % 2 != 0)
                {
                    baPassword[j++] = (byte)((int)(iBuff[i - 1]) ^ (int)(iBuff[i]));
                }
            }
            return Encoding.Default.GetString(baPassword);
        }
       
    }
}
