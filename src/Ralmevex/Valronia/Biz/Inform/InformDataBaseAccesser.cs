/*
 * Provides one process-wide instance that stores key/value settings and serialized inform entities
 * in two database tables through a single data store. The constructor creates both tables under
 * the directory named by the Gaia.AbsPath system setting. Every later read or write goes through
 * the user-table helper with a filter built by Where, one at a time under dbLock. Writes are
 * upserts: a lookup by key decides between Insert and Update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.User;

namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// 通知設定テーブル InformSetting（InformKey, InformValue）と通知エンティティテーブル
    /// InformEntity（ActionName, InformEntity）を読み書きする。スキーマファイルは
    /// &lt;Gaia.AbsPath&gt;\xml\Inform\Tables\&lt;テーブル名&gt;_S.xml。
    /// </summary>
    public class InformDataBaseAccesser
    {
        private const string SETTINGTABLE = "InformSetting";
        private const string ENTITYTABLE = "InformEntity";

        /// <summary>
        /// This field is volatile so the unlocked first check in GetInstance sees a fully built
        /// instance; the second check under mainLock keeps two threads from both constructing one.
        /// </summary>
        private static volatile InformDataBaseAccesser instance;
        private static readonly object mainLock = new object();
        /// <summary>
        /// This per-instance lock is held around each table operation, so a lookup and the insert
        /// or update that follows it cannot interleave with another call on this instance.
        /// </summary>
        private readonly object dbLock = new object();

        private readonly IDataStore dataStore;
        private readonly UserDataBaseAccesserEntity entity = new UserDataBaseAccesserEntity();
        private readonly string tablePath;

        private InformDataBaseAccesser()
        {
            dataStore = DatabaseAccessFactory.GetInstance().DatabaseAccess.CreateDataStore();
            var setting = SettingFactory.GetInstance().GetComponent();
            tablePath = Path.Combine(setting.GetSystemSetting("Gaia.AbsPath"), @"xml\Inform\Tables");
            CreateTable(SETTINGTABLE, "InformKey", "InformValue");
            // In the entity table the value column has the same name as the table, which is why
            // ENTITYTABLE is passed for both.
            CreateTable(ENTITYTABLE, "ActionName", ENTITYTABLE);
        }

        public static InformDataBaseAccesser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new InformDataBaseAccesser();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// キー列（255 文字）と値列（長さ無制限）のテーブルを作る
        /// </summary>
        private void CreateTable(string tableName, string keyColumn, string valueColumn)
        {
            var columns = new List<IColumnFormat>
            {
                new ColumnFormat(keyColumn) { DataType = typeof(string), MaxLength = 255, AllowDBNull = false },
                new ColumnFormat(valueColumn) { DataType = typeof(string), MaxLength = -1, AllowDBNull = true }
            };
            entity.CreateTable(tableName, columns, null, tablePath, dataStore);
        }

        private string TableFile(string tableName)
        {
            return Path.Combine(tablePath, tableName + "_S.xml");
        }

        private static string Where(string column, string value)
        {
            // Single quotes are doubled, so the key it's becomes InformKey='it''s'; a null value
            // makes Replace throw NullReferenceException.
            return string.Format("{0}='{1}'", column, value.Replace("'", "''"));
        }

        /// <summary>
        /// 設定値を返す。無ければ null
        /// </summary>
        public string GetInformSetting(string key)
        {
            lock (dbLock)
            {
                // Only the first matching row is read; a missing row, a null value or a DBNull
                // value all give null.
                IDataRec record = entity.GetAllRecordList(SETTINGTABLE, Where("InformKey", key), TableFile(SETTINGTABLE), dataStore).FirstOrDefault();
                object value = record == null ? null : record.GetDataObject("InformValue");
                return value == null || value is DBNull ? null : value.ToString();
            }
        }

        public void SetInformSetting(string key, string value)
        {
            lock (dbLock)
            {
                // A null value is stored as an empty string, so GetInformSetting later returns ""
                // rather than null for that key.
                var columns = new Dictionary<string, object> { { "InformKey", key }, { "InformValue", value ?? string.Empty } };
                if (entity.GetAllRecordList(SETTINGTABLE, Where("InformKey", key), TableFile(SETTINGTABLE), dataStore).Count == 0)
                {
                    entity.Insert(SETTINGTABLE, columns, TableFile(SETTINGTABLE), dataStore);
                }
                else
                {
                    entity.Update(SETTINGTABLE, columns, Where("InformKey", key), TableFile(SETTINGTABLE), dataStore);
                }
            }
        }

        /// <summary>
        /// 全エンティティのシリアライズ文字列を返す
        /// </summary>
        public List<string> GetInformEntities()
        {
            lock (dbLock)
            {
                // Each row's value column is turned into a string with ToString; no filter is
                // applied, so every stored entity is returned.
                return entity.GetAllRecordList(ENTITYTABLE, TableFile(ENTITYTABLE), dataStore).GetDataRecordCollection()
                    .Select(record => record.GetDataObject(ENTITYTABLE).ToString()).ToList();
            }
        }

        /// <summary>
        /// エンティティを追加または更新する
        /// </summary>
        public void SetInformEntity(string actionName, string serializedEntity)
        {
            lock (dbLock)
            {
                var columns = new Dictionary<string, object> { { "ActionName", actionName }, { ENTITYTABLE, serializedEntity } };
                // This is the same upsert as SetInformSetting, keyed by ActionName, and the
                // serialized text is stored as given.
                if (entity.GetAllRecordList(ENTITYTABLE, Where("ActionName", actionName), TableFile(ENTITYTABLE), dataStore).Count == 0)
                {
                    entity.Insert(ENTITYTABLE, columns, TableFile(ENTITYTABLE), dataStore);
                }
                else
                {
                    entity.Update(ENTITYTABLE, columns, Where("ActionName", actionName), TableFile(ENTITYTABLE), dataStore);
                }
            }
        }

        public void DeleteInformEntity(string actionName)
        {
            lock (dbLock)
            {
                entity.DeleteRecordList(ENTITYTABLE, Where("ActionName", actionName), TableFile(ENTITYTABLE), dataStore);
            }
        }

        /// <summary>
        /// 次回は新しいインスタンスを作る
        /// </summary>
        internal static void Release()
        {
            lock (mainLock)
            {
                if (instance != null)
                {
                    instance.dataStore.ClearUserTableFormatCollection();
                }
                instance = null;
            }
        }
    }
}
