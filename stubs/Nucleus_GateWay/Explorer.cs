// Stand-in for the gateway (Nucleus_GateWay): the explorer's object lists, built on the server replacement's
// database. Each object type has one base query whose columns are the explorer grid's names (ITEM_ID, ITEM_NO,
// ITEM_DESCR, OBJECT, LEVEL_NUMBER, SHORTCUT, OBJECT_KEY, COUT_STATUS, LAST_EDITED_ON and the type's own columns);
// the caller's field list, filter and rule conditions apply to it as a derived table.
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay.Network;
using System.Linq;
using System.Text.RegularExpressions;
using Obj = Shared.Enumerators.Objects;

namespace Nucleus.Model
{
    internal static class Explorer
    {
        const string ObjectRowColumns = ",'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY";

        /// <summary>The base query of an object type (an Enumerators.Objects number); null for a type without a list.</summary>
        internal static string Base(int iType)
        {
            if (iType == (int)Obj.Document)
                return "SELECT DI.*, DI.IDOC_ID AS ITEM_ID, DI.DOC_NO AS ITEM_NO, IFNULL(DI.DOC_DESCRIPTION,'') AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns +
                    ", '' AS DETAILS, '' AS DOC_VIEW, FI.ORIGINAL_F_NAME, FI.VAULT_PATH, FI.SERVER_ID, FI.IS_ENCRYPTED, FI.TN_STATUS, FI.TN_FILE_PATH, FI.COUT_BY, FI.COUT_ON," +
                    " LOWER(FI.FILE_TYPE) AS FILE_TYPE, CASE WHEN FI.COUT_BY IS NULL OR FI.COUT_BY = '' THEN 'IN' ELSE 'OUT' END AS COUT_STATUS," +
                    " UPPER(CASE IFNULL(FI.COUT_BY,'') WHEN '' THEN (CASE IFNULL(FI.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE FI.FILE_TYPE END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS," +
                    " G.GENEALOGY_STRING, OM.ORDER_NO, OM.ORDER_DESCRIPTION AS ORDER_NAME, IFNULL(OM.ORDER_SHORT_DESCRIPTION,'') AS ORDER_DESC, G1.GENEALOGY_STRING AS PROJECT_GENEALOGY," +
                    " (SELECT NULLIF(COUNT(*), 0) FROM DOC_REF_DOC DRD WHERE DRD.IDOC_ID = DI.IDOC_ID AND DRD.DOC_INT_REV_NO = DI.INT_REV_NO) AS REFERRED_DOC_COUNT," +
                    " CASE WHEN IFNULL(DI.ASSOCIATION_STATUS,0) > 0 OR EXISTS (SELECT 1 FROM DOC_REF_DOC DRD WHERE DRD.IDOC_ID = DI.IDOC_ID AND DRD.DOC_INT_REV_NO = DI.INT_REV_NO) THEN 1 ELSE 0 END AS ATTACHMENTS, 0 AS ADDED_BY_USER" +
                    " FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID LEFT JOIN GENEALOGY G ON G.GENO_KEY = DI.GENO_KEY" +
                    " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID LEFT JOIN GENEALOGY G1 ON G1.GENO_KEY = OM.GENO_KEY WHERE IFNULL(DI.IS_DEPENDENT,0) = 0";
            if (iType == (int)Obj.Task)
                return "SELECT WD.*, WD.TASK_ID AS ITEM_ID, WD.TASK_NAME AS ITEM_NO, OM.ORDER_NO AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " OM.ORDER_ID, OM.ORDER_DESCRIPTION AS ORDER_DESC, OM.ORDER_NO AS WBS_REF_NO, WH.WBS_NAME, WH.STATUS AS WBS_STATUS, G2.GENEALOGY_STRING AS TASK_GENEALOGY," +
                    " G3.GENEALOGY_STRING AS DOC_GENEALOGY, G4.GENEALOGY_STRING AS PART_GENEALOGY, WD.STATUS AS TASK_STATUS" +
                    " FROM WBS_HEADER WH INNER JOIN WBS_DETAILS WD ON WH.WBS_ID = WD.WBS_ID LEFT JOIN ORDER_MASTER OM ON WH.ORDER_ID = OM.ORDER_ID" +
                    " LEFT JOIN GENEALOGY G2 ON G2.GENO_KEY = WD.GENO_KEY LEFT JOIN GENEALOGY G3 ON G3.GENO_KEY = WD.DOC_GENO_KEY LEFT JOIN GENEALOGY G4 ON G4.GENO_KEY = WD.PART_GENO_KEY";
            if (iType == (int)Obj.Part)
                return "SELECT PM.*, PM.PART_ID AS ITEM_ID, PM.PART_NO AS ITEM_NO, PM.PART_DESC AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " G.GENEALOGY_STRING FROM PART_MASTER PM LEFT JOIN GENEALOGY G ON G.GENO_KEY = PM.GENO_KEY";
            if (iType == (int)Obj.ChangeRequest)
                return "SELECT CR.*, CR.CR_ID AS ITEM_ID, CR.CR_REF_NO AS ITEM_NO, '' AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " CASE CR.STATUS WHEN 0 THEN 'Open' WHEN 1 THEN 'Forwarded' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' WHEN 4 THEN 'Submitted' WHEN 5 THEN 'Closed' ELSE 'Unknown' END AS CR_STATUS" +
                    " FROM CR_MST CR";
            if (iType == (int)Obj.ChangeNote)
                return "SELECT CN.*, CN.DCN_ID AS ITEM_ID, CN.DCN_REF_NO AS ITEM_NO, '' AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " CASE CN.STATUS WHEN 0 THEN 'Open' WHEN 1 THEN 'Work In Progress' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' ELSE 'Unknown' END AS CN_STATUS, CR.CR_REF_NO" +
                    " FROM DCN_MST CN LEFT JOIN CR_MST CR ON CN.CR_ID = CR.CR_ID";
            if (iType == (int)Obj.Project)
                return "SELECT OM.*, OM.ORDER_ID AS ITEM_ID, OM.ORDER_NO AS ITEM_NO, OM.ORDER_DESCRIPTION AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " OM.LAST_EDITED_ON AS LAST_MODIFIED, CU.NAME AS CUSTOEMR_NAME, G1.GENEALOGY_STRING AS PROJECT_GENEALOGY," +
                    " CASE OM.PROJECT_ENQUIRY WHEN 0 THEN 'Project' ELSE 'Enquiry' END AS PROJECT_ENQUIRY_DESC" +
                    " FROM ORDER_MASTER OM LEFT JOIN CUSTOMER_MSTR CU ON OM.CUSTOMER = CU.CUSTOMER_CODE LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY = G1.GENO_KEY";
            if (iType == (int)Obj.WBS)
                return "SELECT WBS.*, WBS.WBS_ID AS ITEM_ID, OM.ORDER_NO AS ITEM_NO, WBS.WBS_NAME AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " WBS.LAST_EDITED_ON AS LAST_MODIFIED, G1.GENEALOGY_STRING AS PROJECT_GENEALOGY, OM.ORDER_NO AS PROJECT_ID, OM.ORDER_DESCRIPTION AS ORDER_DESC," +
                    " OM.PROJECT_MANAGER, WBS.WBS_REVNO AS ISSUE_LEVEL, OM.START_DATE" +
                    " FROM WBS_HEADER WBS LEFT JOIN ORDER_MASTER OM ON WBS.ORDER_ID = OM.ORDER_ID LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY = G1.GENO_KEY";
            if (iType == (int)Obj.BOM)
                return "SELECT BH.*, BH.BOM_ID AS ITEM_ID, PM.PART_NO AS ITEM_NO, PM.PART_DESC AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " PM.PART_NO, PM.PART_DESC FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID";
            if (iType == (int)Obj.Transmittal)
                return "SELECT TM.*, TM.TRANS_ID AS ITEM_ID, TM.TRANS_REF_NO AS ITEM_NO, OM.ORDER_NO AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " CASE TM.TRANS_STATUS WHEN 0 THEN 'Not Released' WHEN 1 THEN 'Released' WHEN 2 THEN 'Acknowledged' WHEN 3 THEN 'Deleted' END AS STATUS" +
                    " FROM TRANSMITTAL_MST TM LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = TM.PROJECT_ID";
            if (iType == (int)Obj.FactoryOrder)
                return "SELECT FO.*, FO.FO_ID AS ITEM_ID, FO.FO_NO AS ITEM_NO, OM.ORDER_NO AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " FO.CREATED_ON AS LAST_EDITED_ON FROM FO_HDR FO LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = FO.ORDER_ID";
            if (iType == (int)Obj.CBS)
                return "SELECT CBS.*, CBS.CBS_ID AS ITEM_ID, CBS.CBS_REF_NO AS ITEM_NO, CBS.CBS_NAME AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS FROM CBS_HEADER CBS";
            if (iType == (int)Obj.ReportView)
                return "SELECT RCV.*, RCV.VIEW_ID AS ITEM_ID, RCV.VIEW_NAME AS ITEM_NO, RCV.VIEW_DES AS ITEM_DESCR, " + iType + " AS OBJECT" + ObjectRowColumns + ", '' AS COUT_STATUS," +
                    " RCV.LAST_EDITED_ON AS LAST_MODIFIED FROM REPORT_CONFIG_VIEW RCV";
            return null;
        }

        /// <summary>
        /// What a level of the tree lists: a level whose GENEALOGY.OBJECT is a module with a list lists that module's objects
        /// (all of them at the module's top level, PARENT_GENO_KEY 1, else those whose GENO_KEY is the level); any other level
        /// lists its documents (DOC_INFO.GENO_KEY).
        /// </summary>
        internal static int LevelType(Shared.Tools oTools, int iGenoKey, out bool bAll)
        {
            DataTable oDt = GatewayDb.Query(oTools, "SELECT OBJECT, PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY = @p0", iGenoKey);
            int iObject = oDt.Rows.Count == 0 ? -1 : GatewayDb.ToInt(oDt.Rows[0][0]);
            bAll = false;
            if (iObject == (int)Obj.Document || Base(iObject) == null) return (int)Obj.Document;
            bAll = GatewayDb.ToInt(oDt.Rows[0][1]) <= 1 || !GatewayDb.Query(oTools, "SELECT * FROM (" + Base(iObject) + ") T LIMIT 0").Columns.Contains("GENO_KEY");
            return iObject;
        }

        /// <summary>
        /// The select list: the caller's fields (each "expression AS NAME" or a plain NAME; plain names the base lacks come back
        /// empty), always with ITEM_ID, ITEM_NO and OBJECT.
        /// </summary>
        internal static List<string> Fields(Shared.Tools oTools, string sBase, string sFieldList)
        {
            var lFields = new List<string>();
            if (string.IsNullOrWhiteSpace(sFieldList)) { lFields.Add("T.*"); return lFields; }
            DataTable oDt = GatewayDb.Query(oTools, "SELECT * FROM (" + sBase + ") T LIMIT 0");
            var lNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string sRaw in SplitFields(sFieldList))
            {
                string s = sRaw.Trim(), sName = s.Trim('[', ']');
                if (s.Length == 0) continue;
                if (Regex.IsMatch(sName, @"^\w+$"))
                {
                    if (lNames.Add(sName)) lFields.Add(oDt.Columns.Contains(sName) ? "T.[" + sName + "]" : "NULL AS [" + sName + "]");
                }
                else if (lNames.Add(Alias(s) ?? s)) lFields.Add(s);
            }
            foreach (string sKey in new[] { "ITEM_ID", "ITEM_NO", "OBJECT" })
                if (lNames.Add(sKey)) lFields.Add("T." + sKey);
            return lFields;
        }

        static string Alias(string sField)
        {
            Match m = Regex.Match(sField, @"(?:\bAS\s+|\)\s*|^[\w.\[\]]+\s+)\[?(\w+)\]?\s*$", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>Splits a field list at the commas outside brackets.</summary>
        static IEnumerable<string> SplitFields(string s)
        {
            int iDepth = 0, iStart = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') iDepth++;
                else if (s[i] == ')') iDepth--;
                else if (s[i] == ',' && iDepth == 0) { yield return s.Substring(iStart, i - iStart); iStart = i + 1; }
            }
            yield return s.Substring(iStart);
        }

        /// <summary>A rule or filter condition with the live tags (the logged-in user) filled in.</summary>
        internal static string Condition(Shared.Tools oTools, string sCondition)
        {
            if (string.IsNullOrWhiteSpace(sCondition)) return string.Empty;
            return Regex.Replace(sCondition, "_#WRENCH_TAG_START#_(\\w+)_#WRENCH_TAG_END#_",
                m => "N'" + (oTools == null ? string.Empty : (oTools.LoginName ?? string.Empty).Replace("'", "''")) + "'");
        }

        /// <summary>
        /// Runs one page of a list: Tables[0] the rows (with ROWNUM), Tables[1] TOTAL_COUNT when asked.
        /// iPage 1 upward with iRowCount rows a page; iPage below 1 means the first iRowCount rows; iRowCount below 1 means all.
        /// </summary>
        internal static DataSet Run(Shared.Tools oTools, string sBase, string sWhere, object[] aValues, string sFieldList, int iRowCount, int iPage, bool bCount)
        {
            string sFrom = " FROM (" + sBase + ") T" + (string.IsNullOrEmpty(sWhere) ? string.Empty : " WHERE " + sWhere);
            int iOffset = iRowCount > 0 && iPage > 1 ? (iPage - 1) * iRowCount : 0;
            List<string> lFields = Fields(oTools, sBase, sFieldList);
            DataTable oDt = null;
            while (oDt == null)
            {
                try { oDt = GatewayDb.Query(oTools, "SELECT " + string.Join(", ", lFields) + sFrom + " ORDER BY T.ITEM_ID DESC" + (iRowCount > 0 ? " LIMIT " + iRowCount + " OFFSET " + iOffset : string.Empty), aValues).Copy(); }
                catch (Exception ex)
                {
                    // A field expression on a column the database lacks comes back empty under its name.
                    Match m = Regex.Match(ex.Message, @"no such column: (?:\w+\.)?(\w+)");
                    int i = m.Success ? lFields.FindIndex(f => !f.StartsWith("T.") && !f.StartsWith("NULL AS [") && Alias(f) != null && Regex.IsMatch(f, @"\b" + m.Groups[1].Value + @"\b", RegexOptions.IgnoreCase)) : -1;
                    if (i < 0) throw;
                    lFields[i] = "NULL AS [" + Alias(lFields[i]) + "]";
                }
            }
            DataSet oDs = new DataSet();
            oDt.TableName = "Table";
            if (!oDt.Columns.Contains("ROWNUM")) oDt.Columns.Add("ROWNUM", typeof(int));
            for (int i = 0; i < oDt.Rows.Count; i++) oDt.Rows[i]["ROWNUM"] = iOffset + i + 1;
            oDs.Tables.Add(oDt);
            if (bCount)
            {
                DataTable oDtCount = GatewayDb.Query(oTools, "SELECT COUNT(*) AS TOTAL_COUNT" + sFrom, aValues).Copy();
                oDtCount.TableName = "Table1";
                oDs.Tables.Add(oDtCount);
            }
            oDs.AcceptChanges();
            return oDs;
        }
    }
}
