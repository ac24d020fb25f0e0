/*
 * Gathers the installed web server and database settings from the service controller configuration
 * into a string dictionary and sets it as the result. The web entries describe EWS or IIS,
 * depending on UseEWS. The database entries either name a SQL Server CE file or take the server
 * name and credentials out of the connection string. Any password entries are passed through
 * EncryptedPasswordData before the dictionary is returned.
 */
using GaiaServiceController;
using Ralmevex.Valronia.Biz.Service.Action;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action
{

    /// <summary>
    /// get the installed web server and database configuration
    /// </summary>
    public class GetSystemConfigAction : Action
    {
        private readonly string configName;

        public GetSystemConfigAction(string configName)
        {
            this.configName = configName;
        }

        public override void DoExecute(Action act)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // InitConfig runs before any GetServiceConfig call in this method.
            GaiaServiceController.ServiceController.InitConfig();

            string useEWS = GaiaServiceController.ServiceController.GetServiceConfig("UseEWS");
            // Only "true", in any letter case, selects EWS; every other value falls to IIS.
            if (useEWS.ToLowerInvariant().Equals("true"))
            {
                dictionary.Add("Type", "EWS");
                dictionary.Add("Port", GaiaServiceController.ServiceController.GetServiceConfig("EWSPort"));
            }
            else
            {
                dictionary.Add("Type", "IIS");
                dictionary.Add("Port", GaiaServiceController.ServiceController.GetServiceConfig("IISPort"));
                 dictionary.Add("WebSite", GaiaServiceController.ServiceController.GetServiceConfig("IISSiteName"));
            }

            string Database = GaiaServiceController.ServiceController.GetServiceConfig("DBType");
            dictionary.Add("DatabaseType", Database);
            string connString = GaiaServiceController.ServiceController.GetServiceConfig("connectionString");
       
            if (Database.ToLowerInvariant().Equals("sqlserverce"))
            {
                dictionary.Add("Password", GaiaServiceController.ServiceController.GetServiceConfig("CePassword"));
                dictionary.Add("EncryptType", GaiaServiceController.ServiceController.GetServiceConfig("CeInvalidType"));
                dictionary.Add("FileName", Path.Combine(GaiaServiceController.ServiceController.GetServiceConfig("CePath"), GaiaServiceController.ServiceController.GetServiceConfig("CeFile")));
            }
            else
            {
                dictionary.Add("DatabaseName", GaiaServiceController.ServiceController.GetServiceConfig("dbName"));
                // The connection string is split on ';' and each segment is matched by substring.
                // Whatever follows the segment's first '=' is kept, so "Data Source=srv" yields
                // "srv".
                string[] connString_name = connString.Split(';');
                string local_Server = "";
                string userID = "";
                string password = "";
                foreach (string stringValue in connString_name)
                {
                    if (stringValue.Contains("Data Source="))
                    {
                        int j = stringValue.IndexOf("=");
                        local_Server = stringValue.Substring(j + 1);
                    }
                    // Matching is case-sensitive, so a segment spelled differently leaves its
                    // value empty.
                    if (stringValue.Contains("uid="))
                    {
                        int j = stringValue.IndexOf("=");
                        userID = stringValue.Substring(j + 1);
                    }
                    if (stringValue.Contains("password="))
                    {
                        int j = stringValue.IndexOf("=");
                        password = stringValue.Substring(j + 1);
                    }
                }
                dictionary.Add("ServerName", local_Server);
                // "Integrated Security=True", matched case-sensitively, selects windows
                // authentication and leaves out the user name and password entries.
                if (connString.Contains("Integrated Security=True"))
                {
                    dictionary.Add("AuthenticationType", "windows");
                }
                else
                {
                    dictionary.Add("AuthenticationType", "SqlServer");
                    dictionary.Add("UserName", userID);
                    dictionary.Add("UserPassword", password);
                }
            }

            // Each password key exists only on the branch that added it: UserPassword for SQL
            // Server authentication, Password for CE.
            if (dictionary.ContainsKey("UserPassword"))
            {
                dictionary["UserPassword"] = EncryptedPasswordData(dictionary["UserPassword"]);
            }
            if (dictionary.ContainsKey("Password"))
            {
                dictionary["Password"] = EncryptedPasswordData(dictionary["Password"]);
            }

            act.SetResult(dictionary);
        }



    }
}
