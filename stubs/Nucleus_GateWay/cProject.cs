// Stand-in for the gateway (Nucleus_GateWay): cProject, cWorkBreakdownStructure, cCustomProperties, cMail and
// cSecurity, the project, planning, custom-property, mail and security calls of the server replacement.
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay.Network;
using System.Linq;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Each class keeps the Tools it is given and passes it to GatewayDb, which connects to the
    /// server named by its SERVER_URL. The calls read with parameterised SQL; most copy the result
    /// into a new DataSet and report through a return code. Where a call has a try block, an
    /// exception's message goes into its error argument and the call returns Failure.
    /// GetProjectDetails refuses a login only when all three hold: ORDER_VIEW_ALL_RESOURCES is not
    /// 1, the project has resources or viewers, and the login is none of them. GetTaskDetails and
    /// GetWBSDetails first look up which WBS_DETAILS columns exist, so the revision filter, the
    /// published filter and the requested columns follow the database's schema. GetCustomProperties
    /// turns the object type's table, which has one row per object, into one row per
    /// CUSTOM_CHAR_MSTR characteristic whose FIELD_NAME is a column of that table. MailOperations
    /// deletes the cached attachments for each INPUT_MAIN row of the table that GetSchema builds.
    /// </summary>
    public class cProject
    {
        Shared.Tools oTools;
        public cProject(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>
        /// The project's row (ORDER_MASTER, ORDER_PLANNED_START_DATE its START_DATE) when this login may read it: the project
        /// is open to all, or the login is one of its resources or viewers, or it has none.
        /// </summary>
        public RC GetProjectDetails(int iOrderId, string sLoginName, ref DataSet oDs, List<Shared.NucleusEnumerators.Project.ProjectProperties> lProperties, ref string sMsg)
        {
            try
            {
                DataTable oDt = GatewayDb.Query(oTools, "SELECT OM.*, OM.START_DATE AS ORDER_PLANNED_START_DATE FROM ORDER_MASTER OM WHERE OM.ORDER_ID = @p0", iOrderId).Copy();
                if (oDt.Rows.Count == 0) { sMsg = "Project " + iOrderId + " does not exist."; return RC.NoRecords; }
                int iAll = GatewayDb.ToInt(oDt.Rows[0]["ORDER_VIEW_ALL_RESOURCES"]);
                int iRes = GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM (SELECT LOGIN_NAME FROM ORDER_RESOURCES WHERE ORDER_ID = @p0 UNION ALL SELECT LOGIN_NAME FROM ORDER_VIEW_RESOURCES WHERE ORDER_ID = @p0) R", iOrderId));
                int iMine = GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM (SELECT LOGIN_NAME FROM ORDER_RESOURCES WHERE ORDER_ID = @p0 UNION ALL SELECT LOGIN_NAME FROM ORDER_VIEW_RESOURCES WHERE ORDER_ID = @p0) R WHERE R.LOGIN_NAME = @p1", iOrderId, sLoginName ?? string.Empty));
                if (iAll != 1 && iRes > 0 && iMine == 0) { sMsg = sLoginName + " has no access to project " + GatewayDb.Str(oDt.Rows[0]["ORDER_NO"]) + "."; return RC.Failure; }
                oDt.TableName = "PROJECT_DETAILS";
                oDs = new DataSet();
                oDs.Tables.Add(oDt);
                return RC.SUCCESS;
            }
            catch (Exception ex) { sMsg = ex.Message; return RC.Failure; }
        }
    }

    public class cWorkBreakdownStructure
    {
        Shared.Tools oTools;
        public cWorkBreakdownStructure(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>
        /// The workspace rows of the task workflows waiting on the login in their current stage (RUN_ID, ROUTING_ID,
        /// ROUTING_SUB_ID, OBJECT_ID, STAGE_ID, ...); sWhere (" AND OBJECT_ID IN (...)") narrows them.
        /// </summary>
        public RC GetTaskWorkspace(string sLoginName, int iWfTeamId, string sRaci, string sWhere, ref DataSet oDs, ref string sErr)
        {
            try
            {
                string sSql = "SELECT * FROM (SELECT R.RUN_ID, S.ROUTING_ID, R.ROUTING_SUB_ID, R.OBJECT_ID, R.OBJECT_TYPE, R.WF_TEAM_ID, S.STAGE_ID, L.LOGIN_NAME, WD.TASK_NAME, WD.WBS_ID" +
                    " FROM WF_RUN R INNER JOIN WF_RUN_STAGE_STATUS S ON S.RUN_ID = R.RUN_ID AND S.STATUS = 0" +
                    " INNER JOIN WF_RUN_STAGE_RES_LIST L ON L.RUN_ID = R.RUN_ID AND L.STAGE_ID = S.STAGE_ID LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = R.OBJECT_ID" +
                    " WHERE R.OBJECT_TYPE = 'TSK' AND L.LOGIN_NAME = @p0" + (iWfTeamId > 0 ? " AND R.WF_TEAM_ID = @p1" : string.Empty) + ") W WHERE 1 = 1 " + (sWhere ?? string.Empty);
                oDs = new DataSet();
                oDs.Tables.Add(GatewayDb.Query(oTools, sSql, (sLoginName ?? string.Empty).Replace("''", "'"), iWfTeamId).Copy());
                return RC.Successful;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Failure; }
        }

        /// <summary>TASK_DETAILS: the task's row at the revision (its latest when iRevNo is below 1).</summary>
        public RC GetTaskDetails(int iTaskId, int iRevNo, List<Shared.NucleusEnumerators.Task.TaskProperties> lProperties, ref DataSet oDs, ref string sErr)
        {
            try
            {
                bool bRev = GatewayDb.Columns(oTools, "WBS_DETAILS").Contains("TASK_REVNO");
                string sSql = "SELECT WD.*, WH.WBS_NAME, WH.ORDER_ID FROM WBS_DETAILS WD LEFT JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID WHERE WD.TASK_ID = @p0" +
                    (bRev ? (iRevNo > 0 ? " AND WD.TASK_REVNO = @p1" : " ORDER BY WD.TASK_REVNO DESC LIMIT 1") : string.Empty);
                DataTable oDt = GatewayDb.Query(oTools, sSql, iTaskId, iRevNo).Copy();
                if (oDt.Rows.Count == 0) { sErr = "Task " + iTaskId + " does not exist."; return RC.NoRecords; }
                oDt.TableName = "TASK_DETAILS";
                oDs = new DataSet();
                oDs.Tables.Add(oDt);
                return RC.Clean;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Failure; }
        }

        /// <summary>
        /// Tables[0] the WBS with its project's ORDER_ID, START_DATE and END_DATE; Tables[1] its tasks with the columns asked
        /// for that the database keeps (unpublished tasks only with bWithUnpublished).
        /// </summary>
        public RC GetWBSDetails(int iWbsId, string[] aColumns, bool bWithUnpublished, ref DataSet oDs, ref string sErr, DataSet oDsUserWorkGroup, object oFilter)
        {
            try
            {
                DataTable oDtH = GatewayDb.Query(oTools, "SELECT WH.*, OM.ORDER_NO, OM.START_DATE, OM.END_DATE FROM WBS_HEADER WH LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID WHERE WH.WBS_ID = @p0", iWbsId).Copy();
                if (oDtH.Rows.Count == 0) { sErr = "WBS " + iWbsId + " does not exist."; return RC.NoRecords; }
                var hCols = GatewayDb.Columns(oTools, "WBS_DETAILS");
                var lCols = (aColumns ?? new string[0]).Select(c => c.Trim()).Where(c => hCols.Contains(c)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                string sSql = "SELECT " + (lCols.Count == 0 ? "*" : string.Join(", ", lCols)) + " FROM WBS_DETAILS WHERE WBS_ID = @p0" +
                    (!bWithUnpublished && hCols.Contains("IS_PUBLISHED") ? " AND IFNULL(IS_PUBLISHED, 1) = 1" : string.Empty);
                DataTable oDtT = GatewayDb.Query(oTools, sSql, iWbsId).Copy();
                oDtH.TableName = "WBS_HEADER"; oDtT.TableName = "WBS_DETAILS";
                oDs = new DataSet();
                oDs.Tables.Add(oDtH); oDs.Tables.Add(oDtT);
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Failure; }
        }
    }

    public class cCustomProperties
    {
        Shared.Tools oTools;
        public cCustomProperties(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>Where each object type keeps its custom values: one row per object (revision), one column per FIELD_NAME.</summary>
        static string Table(int iObjectType)
        {
            switch (iObjectType)
            {
                case (int)Shared.Enumerators.Objects.Document: return "CUSTOM_DOC_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.Task: return "CUSTOM_TASK_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.Project: return "CUSTOM_PROJECT_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.Part: return "CUSTOM_PART_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.ChangeRequest: return "CUSTOM_CHANGE_REQUEST_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.ChangeNote: return "CUSTOM_CHANGE_NOTE_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.Transmittal: return "CUSTOM_TRANSMITTAL_CHAR_DETAILS";
                case (int)Shared.Enumerators.Objects.BOM: return "CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS";
                default: return "CUSTOM_OBJECT_CHAR_DETAILS";
            }
        }

        /// <summary>The custom values of an object revision, one row per characteristic: CHAR_ID, CHAR_NAME, FIELD_NAME, CHAR_VALUE.</summary>
        public RC GetCustomProperties(int iObjectType, int iObjectId, int iRevNo, ref DataSet oDs, ref string sErr)
        {
            try
            {
                string sTable = Table(iObjectType);
                var hCols = GatewayDb.Columns(oTools, sTable);
                DataTable oDtV = GatewayDb.Query(oTools, "SELECT * FROM " + sTable + " WHERE OBJECT_ID = @p0" + (hCols.Contains("OBJECT_REV_NO") ? " AND IFNULL(OBJECT_REV_NO, @p1) = @p1" : string.Empty), iObjectId, iRevNo);
                DataTable oDt = GatewayDb.Schema("CUSTOM_PROPERTIES:CHAR_ID/i,CHAR_NAME,FIELD_NAME,CHAR_VALUE").Tables[0];
                foreach (DataRow oDr in GatewayDb.Query(oTools, "SELECT CHAR_ID, CHAR_NAME, FIELD_NAME FROM CUSTOM_CHAR_MSTR").Rows)
                {
                    string sField = GatewayDb.Str(oDr["FIELD_NAME"]);
                    if (sField.Length > 0 && oDtV.Columns.Contains(sField))
                        oDt.Rows.Add(oDr["CHAR_ID"], oDr["CHAR_NAME"], sField, oDtV.Rows.Count > 0 ? GatewayDb.Str(oDtV.Rows[0][sField]) : string.Empty);
                }
                oDt.AcceptChanges();
                oDs = oDt.DataSet;
                return RC.Successful;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Failure; }
        }
    }

    public class cMail
    {
        /// <summary>USER_CACHE type of the cached mail attachments (CACHE_ITEM_TYPE the external mail type).</summary>
        internal const int MailAttachmentCache = 45;
        Shared.Tools oTools;
        public cMail(ref Shared.Tools roTools) { oTools = roTools; }

        public RC GetSchema(Shared.NucleusEnumerators.Mail.Operations eOperation, ref DataSet oDs, ref string[] aMessages)
        {
            oDs = GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,LOGIN_NAME,EXT_MAIL_TYPE/i,SEND_RECEIVE/i");
            return RC.SUCCESS;
        }

        /// <summary>InvalidateMailAttachment: drops the login's cached attachments of that external mail type.</summary>
        public RC MailOperations(Shared.NucleusEnumerators.Mail.Operations eOperation, ref DataSet oDs, ref string[] aMessages)
        {
            try
            {
                foreach (DataRow oDr in oDs.Tables["INPUT_MAIN"].Rows)
                    GatewayDb.Execute(oTools, "DELETE FROM USER_CACHE WHERE LOGIN_NAME = @p0 AND CACHE_TYPE = @p1 AND CACHE_ITEM_TYPE = @p2",
                        GatewayDb.Str(oDr["LOGIN_NAME"]), MailAttachmentCache, GatewayDb.ToInt(oDr["EXT_MAIL_TYPE"]));
                return RC.SUCCESS;
            }
            catch (Exception ex) { aMessages = new[] { ex.Message }; return RC.Failure; }
        }
    }

    /// <summary>The security calls; the program only constructs it (the checks run in WSecurity).</summary>
    public class cSecurity
    {
        Shared.Tools oTools;
        public cSecurity(ref Shared.Tools roTools) { oTools = roTools; }
    }
}
