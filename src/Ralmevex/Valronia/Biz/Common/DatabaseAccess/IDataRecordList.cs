/*
 * Declares the records of a user table format: creating and storing records, fetching them with
 * optional filter and sort expressions or a table ID, deleting them and listing their keys.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// ユーザーテーブルフォーマットのレコード一覧
    /// </summary>
    public interface IDataRecordList
    {
        IDataRec CreateDataRecord();

        void SetDataRecord(IDataRec dataRec);

        void SetDataRecord(IDataRec dataRec, int num);

        List<IDataRec> GetDataRecordCollection();

        List<IDataRec> GetDataRecordCollection(string filterExpression);

        List<IDataRec> GetDataRecordCollection(string filterExpression, string sort);

        List<IDataRec> GetDataRecordCollection(string tableID, string filterExpression, string sort);

        void Delete(List<IDataRec> dataRecCollection);

        List<string> GetDataObjectKey();
    }
}
