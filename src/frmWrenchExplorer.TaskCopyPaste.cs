/*
 * Handles the explorer's task context-menu actions on rows selected in the gcObjets grid: copy,
 * paste, paste special, add, delete, complete, add related item, and opening linked documents,
 * referred documents and correspondence. Copy and paste go through an XML file under the
 * application's startup folder. CopyTask has WBSTools write the selected tasks to that file and
 * sets the form field iTaskOperation to 1. Both paste handlers refuse to run until the file
 * exists, then paste into the folder selected in the xtlExplorer tree. GetTaskId turns the grid
 * selection into a DataSet that most handlers read, and ShowWBS fills oDsPFProperties2Inherit for
 * AddNewTask and clears it afterwards.
 */
#region Using Derectives

using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraEditors;
using Search;
using DevExpress.Data;
using DevExpress.XtraBars;
using WorkBreakdown;
using System.IO;
using Nucleus_GateWay;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using WMsg;
using DevExpress.XtraGrid.Columns;
using System.Linq;

#endregion

namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        /// <summary>
        /// Pastes the tasks held in the clipboard file into the folder selected in the explorer
        /// tree, under the WBS returned by Get_WBS, using the default paste option.
        /// </summary>
        private void tsmPasteTask_Click(object sender, EventArgs e)
        {
            int iTo_Folder_ID = -1;
            int iRet = -1;
            int iWBS_ID_FROM_OBJ = -1;
            string sErr = string.Empty;
            // This is the same path CopyTask hands to WBSTools.CopyTask; the two must stay
            // identical or paste will never find the copied tasks.
            string sWbsClip = Application.StartupPath + @"\WRENCH TEMP\ExplorerWbs_ClipBoard.XML";
            DataSet oDsTaskDocument = new DataSet();

            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            CommomSearch oCommeSearch = new CommomSearch(ref oTools);
            try
            {
                // The shared WBSTools field is created lazily, so whichever handler runs first
                // builds it and later handlers reuse it.
                if (oWbsTools == null)
                    oWbsTools = new WorkBreakdown.WBSTools(ref oTools);

                if (!File.Exists(sWbsClip))
                    throw new Exception("Please copy task(s) and try again");
                // Extra join text is set on the search object before Get_WBS runs; ShowWBS and
                // both paste handlers set the same ORDER_RESOURCES join.
                oCommeSearch.sJoinEditWbsPermission = " LEFT OUTER JOIN ORDER_RESOURCES ON  ORDER_RESOURCES.ORDER_ID = ORDER_MASTER.ORDER_ID ";

                // Get_WBS fills oDsTaskDocument and reports success with 1; any other value turns
                // sErr into an exception, so the message is shown and logged below.
                iRet = oCommeSearch.Get_WBS(ref oDsTaskDocument, ref sErr);
                if (iRet != 1) throw new Exception(sErr);

                // An empty result abandons the paste without a message, so nothing is pasted and
                // the grid is not refreshed.
                if (oDsTaskDocument == null || oDsTaskDocument.Tables.Count == 0 || oDsTaskDocument.Tables[0].Rows.Count == 0) return;

                if (oDsTaskDocument != null && oDsTaskDocument.Tables.Count > 0 && oDsTaskDocument.Tables[0].Rows.Count > 0)
                {
                    // If WBS_ID is not numeric, TryParse sets iWBS_ID_FROM_OBJ to 0 rather than
                    // leaving it at -1.
                    int.TryParse(oDsTaskDocument.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWBS_ID_FROM_OBJ);
                }
                // The target folder comes from the first selected node of the explorer tree. With
                // no node selected this lookup fails and the catch below reports it. A non-numeric
                // GENO_KEY gives folder ID 0.
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iTo_Folder_ID);

                // FolderID must be set on the shared WBSTools before PasteTask, because PasteTask
                // receives no folder argument.
                oWbsTools.FolderID = iTo_Folder_ID;
                // Passes the clipboard file, the operation code stored by CopyTask and the WBS ID
                // found above; a result below 1 means failure, with the text in sErr.
                iRet = oWbsTools.PasteTask(NucleusEnumerators.Task.PasteOption.Default_paste, sWbsClip, iTaskOperation, iWBS_ID_FROM_OBJ, null, ref sErr);

                if (iRet < 1) throw new Exception(sErr);

                // The grid is refreshed only after a successful paste.
                RefreshRightClick();
            }
            catch (Exception ex)
            {
                // Every failure in the try block arrives here as an exception; its message is
                // shown when it is not empty and then logged.
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    // Logging has its own try, so a failure while writing the log cannot escape
                    // the event handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmPasteTask_Click", "frmWrenchExplorer", "Framework");
                }
                catch{}
            }
        }

        /// <summary>
        /// Follows the same flow as the default paste, but passes the Paste_special option to
        /// PasteTask.
        /// </summary>
        private void tsmPasteSpecial_Click(object sender, EventArgs e)
        {
            int iTo_Folder_ID = -1;
            int iWBS_ID_FROM_OBJ = -1;
            string sErr = string.Empty;
            string sWbsClip = Application.StartupPath + @"\WRENCH TEMP\ExplorerWbs_ClipBoard.XML";
            DataSet oDsPasteSpecialTasks = new DataSet();
            DataSet oDsTaskDocument = new DataSet();

            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            CommomSearch oCommeSearch = new CommomSearch(ref oTools);
            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WorkBreakdown.WBSTools(ref oTools);

                if (!File.Exists(sWbsClip))
                    throw new Exception("Please copy task(s) and try again");
                if (GridView.SelectedRowsCount > 1)
                    GetTaskId(ref oDsPasteSpecialTasks);
                oCommeSearch.sJoinEditWbsPermission = " LEFT OUTER JOIN ORDER_RESOURCES ON  ORDER_RESOURCES.ORDER_ID = ORDER_MASTER.ORDER_ID ";

                // This iRet is the form-level field, since the method declares no local of that
                // name.
                iRet = oCommeSearch.Get_WBS(ref oDsTaskDocument, ref sErr);
                if (iRet != 1) throw new Exception(sErr);

                if (oDsTaskDocument == null || oDsTaskDocument.Tables.Count == 0 || oDsTaskDocument.Tables[0].Rows.Count == 0) return;

                if (oDsTaskDocument != null && oDsTaskDocument.Tables.Count > 0 && oDsTaskDocument.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsTaskDocument.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWBS_ID_FROM_OBJ);
                }
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iTo_Folder_ID);

                oWbsTools.FolderID = iTo_Folder_ID;
                // Only the paste option differs from tsmPasteTask_Click; the folder ID, WBS ID and
                // clipboard file are found the same way.
                iRet = oWbsTools.PasteTask(NucleusEnumerators.Task.PasteOption.Paste_special, sWbsClip, iTaskOperation, iWBS_ID_FROM_OBJ, null, ref sErr);

                if (iRet < 1) throw new Exception(sErr);

                RefreshRightClick();
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmPasteSpecial_Click", "frmWrenchExplorer", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the documents of the single selected grid row by calling ViewDocuments with mode
        /// 0; tsmReferredDoument_Click makes the same call with mode 1.
        /// </summary>
        private void tsmLinkedDocument_Click(object sender, EventArgs e)
        {
            int icni = -1;//WIP CONTROLLED NO
            string sErr = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            DataRow ODr = null;
            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WorkBreakdown.WBSTools(ref oTools);
                int[] selectionArray = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetSelectedRows();

                // No selection is a silent no-op, and more than one selected row is rejected with
                // message M_6684.
                if (GridView.SelectedRowsCount == 0)
                    return;
                if (GridView.SelectedRowsCount > 1)
                {
                    sErr = MsgManager.GetMessage("M_6684");
                    throw new Exception(sErr);
                }
                ODr = GridView.GetDataRow(GridView.GetSelectedRows()[0]);
                // ITEM_ID is parsed only when it has text, so an empty value reaches ViewDocuments
                // as -1.
                if (ODr != null && ODr["ITEM_ID"].ToString().Length > 0)
                    int.TryParse(ODr["ITEM_ID"].ToString(), out icni);
                oWbsTools.ViewDocuments(0, icni);
            }
            catch (Exception ex)
            {
                // sErr is set only in the multi-selection case, so other exceptions are logged
                // without a message box.
                if (sErr.Trim().Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmLinkedDocument_Click", this.Name, "FrameWork"); }
                catch { }
            }
        }

        /// <summary>
        /// Opens correspondence for the single selected task. GetTaskId builds a one-row DataSet,
        /// its TASK_ID is read, and the whole DataSet is passed along with it to
        /// ViewCorrespondences.
        /// </summary>
        private void tsmCorrespondence_Click(object sender, EventArgs e)
        {
            int I_Task_Id = -1;
            int iRet = -1;
            int iRetValue = -1;
            string sErr = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            DataSet ODsdata = new DataSet();
            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WorkBreakdown.WBSTools(ref oTools);
               
                int[] selectionArray = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetSelectedRows();

                // No selection returns quietly, and more than one selected row raises message
                // M_6684.
                if (GridView.SelectedRowsCount == 0)
                    return;
                if (GridView.SelectedRowsCount > 1)
                {
                    sErr = MsgManager.GetMessage("M_6684");
                    throw new Exception(sErr);
                }
                // GetTaskId renames ITEM_ID to TASK_ID only for rows of the Default object type.
                // When no TASK_ID column results, reading it below throws, and the error is only
                // logged because sErr is still empty.
                GetTaskId(ref ODsdata);
                if (ODsdata != null && ODsdata.Tables.Count > 0 && ODsdata.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ODsdata.Tables[0].Rows[0]["TASK_ID"].ToString(), out I_Task_Id);

                    iRet = oWbsTools.ViewCorrespondences(I_Task_Id, ODsdata, ref iRetValue, 1, ref sErr);
                    // A failed call that returns no message text is ignored rather than raised.
                    if (iRet < 1 && sErr.Trim().Length > 0)
                        throw new Exception(sErr);
                }

            }
            catch (Exception ex)
            {
                if (sErr.Trim().Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmLinkedDocument_Click", this.Name, "FrameWork"); }
                catch { }
            }
        }

        /// <summary>
        /// Runs the same checks as tsmLinkedDocument_Click, but calls ViewDocuments with mode 1.
        /// </summary>
        private void tsmReferredDoument_Click(object sender, EventArgs e)
        {
            int icni = -1;//WIP CONTROLLED NO
            string sErr = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            DataRow ODr = null;
            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WorkBreakdown.WBSTools(ref oTools);
                int[] selectionArray = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetSelectedRows();

                if (GridView.SelectedRowsCount == 0)
                    return;
                if (GridView.SelectedRowsCount > 1)
                {
                    sErr = MsgManager.GetMessage("M_6684");
                    throw new Exception(sErr);
                }
                ODr = GridView.GetDataRow(GridView.GetSelectedRows()[0]);
                if (ODr != null && ODr["ITEM_ID"].ToString().Length > 0)
                    int.TryParse(ODr["ITEM_ID"].ToString(), out icni);
                oWbsTools.ViewDocuments(1, icni);
            }
            catch (Exception ex)
            {
                if (sErr.Trim().Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmLinkedDocument_Click", this.Name, "FrameWork"); }
                catch { }
            }
        }

        #region Wbs Add Task
        /// <summary>
        /// Adds a task to a WBS. When the explorer is on a personal folder, the folder's
        /// inheritable properties and its WBS ID are prepared first. Get_WBS then returns the WBS
        /// to use, and AddNewTask opens the task form for it.
        /// </summary>
        private void ShowWBS()
        {
            int iRet = -1; 
            int iWBS_ID = -1;
            string sErr = string.Empty;
            DataSet ODsValues = new DataSet();
            try
            {
                CommomSearch oCommeSearch = new CommomSearch(ref oTools);
                oCommeSearch.sJoinEditWbsPermission = " LEFT OUTER JOIN ORDER_RESOURCES ON  ORDER_RESOURCES.ORDER_ID = ORDER_MASTER.ORDER_ID ";
                // Only personal folders get a WBS ID and inherited properties looked up; otherwise
                // iWBS_ID is still -1 when passed to Get_WBS.
                if (bIsFromPersonalFolder)
                {
                    int iSelectedFolderType = -1;
                    string sTaskPath = string.Empty;
                    FetchGenealogyInfo2Search_New();
                    // The folder type is the tree node's IMAGE_INDEX minus one, so an IMAGE_INDEX
                    // of 3 gives type 2, and an unparsable index gives 0 and then -1.
                    int.TryParse(xtlExplorer.Selection[0]["IMAGE_INDEX"].ToString(), out iSelectedFolderType);
                    iSelectedFolderType = iSelectedFolderType - 1;

                    int retValue = -1;
                    string sErr1 = string.Empty;
                    string sFolders = string.Empty;
                    // Fills the form field oDsPFProperties2Inherit and iWBS_ID. AddNewTask later
                    // hands that DataSet to the task form, so this step must run before it.
                    oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderID, iSelectedFolderType, ref oDsPFProperties2Inherit, ref retValue,ref iWBS_ID, ref sErr1);
                }
                iRet = oCommeSearch.Get_WBS(iWBS_ID, ref ODsValues, ref sErr);
                if (iRet != 1) throw new Exception(sErr);

                if (ODsValues == null || ODsValues.Tables.Count == 0 || ODsValues.Tables[0].Rows.Count == 0) return;

                if (ODsValues != null && ODsValues.Tables.Count > 0 && ODsValues.Tables[0].Rows.Count > 0)
                {
                    // The WBS ID from the search result replaces whatever the personal-folder step
                    // produced.
                    int.TryParse(ODsValues.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWBS_ID);
                    iRet = AddNewTask(iWBS_ID, ref sErr);
                    if (iRet < 1) throw new Exception(sErr);
                    // iRowCount is raised only after AddNewTask reports success.
                    iRowCount = iRowCount + 1;
                }
                RefreshRightClick();

            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "AddNewTask", this.Name, "FrameWork"); }
                catch { }
            }
            finally
            {
                // Cleared in finally so that personal-folder properties from this add cannot reach
                // a later AddNewTask call, whether this one succeeded or failed.
                oDsPFProperties2Inherit = null;
            }
        }
        #endregion

        /// <summary>
        /// Loads the WBS header and task columns for iWBS_ID and opens frmTaskDetails modally in
        /// AddTask mode with that data. Returns 1 after the form closes, or when the WBS has no
        /// rows, and -1 on any error, leaving the message in sErr for the caller to show.
        /// </summary>
        private int AddNewTask(int iWBS_ID, ref string sErr)
        {
            int iRet = -1;
            int iOrder_ID = -1;
            bool BWithunpublish = false;
            string sColumns = string.Empty;
            string sErrDescription = string.Empty;
            string sPlanstartdate = string.Empty;
            string sPlanfinishdate = string.Empty;
            DataSet ODataSet = new DataSet();
            DataSet ODsUserWorkGroup = new DataSet();
            frmTaskDetails Taskdetailsfrm = null;
            Nucleus_GateWay.cWorkBreakdownStructure OMY_OBJ = new cWorkBreakdownStructure(ref oTools);
            try
            {
                // The list is comma-separated so it can be split into the column array that
                // GetWBSDetails expects.
                sColumns = "IS_CHECKEDOUT,TASK_ID,WBS_ID,TASK_REVNO,SLNO," + 
                "PARENT_ID,TASK_NAME,STATUS,FORECAST_START_DATE,FORECAST_FINISH_DATE,ACT_START_DATE,CLIENT_REF,ACT_FINISH_DATE," +
                "INTR_START_DATE,INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE,DOC_CREATED_ON,FORCAST_DATE,PERCENT_COMPLETED,WF_TEAM_ID,PRIORITY,ACT_START_DATE_MANUAL,ACT_FINISH_DATE_MANUAL";
                
                // BWithunpublish is false and ODsUserWorkGroup is an empty DataSet here; a result
                // of 0 or less counts as failure.
                iRet = (int)OMY_OBJ.GetWBSDetails(iWBS_ID, sColumns.Split(','), BWithunpublish, ref ODataSet, ref sErrDescription, ODsUserWorkGroup, null);
                if (iRet <= 0)
                    throw new Exception(sErrDescription);

                if (ODataSet != null && ODataSet.Tables.Count > 0 && ODataSet.Tables[0].Rows.Count > 0)
                {
                    // START_DATE, END_DATE and ORDER_ID are not in the requested column list, so
                    // each is read only if the result contains it. Missing dates stay empty
                    // strings and a missing order stays -1.
                    if (ODataSet.Tables[0].Columns.Contains("START_DATE"))
                        sPlanstartdate = ODataSet.Tables[0].Rows[0]["START_DATE"].ToString();

                    if (ODataSet.Tables[0].Columns.Contains("END_DATE"))
                        sPlanfinishdate = ODataSet.Tables[0].Rows[0]["END_DATE"].ToString();

                    if (ODataSet.Tables[0].Columns.Contains("ORDER_ID"))
                        int.TryParse(ODataSet.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrder_ID);
                    Taskdetailsfrm= new WorkBreakdown.frmTaskDetails(ref oTools); 
                    // Two separate copies are made, so edits the task form makes to ODsTasks leave
                    // ODsTasksOriginal as it was loaded.
                    Taskdetailsfrm.ODsTasks = ODataSet.Copy();
                    Taskdetailsfrm.ODsTasksOriginal = ODataSet.Copy();              
                    Taskdetailsfrm.IWBS_ID = iWBS_ID;
                    Taskdetailsfrm.SOrderStart = sPlanstartdate;
                    Taskdetailsfrm.SOrderEnd = sPlanfinishdate;
                    // iOrder_ID is assigned only when a positive order was found; otherwise the
                    // form keeps its own default.
                    if (iOrder_ID > 0)
                        Taskdetailsfrm.iOrder_ID = iOrder_ID;
                    Taskdetailsfrm.iTasklevel = 0;
                    Taskdetailsfrm.FolderID = iFolderID;
                    // The inherited properties prepared by ShowWBS are passed only for personal
                    // folders, and inside this branch iCalledFromPersonalFolder is always 1.
                    if (bIsFromPersonalFolder)
                    {
                        Taskdetailsfrm.PFProps2Inherit = oDsPFProperties2Inherit;
                        Taskdetailsfrm.iCalledFromPersonalFolder = bIsFromPersonalFolder ? 1 : 0;
                    }
                    Taskdetailsfrm.eOperationMode = frmTaskDetails.OperationMode.AddTask;
                    // The dialog is modal, so AddNewTask returns only after the task form closes,
                    // and the dialog result is not inspected.
                    Taskdetailsfrm.ShowDialog(this);
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Errors are logged here but not shown; ShowWBS turns the -1 return into a message
                // box.
                sErr = ex.Message.ToString();
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "AddNewTask", this.Name, "FrameWork"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Validates the grid selection and writes it to the clipboard file through
        /// WBSTools.CopyTask, for the paste handlers to read later.
        /// </summary>
        private void CopyTask()
        {
            string sErrDescription = string.Empty;
            try
            {
                int iWBS_ID = -1;
                string sWbsClip = Application.StartupPath + @"\WRENCH TEMP\ExplorerWbs_ClipBoard.XML";
                DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
                DataSet ODsCopiedRows = new DataSet();
                // A local WBSTools is created on each copy; the form-level oWbsTools field is not
                // touched here.
                WBSTools oWbsTools = null;
                if (oWbsTools == null) oWbsTools = new WBSTools(ref oTools);

                // Nothing selected ends the copy silently.
                if (GridView.SelectedRowsCount == 0) return;
                GetTaskId(ref ODsCopiedRows);
                if (ODsCopiedRows != null && ODsCopiedRows.Tables.Count > 0 && ODsCopiedRows.Tables[0].Rows.Count > 0)
                {
                    //Checked for Multiple selected WBS tasks : start
                    if (!ODsCopiedRows.Tables[0].Columns.Contains("WBS_ID") || !ODsCopiedRows.Tables[0].Columns.Contains("TASK_ID")) return;

                    iWBS_ID = oTools.ConvertToInt(ODsCopiedRows.Tables[0].Rows[0]["WBS_ID"].ToString());

                    // Counts the rows that share the first row's WBS_ID, and any row that differs
                    // makes the counts disagree. For example, rows with WBS IDs 12, 12 and 15 give
                    // 2 matches against 3 rows, and the copy is refused.
                    if (ODsCopiedRows.Tables[0].Select("WBS_ID=" + iWBS_ID).Length != ODsCopiedRows.Tables[0].Rows.Count) throw new Exception("Please select task(s) of same WBS");
                    //Checked for Multiple selected WBS tasks : end

                    if (ODsCopiedRows.Tables[0].Rows[0]["WBS_STATUS"].ToString().Length == 0)
                        throw new Exception("Failed to perform this operation. Unable to get WBS status");
                    // The first row's WBS_STATUS decides, since all rows share one WBS by now; a
                    // status of 2 means closed and blocks the copy.
                    int iWBSStatus = 0;
                    int.TryParse(ODsCopiedRows.Tables[0].Rows[0]["WBS_STATUS"].ToString(), out iWBSStatus);

                    if (iWBSStatus  == 2)
                        throw new Exception("This operation is not valid for a closed WBS");
                }
                else
                {
                    // Reached when GetTaskId produced no rows, for example when every selected row
                    // failed to import.
                    throw new Exception("Failed to copy task.");
                }
                // Stored in the form field so the later paste handlers pass the same operation
                // code to PasteTask.
                iTaskOperation = 1;

                // Writes the validated rows to the clipboard file for this WBS; text returned in
                // sErrDescription is not raised here.
                oWbsTools.CopyTask(ODsCopiedRows, sWbsClip, iWBS_ID, iTaskOperation, ref sErrDescription);

            }
            catch (Exception ex)
            {
                sErrDescription = ex.Message.ToString();
                if (sErrDescription.Length > 0)
                    MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "CopyTask", this.Name, "Framework"); }
                catch { }
            }
         }

        /// <summary>
        /// Adds a related item for the selected task. The order ID and the item and order
        /// descriptions come from the first selected row and are passed with the whole selection to
        /// AddRelatedItem.
        /// </summary>
        private void tsmAddRelatedItem_Click(object sender, EventArgs e)
        {
            int iRet = -1;
            int iMasterOrderId = -1;
            string sItemDesc = string.Empty;
            string sOrderDesc = string.Empty;
            string sErr = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            DataSet ODtDetails = new DataSet();
            WorkBreakdown.WBSTools OWBSTools = new WBSTools(ref oTools);

            try
            {
                int[] selectionArray = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetSelectedRows();
                //if no task selected
                if (GridView.SelectedRowsCount == 0)
                {
                    // An empty selection is reported as an error rather than ignored.
                    throw new Exception("Please select a single task and try again.");
                }
                GetTaskId(ref ODtDetails);
                if (ODtDetails != null && ODtDetails.Tables.Count > 0 && ODtDetails.Tables[0].Rows.Count > 0)
                {
                    // A missing or non-numeric ORDER_ID gives 0 through TryParse.
                    int.TryParse(ODtDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iMasterOrderId);

                    if (ODtDetails.Tables[0].Rows[0]["ITEM_DESCR"].ToString().Length > 0)
                        sItemDesc = ODtDetails.Tables[0].Rows[0]["ITEM_DESCR"].ToString();
                    if (ODtDetails.Tables[0].Rows[0]["ORDER_DESC"].ToString().Length > 0)
                        sOrderDesc = ODtDetails.Tables[0].Rows[0]["ORDER_DESC"].ToString();

                    iRet = OWBSTools.AddRelatedItem(ODtDetails, iMasterOrderId, sItemDesc, sOrderDesc, ref sErr);
                    // The grid is refreshed after AddRelatedItem whatever it returns.
                    RefreshRightClick();
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmAddRelatedItem_Click", this.Name, "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Deletes the selected tasks through WBSTools.DeleteTask, which reports through bIsProject
        /// whether the grid needs a refresh.
        /// </summary>
        private void tsmDeleteTask_Click(object sender, EventArgs e)
        {
            bool bIsProject = false;
            DataSet ODsDelete = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            // A local WBSTools, separate from the form field, is built for each delete.
            WorkBreakdown.WBSTools oWbsTools = null;
            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WorkBreakdown.WBSTools(ref oTools);

                // An empty selection raises message M_17125.
                if (GridView.SelectedRowsCount == 0) throw new Exception(MsgManager.GetMessage("M_17125"));

                GetTaskId(ref ODsDelete);
                if (ODsDelete != null && ODsDelete.Tables.Count > 0 && ODsDelete.Tables[0].Rows.Count > 0)
                {

                    //To avoid the unwanted columns in grid
                    ODsDelete.Tables[0].Columns["ITEM_NO"].ColumnName = "TASK_NAME";
                    // Together with the ITEM_NO rename above, this gives the rows the TASK_NAME
                    // and SLNO column names that DeleteTask receives.
                    ODsDelete.Tables[0].Columns["ITEM_SLNO"].ColumnName = "SLNO";
                    ODsDelete.Tables[0].AcceptChanges();
                    oWbsTools.DeleteTask(ODsDelete, ref bIsProject);
                    // The grid is refreshed only when DeleteTask set bIsProject.
                    if (bIsProject)
                        RefreshRightClick();
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmDeleteTask_Click", this.Name, "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Fills oDsCopiedRows with copies of the selected grid rows. The caller must pass a
        /// DataSet with no tables, because rows always go into Tables[0]. Fields bound to grid
        /// columns whose Name contains gcChar_1 are cleared in the copies, and for Default objects
        /// ITEM_ID becomes TASK_ID. Failures are shown and logged here, so callers only see a
        /// DataSet that may be empty.
        /// </summary>
        private void GetTaskId(ref DataSet oDsCopiedRows)
        {
            try
            {
                // Starts from an empty table with the grid source's schema, so the copies share
                // its columns but none of its rows.
                oDsCopiedRows.Tables.Add(((DataView)gcObjets.DataSource).ToTable().Clone());

                // Row handles come from the focused view, while the handlers check counts on the
                // default view.
                int[] selectionArray = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetSelectedRows();
                if (selectionArray == null || selectionArray.Length == 0) return;
                for (int i = 0; i < selectionArray.Length; i++)
                {
                    // A row that fails to copy is skipped without a message, and the other rows
                    // are still collected.
                    try
                    {
                        DataRow drResult = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetDataRow(selectionArray[i]);
                        // Each row is imported into a throwaway clone first, so its columns can be
                        // cleared without changing the row shown in the grid.
                        DataTable Result = oDsCopiedRows.Tables[0].Clone();
                        Result.ImportRow(drResult);
                        ColumnView snView = (ColumnView)gcObjets.MainView;
                        if (Result != null && Result.Rows.Count > 0)
                        {
                            if (snView != null)
                            {
                                foreach (GridColumn snGridColumn in snView.Columns)
                                {
                                    // This is a Contains test, not equality, so a column named
                                    // gcChar_10 matches as well as gcChar_1.
                                    if (snGridColumn.Name.Contains("gcChar_1"))
                                    {
                                        if (Result.Columns.Contains(snGridColumn.FieldName))
                                            Result.Rows[0][snGridColumn.FieldName] = DBNull.Value;
                                        Result.AcceptChanges();
                                    }
                                }
                            }
                            oDsCopiedRows.Tables[0].ImportRow(Result.Rows[0]);
                        }
                    }
                    catch { }
                }
                oDsCopiedRows.AcceptChanges();
                // The object type is read from the first copied row only; if no row was copied
                // this throws, and the catch below reports it.
                Shared.Enumerators.Objects sObject = (Shared.Enumerators.Objects)Convert.ToInt32(oDsCopiedRows.Tables[0].Rows[0]["OBJECT"].ToString());

                if (sObject == Shared.Enumerators.Objects.Default)
                {
                    if (!oDsCopiedRows.Tables[0].Columns.Contains("TASK_ID"))
                    {
                        // For Default objects the item key is exposed as TASK_ID, which CopyTask
                        // and tsmCorrespondence_Click read; an existing TASK_ID column is left
                        // alone.
                        if (oDsCopiedRows.Tables[0].Columns.Contains("ITEM_ID")) oDsCopiedRows.Tables[0].Columns["ITEM_ID"].ColumnName = "TASK_ID";
                    }
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "GetTaskId", this.Name, "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Works like GetTaskId, but for Documents objects it also resolves each selected document
        /// to the WBS and task it is linked to. A selected document with no link stops the method
        /// with a message and sets sEErr. Afterwards ITEM_ID is renamed TASK_ID when some row has a
        /// WBS, or IDOC_ID when none does.
        /// </summary>
        private void GetTaskIdDocument(ref DataSet oDsCopiedRows, ref string sEErr)
        {
            string[] SQueryParamDataset = new string[2];
            DataSet Odata = new DataSet();
            string sErr = string.Empty;

            try
            {
                oDsCopiedRows.Tables.Add(((DataView)gcObjets.DataSource).ToTable().Clone());

                int[] selectionArray = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetSelectedRows();

                if (selectionArray == null || selectionArray.Length == 0) return;
                for (int i = 0; i < selectionArray.Length; i++)
                {
                    try
                    {
                        DataRow drResult = ((DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.FocusedView).GetDataRow(selectionArray[i]);
                        DataTable Result = oDsCopiedRows.Tables[0].Clone();
                        Result.ImportRow(drResult);
                        ColumnView snView = (ColumnView)gcObjets.MainView;
                        if (Result != null && Result.Rows.Count > 0)
                        {
                            if (snView != null)
                            {
                                foreach (GridColumn snGridColumn in snView.Columns)
                                {
                                    if (snGridColumn.Name.Contains("gcChar_1"))
                                    {
                                        if (Result.Columns.Contains(snGridColumn.FieldName))
                                            Result.Rows[0][snGridColumn.FieldName] = DBNull.Value;
                                        Result.AcceptChanges();
                                    }
                                }
                            }
                            oDsCopiedRows.Tables[0].ImportRow(Result.Rows[0]);
                        }
                    }
                    catch { }
                }
                oDsCopiedRows.AcceptChanges();
                // Only Documents objects get the extra lookup; other object types keep their
                // columns as imported.
                Shared.Enumerators.Objects sObject = (Shared.Enumerators.Objects)Convert.ToInt32(oDsCopiedRows.Tables[0].Rows[0]["OBJECT"].ToString());

                if (sObject == Shared.Enumerators.Objects.Documents)
                {
                    // Runs two queries per selected document. The first finds the WBS and task
                    // linked to it through WBS_OBJECTS with OBJECT_TYPE 0. The second finds
                    // transmittals with status 1 that include it. ITEM_ID is converted to int
                    // before it is joined into the query text.
                    for (int iCnt = 0; iCnt < oDsCopiedRows.Tables[0].Rows.Count; iCnt++)
                    {
                        //Get the wbs id for the selected table
                        SQueryParamDataset[0] = "*,SELECT WD.WBS_ID,WD.TASK_ID FROM WBS_OBJECTS WO INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID " +
                                       "WHERE  WO.OBJECT_TYPE=0 and WO.OBJECT_ID=" + Convert.ToInt32(oDsCopiedRows.Tables[0].Rows[iCnt]["ITEM_ID"]);

                        SQueryParamDataset[1] = "*,SELECT TM.TRANS_STATUS,TM.PROJECT_ID FROM TRANS_DOC_DET TDT INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDT.TRANS_ID  " +
                                       "WHERE TM.TRANS_STATUS=1 AND TDT.IDOC_ID=" + Convert.ToInt32(oDsCopiedRows.Tables[0].Rows[iCnt]["ITEM_ID"]);
                        // Only the first result table, the WBS link, is read below.
                        iRet = oTools.GetData(oTools.Native, SQueryParamDataset, ref Odata, ref sErr);

                        if (Odata.Tables.Count > 0)
                        {
                            if (Odata.Tables[0].Rows.Count > 0)
                            {
                                // WBS_ID and TASK_ID are added as int columns at the first linked
                                // document, then filled from the first matching link row.
                                if (!oDsCopiedRows.Tables[0].Columns.Contains("WBS_ID"))
                                {
                                    oDsCopiedRows.Tables[0].Columns.Add("WBS_ID", typeof(int));
                                }
                                if (!oDsCopiedRows.Tables[0].Columns.Contains("TASK_ID"))
                                {
                                    oDsCopiedRows.Tables[0].Columns.Add("TASK_ID", typeof(int));
                                }
                                oDsCopiedRows.Tables[0].Rows[iCnt]["WBS_ID"] = Convert.ToInt32(Odata.Tables[0].Rows[0]["WBS_ID"]);
                                oDsCopiedRows.Tables[0].Rows[iCnt]["TASK_ID"] = Convert.ToInt32(Odata.Tables[0].Rows[0]["TASK_ID"]);
                            }
                            else
                            {
                                // One unlinked document aborts the lookup for all selected rows.
                                throw new ApplicationException("Selected Document is not a linked document");
                            }
                        }
                    }
                    DataRow[] dr = null;
                    if (oDsCopiedRows.Tables[0].Columns.Contains("WBS_ID"))
                    {
                        // If any row holds a positive WBS_ID, ITEM_ID is renamed TASK_ID unless a
                        // TASK_ID column already exists; otherwise it becomes IDOC_ID.
                        dr = oDsCopiedRows.Tables[0].Select("WBS_ID > 0");
                    }
                    if (dr != null)
                    {
                        if (dr.Length > 0)
                        {
                            if (!oDsCopiedRows.Tables[0].Columns.Contains("TASK_ID"))
                            {
                                if (oDsCopiedRows.Tables[0].Columns.Contains("ITEM_ID")) oDsCopiedRows.Tables[0].Columns["ITEM_ID"].ColumnName = "TASK_ID";
                            }
                        }
                        else
                        {
                            if (!oDsCopiedRows.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                if (oDsCopiedRows.Tables[0].Columns.Contains("ITEM_ID")) oDsCopiedRows.Tables[0].Columns["ITEM_ID"].ColumnName = "IDOC_ID";
                            }
                        }
                    }
                    else
                    {
                        // With no WBS_ID column no link was recorded, so ITEM_ID becomes IDOC_ID.
                        if (!oDsCopiedRows.Tables[0].Columns.Contains("IDOC_ID"))
                        {
                            if (oDsCopiedRows.Tables[0].Columns.Contains("ITEM_ID")) oDsCopiedRows.Tables[0].Columns["ITEM_ID"].ColumnName = "IDOC_ID";
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                // sEErr carries the message back to the caller and is left unchanged on success.
                sEErr = sErr;
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "GetTaskId", this.Name, "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Marks the selected tasks complete through WBSTools.Complete and refreshes the grid
        /// afterwards; an empty selection raises message M_17125.
        /// </summary>
        private void tsmCompleteTask_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView GridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
            DataSet ODsCompleteTask = new DataSet();
            WorkBreakdown.WBSTools OWBSTools = new WorkBreakdown.WBSTools(ref oTools);

            try
            {
                if (GridView.SelectedRowsCount == 0) throw new Exception(MsgManager.GetMessage("M_17125"));

                GetTaskId(ref ODsCompleteTask);
                if (ODsCompleteTask != null && ODsCompleteTask.Tables.Count > 0 && ODsCompleteTask.Tables[0].Rows.Count > 0)
                {

                    OWBSTools.Complete(ODsCompleteTask, ref sErr);
                    RefreshRightClick();
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                if (sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmDeleteTask_Click", this.Name, "Framework"); }
                catch { }
            }
        }
    }

}
