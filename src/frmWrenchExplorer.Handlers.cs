// frmWrenchExplorer's missing handlers: the menu items, toolbar buttons, navigation items and grid
// editors that its designer code wires and no piece holds. Each hands on to the piece (or the
// module) that does the work.
namespace WelleRa
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using Shared;
    using WMsg;

    public partial class frmWrenchExplorer
    {
        #region Helpers

        private DateTime dtLastLink = DateTime.MinValue;
        private int iLastLinkRow = int.MinValue;

        /// <summary>
        /// The selected grid rows (or the focused one).
        /// </summary>
        private List<DataRow> SelectedGridRows()
        {
            List<DataRow> lstRows = new List<DataRow>();
            GridView oView = gcObjets.DefaultView as GridView;
            if (oView == null)
            {
                return lstRows;
            }
            foreach (int iRow in oView.GetSelectedRows())
            {
                if (iRow >= 0 && oView.GetDataRow(iRow) != null)
                {
                    lstRows.Add(oView.GetDataRow(iRow));
                }
            }
            if (lstRows.Count == 0 && SelectedGridRow() != null)
            {
                lstRows.Add(SelectedGridRow());
            }
            return lstRows;
        }

        /// <summary>
        /// The ITEM_IDs of the selected document rows; a message and an empty list when none is selected.
        /// </summary>
        private List<int> SelectedDocIds()
        {
            List<int> lstDocIds = new List<int>();
            foreach (DataRow oDr in SelectedGridRows())
            {
                if (oTools.ConvertToInt(oDr["LEVEL_NUMBER"].ToString()) == -999)
                {
                    lstDocIds.Add(oTools.ConvertToInt(oDr["ITEM_ID"].ToString()));
                }
            }
            if (lstDocIds.Count == 0)
            {
                MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return lstDocIds;
        }

        /// <summary>
        /// The focused personal folder's id (or -1, with a message, when the node is no personal folder).
        /// </summary>
        private int FocusedFolderId()
        {
            if (NodeInt("IS_P_FOLDER_ITEM") == 1)
            {
                return NodeInt("GENO_KEY");
            }
            MessageBox.Show(MsgManager.GetMessage("M_8119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return -1;
        }

        /// <summary>
        /// True once per click of a grid link, when its action runs (the editor raises click, link and button events for one click).
        /// </summary>
        private bool IsNewGridLink()
        {
            int iRow = gvObjects.FocusedRowHandle;
            if (iRow == iLastLinkRow && (DateTime.Now - dtLastLink).TotalMilliseconds < 700)
            {
                return false;
            }
            iLastLinkRow = iRow;
            dtLastLink = DateTime.Now;
            return true;
        }

        /// <summary>
        /// Asks for a text with the program's input box; null when the user gave none.
        /// </summary>
        private string AskText(string sCaption, string sPrompt)
        {
            Utilities.frmInputBox objInput = new Utilities.frmInputBox(ref oTools, true);
            objInput.lblPrompt.Text = sPrompt;
            objInput.Text = sCaption;
            objInput.StartPosition = FormStartPosition.CenterScreen;
            objInput.ShowDialog();
            string sText = (string)objInput.PropInputText;
            return string.IsNullOrEmpty(sText) || sText.Trim().Length == 0 ? null : sText.Trim();
        }

        #endregion

        #region New items

        private void newEnquiryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            navNewProject_LinkClicked(sender, null);
        }

        private void newEnquiryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            nabiNewEnquiry_LinkClicked(sender, null);
        }

        private void smProject_Click(object sender, EventArgs e)
        {
            navNewProject_LinkClicked(sender, null);
        }

        private void smEnquiry_Click(object sender, EventArgs e)
        {
            nabiNewEnquiry_LinkClicked(sender, null);
        }

        private void tsmsbProject_Click(object sender, EventArgs e)
        {
            navNewProject_LinkClicked(sender, null);
        }

        private void tsmsbEnquiry_Click(object sender, EventArgs e)
        {
            nabiNewEnquiry_LinkClicked(sender, null);
        }

        private void tsmsbSingleDoc_Click(object sender, EventArgs e)
        {
            smSingleDocument_Click(sender, e);
        }

        private void tsmsbMultiDocs_Click(object sender, EventArgs e)
        {
            smMultipleDocument_Click(sender, e);
        }

        private void smStandard_Click(object sender, EventArgs e)
        {
            createStandardBOM();
        }

        private void smMeterial_Click(object sender, EventArgs e)
        {
            createMaterialBOM();
        }

        private void tsmiStdBOM_Click(object sender, EventArgs e)
        {
            createStandardBOM();
        }

        private void tsmiMaterialBOM_Click(object sender, EventArgs e)
        {
            createMaterialBOM();
        }

        private void tsmsbStandardBOM_Click(object sender, EventArgs e)
        {
            createStandardBOM();
        }

        private void tsmsbMaterialBOM_Click(object sender, EventArgs e)
        {
            createMaterialBOM();
        }

        /// <summary>
        /// The split button's own part opens its list of new items.
        /// </summary>
        private void tsmsbNewItems_Click(object sender, EventArgs e)
        {
            tsmsbNewItems.ShowDropDown();
        }

        /// <summary>
        /// Adds several documents to the focused level (the files the user picks).
        /// </summary>
        private void AddMultipleDocs()
        {
            if (xtlExplorer.Selection.Count == 0)
            {
                return;
            }
            AddMultipleDocumentFromDoc(NodeInt("GENO_KEY"));
        }

        /// <summary>
        /// Asks for the files and adds them to the focused level or personal folder through the
        /// multiple-document screen (AddObjectsByDragAndDrop: security check, then
        /// ShowMultpleDocumnetAddUI); the grid is refreshed there. iGenoKey is the focused level the callers read.
        /// </summary>
        private void AddMultipleDocumentFromDoc(int iGenoKey)
        {
            using (OpenFileDialog objOpenFileDialog = new OpenFileDialog())
            {
                objOpenFileDialog.Multiselect = true;
                objOpenFileDialog.Title = smMultipleDocument.Text;
                if (objOpenFileDialog.ShowDialog() != DialogResult.OK || objOpenFileDialog.FileNames.Length == 0)
                {
                    return;
                }
                Enumerators.Objects eTarget = NodeInt("IS_P_FOLDER_ITEM") == 1 ? Enumerators.Objects.Object_Folder : Enumerators.Objects.Object_Document;
                string sErrAdd = string.Empty;
                if (AddObjectsByDragAndDrop(NodeInt("LEVEL_NUMBER"), eTarget, objOpenFileDialog.FileNames, ref sErrAdd, null, Shared.Enumerators.AddFileType.Document) == 1)
                {
                    SaveUserCacheSettings(2);
                }
                else if (sErrAdd.Length > 0)
                {
                    MessageBox.Show(sErrAdd, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// A dropped file becomes a reference of the selected object (a link to an existing file of
        /// kind iObjectType); 1 when it was added, with the result in sErrOut.
        /// </summary>
        private int AddReference(int iObjectType, string sFilePath, out string sErrOut)
        {
            sErrOut = string.Empty;
            bool bAdded = false;
            DataRow oDr = SelectedGridRow();
            if (oDr == null || !File.Exists(sFilePath))
            {
                sErrOut = MsgManager.GetMessage("M_2815");
                return -1;
            }
            DataSet oDs = new DataSet();
            DataTable oDt = oDr.Table.Clone();
            oDt.ImportRow(oDr);
            if (!oDt.Columns.Contains("FILE_PATH"))
            {
                oDt.Columns.Add("FILE_PATH", typeof(string));
            }
            oDt.Rows[0]["FILE_PATH"] = sFilePath;
            oDs.Tables.Add(oDt);
            int iResult = new Document.DocumentTools(ref oTools).AddReference(oDs, (Document.DocumentTools.ReferenceAddType)iObjectType, ref bAdded, ref sErrOut);
            if (iResult == 1 && sErrOut.Length == 0)
            {
                sErrOut = bAdded ? "Reference added." : "No reference was added.";
            }
            return iResult;
        }

        private void tsmAddSingleRefDoc_Click(object sender, EventArgs e)
        {
            NewSingleDoc();
        }

        private void tsmAddMultipleRedDoc_Click(object sender, EventArgs e)
        {
            AddMultipleDocs();
        }

        /// <summary>
        /// Adds existing documents as references of the selected document.
        /// </summary>
        private void tsmExisDocReference_Click(object sender, EventArgs e)
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null)
            {
                return;
            }
            DataSet oDs = new DataSet();
            DataTable oDt = oDr.Table.Clone();
            oDt.ImportRow(oDr);
            oDs.Tables.Add(oDt);
            bool bAdded = false;
            if (new Document.DocumentTools(ref oTools).AddReference(oDs, Document.DocumentTools.ReferenceAddType.Incoming, ref bAdded, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (bAdded)
            {
                RefreshRightClick();
            }
        }

        #endregion

        #region Document menu

        /// <summary>
        /// The selected object's properties (its details screen).
        /// </summary>
        private void tsmObjectProperties_Click(object sender, EventArgs e)
        {
            ShowDetails();
        }

        /// <summary>
        /// Releases the selected documents through the Document module; the documents it could not
        /// release (checked out, or the user may not) are listed with the reason.
        /// </summary>
        private void tsmRelease_Click(object sender, EventArgs e)
        {
            try
            {
                List<int> lstDocs = SelectedDocIds();
                if (lstDocs.Count == 0)
                {
                    return;
                }
                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                string sNotReleased = string.Empty;
                foreach (int iDocId in lstDocs)
                {
                    string sErrRelease = string.Empty;
                    if (oDocTools.Release(iDocId, ref sErrRelease) != 1)
                    {
                        sNotReleased += sErrRelease + Environment.NewLine;
                    }
                }
                if (sNotReleased.Length > 0)
                {
                    MessageBox.Show(sNotReleased, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                RefreshRightClick();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The documents with the ids given (comma-separated) with their current file details, for
        /// the bulk replace: oDs gets one table DOCUMENTS; 1 on success, -1 with sErrOut on failure.
        /// </summary>
        private int GetData(ref DataSet oDs, string sDocIds, ref string sErrOut)
        {
            try
            {
                string[] sIds = sDocIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                object[] oValues = new object[sIds.Length];
                string[] sParams = new string[sIds.Length];
                for (int i = 0; i < sIds.Length; i++)
                {
                    oValues[i] = oTools.ConvertToInt(sIds[i]);
                    sParams[i] = "@p" + i;
                }
                DataTable oDt = Qry("SELECT DI.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DI.REV_NO_VALUE, DI.VERSION_NO, DI.GENO_KEY, FI.FILE_ID,"
                    + " FI.ORIGINAL_F_NAME, FI.FILE_TYPE, FI.COUT_BY FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID"
                    + " WHERE DI.IDOC_ID IN (" + string.Join(",", sParams) + ")", oValues);
                oDt.TableName = "DOCUMENTS";
                oDs = new DataSet();
                oDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex)
            {
                sErrOut = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Cut: records the document (after the remove check) for a later paste into another level.
        /// </summary>
        private void tsmCutDocument_Click(object sender, EventArgs e)
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null)
            {
                return;
            }
            int iDocId = oTools.ConvertToInt(oDr["ITEM_ID"].ToString());
            ValidateForCutDocument(iDocId);
            if (oTools.iDOCID_COPY != iDocId)
            {
                return;
            }
            oTools.DOC_OPERATION = "CUT";
            oTools.DOC_GENOKEY = NodeInt("GENO_KEY");
            sDocmtName = oDr["ITEM_NO"].ToString();
        }

        /// <summary>
        /// Copy: records the document for a later paste.
        /// </summary>
        private void tsmCopyDocument_Click(object sender, EventArgs e)
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null)
            {
                return;
            }
            oTools.iDOCID_COPY = oTools.ConvertToInt(oDr["ITEM_ID"].ToString());
            oTools.DOC_OPERATION = "COPY";
            oTools.DOC_GENOKEY = NodeInt("GENO_KEY");
            sDocmtName = oDr["ITEM_NO"].ToString();
        }

        /// <summary>
        /// Paste: moves the cut document here, or adds a copy of the copied one, then refreshes.
        /// </summary>
        private void tsmPasteDocument_Click(object sender, EventArgs e)
        {
            if (oTools.iDOCID_COPY <= 0)
            {
                MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (oTools.DOC_OPERATION == "CUT")
            {
                PasteDocumentFromCut();
            }
            else
            {
                pasteDocument(oTools.iDOCID_COPY, NodeInt("LEVEL_NUMBER"), 0);
            }
            RefreshRightClick();
        }

        /// <summary>
        /// Fetches mail into the explorer (the mail viewer).
        /// </summary>
        private void tsmFetchMail_Click(object sender, EventArgs e)
        {
            ShowModule(ref omails, CreateMailViewer);
        }

        /// <summary>
        /// A new mail viewer (for ShowModule).
        /// </summary>
        private Mail.frmViewMail CreateMailViewer()
        {
            return new Mail.frmViewMail(ref oTools, 0);
        }

        private void tsmUpdateDocDetails_Click(object sender, EventArgs e)
        {
            UpdateDocDtails();
        }

        private void tsmRemoveFromPersonalFolder_Click(object sender, EventArgs e)
        {
            RemovePFObject(sender, e);
        }

        /// <summary>
        /// Sends each selected document on to its task (the document tools ask first).
        /// </summary>
        private void tsmSendDoc_Click(object sender, EventArgs e)
        {
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            foreach (int iDocId in SelectedDocIds())
            {
                if (oDocTools.PromptAndSentDocTask(iDocId, true, ref sErr) < 0 && sErr.Length > 0)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            RefreshRightClick();
        }

        /// <summary>
        /// Assigns a workflow to each selected document that has none.
        /// </summary>
        private void tsmAssignWorkflow_Click(object sender, EventArgs e)
        {
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sErrWf = string.Empty;
            foreach (int iDocId in SelectedDocIds())
            {
                if (oDocTools.AssignWorkflow(iDocId, true, out sErrWf) != 1 && sErrWf.Length > 0)
                {
                    MessageBox.Show(sErrWf, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            RefreshRightClick();
        }

        /// <summary>
        /// Re-assigns the selected documents' workflow stages to another user.
        /// </summary>
        private void tsmReAssignDoc_Click(object sender, EventArgs e)
        {
            if (SelectedDocIds().Count == 0)
            {
                return;
            }
            ShowReAssignUser();
        }

        /// <summary>
        /// Cancels commenting or review of the selected documents.
        /// </summary>
        private void tsmCancelCommentinReview_Click(object sender, EventArgs e)
        {
            List<int> lstDocs = SelectedDocIds();
            if (lstDocs.Count == 0)
            {
                return;
            }
            new Document.DocumentTools(ref oTools).CancelCommentingOrReview(lstDocs);
            RefreshRightClick();
        }

        /// <summary>
        /// An expiring web link for the selected documents: the services' CreateAtomDownloadLink
        /// (frmCreateDocumentWebURL, then mail) with their file and document ids.
        /// </summary>
        private void tsmCreateDocumentLink_Click(object sender, EventArgs e)
        {
            List<DataRow> lstRows = SelectedGridRows();
            if (lstRows.Count == 0 || !lstRows[0].Table.Columns.Contains("FILE_ID"))
            {
                return;
            }
            DataTable oDt = lstRows[0].Table.Clone();
            List<string> lstFiles = new List<string>(), lstIds = new List<string>();
            foreach (DataRow oDr in lstRows)
            {
                oDt.ImportRow(oDr);
                lstFiles.Add(oDr["FILE_ID"].ToString());
                lstIds.Add(oDr["ITEM_ID"].ToString());
            }
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt);
            oTools.oIShowObj.CreateAtomDownloadLink(string.Join(",", lstFiles.ToArray()), string.Empty,
                (int)Enumerators.Objects.Document, string.Join(",", lstIds.ToArray()), oDs);
        }

        /// <summary>
        /// Adds a comment (iComment 1) or a markup (2) to the document through its details screen.
        /// </summary>
        private void AddComment(int iComment, int iDocId)
        {
            try
            {
                Document.frmDocDetails oDetails = new Document.frmDocDetails(ref oTools);
                oDetails.AddComment(iComment, iDocId);
                RefreshRightClick();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens one document for commenting (its details screen in commenting mode).
        /// </summary>
        private void OpenDocumentForCommenting(int iDocId)
        {
            List<int> lstDoc = new List<int>();
            lstDoc.Add(iDocId);
            Document.frmMultipleOpenforComenting oForm = new Document.frmMultipleOpenforComenting(ref oTools, ref lstDoc);
            oForm.StartPosition = FormStartPosition.CenterScreen;
            oForm.ShowDialog();
            RefreshRightClick();
        }

        /// <summary>
        /// Copies out the specters of the selected documents (and of tasks for the task menu) into a folder.
        /// </summary>
        private void BulkCopyDocSpecter()
        {
            BulkCopyDocAssoDoc((int)NucleusEnumerators.Document.AssociationType.Document);
        }

        private void BulkCopyTaskSpecter()
        {
            DataSet oDs = new DataSet();
            GetTaskIdDocument(ref oDs, ref sErr);
            if (oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
            {
                return;
            }
            List<int> lstDocs = new List<int>();
            foreach (DataRow oDr in oDs.Tables[0].Rows)
            {
                lstDocs.Add(oTools.ConvertToInt(oDr["IDOC_ID"].ToString()));
            }
            CopyOutAssociated(lstDocs, (int)NucleusEnumerators.Document.AssociationType.Document);
        }

        /// <summary>
        /// Copies out the documents associated (iRelationDef: related files, comments, ...) with the selected documents.
        /// </summary>
        private void BulkCopyDocAssoDoc(int iRelationDef)
        {
            List<int> lstDocs = SelectedDocIds();
            if (lstDocs.Count > 0)
            {
                CopyOutAssociated(lstDocs, iRelationDef);
            }
        }

        /// <summary>
        /// Copies out the files associated (DOC_INFO_ASSO of type iRelationDef) with the documents
        /// given, into a folder the user picks.
        /// </summary>
        private void CopyOutAssociated(List<int> lstDocs, int iRelationDef)
        {
            DataTable oDtFiles = new DataTable();
            foreach (int iDocId in lstDocs)
            {
                oDtFiles.Merge(Qry("SELECT FI.FILE_ID, FI.ORIGINAL_F_NAME FROM DOC_INFO_ASSO DIA INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DIA.FILE_ID"
                    + " WHERE DIA.LINK_OBJECT_ID = @p0 AND DIA.ASSOCIATION_TYPE = @p1", iDocId, iRelationDef));
            }
            if (oDtFiles.Rows.Count == 0)
            {
                MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The Document module asks for the folder and hands the files to the download manager.
            DataSet oDsFiles = new DataSet();
            oDsFiles.Tables.Add(oDtFiles);
            string sErrCopy = string.Empty;
            if (new Document.DocumentTools(ref oTools).CopyOut(oDsFiles, ref sErrCopy) == -1)
            {
                MessageBox.Show(sErrCopy, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void tsmiCopyOutReferDocument_Click(object sender, EventArgs e)
        {
            BulkCopyDocAssoDoc((int)NucleusEnumerators.Document.AssociationType.RELATIONAL);
        }

        /// <summary>
        /// Opens the local file of the selected document that the user has checked out.
        /// </summary>
        private void tsmOpenCheckoutFile_Click(object sender, EventArgs e)
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null || !oDr.Table.Columns.Contains("FILE_ID"))
            {
                return;
            }
            // The grid's columns need not include the check out's, so they are read from the file's row: COUT_PATH is the work folder.
            DataTable oDt = Qry("SELECT COUT_BY, COUT_PATH, ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID = @p0", oTools.ConvertToInt(oDr["FILE_ID"].ToString()));
            string sFile = oDt.Rows.Count == 0 ? string.Empty : Path.Combine(oDt.Rows[0]["COUT_PATH"].ToString(), oDt.Rows[0]["ORIGINAL_F_NAME"].ToString());
            if (oDt.Rows.Count == 0 || oDt.Rows[0]["COUT_BY"].ToString() != oTools.LoginName || !File.Exists(sFile))
            {
                MessageBox.Show(MsgManager.GetMessage("M_1402"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                Process.Start(sFile);
            }
            catch (Exception ex)
            {
                // No program opens the file (a bare X server has no desktop opener): the user is told, with the work copy's path.
                MessageBox.Show(ex.Message + Environment.NewLine + sFile, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Sets the internal response (status code) of the selected documents, picked in frmSelectInternalStatusCode.
        /// </summary>
        private void tsmUpdateIntResponse_Click(object sender, EventArgs e)
        {
            List<int> lstDocs = SelectedDocIds();
            if (lstDocs.Count == 0)
            {
                return;
            }
            Search.frmSelectInternalStatusCode oCode = new Search.frmSelectInternalStatusCode(ref oTools);
            oCode.ShowDialog();
            DataSet oDsCode = oCode.coDs;
            oCode.Dispose();
            if (oDsCode == null || oDsCode.Tables.Count == 0 || oDsCode.Tables[0].Rows.Count == 0)
            {
                return;
            }
            foreach (int iDocId in lstDocs)
            {
                Exec("UPDATE DOC_INFO SET INT_APPR_STATUS_CODE = @p0 WHERE IDOC_ID = @p1", oDsCode.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString(), iDocId);
            }
            RefreshRightClick();
        }

        /// <summary>
        /// Sets the approval status code: tasks through the WBS tools, documents with the code the user gives.
        /// </summary>
        private void tsmUpdateAppStatusCode_Click(object sender, EventArgs e)
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null)
            {
                return;
            }
            if (oTools.ConvertToInt(oDr["OBJECT"].ToString()) == (int)Enumerators.Objects.Task)
            {
                tsmUpdateApprovalStatusCode_Click(sender, e);
                return;
            }
            List<int> lstDocs = SelectedDocIds();
            string sCode = lstDocs.Count > 0 ? AskText(tsmUpdateAppStatusCode.Text, "Approval status code") : null;
            if (sCode == null)
            {
                return;
            }
            foreach (int iDocId in lstDocs)
            {
                Exec("UPDATE DOC_INFO SET APP_STAT_CODE = @p0 WHERE IDOC_ID = @p1", sCode, iDocId);
            }
            RefreshRightClick();
        }

        #endregion

        #region Task, part and change menus

        private void tsmReAssignTask_Click(object sender, EventArgs e)
        {
            ShowReAssignUser();
        }

        private void tsmComplete_Click(object sender, EventArgs e)
        {
            tsmCompleteTask_Click(sender, e);
        }

        private void tsmPartProperties_Click(object sender, EventArgs e)
        {
            nbiPartProperties_LinkClicked(sender, null);
        }

        private void tsmBOMComparison_Click(object sender, EventArgs e)
        {
            nbiBOMComparison_LinkClicked(sender, null);
        }

        /// <summary>
        /// Searches change requests (or change notes on a change-note level) and opens the one picked.
        /// </summary>
        private void tsmSearchDCR_DCN_Click(object sender, EventArgs e)
        {
            DataSet oDs = null;
            string sErrSearch = string.Empty;
            oSearch = new Search.CommomSearch(ref oTools);
            bool bCN = NodeInt("OBJECT") == (int)Enumerators.Objects.ChangeNote;
            int iResult = bCN ? oSearch.Get_DCN(ref oDs, false, ref sErrSearch) : oSearch.Get_DCR(ref oDs, MdiParent, 0, ref sErrSearch);
            if (iResult != 1 || oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
            {
                if (sErrSearch.Length > 0)
                {
                    MessageBox.Show(sErrSearch, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }
            DataRow oDr = oDs.Tables[0].Rows[0];
            if (bCN)
            {
                OpenScreens(Enumerators.Objects.ChangeNote, oTools.ConvertToInt(oDr["DCN_ID"].ToString()), -999, oDr["DCN_REF_NO"].ToString());
            }
            else
            {
                OpenCR(oTools.ConvertToInt(oDr["CR_ID"].ToString()), -999, oDr["CR_REF_NO"].ToString());
            }
        }

        #endregion

        #region Attachments and correspondence menus (act on the selected row)

        private void tsmiAView_Click(object sender, EventArgs e)
        {
            tsmView_Click(sender, e);
        }

        private void tsmiAOpenWith_Click(object sender, EventArgs e)
        {
            tsmOpenWith_Click(sender, e);
        }

        private void tsmiAShowDetails_Click(object sender, EventArgs e)
        {
            tsmShowDetails_Click(sender, e);
        }

        private void tsmiACheckOut_Click(object sender, EventArgs e)
        {
            tsmCheckOut_Click(sender, e);
        }

        private void tsmiACheckIn_Click(object sender, EventArgs e)
        {
            tsmCheckIn_Click(sender, e);
        }

        private void tsmiACopyOut_Click(object sender, EventArgs e)
        {
            tsmCopyOut_Click(sender, e);
        }

        private void tsmiAReplace_Click(object sender, EventArgs e)
        {
            tsmnuReplace_Click(sender, e);
        }

        private void tsmiARemove_Click(object sender, EventArgs e)
        {
            tsmRemove_Click(sender, e);
        }

        private void tsmiADelete_Click(object sender, EventArgs e)
        {
            tsmRemove_Click(sender, e);
        }

        private void tsmiARemoveFromPF_Click(object sender, EventArgs e)
        {
            RemovePFObject(sender, e);
        }

        private void tsmiASendMail_Click(object sender, EventArgs e)
        {
            tsmSendMail_Click(sender, e);
        }

        private void tsmiASendNotification_Click(object sender, EventArgs e)
        {
            tsmSendNotification_Click(sender, e);
        }

        private void tsmiAAttach_Click(object sender, EventArgs e)
        {
            tsmAttachments_Click(sender, e);
        }

        /// <summary>
        /// Adds an external markup to the selected document.
        /// </summary>
        private void tsmiAAddExternalMarkup_Click(object sender, EventArgs e)
        {
            List<int> lstDocs = SelectedDocIds();
            if (lstDocs.Count > 0)
            {
                AddComment(2, lstDocs[0]);
            }
        }

        private void tsmCorresReply_Click(object sender, EventArgs e)
        {
            tsmAddNewReply_Click(sender, e);
        }

        private void tsmCorresReplyAll_Click(object sender, EventArgs e)
        {
            tsmAddNewReply_Click(sender, e);
        }

        private void tsmCorresForward_Click(object sender, EventArgs e)
        {
            tsmSendMail_Click(sender, e);
        }

        private void tsmCorresCopy_Click(object sender, EventArgs e)
        {
            tsmCopyOut_Click(sender, e);
        }

        private void tsmCorresPrint_Click(object sender, EventArgs e)
        {
            tsmPrint_Click(sender, e);
        }

        private void tsmCorresRemove_Click(object sender, EventArgs e)
        {
            tsmRemove_Click(sender, e);
        }

        private void tsmCorresRefresh_Click(object sender, EventArgs e)
        {
            RefreshRightClick();
        }

        #endregion

        #region Grid editors and grid events

        private void RPIView_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            if (IsNewGridLink())
            {
                tsmView_Click(sender, e);
            }
        }

        private void RPIView_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (IsNewGridLink())
            {
                tsmView_Click(sender, e);
            }
        }

        private void RPIView_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (IsNewGridLink())
            {
                tsmView_Click(sender, e);
            }
        }

        private void RPIView_Click(object sender, EventArgs e)
        {
            if (IsNewGridLink())
            {
                tsmView_Click(sender, e);
            }
        }

        private void RPIView_DoubleClick(object sender, EventArgs e)
        {
            if (IsNewGridLink())
            {
                tsmView_Click(sender, e);
            }
        }

        /// <summary>
        /// A press on the view link selects its row first, so that the view acts on it.
        /// </summary>
        private void RPIView_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo oHitInfo = gvObjects.CalcHitInfo(gcObjets.PointToClient(Control.MousePosition));
            if (oHitInfo.RowHandle < 0)
            {
                return;
            }
            gvObjects.FocusedRowHandle = oHitInfo.RowHandle;
            gvObjects.ClearSelection();
            gvObjects.SelectRow(oHitInfo.RowHandle);
        }

        private void RPIShowDetails_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            if (IsNewGridLink())
            {
                ShowDetails();
            }
        }

        private void RPIShowDetails_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (IsNewGridLink())
            {
                ShowDetails();
            }
        }

        private void RPIShowDetails_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (IsNewGridLink())
            {
                ShowDetails();
            }
        }

        private void RPIShowDetails_Click(object sender, EventArgs e)
        {
            if (IsNewGridLink())
            {
                ShowDetails();
            }
        }

        /// <summary>
        /// Entering the details link keeps the row it belongs to selected.
        /// </summary>
        private void RPIShowDetails_Enter(object sender, EventArgs e)
        {
            if (gvObjects.FocusedRowHandle < 0)
            {
                return;
            }
            gvObjects.ClearSelection();
            gvObjects.SelectRow(gvObjects.FocusedRowHandle);
        }

        private void RPIShowDetails_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ShowDetails();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the focused object's number, description and last edit in the header.
        /// </summary>
        private void gvObjects_Click(object sender, EventArgs e)
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null)
            {
                return;
            }
            lblObjectNo.Text = oDr.Table.Columns.Contains("ITEM_NO") ? oDr["ITEM_NO"].ToString() : string.Empty;
            lblObjectDesc.Text = oDr.Table.Columns.Contains("ITEM_DESCR") ? oDr["ITEM_DESCR"].ToString() : string.Empty;
            lblLastEditedOn.Text = oDr.Table.Columns.Contains("LAST_EDITED_ON") ? oDr["LAST_EDITED_ON"].ToString() : string.Empty;
            lblCaptionLastEditedOn.Visible = lblLastEditedOn.Text.Length > 0;
        }

        /// <summary>
        /// Keeps the header on the selection and shows how many objects are selected.
        /// </summary>
        private void gvObjects_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            gvObjects_Click(sender, e);
            GridView oView = gcObjets.DefaultView as GridView;
            if (oView != null && oView.SelectedRowsCount > 1)
            {
                lblObjectCount.Text = oView.SelectedRowsCount + " of " + oView.RowCount + " Items selected";
            }
            else
            {
                ShowItemCount();
            }
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// Export: the grid as an Excel file where the user chooses.
        /// </summary>
        private void tsbExport_Click(object sender, EventArgs e)
        {
            if (gcObjets.DataSource == null)
            {
                return;
            }
            using (SaveFileDialog objSaveFileDialog = new SaveFileDialog())
            {
                objSaveFileDialog.Filter = "Excel files (*.xls)|*.xls";
                objSaveFileDialog.FileName = lblObject.Text;
                if (objSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    gcObjets.ExportToXls(objSaveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Search in the folder's content: the grid's filter row.
        /// </summary>
        private void tsmSearchItems_Click(object sender, EventArgs e)
        {
            gvObjects.OptionsView.ShowAutoFilterRow = !gvObjects.OptionsView.ShowAutoFilterRow;
            tsmSearchItems.Checked = gvObjects.OptionsView.ShowAutoFilterRow;
        }

        private void tsSearch_Click(object sender, EventArgs e)
        {
            ShowDocSearch();
        }

        /// <summary>
        /// Arranges the objects by name.
        /// </summary>
        private void tsmArrangeByName_Click(object sender, EventArgs e)
        {
            DataView oDv = gcObjets.DataSource as DataView;
            if (oDv == null || !oDv.Table.Columns.Contains("ITEM_NO"))
            {
                return;
            }
            oDv.Sort = "ITEM_NO";
            gcObjets.RefreshDataSource();
            tsmArrangeByName.Checked = true;
            tsmArrangeByModified.Checked = false;
        }

        /// <summary>
        /// Arranges the objects by their last modification.
        /// </summary>
        private void tsmArrangeByModified_Click(object sender, EventArgs e)
        {
            ModifiedListView();
        }

        #endregion

        #region Views

        /// <summary>
        /// The details (default) view.
        /// </summary>
        private void tsmiDetails_Click(object sender, EventArgs e)
        {
            IsViewToolStripClicked_Explicitly = true;
            SetExplorerView(((int)Enumerators.EnumExplorerView.Details).ToString());
            RefreshRightClick();
        }

        /// <summary>
        /// The normal view of the focused level's objects (its saved normal layout).
        /// </summary>
        private void tsmiNormalView_Click(object sender, EventArgs e)
        {
            IsViewToolStripClicked_Explicitly = true;
            SetExplorerView(((int)Enumerators.EnumExplorerView.Details).ToString());
            RefreshRightClick();
            SetNormalView(NodeInt("OBJECT"), bIsLastSetLeafLeval ? -999 : NodeInt("LEVEL_NUMBER"));
            ToolStrip_ChangeImage(tsmiNormalView.Text);
        }

        /// <summary>
        /// The advanced view of the grid.
        /// </summary>
        private void tsbAdvanced_Click(object sender, EventArgs e)
        {
            IsViewToolStripClicked_Explicitly = true;
            SetExplorerView(((int)Enumerators.EnumExplorerView.Advanced).ToString());
            RefreshRightClick();
        }

        /// <summary>
        /// The level's default view (the view saved as default for this object type and level).
        /// </summary>
        private void tsmiGenealogyDefaultView_Click(object sender, EventArgs e)
        {
            int iDefaultViewId = 0;
            IsViewToolStripClicked_Explicitly = true;
            SetDefaultView(NodeInt("OBJECT"), NodeInt("LEVEL_NUMBER"), ref iDefaultViewId);
            FillGridNew(NodeInt("GENO_KEY"), iDefaultViewId);
            ToolStrip_ChangeImage("Default View");
        }

        /// <summary>
        /// The view button itself shows its list of views.
        /// </summary>
        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            toolStripDropDownButton2.ShowDropDown();
        }

        /// <summary>
        /// Before the list opens: custom views only for leaf levels, the current view ticked.
        /// </summary>
        private void toolStripDropDownButton2_DropDownOpening(object sender, EventArgs e)
        {
            tsmiCustomView.Enabled = bIsLastSetLeafLeval;
            tsmiGenealogyDefaultView.Enabled = bIsLastSetLeafLeval;
            tsmiDetails.Checked = iViewStyle == (int)Enumerators.EnumExplorerView.Details;
        }

        #endregion

        #region Navigation items

        private void nbiObjFetchMail_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            tsmFetchMail_Click(sender, e);
        }

        private void nbiUpdateDocDetails_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            UpdateDocDtails();
        }

        private void nbiRelease_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            tsmRelease_Click(sender, e);
        }

        private void nbiComplete_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            tsmCompleteTask_Click(sender, e);
        }

        /// <summary>
        /// Compares BOMs in the BOM explorer (comparison view).
        /// </summary>
        private void nbiBOMComparison_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            bool bClose = true;
            BOM.frmBOMExplorerComprehensiveView oBOMExplorer = new BOM.frmBOMExplorerComprehensiveView(2, ref oTools);
            UIOperations.Load(oBOMExplorer.Text, oBOMExplorer, ref bClose);
            oBOMExplorer.MdiParent = this.MdiParent;
            oBOMExplorer.Show();
        }

        private void nbiBOMDataLoader_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OpenBOMImportWizard();
        }

        /// <summary>
        /// Replaces the files of several documents at once.
        /// </summary>
        private void nbiBulkReaplceFiles_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowModule(ref ofrmReplaceFiles, CreateMultipleReplace);
        }

        /// <summary>
        /// A new bulk replace screen (for ShowModule).
        /// </summary>
        private Document.frmMultipleReplace CreateMultipleReplace()
        {
            return new Document.frmMultipleReplace(ref oTools);
        }

        private void nbiWrenchBlog_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowModule(ref pBlog, CreateBlog);
        }

        /// <summary>
        /// A new blog screen (for ShowModule).
        /// </summary>
        private WrenchBlog.frmBLOGMain CreateBlog()
        {
            return new WrenchBlog.frmBLOGMain(ref oTools);
        }

        private void nbiDashBoard_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowDashboard();
        }

        private void nbiSearchObject_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowDocSearch();
        }

        /// <summary>
        /// Opens the focused row's folder (a level or personal folder row) in the tree.
        /// </summary>
        private void nbiOpenFolder_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OpenObjectDetails();
        }

        #endregion

        #region Navigation pane and tooltips

        /// <summary>
        /// Activating a navigation group shows its content (recent items are read again).
        /// </summary>
        private void nbcOptions_ActiveGroupChanged(object sender, NavBarGroupEventArgs e)
        {
            if (e.Group == nbgRecentItems)
            {
                LoadRecentItems();
            }
            else if (e.Group == nbgFolders && xtlExplorer.FocusedNode != null)
            {
                ShowAddress();
            }
        }

        /// <summary>
        /// A click on the navigation pane puts the focus on the tree when the folders group is active.
        /// </summary>
        private void nbcOptions_Click_1(object sender, EventArgs e)
        {
            if (nbcOptions.ActiveGroup == nbgFolders)
            {
                xtlExplorer.Focus();
            }
        }

        /// <summary>
        /// The document search group follows its item's visibility.
        /// </summary>
        private void nbgDocumentSearch_ItemChanged(object sender, EventArgs e)
        {
            nbgDocumentSearch.Visible = nbiSearch.Visible;
        }

        /// <summary>
        /// Tooltips of the recent list: the object and when it was last used.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != grdResentList)
            {
                return;
            }
            GridHitInfo oHitInfo = gridView1.CalcHitInfo(e.ControlMousePosition);
            if (oHitInfo.RowHandle < 0)
            {
                return;
            }
            DataRow oDr = gridView1.GetDataRow(oHitInfo.RowHandle);
            if (oDr == null)
            {
                return;
            }
            e.Info = new ToolTipControlInfo(oHitInfo.RowHandle.ToString(), oDr["OBJECT_NAME"] + "\n" + oDr["LAST_USED_DATE"]);
        }

        /// <summary>
        /// Tooltips of the object grid in the secondary controller: the object's number and description.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gcObjets)
            {
                return;
            }
            GridHitInfo oHitInfo = gvObjects.CalcHitInfo(e.ControlMousePosition);
            if (oHitInfo.RowHandle < 0)
            {
                return;
            }
            DataRow oDr = gvObjects.GetDataRow(oHitInfo.RowHandle);
            if (oDr != null && oDr.Table.Columns.Contains("ITEM_DESCR"))
            {
                e.Info = new ToolTipControlInfo(oHitInfo.RowHandle.ToString(), oDr["ITEM_NO"] + "\n" + oDr["ITEM_DESCR"]);
            }
        }

        #endregion

        #region Folder search

        /// <summary>
        /// Finds the next level whose code (or name, per "search in") contains the text, and focuses it.
        /// </summary>
        private void btnFolderSearch_Click(object sender, EventArgs e)
        {
            string sFind = cboFindText.Text.Trim();
            if (sFind.Length == 0 || oDtFolder == null)
            {
                return;
            }
            string sColumn = cboSearchIn.SelectedIndex == 0 ? "LEVEL_CODE" : "LVL_CODE_DISP_STRING";
            DataRow[] oDrFound = oDtFolder.Select(sColumn + " LIKE '%" + oTools.CompileSQL(sFind).Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]") + "%'");
            if (sFind != sPrevSearchWord || sColumn != sPrevSearchKey)
            {
                iSearchCurrentRow = -1;
            }
            sPrevSearchWord = sFind;
            sPrevSearchKey = sColumn;
            iSearchRowCount = oDrFound.Length;
            if (oDrFound.Length == 0)
            {
                MessageBox.Show(MsgManager.GetMessage("M_8119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            iSearchCurrentRow = (iSearchCurrentRow + 1) % oDrFound.Length;
            if (!cboFindText.Items.Contains(sFind))
            {
                cboFindText.Items.Insert(0, sFind);
            }
            GotoFolder(oTools.ConvertToInt(oDrFound[iSearchCurrentRow]["GENO_KEY"].ToString()));
        }

        /// <summary>
        /// Closes the folder search.
        /// </summary>
        private void pbSearchClose_Click(object sender, EventArgs e)
        {
            pnlFolderSearch.Visible = false;
            iSearchCurrentRow = -1;
        }

        #endregion

        #region Personal folders

        /// <summary>
        /// The personal-folder menu: on the Smart Folders root only "add", "paste" and "unhide"; on a
        /// folder the folder actions (delete and rules for the owner's folders), paste only after a copy.
        /// </summary>
        private void cmnuPersonalFolder_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool bRoot = NodeInt("GENO_KEY") == iPersonalFoderId;
            bool bFolder = NodeInt("IS_P_FOLDER_ITEM") == 1;
            if (!bRoot && !bFolder)
            {
                e.Cancel = true;
                return;
            }
            foreach (ToolStripItem oItem in cmnuPersonalFolder.Items)
            {
                oItem.Visible = bFolder;
            }
            tsmAddFolder.Visible = true;
            tsmUnhidePF.Visible = true;
            tsmPastePF.Visible = true;
            tsmPastePF.Enabled = iCopiedFolderId > 0;
            // Renaming a folder published to the user is checked by RenamePersonalFolders; the rest is the owner's.
            tsmDeleteFolder.Enabled = tsmCreateRule.Enabled = tsmInheritRule.Enabled = bFolder && IsFolderOwner(NodeInt("GENO_KEY"));
        }

        /// <summary>
        /// True when the user created the folder.
        /// </summary>
        private bool IsFolderOwner(int iFolderId)
        {
            DataTable oDt = Qry("SELECT COUNT(1) FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0 AND LOGIN_NAME = @p1", iFolderId, oTools.LoginName);
            return oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0;
        }

        /// <summary>
        /// "Add folder" opens its list (single folder, template, import).
        /// </summary>
        private void tsmAddFolder_Click(object sender, EventArgs e)
        {
            tsmAddFolder.ShowDropDown();
        }

        /// <summary>
        /// Creates one folder under the focused folder (or the Smart Folders root), named by the user.
        /// </summary>
        private void tsmSingleFolder_Click(object sender, EventArgs e)
        {
            try
            {
                string sName = AskText(tsmSingleFolder.Text, "Folder name");
                if (sName == null)
                {
                    return;
                }
                int iParent = NodeInt("IS_P_FOLDER_ITEM") == 1 ? NodeInt("GENO_KEY") : 0;
                int iNewId = CreatePersonalFolder(iParent, sName);
                RefreshExplorerTree();
                GotoFolder(iNewId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Creates a personal folder (an EXPLORER_FOLDER row) under iParent (0: the
        /// root) with the parent's folder type; a name already used beside it is refused. Returns the id.
        /// </summary>
        private int CreatePersonalFolder(int iParent, string sName)
        {
            if (sName.Length > 300)
            {
                throw new Exception(MsgManager.GetMessage("M_1766"));
            }
            DataTable oDtDup = Qry("SELECT COUNT(1) FROM EXPLORER_FOLDER WHERE LOGIN_NAME = @p0 AND PARENT_FOLDER_ID = @p1 AND FOLDER_NAME = @p2", oTools.LoginName, iParent, sName);
            if (oTools.ConvertToInt(oDtDup.Rows[0][0].ToString()) > 0)
            {
                throw new Exception(MsgManager.GetMessage("M_17333"));
            }
            int iType = 0, iSubType = 0;
            string sPath = sName;
            if (iParent > 0)
            {
                DataTable oDtParent = Qry("SELECT ISNULL(FOLDER_TYPE, 0), ISNULL(FOLDER_SUB_TYPE, 0), ISNULL(FOLDER_STRING, FOLDER_NAME) FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iParent);
                if (oDtParent.Rows.Count > 0)
                {
                    iType = oTools.ConvertToInt(oDtParent.Rows[0][0].ToString());
                    iSubType = oTools.ConvertToInt(oDtParent.Rows[0][1].ToString());
                    sPath = oDtParent.Rows[0][2] + " --> " + sName;
                }
            }
            int iNewId = -1;
            if (oTools.GetNextID("NEXT_FOLDER_ID", "SYS_COUNTERS", ref iNewId, ref sErr) < 1)
            {
                throw new Exception(sErr);
            }
            Exec("INSERT INTO EXPLORER_FOLDER (FOLDER_ID, PARENT_FOLDER_ID, FOLDER_NAME, LOGIN_NAME, FOLDER_STRING, FOLDER_TYPE, FOLDER_SUB_TYPE,"
                + " IS_PUBLISHED_FOLDER, DISPLAY_COUNT, MANUALY_ADDED_ONLY) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 0, 0, 0)", iNewId, iParent, sName, oTools.LoginName, sPath, iType, iSubType);
            CachDirty();
            return iNewId;
        }

        /// <summary>
        /// Renames the focused folder: the new name goes through RenamePersonalFolders' checks and update.
        /// </summary>
        private void tsmRenameFolder_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0 || xtlExplorer.FocusedNode == null)
            {
                return;
            }
            sFolderNameOld = xtlExplorer.FocusedNode.GetValue("LVL_CODE_DISP_STRING").ToString();
            string sName = AskText(tsmRenameFolder.Text, "New folder name");
            if (sName == null || sName == sFolderNameOld)
            {
                return;
            }
            RN_FolderId = iFolderId;
            string sErrRename = string.Empty;
            xtlExplorer.FocusedNode.SetValue("LVL_CODE_DISP_STRING", sName);
            bRenameUnderWay = true;
            RenamePersonalFolders(ref sErrRename);
            bRenameUnderWay = false;
            RN_FolderId = 0;
            if (sErrRename.Length > 0)
            {
                MessageBox.Show(sErrRename, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            RefreshExplorerTree();
        }

        /// <summary>
        /// Deletes the focused folder and its sub-folders (the owner's only) after confirmation.
        /// </summary>
        private void tsmDeleteFolder_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            if (!IsFolderOwner(iFolderId))
            {
                MessageBox.Show(MsgManager.GetMessage("M_17329"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show(MsgManager.GetMessage("M_218"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            bIsFromDeletePersonalFolder = true;
            try
            {
                List<int> lstIds = new List<int>();
                CollectFolderBranch(iFolderId, lstIds);
                foreach (int iId in lstIds)
                {
                    Exec("DELETE FROM PRSNL_FLDR_INHERIT_RULE WHERE FOLDER_ID = @p0", iId);
                    Exec("DELETE FROM PUBLISH_FOLDER_USER WHERE FOLDER_ID = @p0", iId);
                    Exec("DELETE FROM PUBLISH_FOLDER_GROUP WHERE FOLDER_ID = @p0", iId);
                    Exec("DELETE FROM PUBLISH_FOLDER_PROJECT WHERE FOLDER_ID = @p0", iId);
                    Exec("DELETE FROM WS_HIDDEN_DETAILS WHERE WS_FOLDER_ID = @p0", iId);
                    Exec("DELETE FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iId);
                }
                CachDirty();
                RefreshExplorerTree();
                GotoFolder(iPersonalFoderId);
            }
            finally
            {
                bIsFromDeletePersonalFolder = false;
            }
        }

        /// <summary>
        /// The folder and all folders below it (from the tree's rows).
        /// </summary>
        private void CollectFolderBranch(int iFolderId, List<int> lstIds)
        {
            lstIds.Add(iFolderId);
            foreach (DataRow oDr in oDtFolder.Select("IS_P_FOLDER_ITEM = 1 AND PARENT_GENO_KEY = " + iFolderId))
            {
                CollectFolderBranch(oTools.ConvertToInt(oDr["GENO_KEY"].ToString()), lstIds);
            }
        }

        /// <summary>
        /// Copy: remembers the folder whose structure a paste copies.
        /// </summary>
        private void tsmCopyPF_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId > 0)
            {
                iCopiedFolderId = iFolderId;
            }
        }

        /// <summary>
        /// Paste: copies the copied folder and its sub-folders under the focused folder (or the root).
        /// </summary>
        private void tsmPastePF_Click(object sender, EventArgs e)
        {
            try
            {
                if (iCopiedFolderId <= 0)
                {
                    return;
                }
                int iTarget = NodeInt("IS_P_FOLDER_ITEM") == 1 ? NodeInt("GENO_KEY") : 0;
                List<int> lstBranch = new List<int>();
                CollectFolderBranch(iCopiedFolderId, lstBranch);
                if (lstBranch.Contains(iTarget))
                {
                    throw new Exception("A folder cannot be pasted into itself.");
                }
                int iNewId = CopyFolderBranch(iCopiedFolderId, iTarget);
                RefreshExplorerTree();
                GotoFolder(iNewId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copies a folder (by name, with its rule, documents and inherited values) under iParent, then its sub-folders; returns the new folder's id.
        /// </summary>
        private int CopyFolderBranch(int iFolderId, int iParent)
        {
            DataRow[] oDrFolder = oDtFolder.Select("IS_P_FOLDER_ITEM = 1 AND GENO_KEY = " + iFolderId);
            if (oDrFolder.Length == 0)
            {
                return -1;
            }
            string sName = oDrFolder[0]["LEVEL_DESCRIPTION"].ToString();
            DataTable oDtDup = Qry("SELECT COUNT(1) FROM EXPLORER_FOLDER WHERE LOGIN_NAME = @p0 AND PARENT_FOLDER_ID = @p1 AND FOLDER_NAME = @p2", oTools.LoginName, iParent, sName);
            if (oTools.ConvertToInt(oDtDup.Rows[0][0].ToString()) > 0)
            {
                sName = sName + " - Copy";
            }
            int iNewId = CreatePersonalFolder(iParent, sName);
            // The copy keeps the folder's type, rule, documents and inherited values.
            DataRow oDrSource = Qry("SELECT FOLDER_TYPE, FOLDER_SUB_TYPE, CRITERIA_ID, CUSTOM_RULE_ID, ORG_CONDITION, RULE_DESC, DISPLAY_COUNT, MANUALY_ADDED_ONLY FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iFolderId).Rows[0];
            Exec("UPDATE EXPLORER_FOLDER SET FOLDER_TYPE = @p1, FOLDER_SUB_TYPE = @p2, CRITERIA_ID = @p3, CUSTOM_RULE_ID = @p4, ORG_CONDITION = @p5, RULE_DESC = @p6, DISPLAY_COUNT = @p7,"
                + " MANUALY_ADDED_ONLY = @p8 WHERE FOLDER_ID = @p0", iNewId, oDrSource[0], oDrSource[1], oDrSource[2], oDrSource[3], oDrSource[4], oDrSource[5], oDrSource[6], oDrSource[7]);
            Exec("INSERT INTO EXPLORER_FOLDER_OBJECTS (FOLDER_ID, OBJECT_ID, OBJECT_TYPE, ADDED_BY, ADDED_ON) SELECT @p0, OBJECT_ID, OBJECT_TYPE, @p2, GETDATE()"
                + " FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p1", iNewId, iFolderId, oTools.LoginName);
            Exec("INSERT INTO PRSNL_FLDR_INHERIT_RULE (FOLDER_ID, FIELD_NAME, FIELD_DESCRIPTION, IS_MANDATORY, IS_CORRESPONDENCE, IS_CUSTOM, CUSTOMIZE_OBJECT, GROUP_ID, DEFAULT_VALUE,"
                + " DEFAULT_VALUE_INTERNAL, DOC_BASIC, CORR_BASIC) SELECT @p0, FIELD_NAME, FIELD_DESCRIPTION, IS_MANDATORY, IS_CORRESPONDENCE, IS_CUSTOM, CUSTOMIZE_OBJECT, GROUP_ID,"
                + " DEFAULT_VALUE, DEFAULT_VALUE_INTERNAL, DOC_BASIC, CORR_BASIC FROM PRSNL_FLDR_INHERIT_RULE WHERE FOLDER_ID = @p1", iNewId, iFolderId);
            foreach (DataRow oDrChild in oDtFolder.Select("IS_P_FOLDER_ITEM = 1 AND PARENT_GENO_KEY = " + iFolderId))
            {
                CopyFolderBranch(oTools.ConvertToInt(oDrChild["GENO_KEY"].ToString()), iNewId);
            }
            return iNewId;
        }

        /// <summary>
        /// Publishes the folder to users, groups and projects (frmPublishPF).
        /// </summary>
        private void tsmPublishFolder_Click(object sender, EventArgs e)
        {
            if (FocusedFolderId() < 0)
            {
                return;
            }
            publishPF();
            RefreshExplorerTree();
        }

        /// <summary>
        /// Hides the focused folder (and what is below it) for the user; unhide brings it back.
        /// </summary>
        private void tsmHidePF_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            bIsFromHidePF = true;
            try
            {
                // One row per folder of the branch: IS_PARENT_FOLDER 1 for the folder, 0 below (frmUnhidePF, mode 2).
                List<int> lstIds = new List<int>();
                CollectFolderBranch(iFolderId, lstIds);
                foreach (int iId in lstIds)
                {
                    int iParent = oTools.ConvertToInt(oDtFolder.Select("IS_P_FOLDER_ITEM = 1 AND GENO_KEY = " + iId)[0]["PARENT_GENO_KEY"].ToString());
                    Exec("INSERT INTO WS_HIDDEN_DETAILS (WS_FOLDER_ID, WS_PARENT_FOLDER_ID, IS_PARENT_FOLDER, LOGIN_NAME) VALUES (@p0, @p1, @p2, @p3)",
                        iId, iParent == iPersonalFoderId ? 0 : iParent, iId == iFolderId ? 1 : 0, oTools.LoginName);
                }
                RefreshExplorerTree();
                GotoFolder(iPersonalFoderId);
            }
            finally
            {
                bIsFromHidePF = false;
            }
        }

        /// <summary>
        /// Lists the user's hidden folders to unhide (frmUnhidePF, mode 0).
        /// </summary>
        private void tsmUnhidePF_Click(object sender, EventArgs e)
        {
            frmUnhidePF ofrmUnhide = new frmUnhidePF(ref oTools, 0);
            // Mode 0 lists the folders it is handed (GENO_KEY, LEVEL_CODE): the user's hidden ones.
            ofrmUnhide.oDtHiddenModule = Qry("SELECT EF.FOLDER_ID GENO_KEY, EF.FOLDER_NAME LEVEL_CODE FROM EXPLORER_FOLDER EF INNER JOIN WS_HIDDEN_DETAILS WHD"
                + " ON WHD.WS_FOLDER_ID = EF.FOLDER_ID WHERE WHD.LOGIN_NAME = @p0 AND WHD.IS_PARENT_FOLDER = 1 ORDER BY EF.FOLDER_NAME", oTools.LoginName).Copy();
            if (ofrmUnhide.oDtHiddenModule.Rows.Count == 0)
            {
                return;
            }
            ofrmUnhide.ShowDialog();
            if (ofrmUnhide.Updated == 1)
            {
                RefreshExplorerTree();
            }
        }

        /// <summary>
        /// Hides or shows the folder's content in WrenchENT (view mode 3, MANUALY_ADDED_ONLY: content only on the web).
        /// </summary>
        private void tsmPHideWrenchEnt_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            DataTable oDt = Qry("SELECT ISNULL(MANUALY_ADDED_ONLY, 0) FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iFolderId);
            int iMode = oDt.Rows.Count > 0 && oTools.ConvertToInt(oDt.Rows[0][0].ToString()) == 3 ? 0 : 3;
            Exec("UPDATE EXPLORER_FOLDER SET MANUALY_ADDED_ONLY = @p0 WHERE FOLDER_ID = @p1", iMode, iFolderId);
            tsmPHideWrenchEnt.Checked = iMode == 3;
            RefreshRightClick();
        }

        private void tsmHideWrenchEnt_Click(object sender, EventArgs e)
        {
            tsmPHideWrenchEnt_Click(sender, e);
        }

        /// <summary>
        /// A shortcut on My Desktop to the focused folder or level.
        /// </summary>
        private void tsmiPCreateShortcut_Click(object sender, EventArgs e)
        {
            CreateShortcut(0);
        }

        /// <summary>
        /// The folder's rule (frmCreateRuleExplorer); the folder then shows what the rule selects.
        /// </summary>
        private void tsmCreateRule_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            using (frmCreateRuleExplorer oRule = new frmCreateRuleExplorer(ref oTools, iFolderId, NodeInt("OBJECT_CATEGORY")))
            {
                oRule.iFolderSubType = NodeInt("OBJECT_SUB_CATEGORY");
                oRule.iManage = IsFolderOwner(iFolderId) ? 0 : 1;
                oRule.ShowDialog(this);
            }
            RefreshExplorerTree();
            RefreshRightClick();
        }

        /// <summary>
        /// The properties the folder hands to documents added into it (frmInheritRule).
        /// </summary>
        private void tsmInheritRule_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            using (frmInheritRule oInherit = new frmInheritRule(ref oTools, iFolderId, NodeInt("OBJECT_CATEGORY"), -1))
            {
                oInherit.ShowDialog(this);
            }
        }

        /// <summary>
        /// The folder's custom list values (frmCustomPersonalFolderLOV).
        /// </summary>
        private void tsmAssignCustomPropertyLOVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            using (frmCustomPersonalFolderLOV oLov = new frmCustomPersonalFolderLOV(ref oTools, iFolderId))
            {
                oLov.ShowDialog(this);
            }
        }

        /// <summary>
        /// Archives the folder tree with its files and an Excel index (frmPersonalFolderArchive).
        /// </summary>
        private void tsmBulkCopyOut_Click(object sender, EventArgs e)
        {
            int iFolderId = FocusedFolderId();
            if (iFolderId < 0)
            {
                return;
            }
            using (frmPersonalFolderArchive oArchive = new frmPersonalFolderArchive(ref oTools, iFolderId))
            {
                oArchive.ShowDialog(this);
            }
        }

        /// <summary>
        /// Adds several documents at once into the focused folder.
        /// </summary>
        private void tsmBulkImportPersonalFolder_Click(object sender, EventArgs e)
        {
            if (FocusedFolderId() > 0)
            {
                AddMultipleDocs();
            }
        }

        /// <summary>
        /// Writes an Excel template for a folder structure (FOLDER_NAME, PARENT_FOLDER_NAME).
        /// </summary>
        private void tsmGenerateTemplate_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog objSaveFileDialog = new SaveFileDialog())
            {
                objSaveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                objSaveFileDialog.FileName = "FolderTemplate.xlsx";
                if (objSaveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                DataTable oDt = new DataTable("FOLDERS");
                oDt.Columns.Add("FOLDER_NAME", typeof(string));
                oDt.Columns.Add("PARENT_FOLDER_NAME", typeof(string));
                SpreadsheetGear.IWorkbook oWB = SpreadsheetGear.Factory.GetWorkbook();
                oWB.Worksheets["Sheet1"].Cells["A1"].CopyFromDataTable(oDt, SpreadsheetGear.Data.SetDataFlags.None);
                oWB.SaveAs(objSaveFileDialog.FileName, SpreadsheetGear.FileFormat.OpenXMLWorkbook);
            }
        }

        /// <summary>
        /// Creates folders from an Excel file of the template's form under the focused folder (or the
        /// root): each row a FOLDER_NAME under PARENT_FOLDER_NAME (empty: the target; else a folder of
        /// an earlier row).
        /// </summary>
        private void tsmImportFromExcel_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog objOpenFileDialog = new OpenFileDialog())
            {
                objOpenFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                if (objOpenFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    int iTarget = NodeInt("IS_P_FOLDER_ITEM") == 1 ? NodeInt("GENO_KEY") : 0;
                    Dictionary<string, int> dicCreated = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                    foreach (string[] sCells in ReadFirstSheet(objOpenFileDialog.FileName))
                    {
                        string sName = sCells[0].Trim();
                        if (sName.Length == 0 || sName == "FOLDER_NAME")
                        {
                            continue;
                        }
                        string sParentName = sCells[1].Trim();
                        int iParent = sParentName.Length > 0 && dicCreated.ContainsKey(sParentName) ? dicCreated[sParentName] : iTarget;
                        dicCreated[sName] = CreatePersonalFolder(iParent, sName);
                    }
                    RefreshExplorerTree();
                    MessageBox.Show(dicCreated.Count + " folder(s) created.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// The first two columns of the rows of an .xlsx file's first sheet (cell texts, shared strings resolved).
        /// </summary>
        private static List<string[]> ReadFirstSheet(string sFile)
        {
            List<string[]> lstRows = new List<string[]>();
            using (System.IO.Packaging.Package oPkg = System.IO.Packaging.Package.Open(sFile, FileMode.Open, FileAccess.Read))
            {
                List<string> lstShared = new List<string>();
                Uri oUriShared = new Uri("/xl/sharedStrings.xml", UriKind.Relative);
                if (oPkg.PartExists(oUriShared))
                {
                    System.Xml.XmlDocument oXmlShared = new System.Xml.XmlDocument();
                    oXmlShared.Load(oPkg.GetPart(oUriShared).GetStream());
                    foreach (System.Xml.XmlNode oXmlItem in oXmlShared.DocumentElement.ChildNodes)
                    {
                        lstShared.Add(oXmlItem.InnerText);
                    }
                }
                System.Xml.XmlDocument oXmlSheet = new System.Xml.XmlDocument();
                oXmlSheet.Load(oPkg.GetPart(new Uri("/xl/worksheets/sheet1.xml", UriKind.Relative)).GetStream());
                foreach (System.Xml.XmlNode oXmlRow in oXmlSheet.GetElementsByTagName("row"))
                {
                    string[] sCells = new string[] { string.Empty, string.Empty };
                    foreach (System.Xml.XmlNode oXmlCell in oXmlRow.ChildNodes)
                    {
                        string sRef = oXmlCell.Attributes["r"] == null ? string.Empty : oXmlCell.Attributes["r"].Value;
                        int iCol = sRef.StartsWith("A") ? 0 : sRef.StartsWith("B") ? 1 : -1;
                        if (iCol < 0)
                        {
                            continue;
                        }
                        string sValue = oXmlCell.InnerText;
                        if (oXmlCell.Attributes["t"] != null && oXmlCell.Attributes["t"].Value == "s")
                        {
                            sValue = lstShared[int.Parse(sValue)];
                        }
                        sCells[iCol] = sValue;
                    }
                    lstRows.Add(sCells);
                }
            }
            return lstRows;
        }

        #endregion
    }
}
