/*
 * Builds an export package. The working folder is emptied, the chosen data tables are written into
 * it as XML, and the chosen XML files and template folders are copied there. Every file in the
 * folder is then packed into result.dat, whose bytes become the action result. Table and file
 * names are grouped in static lists keyed by a folder under the configured absolute path, and the
 * path helpers search those folders for each name. Packing reads whatever the folder holds, so
 * clearing must come first and packing last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.IO;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ionic.Zip;
using System.Runtime.Serialization.Formatters.Binary;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using System.Data;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Session;
using System.ServiceModel;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ExportAction : Action
    {
        /// <summary>
        /// Folder that every exported file is written to and that result.dat is created in; each
        /// DoExecute deletes its files first.
        /// </summary>
        private readonly string targetDir;
        /// <summary>
        /// Component names that select what to export; null or empty means a full export.
        /// </summary>
        private readonly List<string> exportComponents;
        public ExportAction()
        {
            // The temp path setting is joined to the absolute path; Path.Combine returns the
            // second part alone when that part is rooted.
            var absPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            var sP = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Biz.TempFiles.Path");
            this.targetDir = System.IO.Path.Combine(absPath, sP);
        }
        public ExportAction(List<string> exportComponents)
        {
            var absPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            var sP = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Biz.TempFiles.Path");
            this.targetDir = System.IO.Path.Combine(absPath, sP);
            this.exportComponents = exportComponents;
        }
        /// <summary>
        /// Uses the given folder as it is; exportComponents stays null, so DoExecute exports
        /// everything.
        /// </summary>
        public ExportAction(string NowPath)
        {
            this.targetDir = NowPath;
        }
        public override void DoExecute(Action act)
        {
            // Removes files left by an earlier run, including an old result.dat, so they are not
            // packed again and File.Copy does not meet an existing name.
            ClearFolder(targetDir);
            // Only the full export also writes the Log tables and ExportInfo.xml.
            if (exportComponents == null || exportComponents.Count == 0)
            {
                DoExport(PrinterTable);
                DoExport(UserTable);
                DoExport(SchedulerTable);
                DoExport(SystemSettingTable);
                DoExport(Inform);
                DoExport(Log);
                DoExportInfo();
                DoExportFile(KakinFile);
                DoExportForlder(InfomMailTemplate);
            }
            else
            {
                // Names are compared in lower case, so "Printer" and "printer" both select the
                // printer tables; names matching no branch are ignored.
                if (exportComponents.Any(c => c.ToLowerInvariant() == "printer"))
                {
                    DoExport(PrinterTable);
                }
                if (exportComponents.Any(c => c.ToLowerInvariant() == "user"))
                {
                    DoExport(UserTable);

                }
                if (exportComponents.Any(c => c.ToLowerInvariant() == "scheduler"))
                {
                    DoExport(SchedulerTable);

                }
                if (exportComponents.Any(c => c.ToLowerInvariant() == "systemsetting"))
                {
                    DoExport(SystemSettingTable);
                }
                if (exportComponents.Any(c => c.ToLowerInvariant() == "inform"))
                {
                    // The inform component brings both its tables and the mail template folder.
                    DoExport(Inform);
                    DoExportForlder(InfomMailTemplate);
                }
                if (exportComponents.Any(c => c.ToLowerInvariant() == "kakinfile"))
                {
                    DoExportFile(KakinFile);
                }
            }
            // Packing takes the folder's file list before result.dat is created, so the archive
            // never contains itself.
            string initPath = ZipFoler(targetDir);
            Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("ExportAction", "zipFile---------------------->", "zipFile Begin............... ");
            // The whole packed file is read into one buffer sized to its length and handed to the
            // calling action.
            using (var fileStream = new FileStream(initPath, FileMode.OpenOrCreate))
            {
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);
                act.SetResult(buffer);
            }
            Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("ExportAction", "DoExecute---------------------->", "DoExecute end................. ");
        }
        /// <summary>
        /// Lists the table names of the Printer, User, Scheduler, setting, Inform and Log groups
        /// below, plus formula and costprofile.
        /// </summary>
        internal static readonly List<string> AllTable = new List<string>() {
        "PrinterInfo",
"PrinterGroupInfo",
"PrinterGroupRelationInfo",
"SubGroupRelationInfo",
"PrinterEventAlert",
"ChangedCount",
"ChangedCountTheNew",
"Config",
"ConfigTheNew",
"Discovery",
"DiscoveryTheNew",
"IsMFP",
"IsMFPTheNew",
"Number",
"NumberTheNew",
"PageCount",
"PageCountTheNew",
"PrinterKakinLog",
"Status",
"StatusTheNew",
"Supply",
"SupplyTheNew",
"Tray",
"TrayTheNew",
"Variables",
"VariablesTheNew",
"UserInfo",
"UserGroupInfo",
"UserGroupRelationInfo",
"UserGroupSubGroupRelation",
"LoginAccountInfo",
"UserChangeEvent",
"ActionInfo",
"PrinterSetting",
"SystemSetting",
"UserSetting",
"PrinterGroupSetting",
"UserGroupSetting",
"InformSetting",
"InformEntity",
"LoginLog",
"ScheduleLog"
,"formula","costprofile"
    };
        /// <summary>
        /// Writes ExportInfo.xml with an ExportInfo root holding one Version element, filled from
        /// the DBversion system setting.
        /// </summary>
        private void DoExportInfo()
        {
            var settingMana = SettingFactory.GetInstance().GetComponent();
            XmlDocument doc = new XmlDocument();
            XmlNode nodeExportInfo = doc.CreateNode(XmlNodeType.Element, "ExportInfo", "");
            XmlNode nodeVer = doc.CreateNode(XmlNodeType.Element, "Version", "");
            nodeVer.InnerText = settingMana.GetSystemSetting("DBversion");
            nodeExportInfo.AppendChild(nodeVer);
            doc.AppendChild(nodeExportInfo);

            doc.Save(System.IO.Path.Combine(targetDir, "ExportInfo.xml"));
        }
        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="targetDir"></param>
        private static string ZipFoler(string targetDir)
        {
            // Each entry keeps the full path returned by Directory.GetFiles and the whole content
            // of the file, so every file is held in memory at once.
            var files = (from f in Directory.GetFiles(targetDir)
                         select new { f, destBuffer = File.ReadAllBytes(f) }).Select(c=>new SerializeFileInfo(c.f,c.destBuffer)).ToList();
             
            // The list of SerializeFileInfo is binary-serialized and then GZip-compressed, so a
            // reader must decompress with GZip and then deserialize.
            var formatter = new BinaryFormatter();
            using(Stream memoryStream = new MemoryStream())
            { 

                formatter.Serialize(memoryStream, files);
                // Rewinds the stream so the compressor reads the serialized bytes from the start;
                // otherwise the first read would return nothing.
                memoryStream.Position = 0;
                CreateCompressFile(memoryStream, System.IO.Path.Combine(targetDir, @"result.dat")); 
            
            }
           return System.IO.Path.Combine(targetDir, @"result.dat"); 
        }
         
        /// <summary>
        /// The nested using blocks dispose the GZipStream before the file stream, so the GZip
        /// footer is written before the file closes. The buffer is sized to the whole source, so
        /// the loop usually finishes in one pass.
        /// </summary>
        static void CreateCompressFile(Stream source, string destinationName)
        {
            using (Stream destination = new FileStream(destinationName, FileMode.Create, FileAccess.Write))
            {
                using (var output = new System.IO.Compression.GZipStream(destination, System.IO.Compression.CompressionMode.Compress))
                {
                    byte[] buffer = new byte[source.Length];
                    int length = 0;
                    while ((length = source.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        output.Write(buffer, 0, length);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the top-level files; subfolders and their contents stay. A missing folder
        /// is left alone.
        /// </summary>
        internal static void ClearFolder(string targetDir)
        {
            if (!Directory.Exists(targetDir))
            {
                return;
            }
            foreach (var fi in Directory.GetFiles(targetDir).Select(file => new FileInfo(file)))
            {
                // FileInfo.Delete fails on read-only files, so the flag is cleared first.
                fi.Attributes &= ~(FileAttributes.ReadOnly); 
                fi.Delete();
            }
        }

        /// <summary>
        /// Looks each name up as an XML file in the folder named by the key and skips names with no
        /// file. For KakinFile the key is empty, so ccprof.xml and cprof.xml are looked up directly
        /// under the absolute path.
        /// </summary>
        private void DoExportFile(KeyValuePair<string, List<string>> table)
        {
            var filenames =
              table.Value
                  .Select(fileName => GetFilePath(table.Key, fileName))
                  .Where(name => name != null);
            foreach (var sourceFile in filenames)
            {
                // The copy keeps the source file name and does not overwrite, so two sources with
                // the same name would throw.
                File.Copy(sourceFile, System.IO.Path.Combine(targetDir, new FileInfo(sourceFile).Name));
            }
            
        }
        internal static string GetFilePath(string key,string fileName)
        {
            var filePath = System.IO.Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), key);
            // Only top-level *.xml files count. Removing ".xml" from the name turns ccprof.xml
            // into ccprof for the comparison. Directory.GetFiles throws if the folder does not
            // exist.
            return Directory.GetFiles(filePath, "*.xml").FirstOrDefault(file => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == fileName);
 
        }
        /// <summary>
        /// Copies the top-level XML files of each named folder found under xml\key; files in that
        /// folder's subfolders are not copied.
        /// </summary>
        private void DoExportForlder(KeyValuePair<string, List<string>> table)
        {
            var filenames =
                table.Value
                    .Select(folderName => GetForlderPath(table.Key, folderName))
                    .Where(name => name != null)
                    .SelectMany(name => Directory.GetFiles(name, "*.xml"));
            foreach (var sourceFile in filenames)
            {
                File.Copy(sourceFile, System.IO.Path.Combine(targetDir, new FileInfo(sourceFile).Name));
            }

        }
        internal static string GetForlderPath(string key,string folderName)
        {

            var filePath = System.IO.Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),"xml\\"+key);
            return DoFindFolder(folderName, filePath);
        }

        /// <summary>
        /// Depth-first search: each child is checked by name before its own subtree is searched,
        /// and the first match wins. It returns null when nothing under path matches.
        /// </summary>
        static string DoFindFolder(string folderName, string path)
        {
            foreach (var dir in Directory.GetDirectories(path))
            {
                if (new DirectoryInfo(dir).Name == folderName)
                {
                    return dir;
                }
                var finded = DoFindFolder(folderName, dir);
                if (finded != null)
                {
                    return finded;
                }
            }

            return null;
        }

        /// <summary>
        /// Each table gets its own data store. The table format is built from the found definition
        /// file, the data is read, and then it is written as XML into the working folder. Tables
        /// with no definition file are skipped.
        /// </summary>
        private void DoExport(KeyValuePair<string, List<string>> table)
        {
            foreach (var tableName in table.Value)
            {
                var tablePath = GetTablePath(table.Key, tableName);
                if (tablePath == null)
                {
                    continue;
                }
                var dbAccess =
                    DatabaseAccessFactory.GetInstance().DatabaseAccess;
                IDataStore serverStore = dbAccess.CreateDataStore();
                var format =
                    serverStore.CreateUserTableFormat(tableName, tablePath);
                serverStore.ReadDBDataSet(format);
                serverStore.GetXmlFile(format, targetDir);
            }
        }
        internal static string  GetTablePath(string comName,string fileName)
        {
            var filePath = System.IO.Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\" + comName);
            // A definition file with the _S suffix is preferred: for UserInfo, UserInfo_S.xml
            // anywhere under xml\User wins over UserInfo.xml.
            return DoFind(fileName + "_S", filePath) ?? DoFind(fileName, filePath);
        }
        private static string DoFind(string fileName, string path)
        {
            // Subfolders are searched before the files of path itself, so a match deeper down is
            // returned ahead of one at this level. The lazy query stops at the first subfolder
            // that yields a result.
            var findeds =
                Directory.GetDirectories(path)
                    .Select(dir => DoFind(fileName, dir))
                    .Where(finded => finded != null);
            foreach (var finded in findeds)
            {
                return finded;
            }
            string[] files = Directory.GetFiles(path, "*.xml");

            return
                files.Select(file => new { file, tempName = Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) })
                     .Where(c => c.tempName == fileName || c.tempName == fileName + "_S")
                     .Select(c => c.file).FirstOrDefault();
        }
        internal static readonly KeyValuePair<string,List<string>> PrinterTable = new KeyValuePair<string,List<string>>("Printer", new List<string>()
        {
            "PrinterInfo",
            "PrinterGroupInfo",
            "PrinterGroupRelationInfo",
            "SubGroupRelationInfo",
            "PrinterEventAlert",
            "ChangedCount",
            "ChangedCountTheNew",
            "Config",
            "ConfigTheNew",
            "Discovery",
            "DiscoveryTheNew",
            "IsMFP",
            "IsMFPTheNew",
            "Number",
            "NumberTheNew",
            "PageCount",
            "PageCountTheNew",
            "PrinterKakinLog",
            "Status",
            "StatusTheNew",
            "Supply",
            "SupplyTheNew",
            "Tray",
            "TrayTheNew",
            "Variables",
            "VariablesTheNew",
        });
        internal static readonly KeyValuePair<string,List<string>> UserTable = new KeyValuePair<string,List<string>>("User", new List<string>()
        {
            "UserInfo",
            "UserGroupInfo",
            "UserGroupRelationInfo",
            "UserGroupSubGroupRelation",
            "LoginAccountInfo",
            "UserChangeEvent",
        });
        internal static readonly KeyValuePair<string,List<string>> SchedulerTable =new KeyValuePair<string,List<string>>("Scheduler",  new List<string>()
        {
            "ActionInfo"
        });


        /// <summary>
        /// The key is a folder name under xml, like the other group keys.
        /// </summary>
        internal static readonly KeyValuePair<string,List<string>> SystemSettingTable = new KeyValuePair<string,List<string>>("SettingTablePath", new List<string>()
        {
            "PrinterSetting",
            "SystemSetting",
            "UserSetting",
            "PrinterGroupSetting",
            "UserGroupSetting",
        });

        internal static readonly KeyValuePair<string,List<string>> Inform = new KeyValuePair<string,List<string>>("Inform",new List<string>()
        {
            "InformSetting",
            "InformEntity"
        });
        internal static readonly KeyValuePair<string,List<string>> Log = new KeyValuePair<string,List<string>>("Log",new List<string>()
        {
            "LoginLog",
            "ScheduleLog"
        });
        /// <summary>
        /// Shares the Inform key but lists a folder name, so DoExportForlder looks for a
        /// MailTemplate folder under xml\Inform.
        /// </summary>
        internal static readonly KeyValuePair<string,List<string>> InfomMailTemplate = new KeyValuePair<string,List<string>>("Inform",new List<string>()
        {
        "MailTemplate",

        });
        internal static readonly KeyValuePair<string,List<string>> Mailtemp = new KeyValuePair<string,List<string>>("Mail",new List<string>()
        {
        "DeviceInfoReport",
        "ExceedUseLimit",
        "GaiaStatus",
        "MailInform",
        "PrinterLogon",
        "printerStatus",
        "PrintPageReport",
        "ReportLog",
        "ResetDay",
        "TotalResult",
        "UseStatusReset"
        });
        internal static readonly KeyValuePair<string,List<string>> KakinFile = new KeyValuePair<string,List<string>>("",new List<string>()
        {
        "ccprof","cprof"
        });

    }
    /// <summary>
    /// Serializable is needed because BinaryFormatter serializes each SerializeFileInfo in the
    /// packed list; both fields are set once in the constructor.
    /// </summary>
    [Serializable]
    class SerializeFileInfo
    {
        readonly string fileName;

        readonly byte[] fileBuffer;

        public SerializeFileInfo(string name, byte[] buffer)
        {
            fileName = name;
            fileBuffer = buffer;
        }
        public string FileName
        {
            get { return fileName; }
        }
        public byte[] FileBuffer
        {
            get { return fileBuffer; }
        }
    }
}
