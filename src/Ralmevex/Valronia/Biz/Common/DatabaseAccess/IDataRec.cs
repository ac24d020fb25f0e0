/*
 * Declares one record whose values are set and read by a string key.
 */
namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// 1レコード分のデータ
    /// </summary>
    public interface IDataRec
    {
        void SetDataObject(string key, object value);

        object GetDataObject(string key);
    }
}
