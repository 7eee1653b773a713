// Stand-in for the application server: this replacement runs in the program's own process.
// It runs the T-SQL that the program sends on a SQLite database (Mono.Data.Sqlite) after rewriting
// what SQLite lacks, runs the procedures called with EXEC in C#, and keeps files in a vault folder.
// It knows nothing of the program's types.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ServerCore
{
    /// <summary>
    /// One server, found by its URL. SERVER_URL = "local://FOLDER": FOLDER (absolute, or relative to
    /// the program's folder) holds the database file (wrench.db) and the vault (Vault/). On first start
    /// the database is created from Database/schema.sql and Database/seed.sql beside the program.
    /// </summary>
    public sealed partial class AppServer
    {
        static readonly Dictionary<string, AppServer> oServers = new Dictionary<string, AppServer>(StringComparer.OrdinalIgnoreCase);
        readonly SqliteConnection oConn;
        readonly object oLock = new object();

        /// <summary>The server at this URL; one instance per URL in the process.</summary>
        public static AppServer Connect(string sServerUrl)
        {
            if (sServerUrl == null || !sServerUrl.Trim().StartsWith("local://", StringComparison.OrdinalIgnoreCase))
                throw new Exception("ServerCore: the server URL must have the form local://FOLDER, not '" + sServerUrl + "'.");
            string sFolder = sServerUrl.Trim().Substring(8).Replace('\\', '/').TrimEnd('/');
            sFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFolder.Length == 0 ? "." : sFolder));
            lock (oServers)
            {
                AppServer oServer;
                if (!oServers.TryGetValue(sFolder, out oServer)) oServers[sFolder] = oServer = new AppServer(sFolder);
                return oServer;
            }
        }

        AppServer(string sFolder)
        {
            DataFolder = sFolder;
            VaultFolder = Path.Combine(sFolder, "Vault");
            Directory.CreateDirectory(VaultFolder);
            string sDb = Path.Combine(sFolder, "wrench.db");
            bool bNew = !File.Exists(sDb);
            oConn = new SqliteConnection("Data Source=" + sDb + ";Version=3;");
            oConn.Open();
            if (bNew)
            {
                try
                {
                    string sDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
                    using (var oTx = oConn.BeginTransaction())
                    {
                        foreach (string sFile in new[] { "schema.sql", "seed.sql" })
                        {
                            string sText = File.ReadAllText(Path.Combine(sDir, sFile));
                            if (sText.Trim().Length > 0)
                                using (var oCmd = new SqliteCommand(sText, oConn, oTx)) oCmd.ExecuteNonQuery();
                        }
                        oTx.Commit();
                    }
                }
                catch (Exception oEx)
                {
                    oConn.Close();
                    File.Delete(sDb);
                    throw new Exception("ServerCore: could not create the database in " + sFolder + ": " + oEx.Message, oEx);
                }
            }
            // Columns declared TEXT everywhere they occur: '+' on them joins strings.
            var oTypes = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow oTable in RunText("SELECT name FROM sqlite_master WHERE type='table'", null).Rows)
                foreach (DataRow oCol in RunText("PRAGMA table_info(\"" + oTable[0] + "\")", null).Rows)
                {
                    bool bText = oCol["type"].ToString().StartsWith("TEXT", StringComparison.OrdinalIgnoreCase);
                    bool b;
                    oTypes[oCol["name"].ToString()] = oTypes.TryGetValue(oCol["name"].ToString(), out b) ? b && bText : bText;
                }
            SqlRewriter.IsTextColumn = s => { bool b; lock (oTypes) return oTypes.TryGetValue(s, out b) && b; };
        }

        /// <summary>The folder that holds the database and the vault.</summary>
        public string DataFolder { get; private set; }

        /// <summary>The vault's root folder.</summary>
        public string VaultFolder { get; private set; }

        /// <summary>
        /// Runs each SQL text (an optional "*," prefix is dropped) and returns one DataTable per entry,
        /// in order (Table, Table1, ...): the last result set the entry's batch produced, or an empty table.
        /// Throws an Exception with the database's message on failure.
        /// </summary>
        public DataSet GetData(string[] aSql)
        {
            var oDs = new DataSet();
            lock (oLock)
                foreach (string sSql in aSql)
                {
                    DataTable oDt = RunBatch(StripPrefix(sSql), null) ?? new DataTable();
                    oDt.TableName = oDs.Tables.Count == 0 ? "Table" : "Table" + oDs.Tables.Count;
                    oDs.Tables.Add(oDt);
                }
            return oDs;
        }

        /// <summary>Runs the texts in one transaction; returns the rows affected by each.</summary>
        public int[] Execute(string[] aSql)
        {
            var aRows = new int[aSql.Length];
            lock (oLock)
                using (var oTx = oConn.BeginTransaction())
                {
                    for (int i = 0; i < aSql.Length; i++)
                    {
                        iChanges = 0;
                        RunBatch(StripPrefix(aSql[i]), null);
                        aRows[i] = iChanges;
                    }
                    oTx.Commit();
                }
            return aRows;
        }

        /// <summary>Runs one SELECT with @p0, @p1, ... bound to the values given.</summary>
        public DataTable Query(string sSql, params object[] aValues)
        {
            lock (oLock) return RunBatch(sSql, aValues) ?? new DataTable();
        }

        /// <summary>Runs one statement with @p0, @p1, ... bound; returns the rows affected.</summary>
        public int Execute(string sSql, params object[] aValues)
        {
            lock (oLock)
            {
                iChanges = 0;
                RunBatch(sSql, aValues);
                return iChanges;
            }
        }

        /// <summary>The first column of the first row, or null.</summary>
        public object Scalar(string sSql, params object[] aValues)
        {
            DataTable oDt = Query(sSql, aValues);
            return oDt.Rows.Count == 0 || oDt.Columns.Count == 0 || oDt.Rows[0][0] == DBNull.Value ? null : oDt.Rows[0][0];
        }

        /// <summary>Copies a local file into the vault under this relative name (folders made as needed).</summary>
        public void PutFile(string sLocalPath, string sVaultName)
        {
            string sTarget = VaultPath(sVaultName);
            Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
            File.Copy(sLocalPath, sTarget, true);
        }

        /// <summary>Copies a vault file out to a local path; false when the vault has no such file.</summary>
        public bool GetFile(string sVaultName, string sLocalPath)
        {
            string sSource = VaultPath(sVaultName);
            if (!File.Exists(sSource)) return false;
            string sDir = Path.GetDirectoryName(Path.GetFullPath(sLocalPath));
            if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
            File.Copy(sSource, sLocalPath, true);
            return true;
        }

        string VaultPath(string sVaultName)
        {
            string sPath = Path.GetFullPath(Path.Combine(VaultFolder, (sVaultName ?? "").Replace('\\', '/').TrimStart('/')));
            if (!sPath.StartsWith(VaultFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                throw new Exception("ServerCore: '" + sVaultName + "' is not a file name inside the vault.");
            return sPath;
        }

        static string StripPrefix(string sSql)
        {
            sSql = sSql ?? "";
            string s = sSql.TrimStart();
            return s.StartsWith("*,") ? s.Substring(2) : sSql;
        }

        // ---- running ---------------------------------------------------------------------------

        int iChanges;

        /// <summary>Runs a T-SQL batch; returns the last result set (null when none).</summary>
        DataTable RunBatch(string sBatch, object[] aValues)
        {
            try
            {
                return RunList(SqlRewriter.Split(sBatch), aValues);
            }
            catch (Exception oEx)
            {
                string sText = sBatch.Trim();
                throw new Exception("ServerCore: " + oEx.Message + "\nSQL: " + (sText.Length > 4000 ? sText.Substring(0, 4000) + "..." : sText), oEx);
            }
        }

        DataTable RunList(List<SqlRewriter.Stmt> aStmts, object[] aValues)
        {
            DataTable oLast = null;
            foreach (var oStmt in aStmts)
            {
                DataTable oDt;
                if (oStmt.Condition != null)
                {
                    object o = RunText(SqlRewriter.Rewrite("SELECT CASE WHEN " + oStmt.Condition + " THEN 1 ELSE 0 END"), aValues).Rows[0][0];
                    oDt = RunList(System.Convert.ToInt32(o) == 1 ? oStmt.Then : oStmt.Else, aValues);
                }
                else if (oStmt.Then != null) oDt = RunList(oStmt.Then, aValues);
                else if (Regex.IsMatch(oStmt.Sql, @"^(EXEC(UTE)?\s|\w+_\w+\s+-?\d)", RegexOptions.IgnoreCase)) oDt = RunProcedure(oStmt.Sql, aValues);
                else if (Regex.IsMatch(oStmt.Sql, @"^SET\s+(NOCOUNT|ANSI_\w+|QUOTED_IDENTIFIER|ARITHABORT|DATEFORMAT)\b", RegexOptions.IgnoreCase)) oDt = null;
                else if (Regex.IsMatch(oStmt.Sql, @"^(SET|DECLARE)\s", RegexOptions.IgnoreCase)) throw new Exception("variables (DECLARE/SET @...) are not supported");
                else oDt = RunText(SqlRewriter.Rewrite(oStmt.Sql), aValues);
                if (oDt != null) oLast = oDt;
            }
            return oLast;
        }

        /// <summary>Runs SQLite SQL; returns its result set as a DataTable (null when it has no columns).</summary>
        DataTable RunText(string sSql, object[] aValues)
        {
            using (var oCmd = new SqliteCommand(sSql, oConn))
            {
                if (aValues != null)
                    for (int i = 0; i < aValues.Length; i++)
                        oCmd.Parameters.Add(new SqliteParameter("@p" + i, aValues[i] is DateTime ? ((DateTime)aValues[i]).ToString("yyyy-MM-dd HH:mm:ss") : aValues[i] ?? DBNull.Value));
                using (var oRd = oCmd.ExecuteReader())
                {
                    DataTable oDt = oRd.FieldCount > 0 ? ReadTable(oRd) : null;
                    while (oRd.NextResult()) if (oRd.FieldCount > 0) oDt = ReadTable(oRd);
                    if (oRd.RecordsAffected > 0) iChanges += oRd.RecordsAffected;
                    return oDt;
                }
            }
        }

        static readonly Regex IsoDate = new Regex(@"^\d{4}-\d\d-\d\d( \d\d:\d\d(:\d\d(\.\d+)?)?)?$");

        /// <summary>
        /// Reads the rows with SQL Server's types: integers as Int32 (Int64 only when too big), dates
        /// (DATETIME columns and ISO date texts) as DateTime, the rest as they come.
        /// </summary>
        static DataTable ReadTable(SqliteDataReader oRd)
        {
            int n = oRd.FieldCount;
            var aRows = new List<object[]>();
            var aDeclared = new string[n];
            for (int i = 0; i < n; i++) aDeclared[i] = (oRd.GetDataTypeName(i) ?? "").ToUpperInvariant();
            while (oRd.Read())
            {
                var a = new object[n];
                for (int i = 0; i < n; i++)
                {
                    object o;
                    try { o = oRd.GetValue(i); }
                    catch (FormatException) { o = oRd.GetString(i); }
                    a[i] = o;
                }
                aRows.Add(a);
            }
            var oDt = new DataTable();
            for (int i = 0; i < n; i++)
            {
                var aVals = aRows.Select(r => r[i]).Where(o => o != null && o != DBNull.Value).ToList();
                Type t;
                if (aVals.Count == 0)
                    t = aDeclared[i].StartsWith("INT") ? typeof(int) : aDeclared[i].StartsWith("DATE") ? typeof(DateTime) : aDeclared[i].StartsWith("REAL") ? typeof(double) : typeof(string);
                else if (aVals.All(o => o is long || o is int)) t = aVals.All(o => System.Convert.ToInt64(o) >= int.MinValue && System.Convert.ToInt64(o) <= int.MaxValue) ? typeof(int) : typeof(long);
                else if (aVals.All(o => o is long || o is int || o is double || o is decimal)) t = typeof(double);
                else if (aVals.All(o => o is DateTime || (o is string && IsoDate.IsMatch((string)o)))) t = typeof(DateTime);
                else if (aVals.All(o => o is byte[])) t = typeof(byte[]);
                else if (aVals.All(o => o is bool)) t = typeof(bool);
                else t = typeof(string);
                string sName = oRd.GetName(i);
                if (string.IsNullOrEmpty(sName)) sName = "Column" + (i + 1);
                string sUnique = sName;
                for (int k = 1; oDt.Columns.Contains(sUnique); k++) sUnique = sName + k;
                oDt.Columns.Add(sUnique, t);
            }
            foreach (var a in aRows)
            {
                for (int i = 0; i < n; i++)
                {
                    object o = a[i];
                    if (o == null || o == DBNull.Value) { a[i] = DBNull.Value; continue; }
                    Type t = oDt.Columns[i].DataType;
                    if (t == typeof(string)) a[i] = o is DateTime ? ((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss") : System.Convert.ToString(o, CultureInfo.InvariantCulture);
                    else if (t == typeof(DateTime) && o is string) a[i] = DateTime.Parse((string)o, CultureInfo.InvariantCulture);
                    else if (t != typeof(byte[])) a[i] = System.Convert.ChangeType(o, t, CultureInfo.InvariantCulture);
                }
                oDt.Rows.Add(a);
            }
            oDt.AcceptChanges();
            return oDt;
        }
    }
}
