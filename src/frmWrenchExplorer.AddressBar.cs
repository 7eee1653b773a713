/*
 * Handles the explorer form's document actions, address-bar navigation and address-bar
 * suggestions, and opens objects by their number. Each document action builds a new
 * Document.DocumentTools over the shared oTools and calls one operation. A failing result becomes
 * an exception whose message appears in a message box. The multi-row actions read the selected
 * rows of the focused grid view, collect their ITEM_ID values into a DataTable, and pass it either
 * to bulk removal or to the bulk update form. Navigation turns the backslash-separated combo text
 * into a "-->"-joined path, finds its GENO_KEY in oDsGenealogy and focuses that node in
 * xtlExplorer, or else opens one of five fixed screens. BreadCrumbDisplayStyle fills the combo's
 * dropdown with the same names that GotoFolder accepts.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Base;

using Shared;
using WMsg;
using Document;

namespace WelleRa
{
    public partial class frmWrenchExplorer
    {
        #region Document
        
        /// <summary>
        /// Runs Replace_Doc for one document id. A return below 1 is turned into an exception
        /// carrying sErr, so RefreshRightClick runs only after a replace that returned 1 or more.
        /// </summary>
        private void ReplaceDocument(int iDocID)
        {
            try
            {
                DataSet dsAttrFBTypes = new DataSet();
                string sErr = string.Empty;

                var objDoc = new Document.DocumentTools(ref this.oTools);

                if (objDoc.Replace_Doc(iDocID, out dsAttrFBTypes, out sErr) < 1)
                    throw new Exception(sErr);

                RefreshRightClick();
            }
            catch (Exception exp)
            {
                // An exception with an empty message is dropped without a box, so a failing
                // Replace_Doc that leaves sErr empty produces no visible message.
                if (exp.Message.Length > 0)
                {
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Fetches the FILE_ID/IDOC_ID pair of one document through the DOC_INFO to FILE_INDEX join
        /// and hands that result set to CopyOut. A CopyOut return below 1 is shown as a warning
        /// carrying sErr.
        /// </summary>
        private void CopyOutDocument(int iDocID)
        {
            try
            {
                string sErr = string.Empty;
                var objDoc = new Document.DocumentTools(ref this.oTools);
                int iReturn = -1;
                string iMessage = "";
                string[] sQuery = new string[1];
                System.Data.DataSet odataset = null;
                sQuery[0] = "*, SELECT DI.FILE_ID,DI.IDOC_ID FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocID;
                iReturn = this.oTools.GetData(this.oTools.Native, sQuery, ref odataset, ref iMessage);
                // A GetData return other than 1 shows iMessage but does not stop the method;
                // CopyOut still runs with whatever odataset holds at that point.
                if (iReturn != 1)
                {
                    MessageBox.Show(iMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (objDoc.CopyOut(odataset, ref sErr) < 1)
                    throw new Exception(sErr);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Same as the int overload, but takes a comma-separated list of document ids and copies
        /// them all out in one CopyOut call.
        /// </summary>
        private void CopyOutDocument(string sDocID)
        {
            try
            {
                string sErr = string.Empty;
                var objDoc = new Document.DocumentTools(ref this.oTools);
                int iReturn = -1;
                string iMessage = "";
                string[] sQuery = new string[1];
                System.Data.DataSet odataset = null;
                List<string> lstDocIds = new List<string>();
                // A null argument counts as empty. Each piece is trimmed and kept only if
                // int.TryParse accepts it, and it is stored as the parsed value rewritten. For
                // example, " 12, x,7 " yields "12" and "7", and "x" is dropped.
                foreach (string sId in (sDocID ?? string.Empty).Split(','))
                {
                    int iId;
                    if (int.TryParse(sId.Trim(), out iId))
                        lstDocIds.Add(iId.ToString());
                }
                // Only the rewritten integers are joined into the IN list, so the list holds
                // nothing but digits, minus signs and commas.
                sQuery[0] = "*, SELECT DI.FILE_ID,DI.IDOC_ID FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID IN (" + string.Join(",", lstDocIds) + ")";
                iReturn = this.oTools.GetData(this.oTools.Native, sQuery, ref odataset, ref iMessage);
                if (iReturn != 1)
                {
                    MessageBox.Show(iMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (objDoc.CopyOut(odataset, ref sErr) < 1)
                    throw new Exception(sErr);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens one document through DocumentTools.View, passing -1 for its last two arguments.
        /// The start time is taken before the try block.
        /// </summary>
        private void ViewDocument(int iDocID)
        {
            TimeSpan stTime1 = DateTime.Now.TimeOfDay;
           
            try
            {
                string sErr = string.Empty;
                var objDoc = new Document.DocumentTools(ref this.oTools);
                if (objDoc.View(iDocID, ref sErr, -1, -1) < 1)
                    throw new Exception(sErr);
            }
            catch (Exception exp)
            {
                if (exp.Message.Length > 0)
                {
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            // This call sits outside the try/catch, so the elapsed time is logged under
            // "ExpViewDocument" whether View succeeded or failed.
            oTools.PrintDiagResult("ExpViewDocument", stTime1);
        }
        /// <summary>
        /// Calls Remove in "check" mode for one document, then sets CurrentPage from the page
        /// selector and reloads the page.
        /// </summary>
        private void RemoveDocument(int iDocID)
        {
            try
            {
                string sErr = string.Empty;
                var objDoc = new Document.DocumentTools(ref this.oTools);

                // The nested if throws only when Remove returns below 1 and sErr is non-empty. A
                // below-1 return with an empty sErr falls through to the page refresh as if it had
                // succeeded.
                if (objDoc.Remove(iDocID, true, ref sErr,"check") < 1)
                    if(sErr != string.Empty)
                   throw new Exception(sErr);
                // CurrentPage becomes the zero-based tscPage index plus one; index 0 gives page 1
                // and index 2 gives page 3. FetchPageDetails then reloads that page.
                CurrentPage = tscPage.SelectedIndex+1;
                 FetchPageDetails();
            }
            catch (Exception exp)
            {
                // On any failure the pending operation state in oTools, the copy id and sDocmtName
                // are reset before the warning, so no document stays recorded as pending.
                oTools.DOC_OPERATION = "NULL";
                oTools.iDOCID_COPY = 0;
                sDocmtName = "";
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Runs the same "check" Remove before a cut. Only on success does it record the document
        /// in oTools.iDOCID_COPY.
        /// </summary>
        private void ValidateForCutDocument(int iDocID)
        {
            try
            {
                string sErr = string.Empty;
                var objDoc = new Document.DocumentTools(ref this.oTools);

                // The threshold here is below 0, unlike RemoveDocument's below 1, so a return of 0
                // counts as passing and the id is recorded.
                if (objDoc.Remove(iDocID, true, ref sErr, "check") < 0)
                    throw new Exception(sErr);
               oTools.iDOCID_COPY =iDocID;
            }
            catch (Exception exp)
            {
                oTools.DOC_OPERATION = "NULL";
                oTools.iDOCID_COPY = 0;
                sDocmtName = "";
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Removes the documents selected in the focused grid view. It uses the single-document
        /// Remove when one row is selected and RemoveMultipleDoc otherwise.
        /// </summary>
        private void RemoveMultipleDocument(int iDoid)
        {
            int i = -1;
            string errString = "";
            System.Data.DataTable dtSelecteddocIds = new System.Data.DataTable();

            // The warning appears only when the grid is not focused and its focused view has no
            // rows. If either condition fails, the method goes on to read the selection.
            if (gcObjets.Focused == false && !(gcObjets.FocusedView.RowCount > 0))
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6680"), 713009, true),
                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                try
                {
                    // Only docID is filled below. The other columns give dtSelecteddocIds the
                    // layout handed to RemoveMultipleDoc.
                    dtSelecteddocIds.Columns.Add("docID");
                    dtSelecteddocIds.Columns.Add("docNo");
                    dtSelecteddocIds.Columns.Add("docDesc");
                    dtSelecteddocIds.Columns.Add("createdBY");
                    dtSelecteddocIds.Columns.Add("fileID");
                    dtSelecteddocIds.Columns.Add("error_log");
                    // Adding the two extra columns sits in its own try whose failure is ignored,
                    // so the table is still used without them.
                    try
                    {
                        dtSelecteddocIds.Columns.Add("CLIENT_DOC_NO");
                        dtSelecteddocIds.Columns.Add("VENDOR_DOC_NO");
                    }
                    catch
                    {
                    }
                    int[] intSelectedRows = new int[100];
                    int j = 0;
                    intSelectedRows = (gcObjets.FocusedView as ColumnView).GetSelectedRows();
                    // drems is sized to the selection. j counts each row fetched, so it ends equal
                    // to intSelectedRows.Length and the second loop covers every selected row.
                    DataRow[] drems = new DataRow[intSelectedRows.Length];

                    if (intSelectedRows != null && intSelectedRows.Length > 0)
                    {
                        for (int i1 = 0; i1 < intSelectedRows.Length; i1++)
                        {
                            drems[i1] = (gcObjets.FocusedView as ColumnView).GetDataRow(intSelectedRows[i1]);
                            j = j + 1;
                        }

                        for (int i1 = 0; i1 < j; i1++)
                        {
                            DataRow dr = dtSelecteddocIds.NewRow();
                            // Each grid row's ITEM_ID is converted to int and stored as the
                            // document id. A non-numeric value throws, which the outer catch
                            // absorbs silently.
                            dr["docID"] = Convert.ToInt32(drems[i1]["ITEM_ID"]);
                            dtSelecteddocIds.Rows.Add(dr);
                            dtSelecteddocIds.AcceptChanges();
                        }
                    }

                    // An empty selection returns without any message, before the cursor has been
                    // changed.
                    if (dtSelecteddocIds.Rows.Count <= 0)
                        return;

                    var objDoc = new Document.DocumentTools(ref this.oTools);
                    // A single selection uses the Remove overload with mode "remove" and a decimal
                    // passed by ref. A return of -1 shows errString, a return of 1 sets
                    // bOperationSuccess and shows the success message, and any other return shows
                    // nothing.
                    if (dtSelecteddocIds.Rows.Count == 1) // If only one doc selected remove 
                    {
                        try
                        {
                            decimal g;
                            

                            g = 0;
                            // "DOCID" finds the column added as "docID", because DataTable column
                            // lookup by name falls back to a case-insensitive match.
                            var id = Convert.ToInt32(dtSelecteddocIds.Rows[0]["DOCID"].ToString());
                          
                            i = objDoc.Remove(id, true, true, ref g, ref errString, "remove");
                            if (i == -1) //error
                            {
                                MessageBox.Show(errString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (i == 1)
                            {
                                bOperationSuccess = true;
                                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_834"), 708005, true),
                             oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }

                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the removal are only logged, and a failure of the
                            // logging itself is swallowed, so the user sees no box in this case.
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "FrameWork");
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // In the multi-row path, success is judged by whether dtPartialRes came
                        // back with rows, not by the return value i. Only then does
                        // FetchPageDetails reload the grid; the single-row path does not reload.
                        DataTable dtPartialRes = new DataTable();
                        oTools.Msg("Removing Multiple Documents..");
                        // The wait cursor covers only the RemoveMultipleDoc call. The catch and
                        // the line after the if/else reset the cursor, so an exception thrown
                        // during the call does not leave it stuck.
                        Cursor.Current = Cursors.WaitCursor;
                        i = objDoc.RemoveMultipleDoc(ref dtSelecteddocIds, true, ref errString, ref dtPartialRes);
                        Cursor.Current = Cursors.Default;
                        if (dtPartialRes.Rows.Count > 0)
                        {
                            bOperationSuccess = true;
                            FetchPageDetails();
                        }
                    }
                }
                catch
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Collects the ids of the selected grid rows and opens the bulk document update form on
        /// them as an MDI child of this form's parent.
        /// </summary>
        private void UpdateDocDtails()
        {
            DataTable dtSelecteddocIds = new DataTable();
            int[] selectedRowHandles = null;

            selectedRowHandles = (gcObjets.FocusedView as ColumnView).GetSelectedRows();
            // As in RemoveMultipleDocument, the warning needs both an unfocused grid and an empty
            // selection. A focused grid with nothing selected passes here and then returns at the
            // empty-table check below without a message.
            if (gcObjets.Focused == false && selectedRowHandles.Length < 1)
            {
                
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6680"), 713009, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                {
                    try
                    {
                     
                        dtSelecteddocIds.Columns.Add("IDOC_ID");

                        int[] intSelectedRows = null;
                        int j = 0;
                        intSelectedRows = (gcObjets.FocusedView as ColumnView).GetSelectedRows();
                        DataRow[] drems = new DataRow[intSelectedRows.Length];

                        for (int i = 0; i < intSelectedRows.Length; i++)
                        {
                            drems[i] = (gcObjets.FocusedView as ColumnView).GetDataRow(intSelectedRows[i]);
                            j = j + 1;
                        }

                        for (int i = 0; i < j; i++)
                        {
                            DataRow dr = dtSelecteddocIds.NewRow();
                            // "iDOC_ID" writes to the IDOC_ID column through the case-insensitive
                            // column lookup; the value comes from the row's ITEM_ID.
                            dr["iDOC_ID"] = Convert.ToInt32(drems[i]["ITEM_ID"]);
                            dtSelecteddocIds.Rows.Add(dr);
                            dtSelecteddocIds.AcceptChanges();
                        }

                        if (dtSelecteddocIds.Rows.Count <= 0)
                            return;

                        

                        if (dtSelecteddocIds.Rows.Count > 0)
                        {
                            try
                            {
                                List<int> DocIds = new List<int>();
                                var id = Convert.ToInt32(dtSelecteddocIds.Rows[0]["iDOC_ID"].ToString());
                                foreach (DataRow dr in dtSelecteddocIds.Rows)
                                {
                                    DocIds.Add(Convert.ToInt32(dr["iDOC_ID"].ToString()));
                                }

                                Boolean bnew;
                                bnew = true;
                                // The form instance is kept in oEditMultipleDocument and reused. A
                                // new one is built only when the field is null or the previous
                                // form has been disposed, for example after the user closed it.
                                if (oEditMultipleDocument == null)
                                {
                                    oEditMultipleDocument = new Document.frmBulkDocumentUpdate(ref oTools);
                                }
                                else
                                {
                                    if (oEditMultipleDocument.IsDisposed)
                                    {
                                        oEditMultipleDocument = new Document.frmBulkDocumentUpdate(ref oTools);
                                    }
                                }
                                // DocIDList is assigned before Load and Show. On a reused form
                                // this replaces the ids from the previous call.
                                oEditMultipleDocument.DocIDList = DocIds;
                                this.oEditMultipleDocument.WindowState = FormWindowState.Normal;
                                UIOperations.Load(oEditMultipleDocument.Text, this.oEditMultipleDocument, ref bnew);
                                // The form is attached to the same MDI parent as the explorer and
                                // centred, then shown and brought to the front.
                                this.oEditMultipleDocument.MdiParent = this.MdiParent;
                                this.oEditMultipleDocument.StartPosition = FormStartPosition.CenterScreen;
                                this.oEditMultipleDocument.Show();
                                this.oEditMultipleDocument.BringToFront();


                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "FrameWork");
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            finally
            {
            }
        }

        #endregion


        #region GotoFolder

        /// <summary>
        /// Navigates the tree to the path typed in tsComboAddress, or opens a fixed screen when the
        /// path is one of the special names.
        /// </summary>
        private void GotoFolder()
        {
            int iGenoKey = -2;
          
            string sOutputPath = string.Empty;
            TreeListNode node = null;
            try
            {
                // If the address text, with backslashes written as "-->", equals oTools.sLevelName
                // ignoring case and outer spaces, the text is reset to "My Desktop" and sLevelName
                // is cleared. For example, sLevelName "Projects-->Site A" and text "projects\Site
                // A" match.
                if (oTools.sLevelName != string.Empty)
                {
                    if (tsComboAddress.Text.Length > 0)
                    {
                        string fname = tsComboAddress.Text.Trim();
                        fname = fname.Replace(@"\", "-->");
                        if (oTools.sLevelName.ToUpper().Trim().Equals(fname.ToUpper().Trim()))
                        {
                            tsComboAddress.Text = "My Desktop";
                            oTools.sLevelName = string.Empty;
                        }
                    }
                }

                if (string.IsNullOrWhiteSpace(tsComboAddress.Text))
                {
                    return;
                }

                // Any text other than "SMART FOLDERS" (compared upper-cased) expands nbgFolders.
                // That one name instead targets the node iPersonalFoderId.
                if (!tsComboAddress.Text.Trim().ToUpper().Equals("SMART FOLDERS"))
                {
                    nbgFolders.Expanded = true;
                }
                else
                    iGenoKey = iPersonalFoderId;

                // "MY DESKTOP" maps straight to GENO_KEY 1 without any table lookup.
                if (tsComboAddress.Text.Trim().ToUpper().Equals("MY DESKTOP"))
                    iGenoKey = 1;
                else
                {
                    // The first backslash segment decides the lookup column. Paths starting with
                    // "PRODUCT STRUCTURE" are matched on GENEALOGY_STRING, and all others on
                    // GEN_STR_DISP_STYLE_CODE. Both use the "-->" form in sOutputPath.
                    string[] sTypeDList = tsComboAddress.Text.Split(new char[] { '\\' });
                    sOutputPath = tsComboAddress.Text.Trim().Replace("\\", "-->");

                    DataRow[] odrSearchResult=null;

                    // For the Smart Folders path the lookup is skipped unless bIsFromComboAddress
                    // is set. The flag is cleared right after, so it affects only one call. When
                    // the lookup is skipped, no switch case matches and iGenoKey keeps
                    // iPersonalFoderId.
                    if (oTools.CompileSQL(sOutputPath).ToUpper()!="SMART FOLDERS" || bIsFromComboAddress)
                    {
                        if (sTypeDList[0].ToUpper().Equals("PRODUCT STRUCTURE"))
                            odrSearchResult = oDsGenealogy.Tables[0].Select(string.Format("GENEALOGY_STRING = '{0}'", oTools.CompileSQL(sOutputPath)));
                        else
                            odrSearchResult = oDsGenealogy.Tables[0].Select(string.Format("GEN_STR_DISP_STYLE_CODE ='{0}'", oTools.CompileSQL(sOutputPath)));
                       
                    }
                     bIsFromComboAddress = false;
                    if (odrSearchResult != null && odrSearchResult.Length > 0)
                    {
                        // Only the first matching row is used. If its GENO_KEY does not parse,
                        // TryParse sets iGenoKey to 0, which is not -2, so the tree is searched
                        // for key 0.
                        int.TryParse(odrSearchResult[0]["GENO_KEY"].ToString(), out iGenoKey);
                    }
                    else
                    {
                        // With no genealogy match, the case-sensitive switch opens one of the five
                        // screens that BreadCrumbDisplayStyle offers as fixed entries. iGenoKey
                        // then stays -2, so no tree node is touched.
                        switch (sOutputPath)
                        {
                            case "Transmittal":
                                ShowTransmittal();
                                break;
                            case "Workspace":
                                LoadWS();
                                break;
                            case "Document Search":
                                ShowDocSearch();
                                break;                     
                            case "Custom Reports":
                                ShowCustomReport();
                                break;

                            case "Dashboard":
                                ShowDashboard();
                                break;
                        }
                    }
                }
                // -2 marks "no node to select". A key with no matching node in xtlExplorer returns
                // silently here, unlike GotoFolder(int), which warns.
                if (iGenoKey != -2)
                {
                    node = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iGenoKey);
                    if (node == null) 
                        return;
                
                    node.Selected = true;
                    node.Expanded = true;
                    xtlExplorer.FocusedNode = node;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            finally
            {
                node = null;
            }

            
        }

        /// <summary>
        /// Selects, expands and focuses the tree node with the given GENO_KEY. A key of -2 does
        /// nothing, and a key with no matching node shows message M_8119.
        /// </summary>
        private void GotoFolder(int iGenoKey)
        {
            try
            {

                if (iGenoKey != -2)
                {
                    TreeListNode node = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iGenoKey);
                    if (node != null)
                    {
                        node.Selected = true;
                        node.Expanded = true;
                        xtlExplorer.FocusedNode = node;
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_8119"),
                      oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                }


            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion


        #region BreadCrumbDisplayStyle
        /// <summary>
        /// Rebuilds the address combo's suggestion list as the user types. It returns -1 for
        /// navigation keys and whenever no suggestion is shown, and 1 otherwise. Enter, Down,
        /// Escape and Up match no branch and return 1 with the list unchanged.
        /// </summary>
        private int BreadCrumbDisplayStyle(object sender, KeyEventArgs e)
        {
            DataSet odsAddr = null;
            DataView dvGen = null;
            DataTable odtAddr = null;
            DataTable odtSearch = null;
            try
            {
                // Back or Delete on empty text leaves a single empty item and closes the dropdown,
                // so old suggestions do not stay visible.
                if ((e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) && string.IsNullOrWhiteSpace(tsComboAddress.Text))
               {
                    tsComboAddress.Items.Clear();
                    tsComboAddress.DroppedDown = false;
                    tsComboAddress.Items.Add(string.Empty);
                }
                else if ((e.Shift && e.KeyCode == Keys.Home) ||
                    (e.Shift && e.KeyCode == Keys.End) ||
                    (e.KeyCode == Keys.Home || e.KeyCode == Keys.End ||
                    e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) || e.KeyCode== Keys.ShiftKey)
                {
                    return -1;
                }
                else if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Down && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Up)
                {
                    // The caret position is saved before Items.Clear and restored afterwards, so
                    // the user's typing position is kept.
                    int cursorSelectionStart = tsComboAddress.SelectionStart;
                    tsComboAddress.Items.Clear();
                    tsComboAddress.SelectionStart = cursorSelectionStart;
                    // The tree's data source is read as a DataView and its table is copied, so the
                    // rows added and renamed below never reach the tree's own data.
                    dvGen = (DataView)xtlExplorer.DataSource;
                    odtAddr = dvGen.Table.Copy();
                    if (odtAddr != null && odtAddr.Rows.Count > 0)
                    {
                        try
                        {
                            odsAddr = new DataSet();
                            odsAddr.Tables.Add(odtAddr);

                            // Five fixed entries are appended with only GEN_STR_DISP_STYLE_CODE
                            // set. Their names are the exact strings GotoFolder's switch handles
                            // when no genealogy row matches.
                            DataRow dr = odsAddr.Tables[0].NewRow();
                            dr["GEN_STR_DISP_STYLE_CODE"] = "Transmittal";
                            odsAddr.Tables[0].Rows.Add(dr);

                            dr = odsAddr.Tables[0].NewRow();
                            dr["GEN_STR_DISP_STYLE_CODE"] = "Workspace";
                            odsAddr.Tables[0].Rows.Add(dr);

                            dr = odsAddr.Tables[0].NewRow();
                            dr["GEN_STR_DISP_STYLE_CODE"] = "Document Search";
                            odsAddr.Tables[0].Rows.Add(dr);

                            dr = odsAddr.Tables[0].NewRow();
                            dr["GEN_STR_DISP_STYLE_CODE"] = "Custom Reports";
                            odsAddr.Tables[0].Rows.Add(dr);

                            dr = odsAddr.Tables[0].NewRow();
                            dr["GEN_STR_DISP_STYLE_CODE"] = "Dashboard";
                            odsAddr.Tables[0].Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, "BreadCrumbDisplayStyle", this.Name, "WrenchENT");
                            }

                            catch
                            {
                            }
                        }

                        try
                        {
                            string strRowSearhString = string.Empty;
                            DataRow[] dRows = null;
                            strRowSearhString = tsComboAddress.Text.Replace("\\", "-->");
                            // When the typed text contains "Product Structure" (case-sensitive),
                            // the rows whose code is exactly "Material BOM" or "Standard BOM" are
                            // picked before the prefix filter runs.
                            if (strRowSearhString.Contains("Product Structure"))
                            {
                                dRows = odsAddr.Tables[0].Select("GEN_STR_DISP_STYLE_CODE = 'Material BOM' OR GEN_STR_DISP_STYLE_CODE = 'Standard BOM'");
                            }

                            // Suggestions are the rows whose code starts with the typed text in
                            // "-->" form; for example, "Work" matches "Workspace". ToTable takes a
                            // snapshot of the filtered rows.
                            odsAddr.Tables[0].DefaultView.RowFilter = string.Format("GEN_STR_DISP_STYLE_CODE LIKE '{0}%'",oTools.CompileSQL(strRowSearhString));
                            odtSearch = odsAddr.Tables[0].DefaultView.ToTable();                           
                            if (dRows != null && dRows.Length > 0)
                            {
                                // The picked BOM rows are renamed with a "Product Structure-->"
                                // prefix and appended to the snapshot whether or not they passed
                                // the filter. For example, "Material BOM" is offered as "Product
                                // Structure\Material BOM".
                                for (int i = 0; i < dRows.Length; i++)
                                {
                                    dRows[i]["GEN_STR_DISP_STYLE_CODE"] =
                                        "Product Structure-->" + dRows[i]["GEN_STR_DISP_STYLE_CODE"];
                                }
                                dRows.CopyToDataTable(odtSearch, LoadOption.OverwriteChanges);
                            }
                        }
                        catch (Exception)
                        {
                            
                        }

                        if (odtSearch != null && odtSearch.Rows.Count > 0)
                        {
                            // blnTypedInCombo is true only while DroppedDown is being set to true,
                            // then reset at once.
                            blnTypedInCombo = true;
                            tsComboAddress.DroppedDown = true;
                            blnTypedInCombo = false;
                            string strAddressBarText = string.Empty;

                            foreach (DataRow dr in odtSearch.Rows)
                            {
                                strAddressBarText = string.Empty;
                                // Each match is shown in backslash form, the inverse of the "-->"
                                // conversion, and added only if it is not already in the list, so
                                // duplicate codes appear once.
                                strAddressBarText = dr["GEN_STR_DISP_STYLE_CODE"].ToString().Replace("-->", "\\").ToString();
                                if (!tsComboAddress.Items.Contains(strAddressBarText))
                                    tsComboAddress.Items.Add(strAddressBarText);
                            }
                        }
                        else
                        {
                            //prevent auto expanding the drop down when no items found
                            tsComboAddress.Items.Add(string.Empty);
                            tsComboAddress.DroppedDown = false;
                            // Returning -1 here, and at the other empty-result exit, tells the
                            // caller that no suggestions are shown.
                            return -1;
                        }
                    }
                    else
                    {
                        //prevent auto expanding the drop down when no items found
                        tsComboAddress.Items.Add(string.Empty);
                        return -1;
                    }
                }
            }
            finally
            {
                odsAddr = null;
                dvGen = null;
                odtAddr = null;
                odtSearch = null;
            }
            return 1;
        }

        #endregion


        #region OpenObjectsFromAddressBar
        /// <summary>
        /// Resolves sObjNo to an id for the given object type with GetObjectIDFromObjectNo, then
        /// opens the matching screen. Lookup errors come back to the caller through sErr, and the
        /// id is passed on as it is. Types not listed in the switch do nothing.
        /// </summary>
        private void OpenObjectsFromAddressBar(string sObjNo, int iObjType, ref string sErr)
        {
            int iObjID = -1;
            FrameworkTools objFrameworkTools = new FrameworkTools(ref oTools);
            Utilities.DocumentTools objDocumentTools=null;
            int iResult = 0;
            try
            {
                switch (iObjType)
                {

                    case ((int)Shared.Enumerators.eObjectTypeID.OTSO)://OTSo
                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.OTSO, ref iObjID, ref sErr);
                        OpenScreens(Shared.Enumerators.Objects.Order, iObjID, -1, sObjNo);
                        break;
                    case ((int)Shared.Enumerators.eObjectTypeID.WBS)://WBS
                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.WBS, ref iObjID, ref sErr);
                        OpenScreens(Shared.Enumerators.Objects.WBS_BREAKDOWN, iObjID, -1, sObjNo);
                        break;
                    case ((int)Shared.Enumerators.eObjectTypeID.CR)://CR
                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.CR, ref iObjID, ref sErr);
                        OpenScreens(Shared.Enumerators.Objects.CR, iObjID, -1, sObjNo);                       
                        break;
                    case ((int)Shared.Enumerators.eObjectTypeID.DCN)://DCN
                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.DCN, ref iObjID, ref sErr);
                        OpenScreens(Shared.Enumerators.Objects.DCN, iObjID, -1, sObjNo);                                         
                        break;
                    case ((int)Shared.Enumerators.eObjectTypeID.BOM)://BOM_HDR   
                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.BOM, ref iObjID, ref sErr);
                        // BOM numbers open through OpenBOMDetails rather than OpenScreens, and
                        // also receive the object number.
                        OpenBOMDetails(iObjID,sObjNo);
                        break;
                    case ((int)Shared.Enumerators.eObjectTypeID.Document)://DOC_INFO + GENEALOGY      
                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.Document, ref iObjID, ref sErr);

                        // For documents, the cached double-click choice decides the action. If the
                        // cache holds None, the user is asked. Viewable opens the viewer through
                        // ViewDocument and Editable opens the document screen; any other result
                        // does nothing.
                        objDocumentTools = new Utilities.DocumentTools(ref oTools);

                        objDocumentTools.GetCachedOperation(ref iResult, ref sErr);

                        if (iResult == (int)Shared.Enumerators.eDocType.None)
                        {
                            objDocumentTools.ShowMessageForDoubleClickOperation(ref iResult, ref sErr, true);
                        }
                        if (iResult == (int)Shared.Enumerators.eDocType.Viewable)
                        {
                            ViewDocument(iObjID);
                        }
                        else if (iResult == (int)Shared.Enumerators.eDocType.Editable)
                        {
                            OpenScreens(Shared.Enumerators.Objects.Doc, iObjID, -1, sObjNo);
                        }
                        break;

                    case ((int)Shared.Enumerators.eObjectTypeID.PART)://PART_MASTER + GENEALOGY

                        oTools.GetObjectIDFromObjectNo(sObjNo, (int)Shared.Enumerators.eObjectTypeID.PART, ref iObjID, ref sErr);
                        OpenScreens(Shared.Enumerators.Objects.Part, iObjID, -1, sObjNo);
                        break;
                }
            }
            finally
            {
                objFrameworkTools = null;
            }
        }


        /// <summary>
        /// Older variant that queries each object type directly by number, reads only the first
        /// returned row, and opens a screen only when the id column is non-empty. Document and Part
        /// matches also require the genealogy display description to equal sAddrGenealogy, ignoring
        /// case.
        /// </summary>
        [Obsolete]
        private void OpenObjectsFromAddressBar(string sObjNo, int iObjType, string sAddrGenealogy)
        {
            string[] strQryArr = new string[1];
            int iRetVal = -1;
            DataSet objDataSet = new DataSet();
            string strErrorMsg = string.Empty;
            int iObjID = -1;
            // The object type is compared against the raw numbers 5, 6, 3, 4, 8, 0 and 2. Any
            // other number runs no query.
            if (iObjType == 5)                                                         //Open OTSo
            {
                strQryArr[0] = "*,SELECT ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                // Only a GetData return of -1 counts as failure here, so other non-success returns
                // still go on to read objDataSet.
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        if (iObjID != -1)
                        {
                            int iTabIndex = -1;
                            OpenScreens(Shared.Enumerators.Objects.Order, iObjID, iTabIndex, sObjNo);
                        }
                    }
                }

            }
            else if (iObjType == 6)
            {
                // The WBS is found through its order, so sObjNo here is an order number matched
                // against ORDER_MASTER.ORDER_NO.
                strQryArr[0] = @"*,SELECT WH.WBS_ID FROM WBS_HEADER WH
                                INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID WHERE OM.ORDER_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["WBS_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["WBS_ID"].ToString());

                        if (iObjID != -1)
                        {
                            int iTabIndex = -1;
                            OpenScreens(Shared.Enumerators.Objects.WBS_BREAKDOWN, iObjID, iTabIndex, sObjNo);
                        }
                    }
                }
            }
            else if (iObjType == 3)
            {
                strQryArr[0] = "*,SELECT CR_ID FROM CR_MST WHERE CR_REF_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["CR_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["CR_ID"].ToString());
                        if (iObjID != -1)
                        {
                            int iTabIndex = -1;
                            OpenScreens(Shared.Enumerators.Objects.CR, iObjID, iTabIndex, sObjNo);
                        }


                    }
                }
            }
            else if (iObjType == 4)
            {
                strQryArr[0] = "*,SELECT DCN_ID FROM DCN_MST WHERE DCN_REF_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["DCN_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["DCN_ID"].ToString());
                        if (iObjID != -1)
                        {
                            int iTabIndex = -1;
                            OpenScreens(Shared.Enumerators.Objects.DCN, iObjID, iTabIndex, sObjNo);

                        }
                    }
                }
            }
            else if (iObjType == 8)
            {
                // The BOM is found through its parent part, so sObjNo here is a part number and
                // only the first BOM returned is opened.
                strQryArr[0] = "*,SELECT BOM_ID FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID WHERE PART_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["BOM_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["BOM_ID"].ToString());
                        if (iObjID != -1)
                        {
                            OpenBOMDetails(iObjID,sObjNo);

                        }
                    }
                }
            }
            else if (iObjType == 0)                  //Document
            {
                strQryArr[0] = "*,SELECT IDOC_ID,GEN_STR_DISP_STYLE_DESCR FROM DOC_INFO INNER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY WHERE DOC_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["IDOC_ID"].ToString());
                        // A document whose number matches but whose genealogy description differs
                        // from sAddrGenealogy is not opened and no message is shown; the Part
                        // branch behaves the same.
                        if (iObjID != -1 && objDataSet.Tables[0].Rows[0]["GEN_STR_DISP_STYLE_DESCR"].ToString().ToUpper() == sAddrGenealogy.ToUpper())
                        {
                            int iTabIndex = -1;
                            OpenScreens(Shared.Enumerators.Objects.Doc, iObjID, iTabIndex, sObjNo);
                        }
                    }
                }
            }

            else if (iObjType == 2)                  //Part
            {
                strQryArr[0] = "*,SELECT PART_ID,GEN_STR_DISP_STYLE_DESCR FROM PART_MASTER INNER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY WHERE PART_NO=N'" + oTools.CompileSQL(sObjNo) + "'";
                iRetVal = oTools.GetData(oTools.Native, strQryArr, ref objDataSet, ref strErrorMsg);
                if (iRetVal != -1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (objDataSet.Tables[0].Rows[0]["PART_ID"].ToString() != string.Empty)
                            iObjID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["PART_ID"].ToString());
                        if (iObjID != -1 && objDataSet.Tables[0].Rows[0]["GEN_STR_DISP_STYLE_DESCR"].ToString().ToUpper() == sAddrGenealogy.ToUpper())
                        {
                            int iTabIndex = -1;
                            OpenScreens(Shared.Enumerators.Objects.Part, iObjID, iTabIndex, sObjNo);
                        }
                    }
                }
            }
        }

        #endregion

    }
}
