/*
 * Handles the explorer form's toolbar, context-menu and navigation-bar events: paging through the
 * object grid, opening side windows, logging off or exiting, and the new, copy-out, check-in,
 * remove and revise commands. Most command handlers read the first selected row of the grid's
 * default view for LEVEL_NUMBER, ITEM_ID and OBJECT, then branch on the numeric object code (0, 2,
 * 8 or 16) to a matching helper. Check-in, remove and revise set the form-level
 * iToMaintainRampView flag while they run and put it back to 0 in a finally block, so the flag is
 * cleared even when a step throws. The paging buttons only move the page combo's selected index;
 * the combo's change handler is what sets CurrentPage and fetches the page.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;



using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Data;
using WBizLogics;
using WBizLogics.CWorkOrderAdmin;
using WTimeSheetLogics;
using WReportsAdmin;
using WxShared;
using CustomProperties;
using Utilities;
using Document;


namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, Shared.IExplorer
    {

        /// <summary>
        /// Returns true for Document, Transmittal, MOM, MOMDocument and Project, and false for
        /// Category, Folder and every other value through the default branch. For example, passing
        /// Folder gives false, and passing MOM gives true.
        /// </summary>
        private bool Is_LeafLevel(Shared.Enumerators.Objects oExpType)
        {
            bool bRet = false;
            try
            {
                switch (oExpType)
                {
                    case Shared.Enumerators.Objects.Document:
                    case Shared.Enumerators.Objects.Transmittal:
                    case Shared.Enumerators.Objects.MOM:
                    case Shared.Enumerators.Objects.MOMDocument:
                    case Shared.Enumerators.Objects.Project:
                        bRet = true;
                        break;

                    case Shared.Enumerators.Objects.Category:
                    case Shared.Enumerators.Objects.Folder:
                    default:
                        bRet = false;
                        break;
                }
            }
            catch (Exception exp)
            {
                // If anything throws, the error is shown and the method still returns false,
                // because bRet starts out false.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return bRet;
        }


        private void OpenLvObjects()
        {
            try
            {
             
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmUp_Click(object sender, System.EventArgs e)
        {
        }

        private void tsmOpenDetails_Click(object sender, System.EventArgs e)
        {
            OpenDetails();
        }
        /// <summary>
        /// Sets every item in cmnuProjs to the requested visibility, then sets the menu's own
        /// visibility by comparing the number of items visited with the item count.
        /// </summary>
        private void SetMenuVisibleStatus(bool bStatus)
        {
            int iRealCount = 0;
            for (int iCounter = 0; iCounter < cmnuProjs.Items.Count; iCounter++)
            {
                cmnuProjs.Items[iCounter].Visible = bStatus;
                iRealCount++;
            }
            if (iRealCount == cmnuProjs.Items.Count)
                cmnuProjs.Visible = false;
            else
                cmnuProjs.Visible = true;

        }

        /// <summary>
        /// Calls CreateShortcut with the argument 1.
        /// </summary>
        private void tsmCreateShortcut_Click(object sender, System.EventArgs e)
        {
            CreateShortcut(1);
        }

        private void tsmDeleteShortcut_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The shortcut is deleted only after the user confirms with Yes. Any exception
                // from the prompt or the delete is swallowed and the user sees nothing.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_8084"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteShortcut();
                }
            }
            catch
            { }
        }

        private void tsbFirst_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Setting SelectedIndex raises tscPage_SelectedIndexChanged only when the index
                // really changes, and that handler loads the page. If page 1 is already selected,
                // nothing is fetched again.
                CurrentPage = 1;
                tscPage.SelectedIndex = CurrentPage - 1;

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsbPrevious_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clamps at page 1, so pressing Previous on the first page keeps the index at 0
                // and no change event fires.
                CurrentPage = CurrentPage > 1 ? CurrentPage - 1 : 1;
                tscPage.SelectedIndex = CurrentPage - 1;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsbNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clamps at NoofPages. For example, with 5 pages and CurrentPage 5, the page stays
                // 5, the index stays 4, and nothing is reloaded.
                CurrentPage = CurrentPage < NoofPages ? CurrentPage + 1 : NoofPages;
                tscPage.SelectedIndex=CurrentPage - 1;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsbLast_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The combo index is zero-based, so the last page N maps to index N - 1.
                CurrentPage = NoofPages;
                tscPage.SelectedIndex = CurrentPage - 1;
            }           
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tscPage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Converts the zero-based combo index back to a one-based page number before
                // fetching. The paging buttons end up here too, so this is the single place that
                // loads page data.
                CurrentPage = tscPage.SelectedIndex + 1;
                FetchPageDetails();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

     

        private void nbcOptions_Click(object sender, System.EventArgs e)
        {

        }

        private void nbiPrintManager_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowPrintManager();
        }

        private void nbiScanManager_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowScanManager();
        }

        private void nbiReAssignUser_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowReAssignUser();
        }

        private void nbiTimeSheet_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowTimeSheet();
        }

        private void nbiTransmittal_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowTransmittal();
        }

        private void nbiMOM_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowMOM();
        }

        private void nbiSearch_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowDocSearch();
        }
       
        private void nbiMyDesktop_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                bool bOperationSuccess = true;
                if (oWM == null)
                {
                    // The workspace form is created again when it has never been built or has been
                    // closed and disposed; otherwise the open instance is reused and brought up
                    // again.
                    oWM = new WorkSpace.frmWorkspaceMainUI(ref oTools);
                }
                else if (oWM.IsDisposed)
                {
                    oWM = new WorkSpace.frmWorkspaceMainUI(ref oTools);
                }

                oWM.Tag = "Workspace";
                // The Tag must be set before Load, because the tag is what is passed to
                // Shared.UIOperations.Load to identify the window.
                Shared.UIOperations.Load(oWM.Tag, oWM, ref bOperationSuccess);
                oWM.WindowState = FormWindowState.Maximized;
                // The workspace opens maximized as a child of the same MDI parent that hosts this
                // explorer.
                oWM.MdiParent = MdiParent;
                oWM.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void nbiMail_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowMail();
        }

        private void nbiLogOff_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // LoggingOff is raised before ReLogin so that code run during the re-login can
                // tell that a log-off is under way.
                oTools.LoggingOff = true;
                ReLogin(true, true);

            }
            catch (Exception exp)
            {
                try
                {
                    // A failure while logging the error is swallowed, so log-off errors never
                    // reach the user as a message box.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "nbiLogOff", this.Name, " Framework");
                }
                catch
                {
                }
            }
        }

        private void nbiExit_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // LoggingOff is set the same way as for log-off before the exit routine runs. Any
                // exception from the exit is ignored.
                oTools.LoggingOff = true;
                MethodApplicationExit();

            }
            catch
            {
            }
        }

        private void nbiAboutEnterprise_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowAboutMe();
        }

        private void nbiControlSettings_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowControlSettings();
        }
        
        private void tsmNew_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Nothing happens unless a tree node is selected. Only the first selected node is
                // used.
                if (xtlExplorer.Selection.Count == 0 || xtlExplorer.Selection[0] == null)
                    return;

                int iLevel = -1;
                string sIndexName = string.Empty;

                iLevel = System.Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);
                Shared.Enumerators.Objects oExpType = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                // Nodes whose OBJECT is the generic Objects value carry their real type in
                // OBJECT_CATEGORY, so the type is taken from there.
                if (oExpType == Shared.Enumerators.Objects.Objects)
                    oExpType = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT_CATEGORY"];

                // MOM nodes are skipped, so New does nothing for them from this menu.
                if (oExpType == Shared.Enumerators.Objects.MOM)
                    return;  
                // New items are always created with Project_Type.Others. The index name returned
                // through sIndexName is not read afterwards.
                AddNewItems(iLevel, oExpType, Shared.Enumerators.Project_Type.Others, ref sIndexName);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmCopyOut_Click(object sender, System.EventArgs e)
        {
            CopyOut();
        }

        /// <summary>
        /// Collects the ITEM_IDs of the selected and grouped grid rows into a comma-separated list
        /// and hands the list to CopyOutDocument.
        /// </summary>
        private void CopyOut()
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oOutlookView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                DataRow oRow = null;
                int iLevelNumber = -1;
                int iIndexId = -1;
                DataSet dsSet = new DataSet();
                Utilities.DocumentTools tReports = new Utilities.DocumentTools(ref oTools);

                if (oOutlookView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                oRow = oOutlookView.GetDataRow(oOutlookView.GetSelectedRows()[0]);
                // Level and id come from the first selected row only. The level decides whether
                // the id list gets built.
                iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"].ToString());
                iIndexId = Convert.ToInt32(oRow["ITEM_ID"].ToString());

                string sItemIds = string.Empty; ;
                // Fills dsSet with the ITEM_ID of every selected row, including rows that sit
                // inside selected groups.
                tReports.GetGridsSelectedObjectsAndGroupedObjects(oOutlookView, "ITEM_ID",ref dsSet, "");
                // The id list is built only when the first row's level is -999. At any other
                // level, CopyOutDocument receives an empty string.
                if (iLevelNumber == -999)
                {
                    // Joins the ids with commas and no spaces. For example, ids 12, 15 and 20
                    // become "12,15,20".
                    for (int iRow = 0; iRow < dsSet.Tables[0].Rows.Count; iRow++)
                    {
                        if (sItemIds == string.Empty)
                            sItemIds = dsSet.Tables[0].Rows[iRow]["ITEM_ID"].ToString();
                        else
                            sItemIds = sItemIds+","+dsSet.Tables[0].Rows[iRow]["ITEM_ID"].ToString(); 
                    }
                }
      
                CopyOutDocument(sItemIds);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void tsmCheckIn_Click(object sender, System.EventArgs e)
        {
            int iSelectedNodesCount = 0;

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oOutlookView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                DataRow oRow = null;
                int iLevelNumber = -1;
                int iIndexId = -1;
                // Set to 1 for the length of the check-in; the finally block puts it back to 0 on
                // every exit path, including the early returns.
                iToMaintainRampView = 1;
                DataTable dtListid = new DataTable();
                List<int>lstIndexes = new List<int>();
                DataSet dtSelItems=new DataSet();
                int iRowID=0;
                if (oOutlookView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                // When more than one row is selected, the batch check-in dialog is used instead of
                // the single-document path below, and the method returns afterwards whatever the
                // dialog reports.
                if (oOutlookView.SelectedRowsCount > 1)
                {
                    // Copies the grid's data view into a new table and clears its rows, so
                    // dtSelItems gets the same columns but starts with no data.
                    dtListid = ((DataView)oOutlookView.DataSource).ToTable();
                    dtListid.Rows.Clear();
                    dtSelItems.Merge(dtListid);
                    int[] selection = oOutlookView.GetSelectedRows();
                    // A negative first handle means the first selected entry is not a data row,
                    // such as a group row, so the batch is dropped.
                    if (selection[0] < 0)
                    {
                        return;
                    }
                    
                    for (int i = 0; i < selection.Length; i++)
                    {
                        // If ITEM_ID fails to parse, TryParse sets iRowID to 0 and 0 is added to
                        // the list.
                        int.TryParse(oOutlookView.GetRowCellValue(selection[i], "ITEM_ID").ToString(), out iRowID);
                        lstIndexes.Add(iRowID);
                        dtSelItems.Tables[0].ImportRow(oOutlookView.GetDataRow(selection[i]));
                        dtSelItems.AcceptChanges();
                    }
                    
                        if (selection.Length != 0)
                        {
                            if (selection.Length > 1)
                            {
                                frmMultipleCheckIn InObj = new frmMultipleCheckIn(ref oTools, ref lstIndexes);

           InObj.StartPosition = FormStartPosition.CenterScreen;
                                InObj.ShowDialog();
                                // The grid is refreshed only when the dialog reports status 1.
                                if (InObj.miOperationStatus == 1)
                                {
                                    FocusRefresh();
                                }

                            }
                        }
                    
                    return;

                }
                oRow = oOutlookView.GetDataRow(oOutlookView.GetSelectedRows()[0]);
                iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"].ToString());
                iIndexId = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                // Rows at any level other than -999 fall through and nothing is checked in.
                if (iLevelNumber == -999)
                {

                    int iCout_indexID = -1;
                    string[] sfields = new string[1];
                    DataSet dschkoutId = new DataSet();
                    string sInuseby = string.Empty;
                    // Looks up who has the document checked out, keyed on the row's ITEM_ID as
                    // IDOC_ID.
                    sfields[0] = "*,SELECT COUT_BY FROM DOC_INFO INNER JOIN FILE_INDEX FI " +
                                                 " ON FI.FILE_ID = DOC_INFO.FILE_ID   "+
                                                "WHERE IDOC_ID=" + iIndexId;
                    iCout_indexID = oTools.GetData(oTools.Native, sfields, ref dschkoutId, ref sErr);
                    if (dschkoutId != null && dschkoutId.Tables.Count > 0 && dschkoutId.Tables[0].Rows.Count > 0)
                    {
                        sInuseby = dschkoutId.Tables[0].Rows[0]["COUT_BY"].ToString();
                        // An empty COUT_BY means the document is not checked out, so the user is
                        // told and check-in stops. If the query returns no rows, the check is
                        // skipped and check-in still goes ahead.
                        if (sInuseby.Length <= 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3901"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }


                    CheckInCheckOutDocument(iIndexId, Shared.Enumerators.FileOperationType.CheckIn);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                iToMaintainRampView = 0;
            }

        }

        private void tsmRemove_Click(object sender, System.EventArgs e)
        {
            int iSelectedNodesCount = 0;
            // Clears the form-level success flag before the removal starts.
            bOperationSuccess = false;

            try
            {
                Utilities.DocumentTools oDT = new Utilities.DocumentTools(ref oTools);

                

                DevExpress.XtraGrid.Views.Grid.GridView oOutlookView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                DataRow oRow = null;
                int iLevelNumber = -1;
                int iIndexId = -1;
                int iObjectType = -1;

                // Stores the focused row handle in a local that is not read again in this method.
                iSelectedNodesCount = gvObjects.FocusedRowHandle;

                // Only view style 9 sets the flag to 1; every other style sets 0. The finally
                // block clears it again once removal ends.
                if (iViewStyle == 9)
                {
                    iToMaintainRampView = 1;
                }
                else
                {
                    iToMaintainRampView = 0;
                }
                // For view styles 1, 6, 7 and 8, the current grid layout is saved to
                // refreshView.xml in the user's local app-data folder before anything is removed.
                if (iViewStyle == 1 || iViewStyle == 7 || iViewStyle == 8 || iViewStyle == 6)
                {
                    if (gcObjets.DataSource != null)
                        gvObjects.SaveLayoutToXml(oTools.LocalUserAppDataPath + "\\refreshView.xml");


                }



                if (oOutlookView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                oRow = oOutlookView.GetDataRow(oOutlookView.GetSelectedRows()[0]);
                // A null data row, such as a group header, stops the removal quietly.
                if (oRow == null)
                    return;

                iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"].ToString());
                iIndexId = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                iObjectType = Convert.ToInt32(oRow["OBJECT"].ToString());
             
                // The object code from the first selected row decides which remove path runs.
                // Codes other than 0, 2, 8 and 16 do nothing.
                if (iObjectType == 0)
                {
                    // Documents are removed only in view styles 1, 6, 7 and 8. In any other view
                    // style, code 0 does nothing.
                    if ((iViewStyle == 1 || iViewStyle == 7 || iViewStyle == 8 || iViewStyle == 6))
                    {
                        // The 100-slot array is replaced at once by the real selection handles a
                        // few lines below.
                        int[] selection = new int[100];
                        if (gcObjets == null)
                            return;

                        if (gcObjets.FocusedView.RowCount == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2395"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // The selection is read from the focused view, which can be a detail view,
                        // rather than from the default view used above.
                        selection = (gcObjets.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                        if (selection == null)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2587"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (selection.Length == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6680"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        // Collects the data row behind every selected handle, but only the first
                        // row's ITEM_ID goes to RemoveMultipleDocument.
                        DataRow[] selecteddocument = new DataRow[selection.Length];
                        for (int i = 0; i < selection.Length; i++)
                        {
                            selecteddocument[i] = (gcObjets.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selection[i]);
                        }


                        int iIndexId1 = Convert.ToInt32(selecteddocument[0]["ITEM_ID"].ToString());
                        RemoveMultipleDocument(iIndexId1);
                    }
                }
                else if (iObjectType == 2)
                {
                    string sMsg = string.Empty;
                    // Asks whether the part can be removed. A result of -1 with a message throws,
                    // and the message is shown by the catch below. A result of -1 with an empty
                    // message does not throw, so RemovePart still runs.
                    iRet = oDT.CheckExtendedObjects((int)Utilities.DocumentTools.DocumentFlags.Part, "remove", iIndexId,ref sMsg);
                    if (iRet == -1)
                    {
                        if (sMsg.Length > 0)
                        {
                          throw new Exception(sMsg);
                        }
                    }

                    RemovePart(iIndexId);
                   
                }
                else if (iObjectType == 8)
                {
                    RemoveBOM(iIndexId);
                }
                else if (iObjectType == 16)
                {
                    DeleteReportView(iIndexId);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                iToMaintainRampView = 0;
            }
        }

        private void tsmRevise_Click(object sender, System.EventArgs e)
        {
            int iSelectedNodesCount = 0;
            // Holds one IDOC_ID row per selected document and is what gets passed to ReviseDocs.
            DataTable dtListid = new DataTable();
            DataRow dr = null;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oOutlookView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                
                DataRow oRow = null;
                int iLevelNumber = -1;
                int iIndexId = -1;
                int iViewType = 0;
                dtListid.Columns.Add("IDOC_ID", typeof(int));
                dtListid.AcceptChanges();
                if (oOutlookView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Level, id and object code come from the first selected row. The code decides
                // whether more than one selection is allowed.
                oRow = oOutlookView.GetDataRow(oOutlookView.GetSelectedRows()[0]);
                iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"].ToString());
                iIndexId = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                iViewType = Convert.ToInt32(oRow["OBJECT"].ToString());
                if (oOutlookView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Parts, BOMs and other non-document types can be revised only one at a time. The
                // warning joins message M_2639 with the lower-case enum name of the type.
                if (iViewType != 0 && oOutlookView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2639")+((Shared.Enumerators.Objects)iViewType).ToString().ToLower()+" to revise.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return;
                }

                if (iViewType == 0)
                {

                    // Every selected row is treated as a document and its ITEM_ID is added. For
                    // example, selecting items 4, 9 and 11 gives a three-row table sent to
                    // ReviseDocs in one call.
                    for (int ilp = 0; ilp < oOutlookView.SelectedRowsCount; ilp++)
                    {
                        oRow = oOutlookView.GetDataRow(oOutlookView.GetSelectedRows()[ilp]);
                        iIndexId = Convert.ToInt32(oRow["ITEM_ID"].ToString());

                        dr = dtListid.NewRow();
                        dr["IDOC_ID"] = iIndexId;
                        dtListid.Rows.Add(dr);
                    }
                    dtListid.AcceptChanges();

                }
                // Revision happens only when the first row's level is -999; at any other level the
                // handler does nothing.
                if (iLevelNumber == -999)
                {
                    iToMaintainRampView = 1;
                    if (iViewType == 0)
                    {
                // An empty table ends the handler before ReviseDocs is called.
                if (dtListid.Rows.Count < 1) return;
                oTools.ReviseDocs(dtListid);
                    }
                else if(iViewType == 2)
                    {
                        RevisePart(iIndexId);
                    }
                    else if (iViewType == 8)
                    {
                        ReviseBOM(iIndexId);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                iToMaintainRampView = 0;
            }
        }


        /// <summary>
        /// Revises one part. It checks whether revision is allowed, sends the part to a change
        /// request when the configuration asks for one, and otherwise confirms with the user,
        /// checks security and validation, asks for a comment and then changes the part's status.
        /// </summary>
        private void RevisePart(int iPartId)
       {
           CEnum.ReturnCodes iRetVal = CEnum.ReturnCodes.FAIL;
            CPartMaster oPartMaster = new CPartMaster();
            DataSet dsParts = null;
            // The part details are read before the try block, so an exception here is not caught
            // by the catch in this method.
            iRetVal = oPartMaster.GetPartDetails(iPartId, ref dsParts, ref sErr);

            CPartMaster oPartMasterStatus = new CPartMaster();

            string sComments = string.Empty;
            bool bValResult = false;
            Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
            int iPartFileID = -1;
            string[] sfielsList = new string[1];

           
            int iCountResult = -1;

            try
            {
                
                Utilities.DocumentTools oDT = new Utilities.DocumentTools(ref oTools);
                // Revision goes ahead only when CheckExtendedObjects returns exactly 1; any other
                // result throws with the returned error text.
                iCountResult = oDT.CheckExtendedObjects((int)Utilities.DocumentTools.DocumentFlags.Part,"revise", iPartId, ref sErr);
                if (iCountResult != 1)
                    throw new Exception(sErr);
                DataSet oCRCount = new DataSet();
                // Reads the IS_CR_REQ_PART setting from CONFIG_CR. iCRReq is a form field, so if
                // no row comes back it keeps whatever value it already had.
                sfielsList[0] = "*,Select IS_CR_REQ_PART from CONFIG_CR ";
                iCountResult = oTools.GetData(oTools.Native, sfielsList, ref oCRCount, ref sErr);
                if (oCRCount != null && oCRCount.Tables.Count != 0 && oCRCount.Tables[0].Rows.Count != 0)
                {
                                       int.TryParse( oCRCount.Tables[0].Rows[0]["IS_CR_REQ_PART"].ToString(),out iCRReq);
                }
                if (iCRReq == 1)
                {
                    // When a change request is required, the part is handed to the change-request
                    // event and the method returns without revising it directly.
                    oTools.RaisePartCR_Event(iPartId, 0);
                    return;
                }
                // If the part details came back empty, nothing further happens and no message is
                // shown.
                if (dsParts != null && dsParts.Tables.Count != 0 && dsParts.Tables[0].Rows.Count != 0)
                {
                    // The confirmation prompt defaults to No.
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_303"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        WSecurity.CSecurity oWsecurity = new WSecurity.CSecurity(ref oTools);
                        // The user must have Revise access on this part; otherwise the user is
                        // told and the method stops.
                        if (oWsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PartMaster, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Revise, ref sErr) == false)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4805"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        sErr = "";
                        DataSet dsVal = new DataSet();

                        // Validate reports two things: iRetVal says whether validation itself ran,
                        // and bValResult says whether revising is allowed.
                        iRetVal = oPartMaster.Validate(iPartId, ref bValResult, Shared.Enumerators.Part_Actions.Revise, ref dsVal, ref oTools, ref sErr);

                        //Checking for Dependencies
                        if (iRetVal == CEnum.ReturnCodes.FAIL)
                        {
                            // When validation fails and returns dependent rows, the user can
                            // choose to see them in a help grid keyed on PART_ID. Without such
                            // rows, the error text is thrown.
                            if (dsVal != null && dsVal.Tables.Count > 0 && dsVal.Tables[0].Rows.Count > 0)
                            {
                                if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7692"), 2300165, true),
                                    oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    Utilities.frmHelpGrid oHP = new Utilities.frmHelpGrid(sErr, dsVal, "PART_ID");
                                    oHP.ShowDialog();
                                }
                            }
                            else
                            {
                                throw new Exception(sErr);
                            }
                        }
                        // This check runs even after the dependency grid has been shown, so a
                        // failed validation always ends the revise here with sErr.
                        if (bValResult == false)
                        {
                            MessageBox.Show(sErr,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                                
                            return;
                        }

                        Utilities.frmInputBox objInput = new Utilities.frmInputBox(ref oTools, true);
                        objInput.lblPrompt.Text = "Comment on Revise";
                        objInput.Text = "Add Comments.";
                        objInput.StartPosition = FormStartPosition.CenterScreen;
                        objInput.ShowDialog();
                        // An empty or null comment stops the revise with message M_592, so a
                        // comment is required.
                        if ((string)objInput.PropInputText != string.Empty && (string)objInput.PropInputText != null)
                        {
                            // The comment goes through oTools.CompileSQL before it is stored.
                            sComments = oTools.CompileSQL((string)objInput.PropInputText);
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_592"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        Cursor.Current = Cursors.WaitCursor;

                        // The suffix " (Revised comments)" is added to the comment. For example,
                        // "Dim change" becomes "Dim change (Revised comments)".
                        if (sComments != string.Empty)
                            sComments += " (Revised comments)";

                        // iPartFileID and sComments are passed by reference to ChangeStatusPart,
                        // which may change them.
                        iRetVal = oPartTools.ChangeStatusPart(iPartId, ref iPartFileID, Shared.Enumerators.Part_Actions.Revise, ref sComments,ref sErr);
                        if (iRetVal == CEnum.ReturnCodes.FAIL)
                        {
                            throw new Exception(sErr);
                        }
                        else if (iRetVal == CEnum.ReturnCodes.PASS_WITH_WARNING)
                        {
                            // A warning result is shown to the user unless its text equals message
                            // M_2157.
                            if (sErr != WMsg.MsgManager.GetMessage("M_2157")) MessageBox.Show(oTools.GetMessage(sErr, 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    // Errors are logged under the "PartMaster" label with an empty method name. A
                    // failure inside the logging is swallowed so the original message is still
                    // shown.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "PartMaster");
                }
                catch (System.Exception exe) { }
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oPartMaster = null;
                sComments = null;
                // The wait cursor set before the status change is always put back to the default
                // here, on both success and error.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
