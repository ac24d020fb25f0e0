/*
 * Runs an ExportAction and writes the byte array it returns to a new file in a temp folder built
 * from two system settings. The file's full path becomes the result of the action passed in, or an
 * empty string when the export returned null.
 */
using System;
using System.IO;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ExportActionS:Action
    {
        public override void DoExecute(Action act)
        {
            var exportAct = new ExportAction();
            exportAct.Run();
            byte[] buffer = exportAct.GetResult<byte[]>();
            if (buffer != null)
            {
                var absPath = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
                var sP = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Pre.TempFiles.Path");
                string targetDir = System.IO.Path.Combine(absPath, sP);
                // The folder is created on first use, so the FileStream below does not fail on a
                // missing directory.
                if (!System.IO.Directory.Exists(targetDir))
                {
                    System.IO.Directory.CreateDirectory(targetDir);
                }
                // The "N" format gives 32 hex digits without hyphens, so each export writes to its
                // own file name.
                string result = System.IO.Path.Combine(targetDir, @"result_" + Guid.NewGuid().ToString("N") + @".dat");
                using (Stream destination = new FileStream(result, FileMode.Create, FileAccess.Write))
                {
                    destination.Write(buffer, 0, buffer.Length);
                } 
                act.SetResult(result);
            }
            else
            {
                act.SetResult("");
            }
        }
    }
}
