/*
 * Wraps a System.Data.DataColumn and exposes its settings through IColumnFormat. The constructor
 * sets defaults: a nullable string column with no length limit, no auto increment and a DBNull
 * default. Most setters write through while holding one lock shared by every instance, so writes
 * to any two columns are serialized while getters read without locking. MaxLength and DataType
 * check their values and turn every rejection into a GaiaException with code DBA0003. RealName and
 * IsSelectColumn are kept in the column's extended properties, and Dispose disposes the wrapped
 * column.
 */
using System;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Threading;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    public class ColumnFormat : IColumnFormat, IDisposable
    {
        /// <summary>
        /// Set once in the constructor, but ColumnID reads the wrapped column's name instead of
        /// this field.
        /// </summary>
        private string columnID;

        /// <summary>
        /// The wrapped column; every property except ColumnID's backing field reads or writes it
        /// directly.
        /// </summary>
        private System.Data.DataColumn userDataColumn;

        /// <summary>
        /// Static, so one lock guards writes across all ColumnFormat instances, not just this one.
        /// </summary>
        private static volatile object columnLock = new object();

        /// <summary>
        /// MaxLength -1 means no length limit, and DBNull.Value leaves new rows empty for this
        /// column unless a value is given.
        /// </summary>
        public ColumnFormat(string inColumnID)
        {
            this.userDataColumn = new System.Data.DataColumn();
            this.userDataColumn.ColumnName = inColumnID;
            this.userDataColumn.AllowDBNull = true;
            this.userDataColumn.MaxLength = -1;
            this.userDataColumn.Unique = false;
            this.userDataColumn.AutoIncrement = false;
            this.userDataColumn.AutoIncrementSeed = 0;
            this.userDataColumn.AutoIncrementStep = 1;
            this.userDataColumn.ReadOnly = false;
            this.userDataColumn.DataType = typeof(String);
            this.userDataColumn.Expression = string.Empty;
            this.userDataColumn.DefaultValue = System.DBNull.Value;
            this.columnID = inColumnID;
        }

        public string ColumnID
        {
            get
            {
                return this.userDataColumn.ColumnName;
            }
        }

        public bool AllowDBNull
        {
            get
            {
                return this.userDataColumn.AllowDBNull;
            }
            set
            {
                bool bResult = false;
                try
                {
                    // The ref flag becomes true only once the lock is actually taken, so the
                    // finally block releases the lock only when it was acquired, even if Enter
                    // itself fails.
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.AllowDBNull = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public bool AutoIncrement
        {
            get
            {
                return this.userDataColumn.AutoIncrement;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.AutoIncrement = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public bool Unique
        {
            get
            {
                return this.userDataColumn.Unique;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.Unique = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public int MaxLength
        {
            get
            {
                return this.userDataColumn.MaxLength;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);

                    // -1 is let through as "no limit"; any other value must fall in 1 to 4000, so
                    // 0, -5 or 4001 throw while 1 and 4000 pass on.
                    if (value != -1)
                    {
                        if (value <= 0 || value > 4000)
                        {
                            // Thrown inside the try, so the finally block still releases the lock.
                            throw new GaiaException("Error Invalid value", GaiaError.DBA0003, GaiaLevel.Error);
                        }
                    }
                    // Any exception the DataColumn raises for an accepted value is rethrown with
                    // the same error code and keeps the original as its inner exception.
                    try
                    {
                        this.userDataColumn.MaxLength = value;
                    }
                    catch (Exception ex)
                    {
                        throw new GaiaException("Error Invalid value", ex, GaiaError.DBA0003, GaiaLevel.Error);
                    }
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public Type DataType
        {
            get
            {
                return this.userDataColumn.DataType;
            }
            // Unlike the other setters, this one takes no lock.
            set
            {
                // Only these nine types are accepted, and they are matched by simple type name;
                // for example typeof(decimal) has the name "Decimal", reaches the else branch and
                // throws.
                if (value.Name == "Boolean" ||
                    value.Name == "DateTime" ||
                    value.Name == "Double" ||
                    value.Name == "Guid" ||
                    value.Name == "Int16" ||
                    value.Name == "Int32" ||
                    value.Name == "Int64" ||
                    value.Name == "Single" ||
                    value.Name == "String")
                {

                    try
                    {
                        // An accepted type can still be refused by the DataColumn itself, which is
                        // reported the same way as an unlisted type but with the cause attached.
                        this.userDataColumn.DataType = value;
                    }
                    catch (Exception ex)
                    {
                        throw new GaiaException("Exception - Invalid [value]", ex, GaiaError.DBA0003, GaiaLevel.Error);
                    }

                }
                else
                {
                    throw new GaiaException("Exception - Invalid [value]", GaiaError.DBA0003, GaiaLevel.Error);
                }
            }
        }

        public long AutoIncrementSeed
        {
            get
            {
                return this.userDataColumn.AutoIncrementSeed;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.AutoIncrementSeed = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public long AutoIncrementStep
        {
            get
            {
                return this.userDataColumn.AutoIncrementStep;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.AutoIncrementStep = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public bool ReadOnly
        {
            get
            {
                return this.userDataColumn.ReadOnly;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.ReadOnly = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public string Expression
        {
            get
            {
                return this.userDataColumn.Expression;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.Expression = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public object DefaultValue
        {
            get
            {
                return this.userDataColumn.DefaultValue;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);
                    this.userDataColumn.DefaultValue = value;
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public string RealName
        {
            get
            {
                // Returns an empty string when no real name was ever set; otherwise the stored
                // value is converted to a string.
                if (userDataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    return Convert.ToString(userDataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME]);
                return String.Empty;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);

                    // The extended properties collection rejects Add for a key already present, so
                    // any old entry is removed first, which makes repeated sets overwrite.
                    if (userDataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                        userDataColumn.ExtendedProperties.Remove(Resources.EXTPROP_REALNAME);

                    userDataColumn.ExtendedProperties.Add(Resources.EXTPROP_REALNAME, value);
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }

        public bool IsSelectColumn
        {
            get
            {
                // Defaults to true, so a column counts as selected until IsSelectColumn is
                // explicitly set to false.
                return userDataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_SELECT)
                    ? Convert.ToBoolean(userDataColumn.ExtendedProperties[Resources.EXTPROP_SELECT])
                    : true;
            }
            set
            {
                bool bResult = false;
                try
                {
                    Monitor.Enter(columnLock, ref bResult);

                    // Same remove-then-add step as RealName, so setting the flag twice does not
                    // throw.
                    if (userDataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_SELECT))
                        userDataColumn.ExtendedProperties.Remove(Resources.EXTPROP_SELECT);

                    userDataColumn.ExtendedProperties.Add(Resources.EXTPROP_SELECT, value);
                }
                finally
                {
                    if (bResult)
                        Monitor.Exit(columnLock);
                }
            }
        }
        /// <summary>
        /// Keeps the wrapped column from being disposed more than once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Runs the disposal logic through Dispose(true) and then tells the runtime to skip
        /// finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The wrapped column is disposed only on the first call and only when disposing is true; a
        /// call with false disposes nothing but still sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.userDataColumn.Dispose();
                }
            }
            // Set on every path, including when disposing was false, so a later Dispose(true) will
            // not dispose the wrapped column.
            this.disposed = true;
        }
    }
}
