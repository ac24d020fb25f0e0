/*
 * Builds the event-notification list for printers as a table and passes it through an aggregate
 * output step. GetActions reads scheduler action records of the requested type from an XML data
 * store, and each record becomes a row. That row is filled with protocol, interval, recipient name
 * and comment from the printer's alert handler when one exists. Every system-error inform entity
 * is then appended as a row flagged isSystemError 1. Unless both sources are empty, a
 * PrinterStatus aggregate object formats the table as a Table for the session and sets it as the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using System.IO;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Setting;

using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.DatabaseAccess;

using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [Serializable]
    public class GetPrinterEventListAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private String statusType;

        private String sessionId;

        public GetPrinterEventListAction(String statusType, String sessionId)
        {
            this.statusType = statusType;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // Columns are untyped; rows from scheduler actions leave isSystemError empty, which
            // tells them apart from the inform rows added below.
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("actionName");
            dtResult.Columns.Add("actionType");
            dtResult.Columns.Add("protocol");
            dtResult.Columns.Add("interval");
            dtResult.Columns.Add("mail");
            dtResult.Columns.Add("comment");
            dtResult.Columns.Add("lastExe");
            dtResult.Columns.Add("isSystemError");

            IPrinterComponent printerCom = PrinterFactory.GetInstance().GetComponent();
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();

            // ToList runs the lazy GetActions iterator once, so the count check near the end does
            // not read the data store again.
            List<ActionConfig> actions = GetActions(statusType).ToList();

            foreach (ActionConfig config in actions)
            {
                DataRow newRow = dtResult.NewRow();
                newRow["actionName"] = config.ActionName;
                newRow["actionType"] = config.ActionType;

                // When the action has no handler, or its handler is not a PrinterStatusParser,
                // only name, type and last execution time are filled.
                PrinterStatusParser parser = printerCom.GetAlertEventHandler(config.ActionName) as PrinterStatusParser;
                if (parser != null)
                {
                    string protocol = parser.Protocol;
                    ProtocolUnit proEnum;
                    // Matching ignores case; if the text does not parse, proEnum keeps the enum's
                    // default value and the switch below picks that case.
                    Enum.TryParse(protocol, true, out proEnum);

                    switch (proEnum)
                    {
                        case ProtocolUnit.None:
                            newRow["protocol"] = "";
                            break;
                        // Mail and Email both yield the same fixed protocol text, which is also
                        // what the inform rows use for email.
                        case ProtocolUnit.Mail:
                            newRow["protocol"] = "0302030144";
                            break;
                        case ProtocolUnit.Email:
                            newRow["protocol"] = "0302030144";
                            break;
                        case ProtocolUnit.Http:
                            newRow["protocol"] = "HTTP";
                            break;
                        default:
                            newRow["protocol"] = "";
                            break;
                    }
                    newRow["interval"] = parser.Interval;


                    string userId = parser.UserId;
                    // A g. prefix marks a group recipient, e.g. g.12 resolves group 12; anything
                    // else must be a plain integer user ID, or int.Parse throws FormatException. A
                    // recipient that no longer exists gives an empty mail cell.
                    if (userId.StartsWith("g."))
                    {
                        string gorupId = userId.Replace("g.", "");
                        IUserGroup group = userComponent.GetGroup(int.Parse(gorupId));
                        newRow["mail"] = group == null ? string.Empty : group.GetGroupName();
                    }
                    else
                    {
                        IUser user = userComponent.GetUser(int.Parse(userId));
                        newRow["mail"] = user == null ? string.Empty : user.GetUserName();
                    }
                    newRow["comment"] = parser.Comment;
                }
                newRow["lastExe"] = config.LastExecuteTime;
                dtResult.Rows.Add(newRow);
            }

            //systemError
            List<InformEntity> entities = InformFactory.GetInstance().GetComponent().GetAllInformEntities();
            if (entities != null && entities.Count > 0)
            {
                foreach (InformEntity obj in entities)
                {
                    DataRow newRow = dtResult.NewRow();
                    newRow["actionName"] = obj.EntrtyId;
                    newRow["actionType"] = obj.EntrtyType;
                    string protocol = obj.Protocol;
                    // Inform entity protocols are matched as lowercase text rather than through
                    // ProtocolUnit, so only email and http produce a value.
                    switch (protocol.ToLowerInvariant())
                    {
                        case "email":
                            {
                                newRow["protocol"] = "0302030144";
                            }
                            break;
                        case "http":
                            {
                                newRow["protocol"] = "HTTP";
                            }
                            break;
                        default:
                            newRow["protocol"] = "";
                            break;

                    }
                    newRow["interval"] = obj.Interval;
                    // Mail defaults to empty; if both users and groups are present, the first
                    // group's name replaces the first user's name.
                    newRow["mail"] = "";
                    if (obj.Users != null && obj.Users.Count > 0)
                    {
                        IUser user = userComponent.GetUser(obj.Users.First());
                        if (user != null)
                        {
                            newRow["mail"] = user.GetUserName();
                        }
                    }
                    if (obj.UserGroups != null && obj.UserGroups.Count > 0)
                    {
                        IUserGroup group = userComponent.GetGroup(obj.UserGroups.First());
                        if (group != null)
                        {
                            newRow["mail"] = group.GetGroupName();
                        }
                    }

                    newRow["comment"] = obj.Comment;
                    newRow["lastExe"] = "";
                    newRow["isSystemError"] = "1";
                    dtResult.Rows.Add(newRow);
                }
            }

            // With no actions and an empty entity list, the method returns without setting a
            // result; a null entity list still goes on to aggregation with whatever action rows
            // exist.
            if (entities != null && actions.Count < 1 && entities.Count < 1)
            {
                return;
            }
            else
            {
                IAggregateComponent compt = AggregateFactory.GetInstance().GetComponent();
                IAggregateObject aggObj = compt.CreateAggregateObject("PrinterStatus");
                aggObj.InitOutputFormater("Table");
                act.SetResult(aggObj.Execute(dtResult, sessionId));
            }
        }

        private IEnumerable<ActionConfig> GetActions(String statusType)
        {
            IDatabaseAccess dbAccess = DatabaseAccessFactory.Instance.DatabaseAccess;

            IDataStore dataStore = dbAccess.CreateDataStore();

            // ActionInfo.xml is located under the directory held in the Gaia.AbsPath system
            // setting, and the whole file is read before filtering.
            string infoPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Scheduler\ActionInfo\ActionInfo.xml");

            AbstractUserTableFormat tableFormat = dataStore.CreateUserTableFormat("ActionInfo", infoPath);

            dataStore.ReadDBDataSet(tableFormat);

            IDataRecordList recordList = dataStore.GetDataRecordList(tableFormat);
            // Single quotes are doubled for the filter expression, so a type a'b becomes
            // ActionType='a''b'; a null type becomes an empty string.
            string escapedType = (statusType ?? String.Empty).Replace("'", "''");
            List<IDataRec> records = recordList.GetDataRecordCollection(String.Format("ActionType='{0}'", escapedType));

            foreach (IDataRec record in records)
            {
                // ActionType is taken from the parameter rather than the record, since the filter
                // has already selected records of this type.
                yield return new ActionConfig 
                {
                    ActionName = record.GetDataObject("ActionName").ToString(),
                    ActionType = statusType,
                    LastExecuteTime = record.GetDataObject("LastExecuteTime").ToString()
                };

            }
        }
    }

    /// <summary>
    /// Plain holder for one scheduler action row: its name, its type and its last execution time,
    /// all as text.
    /// </summary>
    class ActionConfig
    {
        public string ActionName { get; set; }

        public string ActionType { get; set; }

        public string LastExecuteTime { get; set; }
    }
}
