using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Shared
{
    /// <summary>
    /// The data calls: the program's SQL goes to the server at ServerURL (ServerCore.AppServer),
    /// which runs it on its database. Each entry of a batch is one statement, prefixed "*,";
    /// the result tables come back in the same order (Table, Table1, ...).
    /// Return values: 1 on success; -1 with sErr set on failure.
    /// </summary>
    public partial class Tools
    {
        #region Server
        ServerCore.AppServer oServer;

        /// <summary>The server at ServerURL (connected on first use).</summary>
        internal ServerCore.AppServer Server
        {
            get
            {
                if (oServer == null)
                {
                    if (ServerURL == null || ServerURL.Trim().Length == 0) throw new Exception("The server URL is not set.");
                    oServer = ServerCore.AppServer.Connect(ServerURL.Trim());
                    WMsg.MsgManager.oServer = oServer;
                }
                return oServer;
            }
        }
        #endregion

        #region SQL calls
        /// <summary>
        /// Makes a value safe to put between quotes in the program's SQL: each single quote is doubled.
        /// </summary>
        public string CompileSQL(string sValue)
        {
            if (sValue == null)
                return string.Empty;
            return sValue.Replace("'", "''");
        }

        /// <summary>Each entry prefixed "*," (an empty entry stays, so that the results keep their positions).</summary>
        static string[] Prefixed(IEnumerable<string> aSql)
        {
            List<string> lstSql = new List<string>();
            foreach (string sEntry in aSql)
            {
                string sTrimmed = (sEntry ?? string.Empty).TrimStart();
                lstSql.Add(sTrimmed.StartsWith("*,") ? sTrimmed : "*," + sTrimmed);
            }
            return lstSql.ToArray();
        }

        /// <summary>A failed call: rsErr gets the message, the lights turn red and the error is logged with its SQL; returns -1.</summary>
        int Failed(Exception ex, string sSql, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            RaiseLights(LightsMode.Red);
            ErrorLog(ex.ToString() + "\r\n" + sSql, ex.Message, sMethod, "Tools", "Shared");
            return -1;
        }

        /// <summary>Runs the SELECTs of the batch; roDs gets one table per entry, in order.</summary>
        public int GetData(int iMode, string[] aSql, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (aSql == null || aSql.Length == 0) throw new Exception("No SQL was given.");
                roDs = Server.GetData(Prefixed(aSql));
                RaiseLights(LightsMode.Green);
                return 1;
            }
            catch (Exception ex)
            {
                return Failed(ex, aSql == null ? "" : string.Join("\r\n", aSql), "GetData", ref rsErr);
            }
        }

        /// <summary>One SELECT; roDs gets its table.</summary>
        public int GetData(int iMode, string sSql, ref DataSet roDs, ref string rsErr)
        {
            return GetData(iMode, new string[] { sSql }, ref roDs, ref rsErr);
        }

        /// <summary>One SELECT with @p0, @p1, ... bound to aValues, in order; roDs gets its table.</summary>
        public int GetData(int iMode, string sSql, object[] aValues, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs.Tables.Add(Server.Query(sSql, aValues ?? new object[0]));
                roDs = oDs;
                RaiseLights(LightsMode.Green);
                return 1;
            }
            catch (Exception ex)
            {
                return Failed(ex, sSql, "GetData", ref rsErr);
            }
        }

        /// <summary>
        /// Runs the statements of the batch in one transaction; raResult gets the number of rows each
        /// one changed.
        /// </summary>
        public int ExecuteSQL(int iMode, string[] aSql, ref string[] raResult, ref string rsErr)
        {
            try
            {
                if (aSql == null || aSql.Length == 0) throw new Exception("No SQL was given.");
                int[] aRows = Server.Execute(Prefixed(aSql));
                raResult = new string[aRows.Length];
                for (int iCount = 0; iCount < aRows.Length; iCount++)
                {
                    raResult[iCount] = aRows[iCount].ToString();
                }
                RaiseLights(LightsMode.Green);
                return 1;
            }
            catch (Exception ex)
            {
                return Failed(ex, aSql == null ? "" : string.Join("\r\n", aSql), "ExecuteSQL", ref rsErr);
            }
        }

        /// <summary>One statement; rsResult gets the number of rows it changed.</summary>
        public int ExecuteSQL(int iMode, string sSql, ref string rsResult, ref string rsErr)
        {
            string[] aResult = null;
            int iRet = ExecuteSQL(iMode, new string[] { sSql }, ref aResult, ref rsErr);
            if (iRet == 1) rsResult = aResult[0];
            return iRet;
        }

        /// <summary>One statement with @p0, @p1, ... bound to aValues, in order; rsResult gets the number of rows it changed.</summary>
        public int ExecuteSQL(int iMode, string sSql, object[] aValues, ref string rsResult, ref string rsErr)
        {
            try
            {
                rsResult = Server.Execute(sSql, aValues ?? new object[0]).ToString();
                RaiseLights(LightsMode.Green);
                return 1;
            }
            catch (Exception ex)
            {
                return Failed(ex, sSql, "ExecuteSQL", ref rsErr);
            }
        }

        /// <summary>One statement; raResult gets the number of rows it changed.</summary>
        public int ExecuteSQL(int iMode, string sSql, ref string[] raResult, ref string rsErr)
        {
            return ExecuteSQL(iMode, new string[] { sSql }, ref raResult, ref rsErr);
        }
        #endregion

        #region Field values and ids
        /// <summary>The first column of the first row of a SELECT ("" when no row). Returns 1, or -1 with rsErr.</summary>
        public int GetFieldValue(string sSql, ref string rsValue, ref string rsErr)
        {
            DataSet oDs = null;
            if (GetData(Native, sSql, ref oDs, ref rsErr) != 1) return -1;
            rsValue = oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 ? oDs.Tables[0].Rows[0][0].ToString() : string.Empty;
            return 1;
        }

        /// <summary>
        /// The value of one column of a table (sWhere: an optional condition, without WHERE).
        /// rsValue is "" when no row matches.
        /// </summary>
        public int GetFieldValue(string sField, string sTable, string sWhere, ref string rsValue, ref string rsErr)
        {
            try
            {
                return GetFieldValue("SELECT " + Identifier(sField) + " FROM " + Identifier(sTable) + (sWhere != null && sWhere.Trim().Length > 0 ? " WHERE " + sWhere : string.Empty), ref rsValue, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>As above, as an integer: -1 when no row matches or the value is empty.</summary>
        public int GetFieldValue(string sField, string sTable, string sWhere, ref int riValue, ref string rsErr)
        {
            string sValue = string.Empty;
            int iRet = GetFieldValue(sField, sTable, sWhere, ref sValue, ref rsErr);
            riValue = iRet == 1 && sValue.Trim().Length > 0 ? ConvertToInt(sValue) : -1;
            return iRet;
        }

        /// <summary>
        /// The next id kept in a counter column (e.g. SYS_COUNTERS.NEXT_PF_ARC_CACHE_ID): riNextID gets
        /// the stored value (1 when empty) and the column is moved on by one.
        /// </summary>
        public int GetNextID(string sField, string sTable, ref int riNextID, ref string rsErr)
        {
            try
            {
                string sCol = Identifier(sField), sTab = Identifier(sTable);
                lock (typeof(Tools))
                {
                    object oValue = Server.Scalar("SELECT " + sCol + " FROM " + sTab);
                    int iNext = oValue == null || oValue == DBNull.Value ? 1 : Math.Max(1, Convert.ToInt32(oValue));
                    if (oValue == null)
                        Server.Execute("INSERT INTO " + sTab + " (" + sCol + ") VALUES (@p0)", iNext + 1);
                    else
                        Server.Execute("UPDATE " + sTab + " SET " + sCol + " = @p0", iNext + 1);
                    riNextID = iNext;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>The server's date and time, "yyyy-MM-dd HH:mm:ss". Returns 1, or -1 with rsErr when the server cannot be reached.</summary>
        public int GetDate(ref string rsDate, ref string rsErr)
        {
            DataSet oDs = null;
            if (GetData(Native, "*,SELECT GETDATE() AS SERVER_DATE", ref oDs, ref rsErr) != 1) return -1;
            object oValue = oDs.Tables[0].Rows.Count > 0 ? oDs.Tables[0].Rows[0][0] : null;
            DateTime dtServerDate;
            if (oValue is DateTime) dtServerDate = (DateTime)oValue;
            else if (oValue == null || !DateTime.TryParse(oValue.ToString(), out dtServerDate)) dtServerDate = DateTime.Now;
            rsDate = dtServerDate.ToString("yyyy-MM-dd HH:mm:ss");
            return 1;
        }

        static string Identifier(string sName)
        {
            if (sName == null || !Regex.IsMatch(sName.Trim(), @"^[A-Za-z_][A-Za-z0-9_]*$")) throw new ArgumentException("Not a column or table name: " + sName);
            return sName.Trim();
        }

        /// <summary>
        /// The id of an object from its number; iObjectType is an Enumerators.eObjectTypeID value.
        /// riObjectID stays -1 and rsErr says why when no object has that number.
        /// </summary>
        public int GetObjectIDFromObjectNo(string sObjectNo, int iObjectType, ref int riObjectID, ref string rsErr)
        {
            string sSql;
            switch ((Enumerators.eObjectTypeID)iObjectType)
            {
                case Enumerators.eObjectTypeID.OTSO:
                    sSql = "SELECT ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO = @p0";
                    break;
                case Enumerators.eObjectTypeID.WBS:
                    sSql = "SELECT TASK_ID FROM WBS_DETAILS WHERE TASK_NAME = @p0";
                    break;
                case Enumerators.eObjectTypeID.CR:
                    sSql = "SELECT CR_ID FROM CR_MST WHERE CR_REF_NO = @p0";
                    break;
                case Enumerators.eObjectTypeID.DCN:
                    sSql = "SELECT DCN_ID FROM DCN_MST WHERE DCN_REF_NO = @p0";
                    break;
                case Enumerators.eObjectTypeID.BOM:
                    sSql = "SELECT BOM_ID FROM BOM_HDR WHERE BOM_NO = @p0";
                    break;
                case Enumerators.eObjectTypeID.Document:
                    sSql = "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = @p0";
                    break;
                case Enumerators.eObjectTypeID.PART:
                    sSql = "SELECT PART_ID FROM PART_MASTER WHERE PART_NO = @p0";
                    break;
                default:
                    rsErr = "Unknown object type " + iObjectType;
                    return -1;
            }
            try
            {
                object oValue = Server.Scalar(sSql, sObjectNo == null ? string.Empty : sObjectNo.Trim());
                riObjectID = oValue == null || oValue == DBNull.Value ? -1 : Convert.ToInt32(oValue);
                if (riObjectID < 0)
                {
                    rsErr = "No object has the number " + sObjectNo;
                    return 0;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
        #endregion

        #region Custom properties
        /// <summary>The table that holds the custom property values of an object type.</summary>
        public string GetCustomObjectTableName(int iObjectType, bool bWithOwner)
        {
            string sTable;
            switch ((Enumerators.Objects)iObjectType)
            {
                case Enumerators.Objects.Document:
                    sTable = "CUSTOM_DOC_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.Task:
                    sTable = "CUSTOM_TASK_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.Part:
                    sTable = "CUSTOM_PART_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.Project:
                    sTable = "CUSTOM_PROJECT_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.ChangeRequest:
                    sTable = "CUSTOM_CHANGE_REQUEST_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.ChangeNote:
                    sTable = "CUSTOM_CHANGE_NOTE_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.BOM:
                    sTable = "CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS";
                    break;
                case Enumerators.Objects.Transmittal:
                    sTable = "CUSTOM_TRANSMITTAL_CHAR_DETAILS";
                    break;
                default:
                    sTable = "CUSTOM_OBJECT_CHAR_DETAILS";
                    break;
            }
            return bWithOwner ? "dbo." + sTable : sTable;
        }

        /// <summary>
        /// The custom properties that hold numbers (DATA_TYPE Number or Decimal) and are not
        /// multiple-choice lists (LOV_TYPE Multiple): CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, DECIMAL_SIZE.
        /// </summary>
        public int GetCustomNumericValueWithoutMultipleLOV(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oDt = Server.Query("SELECT CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, DECIMAL_SIZE FROM CUSTOM_CHAR_MSTR WHERE DATA_TYPE IN (@p0, @p1) AND COALESCE(LOV_TYPE, 0) <> @p2",
                    (int)Enumerators.DataType.Number, (int)Enumerators.DataType.Decimal, LOV_TYPE_MULTIPLE);
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        const int LOV_TYPE_MULTIPLE = 2;

        /// <summary>The share type that new comments on a document get (CONFIG_DOC.DEFAULT_COMMENT_SHARE_TYPE, 0 when unset).</summary>
        public int GetDefaultCommentShareType(int iDocID)
        {
            try
            {
                object oValue = Server.Scalar("SELECT DEFAULT_COMMENT_SHARE_TYPE FROM CONFIG_DOC");
                return oValue == null || oValue == DBNull.Value ? 0 : Convert.ToInt32(oValue);
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "GetDefaultCommentShareType", "Tools", "Shared");
                return 0;
            }
        }
        #endregion
    }
}
