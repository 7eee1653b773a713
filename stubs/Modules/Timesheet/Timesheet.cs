// Stand-in for the maker's Timesheet module assembly (namespace Timesheet): the view pick lists the login's
// timesheet views (CUSTOM_VIEWS of the form ids given); the timesheet window the program only opens.
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Modules;

namespace Timesheet
{
    public class frmNewTimeSheetNew : StandInForm { public frmNewTimeSheetNew(ref Tools oTools) : base("Timesheet") { } }

    public class frmCustomiseTimesheetViews : Form
    {
        Tools oTools;
        readonly int iForm1, iForm2;
        public int iSelViewID = -1;
        public string sViewName = string.Empty;
        public frmCustomiseTimesheetViews(ref Tools roTools, int iFormId1, int iFormId2) { oTools = roTools; iForm1 = iFormId1; iForm2 = iFormId2; Text = "Timesheet Views"; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataSet oDs = null;
            string sErr = string.Empty;
            if (SrvDb.Pick(oTools, Text, false, ref oDs, ref sErr, "SELECT VIEW_ID, VIEW_NAME FROM CUSTOM_VIEWS WHERE OBJECT_TYPE IN (@p0, @p1) AND (LOGIN_NAME = @p2 OR IS_PUBLIC = 1)", iForm1, iForm2, oTools.LoginName) == 1
                && oDs.Tables[0].Rows.Count > 0)
            {
                iSelViewID = SrvDb.ToInt(oDs.Tables[0].Rows[0]["VIEW_ID"]);
                sViewName = SrvDb.Str(oDs.Tables[0].Rows[0]["VIEW_NAME"]);
            }
            BeginInvoke(new MethodInvoker(Close));
        }
    }
}
