/*
 * Converts access-control results from the Biz model types into the matching Gui model types
 * through three ToGuiResult extension overloads. The user overload calls the plain overload for
 * each sub-item. The printer overload calls both of them, and itself for nested printer results,
 * so one call converts a whole result tree. A null child list on the Biz side comes out as an
 * empty Gui list, so callers can enumerate without null checks. The exception is a printer result
 * whose two IDs are both null, where no list is assigned.
 */
using System.Collections.Generic;
using BizResult = Ralmevex.Valronia.Biz.Models.AccessControlResult;
using GuiResult = Ralmevex.Valronia.Gui.Models.AccessControlResult;
using GuiPrinterResult = Ralmevex.Valronia.Gui.Models.PrinterAccessControlResult;
using BizPrinterResult = Ralmevex.Valronia.Biz.Models.PrinterAccessControlResult;
using BizUserResult = Ralmevex.Valronia.Biz.Models.UserAccessControlResult;
using GuiUserResult = Ralmevex.Valronia.Gui.Models.UserAccessControlResult;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class AccessControlResultEx
    {
        /// <summary>
        /// AccessControlResult型を変換
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static GuiResult ToGuiResult(this BizResult result)
        {
            // Flat copy of the four fields. A null result throws NullReferenceException, because
            // the extension reads its properties directly.
            return new GuiResult()
            {
                ID = result.ID,
                ItemType = result.ItemType,
                Process = result.Process,
                Result = result.Result
            };
        }

        /// <summary>
        /// UserAccessControlResult型を変換
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static GuiUserResult ToGuiResult(this BizUserResult result)
        {
            var ret = new GuiUserResult();
            ret.UserID = result.UserID;
            ret.UserName = result.UserName;

            // The Gui list is created before the null check. A Biz result with a null
            // SubItemResult therefore gives an empty list, not null.
            ret.SubItemResult = new List<GuiResult>();
            if (result.SubItemResult != null)
            {
                foreach (var r in result.SubItemResult)
                {
                    ret.SubItemResult.Add(r.ToGuiResult());
                }
            }
            return ret;
        }


        /// <summary>
        /// PrinterAccessControlResult型を変換
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static GuiPrinterResult ToGuiResult(this BizPrinterResult result)
        {
            var ret = new GuiPrinterResult();
            // Both IDs null marks an empty result. Only ResultIsNull is set, to "1", and no ID,
            // table or list is assigned, so readers should test ResultIsNull before using the
            // lists.
            if (result.PrinterID == null && result.PrinterGroupID == null)
            {
                ret.ResultIsNull = "1";
            }
            else
            {
                ret.ResultIsNull = "0";
                ret.PrinterID = result.PrinterID;
                ret.PrinterGroupID = result.PrinterGroupID;
                // The two tables are passed across as they are, with no conversion.
                ret.AccessControlResultTable = result.AccessControlResultTable;
                ret.TransmitCardTable = result.TransmitCardTable;
                // Each converted list starts empty before its null check. A null Biz list becomes
                // an empty Gui list.
                ret.UserAccessControlResults = new List<GuiUserResult>();
                if (result.UserAccessControlResults != null)
                {
                    foreach (var r in result.UserAccessControlResults)
                    {
                        ret.UserAccessControlResults.Add(r.ToGuiResult());
                    }
                }

                ret.AccessControlResults = new List<GuiResult>();
                if (result.AccessControlResults != null)
                {
                    foreach (var r in result.AccessControlResults)
                    {
                        ret.AccessControlResults.Add(r.ToGuiResult());
                    }
                }
                // Each nested printer result goes back through this same overload, so conversion
                // recurses as deep as the nesting goes. A nested entry with both IDs null is kept
                // as a "1" placeholder, not dropped.
                ret.PrinterAccessResultList = new List<GuiPrinterResult>();
                if (result.PrinterAccessResultList != null)
                {
                    foreach (var r in result.PrinterAccessResultList)
                    {
                        ret.PrinterAccessResultList.Add(r.ToGuiResult());
                    }
                }
            }

            return ret;
        }

    }
}
