/*
 * Wraps one table format held in an AbstractDataSet, built as a ProxyDataSet from a format ID, a
 * file path and error handlers, and keeps a parallel list of column formats. The constructor loads
 * every column the data set reports, registers each one back on the data set and records it in the
 * list. Most later calls check their arguments, throwing GaiaException with _DB_PARAM, and then
 * forward to the data set. Construction, column lookups and record-list rebuilding share one
 * static lock across all instances. Relation, derived-table, clone and rename calls change only
 * the data set, never the column list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// The column list and the data set must stay in step. SetColumnFormat, Remove and Clear change
    /// both, in the order shown in each method, while CreateColumnFormat and GetIColumnFormat read
    /// only the list.
    /// </summary>
    public class UserTableFormat : AbstractUserTableFormat
    {
        /// <summary>
        /// フォーマットID
        /// </summary>
        private String formatID;
        /// <summary>
        /// カラムフォーマットリスト
        /// </summary>
        private List<IColumnFormat> columnFormatList;

        /// <summary>
        /// Record list bound to the data set. It is created in the constructor and replaced by a
        /// fresh instance on each GetDataRecordList call, so earlier returned lists are no longer
        /// held here.
        /// </summary>
        private DataRecordList dataRecordList;

        /// <summary>
        /// Backing data set to which nearly every member forwards. It is created once by the
        /// constructor and released by Dispose(true).
        /// </summary>
        private AbstractDataSet abstractDataSet;

        #region Constructor

       // UserTableFormatクラスで共有するロッククラスの定義
       private static volatile Object userTableLock = new Object();

        /// <summary>
        /// 指定したデータフォーミットIDに基づく、インスタンスをしようする
        /// データフォーミットIDに該当するデータが見つからない場合は、
        /// 新規のフォーマットを作成する
        /// </summary>
        /// <param name="inFormatID">設定するID</param>
        public UserTableFormat(String inFormatID, String filePath, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList)
            : base(inFormatID)
        {
            #region ##### ローカル変数定義部 #####

            // カラムフォーマットのリスト
            Dictionary<string, string> abstractColumnFormatList;

            // カラムフォーマット
            ColumnFormat columnFormat;

            #endregion

            #region ##### ローカル変数初期化部 #####

            // カラムフォーマットのリスト
            abstractColumnFormatList = null;

            #endregion

            #region ##### ローカル例外処理 #####

            // The whole build runs under the static lock, so two instances constructed at once on
            // different threads do not interleave their data-set setup. An exception from any step
            // propagates to the caller and no instance is produced.
            try
            {
                lock (userTableLock)
                {
                    formatID = inFormatID;

                    #region ##### テーブル情報の作成 #####

                    // The data set has to exist first, because the record list and the column loop
                    // below both read it.
                    abstractDataSet = new ProxyDataSet(inFormatID, filePath, alertEventHandlerList);

                    #endregion

                    #region ##### データ情報の作成 #####

                    // The record list is built before any column is registered. GetDataRecordList
                    // later builds a new one from the data set as it stands at that call.
                    dataRecordList = new DataRecordList(abstractDataSet);

                    #endregion

                    #region ##### カラムフォーマットリストの作成 #####

                    // Starts empty. It is filled by the loop below and by SetColumnFormat, and
                    // emptied by Clear.
                    columnFormatList = new List<IColumnFormat>();

                    #endregion

                    #region ##### カラム情報の作成 #####

                    // カラムフォーマットのリストを求める
                    abstractColumnFormatList = abstractDataSet.GetColumnFormatList();

                    // ##### カラム情報の作成 #####

                    foreach (string columnID in abstractColumnFormatList.Keys)
                    {

                        // カラムフォーマットの作成
                        columnFormat = new ColumnFormat(columnID);

                        {
                            // カラム情報の設定
                            string dependFormat = abstractColumnFormatList[columnID];
                            // The dictionary value goes to the data set in the position where the
                            // public SetColumnFormat passes its tableID. Here it is forwarded
                            // directly, so none of that method's null or empty checks apply. For a
                            // dictionary {"A": "t1", "B": "t1"}, two ColumnFormat objects A and B
                            // are registered under t1 and appended to the list in enumeration
                            // order.
                            abstractDataSet.SetColumnFormat(columnFormat, dependFormat);

                            // カラムフォーマットのリストを登録する
                            columnFormatList.Add(columnFormat);
                        }
                    }       //# foreach (string columnID in abstractColumnFormatList.Keys)

                    #endregion
                }       //# lock

            }       //# try {
            #endregion
            finally
            {
            }
        }

        #endregion

        #region Public Method

        #region ##### IUserTableFormat インターフェースのプロパティ実装部 #####

        /// <summary>
        /// データフォーマットを識別するIDを設定する
        /// </summary>
        public override string TableFormatID
        {
            // The ID is read from the data set rather than from the formatID field.
            get { return abstractDataSet.FormatID; }
        }

        #endregion  //#IUserTableFormatインターフェース

        #region #####IUserTableFormatインターフェースメソッド実装部#####

        /// <summary>
        /// カラムフォーマットを作成する
        /// </summary>
        /// <param name="inColumnID">カラムID</param>
        /// <returns>カラムフォーマット</returns>
        public override IColumnFormat CreateColumnFormat(String inColumnID)
        {
            #region ##### 例外処理 #####

            // Only null or zero length is rejected. A whitespace-only ID such as " " passes here,
            // unlike the derived-table methods, which use IsNullOrWhiteSpace.
            if ((inColumnID == null) || (inColumnID.Length == 0))
            {
                // 不正なパラメータが渡された場合、例外エラー処理を行う
                throw new GaiaException("Error - columnID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理

            // ####　同一スレッドによる排他処理(lockステートメントは同一スレッドによる排他制御を行っている) ### 
            lock (userTableLock)
            {
                #region 検索して見つからなかった場合は新規に作成する
                // Linear search under the shared lock. The foreach casts each entry to
                // ColumnFormat, so an IColumnFormat of another type added through SetColumnFormat
                // makes the loop throw InvalidCastException. Matching uses string.Equals, which is
                // ordinal and case-sensitive, so "Code" does not find "code".
                if(columnFormatList != null)
                {
                    foreach(ColumnFormat columnFormat in columnFormatList)
                    {
                        if(columnFormat.ColumnID.Equals(inColumnID))
                        {
                            return   columnFormat;
                        }
                    }
                }
                // With no match, a new ColumnFormat is returned but not added to the list or the
                // data set until it is passed to SetColumnFormat. Repeated calls for the same
                // unknown ID return distinct objects.
                return new ColumnFormat(inColumnID);
                #endregion

            }
        }

        /// <summary>
        /// データテーブルにカラムを追加する
        /// テーブルIDにrootを指定した場合は、DataSet直下にカラム情報
        /// を追加する
        /// </summary>
        /// <param name="columnFormat">設定するカラムフォーマット</param>
        /// <param name="tableID">設定対象のテーブルID</param>
        public override void SetColumnFormat(IColumnFormat columnFormat, string tableID)
        {
            #region ##### 例外処理 #####

            // A null format is rejected before the data set or the list is touched.
            if ((columnFormat == null))
            {
                // 不正なパラメータが渡された場合、例外エラー処理を行う
                throw new GaiaException("Error - columnID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // tableID rejects only null or empty. Once the checks pass, the column goes to the
            // data set first and is then appended to the list without a duplicate check. Calling
            // twice with the same format therefore lists it twice, and if the data set call
            // throws, the list is left unchanged.
            if ((tableID == null) || (tableID.Length == 0))
            {
                // 不正なパラメータが渡された場合、例外エラー処理を行う
                throw new GaiaException("Error - tableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理


            // データテーブルにカラムを追加する
            abstractDataSet.SetColumnFormat(columnFormat, tableID);

            // カラムフォーマットをリストに追加する
            columnFormatList.Add(columnFormat);
        }


        /// <summary>
        /// カラムフォーマットのリストを返却する
        /// </summary>
        /// <returns>カラムフォーマットのリスト</returns>
        public override List<IColumnFormat> GetColumnList()
        {
            // カラムフォーマットリストを返却する
            return columnFormatList;
        }

        /// <summary>
        /// プライマリーキーを定義する
        /// 空のカラムオブジェクトを渡した場合は解除となる
        /// 解除の場合は他のデータテーブルで参照されていないかを確認する必要がある
        /// </summary>
        /// <param name="column">プライマリーキーのカラム</param>
        public override void SetPrimaryKey(IColumnFormat column, string tableID)
        {
            #region ##### 例外処理 #####

            // Null is rejected outright. The column is not looked up in the column list; it is
            // handed to the data set as given.
            if (column == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - column"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((tableID == null) || (tableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - tableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理

            // Setting the key is left entirely to the data set; this class keeps no record of
            // keys.
            abstractDataSet.SetPrimaryKey(column, tableID);


            return;
        }

        /// <summary>
        /// リレーションを登録する
        /// データを追加した際に自動で決めまれる値を用いる場合に定義する
        /// </summary>
        /// <param name="parentColumn">親テーブルのリレーションカラム</param>
        /// <param name="parentTableID">親テーブルのID</param>
        /// <param name="childColumn">子テーブルのリレーションカラム</param>
        /// <param name="childTableID">子テーブルのID</param>
        /// <param name="relationName">リレーション名</param>
        public override void SetDataRelation(IColumnFormat parentColumn, string parentTableID
            , IColumnFormat childColumn, string childTableID, string relationName)
        {
            #region ##### 例外処理 #####

            // All four relation overloads run the same four checks in this order: parent column,
            // parent table ID, child column, child table ID. The columns reject null and the IDs
            // reject null or empty. relationName is never checked, so null or empty reaches the
            // data set.
            if (parentColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((parentTableID == null) || (parentTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if (childColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((childTableID == null) || (childTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理

            // Forwards with no level, rule or join type, so any defaults are chosen by the data
            // set.
            abstractDataSet.SetDataRelation(parentColumn, parentTableID
                , childColumn, childTableID, relationName);
        }


        /// <summary>
        /// リレーションを指定したDataRelationLevelの設定値に従って登録する
        /// </summary>
        /// <param name="parentColumn">親テーブルのリレーションカラム</param>
        /// <param name="parentTableID">親テーブルのID</param>
        /// <param name="childColumn">子テーブルのリレーションカラム</param>
        /// <param name="childTableID">子テーブルのID</param>
        /// <param name="relationName">リレーション名</param>
        public override void SetDataRelation(IColumnFormat parentColumn, string parentTableID
            , IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level)
        {
            #region ##### 例外処理 #####

            if (parentColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((parentTableID == null) || (parentTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if (childColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((childTableID == null) || (childTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // Enum.IsDefined rejects any value that is not a named member, for example
            // (DataRelationLevel)99 cast from an integer.
            if (!Enum.IsDefined(typeof(DataRelationLevel), level))
            {
                throw new GaiaException("Invalid - DataRelaitonLevel"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理

            // The same call as the simpler overload, with the validated level added.
            abstractDataSet.SetDataRelation(parentColumn, parentTableID
                , childColumn, childTableID, relationName, level);
        }

        /// <summary>
        /// 外部キー制約を設定してリレーションを登録する
        /// </summary>
        /// <param name="parentColumn">親テーブルのリレーションカラム</param>
        /// <param name="parentTableID">親テーブルのID</param>
        /// <param name="childColumn">子テーブルのリレーションカラム</param>
        /// <param name="childTableID">子テーブルのID</param>
        /// <param name="relationName">リレーション名</param>
        /// <param name="level">DataRelationLevel設定値</param>
        /// <param name="deleteRule">外部キー制約制約値(デリート時)</param>
        /// <param name="updateRule">外部キー制約制約値(アップデート時)</param>
        public override void SetDataRelation(IColumnFormat parentColumn, string parentTableID
            , IColumnFormat childColumn, string childTableID, string relationName
            , DataRelationLevel level, Rule deleteRule, Rule updateRule)
        {
            #region ##### 例外処理 #####

            if (parentColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((parentTableID == null) || (parentTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if (childColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((childTableID == null) || (childTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if (!Enum.IsDefined(typeof(DataRelationLevel), level))
            {
                throw new GaiaException("Invalid - DataRelaitonLevel"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // Both rules are tested in one condition, so the error does not say which one was
            // invalid. This check runs after the level check, so a bad level is reported first
            // when both are wrong.
            if (!Enum.IsDefined(typeof(Rule), deleteRule) || !Enum.IsDefined(typeof(Rule), updateRule))
            {
                throw new GaiaException("Invalid - Rule"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理

            // Forwards all eight values once every check has passed.
            abstractDataSet.SetDataRelation(parentColumn, parentTableID
                , childColumn, childTableID, relationName
                , level, deleteRule, updateRule);
        }

        /// <summary>
        /// リレーションを登録する
        /// JOINを設定する
        /// </summary>
        /// <param name="parentColumn">親テーブルのリレーションカラム</param>
        /// <param name="parentTableID">親テーブルのID</param>
        /// <param name="childColumn">子テーブルのリレーションカラム</param>
        /// <param name="childTableID">子テーブルのID</param>
        /// <param name="relationName">リレーション名</param>
        public override void SetDataRelation(IColumnFormat parentColumn, string parentTableID
            , IColumnFormat childColumn, string childTableID, string relationName
            , JoinType joinType)
        {
            #region ##### 例外処理 #####

            if (parentColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((parentTableID == null) || (parentTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - parentTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if (childColumn == null)
            {
                // カラムが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childColumn"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            if ((childTableID == null) || (childTableID.Length == 0))
            {
                // テーブルIDが不正な場合、例外エラー処理を行う
                throw new GaiaException("Error - childTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // The join type gets the same named-member check that the other overloads apply to the
            // level.
            if (!Enum.IsDefined(typeof(JoinType), joinType))
            {
                throw new GaiaException("Invalid - JoinType"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            #endregion  //#例外処理

            // Forwards with the join type in place of a level.
            abstractDataSet.SetDataRelation(parentColumn, parentTableID
                , childColumn, childTableID, relationName, joinType);
        }

        /// <summary>
        /// テーブル定義から指定したカラムを削除する
        /// </summary>
        /// <param name="columnFormat">削除対象カラム</param>
        public override void Remove(IColumnFormat columnFormat)
        {
            // Null is rejected. An unknown format is tolerated, because List.Remove returns false
            // without throwing, and the data set call still runs. The list entry is removed before
            // the data-set column, so if RemoveColumn throws, the list and the data set no longer
            // match.
            if (columnFormat == null)
            {
                throw new GaiaException("Error - columnFormat is null"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }


            //		カラムフォーマットのリストから削除する
            columnFormatList.Remove(columnFormat);

            // テーブル情報からカラムを削除する
            abstractDataSet.RemoveColumn(columnFormat);
        }

        /// <summary>
        /// テーブル情報の全カラムを削除する
        /// </summary>
        public override void Clear()
        {
            // カラムフォーマットのリストから全カラムを削除する
            columnFormatList.Clear();

            // テーブル情報から全カラムを削除する
            abstractDataSet.ClearColumn();
        }

        /// <summary>
        /// テーブルのカラム情報から、テーブル情報を格納するリストを作成して返却する
        /// 指定したテーブルが持つカラム情報が登録されたメソッドに依存する
        /// 設定したカラムの値を保持するために、あとから値を入力する必要がある
        /// </summary>
        public  DataRecordList GetDataRecordList()
        {
            // ####　同一スレッドによる排他処理(lockステートメントは同一スレッドによる排他制御を行っている) ### 
            lock (userTableLock)
            {
                // Each call builds a new DataRecordList from the data set as it stands at the
                // call, under the shared lock, and stores it in the field in place of the previous
                // instance.
                dataRecordList = new DataRecordList(abstractDataSet);
            }

            return dataRecordList;
        }

        /// <summary>
        /// テーブル定義よりカラムフォーマットのリストを返却する。
        /// </summary>
        /// <param name="columnID">指定カラムのフォーマットIDを指定する</param>
        /// <returns>指定カラムのカラムフォーマット</returns>
        public override IColumnFormat GetIColumnFormat(string columnID)
        {
            #region ##### check parameter #####
            // Null or empty is rejected at _WARNING level, not _DB_ERROR as in the creation
            // methods; a whitespace-only ID passes.
            if(string.IsNullOrEmpty(columnID))
            {
                throw new GaiaException("invalid [folderPath]", GaiaError._DB_PARAM, GaiaLevel._WARNING);
            }
            #endregion

            // ####　同一スレッドによる排他処理(lockステートメントは同一スレッドによる排他制御を行っている) ### 
            lock (userTableLock)
            {
                // The same ordinal, case-sensitive scan and ColumnFormat cast as
                // CreateColumnFormat, reading only formats already in the list.
                foreach (ColumnFormat item in columnFormatList)
                {
                    if (item.ColumnID.Equals(columnID))
                    {
                        return item;
                    }
                }

                // Unlike CreateColumnFormat, a miss throws instead of returning a new format, so
                // this method only ever returns an already registered column.
                throw new GaiaException("invalid [columnID]", GaiaError._DB_PARAM, GaiaLevel._WARNING);
            }

        }
        #endregion  //テーブルの各情報を返却する


        /// <summary>
        /// 指定したカラムで新規テーブルを作成する
        /// 作成時以外のカラムフォーマットは変更できない
        /// データセット区分と定義区分は変更可能
        /// テーブルフォーマットに登録したカラムフォーマットのみ有効
        /// 他のテーブルが持つカラムフォーマットは指定できない
        /// テーブルフォーマットよりカラムフォーマットを取得して指定すること
        /// SQLのSELECTに類似した処理をXMLベースで行う
        /// </summary>
        /// <param name="dstTableID">作成対象テーブルフォーマットID</param>
        /// <param name="srcTableID">ベースとなるテーブルフォーマットID</param>
        /// <param name="fieldList">作成対象テーブルフォーマットIDが持つカラムフォーマットIDリスト</param>
        #region CreateSelectTable / オーバーロードあり
        /// <summary>
        /// 指定したカラムで新規テーブルを作成する
        /// 作成時以外のカラムフォーマットは変更できない
        /// データセット区分と定義区分は変更可能
        /// テーブルフォーマットに登録したカラムフォーマットのみ有効
        /// 他のテーブルが持つカラムフォーマットは指定できない
        /// テーブルフォーマットよりカラムフォーマットを取得して指定すること
        /// SQLのSELECTに類似した処理をXMLベースで行う
        /// </summary>
        /// <param name="dstTableID">作成対象テーブルフォーマットID</param>
        /// <param name="srcTableID">ベースとなるテーブルフォーマットID</param>
        /// <param name="fieldList">作成対象テーブルフォーマットIDが持つカラムフォーマットIDリスト</param>
        public override void CreateSelectTable(string dstTableID, string srcTableID, List<string> fieldList)
        {
            #region #####　入力チェック　#####
            // dstTableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(dstTableID))
            {
                throw new GaiaException("Error - dstTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // srcTableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(srcTableID))
            {
                throw new GaiaException("Error - srcTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // fieldList が null の場合、または[Count]が0の場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if ((fieldList == null) || (fieldList.Count == 0))
            {
                // An empty list is rejected along with null, so a created table always names at
                // least one field.
                throw new GaiaException("Error - fieldList"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // stringのリストで、one by oneで、文字列チェックを実施
            foreach (string field in fieldList)
            {
                // Every entry is checked before anything is forwarded, so {"ID", " "} fails on the
                // second entry and no table is created. Duplicate field names are not checked
                // here.
                if (string.IsNullOrWhiteSpace(field))
                {
                    throw new GaiaException("Error - fieldList"
                        , GaiaError._DB_PARAM
                        , GaiaLevel._DB_ERROR);
                }
            }
            #endregion
            // Passes empty strings for the two trailing arguments, the positions where
            // CreateGroupByTable passes its row filter and group-by column.
            abstractDataSet.CreateSelectTable(dstTableID, srcTableID, fieldList, string.Empty, string.Empty);

            return;

        }   //#CreateTableByColumns / dstTableIDで指定したテーブルを作成する / オーバーロードあり
        #endregion



        /// <summary>
        /// 指定したカラムで新規テーブルを作成する
        /// 作成時以外のカラムフォーマットは変更できない
        /// データセット区分と定義区分は変更可能
        /// テーブルフォーマットに登録したカラムフォーマットのみ有効
        /// 他のテーブルが持つカラムフォーマットは指定できない
        /// テーブルフォーマットよりカラムフォーマットを取得して指定すること
        /// SQLのJOINに類似した処理をXMLベースで行う
        /// </summary>
        /// <param name="dstTableID">作成対象テーブルフォーマットID</param>
        /// <param name="srcTableID">ベースとなるテーブルフォーマットID</param>
        /// <param name="fieldList">作成対象テーブルフォーマットIDが持つカラムフォーマットIDリスト</param>
        #region CreateJoinTable / オーバーロードあり
        /// <summary>
        /// 指定したカラムで新規テーブルを作成する
        /// 作成時以外のカラムフォーマットは変更できない
        /// データセット区分と定義区分は変更可能
        /// テーブルフォーマットに登録したカラムフォーマットのみ有効
        /// 他のテーブルが持つカラムフォーマットは指定できない
        /// テーブルフォーマットよりカラムフォーマットを取得して指定すること
        /// SQLのJOINに類似した処理をXMLベースで行う
        /// </summary>
        /// <param name="dstTableID">作成対象テーブルフォーマットID</param>
        /// <param name="srcTableID">ベースとなるテーブルフォーマットID</param>
        /// <param name="fieldList">作成対象テーブルフォーマットIDが持つカラムフォーマットIDリスト</param>
        public override void CreateJoinTable(string dstTableID, string srcTableID, List<string> fieldList)
        {
            #region #####　入力チェック　#####
            // dstTableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(dstTableID))
            {
                throw new GaiaException("Error - dstTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // srcTableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(srcTableID))
            {
                throw new GaiaException("Error - srcTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // fieldList が null の場合、または[Count]が0の場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if ((fieldList == null) || (fieldList.Count == 0))
            {
                throw new GaiaException("Error - fieldList"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // stringのリストで、one by oneで、文字列チェックを実施
            foreach (string field in fieldList)
            {
                if (string.IsNullOrWhiteSpace(field))
                {
                    throw new GaiaException("Error - fieldList"
                        , GaiaError._DB_PARAM
                        , GaiaLevel._DB_ERROR);
                }
            }
            #endregion

            // Validation is identical to CreateSelectTable, and the same two trailing empty
            // strings are passed; building the joined table is left to the data set.
            abstractDataSet.CreateJoinTable(dstTableID, srcTableID, fieldList, string.Empty, string.Empty);

            return;

        }   //#CreateJoinTable / dstTableIDで指定したテーブルを作成する / オーバーロードあり
        #endregion



        /// <summary>
        /// 指定された条件でソースのテーブルを絞り込んで、
        /// 指定したカラムで新規テーブルを作成する
        /// 作成時以外のカラムフォーマットは変更できない
        /// データセット区分と定義区分は変更可能
        /// テーブルフォーマットに登録したカラムフォーマットのみ有効
        /// 他のテーブルが持つカラムフォーマットは指定できない
        /// テーブルフォーマットよりカラムフォーマットを取得して指定すること
        /// SQLのGROUP BYに類似した処理をXMLベースで行う
        /// </summary>
        /// <param name="dstTableID">作成対象テーブルフォーマットID</param>
        /// <param name="srcTableID">ベースとなるテーブルフォーマットID</param>
        /// <param name="fieldList">作成対象テーブルフォーマットIDが持つカラムフォーマットIDリスト</param>
        /// <param name="rowFilter">絞り込み検索条件式（渡す形式はSQL文法の認識）</param>
        /// <param name="groupBy">絞り込みの分類対象カラムID</param>
        #region CreateGroupByTable / オーバーロードなし
        /// <summary>
        /// 指定したカラムで新規テーブルを作成する
        /// 作成時以外のカラムフォーマットは変更できない
        /// データセット区分と定義区分は変更可能
        /// テーブルフォーマットに登録したカラムフォーマットのみ有効
        /// 他のテーブルが持つカラムフォーマットは指定できない
        /// テーブルフォーマットよりカラムフォーマットを取得して指定すること
        /// SQLのGROUP BYに類似した処理をXMLベースで行う
        /// </summary>
        /// <param name="dstTableID">作成対象テーブルフォーマットID</param>
        /// <param name="srcTableID">ベースとなるテーブルフォーマットID</param>
        /// <param name="fieldList">作成対象テーブルフォーマットIDが持つカラムフォーマットIDリスト</param>
        /// <param name="rowFilter">絞り込み検索条件式（渡す形式はSQL文法の認識）</param>
        /// <param name="groupBy">絞り込みの分類対象カラムID</param>
        public override void CreateGroupByTable(string dstTableID, string srcTableID, List<string> fieldList
            , string rowFilter, string groupBy)
        {
            #region #####　入力チェック　#####
            // dstTableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(dstTableID))
            {
                throw new GaiaException("Error - dstTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // srcTableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(srcTableID))
            {
                throw new GaiaException("Error - srcTableID"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // fieldList が null の場合、または[Count]が0の場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if ((fieldList == null) || (fieldList.Count == 0))
            {
                throw new GaiaException("Error - fieldList"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }

            // rowFilter のチェックは行わない

            // stringのリストで、one by oneで、文字列チェックを実施
            foreach (string field in fieldList)
            {
                if (string.IsNullOrWhiteSpace(field))
                {
                    throw new GaiaException("Error - fieldList"
                        , GaiaError._DB_PARAM
                        , GaiaLevel._DB_ERROR);
                }
            }

            // rowFilter is passed on as given, even null or empty; only groupBy is required. It is
            // checked after the field list, so an invalid field entry is reported first.
            if (string.IsNullOrWhiteSpace(groupBy))
            {
                throw new GaiaException("Error - groupBy"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }
            #endregion

            // Forwards the filter and grouping column together with the validated IDs and fields.
            abstractDataSet.CreateGroupByTable(dstTableID, srcTableID, fieldList, rowFilter, groupBy);

            return;

        }   //#CreateGroupByTable / dstTableIDで指定したテーブルを作成する / オーバーロードなし
        #endregion




        /// <summary>
        /// 指定したテーブルを削除する.
        /// ChildTableに接続したDataColumnは削除される.
        /// Relationが含まれる場合は途中で削除すると親テーブルに含まれる
        /// SetDataRelationで登録したカラムも削除される
        /// </summary>
        /// <param name="tableID">削除対象テーブルID</param>
        #region RemoveTable / オーバーロードなし
        /// <summary>
        /// 指定したテーブルを削除する.
        /// ChildTableに接続したDataColumnは削除される.
        /// Relationが含まれる場合は途中で削除すると親テーブルに含まれる
        /// SetDataRelationで登録したカラムも削除される
        /// </summary>
        /// <param name="tableID">削除対象テーブルID</param>
        public override void RemoveTable(string tableID)
        {
            #region #####　入力チェック　#####
            // tableID が null, 文字列と一致する場合は、
            // 例外エラーを発生させて、呼び出し元に通知する
            if (string.IsNullOrWhiteSpace(tableID))
            {
                throw new GaiaException("Error - tableID is null"
                    , GaiaError._DB_PARAM
                    , GaiaLevel._DB_ERROR);
            }
            #endregion

            // Only the ID is validated. Whether the table exists, and what happens to related
            // columns, is decided by the data set; the column list here is not updated.
            abstractDataSet.RemoveTable(tableID);

            return;

        }   //#RemoveTable / tableIDで指定したテーブルを削除する / オーバーロードなし
        #endregion


        /// <summary>
        /// データセットからテーブルの複製を作成する。
        /// 指定したテーブル名をもつカラムの値をクリアして、dstTableNameに登録して、データセットのテーブルとして、取得する。
        /// </summary>
        /// <param name="dstTableName">作成対象のテーブル</param>
        /// <param name="srcTableName">登録されているテーブル名</param>
        #region CloneTable / オーバーロードなし
        /// <summary>
        /// データセットからテーブルの複製を作成する。
        /// 指定したテーブル名をもつカラムの値をクリアして、dstTableNameに登録して、データセットのテーブルとして、取得する。
        /// </summary>
        /// <param name="dstTableName">作成対象のテーブル</param>
        /// <param name="srcTableName">登録されているテーブル名</param>
        public override void CloneTable(string dstTableName, string srcTableName)
        {
            #region ##### parameter check #####

            // Both names are tested in one condition at _WARNING level, so the exception does not
            // say which one failed.
            if (string.IsNullOrWhiteSpace(dstTableName) || string.IsNullOrWhiteSpace(srcTableName))
            {
                throw new GaiaException("Error - Invalid parameter", GaiaError._DB_PARAM, GaiaLevel._WARNING);
            }

            #endregion

            // Cloning is done entirely by the data set; no column formats are added to the list.
            this.abstractDataSet.CloneTable(dstTableName, srcTableName);

            return;
        }
        #endregion

        /// <summary>
        /// データテーブルの名前を任意の名前に変更する
        /// ただしmainTableは変更できない。
        /// mainTableを変更する際はソースコードの調整が必要となる
        /// </summary>
        /// <param name="tableName">変更対象のテーブルID</param>
        /// <param name="realTableName">変更後のテーブルID</param>
        public override void SetRealTableName(string tableName, string realTableName)
        {
            #region ##### parameter check #####

            // Both names are tested together at _WARNING level, the same way as in CloneTable.
            if (string.IsNullOrWhiteSpace(tableName) || string.IsNullOrWhiteSpace(realTableName))
            {
                throw new GaiaException("Error - Invalid parameter", GaiaError._DB_PARAM, GaiaLevel._WARNING);
            }
           
            #endregion

            // Renaming is left to the data set; nothing here checks which table is being renamed.
            abstractDataSet.SetRealTableName(tableName, realTableName);
            
            return;
        }

        /// <summary>
        /// すでに登録されているリレーションのDataRelationLevel設定値を変更する
        /// </summary>
        /// <returns>0:無、数値:有　[level]設定で失敗した場合は0を返却する</returns>    
        public override int SetRelationLevel(string relationName, DataRelationLevel level)
        {
            // There is no argument check here. relationName and level go straight to the data set,
            // and its integer result is returned as is.
            return abstractDataSet.SetRelationLevel(relationName, level);
        }

        #endregion  //#Public Method

        #region Interval Method
        /// <summary>
        /// 本メソッドは privateメソッドから internalメソッドに変更になりました
        /// 1.リリース以前のアプリケーションとの互換性を確保する
        /// 2.リリース以前のアプリケーションと新バージョンのテーブルフォーマットは使用させたくない
        /// </summary>
        internal override string GetXmlSchemaFile(string folderPath)
        {
            #region ##### check parameter #####

            // Null or empty is rejected at _DB_ERROR level, whereas GetXmlFile uses _WARNING for
            // the same check.
            if((folderPath == null) || (folderPath.Length == 0))
            {
                throw new GaiaException("Error - folderPath", GaiaError._DB_PARAM, GaiaLevel._DB_ERROR);
            }
            #endregion

            // Forwards to the data set's GetXmlShcemaFile and returns its string unchanged.
            return abstractDataSet.GetXmlShcemaFile(folderPath);
        }

        /// <summary>
        /// 本メソッドは privateメソッドから internalメソッドに変更になりました
        /// 1.リリース以前のアプリケーションとの互換性を確保する
        /// 2.リリース以前のアプリケーションと新バージョンのテーブルフォーマットは使用させたくない
        /// </summary>
        internal override string GetXmlFile(string folderPath)
        {
            #region ##### check parameter #####
            if ((folderPath == null) || (folderPath.Length == 0))
            {
                throw new GaiaException("Error - folderPath", GaiaError._DB_PARAM, GaiaLevel._WARNING);
            }
            #endregion

            // Returns the data set's result unchanged after the same null or empty check.
            return abstractDataSet.GetXmlFile(folderPath);
        }

        /// <summary>
        /// 本メソッドは privateメソッドから internalメソッドに変更になりました
        /// 1.リリース以前のアプリケーションとの互換性を確保する
        /// 2.リリース以前のアプリケーションと新バージョンのテーブルフォーマットは使用させたくない
        /// </summary>
        internal override AbstractDataSet GetAbstractDataSet(){ return abstractDataSet; }

        #endregion

        #region  Virtual Method
        /// <summary>
        /// 継承先で解放処理を行う
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag stops a second call from disposing the data set again. base.Dispose still
            // runs on every call, so the base class deals with its own repeats.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The managed data set is released only when disposing is true; on the false
                    // path it is left alone, as the usual dispose pattern requires.
                    this.abstractDataSet.Dispose();
                }

                // The flag is set whether or not disposing was true, so a later Dispose(true) that
                // follows a false call will not release the data set.
                this.disposed = true;
            }

            // 親クラスの解放処理を実行する
            base.Dispose(disposing);
        }
        #endregion

        // dispose flag
        private bool disposed;
    }
}
