/*
 * Provides a report window that searches an operation log, joined to document and user tables, and
 * lists the matching entries in a result grid. On load it builds a small in-memory criteria table
 * with one row per filter: project, document, login, group, operation, from date and to date. That
 * table is bound to an editable grid, where a per-cell handler swaps in a different editor for
 * each row's value and browse buttons fill values from shared search dialogs. Generating the
 * report reads the non-blank values back, turns them into joins and a WHERE clause, and runs one
 * SQL text through the shared tools object; that text unions the current and revision document
 * tables. Results can be exported to an XLS file, Clear blanks every criterion and empties the
 * results, and Enter in most criteria editors runs the same search as the Generate button.
 */
#region USING DIRECTIVES

using System;
using System.IO.Compression;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms; 

using System.ComponentModel;
using System.Globalization;

using System.Resources;

using System.Data.SqlClient;

#endregion

namespace WelleRa
{
    /// <summary>
    /// Owns two grids: GrdCriteria holds the criteria rows and grdLog shows the query results. The
    /// FIELD code strings (PROJECT_NO, DOC_NO, LOGIN_NAME, USER_GROUP, OPERATION, DT_FROM, DT_TO)
    /// are repeated in Load, the cell-editor handler, Generate and the browse handlers, so a change
    /// to one must be made in all of them.
    /// </summary>
    public class frmOperationLogReport : System.Windows.Forms.Form
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Takes the shared tools object by reference and stores it before InitializeComponent
        /// runs; the handlers dereference it without a null check, including inside their catch
        /// blocks.
        /// </summary>
        public frmOperationLogReport(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        #endregion

        #region PRIVATE MEMBER VARIABLES

        /// <summary>
        /// Shared tools instance supplied by the caller, used for GetData queries, CompileSQL on
        /// typed values, ErrorLog and the message box caption.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Criteria table built in Load with columns NAME (the label shown), FIELD (the code that
        /// selects the editor and the query clause) and VALUE (the user input). GrdCriteria is
        /// bound to its first table's DefaultView, so edits in the grid land directly in these
        /// rows.
        /// </summary>
        private DataSet oDsLocal;
        /// <summary>
        /// Holds the ORDER_ID of the last project picked through the project browse button, and
        /// stays -1 until then; the report query filters on the ORDER_NO text in the criteria row,
        /// not on this id.
        /// </summary>
        private int iSelectedOrderId = -1;
        /// <summary>
        /// Result set of the last search; a new DataSet replaces it before each query, and grdLog
        /// is bound to it only when its first table has rows.
        /// </summary>
        private DataSet oDsQuery = new DataSet();

        #endregion

        #region DESIGNER MEMBER VARIABLES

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
        private DevExpress.XtraGrid.GridControl grdLog;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLog;
        private DevExpress.XtraGrid.Columns.GridColumn gcDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcLoginName;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraGrid.GridControl GrdCriteria;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraGrid.Columns.GridColumn gcField;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit RIBEProjectNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit RIBEDocNo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView90;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView85;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView82;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView79;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView78;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView77;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView76;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView71;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView70;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView68;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView67;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView58;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView54;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView53;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView42;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView38;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView35;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView33;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView31;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView21;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView19;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView18;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView14;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView11;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView12;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView13;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView15;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView16;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView17;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView20;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView22;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView23;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView24;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView25;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView26;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView27;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView28;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView29;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView30;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView32;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView34;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView36;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView37;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView39;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView40;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView41;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView43;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView44;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView45;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView46;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView47;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView48;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView49;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView50;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView51;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView52;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView55;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView56;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView57;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView59;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView60;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView61;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView62;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView63;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView64;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView65;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView66;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView69;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView72;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView73;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView74;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView75;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView80;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView81;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView83;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView84;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView86;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView87;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView88;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView89;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit RIBEUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit RIBEGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit RIDEFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit RIDETo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RICEOperations;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcOperation;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcVersionNo;
        /// <summary>
        /// Designer container; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Closing raises FormClosing, which detaches the screen from the shared UI framework.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the criteria table, wires the per-cell editor handler, binds the criteria grid
        /// and registers the form with the shared enable/disable framework. Any exception is
        /// logged, with a failure while logging swallowed, and then shown to the user; the form
        /// stays open with whatever part of the setup had completed.
        /// </summary>
        private void frmOperationLogReport_Load(object sender, System.EventArgs e)
        {
            try
            {
                string sMessCode = string.Empty;
                string sMessage = string.Empty;
                // Places the form at the top-left corner of its container before it is shown.
                Left = 0;
                Top = 0;

                // DATA TABLE TO HOLD SEARCH CRITERIA
                oDsLocal = new DataSet();
                // Adds one unnamed table; all later code reaches it as Tables[0].
                oDsLocal.Tables.Add();

                oDsLocal.Tables[0].Columns.Add("NAME");
                oDsLocal.Tables[0].Columns.Add("FIELD");
                oDsLocal.Tables[0].Columns.Add("VALUE");

                // Calling AcceptChanges after each step leaves every row Unchanged, so the table
                // never carries pending Added rows.
                oDsLocal.AcceptChanges();

                // Seven rows are added in the order they appear in the grid. Their FIELD codes
                // must match the case labels in the cell-editor handler and the tests in Generate,
                // while NAME is only a label.
                DataRow drLocal = oDsLocal.Tables[0].NewRow();

                drLocal["NAME"] = "Project Number";
                drLocal["FIELD"] = "PROJECT_NO";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                drLocal = oDsLocal.Tables[0].NewRow();

                drLocal["NAME"] = "Document Number";
                drLocal["FIELD"] = "DOC_NO";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                drLocal = oDsLocal.Tables[0].NewRow();

                drLocal["NAME"] = "Login Name";
                drLocal["FIELD"] = "LOGIN_NAME";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                drLocal = oDsLocal.Tables[0].NewRow();

                drLocal["NAME"] = "User Group";
                drLocal["FIELD"] = "USER_GROUP";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                drLocal = oDsLocal.Tables[0].NewRow();

                // This row gets a combo box whose items come from resources. Generate only
                // recognises the texts View, Copy, Print, Check In, Check Out and Replace.
                drLocal["NAME"] = "Operation";
                drLocal["FIELD"] = "OPERATION";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                drLocal = oDsLocal.Tables[0].NewRow();

                // The From Date and To Date rows get date editors; Generate reformats their text
                // before putting it into the query.
                drLocal["NAME"] = "From Date";
                drLocal["FIELD"] = "DT_FROM";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                drLocal = oDsLocal.Tables[0].NewRow();

                drLocal["NAME"] = "To Date";
                drLocal["FIELD"] = "DT_TO";
                oDsLocal.Tables[0].Rows.Add(drLocal);
                oDsLocal.AcceptChanges();

                // ASSIGN EVENTS TO GRID CONTROLS
                gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(frmOperationLogReport_CustomRowCellEdit);
                // Makes gridView, the view whose CustomRowCellEdit was just subscribed, the main
                // view. The handlers read rows through MainView, so the two must stay the same
                // view.
                GrdCriteria.MainView = (DevExpress.XtraGrid.Views.Base.BaseView)gridView;

                // ASSIGN DATASOURCE TO GRID CONTROLS
                GrdCriteria.DataSource = oDsLocal.Tables[0].DefaultView;

                // APPLY ENABLING/DISABLING UI CONTROLS FRAMEWORK
                Shared.CWEIManager oEIManager = null;
                // The form is held in an object variable so it can be passed by ref to Initialise.
                object o = null;
                oEIManager = new Shared.CWEIManager(ref oTools);
                o = (object)this;

                string sAssemblyName = string.Empty;

                // Passes the executing module's file name, the form's Name and the form itself to
                // the shared framework, which works on the form's controls.
                if (oEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                    Name, ref o, ref sAssemblyName) == 1)
                {
                }

            }

            catch (Exception ex)
            {
                try
                {
                    // Logging has its own try so that a failure while writing the log cannot hide
                    // the original message shown next.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The grid calls this for each cell it renders or edits. For the VALUE column it picks the
        /// editor by the row's FIELD code, and leaves other columns and unknown codes on the
        /// default editor. Repository items are shared objects, so the row handle is stored on the
        /// first button's Tag for the ButtonClick handler to find the criteria row to fill. Each
        /// button editor serves one FIELD code, and the table holds each code once, so the Tag
        /// points at that single row.
        /// </summary>
        private void frmOperationLogReport_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            try
            {
                #region SET THE ROW CELL EDITOR BASED ON ROW FIELD CODE

                // The NAME and FIELD columns are not editable, so only VALUE needs a custom
                // editor.
                if (e.Column != gcValue)
                    return;

                // GetDataRow maps the grid's row handle to the underlying DataRow in oDsLocal.
                DataRow dr = ((DevExpress.XtraGrid.Views.Grid.GridView)GrdCriteria.MainView).GetDataRow(e.RowHandle);

                switch (dr["FIELD"].ToString().Trim())
                {
                    case "PROJECT_NO":

                        e.RepositoryItem = this.RIBEProjectNo;
                        RIBEProjectNo.Buttons[0].Tag = e.RowHandle;
                        break;

                    case "DOC_NO":

                        e.RepositoryItem = this.RIBEDocNo;
                        RIBEDocNo.Buttons[0].Tag = e.RowHandle;
                        break;

                    case "LOGIN_NAME":

                        e.RepositoryItem = this.RIBEUser;
                        RIBEUser.Buttons[0].Tag = e.RowHandle;
                        break;

                    case "USER_GROUP":

                        e.RepositoryItem = this.RIBEGroup;
                        RIBEGroup.Buttons[0].Tag = e.RowHandle;
                        break;

                    // Date editors have no browse button to tag, so only the editor is set.
                    case "DT_FROM":

                        e.RepositoryItem = this.RIDEFrom;
                        break;

                    case "DT_TO":

                        e.RepositoryItem = this.RIDETo;

                        break;

                    // The combo box has its text editor disabled in the designer, so the value can
                    // only be one of its list items.
                    case "OPERATION":

                        e.RepositoryItem = this.RICEOperations;

                        break;

                }

                #endregion
            }
            catch (Exception Err)
            {
                // Errors are logged without a message box; this handler is raised for every cell
                // the grid renders.
                try
                {
                    oTools.ErrorLog(Err.ToString(), Err.Message, "", this.Name, "Freamework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds and runs the report query from the criteria table and binds the result to grdLog.
        /// The SELECT appears twice, once over DOC_INFO and once over DOC_INFO_REV, with the same
        /// joins and WHERE text. The halves are joined by UNION, which also drops identical rows,
        /// and the result is ordered by LOG_TIME. Only non-blank VALUE cells add filters, and even
        /// with no criteria the query keeps only OBJECT_TYPE = 0. Any failure, including an
        /// unparsable date, is logged and shown.
        /// </summary>
        private void tsbtnGenerate_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region PREPARE SEARCH CRITERIA

                string sMessCode = string.Empty;
                string sMessage = string.Empty;
                string sProjectNo = string.Empty;
                string sDocNo = string.Empty;
                string sLoginName = string.Empty;
                string sUserGroup = string.Empty;                
                string sOperation = string.Empty;
                string sFromDate = string.Empty;
                string sToDate = string.Empty;
                // GetData takes an array of query texts; only one is used here.
                string[] strQry = new string[1];
                string sCriteria = string.Empty;
                string sErrMsg = string.Empty;

                // Moving focus to the result grid ends the criteria cell's edit. PostEditor writes
                // any value still held by the active editor into its DataRow, so a value typed
                // without leaving the cell is included, and AcceptChanges then commits it.
                grdLog.Focus();
                gridView.PostEditor();
                oDsLocal.AcceptChanges();

                // READ THE NON-EMPTY CRITERIA VALUES FROM THE SEARCH DATASET
                foreach (DataRow dr in oDsLocal.Tables[0].Rows)
                {
                    // Blank or whitespace-only VALUE cells are skipped, so the filter is left out
                    // instead of being matched against an empty string.
                    if (dr["VALUE"].ToString().Trim() != "")
                    {
                        if (dr["FIELD"].ToString().Trim().Equals("DOC_NO"))
                        {
                            sDocNo = dr["VALUE"].ToString().Trim();
                        }
                        if (dr["FIELD"].ToString().Trim().Equals("PROJECT_NO"))
                        {
                            sProjectNo = dr["VALUE"].ToString().Trim();
                        }
                        if (dr["FIELD"].ToString().Trim().Equals("LOGIN_NAME"))
                        {
                            sLoginName = dr["VALUE"].ToString().Trim();
                        }
                        if (dr["FIELD"].ToString().Trim().Equals("USER_GROUP"))
                        {
                            sUserGroup = dr["VALUE"].ToString().Trim();
                        }                      
                        if (dr["FIELD"].ToString().Trim().Equals("OPERATION"))
                        {
                            sOperation = dr["VALUE"].ToString().Trim();
                        }
                        if (dr["FIELD"].ToString().Trim().Equals("DT_FROM"))
                        {
                            // The date text is parsed with the current culture and rewritten as
                            // yyyy/MM/dd HH:mm with en-US formatting, so the SQL literal does not
                            // depend on the user's locale; seconds are dropped. A value that
                            // cannot be parsed throws and aborts the search with its error
                            // message.
                            sFromDate = Convert.ToDateTime(dr["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (dr["FIELD"].ToString().Trim().Equals("DT_TO"))
                        {
                            sToDate = (Convert.ToDateTime(dr["VALUE"].ToString().Trim())).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }
                }

                // Both dates give BETWEEN, which includes both ends; From alone gives a
                // strictly-later test and To alone a strictly-earlier test. For example, a To
                // value of 14:07 on its own keeps entries up to 14:06:59, but with a From date it
                // keeps entries up to 14:07:00.
                if (sFromDate != string.Empty && sToDate != string.Empty)
                {
                    sCriteria = " WHERE OL.LOG_TIME BETWEEN N'" + sFromDate + "' AND N'" + sToDate + "'";
                }
                else if (sFromDate != string.Empty)
                {
                    sCriteria = " WHERE OL.LOG_TIME > N'" + sFromDate + "'";
                }
                else if (sToDate != string.Empty)
                {
                    sCriteria = " WHERE OL.LOG_TIME < N'" + sToDate + "'";
                }

                // Each filter starts the clause with WHERE if nothing came before and with AND
                // otherwise; the order of these blocks changes only the text, not which rows
                // match.
                if (sDocNo != string.Empty)
                {
                    if (sCriteria == string.Empty)
                    {
                        // Document number is a prefix match: a value of AB-1 matches AB-1, AB-10
                        // and AB-100. CompileSQL is applied to the typed value before it is placed
                        // inside the N'...' literal.
                        sCriteria = sCriteria + " WHERE DI.DOC_NO LIKE N'" + oTools.CompileSQL(sDocNo) + "%'";
                    }
                    else
                    {
                        sCriteria = sCriteria + " AND DI.DOC_NO LIKE N'" + oTools.CompileSQL(sDocNo) + "%'";
                    }
                }

                if (sLoginName != string.Empty)
                {
                    if (sCriteria == string.Empty)
                    {
                        // Login name must match exactly, unlike the prefix match on document
                        // number.
                        sCriteria = sCriteria + " WHERE UM.LOGIN_NAME =N'" + oTools.CompileSQL(sLoginName) + "'";
                    }
                    else
                    {
                        sCriteria = sCriteria + " AND UM.LOGIN_NAME =N'" + oTools.CompileSQL(sLoginName) + "'";
                    }
                } 
                
                // The operation text is turned into the numeric OPERATION_TYPE, the reverse of the
                // CASE in the SELECT: View is 3, Copy 4, Print 5, Check In 6, Check Out 7 and
                // Replace 8. Any other text adds no condition, so all operations are returned.
                if (sOperation != string.Empty)
                {
                    if (sCriteria == string.Empty)
                    {
                        switch (sOperation)
                        {
                            case "View":
                                sCriteria = sCriteria + " WHERE OL.OPERATION_TYPE =" + 3;
                                break;
                            case "Copy":
                                sCriteria = sCriteria + " WHERE OL.OPERATION_TYPE =" + 4;
                                break;
                            case "Print":
                                sCriteria = sCriteria + " WHERE OL.OPERATION_TYPE =" + 5;
                                break;
                            case "Check In":
                                sCriteria = sCriteria + " WHERE OL.OPERATION_TYPE =" + 6;
                                break;                           
                            case "Check Out":
                                sCriteria = sCriteria + " WHERE OL.OPERATION_TYPE =" + 7;
                                break;                           
                            case "Replace":
                                sCriteria = sCriteria + " WHERE OL.OPERATION_TYPE =" + 8;
                                break;                           
                        }
                    }
                    else
                    {
                        switch (sOperation)
                        {
                            case "View":
                                sCriteria = sCriteria + " AND OL.OPERATION_TYPE =" + 3;
                                break;
                            case "Copy":
                                sCriteria = sCriteria + " AND OL.OPERATION_TYPE =" + 4;
                                break;
                            case "Print":
                                sCriteria = sCriteria + " AND OL.OPERATION_TYPE =" + 5;
                                break;
                            case "Check In":
                                sCriteria = sCriteria + " AND OL.OPERATION_TYPE =" + 6;
                                break;
                            case "Check Out":
                                sCriteria = sCriteria + " AND OL.OPERATION_TYPE =" + 7;
                                break;
                            case "Replace":
                                sCriteria = sCriteria + " AND OL.OPERATION_TYPE =" + 8;
                                break;
                        }
                    }
                }

                // First half of the union, over DOC_INFO. DI is joined on both IDOC_ID = OBJECT_ID
                // and INT_REV_NO = REVISION_NO, so a log row pairs only with the document row of
                // the same revision number. The text before SELECT is passed to GetData as part of
                // the query string.
                strQry[0] = "*,SELECT DOC_NO, UM.LOGIN_NAME, CASE OPERATION_TYPE " +
                            " WHEN 3 THEN 'View' " +
                            " WHEN 4 THEN 'Copy'" +
                            " WHEN 5 THEN 'Print'" +
                            " WHEN 6 THEN 'Check In' " +
                            " WHEN 7 THEN 'Check Out'" +
                            " WHEN 8 THEN 'Replace'" +
                            " END OPERATION " +
                            " , LOG_TIME, DESCRIPTION, UM.USER_NAME, DI.REV_NO_VALUE, OL.VERSION_NO " +
                            " FROM OPERATION_LOG OL  " +
                            " INNER JOIN DOC_INFO DI ON DI.IDOC_ID = OL.OBJECT_ID AND DI.INT_REV_NO = OL.REVISION_NO" +
                            " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = OL.LOGIN_NAME " ;                                                                                    

                // Project and group filters are inner joins, not WHERE conditions, so log rows
                // whose document order or user group does not match are dropped. They sit after
                // the base joins and before the WHERE text, and are repeated for the second half.
                if (sProjectNo != string.Empty)
                {
                    strQry[0] += " INNER JOIN ORDER_MASTER OM ON DI.ORDER_ID = OM.ORDER_ID AND OM.ORDER_NO=N'" + oTools.CompileSQL(sProjectNo) + "'";
                }

                if (sUserGroup != string.Empty)
                {
                    // A user in several groups can match more than once here; UNION removes
                    // identical rows across the whole result, so such duplicates are collapsed.
                    strQry[0] += " INNER JOIN USERS_IN_GROUP UIG ON UIG.LOGIN_NAME = UM.LOGIN_NAME " +
                    " INNER JOIN USER_GROUP_MSTR UG ON UG.GROUP_CODE = UIG.GROUP_CODE " +
                    " AND UG.GROUP_DESC =N'" + oTools.CompileSQL(sUserGroup) + "'";
                }

                // OBJECT_TYPE = 0 is always added last, so sCriteria is never empty when appended
                // and both halves share the same filter.
                if (sCriteria.Trim().Length > 0)
                {
                    sCriteria = sCriteria + " AND OL.OBJECT_TYPE = 0 ";
                }
                else
                {
                    sCriteria = sCriteria + " WHERE OL.OBJECT_TYPE = 0 ";
                }
                
                // The same sCriteria text is reused for the second half, so the aliases OL, DI and
                // UM must exist in both; there, DI refers to DOC_INFO_REV.
                strQry[0] += sCriteria ;

                //UNION RECORDS FROM DOC_INFO_REV TABLE

                strQry[0] += " UNION " +
                            " SELECT DOC_NO, UM.LOGIN_NAME, CASE OPERATION_TYPE " +
                            " WHEN 3 THEN 'View' " +
                            " WHEN 4 THEN 'Copy'" +
                            " WHEN 5 THEN 'Print'" +
                            " WHEN 6 THEN 'Check In' " +
                            " WHEN 7 THEN 'Check Out'" +
                            " WHEN 8 THEN 'Replace'" +
                            " END OPERATION " +
                            " , LOG_TIME, DESCRIPTION, UM.USER_NAME, DI.REV_NO_VALUE, OL.VERSION_NO " +
                            " FROM OPERATION_LOG OL  " +
                            " INNER JOIN DOC_INFO_REV DI ON DI.IDOC_ID = OL.OBJECT_ID AND DI.INT_REV_NO = OL.REVISION_NO" +
                            " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = OL.LOGIN_NAME ";

                // The same joins are repeated so the project and group filters also apply to
                // revision rows.
                if (sProjectNo != string.Empty)
                {
                    strQry[0] += " INNER JOIN ORDER_MASTER OM ON DI.ORDER_ID = OM.ORDER_ID AND OM.ORDER_NO=N'" + oTools.CompileSQL(sProjectNo) + "'";
                }

                if (sUserGroup != string.Empty)
                {
                    strQry[0] += " INNER JOIN USERS_IN_GROUP UIG ON UIG.LOGIN_NAME = UM.LOGIN_NAME " +
                    " INNER JOIN USER_GROUP_MSTR UG ON UG.GROUP_CODE = UIG.GROUP_CODE " +
                    " AND UG.GROUP_DESC =N'" + oTools.CompileSQL(sUserGroup) + "'";
                }                

                // ORDER BY after the second half sorts the whole union by LOG_TIME, ascending.
                strQry[0] += sCriteria + " ORDER BY LOG_TIME ";

                // A new DataSet is created so rows from an earlier search cannot mix with this
                // one.
                oDsQuery = new DataSet();
                //execute query
                if (oTools.GetData(oTools.Native, strQry, ref oDsQuery, ref sErrMsg) == 1)
                {
                    // When GetData returns 1 but no rows, the result grid is cleared and message
                    // M_4017 is shown. Any other return throws GetData's error text, so the catch
                    // below logs and shows it.
                    if (oDsQuery != null && oDsQuery.Tables.Count > 0 && oDsQuery.Tables[0].Rows.Count > 0)
                    {
                        grdLog.DataSource = oDsQuery.Tables[0].DefaultView;
                    }
                    else
                    {
                        grdLog.DataSource = null;
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4017"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                    throw new Exception(sErrMsg);

                #endregion

            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }

                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Asks for a file name and exports the result grid through the grid's own XLS exporter;
        /// cancelling the dialog does nothing. The suggested name includes the current time, so
        /// exports made seconds apart get different default names. Errors are logged and shown.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {   SaveFileDialog svfDialog = new SaveFileDialog();
                svfDialog.RestoreDirectory = true;
                // OverwritePrompt asks before replacing an existing file; the existence checks are
                // off, so any name or path can be typed, and a path that fails surfaces as an
                // exception in the catch below.
                svfDialog.OverwritePrompt = true;
                svfDialog.CheckFileExists = false;
                svfDialog.CheckPathExists = false;
                svfDialog.FileName = "Operation Log Search Results - " + DateTime.Now.ToString("dd-MMM-yyyy HHmmssnn", CultureInfo.CreateSpecificCulture("en-US")) + ".XLS";
                if (svfDialog.ShowDialog() == DialogResult.OK)
                {                     
                    // Exports what grdLog currently holds, which is nothing if no search has run
                    // or the last one returned no rows.
                    grdLog.ExportToXls(svfDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }

                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Blanks VALUE in every criteria row, rebinds the criteria grid and removes the result
        /// data source; exceptions are ignored. iSelectedOrderId and oDsQuery keep their values.
        /// </summary>
        private void tsbtnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                string sMessCode = string.Empty;
                string sMessage = string.Empty;

                //reset values in the criteria repository
                foreach (DataRow dr in oDsLocal.Tables[0].Rows)
                {
                    // Generate treats this empty string the same as a never-filled DBNull cell,
                    // since both give an empty ToString().
                    dr["VALUE"] = "";
                    
                }
                oDsLocal.AcceptChanges();

                GrdCriteria.DataSource = oDsLocal.Tables[0].DefaultView;

                // clear the result datagrid contents
                grdLog.DataSource = null;                                
            }
            catch
            {}
        }

        /// <summary>
        /// Tells the shared UI framework to drop this screen, identified by its caption text and
        /// instance; failures are only logged, so closing goes ahead.
        /// </summary>
        private void frmOperationLogReport_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // Remove the screen from the new framework
                Shared.UIOperations.Close(Text, this);
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Browse button for the Project Number row: opens the shared order search, writes the
        /// first returned ORDER_NO into the row and remembers its ORDER_ID. A result of -1 throws
        /// the returned error text, while an empty result leaves the value unchanged.
        /// </summary>
        private void RIBEProjectNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                int iRetVal = -1;
                string strErrMsg = string.Empty;
                DataSet objDS = new DataSet();
                // Index 0 is the only button the designer adds to this editor.
                if (e.Button.Index == 0)	//browse button is the first button
                {
                    // The row handle comes from the Tag set by CustomRowCellEdit; checking FIELD
                    // stops the value being written into any other criteria row.
                    DataRow drSel = ((DevExpress.XtraGrid.Views.Grid.GridView)GrdCriteria.MainView).GetDataRow(Int32.Parse(e.Button.Tag.ToString()));
                    if (!drSel["FIELD"].ToString().Equals("PROJECT_NO"))
                    {
                        return;
                    }
                    Search.CommomSearch objCommonSearch = new Search.CommomSearch(ref oTools);
                    iRetVal = objCommonSearch.Get_Order(ref objDS, false, ref strErrMsg, "", false);
                    if (iRetVal == -1)
                    {
                        throw new Exception(strErrMsg);
                    }
                    if (objDS != null && objDS.Tables.Count != 0 && objDS.Tables[0].Rows.Count > 0)
                    {
                        // Only the first returned row is used; any further rows are ignored.
                        drSel["VALUE"] = objDS.Tables[0].Rows[0]["ORDER_NO"];

                        // ORDER_ID is parsed from its string form; a non-numeric value throws and
                        // is reported.
                        iSelectedOrderId = Convert.ToInt32(objDS.Tables[0].Rows[0]["ORDER_ID"].ToString());

                        // RefreshData redraws the criteria grid so the value written straight into
                        // the DataRow appears.
                        GrdCriteria.MainView.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }

                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same pattern as the project browse, using the document search and taking DOC_NO from the
        /// first returned row; the document tools wrapper is created before the button index is
        /// checked.
        /// </summary>
        private void RIBEDocNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                int iRetVal = -1;
                string strErrMsg = string.Empty;
                DataSet objDS = new DataSet();
                DataRow drSel;
                Document.DocumentTools oWrapper = new Document.DocumentTools(ref oTools);

                if (e.Button.Index == 0)	//browse button is the first button
                {

                    drSel = ((DevExpress.XtraGrid.Views.Grid.GridView)GrdCriteria.MainView).GetDataRow(Int32.Parse(e.Button.Tag.ToString()));
                    if (!drSel["FIELD"].ToString().Equals("DOC_NO"))
                    {
                        return;
                    }              
                    iRetVal = oWrapper.Get_Documents(ref objDS, ref strErrMsg, true);                    
                    if (iRetVal == -1)
                    {
                        throw new Exception(strErrMsg);
                    }
                    if (objDS != null && objDS.Tables.Count != 0 && objDS.Tables[0].Rows.Count > 0)
                    {
                        drSel["VALUE"] = objDS.Tables[0].Rows[0]["DOC_NO"];
                        GrdCriteria.MainView.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }

                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same pattern for the User Group row, using the group search and writing GROUP_DESC,
        /// which Generate matches against USER_GROUP_MSTR.GROUP_DESC. objDS starts as null, and the
        /// null check after the call covers the case where it stays null.
        /// </summary>
        private void RIBEGroup_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                int iRetVal = -1;
                string strErrMsg = string.Empty;                
                DataSet objDS = null;

                if (e.Button.Index == 0)	//browse button is the first button
                {
                    DataRow drSel = ((DevExpress.XtraGrid.Views.Grid.GridView)GrdCriteria.MainView).GetDataRow(Int32.Parse(e.Button.Tag.ToString()));
                    if (!drSel["FIELD"].ToString().Equals("USER_GROUP"))
                    {
                        return;
                    }
                    Search.CommomSearch objCommonSearch = new Search.CommomSearch(ref oTools);
                    iRetVal = objCommonSearch.Get_SelectGroups(ref objDS,ref strErrMsg);
                    if (iRetVal == -1)
                    {
                        throw new Exception(strErrMsg);
                    }
                    if (objDS != null && objDS.Tables.Count != 0 && objDS.Tables[0].Rows.Count > 0)
                    {
                        drSel["VALUE"] = objDS.Tables[0].Rows[0]["GROUP_DESC"];
                        GrdCriteria.MainView.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }

                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same pattern for the Login Name row, writing LOGIN_NAME, which Generate compares exactly
        /// against USER_MSTR.
        /// </summary>
        private void RIBEUser_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                int iRetVal = -1;
                string strErrMsg = string.Empty;
                DataSet objDS = new DataSet();

                DataRow drSel;
                Search.CommomSearch objCommonSearch = new Search.CommomSearch(ref oTools);

                if (e.Button.Index == 0)	//browse button is the first button
                {
                    drSel = ((DevExpress.XtraGrid.Views.Grid.GridView)GrdCriteria.MainView).GetDataRow(Int32.Parse(e.Button.Tag.ToString()));
                    if (!drSel["FIELD"].ToString().Equals("LOGIN_NAME"))
                    {
                        return;
                    }                 
                    iRetVal = objCommonSearch.Get_SelectUsers(ref objDS, ref strErrMsg, false, null);                    
                    if (iRetVal == -1)
                    {
                        throw new Exception(strErrMsg);
                    }
                    if (objDS != null && objDS.Tables.Count != 0 && objDS.Tables[0].Rows.Count > 0)
                    {
                        drSel["VALUE"] = objDS.Tables[0].Rows[0]["LOGIN_NAME"];
                        GrdCriteria.MainView.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Freamework");
                }
                catch { }
                // Unlike the other browse handlers, an exception with an empty message is logged
                // but not shown.
                if (ex.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Enter runs Generate with this key event as its arguments, which Generate does not use;
        /// any exception here is swallowed, though Generate catches its own.
        /// </summary>
        private void frmOperationLogReport_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode ==  Keys.Return )
                {
                    tsbtnGenerate_Click(sender, e);

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Enter in the group editor runs the search; Generate posts the editor's current value
        /// before reading the criteria.
        /// </summary>
        private void RIBEGroup_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    tsbtnGenerate_Click(sender, e);

                }
            }
            catch
            { }
        }
        
        private void RIBEProjectNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }

        /// <summary>
        /// Enter in the login editor runs the search with the value currently typed.
        /// </summary>
        private void RIBEUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    tsbtnGenerate_Click(sender, e);

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Enter in the operation combo box runs the search with the item currently chosen.
        /// </summary>
        private void RICEOperations_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    tsbtnGenerate_Click(sender, e);

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Enter in a date editor runs the search; the posted text must parse as a date, or
        /// Generate reports the error.
        /// </summary>
        private void RIDEFrom_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    tsbtnGenerate_Click(sender, e);

                }
            }
            catch
            { }
        }

        private void RIDETo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    tsbtnGenerate_Click(sender, e);

                }
            }
            catch
            { }
        }

        #endregion

        #region ENUMERATIONS

        public enum Selection
        {
            None,
            Users,
            UserGroups,
            Discipline
        }

        #endregion

        /// <summary>
        /// Releases designer components on explicit disposal, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the toolbar, the criteria grid with its seven repository
        /// editors, and the result grid. The result columns bind to DOC_NO, LOGIN_NAME, USER_NAME,
        /// OPERATION, LOG_TIME, DESCRIPTION, REV_NO_VALUE and VERSION_NO, the names the report
        /// query returns. Captions, sizes and the operation list items come from the form's
        /// resources. The criteria grid registers many extra views, but only gridView has columns
        /// and becomes MainView. Button, editor and form events are wired here, so renaming a
        /// handler needs a matching change in this method.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOperationLogReport));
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.GrdCriteria = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RIBEProjectNo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.RIBEDocNo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.RIBEUser = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.RIBEGroup = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.RIDEFrom = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.RIDETo = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.RICEOperations = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridView90 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView85 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView82 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView79 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView78 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView77 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView76 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView71 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView70 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView68 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView67 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView58 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView54 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView53 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView42 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView38 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView35 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView33 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView31 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView21 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView19 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView18 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView14 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView8 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView9 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView10 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView11 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView12 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView13 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView15 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView16 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView17 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView20 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView22 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView23 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView24 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView25 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView26 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView27 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView28 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView29 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView30 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView32 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView34 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView36 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView37 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView39 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView40 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView41 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView43 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView44 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView45 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView46 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView47 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView48 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView49 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView50 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView51 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView52 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView55 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView56 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView57 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView59 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView60 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView61 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView62 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView63 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView64 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView65 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView66 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView69 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView72 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView73 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView74 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView75 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView80 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView81 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView83 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView84 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView86 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView87 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView88 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView89 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdLog = new DevExpress.XtraGrid.GridControl();
            this.gvLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcObjectNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLoginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVersionNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCriteria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEProjectNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEDocNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDEFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDEFrom.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDETo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDETo.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RICEOperations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView90)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView85)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView82)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView79)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView78)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView77)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView76)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView71)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView70)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView68)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView67)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView58)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView59)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView61)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView62)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView63)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView64)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView65)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView66)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView69)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView72)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView73)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView74)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView75)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView80)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView81)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView83)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView84)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView86)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView87)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView88)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView89)).BeginInit();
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
            this.groupBox1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.GrdCriteria);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // GrdCriteria
            // 
            resources.ApplyResources(this.GrdCriteria, "GrdCriteria");
            this.GrdCriteria.MainView = this.gridView;
            this.GrdCriteria.Name = "GrdCriteria";
            this.GrdCriteria.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RIBEProjectNo,
            this.RIBEDocNo,
            this.RIBEUser,
            this.RIBEGroup,
            this.RIDEFrom,
            this.RIDETo,
            this.RICEOperations});
            this.GrdCriteria.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridView90,
            this.gridView85,
            this.gridView82,
            this.gridView79,
            this.gridView78,
            this.gridView77,
            this.gridView76,
            this.gridView71,
            this.gridView70,
            this.gridView68,
            this.gridView67,
            this.gridView58,
            this.gridView54,
            this.gridView53,
            this.gridView42,
            this.gridView38,
            this.gridView35,
            this.gridView33,
            this.gridView31,
            this.gridView21,
            this.gridView19,
            this.gridView18,
            this.gridView14,
            this.gridView6,
            this.gridView1,
            this.gridView2,
            this.gridView3,
            this.gridView4,
            this.gridView5,
            this.gridView7,
            this.gridView8,
            this.gridView9,
            this.gridView10,
            this.gridView11,
            this.gridView12,
            this.gridView13,
            this.gridView15,
            this.gridView16,
            this.gridView17,
            this.gridView20,
            this.gridView22,
            this.gridView23,
            this.gridView24,
            this.gridView25,
            this.gridView26,
            this.gridView27,
            this.gridView28,
            this.gridView29,
            this.gridView30,
            this.gridView32,
            this.gridView34,
            this.gridView36,
            this.gridView37,
            this.gridView39,
            this.gridView40,
            this.gridView41,
            this.gridView43,
            this.gridView44,
            this.gridView45,
            this.gridView46,
            this.gridView47,
            this.gridView48,
            this.gridView49,
            this.gridView50,
            this.gridView51,
            this.gridView52,
            this.gridView55,
            this.gridView56,
            this.gridView57,
            this.gridView59,
            this.gridView60,
            this.gridView61,
            this.gridView62,
            this.gridView63,
            this.gridView64,
            this.gridView65,
            this.gridView66,
            this.gridView69,
            this.gridView72,
            this.gridView73,
            this.gridView74,
            this.gridView75,
            this.gridView80,
            this.gridView81,
            this.gridView83,
            this.gridView84,
            this.gridView86,
            this.gridView87,
            this.gridView88,
            this.gridView89});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName,
            this.gcField,
            this.gcValue});
            this.gridView.GridControl = this.GrdCriteria;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView.OptionsFilter.AllowMRUFilterList = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // gcName
            // 
            resources.ApplyResources(this.gcName, "gcName");
            this.gcName.FieldName = "NAME";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.AllowFocus = false;
            this.gcName.OptionsColumn.AllowIncrementalSearch = false;
            this.gcName.OptionsColumn.AllowMove = false;
            this.gcName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcName.OptionsFilter.AllowAutoFilter = false;
            this.gcName.OptionsFilter.AllowFilter = false;
            // 
            // gcField
            // 
            resources.ApplyResources(this.gcField, "gcField");
            this.gcField.FieldName = "FIELD";
            this.gcField.Name = "gcField";
            this.gcField.OptionsColumn.AllowEdit = false;
            this.gcField.OptionsColumn.AllowFocus = false;
            this.gcField.OptionsColumn.AllowIncrementalSearch = false;
            this.gcField.OptionsColumn.AllowMove = false;
            this.gcField.OptionsColumn.ShowInCustomizationForm = false;
            this.gcField.OptionsFilter.AllowAutoFilter = false;
            this.gcField.OptionsFilter.AllowFilter = false;
            // 
            // gcValue
            // 
            resources.ApplyResources(this.gcValue, "gcValue");
            this.gcValue.FieldName = "VALUE";
            this.gcValue.Name = "gcValue";
            this.gcValue.OptionsColumn.AllowIncrementalSearch = false;
            this.gcValue.OptionsColumn.AllowMove = false;
            this.gcValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcValue.OptionsFilter.AllowAutoFilter = false;
            this.gcValue.OptionsFilter.AllowFilter = false;
            // 
            // RIBEProjectNo
            // 
            resources.ApplyResources(this.RIBEProjectNo, "RIBEProjectNo");
            this.RIBEProjectNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RIBEProjectNo.MaxLength = 32;
            this.RIBEProjectNo.Name = "RIBEProjectNo";
            this.RIBEProjectNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RIBEProjectNo_ButtonClick);
            this.RIBEProjectNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RIBEProjectNo_KeyDown);
            // 
            // RIBEDocNo
            // 
            resources.ApplyResources(this.RIBEDocNo, "RIBEDocNo");
            this.RIBEDocNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RIBEDocNo.MaxLength = 32;
            this.RIBEDocNo.Name = "RIBEDocNo";
            this.RIBEDocNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RIBEDocNo_ButtonClick);
            // 
            // RIBEUser
            // 
            resources.ApplyResources(this.RIBEUser, "RIBEUser");
            this.RIBEUser.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RIBEUser.Name = "RIBEUser";
            this.RIBEUser.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RIBEUser_ButtonClick);
            this.RIBEUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RIBEUser_KeyDown);
            // 
            // RIBEGroup
            // 
            resources.ApplyResources(this.RIBEGroup, "RIBEGroup");
            this.RIBEGroup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RIBEGroup.Name = "RIBEGroup";
            this.RIBEGroup.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RIBEGroup_ButtonClick);
            this.RIBEGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RIBEGroup_KeyDown);
            // 
            // RIDEFrom
            // 
            resources.ApplyResources(this.RIDEFrom, "RIDEFrom");
            this.RIDEFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RIDEFrom.Buttons"))))});
            this.RIDEFrom.Name = "RIDEFrom";
            this.RIDEFrom.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RIDEFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RIDEFrom_KeyDown);
            // 
            // RIDETo
            // 
            resources.ApplyResources(this.RIDETo, "RIDETo");
            this.RIDETo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RIDETo.Buttons"))))});
            this.RIDETo.Name = "RIDETo";
            this.RIDETo.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RIDETo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RIDETo_KeyDown);
            // 
            // RICEOperations
            // 
            resources.ApplyResources(this.RICEOperations, "RICEOperations");
            this.RICEOperations.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RICEOperations.Buttons"))))});
            this.RICEOperations.Items.AddRange(new object[] {
            resources.GetString("RICEOperations.Items"),
            resources.GetString("RICEOperations.Items1"),
            resources.GetString("RICEOperations.Items2"),
            resources.GetString("RICEOperations.Items3"),
            resources.GetString("RICEOperations.Items4"),
            resources.GetString("RICEOperations.Items5")});
            this.RICEOperations.Name = "RICEOperations";
            this.RICEOperations.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RICEOperations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RICEOperations_KeyDown);
            // 
            // gridView90
            // 
            this.gridView90.GridControl = this.GrdCriteria;
            this.gridView90.Name = "gridView90";
            // 
            // gridView85
            // 
            this.gridView85.GridControl = this.GrdCriteria;
            this.gridView85.Name = "gridView85";
            // 
            // gridView82
            // 
            this.gridView82.GridControl = this.GrdCriteria;
            this.gridView82.Name = "gridView82";
            // 
            // gridView79
            // 
            this.gridView79.GridControl = this.GrdCriteria;
            this.gridView79.Name = "gridView79";
            // 
            // gridView78
            // 
            this.gridView78.GridControl = this.GrdCriteria;
            this.gridView78.Name = "gridView78";
            // 
            // gridView77
            // 
            this.gridView77.GridControl = this.GrdCriteria;
            this.gridView77.Name = "gridView77";
            // 
            // gridView76
            // 
            this.gridView76.GridControl = this.GrdCriteria;
            this.gridView76.Name = "gridView76";
            // 
            // gridView71
            // 
            this.gridView71.GridControl = this.GrdCriteria;
            this.gridView71.Name = "gridView71";
            // 
            // gridView70
            // 
            this.gridView70.GridControl = this.GrdCriteria;
            this.gridView70.Name = "gridView70";
            // 
            // gridView68
            // 
            this.gridView68.GridControl = this.GrdCriteria;
            this.gridView68.Name = "gridView68";
            // 
            // gridView67
            // 
            this.gridView67.GridControl = this.GrdCriteria;
            this.gridView67.Name = "gridView67";
            // 
            // gridView58
            // 
            this.gridView58.GridControl = this.GrdCriteria;
            this.gridView58.Name = "gridView58";
            // 
            // gridView54
            // 
            this.gridView54.GridControl = this.GrdCriteria;
            this.gridView54.Name = "gridView54";
            // 
            // gridView53
            // 
            this.gridView53.GridControl = this.GrdCriteria;
            this.gridView53.Name = "gridView53";
            // 
            // gridView42
            // 
            this.gridView42.GridControl = this.GrdCriteria;
            this.gridView42.Name = "gridView42";
            // 
            // gridView38
            // 
            this.gridView38.GridControl = this.GrdCriteria;
            this.gridView38.Name = "gridView38";
            // 
            // gridView35
            // 
            this.gridView35.GridControl = this.GrdCriteria;
            this.gridView35.Name = "gridView35";
            // 
            // gridView33
            // 
            this.gridView33.GridControl = this.GrdCriteria;
            this.gridView33.Name = "gridView33";
            // 
            // gridView31
            // 
            this.gridView31.GridControl = this.GrdCriteria;
            this.gridView31.Name = "gridView31";
            // 
            // gridView21
            // 
            this.gridView21.GridControl = this.GrdCriteria;
            this.gridView21.Name = "gridView21";
            // 
            // gridView19
            // 
            this.gridView19.GridControl = this.GrdCriteria;
            this.gridView19.Name = "gridView19";
            // 
            // gridView18
            // 
            this.gridView18.GridControl = this.GrdCriteria;
            this.gridView18.Name = "gridView18";
            // 
            // gridView14
            // 
            this.gridView14.GridControl = this.GrdCriteria;
            this.gridView14.Name = "gridView14";
            // 
            // gridView6
            // 
            this.gridView6.GridControl = this.GrdCriteria;
            this.gridView6.Name = "gridView6";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.GrdCriteria;
            this.gridView1.Name = "gridView1";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.GrdCriteria;
            this.gridView2.Name = "gridView2";
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.GrdCriteria;
            this.gridView3.Name = "gridView3";
            // 
            // gridView4
            // 
            this.gridView4.GridControl = this.GrdCriteria;
            this.gridView4.Name = "gridView4";
            // 
            // gridView5
            // 
            this.gridView5.GridControl = this.GrdCriteria;
            this.gridView5.Name = "gridView5";
            // 
            // gridView7
            // 
            this.gridView7.GridControl = this.GrdCriteria;
            this.gridView7.Name = "gridView7";
            // 
            // gridView8
            // 
            this.gridView8.GridControl = this.GrdCriteria;
            this.gridView8.Name = "gridView8";
            // 
            // gridView9
            // 
            this.gridView9.GridControl = this.GrdCriteria;
            this.gridView9.Name = "gridView9";
            // 
            // gridView10
            // 
            this.gridView10.GridControl = this.GrdCriteria;
            this.gridView10.Name = "gridView10";
            // 
            // gridView11
            // 
            this.gridView11.GridControl = this.GrdCriteria;
            this.gridView11.Name = "gridView11";
            // 
            // gridView12
            // 
            this.gridView12.GridControl = this.GrdCriteria;
            this.gridView12.Name = "gridView12";
            // 
            // gridView13
            // 
            this.gridView13.GridControl = this.GrdCriteria;
            this.gridView13.Name = "gridView13";
            // 
            // gridView15
            // 
            this.gridView15.GridControl = this.GrdCriteria;
            this.gridView15.Name = "gridView15";
            // 
            // gridView16
            // 
            this.gridView16.GridControl = this.GrdCriteria;
            this.gridView16.Name = "gridView16";
            // 
            // gridView17
            // 
            this.gridView17.GridControl = this.GrdCriteria;
            this.gridView17.Name = "gridView17";
            // 
            // gridView20
            // 
            this.gridView20.GridControl = this.GrdCriteria;
            this.gridView20.Name = "gridView20";
            // 
            // gridView22
            // 
            this.gridView22.GridControl = this.GrdCriteria;
            this.gridView22.Name = "gridView22";
            // 
            // gridView23
            // 
            this.gridView23.GridControl = this.GrdCriteria;
            this.gridView23.Name = "gridView23";
            // 
            // gridView24
            // 
            this.gridView24.GridControl = this.GrdCriteria;
            this.gridView24.Name = "gridView24";
            // 
            // gridView25
            // 
            this.gridView25.GridControl = this.GrdCriteria;
            this.gridView25.Name = "gridView25";
            // 
            // gridView26
            // 
            this.gridView26.GridControl = this.GrdCriteria;
            this.gridView26.Name = "gridView26";
            // 
            // gridView27
            // 
            this.gridView27.GridControl = this.GrdCriteria;
            this.gridView27.Name = "gridView27";
            // 
            // gridView28
            // 
            this.gridView28.GridControl = this.GrdCriteria;
            this.gridView28.Name = "gridView28";
            // 
            // gridView29
            // 
            this.gridView29.GridControl = this.GrdCriteria;
            this.gridView29.Name = "gridView29";
            // 
            // gridView30
            // 
            this.gridView30.GridControl = this.GrdCriteria;
            this.gridView30.Name = "gridView30";
            // 
            // gridView32
            // 
            this.gridView32.GridControl = this.GrdCriteria;
            this.gridView32.Name = "gridView32";
            // 
            // gridView34
            // 
            this.gridView34.GridControl = this.GrdCriteria;
            this.gridView34.Name = "gridView34";
            // 
            // gridView36
            // 
            this.gridView36.GridControl = this.GrdCriteria;
            this.gridView36.Name = "gridView36";
            // 
            // gridView37
            // 
            this.gridView37.GridControl = this.GrdCriteria;
            this.gridView37.Name = "gridView37";
            // 
            // gridView39
            // 
            this.gridView39.GridControl = this.GrdCriteria;
            this.gridView39.Name = "gridView39";
            // 
            // gridView40
            // 
            this.gridView40.GridControl = this.GrdCriteria;
            this.gridView40.Name = "gridView40";
            // 
            // gridView41
            // 
            this.gridView41.GridControl = this.GrdCriteria;
            this.gridView41.Name = "gridView41";
            // 
            // gridView43
            // 
            this.gridView43.GridControl = this.GrdCriteria;
            this.gridView43.Name = "gridView43";
            // 
            // gridView44
            // 
            this.gridView44.GridControl = this.GrdCriteria;
            this.gridView44.Name = "gridView44";
            // 
            // gridView45
            // 
            this.gridView45.GridControl = this.GrdCriteria;
            this.gridView45.Name = "gridView45";
            // 
            // gridView46
            // 
            this.gridView46.GridControl = this.GrdCriteria;
            this.gridView46.Name = "gridView46";
            // 
            // gridView47
            // 
            this.gridView47.GridControl = this.GrdCriteria;
            this.gridView47.Name = "gridView47";
            // 
            // gridView48
            // 
            this.gridView48.GridControl = this.GrdCriteria;
            this.gridView48.Name = "gridView48";
            // 
            // gridView49
            // 
            this.gridView49.GridControl = this.GrdCriteria;
            this.gridView49.Name = "gridView49";
            // 
            // gridView50
            // 
            this.gridView50.GridControl = this.GrdCriteria;
            this.gridView50.Name = "gridView50";
            // 
            // gridView51
            // 
            this.gridView51.GridControl = this.GrdCriteria;
            this.gridView51.Name = "gridView51";
            // 
            // gridView52
            // 
            this.gridView52.GridControl = this.GrdCriteria;
            this.gridView52.Name = "gridView52";
            // 
            // gridView55
            // 
            this.gridView55.GridControl = this.GrdCriteria;
            this.gridView55.Name = "gridView55";
            // 
            // gridView56
            // 
            this.gridView56.GridControl = this.GrdCriteria;
            this.gridView56.Name = "gridView56";
            // 
            // gridView57
            // 
            this.gridView57.GridControl = this.GrdCriteria;
            this.gridView57.Name = "gridView57";
            // 
            // gridView59
            // 
            this.gridView59.GridControl = this.GrdCriteria;
            this.gridView59.Name = "gridView59";
            // 
            // gridView60
            // 
            this.gridView60.GridControl = this.GrdCriteria;
            this.gridView60.Name = "gridView60";
            // 
            // gridView61
            // 
            this.gridView61.GridControl = this.GrdCriteria;
            this.gridView61.Name = "gridView61";
            // 
            // gridView62
            // 
            this.gridView62.GridControl = this.GrdCriteria;
            this.gridView62.Name = "gridView62";
            // 
            // gridView63
            // 
            this.gridView63.GridControl = this.GrdCriteria;
            this.gridView63.Name = "gridView63";
            // 
            // gridView64
            // 
            this.gridView64.GridControl = this.GrdCriteria;
            this.gridView64.Name = "gridView64";
            // 
            // gridView65
            // 
            this.gridView65.GridControl = this.GrdCriteria;
            this.gridView65.Name = "gridView65";
            // 
            // gridView66
            // 
            this.gridView66.GridControl = this.GrdCriteria;
            this.gridView66.Name = "gridView66";
            // 
            // gridView69
            // 
            this.gridView69.GridControl = this.GrdCriteria;
            this.gridView69.Name = "gridView69";
            // 
            // gridView72
            // 
            this.gridView72.GridControl = this.GrdCriteria;
            this.gridView72.Name = "gridView72";
            // 
            // gridView73
            // 
            this.gridView73.GridControl = this.GrdCriteria;
            this.gridView73.Name = "gridView73";
            // 
            // gridView74
            // 
            this.gridView74.GridControl = this.GrdCriteria;
            this.gridView74.Name = "gridView74";
            // 
            // gridView75
            // 
            this.gridView75.GridControl = this.GrdCriteria;
            this.gridView75.Name = "gridView75";
            // 
            // gridView80
            // 
            this.gridView80.GridControl = this.GrdCriteria;
            this.gridView80.Name = "gridView80";
            // 
            // gridView81
            // 
            this.gridView81.GridControl = this.GrdCriteria;
            this.gridView81.Name = "gridView81";
            // 
            // gridView83
            // 
            this.gridView83.GridControl = this.GrdCriteria;
            this.gridView83.Name = "gridView83";
            // 
            // gridView84
            // 
            this.gridView84.GridControl = this.GrdCriteria;
            this.gridView84.Name = "gridView84";
            // 
            // gridView86
            // 
            this.gridView86.GridControl = this.GrdCriteria;
            this.gridView86.Name = "gridView86";
            // 
            // gridView87
            // 
            this.gridView87.GridControl = this.GrdCriteria;
            this.gridView87.Name = "gridView87";
            // 
            // gridView88
            // 
            this.gridView88.GridControl = this.GrdCriteria;
            this.gridView88.Name = "gridView88";
            // 
            // gridView89
            // 
            this.gridView89.GridControl = this.GrdCriteria;
            this.gridView89.Name = "gridView89";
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
            this.gcObjectNo,
            this.gcLoginName,
            this.gcUserName,
            this.gcOperation,
            this.gcDate,
            this.gcDescription,
            this.gcRevNo,
            this.gcVersionNo});
            this.gvLog.GridControl = this.grdLog;
            resources.ApplyResources(this.gvLog, "gvLog");
            this.gvLog.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvLog.GroupSummary"))), resources.GetString("gvLog.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvLog.GroupSummary2"))), resources.GetString("gvLog.GroupSummary3"))});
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
            // 
            // gcObjectNo
            // 
            resources.ApplyResources(this.gcObjectNo, "gcObjectNo");
            this.gcObjectNo.FieldName = "DOC_NO";
            this.gcObjectNo.Name = "gcObjectNo";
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
            // gcOperation
            // 
            resources.ApplyResources(this.gcOperation, "gcOperation");
            this.gcOperation.FieldName = "OPERATION";
            this.gcOperation.Name = "gcOperation";
            // 
            // gcDate
            // 
            resources.ApplyResources(this.gcDate, "gcDate");
            this.gcDate.DisplayFormat.FormatString = "dd/MMM/yyyy hh:mm:ss tt";
            this.gcDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcDate.FieldName = "LOG_TIME";
            this.gcDate.Name = "gcDate";
            this.gcDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDescription
            // 
            resources.ApplyResources(this.gcDescription, "gcDescription");
            this.gcDescription.FieldName = "DESCRIPTION";
            this.gcDescription.Name = "gcDescription";
            // 
            // gcRevNo
            // 
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.FieldName = "REV_NO_VALUE";
            this.gcRevNo.Name = "gcRevNo";
            this.gcRevNo.OptionsColumn.AllowEdit = false;
            this.gcRevNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcVersionNo
            // 
            resources.ApplyResources(this.gcVersionNo, "gcVersionNo");
            this.gcVersionNo.FieldName = "VERSION_NO";
            this.gcVersionNo.Name = "gcVersionNo";
            this.gcVersionNo.OptionsColumn.AllowEdit = false;
            this.gcVersionNo.OptionsColumn.ShowInCustomizationForm = false;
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
            // frmOperationLogReport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmOperationLogReport";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOperationLogReport_FormClosing);
            this.Load += new System.EventHandler(this.frmOperationLogReport_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmOperationLogReport_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdCriteria)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEProjectNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEDocNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIBEGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDEFrom.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDEFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDETo.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIDETo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RICEOperations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView90)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView85)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView82)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView79)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView78)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView77)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView76)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView71)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView70)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView68)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView67)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView58)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView54)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView55)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView56)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView59)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView60)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView61)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView62)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView63)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView64)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView65)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView66)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView69)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView72)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView73)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView74)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView75)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView80)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView81)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView83)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView84)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView86)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView87)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView88)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView89)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLog)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
