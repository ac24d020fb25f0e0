/*
 * Carries the state of a per-user access-control form for one printer: user and group lists,
 * lookup tables keyed by integer, the selected user's identity fields, and one string setting per
 * device function such as print, copy, scan and fax. Every member is an auto-property with no
 * initializer, so reference-type members start as null and InputUserFlag starts as false.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.User;

namespace Ralmevex.Valronia.Gui.Models
{
    public class UserAccessControlModel
    {
        public string PrinterID { get; set; }

        public List<IUser> AllUserList { get; set; }

        public List<IUserGroup> AllUserGroupList { get; set; }

        /// <summary>
        /// SelectListItem comes from System.Web.Mvc and is the item type that MVC dropdown helpers
        /// render.
        /// </summary>
        public IEnumerable<SelectListItem> AllUserListItems { get; set; }

        public Dictionary<int, string> UserPinList { get; set; }

        public Dictionary<int, string> UserGroupNameList { get; set; }

        public string UserID { get; set; }

        public string UserName { get; set; }

        public string UserKind { get; set; }

        public string ObjectType { get; set; }

        public string PinID { get; set; }

        public string AuthKey { get; set; }

        public string InputUserName { get; set; }
        public bool InputUserFlag { get; set; }

        public string PrintFlag { get; set; }

        public string ParentGroup { get; set; }

        public List<string> UserFromLog { get; set; }

        public string SelectUserFlag { get; set; }

        public List<string> ComputerName { get; set; }

        public List<string> FileResult { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Each function setting is a string rather than a bool, so the values it accepts are
        /// decided by the code that fills it.
        /// </summary>
        public string Print { get; set; }
        public string ColorPrint { get; set; }
        public string PrintInMono { get; set; }
        public string Copy { get; set; }
        public string ColorCopy { get; set; }
        public string USBMemoryToPrint { get; set; }
        public string USBMemoryToColorPrint { get; set; }
        public string ScanToEmail { get; set; }
        public string ScanToNetworkPC { get; set; }
        public string ScanToUSBMemory { get; set; }
        public string FaxSend { get; set; }
        public string ScanToInternetFax { get; set; }
        public string ScanToFaxServer { get; set; }

        public List<string> AssignedroleList { get; set; }

        public List<string> LocalusermemberList { get; set; }

        public List<string> UsermemberList { get; set; }

        /// <summary>
        /// Rectangular two-dimensional arrays whose sizes are fixed by whichever code allocates
        /// them.
        /// </summary>
        public string[,] AllUserArray { get; set; }

        public string[,] AllUserFromLogArray { get; set; }

        public string[] strSplitSign { get; set; }

    }
}
