/*
 * Wraps one AbstractDataSet and exposes its rows as IDataRec values. Every read, write and delete
 * is forwarded to that data set, and each row group it returns from a selection is turned into one
 * DataRec. A record made by CreateDataRecord stays detached until it is passed to SetDataRecord.
 */
using System.Collections.Generic;
using System.Data;

using Ralmevex.Valronia.Biz.Common.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// ユーザーテーブルフォーマットのレコード一覧です。
    /// 全ての操作はフォーマットのAbstractDataSetに委譲します。
    /// </summary>
    public class DataRecordList : IDataRecordList
    {
        /// <summary>
        /// The data set that receives every forwarded call; it is set once by the constructor and
        /// is also handed to each record made by CreateDataRecord.
        /// </summary>
        private AbstractDataSet abstractDataSet;

        public DataRecordList(AbstractDataSet abstractDataSet)
        {
            this.abstractDataSet = abstractDataSet;
        }

        /// <summary>
        /// 新しいレコードを作成する（テーブルにはまだ追加しない）
        /// </summary>
        public IDataRec CreateDataRecord()
        {
            return new DataRec(this.abstractDataSet);
        }

        public void SetDataRecord(IDataRec dataRec)
        {
            this.abstractDataSet.SetDataRecord(dataRec);
        }

        public void SetDataRecord(IDataRec dataRec, int num)
        {
            this.abstractDataSet.SetDataRecord(dataRec, num);
        }

        public List<IDataRec> GetDataRecordCollection()
        {
            return ToDataRecs(this.abstractDataSet.GetDataRowLists());
        }

        public List<IDataRec> GetDataRecordCollection(string filterExpression)
        {
            return ToDataRecs(this.abstractDataSet.Select(filterExpression));
        }

        public List<IDataRec> GetDataRecordCollection(string filterExpression, string sort)
        {
            return ToDataRecs(this.abstractDataSet.Select(filterExpression, sort));
        }

        public List<IDataRec> GetDataRecordCollection(string tableID, string filterExpression, string sort)
        {
            return ToDataRecs(this.abstractDataSet.Select(tableID, filterExpression, sort));
        }

        /// <summary>
        /// レコードを削除済みにする（WriteDBDataSetでDBから削除される）
        /// </summary>
        public void Delete(List<IDataRec> dataRecCollection)
        {
            // Each record is marked on its own, in list order; an empty list changes nothing.
            foreach (IDataRec dataRec in dataRecCollection)
            {
                this.abstractDataSet.DeleteRecord(dataRec);
            }
        }

        public List<string> GetDataObjectKey()
        {
            return this.abstractDataSet.GetDataObjectKey();
        }

        /// <summary>
        /// Each inner list of rows becomes one DataRec, so the result has exactly as many records
        /// as the data set returned row groups, and an empty input gives an empty list.
        /// </summary>
        private static List<IDataRec> ToDataRecs(List<List<DataRow>> dataRowLists)
        {
            List<IDataRec> dataRecs = new List<IDataRec>();
            foreach (List<DataRow> dataRows in dataRowLists)
            {
                dataRecs.Add(new DataRec(dataRows));
            }

            return dataRecs;
        }
    }
}
