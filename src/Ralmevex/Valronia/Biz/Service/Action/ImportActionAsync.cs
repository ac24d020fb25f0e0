/*
 * Runs imports on background threads, one per session ID, and can roll back a session's running
 * import. A caller passes import bytes, or a file path that is read into bytes. DoActionType
 * starts an ImportAction thread through DoAction, polls until that thread ends, then returns the
 * action's result dictionary. A rollback request removes the session's queue entries, aborts the
 * live thread, clears temp folders, rebuilds a fixed set of tables from the Import folder and
 * restarts the service through ServiceController.exe. Both static dictionaries are shared by every
 * caller and guarded together by a lock on _actionQueue.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.IO;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ImportActionAsync : Action
    {
        /// <summary>
        /// Lock used only when creating the singleton; the session dictionaries lock on
        /// _actionQueue instead.
        /// </summary>
        private static volatile object _myLock = new object();
        /// <summary>
        /// Import folder path, set by RollBackCurrent; DoImport reads XML files from it, so it must
        /// be set before any DoImport call.
        /// </summary>
        private string _currentDir;
        private static volatile ImportActionAsync _myInstance = null;
        /// <summary>
        /// Maps a session ID to its worker thread; entries are always added and removed together
        /// with the matching _actionQueue entry, under a lock on _actionQueue.
        /// </summary>
        private static volatile Dictionary<string, Thread> _threadQueue = new Dictionary<string, Thread>(); 
        /// <summary>
        /// Maps a session ID to the ImportAction its thread runs; an entry means an import was
        /// started for that session and its result not yet collected.
        /// </summary>
        private static volatile Dictionary<string, ImportAction> _actionQueue = new Dictionary<string, ImportAction>();


        /// <summary>
        /// Double-checked locking: the unlocked read skips the lock once the instance exists, and
        /// the second check inside the lock stops two racing callers from each creating one.
        /// </summary>
        public static ImportActionAsync GetInstance()
        {
            if (_myInstance != null)
            {
                return _myInstance;
            }
            else
            {
                lock (_myLock)
                {
                    if (_myInstance == null)
                    {
                        _myInstance = new ImportActionAsync();
                    }
                }
            }
            return _myInstance;
        }


        public override void DoExecute(Action act)
        {

        }


        public Dictionary<string, string> GetResult(byte[] bytes, string actionType,string sessionID)
        {
            return DoActionType(bytes, actionType,sessionID);
        }


        /// <summary>
        /// Reads the whole file into a buffer sized to its length and then follows the byte path;
        /// any failure opening or reading the file, or inside the import itself, returns a single
        /// status=error entry.
        /// </summary>
        public Dictionary<string, string> GetResult(string path, string actionType,string sessionID)
        {
            try
            {
                FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                stream.Close();
                return DoActionType(bytes, actionType,sessionID);
            }

            catch (Exception e)
            {
                return new Dictionary<string, string> { { "status", "error" } };
            }

        }

        /// <summary>
        /// A finished import returns the ImportAction's dictionary. Every other case returns
        /// rollback mapped to an empty string, including a rollback, an import whose entry another
        /// caller already took, and any other actionType, which does nothing.
        /// </summary>
        private Dictionary<string, string> DoActionType(byte[] bytes, string actionType,string sessionID)
        {

            if (actionType == "import")
            {
                Stream stream = new MemoryStream(bytes);
                // Starts a worker unless the session already has one; in that case these bytes are
                // ignored and this call waits on the existing import.
                DoAction(stream, sessionID);

                ImportAction importAction = null;
                Thread importThread = null;
                lock (_actionQueue)
                {
                    if (_actionQueue.ContainsKey(sessionID))
                    {
                        importAction = _actionQueue[sessionID];
                        importThread = _threadQueue[sessionID];
                    }
                }
                if (importAction != null)
                { 
                    // Polls every 100 ms until the worker ends, so the caller stays blocked for
                    // the whole import.
                    while (true)
                    {
                        if (!importThread.IsAlive)
                        {
                            break;
                        }
                        Thread.Sleep(100);

                    }
                    bool stillQueued;
                    lock (_actionQueue)
                    {
                        // Rechecks under the lock that this same action is still queued: a
                        // rollback may have removed it, or a concurrent import call for this
                        // session may already have collected it, and only one caller takes the
                        // result.
                        stillQueued = _actionQueue.ContainsKey(sessionID) && _actionQueue[sessionID] == importAction;
                        if (stillQueued)
                        {
                            _actionQueue.Remove(sessionID);
                            _threadQueue.Remove(sessionID);
                        }
                    }

                    if (stillQueued)
                    {
                        return importAction.GetResult<Dictionary<string, string>>();
                    }
                }
            }

            if (actionType == "rollback")
            {
                Thread runningThread = null;
                lock (_actionQueue)
                {
                    // Only a live thread is rolled back; a finished import that is still queued is
                    // left for its import call to collect.
                    if (_threadQueue.ContainsKey(sessionID) && _threadQueue[sessionID].IsAlive)
                    {
                        runningThread = _threadQueue[sessionID];
                        _actionQueue.Remove(sessionID);
                        _threadQueue.Remove(sessionID);
                    }
                }

                if (runningThread != null)
                {
                    // The entries are removed before the abort, so a waiting import call finds its
                    // action gone and returns the rollback dictionary instead of a result.
                    runningThread.Abort();
                    RollBackCurrent();
                }
            }

            return new Dictionary<string, string> { { "rollback", "" } };
        }


        /// <summary>
        /// The checks, the inserts and the thread start all happen in one lock, so two calls for
        /// one session cannot both start a thread, and the entries exist before anyone can look for
        /// them.
        /// </summary>
        private static void DoAction(Stream stream, string sessionID)
        {
           

            lock (_actionQueue)
            {
            if (_threadQueue.ContainsKey(sessionID))
            {
                return;
            }

            if (_actionQueue.ContainsKey(sessionID))
            {
                return;
            }

            // The ImportAction receives the memory stream, which is not closed here.
            ImportAction action = new ImportAction(stream);
            _actionQueue.Add(sessionID, action);
            Thread thread = new Thread(new ThreadStart(action.Run));
            _threadQueue.Add(sessionID, thread);
            thread.Start();
            }
        }

        private void RollBackCurrent()
        {
            SettingFactory settingFactory = SettingFactory.GetInstance();
            ISetting settingComponent = settingFactory.GetComponent();
            string parentDir = settingComponent.GetSystemSetting("Gaia.AbsPath");
            string tempPath = settingComponent.GetSystemSetting("Biz.TempFiles.Path");

            // Folders are built as AbsPath/TempFiles/name from two system settings; for example,
            // AbsPath C:\App and temp path tmp give C:\App\tmp\Import.
            _currentDir = Path.Combine(parentDir, tempPath, "Import");
            string CurDir = Path.Combine(parentDir, tempPath, "Current");
            string SynchDir = Path.Combine(parentDir, tempPath, "Synch");
            string mergeDir = Path.Combine(parentDir, tempPath, "Merge");

            ExportAction.ClearFolder(CurDir);
            ExportAction.ClearFolder(SynchDir);
            ExportAction.ClearFolder(mergeDir);

            // Table groups are rebuilt in this order: printers, users, scheduler, system settings,
            // inform, then log.
            DoImport(ExportAction.PrinterTable);

            DoImport(ExportAction.UserTable);

            DoImport(ExportAction.SchedulerTable);

            DoImport(ExportAction.SystemSettingTable);

            DoImport(ExportAction.Inform);

            DoImport(ExportAction.Log);

            // Launched with the restart argument and not waited on, so the rollback returns while
            // the restart proceeds.
            System.Diagnostics.Process process = new
            System.Diagnostics.Process();
            string xpath = "ServiceController.exe";
            process.StartInfo =
              new System.Diagnostics.ProcessStartInfo(xpath, "restart")
              {
                  CreateNoWindow = true,
                  UseShellExecute = false,
                  WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                  RedirectStandardOutput = true
              };

            process.Start();

        }

        /// <summary>
        /// For each table name, this finds matching XML files in _currentDir and rebuilds that
        /// table from each one: it creates a format from the XML, drops the existing table, then
        /// writes the data set. Exceptions reach the caller.
        /// </summary>
        private void DoImport(KeyValuePair<string, List<string>> table)
        {
            IDatabaseAccess access = DatabaseAccessFactory.GetInstance().DatabaseAccess;
            IDataStore store = access.CreateDataStore();

            AbstractUserTableFormat userTableFormat = null;
            foreach (string name in table.Value)
            {
                try
                {
                    string path = ExportAction.GetTablePath(table.Key, name);
                    foreach (string pathName in Directory.GetFiles(_currentDir, "*.xml"))
                    {
                        // Strips _X.xml from the file name, so Printer_X.xml becomes Printer and
                        // matches the name Printer, while Printer.xml stays unchanged and never
                        // matches.
                        string newName = Regex.Replace(new FileInfo(pathName).Name, @"[_]X[.]xml", string.Empty);
                        if (newName == name)
                        {
                            // A format left from an earlier match in this call is deleted before
                            // the next one is created.
                            if (userTableFormat != null)
                            {
                                store.DeleteUserTableFormat(userTableFormat);
                            }
                            userTableFormat = store.CreateUserTableFormat(name, pathName);
                            // For InformEntity and Status, the column format whose name ends in C
                            // gets the table name as its RealName; if that column is missing, the
                            // error is ignored.
                            if (name == "InformEntity")
                            {
                                try
                                {
                                    userTableFormat.GetIColumnFormat("InformEntityC").RealName = "InformEntity";
                                }
                                catch
                                { }
                            }

                            if (name == "Status")
                            {
                                try
                                {
                                    userTableFormat.GetIColumnFormat("StatusC").RealName = "Status";
                                }
                                catch
                                { }
                            }
                            store.DropTable(userTableFormat);
                            store.WriteDBDataSet(userTableFormat, true);
                        }

                    }
                }
                catch
                {
                    throw;
                }
            }
        }

    }
}
