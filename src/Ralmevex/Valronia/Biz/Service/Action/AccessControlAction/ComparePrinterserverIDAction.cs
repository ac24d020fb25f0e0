/*
 * Checks a comma-separated list of printer numbers against an expected server ID. For each printer
 * whose stored kakin server ID equals that ID, it rewrites the ID to the system ServerID setting.
 * Each mismatch is appended to ServerIDunmatch.txt in the system monitor log directory through the
 * static logger. The boolean outcome goes to the caller's action through SetResult.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    public class ComparePrinterserverIDAction : Action
    {
        private readonly string printerID;
        private readonly string serverID;
        public ComparePrinterserverIDAction(string printerID, string serverID)
        {
            this.printerID = printerID;
            this.serverID = serverID;
        }

        /// <summary>
        /// Printers are handled in list order and each matching printer is updated at once. If a
        /// later entry fails to parse, the result is false, but the printers before it keep their
        /// new ID.
        /// </summary>
        public override void DoExecute(Action act)
        {
            bool result = false;
            try
            {
                // Every entry must parse as an int; a non-numeric or empty entry sets the
                // result to false and ends the action.
                string[] printer = printerID.Split(',');
                // res latches to true at the first printer that matches and never goes back to
                // false.
                bool res = false;
                foreach (var print in printer)
                {
                    IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
                    int printerNo;
                    if(!int.TryParse(print, out printerNo))
                    {
                        act.SetResult(false);
                        return;
                    }
                    IPrinter printerObj = component.GetPrinter(printerNo);
                    var temp = printerObj.GetKakinServerId();
                    result = serverID.Equals(temp);
                    if (result)
                    {
                        // The ID is cleared to 0 first and then set to the ServerID system
                        // setting, which is converted with Convert.ToInt32.
                        printerObj.SetKakinServerId(0);
                        var sysServerId = SettingFactory.GetInstance().GetComponent().GetSystemSetting("ServerID");
                        printerObj.SetKakinServerId(Convert.ToInt32(sysServerId));
                        res = result;
                    }
                    else
                    {
                        logger(serverID, temp);
                        // Restoring the latch keeps an earlier match from being lost, so the final
                        // result is true when any printer matched. For example, with "1,2" where
                        // only printer 1 matches, the result stays true after printer 2 fails.
                        result = res;
                    }

                }
            }
            catch (GaiaException ex)
            {
                logger("GaiaException", ex.Message);
                result = false;
            }
            act.SetResult(result);
        }

        /// <summary>
        /// A static lock, so appends from every instance and thread to the one mismatch file are
        /// serialized.
        /// </summary>
        private static volatile Object fileLock = new Object();

        /// <summary>
        /// Appends one line, "time:milliseconds,inputID,oldID", with DateTime.Now in the current
        /// culture's format. File errors are not caught here; they pass to the caller, and in
        /// DoExecute only GaiaException is handled.
        /// </summary>
        public static void logger(string inputID, string oldID)
        {
            FileStream fsw = null;
            StreamWriter writer;
            try
            {
                lock (fileLock)
                {
                    // The directory is the Gaia.AbsPath and SystemMonitor.Log.Path settings joined
                    // with Path.Combine. The file name is then appended after a backslash.
                    var infoDir = Path.Combine(
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue(
                        "Gaia.AbsPath").GetSystemConfigValue(),
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue(
                        "SystemMonitor.Log.Path").GetSystemConfigValue());

                    var infoPath = infoDir + "\\ServerIDunmatch.txt";
                    fsw = new FileStream(infoPath, FileMode.OpenOrCreate);
                    using (writer = new StreamWriter(fsw))
                    {
                        // The writer now owns the stream, so clearing fsw keeps finally from
                        // disposing it again. If the StreamWriter constructor throws, fsw is still
                        // set, and finally disposes the stream.
                        fsw = null;
                        // OpenOrCreate positions the stream at offset 0. Seeking to the end makes
                        // each call add a line instead of overwriting the file from the start.
                        writer.BaseStream.Seek(0, SeekOrigin.End);
                        writer.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, inputID, oldID);
                        writer.Flush();
                    }
                }
            }

            finally
            {
                if (fsw != null)
                {
                    fsw.Dispose();
                }
            }           

        }
    }
}
