// Stand-in for the maker's Reports module assembly (namespaces Reports, Reports.CustomReports): opening a report
// view queues its report file (REPORT_CONFIG_VIEW.RDL_FILE_ID) as a PDF_CONVERSION_REQUEST, which the program's
// PDF-report checking copies out of the vault and opens; the pickers list the database's rows; the other windows
// the program only opens.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Modules;

namespace Reports
{
    public class CustomReport
    {
        Tools oTools;
        public CustomReport(ref Tools roTools) { oTools = roTools; }

        /// <summary>Queues the report view's file for the PDF-report checking when the login may see it (REPORT_VIEW_USERS / REPORT_VIEW_GROUPS, or a view shared with no one in particular).</summary>
        public int OpenReport(int? iViewID, int iObjectKey, ref string sErr)
        {
            try
            {
                DataTable oDt = SrvDb.Query(oTools, "SELECT RDL_FILE_ID, RDL_FILE_NAME, "
                    + "(SELECT COUNT(*) FROM REPORT_VIEW_USERS WHERE VIEW_ID = @p0) + (SELECT COUNT(*) FROM REPORT_VIEW_GROUPS WHERE VIEW_ID = @p0) AS N_SHARED, "
                    + "(SELECT COUNT(*) FROM REPORT_VIEW_USERS WHERE VIEW_ID = @p0 AND LOGIN_NAME = @p1) + (SELECT COUNT(*) FROM REPORT_VIEW_GROUPS G INNER JOIN USERS_IN_GROUP U ON U.GROUP_CODE = G.GROUP_CODE WHERE G.VIEW_ID = @p0 AND U.LOGIN_NAME = @p1) AS N_MINE "
                    + "FROM REPORT_CONFIG_VIEW WHERE VIEW_ID = @p0", iViewID ?? -1, oTools.LoginName);
                if (oDt.Rows.Count == 0) { sErr = "The report view does not exist."; return -1; }
                DataRow r = oDt.Rows[0];
                if (SrvDb.ToInt(r["N_SHARED"]) > 0 && SrvDb.ToInt(r["N_MINE"]) < 1) { sErr = "You have no access to this report."; return -1; }
                SrvDb.Execute(oTools, "INSERT INTO PDF_CONVERSION_REQUEST (LOGIN_NAME, OBJECT_TYPE, QUEUE_ID, STATUS, FILE_ID, ORIGINAL_FILENAME) "
                    + "SELECT @p0, 16, COALESCE(MAX(QUEUE_ID), 0) + 1, 1, @p1, @p2 FROM PDF_CONVERSION_REQUEST", oTools.LoginName, SrvDb.ToInt(r["RDL_FILE_ID"]), SrvDb.Str(r["RDL_FILE_NAME"]));
                oTools.bStopReportChecking = false;
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        public int ViewRdlFiles(string sFileId, string sFileName)
        {
            string sErr = string.Empty;
            int iRet = new Utilities.DocumentTools(ref oTools).View_File(SrvDb.ToInt(sFileId), ref sErr);
            if (iRet != 1) MessageBox.Show(sErr, sFileName);
            return iRet;
        }
    }

    public class frmReportMainUI : StandInForm { public frmReportMainUI(ref Tools oTools) : base("Reports") { } }
    public class frmConfigureReport : StandInForm { public frmConfigureReport(ref Tools oTools, int iViewID, ref DataRow drView) : base("Configure Report", iViewID, drView == null ? null : drView.ItemArray) { } }
}

namespace Reports.CustomReports
{
    public class cCustomReports
    {
        Tools oTools;
        public cCustomReports(ref Tools roTools) { oTools = roTools; }

        /// <summary>All project ids, comma separated.</summary>
        public int Get_All_Projects(ref string sSelected, string sErr)
        {
            try { sSelected = string.Join(",", SrvDb.Query(oTools, "SELECT ORDER_ID FROM ORDER_MASTER ORDER BY ORDER_ID").AsEnumerable().Select(r => SrvDb.Str(r[0]))); return 1; }
            catch { return -1; }
        }
    }

    public class frmCustomReport : StandInForm { public frmCustomReport(ref Tools oTools) : base("Custom Reports") { } }
    public class frmSelectedReportCriteria : StandInForm { public frmSelectedReportCriteria(ref Tools oTools, ref DataSet oDs, ref bool bNoData) : base("Report Criteria", oDs) { } }
    public class frmVariableParameter : StandInForm { public frmVariableParameter(ref Tools oTools, ref int? iViewID) : base("Report Parameters", iViewID) { } }

    /// <summary>Picks tasks (WBS_DETAILS); bOk and oDsTaskSearch give the pick.</summary>
    public class frmTaskName : Form
    {
        Tools oTools;
        readonly bool bMulti;
        public bool bOk;
        public DataSet oDsTaskSearch;
        public frmTaskName(ref Tools roTools, bool bMultiple) { oTools = roTools; bMulti = bMultiple; Text = "Tasks"; }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string sErr = string.Empty;
            bOk = SrvDb.Pick(oTools, Text, bMulti, ref oDsTaskSearch, ref sErr, "SELECT TASK_ID, TASK_CODE, TASK_NAME, WBS_ID, TASK_LEVEL, GENO_KEY FROM WBS_DETAILS ORDER BY WBS_ID, TASK_CODE") == 1;
            BeginInvoke(new MethodInvoker(Close));
        }
    }

    /// <summary>Picks task genealogies: sTaskGeno the picked tasks' GENO_KEYs, sTskLevels their levels (comma separated).</summary>
    public class frmTaskGenealogy : Form
    {
        Tools oTools;
        readonly bool bSingle;
        public bool bCancelled = true;
        public string sTaskGeno, sTskLevels;
        public frmTaskGenealogy(ref Tools roTools, ref string rsGeno, ref string rsLevels, bool bIsSingle) { oTools = roTools; sTaskGeno = rsGeno; sTskLevels = rsLevels; bSingle = bIsSingle; Text = "Task Genealogy"; }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataSet oDs = null;
            string sErr = string.Empty;
            if (SrvDb.Pick(oTools, Text, !bSingle, ref oDs, ref sErr, "SELECT DISTINCT TASK_LEVEL, GENO_KEY, TASK_NAME FROM WBS_DETAILS WHERE GENO_KEY IS NOT NULL ORDER BY TASK_LEVEL") == 1)
            {
                bCancelled = false;
                sTaskGeno = string.Join(",", oDs.Tables[0].AsEnumerable().Select(r => SrvDb.Str(r["GENO_KEY"])));
                sTskLevels = string.Join(",", oDs.Tables[0].AsEnumerable().Select(r => SrvDb.Str(r["TASK_LEVEL"])));
            }
            BeginInvoke(new MethodInvoker(Close));
        }
    }
}
