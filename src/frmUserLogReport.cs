/*
 * A Windows Forms report of user login sessions: the user picks a date range and, optionally, a
 * list of users, user groups or disciplines, then generates a grid of sessions with login and
 * logout times and durations that can be exported to an XLS file. Choosing a filter type in the
 * combo sets iTypeofSelection and the captions; the selection button then loads matching codes
 * into the tree list and records that type in iFinalSelection. Generating builds a SQL statement
 * from the pickers' text and the loaded codes, runs it through oTools.GetData into oDsQuery and
 * binds the grid. Clear resets the pickers, filter list and grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using WMsg;

namespace WelleRa
{

    public class frmUserLogReport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Filter kinds offered by cboSelection; the form stores them as plain ints in
        /// iTypeofSelection and iFinalSelection rather than as enum values.
        /// </summary>
        public enum Selection
        {
            None = 0,
            Users = 1,
            UserGroups = 2,
            Discipline = 3
        };

        private Shared.Tools oTools;
        /// <summary>
        /// Filter type picked in the combo; it changes as soon as the combo changes, before any
        /// list has been loaded.
        /// </summary>
        private int iTypeofSelection = (int)Selection.None;
        /// <summary>
        /// Filter type of the list actually loaded into xtlSelection; tsbtnGenerate_Click reads
        /// this one, so the WHERE clause matches the codes shown even if the combo has since
        /// changed.
        /// </summary>
        private int iFinalSelection = (int)Selection.None;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtnGenerate;
        private System.Windows.Forms.ToolStripButton btnExport;
        private System.Windows.Forms.ToolStripButton tsbtnClear;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.ToolStripMenuItem tsDefaultView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem tsChooseColumns;
        private System.Windows.Forms.ToolStripMenuItem tsCustomViews;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSelection;
        private System.Windows.Forms.ComboBox cboSelection;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.GridControl grdLog;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLog;
        private DevExpress.XtraGrid.Columns.GridColumn gcDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcLoginName;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcDiscipline;
        private DevExpress.XtraGrid.Columns.GridColumn gcStart;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.Columns.GridColumn gcFinish;
        private DevExpress.XtraGrid.Columns.GridColumn gcDuration;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraTreeList.TreeList xtlSelection;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        /// <summary>
        /// Holds the last query result; the grid is bound to its first table's DefaultView, so it
        /// must stay alive for as long as the grid shows those rows.
        /// </summary>
        private DataSet oDsQuery = new DataSet();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Keeps the passed Tools object for data access, dates and error logging; every handler
        /// below relies on oTools being set here.
        /// </summary>
        public frmUserLogReport(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnSelection_Click(object sender, System.EventArgs e)
        {
            // Lookup helper that returns the users, groups or disciplines offered as filter
            // values.
            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);

            String sErrMsg = String.Empty;
            DataSet oDsGrid = null;
            Int32 iRetVal = 0;

            try
            {
                // With no filter type chosen there is nothing to load, so the current list is left
                // as it is.
                if (iTypeofSelection == (int)Selection.None)
                    return;

                // The literal 1 here, and 2 and 3 below, match Selection.Users, UserGroups and
                // Discipline.
                if (iTypeofSelection == 1)
                {
                    iRetVal = oSearch.Get_SelectUsers(ref oDsGrid, ref sErrMsg, false, null);
                    // An empty or missing result returns early, leaving the previous list and
                    // iFinalSelection unchanged.
                    if (oDsGrid != null && oDsGrid.Tables.Count != 0 && oDsGrid.Tables[0].Rows.Count != 0)
                    {
                        // The columns are renamed to CODE and DESCRIPTION because the tree list
                        // columns bind to those field names and tsbtnGenerate_Click reads each
                        // node's "CODE" value.
                        oDsGrid.Tables[0].Columns.Remove("ROW_STATUS");
                        oDsGrid.Tables[0].Columns["LOGIN_NAME"].ColumnName = "CODE";
                        oDsGrid.Tables[0].Columns["USER_NAME"].ColumnName = "DESCRIPTION";
                    }
                    else
                        return;
                }

                if (iTypeofSelection == 2)
                {
                    iRetVal = oSearch.Get_SelectGroups(ref oDsGrid, ref sErrMsg);
                    if (oDsGrid != null && oDsGrid.Tables.Count != 0 && oDsGrid.Tables[0].Rows.Count != 0)
                    {
                        oDsGrid.Tables[0].Columns.Remove("ROW_STATUS");
                        oDsGrid.Tables[0].Columns["GROUP_CODE"].ColumnName = "CODE";
                        oDsGrid.Tables[0].Columns["GROUP_DESC"].ColumnName = "DESCRIPTION";
                    }
                    else
                        return;
                }

                if (iTypeofSelection == 3)
                {
                    // Resets the out data set before the discipline lookup fills it.
                    oDsGrid = null;
                    iRetVal = oSearch.Get_Discipline(ref oDsGrid, 1, ref sErrMsg);
                    if (oDsGrid != null && oDsGrid.Tables.Count != 0 && oDsGrid.Tables[0].Rows.Count != 0)
                    {
                        // Unlike the user and group branches, this result has no ROW_STATUS column
                        // removed.
                        oDsGrid.Tables[0].Columns["DISPLN_CODE"].ColumnName = "CODE";
                        oDsGrid.Tables[0].Columns["DISPLN_NAME"].ColumnName = "DESCRIPTION";
                    }
                    else
                        return;
                }

                // Clears existing nodes and unbinds before rebinding, so the list shows only the
                // newly fetched codes.
                xtlSelection.Nodes.Clear();
                xtlSelection.DataSource = null;
                xtlSelection.KeyFieldName = "CODe";
                xtlSelection.DataSource = oDsGrid.Tables[0];
                // Recorded only after a successful bind, so generation always uses the type of the
                // codes on screen.
                iFinalSelection = iTypeofSelection;
            }
            catch (Exception Ex)
            {
                // Logging is wrapped separately so that a failure to log is ignored and the
                // message box still appears.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Freamework");
                }
                catch { }

                if (Ex.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(Ex.Message);
            }


        }

        private void cboSelection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Matches the displayed item text; any text other than these three, including
                // "<None>", falls to the final branch, which disables loading.
                if (cboSelection.Text == "Users")
                {
                    iTypeofSelection = (int)Selection.Users;
                    xtlSelection.DataSource = null;
                    lblCaption.Text = "Users:";
                    treeListColumn3.Caption = "Login Name";
                    treeListColumn3.VisibleIndex = 1;
                    treeListColumn4.Caption = "User Name";
                    treeListColumn4.VisibleIndex = 0;
                    btnSelection.Enabled = true;
                }
                else if (cboSelection.Text == "User Groups")
                {
                    iTypeofSelection = (int)Selection.UserGroups;
                    xtlSelection.DataSource = null;
                    lblCaption.Text = "User Groups:";
                    // For groups the code column is hidden, so only the description shows, though
                    // CODE is still bound for the query.
                    treeListColumn3.VisibleIndex = -1;
                    treeListColumn3.Caption = "Description";
                    treeListColumn4.VisibleIndex = 1;
                    btnSelection.Enabled = true;
                }
                else if (cboSelection.Text == "Discipline")
                {
                    iTypeofSelection = (int)Selection.Discipline;
                    xtlSelection.DataSource = null;
                    lblCaption.Text = "Discipline:";
                    treeListColumn3.Caption = "Discipline Code";
                    treeListColumn4.Caption = "Description";
                    btnSelection.Enabled = true;
                    treeListColumn3.VisibleIndex = 0;
                    treeListColumn3.VisibleIndex = 0;
                }
                else
                {
                    iTypeofSelection = (int)Selection.None;
                    xtlSelection.DataSource = null;
                    lblCaption.Text = "Filter List:";
                    btnSelection.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Places the form at the top-left and sets both pickers from the date returned by
        /// oTools.GetDate: start at that moment, end at 23:59 of the same day.
        /// </summary>
        private void frmUserLogReport_Load(object sender, System.EventArgs e)
        {
            try
            {
                String sStartDate = String.Empty;
                String sErrMsg = String.Empty;
                this.Left = 0;
                this.Top = 0;
                Int32 iRetVal = oTools.GetDate(ref sStartDate, ref sErrMsg);

                dateTimePicker1.Format = DateTimePickerFormat.Custom;
                dateTimePicker1.CustomFormat = "dd-MMM-yyyy HH:mm tt";
                // Reformats the returned date as yyyy/MM/dd with en-US rules so that the first ten
                // characters are the date part taken below.
                sStartDate = Convert.ToDateTime(sStartDate).ToString("yyyy/MM/dd HH:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                dateTimePicker1.Value = Convert.ToDateTime(sStartDate);

                dateTimePicker2.Format = DateTimePickerFormat.Custom;
                dateTimePicker2.CustomFormat = "dd-MMM-yyyy HH:mm tt";
                // Substring(0, 10) keeps "yyyy/MM/dd", so a start of 2024/03/05 14:20 PM gives an
                // end of 2024/03/05 23:59:00.
                sStartDate = Convert.ToDateTime(sStartDate.Substring(0, 10)).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + " " + "23:59:00";
                dateTimePicker2.Value = Convert.ToDateTime(sStartDate);
                cboSelection.Text = "<None>";

                Shared.CWEIManager CWManager = null;
                Object rFormObject = null;

                CWManager = new Shared.CWEIManager(ref oTools);
                rFormObject = this;
                string sCaption = string.Empty;

                // Passes the form by reference along with the module name and form name; a result
                // other than 1 is not acted on.
                if (CWManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref rFormObject, ref sCaption) != 1)
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one SQL statement, runs it and binds the result; any failure, including a non-1
        /// return from GetData, is logged and shown in a message box.
        /// </summary>
        private void tsbtnGenerate_Click(object sender, System.EventArgs e)
        {
            try
            {
                String sCondition = String.Empty;
                String[] sOptions = new String[1];

                String sErrMsg = String.Empty;
                String sCurDate = String.Empty;

                System.Text.StringBuilder oSQLStatement = new System.Text.StringBuilder();

                // The current date is used as the logout time for sessions whose logout is stored
                // as '00:00:00' in the range test below.
                Int32 iRetVal = oTools.GetDate(ref sCurDate, ref sErrMsg);

                // CONVERT styles 108, 103 and 112 give hh:mi:ss, dd/mm/yyyy and yyyymmdd text;
                // SORT_DATE exists only for the ORDER BY, since DATE in dd/mm/yyyy would sort
                // wrongly as text.
                oSQLStatement.Append("*,SELECT DISTINCT USER_LOG.LOGIN_NAME,USER_MSTR.USER_NAME,CONVERT(VARCHAR,USER_LOG.LOGIN_ON,108)LOGIN_ON,");
                oSQLStatement.Append("CONVERT(VARCHAR,USER_LOG.LOGOUT_ON,108)LOGOUT_ON,CONVERT(VARCHAR,USER_LOG.LOGIN_ON,103)DATE,CONVERT(VARCHAR,USER_LOG.LOGIN_ON,112)SORT_DATE,");
                // The minute difference is divided by 60 and rounded to two places, so MINS holds
                // hours: login 09:00 and logout 10:30 gives 90 / 60 = 1.5; an unset 1900-01-01
                // logout is measured up to the current time.
                oSQLStatement.Append("ROUND((cONVERT(FLOAT,datediff(mi,USER_LOG.LOGIN_ON,case when USER_LOG.LOGOUT_ON='1900-01-01 00:00:00:000' then getdate() else USER_LOG.LOGOUT_ON end))/60),2) MINS ,DISCIPLINE_MSTR.DISPLN_NAME FROM USER_LOG ");
                oSQLStatement.Append("INNER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME=USER_LOG.LOGIN_NAME ");
                // The inner joins to group tables mean users in no group are never listed, while
                // the left join keeps users without a discipline.
                oSQLStatement.Append("INNER JOIN USERS_IN_GROUP ON USERS_IN_GROUP.LOGIN_NAME=USER_MSTR.LOGIN_NAME ");
                oSQLStatement.Append("INNER JOIN USER_GROUP_MSTR ON USER_GROUP_MSTR.GROUP_CODE=USERS_IN_GROUP.GROUP_CODE ");
                oSQLStatement.Append("LEFT JOIN DISCIPLINE_MSTR ON DISCIPLINE_MSTR.DISPLN_CODE=USER_MSTR.DISPLN_CODE ");
                // Uses the pickers' Text, which is their custom "dd-MMM-yyyy HH:mm tt" format, so
                // the database must be able to parse that form; quotes in the current date are
                // doubled for the literal.
                oSQLStatement.Append("WHERE USER_LOG.LOGIN_ON >=N'" + dateTimePicker1.Text + "' and ( case when USER_LOG.LOGOUT_ON='00:00:00' then N'" + sCurDate.Replace("'", "''") + "'else USER_LOG.LOGOUT_ON end <=N'" + dateTimePicker2.Text + "')");


                // With no codes loaded, no extra condition is added and all users in the date
                // range are reported.
                if (xtlSelection.Nodes.Count > 0)
                {
                    sCondition += " AND (";
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode Tn in xtlSelection.Nodes)
                    {
                        string sCode = string.Empty;

                        sCode = Tn["CODE"].ToString();

                        if (iFinalSelection == (int)Selection.Discipline)
                        {
                            sCondition = sCondition + " DISCIPLINE_MSTR.DISPLN_CODE =N'" + sCode.Replace("'", "''") + "' OR ";
                        }

                        if (iFinalSelection == (int)Selection.UserGroups)
                        {
                            // Group codes are inserted as numbers; a code that does not parse as
                            // an integer throws here and ends up in the catch below.
                            sCondition = sCondition + " USER_GROUP_MSTR.GROUP_CODE =" + Convert.ToInt32(sCode) + " OR ";
                        }

                        if (iFinalSelection == (int)Selection.Users)
                        {
                            sCondition = sCondition + " USER_LOG.LOGIN_NAME  =N'" + sCode.Replace("'", "''") + "' OR ";
                        }

                    }
                    // Removes the trailing "OR " and closes the bracket: " AND ( X OR Y OR "
                    // becomes " AND ( X OR Y  )".
                    sCondition = sCondition.Substring(0, sCondition.Length - 3) + " )";

                    oSQLStatement.Append(sCondition);
                }
                // Rows are ordered by day, then by login time text within the day.
                sOptions[0] = oSQLStatement.ToString() + " ORDER BY SORT_DATE,LOGIN_ON ";

                iRetVal = oTools.GetData(oTools.Native, sOptions, ref oDsQuery, ref sErrMsg);
                if (iRetVal == 1)
                {
                    // An empty result clears the grid and shows an informational message instead
                    // of an empty grid.
                    if (oDsQuery != null && oDsQuery.Tables.Count > 0 && oDsQuery.Tables[0].Rows.Count > 0)
                    {
                        grdLog.DataSource = oDsQuery.Tables[0].DefaultView;
                    }
                    else
                    {
                        grdLog.DataSource = null;
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4017"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
                else
                    throw new Exception(sErrMsg);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Freamework");
                }
                catch { }
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Asks for a file name, prefilled with a timestamped .XLS name, and writes the grid's
        /// current rows there; cancelling the dialog writes nothing.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.RestoreDirectory = true;
                sfd.OverwritePrompt = true;
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = false;
                sfd.FileName = "User Log Search Results - " + DateTime.Now.ToString("dd-MMM-yyyy HHmmssnn", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + ".XLS";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    grdLog.ExportToXls(sfd.FileName);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Freamework");
                }
                catch { }
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Unlike form load, the start picker is reset to midnight of the current date, not to the
        /// current time, and the end picker to 23:59 of that day.
        /// </summary>
        private void tsbtnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                String sStartDate = String.Empty;
                String sErrMsg = String.Empty;
                Int32 iRetVal = oTools.GetDate(ref sStartDate, ref sErrMsg);

                dateTimePicker1.Format = DateTimePickerFormat.Custom;
                dateTimePicker1.CustomFormat = "dd-MMM-yyyy HH:mm tt";
                // The first ten characters of the returned date are taken as its date part before
                // "00:00:00" is added.
                sStartDate = Convert.ToDateTime(sStartDate.Substring(0, 10)).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + " " + "00:00:00";
                dateTimePicker1.Value = Convert.ToDateTime(sStartDate, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                dateTimePicker2.Format = DateTimePickerFormat.Custom;
                dateTimePicker2.CustomFormat = "dd-MMM-yyyy HH:mm tt";
                sStartDate = Convert.ToDateTime(sStartDate.Substring(0, 10)).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + " " + "23:59:00";
                dateTimePicker2.Value = Convert.ToDateTime(sStartDate);
                // Selecting index 0 raises SelectedIndexChanged when the index changes, which
                // updates the captions and the filter type.
                cboSelection.SelectedIndex = 0;
                // Unbinding the filter list drops the loaded codes, so the next generation adds no
                // code condition.
                xtlSelection.DataSource = null;

                grdLog.DataSource = null;
            }
            catch
            {
            }
        }

        private void frmUserLogReport_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Passes the form's caption and the form itself to shared close handling on every
            // close, whatever the reason for closing.
            Shared.UIOperations.Close(this.Text, this);
        }



        /// <summary>
        /// Clean Up any Resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are disposed here; the data set and Tools object
            // are not disposed by this form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelleRa.frmUserLogReport));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnGenerate = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCustomViews = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.xtlSelection = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelection = new System.Windows.Forms.Button();
            this.cboSelection = new System.Windows.Forms.ComboBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.grdLog = new DevExpress.XtraGrid.GridControl();
            this.gvLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLoginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDiscipline = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFinish = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLog)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnGenerate,
            this.btnExport,
            this.tsbtnClear,
            this.btnClose});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabStop = true;
            // 
            // tsbtnGenerate
            // 
            this.tsbtnGenerate.Image = global::WelleRa.Properties.Resources.btnShowDetails_Image;
            resources.ApplyResources(this.tsbtnGenerate, "tsbtnGenerate");
            this.tsbtnGenerate.Name = "tsbtnGenerate";
            this.tsbtnGenerate.Click += new System.EventHandler(this.tsbtnGenerate_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::WelleRa.Properties.Resources.Import_from_Excel;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // tsbtnClear
            // 
            resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
            this.tsbtnClear.Name = "tsbtnClear";
            this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsDefaultView
            // 
            this.tsDefaultView.Name = "tsDefaultView";
            resources.ApplyResources(this.tsDefaultView, "tsDefaultView");
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // tsChooseColumns
            // 
            this.tsChooseColumns.Name = "tsChooseColumns";
            resources.ApplyResources(this.tsChooseColumns, "tsChooseColumns");
            // 
            // tsCustomViews
            // 
            this.tsCustomViews.Name = "tsCustomViews";
            resources.ApplyResources(this.tsCustomViews, "tsCustomViews");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.xtlSelection);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lblCaption);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dateTimePicker2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnSelection);
            this.groupBox1.Controls.Add(this.cboSelection);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // xtlSelection
            // 
            this.xtlSelection.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.treeListColumn4});
            resources.ApplyResources(this.xtlSelection, "xtlSelection");
            this.xtlSelection.Name = "xtlSelection";
            this.xtlSelection.OptionsMenu.EnableColumnMenu = false;
            this.xtlSelection.OptionsMenu.EnableFooterMenu = false;
            this.xtlSelection.OptionsView.ShowRoot = false;
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "CODE";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "DESCRIPTION";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowEdit = false;
            this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dateTimePicker2
            // 
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Name = "dateTimePicker2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSelection
            // 
            resources.ApplyResources(this.btnSelection, "btnSelection");
            this.btnSelection.Name = "btnSelection";
            this.btnSelection.UseVisualStyleBackColor = true;
            this.btnSelection.Click += new System.EventHandler(this.btnSelection_Click);
            // 
            // cboSelection
            // 
            this.cboSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSelection.FormattingEnabled = true;
            this.cboSelection.Items.AddRange(new object[] {
            resources.GetString("cboSelection.Items"),
            resources.GetString("cboSelection.Items1"),
            resources.GetString("cboSelection.Items2"),
            resources.GetString("cboSelection.Items3")});
            resources.ApplyResources(this.cboSelection, "cboSelection");
            this.cboSelection.Name = "cboSelection";
            this.cboSelection.SelectedIndexChanged += new System.EventHandler(this.cboSelection_SelectedIndexChanged);
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Name = "dateTimePicker1";
            // 
            // grdLog
            // 
            resources.ApplyResources(this.grdLog, "grdLog");
            gridLevelNode1.RelationName = "Level1";
            this.grdLog.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdLog.MainView = this.gvLog;
            this.grdLog.Name = "grdLog";
            this.grdLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLog});
            // 
            // gvLog
            // 
            this.gvLog.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Window;
            this.gvLog.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDate,
            this.gcLoginName,
            this.gcUserName,
            this.gcDiscipline,
            this.gcStart,
            this.gcFinish,
            this.gcDuration});
            this.gvLog.GridControl = this.grdLog;
            resources.ApplyResources(this.gvLog, "gvLog");
            this.gvLog.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvLog.GroupSummary"))), resources.GetString("gvLog.GroupSummary1"), this.gcDuration, resources.GetString("gvLog.GroupSummary2"))});
            this.gvLog.Name = "gvLog";
            this.gvLog.OptionsBehavior.Editable = false;
            this.gvLog.OptionsCustomization.AllowFilter = false;
            this.gvLog.OptionsMenu.EnableColumnMenu = false;
            this.gvLog.OptionsMenu.EnableFooterMenu = false;
            this.gvLog.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvLog.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLog.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gvLog.OptionsSelection.MultiSelect = true;
            this.gvLog.OptionsView.ColumnAutoWidth = false;
            this.gvLog.OptionsView.ShowFooter = true;
            // 
            // gcDate
            // 
            resources.ApplyResources(this.gcDate, "gcDate");
            this.gcDate.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.gcDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcDate.FieldName = "DATE";
            this.gcDate.Name = "gcDate";
            this.gcDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLoginName
            // 
            resources.ApplyResources(this.gcLoginName, "gcLoginName");
            this.gcLoginName.FieldName = "LOGIN_NAME";
            this.gcLoginName.Name = "gcLoginName";
            this.gcLoginName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDiscipline
            // 
            resources.ApplyResources(this.gcDiscipline, "gcDiscipline");
            this.gcDiscipline.FieldName = "DISPLN_NAME";
            this.gcDiscipline.Name = "gcDiscipline";
            this.gcDiscipline.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDiscipline.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcStart
            // 
            resources.ApplyResources(this.gcStart, "gcStart");
            this.gcStart.DisplayFormat.FormatString = "hh:mm tt";
            this.gcStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcStart.FieldName = "LOGIN_ON";
            this.gcStart.Name = "gcStart";
            this.gcStart.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcStart.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcFinish
            // 
            resources.ApplyResources(this.gcFinish, "gcFinish");
            this.gcFinish.DisplayFormat.FormatString = "hh:mm tt";
            this.gcFinish.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcFinish.FieldName = "LOGOUT_ON";
            this.gcFinish.Name = "gcFinish";
            this.gcFinish.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcFinish.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDuration
            // 
            resources.ApplyResources(this.gcDuration, "gcDuration");
            this.gcDuration.FieldName = "MINS";
            this.gcDuration.Name = "gcDuration";
            this.gcDuration.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDuration.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grdLog);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "CODE";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "DESCRIPTION";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // frmUserLogReport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmUserLogReport";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUserLogReport_FormClosing);
            this.Load += new System.EventHandler(this.frmUserLogReport_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLog)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
