/*
 * Event handlers and helpers for the explorer form's object grid, navigation links and context
 * menus. Most handlers delegate to other form methods and wrap them in try/catch that shows a
 * message box and, in several places, writes to oTools.ErrorLog. Grid drag-out works in two steps:
 * MouseDown records downHitInfo, and MouseMove starts the drag and then clears it. FillExplorer
 * receives paged result sets and merges each page into oDsObjectItems by ITEM_ID. It refocuses the
 * row whose ROWNUM equals iFocusedRowNumber, then either stops or requests the next page, using an
 * iAsyncCallCount shared with oTools to ignore stale replies. NewSingleDoc opens a correspondence
 * or document form for a selected personal folder, and the BOM handlers run security checks before
 * showing details.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DevExpress.Utils.Frames;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

using WaitDialogForm = DevExpress.Utils.Forms.WaitDialogForm;
using Shared;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;


namespace WelleRa
{
    public partial class frmWrenchExplorer : Form , IExplorer
    {
        #region Tree Tab Click Events
        /// <summary>
        /// Each nav bar link handler in this region forwards straight to a form method and has no
        /// try/catch of its own.
        /// </summary>
        private void nbiCreateCopy_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            TranmittalOrSubMittalCreateFrom();
        }

        private void nbiSearchTrans_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            SearchTransmittal();
        }

        private void nbiCreateStandardBOM_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            createStandardBOM();
        }

        private void nbiCreateMaterialBOM_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            createMaterialBOM();
        }
        #endregion

        #region ***** Drag & Drop ****
        private void gvObjects_DragObjectStart(object sender, DevExpress.XtraGrid.Views.Base.DragObjectStartEventArgs e)
        {
        }
        private void gvObjects_DragObjectDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
        {
        }
        /// <summary>
        /// Starts an OLE drag of the pressed row once the pointer has moved far enough from where
        /// the left button went down, using the hit info stored by gvObjects_MouseDown.
        /// </summary>
        private void gvObjects_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                var view = sender as GridView;
                // A drag can begin only while the left button is held and MouseDown armed a data
                // row. downHitInfo is cleared once the drag starts, so one press produces at most
                // one drag.
                if (e.Button == MouseButtons.Left && downHitInfo != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // The rectangle is centred on the press point. For example, with a 4x4 system
                    // drag size and a press at (100,50), the rectangle spans (98,48) to (102,54);
                    // moving to (103,50) lies outside it and starts the drag.
                    Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        DataRow rw = view.GetDataRow(downHitInfo.RowHandle);
                        // The whole DataRow is the drag payload, so drop targets receive a DataRow
                        // object. Both Copy and Move are offered, and the target picks the effect.
                        view.GridControl.DoDragDrop(rw, DragDropEffects.Copy | DragDropEffects.Move);
                        downHitInfo = null;
                        // Marking the DevExpress mouse args handled stops the grid from processing
                        // this same mouse move itself.
                        DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch(System.Exception Ex)
            {
                // The user sees the message first, and a failure inside ErrorLog is swallowed so
                // the handler itself never throws.
                System.Windows.Forms.MessageBox.Show(Ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "", this.Name, "Framework");
                }
                catch{}           
            }
        }
        /// <summary>
        /// Arms a possible drag by remembering where the left button went down on a data row.
        /// </summary>
        private void gvObjects_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                var view = sender as GridView;
                // Clearing first means a press on empty space, on a group row (negative row
                // handle) or with a modifier key leaves no pending drag.
                downHitInfo = null;
                GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
                // A press with Ctrl, Shift or Alt held returns before downHitInfo is set, so it
                // never starts a drag.
                if (Control.ModifierKeys != Keys.None) return;
                if (e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0)
                    downHitInfo = hitInfo;
                System.Diagnostics.Debug.Print("GridView_MouseDown");
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "", this.Name, "Framework");
                }
                catch{}                 
            }
        }
        #endregion

        #region FillExplorer
        /// <summary>
        /// Handles one page of explorer results. It merges the page into the grid's table,
        /// refocuses the remembered row and, unless every record has been fetched, bumps the page
        /// and call counters and asks FrameworkTools for the next page.
        /// </summary>
        public void FillExplorer(System.Data.DataSet oDsAsync)
        {
            Shared.Enumerators.Objects oSelectedObject;
            DevExpress.XtraGrid.Views.Grid.GridView objView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            DataSet oDsFromNucleusObject = new DataSet();
            Int32 iRowHandle = 0;
            Int32 iStartPageNumber = 0;
            try
            {
                // The form's call counter must equal the one held in oTools. A reply whose counter
                // no longer matches is ignored, and because every new request increments both
                // counters, replies that arrive out of step are dropped.
                if (iAsyncCallCount == oTools.iAsyncCallCount) //Every Time Asyn is called there is a new callID OK
                {                        
                    oSelectedObject = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                    // ADDED_BY_USER is created as an empty string column when a page lacks it, so
                    // merged pages keep a uniform schema.
                    if (!oDsAsync.Tables[0].Columns.Contains("ADDED_BY_USER"))
                    {
                        oDsAsync.Tables[0].Columns.Add("ADDED_BY_USER");
                    }
                    if (!oDsAsync.Tables[0].Columns.Contains("IMAGE_INDEX"))
                        oDsAsync.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int), "OBJECT + 1");
                    // Only view styles 1, 6, 7 and 8 take part in paging; other styles fall
                    // through and nothing more happens.
                    if (iViewStyle == 1 || iViewStyle == 7 || iViewStyle == 8 || iViewStyle == 6)
                    {
                        FrameworkTools oFrameworkTools;
                        if (oDsAsync != null && oDsAsync.Tables.Count > 0 && oDsAsync.Tables[0].Rows.Count > 0)
                        {
                            //====== Merge 2 DataSet with a PK as ITEM_ID
                            oDsObjectItems.Tables[0].PrimaryKey = new System.Data.DataColumn[] {
                                oDsObjectItems.Tables[0].Columns["ITEM_ID"] };
                            // The ITEM_ID primary key set just above lets Merge match rows. With
                            // preserveChanges false, incoming values overwrite a matching row,
                            // unmatched rows are appended, and new columns are added to the
                            // schema.
                            oDsObjectItems.Tables[0].Merge(oDsAsync.Tables[0], false, System.Data.MissingSchemaAction.Add);
                            // 59599 ROWNUM is used instead that has the incrememting numbers to select a row back
                            iRowHandle = GetRowHandleByColumnValue(objView, "ROWNUM", iFocusedRowNumber.ToString());
                            if (iRowHandle != int.MinValue) //PR 58590
                            {
                                objView.FocusedColumn = objView.Columns.ColumnByFieldName("ROWNUM");
                                // Focus and selection are reset only when the focused handle
                                // differs, so a row that already has focus keeps its current
                                // selection.
                                if (objView.FocusedRowHandle != iRowHandle) //PR 59565
                                {
                                    objView.FocusedRowHandle = iRowHandle;
                                    objView.ClearSelection();
                                    objView.SelectRow(iRowHandle);
                                }
                            }

                            // This count shows the rows merged so far, not the server total held
                            // in iTotalExplorerCount.
                            lblObjectCount.Text = oDsObjectItems.Tables[0].Rows.Count + " Items";
                            if (oDsAsync.Tables.Count > 1 && oDsAsync.Tables[1] != null && oDsAsync.Tables[1].Rows.Count > 0)
                            {
                                // TOTAL_COUNT comes from an optional second table. If it does not
                                // parse, TryParse sets iTotalExplorerCount to 0, which makes the
                                // stop test below succeed on the next check.
                                Int32.TryParse(oDsAsync.Tables[1].Rows[0]["TOTAL_COUNT"].ToString(), out iTotalExplorerCount);
                            }
                        }

                        //Assuming that when count is in multiple of page size number - i,e 10,20,30 then there is one more extra page
                        Int32 iTotalRecsFetchedSofar = iPageCount * iRowCount;
                        // Paging stops only once the pages requested so far can hold more rows
                        // than the total. For example, with iRowCount 50 and iPageCount 3 (150
                        // slots): a total of 140 stops here, but a total of exactly 150 does not,
                        // so one further page is requested.
                        if (iTotalRecsFetchedSofar > iTotalExplorerCount)//Only for number of records matching with page size  Bug 4681
                        {
                            pnlProgress.Visible = false;
                            // The data source is refreshed only on the final page, so the grid
                            // redraws the complete merged table once.
                            gcObjets.RefreshDataSource();// PR 68851 to display records on Checked out & check in items

                            // Focus is restored again after the refresh, because refreshing the
                            // data source can move the focused row.
                            iRowHandle = GetRowHandleByColumnValue(objView, "ROWNUM", iFocusedRowNumber.ToString());
                            if (iRowHandle != int.MinValue) //PR 58590
                            {
                                objView.FocusedColumn = objView.Columns.ColumnByFieldName("ROWNUM");
                                if (objView.FocusedRowHandle != iRowHandle) //PR 59565
                                {
                                    objView.FocusedRowHandle = iRowHandle;
                                    objView.ClearSelection();
                                    objView.SelectRow(iRowHandle);
                                }
                            }
                            return;
                        }
                        // Advancing the page and the call counter together makes any reply still
                        // pending for the previous request fail the guard at the top of this
                        // method.
                        iPageCount = iPageCount + 1;//Once we reach here call next page
                        iAsyncCallCount = iAsyncCallCount + 1;
                        oTools.iAsyncCallCount = iAsyncCallCount;

                        oFrameworkTools = new FrameworkTools(ref oTools);
                        // The next page is requested with the current filter, field list and view
                        // style. iRowCount and sFieldListDoc are passed by reference, so the
                        // callee can change them.
                        oFrameworkTools.GetExplorerObjectDetailsNucleusPageWiseAsync(iPageCount, iGeno_Key, oObjectType, sFilterconditionDoc, ref sFieldListDoc, iViewStyle, ref iRowCount, sCustomCharFieldsDoc, ref oDsFromNucleusObject, ref sErr,
                            iStartPageNumber);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Linear search for the first grid row whose column text equals value after trimming both
        /// sides. For example, " 12" matches 12. It returns int.MinValue when there is no match,
        /// which is the sentinel callers test for.
        /// </summary>
        private Int32 GetRowHandleByColumnValue(GridView view,string ColumnFieldName, Object value)
        {
            int iRowHandle = int.MinValue;
            System.Data.DataRow dr = null;
            // The loop index is used directly as the row handle for indices 0 to RowCount-1.
            for (int i = 0; i < view.RowCount; i++)
            {
                dr = view.GetDataRow(i);
                if (dr[ColumnFieldName].ToString().Trim() == value.ToString().Trim())
                    return i;
            }
            return iRowHandle;
        }
        #endregion

        #region Property members
        /// <summary>
        /// Shows the logon server followed by the plant description in parentheses with no space
        /// between, for example "server(plant)".
        /// </summary>
        public void PlantDetails(string sPlantDescription)
        {
            lblServerName.Text = oTools.LogOnServerName + "(" + sPlantDescription + ")";
        }
        #endregion
        #region function to check file format and folder details
        /// <summary>
        /// Returns true when the dragged data carries real files (FileDrop) or virtual shell items
        /// ("FileGroupDescriptor"), and false otherwise. Exceptions are rethrown to the caller.
        /// </summary>
        private bool HandleDragAndDrop(DragEventArgs e)
        {
            bool bFlag = false;
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("FileGroupDescriptor"))
                    bFlag = true;
                else
                    bFlag = false;
                   
                Int32 iIsCorres = 0;
                DataSet oDs = null;
                string sErr = null;
                Int32 iSelectedGenoKey = Convert.ToInt32(((object)xtlExplorer.Selection[0]["GENO_KEY"]).ToString());
                string[] sSelectCommands = new string[1];
                // Reads GENO_CORRES for the form's iGeno_Key; ISNULL maps a missing value to 0.
                // The parsed value goes into iIsCorres, which stays 0 when no row comes back or
                // the call returns -1.
                sSelectCommands[0] = "*,SELECT ISNULL(GENO_CORRES,0) GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGeno_Key.ToString();
                iRet = oTools.GetData(oTools.Native, sSelectCommands, ref oDs, ref sErr);
                if (iRet != -1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0) Int32.TryParse(oDs.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iIsCorres);
                }

                return bFlag;
            }
            catch (System.Exception)
            {

                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
           
        }

       

        private void tsComboAddress_Click(object sender, EventArgs e)
        {
        }
        private void tsOption_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Opens a frmNotifications popup near the lower right of this form and fades it in with a
        /// 25 ms timer that drives timerForNotifications_Tick.
        /// </summary>
        public void ShowNotification(String sMessage, DataSet oDsDetails)
        {
            try
            {
                // The shared opacity counter is reset so every popup fades in from zero.
                dOpacity = 0;

                ofrmNotifications = new frmNotifications(ref oTools, sMessage, oDsDetails);
                Int32 popFormH = ofrmNotifications.Height;
                Int32 popFormW = ofrmNotifications.Width;
                Int32 screenH = this.Height;
                Int32 screenW = this.Width;
                Int32 screenTop = (screenH - popFormH);
                Int32 screenLeft = (screenW - popFormW);

                // The position comes from the two sizes, offset 5 px from the right and 35 px from
                // the bottom. For example, a 1200x800 form and a 300x150 popup give (895, 615).
                ofrmNotifications.Location = new Point(screenLeft - 5, screenTop - 35);
                // The popup is shown fully transparent; the timer raises its opacity step by step.
                ofrmNotifications.Opacity = 0.00;
                ofrmNotifications.Show();
                ofrmNotifications.BringToFront();
                timerForNotifications = new System.Windows.Forms.Timer();
                timerForNotifications.Tick += new EventHandler(timerForNotifications_Tick);
                timerForNotifications.Interval = 25;
                timerForNotifications.Start();
            }
            catch 
            {
                // If anything fails while the popup is set up, any existing timer is stopped, and
                // a failure while stopping is ignored too.
                try
                {
                    if(timerForNotifications!=null)
                        timerForNotifications.Stop();
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Each tick passes the current opacity to the popup's Animate and then adds 0.02. The
        /// values sent are 0, 0.02, …, 0.74; on the 38th tick dOpacity reaches 0.76, exceeds 0.75
        /// and the timer stops, about 950 ms after start.
        /// </summary>
        private void timerForNotifications_Tick(object sender, EventArgs e)
        {
            try
            {
                if (ofrmNotifications != null)
                {
                    ofrmNotifications.Animate(dOpacity);  
                }
                dOpacity = dOpacity + 0.02; 
                if (dOpacity > 0.75) timerForNotifications.Stop();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Pr 69435
        /// to dynmaically assign the group text with the number of child rows in the group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvObjects_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            // Pr 69435 behaviour: both blocks below rewrite the group caption to the group value
            // followed by the child row count. For example, value "Open" with 5 child rows gives
            // "Open(5)".
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo info = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
            Int32 iCount = 0;
            // GetChildRowCount is asked only when the view is grouped; otherwise the count stays
            // 0.
            if (gvObjects.GroupCount > 0)
            {
                //Get the row count of the Group
                iCount = gvObjects.GetChildRowCount(e.RowHandle);
            }
            // Only captions whose default text contains '[' are rewritten here.
            if (info.GroupText.Contains('['))
            {
                info.GroupText = info.GroupValueText + "(" + iCount + ")";
            }
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo NullGroupRow = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
            // Group rows for a DateTime column with a DBNull value get the same value-plus-count
            // caption when their text contains '('.
            if (NullGroupRow.EditValue==System.DBNull.Value && NullGroupRow.Column.ColumnType == typeof(System.DateTime) && NullGroupRow.GroupText.Contains("(") )
            {
                NullGroupRow.GroupText = NullGroupRow.GroupValueText + "(" + iCount + ")";
            }
        }
        /// <summary>
        /// The label's tooltip carries the public-network notice only when Public_Server_URL equals
        /// 1; any other value sets an empty tooltip.
        /// </summary>
        private void lblUserName_MouseHover(object sender, EventArgs e)
        {
            if (oTools.Public_Server_URL == 1)
            {
                TtpPublicIp.SetToolTip(lblUserName, "You are logged over into a Public Network");
            }
            else
            {
                TtpPublicIp.SetToolTip(lblUserName, "");
            }
        }
        #region Advance Reporting
        private void desktopCreateShortcutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Argument 1 is passed to CreateShortcut, and any exception from it is ignored.
                CreateShortcut(1);
            }
            catch { }
        }
        /// <summary>
        /// Requires at least one selected grid row, showing message M_2815 otherwise, before
        /// calling sendToPersonalFolder. Exceptions are ignored.
        /// </summary>
        private void personalFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView objView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            try
            {
                if (objView.SelectedRowsCount == 0) { MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
               sendToPersonalFolder();

            }
            catch { }
        }
        /// <summary>
        /// Sets the form-level iType from the OBJECT of the first selected row, then runs the same
        /// path as the personal folder menu item.
        /// </summary>
        private void nbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                string sEnvelopeID = string.Empty;
                Shared.Enumerators.Objects Object1=Shared.Enumerators.Objects.NONE;
                string[] sSelectCommands = new string[1];
                DataSet oDataSet= new DataSet();
                DataSet ItemDetails = new DataSet() ;
                
                Int32 iEnvelopeID = -1;
                Int32 nRowHandle = 0;
                DataRow oDataRow=null; 
                
                // order
                if (iViewStyle == 1 || iViewStyle == 7 || iViewStyle == 6)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView objView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                    nRowHandle = objView.SelectedRowsCount;
                    if (objView.SelectedRowsCount > 0)
                        oDataRow = objView.GetDataRow(objView.GetSelectedRows()[0]);
                    iEnvelopeID = 1;
                }                 
                
                if (iEnvelopeID == 1 && nRowHandle > 0) // CM_OR_PL_MR
                {
                    if (oDataRow != null && iEnvelopeID ==1)
                    {
                        int iobj;
                        // A non-numeric OBJECT leaves iobj at 0, which is then cast to the enum.
                        int.TryParse(oDataRow["OBJECT"].ToString(), out iobj);
                        Object1 = (Shared.Enumerators.Objects)iobj;
                    }
                }
             
                // The switch maps object kinds, including correspondence categories and the tool
                // record type compared by their integer values, to iType codes. VENDOR, CUSTOMER
                // and unlisted values keep whatever iType already held.
                switch ((Int32)Object1)
                {

                    case (Int32)Shared.Enumerators.Objects.ASSEMBLY_PART_NUMBER://TEST 57265 PF changes
                        iType = 0;
                        break;

                    // Correspondence
                    case (Int32)WBizLogics.CorrespondenceCategory.OUTBOUND_LETTER:
                         iType = 2;
                        break;
                    case (Int32)WBizLogics.CorrespondenceCategory.INBOUND_LETTER:
                        iType = 3;
                        break;
                    case (Int32)WBizLogics.CorrespondenceCategory.INBOUND_LETTER_REPLY:
                        iType = 4;
                        break;
                    case (Int32)Shared.Enumerators.Objects.STANDARD_PART_NUMBER:
                        iType = 5;
                        break;
                    case (Int32)Shared.Enumerators.Objects.MATERIAL_PART_NUMBER:
                        iType = 6;
                        break;
                    
                    //// Document
                    case (Int32)Shared.Enumerators.Objects.GENERAL:
                        iType = 8;
                        break;

                    //// Tool 
                    case (Int32)WBizLogics.CEnum.RecordType.TOOL:
                        iType = 16;
                        break;

                    // Supplier
                    case (Int32)Shared.Enumerators.Objects.VENDOR: 
                        break;
                    // Customer
                    case (Int32)Shared.Enumerators.Objects.CUSTOMER: 
                        break;

                }
               
               
                EventArgs e1 = new EventArgs();
                // A fresh EventArgs is enough because the menu handler does not read its event
                // arguments.
                personalFolderToolStripMenuItem_Click(sender, e1);
            }
            catch { } 
        }
        
        private void nbiSendToPFolderDoc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Resets iType to 0 before delegating to the personal folder menu handler.
                iType = 0;
                EventArgs e1 = new EventArgs();
                personalFolderToolStripMenuItem_Click(sender, e1);
            }
            catch { } 
        }
        #endregion

        #region BOM Related Code
        /// <summary>
        /// Opens BOM item details for the first selected row. It checks BOM view rights on ITEM_ID,
        /// resolves the owning item through GetPartIDByBOM, and checks view rights on that item. It
        /// then loads the BOM header and picks the category and the CREATE or EDIT action from the
        /// header values.
        /// </summary>
        private void ShowItemDetailsBOM()
        {
            Int32 iPartID = 0;
            string strRevNo = string.Empty;
            BOM.BOMUtilities oBomUtilities = new BOM.BOMUtilities(ref oTools);
            Int32 iStatus = 0;
            Int32 iNavigationTag = 0;
            Int32 iFolderId = 0;
            DataSet oDsBOMDet = new DataSet();
            WBizLogics.CEnum.BOMCategory iType = WBizLogics.CEnum.BOMCategory.ACTUAL;
            Int32 iBOMCategoryID = 0;
            WBizLogics.CBom objBOM = new WBizLogics.CBom();
            bool bCommentFlag = false;

            DevExpress.XtraGrid.Views.Grid.GridView objView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
             DataRow oDataRow=null ;

             WSecurity.CSecurity oCSecurity = new WSecurity.CSecurity(ref oTools);
             bool bCsecurity = false;
            try
            {
                iNavigationTag = 0;
                iFolderId = 0;

                // Only view styles 1 and 7 read a row; other styles leave iPartID at 0 for the
                // calls below.
                if (iViewStyle == 1 || iViewStyle == 7)
                {
                    if (objView.SelectedRowsCount == 0) return;
                    oDataRow = objView.GetDataRow(objView.GetSelectedRows()[0]);
                    Int32.TryParse(oDataRow["ITEM_ID"].ToString(), out iPartID);

                    //Security Check For ItemMaster
                    bCsecurity =  oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iPartID, oTools.LoginName,
                       WSecurity.CSecurity.SecurityAccess.VIEW, ref sErr);
                    if (!bCsecurity)
                    {
                       MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                       return;
                    }
                }
                sErr = string.Empty;
                // GetPartIDByBOM fills iFolderId and strRevNo from the BOM id. Any non-SUCCESS
                // result shows M_6064 and stops here.
                if (objBOM.GetPartIDByBOM(iPartID, ref iFolderId, ref strRevNo, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    bCsecurity = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ITEM, iFolderId, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.VIEW, ref sErr);
                    if (!bCsecurity)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); //TEST 59399

                    return;
                }
                
                // Bind the DataSet of Printing For Document ID
                sErr = string.Empty;
                // The header is filtered by the BOM id within the filter string passed to
                // GetBOMHdrDetails.
                if (objBOM.GetBOMHdrDetails("BH.BOM_ID=" + iPartID, "", ref oDsBOMDet, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    if (oDsBOMDet != null && oDsBOMDet.Tables.Count > 0 && oDsBOMDet.Tables[0].Rows.Count > 0)
                    {
                        oBomUtilities.iForGetiingChildItemDetails = 1;
                        
                        // TO find weather the BOM is INIITATED or CREATED
                        iStatus = Convert.ToInt32(oDsBOMDet.Tables[0].Rows[0]["BOM_STATUS"].ToString());
                        // BOM_CATEGORY_ID 0 selects the STANDARD category and any other value
                        // selects ACTUAL. In both cases the category's geno key is looked up, and
                        // a -1 result aborts with sErr shown.
                        if (Convert.ToInt32(oDsBOMDet.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()) == 0)
                        {
                            iType = WBizLogics.CEnum.BOMCategory.STANDARD;
                            if (objBOM.GetBOMCategoryGenoKey(ref iBOMCategoryID, iType, ref sErr) == -1)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        else
                        {
                            iType = WBizLogics.CEnum.BOMCategory.ACTUAL;
                            if (objBOM.GetBOMCategoryGenoKey(ref iBOMCategoryID, iType, ref sErr) == -1)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        sErr = string.Empty;

                        //If the BOM status is 1 meand INITIATED OR CREATION TIME MEANS STATUS IS 0.
                        //INITIATED  ACTION IS CREATE ELSE
                        //CREATED THEN ACTION IS EDIT
                        if (iStatus != 0)
                        {
                            // A -1 result shows sErr only when it is non-empty, so a failure with
                            // no text shows no message.
                            if (oBomUtilities.ShowItemDetails(iType, iBOMCategoryID, iStatus, iPartID, iNavigationTag,
                                                              oDsBOMDet, WBizLogics.CEnum.Action.EDIT, ref bCommentFlag, ref sErr) == -1)
                            {
                                if (sErr != "")
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            if (oBomUtilities.ShowItemDetails(iType, iBOMCategoryID, iStatus, iPartID, iNavigationTag, oDsBOMDet,
                                WBizLogics.CEnum.Action.CREATE, ref bCommentFlag, ref sErr) == -1)
                            {
                                if (sErr != "")
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }

                    }
                    else
                    {
                        // The header call succeeded but returned no rows (M_1332); a failed call
                        // shows M_1331 instead.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1332"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1331"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "ShowItemDetailsBOM", this.Name, "Framework");
                }
                catch { }
            }
            finally 
            {
                // Only the local reference is dropped; the DataSet given to ShowItemDetails is not
                // disposed here.
                oDsBOMDet = null;
                
            }


        }
        #endregion

        #region tsmViewBOMProperties_Click
        /// <summary>
        /// Method to show properties
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmViewBOMProperties_Click(object sender, EventArgs e)
        {
            // For view styles 1 and 7, passes the first selected row's ITEM_ID and ITEM_NO to
            // OpenBOMDetails; other styles pass 0 and an empty number.
            Int32 iPartID = 0;
            string strPartNo = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView objView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            DataRow oDataRow = null;
            try
            {
                iPartID = 0;

                if (iViewStyle == 1 || iViewStyle == 7)
                {
                    if (objView.SelectedRowsCount == 0) return;
                    oDataRow = objView.GetDataRow(objView.GetSelectedRows()[0]);
                    Int32.TryParse(oDataRow["ITEM_ID"].ToString(), out iPartID);
                    strPartNo = oDataRow["ITEM_NO"].ToString();
                }

                OpenBOMDetails(iPartID, strPartNo);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmViewBOMProperties_Click", this.Name, "Framework");
                }
                catch { }
            }
            finally 
            {
             
            }
        }
        #endregion
        #region BOM Item Details
        private void tsmViewBOMItemDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowItemDetailsBOM catches its own exceptions, so this outer handler covers only
                // failures that escape it.
                ShowItemDetailsBOM();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmViewBOMItemDetails_Click", this.Name, "Framework");
                }
                catch { }
            }
            finally 
            {
              
            }
        }
        #endregion
        #region tsmAdd_Click for Document Quick Creation
        private void tsmAdd_Click(object sender, EventArgs e)
        {
            
        }
      #endregion

        #region Click Events
        /// <summary>
        /// Event for Clicking New Menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures are shown and then logged under the name "tsNew_Click", and errors from
                // logging itself are ignored.
                NewClick();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message.ToString(), "tsNew_Click", this.Name, "Framework");
                }
                catch { }
            
            }
        }

        #endregion

        private void smSingleDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike tsNew_Click, failures here are only shown, not logged.
                NewSingleDoc();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Creates one new document from the current tree selection. For a personal folder it opens
        /// the correspondence form when the folder's genealogy has a positive CORR_SOURCE, or when
        /// the folder is a correspondence custom-criteria folder and no row is found. Otherwise it
        /// opens the document form. Other selections go to AddNewItems.
        /// </summary>
        private void NewSingleDoc() 
        {
            int iID = -1;
            int OrderID = -1;
            string OrderNo = string.Empty;
            bool bIsCorrespondence=false;
              bool bIsCorBasePF = false;
              int igenoKey= 0;

               string strErr=string.Empty;
               DataSet objDsproject = new DataSet();
            try
            {
                // PR 68878
                Int32.TryParse(((object)xtlExplorer.Selection[0]["GENO_KEY"]).ToString(), out igenoKey);
                // Computed before branching, because it is the fallback when the CORR_SOURCE
                // lookup returns no row.
                if (IsCustomCriteriaCorrespondencePF(igenoKey))
                {
                    bIsCorBasePF = true;
                }

                if (xtlExplorer.Selection.Count > 0)
                {
                    // The OBJECT value is converted through its string form and compared with
                    // PERSONALFOLDER.
                    if (Convert.ToInt32(((object)xtlExplorer.Selection[0]["OBJECT"]).ToString()) == (int)Shared.Enumerators.Objects.PERSONALFOLDER)
                    {
                        int iFolderUID = -1;
                        string[] sSelectCommands = new string[1];
                        DataSet oDs = new DataSet();
                        bIsFromPersonalFolder = true;
                        // bIsFromPersonalFolder is set before FetchGenealogyInfo2Search_New runs,
                        // and the finally block resets it whatever the outcome.
                        FetchGenealogyInfo2Search_New();
                        if (iFolderID > 0)
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode tlnFolder = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iGeno_Key);
                            if (tlnFolder != null)
                            {
                                // The folder node's IMAGE_INDEX minus one gives iFolderUID. It
                                // stays -1 when iFolderID is not positive or the node is not
                                // found.
                                Int32.TryParse(tlnFolder["IMAGE_INDEX"].ToString().Trim(), out iFolderUID);
                                iFolderUID = iFolderUID - 1;
                            }
                        }
                        // Fills iID, OrderID, OrderNo and oDsPFProperties2Inherit; both forms
                        // below take these values.
                        oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderID, iFolderUID, ref oDsPFProperties2Inherit,
                            ref iID, ref OrderID, ref OrderNo);

                        sSelectCommands[0] = "*,SELECT CORR_SOURCE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iID;
                        string sErr1 = string.Empty;
                        iRet = oTools.GetData(oTools.Native, sSelectCommands, ref oDs, ref sErr1);
                        if (iRet != -1)
                        {
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                // CORR_SOURCE must be non-empty and parse to a value above 0 for
                                // the correspondence form. A non-numeric value throws and ends in
                                // the outer catch.
                                if (oDs.Tables[0].Rows[0]["CORR_SOURCE"] != null &&
                                    oDs.Tables[0].Rows[0]["CORR_SOURCE"].ToString() != string.Empty &&
                                    Convert.ToInt32(oDs.Tables[0].Rows[0]["CORR_SOURCE"].ToString()) > 0)
                                {
                                    bIsCorrespondence = true;
                                }
                            }
                            else if (bIsCorBasePF)
                            {
                                // When the call succeeds but returns no row, the custom-criteria
                                // check from the start decides. A failed call (-1) leaves
                                // bIsCorrespondence false.
                                bIsCorrespondence = true;
                            }
                        }

                        if (bIsCorrespondence)
                        {
                            // PR 68878
                            if (iID > 0)
                            {
                                // Write access on the genealogy is required before the
                                // correspondence form opens; a denial shows sErr and returns
                                // early, which still runs the finally block.
                                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                                bCSecurity = oCsecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.GENERAL, iID, oTools.LoginName,
                                   WSecurity.CSecurity.SecurityAccess.WRITE, ref sErr);
                                if (!bCSecurity)
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }

                            }

                            Correspondence.frmNewCorrespondence oF2 = new Correspondence.frmNewCorrespondence(ref oTools);
                            if ((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"] == Shared.Enumerators.Objects.PERSONALFOLDER)
                            {
                                // The selection was already confirmed to be a personal folder, so
                                // this always assigns FolderID from the selected GENO_KEY.
                                oF2.FolderID = Convert.ToInt32(((object)xtlExplorer.Selection[0]["GENO_KEY"]).ToString());
                            }
                            oF2.DocGenKey = iID;
                            oF2.CallingFromExplore = 1;
                            oF2.bGenoFromPFExist = true;
                            if (OrderID > 0)
                            {
                                oF2.OrderID = OrderID;
                                oF2.OrderNo = OrderNo;
                                oF2.bOrderFromPFExist = true;
                            }
                            oF2.PFProperties2Inherit = oDsPFProperties2Inherit;
                            oF2.CallingFromWorksspace = 1;
                            if (scFileList != null && scFileList.Count > 0)
                            {
                                // Only the first entry of scFileList is handed to the form.
                                oF2.FilePath = scFileList[0];
                            }
                            oF2.ShowDialog();
                        }
                        else
                        {
                            // The document form gets FolderID, and DocGenKey with its flag only
                            // when iID is positive. The order fields and flag are passed only when
                            // OrderID is positive.
                            Document.frmAddDocument oForm = new Document.frmAddDocument(ref oTools);
                            oForm.FolderID = iFolderID;
                            if (iID > 0)
                            {
                                oForm.DocGenKey = iID;
                                oForm.bGenoFromPFExist = true;
                            }
                            if (OrderID > 0)
                            {
                                oForm.OrderID = OrderID;
                                oForm.OrderNo = OrderNo;
                                oForm.bOrderFromPFExist = true;
                            }
                            oForm.PFProperties2Inherit = oDsPFProperties2Inherit;
                            oForm.CallingFromWorksspace = 1;
                            oForm.BringToFront();
                            oForm.ShowDialog();
                        }

                        // iRowCount grows by 50 after each personal-folder creation before the
                        // list is refreshed.
                        iRowCount = iRowCount + 50;
                        RefreshRightClick();
                    }
                    else
                    {
                        if (xtlExplorer.Selection.Count == 0 && xtlExplorer.Selection[0] == null) return;

                        Shared.Enumerators.Objects oSelectedObject;
                        int iLevel = -1;
                        string sRevNo = string.Empty;
                        iLevel = Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);
                        // LEVEL_NUMBER -2 is treated as an assembly part number whatever its
                        // OBJECT value; any other level uses the node's OBJECT.
                        if (iLevel == -2)
                            oSelectedObject = Shared.Enumerators.Objects.ASSEMBLY_PART_NUMBER;
                        else
                            oSelectedObject = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];//document
                        AddNewItems(iLevel, oSelectedObject, 0, ref sRevNo);
                    }
                    // Runs after both the personal-folder and the other branches, but is skipped
                    // by the early security return.
                    SaveUserCacheSettings(2); // PR 68878
               }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally 
            {
                // Runs on every exit, including early returns, so inherited properties and the
                // personal-folder flag never carry over to the next call.
                oDsPFProperties2Inherit = null;
                bIsFromPersonalFolder = false;   
                // Check for a new document in the list
                try
                {
                    DataTable oDt = null;
                    DataRow[] rowColl = null;
                    if (gvObjects.DataSource != null)
                    {
                        // The grid's DataView is copied to a table, and if no row has IMAGE_INDEX
                        // 1 (OBJECT 0 under the expression added in FillExplorer), the list is
                        // refreshed. Any error in this check is ignored.
                        oDt = ((DataView)gvObjects.DataSource).ToTable();
                        if (oDt != null && oDt.Columns.Contains("IMAGE_INDEX"))
                        {
                            rowColl = oDt.Select("IMAGE_INDEX=1");          
                            if (rowColl != null && rowColl.Length == 0)
                                RefreshRightClick();
                        }
                    }
                }
                catch { }

            }
        }

        private void smMultipleDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from AddMultipleDocs are swallowed without any message.
                AddMultipleDocs();
            }
            catch (System.Exception)
            {
            }           
        }
    }
}
