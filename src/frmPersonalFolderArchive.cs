/*
 * Runs a wizard that exports a personal folder tree to disk along with a spreadsheet index. On
 * load it reads the folder hierarchy and the last destination used. The column page lets the user
 * choose and order document properties, and that choice is saved per login. Entering the progress
 * page starts a worker thread. The thread mirrors each folder as directories, downloads files and
 * fills the two tables of oDsExcelMapping with rows and HYPERLINK formulas. SortDatasetColumn and
 * WriteToExcel then turn those tables into a two-sheet workbook, and UI updates from the thread go
 * back through Invoke.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

using Shared;
using SpreadsheetGear;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Nucleus_GateWay;


using DocumentProperties = Shared.NucleusEnumerators.Document.DocumentProperties;
using Nucleus_Objects = Shared.NucleusEnumerators.Nucleus_Objects;
using ReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus;


namespace WelleRa
{
    public partial class frmPersonalFolderArchive : Form
    {
        #region "Variables"
        /// <summary>
        /// Lets SetWizardPage re-invoke itself on the UI thread when the worker thread calls it at
        /// the end of a successful export.
        /// </summary>
        public delegate void delWizardPage();
        /// <summary>
        /// Supplies database access (GetData, ExecuteSQL, GetNextID), the login name, the
        /// application name used as every message box title, and error logging. It is set only by
        /// the two-argument constructor.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Holds the FIELD_NAME values of the chosen columns, in SORT_NO order. It is built when
        /// the progress page opens. CreateExcelColumnDataset uses it to lay out the first sheet's
        /// columns, and Downloading uses it to decide which detail values to copy into each
        /// document row.
        /// </summary>
        private string[] sExcelColumn;
        /// <summary>
        /// Holds the root personal folder of the export. It is embedded in the folder-tree query,
        /// in the cache lookup and upsert, and passed to the worker as the first folder to walk. It
        /// stays -1 when the parameterless constructor is used.
        /// </summary>
        int iFolder_ID = -1;
        /// <summary>
        /// Holds the result of the recursive folder query: the root plus every descendant, with
        /// folder_id, parent_folder_id and folder_name. CreateFolderStructure walks it by parent
        /// id. Its row count is the total in the "n / total" folder counter.
        /// </summary>
        DataSet oDsFolderStructure = new DataSet();
        /// <summary>
        /// Backs the left grid of properties that are not yet chosen. The select and deselect
        /// buttons move rows between this table and oDsSelectedColumns.
        /// </summary>
        DataSet oDsDefaultDocProp = new DataSet();
        /// <summary>
        /// Backs the right grid of chosen columns (FIELD_DESC, FIELD_NAME, SORT_NO, LOGIN_NAME).
        /// The grid sorts on SORT_NO, which gives the spreadsheet column order. SORT_NO 1 to 5
        /// belong to the five fixed columns that the move and deselect logic will not touch.
        /// </summary>
        DataSet oDsSelectedColumns = new DataSet();
        /// <summary>
        /// Receives the PF_ARCHIVE_CACHE row for this folder, whose DESTINATION_FOLDER pre-fills
        /// the path text box.
        /// </summary>
        DataSet oDsCache = new DataSet();
        /// <summary>
        /// Holds the spreadsheet content the worker thread builds. ExcelMappingSheet1 gets one row
        /// per latest-revision document. ExcelMappingAttachmentSheet2 gets seven rows per document,
        /// one per attachment category. Both gain extra link columns while files are downloaded.
        /// </summary>
        DataSet oDsExcelMapping = new DataSet();
        /// <summary>
        /// Holds the prefix that every hyperlink path has removed, which makes the links relative
        /// to the destination folder. Load sets it to the startup path, then the cache or the
        /// Browse button may replace it. It is set to the text box value when the export starts.
        /// </summary>
        public string sUserSelPath = null;        
        /// <summary>
        /// Holds the destination captured from the text box when the export starts. The workbook is
        /// saved directly inside it, and DownloadFile rejects any target that resolves outside it.
        /// </summary>
        string sFolderPath = string.Empty;
        /// <summary>
        /// Holds the worker thread that runs CreateFolderStructure_Start. Cancel and close only
        /// signal it through bStopExport; they do not join or abort it.
        /// </summary>
        public System.Threading.Thread oTHProcessImportResult;
        /// <summary>
        /// Is set on the UI thread and read on the worker thread, which is why it is volatile. The
        /// worker checks it before each folder and each document and stops at the next check. No
        /// partial workbook is written once it is set.
        /// </summary>
        private volatile bool bStopExport = false;
        /// <summary>
        /// Holds the comma-separated view columns requested from GetObjectPersonalFolderDetails for
        /// each folder. It is passed by ref, so that call may change it.
        /// </summary>
        string sViewColumns = string.Empty;
        /// <summary>
        /// Is set to 1 whenever a page-changing handler finishes without throwing. The page-changed
        /// handler starts the export only when it is 1. Nothing here resets it to 0.
        /// </summary>
        int iExportSucc = 0;
        /// <summary>
        /// Lists the document properties requested from GetDocumentDetails for every document.
        /// SelectDocProperties fills it when the export starts.
        /// </summary>
        List<DocumentProperties> eDocProperties = new List<DocumentProperties>();
        /// <summary>
        /// Holds the full path of the saved workbook. The Finish button opens its containing
        /// directory.
        /// </summary>
        string sFinalExcelPath = string.Empty;
        int iPercentage = 0;
        /// <summary>
        /// Counts folders as the recursive walk reaches them, for the "n / total" label. It is
        /// static, so it is shared by every instance of the form. The root call, FormClosing and a
        /// confirmed cancel reset it.
        /// </summary>
        static int ifldCount = 0;
        /// <summary>
        /// Holds the Attachment-sheet row that the next document's "Attachment" link jumps to. It
        /// starts at 2 because row 1 holds the headers, and it advances by 7 per document because
        /// each document adds seven category rows. For example, the first document links to A2, the
        /// second to A9 and the third to A16.
        /// </summary>
        static int iExcelSheetColumnCounter = 2; 
        /// <summary>
        /// These delegates let each progress helper below re-invoke itself on the UI thread, with
        /// or without its argument.
        /// </summary>
        public delegate void delCheckBoxGenExcelfile();
        public delegate void delFolderCount(string sCount);
        public delegate void delPercentage(int iPercent);
        public delegate void delProgressArchiveValue(int iCount);
        public delegate void delProgressResetArchiveValue();
        public delegate void delResetPercentage();
        public delegate void delpbArchiveMaximum(int iCount);
        /// <summary>
        /// Holds the root folder name with '/' replaced by '-'. It names both the root export
        /// directory and the workbook W_ARCHIVE_&lt;name&gt;.xlsx.
        /// </summary>
        public string sExcelFileName = string.Empty;
        public string sExcelSavedPath = string.Empty;
        /// <summary>
        /// Collects folders that produced nothing. The folder name and a remark are recorded for
        /// each folder with no documents. Its ErrorDetails schema is built on Load.
        /// </summary>
        DataSet oDsError = new DataSet();
        private bool bCancel = false; 
        #endregion 
        #region Constructor
        /// <summary>
        /// Stores the caller's Tools object and the root folder id after InitializeComponent, so
        /// the controls exist before any event handler can reach them. Only the reference is kept;
        /// the ref parameter is never reassigned here.
        /// </summary>
        public frmPersonalFolderArchive(ref Shared.Tools roTools, int iFID)
        {

            InitializeComponent();
            oTools = roTools;
            iFolder_ID = iFID;
        }

        /// <summary>
        /// Builds the controls only. oTools stays null and iFolder_ID stays -1, so the database
        /// steps and the error message boxes, which all read oTools, need the other constructor.
        /// </summary>
        public frmPersonalFolderArchive()
        {
            InitializeComponent();
        }


        #endregion 

        #region functions
        #region UpdateProgress
        /// <summary>
        /// Marks the "Generating Excel File" step. Off the UI thread, Control.Invoke runs this same
        /// method on the UI thread and blocks the worker until it returns. On the UI thread it sets
        /// the box directly. Any exception is discarded.
        /// </summary>
        public void CheckBoxGenExcelfile()
        {
            try
            {
                if (this.pbArchive.InvokeRequired)
                    this.pbArchive.Invoke(new delCheckBoxGenExcelfile(CheckBoxGenExcelfile));
                else
                {
                    this.chkGenExcelfile.Checked = true;
                }
            }
            catch (Exception oExp)
            {

            }
        }

        /// <summary>
        /// Sets the progress bar back to zero, with the same marshalling as CheckBoxGenExcelfile.
        /// Downloading calls it at the start of each folder.
        /// </summary>
        public void ProgressResetArchiveValue()
        {
            try
            {
                if (pbArchive.InvokeRequired)
                    pbArchive.Invoke(new delProgressResetArchiveValue(ProgressResetArchiveValue));
                else
                {
                    this.pbArchive.Value = 0;
                }
            }
            catch (Exception oExp)
            {
            }
        }

        /// <summary>
        /// Adds iCount to the bar's current value rather than setting it. A sum above Maximum makes
        /// the ProgressBar setter throw, which the empty catch discards. For example, with Maximum
        /// 40 and Value 35, adding 10 leaves the bar at 35.
        /// </summary>
        public void ProgressArchiveValue(int iCount)
        {
            try
            {
                if (pbArchive.InvokeRequired)
                    pbArchive.Invoke(new delProgressArchiveValue(ProgressArchiveValue), new object[] { iCount });
                else
                {
                    this.pbArchive.Value = this.pbArchive.Value + iCount;
                }
            }
            catch (Exception oExp)
            {
            }
        }

        /// <summary>
        /// Sets the bar's upper bound. Downloading passes each folder's TOTAL_COUNT, so the bar
        /// measures progress through one folder at a time.
        /// </summary>
        public void ProgressArchiveMaximum(int iCount)
        {
            try
            {
                if (pbArchive.InvokeRequired)
                    pbArchive.Invoke(new delpbArchiveMaximum(ProgressArchiveMaximum), new object[] { iCount });
                else
                {
                    this.pbArchive.Maximum = iCount;
                }
            }
            catch (Exception oExp)
            {
            }
        }

        /// <summary>
        /// Shows the value with a "%" suffix, for example 25 becomes "25%". Refresh repaints at
        /// once instead of waiting for the next paint message.
        /// </summary>
        public void PercentageStatus(int iPercent)
        {
            try
            {
                if (lblPercentage.InvokeRequired)
                    lblPercentage.Invoke(new delPercentage(PercentageStatus), new object[] { iPercent });
                else
                {
                    lblPercentage.Text = iPercent.ToString() + "%";
                    lblPercentage.Refresh();
                }
            }
            catch (Exception oExp)
            {
            }
        }

        /// <summary>
        /// Resets the label to "0%" at the start of each folder, with the same marshalling as the
        /// other helpers.
        /// </summary>
        public void ResetPercentageStatus()
        {
            try
            {
                if (lblPercentage.InvokeRequired)
                    lblPercentage.Invoke(new delResetPercentage(ResetPercentageStatus));
                else
                {
                    lblPercentage.Text = "0%";
                    lblPercentage.Refresh();
                }
            }
            catch (Exception oExp)
            {

            }
        }

        /// <summary>
        /// Writes a text such as "3 / 7" into lblcnting. It tests InvokeRequired on lblPercentage,
        /// which works because both labels belong to the same form thread.
        /// </summary>
        public void FolderCount(string sCount)
        {
            try
            {
                if (lblPercentage.InvokeRequired)
                    lblPercentage.Invoke(new delFolderCount(FolderCount), new object[] { sCount });
                else
                {
                    this.lblcnting.Text = sCount.ToString();
                    this.lblcnting.Refresh();
                }
            }
            catch (Exception oExp)
            {

            }
        }

        #endregion
        /// <summary>
        /// Moves the wizard to the completion page once the workbook is written. Back is disabled
        /// there so the finished export cannot be reopened through the progress page.
        /// </summary>
        public void SetWizardPage()
        {
            try
            {
                if (this.wizControl.InvokeRequired)
                    this.wizControl.Invoke(new delWizardPage(SetWizardPage));
                else
                {
                    wizControl.SelectedPage = WPCompletion;
                    WPCompletion.AllowBack = false;
                }
            }
            catch (Exception oExp)
            {
            }
        }
        private void wizardControl1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Makes the Attachments box a master switch: checking or unchecking it sets all seven
        /// category boxes to the same state. The category boxes have empty handlers, so changing
        /// one of them does not change this box. Downloading still adds the seven category rows
        /// whenever this box is checked.
        /// </summary>
        private void chkAttachments_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkAttachments.Checked)
                {
                    chkSpector.Checked = true;
                    chkComment.Checked = true;
                    chkMarkUp.Checked = true;
                    chkSqdChkCom.Checked = true;
                    chkRelatedFile.Checked = true;
                    chkClientCom.Checked = true;
                    chkReference.Checked = true;
                }
                if (!chkAttachments.Checked)
                {
                    chkSpector.Checked = false;
                    chkComment.Checked = false;
                    chkMarkUp.Checked = false;
                    chkSqdChkCom.Checked = false;
                    chkRelatedFile.Checked = false;
                    chkClientCom.Checked = false;
                    chkReference.Checked = false;

                }
            }
            catch (Exception oExp)
            {
                throw new Exception(oExp.Message);
            }
        }

        #region "Selection Functions"

        /// <summary>
        /// Loads the chosen columns saved for this login. If none are saved, it falls back to the
        /// five fixed columns. Either result is bound to the right grid. The login name goes
        /// through EscapeSQL before it is placed inside the N'...' literal. A GetData result below
        /// 1 is raised and shown as a message.
        /// </summary>
        private void FillSelectedColumns()
        {
            string[] sSQLSelColumn = new string[1];
            string sErrorDescription = string.Empty;

            try
            {
                sSQLSelColumn[0] = @"*,SELECT DISTINCT FIELD_DESC , 
                                            FIELD_NAME ,SORT_NO,LOGIN_NAME
                            FROM            pf_archive_excel_fields 
                            WHERE           login_name=N'" + EscapeSQL(oTools.LoginName) + "'";
                if (oTools.GetData(oTools.Native, sSQLSelColumn, ref oDsSelectedColumns, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));

                // A saved selection is used as is, with its stored SORT_NO order and any extra
                // columns the user added earlier.
                if (oDsSelectedColumns != null && oDsSelectedColumns.Tables.Count > 0 && oDsSelectedColumns.Tables[0].Rows.Count > 0)
                {
                    grdSelColumns.DataSource = (oDsSelectedColumns.Tables[0].DefaultView);
                }
                else
                {
                    // The default query gives the fixed columns SORT_NO 1 to 5 through the CASE:
                    // DOC_NO 1, DOC_DESCRIPTION 2, REV_NO_VALUE 3, SHEET_NO 4, ORDER_ID 5. Rows
                    // chosen later are numbered after the current maximum, so these five stay at
                    // the top.
                    sSQLSelColumn[0] = @"*,SELECT DISTINCT   FIELD_DESC , 
                                                    FIELD_NAME ,
			                                    case when field_name='DOC_NO' then 1 
					                                     when field_name='DOC_DESCRIPTION' then 2
					                                     when field_name='REV_NO_VALUE' then 3 
					                                     when field_name='SHEET_NO' then 4
					                                     when field_name='ORDER_ID' then 5 
				                                    end  SORT_NO,'" + EscapeSQL(oTools.LoginName) + @"' as login_name
                                    FROM            doc_properties_display 
                                    WHERE           is_for_correspondence <> 1 
                                    AND             group_sequence IN (2,3,1) 
                                    AND             is_lov         IN (0,1,2) 
                                    AND             is_visible=1 
                                    AND             field_name IN ('DOC_NO', 
                                                                   'DOC_DESCRIPTION', 
                                                                   'REV_NO_VALUE', 
                                                                   'SHEET_NO', 
                                                                   'ORDER_ID') 
                                    order by sort_no";
                    if (oTools.GetData(oTools.Native, sSQLSelColumn, ref oDsSelectedColumns, ref sErrorDescription) < 1)
                        throw (new ApplicationException(sErrorDescription));

                    if (oDsSelectedColumns != null && oDsSelectedColumns.Tables.Count > 0 && oDsSelectedColumns.Tables[0].Rows.Count > 0)
                    {
                        grdSelColumns.DataSource = (oDsSelectedColumns.Tables[0].DefaultView);
                    }
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Fills the left grid with candidate columns. Standard visible properties other than the
        /// five fixed ones come first with SORT 1. Custom characteristic fields for object type 0
        /// follow with SORT 2. Each block is ordered by field_name.
        /// </summary>
        private void FillDocumentProperties()
        {
            string[] sSQLForColumn = new string[1];
            string sErrorDescription = string.Empty;

            try
            {
                sSQLForColumn[0] = @"*,SELECT DISTINCT FIELD_DESC, 
                                            FIELD_NAME, 
                                            1 AS SORT 
                            FROM   doc_properties_display 
                            WHERE  is_for_correspondence <> 1 
                                   AND group_sequence IN ( 2, 3, 1 ) 
                                   AND is_lov IN ( 0, 1, 2 ) 
                                   AND is_visible = 1 
                                   AND field_name NOT IN ('DOC_NO', 
                                                           'DOC_DESCRIPTION', 
                                                           'REV_NO_VALUE', 
                                                           'SHEET_NO', 
                                                           'ORDER_ID') 
                            UNION ALL 
                            SELECT DISTINCT CM.char_name  AS FIELD_DESC, 
                                            COT.field_name AS FIELD_NAME, 
                                            2             AS sort 
                            FROM   custom_obj_type_class_link OCL 
                                   INNER JOIN custom_class_char_mstr CCM 
                                           ON CCM.class_id = OCL.class_id 
                                              AND CCM.is_obsolete = 0 
                                   INNER JOIN custom_char_mstr CM 
                                           ON CM.char_id = CCM.char_id 
                                   INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 
                            WHERE  OCL.obj_type = 0 
                            ORDER  BY sort, 
                                      field_name ";

                // A GetData result below 1 becomes an ApplicationException carrying the reported
                // error, which the catch shows. The grid is bound only when the query returned
                // rows.
                if (oTools.GetData(oTools.Native, sSQLForColumn, ref oDsDefaultDocProp, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));

                if (oDsDefaultDocProp != null && oDsDefaultDocProp.Tables.Count > 0 && oDsDefaultDocProp.Tables[0].Rows.Count > 0)
                {
                    this.grdUnselColumns.DataSource = oDsDefaultDocProp.Tables[0].DefaultView;
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }                                 
        }        

        /// <summary>
        /// Moves the chosen rows from the right grid back to the left one. The five fixed columns
        /// are skipped in both passes, so they cannot be deselected. Copying to the left table
        /// happens first, while every row handle still points at its original row. Removal follows.
        /// </summary>
        private void btnDeSelectMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                int iRw = 0;

                // With nothing selected, the focused row is selected, so a single click on a row
                // is enough before pressing "<<".
                if (this.grvSelectedColumn.SelectedRowsCount == 0 && grvSelectedColumn.FocusedRowHandle >= 0)
                {
                    grvSelectedColumn.SelectRow(grvSelectedColumn.FocusedRowHandle);
                }
                if (this.grvSelectedColumn.SelectedRowsCount > 0)
                {
                    int[] iRowIndex = grvSelectedColumn.GetSelectedRows();
                    // A negative handle is not a data row, for example the auto filter row this
                    // grid shows, so nothing is moved.
                    if (iRowIndex[0] < 0) return;

                    for (int i = 0; i < iRowIndex.Length; i++)
                    {
                        string sFieldName = string.Empty;
                        sFieldName = grvSelectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_NAME").ToString();

                        if (sFieldName.ToString() != "ORDER_ID" && sFieldName.ToString() != "SHEET_NO"
                            && sFieldName.ToString() != "REV_NO_VALUE" && sFieldName.ToString() != "DOC_DESCRIPTION"
                            && sFieldName != "DOC_NO")
                        {
                            // The target table and its two columns are created on demand, in case
                            // the left grid was never filled.
                            if (oDsDefaultDocProp == null)
                                oDsDefaultDocProp = new DataSet();

                            if (oDsDefaultDocProp.Tables.Count == 0)
                                oDsDefaultDocProp.Tables.Add();

                            if (!oDsDefaultDocProp.Tables[0].Columns.Contains("FIELD_NAME"))
                                oDsDefaultDocProp.Tables[0].Columns.Add("FIELD_NAME", typeof(System.String));
                            if (!oDsDefaultDocProp.Tables[0].Columns.Contains("FIELD_DESC"))
                                oDsDefaultDocProp.Tables[0].Columns.Add("FIELD_DESC", typeof(System.String));

                            DataRow oDr = oDsDefaultDocProp.Tables[0].NewRow();
                            oDr["FIELD_NAME"]= grvSelectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_NAME");
                            oDr["FIELD_DESC"] = grvSelectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_DESC");
                            oDsDefaultDocProp.Tables[0].Rows.Add(oDr);
                        }
                    }
                    // AcceptChanges commits the added rows so they count as unchanged, like the
                    // rows loaded from the database.
                    oDsDefaultDocProp.AcceptChanges();


                    DataRow[] oDrSelColumn = null;

                    // Walks the handles from last to first so each removal cannot shift the
                    // handles still to be read. The matching DataRow is found by FIELD_NAME, which
                    // is passed through oTools.CompileSQL before it goes into the filter.
                    for (int i = iRowIndex.Length - 1; i >= 0; i -= 1)
                    {
                        string sFieldName = string.Empty;
                        sFieldName = grvSelectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_NAME").ToString();

                        if (sFieldName.ToString() != "ORDER_ID" && sFieldName.ToString() != "SHEET_NO"
                            && sFieldName.ToString() != "REV_NO_VALUE" && sFieldName.ToString() != "DOC_DESCRIPTION"
                            && sFieldName != "DOC_NO")
                        {
                            oDrSelColumn = null;
                            if (oDsSelectedColumns != null && oDsSelectedColumns.Tables.Count > 0 && oDsSelectedColumns.Tables[0].Rows.Count > 0)
                                oDrSelColumn = oDsSelectedColumns.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(grvSelectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_NAME").ToString()) + @"'");

                            if (oDrSelColumn != null && oDrSelColumn.Length > 0)
                            {
                                oDsSelectedColumns.Tables[0].Rows.Remove(oDrSelColumn[0]);
                            }

                        }
                    }

                    // Clearing the selection stops stale handles from being reused on the next
                    // click.
                    grvSelectedColumn.ClearSelection();
                }
                // Sorting the left view by FIELD_NAME makes returned columns fall into
                // alphabetical place instead of collecting at the end.
                if (oDsDefaultDocProp != null && oDsDefaultDocProp.Tables.Count > 0 && oDsDefaultDocProp.Tables[0].Rows.Count > 0)
                    oDsDefaultDocProp.Tables[0].DefaultView.Sort = "FIELD_NAME ASC";
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Appends the chosen left-grid rows to the chosen columns with SORT_NO values that
        /// continue after the current maximum, then removes them from the left table.
        /// </summary>
        private void btnSelectMultiple_Click(object sender, EventArgs e)
        {
            int iRw = 0;
            try
            {
                // With nothing selected, the focused row is used, as in btnDeSelectMultiple_Click.
                if (grvUnselectedColumn.SelectedRowsCount == 0 && grvUnselectedColumn.FocusedRowHandle >= 0)
                {
                    grvUnselectedColumn.SelectRow(grvUnselectedColumn.FocusedRowHandle);
                }

                if (grvUnselectedColumn.SelectedRowsCount > 0)
                {
                    int[] iRowIndex = grvUnselectedColumn.GetSelectedRows();
                    if (iRowIndex[0] < 0) return;

                    int iSelectedRows;

                    

                    // Finds the next SORT_NO from the current maximum. For example, with a maximum
                    // of 7, two chosen rows get 8 and 9. An empty selection starts from 0, so the
                    // first row gets 1. The (int) cast relies on SORT_NO holding Int32 values.
                    if (oDsSelectedColumns != null && oDsSelectedColumns.Tables.Count > 0 && oDsSelectedColumns.Tables[0].Rows.Count > 0)
                    {
                        object sumObject;
                        sumObject = oDsSelectedColumns.Tables[0].Compute("MAX(SORT_NO)", string.Empty);
                        iSelectedRows = (int)sumObject;
                    }
                    else iSelectedRows = 0;


                    for (int i = 0; i < iRowIndex.Length; i++)
                    {
                        // The dataset, table and the FIELD_NAME and FIELD_DESC columns are created
                        // if missing before the new row is added.
                        if (oDsSelectedColumns == null)
                            oDsSelectedColumns = new DataSet();

                        if (oDsSelectedColumns.Tables.Count == 0)
                            oDsSelectedColumns.Tables.Add();
                        if (!oDsSelectedColumns.Tables[0].Columns.Contains("FIELD_NAME"))
                            oDsSelectedColumns.Tables[0].Columns.Add("FIELD_NAME", typeof(System.String));

                        if (!oDsSelectedColumns.Tables[0].Columns.Contains("FIELD_DESC"))
                            oDsSelectedColumns.Tables[0].Columns.Add("FIELD_DESC", typeof(System.String));


                        DataRow oDr = oDsSelectedColumns.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = grvUnselectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_NAME");
                        oDr["FIELD_DESC"] = grvUnselectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_DESC");
                        oDr["SORT_NO"] = iSelectedRows + 1;
                        oDsSelectedColumns.Tables[0].Rows.Add(oDr);
                        iSelectedRows++;
                    }
                    oDsSelectedColumns.AcceptChanges();

                    DataRow[] oDrUnSelColumn = null;
                    // Removes from the left table in reverse handle order for the same reason as
                    // the deselect pass. Each row is matched by its FIELD_NAME.
                    for (int i = iRowIndex.Length - 1; i >= 0; i -= 1)
                    {
                        if (oDsDefaultDocProp != null && oDsDefaultDocProp.Tables.Count > 0 && oDsDefaultDocProp.Tables[0].Rows.Count > 0)
                        {
                            oDrUnSelColumn = null;
                            oDrUnSelColumn = oDsDefaultDocProp.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(grvUnselectedColumn.GetRowCellValue(iRowIndex[i], "FIELD_NAME").ToString()) + @"'");

                            if (oDrUnSelColumn != null && oDrUnSelColumn.Length > 0)
                                oDsDefaultDocProp.Tables[0].Rows.Remove(oDrUnSelColumn[0]);
                        }
                    }
                    grvUnselectedColumn.ClearSelection();
                }

            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }           
           
        }

        #endregion
        #region "UpDown"
        /// <summary>
        /// Moves the single focused chosen column one place by swapping its SORT_NO with its
        /// neighbour's. The grid sorts ascending on SORT_NO, so the swap is what moves the row.
        /// Neither row may have SORT_NO 5 or less, which keeps the fixed block at the top. For
        /// example, moving up a row with 8 over a row with 7 gives 7 and 8.
        /// </summary>
        private void MoveUpDown(string sUpDown)
        {
            try
            {
                int iSortNo1 = 0;
                int iSortNo2 = 0;
                if (grvSelectedColumn.SelectedRowsCount > 0)
                {
                    int iFocus = grvSelectedColumn.FocusedRowHandle;
                    // The first row has nothing above it.
                    if (iFocus == 0 && sUpDown.Equals("UP"))
                    {
                        return;
                    }
                    else if (iFocus > 0 && iFocus == grvSelectedColumn.RowCount)
                    {
                        return;
                    }

                    int[] iRowIndex = grvSelectedColumn.GetSelectedRows();
                    // Only exactly one selected row can be moved.
                    if (iRowIndex.Length != 1)
                        return;

                    DataRow oDrSourceRow = grvSelectedColumn.GetDataRow(iFocus);
                    if (oDrSourceRow != null)
                    {
                        // The moving row's SORT_NO is read first. A fixed column (5 or less) never
                        // moves.
                        int.TryParse(oDrSourceRow["SORT_NO"].ToString(), out iSortNo2);
                    }
                    if (iSortNo2 <= 5)
                        return;

                    for (int i = 0; i < iRowIndex.Length; i++)
                    {
                        if (sUpDown.Equals("UP"))
                        {
                            iFocus--;
                            // GetDataRow returns null for a handle past the last row, so moving
                            // the last row down changes nothing.
                            DataRow oDrDestRow = grvSelectedColumn.GetDataRow(iFocus);
                            if (oDrDestRow != null)
                            {
                                int.TryParse(oDrDestRow["SORT_NO"].ToString(), out iSortNo1);
                                // Refuses to swap into the fixed block. For example, a row with 6
                                // cannot move above DOC_NO through ORDER_ID.
                                if (iSortNo1 <= 5)
                                    return;

                                oDrDestRow["SORT_NO"] = iSortNo2;
                                oDrSourceRow["SORT_NO"] = iSortNo1;
                            }
                        }
                        else if (sUpDown.Equals("DOWN"))
                        {
                            iFocus++;
                            DataRow oDrDestRow = grvSelectedColumn.GetDataRow(iFocus);
                            if (oDrDestRow != null)
                            {
                                int.TryParse(oDrDestRow["SORT_NO"].ToString(), out iSortNo1);
                                if (iSortNo1 <= 5)
                                    return;

                                oDrDestRow["SORT_NO"] = iSortNo2;
                                oDrSourceRow["SORT_NO"] = iSortNo1;
                            }
                        }
                    }
                    // Rebinding to the table makes the grid pick up the changed SORT_NO values and
                    // re-sort.
                    grdSelColumns.DataSource = (oDsSelectedColumns.Tables[0]);
                }
            }
            catch (Exception ex)
            {
                // The error is shown first and then passed to oTools.ErrorLog. A failure while
                // logging is discarded so it cannot replace the original message.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", (this.Name).ToString(), " ExportTemplate");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs before the wizard leaves a page, so SelectedPage is still the page being left.
        /// </summary>
        private void wizControl_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            try
            {
                // Leaving the document page, in either direction, reloads both column grids from
                // the database. Unsaved grid edits are replaced each time.
                if (wizControl.SelectedPage.Name.ToString() == "WPDocuments")
                {
                    FillDocumentProperties();
                    FillSelectedColumns();
                }

                // Leaving the folder page saves the chosen columns for this login. Going forward
                // also requires a destination path.
                if (wizControl.SelectedPage.Name.ToString() == "WPFolderSel")
                {                
                    SaveExcelColumn();
                    if (txtFilePath.Text.ToString().Trim() == "")
                    {
                        // Going forward with an empty path sets e.Page back to the folder page so
                        // the wizard stays there. The throw skips iExportSucc and lands in the
                        // catch, which shows the prompt.
                        if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
                        {
                            e.Page = WPFolderSel;
                            throw new ApplicationException("Please select destination folder path");
                        }
                    }
                }
                iExportSucc = 1;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs after the wizard arrives on a page. On the progress page it prepares the export on
        /// the UI thread and then starts the worker.
        /// </summary>
        private void wizControl_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            try
            {
                if (wizControl.SelectedPage.Name.ToString() == "WPProcess")
                {
                    if (iExportSucc == 1)
                    {
                        // Stores the destination for this folder first, so the next run pre-fills
                        // it. The path is then fixed in sFolderPath and sUserSelPath for the whole
                        // run.
                        SaveCache();
                        sFolderPath = txtFilePath.Text;
                        sUserSelPath = sFolderPath;

                        // ToTable copies the rows in view order, so the joined list follows
                        // SORT_NO. For example, DOC_NO(1), DOC_DESCRIPTION(2) and CHAR_A(6) join
                        // to "DOC_NO,DOC_DESCRIPTION,CHAR_A", which Split turns back into an
                        // array. Aggregate throws on an empty table, and the catch shows that
                        // error.
                        oDsSelectedColumns.Tables[0].DefaultView.Sort = "SORT_NO";
                        DataTable distinctValues = oDsSelectedColumns.Tables[0].DefaultView.ToTable();

                        string selected = (distinctValues.AsEnumerable().Select(row => row["FIELD_NAME"].ToString()).Aggregate((s1, s2) => s1 + ("," + s2)));

                        sExcelColumn = selected.Split(',');

                        // Both the property list and the sheet columns are set up before the
                        // thread starts, because Downloading reads both.
                        SelectDocProperties();

                        CreateExcelColumnDataset(sExcelColumn);                       

                        chkDatabseInfo.Checked = true;
                        chkCreateFoldStruct.Checked = true;
                        // Next and Back are disabled for the whole run. The worker later moves to
                        // the completion page through SetWizardPage.
                        WPProcess.AllowNext = false;
                        WPProcess.AllowBack = false;
                        // The delegate reads sFolderPath and iFolder_ID when the thread runs. Flag
                        // 0 marks the root call, which creates the root directory and resets the
                        // folder counter.
                        ThreadStart StartArchiveProcess = delegate
                        {
                            CreateFolderStructure_Start(sFolderPath, 0, iFolder_ID);
                        };
                        // The stop flag is cleared before the thread starts so a previous cancel
                        // cannot end this run at once.
                        bStopExport = false;
                        oTHProcessImportResult = new Thread(StartArchiveProcess);
                        oTHProcessImportResult.Start();
                    }

                }

            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Lays out the two mapping tables. Sheet 1 gets the chosen fields in order, then
        /// Attachment, Current Revision, IDOC_ID, Error and Folder_ID. Sheet 2 gets fixed
        /// identifying and key columns. Downloading adds revision link columns to both later. Any
        /// exception is discarded.
        /// </summary>
        private void CreateExcelColumnDataset(string[] sScolumns)
        {
            try
            {
                if (sScolumns.Length > 0)
                {
                    // Tables[0] and Tables[1] refer to these two tables by position elsewhere, so
                    // the order in which they are added matters.
                    oDsExcelMapping.Tables.Add("ExcelMappingSheet1");
                    oDsExcelMapping.Tables.Add("ExcelMappingAttachmentSheet2");
                    for (int iExcelCoun = 0; iExcelCoun < sScolumns.Length; iExcelCoun++)
                    {
                        if (!oDsExcelMapping.Tables[0].Columns.Contains(sScolumns[iExcelCoun]))
                            oDsExcelMapping.Tables[0].Columns.Add(sScolumns[iExcelCoun], typeof(System.String));
                    }
                }
                // Attachment and Current Revision receive HYPERLINK formulas per document. Error
                // collects download messages.
                if (!oDsExcelMapping.Tables[0].Columns.Contains("Attachment"))
                    oDsExcelMapping.Tables[0].Columns.Add("Attachment", typeof(System.String));



                if (!oDsExcelMapping.Tables[0].Columns.Contains("Current Revision"))
                    oDsExcelMapping.Tables[0].Columns.Add("Current Revision", typeof(System.String));

                // IDOC_ID and Folder_ID are the keys that Downloading's Select filters use to find
                // a document's row again. WriteToExcel removes both before writing.
                if (!oDsExcelMapping.Tables[0].Columns.Contains("IDOC_ID"))
                    oDsExcelMapping.Tables[0].Columns.Add("IDOC_ID", typeof(System.String));

                if (!oDsExcelMapping.Tables[0].Columns.Contains("Error"))
                    oDsExcelMapping.Tables[0].Columns.Add("Error", typeof(System.String));

                if (!oDsExcelMapping.Tables[0].Columns.Contains("Folder_ID"))
                    oDsExcelMapping.Tables[0].Columns.Add("Folder_ID", typeof(System.String)); 
         
                // Sheet 2 columns identify the document and the attachment category. IDOC_ID,
                // iDOC_ID_ASSO and Folder_ID are lookup keys that are dropped before the sheet is
                // written.
                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Document Number"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Document Number", typeof(System.String));

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Document Description"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Document Description", typeof(System.String));

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Internal Revision Number"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Internal Revision Number", typeof(System.String));

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Sheet No"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Sheet No", typeof(System.String));

              
                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("AttachmentType"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("AttachmentType", typeof(System.String));

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("IDOC_ID"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("IDOC_ID", typeof(System.String));

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("iDOC_ID_ASSO"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("iDOC_ID_ASSO", typeof(System.String));

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Folder_ID"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Folder_ID", typeof(System.String)); 

                if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Error"))
                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Error", typeof(System.String));

            }
            catch { }
        }

        #region "Get and Set Cache"

        /// <summary>
        /// Doubles every single quote so the value can sit inside an N'...' literal, and turns null
        /// into an empty string. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSQL(string sValue)
        {
            return (sValue ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Records the chosen destination for this folder in PF_ARCHIVE_CACHE. A new id is always
        /// reserved from SYS_COUNTERS, but it is only used when no row exists yet. An existing row
        /// just gets its DESTINATION_FOLDER updated.
        /// </summary>
        private void SaveCache()
        {
            string[] sSQL = new string[1];
            string sErrorDescription = string.Empty;

            string[] sSQLForColumn = new string[1];
            int iCacheID = -1;

            try
            {
                if (oTools.GetNextID("NEXT_PF_ARC_CACHE_ID", "SYS_COUNTERS", ref iCacheID, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));

                // The IF NOT EXISTS batch chooses insert or update in one round trip. The folder
                // id is an int, and the login name and path are escaped before they are embedded.
                sSQL[0] = @"IF NOT EXISTS(select 1 from PF_ARCHIVE_CACHE where folder_ID=" + iFolder_ID + @")
                        begin
                            insert into PF_ARCHIVE_CACHE (PF_ARC_CACHE_ID,FOLDER_ID,LOGIN_NAME,DESTINATION_FOLDER) 
                            values
                            (" + iCacheID + @"," + iFolder_ID + @",N'" + EscapeSQL(oTools.LoginName) + @"',N'" + EscapeSQL(txtFilePath.Text.ToString()) + @"')
                        end
                        else
                        begin
                        update PF_ARCHIVE_CACHE set DESTINATION_FOLDER= N'" + EscapeSQL(txtFilePath.Text.ToString()) + @"'where FOLDER_ID=" + iFolder_ID + @" end";
                if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQLForColumn, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveUpDown("UP");
        }
        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveUpDown("DOWN");
        }

        /// <summary>
        /// Replaces this login's saved column selection. It works on a copy of the grid's dataset
        /// so the bound grid is not touched.
        /// </summary>
        private void SaveExcelColumn()
        {
            DataSet oDsCol = new DataSet();
            oDsCol = oDsSelectedColumns.Copy();
            int iCnt = -1;
            string sErrorDescription = string.Empty;
            string[] sSQLDel = new string[1];
            string[] sSQLArray = new string[1];

            try
            {
                // The delete runs as its own call before the inserts. If the insert call then
                // fails, the login has no saved rows, and FillSelectedColumns falls back to the
                // five defaults next time.
                sSQLDel[0]="DELETE FROM PF_ARCHIVE_EXCEL_FIELDS WHERE LOGIN_NAME=N'"+EscapeSQL(oTools.LoginName)+"'";
                if (oTools.ExecuteSQL(oTools.Native, sSQLDel, ref sSQLArray, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));


                if (oDsCol != null && oDsCol.Tables.Count > 0 && oDsCol.Tables[0].Rows.Count > 0)
                {
                    sSQLDel = new string[oDsCol.Tables[0].Rows.Count + 1];
                    sSQLArray = new string[oDsCol.Tables[0].Rows.Count + 1];

                    for (int iColCnt = 0; iColCnt < oDsCol.Tables[0].Rows.Count; iColCnt++)
                    {
                        // Each row gets its own id from SYS_COUNTERS. All inserts are collected
                        // into one array and sent in a single ExecuteSQL call. SORT_NO is embedded
                        // unquoted as a number, and the text values are escaped.
                        if (oTools.GetNextID("NEXT_PF_ARC_EXL_FLD_ID", "SYS_COUNTERS", ref iCnt, ref sErrorDescription) < 1)
                            throw (new ApplicationException(sErrorDescription));

                        sSQLDel[iColCnt] = @"INSERT INTO PF_ARCHIVE_EXCEL_FIELDS (PF_ARC_EXL_FLD_ID,FIELD_NAME,FIELD_DESC,SORT_NO,LOGIN_NAME)
                                SELECT " + iCnt + @",N'" + EscapeSQL(oDsCol.Tables[0].Rows[iColCnt]["FIELD_NAME"].ToString()) + @"',N'" + EscapeSQL(oDsCol.Tables[0].Rows[iColCnt]["FIELD_DESC"].ToString()) + @"'," + oDsCol.Tables[0].Rows[iColCnt]["SORT_NO"].ToString() + @",N'" + EscapeSQL(oTools.LoginName) + @"'";
                    }

                    if (oTools.ExecuteSQL(oTools.Native, sSQLDel, ref sSQLArray, ref sErrorDescription) < 1)
                        throw (new ApplicationException(sErrorDescription));


                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #region Folder Structure


        /// <summary>
        /// Loads the root folder and all its descendants through a recursive CTE. The anchor
        /// selects the root, and each recursion step adds the folders whose parent_folder_id is
        /// already in the result. For example, a root 10 with children 11 and 12, where 12 has
        /// child 15, yields 10, 11, 12 and 15, ordered by folder_id.
        /// </summary>
        private void GetFolderStructure()
        {
            string[] sSQL = new string[1];
            string sErrorDescription = string.Empty;

            try
            {
                sSQL[0] = "*, ;WITH cte " +
                                 "AS (SELECT folder_id, " +
                                            "parent_folder_id, " +
                                            "folder_name " +
                                     "FROM   personal_folder " +
                                     "WHERE  folder_id = " + iFolder_ID +
                                     " UNION ALL " +
                                     "SELECT e.folder_id, " +
                                            "e.parent_folder_id, " +
                                            "e.folder_name " +
                                     "FROM   personal_folder e " +
                                            "INNER JOIN cte " +
                                                    "ON CTE.folder_id = e.parent_folder_id) " +
                            "SELECT * " +
                            "FROM   cte " +
                            "ORDER  BY folder_id ";

                if (oTools.GetData(oTools.Native, sSQL, ref oDsFolderStructure, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        /// <summary>
        /// Pre-fills the destination text box. A non-empty cached DESTINATION_FOLDER wins and also
        /// becomes sUserSelPath. Otherwise the box gets the sUserSelPath that Load set to the
        /// startup path. It depends on GetFolderStructure having run first.
        /// </summary>
        private void GetCacheDetails()
        {
            string[] sSQLSelColumn = new string[1];
            string sErrorDescription = string.Empty;
            string sFolderName = string.Empty;
            try
            {
                sSQLSelColumn[0] = @"*,SELECT * FROM PF_ARCHIVE_CACHE WHERE FOLDER_ID=" + iFolder_ID;
                if (oTools.GetData(oTools.Native, sSQLSelColumn, ref oDsCache, ref sErrorDescription) < 1)
                    throw (new ApplicationException(sErrorDescription));

                if (oDsCache != null && oDsCache.Tables.Count > 0 && oDsCache.Tables[0].Rows.Count > 0)
                {

                    if (oDsCache.Tables[0].Rows[0]["DESTINATION_FOLDER"] != System.DBNull.Value && oDsCache.Tables[0].Rows[0]["DESTINATION_FOLDER"].ToString() != "")
                    {
                        this.txtFilePath.Text = oDsCache.Tables[0].Rows[0]["DESTINATION_FOLDER"].ToString();
                        sUserSelPath = txtFilePath.Text;
                    }
                    else
                    {
                        DataRow[] oDr = null;
                        if (oDsFolderStructure != null && oDsFolderStructure.Tables.Count > 0 && oDsFolderStructure.Tables[0].Rows.Count > 0)
                            oDr = oDsFolderStructure.Tables[0].Select("Folder_id=" + iFolder_ID);
                        if (oDr != null && oDr.Length > 0)
                        {
                            if (oDr[0]["Folder_name"] != System.DBNull.Value)
                                sFolderName = oDr[0]["Folder_name"].ToString();
                            this.txtFilePath.Text = sUserSelPath;
                        }
                    }
                }
                else
                {
                    // With no cache row, it reads oDsFolderStructure directly. If that table is
                    // missing, the exception is shown by the catch.
                    DataRow[] oDr = oDsFolderStructure.Tables[0].Select("Folder_id=" + iFolder_ID);
                    if (oDr.Length > 0)
                    {
                        if (oDr[0]["Folder_name"] != System.DBNull.Value)
                            sFolderName = oDr[0]["Folder_name"].ToString();
                        this.txtFilePath.Text = sUserSelPath;
                    }
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Lets the user pick the destination. The dialog result is not checked. A new dialog's
        /// SelectedPath starts empty, so cancelling it clears the text box, and the empty-path
        /// check then keeps the user on the folder page.
        /// </summary>
        private void btnBrowseFolderLocation_Click(object sender, EventArgs e)
        {
            string[] sSQLSelColumn = new string[1];
            string sErrorDescription = string.Empty;
            string sFolderName = string.Empty;

            try
            {
                FolderBrowserDialog fbExport = new FolderBrowserDialog();
                fbExport.ShowDialog();
                sUserSelPath = fbExport.SelectedPath;
                if (oDsFolderStructure != null && oDsFolderStructure.Tables.Count > 0 && oDsFolderStructure.Tables[0].Rows.Count > 0)
                {
                    DataRow[] oDr = oDsFolderStructure.Tables[0].Select("Folder_id=" + iFolder_ID);
                    if (oDr != null && oDr.Length > 0)
                    {
                        sFolderName = oDr[0]["Folder_name"].ToString();
                    }
                }
                this.txtFilePath.Text = sUserSelPath;  

            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Prepares the form. It builds the ErrorDetails schema, loads the folder tree, sets the
        /// startup path as the default destination and then reads the cache. The cache step needs
        /// both of the earlier values.
        /// </summary>
        private void frmPersonalFolderArchive_Load(object sender, EventArgs e)
        {
            try
            {
                if (!oDsError.Tables.Contains("ErrorDetails"))
                    oDsError.Tables.Add("ErrorDetails");

                if (!oDsError.Tables["ErrorDetails"].Columns.Contains("Folder_name"))
                    oDsError.Tables["ErrorDetails"].Columns.Add("Folder_name", typeof(System.String));

                if (!oDsError.Tables["ErrorDetails"].Columns.Contains("Genealogy_String"))
                    oDsError.Tables["ErrorDetails"].Columns.Add("Genealogy_String", typeof(System.String));

                if (!oDsError.Tables["ErrorDetails"].Columns.Contains("Remarks"))
                    oDsError.Tables["ErrorDetails"].Columns.Add("Remarks", typeof(System.String));

                GetFolderStructure();
                sUserSelPath = Application.StartupPath;
                GetCacheDetails();
                
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Appends the ten properties that every GetDocumentDetails call in Downloading requests.
        /// It runs each time the export starts.
        /// </summary>
        private void SelectDocProperties()
        {
            try
            {
                eDocProperties.Add(DocumentProperties.DOC_NO);
                eDocProperties.Add(DocumentProperties.DOC_DESCRIPTION);
                eDocProperties.Add(DocumentProperties.REV_NO_VALUE);
                eDocProperties.Add(DocumentProperties.SHEET_NO);
                eDocProperties.Add(DocumentProperties.ORDER_ID);
                eDocProperties.Add(DocumentProperties.SHORTCUT);
                eDocProperties.Add(DocumentProperties.LEVEL);
                eDocProperties.Add(DocumentProperties.OBJECT_KEY);
                eDocProperties.Add(DocumentProperties.GENO_KEY);
                eDocProperties.Add(DocumentProperties.ITEM_ID);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fetches the documents of one personal folder through
        /// FrameworkTools.GetObjectPersonalFolderDetails. The ref dataset is replaced only when
        /// that call returns 1 with rows. Otherwise it is left as passed in, which for
        /// CreateFolderStructure is a new empty dataset, so that folder is recorded as having no
        /// documents. Downloading also reads TOTAL_COUNT from the returned second table.
        /// </summary>
        private void GetPersonalFolderDetails(int iFID, ref DataSet oDsFolderDocDetails)
        {
            FrameworkTools oFT = new FrameworkTools(ref oTools);
            int iProjectID = -1;
            string sPersonalFolderName = string.Empty;
            DataSet oDsFolderDoc = new DataSet();
            string sFolderName = string.Empty;
            int[] iSelcetedCustFolders = new int[1];
            DataSet oDsUpdateStatus = new DataSet();
            string sErrorDescription = string.Empty;

            try
            {
                sViewColumns = "ADDED_BY_USER,ATTACHMENTS,FILE_ICONS,DOC_STATUS,ITEM_NO,ITEM_DESCR,USER_REV_NO_VALUE,ORDER_NO,ORDER_NAME,VERSION_NO,CLIENT_DOC_NO,VENDOR_DOC_NO,ITEM_ID,SHORTCUT,LEVEL_NUMBER,OBJECT,OBJECT_KEY,LAST_EDITED_ON,INT_REV_NO,ORIGINAL_F_NAME,FILE_ID,FILE_COMPOSITION,CREATED_ON,CREATED_BY,ORDER_ID,GENO_KEY,COUT_STATUS,ASSOCIATION_STATUS,DOC_TYPE,REFERRED_DOC_COUNT,XREF_COUNT,GENEALOGY_STRING,REV_NO_VALUE";
                if (oFT.GetObjectPersonalFolderDetails(iFID, Nucleus_Objects.Document, "", ref sViewColumns, 7, ref iProjectID, sPersonalFolderName, ref oDsFolderDoc, ref sFolderName, -1, true) == 1)
                {
                    if (oDsFolderDoc != null && oDsFolderDoc.Tables.Count > 0 && oDsFolderDoc.Tables[0].Rows.Count > 0)
                    {
                        oDsFolderDocDetails = oDsFolderDoc;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Is the worker thread's entry point. It walks and downloads the whole tree, then reorders
        /// the mapping tables, writes the workbook and moves to the completion page. A stop request
        /// after the walk ends the thread without a workbook. A failing step becomes an
        /// ApplicationException whose message is shown, and the wizard then stays on the progress
        /// page.
        /// </summary>
        private void CreateFolderStructure_Start(string sfPath, int iflg, int iFoldID)
        {
            DataSet oDsSortedDataSetForExcelImport = new DataSet();
            string sReturn = string.Empty;
            try
            {
                CreateFolderStructure(sfPath, iflg, iFoldID);
                if (bStopExport)
                    return;
                CheckBoxGenExcelfile();
                // These calls add 10, 50 and 100 to the bar's current value, and the label shows
                // those figures as fixed percentages. A sum above the bar's Maximum is discarded
                // by ProgressArchiveValue.
                ProgressArchiveValue(10);
                PercentageStatus(10);
                if (SortDatasetColumn(ref oDsSortedDataSetForExcelImport, ref sReturn) < 1)
                    throw (new ApplicationException(sReturn));
                sReturn = string.Empty;
                ProgressArchiveValue(50);
                PercentageStatus(50);
                if (WriteToExcel(oDsSortedDataSetForExcelImport, ref sReturn) < 1)
                    throw (new ApplicationException(sReturn));

                ProgressArchiveValue(100);
                PercentageStatus(100);
                SetWizardPage();
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



        /// <summary>
        /// Produces a copy of oDsExcelMapping with its columns reordered. Other columns keep their
        /// order, then Current Revision columns and Revision columns follow, each sorted by the
        /// number in their name, and Error comes last. Field names are then replaced by their
        /// captions. It returns 1 on success, or -1 with the message in sErr.
        /// </summary>
        public int SortDatasetColumn(ref DataSet oDsSortedDataSetForExcelImport, ref string sErr)
        {
            int iRetVal = -1;
            string sExcelRevisionColum = string.Empty;
            string sExcelCurrentRevisionColumn = string.Empty;
            string sExcelBlankColumn = string.Empty;
            string sExcelErrorColumn = string.Empty;

            string sExcelRevisionSheetColumn = string.Empty;
            string sExcelCurrentRevisionSheetColumn = string.Empty;
            string sExcelBlankSheetColumn = string.Empty;
            string sExcelErrorSheetColumn = string.Empty;

            DataSet oDsExcelMergeTable = new DataSet();
            string[] sExcelBlankSplitColumn = null;
            string[] sCurrentRevColumnSorted = null;
            string[] sRevisionColumnSorted = null;

            string[] sExcelBlankSheetSplitColumn = null;
            string[] sCurrentRevSheetColumnSorted = null;
            string[] sRevisionSheetColumnSorted = null;
            int i;                    
            
            try
            {
                // Empty tables are created with the same names as the mapping tables so the later
                // Merge matches them by name.
                oDsExcelMergeTable.Tables.Add("ExcelMappingSheet1");
                oDsExcelMergeTable.Tables.Add("ExcelMappingAttachmentSheet2");
                if (oDsExcelMapping != null && oDsExcelMapping.Tables.Count > 0)
                {
                    // Sorts each sheet-1 column name into a group by prefix: "Current Revision",
                    // "Revision", the first "Error", or the rest. Each group is kept as a
                    // comma-joined list.
                    for (i = 0; i <= oDsExcelMapping.Tables[0].Columns.Count - 1; i++)
                    {
                        if (oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString().StartsWith("Current Revision"))
                        {
                            if (sExcelCurrentRevisionColumn == "")
                                sExcelCurrentRevisionColumn = oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();
                            else
                                sExcelCurrentRevisionColumn = sExcelCurrentRevisionColumn + "," + oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();
                        }
                        else if (oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString().StartsWith("Revision"))
                        {
                            if (sExcelRevisionColum == "")
                                sExcelRevisionColum = oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();
                            else
                                sExcelRevisionColum = sExcelRevisionColum + "," + oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();
                        }
                        else if (oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString().StartsWith("Error"))
                        {
                            if (sExcelErrorColumn == "")
                                sExcelErrorColumn = oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();                            
                        }
                        else
                        {
                            if (sExcelBlankColumn == "")
                                sExcelBlankColumn = oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();
                            else
                                sExcelBlankColumn = sExcelBlankColumn + "," + oDsExcelMapping.Tables[0].Columns[i].ColumnName.ToString();
                        }
                    }

                    // Groups the sheet-2 columns the same way. There, "Current Revision File n"
                    // and "Revision r File k" are the link columns.
                    for (int iSheetCol = 0; iSheetCol <= oDsExcelMapping.Tables[1].Columns.Count - 1; iSheetCol++)
                    {
                        if (oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString().StartsWith("Current Revision"))
                        {
                            if (sExcelCurrentRevisionSheetColumn == "")
                                sExcelCurrentRevisionSheetColumn = oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();
                            else
                                sExcelCurrentRevisionSheetColumn = sExcelCurrentRevisionSheetColumn + "," + oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();
                        }
                        else if (oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString().StartsWith("Revision"))
                        {
                            if (sExcelRevisionSheetColumn == "")
                                sExcelRevisionSheetColumn = oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();
                            else
                                sExcelRevisionSheetColumn = sExcelRevisionSheetColumn + "," + oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();
                        }
                        else if (oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString().StartsWith("Error"))
                        {
                            if (sExcelErrorSheetColumn == "")
                                sExcelErrorSheetColumn = oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();                        
                        }
                        else
                        {
                            if (sExcelBlankSheetColumn == "")
                                sExcelBlankSheetColumn = oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();
                            else
                                sExcelBlankSheetColumn = sExcelBlankSheetColumn + "," + oDsExcelMapping.Tables[1].Columns[iSheetCol].ColumnName.ToString();
                        }
                    }
                }

                // Each comparer strips every non-digit and compares the remaining numbers. For
                // example, "Revision 3" and "Revision 1" compare as 3 and 1, so the order becomes
                // Revision 1 then Revision 3 rather than text order.
                if (sExcelCurrentRevisionColumn != string.Empty)
                {
                    sCurrentRevColumnSorted = sExcelCurrentRevisionColumn.Split(',');
                    Array.Sort(sCurrentRevColumnSorted,
                        delegate(string a, string b)
                        {
                            return int.Parse(Regex.Replace(a, "[^0-9]", "")) - int.Parse(Regex.Replace(b, "[^0-9]", ""));
                        });

                }
                if (sExcelRevisionColum != string.Empty)
                {
                    sRevisionColumnSorted = sExcelRevisionColum.Split(',');
                    Array.Sort(sRevisionColumnSorted,
                        delegate(string a, string b)
                        {
                            return int.Parse(Regex.Replace(a, "[^0-9]", "")) - int.Parse(Regex.Replace(b, "[^0-9]", ""));
                        });
                }


                if (sExcelCurrentRevisionSheetColumn != string.Empty)
                {
                    sCurrentRevSheetColumnSorted = sExcelCurrentRevisionSheetColumn.Split(',');
                    Array.Sort(sCurrentRevSheetColumnSorted,
                        delegate(string a, string b)
                        {
                            return int.Parse(Regex.Replace(a, "[^0-9]", "")) - int.Parse(Regex.Replace(b, "[^0-9]", ""));
                        });
                }
                if (sExcelRevisionSheetColumn != string.Empty)
                {
                    sRevisionSheetColumnSorted = sExcelRevisionSheetColumn.Split(',');
                    Array.Sort(sRevisionSheetColumnSorted,
                        delegate(string a, string b)
                        {
                            return int.Parse(Regex.Replace(a, "[^0-9]", "")) - int.Parse(Regex.Replace(b, "[^0-9]", ""));
                        });
                }

                if (sExcelBlankColumn != string.Empty)
                    sExcelBlankSplitColumn = sExcelBlankColumn.Split(',');

                if (sExcelBlankSheetColumn != string.Empty)
                    sExcelBlankSheetSplitColumn = sExcelBlankSheetColumn.Split(',');

                // The columns are created in group order, which becomes the sheet order. For
                // example, a sheet 1 holding DOC_NO, Attachment, Current Revision, IDOC_ID, Error,
                // Folder_ID, Revision 3 and Revision 1 comes out as DOC_NO, Attachment, IDOC_ID,
                // Folder_ID, Current Revision, Revision 1, Revision 3, Error.
                if (sExcelBlankSplitColumn != null)
                {
                    for (i = 0; i <= sExcelBlankSplitColumn.Length - 1; i++)
                    {
                        if (!oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Contains(sExcelBlankSplitColumn[i].ToString()))
                            oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Add(sExcelBlankSplitColumn[i].ToString(), typeof(System.String));
                    }
                }

                if (sCurrentRevColumnSorted != null)
                {
                    for (i = 0; i <= sCurrentRevColumnSorted.Length - 1; i++)
                    {
                        if (!oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Contains(sCurrentRevColumnSorted[i].ToString()))
                            oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Add(sCurrentRevColumnSorted[i].ToString(), typeof(System.String));
                    }
                }

                if (sRevisionColumnSorted != null)
                {
                    for (i = 0; i <= sRevisionColumnSorted.Length - 1; i++)
                    {
                        if (!oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Contains(sRevisionColumnSorted[i].ToString()))
                            oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Add(sRevisionColumnSorted[i].ToString(), typeof(System.String));
                    }
                }
                // Error is added after the revision groups so it ends up as the last column.
                if (!oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Contains(sExcelErrorColumn.ToString()))
                    oDsExcelMergeTable.Tables["ExcelMappingSheet1"].Columns.Add(sExcelErrorColumn.ToString(), typeof(System.String));

                if (sExcelBlankSheetSplitColumn != null)
                {
                    for (i = 0; i <= sExcelBlankSheetSplitColumn.Length - 1; i++)
                    {
                        if (!oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains(sExcelBlankSheetSplitColumn[i].ToString()))
                            oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Add(sExcelBlankSheetSplitColumn[i].ToString(), typeof(System.String));
                    }
                }

                if (sCurrentRevSheetColumnSorted != null)
                {
                    for (i = 0; i <= sCurrentRevSheetColumnSorted.Length - 1; i++)
                    {
                        if (!oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains(sCurrentRevSheetColumnSorted[i].ToString()))
                            oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Add(sCurrentRevSheetColumnSorted[i].ToString(), typeof(System.String));
                    }
                }

                if (sRevisionSheetColumnSorted != null)
                {
                    for (i = 0; i <= sRevisionSheetColumnSorted.Length - 1; i++)
                    {
                        if (!oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains(sRevisionSheetColumnSorted[i].ToString()))
                            oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Add(sRevisionSheetColumnSorted[i].ToString(), typeof(System.String));
                    }
                }

                if (!oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains(sExcelErrorSheetColumn.ToString()))
                    oDsExcelMergeTable.Tables["ExcelMappingAttachmentSheet2"].Columns.Add(sExcelErrorSheetColumn.ToString(), typeof(System.String));

                oDsExcelMergeTable.AcceptChanges();
                // Merge copies every mapping row into the matching table by table and column name.
                // Because every column already exists, the order built above is kept.
                oDsExcelMergeTable.Merge(oDsExcelMapping);


                // Renames each chosen column from its FIELD_NAME to its FIELD_DESC so the sheet
                // headers show captions. For example, DOC_NO becomes its display description.
                for (int iColCount = 0; iColCount < oDsSelectedColumns.Tables[0].Rows.Count; iColCount++)
                {
                    if (oDsExcelMergeTable.Tables[0].Columns.Contains(oDsSelectedColumns.Tables[0].Rows[iColCount]["FIELD_NAME"].ToString()))
                        oDsExcelMergeTable.Tables[0].Columns[oDsSelectedColumns.Tables[0].Rows[iColCount]["FIELD_NAME"].ToString()].ColumnName = oDsSelectedColumns.Tables[0].Rows[iColCount]["FIELD_DESC"].ToString();
                }

                if (oDsExcelMergeTable.Tables[1].Columns.Contains("AttachmentType"))
                     oDsExcelMergeTable.Tables[1].Columns["AttachmentType"].ColumnName = "Attachment Type";
                
                // The caller receives a separate copy, so WriteToExcel can drop columns without
                // touching this method's tables.
                oDsSortedDataSetForExcelImport = oDsExcelMergeTable.Copy();
                iRetVal = 1;
            }
            catch (Exception oExp)
            {
                iRetVal = -1;
                sErr = oExp.Message.ToString();
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return iRetVal;
        }

        /// <summary>
        /// Writes the sorted tables to W_ARCHIVE_&lt;root name&gt;.xlsx in the destination folder.
        /// Sheet 1 is named "Main documents" and sheet 2 "Attachment". Both have bold white-on-gray
        /// headers and styled link columns. It returns 1 on success, or -1 with the message in
        /// sErr.
        /// </summary>
        private int WriteToExcel(DataSet oDsSorColumnToExcel, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                // The IDOC_ID, iDOC_ID_ASSO and Folder_ID key columns are only needed to find rows
                // while downloading, so they are removed before writing.
                if (oDsSorColumnToExcel.Tables[0].Columns.Contains("IDOC_ID"))
                    oDsSorColumnToExcel.Tables[0].Columns.Remove("IDOC_ID");

                if (oDsSorColumnToExcel.Tables[0].Columns.Contains("Folder_ID"))
                    oDsSorColumnToExcel.Tables[0].Columns.Remove("Folder_ID");

                if (oDsSorColumnToExcel.Tables[1].Columns.Contains("IDOC_ID"))
                    oDsSorColumnToExcel.Tables[1].Columns.Remove("IDOC_ID");

                if (oDsSorColumnToExcel.Tables[1].Columns.Contains("iDOC_ID_ASSO"))
                    oDsSorColumnToExcel.Tables[1].Columns.Remove("iDOC_ID_ASSO");

                if (oDsSorColumnToExcel.Tables[1].Columns.Contains("Folder_ID"))
                    oDsSorColumnToExcel.Tables[1].Columns.Remove("Folder_ID");



                ProgressArchiveValue(70);
                PercentageStatus(70);
                DataTable oDtToExcel = oDsSorColumnToExcel.Tables[0];
                //Export main sheet
                IWorkbook oWB = Factory.GetWorkbook();

                // For example, destination D:\Out and root folder "Proj/A" give
                // D:\Out\W_ARCHIVE_Proj-A.xlsx, next to the exported directory D:\Out\Proj-A.
                sFinalExcelPath=(sFolderPath + @"\W_ARCHIVE_" + sExcelFileName + ".xlsx");

                // An empty workbook is saved first and then reopened from disk in a new workbook
                // set, so the rest of the work edits the file at that path.
                oWB.SaveAs(sFolderPath + @"\W_ARCHIVE_" + sExcelFileName + ".xlsx", FileFormat.OpenXMLWorkbook);
                IWorkbookSet ws = Factory.GetWorkbookSet();
                oWB = ws.Workbooks.Open(sFolderPath + @"\W_ARCHIVE_" + sExcelFileName + ".xlsx");

                IWorksheet oSheet = oWB.Worksheets["Sheet1"];
                oSheet.Name = "Main documents";
                IRange range = oSheet.Cells["A1"];
                // With no flags, CopyFromDataTable puts the column names in row 0 and each table
                // row k in sheet row k+1. The styling loops below therefore start at row 1.
                range.CopyFromDataTable(oDtToExcel, SpreadsheetGear.Data.SetDataFlags.None);

                // Every header cell is styled. Link columns get blue underlined body cells. The
                // "Attachment" column, which jumps to sheet 2, is italic and underlined in its own
                // colour.
                for (int j = 0; j < oDsSorColumnToExcel.Tables[0].Columns.Count; j++)
                {
                    IRange iRangeCel = oSheet.Cells[0, j];
                    IFont iFontTitle = iRangeCel.Font;
                    iFontTitle.Bold = true;
                    iFontTitle.Color = Colors.White;
                    IInterior iInt = iRangeCel.Interior;
                    iInt.Color = Colors.Gray;
                    //Set Font for Revisions
                    if (oDsSorColumnToExcel.Tables[0].Columns[j].ColumnName.ToString().StartsWith("Current Revision") || oDsSorColumnToExcel.Tables[0].Columns[j].ColumnName.ToString().StartsWith("Revision"))
                    {
                        for (int i = 1; i <= oDsSorColumnToExcel.Tables[0].Rows.Count; i++)
                        {
                            IRange iRangeCell = oSheet.Cells[i, j];
                            IFont iFont = iRangeCell.Font;
                            iFont.Bold = false;
                            iFont.Underline = UnderlineStyle.Single;
                            iFont.Color = Colors.Blue;
                        }
                    }
                    else if (oDsSorColumnToExcel.Tables[0].Columns[j].ColumnName.ToString().StartsWith("Attachment"))
                    {
                        for (int i = 1; i <= oDsSorColumnToExcel.Tables[0].Rows.Count; i++)
                        {
                            IRange iRangeCell = oSheet.Cells[i, j];
                            IFont iFont = iRangeCell.Font;
                            iFont.Bold = false;
                            iFont.Italic = true;
                            iFont.Underline = UnderlineStyle.Single;
                            iFont.Color = SpreadsheetGear.Color.FromArgb(8, 116, 194);
                        }
                    }
                }
                // AutoFit sizes the columns to their content before the save, which writes the
                // main sheet back to the file.
                oSheet.UsedRange.Columns.AutoFit();
                oWB.Save();


                //Export sheet2
                DataTable oDtToAttachExcel = (oDsSorColumnToExcel.Tables[1]);
                //Export attachment sheet
                IWorkbook oWB1 = Factory.GetWorkbookSet().Workbooks.Open(sFolderPath + @"\W_ARCHIVE_" + sExcelFileName + ".xlsx");
                IWorksheet oSheet2 = oWB1.Worksheets.Add();
                oSheet2.Name = "Attachment";
                IRange range2 = oSheet2.Cells["A1"];
                range2.CopyFromDataTable(oDtToAttachExcel, SpreadsheetGear.Data.SetDataFlags.None);
                for (int j = 0; j < oDsSorColumnToExcel.Tables[1].Columns.Count; j++)
                {
                    IRange iRangeCel = oSheet2.Cells[0, j];
                    IFont iFontTitle = iRangeCel.Font;
                    iFontTitle.Bold = true;
                    iFontTitle.Color = Colors.White;
                    IInterior iInt = iRangeCel.Interior;
                    iInt.Color = Colors.Gray;
                    //Set Font for Revisions
                    if (oDsSorColumnToExcel.Tables[1].Columns[j].ColumnName.ToString().StartsWith("Current Revision") || oDsSorColumnToExcel.Tables[1].Columns[j].ColumnName.ToString().StartsWith("Revision"))
                    {
                        for (int i = 1; i <= oDsSorColumnToExcel.Tables[1].Rows.Count; i++)
                        {
                            IRange iRangeCell = oSheet2.Cells[i, j];
                            IFont iFont = iRangeCell.Font;
                            iFont.Bold = false;
                            iFont.Underline = UnderlineStyle.Single;
                            iFont.Color = Colors.Blue;
                        }
                    }
                }
                oSheet2.UsedRange.Columns.AutoFit();
                oWB1.Save();
                ProgressArchiveValue(90);
                PercentageStatus(90);
                iRetVal = 1;
            }
            catch (Exception oExp)
            {
                iRetVal = -1;
                sErr = oExp.Message.ToString();
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return iRetVal;
        }

        /// <summary>
        /// Sorts strings by splitting each into pairs of non-digit prefix and digit run. Prefixes
        /// are compared as text, and the digit runs as integers. For example, "File 2" and "File
        /// 10" share the prefix "File ", and 2 - 10 is negative, so File 2 comes first.
        /// </summary>
        public static void NumericalSort(string[] ar)
        {
            var rgx = new Regex("([^0-9]*)([0-9]+)");
            Array.Sort(ar, (a, b) =>
            {
                var ma = rgx.Matches(a);
                var mb = rgx.Matches(b);
                for (int i = 0; i < ma.Count; i++)
                {
                    int r = ma[i].Groups[1].Value.CompareTo(mb[i].Groups[1].Value);
                    if (r != 0) return r;
                    r = int.Parse(ma[i].Groups[2].Value) - int.Parse(mb[i].Groups[2].Value);
                    if (r != 0) return r;
                }
                return 0;
            });
        }

        /// <summary>
        /// Exports one folder and then recurses into its children. The root call (iflg 0) creates
        /// &lt;destination&gt;\&lt;root name&gt; and names the workbook. Child calls receive the
        /// child's full path. Each folder gets its own 1.Documents\Attachments tree and its
        /// documents are downloaded into it. A failure is shown and ends that folder's subtree,
        /// while the caller goes on with the next sibling.
        /// </summary>
        private void CreateFolderStructure(string sfPath, int iflg, int iFoldID)
        {
            string sNewPath = string.Empty;
            string sOldRevision = string.Empty;
            string sOldAttachment = string.Empty;
            string sOldAttSpecter = string.Empty;
            string sOldAttRelatedFile = string.Empty;
            string sOldAttReferenceDoc = string.Empty;
            string sOldAttComments = string.Empty;
            string sOldAttClientComment = string.Empty;
            string sOldAttSquardCheck = string.Empty;
            string sOldAttMarkUp = string.Empty;
            DataSet oDsFolderDocDetails = new DataSet();

            try
            {
                if (bStopExport)
                    return;
                // The root resets the folder counter to 1, and every nested call adds one. For
                // example, a root with two children shows 1, 2 and 3 against the total.
                if (iflg == 0)
                    ifldCount = 1;
                else
                    ifldCount++;

                foreach (DataRow oDr in oDsFolderStructure.Tables[0].Select("FOLDER_ID=" + iFoldID + ""))
                {
                    FolderCount((ifldCount) + " / " + oDsFolderStructure.Tables[0].Rows.Count);
                    GetPersonalFolderDetails(iFoldID, ref oDsFolderDocDetails);

                    if (!System.IO.Directory.Exists(sfPath))
                    {
                        System.IO.Directory.CreateDirectory(sfPath);
                    }

                    if (iflg == 0)
                    {
                        // '/' in a folder name is replaced by '-' so the name stays one directory
                        // level. For example, "A/B" becomes folder "A-B".
                        sExcelFileName = oDr["folder_name"].ToString().Replace("/", "-");
                        sNewPath = sfPath + @"\" + oDr["folder_name"].ToString().Replace("/", "-");
                        //Sheet Path
                        sExcelSavedPath=sNewPath;
                        if (!Directory.Exists(sNewPath))
                        {
                            Directory.CreateDirectory(sNewPath);
                        }
                    }
                    else
                        sNewPath = sfPath;

                    // Builds the fixed layout under each folder: 1.Documents for latest files and
                    // Attachments with seven category folders. Each folder is created only if
                    // missing. For example: D:\Out\Proj\1.Documents\Attachments\Markups.
                    sOldRevision = @"\1.Documents";

                    if (!Directory.Exists(sNewPath + sOldRevision))
                    {
                        Directory.CreateDirectory(sNewPath + sOldRevision);
                    }
                    sOldAttachment = sOldRevision + @"\Attachments";

                    if (!Directory.Exists(sNewPath + sOldAttachment))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttachment);
                    }

                    sOldAttSpecter = sOldAttachment + @"\Specter";

                    if (!Directory.Exists(sNewPath + sOldAttSpecter))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttSpecter);
                    }
                    sOldAttRelatedFile = sOldAttachment + @"\Related Files";

                    if (!Directory.Exists(sNewPath + sOldAttRelatedFile))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttRelatedFile);
                    }
                    sOldAttReferenceDoc = sOldAttachment + @"\Reference Documents";

                    if (!Directory.Exists(sNewPath + sOldAttReferenceDoc))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttReferenceDoc);
                    }
                    sOldAttComments = sOldAttachment + @"\Comments";

                    if (!Directory.Exists(sNewPath + sOldAttComments))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttComments);
                    }
                    sOldAttClientComment = sOldAttachment + @"\Client Comments";

                    if (!Directory.Exists(sNewPath + sOldAttClientComment))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttClientComment);
                    }
                    sOldAttSquardCheck = sOldAttachment + @"\Squad Check Comments";

                    if (!Directory.Exists(sNewPath + sOldAttSquardCheck))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttSquardCheck);
                    }

                    sOldAttMarkUp = sOldAttachment + @"\Markups";

                    if (!Directory.Exists(sNewPath + sOldAttMarkUp))
                    {
                        Directory.CreateDirectory(sNewPath + sOldAttMarkUp);
                    }

                    // Downloads only when the folder query returned documents. Otherwise the
                    // folder name is recorded in ErrorDetails with a remark.
                    if (oDsFolderDocDetails != null && oDsFolderDocDetails.Tables.Count > 0 && oDsFolderDocDetails.Tables[0].Rows.Count > 0)
                    {
                        Downloading(iFoldID, oDsFolderDocDetails, sNewPath, sOldRevision, sOldAttSpecter, sOldAttRelatedFile, sOldAttReferenceDoc, sOldAttComments, sOldAttClientComment, sOldAttSquardCheck, sOldAttMarkUp);
                    }
                    else 
                    {
                        DataRow oDrError = oDsError.Tables["ErrorDetails"].NewRow();
                        oDrError["Folder_name"] = oDr["folder_name"].ToString();                        
                        oDrError["Remarks"] = "There are no documents available in the folder";
                        oDsError.Tables["ErrorDetails"].Rows.Add(oDrError);
                    }
                    // Recurses into each child found by PARENT_FOLDER_ID. The child path is built
                    // under this folder's path, so the directory tree mirrors the folder tree.
                    DataRow[] drs = oDsFolderStructure.Tables[0].Select("PARENT_FOLDER_ID=" + oDr["FOLDER_ID"].ToString());

                    if (drs.Length > 0)
                    {
                        for (int iR = 0; iR < drs.Length; iR++)
                            CreateFolderStructure(sNewPath + "\\" + drs[iR]["FOLDER_NAME"].ToString().Replace("/", "-"), 1, Convert.ToInt32(drs[iR]["FOLDER_ID"]));
                    }
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Creates &lt;folder&gt;\Old Revisions\Revision&lt;i&gt; with its Attachments subfolders.
        /// CreateDirectory also creates the missing Old Revisions level. The subfolders are created
        /// only when the revision folder itself is new, so an existing revision folder is left as
        /// it is. For example, i=2 gives ...\Old Revisions\Revision2\Attachments\Specters.
        /// </summary>
        private void CreateRevisionFolders(int i, string sPFNamePath, string sOldRevision, string sOldAttachment, string sOldAttSpecter, string sOldAttRelatedFile,
                                            string sOldAttReferenceDoc, string sOldAttComments, string sOldAttClientComment, string sOldAttSquardCheck, string sOldAttMarkUp)
        {
            try
            {
                if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i))
                {
                    System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i);

                    if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttachment))
                    {
                        System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttachment);

                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttSpecter))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttSpecter);
                        }

                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttRelatedFile))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttRelatedFile);
                        }
                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttReferenceDoc))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttReferenceDoc);
                        }

                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttComments))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttComments);
                        }

                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttClientComment))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttClientComment);
                        }

                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttSquardCheck))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttSquardCheck);
                        }

                        if (!System.IO.Directory.Exists(sPFNamePath + sOldRevision + i + sOldAttMarkUp))
                        {
                            System.IO.Directory.CreateDirectory(sPFNamePath + sOldRevision + i + sOldAttMarkUp);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Exports every document of one folder. For each document it fetches details and,
        /// depending on the checkboxes, downloads the latest file, the attachments by category and
        /// old revisions with their attachments, recording rows and links in oDsExcelMapping. The
        /// stop flag is checked before each document. An exception is written to the log and ends
        /// this folder's remaining documents without reaching the caller.
        /// </summary>
        private void Downloading(int iFoldID, DataSet oDsDownload, string sPFNamePath, string sDocument, string sSpecter,
            string sRelatedFiles, string sReferenceDocuments, string sComments, string sClientComments, string sSquadCheck, string sMarkUp)
        {
            int[] IDocID = new int[1];
            string sErrorDescription = string.Empty;
            DataSet oDsDocumentDetails = new DataSet();     
            DataSet oDsCustomProps = new DataSet();         
            int fileId = -1;
            int idX=0;
            string sOriginal_f_file = string.Empty;
            string sError = string.Empty;
            ReturnCode eReturnCode;
            Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref this.oTools);            
            Nucleus_GateWay.cCustomProperties custProp = new Nucleus_GateWay.cCustomProperties(ref this.oTools);
            DataRow oDrMapping;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref this.oTools);

            try
            {
                int iCount = 1;
                // The bar is rescaled and reset for each folder, so bar and percentage show
                // progress through the current folder only.
                ProgressArchiveMaximum(Convert.ToInt32(oDsDownload.Tables[1].Rows[0]["TOTAL_COUNT"].ToString()));
                ProgressResetArchiveValue();
                ResetPercentageStatus();
                if (oDsDownload != null && oDsDownload.Tables.Count > 0 && oDsDownload.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsDownload.Tables[0].Rows.Count; i++)
                    {
                        if (bStopExport)
                            break;
                        // GetDocumentDetails takes an array, so the single ITEM_ID is passed as a
                        // one-element array. A document whose call does not return Successful is
                        // skipped, but it still counts toward progress.
                        IDocID[0] = Convert.ToInt32(oDsDownload.Tables[0].Rows[i]["ITEM_ID"]);
                        eReturnCode = oDoc.GetDocumentDetails(IDocID, this.eDocProperties, ref oDsDocumentDetails, ref sErrorDescription);
                        if (eReturnCode == ReturnCode.Successful)
                        {
                            #region "Documents"
                            if (chkLatRevDoc.Checked == true)
                            {
                                if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["DOC_DETAILS"].Rows.Count > 0)
                                {
                                    sErrorDescription = string.Empty;
                                    // Custom property values are read for the current internal
                                    // revision. They feed the CHAR columns further down.
                                    eReturnCode = custProp.GetCustomProperties((int)Nucleus_Objects.Document, Convert.ToInt32(oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["IDOC_ID"].ToString()), Convert.ToInt32(oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["INT_REV_NO"].ToString()), ref oDsCustomProps, ref sErrorDescription);
                                   
                                    
                                    fileId = 0;
                                    sOriginal_f_file = string.Empty;
                                    sError = string.Empty;
                                    fileId = Convert.ToInt32(oDsDocumentDetails.Tables[0].Rows[0]["FILE_ID"].ToString());
                                    sOriginal_f_file = oDsDocumentDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                                    // The latest file goes into 1.Documents. A copy failure leaves
                                    // text in sError, which becomes the row's Error value.
                                    DownloadFile(fileId, sPFNamePath + sDocument + "\\" + sOriginal_f_file, ref sError);
                                    string sActPath = sPFNamePath + sDocument + "\\";
                                    // Builds a path relative to the destination folder where the
                                    // workbook is saved. For example, with sUserSelPath D:\Out,
                                    // D:\Out\Proj\1.Documents\ loses the prefix to become
                                    // \Proj\1.Documents\. The leading separator is then dropped,
                                    // and adding a.pdf gives Proj\1.Documents\a.pdf.
                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                    sPath = sPath + sOriginal_f_file;

                                    // The five fixed columns are filled by name. The ORDER_ID
                                    // column takes the document's ORDER_NO value.
                                    oDrMapping = oDsExcelMapping.Tables["ExcelMappingSheet1"].NewRow();
                                    //Static Columns
                                    oDrMapping["DOC_NO"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_NO"].ToString();
                                    oDrMapping["DOC_DESCRIPTION"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_DESCRIPTION"].ToString();
                                    oDrMapping["REV_NO_VALUE"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["REV_NO_VALUE"].ToString();
                                    oDrMapping["SHEET_NO"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["SHEET_NO"].ToString();
                                    oDrMapping["ORDER_ID"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["ORDER_NO"].ToString();
                                    oDrMapping["IDOC_ID"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["IDOC_ID"].ToString();


                                    // Other chosen columns are filled only when the document
                                    // details contain a column of that name. Columns without a
                                    // value stay empty.
                                    for (int iCol = 0; iCol < sExcelColumn.Length; iCol++)
                                    {
                                        if (sExcelColumn[iCol].ToString() == "DOC_NO" || sExcelColumn[iCol].ToString() == "DOC_DESCRIPTION" 
                                            || sExcelColumn[iCol].ToString() == "REV_NO_VALUE" || sExcelColumn[iCol].ToString() == "SHEET_NO" 
                                            || sExcelColumn[iCol].ToString() == "ORDER_ID")
                                        {
                                        }
                                        else
                                        {
                                            if (oDsDocumentDetails.Tables[0].Columns.Contains(sExcelColumn[iCol]))                                                
                                                oDrMapping[sExcelColumn[iCol].ToString()] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0][sExcelColumn[iCol].ToString()].ToString();
                                        }
                                    }

                                    if (sError.Length > 0)
                                    {
                                        oDrMapping["Error"] = sError.ToString();
                                    }

                                    //Fill Attachment Link
                                    string sXColAlpha = string.Empty;
                                    string sAttachmentLink = string.Empty;
                                    string sFirstSheetName = "\"Attachment\")";
                                    string sFirstSheetDoubleDocs = "\",";
                                    string sFirstSheetAttach = "#'Attachment'!";
                                    // Links to this document's block on the Attachment sheet, as
                                    // =HYPERLINK("#'Attachment'!A<n>","Attachment"). n comes from
                                    // iExcelSheetColumnCounter, which moves 7 rows per document to
                                    // match the seven category rows.
                                    sXColAlpha = "A" + iExcelSheetColumnCounter;
                                    sAttachmentLink = "=HYPERLINK(\"" + sFirstSheetAttach + sXColAlpha + sFirstSheetDoubleDocs + sFirstSheetName;

                                    oDrMapping["Attachment"] = sAttachmentLink.ToString();
                                    oDrMapping["Current Revision"] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                    oDrMapping["Folder_ID"] = iFoldID;
                                    // The row is added before the custom values are set.
                                    // oDrMapping still refers to the added row, so the later
                                    // assignments update it in place.
                                    oDsExcelMapping.Tables["ExcelMappingSheet1"].Rows.Add(oDrMapping);
                                    iExcelSheetColumnCounter = iExcelSheetColumnCounter + 7;

                                    if (oDsCustomProps != null && oDsCustomProps.Tables.Count > 0 && oDsCustomProps.Tables[0].Rows.Count > 0)
                                    {                                      
                                        DataRow[] oDrCustomFields = null;
                                        // Only chosen columns whose FIELD_NAME starts with CHAR
                                        // are custom fields. Each takes CHAR_VALUE from the custom
                                        // property row with the same FIELD_NAME.
                                        oDrCustomFields = oDsSelectedColumns.Tables[0].Select("FIELD_NAME like 'CHAR%'");
                                        if (oDrCustomFields != null && oDrCustomFields.Length > 0)
                                        {
                                            for (int iCustCnt = 0; iCustCnt < oDrCustomFields.Length; iCustCnt++)
                                            {
                                                if (oDsExcelMapping.Tables["ExcelMappingSheet1"].Columns.Contains(oDrCustomFields[iCustCnt]["FIELD_NAME"].ToString()))
                                                {
                                                    DataRow[] oDrCustValue = oDsCustomProps.Tables[0].Select("FIELD_NAME ='" + oDrCustomFields[iCustCnt]["FIELD_NAME"].ToString() + "'");
                                                    if (oDrCustValue.Length > 0)
                                                        oDrMapping[oDrCustomFields[iCustCnt]["FIELD_NAME"].ToString()] = oDrCustValue[0]["CHAR_VALUE"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                                #endregion

                                #region Attachments                            
                              
                            // Always adds seven rows per document on sheet 2, one per category,
                            // whether or not that category's box is checked or has files. Only the
                            // SPECTER row carries number, description, revision and sheet, so it
                            // heads each document's block.
                            if (chkAttachments.Checked == true)
                            {
                                string sAttachmentColumns = "SPECTER,COMMENT,CLIENT COMMENT,MARKUP,SQUAD CHECK COMMENT,RELATED FILES,REFERENCE DOCUMENT";
                                string[] sColumnName = sAttachmentColumns.Split(',');

                                for (int p = 0; p < sColumnName.Length; p++)
                                {
                                    oDrMapping = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].NewRow();
                                    oDrMapping["IDOC_ID"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["IDOC_ID"].ToString();

                                    if (sColumnName[p].ToString() == "SPECTER")
                                    {
                                        oDrMapping["Document Number"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_NO"].ToString();
                                        oDrMapping["Document Description"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_DESCRIPTION"].ToString();
                                        oDrMapping["Internal Revision Number"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["REV_NO_VALUE"].ToString();
                                        oDrMapping["Sheet No"] = oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["SHEET_NO"].ToString();
                                    }

                                    oDrMapping["AttachmentType"] = sColumnName[p].ToString();
                                    oDrMapping["Folder_ID"] = iFoldID;
                                    oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Rows.Add(oDrMapping);                                  
                                }

                                // Downloads each Specter file and links it in the next "Current
                                // Revision File n" column of the document's SPECTER row, with n
                                // counting from 0. That row is found by Folder_ID, main document
                                // id and category. iDOC_ID_ASSO ends up holding the last file's
                                // associated id.
                                if (chkSpector.Checked == true)
                                {                                    

                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_SPECTOR"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_SPECTOR"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sSpecter + "\\" + sOriginal_f_file, ref sError);
                                            string sActPath = sPFNamePath + sSpecter + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='SPECTER'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    // An error message is written only if the row does
                                                    // not already contain that text, so the same failure
                                                    // is not repeated.
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }
                                //Comments
                                if (chkComment.Checked == true)
                                {
                                    // Follows the Specter pattern for ASSO_COMMENTS. Files go to
                                    // the Comments folder, and links go to the document's COMMENT
                                    // row.
                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_COMMENTS"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_COMMENTS"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sComments + "\\" + sOriginal_f_file, ref sError);
                                            string sActPath = sPFNamePath + sComments + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='COMMENT'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }

                                if (chkClientCom.Checked == true)
                                {
                                    // Follows the Specter pattern for ASSO_CLIENT_COMMENT. Files
                                    // go to the Client Comments folder, and links go to the CLIENT
                                    // COMMENT row.
                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_CLIENT_COMMENT"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_CLIENT_COMMENT"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sClientComments + "\\" + sOriginal_f_file, ref sError);
                                            string sActPath = sPFNamePath + sClientComments + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='CLIENT COMMENT'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }
                                if (chkMarkUp.Checked == true)
                                {
                                    // Follows the Specter pattern for ASSO_MARKUP. Files go to the
                                    // Markups folder, and links go to the MARKUP row.
                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_MARKUP"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_MARKUP"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sMarkUp + "\\" + sOriginal_f_file, ref sError);
                                            string sActPath = sPFNamePath + sMarkUp + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='MARKUP'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }

                                if (chkSqdChkCom.Checked == true)
                                {
                                    // Follows the Specter pattern for ASSO_SQUAD_CHECK. Files go
                                    // to the Squad Check Comments folder, and links go to the
                                    // SQUAD CHECK COMMENT row.
                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_SQUAD_CHECK"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_SQUAD_CHECK"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sSquadCheck + "\\" + sOriginal_f_file, ref sError);
                                            string sActPath = sPFNamePath + sSquadCheck + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='SQUAD CHECK COMMENT'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }
                                if (chkRelatedFile.Checked == true)
                                {
                                    // Follows the Specter pattern for ASSO_ATTACHMENT. Files go to
                                    // the Related Files folder, and links go to the RELATED FILES
                                    // row.
                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_ATTACHMENT"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_ATTACHMENT"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sRelatedFiles + "\\" + sOriginal_f_file, ref sError);
                                            
                                            string sActPath = sPFNamePath + sRelatedFiles + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='RELATED FILES'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();                                                    
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }

                                if (chkReference.Checked == true)
                                {
                                    // Follows the Specter pattern for ASSO_DOC_REFERENCES. Files
                                    // go to the Reference Documents folder, and links go to the
                                    // REFERENCE DOCUMENT row.
                                    if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["ASSO_DOC_REFERENCES"].Rows.Count > 0)
                                    {
                                        idX = 0;
                                        foreach (DataRow oDr in oDsDocumentDetails.Tables["ASSO_DOC_REFERENCES"].Rows)
                                        {
                                            if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Current Revision File " + idX))
                                                oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Current Revision File " + idX, typeof(System.String));

                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                            sOriginal_f_file = oDr["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sReferenceDocuments + "\\" + sOriginal_f_file, ref sError);
                                            string sActPath = sPFNamePath + sReferenceDocuments + "\\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;

                                            DataRow[] oRow = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDr["MAIN_IDOC_ID"].ToString() + " AND AttachmentType='REFERENCE DOCUMENT'");
                                            if (oRow.Length > 0)
                                            {
                                                oRow[0]["iDOC_ID_ASSO"] = oDr["DOC_ID_ASSO"].ToString();
                                                if (sError.Length > 0)
                                                {
                                                    if (!oRow[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRow[0]["Error"] = sError.ToString();
                                                }
                                                oRow[0]["Current Revision File " + idX] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                            }
                                            idX++;
                                        }
                                    }
                                }
                            }

                                #endregion

                                #region "Old Revisions"
                            // Exports earlier revisions. Each revision's main file is linked on
                            // sheet 1 as "Revision r", and its associated files are linked on
                            // sheet 2 as "Revision r File k". Files go to Old
                            // Revisions\Revision<r>, whose attachment subfolder names differ from
                            // the latest-revision layout (for example Specters, MarkUps).
                            if (chkOldRevDoc.Checked == true)
                            {
                                string sOldRevision = string.Empty;
                                string sOldAttachment = string.Empty;
                                string sOldAttSpecter = string.Empty;
                                string sOldAttRelatedFile = string.Empty;
                                string sOldAttReferenceDoc = string.Empty;
                                string sOldAttComments = string.Empty;
                                string sOldAttClientComment = string.Empty;
                                string sOldAttSquardCheck = string.Empty;
                                string sOldAttMarkUp = string.Empty;
                                int iRevIntNo = -1;

                                sOldRevision = @"\Old Revisions\Revision";
                                sOldAttachment = @"\Attachments";
                                sOldAttSpecter = @"\Attachments\Specters";
                                sOldAttRelatedFile = @"\Attachments\Related Files";
                                sOldAttReferenceDoc = @"\Attachments\Reference Document";
                                sOldAttComments = @"\Attachments\Comments";
                                sOldAttClientComment = @"\Attachments\Client Comments";
                                sOldAttSquardCheck = @"\Attachments\Squad Check Comments";
                                sOldAttMarkUp = @"\Attachments\MarkUps";

                                // Collects the distinct INT_REV_NO values of REVISION_HISTORY into
                                // a comma list and then an array. An empty history gives an array
                                // of one empty string, which the loop below skips.
                                List<c<int>> Result = oDsDocumentDetails.Tables["REVISION_HISTORY"].AsEnumerable().Select(s => new
                                                        c<int>(s.Field<int>("INT_REV_NO"))).Distinct().ToList();
                                string sRevision = string.Empty;

                                foreach (c<int> index in Result)
                                {
                                    if (sRevision == "")
                                        sRevision = index.id.ToString();
                                    else
                                        sRevision = sRevision + "," + index.id.ToString();
                                }
                                string[] sAssRevision = sRevision.Split(',');


                                string sRefDocRevision = string.Empty;
                                // Picks the reference rows that belong to revisions other than the
                                // current one. Their revision numbers drive the reference-document
                                // pass at the end.
                                DataRow[] oDrRef = oDsDocumentDetails.Tables["DOC_REFERENCES"].Select("DOC_INT_REV_NO <> " + oDsDocumentDetails.Tables["DOC_DETAILS"].Rows[0]["INT_REV_NO"].ToString());

                                if (oDrRef != null && oDrRef.Length > 0)
                                {
                                    for (int j = 0; j < oDrRef.Length; j++)
                                    {
                                        if (sRefDocRevision == "")
                                            sRefDocRevision = oDrRef[j]["DOC_INT_REV_NO"].ToString();
                                        else
                                            sRefDocRevision = sRefDocRevision + "," + oDrRef[j]["DOC_INT_REV_NO"].ToString();
                                    }
                                }

                                string[] sRefRev = sRefDocRevision.Split(',');


                                if (oDsDocumentDetails != null && oDsDocumentDetails.Tables.Count > 0 && oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows.Count > 0)
                                {
                                    // Walks the revision history from the last row to the first.
                                    // Each row gets a "Revision r" column on sheet 1 and its
                                    // folder tree, then its file is downloaded. The link lands on
                                    // the sheet-1 row with the same Folder_ID and IDOC_ID. For
                                    // example, r=2 gives =HYPERLINK("Proj\Old
                                    // Revisions\Revision2\b.pdf","b.pdf").
                                    for (int j = oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows.Count - 1; j >= 0; j -= 1)
                                    {
                                        iRevIntNo = Convert.ToInt32(oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows[j]["INT_REV_NO"].ToString());
                                        if (!oDsExcelMapping.Tables["ExcelMappingSheet1"].Columns.Contains("Revision " + iRevIntNo))
                                            oDsExcelMapping.Tables["ExcelMappingSheet1"].Columns.Add("Revision " + iRevIntNo, typeof(System.String));
                                        CreateRevisionFolders(iRevIntNo, sPFNamePath, sOldRevision, sOldAttachment, sOldAttSpecter, sOldAttRelatedFile, sOldAttReferenceDoc,
                                                sOldAttComments, sOldAttClientComment, sOldAttSquardCheck, sOldAttMarkUp);
                                        if (oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows[j]["IDOC_ID"].ToString() != "")
                                        {
                                            fileId = 0;
                                            sOriginal_f_file = string.Empty;
                                            sError = string.Empty;
                                            fileId = Convert.ToInt32(oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows[j]["FILE_ID"].ToString());
                                            sOriginal_f_file = oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows[j]["ORIGINAL_F_NAME"].ToString();
                                            DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + @"\" + sOriginal_f_file, ref sError);

                                            string sActPath = sPFNamePath + sOldRevision + iRevIntNo + @"\";
                                            string sPath = sActPath.Replace(sUserSelPath, "");
                                            sPath = sPath.Substring(1, sPath.Length - 1);
                                            sPath = sPath + sOriginal_f_file;
                                            DataRow[] oRowExcelMap = oDsExcelMapping.Tables["ExcelMappingSheet1"].Select("Folder_ID = " + iFoldID + " AND IDOC_ID=" + oDsDocumentDetails.Tables["REVISION_HISTORY"].Rows[j]["IDOC_ID"].ToString());
                                            // A sheet-1 row exists only when the latest-revision
                                            // box was checked. Otherwise the file is still
                                            // downloaded, but no link is written.
                                            if (oRowExcelMap != null && oRowExcelMap.Length > 0)
                                            {
                                                oRowExcelMap[0]["Revision " + iRevIntNo] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                if (sError.Length > 0)
                                                {
                                                    // For old revisions, errors are appended after a ';'
                                                    // instead of replacing the text, unless the same
                                                    // message is already present.
                                                    if (!oRowExcelMap[0]["Error"].ToString().Contains(sError.ToString()))
                                                        oRowExcelMap[0]["Error"] = oRowExcelMap[0]["Error"] + ";" + sError;
                                                }
                                                oRowExcelMap[0]["Folder_ID"] = iFoldID;                                                
                                            }
                                        }
                                    }

                                    // For each old revision, the history rows of each association
                                    // type are linked into "Revision r File k" columns on sheet 2,
                                    // with k counting from 1. A row with a matching associated id
                                    // is used first. Otherwise the document's category row is used
                                    // and stamped with this associated id.
                                    for (int iretIntNo = sAssRevision.Length - 1; iretIntNo >= 0; iretIntNo -= 1)
                                    {
                                        if (sAssRevision[iretIntNo].ToString() != "")
                                        {
                                            iRevIntNo = Convert.ToInt32(sAssRevision[iretIntNo].ToString());
                                            DataRow[] oRowAssositionSpecter = oDsDocumentDetails.Tables["REVISION_HISTORY"].Select("INT_REV_NO=" + iRevIntNo + " AND ASSOCIATION_TYPE='SPECTER'");
                                            if (oRowAssositionSpecter != null && oRowAssositionSpecter.Length > 0)
                                            {
                                                for (int j = 0; j < oRowAssositionSpecter.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));
                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    sError = string.Empty;
                                                    fileId = Convert.ToInt32(oRowAssositionSpecter[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowAssositionSpecter[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttSpecter + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttSpecter + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowattSpecter = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='SPECTER' AND Folder_ID = " + iFoldID + " AND iDOC_ID_ASSO = " + oRowAssositionSpecter[j]["DOC_ID_ASSO"].ToString()
                                                        + " AND IDOC_ID=" + oRowAssositionSpecter[j]["MAIN_IDOC_ID"].ToString());

                                                    if (oRowattSpecter != null && oRowattSpecter.Length > 0)
                                                    {
                                                        oRowattSpecter[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowattSpecter[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowattSpecter[0]["Error"] = oRowattSpecter[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowattSpecter[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRowSpec = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='SPECTER' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowAssositionSpecter[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRowSpec != null && oRowSpec.Length > 0)
                                                        {
                                                            oRowSpec[0]["iDOC_ID_ASSO"] = oRowAssositionSpecter[j]["DOC_ID_ASSO"].ToString();
                                                            oRowSpec[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRowSpec[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRowSpec[0]["Error"] = oRowSpec[0]["Error"] + ";" + sError;
                                                            }
                                                            oRowSpec[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }
                                            // Follows the Specter pattern for RELATED FILES
                                            // history rows, downloading into that revision's
                                            // Attachments\Related Files.
                                            DataRow[] oRowAssositionAttachment = oDsDocumentDetails.Tables["REVISION_HISTORY"].Select("INT_REV_NO=" + iRevIntNo + " AND ASSOCIATION_TYPE='RELATED FILES'");
                                            if (oRowAssositionAttachment != null && oRowAssositionAttachment.Length > 0)
                                            {
                                                for (int j = 0; j < oRowAssositionAttachment.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));

                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    sError = string.Empty;
                                                    fileId = Convert.ToInt32(oRowAssositionAttachment[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowAssositionAttachment[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttRelatedFile + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttRelatedFile + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowattRelatedFile = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='RELATED FILES' AND Folder_ID = " + iFoldID + " AND iDOC_ID_ASSO = " + oRowAssositionAttachment[j]["DOC_ID_ASSO"].ToString()
                                                        + " AND IDOC_ID=" + oRowAssositionAttachment[j]["MAIN_IDOC_ID"].ToString());
                                                    if (oRowattRelatedFile != null && oRowattRelatedFile.Length > 0)
                                                    {
                                                        oRowattRelatedFile[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowattRelatedFile[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowattRelatedFile[0]["Error"] = oRowattRelatedFile[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowattRelatedFile[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRowReFile = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='RELATED FILES' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowAssositionAttachment[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRowReFile != null && oRowReFile.Length > 0)
                                                        {
                                                            oRowReFile[0]["iDOC_ID_ASSO"] = oRowAssositionAttachment[j]["DOC_ID_ASSO"].ToString();
                                                            oRowReFile[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRowReFile[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRowReFile[0]["Error"] = oRowReFile[0]["Error"] + ";" + sError;
                                                            }
                                                            oRowReFile[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }

                                            // Follows the same pattern for COMMENT history rows.
                                            // Files go into the revision's Attachments\Comments.
                                            DataRow[] oRowAssositionComments = oDsDocumentDetails.Tables["REVISION_HISTORY"].Select("INT_REV_NO=" + iRevIntNo + " AND ASSOCIATION_TYPE='COMMENT'");
                                            if (oRowAssositionComments != null && oRowAssositionComments.Length > 0)
                                            {
                                                for (int j = 0; j < oRowAssositionComments.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));

                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    fileId = Convert.ToInt32(oRowAssositionComments[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowAssositionComments[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttComments + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttComments + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowattRelatedFile = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='COMMENT' AND Folder_ID = " + iFoldID + " AND iDOC_ID_ASSO = " + oRowAssositionComments[j]["DOC_ID_ASSO"].ToString()
                                                        + " AND IDOC_ID=" + oRowAssositionComments[j]["MAIN_IDOC_ID"].ToString());
                                                    if (oRowattRelatedFile != null && oRowattRelatedFile.Length > 0)
                                                    {
                                                        oRowattRelatedFile[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowattRelatedFile[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowattRelatedFile[0]["Error"] = oRowattRelatedFile[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowattRelatedFile[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRowCom = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='COMMENT' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowAssositionComments[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRowCom != null && oRowCom.Length > 0)
                                                        {
                                                            oRowCom[0]["iDOC_ID_ASSO"] = oRowAssositionComments[j]["DOC_ID_ASSO"].ToString();
                                                            oRowCom[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRowCom[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRowCom[0]["Error"] = oRowCom[0]["Error"] + ";" + sError;
                                                            }
                                                            oRowCom[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }
                                            // Follows the same pattern for CLIENT COMMENT history
                                            // rows. Files go into the revision's
                                            // Attachments\Client Comments.
                                            DataRow[] oRowAssositionClientComment = oDsDocumentDetails.Tables["REVISION_HISTORY"].Select("INT_REV_NO=" + iRevIntNo + " AND ASSOCIATION_TYPE='CLIENT COMMENT'");
                                            if (oRowAssositionClientComment != null && oRowAssositionClientComment.Length > 0)
                                            {
                                                for (int j = 0; j < oRowAssositionClientComment.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));

                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    sError = string.Empty;
                                                    fileId = Convert.ToInt32(oRowAssositionClientComment[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowAssositionClientComment[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttClientComment + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttClientComment + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowattClientComment = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='CLIENT COMMENT' AND Folder_ID= " + iFoldID + " AND iDOC_ID_ASSO= " + oRowAssositionClientComment[j]["DOC_ID_ASSO"].ToString()
                                                        + " AND IDOC_ID=" + oRowAssositionClientComment[j]["MAIN_IDOC_ID"].ToString());
                                                    if (oRowattClientComment != null && oRowattClientComment.Length > 0)
                                                    {
                                                        oRowattClientComment[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowattClientComment[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowattClientComment[0]["Error"] = oRowattClientComment[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowattClientComment[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRowClient = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='CLIENT COMMENT' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowAssositionClientComment[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRowClient != null && oRowClient.Length > 0)
                                                        {
                                                            oRowClient[0]["iDOC_ID_ASSO"] = oRowAssositionClientComment[j]["DOC_ID_ASSO"].ToString();
                                                            oRowClient[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRowClient[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRowClient[0]["Error"] = oRowClient[0]["Error"] + ";" + sError;
                                                            }
                                                            oRowClient[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }
                                            // Follows the same pattern for MARKUP history rows.
                                            // Files go into the revision's Attachments\MarkUps.
                                            DataRow[] oRowAssositionMarkUp = oDsDocumentDetails.Tables["REVISION_HISTORY"].Select("INT_REV_NO=" + iRevIntNo + " AND ASSOCIATION_TYPE='MARKUP'");
                                            if (oRowAssositionMarkUp != null && oRowAssositionMarkUp.Length > 0)
                                            {
                                                for (int j = 0; j < oRowAssositionMarkUp.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));

                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    sError = string.Empty;
                                                    fileId = Convert.ToInt32(oRowAssositionMarkUp[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowAssositionMarkUp[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttMarkUp + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttMarkUp + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowattMarkUp = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='MARKUP' AND Folder_ID = " + iFoldID + " AND iDOC_ID_ASSO = " + oRowAssositionMarkUp[j]["DOC_ID_ASSO"].ToString()
                                                        + " AND IDOC_ID=" + oRowAssositionMarkUp[j]["MAIN_IDOC_ID"].ToString());
                                                    if (oRowattMarkUp != null && oRowattMarkUp.Length > 0)
                                                    {
                                                        oRowattMarkUp[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowattMarkUp[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowattMarkUp[0]["Error"] = oRowattMarkUp[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowattMarkUp[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRowMarUp = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='MARKUP' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowAssositionMarkUp[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRowMarUp != null && oRowMarUp.Length > 0)
                                                        {
                                                            oRowMarUp[0]["iDOC_ID_ASSO"] = oRowAssositionMarkUp[j]["DOC_ID_ASSO"].ToString();
                                                            oRowMarUp[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRowMarUp[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRowMarUp[0]["Error"] = oRowMarUp[0]["Error"] + ";" + sError;
                                                            }
                                                            oRowMarUp[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }

                                            // Follows the same pattern for SQUAD CHECK COMMENT
                                            // history rows. Files go into the revision's
                                            // Attachments\Squad Check Comments.
                                            DataRow[] oRowAssositionSquardCom = oDsDocumentDetails.Tables["REVISION_HISTORY"].Select("INT_REV_NO=" + iRevIntNo + " AND ASSOCIATION_TYPE='SQUAD CHECK COMMENT'");
                                            if (oRowAssositionSquardCom != null && oRowAssositionSquardCom.Length > 0)
                                            {
                                                for (int j = 0; j < oRowAssositionSquardCom.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));
                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    sError = string.Empty;
                                                    fileId = Convert.ToInt32(oRowAssositionSquardCom[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowAssositionSquardCom[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttSquardCheck + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttSquardCheck + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowattSquardCom = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='SQUAD CHECK COMMENT' AND Folder_ID = " + iFoldID + " AND iDOC_ID_ASSO = " + oRowAssositionSquardCom[j]["DOC_ID_ASSO"].ToString()
                                                        + " AND IDOC_ID=" + oRowAssositionSquardCom[j]["MAIN_IDOC_ID"].ToString());
                                                    if (oRowattSquardCom != null && oRowattSquardCom.Length > 0)
                                                    {
                                                        oRowattSquardCom[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowattSquardCom[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowattSquardCom[0]["Error"] = oRowattSquardCom[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowattSquardCom[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRowSqd = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='SQUAD CHECK COMMENT' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowAssositionSquardCom[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRowSqd != null && oRowSqd.Length > 0)
                                                        {
                                                            oRowSqd[0]["iDOC_ID_ASSO"] = oRowAssositionSquardCom[j]["DOC_ID_ASSO"].ToString();
                                                            oRowSqd[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRowSqd[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRowSqd[0]["Error"] = oRowSqd[0]["Error"] + ";" + sError;
                                                            }
                                                            oRowSqd[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Links reference documents of earlier revisions from
                                    // DOC_REFERENCES. Their REF_IDOC_ID serves as the associated
                                    // id when the REFERENCE DOCUMENT row is matched or stamped.
                                    for (int iretIntNo = sRefRev.Length - 1; iretIntNo >= 0; iretIntNo -= 1)
                                    {
                                        if (sRefRev[iretIntNo].ToString() != "")
                                        {
                                            iRevIntNo = Convert.ToInt32(sRefRev[iretIntNo].ToString());

                                            DataRow[] oRowDocRefs = oDsDocumentDetails.Tables["DOC_REFERENCES"].Select("DOC_INT_REV_NO=" + iRevIntNo);

                                            if (oRowDocRefs != null && oRowDocRefs.Length > 0)
                                            {
                                                for (int j = 0; j < oRowDocRefs.Length; j++)
                                                {
                                                    if (!oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Contains("Revision " + iRevIntNo + " File " + (j + 1)))
                                                        oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Columns.Add("Revision " + iRevIntNo + " File " + (j + 1), typeof(System.String));

                                                    fileId = 0;
                                                    sOriginal_f_file = string.Empty;
                                                    sError = string.Empty;
                                                    fileId = Convert.ToInt32(oRowDocRefs[j]["FILE_ID"].ToString());
                                                    sOriginal_f_file = oRowDocRefs[j]["ORIGINAL_F_NAME"].ToString();
                                                    DownloadFile(fileId, sPFNamePath + sOldRevision + iRevIntNo + sOldAttReferenceDoc + @"\" + sOriginal_f_file, ref sError);
                                                    string sActPath = sPFNamePath + sOldRevision + iRevIntNo + sOldAttReferenceDoc + @"\";
                                                    string sPath = sActPath.Replace(sUserSelPath, "");
                                                    sPath = sPath.Substring(1, sPath.Length - 1);
                                                    sPath = sPath + sOriginal_f_file;

                                                    DataRow[] oRowTemMain = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='REFERENCE DOCUMENT' AND Folder_ID = " + iFoldID + " AND iDOC_ID_ASSO = " + oRowDocRefs[j]["REF_IDOC_ID"].ToString()
                                                        + " AND IDOC_ID=" + oRowDocRefs[j]["MAIN_IDOC_ID"].ToString());
                                                    if (oRowTemMain != null && oRowTemMain.Length > 0)
                                                    {
                                                        oRowTemMain[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                        if (sError.Length > 0)
                                                        {
                                                            if (!oRowTemMain[0]["Error"].ToString().Contains(sError.ToString()))
                                                                oRowTemMain[0]["Error"] = oRowTemMain[0]["Error"] + ";" + sError;
                                                        }
                                                        oRowTemMain[0]["Folder_ID"] = iFoldID;
                                                    }
                                                    else 
                                                    {
                                                        DataRow[] oRwMain = oDsExcelMapping.Tables["ExcelMappingAttachmentSheet2"].Select("AttachmentType='REFERENCE DOCUMENT' AND Folder_ID = " + iFoldID + " AND IDOC_ID=" + oRowDocRefs[j]["MAIN_IDOC_ID"].ToString());
                                                        if (oRwMain != null && oRwMain.Length > 0)
                                                        {
                                                            oRwMain[0]["iDOC_ID_ASSO"] = oRowDocRefs[j]["REF_IDOC_ID"].ToString();
                                                            oRwMain[0]["Revision " + iRevIntNo + " File " + (j + 1)] = "=HYPERLINK(\"" + sPath + "\",\"" + sOriginal_f_file + "\")";
                                                            if (sError.Length > 0)
                                                            {
                                                                if (!oRwMain[0]["Error"].ToString().Contains(sError.ToString()))
                                                                    oRwMain[0]["Error"] = oRwMain[0]["Error"] + ";" + sError;
                                                            }
                                                            oRwMain[0]["Folder_ID"] = iFoldID;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // AcceptChanges commits this document's edits to both mapping
                                    // tables before the next document.
                                    oDsExcelMapping.AcceptChanges();
                                }
                            }
                            #endregion
                        }
                        // iCount stays 1, so each document adds one step. The percentage is Value
                        // over Maximum times 100. For example, 30 of 120 gives 25.
                        ProgressArchiveValue(iCount);
                        iPercentage = Convert.ToInt32(((((double)pbArchive.Value) / (double)pbArchive.Maximum) * 100));
                        PercentageStatus(iPercentage);
                    }
                }
            }
            catch (Exception oExp)
            {
                WriteLog(oExp.Message.ToString());
            }
        }

        /// <summary>
        /// Copies one stored file to a path under the export folder and returns 1 or -1. Callers
        /// ignore the return value and read sErr, which becomes the Error text in the spreadsheet.
        /// </summary>
        private int DownloadFile(int iFileID, string sFilePath, ref string sErr)
        {
            int iRetVal = -1;
            FileManager.FileManager oFileMgmt = new FileManager.FileManager(ref oTools);

            try
            {
                // Both paths are resolved to full form before the prefix check. For example, with
                // base D:\Out\, a target D:\Out\Proj\..\..\x.pdf resolves to D:\x.pdf, fails the
                // check, and sErr names x.pdf. Adding the separator to the base stops D:\Output
                // from passing as inside D:\Out.
                string sBaseFolder = Path.GetFullPath(sFolderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!Path.GetFullPath(sFilePath).StartsWith(sBaseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    sErr = "The file name is not valid: " + Path.GetFileName(sFilePath);
                    return iRetVal = -1;
                }
                // FileManager.Copy receives the target path and file id. A result below 1 means
                // failure, with its text left in sErr.
                if (oFileMgmt.Copy(sFilePath, iFileID, ref sErr) < 1)
                    return iRetVal = -1;
                iRetVal = 1;
            }
            catch
            {
                iRetVal = -1;
            }
            return iRetVal;
        }  
        #endregion

        /// <summary>
        /// bCancel is set while the Cancel click that the user answered No to is handled, so a
        /// close raised by that click is vetoed once. The static counters are reset so they do not
        /// carry over into the next form in the same process.
        /// </summary>
        private void frmPersonalFolderArchive_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (bCancel)
                {
                    e.Cancel = true;
                    bCancel = false;
                    return;
                }
                // The shared static counters are reset so the next export in this process starts
                // at folder 1 and attachment row 2.
                iExcelSheetColumnCounter=2;
                ifldCount=0;
                // A running worker is told to stop and made a background thread, so it does not
                // keep the process alive. The form does not wait for it.
                if ((oTHProcessImportResult != null) && oTHProcessImportResult.IsAlive)
                {
                    bStopExport = true;
                    oTHProcessImportResult.IsBackground = true;
                }

                oTHProcessImportResult = null;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message, "Project Archive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void chkSpector_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkComment_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkMarkUp_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkSqdChkCom_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkRelatedFile_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkClientCom_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkReference_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Before the completion page, Cancel asks for confirmation. On the completion page the
        /// close goes ahead without a prompt.
        /// </summary>
        private void wizControl_CancelClick(object sender, CancelEventArgs e)
        {
            try
            {
                if (wizControl.SelectedPage != WPCompletion)
                    if (MessageBox.Show("Are you sure to cancel the operation?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // On Yes, it resets the shared counters and signals a running worker to
                        // stop, as FormClosing does. bCancel stays false so the close that follows
                        // is not vetoed.
                        iExcelSheetColumnCounter = 2;
                        ifldCount = 0;
                        if ((oTHProcessImportResult != null) && oTHProcessImportResult.IsAlive)
                        {
                            bStopExport = true;
                            oTHProcessImportResult.IsBackground = true;
                        }
                        oTHProcessImportResult = null;
                        bCancel = false;
                      
                    }
                    else 
                    {
                        // This keeps the wizard open. bCancel vetoes a close raised by this same
                        // click and is cleared once the click has been handled, so a later close
                        // by the user is not vetoed.
                        e.Cancel = true;
                        bCancel = true;
                        BeginInvoke(new MethodInvoker(delegate { bCancel = false; }));
                    }
            }
            catch
            {
            }
        }

        /// <summary>
        /// If "Open the exported folder" is checked, passes the workbook's directory to
        /// Process.Start, which opens it in the shell.
        /// </summary>
        private void wizControl_FinishClick(object sender, CancelEventArgs e)
        {
            if (chkOpenFold.Checked == true)
                Process.Start(System.IO.Path.GetDirectoryName(sFinalExcelPath));
        }

        /// <summary>
        /// Appends one line per message to a daily log file in the startup directory. The file name
        /// carries the date as year_month_day with a short month name. Each line starts with the
        /// time, then a tab and the message. Any failure while writing is discarded, so logging
        /// cannot throw into Downloading's catch.
        /// </summary>
        public void WriteLog(string vsMsg)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(Application.StartupPath, "PFArchive_ErrorLog_" + DateTime.Now.ToString("yyyy_MMM_dd") + ".txt"), DateTime.Now.ToString("dd-MMM-yyyy HH:mm") + "\t" + vsMsg + Environment.NewLine);
            }
            catch (Exception oExp)
            {
            }
        }
    }
}
