/*
 * These handlers on the explorer form act on the rows selected in the object grid gcObjets and on
 * the folder tree xtlExplorer. Fast track and check out read LEVEL_NUMBER, ITEM_ID and, for fast
 * track, OBJECT from the first selected grid row, and act only when LEVEL_NUMBER is -999. While
 * they run they may set the form flag iToMaintainRampView to 1, and their finally blocks reset it
 * to 0. Refresh saves the temporary layout, reloads the grid for the GENO_KEY of the selected tree
 * node, then restores the layout, keeping iRefresh at 1 meanwhile. LoadGridColumns rebuilds
 * gvObjects' columns from the comma-separated name lists that ColumnList fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using WorkFlow;
using Nucleus_GateWay.Filemgnt;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using WorkFlow.Viewer.DataSources;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;
using Document;
using ChangeManagement;
using WrenchBlog;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        /// <summary>
        /// When the first selected row has OBJECT 0, the ITEM_ID of every selected row goes into a
        /// one-column table. Any other OBJECT value allows only a single selection. Nothing further
        /// happens unless LEVEL_NUMBER is -999: OBJECT 0 then passes the table to FastTrakDocs, and
        /// OBJECT 2 passes the single ID to FastTrakPartCR_Event. Other OBJECT values do nothing.
        /// </summary>
        private void tsmFastTrack_Click(object sender, EventArgs e)
        {

            int iType = 0;
            DataRow odrr = null;

            // Holds one IDOC_ID row per selected grid row; repeated IDs are not filtered out.
            DataTable oDT = new DataTable();
            DataRow dr = null;
            int[] iRowHandles = default(int[]);
            oDT.Columns.Add("IDOC_ID", typeof(int));
            oDT.AcceptChanges();
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView gridView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow odr = null;
                int iLevel = -1;
                int iID = -1;
                int iObject = -1;
                // Returning here before GetSelectedRows()[0] prevents an index error when nothing
                // is selected.
                if (gridView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The first selected row alone decides the branch taken. An empty LEVEL_NUMBER,
                // ITEM_ID or OBJECT makes Convert.ToInt32 throw, and the catch below shows that
                // message.
                odr = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
                iLevel = Convert.ToInt32(odr["LEVEL_NUMBER"].ToString());
                iID = Convert.ToInt32(odr["ITEM_ID"].ToString());
                iObject = Convert.ToInt32(odr["OBJECT"].ToString());
                if (iObject == 0)
                {
                    if (!(gridView.SelectedRowsCount < 1))
                    {

                        // Row handles come from the focused view. GetDataRow returns null for
                        // handles without a data row, and those handles are skipped.
                        iRowHandles = (gcObjets.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                        if (iRowHandles.Length != 0)
                        {
                            for (int iRow = 0; iRow < iRowHandles.Length; iRow++)
                            {
                                odrr = (gcObjets.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iRowHandles[iRow]) as DataRow;
                                if(odrr!=null)
                                {
                                    dr = oDT.NewRow();
                                    // The text of ITEM_ID is stored into an int column, so the
                                    // DataRow converts it, and non-numeric text throws into the
                                    // catch.
                                    dr["IDOC_ID"]= odrr["ITEM_ID"].ToString();
                                    oDT.Rows.Add(dr);
                                }
                            }
                            oDT.AcceptChanges();
                        }
                    }
                }
                else
                {
                    // Rows whose OBJECT is not 0 can be fast tracked only one at a time, so a
                    // multiple selection shows M_2666 and stops.
                    if (gridView.SelectedRowsCount > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2666"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Rows at any other level fall through and nothing is sent.
                if (iLevel == -999)
                {
                    if (iObject == 0)
                    {
                        iToMaintainRampView = 1;
                        oTools.FastTrakDocs(oDT, 1);
                        oDT = null;
                    }
                    else if (iObject == 2)
                    {
                        // The part change request path needs iCRReq to be exactly 1; any other
                        // value shows warning M_1728.
                        if (iCRReq != 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1728"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        oTools.FastTrakPartCR_Event(iID, 0);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The return statements inside try also pass through here, so the flag is cleared
                // on every exit.
                iToMaintainRampView=0;
            }
        }

        /// <summary>
        /// Only the Enter key triggers navigation. A failure in ErrorLog is itself swallowed, so
        /// the handler never throws.
        /// </summary>
        private void tstAddress_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                    GotoFolder();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tstAddress", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// There is no try here, so an exception from GotoFolder propagates out of the click
        /// handler.
        /// </summary>
        private void tsbGo_Click(object sender, EventArgs e)
        {
            GotoFolder();
        }

        /// <summary>
        /// When the tree is empty, Nodes[0] throws, and the empty catch absorbs that along with any
        /// fill error.
        /// </summary>
        private void mnuExpRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                FillExplorerTree();
                xtlExplorer.Nodes[0].Expanded = true;
            }
            catch { }
        }
        /// <summary>
        /// Reloads the grid for the first selected tree node. When no node is selected, the layout
        /// is still saved and reloaded without a refill.
        /// </summary>
        private void RefreshRightClick()
        {
            int iItemID = -1;
            try
            {
                iRefresh = 1;
                // The layout is saved before FillGridNew and loaded after it, so the user's column
                // arrangement survives the rebuilt grid.
                SaveTemporaryLayout();
                if (xtlExplorer.Selection.Count > 0)
                {
                    iItemID = oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                    FillGridNew(iItemID, 0);
                }
                LoadTemporaryLayout();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Framework");
                }
                catch { }
            }
            finally
            {
                // Resetting in finally clears iRefresh even when the reload throws.
                iRefresh = 0;
            }
        }
        private void tsmRefresh_Click(object sender, EventArgs e)
        {
            RefreshRightClick();
        }

        /// <summary>
        /// _LoadType works as a small state machine: 0 runs ExplorerFormLoad and moves to 2, 1
        /// moves to 0 so that the next activation loads, and 2 does nothing. For example, starting
        /// at 1, the first activation only sets 0, the second loads and sets 2, and later
        /// activations skip loading. SetUserInformation runs on every activation.
        /// </summary>
        private void frmWrenchExplorer_Activated(object sender, EventArgs e)
        {
            try
            {
                if (_LoadType == 0)
                {
                    ExplorerFormLoad();
                    _LoadType = 2;
                }
                else if (_LoadType == 1)
                    _LoadType = 0;

                SetUserInformation();
                // The options restore happens once per cache clear, because iCacheCleared is set
                // back to 0 afterwards; bCacheCleared stays true.
                if (oUserPreferences != null && oUserPreferences.iCacheCleared == 1)
                {
                    bCacheCleared = true;
                    // The existence check and the read both use LocalUserAppDataPath.
                    if (File.Exists(oTools.LocalUserAppDataPath + "\\WRENCH TEMP\\ExplorerOptionsDefault.XML"))
                    {
                        // The handler is detached so that restoring the saved groups does not fire
                        // nbcOptions_ActiveGroupChanged. It is reattached outside the inner try,
                        // so a failed restore still reattaches it.
                        nbcOptions.ActiveGroupChanged -= new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbcOptions_ActiveGroupChanged);

                        try
                        {
                            nbcOptions.RestoreFromXml(oTools.LocalUserAppDataPath + "\\WRENCH TEMP\\ExplorerOptionsDefault.XML");
                            // The restored XML can make these items visible again, so items whose
                            // integration flag is 0 are hidden once more.
                            if (oTools.IntegratePart == 0)
                                nbiPartSearch.Visible = false;

                            if (oTools.IntegrateBOM == 0)
                                nbiBOMSearch.Visible = false;

                            if (oTools.IntegrateBlog == 0)
                                nbiWrenchBlog.Visible = false;

                            if (oTools.IntegrateDashboard == 0)
                                nbiDashBoard.Visible = false;
                        }
                        catch { }
                        nbcOptions.ActiveGroupChanged += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbcOptions_ActiveGroupChanged);
                    }
                    // This is cleared even when the XML file does not exist, so the check is not
                    // repeated on the next activation.
                    oUserPreferences.iCacheCleared = 0;
                }
            }
            catch { }
        }
        
        private void nbiHelp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowHelpFile();
        }

        private void tsmShowDetails_Click(object sender, EventArgs e)
        {
            ShowDetails();
        }

        /// <summary>
        /// Checks out the selected rows. A multiple selection opens frmMultipleCheckOut with the
        /// distinct ITEM_IDs and always returns. A single row at LEVEL_NUMBER -999 is first
        /// validated against a double check out and is then checked out.
        /// </summary>
        private void tsmCheckOut_Click(object sender, EventArgs e)
        {
            int iType = 0;
            Utilities.DocumentTools oDocumentTools = null;
            try
            {
                // For DevExpress Grid Control we get what we selected
                DevExpress.XtraGrid.Views.Grid.GridView gridView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                DataRow odr = null;
                int iLevel = -1;
                int iID = -1;
                // The flag is set before the no-selection return, and the finally block resets it
                // on every path.
                iToMaintainRampView = 1;
                int iItemId = 0;
                List<int> idocGenokeys = new List<int>();
                DataTable dttempPart = new DataTable();
                DataSet dsObjects = new DataSet();

                if (gridView.SelectedRowsCount == 0)
                {                       
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Muliple selection...
                if(gridView.SelectedRowsCount >1)
                {
                    // Casting the DataSource to DataView throws if the grid is bound to anything
                    // else. ToTable then Clear leaves an empty table with the grid's schema, into
                    // which the selected rows are imported.
                    dttempPart = ((DataView)gridView.DataSource).ToTable();
                    dttempPart.Rows.Clear();
                    dsObjects.Merge(dttempPart);
                    if (gridView.RowCount == 0)
                    {
                        return;
                    }
                    
                    if (gridView.SelectedRowsCount == 0)
                    {
                        return;
                    }
                    int[] rowHandles = gridView.GetSelectedRows();
                    // A negative first handle stops the check out without any message.
                    if (rowHandles[0] < 0) return;

                    for (int iRow = 0; iRow < rowHandles.Length; iRow++)
                    {
                        // When ITEM_ID does not parse, iItemId becomes 0 and 0 is what gets added.
                        int.TryParse(gridView.GetRowCellValue(rowHandles[iRow], "ITEM_ID").ToString(), out iItemId);
                        // Contains keeps the key list distinct. For example, selections with
                        // ITEM_IDs 5, 7 and 5 give [5, 7], while dsObjects still receives three
                        // rows.
                        if (!idocGenokeys.Contains(iItemId)) idocGenokeys.Add(iItemId);
                        dsObjects.Tables[0].ImportRow(gridView.GetDataRow(rowHandles[iRow]));
                        dsObjects.AcceptChanges();
                    }
                    if (rowHandles.Length != 0)
                    {
                        if (rowHandles.Length > 1)
                        {
                            // The dialog is modal, and only miOperationStatus equal to 1 triggers
                            // FocusRefresh.
                            Document.frmMultipleCheckOut reportFrm = new Document.frmMultipleCheckOut(ref oTools, ref idocGenokeys);
                            reportFrm.StartPosition = FormStartPosition.CenterScreen;
                            reportFrm.ShowDialog();
                            if (reportFrm.miOperationStatus == 1)
                            {
                                FocusRefresh();
                            }
                        }
                    }
                    return;
                }
                // The single-selection path reads the level and ID from the one selected row.
                odr = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
                iLevel = Convert.ToInt32(odr["LEVEL_NUMBER"].ToString());
                iID = Convert.ToInt32(odr["ITEM_ID"].ToString());
                
                if (iLevel == -999)
                {
                    oDocumentTools = new Utilities.DocumentTools(ref oTools);
                    // Validated for double check out. If already checked out document then Display error message
                    if (oDocumentTools.ValidateDocAlreadyCheckout(iID, ref sErr) != 1)
                    {
                        if (sErr.Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    CheckInCheckOutDocument(iID, Shared.Enumerators.FileOperationType.CHECKOUT);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iToMaintainRampView = 0;
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Same Enter-key navigation as tstAddress_KeyUp, with errors logged under "WorkBreakDown".
        /// </summary>
        private void toolStripComboBox1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    GotoFolder(); //Fills the grid based on the folder path
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void tsComboAddress_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Splits the comma list, trims spaces and single quotes from each entry, and keeps only
        /// entries that parse as integers. For example, "'12', 15,abc" becomes 12,15. The SQL IN
        /// list is rebuilt from those parsed integers. The method returns -1 for empty input, no
        /// valid keys, or a failed query.
        /// </summary>
        private int GetCorrespondenceSource(string sGenoKeys)
        {
            int iCorrSource = -1;
            string[] sSql = new string[1];
            string sSqlReplacePattern = string.Empty;
            string sErrorDescription = string.Empty;
            DataSet oDataSet = new DataSet();
            int iRetVal = -1;
            try
            {
                if (sGenoKeys.Trim().Length > 0)
                {
                    int iKey;
                    List<string> lstKeys = new List<string>();
                    foreach (string sKey in sGenoKeys.Split(','))
                    {
                        if (int.TryParse(sKey.Trim().Trim('\''), out iKey))
                            lstKeys.Add(iKey.ToString());
                    }
                    if (lstKeys.Count > 0)
                    {
                        sSql[0] = "*,SELECT distinct CORR_SOURCE FROM DP_LEVEL_DOC WHERE GENO_KEY in(" + string.Join(",", lstKeys) + ")";
                        iRetVal = oTools.GetData(oTools.Native, sSql, ref oDataSet, ref sErrorDescription);
                        // A value is returned only when the keys share exactly one distinct
                        // CORR_SOURCE. Sources 3 and 3 give one row and return 3. Sources 3 and 4
                        // give two rows and return -1.
                        if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count == 1)
                        {
                            iCorrSource = oTools.ConvertToInt(oDataSet.Tables[0].Rows[0]["CORR_SOURCE"].ToString());
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return iCorrSource;
        }
        /// <summary>
        /// Clears gvObjects and builds one hidden GridColumn per name from ColumnList in the shared
        /// list grdlstcl, reusing the gridColumn field. The columns are then added in a single
        /// AddRange.
        /// </summary>
        private void LoadGridColumns(int iObjType, int iObjSubType, int iCriteriaID,int iCorrSource, bool bIsPF) //Adding columns and Adding Colums only required column after view receives the visibility to False
        {
            grdlstcl = new List<GridColumn>();
            GridColumn[] col;
            string sColumnNames = string.Empty;
            string sDateFormatColumns = string.Empty;
            try
            {
                if (gvObjects.Columns.Count > 0)
                {
                    // Removing from the last index down keeps the indexes still to be visited
                    // valid as the collection shrinks.
                    for (int iCol = gvObjects.Columns.Count - 1; iCol >= 0; iCol--)
                    {
                        gvObjects.Columns.Remove(gvObjects.Columns[iCol]);
                    }
                }
                // ColumnList fills both comma-separated strings by reference. Empty strings
                // produce no columns and leave the grid without any.
                ColumnList(iObjType, iObjSubType, iCriteriaID,iCorrSource, bIsPF, ref sColumnNames, ref sDateFormatColumns);

                string[] sColumns = new string[sColumnNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).Length];
                // RemoveEmptyEntries drops blank names, so ",A,,B" yields A and B.
                sColumns = sColumnNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                string[] sDateColumns = new string[sDateFormatColumns.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).Length];
                sDateColumns = sDateFormatColumns.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sColumns.Length; i++)
                {
                    // The indexer returns null for an unknown field name, and Contains(null) is
                    // false, so a column is created. Since the view was just emptied, this finds
                    // no match until AddRange runs.
                    if (!gvObjects.Columns.Contains(gvObjects.Columns[sColumns[i].ToString()]))
                    {
                        gridColumn = new GridColumn();
                        gridColumn.Caption = "";
                        gridColumn.FieldName = sColumns[i].ToString();
                        gridColumn.Name = "col" + sColumns[i].ToString();
                        gridColumn.OptionsColumn.AllowEdit = false;
                        gridColumn.OptionsColumn.AllowSize = true;

                        // All date columns share the single RPIDate editor, whose format is set to
                        // the local date-time format each time.
                        if (sDateColumns.Contains(sColumns[i].ToString()))
                        {

                            RPIDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                            RPIDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                            gridColumn.ColumnEdit = RPIDate;
                        }

                        // ADDED_BY_USER is always 20 wide. For object type 1, the flag columns
                        // STATUS, IS_DELAYED, IS_DOCUMENTTASK, IS_MILESTONE and IS_CUST_SCH are
                        // also 20. Every other column is 100.
                        if (sColumns[i].ToString().Equals("ADDED_BY_USER")) gridColumn.Width = 20;
                        else if (iObjType == 1)
                        {
                            if (sColumns[i].ToString().Equals("STATUS") || sColumns[i].ToString().Equals("IS_DELAYED") || sColumns[i].ToString().Equals("IS_DOCUMENTTASK") || sColumns[i].ToString().Equals("IS_MILESTONE") || sColumns[i].ToString().Equals("IS_CUST_SCH"))
                            {
                                gridColumn.Width = 20;
                            }
                            else gridColumn.Width = 100;
                        }
                        else
                            gridColumn.Width = 100;
                        // A VisibleIndex of -1 adds the column hidden, so none of these columns
                        // shows until something gives it a non-negative index.
                        gridColumn.VisibleIndex =-1;
                        grdlstcl.Add(gridColumn);
                    }
                }
                // Object types 0 and 19 get no IMAGE_INDEX column; every other type gets one, 20
                // wide and hidden.
                if (!(iObjType == 0 || iObjType == 19))
                {
                    if (!gvObjects.Columns.Contains(gvObjects.Columns["IMAGE_INDEX"]))
                    {
                        gridColumn = new GridColumn();
                        gridColumn.Caption = "";
                        gridColumn.FieldName = "IMAGE_INDEX";
                        gridColumn.Name = "colIMAGE_INDEX";
                        gridColumn.OptionsColumn.AllowEdit = false;
                        gridColumn.Width = 20;
                        gridColumn.VisibleIndex = -1;
                        grdlstcl.Add(gridColumn);
                    }
                }


                    // AddRange runs only when columns were collected, and RefreshData makes the
                    // view re-read its data with the new columns.
                    if (grdlstcl.Count > 0)
                    {
                        col = grdlstcl.ToArray();
                        gvObjects.Columns.AddRange(col);
                        gvObjects.RefreshData();
                    }

                
            }
            catch (Exception)
            {

            }
        }
    }
}
