/*
 * Declares database operations built around AbstractUserTableFormat: creating, getting and
 * deleting formats, reading and writing their data sets, altering or dropping their tables, and
 * exporting XML and schema files into a folder.
 */
using System.Data;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// データベースを操作する
    /// </summary>
    public interface IDataStore
    {
        AbstractUserTableFormat CreateUserTableFormat(string formatID);

        AbstractUserTableFormat CreateUserTableFormat(string formatID, string filePath);

        /// <summary>
        /// DBConnectCheck returns nothing, so an implementation can only report a failed connection
        /// by throwing.
        /// </summary>
        void DBConnectCheck();

        AbstractUserTableFormat GetUserTableFormat(string formatID);

        IDataRecordList GetDataRecordList(AbstractUserTableFormat userTableFormat);

        bool DeleteUserTableFormat(AbstractUserTableFormat userTableFormat);

        void ClearUserTableFormatCollection();

        /// <summary>
        /// The four export methods each take a target folder and return a string. They cover either
        /// one format's data or schema, or the whole database's.
        /// </summary>
        string GetXmlSchemaFile(AbstractUserTableFormat tableFormat, string folderPath);

        string GetXmlFile(AbstractUserTableFormat tableFormat, string folderPath);

        string GetDBXmlSchemaFile(string folderPath);

        string GetDBXmlFile(string folderPath);

        void WriteDBDataSet(AbstractUserTableFormat userTableFormat);

        void WriteDBDataSet(AbstractUserTableFormat userTableFormat, bool insertIdentity);

        void ReadDBDataSet(AbstractUserTableFormat userTableFormat);

        void ReadDBRelationDataSet(AbstractUserTableFormat userTableFormat, string dstTableName);

        void ReadDBRelationDataSet(AbstractUserTableFormat userTableFormat, string dstTableName, string subWhere);

        void AlterTableAddColumn(AbstractUserTableFormat userTableFormat);

        void AlterTableDropColumn(AbstractUserTableFormat userTableFormat);

        void DropTable(AbstractUserTableFormat userTableFormat);

        void ExecuteDBSqlFile(string filePath);

        void ClearAllPools();

        void ClearPools();

        /// <summary>
        /// Open and Close report the connection's state as a System.Data ConnectionState rather
        /// than as a success flag.
        /// </summary>
        ConnectionState Open();

        ConnectionState Close();
    }
}
