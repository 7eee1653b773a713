// Stand-in for the gateway (Nucleus_GateWay): cUtilities, the client side of the server replacement's
// explorer lists (page-wise and async), personal-folder contents and rules, caches and document web links.
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay.Network;
using Nucleus.Model;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;
using LinkOperations = Shared.NucleusEnumerators.Utilities.LinkOperations;
using LinkProperties = Shared.NucleusEnumerators.Utilities.LinkProperties;

namespace Nucleus_GateWay
{
    public class cUtilities
    {
        Shared.Tools oTools;

        public cUtilities(ref Shared.Tools roTools) { oTools = roTools; }

        #region Explorer
        /// <summary>The objects of a level: iRowCount rows at most (all when below 1), sFieldList columns (all when empty).</summary>
        public RC GetObjectExplorerDetails(int iGenokey, string sFilterCondition, int iRowCount, string sFieldList, ref DataSet oDsExplorer, ref string sError)
        {
            return Level(iGenokey, sFilterCondition, iRowCount, 0, false, sFieldList, ref oDsExplorer, ref sError);
        }

        /// <summary>Page iPagewise (from 1) of iRowCount rows, with TOTAL_COUNT in Tables[1].</summary>
        public RC GetObjectExplorerDetailsPageWise(int iPagewise, int iGenokey, string sFilterCondition, int iRowCount, string sFieldList, ref DataSet oDsExplorer, ref string sError, int iShowCount)
        {
            return Level(iGenokey, sFilterCondition, iRowCount, Math.Max(iPagewise, 1), true, sFieldList, ref oDsExplorer, ref sError);
        }

        /// <summary>Starts the fetch of a level; the result goes to the open explorer's FillExplorer.</summary>
        public void GetObjectExplorerDetailsAsync(int iGenokey, string sFilterCondition, int iRowCount, string sFieldList, ref DataSet oDsExplorer, ref string sError)
        {
            StartAsync(iGenokey, sFilterCondition, iRowCount, 0, false, sFieldList);
        }

        /// <summary>Starts the fetch of one page; the page (with TOTAL_COUNT in Tables[1]) goes to the open explorer's FillExplorer.</summary>
        public RC GetObjectExplorerDetailsPageWiseAsync(int iPagewise, int iGenokey, string sFilterCondition, int iRowCount, string sFieldList, ref DataSet oDsExplorer, ref string sError, int iShowCount)
        {
            StartAsync(iGenokey, sFilterCondition, iRowCount, Math.Max(iPagewise, 1), true, sFieldList);
            return RC.Success;
        }

        /// <summary>
        /// Fetches on a worker thread, then hands the result, on the caller's (UI) thread, to FillExplorer of each open window
        /// that is a Shared.IExplorer (the explorer drops results of superseded calls itself).
        /// </summary>
        void StartAsync(int iGenokey, string sFilter, int iRowCount, int iPage, bool bCount, string sFieldList)
        {
            Shared.Tools oT = oTools;
            SynchronizationContext oUi = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(o =>
            {
                DataSet oDs = null; string sErr = string.Empty;
                if (Level(iGenokey, sFilter, iRowCount, iPage, bCount, sFieldList, ref oDs, ref sErr) != RC.Success)
                {
                    oT.ErrorLog(sErr, sErr, "GetObjectExplorerDetailsAsync", "cUtilities", "Nucleus_GateWay");
                    return;
                }
                SendOrPostCallback fDeliver = x =>
                {
                    foreach (Shared.IExplorer oExplorer in System.Windows.Forms.Application.OpenForms.OfType<Shared.IExplorer>().ToList())
                        oExplorer.FillExplorer(oDs);
                };
                if (oUi != null) oUi.Post(fDeliver, null); else fDeliver(null);
            });
        }

        RC Level(int iGenokey, string sFilter, int iRowCount, int iPage, bool bCount, string sFieldList, ref DataSet oDs, ref string sError)
        {
            try
            {
                cAccessControl.Session(oTools, oTools.sToken); // browsing keeps a live session alive
                bool bAll;
                int iType = Explorer.LevelType(oTools, iGenokey, out bAll);
                string sWhere = bAll ? string.Empty : "T.GENO_KEY = @p0";
                string sCond = Explorer.Condition(oTools, sFilter);
                if (sCond.Length > 0) sWhere = (sWhere.Length > 0 ? sWhere + " AND " : string.Empty) + "(" + sCond + ")";
                oDs = Explorer.Run(oTools, Explorer.Base(iType), sWhere, new object[] { iGenokey }, sFieldList, iRowCount, iPage, bCount);
                return RC.Success;
            }
            catch (Exception ex) { sError = ex.Message; return RC.Failure; }
        }
        #endregion

        #region Personal folders
        /// <summary>
        /// The contents of a personal folder: the objects sent to it by hand (ADDED_BY_USER 1) and, unless the folder
        /// shows manual items only, those its rule (EXPLORER_FOLDER.RULE_DESC, the SQL the rule editor validated, else ORG_CONDITION) selects; iPageNumber below 1 means all.
        /// </summary>
        public RC GetObjectPersonalFolderDetails(int iFolderID, string sFiltercondition, int iRowCount, int iPageNumber, bool bGetCount, string sFieldList, ref DataSet oDsExplorer, ref string sError)
        {
            try
            {
                DataTable oDtF = GatewayDb.Query(oTools, "SELECT FOLDER_TYPE, ORG_CONDITION, RULE_DESC, MANUALY_ADDED_ONLY FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iFolderID);
                if (oDtF.Rows.Count == 0) { sError = "Personal folder " + iFolderID + " does not exist."; return RC.NoRecords; }
                int iType = GatewayDb.ToInt(oDtF.Rows[0]["FOLDER_TYPE"]);
                string sBase = Explorer.Base(iType < 0 ? (int)Shared.Enumerators.Objects.Document : iType);
                if (sBase == null) { sError = "Personal folders of object type " + iType + " have no list."; return RC.Failure; }
                string sWhere = "T.ITEM_ID IN (SELECT OBJECT_ID FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0)";
                string sRule = RuleWhere(iType, RuleSql(Explorer.Condition(oTools, GatewayDb.Str(oDtF.Rows[0][GatewayDb.Str(oDtF.Rows[0]["RULE_DESC"]).Trim().Length > 0 ? "RULE_DESC" : "ORG_CONDITION"]))));
                if (sRule.Length > 0 && GatewayDb.ToInt(oDtF.Rows[0]["MANUALY_ADDED_ONLY"]) != 1) sWhere = "(" + sWhere + " OR (" + sRule + "))";
                string sCond = Explorer.Condition(oTools, sFiltercondition);
                if (sCond.Length > 0) sWhere += " AND (" + sCond + ")";
                oDsExplorer = Explorer.Run(oTools, sBase, sWhere, new object[] { iFolderID }, sFieldList, iPageNumber > 0 ? iRowCount : -1, iPageNumber, bGetCount);
                DataTable oDt = oDsExplorer.Tables[0];
                if (oDt.Columns.Contains("ITEM_ID"))
                {
                    if (!oDt.Columns.Contains("ADDED_BY_USER")) oDt.Columns.Add("ADDED_BY_USER", typeof(int));
                    var hManual = new HashSet<string>(GatewayDb.Query(oTools, "SELECT OBJECT_ID FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0", iFolderID).Rows.Cast<DataRow>().Select(r => GatewayDb.Str(r[0])));
                    foreach (DataRow oDr in oDt.Rows) oDr["ADDED_BY_USER"] = hManual.Contains(GatewayDb.Str(oDr["ITEM_ID"])) ? 1 : 0;
                    oDt.AcceptChanges();
                }
                return RC.Success;
            }
            catch (Exception ex) { sError = ex.Message; return RC.Failure; }
        }

        /// <summary>
        /// Tries a folder rule on the folder's object list: bSuccess false with sError the database's message when the
        /// rule does not run. The return value reports the check itself.
        /// </summary>
        public RC ValidatePersonalFolderRuleCriteria(int iFolderID, string sFiltercondition, int iRowCount, string sRuleCriteria, ref bool bSuccess, ref string sError)
        {
            try
            {
                int iType = GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT FOLDER_TYPE FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iFolderID));
                string sBase = Explorer.Base(iType < 0 ? (int)Shared.Enumerators.Objects.Document : iType);
                if (sBase == null) { bSuccess = false; sError = "Personal folders of object type " + iType + " have no list."; return RC.Success; }
                string sWhere = RuleWhere(iType, RuleSql(Explorer.Condition(oTools, sRuleCriteria)));
                try
                {
                    GatewayDb.Query(oTools, "SELECT COUNT(*) FROM (" + sBase + ") T" + (sWhere.Length > 0 ? " WHERE " + sWhere : string.Empty));
                    bSuccess = true;
                }
                catch (Exception exRule) { bSuccess = false; sError = exRule.Message; }
                return RC.Success;
            }
            catch (Exception ex) { bSuccess = false; sError = ex.Message; return RC.Failure; }
        }

        /// <summary>A document rule names its fields by table (DOC_INFO.DOC_NO, FILE_INDEX..., G.GENEALOGY_STRING): it selects from those tables.</summary>
        static string RuleWhere(int iType, string sRule)
        {
            if (sRule.Length == 0 || iType > 0) return sRule;
            return "T.ITEM_ID IN (SELECT DOC_INFO.IDOC_ID FROM DOC_INFO LEFT JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID" +
                " LEFT JOIN GENEALOGY G ON G.GENO_KEY = DOC_INFO.GENO_KEY WHERE " + sRule + ")";
        }

        /// <summary>A stored folder rule in SQL: the filter editor's functions become LIKE tests, #dates# quoted.</summary>
        internal static string RuleSql(string sRule)
        {
            if (string.IsNullOrWhiteSpace(sRule)) return string.Empty;
            string s = Regex.Replace(sRule, @"\[(\w+\.\w+)\]", "$1");
            s = Regex.Replace(s, @"\b(Contains|StartsWith|EndsWith)\(\s*(\[?[\w.]+\]?)\s*,\s*'((?:[^']|'')*)'\s*\)", m =>
                m.Groups[2].Value + " LIKE '" + (m.Groups[1].Value == "StartsWith" ? "" : "%") + m.Groups[3].Value + (m.Groups[1].Value == "EndsWith" ? "" : "%") + "'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bIsNullOrEmpty\(\s*(\[?[\w.]+\]?)\s*\)", "IFNULL($1,'') = ''", RegexOptions.IgnoreCase);
            return Regex.Replace(s, @"#([0-9][^#]*)#", "'$1'");
        }
        #endregion

        #region Caches
        /// <summary>The user's cache rows of a type (and name, when given): CACHE_ITEM_ID, CACHE_VALUE, ...</summary>
        public RC GetCacheDetails(ref DataSet oDs, int iCacheTypeKey, int iExpirationRequired, string sCacheName, ref string sErr)
        {
            try
            {
                string sSql = "SELECT CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE, CREATED_ON FROM USER_CACHE WHERE LOGIN_NAME = @p0 AND CACHE_TYPE = @p1";
                if (!string.IsNullOrEmpty(sCacheName)) sSql += " AND CACHE_ITEM_ID = @p2";
                oDs = new DataSet();
                oDs.Tables.Add(GatewayDb.Query(oTools, sSql, oTools.LoginName, iCacheTypeKey, sCacheName).Copy());
                return RC.SUCCESS;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }

        public RC GetSchemaCreateCache(ref DataSet oDs, ref string sErr)
        {
            oDs = GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,CACHE_TYPE/i,CACHE_ITEM_TYPE/i,CACHE_ITEM_ID,CACHE_VALUE/o");
            return RC.Success;
        }

        /// <summary>Stores each INPUT_MAIN row for the logged-in user, replacing the row of the same type and id.</summary>
        public RC CreateCache(ref DataSet oDs, ref string sErr)
        {
            try
            {
                foreach (DataRow oDr in oDs.Tables["INPUT_MAIN"].Rows)
                {
                    GatewayDb.Execute(oTools, "DELETE FROM USER_CACHE WHERE LOGIN_NAME = @p0 AND CACHE_TYPE = @p1 AND CACHE_ITEM_ID = @p2", oTools.LoginName, GatewayDb.ToInt(oDr["CACHE_TYPE"]), GatewayDb.Str(oDr["CACHE_ITEM_ID"]));
                    GatewayDb.Execute(oTools, "INSERT INTO USER_CACHE (LOGIN_NAME, CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE, CREATED_ON) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                        oTools.LoginName, GatewayDb.ToInt(oDr["CACHE_TYPE"]), GatewayDb.ToInt(oDr["CACHE_ITEM_TYPE"]), GatewayDb.Str(oDr["CACHE_ITEM_ID"]), GatewayDb.Str(oDr["CACHE_VALUE"]), DateTime.Now);
                }
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }
        #endregion

        #region Web links
        public RC GetSchemaManageLink(LinkOperations eOperation, ref DataSet oDs, ref string sErr)
        {
            oDs = eOperation == LinkOperations.Create
                ? GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,OBJECT_TYPE/i,EXPIRY_DATE/d,VERSION_SPECIFIC/i,ALLOW_EXTERNAL_ACCESS/i,LINK_ID/i",
                            "INPUT_LINK_OBJECT_ADD:PROCESS_ID/i,OBJECT_ID/o", "INPUT_LINK_DISTRIBUTION_OPTION_ADD:PROCESS_ID/i,DISTRIBUTION_OPTION/i")
                : GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,LINK_ID/i");
            return RC.Success;
        }

        /// <summary>
        /// Checks a link before it is made. Warning with PROCESS_DETAILS rows: OBJECT_TYPE 50 for the link itself (an expiry
        /// in the past; 260119 external access without a guest user), else one row per document that has no file.
        /// </summary>
        public RC ValidateManageLink(LinkOperations eOperation, ref DataSet oDs, ref string sErr)
        {
            try
            {
                DataTable oDtPD = GatewayDb.ProcessDetails(oDs);
                oDtPD.Rows.Clear();
                if (eOperation == LinkOperations.Create)
                {
                    DataRow oDrMain = oDs.Tables["INPUT_MAIN"].Rows.Count > 0 ? oDs.Tables["INPUT_MAIN"].Rows[0] : null;
                    if (oDrMain == null) { sErr = "The link has no details."; return RC.Error; }
                    if (oDrMain["EXPIRY_DATE"] != DBNull.Value && Convert.ToDateTime(oDrMain["EXPIRY_DATE"]) < DateTime.Now)
                        oDtPD.Rows.Add(1, 50, null, "260118", "The expiry date of the link is in the past.");
                    else if (GatewayDb.ToInt(oDrMain["ALLOW_EXTERNAL_ACCESS"]) == 1 && GatewayDb.Str(GatewayDb.Scalar(oTools, "SELECT GUEST_USER_LOGIN_NAME FROM SYS_CONFIG")).Trim().Length == 0)
                        oDtPD.Rows.Add(1, 50, null, "260119", "No guest user is configured, so the link is restricted to Wrench users.");
                    foreach (DataRow oDr in oDs.Tables["INPUT_LINK_OBJECT_ADD"].Rows)
                        if (GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = @p0", GatewayDb.ToInt(oDr["OBJECT_ID"]))) == 0)
                            oDtPD.Rows.Add(1, 0, GatewayDb.Str(oDr["OBJECT_ID"]), "260120", "The document has no file.");
                }
                else if (GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM WEB_LINK WHERE LINK_ID = @p0", GatewayDb.ToInt(oDs.Tables["INPUT_MAIN"].Rows[0]["LINK_ID"]))) == 0)
                    oDtPD.Rows.Add(1, 50, null, "260121", "The link does not exist.");
                return oDtPD.Rows.Count > 0 ? RC.Warning : RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }

        /// <summary>Creates the link (its new LINK_ID written back into INPUT_MAIN) or deletes it.</summary>
        public RC ManageLink(LinkOperations eOperation, ref DataSet oDs, ref string sErr)
        {
            try
            {
                DataRow oDrMain = oDs.Tables["INPUT_MAIN"].Rows[0];
                if (eOperation == LinkOperations.Delete)
                {
                    int iLink = GatewayDb.ToInt(oDrMain["LINK_ID"]);
                    GatewayDb.Execute(oTools, "DELETE FROM WEB_LINK_OBJECT WHERE LINK_ID = @p0", iLink);
                    GatewayDb.Execute(oTools, "DELETE FROM WEB_LINK_OPTION WHERE LINK_ID = @p0", iLink);
                    return GatewayDb.Execute(oTools, "DELETE FROM WEB_LINK WHERE LINK_ID = @p0", iLink) > 0 ? RC.Success : RC.NoRecords;
                }
                int iLinkId = GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT IFNULL(MAX(LINK_ID),0) + 1 FROM WEB_LINK"));
                var lObjects = oDs.Tables["INPUT_LINK_OBJECT_ADD"].Rows.Cast<DataRow>().Select(r => GatewayDb.ToInt(r["OBJECT_ID"])).Where(i => i > 0).ToList();
                DateTime dtExpiry = oDrMain["EXPIRY_DATE"] == DBNull.Value ? DateTime.Now.AddDays(30) : Convert.ToDateTime(oDrMain["EXPIRY_DATE"]);
                string sDesc = "Link to " + lObjects.Count + " document(s), valid until " + dtExpiry.ToString("dd-MMM-yyyy HH:mm");
                GatewayDb.Execute(oTools, "INSERT INTO WEB_LINK (LINK_ID, LINK_KEY, OBJECT_TYPE, EXPIRY_DATE, VERSION_SPECIFIC, ALLOW_EXTERNAL_ACCESS, CREATED_BY, CREATED_ON, LINK_DESC) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)",
                    iLinkId, Guid.NewGuid().ToString("N"), GatewayDb.ToInt(oDrMain["OBJECT_TYPE"]), dtExpiry, GatewayDb.ToInt(oDrMain["VERSION_SPECIFIC"]), GatewayDb.ToInt(oDrMain["ALLOW_EXTERNAL_ACCESS"]), oTools.LoginName, DateTime.Now, sDesc);
                foreach (int iObject in lObjects)
                    GatewayDb.Execute(oTools, "INSERT INTO WEB_LINK_OBJECT (LINK_ID, OBJECT_ID, OBJECT_INT_REV_NO) SELECT @p0, IDOC_ID, INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = @p1", iLinkId, iObject);
                if (oDs.Tables.Contains("INPUT_LINK_DISTRIBUTION_OPTION_ADD"))
                    foreach (DataRow oDr in oDs.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows)
                        GatewayDb.Execute(oTools, "INSERT INTO WEB_LINK_OPTION (LINK_ID, DISTRIBUTION_OPTION) VALUES (@p0, @p1)", iLinkId, GatewayDb.ToInt(oDr["DISTRIBUTION_OPTION"]));
                oDrMain["LINK_ID"] = iLinkId;
                oDs.AcceptChanges();
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }

        /// <summary>
        /// A link's row: EXT_URL and INT_URL (on the login server's SERVER_MST.EXTERNAL_ATOM_URL and SERVER_URL),
        /// RESTRICTED_EXT_URL and RESTRICTED_INT_URL (sign-in required), LINK_DESC, EXPIRY_DATE.
        /// </summary>
        public RC GetLinkDetails(int iLinkId, List<LinkProperties> lProperties, ref DataSet oDs, ref string sErr)
        {
            try
            {
                DataTable oDt = GatewayDb.Query(oTools, "SELECT L.LINK_ID, L.LINK_KEY, L.LINK_DESC, L.EXPIRY_DATE, S.EXTERNAL_ATOM_URL AS EXT_BASE, S.SERVER_URL AS INT_BASE" +
                    " FROM WEB_LINK L LEFT JOIN SERVER_MST S ON S.SERVER_ID = @p1 WHERE L.LINK_ID = @p0", iLinkId, oTools.LogOnServerID).Copy();
                if (oDt.Rows.Count == 0) { sErr = "The link does not exist."; return RC.NoRecords; }
                foreach (string sCol in new[] { "EXT_URL", "INT_URL", "RESTRICTED_EXT_URL", "RESTRICTED_INT_URL" }) oDt.Columns.Add(sCol, typeof(string));
                DataRow oDr = oDt.Rows[0];
                string sExt = GatewayDb.Str(oDr["EXT_BASE"]).TrimEnd('/'), sInt = GatewayDb.Str(oDr["INT_BASE"]).TrimEnd('/'), sKey = GatewayDb.Str(oDr["LINK_KEY"]);
                if (sExt.Length == 0) sExt = sInt;
                oDr["EXT_URL"] = sExt + "/link/" + sKey;
                oDr["INT_URL"] = sInt + "/link/" + sKey;
                oDr["RESTRICTED_EXT_URL"] = sExt + "/link/signin/" + sKey;
                oDr["RESTRICTED_INT_URL"] = sInt + "/link/signin/" + sKey;
                oDt.AcceptChanges();
                oDs = new DataSet();
                oDs.Tables.Add(oDt);
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }
        #endregion
    }
}
