/*
 * Loads a text file of SQL and splits it into separate scripts. The constructor checks only that
 * the file exists. GetSqlScripts must be called before SqlScripts, which is null until then; that
 * method reads the whole file, splits it at matches of the SQL_SEPARATOR regex pattern, stores the
 * pieces and returns how many there are.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    internal class SqlFileAccessor
    {
        #region Fields
        FileInfo sqlFile;
        List<string> sqlScripts;
        #endregion Fields

        #region Constructors
        public SqlFileAccessor(string filePath)
        {
            sqlFile = new FileInfo(filePath);
            if (!sqlFile.Exists)
            {
                throw new GaiaException("File not exists",
                            GaiaError.SYSTEM_INFO_ERROR,
                            GaiaLevel.SYSTEM_LEVEL_HIGH);
            }
        }
        #endregion Constructors

        #region Properties
        public List<string> SqlScripts
        {
            get { return sqlScripts; }
        }
        #endregion Properties

        // Open text.
        internal int GetSqlScripts()
        {
            // Open File
            StreamReader sr = sqlFile.OpenText();
            string buf = sr.ReadToEnd();
            sr.Close();

            // Regex.Split returns the whole text as one element when the pattern never matches,
            // and it keeps empty pieces, such as one after a trailing separator.
            string[] sqlStatements = Regex.Split(buf, Resources.SQL_SEPARATOR);
            sqlScripts = new List<string>();
            for (int i = 0; i < sqlStatements.Length; i++)
            {
                sqlScripts.Add(sqlStatements[i]);
            }

            return sqlScripts.Count;
        }
    }
}
