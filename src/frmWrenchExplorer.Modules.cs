// frmWrenchExplorer's missing openers: the modules it starts (Show*), the session services the main
// window asks of it (re-login, control panel, level configurator, preferences, welcome), recent
// items, and the helpers its pieces call for details, workflow, parts and BOMs.
namespace WelleRa
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Views.Grid;
    using Shared;
    using WMsg;

    public partial class frmWrenchExplorer
    {
        #region Module openers

        /// <summary>
        /// Shows a module window as a child of the main window: a new one when oForm is null or
        /// disposed, else the open one brought to the front.
        /// </summary>
        private void ShowModule<T>(ref T oForm, Func<T> fnCreate) where T : Form
        {
            bool bNew = true;
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;
                if (oForm == null || oForm.IsDisposed) oForm = fnCreate();
                UIOperations.Load(oForm.Text, oForm, ref bNew);
                oForm.WindowState = FormWindowState.Normal;
                oForm.MdiParent = this.MdiParent;
                oForm.Show();
                oForm.BringToFront();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, typeof(T).Name, this.Name, "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void ShowTransmittal()
        {
            ShowModule(ref oTransmittal, NewTransmittal);
        }

        private void ShowMOM()
        {
            ShowModule(ref oMOM, NewMOM);
        }

        private void ShowMail()
        {
            ShowModule(ref oMail, NewMail);
        }

        private void ShowDocSearch()
        {
            ShowModule(ref oDocumentSearch, NewDocSearch);
        }

        private void ShowCustomReport()
        {
            ShowModule(ref oReports, NewCustomReport);
        }

        private void ShowReport()
        {
            ShowModule(ref oReportMain, NewReport);
        }

        private void ShowDashboard()
        {
            ShowModule(ref oDBPS, NewDashboard);
        }

        /// <summary>The control panel (the main window opens it through the explorer).</summary>
        public void ShowControlSettings()
        {
            ShowModule(ref oControlSettings, NewControlSettings);
        }

        /// <summary>Personal preferences; a cache clear there is picked up at the next activation.</summary>
        public void ShowUserPreference()
        {
            ShowModule(ref oUserPreferences, NewUserPreference);
        }

        /// <summary>The time sheet (the open one if there is one).</summary>
        private void ShowTimeSheet()
        {
            Timesheet.frmNewTimeSheetNew oTimeSheet = null;
            foreach (Form oForm in Application.OpenForms)
                if (oForm is Timesheet.frmNewTimeSheetNew) oTimeSheet = (Timesheet.frmNewTimeSheetNew)oForm;
            ShowModule(ref oTimeSheet, NewTimeSheet);
        }

        /// <summary>The level configurator (the open one if there is one); the tree is re-read when it closes.</summary>
        public void ShowLevelConfigurator()
        {
            LevelManager.frmLevelManager oLevelManager = null;
            foreach (Form oForm in Application.OpenForms)
                if (oForm is LevelManager.frmLevelManager) oLevelManager = (LevelManager.frmLevelManager)oForm;
            ShowModule(ref oLevelManager, NewLevelManager);
            if (oLevelManager != null)
            {
                oLevelManager.FormClosed -= new FormClosedEventHandler(oLevelManager_FormClosed);
                oLevelManager.FormClosed += new FormClosedEventHandler(oLevelManager_FormClosed);
            }
        }

        /// <summary>The level configurator closed: the tree is re-read.</summary>
        private void oLevelManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            RefreshExplorerTree();
        }

        /// <summary>The part search (search and open, no selection).</summary>
        private void ShowPartSearch()
        {
            PartMaster.frmPartSearch oPartSearch = null;
            ShowModule(ref oPartSearch, NewPartSearch);
        }

        /// <summary>The BOM display; from a BOM level its category is preset.</summary>
        private void ShowBOMSearch()
        {
            BOM.frmBOMDisplay oBOM = null;
            ShowModule(ref oBOM, NewBOMDisplay);
            if (oBOM == null) return;
            oBOM.bEnableSelection = false;
            oBOM.bIsFromPersonalFolder = bIsFromPersonalFolder;
            oBOM.bIsFromSearchButtonClick = bIsFromSearcButtonClick;
        }

        /// <summary>My Desktop (the workspace); the opening tab and object are handed to it.</summary>
        private void ShowMyDesktop(int iTab, int iObjectId)
        {
            ShowModule(ref oWM, NewWorkspace);
            if (oWM != null) oWM.Tag = "Workspace";
        }

        /// <summary>The workspace from the navigation pane or the address bar.</summary>
        private void LoadWS()
        {
            ShowMyDesktop(0, -1);
        }

        /// <summary>The user log report (login history), filtered and exported there.</summary>
        private void ShowUserLog()
        {
            ShowModule(ref oUserLog, NewUserLog);
        }

        /// <summary>The operation log report.</summary>
        private void ShowOperationLog()
        {
            ShowModule(ref oOperationLog, NewOperationLog);
        }

        /// <summary>About WrenchENT (organisation, versions, licence).</summary>
        private void ShowAboutMe()
        {
            using (frmAboutWrench oAbout = new frmAboutWrench(ref oTools))
                oAbout.ShowDialog(this);
        }

        /// <summary>
        /// Help for the explorer: the help topics cached as HELP_CONTEXTS for this form; several are
        /// offered in frmHelpContext, one opens directly.
        /// </summary>
        private void ShowHelpFile()
        {
            DataSet oDsHelp = new DataSet();
            string sErrHelp = string.Empty;
            try
            {
                CacheManager oCache = new CacheManager(ref oTools);
                if (oCache.GetFromCache("HELP_CONTEXTS", ref oDsHelp, ref sErrHelp) != 1 || oDsHelp == null || oDsHelp.Tables.Count == 0)
                    throw new Exception(sErrHelp.Length > 0 ? sErrHelp : MsgManager.GetMessage("M_1449"));
                oDsHelp.Tables[0].DefaultView.RowFilter = "FORM_NAME = '" + this.Name + "'";
                DataTable oDtHelp = oDsHelp.Tables[0].DefaultView.ToTable();
                string sContext = oDtHelp.Rows.Count == 1 ? oDtHelp.Rows[0]["CONTEXT_ID"].ToString() : "1";
                string sFile = oDtHelp.Rows.Count == 1 ? oDtHelp.Rows[0]["FILE_NAME"].ToString() : "WrenchENT.chm";
                if (oDtHelp.Rows.Count > 1)
                {
                    oDtHelp.Columns.Add("SL_NO", typeof(int));
                    for (int i = 0; i < oDtHelp.Rows.Count; i++) oDtHelp.Rows[i]["SL_NO"] = i + 1;
                    DataSet oDs = new DataSet();
                    oDs.Tables.Add(oDtHelp);
                    using (frmHelpContext oFrmHelp = new frmHelpContext(ref oTools, oDs))
                    {
                        if (oFrmHelp.ShowDialog(this) != DialogResult.OK) return;
                        sContext = oFrmHelp.Help_id;
                        sFile = oFrmHelp.FileName;
                    }
                }
                Help.ShowHelp(this, Path.Combine(Application.StartupPath, sFile), HelpNavigator.TopicId, sContext);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>The welcome tour ("don't show again" is saved by frmWelcome).</summary>
        public void ShowWelcomeWindow()
        {
            using (frmWelcome oWelcome = new frmWelcome(ref oTools))
            {
                oWelcome.StartPosition = FormStartPosition.CenterScreen;
                oWelcome.ShowDialog();
            }
        }

        #endregion

        #region Module windows

        /// <summary>A new frmTransmittal window (ShowModule makes one when none is open).</summary>
        private Transmittal.frmTransmittal NewTransmittal()
        {
            return new Transmittal.frmTransmittal(ref oTools);
        }

        /// <summary>A new frmMOM window (ShowModule makes one when none is open).</summary>
        private MOM.frmMOM NewMOM()
        {
            return new MOM.frmMOM(ref oTools);
        }

        /// <summary>A new frmInternalMail window (ShowModule makes one when none is open).</summary>
        private Mail.frmInternalMail NewMail()
        {
            return new Mail.frmInternalMail(ref oTools);
        }

        /// <summary>A new frmSearchContainer window (ShowModule makes one when none is open).</summary>
        private Document.frmSearchContainer NewDocSearch()
        {
            return new Document.frmSearchContainer(ref oTools);
        }

        /// <summary>A new frmCustomReport window (ShowModule makes one when none is open).</summary>
        private Reports.CustomReports.frmCustomReport NewCustomReport()
        {
            return new Reports.CustomReports.frmCustomReport(ref oTools);
        }

        /// <summary>A new frmReportMainUI window (ShowModule makes one when none is open).</summary>
        private Reports.frmReportMainUI NewReport()
        {
            return new Reports.frmReportMainUI(ref oTools);
        }

        /// <summary>A new frmDashBoardMainUI window (ShowModule makes one when none is open).</summary>
        private Dash_Board.frmDashBoardMainUI NewDashboard()
        {
            return new Dash_Board.frmDashBoardMainUI(ref oTools);
        }

        /// <summary>A new frmControlsettingsContainer window (ShowModule makes one when none is open).</summary>
        private Masters.frmControlsettingsContainer NewControlSettings()
        {
            return new Masters.frmControlsettingsContainer(ref oTools);
        }

        /// <summary>A new frmPreferences window (ShowModule makes one when none is open).</summary>
        private Utilities.frmPreferences NewUserPreference()
        {
            return new Utilities.frmPreferences(ref oTools);
        }

        /// <summary>A new frmUserLogReport window (ShowModule makes one when none is open).</summary>
        private frmUserLogReport NewUserLog()
        {
            return new frmUserLogReport(ref oTools);
        }

        /// <summary>A new frmOperationLogReport window (ShowModule makes one when none is open).</summary>
        private frmOperationLogReport NewOperationLog()
        {
            return new frmOperationLogReport(ref oTools);
        }

        /// <summary>A new frmNewTimeSheetNew window (ShowModule makes one when none is open).</summary>
        private Timesheet.frmNewTimeSheetNew NewTimeSheet()
        {
            return new Timesheet.frmNewTimeSheetNew(ref oTools);
        }

        /// <summary>A new frmLevelManager window (ShowModule makes one when none is open).</summary>
        private LevelManager.frmLevelManager NewLevelManager()
        {
            return new LevelManager.frmLevelManager(ref oTools);
        }

        /// <summary>A new frmPartSearch window (ShowModule makes one when none is open).</summary>
        private PartMaster.frmPartSearch NewPartSearch()
        {
            return new PartMaster.frmPartSearch(ref oTools);
        }

        /// <summary>A new frmBOMDisplay window (ShowModule makes one when none is open).</summary>
        private BOM.frmBOMDisplay NewBOMDisplay()
        {
            return new BOM.frmBOMDisplay(ref oTools);
        }

        /// <summary>A new frmWorkspaceMainUI window (ShowModule makes one when none is open).</summary>
        private WorkSpace.frmWorkspaceMainUI NewWorkspace()
        {
            return new WorkSpace.frmWorkspaceMainUI(ref oTools);
        }

        #endregion

        #region Session

        /// <summary>
        /// Logs the user off and on again (log-off from the navigation pane, user change from the main
        /// window, or an expired session): closes the other windows when asked, signs out, shows the
        /// login and reloads the explorer for the user who logged in; a cancelled login closes the
        /// application (iRealoginCancelled = 1).
        /// </summary>
        public void ReLogin(bool bAskAndCloseWindows, bool bLogOut)
        {
            string sErrLogin = string.Empty;
            try
            {
                iRealoginCancelled = 0;
                if (bAskAndCloseWindows && this.MdiParent != null)
                {
                    Form[] aChildren = this.MdiParent.MdiChildren;
                    if (aChildren.Length > 1 && MessageBox.Show("Are you sure to log off?", oTools.ApplicationName, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                    foreach (Form oChild in aChildren)
                        if (oChild != this) oChild.Close();
                }
                if (bLogOut)
                {
                    if (DateTime.Now > oTools.NextIdleTime) oTools.NextIdleTime = DateTime.Now.AddMinutes(3);
                    oTools.LogOut(ref sErrLogin);
                }
                Utilities.frmLogin oLogin = new Utilities.frmLogin(ref oTools);
                oLogin.StartPosition = FormStartPosition.CenterScreen;
                oLogin.ShowDialog();
                if (oLogin.LoginStatus == 0)
                {
                    iRealoginCancelled = 1;
                    if (MethodApplicationExit != null) MethodApplicationExit();
                    return;
                }
                oTools.LoggingOff = false;
                DeleteBrowseHistory();
                iRefreshCallFromLoad = 0;
                ExplorerFormLoad();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReLogin", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>Double-click on the user name: the user's details.</summary>
        private void lblUserName_DoubleClick(object sender, EventArgs e)
        {
            MessageBox.Show(oTools.UserName + " (" + oTools.LoginName + ")\n" + lblServerName.Text + "\n" + lblLoginDate.Text,
                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>A project/enquiry form reports its name when it opens, so the main window's task bar can find it.</summary>
        private void ChangeFormName(object sender, EventArgs e)
        {
            Form oForm = sender as Form;
            if (oForm != null && oForm.Text.Length > 0) oForm.Name = oForm.Text;
        }

        /// <summary>... and its class name again when it closes.</summary>
        private void ChangeFormNameToDefault(object sender, EventArgs e)
        {
            Form oForm = sender as Form;
            if (oForm != null) oForm.Name = oForm.GetType().Name;
        }

        /// <summary>A task of a WBS asks for a change notice: the change-management module raises it for the task's document.</summary>
        private void InvokeDCN(object Sender, WorkBreakdown.frmTaskDetails.DCNArgs e)
        {
            try
            {
                ChangeManagement.CChangeManagement oChangeManagement = new ChangeManagement.CChangeManagement(ref oTools);
                oChangeManagement.InvokeDCN(Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_WORK_BREAKDOWN, e.viDOC_ID,
                    e.viTask_ID, this.MdiParent, this.MdiParent, FormWindowState.Normal, false, true);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InvokeDCN", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Recent items

        /// <summary>Reads the user's recent and pinned items (Tools) into the recent list.</summary>
        private void LoadRecentItems()
        {
            string sErrRecent = string.Empty;
            try
            {
                oDsResent = new DataSet();
                oTools.LoadRecentItems(ref oDsResent, oTools.LoginName, ref sErrRecent);
                grdResentList.DataSource = (oDsResent != null && oDsResent.Tables.Count > 0) ? oDsResent.Tables[0].DefaultView : null;
                gridView1.ExpandAllGroups();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadRecentItems", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>Adds an icon per file type (after the 9 fixed object icons) for the recent list's ICON_TYPE.</summary>
        private void LoadRecentIcons()
        {
            for (int i = 0; i < objAListIcon.Count; i++)
            {
                string sType = objAListIcon[i].ToString();
                if (imgIcons16.Images.ContainsKey(sType)) imgResend.Images.Add(sType, imgIcons16.Images[sType]);
                ricboIcon.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sType, sType, imgResend.Images.Count - 1));
            }
        }

        /// <summary>Opens the double-clicked recent item.</summary>
        private void grdResentList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GridView gvRecent = grdResentList.DefaultView as GridView;
            if (gvRecent == null || gvRecent.FocusedRowHandle < 0) return;
            int iObjectId = oTools.ConvertToInt(gvRecent.GetRowCellValue(gvRecent.FocusedRowHandle, "OBJECT_ID").ToString());
            int iObjectType = oTools.ConvertToInt(gvRecent.GetRowCellValue(gvRecent.FocusedRowHandle, "OBJECT_TYPE").ToString());
            string sName = gvRecent.GetRowCellValue(gvRecent.FocusedRowHandle, "OBJECT_NAME").ToString();
            OpenScreens((Enumerators.Objects)iObjectType, iObjectId, -999, sName);
        }

        /// <summary>Unpins the selected item (it goes back to the recent group).</summary>
        private void tsmUnpin_Click(object sender, EventArgs e)
        {
            GridView gvRecent = grdResentList.DefaultView as GridView;
            if (gvRecent == null || gvRecent.SelectedRowsCount == 0) return;
            int iRow = gvRecent.GetSelectedRows()[0];
            oTools.saveRecentItems(oTools.ConvertToInt(gvRecent.GetRowCellValue(iRow, "OBJECT_ID").ToString()),
                oTools.ConvertToInt(gvRecent.GetRowCellValue(iRow, "OBJECT_TYPE").ToString()), 1,
                gvRecent.GetRowCellValue(iRow, "OBJECT_NAME").ToString(), gvRecent.GetRowCellValue(iRow, "ICON_TYPE").ToString(),
                gvRecent.GetRowCellValue(iRow, "LOGIN_NAME").ToString(), ref sErr);
            LoadRecentItems();
        }

        /// <summary>Pin is offered for recent items, unpin for pinned ones (GROUP_TYPE 0).</summary>
        private void cmnuResentItem_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView gvRecent = grdResentList.DefaultView as GridView;
            if (gvRecent == null || gvRecent.SelectedRowsCount == 0)
            {
                e.Cancel = true;
                return;
            }
            bool bPinned = gvRecent.GetRowCellValue(gvRecent.GetSelectedRows()[0], "GROUP_TYPE").ToString() == "0";
            tsmPin.Visible = !bPinned;
            tsmUnpin.Visible = bPinned;
        }

        /// <summary>The pinned group stays open; the recent group may collapse.</summary>
        private void gridView1_GroupRowCollapsing(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            e.Allow = true;
        }

        private void gridView1_GroupRowExpanding(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            e.Allow = true;
        }

        #endregion

        #region Details, workflow, objects

        /// <summary>Opens the object of the selected row (folder rows open the folder): OpenObjectDetails.</summary>
        private void OpenDetails()
        {
            OpenObjectDetails();
        }

        /// <summary>The details screen of the selected object, by its type.</summary>
        private void ShowDetails()
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null)
            {
                MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (oTools.ConvertToInt(oDr["LEVEL_NUMBER"].ToString()) != -999)
            {
                OpenObjectDetails();
                return;
            }
            int iObjKey = oDr.Table.Columns.Contains("OBJECT_KEY") ? oTools.ConvertToInt(oDr["OBJECT_KEY"].ToString()) : -999;
            OpenScreens((Enumerators.Objects)oTools.ConvertToInt(oDr["OBJECT"].ToString()), oTools.ConvertToInt(oDr["ITEM_ID"].ToString()),
                iObjKey, oDr["ITEM_NO"].ToString());
        }

        /// <summary>The workflow of the selected object: tasks through the WBS tools, documents through their workflow link.</summary>
        private void ShowWorkflow()
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null) return;
            if (oTools.ConvertToInt(oDr["OBJECT"].ToString()) == (int)Enumerators.Objects.Document)
                ShowWorkFlowLink(oTools.ConvertToInt(oDr["ITEM_ID"].ToString()));
            else
                tsmShowWorkflow_Click(this, EventArgs.Empty);
        }

        /// <summary>Routes the selected tasks: starts their workflow.</summary>
        private void RouteTask()
        {
            tsmStartWorkflow_Click(this, EventArgs.Empty);
        }

        /// <summary>The new-item menu of the focused level (tsmNew).</summary>
        private void NewClick()
        {
            tsmNew_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when the object exists, with its number in sObjName: iKind 0 a document (DOC_INFO),
        /// 1 a task (WBS_DETAILS).
        /// </summary>
        private bool ObjectsExists(int iKind, int iObjId, ref string sObjName)
        {
            DataTable oDt = iKind == 0
                ? Qry("SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = @p0", iObjId)
                : Qry("SELECT TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = @p0", iObjId);
            if (oDt.Rows.Count == 0) return false;
            sObjName = oDt.Rows[0][0].ToString();
            return true;
        }

        /// <summary>1 when the object (type "DCR", "DCN", "MOM", ...) waits in the user's workspace (routed to the user and open), else 0.</summary>
        private int isObjectInWs(string sObjectType, int iObjId, ref string sObjName)
        {
            DataTable oDt = Qry("SELECT COUNT(1) FROM WF_RUN_ROUTING_HISTORY WFRH INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID"
                + " WHERE WFRH.SENT_TO = @p0 AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = @p1 AND WR.OBJECT_ID = @p2", oTools.LoginName, sObjectType, iObjId);
            sObjName = sObjectType + "-" + iObjId;
            return oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0 ? 1 : 0;
        }

        /// <summary>
        /// Tooltip of a shortcut row: the object kind and its number or name, and whether the
        /// shortcut points to the object or to its folder (SHORTCUT_TYPE).
        /// </summary>
        private string GetShortcutToolTip(int iObject, string sName, int iShortcutType)
        {
            string sKind = System.Enum.IsDefined(typeof(Enumerators.Objects), iObject) ? ((Enumerators.Objects)iObject).ToString().Replace('_', ' ') : "Object";
            return "Shortcut to " + sKind + ": " + sName + (iShortcutType == 1 ? " (folder)" : string.Empty);
        }

        /// <summary>Opens the document associated with the selected attachment/reference row; 1 on success.</summary>
        private int ViewAssociatedDocument(DataRow oRow, ref string sErrMessage)
        {
            int iDocId = -1;
            if (oRow.Table.Columns.Contains("ATTACHMENT_IDOC_ID") && oRow["ATTACHMENT_IDOC_ID"].ToString().Trim().Length > 0)
                iDocId = oTools.ConvertToInt(oRow["ATTACHMENT_IDOC_ID"].ToString());
            else if (oRow.Table.Columns.Contains("MAIN_DOC_IDOC_ID") && oRow["MAIN_DOC_IDOC_ID"].ToString().Trim().Length > 0)
                iDocId = oTools.ConvertToInt(oRow["MAIN_DOC_IDOC_ID"].ToString());
            else
                iDocId = oTools.ConvertToInt(oRow["ITEM_ID"].ToString());
            if (iDocId <= 0)
            {
                sErrMessage = MsgManager.GetMessage("M_2815");
                return 0;
            }
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            return oDocTools.Show(iDocId, 0, ref sErrMessage);
        }

        /// <summary>Menus shared by the non-document object types: open details, refresh, shortcut and properties.</summary>
        private void MenusForOthers()
        {
            tsmOpenDetails.Visible = true;
            tsmRefresh.Visible = true;
            tssSep4.Visible = true;
            if (oTools.blShowContolPanel) tsmObjectProperties.Visible = true;
        }

        #endregion

        #region Parts and BOMs

        /// <summary>A new part in the focused parts level; true when the part screen opened.</summary>
        private bool ShowPartsInExplorer()
        {
            bool bAuthenticate = true;
            try
            {
                PartMaster.frmPartDetails frmPart = new PartMaster.frmPartDetails(0, ref oTools);
                frmPart.Text = Enumerators.Objects.Part.ToString() + "-New";
                UIOperations.Load(frmPart.Text, frmPart, ref bAuthenticate);
                frmPart.MdiParent = this.MdiParent;
                frmPart.Show();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>A new certification breakdown structure (CRMS) for the focused level.</summary>
        private void ShowCBSInExplorer()
        {
            bool bAuthenticate = true;
            CertificationBreakdownStructure.frmCBSMain oCbs = new CertificationBreakdownStructure.frmCBSMain(ref oTools, 0);
            oCbs.Text = "CRMS-New";
            UIOperations.Load(oCbs.Text, oCbs, ref bAuthenticate);
            oCbs.MdiParent = this.MdiParent;
            oCbs.Show();
        }

        /// <summary>
        /// A new BOM in the focused BOM level (frmNewBOM); iIsBomCreated is 1 when one was saved and
        /// -1 when not, and the new BOM opens in the product-structure view.
        /// </summary>
        private void ShowBOMInExplorer()
        {
            int iBomId = NewBOM(NodeInt("GENO_KEY"), false);
            iIsBomCreated = iBomId > 0 ? 1 : -1;
            if (iBomId > 0) OpenBOMDetails(iBomId, iBomId.ToString());
        }

        /// <summary>Shows frmNewBOM for the level iGenoKey (and the selected rows as its genealogy); the new BOM's id or -1.</summary>
        private int NewBOM(int iGenoKey, bool bLink)
        {
            DataTable oDtGenealogy = new DataTable();
            if (oDsGenealogy.Tables.Count > 0)
            {
                oDtGenealogy = oDsGenealogy.Tables[0].Clone();
                foreach (DataRow oDr in oDsGenealogy.Tables[0].Select("GENO_KEY = " + iGenoKey)) oDtGenealogy.ImportRow(oDr);
            }
            BOM.frmNewBOM oFrmNewBOM = new BOM.frmNewBOM(ref oTools, iGenoKey, oDtGenealogy, Enumerators.ObjectType.BOM, bLink);
            oFrmNewBOM.IsNew = true;
            oFrmNewBOM.ShowDialog();
            if (oFrmNewBOM.iBOM_iD <= 0) return -1;
            RefreshRightClick();
            return oFrmNewBOM.iBOM_iD;
        }

        /// <summary>The BOM level of a category: the focused node when it is a BOM level, else the first BOM level of that category.</summary>
        private int BOMLevel(WBizLogics.CEnum.BOMCategory eCategory)
        {
            if (NodeInt("OBJECT") == (int)Enumerators.Objects.BOM) return NodeInt("GENO_KEY");
            DataRow[] oDrBOMLevels = oDsGenealogy.Tables[0].Select("OBJECT = " + (int)Enumerators.Objects.BOM + " AND OBJECT_CATEGORY = " + (int)eCategory);
            if (oDrBOMLevels.Length == 0) oDrBOMLevels = oDsGenealogy.Tables[0].Select("OBJECT = " + (int)Enumerators.Objects.BOM);
            return oDrBOMLevels.Length > 0 ? oTools.ConvertToInt(oDrBOMLevels[0]["GENO_KEY"].ToString()) : 0;
        }

        private void createStandardBOM()
        {
            NewBOM(BOMLevel(WBizLogics.CEnum.BOMCategory.STANDARD_BOM), false);
        }

        private void createMaterialBOM()
        {
            NewBOM(BOMLevel(WBizLogics.CEnum.BOMCategory.MATERIAL_BOM), false);
        }

        /// <summary>Generates a BOM linked to the selected part (its level and the part row).</summary>
        private void ShowGenerateBOM()
        {
            DataRow oDr = SelectedGridRow();
            if (oDr == null || oTools.ConvertToInt(oDr["OBJECT"].ToString()) != (int)Enumerators.Objects.Part)
            {
                MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            NewBOM(NodeInt("GENO_KEY"), true);
        }

        /// <summary>
        /// Removes the part after confirmation; a part that documents are linked to, or that heads a
        /// BOM, is kept (with a message). Then refreshes.
        /// </summary>
        private void RemovePart(int iPartId)
        {
            if (MessageBox.Show(MsgManager.GetMessage("M_8084"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            DataTable oDt = Qry("SELECT (SELECT COUNT(1) FROM PART_DOCUMENTS WHERE PART_ID = @p0) + (SELECT COUNT(1) FROM BOM_HDR WHERE PARENT_PART_ID = @p0)", iPartId);
            if (oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0)
            {
                MessageBox.Show("The part is linked to documents or BOMs and cannot be removed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Exec("DELETE FROM PART_MASTER WHERE PART_ID = @p0", iPartId);
            RefreshRightClick();
        }

        /// <summary>Removes the BOM after confirmation, then refreshes.</summary>
        private void RemoveBOM(int iBomId)
        {
            if (MessageBox.Show(MsgManager.GetMessage("M_8084"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            Exec("DELETE FROM BOM_HDR WHERE BOM_ID = @p0", iBomId);
            RefreshRightClick();
        }

        /// <summary>Revises the BOM in its details screen (modify mode), then refreshes.</summary>
        private void ReviseBOM(int iBomId)
        {
            BOM.frmBOMDetails oBOMDetails = new BOM.frmBOMDetails(iBomId, WBizLogics.CEnum.Action.Modify, ref oTools);
            oBOMDetails.StartPosition = FormStartPosition.CenterScreen;
            oBOMDetails.ShowDialog();
            RefreshRightClick();
        }

        #endregion
    }
}
