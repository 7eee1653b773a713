// Stand-in for the gateway (Nucleus_GateWay): the client side of the server replacement (ServerCore).
// The gateway's connection to the server (the one SERVER_URL names): parameterised SQL, schema tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ServerCore;

namespace Nucleus_GateWay.Network
{
    /// <summary>Database access for the gateway classes: the server that the session's SERVER_URL names.</summary>
    internal static class GatewayDb
    {
        internal const string DefaultUrl = "local://Server";

        internal static AppServer Srv(Shared.Tools oTools)
        {
            string sUrl = oTools == null ? null : oTools.ServerURL;
            return AppServer.Connect(string.IsNullOrEmpty(sUrl) ? DefaultUrl : sUrl);
        }

        internal static DataTable Query(Shared.Tools oTools, string sSql, params object[] aValues) { return Srv(oTools).Query(sSql, aValues); }
        internal static int Execute(Shared.Tools oTools, string sSql, params object[] aValues) { return Srv(oTools).Execute(sSql, aValues); }
        internal static object Scalar(Shared.Tools oTools, string sSql, params object[] aValues) { return Srv(oTools).Scalar(sSql, aValues); }

        internal static int ToInt(object o) { int i; return o == null || o == DBNull.Value || !int.TryParse(o.ToString(), out i) ? -1 : i; }
        internal static string Str(object o) { return o == null || o == DBNull.Value ? string.Empty : o.ToString(); }

        /// <summary>The server's clock as the program's SQL sees it.</summary>
        internal static DateTime Now() { return DateTime.Now; }

        /// <summary>Next value of a counter column of SYS_COUNTERS (read, then advanced by one).</summary>
        internal static int NextId(Shared.Tools oTools, string sColumn)
        {
            int iId = ToInt(Scalar(oTools, "SELECT " + sColumn + " FROM SYS_COUNTERS"));
            if (iId < 1) iId = 1;
            Execute(oTools, "UPDATE SYS_COUNTERS SET " + sColumn + " = @p0", iId + 1);
            return iId;
        }

        /// <summary>The columns a table has in the database.</summary>
        internal static HashSet<string> Columns(Shared.Tools oTools, string sTable)
        {
            var h = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn oCol in Query(oTools, "SELECT * FROM " + sTable + " LIMIT 0").Columns) h.Add(oCol.ColumnName);
            return h;
        }

        /// <summary>Inserts the values whose columns the table has (the rest are not kept by this database).</summary>
        internal static int Insert(Shared.Tools oTools, string sTable, IDictionary<string, object> dValues)
        {
            var h = Columns(oTools, sTable);
            var l = dValues.Where(kv => h.Contains(kv.Key)).ToList();
            return Execute(oTools, "INSERT INTO " + sTable + " (" + string.Join(", ", l.Select(kv => kv.Key)) + ") VALUES (" +
                string.Join(", ", l.Select((kv, i) => "@p" + i)) + ")", l.Select(kv => kv.Value ?? DBNull.Value).ToArray());
        }

        /// <summary>Sets the values whose columns the table has, on the rows where sKey = oKey.</summary>
        internal static int Update(Shared.Tools oTools, string sTable, IDictionary<string, object> dValues, string sKey, object oKey)
        {
            var h = Columns(oTools, sTable);
            var l = dValues.Where(kv => h.Contains(kv.Key)).ToList();
            if (l.Count == 0) return 0;
            var a = l.Select(kv => kv.Value ?? DBNull.Value).ToList(); a.Add(oKey);
            return Execute(oTools, "UPDATE " + sTable + " SET " + string.Join(", ", l.Select((kv, i) => kv.Key + " = @p" + i)) + " WHERE " + sKey + " = @p" + l.Count, a.ToArray());
        }

        /// <summary>A schema DataSet: each table given as "NAME:COL,COL:type,..." (type i=int, d=DateTime, default string).</summary>
        internal static DataSet Schema(params string[] aTables)
        {
            DataSet oDs = new DataSet();
            foreach (string sTable in aTables)
            {
                string[] a = sTable.Split(new[] { ':' }, 2);
                DataTable oDt = oDs.Tables.Add(a[0]);
                foreach (string sCol in a[1].Split(','))
                {
                    string[] c = sCol.Split('/');
                    Type t = c.Length < 2 ? typeof(string) : c[1] == "i" ? typeof(int) : c[1] == "d" ? typeof(DateTime) : typeof(object);
                    oDt.Columns.Add(c[0], t);
                }
            }
            return oDs;
        }

        /// <summary>A PROCESS_DETAILS table as the schema calls hand back results and errors.</summary>
        internal static DataTable ProcessDetails(DataSet oDs)
        {
            if (!oDs.Tables.Contains("PROCESS_DETAILS"))
            {
                DataTable oDt = oDs.Tables.Add("PROCESS_DETAILS");
                oDt.Columns.Add("PROCESS_ID", typeof(int)); oDt.Columns.Add("OBJECT_TYPE", typeof(int)); oDt.Columns.Add("OBJECT_ID", typeof(string));
                oDt.Columns.Add("ERROR_CODE", typeof(string)); oDt.Columns.Add("NUCLEUS_ERRORS_WARNINGS", typeof(string));
            }
            return oDs.Tables["PROCESS_DETAILS"];
        }
    }
}
