/*
 * Converts a user's per-printer access-control record between the GUI and Biz model types. Both
 * methods fill a new object through one initializer that assigns twenty-four properties one to
 * one. These are the identity properties such as PrinterID, UserID, UserKind, ParentGroup and
 * PinID, the per-function print, copy, scan, fax and USB flags, and the user, group, role and
 * member lists. No value is checked, converted or defaulted in either direction.
 */
using Ralmevex.Valronia.Gui.Models;
using BizSVC = Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Pre.Service;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class UserAccessControlModelEx
    {
        /// <summary>
        /// Each collection property, such as AllUserList or UsermemberList, is assigned from obj as
        /// it stands, null included, with no empty default. A null obj throws
        /// NullReferenceException at the first read.
        /// </summary>
        public static BizSVC.UserAccessControlModel ToBizModel(this Ralmevex.Valronia.Gui.Models.UserAccessControlModel obj)
        {
            BizSVC.UserAccessControlModel m = new BizSVC.UserAccessControlModel
            {
                PrinterID=obj.PrinterID,
                AllUserList= obj.AllUserList,
                AllUserGroupList=obj.AllUserGroupList,
                UserID=obj.UserID,
                UserName=obj.UserName,
                UserKind= obj.UserKind,
                ParentGroup=obj.ParentGroup,
                PinID=obj.PinID,
                ColorCopy=obj.ColorCopy,
                ColorPrint=obj.ColorPrint,
                Copy=obj.Copy,
                FaxSend=obj.FaxSend,
                Print=obj.Print,
                PrintInMono=obj.PrintInMono,
                ScanToEmail=obj.ScanToEmail,
                ScanToFaxServer=obj.ScanToFaxServer,
                ScanToInternetFax=obj.ScanToInternetFax,
                ScanToNetworkPC=obj.ScanToNetworkPC,
                ScanToUSBMemory=obj.ScanToUSBMemory,
                USBMemoryToColorPrint=obj.USBMemoryToColorPrint,
                USBMemoryToPrint=obj.USBMemoryToPrint,
                AssignedroleList=obj.AssignedroleList,
                LocalusermemberList=obj.LocalusermemberList,
                UsermemberList=obj.UsermemberList,
            };
            return m;
        }

        /// <summary>
        /// Assigns the same twenty-four properties in the same order as ToBizModel. A new access
        /// flag on either model therefore needs a line in both initializers, or it is dropped when
        /// converting one way.
        /// </summary>
        public static Ralmevex.Valronia.Gui.Models.UserAccessControlModel ToGuiModel(this BizSVC.UserAccessControlModel obj)
        {
            Ralmevex.Valronia.Gui.Models.UserAccessControlModel m = new Gui.Models.UserAccessControlModel
            {
                PrinterID=obj.PrinterID,
                AllUserList= obj.AllUserList,
                AllUserGroupList=obj.AllUserGroupList,
                UserID=obj.UserID,
                UserName=obj.UserName,
                UserKind= obj.UserKind,
                ParentGroup=obj.ParentGroup,
                PinID=obj.PinID,
                ColorCopy=obj.ColorCopy,
                ColorPrint=obj.ColorPrint,
                Copy=obj.Copy,
                FaxSend=obj.FaxSend,
                Print=obj.Print,
                PrintInMono=obj.PrintInMono,
                ScanToEmail=obj.ScanToEmail,
                ScanToFaxServer=obj.ScanToFaxServer,
                ScanToInternetFax=obj.ScanToInternetFax,
                ScanToNetworkPC=obj.ScanToNetworkPC,
                ScanToUSBMemory=obj.ScanToUSBMemory,
                USBMemoryToColorPrint=obj.USBMemoryToColorPrint,
                USBMemoryToPrint=obj.USBMemoryToPrint,
                AssignedroleList=obj.AssignedroleList,
                LocalusermemberList=obj.LocalusermemberList,
                UsermemberList=obj.UsermemberList,
            };
            return m;
        }
    }
}
