// Stand-in helper shared by the module stand-ins: the database and the vault of the server replacement
// (ServerCore.AppServer at the session's SERVER_URL), with the SQL values passed as parameters.
using System;
using System.Data;
using ServerCore;
using Shared;

namespace Modules
{
    internal static class Db
    {
        /// <summary>The session last used by a stand-in (for the few classes the program makes without a Tools).</summary>
        internal static Tools Last { get { return SrvDb.Session; } }
        internal static AppServer Srv(Tools oTools) { return SrvDb.Srv(oTools); }
        internal static DataTable Query(Tools oTools, string sSql, params object[] aValues) { return SrvDb.Query(oTools, sSql, aValues); }
        internal static int Execute(Tools oTools, string sSql, params object[] aValues) { return SrvDb.Execute(oTools, sSql, aValues); }
        internal static object Scalar(Tools oTools, string sSql, params object[] aValues) { return SrvDb.Scalar(oTools, sSql, aValues); }
        internal static int ScalarInt(Tools oTools, string sSql, params object[] aValues) { return SrvDb.ToInt(SrvDb.Scalar(oTools, sSql, aValues)); }

        /// <summary>The project (ORDER_MASTER) of the level or of the nearest level above it; -1 when none.</summary>
        internal static int ProjectOfLevel(Tools oTools, int iGenoKey)
        {
            int iOrderId = -1;
            while (iGenoKey > 0 && iOrderId <= 0)
            {
                iOrderId = ScalarInt(oTools, "SELECT ORDER_ID FROM ORDER_MASTER WHERE GENO_KEY = @p0", iGenoKey);
                iGenoKey = ScalarInt(oTools, "SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY = @p0", iGenoKey);
            }
            return iOrderId;
        }

        /// <summary>A DataSet holding the table (renamed "Table" when it has no name).</summary>
        internal static DataSet AsDataSet(DataTable dt)
        {
            var oDs = new DataSet();
            if (dt != null) { if (string.IsNullOrEmpty(dt.TableName)) dt.TableName = "Table"; oDs.Tables.Add(dt); }
            return oDs;
        }

        /// <summary>Logs an exception, hands its message back in rsErr and returns -1.</summary>
        internal static int Fail(Tools oTools, Exception ex, ref string rsErr, string sFunction, string sModule)
        {
            rsErr = ex.Message;
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sFunction, sModule, sModule); } catch { }
            return -1;
        }
    }
}
