/*
 * Holds one user's access-control data for one printer: the user's identity fields, a string value
 * for each copy, print, scan and fax permission, and the roles and groups the user belongs to. It
 * also carries the full user and group lists for that printer. The class has no behaviour of its
 * own, so callers fill in the properties and read them back.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Models {
    public class UserAccessControlModel {
        public string PrinterID { get; set; }
        /// <summary>
        /// These lists hold every user and user group, kept next to the fields that describe the
        /// one selected user below.
        /// </summary>
        public List<Common.User.IUser> AllUserList { get; set; }
        public List<Common.User.IUserGroup> AllUserGroupList { get; set; }

        //Common
        public string UserID { get; set; }
        public string UserName { get; set; }
        public string PinID { get; set; }
        public string UserKind { get; set; }
        public string UserKindDisplay { get; set; }
        public string ParentGroup { get; set; }

        //Copy & Print Permissions
        public string Print { get; set; }
        public string ColorPrint { get; set; }
        public string PrintInMono { get; set; }
        public string Copy { get; set; }
        public string ColorCopy { get; set; }
        public string USBMemoryToPrint { get; set; }
        public string USBMemoryToColorPrint { get; set; }

        //Scan Permissions
        public string ScanToEmail { get; set; }
        public string ScanToNetworkPC { get; set; }
        public string ScanToUSBMemory { get; set; }

        //Fax Permissions
        public string FaxSend { get; set; }
        public string ScanToInternetFax { get; set; }
        public string ScanToFaxServer { get; set; }

        // User belong to roles
        public List<String> AssignedroleList { get; set; }

        // Local user belong to local usergroups
        public List<String> LocalusermemberList { get; set; }

        // User belong to active directory usergroups
        public List<String> UsermemberList { get; set; }
    }
}
