// Stand-in for the maker's Workflow module assembly (namespace Workflow): workflow lookups on WF_RUN, WF_TEAM_MST and
// their stage tables; the workflow team pick lists WF_TEAM_MST; routing records a pending routing per object
// (WF_RUN_ROUTING_HISTORY); notifications go to the project's resources (MESSAGE_QUEUE). The workflow windows the
// program only opens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Modules;
using NO = Shared.NucleusEnumerators.Nucleus_Objects;

namespace Workflow
{
    public class cWorkFlow
    {
        public enum DefaultWorkflowTab { MyInbox = 0, WorkFlow = 1, IndividualWorkFlow = 2 }
        public enum SendUIOption { DefaultSend = 0, SynchronousCheckoutCheckinOnly = 1 }

        Tools oTools;
        public cWorkFlow(ref Tools roTools) { oTools = roTools; }

        DataTable OpenRun(int iObjectId, string sObjectType)
        {
            return SrvDb.Query(oTools, "SELECT RUN_ID, WF_TEAM_ID, GUIDED_UNGUIDED FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1 AND COALESCE(STATUS, 0) = 0 ORDER BY RUN_ID DESC", iObjectId, sObjectType);
        }

        /// <summary>1 when the object has an open run (bHasPrimary, its RUN_ID), 0 when not, -1 on error.</summary>
        public int HasWorkFlow(int iObjectId, string sObjectType, ref bool bHasPrimary, ref int iRunId, ref string sErr)
        {
            try { DataTable oDt = OpenRun(iObjectId, sObjectType); bHasPrimary = oDt.Rows.Count > 0; iRunId = bHasPrimary ? SrvDb.ToInt(oDt.Rows[0]["RUN_ID"]) : -1; return bHasPrimary ? 1 : 0; }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        public int HasWorkFlowIsGuidedWorkflow(int iObjectId, string sObjectType, out bool bHasFlow, out bool bIsGuided, out int iCurrentStage, out string sErr)
        {
            bHasFlow = bIsGuided = false; iCurrentStage = -1; sErr = string.Empty;
            try
            {
                DataTable oDt = OpenRun(iObjectId, sObjectType);
                if (oDt.Rows.Count == 0) return 1;
                bHasFlow = true;
                bIsGuided = SrvDb.Str(oDt.Rows[0]["GUIDED_UNGUIDED"]).StartsWith("G", StringComparison.OrdinalIgnoreCase);
                iCurrentStage = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT STAGE_ID FROM WF_RUN_STAGE_STATUS WHERE RUN_ID = @p0 AND STATUS = 0", SrvDb.ToInt(oDt.Rows[0]["RUN_ID"])));
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        public int GetTeamId(int iObjectId, string sObjectType, out int iWfTeamId, out string sErr)
        {
            iWfTeamId = -1; sErr = string.Empty;
            try { DataTable oDt = OpenRun(iObjectId, sObjectType); if (oDt.Rows.Count == 0) return 0; iWfTeamId = SrvDb.ToInt(oDt.Rows[0]["WF_TEAM_ID"]); return 1; }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>Keeps in the list the objects that have an open run; the count kept.</summary>
        public int GetWorkFlowDetails(string sObjectType, ref List<string> lObjectIds, out bool bIsError, out string sErr)
        {
            bIsError = false; sErr = string.Empty;
            try { lObjectIds = lObjectIds.Where(s => OpenRun(SrvDb.ToInt(s), sObjectType).Rows.Count > 0).ToList(); return lObjectIds.Count; }
            catch (Exception ex) { bIsError = true; sErr = ex.Message; return -1; }
        }

        /// <summary>Whether the login is a resource of the open run's active stage (bAccess); 1, or -1 on error.</summary>
        public int CurrUsrInActStage(int iObjectId, string sObjectType, ref bool bAccess, ref string sErr)
        {
            try
            {
                bAccess = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM WF_RUN R INNER JOIN WF_RUN_STAGE_STATUS S ON S.RUN_ID = R.RUN_ID AND S.STATUS = 0 "
                    + "INNER JOIN WF_RUN_STAGE_RES_LIST L ON L.RUN_ID = R.RUN_ID AND L.STAGE_ID = S.STAGE_ID WHERE R.OBJECT_ID = @p0 AND R.OBJECT_TYPE = @p1 AND COALESCE(R.STATUS, 0) = 0 AND L.LOGIN_NAME = @p2",
                    iObjectId, sObjectType, oTools.LoginName)) > 0;
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>Tells the project's resources (ORDER_RESOURCES) about the object, in MESSAGE_QUEUE.</summary>
        public void SendNotification(int iOrderId, int iGenoKey, int iObjectId, NO eObject)
        {
            SrvDb.Execute(oTools, "INSERT INTO MESSAGE_QUEUE (LOGIN_NAME, MESSAGE_ID, SUBJECT, POPUP_MESSAGE, POPUP_STATUS, DISPLAY_MODE) "
                + "SELECT LOGIN_NAME, @p1, @p2, @p3, 0, 0 FROM ORDER_RESOURCES WHERE ORDER_ID = @p0 AND LOGIN_NAME <> @p4",
                iOrderId, Guid.NewGuid().ToString(), "Notification", eObject + " " + iObjectId + " notified by " + oTools.LoginName, oTools.LoginName);
        }

        /// <summary>SendNotification for comma separated lists of projects, genealogy keys and objects (same order).</summary>
        public void SendNotificationMultiple(string sOrderIds, string sGenoKeys, string sObjectIds, NO eObject)
        {
            string[] aO = sOrderIds.Split(','), aG = sGenoKeys.Split(','), aI = sObjectIds.Split(',');
            for (int i = 0; i < aI.Length; i++)
                if (aI[i].Trim().Length > 0) SendNotification(SrvDb.ToInt(i < aO.Length ? aO[i] : null), SrvDb.ToInt(i < aG.Length ? aG[i] : null), SrvDb.ToInt(aI[i]), eObject);
        }

        /// <summary>Tells the creators of the documents (OBJECT_ID) that a client comment came in.</summary>
        public int SendClientCommNotification(int iMode, bool bDocument, DataTable oDtObjects, ref string sErr)
        {
            try
            {
                foreach (DataRow r in oDtObjects.Rows)
                    SrvDb.Execute(oTools, "INSERT INTO MESSAGE_QUEUE (LOGIN_NAME, MESSAGE_ID, SUBJECT, POPUP_MESSAGE, POPUP_STATUS, DISPLAY_MODE) SELECT CREATED_BY, @p1, @p2, @p3, 0, 0 FROM DOC_INFO WHERE IDOC_ID = @p0",
                        SrvDb.ToInt(r["OBJECT_ID"]), Guid.NewGuid().ToString(), "Client comment", "A client comment was received for document " + r["OBJECT_ID"] + ".");
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
    }

    public class CommonSearch
    {
        Tools oTools;
        public int ICalledFrom, iSelectedSequence = -1;
        public bool ForMultySearch, bCanChangeWFName;
        public string WFT_IDs = string.Empty;

        public CommonSearch(ref Tools roTools) { oTools = roTools; }

        int PickTeams(bool bMulti, ref DataSet oDs, ref string sErr)
        {
            object[] aIds = (WFT_IDs ?? "").Split(',').Select(s => SrvDb.ToInt(s)).Where(i => i > 0).Cast<object>().ToArray();
            string sIds = string.Join(",", aIds.Select((o, i) => "@p" + i));
            return SrvDb.Pick(oTools, "Workflow Teams", bMulti, ref oDs, ref sErr, "SELECT WF_TEAM_ID, WF_TEAM_NAME FROM WF_TEAM_MST"
                + (sIds.Length > 0 ? " WHERE WF_TEAM_ID IN (" + sIds + ")" : "") + " ORDER BY WF_TEAM_NAME", aIds);
        }

        public int Get_WFTeam(ref DataSet oDs, ref string sErr) { return PickTeams(ForMultySearch, ref oDs, ref sErr); }
        public int Get_WFTeam(ref DataSet oDs, ref string sColumn, bool bReturnAll, ref string sErr) { sColumn = "WF_TEAM_ID"; return PickTeams(ForMultySearch, ref oDs, ref sErr); }

        /// <summary>Picks a workflow team (preselected iWFTeamId first); sDesign is the picked team's name.</summary>
        public int Get_WFTeam(out DataSet oDs, ref string sDesign, bool bOption, out string sErr, int iWFTeamId, bool bSelMultiple = false)
        {
            oDs = null; sErr = string.Empty;
            int iRet = PickTeams(bSelMultiple, ref oDs, ref sErr);
            if (iRet == 1 && oDs.Tables[0].Rows.Count > 0) sDesign = SrvDb.Str(oDs.Tables[0].Rows[0]["WF_TEAM_NAME"]);
            return iRet;
        }

        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet oDs, cWorkFlow.SendUIOption eOption, out string sErr)
        {
            sErr = string.Empty;
            new StandInForm("Workflow", eTab, oDs, eOption).ShowDialog();
            return 1;
        }

        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet oDs, cWorkFlow.SendUIOption eOption, ref int iSequence, ref string sErr)
        {
            new StandInForm("Workflow", eTab, oDs, eOption, iSelectedSequence).ShowDialog();
            iSequence = iSelectedSequence;
            return 1;
        }

        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, int iObjectId, string sObjectType, ref string sErr)
        {
            DataSet oDs = null;
            if (SrvDb.Fill(oTools, ref oDs, ref sErr, "SELECT R.RUN_ID, R.WF_TEAM_ID, T.WF_TEAM_NAME, R.STATUS FROM WF_RUN R LEFT JOIN WF_TEAM_MST T ON T.WF_TEAM_ID = R.WF_TEAM_ID WHERE R.OBJECT_ID = @p0 AND R.OBJECT_TYPE = @p1", iObjectId, sObjectType) != 1) return -1;
            new StandInForm("Workflow", eTab, sObjectType + " " + iObjectId, oDs).ShowDialog();
            return 1;
        }

        /// <summary>Routes each object (OBJECT_ID / ITEM_ID / TASK_ID) on its open run: a pending routing from the login.
        /// 2 when all were sent, -3 when some failed (listed in oDsErrors), -1 on error.</summary>
        public int BulkRoute(ref DataSet oDs, string sObjectType, ref DataSet oDsErrors, ref string sErr)
        {
            try
            {
                DataTable oErr = new DataTable(); oErr.Columns.Add("OBJECT_ID", typeof(int)); oErr.Columns.Add("COMMENTS");
                DataTable oDt = oDs.Tables[0];
                string sCol = new[] { "OBJECT_ID", "ITEM_ID", "TASK_ID", "IDOC_ID" }.FirstOrDefault(c => oDt.Columns.Contains(c));
                if (sCol == null) { sErr = "The objects to route are not identified."; return -1; }
                foreach (DataRow r in oDt.Rows)
                {
                    int iId = SrvDb.ToInt(r[sCol]);
                    int iRun = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT RUN_ID FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1 AND COALESCE(STATUS, 0) = 0", iId, sObjectType));
                    if (iRun < 1) { oErr.Rows.Add(iId, "The object has no workflow."); continue; }
                    SrvDb.Execute(oTools, "INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, SENT_BY, STATUS, ROUTE_SUB_TYPE) VALUES (@p0, (SELECT COALESCE(MAX(ROUTING_ID), 0) + 1 FROM WF_RUN_ROUTING_HISTORY), @p1, 0, @p2)",
                        iRun, oTools.LoginName, (int)Enumerators.RouteSubType.PENDING);
                }
                oDsErrors = new DataSet(); oDsErrors.Tables.Add(oErr);
                return oErr.Rows.Count == 0 ? 2 : -3;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
    }

    public class frmBulkReAssignUser : StandInForm { public frmBulkReAssignUser(ref Tools oTools) : base("Bulk Reassign User") { } }
    public class frmReAssignUser : StandInForm { public frmReAssignUser(ref Tools oTools) : base("Reassign User") { } }
    public class frmWorkspacePreview : StandInForm { public static bool bCancel; }

    /// <summary>Asks for a comment (sComment); btnoK is set when confirmed.</summary>
    public class frmHoldingComment : Form
    {
        public bool bFromCP, bRemarks, btnoK;
        public string sComment = string.Empty;
        readonly TextBox txt = new TextBox { Dock = DockStyle.Fill, Multiline = true };
        public frmHoldingComment(string sTitle, ref Tools oTools)
        {
            Text = sTitle; Size = new System.Drawing.Size(420, 240); StartPosition = FormStartPosition.CenterParent;
            var btn = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            btn.Click += (s, e) => { sComment = txt.Text; btnoK = true; };
            Load += (s, e) => txt.Text = sComment;
            Controls.Add(txt); Controls.Add(btn);
        }
    }

    /// <summary>Picks a workflow design (team); oDsRes is the pick.</summary>
    public class frmSelWorkFlow : Form
    {
        Tools oTools;
        public bool bNonTransWF;
        public DataSet oDsRes;
        public frmSelWorkFlow(int iMode, ref Tools roTools) { oTools = roTools; Text = "Select Workflow"; }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataSet oDs = null; string sErr = string.Empty;
            if (SrvDb.Pick(oTools, Text, false, ref oDs, ref sErr, "SELECT WF_TEAM_ID, WF_TEAM_NAME FROM WF_TEAM_MST ORDER BY WF_TEAM_NAME") == 1) oDsRes = oDs;
            BeginInvoke(new MethodInvoker(Close));
        }
    }

    /// <summary>The workflow preview: shows the team's stages (WF_TEAM_STAGE_DET).</summary>
    public class frmWorklfowPreview : StandInForm
    {
        Tools oTools;
        public int WFTeamId, RunID, RoutingID, ObjectId, FormCalledFrom;
        public string ObjectType = string.Empty;
        public DataSet WSDetails;
        public frmWorklfowPreview(ref Tools roTools) : base("Workflow Preview") { oTools = roTools; }
        public void HandleLoad()
        {
            DataSet oDs = null; string sErr = string.Empty;
            SrvDb.Fill(oTools, ref oDs, ref sErr, "SELECT STAGE_ID, STAGE_NAME, TIME_ALLOT FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = @p0 ORDER BY STAGE_ID", WFTeamId);
            SetArgs(ObjectType + " " + ObjectId, "Team " + WFTeamId, oDs == null ? (object)sErr : oDs.Tables[0].AsEnumerable().Select(r => SrvDb.Str(r["STAGE_NAME"])).ToList());
        }
        public void HideButtons() { foreach (Control c in Controls) if (c is Button) c.Visible = false; }
        public void ShowOptions() { txtArgs.Visible = true; }
        public void DockControl() { txtArgs.Dock = DockStyle.Fill; }
    }
}
