// Small windows and types of the program that its files use and that the first commit does not hold,
// written from their callers: the start splash (CDisplaySplash), the loading and processing windows,
// the start-up messages (frmMessage), notifications, the About box's credits and licence windows,
// view-group customisation (frmCustomizedGroup), the new-mail window and the start-up delegates.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Shared;

namespace WelleRa
{
    #region Start-up delegates and shared types

    /// <summary>frmMain.SetExplorerProperties, marshalled to the UI thread.</summary>
    public delegate void delExplorer();
    /// <summary>frmMain.SetSplashWindow, started on a pool thread while the explorer is built.</summary>
    public delegate void delShowSplash();
    /// <summary>frmMain.eventStartExplorer.</summary>
    public delegate void delegateStartExplorer();

    /// <summary>Kind of rule picked in frmSystemCriteria (its iRuleType): 0 system rule, 1 custom rule.</summary>
    public enum AddCriteria
    {
        SYS_CRITERIA = 0,
        CUST_CRITERIA = 1
    }

    /// <summary>Object types of the modules' root levels (GENEALOGY.OBJECT, HIDDEN_EXPLORER_MODULES.MODULE_OBJ_TYPE) that frmUnhidePF leaves out when the module is not installed.</summary>
    public static class NativeClientRouter
    {
        public enum GateWay
        {
            Parts = (int)Enumerators.Objects.PartMaster,
            BOM = (int)Enumerators.Objects.BOM,
            CertificationBreakdown = (int)Enumerators.Objects.WorkBreakDownCertificationStructure
        }
    }

    /// <summary>A value wrapped for Distinct (frmPersonalFolderArchive's revision list): equal when the ids are equal.</summary>
    public class c<T>
    {
        public T id;

        public c(T vId)
        {
            id = vId;
        }

        public override bool Equals(object obj)
        {
            return obj is c<T> && EqualityComparer<T>.Default.Equals(id, ((c<T>)obj).id);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(id);
        }
    }

    #endregion

    #region Database calls of these windows

    /// <summary>Database calls of these windows (new SQL, values bound as @p0, @p1...), through Tools' data calls.</summary>
    internal static class DlgDb
    {
        /// <summary>Runs one SELECT; its table (in no DataSet), or throws with the error when it fails.</summary>
        internal static DataTable Query(Tools oTools, string sSql, params object[] aValues)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, sSql, aValues, ref oDs, ref sErr) != 1)
            {
                throw new Exception(sErr);
            }
            DataTable oDt = oDs.Tables[0];
            oDs.Tables.Remove(oDt);
            return oDt;
        }

        /// <summary>Runs one statement; returns the rows changed, throws with the error when it fails.</summary>
        internal static int Execute(Tools oTools, string sSql, params object[] aValues)
        {
            string sResult = string.Empty;
            string sErr = string.Empty;
            if (oTools.ExecuteSQL(oTools.Native, sSql, aValues, ref sResult, ref sErr) != 1)
            {
                throw new Exception(sErr);
            }
            return oTools.ConvertToInt(sResult);
        }
    }

    #endregion

    #region Splash, loading and processing windows

    /// <summary>
    /// Start-up splash: DisplaySplashScreen runs on its own thread and keeps the window up until
    /// RequestForStopThreading is called from the main thread. Mono's X11 layer is not safe for two threads
    /// making windows at once, so the window itself is made, shown and closed through the main thread's
    /// message loop (the context this object was created on).
    /// </summary>
    public class CDisplaySplash
    {
        private volatile bool bStop = false;
        private readonly SynchronizationContext oUi = SynchronizationContext.Current;
        private Form oSplash;

        public void DisplaySplashScreen()
        {
            if (oUi == null) return;
            oUi.Post(new SendOrPostCallback(ShowSplash), null);
            while (!bStop) Thread.Sleep(50);
            oUi.Post(new SendOrPostCallback(CloseSplash), null);
        }

        /// <summary>Makes and shows the splash (on the main thread), unless the stop came first.</summary>
        private void ShowSplash(object oState)
        {
            if (bStop) return;
            oSplash = CreateSplash();
            oSplash.Show();
            RaiseDialogs();
        }

        /// <summary>Closes the splash (on the main thread).</summary>
        private void CloseSplash(object oState)
        {
            if (oSplash != null)
            {
                oSplash.Close();
                oSplash.Dispose();
            }
        }

        /// <summary>Keeps the open dialogs (the login, ...) above a splash shown after them.</summary>
        internal static void RaiseDialogs()
        {
            List<Form> lstModal = new List<Form>();
            foreach (Form oForm in Application.OpenForms)
            {
                if (oForm.Modal)
                {
                    lstModal.Add(oForm);
                }
            }
            foreach (Form oForm in lstModal)
            {
                oForm.BringToFront();
            }
        }

        private static Form CreateSplash()
        {
            Form oForm = new Form();
            oForm.FormBorderStyle = FormBorderStyle.None;
            oForm.StartPosition = FormStartPosition.CenterScreen;
            oForm.ShowInTaskbar = false;
            oForm.Name = "frmSplash";
            Image oImg = null;
            try
            {
                oImg = Properties.Resources.splash;
            }
            catch
            {
            }
            oForm.ClientSize = (oImg != null && oImg.Width > 50) ? oImg.Size : new Size(420, 200);
            oForm.BackgroundImage = oImg;
            oForm.BackgroundImageLayout = ImageLayout.Stretch;
            oForm.Controls.Add(new Label { Text = Application.ProductName + Environment.NewLine + "Loading...", Dock = DockStyle.Bottom, Height = 40, TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.Transparent });
            return oForm;
        }

        public void RequestForStopThreading()
        {
            bStop = true;
        }
    }

    /// <summary>Shown modally on a pool thread while the explorer loads; the main form closes it through Invoke.</summary>
    public class frmLoadingSplash : Form
    {
        private ManualResetEvent oDone;

        public frmLoadingSplash()
        {
            Name = "frmLoadingSplash";
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 70);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom, Height = 18 });
            Controls.Add(new Label { Text = "Loading, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>
        /// Waits, as a dialog does, until the window is closed and disposed. Mono's X11 layer is not safe for
        /// two threads making windows at once, so the main window's thread shows it (unless it is already
        /// disposed by then) while the calling pool thread waits.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            Form oMain = null;
            foreach (Form oForm in Application.OpenForms)
            {
                if (oForm.Name == "frmMain" && oForm.IsHandleCreated)
                {
                    oMain = oForm;
                    break;
                }
            }
            if (oMain == null) return base.ShowDialog();
            oDone = new ManualResetEvent(false);
            Disposed += new EventHandler(frmLoadingSplash_Disposed);
            oMain.BeginInvoke(new MethodInvoker(ShowOnMainThread));
            oDone.WaitOne();
            return DialogResult;
        }

        /// <summary>The window is closed and disposed: the waiting ShowDialog returns.</summary>
        private void frmLoadingSplash_Disposed(object sender, EventArgs e)
        {
            oDone.Set();
        }

        /// <summary>Shows the window on the main window's thread, unless it is disposed already.</summary>
        private void ShowOnMainThread()
        {
            if (!IsDisposed)
            {
                Show();
                CDisplaySplash.RaiseDialogs();
            }
        }

        /// <summary>
        /// Runs a call on the window's thread. Before the main window's thread has shown it (no handle yet),
        /// the call runs at once on the calling thread, so that a close asked for then wins over the Show.
        /// </summary>
        public new object Invoke(Delegate oMethod)
        {
            if (IsHandleCreated) return base.Invoke(oMethod);
            return oMethod.DynamicInvoke();
        }
    }

    /// <summary>"Processing" window shown (modeless) while a long call runs on the UI thread.</summary>
    public class frmProcessing : Form
    {
        public frmProcessing()
        {
            Name = "frmProcessing";
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 60);
            Panel oPanel = new Panel { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
            oPanel.Controls.Add(new Label { Text = "Processing, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(oPanel);
        }
    }

    #endregion

    #region Start-up messages and notifications

    /// <summary>
    /// Start-up messages: the user's welcome text (USER_MSTR.MESSAGE_TO_POP) and the unread popups of
    /// MESSAGE_QUEUE (table "Popupmsg", or the table holding POPUP_MESSAGE). Each popup shown is
    /// marked read (POPUP_STATUS = 1) so that it does not come back at the next start.
    /// </summary>
    public class frmMessage : Form
    {
        private Tools oTools;
        private DataTable oDtPopups;
        private int iIndex = 0;
        private Label lblSubject;
        private TextBox txtMessage;
        private Button btnNext;

        public frmMessage(ref Tools roTools, string sWelcomeMessage, DataSet oDsMessages)
        {
            oTools = roTools;
            Name = "frmMessage";
            Text = oTools.ApplicationName;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 300);
            if (oDsMessages != null)
            {
                if (oDsMessages.Tables.Contains("Popupmsg"))
                {
                    oDtPopups = oDsMessages.Tables["Popupmsg"];
                }
                else
                {
                    foreach (DataTable oDt in oDsMessages.Tables)
                    {
                        if (oDt.Columns.Contains("POPUP_MESSAGE"))
                        {
                            oDtPopups = oDt;
                        }
                    }
                }
            }
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            Button btnClose = new Button { Text = "&Close", DialogResult = DialogResult.OK, Size = new Size(78, 23) };
            btnNext = new Button { Text = "&Next", Size = new Size(78, 23), Visible = false };
            btnNext.Click += new EventHandler(btnNext_Click);
            pnlButtons.Controls.Add(btnClose);
            pnlButtons.Controls.Add(btnNext);
            lblSubject = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(Font, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
            txtMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            Controls.Add(txtMessage);
            Controls.Add(lblSubject);
            Controls.Add(pnlButtons);
            AcceptButton = CancelButton = btnClose;
            if (sWelcomeMessage != null && sWelcomeMessage.Trim().Length > 0)
            {
                lblSubject.Text = "Welcome " + oTools.UserName;
                txtMessage.Text = sWelcomeMessage;
                iIndex = -1;
                btnNext.Visible = oDtPopups != null && oDtPopups.Rows.Count > 0;
            }
            else
                ShowPopup();
        }

        /// <summary>Shows the next popup.</summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            iIndex++;
            ShowPopup();
        }

        /// <summary>Shows popup iIndex and marks it read.</summary>
        private void ShowPopup()
        {
            if (oDtPopups == null || iIndex < 0 || iIndex >= oDtPopups.Rows.Count)
                return;
            DataRow oDr = oDtPopups.Rows[iIndex];
            lblSubject.Text = oDtPopups.Columns.Contains("SUBJECT") ? oDr["SUBJECT"].ToString() : string.Empty;
            txtMessage.Text = oDr["POPUP_MESSAGE"].ToString();
            btnNext.Visible = iIndex < oDtPopups.Rows.Count - 1;
            try
            {
                if (oDtPopups.Columns.Contains("MESSAGE_ID"))
                    DlgDb.Execute(oTools, "UPDATE MESSAGE_QUEUE SET POPUP_STATUS=1 WHERE MESSAGE_ID=@p0", oTools.ConvertToInt(oDr["MESSAGE_ID"].ToString()));
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPopup", Name, "Framework");
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Pop-up notification at the explorer's lower right corner: the message and the first column of
    /// the details' first table. The explorer fades it in through Animate; a click closes it.
    /// </summary>
    public class frmNotifications : Form
    {
        private Tools oTools;

        public frmNotifications(ref Tools roTools, string sMessage, DataSet oDsDetails)
        {
            oTools = roTools;
            Name = "frmNotifications";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Text = oTools.ApplicationName;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(300, 120);
            Label lblMsg = new Label { Text = sMessage, Dock = DockStyle.Top, Height = 36, Padding = new Padding(4) };
            ListBox lstDetails = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            if (oDsDetails != null && oDsDetails.Tables.Count > 0 && oDsDetails.Tables[0].Columns.Count > 0)
                foreach (DataRow oDr in oDsDetails.Tables[0].Rows)
                    lstDetails.Items.Add(oDr[0].ToString());
            Controls.Add(lstDetails);
            Controls.Add(lblMsg);
            lblMsg.Click += new EventHandler(lblMsg_Click);
            lstDetails.DoubleClick += new EventHandler(lstDetails_DoubleClick);
        }

        private void lblMsg_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lstDetails_DoubleClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>Sets the opacity (0 to 1) for the explorer's fade-in.</summary>
        public void Animate(double dOpacity)
        {
            if (!IsDisposed)
                Opacity = Math.Max(0, Math.Min(1, dOpacity));
        }
    }

    #endregion

    #region About box windows

    /// <summary>Credits of the About box (F12): the program's assemblies and their versions, placed at the About box's corner.</summary>
    public class frmCredits : Form
    {
        public frmCredits(int iTop, int iLeft)
        {
            Name = "frmCredits";
            Text = "Credits";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(iLeft + 20, iTop + 20);
            ClientSize = new Size(360, 220);
            ListBox lstAssemblies = new ListBox { Dock = DockStyle.Fill };
            lstAssemblies.Items.Add(Application.ProductName + " " + Application.ProductVersion + "  " + Application.CompanyName);
            List<AssemblyName> lstRefs = new List<AssemblyName>(typeof(frmCredits).Assembly.GetReferencedAssemblies());
            lstRefs.Sort(CompareByName);
            foreach (AssemblyName oRef in lstRefs)
                lstAssemblies.Items.Add(oRef.Name + " " + oRef.Version);
            Controls.Add(lstAssemblies);
            lstAssemblies.DoubleClick += new EventHandler(lstAssemblies_DoubleClick);
        }

        /// <summary>Orders the assemblies by name.</summary>
        private static int CompareByName(AssemblyName oFirst, AssemblyName oSecond)
        {
            return Comparer<string>.Default.Compare(oFirst.Name, oSecond.Name);
        }

        private void lstAssemblies_DoubleClick(object sender, EventArgs e)
        {
            Close();
        }
    }

    /// <summary>The end-user licence agreement: the licence file shipped beside the program (EULA.rtf, EULA.txt or License.txt).</summary>
    public class frmLicenseAgreement : Form
    {
        public frmLicenseAgreement()
        {
            Name = "frmLicenseAgreement";
            Text = "End User License Agreement";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);
            RichTextBox rtbLicense = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
            Button btnClose = new Button { Text = "&Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(rtbLicense);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            string sFile = null;
            foreach (string sName in new string[] { "EULA.rtf", "EULA.txt", "License.txt" })
            {
                string sPath = System.IO.Path.Combine(Application.StartupPath, sName);
                if (System.IO.File.Exists(sPath))
                {
                    sFile = sPath;
                    break;
                }
            }
            if (sFile == null)
                rtbLicense.Text = "The licence agreement file (EULA.rtf) was not found in " + Application.StartupPath + ".";
            else if (sFile.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase))
                rtbLicense.LoadFile(sFile, RichTextBoxStreamType.RichText);
            else
                rtbLicense.Text = System.IO.File.ReadAllText(sFile);
        }
    }

    #endregion

    #region View groups

    /// <summary>
    /// Rename or delete the groups of a view (IShowObjects.CustomizeGenoGroups). oDsGroupDetails's
    /// first table lists the groups (column GROUP_NAME, else its first text column); the caller reads
    /// iGroupUpdated (1 when something changed), sDeletedGroups ("name,name") and sRenamedGroups
    /// ("old=new,old=new") after the dialog closes. The table itself is updated in place.
    /// </summary>
    public class frmCustomizedGroup : Form
    {
        private Tools oTools;
        public DataSet oDsGroupDetails = null;
        public int ObjectType = -1;
        public int iGroupUpdated = 0;
        public string sDeletedGroups = string.Empty;
        public string sRenamedGroups = string.Empty;
        private ListBox lstGroups;
        private DataTable oDtGroups;
        private string sColumn;
        private readonly List<string> lDeleted = new List<string>();
        private readonly List<string> lRenamed = new List<string>();

        public frmCustomizedGroup(ref Tools roTools)
        {
            oTools = roTools;
            Name = "frmCustomizedGroup";
            Text = "Customize Groups";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 300);
            lstGroups = new ListBox { Location = new Point(8, 8), Size = new Size(256, 284), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom };
            Button btnRename = new Button { Text = "&Rename...", Location = new Point(272, 8), Size = new Size(80, 23) };
            Button btnDelete = new Button { Text = "&Delete", Location = new Point(272, 37), Size = new Size(80, 23) };
            Button btnOK = new Button { Text = "&OK", Location = new Point(272, 240), Size = new Size(80, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "&Cancel", Location = new Point(272, 269), Size = new Size(80, 23), DialogResult = DialogResult.Cancel };
            btnRename.Click += new EventHandler(btnRename_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.AddRange(new Control[] { lstGroups, btnRename, btnDelete, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Load += new EventHandler(frmCustomizedGroup_Load);
        }

        #region Events

        private void frmCustomizedGroup_Load(object sender, EventArgs e)
        {
            FillGroups();
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            RenameGroup();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteGroup();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        #endregion

        #region Groups

        private void FillGroups()
        {
            lstGroups.Items.Clear();
            if (oDsGroupDetails == null || oDsGroupDetails.Tables.Count == 0)
                return;
            oDtGroups = oDsGroupDetails.Tables[0];
            DataColumn oCol = null;
            if (oDtGroups.Columns.Contains("GROUP_NAME"))
            {
                oCol = oDtGroups.Columns["GROUP_NAME"];
            }
            else
            {
                foreach (DataColumn oColumn in oDtGroups.Columns)
                {
                    if (oColumn.DataType == typeof(string))
                    {
                        oCol = oColumn;
                        break;
                    }
                }
            }
            if (oCol == null)
                return;
            sColumn = oCol.ColumnName;
            foreach (DataRow oDr in oDtGroups.Rows)
                if (oDr.RowState != DataRowState.Deleted)
                    lstGroups.Items.Add(oDr[sColumn].ToString());
        }

        private void RenameGroup()
        {
            if (lstGroups.SelectedItem == null) return;
            string sOld = lstGroups.SelectedItem.ToString();
            string sNew = Microsoft.VisualBasic.Interaction.InputBox("New name of the group '" + sOld + "':", Text, sOld).Trim();
            if (sNew.Length == 0 || sNew == sOld) return;
            bool bExists = false;
            foreach (object oItem in lstGroups.Items)
            {
                if (oItem.ToString().Equals(sNew, StringComparison.OrdinalIgnoreCase))
                {
                    bExists = true;
                    break;
                }
            }
            if (bExists)
            {
                MessageBox.Show("A group named '" + sNew + "' already exists.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            lRenamed.Add(sOld + "=" + sNew);
            lstGroups.Items[lstGroups.SelectedIndex] = sNew;
        }

        private void DeleteGroup()
        {
            if (lstGroups.SelectedItem == null) return;
            string sName = lstGroups.SelectedItem.ToString();
            if (MessageBox.Show("Delete the group '" + sName + "'?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            lDeleted.Add(sName);
            lstGroups.Items.RemoveAt(lstGroups.SelectedIndex);
        }

        /// <summary>Applies the renames and deletions to the group table and hands them to the caller.</summary>
        private void SaveChanges()
        {
            if (oDtGroups == null || sColumn == null || (lDeleted.Count == 0 && lRenamed.Count == 0))
                return;
            foreach (string sPair in lRenamed)
            {
                string[] aPair = sPair.Split(new[] { '=' }, 2);
                foreach (DataRow oDr in oDtGroups.Rows)
                    if (oDr.RowState != DataRowState.Deleted && oDr[sColumn].ToString() == aPair[0])
                        oDr[sColumn] = aPair[1];
            }
            foreach (string sName in lDeleted)
            {
                // A copy of the rows: deleting an added row takes it out of the table.
                List<DataRow> lstRows = new List<DataRow>();
                foreach (DataRow oDr in oDtGroups.Rows)
                {
                    lstRows.Add(oDr);
                }
                foreach (DataRow oDr in lstRows)
                    if (oDr.RowState != DataRowState.Deleted && oDr[sColumn].ToString() == sName)
                        oDr.Delete();
            }
            oDtGroups.AcceptChanges();
            sDeletedGroups = string.Join(",", lDeleted);
            sRenamedGroups = string.Join(",", lRenamed);
            iGroupUpdated = 1;
        }

        #endregion
    }

    #endregion

    #region Mail

    /// <summary>
    /// New mail with documents attached (IShowObjects.SendDocsByMail): a window of the Mail module,
    /// which is a stand-in here, so it shows what it was given (subject, message, attached documents).
    /// </summary>
    public class frmNewMail : Modules.StandInForm
    {
        public frmNewMail(ref Tools roTools, DataSet oDsAttachments, string sSubject, string sMessage)
            : base("New Mail", "Subject: " + sSubject, "Message: " + sMessage, "Attached documents: " + AttachmentList(oDsAttachments))
        {
            Name = "frmNewMail";
        }

        /// <summary>The attached documents as "number Rev revision - description", joined with "; ".</summary>
        private static string AttachmentList(DataSet oDsAttachments)
        {
            if (oDsAttachments == null || oDsAttachments.Tables.Count == 0)
                return string.Empty;
            List<string> lstDocs = new List<string>();
            foreach (DataRow oDr in oDsAttachments.Tables[0].Rows)
            {
                lstDocs.Add(oDr["DOC_NO"] + " Rev " + oDr["REV_NO"] + " - " + oDr["DOC_DESCRIPTION"]);
            }
            return string.Join("; ", lstDocs);
        }
    }

    #endregion
}
