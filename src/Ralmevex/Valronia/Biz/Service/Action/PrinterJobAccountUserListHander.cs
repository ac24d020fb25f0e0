/*
 * Rebuilds a job account data file from the full user list and copies it into the target directory
 * given as path. DoUserChange ignores its user argument. Each call writes a one-column table with
 * two header rows and one line per qualifying user, has the aggregate component produce a file
 * from it with the session id, then copies that file from the aggregate folder to path. Path and
 * session id are data contract members, so they are serialized with the handler.
 */
using System;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.IO;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Class PrinterJobAccountUserListHander
    /// </summary>
    [DataContract]
    public class PrinterJobAccountUserListHander : IUserChangeHandler
    {
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";
        /// <summary>
        /// The path
        /// </summary>
        [DataMember]
        private string path;

        /// <summary>
        /// The session ID
        /// </summary>
        [DataMember]
        private string sessionId;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterJobAccountUserListHander" /> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="sessionId">The session ID.</param>
        public PrinterJobAccountUserListHander(string path, string sessionId)
        {
            this.path = path;
            this.sessionId = sessionId;
        }

        /// <summary>
        /// Does the user change.
        /// </summary>
        /// <param name="user">The user.</param>
        public void DoUserChange(IUser user)
        {
            //更新Printer Side的Job Account File文件（将所有用户的Job Account信息）
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            List<IUser> list = userComponent.GetUser();
            // Each row holds one text line under the [JobAccount] column; the first two rows are
            // fixed header lines, Mode=4 and [JobAccountID].
            DataTable dataTable = new DataTable("PrinterJobAccount");
            // header
            dataTable.Columns.Add("[JobAccount]");
            DataRow dataRow = dataTable.NewRow();
            dataRow["[JobAccount]"] = "Mode=4";
            dataTable.Rows.Add(dataRow);
            DataRow row1 = dataTable.NewRow();
            row1["[JobAccount]"] = "[JobAccountID]";
            dataTable.Rows.Add(row1);
            foreach (IUser u in list)
            {
                DataRow row = dataTable.NewRow();

                // The admin and Guest accounts are skipped, and the row created above is then left
                // unadded.
                if (u.GetUserName() != "admin" && u.GetUserName() != "Guest")
                {
                    string userName = u.GetUserName();
                    string usePin = u.GetUserSetting("Pin");
                    Dictionary<string, string> propertys = u.GetPropertys();
                    string name = null;
                    // The display name is the "name" property, with the user name as fallback when
                    // it is absent or empty.
                    foreach (KeyValuePair<string, string> obj in propertys)
                    {
                        if (obj.Key == "name")
                        {
                            name = obj.Value;
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(name))
                    {
                        name = userName;
                    }
                    // Users without a Pin setting get no line. Example: user u1 with Pin 1234 and
                    // no name property gives u1=1234,u1.
                    if (!string.IsNullOrEmpty(usePin))
                    {
                        row["[JobAccount]"] = userName + "=" + usePin + "," + name;
                        dataTable.Rows.Add(row);
                    }
                }
            }
            IAggregateComponent component = AggregateFactory.GetInstance().GetComponent();
            IAggregateObject aggregateObject = component.CreateAggregateObject("PirnterJobAccount");
            aggregateObject.InitOutputFormater("dat");
            string fileName = aggregateObject.Execute(dataTable,this.sessionId);
            // The field keeps the combined value, so later calls see it already containing the
            // file name and reuse it as the full target file path.
            if (!this.path.Contains(fileName))
            {
                this.path = Path.Combine(path, fileName);
            }
            SystemMonitorFactory monitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent monitorComponent = monitorFactory.GetSystemMonitorComponent();
            ISystemEditor editor = monitorComponent.GetSystemEditor();
            string value = (editor.GetValue(AGGREGATEXMLFOLDER)).GetSystemConfigValue();
            // The generated file is read from the aggregate folder, a setting named by
            // AGGREGATEXMLFOLDER, resolved under the Gaia.AbsPath system setting.
            string folderPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), value);
            string subpath = Path.Combine(folderPath, fileName);
            try
            {
                // An existing target is deleted first because File.Copy without overwrite fails
                // when the destination exists.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                System.IO.File.Copy(subpath, this.path);
            }
            catch (UnauthorizedAccessException)
            {
                // Permission failures and other errors are rethrown as warning-level
                // GaiaExceptions; the general case keeps the original as inner exception.
                throw new GaiaException("No Authorized Access", GaiaError.GaiaDeviceConfig, GaiaLevel.Warn);
            }
            catch (Exception e)
            {
                throw new GaiaException("other error", e, GaiaError.GaiaDeviceConfig, GaiaLevel.Warn);
            }
        }
    }
}
