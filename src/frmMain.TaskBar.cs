/*
 * Opens record windows and runs change-management actions for objects picked by id, keeps a custom
 * task bar in step with the MDI child windows, and drives background routing, mailing and
 * PDF-checking threads along with the status labels that report on them. Task-bar work arrives
 * through frmMain_UIOperations, which reads the operation from the sender's string form, and
 * through MaximizeForm, which handles button clicks. Each form's entry is a separator followed by
 * a button whose text is the form's caption and whose Tag holds the form's size as "Height -
 * Width". Timers count ticks in fields (iMailIntervel, iTimeIntervel) and start or hide work once
 * a count is reached. The Plant methods subscribe this form's handlers to events on oTools and on
 * UIOperations, and they must run before those events can reach the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace WelleRa
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Opens the DCR window through ShowDCR and then loads record iDcrId into it. The order
        /// matters because FillDcrDetails is called on whatever oDCR refers to once ShowDCR has
        /// returned. Any exception from either step is swallowed, so a failed load shows no message
        /// and writes no log entry.
        /// </summary>
        public void ShowDcr(int iDcrId)
        {
            try
            {
                string[] sRequiredArr = new string[1];
                ShowDCR();
                oDCR.FillDcrDetails(iDcrId);
            }
            catch 
            {
            }
        }

        public void ShowTask(int iTaskId)
        {

        }

        /// <summary>
        /// Views the document whose id is iPrintId, with a transaction history id of 0. Any
        /// exception is shown as a warning and then logged. The inner try stops a failing ErrorLog
        /// from escaping the handler.
        /// </summary>
        public void ShowPrint(int iPrintId)
        {
            int iReturn = -1;
            int iDocId = iPrintId;
            int iTranHistId = 0;
            string sError = "";
            try
            {
                Document.DocumentTools oDocTools;
                oDocTools = new Document.DocumentTools(ref oTools);
                iReturn = oDocTools.View(iDocId, iTranHistId, ref sError);
                // Only a return of 1 counts as success. For example, a return of 0 or -1 falls
                // through to the warning, which shows whatever text View left in sError.
                if (iReturn == 1) return;
                MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch
                { }
            }
        }

        public void ShowScan(int iScanId)
        {

        }

        /// <summary>
        /// Handles a revise request. Each call builds a new CChangeManagement on the shared oTools
        /// and passes it the single object id from the event args along with true. Failures are
        /// swallowed.
        /// </summary>
        private void ReviseFromMain(object Sender, Shared.DCRArgs e)
        {
            try
            {
                ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
                oCM.ReviseDocument(e.viObject_ID, true);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Same pattern as ReviseFromMain, but the event's object id goes to ReviseBOM.
        /// </summary>
        private void ReviseBOMFromMain(object Sender, Shared.DCRArgs e)
        {
            try
            {
                ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
                oCM.ReviseBOM(e.viObject_ID);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Unlike the revise handlers, the fast-track handlers have no try block, so an exception
        /// from CChangeManagement reaches whoever raised the event.
        /// </summary>
        private void FastTrackBOMFromMain(object Sender, Shared.DCRArgs e)
        {
            ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
            oCM.FastTrackBOMDCR(e.viObject_ID);
        }

        private void RevisePartFromMain(object Sender, Shared.DCRArgs e)
        {
            try
            {
                ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
                oCM.RevisePart(e.viObject_ID);
            }
            catch
            {
            }
        }

        private void FastTrackPartFromMain(object Sender, Shared.DCRArgs e)
        {
            ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
            oCM.FastTrackPartDCR(e.viObject_ID);
        }

        /// <summary>
        /// Opens the basic-details dialog for the login name carried by the event. ShowDialog
        /// blocks until the user closes it.
        /// </summary>
        private void ShowUserDetails(object Sender, Shared.UserArgs e)
        {
            Utilities.frmBasicDetails oBasicDetails = new Utilities.frmBasicDetails(ref oTools, e.vsLogin_Name);
            oBasicDetails.ShowDialog();
        }

        /// <summary>
        /// Passes viCalledFrom along with the id, so FastTrackDCR is told where the request came
        /// from.
        /// </summary>
        private void FastTrackFromMain(object Sender, Shared.DCRArgs e)
        {
            ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
            oCM.FastTrackDCR(e.viObject_ID, e.viCalledFrom);
        }

        /// <summary>
        /// This overload receives voDtObjects, the set of objects from the event args, instead of a
        /// single id, so several documents are revised in one call.
        /// </summary>
        private void ReviseDocuments(object Sender, Shared.DCRArgs e)
        {
            try
            {
                ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
                oCM.ReviseDocument(e.voDtObjects);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// The fast-track counterpart for a set of objects. It also runs without a try block.
        /// </summary>
        private void FastTrackDocs(object Sender, Shared.DCRArgs e)
        {
            ChangeManagement.CChangeManagement oCM = new ChangeManagement.CChangeManagement(ref oTools);
            oCM.FastTrackDCR(e.voDtObjects, e.viCalledFrom);
        }

        /// <summary>
        /// Starts a DCN for a work-breakdown task. The origin is FROM_WORK_BREAKDOWN, the document
        /// and task ids come from the args, and this form is passed in two parameter positions
        /// together with Normal window state and two flags. Exceptions are swallowed.
        /// </summary>
        private void InvokeDCN(object Sender, WorkBreakdown.frmTaskDetails.DCNArgs e)
        {
            try
            {
                int iRetVal = -1;
                ChangeManagement.CChangeManagement oChangeManagement;
                oChangeManagement = new ChangeManagement.CChangeManagement(ref oTools);

                iRetVal = oChangeManagement.InvokeDCN(Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_WORK_BREAKDOWN, e.viDOC_ID,
                            e.viTask_ID, this, this, FormWindowState.Normal, false, true);
                if (iRetVal == 1) return;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works in two stages. First a query maps iMomId, used as an ITEM_ID of ITEM_TYPE 1 in
        /// MOM_DETAILS, to the MOM_ID of the MOM_MASTER row it belongs to. Then a frmMOM for that
        /// MOM_ID is shown modally.
        /// </summary>
        private void ShowMOM(int iMomId)
        {
            string sErrDesc = "";
            int iRetVal = -1;
            string[] saRequiredArr = new string[1];
            DataSet oDs = null;
            int iMomIdSel = 0;
            MOM.frmMOM oMOM = null;

            // The id is concatenated into the query text, which GetData receives in the first
            // array slot. For example, iMomId 42 ends the text with "ITEM_ID = 42".
            saRequiredArr[0] = "*,SELECT MM.* FROM MOM_MASTER MM " +
                                " INNER JOIN MOM_DETAILS MD ON MD.MOM_ID = MM.MOM_ID " +
                                " WHERE ITEM_TYPE = 1 AND " +
                                " ITEM_ID = "+iMomId;
            try
            {
                // GetData reports success with 1 and fills oDs by ref. Any other result ends the
                // method silently, and no form is shown.
                iRetVal = oTools.GetData(oTools.Native, saRequiredArr, ref oDs, ref sErrDesc);
                if (iRetVal != 1)
                {
                   return; 
                }
                if (oDs == null) return;
                if (oDs.Tables[0] == null) return;
                // No matching row means the object has no MOM. The user gets an information
                // message and the method returns before the form stage.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_27"), 2400006, true), 
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // If several detail rows match, the MOM_ID of the first row is used.
                iMomIdSel = Convert.ToInt32(oDs.Tables[0].Rows[0]["MOM_ID"].ToString());
            }
            catch (Exception excep)
            {
                // If the lookup throws, the error is only logged. iMomIdSel stays 0, and the
                // second stage still runs with that value.
                sErrDesc = excep.Message;
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch
                { }
            }

            try
            {
                // oMOM is a local that starts as null, so each call constructs a fresh frmMOM for
                // the selected id.
                if (oMOM == null)
                {
                    oMOM = new MOM.frmMOM(ref oTools, iMomIdSel);
                }
                else if (oMOM.IsDisposed)
                {
                    oMOM = new MOM.frmMOM(ref oTools, iMomIdSel);
                }
                else 
                {
                    oMOM.Refresh(iMomIdSel);
                }
                // These settings are made before ShowDialog so they are in place when the modal
                // form appears. ShowDialog then blocks until that form closes.
                oMOM.CalledFromWorkspace = 1;
                oMOM.StartPosition = FormStartPosition.CenterScreen;
                oMOM.MaximizeBox = false;
                oMOM.MinimizeBox = false;
                oMOM.ShowDialog();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, WMsg.MsgManager.GetMessage("M_7943"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Shows the level manager as a non-modal MDI child. The form held in the oLevelManager
        /// field is reused and is replaced with a new one only when the field is null or the form
        /// has been disposed.
        /// </summary>
        private void ShowLevelConfigurator()
        {
            try
            {
                bool bIsNewForm = true;
                // The status text and wait cursor are cleared by oTools.Msg() and the default
                // cursor once the form is shown.
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;
                if (oLevelManager == null)
                {
                    oLevelManager = new LevelManager.frmLevelManager(ref oTools);
                }
                else if (oLevelManager.IsDisposed)
                {
                    oLevelManager = new LevelManager.frmLevelManager(ref oTools);
                }
                oLevelManager.WindowState = FormWindowState.Normal;

                // Hands the form and its caption to UIOperations.Load, with bIsNewForm passed by
                // ref. This happens before MdiParent is set.
                Shared.UIOperations.Load(oLevelManager.Text, oLevelManager, ref bIsNewForm);
                // Setting MdiParent makes the form one of this.MdiChildren, the list that both the
                // task-bar handler and MaximizeForm search by caption.
                oLevelManager.MdiParent = this;
                oLevelManager.TopMost = true;
                oLevelManager.StartPosition = FormStartPosition.CenterScreen;
                oLevelManager.Show();
                oLevelManager.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch
                { }
                MessageBox.Show(excep.Message, WMsg.MsgManager.GetMessage("M_7943"), 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region TaskBar

        /// <summary>
        /// Handles UIOperations events. The sender's string form names the operation: Load,
        /// Minimize, Close, ClearTaskBar, Rename, RenameToolstrip, Open or RenameApplication. The
        /// args carry the object code, the current form and, for Close, the close reason. An
        /// unknown name does nothing, and any exception ends the operation silently.
        /// </summary>
        private void frmMain_UIOperations(object sender, ref Shared.UIOperations.UIEventArgs e)
        {
            Form oForm = null;

            try
            {
                // A child matches when its caption equals the object code, or when its Tag is the
                // very same reference as the code's string. The cast makes that == an object
                // comparison, not a string comparison. If several children match, the last one
                // wins.
                foreach (Form frm in this.MdiChildren)
                    if (e.ObjectCode.ToString() == frm.Text || (object)e.ObjectCode.ToString() == frm.Tag)
                        oForm = frm;

                if (sender.ToString() == "Load")
                {
                    if (oForm != null)
                    {
                        // Mono restores a minimised window to its minimised bar's place and size, so the
                        // bounds it reports while minimised are set back.
                        Rectangle oBounds = oForm.Bounds;
                        oForm.WindowState = FormWindowState.Normal;
                        oForm.Bounds = oBounds;
                        oForm.Visible = true;
                        oForm.BringToFront();
                        oForm.TopMost = true;
                        // Setting IsNewForm to false, through the ref args, tells the raiser that
                        // the form already existed.
                        e.IsNewForm = false;
                        oForm.Refresh();
                    }
                    // A window whose button went (Show Desktop clears the task bar) gets it back.
                    if (oForm == null || !tsTaskBar.Items.OfType<ToolStripButton>().Any(b => b.Text == oForm.Text))
                    {
                        // The separator's Tag gets the form's caption, so ClearTaskBar can later
                        // find the separator that belongs to a given form.
                        ToolStripSeparator toolSeperator = new ToolStripSeparator();
                        toolSeperator.Tag = ((Form)e.CurrentForm).Text;
                        tsTaskBar.Items.Add(toolSeperator);

                        ToolStripButton toolStripButton = new ToolStripButton();
                        toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        toolStripButton.Text = ((Form)e.CurrentForm).Text;
                        // The form's icon is reduced to 16x16 by getImage. If the conversion
                        // fails, the button gets no image.
                        toolStripButton.Image = getImage(((Form)e.CurrentForm).Icon);
                        // Stores the size for MaximizeForm. For example, a form 600 high and 800
                        // wide gives "600 - 800", which is later split on '-' into "600 " and "
                        // 800". Convert.ToInt32 accepts the surrounding spaces.
                        toolStripButton.Tag = ((Form)e.CurrentForm).Height + " - " + ((Form)e.CurrentForm).Width;
                        toolStripButton.AutoToolTip = false;
                        toolStripButton.Click += new EventHandler(MaximizeForm);
                        tsTaskBar.Items.Add(toolStripButton);
                    }
                }
                else if (sender.ToString() == "Minimize")
                {
                    // Minimize hides the form rather than minimising it. Its task-bar button
                    // stays, so MaximizeForm can show the form again.
                    if (oForm != null)
                    {
                        oForm.Visible = false; 
                        oForm.Refresh();
                    }
                }
                else if (sender.ToString() == "Close")
                {
                    if (oForm != null)
                    {
                        // Only a user close or an empty reason touches the bar. Any other reason
                        // string leaves the bar unchanged.
                        if (e.CloseReason == "UserClosing" || e.CloseReason == string.Empty)
                        {
                            ToolStripItem tsi = null;
                            // Walks the bar by index and steps the index back after each Remove,
                            // so the item that slid into the freed slot is checked next. Buttons
                            // are removed only when their text is the object code, but every
                            // separator in the bar is removed, whichever form it belonged to.
                            for (int i = 0; i < tsTaskBar.Items.Count; i++)
                            {
                                tsi = tsTaskBar.Items[i];
                                if (tsi.GetType() == typeof(ToolStripButton))
                                    if (tsi.Text == e.ObjectCode.ToString())
                                    {
                                        tsTaskBar.Items.Remove(tsi);
                                        i--;
                                    }
                                if (tsi.GetType() == typeof(ToolStripSeparator))
                                {
                                    tsTaskBar.Items.Remove(tsi);
                                    i--;
                                }
                            }
                        }
                    }
                }
                else if (sender.ToString() == "ClearTaskBar")
                {
                    ToolStripItem tsi = null;
                    // Removes every button except tsbShowDesktop, and each separator whose Tag
                    // equals the matched form's caption. It uses the same step-back after each
                    // removal.
                    for (int i = 0; i < tsTaskBar.Items.Count; i++)
                    {
                        tsi = tsTaskBar.Items[i];
                        if (tsi.GetType() == typeof(ToolStripButton))
                            if (tsi.Name != "tsbShowDesktop")
                            {
                                tsTaskBar.Items.Remove(tsi);
                                i--;
                            }
                        if (tsi.GetType() == typeof(ToolStripSeparator))
                            if (tsi.Tag.ToString() == oForm.Text)
                            {
                                tsTaskBar.Items.Remove(tsi);
                                i--;
                            }
                    }
                }
                else if (sender.ToString() == "Rename")
                {
                    // Buttons whose text equals the form's Tag take the form's current caption.
                    // For example, a button "Draft" on a form with Tag "Draft" and Text "Report A"
                    // becomes "Report A".
                    if (oForm != null)
                    {
                        ToolStripItem tsi = null;
                        for (int i = 0; i < tsTaskBar.Items.Count; i++)
                        {
                            tsi = tsTaskBar.Items[i];
                            if (tsi.GetType() == typeof(ToolStripButton))
                                if (oForm.Tag != null && tsi.Text.ToString() == oForm.Tag.ToString())
                                {
                                    tsi.Text = oForm.Text;
                                }
                        }
                    }
                }
                else if (sender.ToString() == "RenameToolstrip")
                {
                    // If no child matched, e.CurrentForm is used instead. Buttons whose text
                    // equals the object code are then renamed to that form's caption.
                    if (oForm == null && e.CurrentForm != null) oForm = (Form)e.CurrentForm;
                    if (oForm != null)
                    {
                        ToolStripItem tsi = null;
                        for (int i = 0; i < tsTaskBar.Items.Count; i++)
                        {
                            tsi = tsTaskBar.Items[i];
                            if (tsi.GetType() == typeof(ToolStripButton))
                                if (tsi.Text.ToString() == e.ObjectCode.ToString())
                                {
                                    tsi.Text = oForm.Text;
                                }
                        }
                    }
                }
                else if (sender.ToString() == "Open")
                {
                    // The bExists field carries state across the loop. The first button with the
                    // form's caption shows the form and sets bExists, and any later button with
                    // the same caption is removed as a duplicate. For example, with two "Parts"
                    // buttons the first shows the form and the second is removed.
                    ToolStripItem tsi = null;
                    for (int i = 0; i < tsTaskBar.Items.Count; i++)
                    {
                        tsi = tsTaskBar.Items[i];
                        if (tsi.GetType() == typeof(ToolStripButton))
                        {
                            if (tsi.Text == oForm.Text)
                            {
                                if (bExists)
                                {
                                    tsTaskBar.Items.Remove(tsi);
                                }
                                if (!bExists)
                                {
                                    oForm.Show();
                                    bExists = true;
                                }
                            }
                        }
                    }
                    // After the pass, a separator left at the end of the bar is removed. bExists
                    // is cleared so the next Open starts afresh.
                    tsi = tsTaskBar.Items[tsTaskBar.Items.Count - 1];
                    if (tsi.GetType() == typeof(ToolStripSeparator)) tsTaskBar.Items.Remove(tsi);
                    bExists = false;
                }
                else if (sender.ToString() == "RenameApplication")
                {
                    // The object code is appended to the current caption, so a second call appends
                    // it again.
                    this.Text = this.Text + e.ObjectCode.ToString();
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Handles task-bar button clicks. It finds the MDI child whose caption equals the button
        /// text, or the child tagged "Workspace" when the button text is "Workspace". It then
        /// toggles that form: a minimised or inactive form is restored at the top-left to its saved
        /// size and brought forward, while the active one is minimised.
        /// </summary>
        private void MaximizeForm(object sender, EventArgs e)
        {
            Form oForm = null;

            try
            {
                foreach (Form frm in this.MdiChildren)
                {
                    if (((ToolStripButton)sender).Text == frm.Text)
                        oForm = frm;
                    else if (frm.Tag != null && frm.Tag.ToString() != string.Empty && frm.Tag.ToString() == "Workspace" &&
                            ((ToolStripButton)sender).Text.Equals(frm.Tag.ToString()))
                        oForm = frm;
                }
                if (oForm != null)
                {
                    // The form is restored when it is minimised or is not the active child of its
                    // MDI parent, which is this form.
                    if (oForm.WindowState == FormWindowState.Minimized || oForm != oForm.MdiParent.ActiveMdiChild)
                    {
                        // The saved "Height - Width" tag sets the size the form is restored to;
                        // index 0 is height and index 1 is width. The form is set back to Normal
                        // first: a size set while it is minimized is lost on the restore.
                        string[] hw = ((ToolStripButton)sender).Tag.ToString().Split(new Char[] { '-' });
                        oForm.WindowState = FormWindowState.Normal;
                        oForm.Left = 0;
                        oForm.Top = 0;
                        oForm.Height = Convert.ToInt32(hw[0].ToString());
                        oForm.Width = Convert.ToInt32(hw[1].ToString());
                        oForm.StartPosition = FormStartPosition.CenterScreen;
                        oForm.Visible = true;
                        oForm.TopMost = true;
                        oForm.Refresh();
                        oForm.BringToFront();
                    }
                    else
                    {
                        // An active Normal form whose display rectangle measures 0 by 0 gets the
                        // same restore from the tag instead of being minimised.
                        if (oForm.WindowState == FormWindowState.Normal && oForm.DisplayRectangle.Size.Height == 0 && oForm.DisplayRectangle.Size.Width == 0)
                        {
                            string[] hw = ((ToolStripButton)sender).Tag.ToString().Split(new Char[] { '-' });
                            oForm.WindowState = FormWindowState.Normal;
                            oForm.Left = 0;
                            oForm.Top = 0;
                            oForm.Height = Convert.ToInt32(hw[0].ToString());
                            oForm.Width = Convert.ToInt32(hw[1].ToString());
                            oForm.StartPosition = FormStartPosition.CenterScreen;
                            oForm.Visible = true;
                            oForm.TopMost = true;
                            oForm.Refresh();
                            oForm.BringToFront();
                        }
                        else
                            oForm.WindowState = FormWindowState.Minimized;
                    }
                }
            }
            catch 
            { 
            }
        }

        /// <summary>
        /// Puts the icon into a new 16x16, 32-bit ImageList and reads it back as an Image, so an
        /// icon of any size, for example 32x32, comes back as 16x16. On failure it shows the
        /// message, logs it and returns null.
        /// </summary>
        private Image getImage(Icon oIcon)
        {
            Image oReturnimage = null;
            {
                try
                {
                    ImageList imageList = new ImageList();
                    imageList.ImageSize = new Size(16, 16);
                    imageList.ColorDepth = ColorDepth.Depth32Bit;
                    imageList.Images.Add(oIcon);
                    oReturnimage = imageList.Images[0];
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                    }
                    catch
                    { }
                }
            }
            return oReturnimage;
        }
        #endregion

        #region Private utilities

        /// <summary>
        /// Reads the startup arguments in sStartUpDetails as an object type, an object id and the
        /// place the object was opened from. Only when all three parse and are non-negative are
        /// they passed to oExplorer.
        /// </summary>
        private void GOTO_OBJECT()
        {
            int iOBJECT_ID = -1;
            int iOBJECT_TYPE = -1;
            int iOBJECT_OPENED_FROM = -1;
            try
            {
                // With no startup arguments there is nothing to open, so the method returns before
                // any parsing.
                if (sStartUpDetails == null) return;
                if (sStartUpDetails.Length == 0) return;
                if (sStartUpDetails.Rank < 1) return;
                try
                {
                    // Each value is read at the index given by the StartupArguments enum. A
                    // missing index or non-numeric text throws, and the catch sets all three back
                    // to -1, so one bad argument cancels the whole request.
                    iOBJECT_TYPE = Convert.ToInt16(sStartUpDetails[(int)Shared.Accessories.StartupArguments.iOBJECT_TYPE].ToString());
                    iOBJECT_ID = Convert.ToInt32(sStartUpDetails[(int)Shared.Accessories.StartupArguments.iOBJECT_ID].ToString());
                    iOBJECT_OPENED_FROM = Convert.ToInt32(sStartUpDetails[(int)Shared.Accessories.StartupArguments.iOBJECT_OPENED_FROM].ToString());
                }
                catch
                {
                    iOBJECT_ID = -1;
                    iOBJECT_TYPE = -1;
                    iOBJECT_OPENED_FROM = -1;
                }
                // Continues only when all three values are zero or more. For example, type 3, id
                // 120 and origin 0 pass, while an origin of -1 returns before oExplorer is
                // touched.
                if (!(iOBJECT_TYPE >= 0 && iOBJECT_ID >= 0) || iOBJECT_OPENED_FROM < 0) return;
                oExplorer.OBJectFrom = iOBJECT_OPENED_FROM;
                oExplorer.OBJectID = iOBJECT_ID;
                oExplorer.OBJectType = iOBJECT_TYPE;
            }
            catch (Exception excep)
            {
                try
                {
                    this.oTools.ErrorLog(excep.ToString(), excep.Message, "", "frmMain()", "FrameWork");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///  To check all the Xref heirarchies
        /// </summary>
        private void ShowXrefGenealogy(Shared.Enumerators.XrefGenelogyOrgin enumXrefType)
        {
            try
            {
                // Opens the Xref configuration form modally. EnumXrefType is set before ShowDialog
                // so the form has the origin when it opens. Failures are only logged.
                Document.frmConfigureAutoCADXrefs fGenealogy = new Document.frmConfigureAutoCADXrefs(ref oTools);
                fGenealogy.StartPosition = FormStartPosition.CenterScreen;
                fGenealogy.EnumXrefType = enumXrefType;
                fGenealogy.ShowDialog();
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, " FrameWork");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// To show the Background Routing status.
        /// </summary>
        private void ShowRoutingStatusUI()
        {
            // Restarts the background routing thread: any live thread is told to stop and is
            // waited for, and then a new one is started.
            try
            {
                if (oStartBackgroundRouting != null)
                    if (oStartBackgroundRouting.IsAlive)
                    {
                        // The flag is set first, and then Join blocks the UI thread until the
                        // routing thread returns. How soon that happens depends on the thread
                        // reading miAbortRoutingThread.
                        miAbortRoutingThread = (int)Shared.Enumerators.BackGroundRouting.TERMINATE;
                        oStartBackgroundRouting.Join();
                    }
                // After the Join the old thread is no longer alive, so the else-if branch builds
                // the replacement. A null field takes the first branch instead.
                cStartThread oStart = new cStartThread(ref this.oTools);
                if (oStartBackgroundRouting == null)
                {
                    oStartBackgroundRouting = new Thread(new ThreadStart(oStart.StartThread));
                    oStartBackgroundRouting.IsBackground = true;
                    // The apartment state has to be set before Start. Because the thread is a
                    // background thread, it does not keep the process running at exit.
                    oStartBackgroundRouting.SetApartmentState(ApartmentState.STA);
                    oStartBackgroundRouting.Start();
                    // Both the explorer and oTools receive the new Thread object, so they refer to
                    // the same running thread.
                    oExplorer.oBackgroundRouting = oStartBackgroundRouting;
                    oTools.oBackgroundRouting = oStartBackgroundRouting;
                }
                else if (!oStartBackgroundRouting.IsAlive)
                {
                    oStartBackgroundRouting = new Thread(new ThreadStart(oStart.StartThread));
                    oStartBackgroundRouting.IsBackground = true;
                    oStartBackgroundRouting.SetApartmentState(ApartmentState.STA);
                    oStartBackgroundRouting.Start();
                    oExplorer.oBackgroundRouting = oStartBackgroundRouting;
                    oTools.oBackgroundRouting = oStartBackgroundRouting;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Main");
                }
                catch
                { }
            }
        }
        #endregion

        #region Control Events

        /// <summary>
        /// To just minimize the all the Child forms.
        /// </summary>
        private void tsbShowDesktop_Click(object sender, EventArgs e)
        {
            // Starts timMessage, minimises the MDI children of this form and then clears the task
            // bar through UIOperations.
            try
            {
                timMessage.Start();
                // Minimising does not close a form, so OpenForms keeps its count during the loop.
                // The inner try stops one failing form from halting the rest.
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    if (Application.OpenForms[i].Name != "frmMain" && Application.OpenForms[i].Name != "frmLogin" &&
                        Application.OpenForms[i].Name != "frmWrenchExplorer" && Application.OpenForms[i].MdiParent == this)
                    {
                        try
                        {
                            Application.OpenForms[i].WindowState = FormWindowState.Minimized;
                        }
                        catch
                        {
                        }
                    }
                }
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.ClearTaskbar);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when clicking the label in TaskBar.
        /// </summary>
        private void tslProcessing_Click(object sender, EventArgs e)
        {
            try
            {
                // bShowMessage is set true only by the ERROR branch of ShowTaskBarMessage, and
                // every other call there clears it. So a click does nothing unless the last
                // mailing message was an error.
                if (!bShowMessage) return;
                // If no error text was stored, a fixed text is shown instead.
                if (sMailLogMessage.Length == 0) sMailLogMessage = "Failed to get mails";
                MessageBox.Show(sMailLogMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (tslProcessing.Visible == true)
                {
                    tslProcessing.Text = "";
                    tslProcessing.Visible = false;
                    tslImage.Visible = false;
                    // "".PadLeft(3, ' ') yields three spaces, the same reset value the other
                    // panel-hiding code gives tslCancel.
                    tslCancel.Text = "".PadLeft(3, ' ');
                    tslCancel.Visible = false;
                    tslCancel.Enabled = false;
                }
            }
            catch (Exception excep)
            {
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "tsbProcessing", "", "Framework"); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Cancel background Mailing.
        /// </summary>
        private void tslCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel only raises the abort flag for a live mailing thread. It does not wait,
                // and stopping is left to that thread.
                if (oStartBackgroundMailing != null)
                    if (oStartBackgroundMailing.IsAlive)
                    {
                        miAbortMailingThread = (int)Shared.Enumerators.BackGroundRouting.TERMINATE;
                    }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Timer Events

        /// <summary>
        /// For Background Mailing.
        /// </summary>
        private void timMailIntervel_Tick(object sender, EventArgs e)
        {
            try
            {
                // Counts ticks in the iMailIntervel field and starts mailing when the count
                // reaches the configured oTools.iMailIntervel. For example, with a setting of 5
                // the fifth tick runs ProcessBackGroundMailing and the count returns to 0. With a
                // setting of 0 or less, && skips the increment entirely.
                if (oTools.iMailIntervel > 0 && (++iMailIntervel) >= oTools.iMailIntervel)
                {
                    ProcessBackGroundMailing();
                    iMailIntervel = 0;
                }
            }
            catch (Exception excep)
            {
                // On any failure the count restarts from zero.
                iMailIntervel = 0;
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "timMailIntervel", "", "Framework"); }
                catch (Exception) { }
            }
        }

        private void timMessage_Tick(object sender, EventArgs e)
        {
            try
            {
                // The third tick hides the image, stops this timer and resets the count. For
                // example, ticks 1 and 2 do nothing and tick 3 acts, so the next start begins from
                // 0.
                if (++iTimeIntervel >= 3)
                {
                    tslImage.Visible = false;
                    HandleMessageTimer(false);
                    iTimeIntervel = 0;
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "timMessage_Tick", this.Name, "Framework");
                }
                catch (Exception)
                { }
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Assing event to the tools for communication.
        /// </summary>
        public void PlantMailingEvent()
        {
            try
            {
                // The handler is removed before it is added. Removing a handler that is not
                // attached does nothing, so the first call works and repeated calls still leave
                // exactly one subscription.
                oTools.eBackgroundMailing -= new Shared.Tools.BackgroundMailing(ProcessBackGroundMailing);
                oTools.eBackgroundMailing += new Shared.Tools.BackgroundMailing(ProcessBackGroundMailing);
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", "frmMain", "PlantMailingEvent");
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Assing event to the tools for communication.
        /// </summary>
        public void PlantTimerEvent()
        {
            try
            {
                // Uses the same remove-then-add pattern as PlantMailingEvent.
                oTools.ePostTimer -= new Shared.Tools.PostTimer(HandleTimer);
                oTools.ePostTimer += new Shared.Tools.PostTimer(HandleTimer);
                // The interval the login read (before this subscription) starts the timer now.
                HandleTimer();
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "PlantTimerEvent ", "frmMain", "PlantTimer");
                }
                catch (Exception)
                { }
            }
        }

        public void PlantTaskBarMessage()
        {
            try
            {
                // These events are reached through the UIOperations type rather than an instance.
                // Each uses the same remove-then-add pattern so repeated calls leave a single
                // handler.
                Shared.UIOperations.eShowTaskBarMessage -= new Shared.UIOperations.ShowTaskBarMessage(ShowTaskBarMessage);
                Shared.UIOperations.eShowTaskBarMessage += new Shared.UIOperations.ShowTaskBarMessage(ShowTaskBarMessage);

                Shared.UIOperations.eShowMessageOnTaskBar -= new Shared.UIOperations.ShowMessageOnTaskBar(ShowMessageOnTaskBar);
                Shared.UIOperations.eShowMessageOnTaskBar += new Shared.UIOperations.ShowMessageOnTaskBar(ShowMessageOnTaskBar);
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "PlantTaskBarMessage", "frmMain", "PlantTimer");
                }
                catch (Exception)
                { }
            }
        }

        private void ShowMessageOnTaskBar(string sMessage, Shared.Enumerators.TaskBarMessage eTaskBarMessage)
        {
            try
            {
                // PROCESSING only changes the text and does not make the panel visible. COMPLETED
                // hides the whole panel, and any other value is ignored.
                if (eTaskBarMessage == Shared.Enumerators.TaskBarMessage.PROCESSING)
                {
                    tslProcessing.Text = sMessage;
                }
                else if (eTaskBarMessage == Shared.Enumerators.TaskBarMessage.COMPLETED)
                {
                    tslProcessing.Text = "";
                    tslProcessing.Visible = false;
                    tslImage.Visible = false;
                    tslCancel.Text = "".PadLeft(3, ' ');
                    tslCancel.Visible = false;
                    tslCancel.Enabled = false;
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ShowMessageontaskBar ", this.Name, "frmMain");
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// To Plant the Event to refresh the OutBox Pending Item.
        /// </summary>
        public void PlantOutBoxPendingItem()
        {
            try
            {
                // Uses the same remove-then-add pattern for the out-box pending-item event.
                Shared.UIOperations.eShowOutBoxPendingItem -= new Shared.UIOperations.ShowOutBoxPendingItem(ShowOutBoxPendingItem);
                Shared.UIOperations.eShowOutBoxPendingItem += new Shared.UIOperations.ShowOutBoxPendingItem(ShowOutBoxPendingItem);
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "PlantOutBoxPendingItem", "frmMain", "PlantOutBoxPendingItem");
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Create the back ground thread for Mailing.
        /// </summary>
        public void ProcessBackGroundMailing()
        {
            try
            {
                // These resets happen before the liveness check, so they take effect even when a
                // running thread makes the call return.
                sMailLogMessage = string.Empty;
                miAbortMailingThread = 0;
                tslCancel.Enabled = false;
                tslCancel.Text = "".PadLeft(3, ' ');
                if (oStartBackgroundMailing != null)
                {
                    // A live mailing thread makes the call return without starting a second one.
                    if (oStartBackgroundMailing.IsAlive)
                    {
                        return;
                    }
                }
                cStartThread oStart = new cStartThread(ref this.oTools);
                if (oStartBackgroundMailing == null || oStartBackgroundMailing.IsAlive == false)
                {
                    // Runs StartMailing on a background thread and gives the same Thread object to
                    // oExplorer.
                    oStartBackgroundMailing = new Thread(new ThreadStart(oStart.StartMailing));
                    oStartBackgroundMailing.IsBackground = true;
                    oStartBackgroundMailing.Start();
                    oExplorer.oStartBackgroundMailing = oStartBackgroundMailing;
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ProcessBackGroundMailing ", this.Name, "frmMain");
                }
                catch (Exception)
                { }
            }

        }

        public void ProcessBackGroundCheckingForPDF()
        {
            try
            {
                // Follows the same shape as ProcessBackGroundMailing for the PDF-checking thread.
                // It resets miAbortMailingThread and tslCancel, which the mailing code also uses,
                // and does not give the thread to oExplorer.
                miAbortMailingThread = 0;
                tslCancel.Enabled = false;
                tslCancel.Text = "".PadLeft(3, ' ');
                if (oStartBackgroundPDFReports != null)
                {
                    if (oStartBackgroundPDFReports.IsAlive)
                    {
                        return;
                    }
                }
                cStartThread oStart = new cStartThread(ref this.oTools);
                if (oStartBackgroundPDFReports == null || oStartBackgroundPDFReports.IsAlive == false)
                {
                    oStartBackgroundPDFReports = new Thread(new ThreadStart(oStart.StartPDFReportChecking));
                    oStartBackgroundPDFReports.IsBackground = true;
                    oStartBackgroundPDFReports.Start();
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ProcessBackGroundMailing ", this.Name, "frmMain");
                }
                catch (Exception)
                { }
            }

        }

        public void HandlePDFTimer()
        {
            try
            {
                // bStopReportChecking is read once: when it is true, timPDFReport stops and the
                // flag is cleared, so the next call starts the timer again.
                if (!oTools.bStopReportChecking)
                    timPDFReport.Start();
                else
                {
                    timPDFReport.Stop();
                    oTools.bStopReportChecking = false;
                }
            }
            catch (Exception excep)
            {
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", "frmMain", "FrameWork"); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// To Controll timer based on value.
        /// </summary>
        public void HandleTimer()
        {
            try
            {
                // Uses the same rule as the tick handler: a positive interval runs
                // timMailIntervel, and zero or less stops it.
                if (oTools.iMailIntervel > 0)
                    timMailIntervel.Start();
                else
                    timMailIntervel.Stop();
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "HandleTimer ", "frmMain", "frmMain");
                }
                catch (Exception)
                { }
            }
        }

        public void ShowPDFReportInNativeApp(string sMessage, DataTable oDsReports)
        {
            try
            {
                
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, "frmMain");
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// To Controll timer based on value.
        /// </summary>
        public void HandleMessageTimer(bool bStart)
        {
            try
            {
                // Used by timMessage_Tick to stop the timer once its three-tick countdown ends.
                if (bStart)
                    timMessage.Start();
                else
                    timMessage.Stop();
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "HandleTimer ", "frmMain", "frmMain");
                }
                catch (Exception)
                { }
            }
        }

        public void ShowTaskBarMessage(string sMessage, Shared.Enumerators.Mail.MailOperation eOperation)
        {
            try
            {
                // Each call clears bShowMessage, and only the ERROR branch sets it again.
                bShowMessage = false;
                if (tslImage.Visible == false) tslImage.Visible = true;
                if(tslCancel.Visible == false) tslCancel.Visible = true;
                if (tslProcessing.Visible == false) tslProcessing.Visible = true;

                // An empty message gets a default text. The COMPLETED and ERROR branches replace
                // it with their own text anyway.
                if (sMessage.Length == 0) sMessage = "Processing mails.";
                if (eOperation == Shared.Enumerators.Mail.MailOperation.PROCESS)
                {
                    tslProcessing.Text = sMessage;
                    // The image is picked by the numeric value of the operation, so imlImages must
                    // hold an image at the index of each of PROCESS, COMPLETED and ERROR.
                    tslImage.Image = imlImages.Images[(int)eOperation];
                }
                else if (eOperation == Shared.Enumerators.Mail.MailOperation.COMPLETED)
                {
                    sMessage = "Getting mails completed.";
                    tslProcessing.Text = sMessage;
                    tslImage.Image = imlImages.Images[(int)eOperation];
                    // Resetting iTimeIntervel makes timMessage, while it runs, count three fresh
                    // ticks before hiding the image.
                    iTimeIntervel = 0;
                    tslCancel.Text = "".PadLeft(3, ' ');
                    tslCancel.Enabled = false;
                }
                else if (eOperation == Shared.Enumerators.Mail.MailOperation.ERROR)
                {
                    // The original text is kept for tslProcessing_Click to show, while the label
                    // itself shows a fixed prompt.
                    sMailLogMessage = sMessage.ToString();
                    sMessage = "Error while getting mails. Click here to see the details.";
                    tslProcessing.Text = sMessage;
                    tslImage.Image = imlImages.Images[(int)eOperation];
                    bShowMessage = true;
                    iTimeIntervel = 0;
                }
                else if (eOperation == Shared.Enumerators.Mail.MailOperation.CANCEL)
                {
                    // The Cancel label is enabled only while the processing label is visible.
                    // Otherwise it is emptied and hidden.
                    if (tslProcessing.Visible)
                    {
                        tslCancel.Text = "Cancel";
                        tslCancel.Visible = true;
                        tslCancel.Enabled = true;
                    }
                    else
                    {
                        tslCancel.Text = "";
                        tslCancel.Visible = false;
                        tslCancel.Enabled = false;
                    }
                }
                else if (eOperation == Shared.Enumerators.Mail.MailOperation.HIDE_PANEL)
                {
                    // HIDE_PANEL hides all three parts, giving the same reset as COMPLETED in
                    // ShowMessageOnTaskBar.
                    tslProcessing.Text = "";
                    tslProcessing.Visible = false;
                    tslImage.Visible = false;
                    tslCancel.Text = "".PadLeft(3, ' ');
                    tslCancel.Visible = false;
                    tslCancel.Enabled = false;
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ChangeTaskBarMessage ", this.Name, "frmMain");
                }
                catch (Exception)
                { }
            }
        }
        #endregion

    }
}
