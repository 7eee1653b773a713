// Stand-in for the maker's Utilities module assembly (namespace Utilities): the login window (signs in through
// Nucleus_GateWay.cAccessControl), password change, input and message dialogs, the custom-view pick, and the
// document, mail, part, transmittal and task helpers, on the database and the vault (FILE_INDEX.VAULT_PATH
// names a file's vault entry).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Shared;
using Modules;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;

namespace Utilities
{
    /// <summary>Asks for the login name and password and signs in through cAccessControl. LoginStatus is 1 once signed in.</summary>
    public class frmLogin : Form
    {
        Tools oTools;
        readonly TextBox txtLogin = new TextBox { Left = 120, Top = 20, Width = 200 };
        readonly TextBox txtPassword = new TextBox { Left = 120, Top = 55, Width = 200, UseSystemPasswordChar = true };
        readonly Label lblError = new Label { Left = 20, Top = 90, Width = 320, Height = 34, ForeColor = Color.Firebrick };
        public int AutoLogin, LoginStatus, OutboxPending;

        public frmLogin(ref Tools roTools) : this(ref roTools, null) { }
        public frmLogin(ref Tools roTools, string sLoginName)
        {
            oTools = roTools;
            Name = "frmLogin";
            Text = (oTools.ApplicationName ?? "") + " Login";
            ClientSize = new Size(350, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            txtLogin.Text = sLoginName ?? string.Empty;
            var btnOk = new Button { Text = "Login", Left = 164, Top = 130, Width = 75 };
            var btnCancel = new Button { Text = "Cancel", Left = 245, Top = 130, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                string sErr = string.Empty;
                if (Login(txtLogin.Text, txtPassword.Text, null, ref sErr) == 1) { DialogResult = DialogResult.OK; Close(); }
                else { lblError.Text = sErr; txtPassword.SelectAll(); txtPassword.Focus(); }
            };
            Controls.AddRange(new Control[] { new Label { Text = "Login name", Left = 20, Top = 23, Width = 95 }, txtLogin,
                new Label { Text = "Password", Left = 20, Top = 58, Width = 95 }, txtPassword, lblError, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public Tools ToolsClass { get { return oTools; } }

        /// <summary>Signs in (1) or refuses (-1, sErr says why); on success the session's user, licence answer (DemoLicence) and mail check interval are in oTools.</summary>
        public int Login(string sLoginName, string sPassword, string sUserName, ref string sErr)
        {
            string sToken = string.Empty, sLoginId = string.Empty, sLanguage = string.Empty, sLicence = string.Empty;
            DataSet oDsLicence = null;
            int iAction = 0;
            try
            {
                RC nRet = new Nucleus_GateWay.cAccessControl(ref oTools).Login(oTools.ServerID, sLoginName, sPassword, Environment.MachineName,
                    Environment.MachineName, ref sToken, ref sLoginId, ref iAction, ref sLanguage, ref sErr);
                if (nRet != RC.Success) { if (sErr.Length == 0) sErr = "Failed to login."; return -1; }
                oTools.sToken = sToken;
                oTools.sLogin_ID = sLoginId;
                oTools.LoginName = sLoginId.Trim().ToUpper();
                oTools.Password = sPassword;
                DataTable oDt = SrvDb.Query(oTools, "SELECT USER_NAME, MAIL_INTERVAL FROM USER_MSTR WHERE LOGIN_NAME = @p0", sLoginId);
                oTools.UserName = oDt.Rows.Count > 0 && SrvDb.Str(oDt.Rows[0][0]).Length > 0 ? SrvDb.Str(oDt.Rows[0][0]) : (sUserName ?? sLoginId);
                oTools.iMailIntervel = oDt.Rows.Count > 0 ? Math.Max(0, SrvDb.ToInt(oDt.Rows[0][1])) : 0;   // the login's mail check interval (mail configuration)
                oTools.LoginSuccessStatus = true;
                // The licence answer: refused or expired (this server grants none) is a trial.
                oTools.DemoLicence = new Nucleus_GateWay.cAccessControl(ref oTools).GetLicenseDetails(ref oDsLicence, ref sLicence) != RC.Success;
                LoginStatus = 1;
                OutboxPending = new WBizLogics.CWorkFlow { OTools = oTools }.GetOutboxCount(oTools.LoginName) > 0 ? 1 : 0;
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
    }

    /// <summary>Sets a new password for the login (SHA-256 hex in USER_MSTR, as the gateway checks it) and clears a temporary one.</summary>
    public class frmChangePassword : Form
    {
        Tools oTools;
        public int iAllowCancel = 1;
        public bool bCallForChangeTempPwd;
        readonly TextBox txtNew = new TextBox { Left = 150, Top = 20, Width = 180, UseSystemPasswordChar = true };
        readonly TextBox txtConfirm = new TextBox { Left = 150, Top = 55, Width = 180, UseSystemPasswordChar = true };

        public frmChangePassword(ref Tools roTools, string sLoginName, string sOldPassword, int iMode)
        {
            oTools = roTools;
            Text = "Change Password - " + sLoginName;
            ClientSize = new Size(350, 130);
            StartPosition = FormStartPosition.CenterScreen;
            var btnOk = new Button { Text = "OK", Left = 175, Top = 92, Width = 75 };
            var btnCancel = new Button { Text = "Cancel", Left = 255, Top = 92, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                if (txtNew.Text.Length == 0 || txtNew.Text != txtConfirm.Text) { MessageBox.Show("The passwords are empty or differ.", Text); return; }
                using (SHA256 oSha = SHA256.Create())
                {
                    string sHash = string.Concat(oSha.ComputeHash(Encoding.UTF8.GetBytes(txtNew.Text)).Select(b => b.ToString("x2")));
                    SrvDb.Execute(oTools, "UPDATE USER_MSTR SET PASSWORD = @p0, TEMP_PASSWORD = NULL WHERE LOGIN_NAME = @p1", sHash, sLoginName);
                }
                oTools.Password = txtNew.Text;
                DialogResult = DialogResult.OK;
            };
            Load += (s, e) => btnCancel.Enabled = iAllowCancel != 0;
            Controls.AddRange(new Control[] { new Label { Text = "New password", Left = 20, Top = 23, Width = 125 }, txtNew,
                new Label { Text = "Confirm password", Left = 20, Top = 58, Width = 125 }, txtConfirm, btnOk, btnCancel });
            AcceptButton = btnOk;
        }
    }

    /// <summary>Asks for a line of text, starting from PropInputText; PropInputText is what was typed (empty when cancelled).</summary>
    public class frmInputBox : Form
    {
        public Label lblPrompt = new Label { Left = 12, Top = 12, Width = 360 };
        readonly TextBox txtInput = new TextBox { Left = 12, Top = 36, Width = 360 };
        public object PropInputText = string.Empty;

        public frmInputBox(ref Tools oTools, bool bMandatory)
        {
            ClientSize = new Size(385, 100);
            StartPosition = FormStartPosition.CenterParent;
            var btnOk = new Button { Text = "OK", Left = 216, Top = 66, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", Left = 297, Top = 66, DialogResult = DialogResult.Cancel };
            Load += (s, e) => txtInput.Text = (string)PropInputText;
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK && bMandatory && txtInput.Text.Trim().Length == 0) { e.Cancel = true; return; }
                PropInputText = DialogResult == DialogResult.OK ? txtInput.Text : string.Empty;
            };
            Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }

    /// <summary>A message with its details (oDsDetails / oDsValues in a grid): Yes/No, or OK only with NoChoice. bNoclick is set when
    /// No is clicked; DialogResult is the answer as text: "OK" for Yes/OK, "Cancel" otherwise.</summary>
    public class frmMessageDetails : Form
    {
        public new string DialogResult = "Cancel";
        public string sShowMessage = string.Empty, sDetailedMsg = string.Empty, UIFrom = string.Empty, vsKeyColumnForHelpGrid = string.Empty;
        public DataSet oDsDetails, oDsValues;
        public bool NoChoice, bNoclick;
        readonly MessageBoxIcon eIcon;

        public frmMessageDetails(MessageBoxIcon eIcon, ref Tools oTools) { this.eIcon = eIcon; Text = oTools.ApplicationName; Size = new Size(600, 400); StartPosition = FormStartPosition.CenterParent; }

        protected override void OnLoad(EventArgs e)
        {
            DataSet oDs = oDsDetails ?? oDsValues;
            var grd = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
            if (oDs != null && oDs.Tables.Count > 0) grd.DataSource = oDs.Tables[0];
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            if (NoChoice) pnl.Controls.Add(new Button { Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK });
            else
            {
                var btnNo = new Button { Text = "No", DialogResult = System.Windows.Forms.DialogResult.No };
                btnNo.Click += (s, a) => bNoclick = true;
                pnl.Controls.Add(btnNo);
                pnl.Controls.Add(new Button { Text = "Yes", DialogResult = System.Windows.Forms.DialogResult.Yes });
            }
            Controls.Add(grd);
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 48, Text = eIcon + ": " + sShowMessage + Environment.NewLine + sDetailedMsg });
            Controls.Add(pnl);
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            DialogResult = base.DialogResult == System.Windows.Forms.DialogResult.Yes || base.DialogResult == System.Windows.Forms.DialogResult.OK ? "OK" : "Cancel";
            base.OnFormClosing(e);
        }
    }

    /// <summary>Asks which way to go on; sReturn is the answer ("Yes", "No" or "Cancel").</summary>
    public class frmMessageBoxCustom : Form
    {
        public string sReturn = "Cancel";
        public frmMessageBoxCustom(ref Tools oTools)
        {
            Text = oTools.ApplicationName;
            ClientSize = new Size(300, 70);
            StartPosition = FormStartPosition.CenterParent;
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (string s in new[] { "Yes", "No", "Cancel" })
            {
                var b = new Button { Text = s };
                b.Click += (o, e) => { sReturn = s; Close(); };
                pnl.Controls.Add(b);
            }
            Controls.Add(pnl);
        }
    }

    /// <summary>Picks one of the login's (and the public) custom views of the object type, from CUSTOM_VIEWS.</summary>
    public class frmCustomView : Form
    {
        Tools oTools;
        public int ViewType, DocType, ObjectType, CorrSource, ControlType, FolderID, FolderType, FolderSubType, FolderCriteriaID, iFileID = -1, iView_ID = -1, OperationStatus;
        public string CurrentSearchGridViewFilePath = string.Empty, ViewName = string.Empty;

        public frmCustomView(ref Tools roTools) { oTools = roTools; Text = "Custom Views"; ShowInTaskbar = false; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataSet oDs = null;
            string sErr = string.Empty;
            int iRet = SrvDb.Pick(oTools, Text, false, ref oDs, ref sErr, "SELECT VIEW_ID, VIEW_NAME, FILE_ID, LOGIN_NAME, IS_PUBLIC FROM CUSTOM_VIEWS "
                + "WHERE OBJECT_TYPE = @p0 AND (LOGIN_NAME = @p1 OR IS_PUBLIC = 1) ORDER BY VIEW_NAME", ObjectType, oTools.LoginName);
            if (iRet < 0) MessageBox.Show(sErr, Text);
            if (iRet == 1 && oDs.Tables[0].Rows.Count > 0)
            {
                DataRow r = oDs.Tables[0].Rows[0];
                iView_ID = SrvDb.ToInt(r["VIEW_ID"]); iFileID = SrvDb.ToInt(r["FILE_ID"]); ViewName = SrvDb.Str(r["VIEW_NAME"]);
                OperationStatus = 1;
            }
            BeginInvoke(new MethodInvoker(Close));
        }
    }

    public class frmHelpGrid : StandInForm
    {
        public string sCalledFrom = string.Empty;
        public frmHelpGrid(string sMessage, DataSet oDs) : base("Details", sMessage, oDs) { }
        public frmHelpGrid(string sMessage, DataSet oDs, string sKeyColumn) : base("Details", sMessage, oDs, sKeyColumn) { }
    }

    public class frmBasicDetails : StandInForm { public frmBasicDetails(ref Tools oTools, string sLoginName) : base("User Details", sLoginName) { } }
    public class frmSwitchPlant : StandInForm { public frmSwitchPlant(ref Tools oTools) : base("Switch Plant") { } }
    public class frmPreferences : StandInForm { public int iCacheCleared; public frmPreferences(ref Tools oTools) : base("Preferences") { } }

    public class frmConfigureDetails : StandInForm
    {
        public frmConfigureDetails(ref ContextMenuStrip cmnu, ref object[] aMenu, ref Tools oTools, ref string sProject, ref string sMenuName, ref string sFormName, Shared.Enumerators.ConfigureDetail eDetail)
            : base("Configure Details", sProject, sMenuName, sFormName, eDetail) { }
    }

    public class frmCopyComplete : StandInForm
    {
        public bool bCalledForGenerateTemplate;
        public frmCopyComplete(ref Tools oTools, int iCount, string sTargetPath) : base("Copy Complete", iCount, sTargetPath) { }
        public frmCopyComplete(ref Tools oTools, int iCount, DataSet oDs, string sTargetPath) : base("Copy Complete", iCount, oDs, sTargetPath) { }
    }

    /// <summary>Keeps the focused row of a grid (by its key column) across a refresh.</summary>
    public class GridViewRefreshHelper
    {
        readonly DevExpress.XtraGrid.Views.Grid.GridView gv;
        readonly string sKey;
        object oFocused;
        public GridViewRefreshHelper(DevExpress.XtraGrid.Views.Grid.GridView gv, Tools oTools, string sKeyColumn) { this.gv = gv; sKey = sKeyColumn; }
        public void SaveViewInfo() { oFocused = gv.GetFocusedRowCellValue(sKey); }
        public void LoadViewInfo()
        {
            if (oFocused == null) return;
            for (int i = 0; i < gv.RowCount; i++)
                if (Equals(gv.GetRowCellValue(i, sKey)?.ToString(), oFocused.ToString())) { gv.FocusedRowHandle = i; return; }
        }
    }

    /// <summary>Vault helpers: a file's vault entry is FILE_INDEX.VAULT_PATH (else Files/FILE_ID/name, as the Document stand-in keeps it).</summary>
    internal static class Vault
    {
        internal static string CopyOut(Tools oTools, int iFileID, string sTarget)
        {
            DataTable oDt = SrvDb.Query(oTools, "SELECT VAULT_PATH, ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID = @p0", iFileID);
            if (oDt.Rows.Count == 0) throw new Exception("The file " + iFileID + " is not in the vault.");
            string sName = SrvDb.Str(oDt.Rows[0]["ORIGINAL_F_NAME"]);
            if (sName.Length == 0) sName = iFileID.ToString();
            string sPath = string.IsNullOrEmpty(sTarget) ? Path.Combine(Path.GetTempPath(), "Wrench", iFileID.ToString(), sName)
                : Directory.Exists(sTarget) ? Path.Combine(sTarget, sName) : sTarget;
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            string sVault = SrvDb.Str(oDt.Rows[0]["VAULT_PATH"]);
            if (!SrvDb.Srv(oTools).GetFile(sVault.Length > 0 ? sVault : "Files/" + iFileID + "/" + sName, sPath)) throw new Exception("The vault has no copy of " + sName + ".");
            return sPath;
        }

        internal static int Add(Tools oTools, string sPath, int iDocType)
        {
            int iFileID = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COALESCE(MAX(FILE_ID), 0) + 1 FROM FILE_INDEX"));
            string sVault = "Files/" + iFileID + "/" + Path.GetFileName(sPath);
            SrvDb.Srv(oTools).PutFile(sPath, sVault);
            SrvDb.Execute(oTools, "INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE, VAULT_PATH, FILE_UPLOADED_ON, SERVER_ID, IS_ENCRYPTED) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 0)",
                iFileID, Path.GetFileName(sPath), Path.GetExtension(sPath).ToUpper(), iDocType, sVault, DateTime.Now, oTools.ServerID);
            return iFileID;
        }

        internal static int Open(Tools oTools, int iFileID, ref string sErr)
        {
            try { Process.Start(CopyOut(oTools, iFileID, null)); return 1; }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
    }

    /// <summary>Document helpers of the Utilities module.</summary>
    public class DocumentTools
    {
        public enum DocumentFlags { Document = 0, Part = 2, BOM = 8 }
        static int iCachedDoubleClick = (int)Shared.Enumerators.eDocType.None;
        Tools oTools;
        public int iExplorerDocMenuCnt;

        public DocumentTools(ref Tools roTools) { oTools = roTools; }
        public DocumentTools() { }

        /// <summary>Adds the file to the vault; riFileID is its new FILE_ID.</summary>
        public int Add_File(ref int riFileID, string vsFilePath, ref string rsErr, NucleusEnumerators.Document.DocumentType eDocType)
        {
            try { riFileID = Vault.Add(oTools, vsFilePath, (int)eDocType); return 1; }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        /// <summary>Copies the vault file to the path (a folder, a file path, or empty for a temporary copy); the path becomes the copy's.</summary>
        public int Copy_File(int iFileID, ref string rsPath, ref string rsErr)
        {
            try { rsPath = Vault.CopyOut(oTools, iFileID, rsPath); return 1; }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        /// <summary>Copies out the file of an associated document (the user picks the folder).</summary>
        public int Copy_Associated(int iDocId, int iCheckRight, ref string rsErr)
        {
            string sPath = string.Empty;
            using (var dlg = new FolderBrowserDialog())
                if (dlg.ShowDialog() != DialogResult.OK) return 0; else sPath = dlg.SelectedPath;
            return Copy_Referenced(iDocId, -1, ref sPath, ref rsErr);
        }

        /// <summary>Copies out the file of a referenced document to rsTargetPath.</summary>
        public int Copy_Referenced(int iDocId, int iRevNo, ref string rsTargetPath, ref string rsErr)
        {
            int iFileID = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId));
            if (iFileID < 1) { rsErr = "The document has no file."; return -1; }
            return Copy_File(iFileID, ref rsTargetPath, ref rsErr);
        }

        public int View_File(int iFileID, ref string rsErr) { return Vault.Open(oTools, iFileID, ref rsErr); }
        public int ViewinPDFViewer(int iFileID, bool bView, bool bRestrictPrint, ref string rsErr) { return Vault.Open(oTools, iFileID, ref rsErr); }

        public bool FileInUse(string sPath)
        {
            try { using (File.Open(sPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) return false; }
            catch (IOException) { return File.Exists(sPath); }
        }

        /// <summary>1 when the document is not checked out, else -1 with who has it.</summary>
        public int ValidateDocAlreadyCheckout(int iDocId, ref string rsErr)
        {
            string sBy = SrvDb.Str(SrvDb.Scalar(oTools, "SELECT F.COUT_BY FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = @p0", iDocId));
            if (sBy.Length == 0) return 1;
            rsErr = "The document is checked out by " + sBy + ".";
            return -1;
        }

        /// <summary>Number of objects that extend the part (its documents in PART_DOCUMENTS), -1 on error.</summary>
        public int CheckExtendedObjects(int iFlag, string sAction, int iId, ref string rsMsg)
        {
            try
            {
                int n = iFlag == (int)DocumentFlags.Part ? SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM PART_DOCUMENTS WHERE PART_ID = @p0", iId)) : 0;
                if (n > 0) rsMsg = "The part has " + n + " linked document(s); " + sAction + " affects them.";
                return n;
            }
            catch (Exception ex) { rsMsg = ex.Message; return -1; }
        }

        public void GetAssociatedDocumentStatus(int iStatus, ref string rsStatus) { rsStatus = iStatus > 0 ? "Associated" : string.Empty; }

        /// <summary>The double-click choice (view or edit) remembered in this session.</summary>
        public void GetCachedOperation(ref int riResult, ref string rsErr) { riResult = iCachedDoubleClick; }
        public void ShowMessageForDoubleClickOperation(ref int riResult, ref string rsErr, bool bRemember)
        {
            DialogResult r = MessageBox.Show("Open the document for editing? (No opens it for viewing)", oTools.ApplicationName, MessageBoxButtons.YesNoCancel);
            riResult = r == DialogResult.Yes ? (int)Shared.Enumerators.eDocType.Editable : r == DialogResult.No ? (int)Shared.Enumerators.eDocType.Viewable : (int)Shared.Enumerators.eDocType.None;
            if (bRemember) iCachedDoubleClick = riResult;
        }

        /// <summary>Asks whether to apply a rule to the rest; 1 with bApplied when yes.</summary>
        public int ShowRememberMessage(bool bMultiple, Shared.Enumerators.MessagesDialog.MessageType eType, ref bool bApplied)
        {
            bApplied = bMultiple && MessageBox.Show("Apply this choice to all selected objects?", oTools.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes;
            return 1;
        }

        public int PromptToCacheStampingWFStageDetails(ref int riStages, ref string rsErr)
        {
            DialogResult r = MessageBox.Show("Stamp the workflow stage details on the file?", oTools.ApplicationName, MessageBoxButtons.YesNoCancel);
            if (r == DialogResult.Cancel) return 0;
            riStages = r == DialogResult.Yes ? 1 : 0;
            return 1;
        }

        /// <summary>The client-comment document for a client reference: its IDOC_ID, number and description.</summary>
        public int GetClientCommentDocNo(string sClientRef, string sRemarks, ref int riDocId, ref string rsDocNo, ref string rsDocDescr, ref string rsErr)
        {
            try
            {
                DataTable oDt = SrvDb.Query(oTools, "SELECT IDOC_ID, DOC_NO, DOC_DESCRIPTION FROM DOC_INFO WHERE CLIENT_REF = @p0 ORDER BY IDOC_ID DESC", sClientRef ?? string.Empty);
                if (oDt.Rows.Count == 0) { rsErr = "No document has the client reference " + sClientRef + "."; return -1; }
                riDocId = SrvDb.ToInt(oDt.Rows[0][0]); rsDocNo = SrvDb.Str(oDt.Rows[0][1]); rsDocDescr = SrvDb.Str(oDt.Rows[0][2]);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        /// <summary>The genealogy where client comments of the genealogy go: its parent's key (itself when it has none).</summary>
        public void GetClientCommentGenealogy(int iGenoKey, ref int riKey)
        {
            int iParent = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY = @p0", iGenoKey));
            riKey = iParent > 0 ? iParent : iGenoKey;
        }

        public void GetFileType(int iDocId, ref int riDocType, ref string rsFileFormat, ref string rsVersion, ref int riIdino)
        {
            DataTable oDt = SrvDb.Query(oTools, "SELECT F.DOC_TYPE, F.FILE_TYPE, D.INT_REV_NO FROM DOC_INFO D LEFT JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = @p0", iDocId);
            if (oDt.Rows.Count == 0) return;
            riDocType = SrvDb.ToInt(oDt.Rows[0][0]); rsFileFormat = SrvDb.Str(oDt.Rows[0][1]); rsVersion = SrvDb.Str(oDt.Rows[0][2]); riIdino = iDocId;
        }

        /// <summary>The key column's values of the grid's selected rows (the rows of a selected group included), in oDs's first table.</summary>
        public void GetGridsSelectedObjectsAndGroupedObjects(DevExpress.XtraGrid.Views.Grid.GridView gv, string sColumn, ref DataSet oDs, string sFilter)
        {
            DataTable oDt = new DataTable();
            oDt.Columns.Add(sColumn);
            foreach (int h in gv.GetSelectedRows())
            {
                object o = gv.GetRowCellValue(h, sColumn);
                if (o != null && o != DBNull.Value) oDt.Rows.Add(o);
            }
            oDs = new DataSet();
            oDs.Tables.Add(oDt);
        }

        /// <summary>
        /// The personal folder's row or, with bInherit, the values it hands on (PRSNL_FLDR_INHERIT_RULE rows with a value) as
        /// PROPERTY_NAME (GENO_KEY as GENEALOGY_STRING, ORDER_ID as ORDER_NO), PROPERTY_KEY_VALUE (the internal value) and PROPERTY_VALUE_DESC.
        /// </summary>
        public int GetPersonalFolderDetails(int iFolderID, bool bInherit, ref DataSet oDs, ref string rsErr)
        {
            return SrvDb.Fill(oTools, ref oDs, ref rsErr, bInherit ? "SELECT CASE FIELD_NAME WHEN 'GENO_KEY' THEN 'GENEALOGY_STRING' WHEN 'ORDER_ID' THEN 'ORDER_NO' ELSE FIELD_NAME END AS PROPERTY_NAME, " +
                "CASE WHEN IFNULL(DEFAULT_VALUE_INTERNAL, '') = '' THEN DEFAULT_VALUE ELSE DEFAULT_VALUE_INTERNAL END AS PROPERTY_KEY_VALUE, DEFAULT_VALUE AS PROPERTY_VALUE_DESC, * " +
                "FROM PRSNL_FLDR_INHERIT_RULE WHERE FOLDER_ID = @p0 AND IFNULL(DEFAULT_VALUE, '') <> ''" : "SELECT * FROM PERSONAL_FOLDER WHERE FOLDER_ID = @p0", iFolderID);
        }

        /// <summary>1 in riStatus when the genealogy is a document level (DP_LEVEL_DOC), whose documents may be converted; 0 when not.</summary>
        public int Get_SpecterFileDisposition_Status(int iGenoKey, ref int riStatus, ref string rsReturn)
        {
            try { riStatus = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iGenoKey)) > 0 ? 1 : 0; return 1; }
            catch (Exception ex) { rsReturn = ex.Message; return -1; }
        }

        /// <summary>Queues a PDF conversion of the file (PDF_CONVERSION_REQUEST).</summary>
        public int CreatePDFServerRequest(int iFileId, int iDocId, ref string rsReturn)
        {
            try
            {
                SrvDb.Execute(oTools, "INSERT INTO PDF_CONVERSION_REQUEST (QUEUE_ID, LOGIN_NAME, OBJECT_TYPE) VALUES ((SELECT COALESCE(MAX(QUEUE_ID), 0) + 1 FROM PDF_CONVERSION_REQUEST), @p0, @p1)", oTools.LoginName, (int)Shared.Enumerators.Objects.Document);
                rsReturn = "The PDF conversion of the document is requested.";
                return 1;
            }
            catch (Exception ex) { rsReturn = ex.Message; return -1; }
        }

        /// <summary>The client-side Spectre conversion: the document's details in oDs; no Spectre converter is installed here, so -1 says so.</summary>
        public int CreateSpector_Client(int iDocId, out DataSet oDs, ref string rsReturn)
        {
            oDs = null;
            if (SrvDb.Fill(oTools, ref oDs, ref rsReturn, "SELECT IDOC_ID, DOC_NO, CLIENT_REF, CLIENT_DOC_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId) != 1) return -1;
            rsReturn = "No Spectre converter is installed on this machine; the document is not converted.";
            return -1;
        }

        /// <summary>Removes (DELINK) the objects of the table (OBJECT_ID) from the personal folder's own objects (EXPLORER_FOLDER_OBJECTS), then refreshes the explorer.</summary>
        public int Object_Link_Delink_To_SmartFolder(int iFolderKey, DataTable oDt, int iOperation, ref string rsErr, bool b1, bool b2)
        {
            try
            {
                if (iOperation == (int)Shared.PFObjects.DELINK)
                    foreach (DataRow r in oDt.Rows)
                        SrvDb.Execute(oTools, "DELETE FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0 AND OBJECT_ID = @p1", iFolderKey, SrvDb.ToInt(r["OBJECT_ID"]));
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.Refresh);   // the folder's list shows the change
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        /// <summary>Puts the object (of the category, an Objects value) into the personal folder (EXPLORER_FOLDER_OBJECTS); 1, 0 when it is there already.</summary>
        public int UpdateInPersonalFolder(int iFolderID, int iObjectID, ref string rsErr, int iCategory, int iSubCategory, bool b)
        {
            try
            {
                if (SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT COUNT(*) FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", iFolderID, iObjectID, iCategory)) > 0) return 0;
                return SrvDb.Execute(oTools, "INSERT INTO EXPLORER_FOLDER_OBJECTS (FOLDER_ID, OBJECT_ID, OBJECT_TYPE, ADDED_BY, ADDED_ON) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    iFolderID, iObjectID, iCategory, oTools.LoginName, DateTime.Now);
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        /// <summary>Prints the documents' files (Document.DocumentTools.PrintFile), counting them in oDs.</summary>
        public int Print_BulkWeb(ArrayList aItemIds, ArrayList aRevIds, ref DataSet oDs, ref string rsErr)
        {
            DataTable oDt = new DataTable(); oDt.Columns.Add("IDOC_ID", typeof(int)); oDt.Columns.Add("PRINTED", typeof(int));
            foreach (object o in aItemIds)
            {
                string sErr = string.Empty, sPath = string.Empty;
                int iDoc = SrvDb.ToInt(o), iOk = Copy_Referenced(iDoc, -1, ref sPath, ref sErr) == 1 ? 1 : 0;
                if (iOk == 1) try { Document.DocumentTools.PrintFile(sPath); } catch (Exception ex) { iOk = 0; rsErr = ex.Message; }
                oDt.Rows.Add(iDoc, iOk);
            }
            oDs = new DataSet(); oDs.Tables.Add(oDt);
            return 1;
        }

        /// <summary>Moves the saved menu items to their configured order (the menu keeps its items otherwise).</summary>
        public void CorrectMenuPosition(ref ContextMenuStrip cmnu, string sFormName, string sMenuName, string sProject, Shared.Enumerators.ConfigureDetail eDetail)
        {
            DataTable oDt = SrvDb.Query(oTools, "SELECT MENU_ITEM_NAME, MENU_ORDER FROM MENU_ITEM_DETAILS WHERE COALESCE(VISIBLE, 1) = 1 ORDER BY MENU_ORDER");
            foreach (DataRow r in oDt.Rows)
            {
                ToolStripItem o = cmnu.Items.Cast<ToolStripItem>().FirstOrDefault(x => x.Name == SrvDb.Str(r["MENU_ITEM_NAME"]));
                int iPos = iExplorerDocMenuCnt + SrvDb.ToInt(r["MENU_ORDER"]);
                if (o != null && iPos >= 0 && iPos < cmnu.Items.Count) { cmnu.Items.Remove(o); cmnu.Items.Insert(iPos, o); }
            }
        }
    }

    /// <summary>Mail helpers: mail goes out through the gateway's cMail.</summary>
    public class MailTools
    {
        Tools oTools;
        public MailTools(ref Tools roTools) { oTools = roTools; }

        /// <summary>Fetches a mail folder of the login into the local mail cache (Mail/LOGIN/FOLDER.xml): the inbox holds the
        /// login's messages (MESSAGE_QUEUE); this server keeps no other folders, so they come back empty. Errors go to oErrors.</summary>
        public bool GetMail_Nucleus(Shared.Enumerators.Mail.GetMailParameters eFolder, string sLoginName, List<string> oErrors)
        {
            try
            {
                DataTable oDt = eFolder == Shared.Enumerators.Mail.GetMailParameters.GETINBOX
                    ? SrvDb.Query(oTools, "SELECT MESSAGE_ID, SUBJECT, POPUP_MESSAGE, POPUP_STATUS, DISPLAY_MODE FROM MESSAGE_QUEUE WHERE LOGIN_NAME = @p0", sLoginName)
                    : new DataTable();
                oDt.TableName = eFolder.ToString();
                string sDir = Path.Combine(string.IsNullOrEmpty(oTools.LocalUserAppDataPath) ? Path.GetTempPath() : oTools.LocalUserAppDataPath, "Mail", sLoginName);
                Directory.CreateDirectory(sDir);
                oDt.WriteXml(Path.Combine(sDir, eFolder + ".xml"), XmlWriteMode.WriteSchema);
                return true;
            }
            catch (Exception ex) { oErrors.Add(ex.Message); return false; }
        }

        public int SendExternalMail(int iMailId, out string sErr) { sErr = "No mail server is configured here; the mail " + iMailId + " stays in the outbox."; return -1; }
        /// <summary>Writes the message (an HTML body) as an .eml file and opens it in the system's mail program, where the user
        /// addresses and sends it (as the document mail, Document.DocumentTools.SendDocMail, does); riResult is 1 once it is written.</summary>
        public void SendOLMail(string sSubject, string sBody, ref string rsMsg, ref int riResult)
        {
            try
            {
                string sDir = Path.Combine(Path.GetTempPath(), "WrenchMail", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(sDir);
                using (var oMail = new System.Net.Mail.MailMessage { Subject = sSubject ?? "", Body = sBody ?? "", IsBodyHtml = true })
                using (var oSmtp = new System.Net.Mail.SmtpClient { DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = sDir })
                {
                    oMail.From = new System.Net.Mail.MailAddress((oTools.LoginName ?? "wrench").Replace(" ", ".") + "@localhost");
                    oSmtp.Send(oMail);
                }
                riResult = 1;
                try { Process.Start(new ProcessStartInfo(Directory.GetFiles(sDir, "*.eml")[0]) { UseShellExecute = true }); } catch { }
            }
            catch (Exception ex) { rsMsg = ex.Message; riResult = -1; }
        }
    }

    public class PartTools
    {
        Tools oTools;
        public PartTools(ref Tools roTools) { oTools = roTools; }

        /// <summary>Revises the part (PART_MASTER): the next internal revision, under revision, revised by the login now.</summary>
        public WBizLogics.CEnum.ReturnCodes ChangeStatusPart(int iPartId, ref int riPartFileID, Shared.Enumerators.Part_Actions eAction, ref string rsComments, ref string rsErr)
        {
            try
            {
                if (SrvDb.Execute(oTools, "UPDATE PART_MASTER SET INT_REV_NO = COALESCE(INT_REV_NO, 0) + 1, IS_UNDER_REV = 1, REVISED_BY = @p1, REVISED_ON = @p2 WHERE PART_ID = @p0",
                    iPartId, oTools.LoginName, DateTime.Now) < 1) { rsErr = "The part " + iPartId + " does not exist."; return WBizLogics.CEnum.ReturnCodes.FAIL; }
                return WBizLogics.CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { rsErr = ex.Message; return WBizLogics.CEnum.ReturnCodes.FAIL; }
        }

        /// <summary>Carries the part's custom characteristics over to its new revision (from the one before).</summary>
        public int SavePartCustomChars(int iPartId, int iRevNo, ref string rsErr)
        {
            try
            {
                SrvDb.Execute(oTools, "INSERT INTO CUSTOM_PART_CHAR_DETAILS (OBJECT_ID, OBJECT_REV_NO, OBJECT_TYPE) SELECT OBJECT_ID, @p1, OBJECT_TYPE FROM CUSTOM_PART_CHAR_DETAILS "
                    + "WHERE OBJECT_ID = @p0 AND OBJECT_REV_NO = @p1 - 1 AND NOT EXISTS (SELECT 1 FROM CUSTOM_PART_CHAR_DETAILS WHERE OBJECT_ID = @p0 AND OBJECT_REV_NO = @p1)", iPartId, iRevNo);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }
    }

    public class TransmittalTools
    {
        Tools oTools;
        public TransmittalTools(ref Tools roTools) { oTools = roTools; }

        /// <summary>Opens a new transmittal holding the workspace's documents.</summary>
        public void AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory eCategory, DataSet oDsDocs, ref bool bMailSent, Shared.Enumerators.Transmittal.UICalledFrom eFrom)
        {
            var f = new Transmittal.frmTransmittal(ref oTools, -1) { ODsWSDocDetails = oDsDocs, BIsFrmWS = true };
            f.ShowDialog();
            bMailSent = false;
        }
    }

    public class WBSPublicTools
    {
        Tools oTools;
        static int iCachedOption = 0;
        public WBSPublicTools(ref Tools roTools) { oTools = roTools; }

        /// <summary>The task (WBS_OBJECTS) that holds the object: its id and number.</summary>
        public int Get_Task_ID(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, ref int riTaskId, ref string rsTaskNo)
        {
            DataTable oDt = SrvDb.Query(oTools, "SELECT O.TASK_ID, D.TASK_CODE FROM WBS_OBJECTS O LEFT JOIN WBS_DETAILS D ON D.TASK_ID = O.TASK_ID WHERE O.OBJECT_ID = @p0 AND O.OBJECT_TYPE = @p1", iObjectId, (int)eObject);
            if (oDt.Rows.Count == 0) return 0;
            riTaskId = SrvDb.ToInt(oDt.Rows[0][0]); rsTaskNo = SrvDb.Str(oDt.Rows[0][1]);
            return 1;
        }

        /// <summary>The file of the task's (or document's) first document.</summary>
        public void ViewDocuments(int iMode, int iObjId, ref int riFileId)
        {
            riFileId = SrvDb.ToInt(SrvDb.Scalar(oTools, "SELECT D.FILE_ID FROM WBS_OBJECTS O INNER JOIN DOC_INFO D ON D.IDOC_ID = O.OBJECT_ID WHERE O.TASK_ID = @p0 AND O.OBJECT_TYPE = 0 ORDER BY D.IDOC_ID", iObjId));
        }

        public void DoubleClickCachedOperation(ref int riOption, ref string rsErr) { riOption = iCachedOption; }
        public void ShowMessageForDoubleClickOperationofTask(ref int riOption, ref string rsMessage)
        {
            DialogResult r = MessageBox.Show("Open the task's details? (No opens its documents)", oTools.ApplicationName, MessageBoxButtons.YesNoCancel);
            riOption = r == DialogResult.Yes ? 1 : r == DialogResult.No ? 2 : 4;
            if (riOption != 4) iCachedOption = riOption;
        }
    }
}

namespace Utilities.Enumerators
{
    public enum WrenchDriveIntegration { No = 0, Yes = 1 }
}
