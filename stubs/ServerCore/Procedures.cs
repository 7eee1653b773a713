// Stand-in for the application server's stored procedures: the ones the program calls with EXEC,
// written in C# on the SQLite database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace ServerCore
{
    public sealed partial class AppServer
    {
        /// <summary>Runs "EXEC NAME arg, arg, ..." (numbers, quoted texts or @p0, @p1, ... bound to aValues; EXEC may be left out, as T-SQL allows first in a batch).</summary>
        DataTable RunProcedure(string sExec, object[] aValues)
        {
            var m = Regex.Match(sExec, @"^(?:EXEC(?:UTE)?\s+)?(?:[\[""]?dbo[\]""]?\.)?[\[""]?(\w+)[\]""]?\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string sName = m.Groups[1].Value.ToUpperInvariant();
            var aArgs = Regex.Matches(m.Groups[2].Value, @"N?'((?:[^']|'')*)'|@p(\d+)\b|[^,\s]+").Cast<Match>()
                .Select(a => a.Groups[1].Success ? a.Groups[1].Value.Replace("''", "'") : a.Groups[2].Success ? System.Convert.ToString(aValues[int.Parse(a.Groups[2].Value)]) : a.Value).ToList();
            switch (sName)
            {
                case "COPY_PASTE_GEN_WITH_SUB_FOLDERS":
                    CopyLevels(ToInt(aArgs, 0), ToInt(aArgs, 1));
                    return null;
                case "UPDATE_OBJ_GENO_STR":
                    UpdateGenoStrings(ToInt(aArgs, 1), ToInt(aArgs, 2));
                    return null;
                case "CREATE_SHORTCUT":
                    // CREATE_SHORTCUT object, id, login, N'Shortcut to <number>', descr, type: the user's desktop shortcut; OBJECT_NO is the number the name ends with.
                    RunText("INSERT INTO SHORTCUTS (LOGIN_NAME, OBJECT, OBJECT_ID, OBJECT_NO, SHORTCUT_NAME, SHORTCUT_DESCR, SHORTCUT_TYPE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                        new object[] { aArgs[2], ToInt(aArgs, 0), ToInt(aArgs, 1), aArgs[3].StartsWith("Shortcut to ") ? aArgs[3].Substring(12) : aArgs[3], aArgs[3], aArgs[4], ToInt(aArgs, 5) });
                    return null;
                case "DELETE_LEVEL_LOV":
                    // DELETE_LEVEL_LOV object, genoKey: removes the level (one without sub-levels) and its settings rows.
                    foreach (string sTable in RunText("SELECT name FROM sqlite_master WHERE type='table' AND (name LIKE 'DP_LEVEL_%' OR name = 'GENEALOGY')", null).Rows.Cast<DataRow>().Select(r => r[0].ToString()).Where(t => Columns(t).Contains("GENO_KEY")))
                        RunText("DELETE FROM " + sTable + " WHERE GENO_KEY=@p0", new object[] { ToInt(aArgs, 1) });
                    return null;
                case "GET_CUSTOM_CHAR_DETAILS":
                    // GET_CUSTOM_CHAR_DETAILS genoKey, objectType, login: the custom properties of the classes linked to the level, with the
                    // user's rights on them (a known user may view and add them).
                    return RunText("SELECT DISTINCT CCM.CHAR_ID, CCM.CHAR_NAME, COT.FIELD_NAME, CCM.DATA_TYPE, CCM.FIELD_SIZE, CCM.DECIMAL_SIZE, CCM.LOV_TYPE, CCM.TABLE_ID,"
                        + " CCCM.CLASS_ID, IFNULL(CCCM.IS_OBSOLETE, 0) AS IS_OBSOLETE, U.KNOWN AS CAN_ADD, U.KNOWN AS CAN_VIEW FROM CUSTOM_CHAR_MSTR CCM"
                        + " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COTCL ON COTCL.CLASS_ID = CCCM.CLASS_ID"
                        + " INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON COT.CHAR_ID = CCM.CHAR_ID AND COT.OBJECT_TYPE = @p1"
                        + " CROSS JOIN (SELECT CASE WHEN COUNT(*) > 0 THEN 1 ELSE 0 END AS KNOWN FROM USER_MSTR WHERE LOGIN_NAME = @p2) U"
                        + " WHERE COTCL.OBJ_TYPE = @p1 AND COTCL.OBJ_TYPE_ID = @p0 ORDER BY CCM.CHAR_NAME",
                        new object[] { ToInt(aArgs, 0), ToInt(aArgs, 1), aArgs.Count > 2 ? aArgs[2] : "" });
                default:
                    throw new Exception("no procedure named " + m.Groups[1].Value);
            }
        }

        static int ToInt(List<string> aArgs, int i)
        {
            int iVal;
            if (i >= aArgs.Count || !int.TryParse(aArgs[i], out iVal)) throw new Exception("argument " + (i + 1) + " must be a number");
            return iVal;
        }

        List<string> Columns(string sTable)
        {
            return RunText("PRAGMA table_info(" + sTable + ")", null).Rows.Cast<DataRow>().Select(r => r["name"].ToString()).ToList();
        }

        /// <summary>
        /// COPY_PASTE_GEN_WITH_SUB_FOLDERS target, source, server: copies the level "source" with all
        /// its sub-levels under "target" (new GENO_KEYs, level numbers below the target), together with
        /// the levels' settings rows (the DP_LEVEL_* tables).
        /// </summary>
        void CopyLevels(int iTarget, int iSource)
        {
            object oLevel = Scalar("SELECT LEVEL_NUMBER FROM GENEALOGY WHERE GENO_KEY=@p0", iTarget);
            if (oLevel == null) throw new Exception("level " + iTarget + " does not exist");
            var aSettings = RunText("SELECT name FROM sqlite_master WHERE type='table' AND name LIKE 'DP_LEVEL_%'", null).Rows
                .Cast<DataRow>().Select(r => r[0].ToString()).Where(t => Columns(t).Contains("GENO_KEY")).ToList();
            var aGenCols = Columns("GENEALOGY");
            // The source's sub-levels, read before copying (parents before children).
            var aOld = new List<int> { iSource };
            for (int i = 0; i < aOld.Count; i++)
                foreach (DataRow r in RunText("SELECT GENO_KEY FROM GENEALOGY WHERE PARENT_GENO_KEY=@p0 ORDER BY GENO_KEY", new object[] { aOld[i] }).Rows)
                    if (!aOld.Contains(System.Convert.ToInt32(r[0]))) aOld.Add(System.Convert.ToInt32(r[0]));
            var aNew = new Dictionary<int, int>();
            string sCols = string.Join(",", aGenCols);
            foreach (int iOld in aOld)
            {
                int iNew = System.Convert.ToInt32(Scalar("SELECT IFNULL(MAX(GENO_KEY),0)+1 FROM GENEALOGY"));
                int iParent = iOld == iSource ? iTarget : aNew[System.Convert.ToInt32(Scalar("SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY=@p0", iOld))];
                int iLevel = iOld == iSource ? System.Convert.ToInt32(oLevel) + 1 : System.Convert.ToInt32(Scalar("SELECT LEVEL_NUMBER FROM GENEALOGY WHERE GENO_KEY=@p0", iParent)) + 1;
                string sVals = string.Join(",", aGenCols.Select(c => c == "GENO_KEY" ? "@p0" : c == "PARENT_GENO_KEY" ? "@p1" : c == "LEVEL_NUMBER" ? "@p2" : c));
                RunText("INSERT INTO GENEALOGY (" + sCols + ") SELECT " + sVals + " FROM GENEALOGY WHERE GENO_KEY=@p3", new object[] { iNew, iParent, iLevel, iOld });
                foreach (string sTable in aSettings)
                {
                    var aCols = Columns(sTable);
                    RunText("INSERT INTO " + sTable + " (" + string.Join(",", aCols) + ") SELECT " + string.Join(",", aCols.Select(c => c == "GENO_KEY" ? "@p0" : c))
                        + " FROM " + sTable + " WHERE GENO_KEY=@p1", new object[] { iNew, iOld });
                }
                aNew[iOld] = iNew;
            }
        }

        /// <summary>
        /// UPDATE_OBJ_GENO_STR object, genoKey, pattern: rebuilds the path strings of the level and all
        /// its sub-levels from the parents' ("-->" between levels). GENEALOGY_STRING takes the form that
        /// the pattern names: 0 codes, 1 descriptions, 2 "code - description", 3 "description - code". The root (no parent,
        /// My Desktop) has none, so that the paths start with the modules' own levels.
        /// </summary>
        void UpdateGenoStrings(int iGenoKey, int iPattern)
        {
            var aQueue = new Queue<int>();
            aQueue.Enqueue(iGenoKey);
            while (aQueue.Count > 0)
            {
                int iKey = aQueue.Dequeue();
                RunText(@"UPDATE GENEALOGY SET
                    LVL_STR_CODE_DESC = LEVEL_CODE || ' - ' || IFNULL(LEVEL_DESCRIPTION,''),
                    LVL_STR_DESC_CODE = IFNULL(LEVEL_DESCRIPTION,'') || ' - ' || LEVEL_CODE,
                    GEN_STR_DISP_STYLE_CODE = IFNULL((SELECT P.GEN_STR_DISP_STYLE_CODE || '-->' FROM GENEALOGY P WHERE P.GENO_KEY = GENEALOGY.PARENT_GENO_KEY),'') || LEVEL_CODE,
                    GEN_STR_DISP_STYLE_DESCR = IFNULL((SELECT P.GEN_STR_DISP_STYLE_DESCR || '-->' FROM GENEALOGY P WHERE P.GENO_KEY = GENEALOGY.PARENT_GENO_KEY),'') || IFNULL(LEVEL_DESCRIPTION,''),
                    GEN_STR_DISP_STYLE_CODE_DESCR = IFNULL((SELECT P.GEN_STR_DISP_STYLE_CODE_DESCR || '-->' FROM GENEALOGY P WHERE P.GENO_KEY = GENEALOGY.PARENT_GENO_KEY),'') || LEVEL_CODE || ' - ' || IFNULL(LEVEL_DESCRIPTION,''),
                    GEN_STR_DISP_STYLE_DESCR_CODE = IFNULL((SELECT P.GEN_STR_DISP_STYLE_DESCR_CODE || '-->' FROM GENEALOGY P WHERE P.GENO_KEY = GENEALOGY.PARENT_GENO_KEY),'') || IFNULL(LEVEL_DESCRIPTION,'') || ' - ' || LEVEL_CODE
                    WHERE GENO_KEY = @p0 AND PARENT_GENO_KEY IS NOT NULL", new object[] { iKey });
                RunText("UPDATE GENEALOGY SET GENEALOGY_STRING = CASE @p1 WHEN 1 THEN GEN_STR_DISP_STYLE_DESCR WHEN 2 THEN GEN_STR_DISP_STYLE_CODE_DESCR WHEN 3 THEN GEN_STR_DISP_STYLE_DESCR_CODE ELSE GEN_STR_DISP_STYLE_CODE END WHERE GENO_KEY = @p0 AND PARENT_GENO_KEY IS NOT NULL", new object[] { iKey, iPattern });
                foreach (DataRow r in RunText("SELECT GENO_KEY FROM GENEALOGY WHERE PARENT_GENO_KEY=@p0", new object[] { iKey }).Rows)
                    aQueue.Enqueue(System.Convert.ToInt32(r[0]));
            }
        }
    }
}
