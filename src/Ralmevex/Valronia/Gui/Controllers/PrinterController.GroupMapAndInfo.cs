/*
 * Lets users place a printer group's printers on a map image, view a printer's details, reboot a
 * printer and build an HTML permission table. The GET map action loads the group's printers into a
 * dropdown and, when a map id is given, loads that map and its image path. The page posts printer
 * positions back as JSON keyed by printer id. The POST action turns that JSON into the shape
 * MapService.SavePrinterMap takes, saves it, then redirects to the GET action with the same group
 * and map ids so the page reloads with the saved state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Models;
using System.Web.Script.Serialization;
using System.Text;
using System.Data;
namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        [HttpGet]
        public ActionResult PrinterGroupMapView(int? groupId, int? mapId)
        {
            using (var db = this.PrinterListService)
            {
                using (var map = this.MapService)
                {
                    var model = new PrinterGroupMapViewModel();
                    // Without a group id the view gets an empty model, and the map id is ignored
                    // even if one is given.
                    if (groupId != null)
                    {
                        var group = this.PrinterGroupService.GetPrinterGroup(groupId.Value);
                        model.GroupName = group.GetGroupName();
                        model.PrinterCount = group.GetPrinters().Count;
                        // The blank first entry with value "0" gives the dropdown a no-selection
                        // choice ahead of the real printers.
                        var printers = new List<SelectListItem>() {new SelectListItem(){Text="",Value="0"}};
                        // Each label is the IP followed directly by the discovery name, with no
                        // separator. The id is formatted with the invariant culture so the value
                        // posted back parses the same way on any server locale.
                        printers.AddRange(group.GetPrinters().Select(printer => new SelectListItem() { Text = printer.GetProperty("IP").ToString() + printer.GetProperty("Discovery.Name"), Value = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture) }));
                        model.Printers = printers;

                        if (mapId != null)
                        {
                            model.MapId = mapId.Value;
                            model.GroupMap = MapService.GetPrinterGroupMap(model.MapId);
                            // When no map is found, the image path ends at the GroupMaps folder
                            // with no file name.
                            model.ImgSrc = string.Format("../../GroupMaps/{0}", model.GroupMap == null ? string.Empty : model.GroupMap.Name);
                        }
                    }
                    return this.View(model);
                }
            }
        }

        [HttpPost]
        public ActionResult PrinterGroupMapView(PrinterGroupMapViewModel model)
        {
            using (var map=this.MapService )
            {
                Dictionary<int, Dictionary<int, int>> objMap = new Dictionary<int, Dictionary<int, int>>();
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // The JSON must map printer-id strings to points, for example
                // {"12":{"X":40,"Y":75}}.
                var myMap = (Dictionary<string, Point>)jss.Deserialize(model.PrinterJson, typeof(Dictionary<string, Point>));
                foreach (string key in myMap.Keys)
                {
                    // Each printer gets a one-entry dictionary from X to Y. The example above
                    // becomes objMap[12] = {40: 75}.
                    Dictionary<int, int> myPoint = new Dictionary<int, int>() { { myMap[key].X, myMap[key].Y } };
                    // A key that is not an integer makes int.Parse throw. Keys such as "12" and
                    // "012" parse to the same id, so Add throws on the second one.
                    objMap.Add(int.Parse(key), myPoint);
                }
                MapService.SavePrinterMap(model.MapId, objMap);
                
                // The route values carry GroupId and MapId so the GET action rebuilds the same
                // view.
                return this.RedirectToAction("PrinterGroupMapView", "Printer", new { model.GroupId, model.MapId });
            }
        }

        public ActionResult PrinterInfo(string printerID)
        {
            // TempData keeps the id available to the view rendered for this request.
            TempData["PrinterID"] = printerID;
            return View();
        }

        private string GetDefaultPerMission(Dictionary<string, string> defaultPermission)
        {
            // Keys in this list are shown with the hidden state Disable, the monochrome key below
            // gets Deny, and every other key gets Allow. The first two cases share the same
            // visible label.
            var notcheck = new List<string>() { ".ManageUser", ".ManageRole", ".ManageAccount", ".EditIndexedScanList", ".DeleteLog", ".EditJobMacro" };
            StringBuilder permissionHtml=new StringBuilder ();
            // Each row carries hidden cells with the raw key and the state. The onClickPermission
            // handler can read these, while users see only the localized cells.
            permissionHtml.Append("<table class=\"DataTable\" id=rolePermissionListTable>");
            permissionHtml.Append("<tr align=\"center\">");
            permissionHtml.Append("<th style=\"display:none\">permission</th>");
            permissionHtml.Append("<th>" + MvcApplication.GetText(Session["language"], "0801367") + "</th>");
            permissionHtml.Append("<th style=\"display:none\">property</th>");
            permissionHtml.Append("<th>" + MvcApplication.GetText(Session["language"], "0801384") + "</th>");
            permissionHtml.Append("</tr>");
            if (defaultPermission != null && defaultPermission.Count > 1)
            {
                foreach (var role in defaultPermission)
                {
                    permissionHtml.Append("<tr onclick=\"onClickPermission(this)\">");
                    permissionHtml.Append("<td style=\"display:none\">" + role.Key + "</td>");
                    // The value is a text id used to look up a localized label; when it is empty,
                    // the raw key is shown instead.
                    if (!string.IsNullOrEmpty(role.Value))
                    {
                        permissionHtml.Append("<td>" + MvcApplication.GetText(Session["language"], role.Value) + "</td>");
                    }
                    else
                    {
                        permissionHtml.Append("<td>" + role.Key + "</td>");
                    }
                    if (notcheck.Contains(role.Key))
                    {
                        permissionHtml.Append("<td style=\"display:none\">Disable</td>");
                        permissionHtml.Append("<td>" + MvcApplication.GetText(Session["language"], "0801444") + "</td>");
                    }
                    else if (role.Key == ".PCPrint.Color.ToMonochrome")
                    {
                        permissionHtml.Append("<td style=\"display:none\">Deny</td>");
                        permissionHtml.Append("<td>" + MvcApplication.GetText(Session["language"], "0801444") + "</td>");
                    }
                    else
                    {
                        permissionHtml.Append("<td style=\"display:none\">Allow</td>");
                        permissionHtml.Append("<td>" + MvcApplication.GetText(Session["language"], "0801369") + "</td>");
                    }                    
                    permissionHtml.Append("</tr>");
                }
            }
            permissionHtml.Append("</table>");
            return permissionHtml.ToString ();
           
        }

        [HttpPost]
        public void RebootPrinter(string printerId)
        {
            // The action returns no content, so the caller gets an empty response once the reboot
            // call returns.
            GetPrinter.RebootPrinter(printerId);
        }
    }
}
