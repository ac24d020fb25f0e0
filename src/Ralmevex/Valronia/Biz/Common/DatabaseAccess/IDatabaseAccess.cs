/*
 * Declares the database access component: making a data store, creating, checking and dropping a
 * database by connection string and type, and registering DB error handlers by key.
 */
namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// データベースアクセスコンポーネント
    /// </summary>
    public interface IDatabaseAccess
    {
        IDataStore CreateDataStore();

        IDataStore CreateDatabase(string connectStr, string databaseType);

        bool ExistsDatabase(string connectStr, string databaseType);

        void DropDatabase(string connectStr, string databaseType);

        bool RegistDBErrorEventHandler(string keyName, IDBErrorEventHandler handler);

        bool DropDBErrorEventHandler(string keyName);
    }
}
