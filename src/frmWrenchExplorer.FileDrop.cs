/*
 * Handles drag-and-drop onto the explorer's object grid, plus a few grid context-menu actions and
 * removal of items from a personal folder. A drop goes to gcObjets_DragDrop, which first calls
 * GetDragItemType to sort the dropped data into a file list, a folder list, a single virtual file
 * written to the temp folder, or Outlook mails. It then sends one item to AddDocumentByDragAndDrop
 * and several to AddObjectsByDragAndDrop, which opens the bulk document form through
 * ShowMultpleDocumnetAddUI. The oDsMails field is filled by GetDragItemType for mail drops, read
 * by ShowMultpleDocumnetAddUI, and set to null in that method's finally block. The drop handler
 * also sets the iGeno_Key field before FetchGenealogyInfo2Search_New runs, so that order must
 * stay. RemovePFObject builds a table of the selected grid items and delinks them from the
 * selected folder in one call.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Registrator;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Accessibility;
using DevExpress.XtraTreeList.Blending;
using DevExpress.XtraTreeList.Html;
using DevExpress.XtraTreeList.Paint;
using DevExpress.XtraTreeList.Printing;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Filtering;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Frames;
using DevExpress.XtraTreeList.StyleFormatConditions;
using System.Collections.Generic;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Customization.Native;
using DevExpress.XtraLayout.Adapters;
using DevExpress.XtraNavBar;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.Layout;
using DevExpress.XtraGrid.GroupSummaryEditor;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.IO;
using WSecurity;
using Shared;
using de = Shared.Enumerators;
using dnt = Shared.NucleusEnumerators;
using WMsg;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.StyleFormatConditions;
using WBizLogics;
using DevExpress.XtraEditors.Repository;
using ctp = CustomProperties;
using CM = ChangeManagement;
using WrenchBlog;
using System.Windows.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using SpreadsheetGear;
using AstralScanAPI;
using Wrench_SAP_Link;
namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        #region Remove objects
        /// <summary>
        /// Delinks the selected grid rows from the folder selected in the tree. It collects one
        /// OBJECT_ID/OBJECT_NAME row per selected item and then makes a single
        /// Object_Link_Delink_To_SmartFolder call with the DELINK operation. It returns without
        /// action when no grid row is selected or when a system-folder criteria is active. Any
        /// exception is shown in a message box and the method ends normally.
        /// </summary>
        private void RemovePFObject(object sender, System.EventArgs e)
        {
            int iValue = 0;
            int iNodeFetchVal = -1;
            int iGKey, iRowID, iAttachmentID, iItemID = -1;
            string sErr = string.Empty;
            string[] sDocNo = new string[500];
            string[] sDocNoArr = new string[1];
            string[] sRefDocNo = new string[1];
            DevExpress.XtraGrid.Views.Grid.GridView oGVExplorer = null;
            System.Data.DataSet oDs = null;
            System.Data.DataRow oDr = null;
            EventArgs oEvent = new System.EventArgs();
            System.Collections.ArrayList sArrList = new System.Collections.ArrayList(0);
            bool bIsObjRefAdded = false;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);

            try
            {

                // The GENO_KEY of the first selected tree node identifies the folder to unlink
                // from. TryParse leaves 0 when the value is not numeric.
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iGKey);
                oGVExplorer = (gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
                // An empty grid selection ends the method here, before the system-folder check
                // runs.
                if (oGVExplorer.SelectedRowsCount == 0)
                    return;
                int iBulkRecords = oGVExplorer.SelectedRowsCount;
                sDocNo = new string[iBulkRecords];
                iBulkRecords = -1;
                // GetSelectedRows returns grid row handles. Each handle is turned into its DataRow
                // inside the loop.
                int[] selectedRowIndex = oGVExplorer.GetSelectedRows();
                // The in-memory table is the batch handed to the delink call. OBJECT_ID is an int
                // and OBJECT_NAME is free text.
                DataTable oDt = new DataTable();
                oDt.Columns.Add("OBJECT_ID", typeof(int));
                oDt.Columns.Add("OBJECT_NAME", typeof(string));
                DataRow _Dr = null;
                int _Count = 0;
                int _Categroy = 0;
                // A positive iLastCriteriaID stops the method before any row is collected, so
                // nothing is delinked from that view.
                if (iLastCriteriaID > 0)
                {
                    System.Windows.Forms.MessageBox.Show("You cannot add or remove items from System Folders.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                for (int i = 0; i < oGVExplorer.SelectedRowsCount; i++)
                {
                    iBulkRecords = -1;
                    int.TryParse(selectedRowIndex[i].ToString(), out iRowID);
                    // GetDataRow can return null for a handle that has no data row, such as a
                    // group row. Those handles are skipped.
                    oDr = oGVExplorer.GetDataRow(iRowID);
                    if (oDr != null)
                    {
                        int.TryParse(oDr["ADDED_BY_USER"].ToString(), out iValue);
                        if (iValue != 1)
                            _Count++;
                        // The sub-category of the selected tree node decides which column holds
                        // the item's ID. When the node or its sub-category is missing, ITEM_ID is
                        // used.
                        if (xtlExplorer != null && xtlExplorer.Selection[0] != null && xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"] != null)
                        {
                            int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out _Categroy);
                            switch (_Categroy)
                            {
                                // For the four MASTERS categories the ID comes from
                                // ATTACHMENT_IDOC_ID. Every other category, named or default,
                                // reads ITEM_ID. TryParse stores 0 when the cell is empty.
                                case (int)de.ObjectLinkHistory.MASTERS_BOM:
                                case (int)de.ObjectLinkHistory.MASTERS_MATERIAL:
                                case (int)de.ObjectLinkHistory.MASTERS_SERVICES:
                                case (int)de.ObjectLinkHistory.MASTERS_SITES:
                                    {
                                        int.TryParse(oDr["ATTACHMENT_IDOC_ID"].ToString(), out iItemID);
                                        break;
                                    }
                                case (int)de.ObjectLinkHistory.RM_Resource:
                                case (int)de.ObjectLinkHistory.RM_Customer:
                                case (int)de.ObjectLinkHistory.RM_Vendor:
                                case (int)de.ObjectLinkHistory.RM_User:
                                    {
                                        int.TryParse(oDr["ITEM_ID"].ToString(), out iItemID);
                                        break;
                                    }
                                default:
                                    {
                                        int.TryParse(oDr["ITEM_ID"].ToString(), out iItemID);
                                        break;
                                    }
                            }
                        }
                        else
                            int.TryParse(oDr["ITEM_ID"].ToString(), out iItemID);
                        _Dr = oDt.NewRow();
                        _Dr["OBJECT_ID"] = iItemID;
                        // OBJECT_NAME is filled only when the grid's source has an ITEM_NO column.
                        // Otherwise it stays DBNull in the batch row.
                        if (oDr.Table.Columns.Contains("ITEM_NO"))
                            _Dr["OBJECT_NAME"] = oDr["ITEM_NO"].ToString();
                        oDt.Rows.Add(_Dr);
                    }
                }

                int iObjects = 0;
                // Category and sub-category are re-read from the tree node after the loop. A
                // sub-category below 1, for example 0 from an empty cell, is normalised to -1.
                int.TryParse(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString().Trim(), out iObjects);
                int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out _Categroy);
                if (_Categroy < 1)
                {
                    _Categroy = -1;
                }
                // The delink service is called only when at least one selected handle produced a
                // row. Its error text comes back through sErr.
                if (oDt.Rows.Count > 0)
                {
                    Utilities.DocumentTools _DocTools = new Utilities.DocumentTools(ref oTools);
                    _DocTools.Object_Link_Delink_To_SmartFolder(iGKey,oDt,(int)Shared.PFObjects.DELINK, ref sErr, true,true);

                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {
                // The finally block drops the references to the local arrays and datasets whether
                // or not the delink succeeded.
                sDocNo = null;
                sDocNoArr = null;
                sRefDocNo = null;
                oGVExplorer = null;
                oDs = null;
                oDr = null;
                oEvent = null;
                sArrList = null;
            }
        }
        #endregion
        #region Methods added for Multiple Documents Add

        #region Multiple File Upload
        /// <summary>
        /// Reloads the page details when the planning-template checkbox changes. Any exception from
        /// the reload is swallowed, so the checkbox still toggles.
        /// </summary>
        private void chkIncludePlanningTemplate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FetchPageDetails();
            }
            catch { }
        }

        /// <summary>
        /// Prepares and shows the non-modal bulk document form for the level iGeno_Key with the
        /// dropped items sFiles. It returns 1 once the form is shown and -1 on error or a cancelled
        /// mail prompt. For mail choices 3 and 4 it returns whatever
        /// AddMailAttachmentAsSeperateDocs returns. The finally block always clears oDsMails and
        /// bIsFromPersonalFolder. The status message and cursor reset after it run only on the
        /// paths that reach the end of the method.
        /// </summary>
        private int ShowMultpleDocumnetAddUI(int iGeno_Key, string[] sFiles, de.AddFileType eAddFileType)
        {
            string[] ssql = new string[1];
            System.Data.DataSet ods = new System.Data.DataSet();
            string serr = string.Empty;
            System.Data.DataSet oDSDetails = new System.Data.DataSet();
            oTools.Msg("Initialising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string StrGeneaString = string.Empty;
            string ExplorerExternalRevNo = string.Empty;
            int iExIntRevNo = 0;
            int iExRevID = 0;
            int iExGeno_Correspondence = 0;
            string iExWorkFlowTeamName = string.Empty;
            int iExADDASRELEASED = 0;
            int iEXWFId = 0;
            int iEXSWork = 0;
            int iMailDir = 0;
            int iRetVal = -1;
            bool bChkBoxVal = false;
            int iDragDropOption = 2;
            string sConfigMailChoice = string.Empty;
            try
            {
                // One query reads the level's genealogy string, revision series, internal and
                // external revision numbers, correspondence flags, workflow start flag and
                // workflow team. The LEFT JOINs keep the row even when the level has no revision
                // series or team.
                ssql[0] = @"*,SELECT TOP 1 GENEALOGY_STRING,GY.GENO_KEY,DLD.REVISION_SERIES_ID,RSDM.INTERNAL_REV_NO,RSDM.EXTERNAL_REV_NO  
            ,DLD.GENO_CORRES,DLD.ADD_AS_RELEASED,DLD.CORRESPONDENCE_TYPE,DLD.START_WORKFLOW,DLD.ADD_AS_RELEASED,WF_TEAM_NAME,WM.WF_TEAM_ID FROM GENEALOGY GY 
            INNER JOIN DP_LEVEL_DOC DLD ON DLD.GENO_KEY = GY.GENO_KEY 
            LEFT JOIN REV_SERIES_DTL_MSTR RSDM ON RSDM.REV_SERIES_ID = DLD.REVISION_SERIES_ID 
            LEFT JOIN  WF_TEAM_MST WM ON WM.WF_TEAM_ID=DLD.WORK_FLOW_TEAM_ID
            WHERE GY.GENO_KEY =" + iGeno_Key;
                iRet = oTools.GetData(oTools.Native, ssql, ref ods, ref serr);
                // If the query fails or returns no row, the defaults stay in place: 0 for the
                // numbers and empty strings for the texts. These defaults are passed to the form
                // unchanged.
                if (iRet != -1)
                {
                    if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(ods.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iExRevID);
                        int.TryParse(ods.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iExIntRevNo);
                        // The text fields are copied only when non-empty. A DBNull cell gives an
                        // empty ToString and leaves the default.
                        if (ods.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                        {
                            ExplorerExternalRevNo = ods.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                        }
                        if (ods.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString() != string.Empty)
                        {
                            StrGeneaString = ods.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                        }
                        int.TryParse(ods.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iExGeno_Correspondence);
                        int.TryParse(ods.Tables[0].Rows[0]["ADD_AS_RELEASED"].ToString(), out iExADDASRELEASED);
                        int.TryParse(ods.Tables[0].Rows[0]["START_WORKFLOW"].ToString(), out iEXWFId);
                        int.TryParse(ods.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString(), out iMailDir);
                        if (ods.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
                        {
                            iExWorkFlowTeamName = ods.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                        }
                        int.TryParse(ods.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iEXSWork);
                    }
                }
                System.Data.DataSet dsGLevelLocks = new System.Data.DataSet();
                var GLevelLocks = new List<string>();
                bool bMulDocValid = true;

                #region New multiple UI call
                // The bulk form is kept in a field and reused. A new instance is created only when
                // none exists yet or the previous one was closed and disposed.
                if (oAddMultipleDocument == null)
                {
                    oAddMultipleDocument = new Document.frmBulkDocumentHandling(ref oTools);
                }
                else if (oAddMultipleDocument.IsDisposed)
                {
                    oAddMultipleDocument = new Document.frmBulkDocumentHandling(ref oTools);
                }
                // oDsMails is filled only by a mail drop in GetDragItemType. For a file or folder
                // drop it is null and the form is flagged IsFromOutLook = true.
                if (oDsMails != null)
                {
                    if (oDsMails.Tables.Count > 0)
                    {
                        if (oDsMails.Tables["Attachments"].Rows.Count > 0)
                        {
                            if (oCsecurity == null)
                                oCsecurity = new CSecurity(ref oTools);
                            bChkBoxVal = false;
                            // bChkBoxVal records whether the user has attachment access on this
                            // level. Without it, the attachment table is stripped before the mails
                            // reach the form.
                            bChkBoxVal = oCsecurity.SM_CheckSecurity((dnt.Nucleus_Objects)dnt.Nucleus_Objects.GENEALOGY, iGeno_Key, oTools.LoginName, CSecurity.SecurityAccess.ATTACHMENTACCESS, ref sErr);

                            // PROMPT_MAIL_CHOICE from CONFIG_DOC decides whether the user is asked
                            // how to add the mails. Only the exact trimmed value "1" shows the
                            // prompt.
                            oTools.GetFieldValue("PROMPT_MAIL_CHOICE", "CONFIG_DOC", "", ref sConfigMailChoice, ref sErr);

                            if (sConfigMailChoice.Trim().Equals("1"))
                            {
                                Document.frmPromptMailChoice oPromptMail = new Document.frmPromptMailChoice(ref this.oTools, bChkBoxVal);
                                oPromptMail.ShowDialog();
                                // iChoice is read before checking DialogResult, so iDragDropOption
                                // takes the dialog's value even when the user cancels. A cancel
                                // still returns -1 below.
                                iDragDropOption = oPromptMail.iChoice;
                                if (oPromptMail.DialogResult == DialogResult.OK)
                                {

                                    // Choices 3 and 4 bypass the bulk form. The attachments are
                                    // added straight away as separate documents, and the result is
                                    // returned from inside the try, so the finally block still
                                    // clears oDsMails.
                                    if (iDragDropOption == 3 || iDragDropOption == 4)
                                    {
                                        System.Data.DataSet _ResultDs = new System.Data.DataSet();
                                        Document.DocumentTools objDocTools = new Document.DocumentTools(ref this.oTools);
                                        iRet = objDocTools.AddMailAttachmentAsSeperateDocs(this, iGeno_Key, iDragDropOption, oDsMails, ref _ResultDs, WBizLogics.CEnum.MultipleDocumentAccessMode.ADD, ref sErr);
                                        return iRet;
                                    }
                                    else if (bChkBoxVal == false && (iDragDropOption == 2 || iDragDropOption == 1))
                                    {
                                        // The relation is removed first, then the constraints,
                                        // then the table. A DataSet will not remove a table that a
                                        // relation or constraint still depends on. The constraint
                                        // loop runs backwards so that removing one entry does not
                                        // shift the index of the next one.
                                        if (oDsMails.Relations.Count > 0 && oDsMails.Relations.Contains("Relation_Attachments"))
                                            oDsMails.Relations.Remove("Relation_Attachments");

                                        for (int i = oDsMails.Tables["Attachments"].Constraints.Count - 1; i >= 0; i--)
                                        {
                                            oDsMails.Tables["Attachments"].Constraints.Remove(oDsMails.Tables["Attachments"].Constraints[i]);
                                        }
                                        oDsMails.Tables.Remove("Attachments");
                                    }
                                }
                                else
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                // Without the prompt, the attachments are dropped silently when
                                // the user lacks attachment access. They are kept otherwise.
                                if (bChkBoxVal == false)
                                {
                                    if (oDsMails.Relations.Count > 0 && oDsMails.Relations.Contains("Relation_Attachments"))
                                        oDsMails.Relations.Remove("Relation_Attachments");

                                    for (int i = oDsMails.Tables["Attachments"].Constraints.Count - 1; i >= 0; i--)
                                    {
                                        oDsMails.Tables["Attachments"].Constraints.Remove(oDsMails.Tables["Attachments"].Constraints[i]);
                                    }
                                    oDsMails.Tables.Remove("Attachments");
                                }
                            }
                        }

                        // The form receives the mail dataset, with or without its Attachments
                        // table, and IsFromOutLook = false. This flag is set only on this branch;
                        // the other branches set it to true.
                        oAddMultipleDocument.OutlookMailData = oDsMails;
                        oAddMultipleDocument.IsFromOutLook = false;
                    }
                    else
                    {
                        oAddMultipleDocument.IsFromOutLook = true;
                    }
                }
                else
                {
                    oAddMultipleDocument.IsFromOutLook = true;
                }

                // When the selected node is a folder, the form's FolderID first gets the node's
                // GENO_KEY. The block below then replaces it with iFolderID.
                if ((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"] == Shared.Enumerators.Objects.Object_Folder)
                    oAddMultipleDocument.FolderID = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());

                if ((Shared.Enumerators.Objects)Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (Shared.Enumerators.Objects)Shared.Enumerators.Objects.Object_Folder)
                {
                    // In folder mode the level key is reset to 0 before
                    // FetchGenealogyInfo2Search_New runs. Prepare_PFPropertiesToInherit_New then
                    // writes a level key back into iGeno_Key by reference, together with the
                    // folder properties that new documents inherit.
                    bIsFromPersonalFolder = true;
                    iGeno_Key = 0;
                    FetchGenealogyInfo2Search_New();
                    int iNodeFetchVal = -1;
                    int iTemp = -1;
                    string sTemp = string.Empty;
                    if (iFolderID > 0)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode oFolderNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iFolderID);
                        if (oFolderNode != null)
                        {
                            // The folder's IMAGE_INDEX minus one is passed as the fetch value. For
                            // example, an image index of 3 gives 2. It stays -1 when iFolderID is
                            // not positive or the node is not found.
                            int.TryParse(oFolderNode["IMAGE_INDEX"].ToString().Trim(), out iNodeFetchVal);
                            iNodeFetchVal--;
                        }
                    }
                    oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderID, iNodeFetchVal, ref oDsPFProperties2Inherit,
                                        ref iGeno_Key, ref iTemp, ref sTemp);

                    oAddMultipleDocument.FolderID = iFolderID;
                    oAddMultipleDocument.PFProps2Inherit = oDsPFProperties2Inherit;
                }
                oAddMultipleDocument.AccessMode = WBizLogics.CEnum.MultipleDocumentAccessMode.ADD;
                oAddMultipleDocument.WindowState = FormWindowState.Normal;
                oAddMultipleDocument.sGenealogyString = StrGeneaString;
                // A negative level key is clamped to 0, so a -1 from the folder path reaches the
                // form as 0.
                oAddMultipleDocument.iExGenoKey = iGeno_Key < 0 ? 0 : iGeno_Key;
                oAddMultipleDocument.iExInternalrevNo = iExIntRevNo;
                oAddMultipleDocument.iExRevId = iExRevID;
                oAddMultipleDocument.sExplExternalRevNo = ExplorerExternalRevNo;
                oAddMultipleDocument.iExGeno_Type = iExGeno_Correspondence;
                oAddMultipleDocument.iExAddasReleased = iExADDASRELEASED;
                oAddMultipleDocument.iExStartWorkFlow = iEXWFId;
                oAddMultipleDocument.sExWorkflowname = iExWorkFlowTeamName;
                oAddMultipleDocument.iExWorkflowid = iEXSWork;
                oAddMultipleDocument.iExMailDirection = iMailDir;
                bool BLoad = true;
                // UIOperations.Load gets the form's title and instance before the form is parented
                // and shown. BLoad is passed by reference.
                UIOperations.Load(oAddMultipleDocument.Text, oAddMultipleDocument, ref BLoad);
                oAddMultipleDocument.MdiParent = this.MdiParent;
                // The form is shown non-modally, TopMost, under the same MDI parent as the
                // explorer. This method therefore returns 1 before the user finishes adding
                // documents.
                oAddMultipleDocument.TopMost = true;
                oAddMultipleDocument.SFiles = sFiles;
                oAddMultipleDocument.EAddFileType = eAddFileType;
                oAddMultipleDocument.StartPosition = FormStartPosition.CenterScreen;
                // The mail-handling choice goes to the form. It stays at the default of 2 unless
                // the mail prompt set it.
                oAddMultipleDocument.DragDropOption = iDragDropOption;
                oAddMultipleDocument.Show();
                oAddMultipleDocument.BringToFront();
                iRetVal = 1;
                #endregion
            }
            catch (Exception e)
            {
                iRetVal = -1;
                System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                oDsMails = null;
                bIsFromPersonalFolder = false;
            }
            oTools.Msg();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return iRetVal;
        }

        #endregion
        /// <summary>
        /// Sorts the dragged data into an AddFileType and fills sDragItems and iDragItemCount by
        /// reference. It returns false to reject the drop: on mixed files and folders, on a virtual
        /// file name that leaves the temp folder, or on any exception. When no branch decides, it
        /// falls through to return true with eAddFileType left as the caller passed it.
        /// </summary>
        private bool GetDragItemType(object sender, DragEventArgs e, ref Shared.Enumerators.AddFileType eAddFileType, ref string[] sDragItems, ref int iDragItemCount)
        {
            bool bFileDrag = false;
            bool bDirDrag = false;
            string sTempFolderPath = string.Empty;
            string sPath = string.Empty;
            string sArchiveFolder = string.Empty;
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] sFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                    if (sFiles != null && sFiles.Length != 0)
                    {
                        sDragItems = sFiles;
                        iDragItemCount = sFiles.Length;

                        // Each path is checked with Directory.Exists before File.Exists, so a
                        // directory is never counted as a file. A path that matches neither clears
                        // both flags, and any later path can set them again. For example, the
                        // sequence folder, missing path, file ends up as FILE only.
                        foreach (string sFilePath in sFiles)
                        {
                            //the below logic is applied as if underlaying file name is invalid it wont be able to analyse whether it is drag dorp file or zip file
                            //for eg file name x:\temp\WrenchFiles\177998\20080314102242437.zip\#20080309.doc  ->invalid file name
                            //              x:\temp\WrenchFiles\177998\20080314102242437.zip               ->valid file name
                            //so first it goes to if block and if it is invalid then it goes to else so it wont hamper an existing code
                            try
                            {
                                if (System.IO.Directory.Exists(sFilePath))
                                {
                                    bDirDrag = true;
                                    continue;
                                }
                                else if (System.IO.File.Exists(sFilePath))
                                {
                                    bFileDrag = true;
                                    continue;
                                }
                                else
                                {
                                    bDirDrag = false;
                                    bFileDrag = false;
                                }
                            }
                            catch
                            {
                                // An exception while probing a path clears both flags and stops
                                // the scan. The method then reaches the final return true without
                                // setting eAddFileType.
                                bDirDrag = false;
                                bFileDrag = false;
                                break;
                            }
                        }

                        // A drop that contains both folders and files shows message M_4926 and is
                        // refused.
                        if (bDirDrag & bFileDrag)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4926"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return false;
                        }
                        else if (bDirDrag)
                        {
                            eAddFileType = de.AddFileType.FOLDER;
                            return true;
                        }
                        else if (bFileDrag)
                        {
                            eAddFileType = de.AddFileType.FILE;
                            return true;
                        }
                    }

                }
                else
                {
                    // This branch handles a drop that is not a plain file list. Without the
                    // RenPrivateMessages format, the data is treated as one virtual file described
                    // by FileGroupDescriptor, with its bytes in FileContents.
                    if (!e.Data.GetDataPresent("RenPrivateMessages"))
                    {
                        System.IO.Stream strm = (System.IO.Stream)e.Data.GetData("FileGroupDescriptor");

                        byte[] data = new byte[512];
                        // Only the first 512 bytes of the descriptor are read. This is enough for
                        // the first entry's name, which starts at byte 76.
                        strm.Read(data, 0, 512);

                        // Bytes 76(Or 4Ch) to 331(and so on...) is the file name of the first attachment in the stream
                        // Each file name looks something like this PICTO_B.ZIP#20070316182039931.zip
                        // When asking for a file named usually the display is 8.3 format
                        // We need to convert it into actual name by looking into the stream
                        // For eg PICTO_B.ZIP will change to PICTO_B123456;
                        System.Text.StringBuilder fileName = new System.Text.StringBuilder("");
                        // Bytes are copied one at a time as characters until the first zero byte.
                        // This gives the name of the first described file only.
                        for (int i = 76; data[i] != 0; i++)
                            fileName.Append(Convert.ToChar(data[i]));

                        strm.Close();

                        // The file is written into the user's temp folder under the dragged name.
                        string sDataCopyPath = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath());
                        sPath = System.IO.Path.GetFullPath(sDataCopyPath + fileName.ToString());
                        // The combined path is normalised and must stay inside the temp folder.
                        // For example, a name of "..\x.txt" resolves outside it, and an empty name
                        // gives the temp folder itself; both are rejected with false.
                        if (!sPath.StartsWith(sDataCopyPath, StringComparison.OrdinalIgnoreCase) || sPath.Length == sDataCopyPath.Length)
                            return false;
                        sTempFolderPath = fileName.ToString();

                        // FileContents is read in full into a byte array and written with
                        // FileMode.Create, so an existing temp file of the same name is
                        // overwritten.
                        System.IO.MemoryStream m = (System.IO.MemoryStream)e.Data.GetData("FileContents", true);
                        byte[] content = new byte[m.Length];
                        m.Position = 0;
                        m.Read(content, 0, (int)m.Length);

                        System.IO.FileStream fileStream = new System.IO.FileStream(sPath, System.IO.FileMode.Create);
                        fileStream.Write(content, 0, content.Length);
                        fileStream.Close();

                        // The saved temp file becomes the single drag item. The caller then treats
                        // it like one dropped file.
                        eAddFileType = de.AddFileType.FILE;
                        iDragItemCount = 1;
                        string[] sFiles = new string[1];

                        sFiles[0] = sPath;
                        sDragItems = sFiles;

                        return true;
                    }
                    else
                    {
                        #region Added for drag&drop

                        // In the RenPrivateMessages case the level's GENO_CORRES is looked up.
                        // ISNULL turns a missing value into 0, and 0 is also kept when the query
                        // fails.
                        int iCorresModeId = 0;
                        System.Data.DataSet oDsgeno_corres = null;
                        string sErr = null;

                        int iRegExplorInt = System.Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                        string[] ssql = new string[1];
                        // The correspondence mode is read for the selected level, iRegExplorInt.
                        ssql[0] = "*,SELECT ISNULL(GENO_CORRES,0) GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iRegExplorInt;
                        iRet = oTools.GetData(oTools.Native, ssql, ref oDsgeno_corres, ref sErr);
                        if (iRet != -1)
                        {
                            if (oDsgeno_corres != null && oDsgeno_corres.Tables.Count > 0 && oDsgeno_corres.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsgeno_corres.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iCorresModeId);
                            }
                        }
                        //if true then outlook attachment is dragged into explorer
                        if (e.Data.GetDataPresent("FileGroupDescriptor"))
                        {
                            // A correspondence mode of 1 treats the selected mails as
                            // MAIL_AS_ATTACHMENT. Any other value, including 0, uses
                            // MAIL_AS_SEPARATE_DOCS. Both branches list the mail subjects as the
                            // drag items.
                            if (iCorresModeId == 1)
                            {
                                AppLink.WrenchOutlookLink outLookLink1 = new AppLink.WrenchOutlookLink();
                                string sErrorMsg = string.Empty;
                                // The mail dataset is stored in the oDsMails field.
                                // ShowMultpleDocumnetAddUI reads it later and clears it, so the
                                // two methods must run in that order for the same drop.
                                oDsMails = outLookLink1.Get_SelectedMails(0, AppLink.WrenchOutlookLink.SaveAsType.OUTLOOKMSG, 1, ref sErrorMsg);
                                int iMailsCount = oDsMails.Tables["MailDetails"].Rows.Count;
                                string[] sSubject = new string[iMailsCount];
                                for (int i = 0; i < iMailsCount; i++)
                                {
                                    sSubject[i] = oDsMails.Tables["MailDetails"].Rows[i]["Subject"].ToString();
                                }
                                sDragItems = sSubject;
                                iDragItemCount = sSubject.Length;
                                eAddFileType = de.AddFileType.MAIL_AS_ATTACHMENT;
                                return true;
                            }
                            else
                            {
                                AppLink.WrenchOutlookLink outLookLink1 = new AppLink.WrenchOutlookLink();
                                string sErrorMsg = string.Empty;
                                oDsMails = outLookLink1.Get_SelectedMails(0, AppLink.WrenchOutlookLink.SaveAsType.OUTLOOKMSG, 1, ref sErrorMsg);

                                int iMailsCount = oDsMails.Tables["MailDetails"].Rows.Count;
                                string[] sSubject = new string[iMailsCount];
                                for (int i = 0; i < iMailsCount; i++)
                                {
                                    sSubject[i] = oDsMails.Tables["MailDetails"].Rows[i]["Subject"].ToString();
                                }
                                sDragItems = sSubject;
                                iDragItemCount = sSubject.Length;
                                eAddFileType = de.AddFileType.MAIL_AS_SEPARATE_DOCS;
                                return true;
                            }
                        }

                        #endregion Added for drag&drop
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles drops of more than one item by opening the bulk document form for the selected
        /// tree node. It returns 1 when oTools.DOC_OPERATION reads "SUCCESS" and 0 otherwise, or on
        /// any exception. The incoming iLevelNumber value is overwritten and never read. A failed
        /// ADD security check returns 0 before the form opens.
        /// </summary>
        private int AddObjectsByDragAndDrop(int iLevelNumber, de.Objects oObjects, string[] sDragItems, ref string rsErr, System.Data.DataTable oDtDocDesc, Shared.Enumerators.AddFileType eAddFileType)
        {
            string[] ssql = new string[1];
            string sWFMessage = string.Empty;
            System.Data.DataSet oDSinfo = new System.Data.DataSet();
            int iOutResponse = -1;
            try
            {
                switch (oObjects)
                {
                    case de.Objects.Object_Document:
                        int iGenoKey = -1;
                        // FetchGenealogyInfo2Search_New runs before iGeno_Key is read, so the
                        // security check uses the key it leaves in that field.
                        FetchGenealogyInfo2Search_New();
                        iGenoKey = iGeno_Key;
                        CSecurity oCSecurity = new CSecurity(ref oTools);
                        // The ADD permission is checked on the genealogy level. When it is
                        // refused, sErr holds the reason shown to the user.
                        bool bIsValid = oCSecurity.SM_CheckGenealogySecurity(default(dnt.Nucleus_Objects), iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.ADD, ref sErr);
                        if (!bIsValid)
                        {
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return 0;
                        }
                        ssql[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + xtlExplorer.Selection[0]["GENO_KEY"].ToString();
                        iRet = oTools.GetData(oTools.Native, ssql, ref oDSinfo, ref rsErr);
                        // The form is opened for the GENO_KEY of the selected tree node. A return
                        // value of 1 means it was shown, and the explorer then navigates and
                        // reloads the page.
                        iOutResponse = ShowMultpleDocumnetAddUI(Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), sDragItems, eAddFileType);

                        if (iOutResponse == 1)
                        {
                            GotoFolder();
                            FetchPageDetails();
                        }
                        break;

                    // For a folder there is no security check or navigation. Only the page is
                    // reloaded after the form is shown.
                    case de.Objects.Object_Folder:
                        iOutResponse = ShowMultpleDocumnetAddUI(Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), sDragItems, eAddFileType);
                        if (iOutResponse == 1)
                        {
                            FetchPageDetails();
                        }
                        break;
                }
                // The result depends on DOC_OPERATION and not on the switch. An object type that
                // matches neither case still returns 1 if that flag already reads "SUCCESS".
                if (oTools.DOC_OPERATION == "SUCCESS")
                    iLevelNumber = 1;
                else
                    iLevelNumber = 0;
            }
            catch
            {
                iLevelNumber = 0;
            }
            return iLevelNumber;
        }

        /// <summary>
        /// Append zip extension to each path of the final array which is gone for arranging as tree.
        /// </summary>
        /// <param name="sArray">Final Set of tree path</param>
        private void AppendZIPExtension(ref string[] sArray)
        {
            // Appends ".zip" to every entry in place. For example, "D:\Specs" becomes
            // "D:\Specs.zip". An exception, such as a null array, is shown in a message box and
            // leaves the array as it is.
            try
            {
                for (int i = 0; i < sArray.Length; i++)
                {
                    sArray[i] += ".zip";
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs the drop itself. It classifies the data, refuses recycle-bin targets and document
        /// levels that have child levels, navigates to the level, then adds one item through
        /// AddDocumentByDragAndDrop or several through AddObjectsByDragAndDrop. A processing window
        /// is shown during the add and is closed on both the normal and the exception path.
        /// </summary>
        private void gcObjets_DragDrop(object sender, DragEventArgs e)
        {
            Shared.Enumerators.AddFileType eAddFileType = Shared.Enumerators.AddFileType.FILE;
            DevExpress.XtraGrid.Views.Grid.GridView oGVExplorer = (gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
            int iGenoKey = -1;
            int iDragItemCount = 0;
            bool bRtnStatus = false;
            string[] sDragItems = null;
            int iCnt = 0; //for finding maximum levels
            #region Added for Bucket
            Document.frmProcessing oForm = new Document.frmProcessing();
            #endregion
            try
            {
                bRtnStatus = this.GetDragItemType(sender, e, ref eAddFileType, ref sDragItems, ref iDragItemCount);
                if (bRtnStatus)
                {
                    // The iGeno_Key field is set from the tree selection before
                    // FetchGenealogyInfo2Search_New runs. After that call, the field is copied to
                    // iGenoKey for the rest of the method.
                    int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iGeno_Key);
                    if (iGeno_Key > 0 && IsRecycleBinType(iGeno_Key))
                    {
                        return;
                    }
                    FetchGenealogyInfo2Search_New();
                    iGenoKey = iGeno_Key;

                    de.Objects oObjects = ((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]);

                    // When the grid has rows and the target is not a folder, the level must have
                    // no child levels. A LEVELCOUNT of exactly "0" sets iCnt to -999, which lets
                    // the drop go ahead. Any other count shows message M_817 and stops.
                    if (gcObjets.FocusedView.RowCount > 0 && oObjects != de.Objects.Object_Folder)
                    {
                        string[] _sSql = new string[1];
                        _sSql[0] = "*,SELECT COUNT(1) LEVELCOUNT FROM GENEALOGY WHERE PARENT_GENO_KEY = " + iGenoKey;
                        System.Data.DataSet _oDs = null;
                        oTools.GetData(oTools.Native, _sSql, ref _oDs, ref sErr);
                        if (_oDs != null && _oDs.Tables.Count > 0 && _oDs.Tables[0].Rows.Count > 0)
                        {
                            if (_oDs.Tables[0].Rows[0]["LEVELCOUNT"].ToString().Equals("0"))
                                iCnt = -999;
                        }
                        _oDs = null;
                        if (iCnt == -1)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_818"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }
                        else if (iCnt != -999)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_817"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    if (xtlExplorer.Selection.Count == 0 && xtlExplorer.Selection[0] == null)
                        return;

                    int iLEV_NO = -1;
                    sErr = string.Empty;
                    // The selected node's LEVEL_NUMBER is passed on to the add methods.
                    // Convert.ToInt32 throws on a non-numeric value, which is caught below.
                    iLEV_NO = System.Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);

                    // A new document-details table is created for every drop, so nothing is
                    // carried over from an earlier drop.
                    oDtDocDetails = new System.Data.DataTable();
                    // Only a positive level key leads to navigation and adding. With a key of 0 or
                    // less the drop is accepted but nothing is added.
                    if (iGenoKey > 0)
                    {
                        GotoFolder(iGenoKey);
                        #region Added for Bucket
                        oForm.Show(this);
                        oForm.BringToFront();
                        oForm.Refresh();
                        #endregion

                        // A single item sets the filePath field, except for a mail-as-attachment
                        // drop, whose items are subjects rather than paths. A count of 0 takes
                        // neither branch.
                        if (iDragItemCount == 1)
                        {
                            if (eAddFileType != Shared.Enumerators.AddFileType.MAIL_AS_ATTACHMENT && sDragItems != null && sDragItems.Length != 0)
                            {
                                filePath = sDragItems[0];
                            }
                            AddDocumentByDragAndDrop(iLEV_NO, oObjects, ref sErr, oDtDocDetails, eAddFileType);
                        }
                        else if (iDragItemCount > 1)
                        {
                            // Several dropped folders are passed on with ".zip" appended to each
                            // path before the bulk add.
                            if (eAddFileType == Shared.Enumerators.AddFileType.FOLDER)
                            {
                                AppendZIPExtension(ref sDragItems);
                            }
                            AddObjectsByDragAndDrop(iLEV_NO, oObjects, sDragItems, ref sErr, oDtDocDetails, eAddFileType);
                        }

                        #region Added for Bucket
                        oForm.Close();
                        #endregion
                    }
                }
            }
            catch (Exception exp)
            {

                #region Added for Bucket
                oForm.Close();
                #endregion
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Shows the copy cursor only when HandleDragAndDrop accepts the data, and no cursor
        /// otherwise. An exception leaves the effect as it was.
        /// </summary>
        private void gcObjets_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (HandleDragAndDrop(e))
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch (Exception) { }

        }
        #endregion
        /// <summary>
        /// Opens the report for the first selected grid row according to its OBJECT type:
        /// transmittals and submittals each get their own report. Other types do nothing. With no
        /// selection, message M_2766 is shown.
        /// </summary>
        private void tsmOpenReport_Click(object sender, System.EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView _oGrdViewTree = (gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
            DataRow oDr = null;
            int _Object = -1;
            int iItemID = -1;
            try
            {
                if (_oGrdViewTree.SelectedRowsCount > 0)
                {
                    oDr = _oGrdViewTree.GetDataRow(_oGrdViewTree.GetSelectedRows()[0]);
                    // OBJECT and ITEM_ID are converted with Convert.ToInt32. An empty cell throws
                    // a FormatException, which is shown by the catch below.
                    _Object = Convert.ToInt32(oDr["OBJECT"].ToString());
                    iItemID = Convert.ToInt32(oDr["ITEM_ID"].ToString());
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2766"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (_Object == (int)de.Objects.TRANSMITTAL)
                    OpenTransmittalReport(iItemID);
                else if (_Object == (int)de.Objects.SUBMITTAL)
                    OpenSubmittalReport(iItemID);
            }
            catch (Exception exp)
            { MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
        /// <summary>
        /// Passes the first selected row's ITEM_ID to ReportOpenWith. The method returns silently
        /// when nothing is selected or the row handle has no data row.
        /// </summary>
        private void tsmOpenWithReport_Click(object sender, System.EventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView _oGrdViewTree = (this.gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
                DataRow oDr = null;
                int? iItemID = -1;
                #region Select Validation
                if (_oGrdViewTree.SelectedRowsCount == 0)
                    return;

                oDr = _oGrdViewTree.GetDataRow(_oGrdViewTree.GetSelectedRows()[0]);
                if (oDr == null)
                    return;

                iItemID = Convert.ToInt32(oDr["ITEM_ID"].ToString());
                #endregion
                this.ReportOpenWith(iItemID);
            }
            catch (Exception exp)
            { MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        /// <summary>
        /// Passes the first selected row's ITEM_ID to ManageSingleView. The selection checks are
        /// the same as in tsmOpenWithReport_Click, and a conversion error is shown in a message
        /// box.
        /// </summary>
        private void tsmManage_Click(object sender, EventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView _oGrdViewTree = (this.gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
                DataRow oDr = null;
                int iItemID;
                #region Select Validation
                if (_oGrdViewTree.SelectedRowsCount == 0)
                    return;

                oDr = _oGrdViewTree.GetDataRow(_oGrdViewTree.GetSelectedRows()[0]);
                if (oDr == null)
                    return;

                iItemID = Convert.ToInt32(oDr["ITEM_ID"].ToString());
                #endregion
                ManageSingleView(iItemID);
            }
            catch (Exception exp)
            { MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
    }
}
