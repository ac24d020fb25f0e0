/*
 * Loads every printer meta XML file in the xml\PrinterMeta folder under the Gaia.AbsPath setting
 * into PrinterType objects, once, when the single shared instance is first built, and answers
 * lookups from that list. A lookup by model class falls back to the type whose model class is
 * "valroNiaCommon". Property infos are gathered by name across all types, either to list table
 * names or to merge one table's columns. ClearInstance drops the instance, so the next GetInstance
 * reads the folder again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class PrinterMetaParser
    {
        private static volatile object mainLock = new object();

        private static volatile PrinterMetaParser instance;

        private readonly string metaFilePath;

        private List<PrinterType> printerTypes;

        private PrinterType _genericType;

        /// <summary>
        /// If InitPrinterTypes throws, construction fails and instance stays null, so the next
        /// GetInstance call tries the whole load again.
        /// </summary>
        private PrinterMetaParser()
        {
            metaFilePath =
                Path.Combine(
                    SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                    "xml\\PrinterMeta");

            InitPrinterTypes();
        }

        /// <summary>
        /// GetInstance
        /// </summary>
        /// <returns></returns>
        public static PrinterMetaParser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new PrinterMetaParser();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// GetMetapath
        /// </summary>
        /// <returns></returns>
        public string GetMetapath()
        {
            return metaFilePath;
        }

        /// <summary>
        /// ClearInstance
        /// </summary>
        public static void ClearInstance()
        {
            // This runs without the lock. Holders of the old instance keep using it, and the next
            // GetInstance builds a new one that parses every file again.
            instance = null;
        }

        /// <summary>
        /// GetPrinterType
        /// </summary>
        /// <param name="typeName">typeName</param>
        /// <returns>PrinterType</returns>
		public PrinterType GetPrinterType(string typeName)
        {
            // Returns the first type, in file order, whose model class equals typeName exactly,
            // with a case-sensitive match.
            foreach (PrinterType type in printerTypes.Where(type => type.GetModelClass() == typeName))
            {
                return type;
            }

            // InitPrinterTypes normally sets the generic type, so the scan below runs only when no
            // file had model class "valroNiaCommon" at load time.
            if (_genericType != null)
            {
               return  _genericType;
            }

            {
                try
                {
					// While no generic type exists, every call parses all files again. Any failure
					// is rethrown as GaiaException with the original kept as the inner exception.
					var files = Directory.GetFiles(
						metaFilePath,
						"*.xml");

                    // The loaded list is kept, so after this path the other lookups still see the
                    // loaded types.
                    this.printerTypes = this.printerTypes ?? new List<PrinterType>();

                    foreach (PrinterType type in  from @file in files
                             select new PrinterMetaUtil(@file, files)
                             into printerMetaUtil
                             select printerMetaUtil.PrinterParser(true)
                                 into type
                                 where type.GetModelClass() == "valroNiaCommon"
                                 select type)
                    {
                        // If several files declare "valroNiaCommon", the last one enumerated wins; if
                        // none do, null is returned.
                        _genericType = type; 
                    }
                }
                catch (Exception e)
                {
                    throw new GaiaException("_genericType not exists",
                        e,
                        GaiaError.ERR_FILE_READWRITE, GaiaLevel.LEVEL_CRITICAL);
                }
            }


            return _genericType;
        }

        /// <summary>
        /// GetTablesName
        /// </summary>
        /// <returns></returns>
        public List<string> GetTablesName()
        {
            if (printerTypes == null)
            {
                throw new GaiaException("printerTypes is null",
                   GaiaError.ERR_FILE_READWRITE,
                   GaiaLevel.LEVEL_CRITICAL);
            }

            List<string> tableNames = new List<string>();
            // The query runs lazily, so the Contains test sees names added by earlier iterations.
            // For example, types listing A,B and B,C give A, B, C in first-seen order. Types whose
            // GetInfos() is null are skipped.
            foreach (PrinterTypePropertyInfo info in 
                from type in printerTypes select type.GetInfos() into typeInfos
                where typeInfos != null
                from info in typeInfos
                where !tableNames.Contains(info.Name)
                select info)
                
            {
                tableNames.Add(info.Name);
            }

            return tableNames;
        }

        /// <summary>
        /// CreatePrinterColumns
        /// </summary>
        /// <param name="tableName">tableName</param>
        /// <returns></returns>
        public List<string> CreatePrinterColumns(string tableName)
        {
            // A table name that no type declares yields an empty list, not an error.
            if (string.IsNullOrEmpty(tableName))
            {
                throw new GaiaException("tableName is null",
                  GaiaError.ERR_INVALID_PARAM,
                  GaiaLevel.LEVEL_CRITICAL);
            }
            IEnumerable<PrinterTypeProperty> propertyList = GetTableClomuns(tableName);
            return propertyList.Select(property => property.Name).ToList();
        }
        private IEnumerable<PrinterTypeProperty> GetTableClomuns(string table)
        {
            if (string.IsNullOrEmpty(table))
            {
                throw new GaiaException("tableName is null",
                  GaiaError.ERR_INVALID_PARAM,
                  GaiaLevel.LEVEL_CRITICAL);
            }
            var properties = new List<PrinterTypeProperty>();

            List<PrinterTypePropertyInfo> typeInfos = GetInfos(table);
            if (typeInfos != null && typeInfos.Count > 0)
            {
                // The Clone() of the first info is the merge target, and each later info is merged
                // into it in printerTypes order. For example, infos from types A, B and C give A's
                // clone merged with B, then with C.
                var typeInfo = typeInfos[0].Clone() as PrinterTypePropertyInfo;
				if(typeInfo == null)
				{
					return null;
				}
                {
                    for (int j = 1; j < typeInfos.Count; j++)
                    {
                        typeInfo.Merge(typeInfos[j]);
                    }

                }
                properties.AddRange(typeInfo.Properties);

            }           
            return properties;
        }
        private List<PrinterTypePropertyInfo> GetInfos(string propertyInfoName)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null",
                    GaiaError.ERR_INVALID_PARAM,
                    GaiaLevel.LEVEL_CRITICAL);
            }

            List<PrinterTypePropertyInfo> result = new List<PrinterTypePropertyInfo>();
            foreach (PrinterType type in printerTypes)
            {
                if (type.GetInfos() != null)
                {
                    result.AddRange(type.GetInfos().FindAll(p => p.Name == propertyInfoName));
                }
            }
            return result;
        }

        private void InitPrinterTypes()
        {
            // Runs from the constructor. A missing or empty folder path fails with its own message
            // before any file is read.
            if (string.IsNullOrEmpty(metaFilePath))
            {
                throw new GaiaException("metaDataPath is null",
                    GaiaError.ERR_FILE_READWRITE,
                    GaiaLevel.LEVEL_CRITICAL);
            }
            if (!Directory.Exists(metaFilePath))
            {
                throw new GaiaException("metaDataPath not exists",
                    GaiaError.ERR_FILE_READWRITE,
                    GaiaLevel.LEVEL_CRITICAL);
            }
            try
            {
                var files = Directory.GetFiles(
                    metaFilePath,
                    "*.xml");
                // The list is replaced rather than added to. Files go in the order
                // Directory.GetFiles returns them, which is also the order lookups search.
                this.printerTypes = new List<PrinterType>();
                foreach (var file in files)
                {
                    var printerMetaUtil = new PrinterMetaUtil(file, files);
                    var type = printerMetaUtil.PrinterParser(true);
                    // If several files declare "valroNiaCommon", the last one read becomes the
                    // generic type, and every file, the generic one included, stays in
                    // printerTypes.
                    if (type.GetModelClass() == "valroNiaCommon")
                    {
                        _genericType = type;
                    }
                    this.printerTypes.Add(type);
                }
            }
            catch
            {
                // An error in any single file fails the whole load, and the original exception is
                // not kept.
                throw new GaiaException("PrinterTypes Init Error",
                 GaiaError.ERR_INIT_FAILED,
                 GaiaLevel.LEVEL_HIGH);
            }
        }

        public List<string> GetAllTypePropertyNames()
        {
            var result = new List<string>();
            // Uses the same lazy first-seen de-duplication as GetTablesName but without its null
            // checks, so every type's GetInfos() must return a list here.
            foreach (var info in from printerType in printerTypes from info in printerType.GetInfos() where !result.Contains(info.Name) select info)
            {
                result.Add(info.Name);
            }
            return result;
        }
    }
}
