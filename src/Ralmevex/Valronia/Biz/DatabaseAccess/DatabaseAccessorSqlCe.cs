/*
 * Reads and writes SQL Server Compact database files on behalf of DataSet-based code. It creates,
 * checks and deletes the database file, creates tables and columns to match DataTables, and loads
 * and saves rows through SqlCeDataAdapter commands built from the DataSet schema. Each instance
 * holds one SqlCeConnection, which DBConnectCheck creates and opens during construction (optional
 * in the three-argument constructor). Most operations note whether that connection was already
 * open, open it if needed, and close it again only when they opened it themselves. Table and
 * column names come from the REALNAME extended property when it is present and from the DataSet
 * names otherwise. Most failures are first sent to every registered IDBErrorEventHandler with a
 * category such as "connect", "read" or "write", and are then rethrown as a GaiaException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.IO;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// Concrete accessor for SQL Server Compact. It supplies the SqlCe versions of the connection
    /// handling, type mapping and relation SQL members that it overrides from
    /// AbstractDatabaseAccessor.
    /// </summary>
    internal class DatabaseAccessorSqlCe:AbstractDatabaseAccessor
    {
        /// <summary>
        /// The one connection that every instance method works on. DBConnectCheck creates it and
        /// leaves it open. Methods that find it Open leave it open, and methods that find it closed
        /// open it and close it again, so its state after construction decides whether later calls
        /// keep it open.
        /// </summary>
        private SqlCeConnection connection = null;

        /// <summary>
        /// Static, so a single lock is shared by all instances. Only GetDBDataSet takes it, which
        /// means two schema dumps from any instances never overlap, while every other method runs
        /// without waiting on it.
        /// </summary>
        private static volatile object accessLock = new object();

        /// <summary>
        /// Rewrites the caller's connection string before using it: it sets the autoshrink
        /// threshold and replaces a non-empty password with its decrypted form. It then opens the
        /// connection at once, so a missing file or a wrong password already fails here with a
        /// GaiaException.
        /// </summary>
        internal DatabaseAccessorSqlCe(string connectStr)
        {
            SqlCeConnectionStringBuilder cb = new SqlCeConnectionStringBuilder(connectStr);
            // Autoshrink Threshold is the percentage of free space the SqlCe file may hold before
            // it is shrunk automatically. Both constructors write 10 into the string they connect
            // with, but CreateDatabase does not add it.
            cb.AutoshrinkThreshold = 10;

            //if exist password
            if (cb.Password != String.Empty)
            {
                //decrypt password
                cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData(cb.Password);
            }

            // DatabaseConnectStr therefore stores the rewritten string, with the decrypted
            // password and the threshold, not the text the caller passed in.
            connectStr=cb.ConnectionString;

            // This constructor assigns no handler list before connecting, which is why
            // DBConnectCheck also copes with a null AlertEventHandlerList. On success the
            // connection stays open after construction.
            DBConnectCheck(connectStr);

            DatabaseConnectStr = connectStr;
            DatabaseType = Resources.DBTYPE_SQLSERVERCE;
        }

        /// <summary>
        /// Rewrites the string the same way as the one-argument constructor. It also takes the
        /// alert handlers, so that a failed connect can be reported to them, and lets the caller
        /// skip connecting altogether.
        /// </summary>
        internal DatabaseAccessorSqlCe(string connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList, bool doConnect)
        {
            // Assigned before DBConnectCheck can run, because its failure path sends the error
            // message to these handlers.
            AlertEventHandlerList = alertEventHandlerList;

            SqlCeConnectionStringBuilder cb = new SqlCeConnectionStringBuilder(connectStr);
            cb.AutoshrinkThreshold = 10;

            //if exist password
            if (cb.Password != String.Empty)
            {
                //decrypt password
                cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData(cb.Password);
            }

            connectStr = cb.ConnectionString;

            // When doConnect is false, no SqlCeConnection is created and the connection field
            // keeps its null initial value. Methods that read its State, such as WriteDBDataSet,
            // then end in an exception.
            if (doConnect) { DBConnectCheck(connectStr); }

            DatabaseConnectStr = connectStr;
            DatabaseType = Resources.DBTYPE_SQLCLIENT;
        }

        /// <summary>
        /// Creates an empty database file at the Data Source path, first creating the folder when
        /// it is missing. A non-empty password is decrypted before the engine sees it. Any failure
        /// is sent to every handler with the "write" category and then wrapped in a GaiaException.
        /// </summary>
        internal static void CreateDatabase(string connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList)
        {
            SqlCeConnectionStringBuilder cb = new SqlCeConnectionStringBuilder(connectStr);

            //if exist password
            if (cb.Password != String.Empty)
            {
                //decrypt password
                cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData(cb.Password);
            }

            // The using block disposes the engine whether creation succeeds or fails.
            using (SqlCeEngine engine = new SqlCeEngine(cb.ConnectionString))
            {
                try
                {
                    // FileInfo resolves a relative Data Source against the current directory, so
                    // DirectoryName is a full folder path. If the file already exists,
                    // CreateDatabase on the engine throws, and that error ends in the catch below.
                    FileInfo fi = new FileInfo(cb.DataSource);
                    if (!Directory.Exists(fi.DirectoryName))
                    {
                        Directory.CreateDirectory(fi.DirectoryName);
                    }

                    engine.CreateDatabase();
                }
                catch (Exception ex)
                {
                    foreach (IDBErrorEventHandler handler in alertEventHandlerList.Values)
                    {
                        handler.Send(ex.Message, "write");
                    }
                    throw new GaiaException("Error - Create Database" ,ex ,GaiaError.Processing ,GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// Checks only whether a file exists at the Data Source path. The file is not opened and no
        /// password is needed, so any file at that path counts as an existing database.
        /// </summary>
        internal static bool ExistsDatabase(string connectStr)
        {
            SqlCeConnectionStringBuilder cb = new SqlCeConnectionStringBuilder(connectStr);
            FileInfo fi = new FileInfo(cb.DataSource);

            return fi.Exists;
        }

        /// <summary>
        /// Removes the database by deleting its file, without opening it. File.Delete does nothing
        /// when the file is absent but its folder exists. A file still held open, for example by an
        /// accessor's connection, raises an error that becomes a GaiaException with the Usage
        /// level.
        /// </summary>
        internal static void DropDatabase(String connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList)
        {
            SqlCeConnectionStringBuilder cb = new SqlCeConnectionStringBuilder(connectStr);

            try
            {
                File.Delete(cb.DataSource);
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in alertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "write");
                }
                throw new GaiaException("Database [" + cb.DataSource + "] could not delete", ex, GaiaError.Connection, GaiaLevel.Usage);
            }
        }

        /// <summary>
        /// Sends every table's pending row changes to the database in one transaction and creates
        /// any missing table first. When insertIdentity is true, identity values from the DataSet
        /// are written as they are and the identity seed is moved past them afterwards. When it is
        /// false, the database generates the identities and GetIDentityValue copies them back into
        /// the rows.
        /// </summary>
        internal override void WriteDBDataSet(DataSet dataSet, Boolean insertIdentity)
        {
            SqlCeConnection conn;
            Boolean open = false;
            try
            {
                // A null connection, left by constructing without connecting, throws at the State
                // read below and is reported as a "connect" failure.
                conn = this.connection;
                if (conn.State == ConnectionState.Open) { open = true; }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connect");
                }
                throw new GaiaException("Exception - SqlCeConnection", ex, GaiaError.Connection, GaiaLevel.Usage);
            }

            // Tables are handled in the order GetSortedDataTableList returns. CreateTable writes
            // FOREIGN KEY clauses that name the parent table, so when both tables are new, a
            // parent has to come before its children in this order.
            List<DataTable> dts = GetSortedDataTableList(dataSet);

            // Opened here only when it was found closed. The same flag decides the Close at the
            // end, so a caller that had the connection open keeps it open.
            if (!open)
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                    {
                        handler.Send(ex.Message, "connect");
                    }
                    throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Processing);
                }
            }

            // All tables share this transaction. A failure in any table also undoes the changes
            // already made for the tables before it.
            using (SqlCeTransaction transaction = conn.BeginTransaction())
            {
                // A single command holds the identity statements for every table; its text is
                // replaced before each execution.
                using (SqlCeCommand command = new SqlCeCommand(String.Empty, conn, transaction))
                {
                    try
                    {
                        foreach (DataTable dt in dts)
                        {
                            // CreateTable creates the table only when INFORMATION_SCHEMA has no
                            // table of that name. An existing table keeps its current columns even
                            // if the DataTable has more; AlterTableAddColumn is the method that
                            // adds those.
                            CreateTable(conn, dt, transaction);
                            // The adapter's four commands are built without a transaction, so each
                            // one is enlisted here before Update runs it.
                            SqlCeDataAdapter dataAdapter = CreateAdapterCommand(conn, dt, insertIdentity);
                            dataAdapter.SelectCommand.Transaction = transaction;
                            dataAdapter.InsertCommand.Transaction = transaction;
                            dataAdapter.UpdateCommand.Transaction = transaction;
                            dataAdapter.DeleteCommand.Transaction = transaction;
                            // The IDENTITY statements need the database table name, which is the
                            // REALNAME property when present. Update below is still keyed by the
                            // DataSet name dt.TableName.
                            String identityTableName = dt.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME) ? Convert.ToString(dt.ExtendedProperties[Resources.EXTPROP_REALNAME]) : dt.TableName;

                            try
                            {
                                // Identity insert is switched on only when the caller supplies
                                // identity values and the table has an identity column. The
                                // resource statement is formatted with the database table name.
                                if (insertIdentity && HasIdentityColumn(dt))
                                {
                                    command.CommandText = String.Format(Resources.SQL_IDENTITY_INSERT_ON, identityTableName);
                                    command.ExecuteNonQuery();
                                }

                                // Runs the INSERT, UPDATE or DELETE command for each added,
                                // modified or deleted row of this table only. An UPDATE or DELETE
                                // whose WHERE clause, built from the row's original values,
                                // matches no row makes Update throw a DBConcurrencyException,
                                // which ends in the catch below.
                                dataAdapter.Update(dataSet, dt.TableName);

                                if (insertIdentity && HasIdentityColumn(dt))
                                {
                                    // Only the first AutoIncrement column, as GetIdentityColumn
                                    // returns it, is reseeded, even when the table has more than
                                    // one.
                                    DataColumn dc = GetIdentityColumn(dt);
                                    if (dc != null)
                                    {
                                        // MAX is computed over the DataTable's values, not the
                                        // database table, so the new seed follows the rows held in
                                        // this DataSet. An empty table yields DBNull and the
                                        // reseed is skipped.
                                        Object rowCount = dt.Compute("MAX(" + dc.ColumnName + ")", String.Empty);
                                        if (rowCount != System.DBNull.Value)
                                        {
                                            Int64 tableRowCount = Convert.ToInt64(rowCount);
                                            // CreateTable stores IDENTITY with the DataColumn's
                                            // seed and step negated, and this statement keeps the
                                            // same rule. Example: with AutoIncrementStep -1 and a
                                            // largest value of 10, the text is IDENTITY(11, 1), so
                                            // the database continues upward from 11.
                                            command.CommandText = string.Format("ALTER TABLE [{0}] ALTER COLUMN [{1}] IDENTITY({2}, {3})"
                                                                                , identityTableName, dc.ColumnName, tableRowCount - dc.AutoIncrementStep, -dc.AutoIncrementStep);
                                            command.ExecuteNonQuery();
                                        }
                                    }

                                    // Turned off again before the next table, which may turn it on
                                    // for itself.
                                    command.CommandText = String.Format(Resources.SQL_IDENTITY_INSERT_OFF, identityTableName);
                                    command.ExecuteNonQuery();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors from one table are alerted and wrapped here. The outer
                                // catch then sees a GaiaException and rethrows it without alerting
                                // a second time.
                                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                                {
                                    handler.Send(ex.Message, "write");
                                }
                                throw new GaiaException("Exception - dataAdapter.Update", ex, GaiaError.Illegal, GaiaLevel.Processing);
                            }

                        }

                        // Reached only when every table has been updated without an error.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // If the rollback fails as well, the rollback error goes to the
                            // handlers, but the GaiaException still carries the first error as its
                            // inner exception.
                            transaction.Rollback();
                        }
                        catch (Exception rbex)
                        {
                            foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                            {
                                handler.Send(rbex.Message, "write");
                            }
                            throw new GaiaException("Exception - dataAdapter.Update Rollback", ex, GaiaError.Processing, GaiaLevel.Error);
                        }

                        // The test compares the name of the runtime type. GaiaExceptions from
                        // CreateTable, the adapter builder or the per-table catch pass through
                        // unchanged, while any other error, for example from Commit, is alerted
                        // and wrapped here.
                        if (ex.GetType().Name == "GaiaException") { throw; }
                        else
                        {
                            foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                            {
                                handler.Send(ex.Message, "write");
                            }
                            throw new GaiaException("Exception - dataAdapter.Update", ex, GaiaError.Processing, GaiaLevel.Error);
                        }
                    }
                }
            }

            if (!open) { this.connection.Close(); }
        }

        /// <summary>
        /// Fills every table of the DataSet from its database table, in sorted order. The
        /// connection is not opened here: DbDataAdapter.Fill opens a closed connection, closes it
        /// again after reading, and leaves an open one open. Failures are reported with the "read"
        /// category.
        /// </summary>
        internal override void ReadDBDataSet(DataSet dataSet)
        {
            SqlCeConnection conn = this.connection;

            List<DataTable> dts = GetSortedDataTableList(dataSet);

            foreach (DataTable dt in dts)
            {
                // Fill uses only the SELECT command of this adapter. The write commands are built
                // as well, because CreateAdapterCommand always makes all four.
                SqlCeDataAdapter dataAdapter = CreateAdapterCommand(conn, dt, false);

                try
                {
                    // Fill adds the selected rows to those already in the table. When the
                    // DataTable has a primary key, rows with a matching key are refreshed in place
                    // instead of being added a second time.
                    dataAdapter.Fill(dataSet, dt.TableName);
                }
                catch (Exception ex)
                {
                    foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                    {
                        handler.Send(ex.Message, "read");
                    }
                    throw new GaiaException("Exception - dataAdapter.Fill", ex, GaiaError.Processing, GaiaLevel.Usage);
                }
            }
        }

        /// <summary>
        /// Runs one query across all related tables and loads its result into a new table named
        /// dstTableName. If any relation carries the join type property, the query uses explicit
        /// JOIN clauses. Otherwise it lists the tables and filters them with a WHERE over the
        /// relation keys.
        /// </summary>
        internal override void ReadDBRelationDataSet(DataSet dataSet, String dstTableName)
        {
            // With no relations there are no key conditions to build, so the call is refused
            // before any SQL is created.
            if (dataSet.Relations.Count <= 0)
            {
                throw new GaiaException("Error - no Relations", GaiaError.Connection, GaiaLevel.Processing);
            }

            SqlCeConnection conn = this.connection;

            SqlCeDataAdapter dataAdapter;

            Boolean existJoinType = false;
            // A join type on a single relation is enough to switch every relation to JOIN syntax;
            // relations without the property then become INNER JOINs.
            foreach (DataRelation dr in dataSet.Relations)
            {
                if (dr.ExtendedProperties.Contains(Resources.EXTPROP_JOINTYPE))
                {
                    existJoinType = true;
                    break;
                }
            }

            if (existJoinType)
            {
                dataAdapter = CreateJoindRelationAdapterCommand(conn, dataSet);
            }
            else
            {
                dataAdapter = CreateRelationAdapterCommand(conn, dataSet);
            }
            

            try
            {
                // The destination table is added before Fill so the result lands in it. A name
                // already present in the DataSet makes Add throw a DuplicateNameException, which
                // is reported like a read error.
                dataSet.Tables.Add(new DataTable(dstTableName));
                // The new table has no columns, so Fill creates them from the result columns of
                // the query.
                dataAdapter.Fill(dataSet, dstTableName);
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "read");
                }
                throw new GaiaException("Exception - dataAdapter.Fill", ex, GaiaError.Processing, GaiaLevel.Usage);
            }
        }

        /// <summary>
        /// Works like the two-argument overload, except when the DataSet has Sub relations. In that
        /// case it selects the rows of the outer tables for which no matching Sub rows exist under
        /// subWhere, using NOT EXISTS. With no Sub relations it falls back to the plain relation
        /// query and subWhere is not used.
        /// </summary>
        internal override void ReadDBRelationDataSet(DataSet dataSet, String dstTableName, String subWhere)
        {
            CheckSubWhere(dataSet, subWhere);

            SqlCeConnection conn = this.connection;

            SqlCeDataAdapter dataAdapter;

            // Only the presence of Sub-level relations decides which query shape is built.
            // Main-level relations are fetched only for the NOT EXISTS form.
            List<DataRelation> subRelations = GetDataRelationsList(dataSet, DataRelationLevel.Sub);
            if (subRelations.Count > 0)
            {
                List<DataRelation> mainRelations = GetDataRelationsList(dataSet, DataRelationLevel.Main);

                dataAdapter = CreateNotExistsAdapterCommand(conn, dataSet, mainRelations, subRelations, subWhere);
            }
            else
            {
                dataAdapter = CreateRelationAdapterCommand(conn, dataSet);
            }

            try
            {
                dataSet.Tables.Add(new DataTable(dstTableName));
                dataAdapter.Fill(dataSet, dstTableName);
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "read");
                }
                throw new GaiaException("Exception - dataAdapter.Fill", ex, GaiaError.Processing, GaiaLevel.Usage);
            }
        }

        /// <summary>
        /// Copies every database table into a new DataSet. It reads the table names from
        /// INFORMATION_SCHEMA.TABLES, adds one empty DataTable per name and fills each with all its
        /// rows. The new tables have no columns, so CreateAdapterCommand takes its SELECT * branch
        /// and Fill builds the columns from the data.
        /// </summary>
        internal override DataSet GetDBDataSet()
        {
            DataSet tmpDataSet = new DataSet();
            Boolean open = false;

            SqlCeConnection conn;

            using (tmpDataSet)
            {
                // The lock is held through both the schema query and all the fills, so a second
                // caller waits until the whole dump is finished.
                lock (accessLock)
                {
                    try
                    {
                        //check connection
                        conn = this.connection;
                        if (conn.State == ConnectionState.Open) { open = true; }
                    }
                    catch (Exception ex)
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "connection");
                        }
                        throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Usage);
                    }

                    SqlCeCommand schemaCommand;
                    try
                    {
                        // Uses the same TABLE_TYPE='TABLE' filter as ExistTable, so both see the
                        // same set of tables.
                        schemaCommand = new SqlCeCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE (TABLE_TYPE='TABLE')", conn);
                    }
                    catch (Exception ex)
                    {
                        conn.Dispose();
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "connection");
                        }
                        throw new GaiaException("Exception - SqlCommand", ex, GaiaError.Connection, GaiaLevel.Usage);
                    }

                    //Schema get
                    try
                    {
                        // Only the schema read needs an explicit open. The finally below closes
                        // the connection again before the fills, and Fill then opens it for
                        // itself.
                        if (!open) { conn.Open(); }

                        SqlCeDataReader rdr = schemaCommand.ExecuteReader();
                        while (rdr.Read())
                        {
                            // Each name becomes a DataTable with no columns and no REALNAME
                            // property, so any later read or write of these tables uses the
                            // database names directly.
                            tmpDataSet.Tables.Add((String)rdr[0]);
                        }
                        rdr.Close();
                    }
                    catch (Exception ex)
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "read");
                        }
                        throw new GaiaException("SELECT TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }
                    finally
                    {
                        schemaCommand.Dispose();
                        if (!open) { conn.Close(); }
                    }


                    //DataAdapter get
                    foreach (DataTable dt in tmpDataSet.Tables)
                    {
                        // With no columns, the adapter has SELECT * and empty INSERT, UPDATE and
                        // DELETE commands, and no RowUpdated handler is attached.
                        SqlCeDataAdapter dataAdapter = CreateAdapterCommand(conn, dt, false);

                        try
                        {
                            dataAdapter.Fill(tmpDataSet, dt.TableName);
                        }
                        catch (Exception ex)
                        {
                            foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                            {
                                handler.Send(ex.Message, "read");
                            }
                            throw new GaiaException("Exception - dataAdapter.Fill", ex, GaiaError.Processing, GaiaLevel.Usage);
                        }
                    }
                }

                return tmpDataSet;
            }
        }

        /// <summary>
        /// Adds to each existing database table the DataSet columns it lacks, all in one
        /// transaction. Tables missing from the database are skipped rather than created, and
        /// columns that already exist are never altered or removed.
        /// </summary>
        internal override void AlterTableAddColumn(DataSet dataSet)
        {
            SqlCeConnection conn;
            Boolean open = false;
            try
            {
                conn = this.connection;
                if (conn.State == ConnectionState.Open) { open = true; }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connection");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Usage);
            }

            try
            {
                if (!open) { conn.Open(); }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connect");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Error);
            }

            using (SqlCeTransaction transaction = conn.BeginTransaction())
            {
                try
                {
                    List<DataTable> dts = GetSortedDataTableList(dataSet);
                    foreach (DataTable dt in dts)
                    {
                        if (ExistTable(conn, dt.TableName, transaction))
                        {
                            // Calls the private per-table overload, which checks each column by
                            // its database name and adds only the columns that are missing.
                            AlterTableAddColumn(conn, dt, transaction);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception rbex)
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(rbex.Message, "write");
                        }
                        throw new GaiaException("Exception - ALTER TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }

                    // GaiaExceptions from the per-column helpers have already been alerted, so
                    // they are rethrown as they are. Only other errors are alerted and wrapped
                    // here.
                    if (ex.GetType().Name == "GaiaException") { throw; }
                    else
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "write");
                        }
                        throw new GaiaException("Exception - ALTER TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }
                }
                finally
                {
                    // Runs after the commit and also after a failed rollback, so a connection
                    // opened by this call is closed on both paths. The transaction is disposed
                    // after this, when its using block ends.
                    if (!open) { conn.Close(); }
                }
            }
        }

        /// <summary>
        /// Drops from the database every column of every table in the DataSet. Primary key and
        /// unique constraints on a column are removed before the column itself, and everything runs
        /// in one transaction. The DataSet therefore lists the columns to remove, not the ones to
        /// keep. Tables are visited in DataSet order, not in sorted order.
        /// </summary>
        internal override void AlterTableDropColumn(DataSet dataSet)
        {
            SqlCeConnection conn;
            Boolean open = false;
            try
            {
                conn = this.connection;
                if (conn.State == ConnectionState.Open) { open = true; }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connection");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Usage);
            }

            try
            {
                if (!open) { conn.Open(); }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connect");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Error);
            }

            using (SqlCeTransaction transaction = conn.BeginTransaction())
            {
                try
                {
                    foreach (DataTable dt in dataSet.Tables)
                    {
                        Boolean pkDropped = false;
                        // Columns go in DataTable order. A column's constraints are dropped right
                        // before its DROP COLUMN, because the database will not drop a column that
                        // a constraint still refers to.
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            //Primary Key
                            foreach (DataColumn dc in dt.PrimaryKey)
                            {
                                // A composite primary key shares one PK_ constraint, so it is
                                // dropped only for the first key column.
                                if (!pkDropped && dc.Equals(dt.Columns[i]))
                                {   
                                    //delete primary key constraint
                                    AlterTableDropConstraint(conn, dt.Columns[i], ConstraintType.Primary, transaction);
                                    pkDropped = true;
                                }
                            }

                            //Unique Key
                            if (dt.Columns[i].Unique)
                            {
                                //delete unique constraint
                                AlterTableDropConstraint(conn, dt.Columns[i], ConstraintType.Unique, transaction);
                            }

                            // Names are bracketed and use REALNAME for both the table and the
                            // column when present, otherwise the DataSet names. Example: table
                            // Orders with column Note gives ALTER TABLE [Orders] DROP COLUMN
                            // [Note].
                            string query = "ALTER TABLE ";

                            //TABLE NAME
                            if (dt.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                            {
                                query = query + "[" + Convert.ToString(dt.ExtendedProperties[Resources.EXTPROP_REALNAME]) + "]";
                            }
                            else
                            {
                                query = query + "[" + dt.TableName + "]";
                            }
                            query = query + " DROP COLUMN ";
                            //COLUMN NAME
                            if (dt.Columns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                            {
                                query = query + "[" + Convert.ToString(dt.Columns[i].ExtendedProperties[Resources.EXTPROP_REALNAME]) + "]";
                            }
                            else
                            {
                                query = query + "[" + dt.Columns[i].ColumnName + "]";
                            }

                            // Enlisted in the shared transaction, so the drops for all tables roll
                            // back together on any failure. The finally disposes each command
                            // after its column is handled.
                            SqlCeCommand command = new SqlCeCommand(query, conn, transaction);
                            try
                            {
                                command.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                                {
                                    handler.Send(ex.Message, "write");
                                }
                                throw new GaiaException("Exception - ALTER TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                            }
                            finally
                            {
                                if (command != null) { command.Dispose(); }
                            }
                        }
                    }
                    // Committed only after every column of every table has been dropped.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception rbex)
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(rbex.Message, "write");
                        }
                        throw new GaiaException("Exception - ALTER TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }

                    if (ex.GetType().Name == "GaiaException") { throw; }
                    else
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "write");
                        }
                        throw new GaiaException("Exception - ALTER TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }
                }
                finally
                {
                    if (!open) { conn.Close(); }
                }
            }
        }

        /// <summary>
        /// Drops every DataSet table from the database, each under its REALNAME or its DataSet
        /// name. The statements run without a transaction, so when one fails, the tables dropped
        /// before it stay dropped.
        /// </summary>
        internal override void DropTable(DataSet dataSet)
        {
            SqlCeConnection conn;
            Boolean open = false;
            try
            {
                conn = this.connection;
                if (conn.State == ConnectionState.Open)
                {
                    open = true;
                }
                else
                {
                    // The open sits in the same try as the state check, so a failed open is
                    // reported with the "connection" category.
                    conn.Open();
                }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connection");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Usage);
            }

            List<DataTable> dts = GetSortedDataTableList(dataSet);
            // The order is reversed against the creation order. If the sorted list places parents
            // before children, as CreateTable's FOREIGN KEY clauses need, the reverse drops each
            // child before the parent that it references.
            dts.Reverse();
            foreach (DataTable dt in dts)
            {
                String query;
                if (dt.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                {
                    query = "DROP TABLE [" + Convert.ToString(dt.ExtendedProperties[Resources.EXTPROP_REALNAME]) + "]";
                }
                else
                {
                    query = "DROP TABLE [" + dt.TableName + "]";
                }
                SqlCeCommand command = new SqlCeCommand(query, conn);
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                    {
                        handler.Send(ex.Message, "write");
                    }
                    throw new GaiaException("Exception - DROP TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                }
                finally
                {
                    if (command != null) { command.Dispose(); }
                }
            }

            if (!open) { conn.Close(); }
        }

        /// <summary>
        /// Runs the SQL scripts that SqlFileAccessor yields for the file, one command per script,
        /// all in a single transaction. Blank scripts are skipped, and any failing script rolls
        /// back the scripts run before it. A file that yields no scripts raises a GaiaException
        /// before anything is executed.
        /// </summary>
        internal override void ExecuteDBSqlFile(String filePath)
        {
            // Created before the connection is checked; the scripts are requested only after the
            // connection is open.
            SqlFileAccessor sfa = new SqlFileAccessor(filePath);

            SqlCeConnection conn;
            Boolean open = false;
            try
            {
                conn = this.connection;
                if (conn.State == ConnectionState.Open)
                {
                    open = true;
                }
                else
                {
                    conn.Open();
                }
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "connect");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Error);
            }

            // GetSqlScripts is called once, and a result of zero or less sends control to the else
            // branch. SqlScripts is then enumerated for the statement texts.
            if (sfa.GetSqlScripts() > 0)
            {
                using (SqlCeCommand command = new SqlCeCommand(String.Empty, conn))
                {
                    using (SqlCeTransaction transaction = conn.BeginTransaction())
                    {
                        try
                        {
                            command.Transaction = transaction;

                            foreach (String sqlScript in sfa.SqlScripts)
                            {
                                // Each non-blank script is sent whole as one command text, so
                                // splitting the file into statements is left to SqlFileAccessor.
                                if (!String.IsNullOrWhiteSpace(sqlScript))
                                {
                                    command.CommandText = sqlScript;
                                    command.ExecuteNonQuery();
                                }
                            }
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                transaction.Rollback();
                            }
                            catch (Exception rbex)
                            {
                                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                                {
                                    handler.Send(rbex.Message, "write");
                                }
                                throw new GaiaException("Exception - ExecuteDBSqlFile could not Rollback", ex, GaiaError.Processing, GaiaLevel.Processing);
                            }

                            foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                            {
                                handler.Send(ex.Message, "write");
                            }
                            // The original error is kept as the inner exception whether or not the
                            // rollback succeeded; only the message differs between the two paths.
                            throw new GaiaException("Exception - ExecuteDBSqlFile Rollbacked", ex, GaiaError.Processing, GaiaLevel.Processing);
                        }
                    }
                }
            }
            else
            {
                // A file with no scripts counts as a failure, not as an empty success.
                throw new GaiaException("Could not find scripts.", GaiaError.Connection, GaiaLevel.Processing);
            }


            if (!open) { conn.Close(); }
        }

        /// <summary>
        /// Has no body, so a call through the base type does nothing for this accessor.
        /// </summary>
        internal override void ClearAllPools()
        {
        }
        
        /// <summary>
        /// Also empty; calling it has no effect.
        /// </summary>
        internal override void ClearPool()
        {
        }

        /// <summary>
        /// Opens the connection only when it is Closed and returns the state that results, so a
        /// connection that is already open is simply reported as Open. Failures are wrapped in a
        /// GaiaException without notifying the alert handlers.
        /// </summary>
        internal override ConnectionState Open()
        {
            try
            {
                if (this.connection.State == ConnectionState.Closed) { this.connection.Open(); }
                return this.connection.State;
            }
            catch (Exception ex)
            {
                throw new GaiaException("Exception -  Open", ex, GaiaError.Processing, GaiaLevel.Processing);
            }
        }

        /// <summary>
        /// Closes only an Open connection and returns the resulting state; any other state is
        /// returned as is. The data methods leave an open connection open, so a caller that uses
        /// Open must call Close itself.
        /// </summary>
        internal override ConnectionState Close()
        {
            try
            {
                if (this.connection.State == ConnectionState.Open) { this.connection.Close(); }
                return this.connection.State;
            }
            catch (Exception ex)
            {
                throw new GaiaException("Exception -  Close", ex, GaiaError.Processing, GaiaLevel.Processing);
            }
        }

        protected static void GetIDentityValue(object sender, SqlCeRowUpdatedEventArgs args)
        {
            // UPDATE and DELETE events are ignored; only inserted rows receive a new key.
            if (args.StatementType == StatementType.Insert)
            {
                foreach (DataColumn dc in args.Row.Table.Columns)
                {
                    if (dc.AutoIncrement)
                    {
                        // Runs on the connection of the insert, because @@IDENTITY returns the
                        // last identity value generated on that connection. A table with two
                        // AutoIncrement columns receives the same value in both.
                        using (SqlCeCommand identityCommand = new SqlCeCommand("SELECT @@IDENTITY", args.Command.Connection))
                        {
                            // Takes the insert's transaction so the query reads inside the same
                            // unit of work as the row just written.
                            identityCommand.Transaction = args.Command.Transaction;

                            // DataColumn.ReadOnly blocks assignment, so the flag is lifted only
                            // around the write and then set back.
                            if (dc.ReadOnly)
                            {
                                dc.ReadOnly = false;
                                args.Row[dc.ColumnName] = identityCommand.ExecuteScalar();
                                dc.ReadOnly = true;
                            }
                            else
                            {
                                args.Row[dc.ColumnName] = identityCommand.ExecuteScalar();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the instance's connection from the rewritten string and opens it. The field is
        /// assigned before Open, so after a failed open it still holds the unopened connection
        /// object. A null handler list, which the one-argument constructor does not assign, is
        /// replaced by an empty dictionary, so then no handler is called.
        /// </summary>
        protected void DBConnectCheck(String connectStr)
        {
            try
            {
                this.connection = new SqlCeConnection(connectStr);
                this.connection.Open();
            }
            catch (Exception ex)
            {
                foreach (IDBErrorEventHandler handler in (AlertEventHandlerList ?? new Dictionary<string, IDBErrorEventHandler>()).Values)
                {
                    handler.Send(ex.Message, "connect");
                }
                throw new GaiaException("Exception - SqlConnection", ex, GaiaError.Connection, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Maps a column's .NET type name to the SqlCe type text used by CREATE TABLE and ALTER
        /// TABLE ADD. A type name with no branch is returned unchanged; for example, a Decimal
        /// column yields the text Decimal.
        /// </summary>
        protected override String GetDbType(DataColumn dataColumn)
        {
            string srcDBtype = dataColumn.DataType.Name;

            String dbType=srcDBtype;

            if (srcDBtype.Equals("Int32", StringComparison.OrdinalIgnoreCase)) { dbType = "int"; }
            else if (srcDBtype.Equals("String", StringComparison.OrdinalIgnoreCase))
            {
                // MaxLength is -1 when no limit was set on the DataColumn, which leads to ntext; a
                // limit of 50 gives nvarchar(50).
                if (dataColumn.MaxLength > 0)
                {
                    dbType = "nvarchar(" + dataColumn.MaxLength + ")";
                }
                else
                {
                    dbType = "ntext";
                }
            }
            else if (srcDBtype.Equals("DateTime", StringComparison.OrdinalIgnoreCase)) { dbType = "datetime"; }
            else if (srcDBtype.Equals("Int16", StringComparison.OrdinalIgnoreCase)) { dbType = "smallint"; }
            else if (srcDBtype.Equals("Int64", StringComparison.OrdinalIgnoreCase)) { dbType = "bigint"; }
            else if (srcDBtype.Equals("Boolean", StringComparison.OrdinalIgnoreCase)) { dbType = "bit"; }
            else if (srcDBtype.Equals("Single", StringComparison.OrdinalIgnoreCase)) { dbType = "real"; }
            else if (srcDBtype.Equals("Double", StringComparison.OrdinalIgnoreCase)) { dbType = "float"; }
            else if (srcDBtype.Equals("Guid", StringComparison.OrdinalIgnoreCase)) { dbType = "uniqueidentifier"; }

            return dbType;
        }

        /// <summary>
        /// Chooses the parameter type for the generated INSERT, UPDATE and DELETE commands. A
        /// string without a positive MaxLength gets NText, which matches the ntext column type from
        /// GetDbType, and any type name not listed falls back to NVarChar.
        /// </summary>
        protected override SqlDbType GetSqlDBType(DataColumn dataColumn)
        {
            string srcDBtype = dataColumn.DataType.Name;

            if (srcDBtype.Equals("String", StringComparison.OrdinalIgnoreCase))
            {
                if (dataColumn.MaxLength > 0) { return SqlDbType.NVarChar; }
                else { return SqlDbType.NText; }
            }
            else if (srcDBtype.Equals("DateTime", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.DateTime; }
            else if (srcDBtype.Equals("Int16", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.SmallInt; }
            else if (srcDBtype.Equals("Int64", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.BigInt; }
            else if (srcDBtype.Equals("Boolean", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.Bit; }
            else if (srcDBtype.Equals("Single", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.Real; }
            else if (srcDBtype.Equals("Double", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.Float; }
            else if (srcDBtype.Equals("Guid", StringComparison.OrdinalIgnoreCase)) { return SqlDbType.UniqueIdentifier; }
            else { return SqlDbType.NVarChar; }
        }

        /// <summary>
        /// Adds one condition per key column pair, matching ParentColumns[i] with ChildColumns[i],
        /// and returns the total size of the list, not the number added. Tables are named by their
        /// DataSet names, while columns use REALNAME when present. Example: parent Orders.Id with
        /// child Lines.OrderId gives ([Orders].[Id] = [Lines].[OrderId]).
        /// </summary>
        protected override int AddWhereRelationKeyList(List<string> relationKeys, DataRelation dataRelation)
        {
            for (int i = 0; i < dataRelation.ParentColumns.Length; i++)
            {
                String relationKey = String.Empty;

                // A string column with MaxLength below zero is stored as ntext by GetDbType, and
                // such a pair is compared with LIKE instead of =. Only the parent column's type
                // decides which form is used.
                if (dataRelation.ParentColumns[i].DataType.Name.Equals("String", StringComparison.CurrentCultureIgnoreCase) && dataRelation.ParentColumns[i].MaxLength < 0)
                {
                    if (dataRelation.ParentColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = "([" + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "] LIKE ";
                    }
                    else
                    {
                        relationKey = "([" + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ColumnName + "] LIKE ";
                    }
                    if (dataRelation.ChildColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "])";
                    }
                    else
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ColumnName + "])";
                    }
                }
                else
                {
                    if (dataRelation.ParentColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = "([" + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "] = ";
                    }
                    else
                    {
                        relationKey = "([" + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ColumnName + "] = ";
                    }

                    if (dataRelation.ChildColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "])";
                    }
                    else
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ColumnName + "])";
                    }
                }

                // A condition already produced by another relation is kept only once, so the list
                // can grow by fewer entries than the relation has key pairs.
                if (!relationKeys.Contains(relationKey))
                {
                    relationKeys.Add(relationKey);
                }
            }
            return relationKeys.Count;
        }

        /// <summary>
        /// Returns whether INFORMATION_SCHEMA lists a base table with this exact name, which is
        /// passed as a parameter rather than written into the SQL. With a closed connection, it
        /// opens the connection just for the query and closes it again. The caller's transaction is
        /// attached in either case.
        /// </summary>
        protected Boolean ExistTable(SqlCeConnection conn, String tableName, SqlCeTransaction transaction)
        {
            Boolean open = false;

            if (conn.State == ConnectionState.Open) { open = true; }

            const String SQL_SELECT = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE (TABLE_NAME=@tableName) AND (TABLE_TYPE='TABLE')";
            using (SqlCeCommand command = new SqlCeCommand(SQL_SELECT, conn))
            {
                command.Parameters.Add("@tableName", System.Data.SqlDbType.NVarChar).Value = tableName;
                command.Transaction = transaction;

                try
                {
                    if (!open) { command.Connection.Open(); }

                    using (SqlCeDataReader rdr = command.ExecuteReader())
                    {
                        // COUNT(*) without GROUP BY returns exactly one row, and any count above
                        // zero means the table exists.
                        if (rdr.Read() && Convert.ToInt32(rdr[0]) > 0) { return true; }
                    }
                }
                catch (Exception ex)
                {
                    foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                    {
                        handler.Send(ex.Message, "read");
                    }
                    throw new GaiaException("Exception - ExistTable", ex, GaiaError.Connection, GaiaLevel.Error);
                }
                finally
                {
                    if (!open) { command.Connection.Close(); }
                }

                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as ExistTable, but checks INFORMATION_SCHEMA.COLUMNS for a
        /// column of the given table. Both names must be database names, which is why
        /// AlterTableAddColumn passes the REALNAME values.
        /// </summary>
        protected Boolean ExistColumn(SqlCeConnection conn, String tableName, String columnName, SqlCeTransaction transaction)
        {
            Boolean open = false;

            if (conn.State == ConnectionState.Open) { open = true; }

            const String SQL_SELECT = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME=@tableName) AND (COLUMN_NAME=@columnName)";
            using (SqlCeCommand command = new SqlCeCommand(SQL_SELECT, conn))
            {
                command.Parameters.Add("@tableName", System.Data.SqlDbType.NVarChar).Value = tableName;
                command.Parameters.Add("@columnName", System.Data.SqlDbType.NVarChar).Value = columnName;
                command.Transaction = transaction;

                try
                {
                    if (!open) { command.Connection.Open(); }

                    using (SqlCeDataReader rdr = command.ExecuteReader())
                    {
                        if (rdr.Read() && Convert.ToInt32(rdr[0]) > 0) { return true; }
                    }
                }
                catch (Exception ex)
                {
                    foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                    {
                        handler.Send(ex.Message, "read");
                    }
                    throw new GaiaException("Exception - ExistColumn", ex, GaiaError.Connection, GaiaLevel.Error);
                }
                finally
                {
                    if (!open) { command.Connection.Close(); }
                }

                return false;
            }
        }

        /// <summary>
        /// Creates the database table for a DataTable unless a table of that name already exists.
        /// It builds a single CREATE TABLE from the columns, the primary key and one FOREIGN KEY
        /// per parent relation, using REALNAME wherever it is set. An existing table is left
        /// untouched even when its columns differ.
        /// </summary>
        protected void CreateTable(SqlCeConnection conn, DataTable dt, SqlCeTransaction transaction)
        {
            String tableName = String.Empty;
            Boolean open = false;

            if (conn.State == ConnectionState.Open) { open = true; }

            if (dt.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
            {
                tableName = tableName + Convert.ToString(dt.ExtendedProperties[Resources.EXTPROP_REALNAME]);
            }
            else
            {
                tableName = tableName + dt.TableName;
            }

            // The check uses the database name, so a DataTable renamed through REALNAME is matched
            // against the name it is stored under.
            if (!ExistTable(conn, tableName, transaction))
            {

                // Every part below ends with a comma and a space so the parts can simply be
                // joined; the last two characters are cut off after the final part.
                String sqlColumnParameter = string.Empty;

                foreach (DataColumn dataColumn in dt.Columns)
                {
                    // COLUMN NAME
                    if (dataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        sqlColumnParameter = sqlColumnParameter + "[" + Convert.ToString(dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME]) + "] ";
                    }
                    else
                    {
                        sqlColumnParameter = sqlColumnParameter + "[" + dataColumn.ColumnName + "] ";
                    }

                    // SET TYPE
                    sqlColumnParameter = sqlColumnParameter + GetDbType(dataColumn);

                    // NOT NULL
                    if (!dataColumn.AllowDBNull)
                    {
                        sqlColumnParameter = sqlColumnParameter + " NOT NULL";
                    }

                    // UNIQUE
                    if (dataColumn.Unique)
                    {
                        // The UQ_ name is built from the DataSet table and column names even when
                        // REALNAME values differ; AlterTableDropConstraint rebuilds the same name
                        // in order to drop it.
                        sqlColumnParameter = sqlColumnParameter + " CONSTRAINT UQ_" + dt.TableName + "_" + dataColumn.ColumnName + " UNIQUE";
                    }

                    // AUTO INCREMENT
                    if (dataColumn.AutoIncrement)
                    {
                        sqlColumnParameter = sqlColumnParameter + " IDENTITY";
                        // Seed and step are both negated. With a DataSet seed and step of -1, this
                        // gives IDENTITY(1, 1): the database counts up from 1 while the DataSet's
                        // temporary keys count down from -1, so the two ranges never meet.
                        sqlColumnParameter = sqlColumnParameter + String.Format("({0}, {1})", -dataColumn.AutoIncrementSeed, -dataColumn.AutoIncrementStep);
                    }

                    // DEFAULT VALUE
                    if ((dataColumn.DefaultValue is System.DBNull) == false)
                    {
                        // The default is always written as a quoted literal of the value's text,
                        // for example DEFAULT '0' for an integer 0.
                        sqlColumnParameter = sqlColumnParameter + " DEFAULT '" + dataColumn.DefaultValue + "'";
                    }

                    sqlColumnParameter = sqlColumnParameter + ", ";
                }

                // PRIMARY KEY
                string sqlPrimaryParameter = String.Empty;
                if (dt.PrimaryKey.Length > 0)
                {
                    // The PK_ name uses tableName, which may be the real name, as
                    // AlterTableDropConstraint does.
                    sqlPrimaryParameter = "CONSTRAINT [PK_" + tableName + "] PRIMARY KEY (";
                    foreach (DataColumn dataColumn in dt.PrimaryKey)
                    {
                        if (dataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                        {
                            sqlPrimaryParameter = sqlPrimaryParameter + "[" + Convert.ToString(dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME]) + "], ";
                        }
                        else
                        {
                            sqlPrimaryParameter = sqlPrimaryParameter + "[" + dataColumn.ColumnName + "], ";
                        }
                    }
                    // Removes the comma and space after the last key column before the closing
                    // parenthesis is added.
                    sqlPrimaryParameter = sqlPrimaryParameter.Remove(sqlPrimaryParameter.Length - 2);
                    sqlPrimaryParameter = sqlPrimaryParameter + "), ";
                }

                // FOREIGN KEY
                String sqlForeignParameter = String.Empty;

                // ParentRelations are the relations in which this table is the child, so each one
                // yields a FOREIGN KEY from this table's columns to its parent.
                foreach (DataRelation dr in dt.ParentRelations)
                {
                    sqlForeignParameter = sqlForeignParameter + "CONSTRAINT [FK_" + dr.RelationName + "] FOREIGN KEY (";
                    for (int i = 0; i < dr.ChildKeyConstraint.Columns.Length; i++)
                    {
                        DataColumn dataColumn = dr.ChildKeyConstraint.Columns[i];

                        if (dataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                        {
                            sqlForeignParameter = sqlForeignParameter + "[" + Convert.ToString(dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME]) + "], ";
                        }
                        else
                        {
                            sqlForeignParameter = sqlForeignParameter + "[" + dataColumn.ColumnName + "], ";
                        }
                    }

                    // RelatedTable of a ForeignKeyConstraint is the parent table. REFERENCES names
                    // only that table and lists no columns, which in SQL points at the parent's
                    // primary key.
                    DataTable table = dr.ChildKeyConstraint.RelatedTable;
                    if (table.ExtendedProperties.Contains(Resources.EXTPROP_REALNAME))
                    {
                        sqlForeignParameter = sqlForeignParameter.Remove(sqlForeignParameter.Length - 2);
                        sqlForeignParameter = sqlForeignParameter + ") REFERENCES [" + Convert.ToString(table.ExtendedProperties[Resources.EXTPROP_REALNAME]) + "] ";
                    }
                    else
                    {
                        sqlForeignParameter = sqlForeignParameter.Remove(sqlForeignParameter.Length - 2);
                        sqlForeignParameter = sqlForeignParameter + ") REFERENCES [" + table.TableName + "] ";
                    }

                    // Rule.None maps to NO ACTION. The four cases cover every Rule value, so the
                    // default branch adds nothing.
                    switch (dr.ChildKeyConstraint.DeleteRule)
                    {
                        case System.Data.Rule.Cascade:
                            sqlForeignParameter = sqlForeignParameter + "ON DELETE CASCADE ";
                            break;
                        case System.Data.Rule.None:
                            sqlForeignParameter = sqlForeignParameter + "ON DELETE NO ACTION ";
                            break;
                        case System.Data.Rule.SetDefault:
                            sqlForeignParameter = sqlForeignParameter + "ON DELETE SET DEFAULT ";
                            break;
                        case System.Data.Rule.SetNull:
                            sqlForeignParameter = sqlForeignParameter + "ON DELETE SET NULL ";
                            break;
                        default:
                            break;
                    }

                    switch (dr.ChildKeyConstraint.UpdateRule)
                    {
                        case System.Data.Rule.Cascade:
                            sqlForeignParameter = sqlForeignParameter + "ON UPDATE CASCADE ";
                            break;
                        case System.Data.Rule.None:
                            sqlForeignParameter = sqlForeignParameter + "ON UPDATE NO ACTION ";
                            break;
                        case System.Data.Rule.SetDefault:
                            sqlForeignParameter = sqlForeignParameter + "ON UPDATE SET DEFAULT ";
                            break;
                        case System.Data.Rule.SetNull:
                            sqlForeignParameter = sqlForeignParameter + "ON UPDATE SET NULL ";
                            break;
                        default:
                            break;
                    }
                    // Replaces the trailing space left by the last rule with the comma-and-space
                    // separator that every part uses.
                    sqlForeignParameter = sqlForeignParameter.Remove(sqlForeignParameter.Length - 1) + ", ";
                }

                // CREATE TABLE
                string sqlCreateTable = String.Empty;
                sqlCreateTable = "CREATE TABLE [" + tableName + "] (" + sqlColumnParameter + sqlPrimaryParameter + sqlForeignParameter;
                // Example: a table T whose only column Id is int, does not allow nulls and has
                // seed and step -1 gives CREATE TABLE [T] ([Id] int NOT NULL IDENTITY(1, 1)).
                sqlCreateTable = sqlCreateTable.Remove(sqlCreateTable.Length - 2) + ")";

                using (SqlCeCommand command = new SqlCeCommand(sqlCreateTable, conn))
                {
                    try
                    {
                        // With a connection the caller left closed, the connection is opened just
                        // for this statement and closed in finally; WriteDBDataSet calls this with
                        // the connection already open.
                        if (!open) { command.Connection.Open(); }
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "write");
                        }
                        throw new GaiaException("Exception - CREATE TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }
                    finally
                    {
                        if (!open) { command.Connection.Close(); }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one JOIN clause per relation. The join type comes from the relation's
        /// join type property: 1 gives LEFT, 2 gives RIGHT, and 0, any other value, or no property
        /// gives INNER. Key column pairs are combined with AND in the ON condition of that single
        /// clause. Identical clauses are added once only.
        /// </summary>
        protected override int AddJoinRelationKeyList(List<string> relationKeys, DataRelation dataRelation)
        {
            String relationKey = String.Empty;
            for (int i = 0; i < dataRelation.ParentColumns.Length; i++)
            {
                // The join keyword and the joined table are written only once, before the first
                // key pair. The joined table is always the relation's child table, so the parent
                // must already be in FROM or in an earlier join.
                if (i == 0 && dataRelation.ExtendedProperties.ContainsKey(Resources.EXTPROP_JOINTYPE))
                {
                    switch (Convert.ToInt32(dataRelation.ExtendedProperties[Resources.EXTPROP_JOINTYPE]))
                    {
                        case 1:
                            relationKey = relationKey + "LEFT JOIN [" + dataRelation.ChildTable.TableName + "] ";
                            break;
                        case 2:
                            relationKey = relationKey + "RIGHT JOIN [" + dataRelation.ChildTable.TableName + "] ";
                            break;
                        case 0:
                        default:
                            relationKey = relationKey + "INNER JOIN [" + dataRelation.ChildTable.TableName + "] ";
                            break;
                    }
                }
                else if (i == 0)
                {
                    relationKey = relationKey + "INNER JOIN [" + dataRelation.ChildTable.TableName + "] ";
                }

                // Uses the same LIKE rule for ntext strings as AddWhereRelationKeyList. Example: a
                // LEFT join with the pairs Id/OrderId and Rev/Rev gives LEFT JOIN [Lines] ON
                // ([Orders].[Id]=[Lines].[OrderId]) AND ([Orders].[Rev]=[Lines].[Rev]).
                if (dataRelation.ParentColumns[i].DataType.Name.Equals("String", StringComparison.CurrentCultureIgnoreCase) && dataRelation.ParentColumns[i].MaxLength < 0)
                {
                    if (dataRelation.ParentColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = relationKey + (i == 0 ? "ON ([" : " AND ([") + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "] LIKE ";
                    }
                    else
                    {
                        relationKey = relationKey + (i == 0 ? "ON ([" : " AND ([") + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ColumnName + "] LIKE ";
                    }
                    if (dataRelation.ChildColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "])";
                    }
                    else
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ColumnName + "])";
                    }
                }
                else
                {
                    if (dataRelation.ParentColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = relationKey + (i == 0 ? "ON ([" : " AND ([") + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "]=";
                    }
                    else
                    {
                        relationKey = relationKey + (i == 0 ? "ON ([" : " AND ([") + dataRelation.ParentTable.TableName + "].[" + dataRelation.ParentColumns[i].ColumnName + "]=";
                    }
                    if (dataRelation.ChildColumns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "])";
                    }
                    else
                    {
                        relationKey = relationKey + "[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ColumnName + "])";
                    }
                }
            }

            if (!relationKeys.Contains(relationKey))
            {
                relationKeys.Add(relationKey);
            }

            // Returns the total size of the list, not whether this clause was new.
            return relationKeys.Count;
        }

        /// <summary>
        /// Builds a SqlCeDataAdapter for one table, with SELECT, INSERT, UPDATE and DELETE commands
        /// generated from its DataColumns. The SQL uses REALNAME names, while parameters bind to
        /// the DataSet column names, so renamed columns still read the right DataRow fields. UPDATE
        /// and DELETE match rows on the original values of every column, not only on the key.
        /// </summary>
        private SqlCeDataAdapter CreateAdapterCommand(SqlCeConnection conn, DataTable dt, Boolean insertIdentity)
        {
            SqlCeDataAdapter adapter = new SqlCeDataAdapter();

            try
            {
                Dictionary<DataColumn, String> paramList = new Dictionary<DataColumn, String>();
                // AddDictionarySqlParameter gives each column one parameter name. The same name is
                // reused in all three write commands, and UPDATE adds an Old suffix for its
                // original-value copies.
                AddDictionarySqlParameter(paramList, dt);

                //Table Name
                String tableName = String.Empty;

                if (dt.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                {
                    tableName = Convert.ToString(dt.ExtendedProperties[Resources.EXTPROP_REALNAME]);
                }
                else
                {
                    tableName = dt.TableName;
                }

                //#############################################
                //SELECT SqlCommand
                //#############################################
                SqlCeCommand comTmp;
                // A table with no columns, such as those made by GetDBDataSet, gets SELECT * on
                // its DataSet name and empty write commands, so Fill can still load it.
                if (dt.Columns.Count == 0)
                {
                    comTmp = new SqlCeCommand("SELECT * FROM [" + dt.TableName + "]", conn);
                    adapter.SelectCommand = comTmp;
                }
                else
                {
                    List<String> selectColumnList = new List<String>();
                    AddSelectColumnList(selectColumnList, dt, false);

                    comTmp = new SqlCeCommand(
                      "SELECT "
                       + ConvertListToString(selectColumnList, ",")
                       + " FROM [" + tableName + "]", conn);
                    adapter.SelectCommand = comTmp;
                }

                //#############################################
                //INSERT SqlCommand
                //#############################################
                if (dt.Columns.Count == 0)
                {
                    comTmp = new SqlCeCommand(String.Empty, conn);
                    adapter.InsertCommand = comTmp;
                }
                else
                {
                    String sqlColumn = String.Empty;
                    String sqlParameter = String.Empty;
                    String sqlValue = String.Empty;

                    comTmp = new SqlCeCommand(String.Empty, conn);

                    try
                    {
                        // The column list and the VALUES list grow in the same pass, so each
                        // column lines up with its parameter whatever order the dictionary yields.
                        foreach (DataColumn dc in paramList.Keys)
                        {
                            String columnName = String.Empty;

                            // Identity columns are left out unless the caller supplies their
                            // values, so the database generates them. If every column is an
                            // identity column and insertIdentity is false, both lists stay empty
                            // and the Remove below throws, which ends adapter creation in a
                            // GaiaException.
                            if (!dc.AutoIncrement || insertIdentity)
                            {
                                //COLUMN NAME
                                if (dc.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                                {
                                    columnName = Convert.ToString(dc.ExtendedProperties[Resources.EXTPROP_REALNAME]);
                                }
                                else
                                {
                                    columnName = dc.ColumnName;
                                }

                                sqlColumn = sqlColumn + "[" + columnName + "], ";
                                sqlParameter = sqlParameter + paramList[dc] + ", ";

                                // The last argument is the source column, the DataSet column name,
                                // from which Update reads each row's current value.
                                comTmp.Parameters.Add(paramList[dc], GetSqlDBType(dc), 0, dc.ColumnName);
                            }
                        }
                        sqlColumn = sqlColumn.Remove(sqlColumn.Length - 2);
                        sqlParameter = sqlParameter.Remove(sqlParameter.Length - 2);

                        comTmp.CommandText = "INSERT INTO [" + tableName + "] (" + sqlColumn + ") VALUES (" + sqlParameter + ")" + sqlValue;
                        adapter.InsertCommand = comTmp;

                        // With insertIdentity true, the row already holds the value that was
                        // written, so there is nothing to copy back.
                        if (!insertIdentity)
                        {
                            //Rows that have been updated. Get Identity column only.
                            adapter.RowUpdated += new SqlCeRowUpdatedEventHandler(GetIDentityValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        comTmp.Dispose();

                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "read");
                        }
                        throw;
                    }
                }

                //#############################################
                //UPDATE SqlCommand
                //#############################################
                if (dt.Columns.Count == 0)
                {
                    comTmp = new SqlCeCommand(String.Empty, conn);
                    adapter.UpdateCommand = comTmp;
                }
                else
                {
                    String setNewKeyList = String.Empty;
                    String setOldKeyList = String.Empty;

                    comTmp = new SqlCeCommand(String.Empty, conn);

                    try
                    {
                        foreach (DataColumn dc in paramList.Keys)
                        {
                            String columnName = String.Empty;
                            if (dc.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                            {
                                columnName = Convert.ToString(dc.ExtendedProperties[Resources.EXTPROP_REALNAME]);
                            }
                            else
                            {
                                columnName = dc.ColumnName;
                            }

                            // An identity column cannot be assigned by UPDATE, so it stays out of
                            // SET unless identity values are being written.
                            if (!dc.AutoIncrement || insertIdentity)
                            {
                                //New Key Set
                                setNewKeyList = setNewKeyList + "[" + columnName + "]=" + paramList[dc] + ", ";
                                comTmp.Parameters.Add(paramList[dc], GetSqlDBType(dc), 0, dc.ColumnName);
                            }

                            //Old Key Set
                            if (dc.AllowDBNull) { setOldKeyList = setOldKeyList + "(([" + columnName + "] IS NULL AND " + paramList[dc] + "Old IS NULL) OR "; }

                            // The IS NULL test added just above for nullable columns lets a NULL
                            // original value match, because NULL = NULL is not true in SQL. For a
                            // nullable column Name with parameter P, the condition is (([Name] IS
                            // NULL AND POld IS NULL) OR [Name]=POld), and ntext strings use LIKE
                            // instead of =.
                            if (dc.DataType.Name.Equals("String", StringComparison.OrdinalIgnoreCase) && dc.MaxLength < 0)
                            {
                                setOldKeyList = setOldKeyList + "[" + columnName + "] LIKE " + paramList[dc] + "Old";
                            }
                            else
                            {
                                setOldKeyList = setOldKeyList + "[" + columnName + "]=" + paramList[dc] + "Old";
                            }

                            if (dc.AllowDBNull) { setOldKeyList = setOldKeyList + ")"; }

                            setOldKeyList = setOldKeyList + " AND ";

                            // Every column, identity columns included, gets an Old parameter bound
                            // to the row's Original version, so the WHERE compares against the
                            // values as they were last loaded or accepted.
                            comTmp.Parameters.Add(paramList[dc] + "Old", GetSqlDBType(dc), 0, dc.ColumnName).SourceVersion = DataRowVersion.Original;
                        }
                        setNewKeyList = setNewKeyList.Remove(setNewKeyList.Length - 2);
                        // Cuts the final " AND " of five characters left after the last condition;
                        // the SET list loses its last comma and space the same way.
                        setOldKeyList = setOldKeyList.Remove(setOldKeyList.Length - 5);

                        // With every column in the WHERE, an UPDATE changes nothing when any value
                        // in the database differs from the row's original values.
                        comTmp.CommandText = "UPDATE [" + tableName + "] SET " + setNewKeyList + " WHERE " + setOldKeyList;
                        adapter.UpdateCommand = comTmp;
                    }
                    catch (Exception ex)
                    {
                        comTmp.Dispose();

                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "read");
                        }
                        throw;
                    }
                }

                //#############################################
                //DELETE SqlCommand
                //#############################################
                if (dt.Columns.Count == 0)
                {
                    comTmp = new SqlCeCommand(String.Empty, conn);
                    adapter.DeleteCommand = comTmp;
                }
                else
                {
                    String setOldKeyList = String.Empty;

                    comTmp = new SqlCeCommand(String.Empty, conn);

                    try
                    {
                        foreach (DataColumn dc in paramList.Keys)
                        {
                            String columnName = String.Empty;
                            if (dc.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                            {
                                columnName = Convert.ToString(dc.ExtendedProperties[Resources.EXTPROP_REALNAME]);
                            }
                            else
                            {
                                columnName = dc.ColumnName;
                            }

                            //Old Key Set
                            if (dc.AllowDBNull) { setOldKeyList = setOldKeyList + "(([" + columnName + "] IS NULL AND " + paramList[dc] + " IS NULL) OR "; }

                            // Builds the same per-column condition as UPDATE's WHERE, but with the
                            // plain parameter names.
                            if (dc.DataType.Name.Equals("String", StringComparison.OrdinalIgnoreCase) && dc.MaxLength < 0)
                            {
                                setOldKeyList = setOldKeyList + "[" + columnName + "] LIKE " + paramList[dc];
                            }
                            else
                            {
                                setOldKeyList = setOldKeyList + "[" + columnName + "] = " + paramList[dc];
                            }

                            if (dc.AllowDBNull) { setOldKeyList = setOldKeyList + ")"; }
                            setOldKeyList = setOldKeyList + " AND ";

                            // DELETE has only one set of parameters, so they read the Original
                            // version; a deleted DataRow has no current values to offer.
                            comTmp.Parameters.Add(paramList[dc], GetSqlDBType(dc), 0, dc.ColumnName).SourceVersion = DataRowVersion.Original;
                        }
                        setOldKeyList = setOldKeyList.Remove(setOldKeyList.Length - 5);
                        comTmp.CommandText = "DELETE FROM [" + tableName + "] WHERE " + setOldKeyList;
                        adapter.DeleteCommand = comTmp;
                    }
                    catch (Exception ex)
                    {
                        comTmp.Dispose();

                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "read");
                        }
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure, the partly built adapter is disposed before the error is alerted
                // and wrapped.
                adapter.Dispose();

                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "read");
                }
                throw new GaiaException("Error - Create adapter command", ex, GaiaError.Connection, GaiaLevel.Processing);
            }

            return adapter;
        }

        /// <summary>
        /// Builds one SELECT that lists all DataSet tables in FROM and links them through WHERE
        /// conditions from every relation, combined with AND. The strings that GetChildColumnsList
        /// collects are removed from the select list, and * is selected when nothing remains.
        /// </summary>
        private SqlCeDataAdapter CreateRelationAdapterCommand(SqlCeConnection conn, DataSet dataSet)
        {
            SqlCeDataAdapter adapter = new SqlCeDataAdapter();

            try
            {
                //#############################################
                //SELECT SqlCommand
                //#############################################
                List<String> selectColumnList = new List<String>();
                List<String> selectFromList = new List<String>();
                List<String> selectWhereList = new List<String>();
                List<String> hideParentColumnList = new List<String>();

                foreach (DataRelation dataRelation in dataSet.Relations)
                {
                    AddWhereRelationKeyList(selectWhereList, dataRelation);
                    GetChildColumnsList(hideParentColumnList, dataRelation);
                }

                foreach (DataTable dt in dataSet.Tables)
                {
                    AddFromTableList(selectFromList, dt);
                    AddSelectColumnList(selectColumnList, dt, true);
                }

                // List.Remove deletes only the first matching entry, so a string that appears
                // twice in the select list keeps its second copy.
                foreach (String key in hideParentColumnList)
                {
                    selectColumnList.Remove(key);
                }
                if (selectColumnList.Count == 0)
                {
                    selectColumnList.Add("*");
                }

                SqlCeCommand comTmp = new SqlCeCommand(
                  "SELECT "
                   + ConvertListToString(selectColumnList, ",")
                   + " FROM "
                   + ConvertListToString(selectFromList, ",")
                   + " WHERE "
                   + ConvertListToString(selectWhereList, "AND"), conn);
                adapter.SelectCommand = comTmp;
            }
            catch (Exception ex)
            {
                adapter.Dispose();

                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "read");
                }
                throw new GaiaException("Error - Create adapter command", ex, GaiaError.Connection, GaiaLevel.Processing);
            }

            return adapter;
        }

        /// <summary>
        /// Builds a SELECT whose FROM holds only the first table of the sorted list. Every other
        /// table enters through JOIN clauses taken from each table's ChildRelations, in sorted
        /// order, so each child is joined after the table that owns the relation.
        /// </summary>
        private SqlCeDataAdapter CreateJoindRelationAdapterCommand(SqlCeConnection conn, DataSet dataSet)
        {
            SqlCeDataAdapter adapter = new SqlCeDataAdapter();

            try
            {
                //#############################################
                //SELECT SqlCommand
                //#############################################

                List<DataTable> dts = GetSortedDataTableList(dataSet);
                List<String> selectColumnList = new List<String>();
                List<String> selectFromList = new List<String>();
                List<String> selectJoinList = new List<String>();
                List<String> hideParentColumnList = new List<String>();

                int idx = 0;
                foreach (DataTable dt in dts)
                {
                    AddSelectColumnList(selectColumnList, dt, true);
                    // Only the first sorted table goes into FROM; every other table has to be
                    // reached as the child of some relation.
                    if (idx == 0) { AddFromTableList(selectFromList, dt); }
                    idx++;

                    foreach (DataRelation dataRelation in dt.ChildRelations)
                    {
                        AddJoinRelationKeyList(selectJoinList, dataRelation);
                        GetChildColumnsList(hideParentColumnList, dataRelation);
                    }
                }

                foreach (String key in hideParentColumnList)
                {
                    selectColumnList.Remove(key);
                }
                if (selectColumnList.Count == 0)
                {
                    selectColumnList.Add("*");
                }

                SqlCeCommand comTmp = new SqlCeCommand(
                  "SELECT "
                   + ConvertListToString(selectColumnList, ",")
                   + " FROM "
                   + ConvertListToString(selectFromList, ",")
                   + " "
                   + ConvertListToString(selectJoinList, String.Empty)
                   , conn);
                adapter.SelectCommand = comTmp;
            }
            catch (Exception ex)
            {
                adapter.Dispose();

                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "read");
                }
                throw new GaiaException("Error - Create adapter command", ex, GaiaError.Connection, GaiaLevel.Processing);
            }

            return adapter;
        }

        /// <summary>
        /// Builds SELECT outer columns FROM outer tables WHERE NOT EXISTS (SELECT sub columns FROM
        /// sub tables WHERE subWhere AND sub-relation keys), followed by the Main-relation keys
        /// joined with AND. The Sub-relation conditions name the parent table, which sits in the
        /// outer FROM, so the subquery is checked for each outer row and keeps only rows with no
        /// matching child under subWhere.
        /// </summary>
        private SqlCeDataAdapter CreateNotExistsAdapterCommand(SqlCeConnection conn, DataSet dataSet
                                                            , List<DataRelation> mainRelations, List<DataRelation> subRelations, String subWhere)
        {
            SqlCeDataAdapter adapter = new SqlCeDataAdapter();

            try
            {
                //#############################################
                //SELECT SqlCommand
                //#############################################
                List<String> selectMainColumnList = new List<String>();
                List<String> selectMainFromList = new List<String>();
                List<String> selectMainWhereList = new List<String>();

                List<String> selectSubColumnList = new List<String>();
                List<String> selectSubFromList = new List<String>();
                List<String> selectSubWhereList = new List<String>();

                List<String> tableList = new List<String>();

                // subWhere becomes the first condition of the subquery, placed as SQL text ahead
                // of the relation conditions.
                selectSubWhereList.Add(subWhere);
                String extWhere = String.Empty;

                List<String> cols = new List<String>();

                foreach (DataRelation dataRelation in subRelations)
                {
                    AddWhereRelationKeyList(selectSubWhereList, dataRelation);
                    GetChildColumnsList(cols, dataRelation);

                    // Each child table enters the subquery's FROM and select list only once, even
                    // when several Sub relations share it. The check compares DataSet table names.
                    Boolean exist = false;
                    foreach (String table in tableList)
                    {
                        if(table.Equals(dataRelation.ChildTable.TableName)){
                            exist = true;
                            break;
                        }
                    }

                    if (!exist)
                    {
                        AddFromTableList(selectSubFromList, dataRelation.ChildTable);
                        AddSelectColumnList(selectSubColumnList, dataRelation.ChildTable, true);

                        tableList.Add(dataRelation.ChildTable.TableName);
                    }
                }

                foreach (String key in cols)
                {
                    selectSubColumnList.Remove(key);
                }

                // With Main relations present, the outer FROM holds each parent and child table
                // once, and their key conditions follow the NOT EXISTS with a leading AND.
                if (mainRelations.Count > 0)
                {
                    List<String> cols2 = new List<String>();
                    List<String> mainTableList = new List<String>();

                    foreach (DataRelation dataRelation in mainRelations)
                    {
                        AddWhereRelationKeyList(selectMainWhereList, dataRelation);
                        GetChildColumnsList(cols2, dataRelation);

                        Boolean exist = false;
                        foreach (String table in mainTableList)
                        {
                            if (table.Equals(dataRelation.ParentTable.TableName))
                            {
                                exist = true;
                                break;
                            }
                        }

                        if (!exist)
                        {
                            AddFromTableList(selectMainFromList, dataRelation.ParentTable);
                            AddSelectColumnList(selectMainColumnList, dataRelation.ParentTable, true);

                            mainTableList.Add(dataRelation.ParentTable.TableName);
                        }

                        exist = false;
                        foreach (String table in mainTableList)
                        {
                            if (table.Equals(dataRelation.ChildTable.TableName))
                            {
                                exist = true;
                                break;
                            }
                        }

                        if (!exist)
                        {
                            AddFromTableList(selectMainFromList, dataRelation.ChildTable);
                            AddSelectColumnList(selectMainColumnList, dataRelation.ChildTable, true);

                            mainTableList.Add(dataRelation.ChildTable.TableName);
                        }
                    }

                    foreach (String key in cols2)
                    {
                        selectMainColumnList.Remove(key);
                    }

                    extWhere = ConvertListToString(selectMainWhereList, "AND");
                    // The leading AND joins these conditions to the NOT EXISTS clause; an empty
                    // result adds nothing.
                    if (!String.IsNullOrWhiteSpace(extWhere)) { extWhere = extWhere.Insert(0, " AND"); }
                }
                else
                {
                    // Without Main relations, the outer query reads the parents of the Sub
                    // relations. No name check is made here, so a parent shared by two Sub
                    // relations is passed twice to AddFromTableList and AddSelectColumnList.
                    foreach (DataRelation dataRelation in subRelations)
                    {
                        DataTable dt = dataRelation.ParentTable;

                        AddFromTableList(selectMainFromList, dt);
                        AddSelectColumnList(selectMainColumnList, dt, true);
                    }

                    extWhere = ConvertListToString(selectMainWhereList, "AND");
                }

                if (selectMainColumnList.Count == 0)
                {
                    selectMainColumnList.Add("*");
                }
                if (selectSubColumnList.Count == 0)
                {
                    selectSubColumnList.Add("*");
                }

                // Example with one Sub relation from Orders.Id to Lines.OrderId: SELECT ... FROM
                // Orders WHERE NOT EXISTS (SELECT ... FROM Lines WHERE subWhere AND ([Orders].[Id]
                // = [Lines].[OrderId])), plus extWhere.
                SqlCeCommand comTmp = new SqlCeCommand(
                  "SELECT "
                   + ConvertListToString(selectMainColumnList, ",")
                   + " FROM "
                   + ConvertListToString(selectMainFromList, ",")
                   + " WHERE NOT EXISTS (SELECT "
                   + ConvertListToString(selectSubColumnList, ",")
                   + " FROM "
                   + ConvertListToString(selectSubFromList, ",")
                   + " WHERE "
                   + ConvertListToString(selectSubWhereList, "AND")
                   + ")"
                   + extWhere, conn);
                adapter.SelectCommand = comTmp;
            }
            catch (Exception ex)
            {
                adapter.Dispose();

                foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                {
                    handler.Send(ex.Message, "read");
                }
                throw new GaiaException("Error - Create adapter command", ex, GaiaError.Connection, GaiaLevel.Processing);
            }

            return adapter;
        }

        /// <summary>
        /// Issues ALTER TABLE ADD for each DataColumn missing from the database table, with the
        /// same type, NOT NULL, UNIQUE, IDENTITY and DEFAULT parts that CreateTable uses. Primary
        /// and foreign keys are not added. Each column is checked and added in turn, inside the
        /// caller's transaction.
        /// </summary>
        private void AlterTableAddColumn(SqlCeConnection conn, DataTable dt, SqlCeTransaction transaction)
        {
            int i;
            String tableName = String.Empty;
            Boolean open = false;

            if (conn.State == ConnectionState.Open) { open = true; }

            if (dt.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
            {
                tableName = tableName + Convert.ToString(dt.ExtendedProperties[Resources.EXTPROP_REALNAME]);
            }
            else
            {
                tableName = tableName + dt.TableName;
            }

            for (i = 0; i < dt.Columns.Count; i++)
            {
                String columnName = String.Empty;
                if (dt.Columns[i].ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                {
                    columnName = Convert.ToString(dt.Columns[i].ExtendedProperties[Resources.EXTPROP_REALNAME]);
                }
                else
                {
                    columnName = dt.Columns[i].ColumnName;
                }

                // The check uses database names, so a column whose REALNAME already exists is left
                // alone even if its type differs.
                if (!ExistColumn(conn, tableName, columnName, transaction))
                {
                    String query = "ALTER TABLE ";
                    //TABLE NAME
                    query = query + "[" + tableName + "]";
                    query = query + " ADD ";
                    //COLUMN NAME
                    query = query + "[" + columnName + "]";
                    query = query + " ";

                    // SET TYPE
                    query = query + GetDbType(dt.Columns[i]);

                    // NOT NULL
                    if (!dt.Columns[i].AllowDBNull)
                    {
                        // Adding a NOT NULL column with no default to a table that already has
                        // rows is rejected by SQL Server engines, so such a DataColumn needs a
                        // DefaultValue when its table holds data.
                        query = query + " NOT NULL";
                    }

                    // UNIQUE
                    if (dt.Columns[i].Unique)
                    {
                        query = query + " CONSTRAINT UQ_" + dt.TableName + "_" + dt.Columns[i].ColumnName + " UNIQUE";
                    }

                    // AUTO INCREMENT
                    if (dt.Columns[i].AutoIncrement)
                    {
                        query = query + " IDENTITY";
                        query = query + String.Format("({0}, {1})", -dt.Columns[i].AutoIncrementSeed, -dt.Columns[i].AutoIncrementStep);
                    }

                    // DEFAULT VALUE
                    if ((dt.Columns[i].DefaultValue is System.DBNull) == false)
                    {
                        query = query + " DEFAULT '" + dt.Columns[i].DefaultValue + "'";
                    }

                    using (SqlCeCommand command = new SqlCeCommand(query, conn))
                    {
                        try
                        {
                            if (!open) { command.Connection.Open(); }
                            command.Transaction = transaction;
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                            {
                                handler.Send(ex.Message, "write");
                            }
                            throw new GaiaException("Exception - ALTER TABLE ADD COLUMN", ex, GaiaError.Processing, GaiaLevel.Processing);
                        }
                        finally
                        {
                            if (!open) { command.Connection.Close(); }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops a PK_ or UQ_ constraint of the table's real name, with the names CreateTable
        /// built. Any other constraint type leaves the query empty, so nothing runs.
        /// </summary>
        private void AlterTableDropConstraint(SqlCeConnection conn, DataColumn dc, ConstraintType type, SqlCeTransaction transaction)
        {
            String query = String.Empty;
            String tableName = dc.Table.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME) ? Convert.ToString(dc.Table.ExtendedProperties[Resources.EXTPROP_REALNAME]) : dc.Table.TableName;

            switch (type)
            {
                case ConstraintType.Primary:
                    query = "ALTER TABLE [" + tableName + "] DROP CONSTRAINT [PK_" + tableName + "]";
                    break;

                case ConstraintType.Unique:
                    // The UQ_ name uses the DataSet table and column names, matching how
                    // CreateTable and AlterTableAddColumn named the constraint, while the ALTER
                    // TABLE target uses the real name.
                    query = "ALTER TABLE [" + tableName + "] DROP CONSTRAINT [UQ_" + dc.Table.TableName + "_" + dc.ColumnName + "]";
                    break;
            }

            if (!String.IsNullOrWhiteSpace(query))
            {
                using (SqlCeCommand command = new SqlCeCommand(query, conn, transaction))
                {
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        foreach (IDBErrorEventHandler handler in AlertEventHandlerList.Values)
                        {
                            handler.Send(ex.Message, "write");
                        }
                        throw new GaiaException("Exception -  ALTER TABLE", ex, GaiaError.Processing, GaiaLevel.Processing);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first AutoIncrement column in column order, or null when there is none;
        /// WriteDBDataSet reseeds only the column returned here.
        /// </summary>
        private DataColumn GetIdentityColumn(DataTable dt)
        {
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.AutoIncrement == true)
                {
                    return dc;
                }
            }

            return null;
        }
    }
}
