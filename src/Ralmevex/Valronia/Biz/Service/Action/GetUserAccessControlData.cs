/*
 * Builds XML restriction requests for a single printer, sends them through the access-control
 * component, and reduces the replies to answers that the printer delete check can use. getUser
 * asks for thirteen user-related sections, parses the reply with the general parser and hands the
 * user entries to GetUserAccessInfo, which flattens them into a DataTable. HaveOneRole asks only
 * for roles, parses with the standard-mode parser and reduces the result to a boolean. Both wrap
 * the component lookup, the query and the parse in a catch-all that substitutes an empty model, so
 * callers get an empty table or false instead of an exception. No state is kept between calls,
 * because each call builds its own XmlDocument and fetches the component from its factory.
 */
using System.Xml;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Models;
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Helpers that query a printer's access-control settings and flatten them for deletion checks.
    /// </summary>
    public class GetUserAccessControlData
    {
        /// <summary>
        /// Requests every user-related section for one printer and returns its user entries as a
        /// table; any failure yields an empty table with the columns in place.
        /// </summary>
        public static System.Data.DataTable getUser(string printerID)
        {
            // Every element below is created through this one document, because an XmlDocument
            // rejects children that were created by another document.
            XmlDocument document = new XmlDocument();
            XmlElement eRoot = Common.Tools.ParseToElement("printers", null, document);
            // The id attribute takes printerID exactly as given, with no parsing or checking,
            // unlike the Int32.Parse done on the other path of the delete check.
            XmlElement eGet = Common.Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", printerID } }, document);

            // The request has the shape printers > printer[id], and each section named below
            // becomes an empty child of the printer element.
            eRoot.AppendChild(eGet);

            // Each empty child element names a section the restriction query should return for
            // this printer.
            eGet.AppendChild(Common.Tools.ParseToElement("users", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("usergroups", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("pins", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("logins", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("applications", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("documents", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("hosts", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("namepins", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("printcontrol", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("printpolicy", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("panelaccesscontrol", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("panelauthmethod", null, document));
            eGet.AppendChild(Common.Tools.ParseToElement("accesscontrolmode", null, document));

            PrinterAccessControlModel model = null;
            // The try also covers fetching the component, so a failure in the lookup, the query or
            // the parse all end in the same fallback.
            try
            {
                Ralmevex.Valronia.Biz.Common.AccessControl.IAccessControlComponent comp2 = Ralmevex.Valronia.Biz.Common.AccessControl.AccessControlFactory.GetInstance().GetComponent();

                XmlElement er = comp2.GetRestriction(eRoot);

                // Only the reply's first child is read, which matches the single printer element
                // the request contains.
                model = Common.Tools.ParseToPrinterAccessControlModel("printer", (XmlElement)er.ChildNodes[0]);
            }
            catch
            {
                // The fallback supplies an empty user list, so the caller gets a table with all
                // twenty columns and zero rows. A failed query therefore looks the same as a
                // printer with no users, and the delete check does not block on it.
                model = new PrinterAccessControlModel();
                model.UserAccessControlModels = new List<UserAccessControlModel>();
            }

            // If a parse succeeds but leaves the user list null, the null check in
            // GetUserAccessInfo still returns the empty table.
            return GetUserAccessInfo(model.UserAccessControlModels);
        }


        /// <summary>
        /// True when the printer reports at least one role through the standard-mode parser; any
        /// failure counts as no roles.
        /// </summary>
        public static bool HaveOneRole(string printerID)
        {
            XmlDocument document = new XmlDocument();
            XmlElement eRoot = Common.Tools.ParseToElement("printers", null, document);
            XmlElement eGet = Common.Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", printerID } }, document);

            eRoot.AppendChild(eGet);

            // Only the roles section is requested here, whereas getUser requests thirteen
            // sections.
            eGet.AppendChild(Common.Tools.ParseToElement("roles", null, document));

            PrinterAccessControlModel model = null;
            try
            {
                Ralmevex.Valronia.Biz.Common.AccessControl.IAccessControlComponent comp2 = Ralmevex.Valronia.Biz.Common.AccessControl.AccessControlFactory.GetInstance().GetComponent();

                XmlElement er = comp2.GetRestriction(eRoot);

                // This is the standard-mode parser, which getUser does not use; the delete check
                // calls this method only for printers whose mode reads STANDARD.
                model = Common.Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printer", (XmlElement)er.ChildNodes[0]);
            }
            catch
            {
                // An empty role list makes the count check below return false.
                model = new PrinterAccessControlModel();
                model.RoleAccessControlModels = new List<RoleAccessControlModel>();
            }

            // A null role list from a successful parse is treated the same as an empty one.
            if (model.RoleAccessControlModels != null && model.RoleAccessControlModels.Count > 0)
            {
                // For example, a reply with two roles gives Count 2 and returns true, while zero
                // roles or any caught failure returns false.
                return true;
            }

            return false;
           
        }

        /// <summary>
        /// Builds a table with twenty fixed columns, one row per user model; a null list gives the
        /// empty table.
        /// </summary>
        internal static System.Data.DataTable GetUserAccessInfo(List<Ralmevex.Valronia.Biz.Models.UserAccessControlModel> models)
        {
            // None of the columns is given a DataType, so each one is a string column and assigned
            // values are stored in that form.
            System.Data.DataTable dataTable = new System.Data.DataTable();

            System.Data.DataColumn dataCol1 = new System.Data.DataColumn { ColumnName = "UserID" };
            // Rows are filled by column name, so the column order matters only to readers that
            // index columns by position.
            dataTable.Columns.Add(dataCol1);

            System.Data.DataColumn dataCol2 = new System.Data.DataColumn { ColumnName = "UserName" };
            dataTable.Columns.Add(dataCol2);

            // ObjType and ParentGroup are declared but never filled, so they stay DBNull in every
            // row.
            System.Data.DataColumn dataCol3 = new System.Data.DataColumn { ColumnName = "ObjType" };
            dataTable.Columns.Add(dataCol3);

            System.Data.DataColumn dataCol4 = new System.Data.DataColumn { ColumnName = "UserKind" };
            dataTable.Columns.Add(dataCol4);

            System.Data.DataColumn dataCol5 = new System.Data.DataColumn { ColumnName = "PinID" };
            dataTable.Columns.Add(dataCol5);

            System.Data.DataColumn dataCol6 = new System.Data.DataColumn { ColumnName = "AccessControl" };
            dataTable.Columns.Add(dataCol6);

            System.Data.DataColumn dataCol7 = new System.Data.DataColumn { ColumnName = "ParentGroup" };
            dataTable.Columns.Add(dataCol7);

            System.Data.DataColumn dataCol8 = new System.Data.DataColumn { ColumnName = "Print" };
            dataTable.Columns.Add(dataCol8);

            System.Data.DataColumn dataCol9 = new System.Data.DataColumn { ColumnName = "ColorPrint" };
            dataTable.Columns.Add(dataCol9);

            System.Data.DataColumn dataCol10 = new System.Data.DataColumn { ColumnName = "PrintInMono" };
            dataTable.Columns.Add(dataCol10);

            System.Data.DataColumn dataCol11 = new System.Data.DataColumn { ColumnName = "Copy" };
            dataTable.Columns.Add(dataCol11);

            System.Data.DataColumn dataCol12 = new System.Data.DataColumn { ColumnName = "ColorCopy" };
            dataTable.Columns.Add(dataCol12);

            System.Data.DataColumn dataCol13 = new System.Data.DataColumn { ColumnName = "USBMemoryToPrint" };
            dataTable.Columns.Add(dataCol13);

            System.Data.DataColumn dataCol14 = new System.Data.DataColumn { ColumnName = "USBMemoryToColorPrint" };
            dataTable.Columns.Add(dataCol14);

            System.Data.DataColumn dataCol15 = new System.Data.DataColumn { ColumnName = "ScanToEmail" };
            dataTable.Columns.Add(dataCol15);

            System.Data.DataColumn dataCol16 = new System.Data.DataColumn { ColumnName = "ScanToNetworkPC" };
            dataTable.Columns.Add(dataCol16);

            System.Data.DataColumn dataCol17 = new System.Data.DataColumn { ColumnName = "ScanToUSBMemory" };
            dataTable.Columns.Add(dataCol17);

            System.Data.DataColumn dataCol18 = new System.Data.DataColumn { ColumnName = "FaxSend" };
            dataTable.Columns.Add(dataCol18);

            System.Data.DataColumn dataCol19 = new System.Data.DataColumn { ColumnName = "ScanToInternetFax" };
            dataTable.Columns.Add(dataCol19);

            System.Data.DataColumn dataCol20 = new System.Data.DataColumn { ColumnName = "ScanToFaxServer" };
            dataTable.Columns.Add(dataCol20);

            if (models != null)
            {
                foreach (UserAccessControlModel model in models)
                {
                    // NewRow gives a row with the table's schema, but the row is not part of the
                    // table until Rows.Add; columns left unassigned keep their default value.
                    System.Data.DataRow myRow = dataTable.NewRow();

                    myRow["UserID"] = model.UserID;
                    myRow["UserName"] = model.UserName;
                    myRow["UserKind"] = model.UserKind;
                    myRow["PinID"] = model.PinID;
                    // AccessControl holds the same value as Print.
                    myRow["AccessControl"] = model.Print;
                    myRow["Print"] = model.Print;
                    myRow["ColorPrint"] = model.ColorPrint;
                    myRow["PrintInMono"] = model.PrintInMono;
                    myRow["Copy"] = model.Copy;
                    myRow["ColorCopy"] = model.ColorCopy;
                    myRow["USBMemoryToPrint"] = model.USBMemoryToPrint;
                    myRow["USBMemoryToColorPrint"] = model.USBMemoryToColorPrint;
                    myRow["ScanToEmail"] = model.ScanToEmail;
                    myRow["ScanToNetworkPC"] = model.ScanToNetworkPC;
                    myRow["ScanToUSBMemory"] = model.ScanToUSBMemory;
                    myRow["FaxSend"] = model.FaxSend;
                    myRow["ScanToInternetFax"] = model.ScanToInternetFax;
                    myRow["ScanToFaxServer"] = model.ScanToFaxServer;
                    // Rows are added one per model, in list order, and duplicates are not merged,
                    // so three models, even identical ones, give a Rows.Count of 3.
                    dataTable.Rows.Add(myRow);
                }
            }
            // The same table is returned whether or not the list was null, and the delete check
            // relies only on its row count.
            return dataTable;
        }
    }
}
