/*
 * Reads and writes a DataSet as an XML file whose location is fixed when the object is built. The
 * constructor splits the given path into a directory and a file name and creates that directory if
 * it is missing. Each method rebuilds the full path from these two parts, using the current
 * directory when the directory part is empty and DataFile.xml when the file-name part is empty.
 * WriteFileDataSet merges any existing file contents into the caller's set before writing, so rows
 * already on disk are kept. Every failure is rethrown as a GaiaException.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Security.Cryptography;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    public class DataFileAccessor
    {
        #region Fields
        /// <summary>
        /// Directory part of the constructor's path; empty when the path had no directory, such as
        /// "data.xml".
        /// </summary>
        string databaseOutputFileName = string.Empty;
        /// <summary>
        /// File-name part of the constructor's path; empty when the path ends in a directory
        /// separator.
        /// </summary>
        string databaseOutputPath = string.Empty;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Splits outputFile once, so "out/data.xml" gives directory "out" and file "data.xml", and
        /// creates the directory now so that later writes have a place to go.
        /// </summary>
        public DataFileAccessor(string outputFile)
        {
            // Initialize
            if(null == outputFile || 0 == outputFile.Length)
            {
                throw new GaiaException("Error - outputFile",
                                        GaiaError.SYSTEM_PARAM_NULL,
                                        GaiaLevel.SYSTEM_LEVEL_FATAL);
            }

            try
            {
				// GetDirectoryName can return null, for example for a root path, and the Length
				// check below then throws, which the catch turns into a GaiaException.
				databaseOutputPath     = Path.GetDirectoryName(outputFile);
				databaseOutputFileName = Path.GetFileName(outputFile);

				// An empty directory part means the current directory, which already exists, so
				// nothing is created.
				if (0 != databaseOutputPath.Length && !Directory.Exists(databaseOutputPath))
				{
					Directory.CreateDirectory(databaseOutputPath);
				}
            }
            catch(Exception e)
            {
                // Any I/O failure here is reported with the parameter error code and fatal level,
                // the same as an empty path.
                throw new GaiaException("Exception - System.IO.", e,
                                        GaiaError.SYSTEM_PARAM_NULL,
                                        GaiaLevel.SYSTEM_LEVEL_FATAL);
            }
        }

        /// <summary>
        /// Runs the same path check and directory set-up as the single-argument constructor.
        /// </summary>
        public DataFileAccessor(string outputFile, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList)
        {
            // Initialize
            if(null == outputFile || 0 == outputFile.Length)
            {
                throw new GaiaException("Error - outputFile",
                                        GaiaError.SYSTEM_PARAM_NULL,
                                        GaiaLevel.SYSTEM_LEVEL_FATAL);
            }

            try
            {
                databaseOutputPath = Path.GetDirectoryName(outputFile);
                databaseOutputFileName = Path.GetFileName(outputFile);

				if (0 != databaseOutputPath.Length && !Directory.Exists(databaseOutputPath))
				{
					Directory.CreateDirectory(databaseOutputPath);
				}
            }
            catch(Exception e)
            {
                throw new GaiaException("Exception - System.IO.", e,
                                        GaiaError.SYSTEM_PARAM_NULL,
                                        GaiaLevel.SYSTEM_LEVEL_FATAL);
            }
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Loads the XML file into the caller's DataSet as it is, without clearing it first.
        /// </summary>
        public void ReadFileDataSet(DataSet dataSet)
        {
            // Initialize
            string dataFileName = string.Empty;
            string savePath     = string.Empty;
            if (0 == databaseOutputPath.Length)
            {
                savePath = Directory.GetCurrentDirectory();
            }
            else
            {
                savePath = databaseOutputPath;
            }
            if (0 == databaseOutputFileName.Length)
            {
                dataFileName = "DataFile.xml";
            }
            else
            {
                dataFileName = databaseOutputFileName;
            }
            // With an empty directory part and file part "x.xml", this gives the current directory
            // joined with "x.xml".
            string path = Path.Combine(savePath, dataFileName);

            // A missing file is a fatal error here, whereas GetDFDataSet returns an empty set in
            // that case.
            if (File.Exists(path))
            {
                try
                {
                    dataSet.ReadXml(path);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - ReadXml", e,
                                            GaiaError.SYSTEM_INFO_INVALID,
                                            GaiaLevel.SYSTEM_LEVEL_HIGH);
                }
            }
            else
            {
                // File not found!
                throw new GaiaException("Exception - not ReadFile",
                                        GaiaError.SYSTEM_INFO_ERROR,
                                        GaiaLevel.SYSTEM_LEVEL_FATAL);
            }
        }

        /// <summary>
        /// Saves the caller's DataSet to the file. If the file already exists, its contents are
        /// first merged into the caller's set, so the caller's set is changed and then written out
        /// whole.
        /// </summary>
        public void WriteFileDataSet(DataSet dataSet)
        {
            // Initialize
            string dataFileName = string.Empty;
            string savePath     = string.Empty;
            if (0 == databaseOutputPath.Length)
            {
                savePath = Directory.GetCurrentDirectory();
            }
            else
            {
                savePath = databaseOutputPath;
            }
            if (0 == databaseOutputFileName.Length)
            {
                dataFileName = "DataFile.xml";
            }
            else
            {
                dataFileName = databaseOutputFileName;
            }
            string path = Path.Combine(savePath, dataFileName);

            // Exists
            if (File.Exists(path))
            {
                // The existing file is read into a separate set so that its rows can be merged
                // into the caller's set rather than replace it.
                DataSet readDataSet = new DataSet();

                // ReadXml
                try
                {
                    readDataSet.ReadXml(path);
                }
                catch (Exception e)
                {
                    // The finally block further down covers only the merge, so the set must be
                    // disposed here before the throw.
                    readDataSet.Dispose();

                    throw new GaiaException("Exception - readDataSet.ReadXml", e,
                                            GaiaError.SYSTEM_INFO_INVALID,
                                            GaiaLevel.SYSTEM_LEVEL_HIGH);
                }

                // Merge
                try
                {
                    // This changes the caller's set. Changed rows that share a primary key keep
                    // the caller's current values, and rows without a key match are added.
                    dataSet.Merge(readDataSet, true);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - dataSet.Merge", e,
                                            GaiaError.SYSTEM_INFO_INVALID,
                                            GaiaLevel.SYSTEM_LEVEL_HIGH);
                }
                finally
                {
                    readDataSet.Dispose();
                }

                // WriteXml
                try
                {
                    // Overwrites the file with the merged set, so it now holds both the rows on
                    // disk and the caller's rows.
                    dataSet.WriteXml(path);
                }
                catch(Exception e)
                {
                    throw new GaiaException("Exception - WriteXml", e,
                                            GaiaError.SYSTEM_INFO_INVALID,
                                            GaiaLevel.SYSTEM_LEVEL_HIGH);
                }
            }
            else
            {
                // Recreates the directory if it was removed after construction and does nothing if
                // it exists; it sits outside the try, so its errors are not wrapped.
                Directory.CreateDirectory(savePath);

                // WriteXml
                try
                {
                    dataSet.WriteXml(path);
                }
                catch(Exception e)
                {
                    throw new GaiaException("Exception - WriteXml", e,
                                            GaiaError.SYSTEM_INFO_INVALID,
                                            GaiaLevel.SYSTEM_LEVEL_HIGH);
                }
            }
        }
        #endregion Methods

        #region Inner Methods
        /// <summary>
        /// Returns a new DataSet loaded from the file, or an empty one when no file exists; only a
        /// read failure throws.
        /// </summary>
        internal DataSet GetDFDataSet()
        {
            // Initialize
            string dataFileName = string.Empty;
            string savePath     = string.Empty;
            if (0 == databaseOutputPath.Length)
            {
                savePath = Directory.GetCurrentDirectory();
            }
            else
            {
                savePath = databaseOutputPath;
            }
            if (0 == databaseOutputFileName.Length)
            {
                dataFileName = "DataFile.xml";
            }
            else
            {
                dataFileName = databaseOutputFileName;
            }
            string path = Path.Combine(savePath, dataFileName);
            DataSet dataFile = new DataSet();

            using(dataFile)
            {
                // Read data file.
                if(File.Exists(path))
                {
                    try
                    {
                        dataFile.ReadXml(path);
                    }
                    catch(Exception e)
                    {
                        throw new GaiaException("Exception - ReadXml", e,
                                                GaiaError.SYSTEM_INFO_INVALID,
                                                GaiaLevel.SYSTEM_LEVEL_HIGH);
                    }
                }
            }

            return dataFile;
        }
        #endregion Inner Methods
    }
}
