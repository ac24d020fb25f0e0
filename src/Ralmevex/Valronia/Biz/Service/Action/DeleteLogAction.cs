/*
 * Deletes log data older than a cutoff taken from delLogDate, which is either a day count or a
 * date string. The cutoff is applied to each log in the log database named by an XML definition,
 * then to the printer status log, then to the files in the configured log folder. The action
 * result is then set to true.
 */
using System;
using System.Globalization;
using System.IO;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ログ削除：指定日数（"30"）より古い、または指定日付より前のログを削除する。
    /// 対象はログDBの各ログ（xml\Log の定義ごと）、プリンタ状態ログ、ログフォルダのファイル。
    /// </summary>
    public class DeleteLogAction : Action
    {
        private readonly string delLogDate;

        public DeleteLogAction(string delLogDate)
        {
            this.delLogDate = delLogDate;
        }

        public override void DoExecute(Action act)
        {
            int days;
            DateTime before;
            if (int.TryParse(delLogDate, NumberStyles.Integer, CultureInfo.InvariantCulture, out days))
            {
                // A number counts days back from today's midnight, so "30" gives the start of the
                // day 30 days ago.
                before = DateTime.Now.Date.AddDays(-days);
            }
            else
            {
                // Anything else is parsed as a date with the invariant culture; an unparseable
                // string throws before anything is deleted.
                before = DateTime.Parse(delLogDate, CultureInfo.InvariantCulture);
            }

            string absPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            ILogComponent log = LogFactory.GetInstance().GetBasicComponent();
            DirectoryInfo metaDir = new DirectoryInfo(Path.Combine(absPath, @"xml\Log"));
            if (metaDir.Exists)
            {
                foreach (FileInfo meta in metaDir.GetFiles("*.xml"))
                {
                    // The log name is the file name up to its first dot, so Access.xml clears the
                    // log Access.
                    log.ClearLog(meta.Name.Substring(0, meta.Name.IndexOf('.')), null, before);
                }
            }

            PrinterStatusUtil.GetInstance().DeleteLog(null, before, null);

            string logPath = Path.Combine(absPath, SystemMonitorFactory.GetInstance().GetSystemMonitorComponent()
                .GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
            if (Directory.Exists(logPath))
            {
                foreach (string file in Directory.GetFiles(logPath))
                {
                    // Only files strictly older than the cutoff are deleted; a file written
                    // exactly at the cutoff is kept.
                    if (File.GetLastWriteTime(file) < before)
                    {
                        File.Delete(file);
                    }
                }
            }
            act.SetResult(true);
        }
    }
}
