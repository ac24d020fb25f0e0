/*
 * Keeps an in-memory cache of the rows for one setting type and writes each change through the
 * shared SettingDataAccesser, so that cache and database are changed together. The constructor
 * fills the cache from GetAll, and reads hand out clones. The set methods take systemLock, find
 * the entry with the same Key, and either update it or insert a new row and add it to the cache.
 * The two bulk setters first reload an empty cache from the database. They differ in how they
 * write updates and in which keys a new cached entry gets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Setting
{
    /// <summary>
    /// 通常追加データを扱うためのクラスです。
    /// </summary>
    public class NormalSetting
    {
        #region フィールド

        /// <summary>
        /// Column name under which the entry key is written into each inserted row, next to the
        /// entry's own Info columns.
        /// </summary>
        private const string SETTINGKEYFIELD = "SettingKey";

        /// <summary>
        /// In-memory cache of this setting type's rows, matched by SettingInfo.Key; the Set methods
        /// change it under systemLock after or around their database writes.
        /// </summary>
        private List<SettingInfo> infoList;

        /// <summary>
        /// Setting type given to the constructor and passed as the first argument of every data
        /// accesser call, so it selects which rows this instance reads and writes.
        /// </summary>
        private string name;

        /// <summary>
        /// Serializes the lookup-then-add-or-update sequences of the Set methods, so two of them
        /// cannot both miss a key and both add it to the cache.
        /// </summary>
        private readonly object systemLock = new object();

        /// <summary>
        /// Obtained once from SettingDataAccesser.GetInstance in the constructor and used for every
        /// database read and write.
        /// </summary>
        private SettingDataAccesser dataAccesser;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 通常追加データを扱うためのコントラスタです。
        /// </summary>
        /// <param name="settingType">設定種別</param>
        public NormalSetting(string settingType)
        {
            // Null and empty both throw here, before any database access, so an instance always
            // has a non-empty setting type.
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("name is null",                                                         
                                                                GaiaError.UNEXPECTED_INNER_PARAM,
                                                                GaiaLevel.Warn);
            }
            this.name = settingType;
            this.dataAccesser = SettingDataAccesser.GetInstance();
            infoList = new List<SettingInfo>();
            // Each row returned for the type becomes one cached entry, its Key copied to Key and
            // its Value to Info.
            var data = dataAccesser.GetAll(settingType);
            foreach (var row in data)
            {
                var info = new SettingInfo();
                info.Key = row.Key;
                info.Info = row.Value;
                infoList.Add(info);
            }
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 全追加情報をクローンし、返却
        /// </summary>
        public List<SettingInfo> InfoList
        {
            get
            {
                var ret = new List<SettingInfo>();
                foreach (var info in this.infoList)
                {
                    // Each entry is passed through Clone and the copies go into a new list, so
                    // adding or removing entries in the returned list leaves the cache unchanged.
                    ret.Add((SettingInfo)info.Clone());
                }
                return ret;
            }
        }

        /// <summary>
        /// 名前の取得
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 追加データの取得
        /// </summary>
        /// <param name="key">キー</param>
        public SettingInfo GetNormalSetting(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null",
                                                       GaiaError.UNEXPECTED_REQUEST_PARAM,
                                                       GaiaLevel.Warn);
            }
            if (infoList == null)
            {
                throw new GaiaException("infoList is null",
                                                    GaiaError.UNEXPECTED_INNER_PARAM,
                                                    GaiaLevel.Warn);
            }
            // Lookup is by exact, case-sensitive string equality; if several entries share a key,
            // the first one in the list is used.
            SettingInfo info = infoList.FirstOrDefault(p => p.Key == key);
            if (info == null)
            {
                return null;             
            }
            // A missing key gives null rather than an exception; a found entry is returned as a
            // clone, not as the cached object.
            return (SettingInfo)info.Clone();
        }

        /// <summary>
        /// 追加データの登録
        /// </summary>
        /// <param name="info"></param>
        public void SetNormalSetting(SettingInfo info)
        {
            if (info == null)
            {
                throw new GaiaException("SettingInfo is null",
                                                        GaiaError.UNEXPECTED_REQUEST_PARAM,
                                                        GaiaLevel.Warn);
            }
            if (String.IsNullOrEmpty(info.Key))
            {
                throw new GaiaException("Key of SettingInfo is null",
                                                        GaiaError.UNEXPECTED_REQUEST_PARAM,
                                                        GaiaLevel.Warn);
            }
            // All three checks run before the lock and before any database call, so a rejected
            // argument leaves both database and cache untouched.
            if (info.Info == null)
            {
                throw new GaiaException("Info of SettingInfo is null",
                                        GaiaError.UNEXPECTED_REQUEST_PARAM,
                                        GaiaLevel.Warn);
            }
            lock (systemLock)
            {
                var updatedInfo = infoList.FirstOrDefault(p => p.Key == info.Key);
                if (updatedInfo != null)
                {
                    // DBの追加情報の更新
                    this.dataAccesser.Update(this.name, info.Key, info.Info);
                    // The database is written first; if Update throws, the cached entry keeps its
                    // old values.
                    updatedInfo.UpdateInfo(info.Info);
                }
                else
                {
                    // DBへの追加
                    var columns = new Dictionary<string, object>();
                    // The key goes in through the indexer and the Info entries through Add, so an
                    // Info entry named SettingKey makes Add throw ArgumentException before the
                    // insert.
                    columns[SETTINGKEYFIELD] = info.Key;
                    foreach (var row in info.Info)
                    {
                        columns.Add(row.Key, row.Value);
                    }
                    // The single row is wrapped in a one-element list because InsertMultiSafe
                    // takes a list of rows.
                    dataAccesser.InsertMultiSafe(this.name,
                                                                      info.Key,
                                                                      new List<Dictionary<string, object>> { columns });
                    
                    // 追加
                    var columnNames = dataAccesser.GetColumnList(this.name);
                    // Only the keys of this column-to-empty map are used on the next line;
                    // ToDictionary throws if the column list repeats a name.
                    var curInfo = columnNames.ToDictionary(col => col,
                                                                        col => string.Empty);
                    // Every table column becomes a key: columns supplied in the row get their
                    // value's ToString text, the rest an empty string. For example, with table
                    // columns SettingKey, A and B and Info {A: "1"}, the cached Info becomes
                    // {SettingKey: key, A: "1", B: ""}; an Info entry that is not a table column
                    // is inserted but not kept in the cache.
                    var newInfo = curInfo.Keys.ToDictionary(k => k,
                                                                    k => columns.ContainsKey(k) ? columns[k].ToString() : string.Empty);
                    updatedInfo = new SettingInfo
                                                   {
                                                       Key = info.Key,
                                                       Info = newInfo
                                                   };
                    // Added only after the insert returns, so a failed insert leaves the cache
                    // without the entry.
                    infoList.Add(updatedInfo);
                }
            }
        }

        /// <summary>
        /// Bulk setter that changes matching cached entries in memory and writes them in one
        /// UpdateMulti call after the loop, while inserting each new key at once as it is met.
        /// </summary>
        public void SetMultiNormalSettings(List<SettingInfo> settingInfos)
        {
            if (settingInfos == null) return;
            if (settingInfos.Count == 0) return;
            if (infoList == null)
            {
                infoList = new List<SettingInfo>();
            }
            // An empty cache is refilled from the database first, so keys already stored there are
            // found and updated rather than inserted again.
            if (infoList.Count <= 0)
            {
                // The rows are fetched outside the lock; only adding them to the cache is locked.
                var updateInfoRows = this.dataAccesser.GetAll(this.name);
                lock (systemLock)
                {
                    infoList.AddRange(updateInfoRows.Select(row => new SettingInfo { Key = row.Key,
                                                                                     Info = row.Value }));
                }
            }
            // New entries get every column of the table, as SetNormalSetting caches them.
            var curInfo = dataAccesser.GetColumnList(this.name).ToDictionary(col => col, col => string.Empty);
            lock (systemLock)
            {
                // Collects the entries changed in memory; they reach the database only through
                // UpdateMulti after the loop, which is called even when the list is empty.
                var updateRows = new List<SettingInfo>();
                foreach (var info in settingInfos)
                {
                    // 更新はMultiAccess
                    var updatedInfo = infoList.FirstOrDefault(p => p.Key == info.Key);
                    if (updatedInfo != null)
                    {
                        // The cached entry is changed before the database write, so if UpdateMulti
                        // later throws, the cache already holds the new values.
                        updatedInfo.UpdateInfo(info.Info);
                        updateRows.Add(updatedInfo);
                    }
                    else
                    {
                        // DBへの追加
                        var columns = new Dictionary<string, object>();
                        columns[SETTINGKEYFIELD] = info.Key;
                        foreach (var row in info.Info)
                        {
                            columns.Add(row.Key, row.Value);
                        }
                        dataAccesser.InsertMultiSafe(this.name,
                                                      info.Key,
                                                      new List<Dictionary<string, object>> { columns });
                        // Values pass through ToString, so non-string objects are stored as their
                        // text form.
                        var newInfo = curInfo.Keys.ToDictionary(k => k,
                                                                k => columns.ContainsKey(k) ?
                                                                     columns[k].ToString() : string.Empty);
                        updatedInfo = new SettingInfo
                        {
                            Key = info.Key,
                            Info = newInfo
                        };
                        // New entries join the cache inside the loop, so a key that appears twice
                        // in settingInfos is inserted on its first occurrence and, on its second,
                        // handled as an update that goes into updateRows.
                        infoList.Add(updatedInfo);
                    }
                }
                dataAccesser.UpdateMulti(this.name,
                                          updateRows);
            }
        }

        /// <summary>
        /// Bulk setter that writes each update individually with Update, as SetNormalSetting does,
        /// and shapes new cache entries from an existing entry's keys instead of the table's column
        /// list.
        /// </summary>
        public void SetMultiNormalSetting(List<SettingInfo> settingInfos)
        {
            if (settingInfos == null) return;
            if (settingInfos.Count == 0) return;
            if (infoList == null)
            {
                infoList = new List<SettingInfo>();
            }
            // 初回はDBから読み込む
            if (infoList.Count <= 0)
            {
                var updateInfoRows = this.dataAccesser.GetAll(this.name);
                lock (systemLock)
                {
                    infoList.AddRange(updateInfoRows.Select(row => new SettingInfo { Key = row.Key,
                                                                                     Info = row.Value }));
                }
            }
            // Template for new entries: the first cached entry, otherwise the first incoming item,
            // otherwise an empty SettingInfo.
            var tempSetting = infoList.FirstOrDefault() ??
                              settingInfos.FirstOrDefault() ??
                              new SettingInfo();
            // Only the keys are used. For example, if the template has keys A and B and a new item
            // has Info {A: "x", C: "y"}, both A and C are inserted but the cached entry becomes
            // {A: "x", B: ""}; an empty template gives new entries an empty Info.
            var curInfo = tempSetting.Info ?? new Dictionary<string, string>();
            lock (systemLock)
            {
                foreach (var info in settingInfos)
                {
                    // 更新もDB側で行う
                    var updatedInfo = infoList.FirstOrDefault(p => p.Key == info.Key);
                    if (updatedInfo != null)
                    {
                        // Update runs before UpdateInfo, so a failed write leaves this entry's
                        // cached values unchanged, while items handled earlier in the loop stay
                        // changed.
                        this.dataAccesser.Update(this.name,
                                                  info.Key,
                                                  info.Info);
                        updatedInfo.UpdateInfo(info.Info);
                    }
                    else
                    {
                        // DBへの追加
                        var columns = new Dictionary<string, object>();
                        columns[SETTINGKEYFIELD] = info.Key;
                        foreach (var row in info.Info)
                        {
                            columns.Add(row.Key, row.Value);
                        }
                        dataAccesser.InsertMultiSafe(this.name,
                                                      info.Key,
                                                      new List<Dictionary<string, object>> { columns });
                        // Values are copied from info.Info as they are, with no ToString
                        // conversion as in the other two setters.
                        var newInfo = curInfo.Keys.ToDictionary(k => k,
                                                                k => info.Info.ContainsKey(k) ?
                                                                      info.Info[k] : string.Empty);
                        updatedInfo = new SettingInfo
                        {
                            Key = info.Key,
                            Info = newInfo
                        };
                        infoList.Add(updatedInfo);
                    }
                }
            }
        }
        /// <summary>
        /// 追加データの削除
        /// </summary>
        /// <param name="key">キー</param>
        internal void DeleteNormalSetting(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null",
                                                       GaiaError.UNEXPECTED_REQUEST_PARAM,
                                                       GaiaLevel.Warn);
            }
            if (infoList == null)
            {
                throw new GaiaException("infoList is null",
                                                        GaiaError.UNEXPECTED_INNER_PARAM,
                                                        GaiaLevel.Warn);
            }
            SettingInfo info = infoList.FirstOrDefault(p => p.Key == key);
            // A key that is not cached is ignored: nothing is deleted from the database and no
            // exception is thrown.
            if (info != null)
            {
                // The database row is deleted before the cache entry is removed, so if Delete
                // throws, the entry stays cached.
                this.dataAccesser.Delete(this.name, key);
                infoList.Remove(info);
            }
        }
        #endregion
    }
}
