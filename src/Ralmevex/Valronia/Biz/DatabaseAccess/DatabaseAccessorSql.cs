/*
 * Implements the SQL Server version of the database accessor using System.Data.SqlClient. It turns
 * DataSet schemas into CREATE, ALTER and DROP statements, and it builds SqlDataAdapter commands
 * that fill and update DataTables, including multi-table SELECTs derived from DataRelations. A
 * constructor rewrites the connection string with the decoded password, opens the shared
 * connection field through DBConnectCheck, and stores the string and type for the base class.
 * Instance operations reuse that one connection, open it when they find it closed, and run writes
 * and schema changes inside a transaction that is rolled back on failure. Static helpers create,
 * check and drop a whole database through a separate connection to master. Most error paths send
 * the exception message, with a category such as "connect", "read" or "write", to the alert
 * handlers and then throw a GaiaException that wraps it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
	/// <summary>
	/// DatabaseAccessorSql
	/// </summary>
	/// <remarks>
	/// 古い処理方法です。
	/// </remarks>
	internal class DatabaseAccessorSql : AbstractDatabaseAccessor
	{
		// サーバーアクセス用原子
		private static volatile object accessLock = new object();

		/// <summary>データベース接続用</summary>
		private SqlConnection connection;

		#region 各種メソッド

		/*+++++++++++++++++++++++++++++++++*/
		/*+          初期化メソッド        +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQL Server用クラスのインスタンスを初期化する
		/// </summary>
		/// <param name="connectStr">接続文字列</param>
		internal DatabaseAccessorSql( string connectStr )
		{
			// The builder parses the given string so that one key can be replaced and the string
			// rebuilt, without hand parsing.
			SqlConnectionStringBuilder cb = new SqlConnectionStringBuilder( connectStr );
			// The password is replaced only for SQL authentication with a non-empty password. With
			// Integrated Security, or with no password, the string is used as given. Otherwise the
			// Password value becomes whatever DecryptedPasswordData returns for it.
			if( !(cb.IntegratedSecurity) && (cb.Password != string.Empty) )
			{
				//暗号化されているパスワードを取得して復号化する
				cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData( cb.Password );
			}
			// Rebuilt from the builder, so the string that is opened and stored below carries the
			// replaced password rather than the input value.
			connectStr = cb.ConnectionString;
			// This constructor does not set AlertEventHandlerList before connecting, and
			// DBConnectCheck falls back to an empty dictionary when that list is null. A failed
			// open throws a GaiaException out of the constructor.
			DBConnectCheck( connectStr );
			DatabaseConnectStr = connectStr;
			DatabaseType = Resources.DBTYPE_SQLCLIENT;
		}
		/// <summary>
		/// DatabaseAccessor用クラスのインスタンスを初期化する
		/// </summary>
		/// <param name="connectStr">DB接続文字列</param>
		/// <param name="alertEventHandlerList">警告メッセージ通知先リスト</param>
		/// <param name="doConnect">初期化時に接続を試行する場合にtrue</param>
		internal DatabaseAccessorSql( string connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList, bool doConnect )
		{
			// The handlers are stored before the optional connect check, so a failed open in
			// DBConnectCheck can notify them.
			AlertEventHandlerList = alertEventHandlerList;
			SqlConnectionStringBuilder cb = new SqlConnectionStringBuilder( connectStr );
			if( !(cb.IntegratedSecurity) && (cb.Password != string.Empty) )
			{
				//暗号化されているパスワードを取得して復号化する
				cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData( cb.Password );
			}
			connectStr = cb.ConnectionString;
			// With doConnect false, the accessor is built without opening or creating a
			// connection. Only the connection string and the type are stored.
			if( doConnect )
			{
				DBConnectCheck( connectStr );
			}
			DatabaseConnectStr = connectStr;
			DatabaseType = Resources.DBTYPE_SQLCLIENT;
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+        データベース作成        +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースの作成
		/// </summary>
		/// <param name="connectStr">DB接続文字列</param>
		/// <param name="alertEventHandlerList">警告メッセージ通知先リスト</param>
		internal static void CreateDatabase( string connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList )
		{
			// The same password replacement as in the constructors is applied to a fresh builder
			// for this one-off connection.
			SqlConnectionStringBuilder cb = new SqlConnectionStringBuilder();
			cb.ConnectionString = connectStr;
			if( !(cb.IntegratedSecurity) && (cb.Password != string.Empty) )
			{
				//暗号化されているパスワードを取得して復号化する
				cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData( cb.Password );
			}

			// The target name is taken from Initial Catalog, and the connection is then pointed at
			// master, because the database to be created cannot be the one the connection opens.
			string databaseName = cb.InitialCatalog;
			cb.InitialCatalog = "master";

			// The using block disposes the master connection on every exit, including the
			// GaiaException throws inside it.
			using( SqlConnection sysConn = new SqlConnection( cb.ConnectionString ) )
			{
				try
				{
					sysConn.Open();
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "connect" );
					}
					// The original exception becomes the inner exception of the GaiaException, and
					// its message has already gone to each handler under "connect".
					throw new GaiaException( "Error - Could not connect to system database", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
				}

				// The name is wrapped in square brackets with any ']' doubled, so a name such as
				// a]b becomes [a]]b] and cannot end the identifier early.
				string cmdText = "CREATE DATABASE [" + databaseName.Replace( "]", "]]" ) + "]";
				using( SqlCommand sysCmd = new SqlCommand( cmdText, sysConn ) )
				{
					try
					{
						sysCmd.ExecuteNonQuery();
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						throw new GaiaException( "Error - Create Database", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL2 );
					}
				}

				//データベース切替え
				try
				{
					// Switching the master connection to the new database checks that it can be
					// opened under that name. A failure here is reported under "connect" with a
					// different GaiaLevel from the CREATE failure. The connection is still
					// disposed when the using block ends.
					sysConn.ChangeDatabase( databaseName );
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "connect" );
					}
					throw new GaiaException( "Error - ChangeDatabase", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
				}
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+      データベース存在確認      +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースが存在しているかへの確認(存在:true)
		/// </summary>
		/// <param name="connectStr">DB接続文字列</param>
		/// <param name="alertEventHandlerList">警告メッセージ通知先リスト</param>
		internal static bool ExistsDatabase( string connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList )
		{
			SqlConnectionStringBuilder cb = new SqlConnectionStringBuilder();
			cb.ConnectionString = connectStr;
			if( !(cb.IntegratedSecurity) && (cb.Password != string.Empty) )
			{
				//暗号化されているパスワードを取得して復号化する
				cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData( cb.Password );
			}

			// As in CreateDatabase, the name to look up comes from Initial Catalog and the query
			// itself runs against master.
			string databaseName = cb.InitialCatalog;
			cb.InitialCatalog = "master";
			bool exist = false;

			using( SqlConnection sysConn = new SqlConnection( cb.ConnectionString ) )
			{
				try
				{
					sysConn.Open();
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "connect" );
					}
					throw new GaiaException( "Error - Could not connect to system database", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
				}

				// The database name is passed as an NVarChar parameter rather than spliced into
				// the text, so it needs no quoting.
				using( SqlCommand sysCmd = new SqlCommand( "SELECT * FROM sys.databases WHERE name=@name", sysConn ) )
				{
					try
					{
						sysCmd.Parameters.Add( "@name", SqlDbType.NVarChar ).Value = databaseName;

						// Read returning true means at least one row of sys.databases has that
						// name. The reader is closed before ChangeDatabase so that the connection
						// is free for the next operation.
						SqlDataReader sysReader = sysCmd.ExecuteReader();
						exist = sysReader.Read();
						sysReader.Close();

						if( exist )
						{
							// For a database that is listed, the connection also switches to it. A
							// database that is listed but cannot be opened by this login therefore
							// raises the "read" alert and a GaiaException instead of returning
							// true.
							sysConn.ChangeDatabase( databaseName );
						}
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "read" );
						}
						throw new GaiaException( "Error - Exists Database", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL2 );
					}
				}
			}

			// False when no row matched. The master connection has already been disposed by the
			// using block.
			return exist;
		}
		/*+++++++++++++++++++++++++++++++++*/
		/*+        データベース削除        +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースの削除
		/// </summary>
		/// <param name="connectStr">DB接続文字列</param>
		/// <param name="alertEventHandlerList">警告メッセージ通知先リスト</param>
		internal static void DropDatabase( string connectStr, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList )
		{
			SqlConnectionStringBuilder cb = new SqlConnectionStringBuilder();
			cb.ConnectionString = connectStr;
			if( !(cb.IntegratedSecurity) && (cb.Password != string.Empty) )
			{
				//暗号化されているパスワードを取得して復号化する
				cb.Password = AbstractDatabaseAccessor.DecryptedPasswordData( cb.Password );
			}

			// The name comes from Initial Catalog, and the DROP runs from master, because SQL
			// Server will not drop the database a connection is currently using.
			string databaseName = cb.InitialCatalog;
			cb.InitialCatalog = "master";
			using( SqlConnection sysConn = new SqlConnection( cb.ConnectionString ) )
			{
				try
				{
					sysConn.Open();
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "connect" );
					}
					throw new GaiaException( "Error - Could not connect to system database", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
				}

				// The same bracket quoting as CREATE DATABASE, with ']' doubled inside the name.
				string cmdText = "DROP DATABASE [" + databaseName.Replace( "]", "]]" ) + "]";
				using( SqlCommand sysCmd = new SqlCommand( cmdText, sysConn ) )
				{
					try
					{
						sysCmd.ExecuteNonQuery();
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in alertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						throw new GaiaException( "Error - Drop Database", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL2 );
					}
				}
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+       データベース書き込み     +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベース書き込み
		/// </summary>
		/// <param name="dataSet">書き込みを行うデータベースデータセット</param>
		/// <param name="insertIdentity">自動生成カラムへのデータ挿入を行うかどうか</param>
		internal override void WriteDBDataSet( DataSet dataSet, bool insertIdentity )
		{
			SqlConnection conn;
			// connectFlag records whether the connection was already open, so that the final Close
			// runs only when this method opened it.
			bool connectFlag = false;

			try
			{
				// Reading State throws when the connection field was never assigned, and that
				// exception is reported under "connection".
				conn = connection;
				if( conn.State == ConnectionState.Open ) connectFlag = true;
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connection" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL8 );
			}

			// The order returned by GetSortedDataTableList fixes the order of the CREATE TABLE
			// statements and of the adapter updates inside the transaction.
			List<DataTable> dataTableList = GetSortedDataTableList( dataSet );

			if( !connectFlag )
			{
				try
				{
					conn.Open();
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "connect" );
					}
					throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
				}
			}

			// One transaction covers table creation and row updates for all tables, so a failure
			// in a later table also rolls back the tables created and the rows written for earlier
			// ones. sysCmd is enlisted in it because SqlClient refuses to run a command on a
			// connection with a pending local transaction unless the command's Transaction is set.
			using( SqlTransaction transaction = conn.BeginTransaction() )
			using( SqlCommand sysCmd = new SqlCommand( string.Empty, conn, transaction ) )
			{
				try
				{
					foreach( DataTable dt in dataTableList )
					{
						// テーブル設定処理
						CreateTable( conn, dt, transaction );

						// データアダプタ
						SqlDataAdapter dataAdapter = CreateAdapterCommand( conn, dt, insertIdentity );
						// Each adapter command must carry the open transaction for the same
						// reason; otherwise Update would fail as soon as it runs one of them.
						dataAdapter.SelectCommand.Transaction = transaction;
						dataAdapter.InsertCommand.Transaction = transaction;
						dataAdapter.UpdateCommand.Transaction = transaction;
						dataAdapter.DeleteCommand.Transaction = transaction;
						// IDENTITY_INSERT names the database table, taken from EXTPROP_REALNAME
						// when it is set. The adapter Update below still addresses the DataTable
						// by its own TableName.
						string identityTableName = dt.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) ? Convert.ToString( dt.ExtendedProperties[Resources.EXTPROP_REALNAME] ) : dt.TableName;
						try
						{
							//自動生成フィールドがあればON
							if( insertIdentity && HasIdentityColumn( dt ) )
							{
								// Enabled only when the caller asks to write identity values and
								// the table has such a column, so that SQL Server accepts the
								// explicit values in the adapter's INSERT.
								sysCmd.CommandText = string.Format( Resources.SQL_IDENTITY_INSERT_ON, identityTableName );
								sysCmd.ExecuteNonQuery();
							}

							// Update sends the inserts, updates and deletes pending in that
							// DataTable's row states through the commands built by
							// CreateAdapterCommand.
							dataAdapter.Update( dataSet, dt.TableName );

							//自動生成フィールドがあればOFF
							if( insertIdentity && HasIdentityColumn( dt ) )
							{
								// Switched off again after the table, since SQL Server allows
								// IDENTITY_INSERT on for only one table per session. A later table
								// with an identity column would otherwise fail.
								sysCmd.CommandText = string.Format( Resources.SQL_IDENTITY_INSERT_OFF, identityTableName );
								sysCmd.ExecuteNonQuery();
							}
						}
						catch( Exception e )
						{
							//警告メッセージを通知する
							foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
							{
								alertEvent.Send( e.Message, "write" );
							}
							// Wrapping here means the outer catch sees a GaiaException, rolls back
							// and rethrows it unchanged, so the message is not reported twice.
							throw new GaiaException( "Exception - dataAdapter.Update", e, GaiaError.GAIA0001E, GaiaLevel.LEVEL4 );
						}
					}

					// Commit is reached only after every table in the list has updated without an
					// exception.
					transaction.Commit();
				}
				catch( Exception e )
				{
					// Rollback
					try
					{
						// If the rollback fails too, the rollback error is reported, but the
						// GaiaException thrown still wraps the first failure e.
						transaction.Rollback();
					}
					catch( Exception e2 )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e2.Message, "write" );
						}
						throw new GaiaException( "Exception - dataAdapter.Update Rollback", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL2 );
					}
					// The check compares type names, so a GaiaException thrown by the inner catch
					// passes through as is. A raw exception, for example one from CreateTable's
					// lookups or from Commit, is reported and wrapped here.
					if( e.GetType().Name == "GaiaException" )
					{
						throw;
					}
					else
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						throw new GaiaException( "Exception - dataAdapter.Update", e, GaiaError.GAIA0001E, GaiaLevel.LEVEL4 );
					}
				}
			}

			// Reached only after a successful commit, and it closes the connection only if this
			// method opened it.
			if( !connectFlag ) connection.Close();
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+     データベースからの読み込み  +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースからの読み込み
		/// </summary>
		/// <param name="dataSet">読み込むデータセット</param>
		internal override void ReadDBDataSet( DataSet dataSet )
		{
			// The connection is handed to each adapter without being opened. SqlDataAdapter.Fill
			// opens a closed connection for itself and closes it again afterwards, while an open
			// one is left open.
			SqlConnection conn = connection;

			// The tables are filled in the order given by GetSortedDataTableList.
			List<DataTable> dataTableList = GetSortedDataTableList( dataSet );

			foreach( DataTable dt in dataTableList )
			{
				// データアダプタ
				SqlDataAdapter dataAdapter = CreateAdapterCommand( conn, dt, false );

				try
				{
					// Fill loads the rows returned by the generated SELECT into the DataTable with
					// the same name in the DataSet, and a failure is reported under "read".
					dataAdapter.Fill( dataSet, dt.TableName );
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "read" );
					}
					throw new GaiaException( "Exception - dataAdapter.Fill", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL8 );
				}
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+ データベースからの複数テーブル +*/
		/*+    一つへの読み込み(リレーション指定あり)  +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースからの読み込み
		/// </summary>
		/// <param name="dataSet">読み込むデータベースデータセット</param>
		/// <param name="dstTableName">読み出し先のテーブル名</param>
		internal override void ReadDBRelationDataSet( DataSet dataSet, string dstTableName )
		{
			// The SELECT below is built from relation keys, so a DataSet without relations is
			// rejected before any database call and without an alert.
			if( dataSet.Relations.Count <= 0 )
			{
				throw new GaiaException( "Error - no Relations", GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
			}

			SqlConnection conn = connection;

			SqlDataAdapter dataAdapter;
			bool type = false;
			// A single relation carrying EXTPROP_JOINTYPE switches the whole query to JOIN syntax.
			// Otherwise the tables are listed in FROM and linked through WHERE equalities.
			foreach( DataRelation dr in dataSet.Relations )
			{
				if( dr.ExtendedProperties.Contains( Resources.EXTPROP_JOINTYPE ) )
				{
					type = true;
					break;
				}
			}
			if( type )
			{
				// データアダプタ(Join)
				dataAdapter = CreateJoindRelationAdapterCommand( conn, dataSet );
			}
			else
			{
				// データアダプタ
				dataAdapter = CreateRelationAdapterCommand( conn, dataSet );
			}

			try
			{
				// A new destination table is added so that Fill can put the combined rows into it.
				// The Add call throws when a table named dstTableName already exists, and that
				// throw ends in the "read" alert.
				dataSet.Tables.Add( new DataTable( dstTableName ) );
				dataAdapter.Fill( dataSet, dstTableName );
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "read" );
				}
				throw new GaiaException( "Exception - dataAdapter.Fill", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL8 );
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+ データベースからの複数テーブル +*/
		/*+ 一つの高度な条件を加えた読み出し(リレーション指定あり)+*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// 高度な条件を加えた読み出し
		/// </summary>
		/// <param name="dataSet">読み込むデータベースデータセット</param>
		/// <param name="dstTableName">読み出し先のテーブル名</param>
		/// <param name="subWhere">サブの抽出条件</param>
		internal override void ReadDBRelationDataSet( DataSet dataSet, string dstTableName, string subWhere )
		{
			CheckSubWhere( dataSet, subWhere );

			SqlConnection conn = connection;
			SqlDataAdapter dataAdapter;
			// When sub relations exist, the NOT EXISTS form is used: rows of the main tables are
			// kept when no matching sub-table row satisfies subWhere and the sub relation keys.
			// Without sub relations, subWhere is not used in the query and a plain relation SELECT
			// is built.
			List<DataRelation> subRelations = GetDataRelationsList( dataSet, DataRelationLevel.Sub );
			if( subRelations.Count > 0 )
			{
				List<DataRelation> mainRelations = GetDataRelationsList( dataSet, DataRelationLevel.Main );
				dataAdapter = CreateNotExistsAdapterCommand( conn, dataSet, mainRelations, subRelations, subWhere );
			}
			else
			{
				dataAdapter = CreateRelationAdapterCommand( conn, dataSet );
			}

			try
			{
				// As in the two-argument overload, a table named dstTableName must not already be
				// in the DataSet.
				dataSet.Tables.Add( new DataTable( dstTableName ) );
				dataAdapter.Fill( dataSet, dstTableName );
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "read" );
				}
				throw new GaiaException( "Exception - dataAdapter.Fill", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL8 );
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+ データベースからのフル読込     +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースからのフル読込
		/// </summary>
		/// <returns>ロードしたデータセット</returns>
		internal override DataSet GetDBDataSet()
		{
			using( DataSet dataSet = new DataSet() )
			{
				bool connectFlag = false;

				// The lock is held across listing and filling, so a second GetDBDataSet call waits
				// until both steps finish.
				lock( accessLock )
				{
					SqlConnection conn;
					try
					{
						conn = connection;
						if( conn.State == ConnectionState.Open ) connectFlag = true;
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "connection" );
						}
						throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL8 );
					}

					SqlCommand sysCmd;
					try
					{
						// Rows of sys.objects with type 'U' are user tables. Each name becomes an
						// empty DataTable in the new DataSet.
						sysCmd = new SqlCommand( "SELECT name FROM sys.objects WHERE type ='U'", conn );
					}
					catch( Exception e )
					{
						conn.Dispose();
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "read" );
						}
						throw new GaiaException( "Exception - SqlCommand", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL8 );
					}

					try
					{
						try
						{
							// The connection is opened here only when it was closed, and the
							// finally block closes it again in that case, even when reading the
							// names fails.
							if( !connectFlag ) conn.Open();
							SqlDataReader dataReader = sysCmd.ExecuteReader();
							while( dataReader.Read() )
							{
								// 本体テーブル設定処理
								dataSet.Tables.Add( (string)dataReader[0] );
							}
							dataReader.Close();
						}
						catch( Exception e )
						{
							//警告メッセージを通知する
							foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
							{
								alertEvent.Send( e.Message, "read" );
							}
							throw new GaiaException( "SELECT TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
						}
					}
					finally
					{
						// The command is disposed whether or not reading succeeded.
						sysCmd.Dispose();
						if( !connectFlag ) conn.Close();
					}

					// Each DataTable still has no columns, so CreateAdapterCommand builds SELECT *
					// FROM [name] for it, and Fill creates the columns from the result. Fill opens
					// the connection again if the finally block closed it.
					foreach( DataTable dataTable in dataSet.Tables )
					{
						//表示列すべてをReadできるフォーマット
						SqlDataAdapter dataAdapter = CreateAdapterCommand( conn, dataTable, false );

						try
						{
							dataAdapter.Fill( dataSet, dataTable.TableName );
						}
						catch( Exception e )
						{
							//警告メッセージを通知する
							foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
							{
								alertEvent.Send( e.Message, "read" );
							}
							throw new GaiaException( "Exception - dataAdapter.Fill", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL8 );
						}
					}
				}

				return dataSet;
			}
		}

		// テーブルカラム追加(ADD Column)SQL発行
		/*+++++++++++++++++++++++++++++++++*/
		/*+     テーブルカラム追加(ADD Column) +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// テーブルカラム追加
		/// </summary>
		/// <param name="dataSet">追加するカラムが書かれたデータセット</param>
		internal override void AlterTableAddColumn( DataSet dataSet )
		{
			SqlConnection conn;
			// connectFlag records whether this method has to open the connection and close it
			// afterwards.
			bool connectFlag = false;
			try
			{
				conn = connection;
				if( conn.State == ConnectionState.Open ) connectFlag = true;
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connection" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL8 );
			}

			try
			{
				if( !connectFlag ) conn.Open();
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connect" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
			}

			// All column additions share one transaction, so a failure on any table rolls back the
			// columns added to earlier tables.
			using( SqlTransaction transaction = conn.BeginTransaction() )
			{
				try
				{
					// Tables are visited in the order given by GetSortedDataTableList.
					List<DataTable> dataTableList = GetSortedDataTableList( dataSet );

					foreach( DataTable dt in dataTableList )
					{
						//テーブルが存在している場合
						if( ExistTable( conn, dt.TableName, transaction ) )
						{
							// Runs only for tables that already exist in the database. Tables
							// missing there are skipped, and no table is created here.
							AlterTableAddColumn( conn, dt, transaction );
						}
					}
					transaction.Commit();
				}
				catch( Exception e )
				{
					// Rollback
					try
					{
						transaction.Rollback();
					}
					catch( Exception e2 )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e2.Message, "write" );
						}
						throw new GaiaException( "Exception - ALTER TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
					}
					// A GaiaException from the helpers is rethrown as is, since the helpers have
					// already reported it. Any other exception is reported here and wrapped.
					if( e.GetType().Name == "GaiaException" )
					{
						throw;
					}
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "write" );
					}
					throw new GaiaException( "Exception - ALTER TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
				}
				finally
				{
					// The finally block closes the connection only if this method opened it, and
					// it runs whether the transaction committed or rolled back.
					if( !connectFlag ) conn.Close();
				}
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+   テーブル列削除 (DROP COLUMN) +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// テーブル列削除
		/// </summary>
		/// <param name="dataSet">追加するカラムが書かれたデータセット</param>
		internal override void AlterTableDropColumn( DataSet dataSet )
		{
			SqlConnection conn;
			bool connectFlag = false;
			try
			{
				conn = connection;
				if( conn.State == ConnectionState.Open ) connectFlag = true;
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connection" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL8 );
			}

			try
			{
				if( !connectFlag ) conn.Open();
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connect" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
			}

			string cmdText;
			using( SqlTransaction transaction = conn.BeginTransaction() )
			{
				try
				{
					// The DataSet names the columns to drop: every column of every table in it is
					// dropped from the database table of the same real name. Tables are visited in
					// DataSet order, not in sorted order.
					foreach( DataTable dt in dataSet.Tables )
					{
						// pkDropped ensures the primary key constraint is dropped once per table,
						// at the first key column met. For a composite key on A and B, the drop
						// happens at A and is skipped at B.
						bool pkDropped = false;
						// Constraints are dropped before each column, because SQL Server refuses
						// to drop a column that a constraint still references.
						for( int i = 0; i < dt.Columns.Count; i++ )
						{
							//プライマリキーだった場合
							foreach( DataColumn dc in dt.PrimaryKey )
							{
								if( !pkDropped && dc.Equals( dt.Columns[i] ) )
								{
									// The constraint is addressed as PK_ plus the database table
									// name, which is the name CreateTable gives it.
									AlterTableDropConstraint( conn, dt.Columns[i], ConstraintType.Primary, transaction );
									pkDropped = true;
								}
							}
							//ユニークだった場合
							if( dt.Columns[i].Unique )
							{
								// The UQ_ and DF_ names are rebuilt from the DataTable and
								// DataColumn names, the same parts CreateTable and the private
								// AlterTableAddColumn use when they create the constraints.
								AlterTableDropConstraint( conn, dt.Columns[i], ConstraintType.Unique, transaction );
							}
							//デフォルト値が設定されていた場合
							if( !(dt.Columns[i].DefaultValue is DBNull) )
							{
								// A column whose DefaultValue is not DBNull is taken to have a DF_
								// constraint in the database, because that is when CreateTable
								// adds one.
								AlterTableDropConstraint( conn, dt.Columns[i], ConstraintType.Default, transaction );
							}
							// Real names from EXTPROP_REALNAME are used where they are set. For
							// example, table Orders and column Note give ALTER TABLE [Orders] DROP
							// COLUMN [Note].
							cmdText = "ALTER TABLE ";
							if( dt.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
							{
								cmdText += "[" + Convert.ToString( dt.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "]";
							}
							else
							{
								cmdText += "[" + dt.TableName + "]";
							}
							cmdText += " DROP COLUMN ";
							if( dt.Columns[i].ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
							{
								cmdText += "[" + Convert.ToString( dt.Columns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "]";
							}
							else
							{
								cmdText += "[" + dt.Columns[i].ColumnName + "]";
							}
							//カラムの削除文を実行する
							using( SqlCommand command = new SqlCommand( cmdText, conn, transaction ) )
							{
								try
								{
									// The command runs inside the shared transaction, so every
									// drop before a failure is undone by the rollback below.
									command.ExecuteNonQuery();
								}
								catch( Exception e )
								{
									//警告メッセージを通知する
									foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
									{
										alertEvent.Send( e.Message, "write" );
									}
									throw new GaiaException( "Exception - ALTER TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
								}
							}
						}
					}
					transaction.Commit();
				}
				catch( Exception e )
				{
					// Rollback
					try
					{
						transaction.Rollback();
					}
					catch( Exception e2 )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e2.Message, "write" );
						}
						throw new GaiaException( "Exception - ALTER TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
					}
					// The same pass-through of an already wrapped GaiaException as in
					// AlterTableAddColumn.
					if( e.GetType().Name == "GaiaException" )
					{
						throw;
					}
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "write" );
					}
					throw new GaiaException( "Exception - ALTER TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
				}
				finally
				{
					if( !connectFlag ) conn.Close();
				}
			}
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+     表テーブル削除 (DROP TABLE) +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// テーブル削除
		/// </summary>
		/// <param name="dataSet">削除するテーブルが書かれたデータセット</param>
		internal override void DropTable( DataSet dataSet )
		{
			SqlConnection conn;
			bool connectFlag = false;
			try
			{
				conn = connection;
				// Opening is inside the same try, so an Open failure is reported under
				// "connection" as well.
				if( conn.State == ConnectionState.Open ) connectFlag = true;
				else conn.Open();
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connection" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL8 );
			}

			// The sorted list is reversed, so tables are dropped in the opposite order to the one
			// WriteDBDataSet uses when it creates them.
			List<DataTable> dataTableList = GetSortedDataTableList( dataSet );
			dataTableList.Reverse();

			foreach( DataTable dt in dataTableList )
			{
				string cmdText;
				if( dt.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					cmdText = "DROP TABLE [" + Convert.ToString( dt.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "]";
				}
				else
				{
					cmdText = "DROP TABLE [" + dt.TableName + "]";
				}
				// No transaction is used here. Each DROP takes effect at once, so a failure
				// partway leaves the tables dropped before it gone.
				using( SqlCommand comm = new SqlCommand( cmdText, conn ) )
				{
					try
					{
						comm.ExecuteNonQuery();
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						throw new GaiaException( "Exception - DROP TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
					}
				}
			}

			// Reached only when every DROP succeeded. The connection is closed only if this method
			// opened it.
			if( !connectFlag ) conn.Close();
		}

		/*+++++++++++++++++++++++++++++++++*/
		/*+       SQLファイル実行           +*/
		/*+++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQLファイル実行
		/// </summary>
		/// <param name="filePath">SQLファイルのパス</param>
		internal override void ExecuteDBSqlFile( string filePath )
		{
			// The file is read through SqlFileAccessor. GetSqlScripts returns a number, and the
			// statements are then taken from its SqlScripts property.
			SqlFileAccessor sqlFileAccessor = new SqlFileAccessor( filePath );

			SqlConnection conn;
			bool connectFlag = false;
			try
			{
				conn = connection;
				if( conn.State == ConnectionState.Open ) connectFlag = true;
				else conn.Open();
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "connect" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
			}

			// A result of zero or less runs nothing and throws without an alert.
			if( 0 < sqlFileAccessor.GetSqlScripts() )
			{
				using( SqlCommand sysCmd = new SqlCommand( string.Empty, conn ) )
				using( SqlTransaction transaction = conn.BeginTransaction() )
				{
					try
					{
						sysCmd.Transaction = transaction;
						// The statements run one by one in a single transaction, and blank entries
						// are skipped. The first failing statement rolls back all the statements
						// before it.
						foreach( string sqlScript in sqlFileAccessor.SqlScripts )
						{
							if( !string.IsNullOrWhiteSpace( sqlScript ) )
							{
								sysCmd.CommandText = sqlScript;
								sysCmd.ExecuteNonQuery();
							}
						}

						transaction.Commit();
					}
					catch( Exception e )
					{
						// Rollback
						try
						{
							transaction.Rollback();
						}
						catch( Exception e2 )
						{
							//警告メッセージを通知する
							foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
							{
								alertEvent.Send( e2.Message, "write" );
							}
							throw new GaiaException( "Exception - ExecuteSqlFile could not Rollback", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
						}
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						// Unlike the other write paths, there is no type check here, and the
						// failure is always reported and wrapped after a successful rollback.
						throw new GaiaException( "Exception - ExecuteSqlFile Rollbacked", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
					}
				}
			}
			else
			{
				throw new GaiaException( "Could not find scripts.", GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
			}

			if( !connectFlag ) conn.Close();
		}
		/// <summary>
		/// プールされたResourceを破棄
		/// </summary>
		internal override void ClearAllPools()
		{
			try
			{
				// SqlConnection.ClearAllPools empties the pools for every connection string in the
				// process, not just this accessor's.
				SqlConnection.ClearAllPools();
			}
			catch( Exception e )
			{
				throw new GaiaException( "Exception -  ClearAllPools", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
			}
		}
		/// <summary>
		/// プールされた単一のResourceを破棄
		/// </summary>
		internal override void ClearPool()
		{
			try
			{
				// Clears only the pool that belongs to this accessor's connection.
				SqlConnection.ClearPool( connection );
			}
			catch( Exception e )
			{
				throw new GaiaException( "Exception -  ClearPool", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
			}
		}

		/// <summary>
		/// DB接続を開く
		/// </summary>
		/// <returns>DB接続の状態</returns>
		internal override ConnectionState Open()
		{
			try
			{
				// Only a Closed connection is opened. In any other state, such as Open or Broken,
				// that state is returned unchanged.
				if( connection.State == ConnectionState.Closed )
				{
					connection.Open();
				}
				return connection.State;
			}
			catch( Exception e )
			{
				throw new GaiaException( "Exception -  Open", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
			}
		}

		/// <summary>
		/// DB接続を閉じる
		/// </summary>
		/// <returns>DB接続の状態</returns>
		internal override ConnectionState Close()
		{
			try
			{
				// Close is called only when the state is Open, and the state after it is returned.
				if( connection.State == ConnectionState.Open )
				{
					connection.Close();
				}
				return connection.State;
			}
			catch( Exception e )
			{
				throw new GaiaException( "Exception -  Close", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
			}
		}
		#endregion

		#region 各種protectedメソッド

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+        データベースコネクションチェック      +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// データベースコネクションチェック
		/// </summary>
		protected void DBConnectCheck( string connectStr )
		{
			try
			{
				// The connection is created and left open. Later instance methods find State Open,
				// skip their own Open and Close, and keep using it.
				connection = new SqlConnection( connectStr );
				connection.Open();
			}
			catch( Exception e )
			{
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in ( AlertEventHandlerList ?? new Dictionary<string, IDBErrorEventHandler>() ).Values )
				{
					alertEvent.Send( e.Message, "connect" );
				}
				throw new GaiaException( "Exception - SqlConnection", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
			}
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       SQLDBタイプ変換             +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQL SERVER用DBタイプ変換
		/// </summary>
		/// <param name="dataColumn">変換元のDataColumn</param>
		/// <returns>DB用文字データタイプ</returns>
		protected override string GetDbType( DataColumn dataColumn )
		{
			// Maps the CLR type name of a column to the SQL Server type text used by CREATE TABLE
			// and ALTER TABLE ADD. A name that is not listed is returned as it is; a Decimal
			// column, for example, yields Decimal.
			string dataTypeName = dataColumn.DataType.Name;
			string strColType = dataTypeName;

			if( dataTypeName.Equals( "Int32", StringComparison.OrdinalIgnoreCase ) )
				strColType = "int";
			else if( dataTypeName.Equals( "String", StringComparison.OrdinalIgnoreCase ) )
			{
				strColType = "nvarchar";
				// A positive MaxLength gives a sized type, so 50 becomes nvarchar(50). The
				// DataColumn default of -1, meaning no limit, gives nvarchar(MAX).
				if( dataColumn.MaxLength > 0 )
				{
					strColType += "(";
					strColType += dataColumn.MaxLength;
					strColType += ")";
				}
				else
				{
					strColType += "(MAX)";
				}
			}
			else if( dataTypeName.Equals( "DateTime", StringComparison.OrdinalIgnoreCase ) )
				strColType = "datetime";
			else if( dataTypeName.Equals( "Int16", StringComparison.OrdinalIgnoreCase ) )
				strColType = "smallint";
			else if( dataTypeName.Equals( "Int64", StringComparison.OrdinalIgnoreCase ) )
				strColType = "bigint";
			else if( dataTypeName.Equals( "Boolean", StringComparison.OrdinalIgnoreCase ) )
				strColType = "bit";
			else if( dataTypeName.Equals( "Single", StringComparison.OrdinalIgnoreCase ) )
				strColType = "real";
			else if( dataTypeName.Equals( "Double", StringComparison.OrdinalIgnoreCase ) )
				strColType = "float";
			else if( dataTypeName.Equals( "Guid", StringComparison.OrdinalIgnoreCase ) )
				strColType = "uniqueidentifier";

			return strColType;
		}
		/// <summary>
		/// SQLDBタイプ変換
		/// </summary>
		/// <param name="dataColumn">変換元のDataColumn</param>
		/// <returns>SQLDbType</returns>
		protected override SqlDbType GetSqlDBType( DataColumn dataColumn )
		{
			// Gives the SqlDbType for adapter parameters. Types not listed fall back to NVarChar.
			string dataTypeName = dataColumn.DataType.Name;

			if( dataTypeName.Equals( "String", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.NVarChar;
			if( dataTypeName.Equals( "DateTime", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.DateTime;
			if( dataTypeName.Equals( "Int16", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.SmallInt;
			if( dataTypeName.Equals( "Int64", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.BigInt;
			if( dataTypeName.Equals( "Boolean", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.Bit;
			if( dataTypeName.Equals( "Single", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.Real;
			if( dataTypeName.Equals( "Double", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.Float;
			if( dataTypeName.Equals( "Guid", StringComparison.OrdinalIgnoreCase ) )
				return SqlDbType.UniqueIdentifier;

			return SqlDbType.NVarChar;
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+     SQL発行(WHERE tableName=*)    +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// WHERE tableName=*句リストに設定する
		/// </summary>
		/// <param name="relationKeys">Relation列リスト</param>
		/// <param name="dataRelation">指定のリレーション</param>
		/// <returns>relationKeysの件数</returns>
		protected override int AddWhereRelationKeyList( List<string> relationKeys, DataRelation dataRelation )
		{
			// For each parent and child column pair, builds ([Parent].[pcol]=[Child].[ccol]).
			// Column names come from EXTPROP_REALNAME when it is set, while table names are always
			// the DataTable names. For example, relation Orders.Id to Lines.OrderId gives
			// ([Orders].[Id]=[Lines].[OrderId]).
			for( int i = 0; i < dataRelation.ParentColumns.Length; i++ )
			{
				string strTemp = string.Empty;
				if( dataRelation.ParentColumns[i].ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					strTemp = "([" +
							dataRelation.ParentTable.TableName + "].[" +
							dataRelation.ParentColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "]=";
				}
				else
				{
					strTemp = "([" +
							dataRelation.ParentTable.TableName + "].[" +
							dataRelation.ParentColumns[i].ColumnName + "]=";
				}

				if( dataRelation.ChildColumns[i].ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					strTemp += "[" +
							dataRelation.ChildTable.TableName + "].[" +
							dataRelation.ChildColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "])";
				}
				else
				{
					strTemp += "[" +
							dataRelation.ChildTable.TableName + "].[" +
							dataRelation.ChildColumns[i].ColumnName + "])";
				}

				// A condition already in the list is not added again, so a key pair shared by
				// several relations appears once in the WHERE clause.
				if( !( relationKeys.Contains( strTemp ) ) )
				{
					relationKeys.Add( strTemp );
				}
			}

			// The count includes entries that were in the list before this call.
			return relationKeys.Count;
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+  テーブル存在条件                 +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// テーブル存在条件
		/// </summary>
		/// <param name="conn">データベース接続</param>
		/// <param name="tableName">テーブル名</param>
		/// <param name="transaction">トランザクション</param>
		/// <returns>テーブルが存在する場合にtrue</returns>
		protected bool ExistTable( SqlConnection conn, string tableName, SqlTransaction transaction )
		{
			bool connectFlag = false;

			// When the connection is closed, the helper opens it around the query and closes it
			// again. Callers here pass the connection of a running transaction, which is open, so
			// it is left as it is.
			if( conn.State == ConnectionState.Open ) connectFlag = true;

			// object_id() returns NULL for an unknown name, which matches no row, so COUNT(*) is 0
			// when the table is missing and 1 when it is found.
			using( SqlCommand sysCmd = new SqlCommand( "SELECT COUNT(*) FROM sys.objects WHERE object_id=object_id(@tableName)", conn ) )
			{
				sysCmd.Parameters.Add( "@tableName", SqlDbType.NVarChar ).Value = tableName;
				// The command must join the caller's transaction, or SqlClient refuses to run it
				// on that connection.
				sysCmd.Transaction = transaction;
				try
				{
					if( !connectFlag ) sysCmd.Connection.Open();
					using( SqlDataReader sysReader = sysCmd.ExecuteReader() )
					{
						if( sysReader.Read() && Convert.ToInt32( sysReader[0] ) > 0 )
						{
							return true;
						}
					}
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "read" );
					}
					throw new GaiaException( "Exception - ExistTable", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
				}
				finally
				{
					if( !connectFlag ) sysCmd.Connection.Close();
				}

				// Reached when the count is zero.
				return false;
			}
		}
		/*+++++++++++++++++++++++++++++++++++++*/
		/*+  カラム存在条件                 +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// カラム存在条件
		/// </summary>
		/// <param name="conn">データベース接続</param>
		/// <param name="tableName">テーブル名</param>
		/// <param name="columnName">カラム名</param>
		/// <param name="transaction">トランザクション</param>
		/// <returns>カラムが存在する場合にtrue</returns>
		protected bool ExistColumn( SqlConnection conn, string tableName, string columnName, SqlTransaction transaction )
		{
			bool connectFlag = false;

			if( conn.State == ConnectionState.Open ) connectFlag = true;

			// Matches sys.columns on the table's object id and the exact column name, with the
			// same open-and-close handling and transaction enlistment as ExistTable.
			using( SqlCommand sysCmd = new SqlCommand( "SELECT COUNT(*) FROM sys.columns WHERE object_id=object_id(@tableName) AND name=@columnName", conn ) )
			{
				sysCmd.Parameters.Add( "@tableName", SqlDbType.NVarChar ).Value = tableName;
				sysCmd.Parameters.Add( "@columnName", SqlDbType.NVarChar ).Value = columnName;
				sysCmd.Transaction = transaction;

				try
				{
					if( !connectFlag ) sysCmd.Connection.Open();
					using( SqlDataReader sysReader = sysCmd.ExecuteReader() )
					{
						if( sysReader.Read() && Convert.ToInt32( sysReader[0] ) > 0 )
						{
							return true;
						}
					}
				}
				catch( Exception e )
				{
					//警告メッセージを通知する
					foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
					{
						alertEvent.Send( e.Message, "read" );
					}
					throw new GaiaException( "Exception - ExistColumn", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL2 );
				}
				finally
				{
					if( !connectFlag ) sysCmd.Connection.Close();
				}

				return false;
			}
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+  テーブル作成処理                 +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// テーブル作成処理
		/// </summary>
		/// <param name="conn">データベース接続</param>
		/// <param name="dt">作成するテーブルが書かれたデータテーブル</param>
		/// <param name="transaction">トランザクション</param>
		protected void CreateTable( SqlConnection conn, DataTable dt, SqlTransaction transaction )
		{
			string cmdText = string.Empty;
			bool connectFlag = false;

			if( conn.State == ConnectionState.Open ) connectFlag = true;

			// Despite its name, cmdText holds the database table name here, not SQL text: the real
			// name when it is set, otherwise TableName.
			if( dt.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
			{
				cmdText += Convert.ToString( dt.ExtendedProperties[Resources.EXTPROP_REALNAME] );
			}
			else
			{
				cmdText += dt.TableName;
			}

			// テーブル存在チェック
			if( !ExistTable( conn, cmdText, transaction ) )
			{
				#region テーブル構造生成
				// Runs only when the table is missing. An existing table is left untouched even if
				// its columns differ from the DataTable.
				string strColDef = string.Empty;
				// Each column adds "[name] type", followed by optional NOT NULL, UNIQUE, IDENTITY
				// and DEFAULT parts and a trailing ", ". The last separator is cut once the whole
				// statement is assembled.
				foreach( DataColumn dc in dt.Columns )
				{
					if( dc.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
					{
						strColDef += "[" + Convert.ToString( dc.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "] ";
					}
					else
					{
						strColDef += "[" + dc.ColumnName + "] ";
					}
					strColDef += GetDbType( dc );

					// NULL設定
					if( !( dc.AllowDBNull ) )
					{
						strColDef += " NOT NULL";
					}

					// 一意(Unique)
					if( dc.Unique )
					{
						// Constraint names use the DataTable and DataColumn names rather than the
						// real names, and AlterTableDropConstraint rebuilds them the same way.
						strColDef += " CONSTRAINT UQ_" + dt.TableName + "_" + dc.ColumnName + " UNIQUE";
					}

					//自動生成フィールド(インデント)
					if( dc.AutoIncrement )
					{
						strColDef += " IDENTITY";
						// Seed and step are negated, so a DataColumn with AutoIncrementSeed -1 and
						// AutoIncrementStep -1 becomes IDENTITY(1, 1).
						strColDef += string.Format( "({0}, {1})", -dc.AutoIncrementSeed, -dc.AutoIncrementStep );
					}

					// DefaultValueは、プロパティ・メソッド
					// dc.DefaultValueで取得
					// 格納される値が、DBNull型の場合
					// → デフォルト値待ちの状態
					// デフォルト値を直接記述しても、
					// 本クラスでデフォルト動作想定
					if( !( dc.DefaultValue is DBNull ) )
					{
						// The default is written as a quoted literal of its string form, so 0
						// becomes DEFAULT '0', and SQL Server converts it to the column type.
						strColDef += " CONSTRAINT DF_" + dt.TableName + "_" + dc.ColumnName + " DEFAULT '" + dc.DefaultValue + "'";
					}

					strColDef += ", ";
				}

				// 主キー
				string strPKDef = string.Empty;
				// Named PK_ plus the database table name, the same name AlterTableDropConstraint
				// uses for a primary key.
				if( dt.PrimaryKey.Length > 0 )
				{
					strPKDef = "CONSTRAINT [PK_" + cmdText + "] PRIMARY KEY (";
					foreach( DataColumn dc in dt.PrimaryKey )
					{
						if( dc.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
						{
							strPKDef += "[" + Convert.ToString( dc.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "], ";
						}
						else
						{
							strPKDef += "[" + dc.ColumnName + "], ";
						}
					}
					// Remove cuts the last ", " before the parenthesis is closed, so "[A], [B], "
					// becomes "[A], [B]".
					strPKDef = strPKDef.Remove( strPKDef.Length - 2 );
					strPKDef += "), ";
				}

				// 外部キー
				string strFKDef = string.Empty;
				// Each relation in which this table is the child becomes a FOREIGN KEY clause.
				// dr.ChildKeyConstraint is dereferenced, so the relation must have been created
				// with constraints.
				foreach( DataRelation dr in dt.ParentRelations )
				{
					strFKDef += "CONSTRAINT [FK_" + dr.RelationName + "] FOREIGN KEY (";
					for( int k = 0; k < dr.ChildKeyConstraint.Columns.Length; k++ )
					{
						DataColumn dc = dr.ChildKeyConstraint.Columns[k];
						if( dc.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
						{
							strFKDef += "[" + Convert.ToString( dc.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "], ";
						}
						else
						{
							strFKDef += "[" + dc.ColumnName + "], ";
						}
					}

					// 参照元
					DataTable dtTemp = dr.ChildKeyConstraint.RelatedTable;
					// The RelatedTable of the child's foreign key constraint is the parent table,
					// which the REFERENCES clause names by its real name when one is set.
					if( dtTemp.ExtendedProperties.Contains( Resources.EXTPROP_REALNAME ) )
					{
						strFKDef = strFKDef.Remove( strFKDef.Length - 2 ) + ") REFERENCES [" +
						           Convert.ToString( dtTemp.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + "] ";
					}
					else
					{
						strFKDef = strFKDef.Remove( strFKDef.Length - 2 ) + ") REFERENCES [" + dtTemp.TableName + "] ";
					}

					// ON DELETE
					switch( dr.ChildKeyConstraint.DeleteRule )
					{
						// DataSet Rule values map one to one onto the SQL referential actions, and
						// Rule.None becomes NO ACTION. The ON UPDATE switch below maps them the
						// same way.
						case Rule.Cascade:
							strFKDef += "ON DELETE CASCADE ";
							break;
						case Rule.None:
							strFKDef += "ON DELETE NO ACTION ";
							break;
						case Rule.SetDefault:
							strFKDef += "ON DELETE SET DEFAULT ";
							break;
						case Rule.SetNull:
							strFKDef += "ON DELETE SET NULL ";
							break;
						default:
							break;
					}

					// ON UPDATE
					switch( dr.ChildKeyConstraint.UpdateRule )
					{
						case Rule.Cascade:
							strFKDef += "ON UPDATE CASCADE ";
							break;
						case Rule.None:
							strFKDef += "ON UPDATE NO ACTION ";
							break;
						case Rule.SetDefault:
							strFKDef += "ON UPDATE SET DEFAULT ";
							break;
						case Rule.SetNull:
							strFKDef += "ON UPDATE SET NULL ";
							break;
						default:
							break;
					}

					// Drops the trailing space left by the last clause and appends the ", "
					// separator for the next constraint.
					strFKDef = strFKDef.Remove( strFKDef.Length - 1 ) + ", ";
				}

				string cmdStr = string.Empty;
				cmdStr = "CREATE TABLE [" + cmdText + "] (" + strColDef + strPKDef + strFKDef;
				// Cuts the ", " left by the last part, whether that is a column, the key or a
				// foreign key, and closes the list. For example: CREATE TABLE [T] ([Id] int NOT
				// NULL, CONSTRAINT [PK_T] PRIMARY KEY ([Id])).
				cmdStr = cmdStr.Remove( cmdStr.Length - 2 ) + ")";

				using( SqlCommand sysCmd = new SqlCommand( cmdStr, conn ) )
				{
					try
					{
						if( !connectFlag ) sysCmd.Connection.Open();
						// The CREATE runs in the caller's transaction, so a rollback in
						// WriteDBDataSet removes the new table again.
						sysCmd.Transaction = transaction;
						sysCmd.ExecuteNonQuery();
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						throw new GaiaException( "Exception - CREATE TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
					}
					finally
					{
						if( !connectFlag ) sysCmd.Connection.Close();
					}
				}
				#endregion
			}
		}
		/*+++++++++++++++++++++++++++++++++++++*/
		/*+     InnerJoin句リストに設定する   +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// InnerJoin句リストに設定する
		/// </summary>
		/// <param name="relationKeys">Relation列リスト</param>
		/// <param name="dataRelation">指定のリレーション</param>
		/// <returns>relationKeysの件数</returns>
		protected override int AddJoinRelationKeyList( List<string> relationKeys, DataRelation dataRelation )
		{
			string strTemp = string.Empty;
			// All column pairs of one relation go into a single string: the join keyword and child
			// table come once, then ON (...) for the first pair and AND (...) for each further
			// pair. For example: INNER JOIN [Lines] ON ([Orders].[Id]=[Lines].[OrderId]) AND
			// ([Orders].[No]=[Lines].[No]).
			for( int i = 0; i < dataRelation.ParentColumns.Length; i++ )
			{
				if( i == 0 && dataRelation.ExtendedProperties.ContainsKey( Resources.EXTPROP_JOINTYPE ) )
				{
					// An EXTPROP_JOINTYPE value of 1 gives LEFT JOIN and 2 gives RIGHT JOIN. Any
					// other number, and a relation without the property, gives INNER JOIN.
					switch( Convert.ToInt32( dataRelation.ExtendedProperties[Resources.EXTPROP_JOINTYPE] ) )
					{
						case 1: // left join
							strTemp += "LEFT JOIN [" + dataRelation.ChildTable.TableName + "] ";
							break;
						case 2: // right join
							strTemp += "RIGHT JOIN [" + dataRelation.ChildTable.TableName + "] ";
							break;
						default: // inner join
							strTemp += "INNER JOIN [" + dataRelation.ChildTable.TableName + "] ";
							break;
					}
				}
				else if( i == 0 )
				{
					strTemp += "INNER JOIN [" + dataRelation.ChildTable.TableName + "] ";
				}

				if( dataRelation.ParentColumns[i].ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					strTemp += ( i == 0 ? "ON ([" : " AND ([" ) +
							dataRelation.ParentTable.TableName + "].[" +
							dataRelation.ParentColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "]=";
				}
				else
				{
					strTemp += ( i == 0 ? "ON ([" : " AND ([" ) +
							dataRelation.ParentTable.TableName + "].[" +
							dataRelation.ParentColumns[i].ColumnName + "]=";
				}

				if( dataRelation.ChildColumns[i].ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					strTemp += "[" +
							dataRelation.ChildTable.TableName + "].[" +
							dataRelation.ChildColumns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] + "])";
				}
				else
				{
					strTemp += "[" +
							dataRelation.ChildTable.TableName + "].[" +
							dataRelation.ChildColumns[i].ColumnName + "])";
				}
			}

			// A relation whose full JOIN text is already in the list is not added twice.
			if( !( relationKeys.Contains( strTemp ) ) )
				relationKeys.Add( strTemp );

			return relationKeys.Count;
		}
		#endregion

		#region 各種privateメソッド

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       SQLコマンド設定              +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQLコマンド設定
		/// </summary>
		/// <param name="conn">DB操作用コネクション</param>
		/// <param name="dt">指定のデータテーブル</param>
		/// <param name="insertIdentity">自動生成カラムへのデータ挿入を行うかどうか</param>
		/// <returns>調整済みのデータアダプター</returns>
		private SqlDataAdapter CreateAdapterCommand( SqlConnection conn, DataTable dt, bool insertIdentity )
		{
			// The adapter is returned to the caller, which sets transactions on its commands and
			// runs Fill or Update.
			SqlDataAdapter sqlDa = new SqlDataAdapter();

			try
			{
				SqlCommand dbCommand;
				// prmDictionary pairs each column with the parameter name chosen by
				// AddDictionarySqlParameter. The INSERT, UPDATE and DELETE builders iterate its
				// keys, so a column left out of it appears in none of those statements.
				Dictionary<DataColumn, string> prmDictionary = new Dictionary<DataColumn, string>();

				// パラメータディクショナリにカラムとパラメータ名を関連付けて格納する
				AddDictionarySqlParameter( prmDictionary, dt );

				// テーブル名の設定
				string strDefTableName = string.Empty;
				if( dt.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					strDefTableName = Convert.ToString( dt.ExtendedProperties[Resources.EXTPROP_REALNAME] );
				}
				else
				{
					strDefTableName = dt.TableName;
				}

				// A DataTable with no columns, like those GetDBDataSet creates, gets SELECT * on
				// its TableName so that Fill can create the columns, and it gets empty placeholder
				// write commands.
				if( dt.Columns.Count == 0 )
				{
					dbCommand = new SqlCommand( "SELECT * FROM [" + dt.TableName + "]", conn );
					sqlDa.SelectCommand = dbCommand;
				}
				else
				{
					List<string> selectColNames = new List<string>();

					// SELECTコマンドのインスタンス化
					AddSelectColumnList( selectColNames, dt, false );
					// Otherwise the SELECT lists the columns produced by AddSelectColumnList and
					// reads from the real table name.
					dbCommand = new SqlCommand( "SELECT " + ConvertListToString( selectColNames, "," ) + " FROM [" + strDefTableName + "]", conn );
					sqlDa.SelectCommand = dbCommand;
				}

				if( dt.Columns.Count == 0 )
				{
					dbCommand = new SqlCommand( string.Empty, conn );
					sqlDa.InsertCommand = dbCommand;
				}
				else
				{
					string strColDef = string.Empty;
					string strParamDef = string.Empty;
					string strIdentityOption = string.Empty;
					using( dbCommand = new SqlCommand( string.Empty, conn ) )
					{
						foreach( DataColumn dataColumn in prmDictionary.Keys )
						{
							string strColName = string.Empty;
							string strIdentityCol = string.Empty;

							// 自動生成フィールドの場合は、処理はスキップする
							if( !dataColumn.AutoIncrement || insertIdentity )
							{
								// Identity columns are left out of the INSERT unless
								// insertIdentity is true. In that case their values are sent
								// explicitly, which needs IDENTITY_INSERT ON as set in
								// WriteDBDataSet.
								if( dataColumn.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
								{
									strColName = Convert.ToString( dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] );
								}
								else
								{
									strColName = dataColumn.ColumnName;
								}

								strColDef += "[" + strColName + "], ";
								strParamDef += prmDictionary[dataColumn] + ", ";

								// The parameter takes its value from the row's current version of
								// the DataTable column, using the column type from GetSqlDBType
								// and MaxLength as size.
								dbCommand.Parameters.Add( prmDictionary[dataColumn],
								                                                 GetSqlDBType( dataColumn ), dataColumn.MaxLength, dataColumn.ColumnName );
							}
							else
							{
								if( dataColumn.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
								{
									strIdentityCol = Convert.ToString( dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] );
									strColName = Convert.ToString( dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] ) + " AS " + dataColumn.ColumnName;
								}
								else
								{
									strIdentityCol = strColName = dataColumn.ColumnName;
								}

								// For a skipped identity column, the INSERT gets a trailing SELECT
								// by SCOPE_IDENTITY(), aliased to the DataTable column name when a
								// real name is set. This lets the adapter write the generated key
								// back into the row, as in "; SELECT Id FROM Orders WHERE
								// Id=SCOPE_IDENTITY()".
								strIdentityOption = "; SELECT " + strColName + " FROM " + strDefTableName + " WHERE " + strIdentityCol + "=SCOPE_IDENTITY()";
							}
						}
						// Trims the trailing ", " from both lists, so "[A], [B], " becomes "[A],
						// [B]".
						strColDef = strColDef.Remove( strColDef.Length - 2 );
						strParamDef = strParamDef.Remove( strParamDef.Length - 2 );
						dbCommand.CommandText = "INSERT INTO [" + strDefTableName + "] (" + strColDef + ") VALUES (" + strParamDef + ")" + strIdentityOption;
						sqlDa.InsertCommand = dbCommand;
					}
				}

				if( dt.Columns.Count == 0 )
				{
					dbCommand = new SqlCommand( string.Empty, conn );
					sqlDa.UpdateCommand = dbCommand;
				}
				else
				{
					string strColDef = string.Empty;
					string strWhere = string.Empty;

					// The UPDATE sets each column that is not skipped from its current value. It
					// finds the row by comparing every column in prmDictionary, identity ones
					// included, with its original value, so a row that changed in the database
					// since loading is not matched.
					using( dbCommand = new SqlCommand( string.Empty, conn ) )
					{
						foreach( DataColumn dataColumn in prmDictionary.Keys )
						{
							string strColName = string.Empty;
							if( dataColumn.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
							{
								strColName = Convert.ToString( dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] );
							}
							else
							{
								strColName = dataColumn.ColumnName;
							}

							// 自動生成フィールドの場合は、処理はスキップする
							if( !dataColumn.AutoIncrement || insertIdentity )
							{
								strColDef += "[" + strColName + "]=" + prmDictionary[dataColumn] + ", ";
								dbCommand.Parameters.Add( prmDictionary[dataColumn],
										GetSqlDBType( dataColumn ), dataColumn.MaxLength, dataColumn.ColumnName );
							}

							// A nullable column is compared as "(([c] IS NULL AND @pOld IS NULL) OR [c]=@pOld)",
							// because "=" never matches NULL. Without this, rows that hold NULLs
							// would never match the WHERE and the update would fail.
							if( dataColumn.AllowDBNull )
							{
								strWhere += "(([" + strColName + "] IS NULL AND " + prmDictionary[dataColumn] + "Old IS NULL) OR ";
							}
							strWhere += "[" + strColName + "]=" + prmDictionary[dataColumn] + "Old";
							if( dataColumn.AllowDBNull )
							{
								strWhere += ")";
							}
							strWhere += " AND ";
							// The Old parameter reads DataRowVersion.Original, while the SET
							// parameters carry the current values. A Name changed from A to B
							// therefore sets [Name] to B where [Name] still equals A.
							dbCommand.Parameters.Add( prmDictionary[dataColumn] + "Old",
									GetSqlDBType( dataColumn ), dataColumn.MaxLength,
									dataColumn.ColumnName ).SourceVersion = DataRowVersion.Original;
						}
						strColDef = strColDef.Remove( strColDef.Length - 2 );
						// Removing 5 characters strips the final " AND ".
						strWhere = strWhere.Remove( strWhere.Length - 5 );
						dbCommand.CommandText = "UPDATE [" + strDefTableName + "] SET " + strColDef + " WHERE " + strWhere;
						sqlDa.UpdateCommand = dbCommand;
					}
				}

				if( dt.Columns.Count == 0 )
				{
					dbCommand = new SqlCommand( string.Empty, conn );
					sqlDa.DeleteCommand = dbCommand;
				}
				else
				{
					string strWhere = string.Empty;

					// The DELETE matches the row by the original values of all columns in
					// prmDictionary, using the same NULL-aware comparison. It reuses the plain
					// parameter names, because no SET parameters compete for them.
					using( dbCommand = new SqlCommand( string.Empty, conn ) )
					{
						foreach( DataColumn dataColumn in prmDictionary.Keys )
						{
							string strColName = string.Empty;
							if( dataColumn.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
							{
								strColName = Convert.ToString( dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] );
							}
							else
							{
								strColName = dataColumn.ColumnName;
							}

							if( dataColumn.AllowDBNull )
							{
								strWhere += "(([" + strColName + "] IS NULL AND " + prmDictionary[dataColumn] + " IS NULL) OR ";
							}
							strWhere += "[" + strColName + "] = " + prmDictionary[dataColumn];
							if( dataColumn.AllowDBNull )
							{
								strWhere += ")";
							}
							strWhere += " AND ";
							dbCommand.Parameters.Add( prmDictionary[dataColumn],
									GetSqlDBType( dataColumn ), dataColumn.MaxLength,
									dataColumn.ColumnName ).SourceVersion = DataRowVersion.Original;
						}
						strWhere = strWhere.Remove( strWhere.Length - 5 );
						dbCommand.CommandText = "DELETE FROM [" + strDefTableName + "] WHERE " + strWhere;
						sqlDa.DeleteCommand = dbCommand;
					}
				}
			}
			catch( Exception e )
			{
				// The adapter is disposed before the GaiaException is thrown, so a partly built
				// adapter is not returned.
				sqlDa.Dispose();
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "read" );
				}
				throw new GaiaException( "Error - Create adapter command", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
			}

			return sqlDa;
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       SQLコマンド設定              +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQLコマンド設定(リレーションあり)
		/// </summary>
		/// <param name="conn">DB操作用コネクション</param>
		/// <param name="dataSet">指定のデータセット</param>
		/// <returns>調整済みのデータアダプター</returns>
		private SqlDataAdapter CreateRelationAdapterCommand( SqlConnection conn, DataSet dataSet )
		{
			SqlDataAdapter sqlDa = new SqlDataAdapter();

			try
			{
				SqlCommand dbCommand;

				List<string>selectColNameList = new List<string>();
				List<string>fromNameList = new List<string>();
				List<string>whereColNameList = new List<string>();
				List<string>childColNameList = new List<string>();

				// WHERE conditions and child key columns are gathered from every relation in the
				// DataSet, and SELECT columns and FROM entries from every table.
				foreach( DataRelation dataRelation in dataSet.Relations )
				{
					AddWhereRelationKeyList( whereColNameList, dataRelation );
					GetChildColumnsList( childColNameList, dataRelation );
				}

				foreach( DataTable dataTable in dataSet.Tables )
				{
					// FROM句、SELECT句の作成
					AddFromTableList( fromNameList, dataTable );
					AddSelectColumnList( selectColNameList, dataTable, true );
				}

				// Child-side key columns are removed from the SELECT list, because under the WHERE
				// equalities they hold the same values as the parent key columns.
				foreach( string colName in childColNameList )
				{
					selectColNameList.Remove( colName );
				}

				// If no column is left after the removals, the query selects *.
				if( selectColNameList.Count == 0 )
				{
					selectColNameList.Add( "*" );
				}
				// The query takes the form SELECT columns FROM tables WHERE conditions joined with
				// AND, which links the tables without JOIN syntax.
				dbCommand = new SqlCommand( "SELECT " +
				                            ConvertListToString( selectColNameList, "," ) + " FROM " +
				                            ConvertListToString( fromNameList, "," ) +
				                            " WHERE " +
				                            ConvertListToString( whereColNameList, "AND" ),
				                            conn );
				sqlDa.SelectCommand = dbCommand;
			}
			catch( Exception e )
			{
				sqlDa.Dispose();
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "read" );
				}
				throw new GaiaException( "Error - Create adapter command", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
			}

			return sqlDa;
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       SQLコマンド設定              +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQLコマンド設定(Joinリレーションあり)
		/// </summary>
		/// <param name="conn">DB操作用コネクション</param>
		/// <param name="dataSet">指定のデータセット</param>
		/// <returns>調整済みのデータアダプター</returns>
		private SqlDataAdapter CreateJoindRelationAdapterCommand( SqlConnection conn, DataSet dataSet )
		{
			SqlDataAdapter sqlDa = new SqlDataAdapter();

			try
			{
				SqlCommand dbCommand;

				List<DataTable> dataTableList = GetSortedDataTableList( dataSet );

				List<string>selectColNameList = new List<string>();
				List<string>fromNameList = new List<string>();
				List<string>whereColNameList = new List<string>();
				List<string>childColNameList = new List<string>();
				// Only the first table in the sorted order goes into FROM. The others enter
				// through the JOIN clauses built from each table's child relations, so a table
				// named in an ON clause has to be that first table or joined before it.
				int i = 0;
				foreach( DataTable dataTable in dataTableList )
				{
					// FROM句、SELECT句の作成
					AddSelectColumnList( selectColNameList, dataTable, true );
					if( 0 == i )
					{
						AddFromTableList( fromNameList, dataTable );
					}
					i++;

					foreach( DataRelation dataRelation in dataTable.ChildRelations )
					{
						AddJoinRelationKeyList( whereColNameList, dataRelation );
						GetChildColumnsList( childColNameList, dataRelation );
					}
				}

				foreach( string colName in childColNameList )
				{
					selectColNameList.Remove( colName );
				}

				if( selectColNameList.Count == 0 )
				{
					selectColNameList.Add( "*" );
				}
				dbCommand = new SqlCommand( "SELECT " +
				                            ConvertListToString( selectColNameList, "," ) + " FROM " +
				                            ConvertListToString( fromNameList, "," ) + " " +
				                            ConvertListToString( whereColNameList, string.Empty ),
				                            conn );
				sqlDa.SelectCommand = dbCommand;
			}
			catch( Exception e )
			{
				sqlDa.Dispose();
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "read" );
				}
				throw new GaiaException( "Error - Create adapter command", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
			}

			return sqlDa;
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       SQLコマンド設定              +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// SQLコマンド設定(リレーションあり、WHERE条件付き)
		/// </summary>
		/// <param name="conn">DB操作用コネクション</param>
		/// <param name="dataSet">指定のデータセット</param>
		/// <param name="mainRelations">抽出条件メインとなるリレーション</param>
		/// <param name="subRelations">抽出条件サブとなるリレーション</param>
		/// <param name="subWhere">サブの抽出条件</param>
		/// <returns>調整済みのデータアダプター</returns>
		private SqlDataAdapter CreateNotExistsAdapterCommand( SqlConnection conn, DataSet dataSet, List<DataRelation> mainRelations, List<DataRelation> subRelations, string subWhere )
		{
			SqlDataAdapter sqlDa = new SqlDataAdapter();

			try
			{
				SqlCommand dbCommand;

				List<string>selectColNameList = new List<string>();
				List<string>fromNameList = new List<string>();
				List<string>whereColNameList = new List<string>();
				List<string>subSelectColNameList = new List<string>();
				List<string>subFromNameList = new List<string>();
				List<string>subChildColNameList = new List<string>();
				// The sub WHERE list starts with the caller's subWhere, and the sub relation
				// conditions are appended after it, all joined with AND.
				List<string>subWhereColNameList = new List<string>( new string[] { subWhere } );
				string mainWhereColName = string.Empty;
				List<string>existChildTableList = new List<string>();

				foreach( DataRelation dataRelation in subRelations )
				{
					AddWhereRelationKeyList( subWhereColNameList, dataRelation );
					GetChildColumnsList( subChildColNameList, dataRelation );
					// existChildTableList keeps a child table that is shared by several sub
					// relations from appearing twice in the subquery's FROM and SELECT.
					if( !existChildTableList.Contains( dataRelation.ChildTable.TableName ) )
					{
						// サブクエリのFROM句、SELECT句の作成
						AddFromTableList( subFromNameList, dataRelation.ChildTable );
						AddSelectColumnList( subSelectColNameList, dataRelation.ChildTable, true );
						existChildTableList.Add( dataRelation.ChildTable.TableName );
					}
				}
				foreach( string colName in subChildColNameList )
				{
					subSelectColNameList.Remove( colName );
				}

				// With main relations, the outer query selects from their parent and child tables,
				// and their key equalities follow the NOT EXISTS with a leading AND.
				if( mainRelations.Count > 0 )
				{
					List<string> subMainColNameList = new List<string>();
					List<string> existParentTableList = new List<string>();

					foreach( DataRelation dataRelation in mainRelations )
					{
						// WHERE句の作成
						AddWhereRelationKeyList( whereColNameList, dataRelation );
						GetChildColumnsList( subMainColNameList, dataRelation );

						if( !existParentTableList.Contains( dataRelation.ParentTable.TableName ) )
						{
							// メインのFROM句、SELECT句の作成
							AddFromTableList( fromNameList, dataRelation.ParentTable );
							AddSelectColumnList( selectColNameList, dataRelation.ParentTable, true );
							existParentTableList.Add( dataRelation.ParentTable.TableName );
						}

						// The child is checked against existParentTableList as well, since that
						// list records every table already placed in the outer FROM.
						if( !existParentTableList.Contains( dataRelation.ChildTable.TableName ) )
						{
							// メインのFROM句、SELECT句の作成
							AddFromTableList( fromNameList, dataRelation.ChildTable );
							AddSelectColumnList( selectColNameList, dataRelation.ChildTable, true );
							existParentTableList.Add( dataRelation.ChildTable.TableName );
						}
					}
					foreach( string colName in subMainColNameList )
					{
						selectColNameList.Remove( colName );
					}

					// メインのWHRE句の追加
					mainWhereColName = ConvertListToString( whereColNameList, "AND" );
					if( !string.IsNullOrWhiteSpace( mainWhereColName ) )
					{
						// The leading AND is added only when main conditions exist, so the
						// statement otherwise ends right after the NOT EXISTS subquery.
						mainWhereColName = mainWhereColName.Insert( 0, " AND" );
					}
				}
				// メインの定義がなければサブの情報を利用
				else
				{
					// Without main relations, the outer query selects the parent tables of the sub
					// relations instead.
					DataTable dtTemp;
					foreach( DataRelation dr in subRelations )
					{
						dtTemp = dr.ParentTable;

						// FROM句、SELECT句の作成
						AddFromTableList( fromNameList, dtTemp );
						AddSelectColumnList( selectColNameList, dtTemp, true );
					}
					mainWhereColName = ConvertListToString( whereColNameList, "AND" );
				}

				if( selectColNameList.Count == 0 )
				{
					selectColNameList.Add( "*" );
				}
				if( subSelectColNameList.Count == 0 )
				{
					subSelectColNameList.Add( "*" );
				}
				// The result has the form SELECT outer columns FROM outer tables WHERE NOT EXISTS
				// (SELECT sub columns FROM sub tables WHERE subWhere AND relation keys) followed
				// by the main conditions. It returns the outer rows that have no matching sub row.
				dbCommand = new SqlCommand( "SELECT " +
				                                                           ConvertListToString( selectColNameList, "," ) + " FROM " +
				                                                           ConvertListToString( fromNameList, "," ) +
				                                                           " WHERE NOT EXISTS (SELECT " +
				                                                           ConvertListToString( subSelectColNameList, "," ) + " FROM " +
				                                                           ConvertListToString( subFromNameList, "," ) +
				                                                           " WHERE " +
				                                                           ConvertListToString( subWhereColNameList, "AND" ) + ")" +
				                                                           mainWhereColName,
				                                                           conn );

				sqlDa.SelectCommand = dbCommand;
			}
			catch( Exception e )
			{
				sqlDa.Dispose();
				//警告メッセージを通知する
				foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
				{
					alertEvent.Send( e.Message, "read" );
				}
				throw new GaiaException( "Error - Create adapter command", e, GaiaError.GAIA0002E, GaiaLevel.LEVEL4 );
			}

			return sqlDa;
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       テーブル列追加               +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// テーブルにカラムを追加する
		/// </summary>
		/// <param name="conn">SQLのコネクション</param>
		/// <param name="dt">追加するカラムを含むデータテーブル</param>
		/// <param name="transaction">トランザクション</param>
		private void AlterTableAddColumn( SqlConnection conn, DataTable dt, SqlTransaction transaction )
		{
			string cmdText = string.Empty;
			Int32 i;
			bool connectFlag = false;

			// Uses the same connectFlag pattern as ExistTable, so the open connection of the
			// caller's transaction is used as it is.
			if( conn.State == ConnectionState.Open ) connectFlag = true;

			if( dt.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
			{
				cmdText += Convert.ToString( dt.ExtendedProperties[Resources.EXTPROP_REALNAME] );
			}
			else
			{
				cmdText += dt.TableName;
			}

			for( i = 0; i < dt.Columns.Count; i++ )      //テーブル定義で相違が見られるCOLUMNを抽出
			{
				string columnName = string.Empty;
				if( dt.Columns[i].ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME ) )
				{
					columnName = Convert.ToString( dt.Columns[i].ExtendedProperties[Resources.EXTPROP_REALNAME] );
				}
				else
				{
					columnName = dt.Columns[i].ColumnName;
				}
				//テーブルにそのカラムが無い場合
				if( !ExistColumn( conn, cmdText, columnName, transaction ) )
				{

					// Runs only for columns that ExistColumn does not find; existing columns are
					// not altered, even when their type differs. The statement takes the form
					// ALTER TABLE [t] ADD [c] type, with the same NOT NULL, UNIQUE, IDENTITY and
					// DEFAULT parts as CreateTable, for example ALTER TABLE [Orders] ADD [Note]
					// nvarchar(MAX).
					string strCmd = "ALTER TABLE ";

					strCmd += "[" + cmdText + "]";
					strCmd += " ADD ";

					strCmd += "[" + columnName + "]";
					strCmd += " ";
					strCmd += GetDbType( dt.Columns[i] );

					//必須判定
					if( !dt.Columns[i].AllowDBNull )
					{
						strCmd += " NOT NULL";
					}

					// 一意(Unique)
					if( dt.Columns[i].Unique )
					{
						strCmd += " CONSTRAINT UQ_" + dt.TableName + "_" + dt.Columns[i].ColumnName + " UNIQUE";
					}

					//自動生成フィールド(インデント)
					if( dt.Columns[i].AutoIncrement )
					{
						strCmd += " IDENTITY";
						strCmd += string.Format( "({0}, {1})", -dt.Columns[i].AutoIncrementSeed, -dt.Columns[i].AutoIncrementStep );
					}

					// DefaultValueは、プロパティ・メソッド
					// dt.Columns[i].DefaultValueで取得
					// 格納される値が、DBNull型の場合
					// → デフォルト値待ちの状態
					// デフォルト値を直接記述しても、
					// 本クラスでデフォルト動作想定
					if( !( dt.Columns[i].DefaultValue is DBNull ) )
					{
						strCmd += " CONSTRAINT DF_" + dt.TableName + "_" + dt.Columns[i].ColumnName + " DEFAULT '" + dt.Columns[i].DefaultValue + "'";
					}

					using( SqlCommand command = new SqlCommand( strCmd, conn ) )
					{
						try
						{
							if( !connectFlag ) command.Connection.Open();
							// The ADD runs in the caller's transaction, so the public
							// AlterTableAddColumn can roll it back.
							command.Transaction = transaction;
							command.ExecuteNonQuery();
						}
						catch( Exception e )
						{
							//警告メッセージを通知する
							foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
							{
								alertEvent.Send( e.Message, "write" );
							}
							throw new GaiaException( "Exception - ALTER TABLE ADD COLUMN", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
						}
						finally
						{
							if( !connectFlag ) command.Connection.Close();
						}
					}
				}
			}
		}

		/*+++++++++++++++++++++++++++++++++++++*/
		/*+       テーブル制約削除             +*/
		/*+++++++++++++++++++++++++++++++++++++*/
		/// <summary>
		/// カラム制約消去
		/// </summary>
		/// <param name="conn">SQLのコネクション</param>
		/// <param name="dc">削除するカラムを含むデータテーブル</param>
		/// <param name="type">制約タイプ</param>
		/// <param name="transaction">トランザクション</param>
		private void AlterTableDropConstraint( SqlConnection conn, DataColumn dc, ConstraintType type, SqlTransaction transaction )
		{
			string strCmd = string.Empty;
			// The ALTER TABLE target uses the real table name. The DF_ and UQ_ constraint names
			// use the DataTable and DataColumn names, mirroring how CreateTable and
			// AlterTableAddColumn named them, while PK_ uses the real table name.
			string realTableName = dc.Table.ExtendedProperties.ContainsKey( Resources.EXTPROP_REALNAME )
				? Convert.ToString( dc.Table.ExtendedProperties[Resources.EXTPROP_REALNAME] )
				: dc.Table.TableName;

			// プライマリキー削除
			if( type == ConstraintType.Primary )
			{
				strCmd = "ALTER TABLE [" + realTableName + "] DROP CONSTRAINT [PK_" + realTableName + "]";
			}
			// デフォルト値制約削除
			else if( type == ConstraintType.Default )
			{
				strCmd = "ALTER TABLE [" + realTableName + "] " +
						 "DROP CONSTRAINT [DF_" + dc.Table.TableName + "_" + dc.ColumnName + "]";
			}
			// ユニーク制約削除
			else if( type == ConstraintType.Unique )
			{
				strCmd = "ALTER TABLE [" + realTableName + "] " +
						 "DROP CONSTRAINT [UQ_" + dc.Table.TableName + "_" + dc.ColumnName + "]";
			}

			// For any other ConstraintType, strCmd stays empty and nothing runs.
			if( !string.IsNullOrWhiteSpace( strCmd ) )
			{
				// The drop runs in the caller's transaction, so a constraint dropped here comes
				// back if a later DROP COLUMN fails and the caller rolls back.
				using( SqlCommand comm = new SqlCommand( strCmd, conn, transaction ) )
				{
					try
					{
						comm.ExecuteNonQuery();
					}
					catch( Exception e )
					{
						//警告メッセージを通知する
						foreach( IDBErrorEventHandler alertEvent in AlertEventHandlerList.Values )
						{
							alertEvent.Send( e.Message, "write" );
						}
						throw new GaiaException( "Exception -  ALTER TABLE", e, GaiaError.GAIA0003E, GaiaLevel.LEVEL4 );
					}
				}
			}
		}
		#endregion
	}
}
