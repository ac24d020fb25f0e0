/*
 * Builds the views used to list, select and edit printer groups, and passes edits to imported
 * operation objects, one per kind of change. Listings become an aggregate report, a nested HTML
 * list or select-list items; most select lists start with a blank item whose value is "0".
 * PrinterGroupListItemView caches the groups it reads in a field that
 * ParentPrinterGroupListItemView then uses. Printer ids travel as "$"-joined strings, produced by
 * SubPrintersSelectView and parsed by DoAddPrinterToPrinterGroup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Services.Printer.Interface
{
    public class PrinterGroupService : CommonService, IPrinterGroupService, IDisposable
    {
        /// <summary>
        /// Refilled by the select-list builders on each call; ParentPrinterGroupListItemView relies
        /// on it having just been refreshed by its own call to PrinterGroupListItemView.
        /// </summary>
        private List<IPrinterGroup> printerGroups;

        [Import]
        public IExecuteAggregate Aggregateer { get; set; }

        [Import]
        public IGetPrinterGroup GrouperGetter { get; set; }

        [Import]
        public IAddPrinterGroup GrouperAdder { get; set; }

        [Import]
        public IEditPrinterGroup GrouperEditor { get; set; }

        [Import]
        public IDeletePrinterGroup GrouperDelete { get; set; }

        [Import]
        public IAddSubPrinterGroupToPrinterGroup SubPrinterGroupAdder { get; set; }

        [Import]
        public IAddPrinterToPrinterGroup AddPrinterToPrinterGroup { get; set; }

        [Import]
        public IPrinterGroupMapOperator PrinterGroupMapOperator { get; set; }
        public string SearchPrinterGroup(int groupId)
        {
            return null;
        }
       

        public string SearchPrinterGroup()
        {
            return null;
        }

        /// <summary>
        /// Requests the "PrinterGroupList" aggregate as a table over all groups, with sortType as
        /// the group-name sort.
        /// </summary>
        public string PrinterGroupListView(string sortType)
        {
            var properties = new Dictionary<string, string>
            {{"GroupID", SystemCode.ALLVALUE},{"s_GroupName", sortType }};
            return Aggregateer.ExecuteAggregate("PrinterGroupList", properties,
                "Table");
        }
        
        /// <summary>
        /// Joins every group's name with "$" and then trims the trailing separator, so groups "A"
        /// and "B" give "A$B" and no groups give an empty string.
        /// </summary>
        public string GetPrinterGoupName()
        {
            string groupName = "";
            var groups = GrouperGetter.GetPrinterGroup();
            foreach (var printerGroup in groups)
            {
                string subPgoupName = printerGroup.GetGroupName();
                groupName = groupName + subPgoupName + "$";
            }
            if (groupName.Length > 0)
                groupName = groupName.Substring(0, groupName.Length - 1);
            return groupName;
        }
        /// <summary>
        /// Renders only the top-level groups; their descendants are reached through the recursion
        /// in DoChenGroup, so a nested group appears under its parent and not also at the root.
        /// </summary>
        public string PrinterGroupListView2()
        {
            var groups = GrouperGetter.GetPrinterGroup();
            return DoChenGroup(GetNoParentGroups(groups));
        }

        /// <summary>
        /// A group is kept when no group in the list names it as a subgroup; the flag is set on the
        /// first such match, and the inner loop stops there. With groups 1, 2 and 3, where 1 lists
        /// 2 as a subgroup, the result is 1 and 3. Every pair is compared, so the cost grows with
        /// the square of the group count.
        /// </summary>
        private IEnumerable<IPrinterGroup> GetNoParentGroups(List<IPrinterGroup> groups)
        {
            var noParentGroups = new List<IPrinterGroup>();
            foreach (var printerGroup in groups)
            {
                bool isNoParent = false;
                foreach (var group in groups)
                {
                    var subGroups = group.GetSubGroup();
                    if (subGroups.Any(subGroup => subGroup.GetGroupId() == printerGroup.GetGroupId()))
                    {
                        isNoParent = true;
                    }
                    if (isNoParent)
                    {
                        break;
                    }
                }
                if (!isNoParent)
                {
                    noParentGroups.Add(printerGroup);
                }
            }
            return noParentGroups;
        }

        /// <summary>
        /// Emits one list item per group, with a link to the edit page carrying the group id and
        /// the HTML-encoded name. It then recurses into the subgroups inside a nested list; the
        /// recursion ends at groups with no subgroups.
        /// </summary>
        private string DoChenGroup(IEnumerable<IPrinterGroup> groups)
        {
            var sb = new StringBuilder();
            foreach (var group in groups)
            {
                sb.Append("<li>");
                sb.Append("<a href='PrinterGroupEdit?groupId=" + group.GetGroupId() + "'>");
                sb.Append(HttpUtility.HtmlEncode(group.GetGroupName()));
                sb.Append("</a>&nbsp;&nbsp;");
                if (group.GetSubGroup().Count > 0)
                {
                    sb.Append("<ul>");
                    sb.Append(DoChenGroup(group.GetSubGroup()));
                    sb.Append("</ul>");
                }
                sb.Append("</li>");
            }
            return sb.ToString();
        }

        public IEnumerable<SelectListItem> PrinterGroupListItemView()
        {
            printerGroups = GrouperGetter.GetPrinterGroup();
            // The leading blank item with value "0" gives the list an empty choice ahead of the
            // real groups.
            List<SelectListItem> result = new List<SelectListItem>() { new SelectListItem() { Text = "", Value = "0" } };
            result.AddRange(printerGroups.Select(printerGroup => new SelectListItem()
                                                                      {
                                                                          Text = printerGroup.GetGroupName(),
                                                                          Value =
                                                                              printerGroup.GetGroupId().ToString(
                                                                                  CultureInfo.InvariantCulture)
                                                                      }).ToList());
            return result;
        }
        
        public IEnumerable<SelectListItem> PrinterGroupIDListItemView()
        {
            printerGroups = GrouperGetter.GetPrinterGroup();
            // Unlike PrinterGroupListItemView there is no blank entry, and each label shows the id
            // before the name, e.g. "5  (Floor2)".
            List<SelectListItem>
                result = printerGroups.Select(printerGroup => new SelectListItem()
                {
                    Text = printerGroup.GetGroupId().ToString(CultureInfo.InvariantCulture) + "  (" + printerGroup.GetGroupName()
                         +")",                                                                         
                    Value =
                                                                              printerGroup.GetGroupId().ToString(
                                                                                  CultureInfo.InvariantCulture)
                                                                      }).ToList();
            return result;
        }
        public IEnumerable<SelectListItem> PrinterGroupListItemView(int selectId)
        {
            var result = PrinterGroupListItemView();
            CreateSelectItemView(ref result, selectId);
            return result;
        }

        /// <summary>
        /// Marks every item whose value equals selectId; the items are changed in place, so the
        /// caller's sequence shows the selection.
        /// </summary>
        private void CreateSelectItemView(ref IEnumerable<SelectListItem> result, int selectId)
        {
            foreach (var item in result.Where(item => item.Value == selectId.ToString(CultureInfo.InvariantCulture)))
            {
                item.Selected = true;
            }
        }
        /// <summary>
        /// The item for exId is removed after selection, so when selectId equals exId no item
        /// remains selected.
        /// </summary>
        public IEnumerable<SelectListItem> PrinterGroupListItemView(int selectId, int exId)
        {
            var result = PrinterGroupListItemView(selectId).Where(item => item.Value != exId.ToString(CultureInfo.InvariantCulture));
            return result.ToList();
        }

        public IPrinterGroup GetPrinterGroup(int groupId)
        {
            return GrouperGetter.GetPrinterGroup(groupId);
        }
      
        /// <summary>
        /// Builds the parent-group picker for groupId: the group itself is removed so it cannot be
        /// chosen as its own parent, and the group that lists it as a subgroup is preselected.
        /// </summary>
        public IEnumerable<SelectListItem> ParentPrinterGroupListItemView(int groupId)
        {
            int parentGroup = -1;
            var result = PrinterGroupListItemView();
            // PrinterGroupListItemView returns a List, so currentResult is the same object as
            // result, and marking items through result later changes the returned list.
            List<SelectListItem> currentResult = result as List<SelectListItem> ?? result.ToList();
            foreach (var nextFile in currentResult.Where(selectListItem => selectListItem.Value == Convert.ToString(groupId)))
            {
                // The break right after Remove is needed, because continuing to enumerate a list
                // that was just modified would throw.
                currentResult.Remove(nextFile);break;
            }
            // Uses the groups cached by the PrinterGroupListItemView call above. If several groups
            // list groupId, the last one wins; when none does, -1 stays and nothing is
            // preselected.
            foreach (var printerGroup in printerGroups.Where(printerGroup => printerGroup.GetSubGroup().Any(subGroup => subGroup.GetGroupId() == groupId)))
            {
                parentGroup = printerGroup.GetGroupId();
            }
            if (parentGroup > 0)
            {
                CreateSelectItemView(ref result, parentGroup);
            }
           
            return currentResult;
        }

        /// <summary>
        /// Group 0 yields an empty checkbox table and an empty id string. Otherwise the out value
        /// joins the group's printer ids with "$", e.g. printers 3 and 7 give "3$7", the format
        /// DoAddPrinterToPrinterGroup parses.
        /// </summary>
        public string SubPrintersSelectView(int groupId, out string tempSubPrintersSelectResult)
        {
            tempSubPrintersSelectResult = string.Empty;
            if (groupId == 0)
            {
                return new CheckBoxDataTable().ToString();
            }
            List<IPrinter> currentPrinters = GrouperGetter.GetPrinterGroup(groupId).GetPrinters();
            tempSubPrintersSelectResult = currentPrinters.Aggregate(tempSubPrintersSelectResult, (current, priner) => current + (priner.GetPrinterID() + "$"));
            if (tempSubPrintersSelectResult.Length > 0)
            {
                tempSubPrintersSelectResult = tempSubPrintersSelectResult.Substring(0, tempSubPrintersSelectResult.Length - 1);
            }
            return new CheckBoxDataTable(currentPrinters).ToString();
        }

        /// <summary>
        /// Works like the other overload, but the table shows only the given columns and no id
        /// string is produced.
        /// </summary>
        public string SubPrintersSelectView(int groupId, List<string> columns)
        {
            if (groupId == 0)
            {
                return new CheckBoxDataTable().ToString();
            }
            List<IPrinter> currentPrinters = GrouperGetter.GetPrinterGroup(groupId).GetPrinters();
            return new CheckBoxDataTable(currentPrinters, columns).ToString();
        }

        public IEnumerable<SelectListItem> MapsItemView()
        {
            var maps = PrinterGroupMapOperator.GetMaps();
            // The blank item with value "0" stands for no map; SaveGroup(int, string, string)
            // turns "0" back into an empty Map property.
            List<SelectListItem> result = new List<SelectListItem>{new SelectListItem{Value = "0", Text = ""} };
            result.AddRange(maps.Select(printerGroupMap => new SelectListItem
            {
                Value = printerGroupMap.MapId.ToString(CultureInfo.InvariantCulture), 
                Text = printerGroupMap.Name
            }));
            return result;
        }

        public IEnumerable<SelectListItem> MapsItemView(PrinterGroupMap map)
        {
            var result = MapsItemView();
            if (null != map)
            {
                // A null map leaves every item unselected, including the blank one.
                foreach (var selectListItem in result.Where(selectListItem => selectListItem.Value == map.MapId.ToString(CultureInfo.InvariantCulture)))
                {
                    selectListItem.Selected = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the group first so its new id is known, then nests it under parentGroup when one
        /// is given, then assigns the listed printers. parentGroup must be numeric, or
        /// Convert.ToInt32 throws after the group already exists.
        /// </summary>
        IPrinterGroup IPrinterGroupService.AddGroup(string name, string parentGroup, string subPrinterList, Dictionary<string, string> properties)
        {
           IPrinterGroup result = GrouperAdder.AddPrinterGroup(name, properties);

           if (!string.IsNullOrEmpty(parentGroup))
            {
                SubPrinterGroupAdder.AddSubPrinterGroupToPrinterGroup(Convert.ToInt32(parentGroup), result.GetGroupId());
            }
            DoAddPrinterToPrinterGroup(result.GetGroupId(), subPrinterList);
            return result;
        }

        public IPrinterGroup SaveGroup(int groupId, string name, string map)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>
                                                        {
                                                            {
                                                                "Map",
                                                                (map == "0") ? string.Empty : map
                                                                },
                                                            {
                                                                "GroupName", name
                                                                }
                                                        };
            return GrouperEditor.EditPrinterGroup(groupId, properties);
        }

        /// <summary>
        /// Follows the same steps as AddGroup but applies them to an existing group; the printer
        /// list is applied using the groupId argument.
        /// </summary>
        public IPrinterGroup SaveGroup(int groupId, string parentGroup, string subPrinterList, Dictionary<string, string> properties)
        {

            IPrinterGroup result = GrouperEditor.EditPrinterGroup(groupId, properties);
            if (!string.IsNullOrEmpty(parentGroup))
            {
                SubPrinterGroupAdder.AddSubPrinterGroupToPrinterGroup(Convert.ToInt32(parentGroup), result.GetGroupId());
            }
            DoAddPrinterToPrinterGroup(groupId, subPrinterList);
            return result;
        }

        public string SubGroupLinkView(int groupId)
        {
            StringBuilder strSelectMenu = new StringBuilder();
            return strSelectMenu.ToString();
        }

        public void SaveGroup(int groupId, string selectPrinterIdResult)
        {
            DoAddPrinterToPrinterGroup(groupId, selectPrinterIdResult);
        }

        /// <summary>
        /// An empty or null list still calls the adder, with no ids. Each "$"-separated part must
        /// be an integer: "3$7" gives 3 and 7, while "3$" leaves an empty part that makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void DoAddPrinterToPrinterGroup(int groupId, string selectPrinterIdResult)
        {

            List<int> printerIdList = new List<int>();
            if (!string.IsNullOrEmpty(selectPrinterIdResult))
            {
                var printerIdArray = selectPrinterIdResult.Split('$');

                printerIdList = printerIdArray.Select(s => Convert.ToInt32(s)).ToList();
            }
            AddPrinterToPrinterGroup.AddPrinterToPrinterGroup(groupId, printerIdList);
            
        }
        /// <summary>
        /// Releases the base resources and then each imported operation object that was set.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            if (Aggregateer != null)
            {
                Aggregateer.Dispose();
            }
            if (GrouperGetter != null) { GrouperGetter.Dispose(); }
            if (GrouperAdder != null) { GrouperAdder.Dispose(); }
            if (GrouperEditor != null) { GrouperEditor.Dispose(); }
            if (SubPrinterGroupAdder != null) { SubPrinterGroupAdder.Dispose(); }
            if (AddPrinterToPrinterGroup != null) { AddPrinterToPrinterGroup.Dispose(); }
            if (PrinterGroupMapOperator != null) { PrinterGroupMapOperator.Dispose(); }
        }

        public void DeleteprinterGroup(int groupID)
        {
            GrouperDelete.DeletePrinterGroup(groupID);
        }

        public void DeletePrinterFromGroup(int groupID, int printerID)
        {
            GrouperEditor.DeletePrinterFromGroup(groupID, printerID);
        }
    }
}
