// Stand-in for the windows of the maker's Document module. The ones whose result is a document job
// (adding one or several documents, multiple check out / check in / replace, checking out or in with
// a comment) do that work through DocumentTools; search and choice windows list real rows and return
// the user's pick; the others only show their title and what they were given (Modules.StandInForm).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Document
{
    /// <summary>Adds one document: a file, its number and description, under the level (or folder) the caller set.</summary>
    public class frmAddDocument : Form
    {
        /// <summary>
        /// Document windows that do real work through DocumentTools on the session's database and
        /// vault. frmAddDocument and frmBulkDocumentHandling create new documents. Each subclass of
        /// frmDocumentListJob supplies a Do for one document ID; the shared Run loop calls it for
        /// every ID and writes a done, skipped or error line per ID into the window's text. The
        /// check-out, check-in and attach-comment windows call DocumentTools directly from their
        /// buttons. Two windows hide Form.ShowDialog with a method of the same name that shows a
        /// pick list instead of the form, so the result depends on the static type of the variable
        /// the call is made through.
        /// </summary>
        public int CalledForCorrespondence, CalledFromOutlook, CallingFromExplore, CallingFromWorksspace, DocGenKey, DragDropOption, FolderID, OrderID, iGENOKEY_ADD;
        public int ObjectType;
        public string DocumentNo, FilePath, OrderNo;
        public bool bGenoFromPFExist, bOrderFromPFExist;
        public DataSet InheritPrsnlFolder, PFProperties2Inherit, oDsCorrespondence;
        private Tools oTools;
        private TextBox txtFile = new TextBox { Width = 330 }, txtNo = new TextBox { Width = 330 }, txtDesc = new TextBox { Width = 330 };
        private ComboBox cboLevel = new ComboBox { Width = 330, DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
        private Label lblLevel = new Label { Text = "Level", AutoSize = true, Visible = false };

        public frmAddDocument(ref Tools oTools)
        {
            this.oTools = oTools;
            Text = "Add Document"; Size = new Size(520, 210); StartPosition = FormStartPosition.CenterParent;
            var tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8) };
            var btnBrowse = new Button { Text = "..." };
            btnBrowse.Click += (s, e) => { string[] a = DocumentTools.PickFiles(false, Text); if (a != null) txtFile.Text = a[0]; };
            tbl.Controls.Add(new Label { Text = "File", AutoSize = true }, 0, 0); tbl.Controls.Add(txtFile, 1, 0); tbl.Controls.Add(btnBrowse, 2, 0);
            tbl.Controls.Add(new Label { Text = "Document No", AutoSize = true }, 0, 1); tbl.Controls.Add(txtNo, 1, 1);
            tbl.Controls.Add(new Label { Text = "Description", AutoSize = true }, 0, 2); tbl.Controls.Add(txtDesc, 1, 2);
            tbl.Controls.Add(lblLevel, 0, 3); tbl.Controls.Add(cboLevel, 1, 3);
            var btnOk = new Button { Text = "Add" }; var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) => AddDocument();
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            pnl.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(tbl); Controls.Add(pnl);
            AcceptButton = btnOk; CancelButton = btnCancel;
        }

        public frmAddDocument(ref Tools oTools, string sFilePath, Enumerators.AddFileType eAddFileType) : this(ref oTools) { FilePath = sFilePath; }

        /// <summary>Adds a copy of an existing document (a pasted one): its number, description and file are proposed.</summary>
        public frmAddDocument(ref Tools oTools, DataTable dtDocDetails, Enumerators.AddFileType eAddFileType) : this(ref oTools)
        {
            if (dtDocDetails == null || dtDocDetails.Rows.Count == 0) return;
            DataRow dr = dtDocDetails.Rows[0];
            DocumentNo = dr.Table.Columns.Contains("DOC_NO") ? DocumentTools.Str(dr["DOC_NO"]) : null;
            if (dr.Table.Columns.Contains("DOC_DESCRIPTION")) txtDesc.Text = DocumentTools.Str(dr["DOC_DESCRIPTION"]);
            int iFileID = dr.Table.Columns.Contains("FILE_ID") ? DocumentTools.Int(dr["FILE_ID"]) : -1;
            if (iFileID > 0)
                FilePath = new DocumentTools(ref oTools).GetFileTo(iFileID, Path.Combine(Path.GetTempPath(), "WrenchPaste", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!string.IsNullOrEmpty(FilePath)) txtFile.Text = FilePath;
            if (!string.IsNullOrEmpty(DocumentNo)) txtNo.Text = DocumentNo;
            if (txtDesc.Text.Length == 0 && !string.IsNullOrEmpty(FilePath)) txtDesc.Text = Path.GetFileNameWithoutExtension(FilePath);
            // Without a level or folder (a level with sub-levels was focused) the user picks a document level without sub-levels.
            if (DocGenKey <= 0 && iGENOKEY_ADD <= 0 && FolderID <= 0)
            {
                cboLevel.DisplayMember = "GENEALOGY_STRING"; cboLevel.ValueMember = "GENO_KEY";
                cboLevel.DataSource = Db.Query(oTools, "SELECT GENO_KEY, GENEALOGY_STRING FROM GENEALOGY G WHERE OBJECT = @p0 AND NOT EXISTS "
                    + "(SELECT 1 FROM GENEALOGY C WHERE C.PARENT_GENO_KEY = G.GENO_KEY) ORDER BY GENEALOGY_STRING", (int)Enumerators.Objects.Document);
                cboLevel.Visible = lblLevel.Visible = true;
            }
        }

        private void AddDocument()
        {
            if (!File.Exists(txtFile.Text)) { MessageBox.Show("Choose the file to add.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            try
            {
                var oDoc = new DocumentTools(ref oTools);
                if (cboLevel.Visible && cboLevel.SelectedValue == null) { MessageBox.Show("Choose the level to add to.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
                int iNewDocID = oDoc.NewDocument(txtFile.Text, DocGenKey > 0 ? DocGenKey : cboLevel.Visible ? Convert.ToInt32(cboLevel.SelectedValue) : iGENOKEY_ADD, OrderID > 0 ? OrderID : -1, txtNo.Text.Trim(), txtDesc.Text.Trim(), FolderID,
                    PFProperties2Inherit ?? InheritPrsnlFolder);
                if (CalledForCorrespondence == 1) oDoc.NewCorrespondence(iNewDocID, 0, -1, -1, null, -1, -1);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }
    }

    /// <summary>Adds several documents at once: the files given (SFiles, saved mails of OutlookMailData) or picked, under the level or folder set.</summary>
    public class frmBulkDocumentHandling : StandInForm
    {
        public WBizLogics.CEnum.MultipleDocumentAccessMode AccessMode, ECallFrom;
        public Enumerators.AddFileType EAddFileType;
        public int DragDropOption, FolderID, IAttcah, IGenoKey, IsFromTaskDetails, iExAddasReleased, iExGenoKey, iExGeno_Type, iExInternalrevNo, iExMailDirection,
            iExRevId, iExStartWorkFlow, iExWorkflowid;
        public bool IsFromOutLook;
        public string sExWorkflowname, sExplExternalRevNo, sGenealogyString;
        public string[] SFiles;
        public DataSet OutlookMailData, PFProps2Inherit;
        public Tools OTools;
        private ListBox lstFiles = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };

        public frmBulkDocumentHandling(ref Tools oTools) : base("Add Documents")
        {
            OTools = oTools;
            Size = new Size(600, 400);
            txtArgs.Dock = DockStyle.Top; txtArgs.Height = 80;
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var btnAdd = new Button { Text = "Add all" }; var btnMore = new Button { Text = "Files..." };
            btnAdd.Click += (s, e) => { string sErr = string.Empty; if (AddAll(ref sErr) < 0) MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); };
            btnMore.Click += (s, e) => { string[] a = DocumentTools.PickFiles(true, Text); if (a != null) lstFiles.Items.AddRange(a); };
            pnl.Controls.AddRange(new Control[] { btnAdd, btnMore });
            Controls.Add(lstFiles); lstFiles.BringToFront(); Controls.Add(pnl);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var lFiles = (SFiles ?? new string[0]).ToList();
            if (OutlookMailData != null)
                foreach (DataTable dt in OutlookMailData.Tables)
                    if (dt.Columns.Contains("FilePath")) lFiles.AddRange(dt.Rows.Cast<DataRow>().Select(dr => DocumentTools.Str(dr["FilePath"])).Where(File.Exists));
            lstFiles.Items.AddRange(lFiles.Where(s => !lstFiles.Items.Contains(s)).Cast<object>().ToArray());
        }

        /// <summary>Adds each listed file (folders are zipped first); the window closes when all were added.</summary>
        private int AddAll(ref string rsErr)
        {
            var oDoc = new DocumentTools(ref OTools);
            int iGeno = iExGenoKey > 0 ? iExGenoKey : IGenoKey, iRet = 1;
            foreach (string s in lstFiles.Items.Cast<string>().ToList())
            {
                try
                {
                    string sFile = s, sErr;
                    if (Directory.Exists(s)) { if (oDoc.ZipFolder(s, out sErr) != 1) throw new Exception(sErr); sFile = s.TrimEnd('\\', '/') + ".zip"; }
                    oDoc.NewDocument(sFile, iGeno, -1, null, null, FolderID, PFProps2Inherit);
                    lstFiles.Items.Remove(s);
                }
                catch (Exception ex) { iRet = -1; rsErr += s + ": " + ex.Message + Environment.NewLine; }
            }
            // The explorer that opened the window shows the new documents.
            UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.RefreshData);
            if (iRet == 1) { DialogResult = DialogResult.OK; Close(); }
            return iRet;
        }

        /// <summary>Shown as a dialog for a task's documents; 1 when the documents were added.</summary>
        public int ShowWindow(ref DataSet roDsTask, int iOrderID, string sOrderNo, int iTaskID, string sTaskName, ref string rsErr, ref bool rbFromDashboard)
        {
            SetArgs(iOrderID, sOrderNo, iTaskID, sTaskName);
            return ShowDialog() == DialogResult.OK ? 1 : 0;
        }
    }

    /// <summary>Base of the windows that act on a list of documents and report miOperationStatus (1 when any succeeded).</summary>
    public abstract class frmDocumentListJob : StandInForm
    {
        public int miOperationStatus;
        protected Tools oTools;
        protected List<int> lDocIDs;

        protected frmDocumentListJob(Tools oTools, string sTitle, List<int> lDocIDs) : base(sTitle, lDocIDs)
        {
            this.oTools = oTools; this.lDocIDs = lDocIDs ?? new List<int>();
            var btn = new Button { Text = sTitle, Dock = DockStyle.Bottom };
            btn.Click += (s, e) => Run();
            Controls.Add(btn);
        }

        /// <summary>The job for one document; 1 when done, 0 when the user skipped it.</summary>
        protected abstract int Do(DocumentTools oDoc, int iDocID, ref string rsErr);

        private void Run()
        {
            var oDoc = new DocumentTools(ref oTools);
            var lMsg = new List<string>();
            foreach (int iDocID in lDocIDs)
            {
                string sErr = string.Empty;
                int iRet;
                try { iRet = Do(oDoc, iDocID, ref sErr); } catch (Exception ex) { iRet = -1; sErr = ex.Message; }
                if (iRet == 1) miOperationStatus = 1;
                lMsg.Add(iDocID + ": " + (iRet == 1 ? "done" : iRet == 0 ? "skipped" : sErr));
            }
            txtArgs.Text = Text + Environment.NewLine + string.Join(Environment.NewLine, lMsg);
        }
    }

    public class frmMultipleCheckOut : frmDocumentListJob
    {
        public frmMultipleCheckOut(ref Tools oTools, ref List<int> lDocIDs) : base(oTools, "Check Out", lDocIDs) { }
        protected override int Do(DocumentTools oDoc, int iDocID, ref string rsErr)
        {
            DataSet oDs = null; int i = oDoc.Checkout(iDocID, ref oDs, out string s); rsErr = s;
            return i == 1 && oDoc.bCheckOutCancelled ? 0 : i;
        }
    }

    public class frmMultipleCheckIn : frmDocumentListJob
    {
        public frmMultipleCheckIn(ref Tools oTools, ref List<int> lDocIDs) : base(oTools, "Check In", lDocIDs) { }
        protected override int Do(DocumentTools oDoc, int iDocID, ref string rsErr) { return oDoc.CheckIn(oDoc.DocRow(iDocID), null, ref rsErr); }
    }

    public class frmMultipleReplace : frmDocumentListJob
    {
        public int CallingFromWorksspace, DocGenKey, FolderID, ObjectType, OrderID;
        public string OrderNo;
        public bool bGenoFromPFExist, bOrderFromPFExist;
        public DataSet InheritPrsnlFolder, PFProperties2Inherit;

        public frmMultipleReplace(ref Tools oTools) : base(oTools, "Replace", null) { }
        public frmMultipleReplace(ref Tools oTools, ref List<int> lDocIDs, ref DataSet oDs) : base(oTools, "Replace", lDocIDs) { }
        protected override int Do(DocumentTools oDoc, int iDocID, ref string rsErr)
        {
            int i = oDoc.Replace_Doc(iDocID, out DataSet oDs, out string s); rsErr = s;
            return i == 1 && oDoc.bReplaceCancelled ? 0 : i;
        }
    }

    /// <summary>Checks a document out with a comment; coDs holds the document afterwards.</summary>
    public class frmCheckOutComments : StandInForm
    {
        public int iAllowUserRevOverride, iIncrIntRev, iIncrUserRev;
        public DataSet coDs;
        private Tools oTools; private int iDocID;

        public frmCheckOutComments(ref Tools oTools, ref DataSet roDs, int iDocID) : base("Check Out", iDocID)
        {
            this.oTools = oTools; this.iDocID = iDocID; coDs = roDs;
            var btn = new Button { Text = "Check Out", Dock = DockStyle.Bottom };
            btn.Click += (s, e) => CheckoutFile_Main();
            Controls.Add(btn);
        }

        /// <summary>Prepares a check out without the window: rsLogFilePath is the work folder used.</summary>
        public void CheckOutComments_Load_Main(ref string rsLogFilePath) { rsLogFilePath = new DocumentTools(ref oTools).WorkFolder(iDocID); }

        public void CheckoutFile_Main()
        {
            var oDoc = new DocumentTools(ref oTools);
            DataSet oDs = null;
            string sErr;
            if (oDoc.Checkout(iDocID, ref oDs, out sErr) == 1) { if (!oDoc.bCheckOutCancelled) { coDs = oDs; DialogResult = DialogResult.OK; } }
            else if (sErr.Length > 0) MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>Checks a document in with a comment; oDtCheckinDetails lists what was checked in.</summary>
    public class frmCheckInComments : StandInForm
    {
        public DataSet oDsXrefsSet, NucleusDocDetails, coDs;
        public int OrderId;
        public bool bKeepCo_Status_ChkinCmmt, bReplaceCancelled;
        public string sCheckiFileTodelete = string.Empty;
        public DataTable oDtCheckinDetails = new DataTable("CHECKIN");
        private Tools oTools; private int iDocID;

        public frmCheckInComments(ref Tools oTools, ref DataSet roDs, int iDocID) : base("Check In", iDocID)
        {
            this.oTools = oTools; this.iDocID = iDocID; coDs = roDs;
            oDtCheckinDetails.Columns.Add("IDOC_ID", typeof(int)); oDtCheckinDetails.Columns.Add("FILE_PATH");
            var btn = new Button { Text = "Check In", Dock = DockStyle.Bottom };
            btn.Click += (s, e) => CheckinFileMain();
            Controls.Add(btn);
        }

        /// <summary>Finds the checked-out copy that will be checked in (the work folder's file).</summary>
        public void CheckinCommentLoad_Main()
        {
            var oDoc = new DocumentTools(ref oTools);
            DataRow dr = oDoc.DocRow(iDocID);
            if (dr != null) sCheckiFileTodelete = Path.Combine(oDoc.WorkFolder(iDocID), DocumentTools.Str(dr["ORIGINAL_F_NAME"]));
        }

        public void CheckinFileMain()
        {
            var oDoc = new DocumentTools(ref oTools);
            string sErr = string.Empty;
            DataRow dr = oDoc.DocRow(iDocID);
            if (dr == null) return;
            if (sCheckiFileTodelete.Length == 0) CheckinCommentLoad_Main();
            int iRet = oDoc.CheckIn(dr, File.Exists(sCheckiFileTodelete) ? sCheckiFileTodelete : null, ref sErr);
            bReplaceCancelled = iRet == 0;
            if (iRet == 1)
            {
                oDtCheckinDetails.Rows.Add(iDocID, sCheckiFileTodelete);
                DataSet oDs = null; oDoc.Get_DocumentDetails(iDocID, ref oDs, ref sErr); coDs = oDs;
                DialogResult = DialogResult.OK;
            }
            else if (sErr.Length > 0) MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>The document search: lists the documents and returns the user's pick in coDs.</summary>
    public class frmAdvancedSearch : Form
    {
        public int CallFromCorrespondence, MDI_ChildMode, iCalledForSerachAndSelect;
        public bool bIsMultiple;
        public DataSet coDs;
        private Tools oTools;

        public frmAdvancedSearch(ref Tools oTools) { this.oTools = oTools; Text = "Document Search"; }

        /// <summary>The pick list replaces the window: ShowDialog lists the documents and keeps the pick.</summary>
        public new DialogResult ShowDialog()
        {
            // Unlike Form.ShowDialog, this method shows no window of its own: it lists documents
            // through DocumentTools and sets DialogResult from that call's return value. Because
            // it is declared with new and is not an override, a call made through a Form variable
            // binds to WinForms' ShowDialog instead, which shows the empty form and leaves coDs
            // unset.
            DataSet oDs = null; string sErr = string.Empty;
            var oDoc = new DocumentTools(ref oTools);
            int iRet = CallFromCorrespondence == 1 ? oDoc.Get_Documents(Enumerators.Document.CorrespondenceDisplayMode.Search, ref oDs, ref sErr) : oDoc.Get_Documents(ref oDs, ref sErr, bIsMultiple);
            if (iRet == 1) coDs = oDs;
            else if (iRet < 0) MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return DialogResult = iRet == 1 ? DialogResult.OK : DialogResult.Cancel;
        }
    }

    /// <summary>How a dropped mail is added: 1 the mail only, 2 the mail with its attachments, 3 the attachments as separate documents, 4 both.</summary>
    public class frmPromptMailChoice : Form
    {
        public int iChoice = 2;

        public frmPromptMailChoice(ref Tools oTools, bool bAllowAttachments)
        {
            Text = "Add Mail"; Size = new Size(380, 220); StartPosition = FormStartPosition.CenterParent;
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            string[] aText = { "The mail only", "The mail with its attachments", "The attachments as separate documents", "The mail and its attachments as separate documents" };
            for (int i = 0; i < aText.Length; i++)
            {
                int iOption = i + 1;
                var rb = new RadioButton { Text = aText[i], AutoSize = true, Checked = iOption == iChoice, Enabled = bAllowAttachments || iOption <= 2 };
                rb.CheckedChanged += (s, e) => { if (rb.Checked) iChoice = iOption; };
                pnl.Controls.Add(rb);
            }
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(pnl); Controls.Add(btnOk);
            AcceptButton = btnOk;
        }
    }

    /// <summary>Picks the rendition to sign among GridData's rows.</summary>
    public class frmSelectSpecterForSignature : Form
    {
        public int IDOC_ID, SelectedSpecter = -1, SelectedSpecterFileID = -1;
        public string SelectedFilename = string.Empty;
        public bool IsOKclicked;
        public DataSet GridData;

        public frmSelectSpecterForSignature(ref Tools oTools) { Text = "Select Rendition"; }

        /// <summary>
        /// Like the document search above, this hides Form.ShowDialog rather than overriding it.
        /// Only a call on a frmSelectSpecterForSignature variable gets the rendition pick list and
        /// fills the Selected fields. A call through a Form variable runs WinForms' own ShowDialog
        /// and shows an empty window.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            DataTable dt = GridData != null && GridData.Tables.Count > 0 ? StandInForm.Pick(Text, GridData.Tables[0], false) : null;
            IsOKclicked = dt != null;
            if (IsOKclicked)
            {
                DataRow dr = dt.Rows[0];
                SelectedSpecter = dr.Table.Columns.Contains("LINK_OBJECT_ID") ? DocumentTools.Int(dr["LINK_OBJECT_ID"]) : IDOC_ID;
                SelectedSpecterFileID = dr.Table.Columns.Contains("FILE_ID") ? DocumentTools.Int(dr["FILE_ID"]) : -1;
                SelectedFilename = dr.Table.Columns.Contains("ORIGINAL_F_NAME") ? DocumentTools.Str(dr["ORIGINAL_F_NAME"]) : string.Empty;
            }
            return DialogResult = IsOKclicked ? DialogResult.OK : DialogResult.Cancel;
        }
    }

    /// <summary>The document's details window: shows the document's row.</summary>
    public class frmDocDetails : StandInForm
    {
        public int DocumentID, PersonalFolderID, iDocRevNo, iGroupToExpand, iProject_id, WS_CalledForTask, WS_CalledFromWorkspace, WS_IsCalledFromRoutedDocument;
        public bool WS_CalledFromExplorer, CallForWfDetals, CanUpdateStatus, bExpandGroup, showDocumentAttachments;
        public DataSet WS_WorkSpaceDetails;
        private Tools oTools;

        public frmDocDetails(ref Tools oTools) : base("Document Details") { this.oTools = oTools; }
        public frmDocDetails(ref Tools oTools, int iDocID, int iResult) : this(ref oTools) { DocumentID = iDocID; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataRow dr = new DocumentTools(ref oTools).DocRow(DocumentID);
            if (dr != null)
                txtArgs.Text += Environment.NewLine + string.Join(Environment.NewLine, dr.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ": " + DocumentTools.Str(dr[c])));
            SaveRecentItem(oTools, DocumentID, 1, dr == null ? "" : Path.GetExtension(DocumentTools.Str(dr["ORIGINAL_F_NAME"])).ToUpperInvariant(), "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = @p0");
        }

        /// <summary>Attaches comment files (association type iComment) to the document.</summary>
        public void AddComment(int iComment, int iDocID)
        {
            string sErr;
            if (new DocumentTools(ref oTools).AddAssociatedDocument(iDocID, iComment, null, out sErr) < 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>The size of the file in the vault, shown in the window's text.</summary>
        public long ShowFileSize(int iFileID)
        {
            DataTable dt = Db.Query(oTools, "SELECT ORIGINAL_F_NAME, VAULT_PATH FROM FILE_INDEX WHERE FILE_ID = @p0", iFileID);
            if (dt.Rows.Count == 0) return -1;
            var fi = new FileInfo(Path.Combine(Db.Srv(oTools).VaultFolder, DocumentTools.VaultName(iFileID, DocumentTools.Str(dt.Rows[0]["ORIGINAL_F_NAME"]), DocumentTools.Str(dt.Rows[0]["VAULT_PATH"]))));
            long lSize = fi.Exists ? fi.Length : -1;
            txtArgs.Text += Environment.NewLine + "File size: " + lSize + " bytes";
            return lSize;
        }
    }

    public class frmScanManager : StandInForm
    {
        public frmScanManager(ref Tools oTools) : base("Scan Manager") { }
        public frmScanManager(ref Tools oTools, int iObjID) : base("Scan Manager", iObjID) { }
    }

    public class frmPrintManager : StandInForm
    {
        public frmPrintManager(ref Tools oTools) : base("Print Manager") { }
        public frmPrintManager(ref Tools oTools, int iObjID) : base("Print Manager", iObjID) { }
    }

    public class frmSearchContainer : StandInForm
    {
        public frmSearchContainer(ref Tools oTools) : base("Search") { }
    }

    /// <summary>Attaches comment files (association type eType) that the user picks to each of the documents.</summary>
    public class frmMultipleAttachComments : StandInForm
    {
        public frmMultipleAttachComments(ref Tools oTools, ref List<int> lDocIDs, NucleusEnumerators.Document.AssociationType eType) : base("Attach Comments", lDocIDs, eType)
        {
            Tools oSession = oTools;
            var dt = new DataTable();
            dt.Columns.Add("IDOC_ID", typeof(int));
            foreach (int i in lDocIDs ?? new List<int>()) dt.Rows.Add(i);
            var btn = new Button { Text = "Attach files...", Dock = DockStyle.Bottom };
            btn.Click += (s, e) =>
            {
                string sErr;
                int iRet = new DocumentTools(ref oSession).BulkAttachAssociatedDoc(dt, "", 0, (int)eType, out sErr);
                if (iRet < 0) MessageBox.Show(sErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (iRet == 1) DialogResult = DialogResult.OK;
            };
            Controls.Add(btn);
        }
    }

    /// <summary>Opens each document's file for commenting.</summary>
    public class frmMultipleOpenforComenting : frmDocumentListJob
    {
        public frmMultipleOpenforComenting(ref Tools oTools, ref List<int> lDocIDs) : base(oTools, "Open for Commenting", lDocIDs) { }
        protected override int Do(DocumentTools oDoc, int iDocID, ref string rsErr) { return oDoc.View(iDocID, ref rsErr, -1, -1); }
    }

    /// <summary>Copies the documents' comment files into one folder the user picks.</summary>
    public class frmConsolidatedCommentCopyOutManager : frmDocumentListJob
    {
        private string sFolder;
        public frmConsolidatedCommentCopyOutManager(ref Tools oTools, ref List<int> lDocIDs) : base(oTools, "Copy Out Comments", lDocIDs) { }

        protected override int Do(DocumentTools oDoc, int iDocID, ref string rsErr)
        {
            if (sFolder == null)
                using (var dlg = new FolderBrowserDialog { Description = Text }) { if (dlg.ShowDialog() != DialogResult.OK) return 0; sFolder = dlg.SelectedPath; }
            DataTable dt = Db.Query(oTools, "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = @p0 AND ASSOCIATION_TYPE IN (@p1, @p2, @p3)", iDocID,
                (int)NucleusEnumerators.Document.AssociationType.COMMENT, (int)NucleusEnumerators.Document.AssociationType.CLIENTCOMMENT, (int)NucleusEnumerators.Document.AssociationType.SQUADCHECKCOMMENT);
            if (dt.Rows.Count == 0) { rsErr = "no comment files"; return 0; }
            foreach (DataRow dr in dt.Rows) oDoc.GetFileTo(DocumentTools.Int(dr["FILE_ID"]), sFolder + Path.DirectorySeparatorChar);
            return 1;
        }
    }

    public class frmConsolidatedComment : StandInForm
    {
        public int DocID, iDocRevNo;
        public frmConsolidatedComment(ref Tools oTools) : base("Consolidated Comment") { }
    }

    public class frmDocumentNumberGeneration : StandInForm
    {
        public bool bIsFromDefaultproperties;
        public frmDocumentNumberGeneration(ref Tools oTools, ref DataSet oDsNumOpt) : base("Document Number Generation", oDsNumOpt) { }
        public frmDocumentNumberGeneration(ref Tools oTools, ref DataSet oDsNumOpt, bool bDefault) : base("Document Number Generation", oDsNumOpt, bDefault) { }
    }

    /// <summary>The workflow assignment window: the stand-in assigns none (iAssignSuccess 0).</summary>
    public class frmAssignWF : StandInForm
    {
        public int AreaCodeForDoc, iAreaCodeId, iAssignSuccess, iDefMail, iOrderID, iSystemId, iWorkFlowTeamID = -1;
        public bool BypassOnStartWorkFlow, ShowBypassOption, ShowWorkflowsWithExternalStages, bCallforSingleAdd, bIsMultipleAssign, bSelectedTab;
        public string sAppType, sObjectType, sTeamName;
        public DataSet oDsConfigMail, oDsGuidedUsers, oDsUnGuidedUsers;
        public DataTable oDtToBeReplyUser;

        public frmAssignWF(int iOrderID, int iGenoKey, ref Tools oTools) : base("Assign Workflow", iOrderID, iGenoKey) { this.iOrderID = iOrderID; }
        public frmAssignWF(ref DataTable dtObjects, ref Tools oTools) : base("Assign Workflow", dtObjects) { }
    }

    public class frmBulkDocumentUpdate : StandInForm
    {
        public List<int> DocIDList;
        public frmBulkDocumentUpdate(ref Tools oTools) : base("Bulk Document Update") { }
    }

    public class frmBulkAttachSpector : StandInForm
    {
        public frmBulkAttachSpector(bool bFlag, ref Tools oTools, int iObjectID, int iAttachMode, DataTable dtObjects) : base("Attach Renditions", iObjectID, iAttachMode, dtObjects) { }
    }

    public class frmProcessing : Form
    {
        public frmProcessing()
        {
            Text = "Processing"; Size = new Size(300, 90); StartPosition = FormStartPosition.CenterScreen; FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Controls.Add(new Label { Text = "Processing, please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }

    public class frmConfigureAutoCADXrefs : StandInForm
    {
        public Enumerators.XrefGenelogyOrgin EnumXrefType;
        public frmConfigureAutoCADXrefs(ref Tools oTools) : base("Configure AutoCAD Xrefs") { }
    }

    public class frmAssoVersionHistory : StandInForm
    {
        public frmAssoVersionHistory(int iDocIDAsso, ref Tools oTools) : base("Version History", iDocIDAsso) { }
    }

    public class frmAddAssoicated : StandInForm
    {
        public frmAddAssoicated(int iLinkObjID, int iAssoDocID, string sLCSRevNo, string sUserRevNo, int iAssoVerNo, bool bFlag, ref Tools oTools)
            : base("Associated Document", iLinkObjID, iAssoDocID, sLCSRevNo, sUserRevNo, iAssoVerNo) { }
    }

    /// <summary>
    /// Localises a window as the session's CWEIManager does (Localization.XML's texts and visibility for the window's
    /// controls). The session is the window's own (its Shared.Tools field), else the one a module last used; -1 without one.
    /// </summary>
    public class CGuiApi
    {
        public int CustomiseUI(string sAssembly, ref Form roForm, ref string rsSuffix)
        {
            if (roForm == null) return -1;
            var fi = roForm.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .FirstOrDefault(f => f.FieldType == typeof(Tools));
            Tools oTools = (fi == null ? null : fi.GetValue(roForm) as Tools) ?? Db.Last;
            if (oTools == null) return -1;
            object oForm = roForm;
            return new CWEIManager(ref oTools).Initialise(sAssembly, roForm.Name, ref oForm, ref rsSuffix);
        }
    }

    /// <summary>A list view (the explorer's object list).</summary>
    public class ListViewEx : ListView { }
}
