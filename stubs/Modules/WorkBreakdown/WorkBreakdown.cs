// Stand-in for the maker's WorkBreakdown module assembly (namespace WorkBreakdown): the task operations the explorer
// calls, on WBS_DETAILS, WBS_OBJECTS and the workflow tables (a task's workflow run is WF_RUN with OBJECT_TYPE 'TSK');
// copy and paste go through the clipboard file the program names. The WBS windows the program only opens.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Modules;

namespace WorkBreakdown
{
    public class WBSTools
    {
        Tools oTools;
        public int FolderID;
        public WBSTools(ref Tools roTools) { oTools = roTools; }
        public WBSTools(ref Tools roTools, bool bAssignRequired) { oTools = roTools; }

        static IEnumerable<int> TaskIds(DataSet oDs)
        {
            if (oDs == null || oDs.Tables.Count == 0) return new int[0];
            DataTable oDt = oDs.Tables[0];
            string sCol = new[] { "TASK_ID", "ITEM_ID", "OBJECT_ID" }.FirstOrDefault(c => oDt.Columns.Contains(c));
            return sCol == null ? new int[0] : oDt.AsEnumerable().Where(r => r.RowState != DataRowState.Deleted).Select(r => SrvDb.ToInt(r[sCol])).Where(i => i > 0).ToList();
        }

        int Each(DataSet oDs, ref string sErr, string sSql, params object[] a)
        {
            try { int n = 0; foreach (int iTask in TaskIds(oDs)) n += SrvDb.Execute(oTools, sSql, new object[] { iTask }.Concat(a).ToArray()); return 1; }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>Starts a workflow run (its team's, WBS_DETAILS.WF_TEAM_ID) for each task that has none open.</summary>
        public int StartWF(DataSet oDsTasks, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRetBypass, ref bool bEnableMenu)
        {
            int iRet = Each(oDsTasks, ref sErr, "INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, STATUS, GUIDED_UNGUIDED) "
                + "SELECT (SELECT COALESCE(MAX(RUN_ID), 0) + 1 FROM WF_RUN), TASK_ID, 'TSK', WF_TEAM_ID, 0, 'U' FROM WBS_DETAILS WHERE TASK_ID = @p0 AND WF_TEAM_ID IS NOT NULL "
                + "AND NOT EXISTS (SELECT 1 FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'TSK' AND COALESCE(STATUS, 0) = 0)");
            bRouteSuccess = iRet == 1;
            bEnableMenu = true;
            return iRet;
        }

        public int SheduleandStart(DataSet oDs, int iOrderId, ref string sMsg, ref int iWFCount)
        {
            bool bRoute = false, bMenu = false; int iBypass = 0;
            int iRet = SheduleTask(0, oDs, ref sMsg, false);
            if (iRet == 1) iRet = StartWF(oDs, iOrderId, ref sMsg, ref bRoute, ref iBypass, ref bMenu);
            iWFCount = TaskIds(oDs).Count();
            return iRet;
        }

        /// <summary>Schedules the tasks: the plan (interim) dates become the baseline.</summary>
        public int SheduleTask(int iLevels, DataSet oDs, ref string sErr, bool bAsk)
        {
            return Each(oDs, ref sErr, "UPDATE WBS_DETAILS SET BASELINE_START_DATE = COALESCE(INTR_START_DATE, @p1), BASELINE_FINISH_DATE = COALESCE(INTR_FINISH_DATE, @p1) WHERE TASK_ID = @p0", DateTime.Today);
        }

        public void BypassTasks(string[] aTaskIds, bool bAsk, int iCalledFor)
        {
            if (bAsk && MessageBox.Show("Bypass the workflow of " + aTaskIds.Length + " task(s)?", oTools.ApplicationName, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            foreach (string s in aTaskIds) SrvDb.Execute(oTools, "UPDATE WF_RUN SET STATUS = 1 WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'TSK'", SrvDb.ToInt(s));
        }

        /// <summary>Closes the tasks' open runs.</summary>
        public void FlushWorkflow(DataSet oDs, int iOrderId, ref string sMsg, ref int iRet)
        {
            iRet = Each(oDs, ref sMsg, "UPDATE WF_RUN SET STATUS = 1 WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'TSK' AND COALESCE(STATUS, 0) = 0");
            if (iRet == 1) sMsg = "The workflow is flushed.";
        }

        public void Complete(DataSet oDs, ref string sErr)
        {
            Each(oDs, ref sErr, "UPDATE WBS_DETAILS SET PERCENT_COMPLETED = 100, ACT_FINISH_DATE = @p1 WHERE TASK_ID = @p0", DateTime.Now);
        }

        public int ReviseTask(DataSet oDs, ref string sMsg, ref NucleusEnumerators.ReturnCode_Nucleus eRet)
        {
            int iRet = Each(oDs, ref sMsg, "UPDATE WBS_DETAILS SET TASK_REVNO = COALESCE(TASK_REVNO, 0) + 1, PERCENT_COMPLETED = 0, ACT_FINISH_DATE = NULL WHERE TASK_ID = @p0");
            eRet = iRet == 1 ? NucleusEnumerators.ReturnCode_Nucleus.Success : NucleusEnumerators.ReturnCode_Nucleus.Fail;
            return iRet;
        }

        /// <summary>Sets the tasks' approval status to the one the user picks (APPROV_STAT_MSTR).</summary>
        public int UpdateApprovalStatusCode(DataSet oDs, int iOrderId, ref string sMsg)
        {
            DataSet oPick = null;
            int iRet = SrvDb.Pick(oTools, "Approval Status", false, ref oPick, ref sMsg, "SELECT APP_STAT_CODE, DESCRIPTION FROM APPROV_STAT_MSTR ORDER BY APP_STAT_CODE");
            if (iRet != 1 || oPick.Tables[0].Rows.Count == 0) return iRet;
            return Each(oDs, ref sMsg, "UPDATE WBS_DETAILS SET APP_STATUS_CODE = @p1 WHERE TASK_ID = @p0", SrvDb.Str(oPick.Tables[0].Rows[0][0]));
        }

        /// <summary>Deletes the tasks and their object links; bIsProject tells whether the tasks went (the caller then refreshes its list).</summary>
        public void DeleteTask(DataSet oDs, ref bool bIsProject)
        {
            string sErr = string.Empty;
            Each(oDs, ref sErr, "DELETE FROM WBS_OBJECTS WHERE TASK_ID = @p0");
            bIsProject = Each(oDs, ref sErr, "DELETE FROM WBS_DETAILS WHERE TASK_ID = @p0") == 1 && TaskIds(oDs).Any();
        }

        /// <summary>Keeps the copied tasks in the clipboard file.</summary>
        public void CopyTask(DataSet oDs, string sClipFile, int iWBS_ID, int iOperation, ref string sErr)
        {
            try { Directory.CreateDirectory(Path.GetDirectoryName(sClipFile)); oDs.WriteXml(sClipFile, XmlWriteMode.WriteSchema); }
            catch (Exception ex) { sErr = ex.Message; }
        }

        /// <summary>Pastes the clipboard's tasks into this work breakdown: copies of their WBS_DETAILS rows with new ids.</summary>
        public int PasteTask(NucleusEnumerators.Task.PasteOption eOption, string sClipFile, int iOperation, int iWBS_ID, DataSet oDsExtra, ref string sErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs.ReadXml(sClipFile);
                foreach (int iTask in TaskIds(oDs))
                {
                    DataTable oDt = SrvDb.Query(oTools, "SELECT * FROM WBS_DETAILS WHERE TASK_ID = @p0", iTask);
                    if (oDt.Rows.Count == 0) continue;
                    DataRow r = oDt.Rows[0];
                    r["TASK_ID"] = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COALESCE(MAX(TASK_ID), 0) + 1 FROM WBS_DETAILS"));
                    if (iWBS_ID > 0) r["WBS_ID"] = iWBS_ID;
                    var aCols = oDt.Columns.Cast<DataColumn>().ToList();
                    SrvDb.Execute(oTools, "INSERT INTO WBS_DETAILS (" + string.Join(",", aCols.Select(c => c.ColumnName)) + ") VALUES (" + string.Join(",", aCols.Select((c, i) => "@p" + i)) + ")", r.ItemArray);
                }
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>Links the item the user picks from the project's documents (iOrderId; the title names the project) to the tasks as a referred item (LINK_TYPE 1).</summary>
        public int AddRelatedItem(DataSet oDs, int iOrderId, string sItemDesc, string sOrderDesc, ref string sErr)
        {
            DataSet oPick = null;
            int iRet = SrvDb.Pick(oTools, "Related Item: " + sItemDesc + " " + sOrderDesc, true, ref oPick, ref sErr, "SELECT IDOC_ID, DOC_NO, DOC_DESCRIPTION FROM DOC_INFO WHERE ORDER_ID = @p0 ORDER BY DOC_NO", iOrderId);
            if (iRet != 1) return iRet;
            foreach (DataRow r in oPick.Tables[0].Rows)
                if (Each(oDs, ref sErr, "INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) VALUES (@p0, @p1, @p2, 1)", SrvDb.ToInt(r["IDOC_ID"]), (int)Enumerators.Objects.Document) != 1) return -1;
            return 1;
        }

        /// <summary>The SQL that adds the resources (LOGIN_NAME rows) to the task (WBS_TASK_RESOURCE_DUR).</summary>
        public void AddResources(int iTaskId, int iRevNo, DataSet oDsResources, ref string[] aQueries, ref string sErr)
        {
            if (oDsResources == null || oDsResources.Tables.Count == 0 || !oDsResources.Tables[0].Columns.Contains("LOGIN_NAME")) { aQueries = new string[0]; return; }
            aQueries = oDsResources.Tables[0].AsEnumerable().Select(r => "INSERT INTO WBS_TASK_RESOURCE_DUR (TASK_ID, LOGIN_NAME) VALUES (" + iTaskId + ", N'" + oTools.CompileSQL(SrvDb.Str(r["LOGIN_NAME"])) + "')").ToArray();
        }

        /// <summary>The resources of the workflow team's stages (WF_RUN_STAGE_RES_LIST of the team's runs); no budget is kept here.</summary>
        public void Get_UsersFromWorkflow(int iWFTeamId, int iTaskId, int iTaskRevNo, bool bDocumentTask, int iDocGenoKey, int iOrderId, int iSystemId, int iAreaId, int iNoBudget,
            ref decimal dBudgetCost, ref decimal dBudgetHrs, ref decimal dLeadTime, ref DataSet oDsResources, ref DataSet oDsResGroups, ref DataSet oDsCopyTaskRes, ref string sErr)
        {
            SrvDb.Fill(oTools, ref oDsResources, ref sErr, "SELECT DISTINCT L.LOGIN_NAME, U.USER_NAME FROM WF_RUN R INNER JOIN WF_RUN_STAGE_RES_LIST L ON L.RUN_ID = R.RUN_ID LEFT JOIN USER_MSTR U ON U.LOGIN_NAME = L.LOGIN_NAME WHERE R.WF_TEAM_ID = @p0", iWFTeamId);
            dLeadTime = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COALESCE(SUM(TIME_ALLOT), 0) FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = @p0", iWFTeamId));
        }

        /// <summary>The tasks' routings (WF_RUN_ROUTING_HISTORY of their runs) with SEQUENCE and ROUTE_SUB_TYPE; the row count.</summary>
        public int GetWorkFolwDetails(List<string> lTasks, ref DataSet oDs, ref string sErr)
        {
            string sIds = string.Join(",", lTasks.Select(s => SrvDb.ToInt(s)));
            if (sIds.Length == 0) return 0;
            int iRet = SrvDb.Fill(oTools, ref oDs, ref sErr, "SELECT R.OBJECT_ID AS TASK_ID, H.RUN_ID, H.ROUTING_ID, H.ROUTING_ID AS SEQUENCE, H.ROUTE_SUB_TYPE, H.SENT_BY FROM WF_RUN R INNER JOIN WF_RUN_ROUTING_HISTORY H ON H.RUN_ID = R.RUN_ID WHERE R.OBJECT_TYPE = 'TSK' AND R.OBJECT_ID IN (" + sIds + ")");
            return iRet == 1 ? oDs.Tables[0].Rows.Count : iRet;
        }

        public int SetRuleset(int iTaskId, out string sErr)
        {
            sErr = string.Empty;
            try { SrvDb.Execute(oTools, "INSERT INTO WBS_TASK_RULE_SET (TASK_ID, TASK_REV_NO) SELECT TASK_ID, COALESCE(TASK_REVNO, 0) FROM WBS_DETAILS WHERE TASK_ID = @p0", iTaskId); return 1; }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        public int ShowCustomerWorkspace(DataSet oDs, out string sErr) { sErr = string.Empty; new StandInForm("Customer Workspace", oDs).ShowDialog(); return 1; }

        public void ShowDetails(DataSet oDs, ref DataSet oDsOut, ref DataTable oDtTemplate, ref string sStatus, ref frmTaskDetails frmTask, int i1, int i2, int i3, int i4, int i5, int i6)
        {
            frmTask = new frmTaskDetails(ref oTools) { ODsTasks = oDs };
            frmTask.ShowDialog();
        }

        public void ValidateAndShowWorkFlow(DataSet oDs, int iOrderId, int iSelectedRows)
        {
            string sErr = string.Empty;
            int iTask = TaskIds(oDs).FirstOrDefault();
            new Workflow.CommonSearch(ref oTools).ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.IndividualWorkFlow, iTask, "TSK", ref sErr);
        }

        /// <summary>The task's correspondence (WBS_OBJECTS links of type Correspondence) in oDs; iCount their number.</summary>
        public int ViewCorrespondences(int iTaskId, DataSet oDs, ref int iCount, int iMode, ref string sErr)
        {
            DataSet oOut = null;
            if (SrvDb.Fill(oTools, ref oOut, ref sErr, "SELECT D.IDOC_ID, D.DOC_NO, D.DOC_DESCRIPTION FROM WBS_OBJECTS O INNER JOIN DOC_INFO D ON D.IDOC_ID = O.OBJECT_ID WHERE O.TASK_ID = @p0 AND O.OBJECT_TYPE = @p1", iTaskId, (int)Enumerators.Objects.Correspondence) != 1) return -1;
            iCount = oOut.Tables[0].Rows.Count;
            new StandInForm("Correspondence of task " + iTaskId, oOut).ShowDialog();
            return 1;
        }

        public void ViewDocuments(int iMode, int iTaskId)
        {
            DataSet oOut = null; string sErr = string.Empty;
            SrvDb.Fill(oTools, ref oOut, ref sErr, "SELECT D.IDOC_ID, D.DOC_NO, D.DOC_DESCRIPTION FROM WBS_OBJECTS O INNER JOIN DOC_INFO D ON D.IDOC_ID = O.OBJECT_ID WHERE O.TASK_ID = @p0 AND O.OBJECT_TYPE = 0 AND O.LINK_TYPE = @p1", iTaskId, iMode);
            new StandInForm("Documents of task " + iTaskId, (object)oOut ?? sErr).ShowDialog();
        }

        public int ViewSpectre(int iCount, int iItemId, ref string sMsg) { new StandInForm("Spectre", iCount, iItemId).ShowDialog(); return 1; }
    }

    public class WBSFunctions
    {
        Tools oTools;
        public WBSFunctions(ref Tools roTools) { oTools = roTools; }

        /// <summary>Gives the task's documents (WBS_OBJECTS) the task's document genealogy (WBS_DETAILS.DOC_GENO_KEY).</summary>
        public int AssignDocumentGenealogyintoTask(int iTaskId, out string sErr)
        {
            sErr = string.Empty;
            try
            {
                SrvDb.Execute(oTools, "UPDATE DOC_INFO SET GENO_KEY = (SELECT DOC_GENO_KEY FROM WBS_DETAILS WHERE TASK_ID = @p0) WHERE IDOC_ID IN (SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID = @p0 AND OBJECT_TYPE = 0) "
                    + "AND (SELECT DOC_GENO_KEY FROM WBS_DETAILS WHERE TASK_ID = @p0) IS NOT NULL", iTaskId);
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
    }

    public class frmTaskDetails : StandInForm
    {
        public enum OperationMode { Normal, CREATE, EDIT, Approve, AddTask, Only_View }
        public class DCNArgs : EventArgs { public int viDOC_ID, viTask_ID; }

        Tools oTools;
        public OperationMode eOperationMode;
        public int iTask_ID, IWBS_ID, iOrder_ID, iTasklevel, FolderID, iCalledFromPersonalFolder, iCalledFromUsageInformation, iCalledFromWS, iCalledSend;
        public bool CallForWfDetals, bCalledFromTask;
        public string SOrderStart = string.Empty, SOrderEnd = string.Empty;
        public DataSet ODsTasks, ODsTasksOriginal, PFProps2Inherit;
        public DataTable ODtNucleusTasks_OnLoad;

        public frmTaskDetails(ref Tools roTools) : base("Task Details") { oTools = roTools; }
        public frmTaskDetails(ref Tools roTools, int iMode) : base("Task Details", iMode) { oTools = roTools; }
        public frmTaskDetails(ref Tools roTools, ref string sInputOutput, ref int[] aKeys) : base("Task Details", sInputOutput, aKeys) { oTools = roTools; }

        /// <summary>Loads the task's row (iTask_ID) and shows it.</summary>
        public int Get_TaskDetails(ref string sErr)
        {
            int iRet = SrvDb.Fill(oTools, ref ODsTasks, ref sErr, "SELECT TASK_ID, TASK_CODE, TASK_NAME, WBS_ID, STATUS, PERCENT_COMPLETED FROM WBS_DETAILS WHERE TASK_ID = @p0", iTask_ID);
            if (iRet == 1) SetArgs(eOperationMode, ODsTasks.Tables[0].Rows.Count > 0 ? string.Join(" | ", ODsTasks.Tables[0].Rows[0].ItemArray) : "Task " + iTask_ID);
            return iRet;
        }

        /// <summary>Shows the task (in AddTask mode asks the new task's name); the task's WBS goes to the recent items (they open a WBS, not a task).</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (eOperationMode == OperationMode.AddTask) AddTaskName();
            SetArgs(eOperationMode, iTask_ID > 0 ? (object)("Task " + iTask_ID) : ODsTasks);
            SaveRecentItem(oTools, SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT WBS_ID FROM WBS_DETAILS WHERE TASK_ID = @p0", iTask_ID)), 2, "WBS", "SELECT WBS_NAME FROM WBS_HEADER WHERE WBS_ID = @p0");
        }

        /// <summary>A box for the new task's name; Add makes it a task of the work breakdown IWBS_ID at level iTasklevel and closes.</summary>
        void AddTaskName()
        {
            var txtName = new TextBox { Dock = DockStyle.Top };
            var btnAdd = new Button { Text = "Add", Dock = DockStyle.Bottom };
            btnAdd.Click += (s, e) =>
            {
                if (txtName.Text.Trim().Length == 0) return;
                iTask_ID = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COALESCE(MAX(TASK_ID), 0) + 1 FROM WBS_DETAILS"));
                SrvDb.Execute(oTools, "INSERT INTO WBS_DETAILS (TASK_ID, WBS_ID, TASK_NAME, TASK_LEVEL, TASK_REVNO, STATUS, PERCENT_COMPLETED) VALUES (@p0, @p1, @p2, @p3, 0, 0, 0)",
                    iTask_ID, IWBS_ID, txtName.Text.Trim(), iTasklevel);
                DialogResult = DialogResult.OK;
            };
            Controls.Add(txtName);
            Controls.Add(btnAdd);
            Controls.Add(new Label { Text = "Name of the new task", Dock = DockStyle.Top });
            AcceptButton = btnAdd;
        }
    }

    public class frmWBSMain : StandInForm
    {
        public delegate void InvokeDCNFromTask(object Sender, frmTaskDetails.DCNArgs e);
        public delegate void ReviseDocFromTask(object Sender, DCRArgs e);
        public event InvokeDCNFromTask NewDCNFromTask;
        public event ReviseDocFromTask DocReviseFromTask;
        public int iWBS_ID, iDisplayWBSForOrder, iWBSLoadedForNew, FolderID;

        public frmWBSMain(ref Tools oTools) : base("Work Breakdown") { }
        /// <summary>A new work breakdown: it needs a project to belong to (bActive false with sErr when there is none).</summary>
        public frmWBSMain(ref Tools oTools, ref bool bActive, ref string sErr) : base("Work Breakdown")
        {
            bActive = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM ORDER_MASTER")) > 0;
            if (!bActive) sErr = "There is no project yet to create a work breakdown for.";
        }

        public void DisplayWBSDetails() { SetArgs("WBS " + iWBS_ID); }
    }

    public class frmExportTemplate : StandInForm { public frmExportTemplate(ref Tools oTools, int iObjectType) : base("Export Template", iObjectType) { } }
    public class frmNotification : StandInForm { public frmNotification(ref Tools oTools, int iGenoKey) : base("Notification", iGenoKey) { } }

    /// <summary>Picks the template fields (OBJECT_FIELD_MSTR) and where to write the template; bOk when confirmed.</summary>
    public class frmGenerateTemplate : Form
    {
        Tools oTools;
        public int iWbsId, iGeno_key;
        public bool bOk, bBasic = true, bChooseCols;
        public string sFilePath = string.Empty;
        public DataSet oDsTemplateFiels;
        public frmGenerateTemplate(ref Tools roTools, int iMode) { oTools = roTools; Text = "Generate Template"; }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string sErr = string.Empty;
            if (SrvDb.Pick(oTools, "Template Fields", true, ref oDsTemplateFiels, ref sErr, "SELECT * FROM OBJECT_FIELD_MSTR") == 1)
                using (var dlg = new SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx", FileName = "Template.xlsx" })
                    if (dlg.ShowDialog() == DialogResult.OK) { sFilePath = dlg.FileName; bChooseCols = true; bOk = true; }
            BeginInvoke(new MethodInvoker(Close));
        }
    }
}
