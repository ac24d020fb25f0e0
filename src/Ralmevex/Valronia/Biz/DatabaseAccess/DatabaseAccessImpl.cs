/*
 * Controls the lifecycle of a database component and creates DataStore objects from application
 * settings. Each of the four public lifecycle calls checks its observer and starts a thread that
 * runs the private overload of the same name. Under a static lock, each thread moves the level
 * field from None or SecondEnd to FirstStart, then SecondStart, FirstEnd and SecondEnd. It reports
 * the outcome through the observer's SetEvent. CreateDataStore works only from FirstStart until
 * FirstRelease. CreateDatabase, ExistsDatabase and DropDatabase take an explicit connection string
 * and type and ignore the level. Registered alert handlers are kept in one dictionary, and that
 * same instance is passed to each DataStore built here.
 */
namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;

    /// <summary>
    /// General facility of data manipulated class
    /// </summary>
    public class DatabaseAccessImpl : IBasicComponentProcess, IDatabaseAccess
    {
        #region Fields
        /// <summary>
        /// Name of Component for logging
        /// </summary>
        private const string DatabaseLogName = "DatabaseAccessLog";

        /// <summary>
        /// Synchronization flag for access to database
        /// </summary>
        private static volatile object databaseLock = new object();

        /// <summary>
        /// For synchronization that do not access at the same time
        /// </summary>
        private static volatile object setLock = new object();

        /// <summary>
        /// Level of initialization processing
        /// </summary>
        private volatile InitializeLevel level;

        /// <summary>
        /// Log
        /// </summary>
        private readonly DatabaseAccessException databaseLog = new DatabaseAccessException();

        /// <summary>
        /// List of event handlers for alert
        /// </summary>
        private Dictionary<string, IDBErrorEventHandler> alertEventHandlerList = new Dictionary<string, IDBErrorEventHandler>();
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the DatabaseAccessImpl class
        /// </summary>
        public DatabaseAccessImpl()
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets Database connect string.
        /// </summary>
        public string DefaultDatabaseConnectStr
        {
            get 
            {
                // Read from Settings.Default on each access, and the same holds for the two
                // properties below; nothing is cached, so a changed setting reaches the next
                // DataStore created.
                return Settings.Default.DefaultDatabaseConnect;
            }
        }

        /// <summary>
        /// Gets Local file path. (To save the data and the XML)
        /// </summary>
        public string DefaultLocalFilePath
        {
            get 
            { 
                return Settings.Default.DefaultLocalFilePath;
            }
        }

        /// <summary>
        /// Gets Suchi base type connecting
        /// </summary>
        public string DefaultDatabaseType
        {
            get
            {
                return Settings.Default.DefaultDatabaseType;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// To generate a data store object
        /// </summary>
        /// <returns>data store object</returns>
        public IDataStore CreateDataStore()
        {
            // Stores can be created only after FirstInitialize has set FirstStart and until
            // FirstRelease sets FirstEnd. At None, FirstEnd or SecondEnd this throws at once,
            // before any settings are read.
            if (this.level != InitializeLevel.SecondStart && this.level != InitializeLevel.FirstStart)
            {
                throw new GaiaException("Exception - InitializeLevel is mismatch, current=" + this.level, GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
            }

            try
            {
                string databaseConnectStr = this.DefaultDatabaseConnectStr;
                string localFilePath = this.DefaultLocalFilePath;
                string databaseType = this.DefaultDatabaseType;

                // Built from the three settings and the shared handler dictionary. It is not
                // wrapped in using, so on success the caller owns the returned store and must
                // dispose it.
                DataStore dataStore = new DataStore(databaseConnectStr, localFilePath, databaseType, this.alertEventHandlerList, true);
                {
                    return dataStore;
                }
            }
            catch (GaiaException)
            {
                // A GaiaException raised while building the store passes through unchanged, so its
                // own error code and level survive. Only other exceptions are wrapped, as FAIL_API
                // with FATAL level.
                throw;
            }
            catch (Exception exception)
            {
                throw new GaiaException("Exception - new DataStore", exception, GaiaError.FAIL_API, GaiaLevel.FATAL);
            }
        }

        /// <summary>
        /// The facilities to consent to the Task Management
        /// </summary>
        /// <param name="observer">Observer 資 source</param>
        public void FirstInitialize(ISystemObserver observer)
        {
            // The null check runs on the caller's thread, so a bad argument fails synchronously.
            // Every later outcome, success or failure, arrives only through observer.SetEvent from
            // the worker thread.
            if (observer == null)
            {
                throw new GaiaException("Error observer", GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
            }

            // The method group binds to the private FirstInitialize(object) overload, the only one
            // matching ParameterizedThreadStart, so this call does not recurse into itself.
            AsyncInitialize(observer, this.FirstInitialize);
        }

        /// <summary>
        /// The facilities to consent to the Task Management
        /// </summary>
        /// <param name="observer">Observer 資 source</param>
        public void SecondInitialize(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("Error observer", GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
            }

            // Same pattern: SecondInitialize(object) runs on a new thread and requires the level
            // FirstStart.
            AsyncInitialize(observer, this.SecondInitialize);
        }

        /// <summary>
        /// The facilities to consent to the Task Management
        /// </summary>
        /// <param name="observer">Observer 資 source</param>
        public void FirstRelease(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("Error observer", GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
            }

            // FirstRelease(object) runs on a new thread and requires the level SecondStart.
            AsyncInitialize(observer, this.FirstRelease);
        }

        /// <summary>
        /// The facilities to consent to the Task Management
        /// </summary>
        /// <param name="observer">Observer 資 source</param>
        public void SecondRelease(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("Error observer", GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
            }

            // SecondRelease(object) runs on a new thread and accepts either FirstEnd or
            // FirstStart.
            AsyncInitialize(observer, this.SecondRelease);
        }

        /// <summary>
        /// To create a database
        /// </summary>
        /// <param name="connectStr">DB connection string</param>
        /// <param name="databaseType">Database type</param>
        /// <returns>IDataStore</returns>
        public IDataStore CreateDatabase(string connectStr, string databaseType)
        {
            // Validation happens before any DataStore exists. A whitespace-only string such as "
            // " is rejected just like null or empty, with WARNING rather than FATAL level.
            if (string.IsNullOrWhiteSpace(connectStr))
            {
                throw new GaiaException("DatabaseConnectiotStr is empty", GaiaError.INVALID_PARAM, GaiaLevel.WARNING);
            }

            // Only the two resource type names are accepted, compared case-insensitively under the
            // current culture, so a name that differs only in letter case passes. A null
            // databaseType throws NullReferenceException from Equals, not a GaiaException.
            if (!databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase)
                && !databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
            {
                throw new GaiaException("Invalid DatabaseType", GaiaError.INVALID_PARAM, GaiaLevel.WARNING);
            }

            // No local file path is given. Unlike CreateDataStore, this ignores the initialization
            // level, so it works even before FirstInitialize.
            DataStore dataStore = new DataStore(connectStr, string.Empty, databaseType, this.alertEventHandlerList, false);
            {
                {
                    try
                    {
                        // On success the store is returned open and the caller takes ownership. On
                        // any failure it is disposed before the exception leaves, so a failed
                        // create leaves no open store behind.
                        dataStore.CreateDatabase();

                        return dataStore;
                    }
                    catch (GaiaException)
                    {
                        dataStore.Dispose();
                        throw;
                    }
                    catch (Exception exception)
                    {
                        dataStore.Dispose();
                        // Non-Gaia errors become FAIL_CREATE with FATAL level and keep the
                        // original as the inner exception.
                        throw new GaiaException("Could not Create Database", exception, GaiaError.FAIL_CREATE, GaiaLevel.FATAL);
                    }
                }
            }
        }

        /// <summary>
        /// To exist a database
        /// </summary>
        /// <param name="connectStr">DB connection string</param>
        /// <param name="databaseType">Database type</param>
        /// <returns>True if it exists, false if it does not</returns>
        public bool ExistsDatabase(string connectStr, string databaseType)
        {
            if (string.IsNullOrWhiteSpace(connectStr))
            {
                throw new GaiaException("DatabaseConnectiotStr is empty", GaiaError.INVALID_PARAM, GaiaLevel.WARNING);
            }

            if (!databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase)
                && !databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
            {
                throw new GaiaException("Invalid DatabaseType", GaiaError.INVALID_PARAM, GaiaLevel.WARNING);
            }

            // The using block disposes the temporary store whether ExistsDatabase returns or
            // throws, so only the boolean leaves this method.
            using (DataStore dataStore = new DataStore(connectStr, string.Empty, databaseType, this.alertEventHandlerList, false))
            {
                {
                    try
                    {
                        return dataStore.ExistsDatabase();
                    }
                    catch (GaiaException)
                    {
                        throw;
                    }
                    catch (Exception exception)
                    {
                        // Wrapped errors carry FAIL_CREATE and FATAL, the same code and level that
                        // CreateDatabase and DropDatabase use.
                        throw new GaiaException("Could not Exists Database", exception, GaiaError.FAIL_CREATE, GaiaLevel.FATAL);
                    }
                }
            }
        }

        /// <summary>
        /// To drop a database
        /// </summary>
        /// <param name="connectStr">DB connection string</param>
        /// <param name="databaseType">Database type</param>
        public void DropDatabase(string connectStr, string databaseType)
        {
            if (string.IsNullOrWhiteSpace(connectStr))
            {
                throw new GaiaException("DatabaseConnectiotStr is empty", GaiaError.INVALID_PARAM, GaiaLevel.WARNING);
            }

            if (!databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase)
                && !databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
            {
                throw new GaiaException("Invalid DatabaseType", GaiaError.INVALID_PARAM, GaiaLevel.WARNING);
            }

            // The store is disposed by using whether the drop succeeds or fails; the
            // initialization level is neither checked nor changed.
            using (DataStore dataStore = new DataStore(connectStr, string.Empty, databaseType, this.alertEventHandlerList, false))
            {
                {
                    try
                    {
                        dataStore.DropDatabase();
                    }
                    catch (GaiaException)
                    {
                        throw;
                    }
                    catch (Exception exception)
                    {
                        throw new GaiaException("Could not Drop Database", exception, GaiaError.FAIL_CREATE, GaiaLevel.FATAL);
                    }
                }
            }
        }

        /// <summary>
        /// Registration of database alert event handler
        /// </summary>
        /// <param name="keyName">key name</param>
        /// <param name="handler">Alert event object</param>
        /// <returns>true:registration done, false:registration faild</returns>
        public bool RegistDBErrorEventHandler(string keyName, IDBErrorEventHandler handler)
        {
            // Bad input is reported through the return value, not an exception: a blank key or a
            // null handler gives false.
            if (string.IsNullOrWhiteSpace(keyName) || handler == null)
            {
                return false;
            }

            // Keys are unique, so registering an existing key returns false and keeps the first
            // handler. This dictionary instance is the one passed to every DataStore this class
            // constructs.
            if (!this.alertEventHandlerList.ContainsKey(keyName))
            {
                this.alertEventHandlerList.Add(keyName, handler);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removal of database alert event handler
        /// </summary>
        /// <param name="keyName">key name to delete</param>
        /// <returns>true:deletion completed, false:deletion faild</returns>
        public bool DropDBErrorEventHandler(string keyName)
        {
            bool ret = false;
            // Removing an unknown key returns false. A null key makes ContainsKey throw
            // ArgumentNullException instead of returning false.
            if (this.alertEventHandlerList.ContainsKey(keyName))
            {
                this.alertEventHandlerList.Remove(keyName);
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Completion event of initialization is obtain and start asynchronous execution
        /// </summary>
        /// <param name="observer">Observer object</param>
        /// <param name="initializer">initializer</param>
        private static void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer)
        {
            // Returns without starting anything when either argument is null, so no SetEvent is
            // raised for that call.
            if (observer == null || initializer == null)
            {
                return;
            }

            try
            {
                // A new foreground thread is created for each lifecycle step. The observer is
                // passed as the thread's object argument and cast back inside the worker.
                Thread thread = new Thread(initializer);
                thread.Start(observer);
            }
            catch (ArgumentNullException exception)
            {
                // This catch and the three below only log the failure and swallow it. The observer
                // then receives no SetEvent for this step.
                DatabaseAccessException.Logging(exception);
            }
            catch (ThreadStateException exception)
            {
                DatabaseAccessException.Logging(exception);
            }
            catch (OutOfMemoryException exception)
            {
                DatabaseAccessException.Logging(exception);
            }
            catch (InvalidOperationException exception)
            {
                DatabaseAccessException.Logging(exception);
            }
        }

        /// <summary>
        /// The first initialization
        /// </summary>
        /// <param name="observer">Observer object</param>
        private void FirstInitialize(object observer)
        {
            // The cast relies on AsyncInitialize, which always passes the ISystemObserver it
            // received.
            ISystemObserver sysObserver = (ISystemObserver)observer;
            // Success is reported as a GaiaException with GaiaError.SUCCESS. Any failure below
            // overwrites info, so a single SetEvent call carries the outcome.
            GaiaException info = new GaiaException("Successful - First Initialize", GaiaError.SUCCESS, GaiaLevel.ERROR);

            // databaseLock is static, so lifecycle steps of all instances run one at a time, even
            // though each runs on its own thread. The level check and the level update happen
            // together inside the lock.
            lock (databaseLock)
            {
                // Allowed from None (a fresh instance) or SecondEnd (after a full release), so the
                // component can start again after a complete shutdown. Any other level is reported
                // as UNMATCH_PARAM and left unchanged.
                if (this.level != InitializeLevel.None && this.level != InitializeLevel.SecondEnd)
                {
                    info = new GaiaException("Exception - InitializeLevel is mismatch, current=" + this.level, GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
                }
                else
                {
                    try
                    {
                        this.level = InitializeLevel.FirstStart;
                    }
                    catch (GaiaException exception)
                    {
                        info = exception;
                    }
                    catch (Exception exception)
                    {
                        info = new GaiaException("Exception - First Initialize", exception, GaiaError.FAIL_CREATE, GaiaLevel.ERROR);
                    }
                }
            }

            // Can't execute SetEvent by lock
            sysObserver.SetEvent(info);
        }

        /// <summary>
        /// The second initialize
        /// </summary>
        /// <param name="observer">Observer object</param>
        private void SecondInitialize(object observer)
        {
            ISystemObserver sysObserver = (ISystemObserver)observer;
            GaiaException info = new GaiaException("Successful - Second Initialize", GaiaError.SUCCESS, GaiaLevel.ERROR);

            lock (databaseLock)
            {
                // Only FirstStart is accepted. For example, calling this twice gives a mismatch on
                // the second call, because the level is then SecondStart.
                if (this.level != InitializeLevel.FirstStart)
                {
                    info = new GaiaException("Exception - InitializeLevel is mismatch, current=" + this.level, GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
                }
                else
                {
                    try
                    {
                        // Establish a test connection
                        string databaseConnectStr = this.DefaultDatabaseConnectStr;
                        string localFilePath = this.DefaultLocalFilePath;
                        string databaseType = this.DefaultDatabaseType;

                        try
                        {
                            // A temporary store is opened with the default settings only to run
                            // DBConnectCheck, and it is disposed right after.
                            using (DataStore dataStore = new DataStore(databaseConnectStr, localFilePath, databaseType, this.alertEventHandlerList, true))
                            {
                                dataStore.DBConnectCheck();
                            }
                        }
                        catch (GaiaException exception)
                        {
                            // A connection failure is stored in info but not rethrown, so
                            // execution still reaches the level update.
                            info = exception;
                        }
                        catch (Exception exception)
                        {
                            info = new GaiaException(exception.Message, exception, GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
                        }

                        // The level becomes SecondStart whether or not the connection check
                        // passed. Callers learn the check result only from the error code in the
                        // event.
                        this.level = InitializeLevel.SecondStart;
                    }
                    catch (GaiaException exception)
                    {
                        info = exception;
                    }
                    catch (Exception exception)
                    {
                        info = new GaiaException("Exception - Second Initialize", exception, GaiaError.FAIL_CREATE, GaiaLevel.ERROR);
                    }
                }
            }

            // Can't execute SetEvent by lock
            sysObserver.SetEvent(info);
        }

        /// <summary>
        /// The first release
        /// </summary>
        /// <param name="observer">Observer object</param>
        private void FirstRelease(object observer)
        {
            ISystemObserver sysObserver = (ISystemObserver)observer;
            GaiaException info = new GaiaException("Successful - First Release", GaiaError.SUCCESS, GaiaLevel.ERROR);

            lock (databaseLock)
            {
                // Valid only after SecondInitialize. A component stopped at FirstStart skips this
                // step and goes straight to SecondRelease.
                if (this.level != InitializeLevel.SecondStart)
                {
                    info = new GaiaException("Exception - InitializeLevel is mismatch, current=" + this.level, GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
                }
                else
                {
                    try
                    {
                        string databaseConnectStr = this.DefaultDatabaseConnectStr;
                        string localFilePath = this.DefaultLocalFilePath;
                        string databaseType = this.DefaultDatabaseType;

                        // A temporary store is built only to call ClearAllPools and is disposed
                        // immediately.
                        using (DataStore dataStore = new DataStore(databaseConnectStr, localFilePath, databaseType, this.alertEventHandlerList, false))
                        {
                            dataStore.ClearAllPools();
                        }

                        // Reached only if clearing the pools did not throw. On failure the level
                        // stays SecondStart, so the release can be tried again.
                        this.level = InitializeLevel.FirstEnd;
                    }
                    catch (GaiaException exception)
                    {
                        info = exception;
                    }
                    catch (Exception exception)
                    {
                        info = new GaiaException("Exception - First Release", exception, GaiaError.FAIL_CREATE, GaiaLevel.ERROR);
                    }
                }
            }

            // Can't execute SetEvent by lock
            sysObserver.SetEvent(info);
        }

        /// <summary>
        /// The second release
        /// </summary>
        /// <param name="observer">Observer object</param>
        private void SecondRelease(object observer)
        {
            ISystemObserver sysObserver = (ISystemObserver)observer;
            GaiaException info = new GaiaException("Successful - Second Release", GaiaError.SUCCESS, GaiaLevel.ERROR);

            lock (databaseLock)
            {
                // FirstStart is also accepted, so a component whose SecondInitialize never ran can
                // still be shut down. SecondStart is rejected, which forces FirstRelease to run
                // first.
                if (this.level != InitializeLevel.FirstEnd && this.level != InitializeLevel.FirstStart)
                {
                    info = new GaiaException("Exception - InitializeLevel is mismatch, current=" + this.level, GaiaError.UNMATCH_PARAM, GaiaLevel.ERROR);
                }
                else
                {
                    try
                    {
                        string databaseConnectStr = this.DefaultDatabaseConnectStr;
                        string localFilePath = this.DefaultLocalFilePath;
                        string databaseType = this.DefaultDatabaseType;

                        // SecondEnd makes FirstInitialize valid again, which closes the lifecycle
                        // loop.
                        this.level = InitializeLevel.SecondEnd;
                    }
                    catch (GaiaException exception)
                    {
                        info = exception;
                    }
                    catch (Exception exception)
                    {
                        info = new GaiaException("Exception - Second Release", exception, GaiaError.FAIL_CREATE, GaiaLevel.ERROR);
                    }
                }
            }

            // Can't execute SetEvent by lock
            sysObserver.SetEvent(info);
        }
        #endregion Methods
    }
}
