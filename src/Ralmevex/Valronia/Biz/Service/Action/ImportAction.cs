/*
 * Restores system data from an exported archive in a fixed order. It unpacks the archive into an
 * Import work folder, exports the live data into Current, checks the archive's database version
 * and synchronises the user, user group and printer tables. It then exports again into Synch,
 * merges through DoImportDB, and overwrites standalone tables and profile files from Merge. Both
 * constructors create the four work folders. The archive is gzip data holding either a
 * binary-serialized file list or one XML document that is split into per-table files. Failures set
 * status to error, version or rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using Ionic.Zip;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ImportAction : Action
    {
        /// <summary>
        /// Archive path, set only by the file constructor. DoExecute unpacks whichever of this
        /// field and source is non-null.
        /// </summary>
        private readonly string targetFile;
        /// <summary>
        /// Archive stream, set only by the stream constructor. Unpacking leaves it open, so the
        /// caller still owns and disposes it.
        /// </summary>
        private readonly Stream source;
        /// <summary>
        /// Work folders under the root path plus the temp path. Import holds the unpacked archive.
        /// Current and Synch receive exports of the live data before and after table
        /// synchronisation. Merge supplies the files that DoImport writes back.
        /// </summary>
        private string targetDir;
        private string currentDir;
        private string synchDir;
        private string mergeDir;
        private List<string> importFiles;
        private List<string> currentFiles;

        public ImportAction(string targetFile)
        {
            this.targetFile = targetFile;

            string rootPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            string relativeDir = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Biz.TempFiles.Path");
            // Path.Combine drops rootPath when the configured temp path is itself rooted, and then
            // all four folders sit under that path.
            targetDir = Path.Combine(rootPath, relativeDir, "Import");
            currentDir = Path.Combine(rootPath, relativeDir, "Current");
            synchDir = Path.Combine(rootPath, relativeDir, "Synch");
            mergeDir = Path.Combine(rootPath, relativeDir, "Merge");

            // Missing folders are created up front so the later clearing, exporting and unpacking
            // steps find each folder in place.
            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }
            if (!Directory.Exists(currentDir))
            {
                Directory.CreateDirectory(currentDir);
            }
            if (!Directory.Exists(synchDir))
            {
                Directory.CreateDirectory(synchDir);
            }
            if (!Directory.Exists(mergeDir))
            {
                Directory.CreateDirectory(mergeDir);
            }
        }

        /// <summary>
        /// Sets up the same folders as the file constructor. The stream must support Length,
        /// because DeCompress uses it to size its read buffer.
        /// </summary>
        public ImportAction(Stream source)
        {
            this.source = source;

            string rootPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            string relativeDir = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Biz.TempFiles.Path");
            targetDir = Path.Combine(rootPath, relativeDir, "Import");
            currentDir = Path.Combine(rootPath, relativeDir, "Current");
            synchDir = Path.Combine(rootPath, relativeDir, "Synch");
            mergeDir = Path.Combine(rootPath, relativeDir, "Merge");

            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }
            if (!Directory.Exists(currentDir))
            {
                Directory.CreateDirectory(currentDir);
            }
            if (!Directory.Exists(synchDir))
            {
                Directory.CreateDirectory(synchDir);
            }
            if (!Directory.Exists(mergeDir))
            {
                Directory.CreateDirectory(mergeDir);
            }
        }

        public override void DoExecute (Action act)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // Any exception not caught by an inner block ends with status rollback. This includes
            // one from clearing the Import folder and one from the standalone table imports.
            try
            {
                // 清除目标文件夹文件
                ExportAction.ClearFolder(targetDir);

                // Data that is not gzip, or whose content matches neither archive layout, fails
                // here. That gives status error before any table synchronisation starts.
                try
                {
                    // 解压文件
                    if (targetFile != null)
                    {
                        DeCompress(targetFile, targetDir);
                    }

                    // If both fields were set, both archives would unpack into the same folder,
                    // but each constructor sets only one of them.
                    if (source != null)
                    {
                        DeCompress(source, targetDir);
                    }
                }
                catch
                {
                    result.Add("status", "error");
                    act.SetResult(result);
                    return;
                }

                // 执行导出
                try
                {
                    // Exports the live data into Current before anything is changed. DoImportDB
                    // later receives this folder along with the import.
                    ExportAction exportAction = new ExportAction(currentDir);
                    exportAction.Run();
                }
                catch
                {
                    result.Add("status", "error");
                    act.SetResult(result);
                    return;
                }

                // 如果导入文件的版本号大于系统的版本号
                if (!VersionDBCheck())
                {
                    // VersionDBCheck returns false only when the archive's DBversion is newer than
                    // the system's, so older and equal archives continue.
                    result.Add("status", "version");
                    act.SetResult(result);
                    return;
                }

                // DoImportDB works across all four folders, and the sync, merge and refresh calls
                // below all go through this one instance.
                DoImportDB doImportDB = new DoImportDB(targetDir, currentDir, synchDir, mergeDir);

                // 同步后台的User、用户组、Printer三张表
                try
                {
                    // Synchronises users, then user groups, then printers. A failure in any of
                    // them stops the import with status rollback.
                    doImportDB.DoSynch_UserTable();
                    doImportDB.DoSynch_UserGroupTable();
                    doImportDB.DoSynch_PrinterTable();
                }
                catch
                {
                    result.Add("status", "rollback");
                    act.SetResult(result);
                    return;
                }

                // 执行导出
                try
                {
                    // Exports the data as it stands after synchronisation into Synch.
                    ExportAction synchExportAction = new ExportAction(synchDir);
                    synchExportAction.Run();
                }
                catch
                {
                    result.Add("status", "rollback");
                    act.SetResult(result);
                    return;
                }

                // 输入Merge文件名进行数据的替换
                try
                {
                    // The dictionary returned by DoImportDB.DoImport replaces result. The printer
                    // document that DoImportDB holds is then added as an XML string under
                    // usbAgentPrint.
                    result = doImportDB.DoImport();
                    result.Add("usbAgentPrint", doImportDB.usbAgentPrinterDocumentXml.OuterXml);
                }
                catch
                {
                    result.Add("status", "rollback");
                    act.SetResult(result);
                    return;
                }

                // 替换其他独立表
                DoImport(ExportAction.PrinterTable);
                // Like the printer table call above, these calls are not guarded one by one.
                // DoImport rethrows, so a failure reaches the outer catch and the status becomes
                // rollback.
                DoImport(ExportAction.UserTable);
                DoImport(ExportAction.SchedulerTable);
                DoImport(ExportAction.SystemSettingTable);
                DoImport(ExportAction.Inform);
                DoImport(ExportAction.Log);
                DoImport(ExportAction.KakinFile);
                DoImport(ExportAction.Mailtemp);

                // 刷新必要数据
                Dictionary<string, string> refreshResult = doImportDB.DoRefresh();
                // Only the printer entry of the refresh result is passed on. A null result, or one
                // without that key, adds nothing.
                if (refreshResult != null 
                                && refreshResult.ContainsKey("printer"))
                {
                    result.Add("printer", refreshResult["printer"]);
                }

                // On success no status entry is added here. The caller gets the merge result plus
                // usbAgentPrint and, if present, printer.
                act.SetResult(result);
            }
            catch
            {
                result.Add("status", "rollback");
                act.SetResult(result);
            }
        }

        // 替换文件
        private void DoExportFile(KeyValuePair<string, List<string>> table)
        {
            // For each column that ExportAction maps to a file path, a same-named file in Import
            // replaces the live file. The live file's read-only flag is cleared, the file is
            // deleted, and the imported copy is written in its place. Columns without a path, and
            // files missing from Import, are left alone.
            foreach (var columnName in table.Value)
            {
                string filePath = ExportAction.GetFilePath(table.Key, columnName);
                if (filePath != null)
                {
                    var fileName = Directory.GetFiles(targetDir);
                    foreach (var file in fileName)
                    {
                        if (new FileInfo(file).Name == new FileInfo(filePath).Name)
                        {
                            FileInfo file1 = new FileInfo(filePath);
                            file1.Attributes &= ~FileAttributes.ReadOnly;
                            file1.Delete();
                            File.Copy(file, filePath);
                        }
                    }
                    
                }
            }
        }

        // 替换张贴文件
        private void DoExportForlder(KeyValuePair<string, List<string>> table)
        {
            // For each column mapped to a folder, every file in that folder that has a same-named
            // file in Import is replaced by the imported copy. Other files in the folder stay as
            // they are.
            foreach (var columnName in table.Value)
            {
                string filePath = ExportAction.GetForlderPath(table.Key, columnName);
                if (filePath != null)
                {
                    string[] fileName = Directory.GetFiles(filePath);
                    foreach (var file in fileName)
                    {
                        foreach (var file1 in Directory.GetFiles(targetDir))
                        {
                            if (new FileInfo(file1).Name == new FileInfo(file).Name)
                            {
                                FileInfo filetemp = new FileInfo(file);
                                filetemp.Attributes &= ~FileAttributes.ReadOnly;
                                filetemp.Delete();
                                File.Copy(file1, file);
                            }
                        }
                        
                    }
                    
                }
            }
        }

        // 替换数据库
        private void DoImport(KeyValuePair<string, List<string>> table)
        {
            // Writes back one table group from Merge. For each name in table.Value, Merge is
            // scanned for two kinds of file. A plain name.xml is copied as a profile or mail
            // template file, and a name_X.xml replaces the database table of that name.
            IDatabaseAccess databaseAccess = Common.DatabaseAccess.DatabaseAccessFactory.GetInstance().DatabaseAccess;
            IDataStore store = databaseAccess.CreateDataStore();

            AbstractUserTableFormat atf = null;
                foreach (var columnName in table.Value)
                {
                try
                {
	                foreach (var file in Directory.GetFiles(mergeDir, "*.xml"))
                    {

                        // The regex removes .xml wherever it appears in the name. For example,
                        // ccprof.xml gives ccprof and matches, while Status_X.xml gives Status_X
                        // and falls through to the second check.
                        if (Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == columnName)
                        {
                            string rootPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
                            // ccprof and cprof are saved directly under the root path. Any other
                            // name goes into the xml\Inform\MailTemplate folder below it.
                            if (columnName != "ccprof" && columnName != "cprof")
                            {
                                rootPath = Path.Combine(rootPath, "xml\\Inform\\MailTemplate");
                            }

                            XmlDocument xmlDesc = new XmlDocument();
                            xmlDesc.Load(file);
                            xmlDesc.Save(Path.Combine(rootPath, columnName + ".xml"));

                            // Stops scanning once the plain file is written, so any later _X file
                            // for this name is skipped.
                            break;
                        }

                        // Status_X.xml loses _X.xml and yields Status, which matches the column
                        // name Status.
                        if (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == columnName)
                        {
                            // The format built from the previous matching file is deleted from the
                            // store before a new one is built from this file.
                            if (atf != null)
                            {
                                store.DeleteUserTableFormat(atf);
                            }
                            atf = store.CreateUserTableFormat(columnName, file);
                            // For these two tables, the column format whose name ends in C gets
                            // the table's own name as RealName.
                            if (columnName == "InformEntity")
                            {
                                atf.GetIColumnFormat("InformEntityC").RealName = "InformEntity";
                            }
                            if (columnName == "Status")
                            {
                                atf.GetIColumnFormat("StatusC").RealName = "Status";
                            }
                            // The existing table is dropped first, and then the data from the file
                            // is written through the new format.
                            store.DropTable(atf);
                            store.WriteDBDataSet(atf, true);
                        }
                    }
                }
                catch
                {
                    // Rethrows unchanged, so the failure reaches DoExecute's outer catch.
                    throw;
                }

              }

        }

        /// <summary>
        /// Opens the archive file for reading and disposes it once unpacking is done.
        /// </summary>
        internal void DeCompress(string fileName, string dirPath)
        {
            using (Stream s = File.OpenRead(fileName))
            {
                DeCompress(s, dirPath);
            }
        }

        /// <summary>
        /// Inflates the whole gzip stream into memory, then tries the binary file-list layout. If
        /// that throws, it reads the same bytes as one XML settings document.
        /// </summary>
        internal void DeCompress(Stream source, string dirPath)
        {
            using (Stream ms = new MemoryStream())
            {
                // leaveOpen is true, so disposing the GZipStream does not close source.
                using (GZipStream gZipStream = new GZipStream(source, CompressionMode.Decompress, true))
                {
                    // The buffer is only a chunk size set to the compressed length. The loop reads
                    // until Read returns 0, so larger inflated content is copied over several
                    // passes.
                    byte[] buf = new byte[source.Length];
                    int n;
                    while ((n = gZipStream.Read(buf, 0, buf.Length)) != 0)
                    {
                        ms.Write(buf, 0, n);
                    }
                }
                ms.Flush();
                try
                {
                    ms.Position = 0;
                    DeSerializeFiles(ms, dirPath);
                }
                catch
                {
                    // The failed deserialisation may have moved the stream position, so the stream
                    // is rewound before the fallback reads it.
                    ms.Position = 0;
                    DeMigrationToolSerializeFiles(ms, dirPath);
                }
            }
        }

        /// <summary>
        /// Writes the inflated bytes to ConfigSettting.xml in the target folder, loads that file,
        /// and splits it into one file per table in ExportAction.AllTable.
        /// </summary>
        private void DeMigrationToolSerializeFiles(Stream s, string dirPath)
        {
            byte[] fileBuffer = new byte[s.Length];
            // A single Read is enough here because the stream is the MemoryStream filled by
            // DeCompress.
            s.Read(fileBuffer, 0, fileBuffer.Length);
            s.Seek(0, SeekOrigin.Begin);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            using (FileStream fileStream = new FileStream(Path.Combine(dirPath, "ConfigSettting.xml"), FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(fileBuffer, 0, fileBuffer.Length);
                fileStream.Close();
            }
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(dirPath, "ConfigSettting.xml"));
                foreach (var tableName in ExportAction.AllTable)
                {
                    DeProduceFiles(tableName, dirPath, doc);
                }
            }
        }

        private void DeProduceFiles(string tableName, string targatPath, XmlDocument configSettting)
        {
            // A table with no element under the /ConfigSettting root is skipped and produces no
            // file.
            XmlNode xmlNode = configSettting.SelectSingleNode("/ConfigSettting/" + tableName);
            {
                XmlDocument xmlDocument = new XmlDocument();
                if (xmlNode != null)
                {
                    // formula and costprofile are copied as the node's XML alone. Every other
                    // table gets an XML declaration placed in front.
                    if (tableName == "formula" || tableName == "costprofile")
                    {
                        xmlDocument.InnerXml = xmlNode.OuterXml;
                    }
                    else
                    {
                        xmlDocument.InnerXml = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>" + xmlNode.OuterXml;
                    }
                    // formula becomes ccprof.xml and costprofile becomes cprof.xml, the names
                    // DoImport copies as profile files. Other tables become name_X.xml, the form
                    // that DoImport and VersionDBCheck look for.
                    switch (tableName)
                    {
                        case "formula":
                            xmlDocument.Save(Path.Combine(targatPath, "ccprof.xml"));
                            break;
                        case "costprofile":
                            xmlDocument.Save(Path.Combine(targatPath, "cprof.xml"));
                            break;
                        default:
                            xmlDocument.Save(Path.Combine(targatPath, tableName + "_X.xml"));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Deserialises a list of SerializeFileInfo through the restricting binder. Each entry's
        /// FileBuffer is then written to a file in dirPath, overwriting any file of the same name.
        /// </summary>
        private static void DeSerializeFiles(Stream s, string dirPath)
        {
            IFormatter fmt = new BinaryFormatter();
            fmt.Binder = new SerializeFileInfoBinder();
            List<SerializeFileInfo> files = (List<SerializeFileInfo>)fmt.Deserialize(s);

            foreach (SerializeFileInfo file in files)
            {
                // Only the file name part is kept, so any folder part in FileName is dropped and
                // each file is written directly into dirPath.
                string fileName = Path.GetFileName((file.FileName));
                if (fileName != null)
                {
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    string f = Path.Combine(dirPath, fileName);
                    using(FileStream fileStream = new FileStream(f, FileMode.Create, FileAccess.Write))
                    {
                        fileStream.Write(file.FileBuffer, 0, file.FileBuffer.Length);
                        fileStream.Close();
                    }                    
                }
            }
        }

        /// <summary>
        /// 只允许反序列化导入文件列表所需的类型
        /// </summary>
        private sealed class SerializeFileInfoBinder : SerializationBinder
        {
            /// <summary>
            /// Maps only SerializeFileInfo, its array and List&lt;SerializeFileInfo&gt; to types.
            /// Any other type name throws SerializationException, which makes DeCompress fall back
            /// to the XML layout.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                string fileInfoName = typeof(SerializeFileInfo).FullName;
                if (typeName == fileInfoName)
                {
                    return typeof(SerializeFileInfo);
                }
                if (typeName == fileInfoName + "[]")
                {
                    return typeof(SerializeFileInfo[]);
                }
                // The list's type name embeds the element's assembly-qualified name. So only the
                // prefix up to the element type and the following comma is compared.
                if (typeName != null
                    && typeName.StartsWith("System.Collections.Generic.List`1[[" + fileInfoName + ",", StringComparison.Ordinal))
                {
                    return typeof(List<SerializeFileInfo>);
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }

        /// <summary>
        /// 打印机配置对比
        /// </summary>
        /// <param name="importPrinterId"></param>
        /// <param name="currentPrinterID"></param>
        private void DoPrinterConfig(string importPrinterId, string currentPrinterID)
        {
            string importFilePath = this.importFiles
                .Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Config");

            string currentDirPath = this.currentFiles
                .Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Config");

            XmlDocument importDoc = new XmlDocument();
            importDoc.Load(importFilePath);
            XmlNodeList importPrinterInfoList = importDoc.SelectNodes("/PrinterInfo/PrinterInfo");            

            XmlDocument currentDoc = new XmlDocument();
            currentDoc.Load(currentDirPath);
            XmlNodeList currentPrinterInfoList = importDoc.SelectNodes("/PrinterInfo/PrinterInfo");            
        }

        /// <summary>
        /// 2010/11/11 打印机发现对比
        /// </summary>
        /// <param name="importPrinterId"></param>
        /// <param name="currentPrinterID"></param>
        private void DoPrinterDiscovery(string importPrinterId, string currentPrinterID)
        {
            
        }

        /// <summary>
        /// Printer-related table names. Twenty of the 24 come in pairs with a TheNew counterpart.
        /// </summary>
        internal static readonly List<string> PrinterMergeTable
            = new List<string>() {"PrinterInfo", "PrinterSetting", "PrinterEventAlert",
            "ChangedCount", "ChangedCountTheNew", "Config", "ConfigTheNew", "Discovery", "DiscoveryTheNew",
            "IsMFP", "IsMFPTheNew", "Number", "NumberTheNew", "PageCount", "PageCountTheNew", "PrinterKakinLog",
            "Status", "StatusTheNew", "Supply", "SupplyTheNew", "Tray", "TrayTheNew", "Variables", "VariablesTheNew"    
            };

        /// <summary>
        /// Compares the Version in ExportInfo.xml with the system Version setting, part by part. It
        /// returns false as soon as a system part is smaller than the import part at the same
        /// position. It also returns false when the file cannot be loaded or a part is not a
        /// number.
        /// </summary>
        private bool VersionCheck()
        {
            String VersionFile = Directory.GetFiles(targetDir, "*.xml").ToList().Find(file => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == "ExportInfo");

            try
            {
                String VersionStr = string.Empty;
                XmlDocument doc = new XmlDocument();
                doc.Load(VersionFile);
                string currengValue = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Version");
                if (doc.SelectSingleNode("/ExportInfo/Version") != null)
                {
                    VersionStr = doc.SelectSingleNode("/ExportInfo/Version").InnerText;
                }

                // A missing or empty version passes, and so does a version with a different number
                // of parts.
                if (!String.IsNullOrEmpty(VersionStr))
                {
                    var impVersion = VersionStr.Split('.').ToList();
                    var sysVersion = currengValue.Split('.').ToList();

                    if (impVersion.Count == sysVersion.Count)
                    {
                        for (int i = 0; i < impVersion.Count; i++ )
                        {
                            if(int.Parse(sysVersion[i]) < int.Parse(impVersion[i]))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the DBversion row of SystemSetting_X.xml in the Import folder and compares it with
        /// the system DBversion from the first part onward. The first larger system part accepts,
        /// and the first smaller one rejects. Any exception returns true, including a missing file
        /// or a part that is not a number.
        /// </summary>
        private bool VersionDBCheck()
        {
            String VersionFile = Directory.GetFiles(targetDir, "*.xml").ToList().Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "SystemSetting");
            try
            {
                var VersionStr = string.Empty;
                var doc = new XmlDocument();
                doc.Load(VersionFile);
                string currengValue = SettingFactory.GetInstance().GetComponent().GetSystemSetting("DBversion");
                var nodes = doc.SelectNodes("/SystemSetting/SystemSetting");
                if (nodes != null && nodes.Count > 0)
                {
                    foreach (XmlNode node in nodes)
                    {
                        var keyNode = node.SelectSingleNode("SettingKey");
                        if (keyNode != null && keyNode.InnerText == "DBversion")
                        {
                            var valueNode = node.SelectSingleNode("SettingValue");
                            if (valueNode != null)
                            {
                                VersionStr = valueNode.InnerText;


                                // An empty value, or a different number of parts, skips the
                                // comparison and counts as a pass.
                                if (!String.IsNullOrEmpty(VersionStr))
                                {
                                    var impVersion = VersionStr.Split('.').ToList();
                                    var sysVersion = currengValue.Split('.').ToList();

                                    if (impVersion.Count == sysVersion.Count)
                                    {
                                        // For example, system 2.5.0 against import 2.4.9 breaks at
                                        // the second part and passes. System 2.3.1 against import
                                        // 2.4.0 returns false at the second part. Equal versions
                                        // pass.
                                        for (int i = 0; i < impVersion.Count; i++)
                                        {
                                            if (int.Parse(sysVersion[i]) > int.Parse(impVersion[i]))
                                            {
                                                break;
                                            }
                                            if (int.Parse(sysVersion[i]) < int.Parse(impVersion[i]))
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return true;
            }

            return true;
        }
    }
}
