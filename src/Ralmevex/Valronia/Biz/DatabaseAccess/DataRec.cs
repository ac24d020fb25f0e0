namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;

    /// <summary>
    /// Add cost - the object that corresponds to the row of the data table
    /// </summary>
    public class DataRec : Common.DatabaseAccess.IDataRec
    {
        #region Fields
        /// <summary>
        /// Lock object for data records
        /// </summary>
        private static volatile object dataRecordLock = new object();

        /// <summary>
        /// Abstract DataSet
        /// </summary>
        private AbstractDataSet abstractDataSet;

        /// <summary>
        /// The list of DataRow objects
        /// </summary>
        private List<DataRow> dataRowList;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the DataRec class
        /// </summary>
        /// <param name="abstractDataSet">The DataSet object handled by abstract</param>
        public DataRec(AbstractDataSet abstractDataSet)
        {
            // The row list comes from the data set, with one row per table, so a key can live in
            // any of those tables.
            this.abstractDataSet = abstractDataSet;
            this.dataRowList = this.abstractDataSet.CreateDataRecord();
        }

        /// <summary>
        /// Initializes a new instance of the DataRec class
        /// </summary>
        /// <param name="dataRows">List of DataRow objects</param>
        public DataRec(List<DataRow> dataRows)
        {
            // The list is stored by reference, not copied, so changes the caller makes later are
            // seen by this record.
            this.dataRowList = dataRows;
        }
        #endregion Constructors

        #region Methods
        #region IDataRec
        /// <summary>
        /// Setting of data
        /// </summary>
        /// <param name="key">Key of target data</param>
        /// <param name="value">Target data</param>
        public void SetDataObject(string key, object value)
        {
            // This tracks whether any row had the column, because a key missing from every table
            // is an error.
            bool hasColumn = false;
            foreach (DataRow dataRow in this.dataRowList)
            {
                // A key present in several tables is written into every one of them, not just the
                // first.
                if (dataRow.Table.Columns.Contains(key))
                {
                    try
                    {
                        // This can throw on a type mismatch or a constraint; the cause is kept as
                        // the inner exception.
                        dataRow[key] = value;
                        hasColumn = true;
                    }
                    catch (Exception exception)
                    {
                        throw new GaiaException("Error - Can not set data object", exception, GaiaError.FAIL_CREATE, GaiaLevel.ERROR);
                    }
                }
            }

            // An empty row list always ends here, because no row can contain the key.
            if (!hasColumn)
            {
                throw new GaiaException("Error - Not contains key", GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// Acquisition of data
        /// </summary>
        /// <param name="key">Object Key</param>
        /// <returns>target data</returns>
        public object GetDataObject(string key)
        {
            foreach (DataRow dataRow in this.dataRowList)
            {
                // Rows are searched in list order and the first table holding the key wins; a
                // DBNull value is returned as is.
                if (dataRow.Table.Columns.Contains(key))
                {
                    return dataRow[key];
                }
            }

            throw new GaiaException("Error - Not contains key", GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
        }   
        #endregion IDataRec

        /// <summary>
        /// To get object list of DataRec inside
        /// </summary>
        /// <returns>object list</returns>
        public List<DataRow> GetDataRowList()
        {
            // Returns the internal list itself, so changes made to it alter this record.
            return this.dataRowList;
        }
        
        #endregion Methods
    }
}
