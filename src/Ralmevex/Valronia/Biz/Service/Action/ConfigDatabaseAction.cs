/*
 * Either checks the database size or switches the service's database configuration. If configInfo
 * has "CheckDBSizeExceed" set to "true", it measures the SQL Server CE file named by the stored
 * CePath and CeFile settings, passes the size to the DB-size-exceed handler, and returns the
 * handler's answer, or false when something is missing or throws. Otherwise it writes the database
 * type, a new-or-existing flag and a connection string built from configInfo into the service
 * configuration. It then starts ServiceController.exe with the "change" argument and returns true.
 * The constructor converts the passwords in place before either path reads them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Text;
using GaiaServiceController;
using Ralmevex.Valronia.Biz.Common.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class ConfigDatabaseAction : Action
	{
		private readonly Dictionary<string, string> _configInfo;
		private readonly string _databaseType;

		public ConfigDatabaseAction(string databaseType, Dictionary<string, string> configInfo)
		{
			_databaseType = databaseType;
			_configInfo = configInfo;
			// After the constructor, "Password" and "UserPassword" hold the output of
			// DecryptedPasswordData, and DoExecute passes that output through
			// ServiceController.EncryptedPasswordData before it goes into the connection string.
			if (_configInfo != null && _configInfo.ContainsKey("Password"))
			{
				_configInfo["Password"] = DecryptedPasswordData(configInfo["Password"]);
			}
			if (_configInfo != null && _configInfo.ContainsKey("UserPassword"))
			{
				_configInfo["UserPassword"] = DecryptedPasswordData(configInfo["UserPassword"]);
			}
		}

		public override void DoExecute(Action act)
		{
			bool result = true;
			string maxDatabaseSize = "SSCE:Max Database Size=3584";
			string connectionString = "";
			try
			{
				// The comparison ignores case, so "True" or "TRUE" also select the size check; a
				// missing key or any other value goes on to reconfiguration.
				if (_configInfo.ContainsKey("CheckDBSizeExceed") && "true".Equals(_configInfo["CheckDBSizeExceed"], StringComparison.CurrentCultureIgnoreCase))
				{
					long databaseSize = 0;
					ServiceController.InitConfig();
					string dbType = ServiceController.GetServiceConfig("DBType");
					if (dbType == "SqlServerCe")
					{
						string cePath = ServiceController.GetServiceConfig("CePath");
						string ceFile = ServiceController.GetServiceConfig("CeFile");
						if (!string.IsNullOrEmpty(cePath) && !string.IsNullOrEmpty(ceFile))
						{
							string databaseFile = Path.Combine(cePath, ceFile);
							if (File.Exists(databaseFile))
							{
								FileInfo fileInfo = new FileInfo(databaseFile);
								// A missing file is reported as size 0.
								databaseSize = fileInfo.Length;
							}
							InformFactory informFactory = InformFactory.GetInstance();
							// The handler call reads configInfo["language"]; if that key is
							// missing, the exception is caught below and the result is false.
							IDBSizeExceedEventHandler handler = informFactory.GetComponent().GetDBSizeExceedHandler();
							if (handler != null)
							{
								act.SetResult(handler.Send(_configInfo["language"], databaseSize));
								return;
							}
						}
					}
					// Reached when the stored DBType is not "SqlServerCe", when CePath or CeFile
					// is empty, or when no handler is available.
					act.SetResult(false);
					return;
				}
			}
			catch
			{
				// Any exception during the size check sets false and stops, so a failed check
				// never falls through into reconfiguration.
				act.SetResult(false);
				return;
			}

			// This section has no catch, so a missing "Method" key, or a missing key read below
			// for the chosen type, throws out of DoExecute.
			ServiceController.SetServiceConfig("DBType", _databaseType);
			ServiceController.SetDBType(_databaseType);
			// "new" is matched without regard to case, so "New" sets newDB to "true"; any other
			// method sets it to "false".
			if (_configInfo["Method"].ToLowerInvariant().Equals("new"))
			{
				ServiceController.SetServiceConfig("newDB", "true");
			}
			else
			{
				ServiceController.SetServiceConfig("newDB", "false");
			}

			if (_databaseType.Equals("SqlServerCe", StringComparison.OrdinalIgnoreCase))
			{
				// Example: FileName "C:\db\a.sdf" with EncryptType "Engine" gives "Data
				// Source=C:\db\a.sdf;encryption mode=engine default;password=…;SSCE:Max Database
				// Size=3584;". "UNENCRYPTED" omits the password, and an unrecognised type adds the
				// password without an encryption mode.
				if ("UNENCRYPTED".Equals(_configInfo["EncryptType"], StringComparison.CurrentCultureIgnoreCase))
				{
					connectionString = ConnectionPart("Data Source", _configInfo["FileName"]) + ";" + maxDatabaseSize + ";";
				}
				else
				{
					string password = ServiceController.EncryptedPasswordData(_configInfo["Password"]);
					connectionString = ConnectionPart("Data Source", _configInfo["FileName"]) + ";";
					if ("Platform".Equals(_configInfo["EncryptType"], StringComparison.CurrentCultureIgnoreCase))
					{
						connectionString = connectionString + "encryption mode=platform default;" + ConnectionPart("password", password) + ";" + maxDatabaseSize + ";";
					}
					else if ("Engine".Equals(_configInfo["EncryptType"], StringComparison.CurrentCultureIgnoreCase))
					{
						connectionString = connectionString + "encryption mode=engine default;" + ConnectionPart("password", password) + ";" + maxDatabaseSize + ";";
					}
					else
					{
						connectionString = connectionString + ConnectionPart("password", password) + ";" + maxDatabaseSize + ";";
					}
				}
				// Parsing the assembled string back gives the normalised EncryptionMode, Password
				// and DataSource values that are stored below.
				SqlCeConnectionStringBuilder builder = new SqlCeConnectionStringBuilder(connectionString);
				if ("UNENCRYPTED".Equals(_configInfo["EncryptType"], StringComparison.CurrentCultureIgnoreCase))
				{
					ServiceController.SetServiceConfig("CeInvalidType", "UNENCRYPTED");
				}
				else
				{
					ServiceController.SetServiceConfig("CeInvalidType", builder.EncryptionMode);
				}
				ServiceController.SetServiceConfig("CePassword", builder.Password);
				try
				{
					// CePath and CeFile come from the data source, which lets the size check above
					// find the file later; if the path cannot be parsed, the exception is
					// swallowed and both settings keep their earlier values.
					FileInfo fileInfo = new FileInfo(builder.DataSource);
					ServiceController.SetServiceConfig("CePath", fileInfo.DirectoryName);
					ServiceController.SetServiceConfig("CeFile", fileInfo.Name);
				}
				catch
				{
				}
			}
			else
			{
				// For other database types the connection uses either integrated security or
				// uid/password, and the CE-specific settings are reset.
				ServiceController.SetServiceConfig("dbName", _configInfo["DatabaseName"]);
				connectionString = ConnectionPart("Data Source", _configInfo["ServerName"]);
				if (_configInfo["AuthenticationType"].ToLowerInvariant().Equals("windows"))
				{
					connectionString = connectionString + ";Integrated Security=True;" + ConnectionPart("database", _configInfo["DatabaseName"]);
				}
				else
				{
					string userPassword = ServiceController.EncryptedPasswordData(_configInfo["UserPassword"]);
					connectionString = connectionString + ";" + ConnectionPart("uid", _configInfo["UserName"]) + ";" + ConnectionPart("password", userPassword) + ";" + ConnectionPart("database", _configInfo["DatabaseName"]);
				}
				ServiceController.SetServiceConfig("CeInvalidType", "UNENCRYPTED");
				ServiceController.SetServiceConfig("CePassword", "");
			}

			// The connection string is both stored and applied before the external process starts,
			// so the new values are already in place when it runs.
			ServiceController.SetServiceConfig("connectionString", connectionString);
			ServiceController.SetServiceConfig("OPType", "DBChange");
			ServiceController.SetConnection(connectionString);

			// The process runs with no window and is not awaited; true is set as soon as Start
			// returns, whatever the child process later does, while a failure to start throws.
			Process process = new Process();
			string fileName = "ServiceController.exe";
			process.StartInfo = new ProcessStartInfo(fileName, "change");
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			process.StartInfo.RedirectStandardOutput = true;
			process.Start();
			act.SetResult(result);
		}

		/// <summary>
		/// AppendKeyValuePair quotes values containing characters such as ';' or '=', so a password
		/// "a;b" becomes password="a;b" and cannot split the connection string.
		/// </summary>
		private static string ConnectionPart(string keyword, string value)
		{
			StringBuilder part = new StringBuilder();
			DbConnectionStringBuilder.AppendKeyValuePair(part, keyword, value);
			return part.ToString();
		}
	}
}
