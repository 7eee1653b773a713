/*
 * Drives the program's explorer and its folder, rule and add-document windows through reflection,
 * using one logged-in session per test, and checks results by querying that session's server. A
 * handler that opens a modal window would block, so a UI timer answers every open modal on each
 * tick. It tries fnModal first, then a folder picker (sPickFolder), then any box with a text field
 * (sInput) or an OK or Yes button. Each answer is logged as "title: text" in lstModals. A typical
 * test calls NewTools, seeds rows, adds documents, opens Explorer, picks a row with Select and
 * invokes a handler with Call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ServerCore;
using Shared;
using WelleRa;
using Xunit;
using Xunit.Abstractions;

namespace WrenchENT.Tests
{
    /// <summary>Document lifecycle, personal folders, folder rules and inherited properties, on a fresh server.</summary>
    public class DocumentJobTests : IDisposable
    {
        /// <summary>
        /// The log of every modal the timer answered, one "title: text" entry each. Tests assert on
        /// its last entry, or on the entries after a saved count, and Dispose writes the whole log
        /// to the test output.
        /// </summary>
        readonly List<string> lstModals = new List<string>();
        /// <summary>
        /// A Windows Forms timer fires through the message loop, so it keeps ticking while a
        /// handler's ShowDialog runs its own loop. That is what lets a blocking dialog be answered
        /// from inside the very call that opened it.
        /// </summary>
        readonly Timer tmrModal = new Timer { Interval = 40 };
        /// <summary>
        /// Unique per instance, because the GUID is written without hyphens. It becomes
        /// LocalUserAppDataPath, so the check-out copies, the source files of NewDocument and
        /// ErrorLog.txt all land here, and Dispose removes it.
        /// </summary>
        readonly string sAppDir = Path.Combine(Path.GetTempPath(), "wrench-docs-" + Guid.NewGuid().ToString("N"));
        readonly ITestOutputHelper oOut;
        /// <summary>The button a message box is answered with (OK or Yes when it has one), else it is closed.</summary>
        static readonly string[] aAnswer = { "OK", "Yes" };
        /// <summary>The folder a folder dialog is answered with.</summary>
        string sPickFolder;
        /// <summary>A test's own answer to a modal window (true when it handled it).</summary>
        Func<Form, bool> fnModal;
        /// <summary>The text an input box is answered with.</summary>
        string sInput;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own timer, folder,
        /// answers and modal log.
        /// </summary>
        public DocumentJobTests(ITestOutputHelper o)
        {
            oOut = o;
            tmrModal.Tick += (s, e) =>
            {
                // The modal forms are copied to a list first, because answering one closes it and
                // changes Application.OpenForms during the loop. Modeless windows, such as a shown
                // explorer, are never touched.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (fnModal != null && fnModal(f)) continue;   // (it acts through BeginInvoke, so that this tick returns)
                    // A folder picker is recognised by its form's private owner field holding the
                    // FolderBrowserDialog. A form type without that field yields null here and
                    // goes on to the generic path.
                    object oDlg = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                    if (oDlg is FolderBrowserDialog && sPickFolder != null)
                    {
                        lstModals.Add("folder: " + sPickFolder);
                        // Setting the private selectedPath means the dialog's SelectedPath reports
                        // the test's folder once DialogResult is OK.
                        typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oDlg, sPickFolder);
                        f.DialogResult = DialogResult.OK;
                        continue;
                    }
                    // The first text box is filled only when a test has set sInput, which is how
                    // the folder-name and rename prompts get their names.
                    TextBox txt = f.Controls.OfType<TextBox>().FirstOrDefault();
                    if (txt != null && sInput != null) txt.Text = sInput;
                    // A message box keeps its text in the private msgbox_text field. Any other
                    // form is logged with the texts of all its controls, nested ones included, so
                    // an assertion such as EndsWith("The item no longer exists.") can read it.
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lstModals.Add(f.Text + ": " + (fi != null ? fi.GetValue(f) : Shown(f)));
                    // Ampersands are removed so a mnemonic such as "&Yes" still matches. The first
                    // match is taken in Buttons order, a control's own buttons before its
                    // children's. With no OK or Yes button, the form is cancelled and closed
                    // instead.
                    Button b = Buttons(f).FirstOrDefault(x => aAnswer.Contains(x.Text.Replace("&", "")));
                    if (b != null) b.PerformClick(); else { f.DialogResult = DialogResult.Cancel; f.Close(); }
                }
            };
            tmrModal.Start();
            Directory.CreateDirectory(sAppDir);
        }

        /// <summary>
        /// The timer stops first so no tick touches a form while it is being disposed. All open
        /// forms are disposed, including the explorers tests leave shown, before the logs are
        /// written. A failed delete, for example a file still held open, is ignored.
        /// </summary>
        public void Dispose()
        {
            tmrModal.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            oOut.WriteLine("modals: " + string.Join(" || ", lstModals));
            string sLog = Path.Combine(sAppDir, "ErrorLog.txt");
            if (File.Exists(sLog)) oOut.WriteLine(File.ReadAllText(sLog));
            try { Directory.Delete(sAppDir, true); } catch { }
        }

        /// <summary>
        /// Collects buttons at any depth: a control's direct buttons come first, then each child's,
        /// recursively.
        /// </summary>
        static IEnumerable<Button> Buttons(Control c) { return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Buttons)); }
        /// <summary>
        /// Joins the text of a control and of all its descendants, depth first, with spaces between
        /// them.
        /// </summary>
        static string Shown(Control c) { return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Shown)); }

        /// <summary>
        /// Finds the first instance method, public or not, with this name and this number of
        /// parameters. Overloads with the same count are not told apart, and a missing method
        /// throws InvalidOperationException from First. Example: Call(frm, "tsmCheckOut_Click",
        /// null, EventArgs.Empty) runs the two-parameter click handler with a null sender, while
        /// Call(frm, "setContextMenu") matches a method with no parameters. Exceptions in the
        /// target arrive wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string sMethod, params object[] aArgs)
        {
            return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == sMethod && m.GetParameters().Length == aArgs.Length).Invoke(o, aArgs);
        }

        /// <summary>
        /// Only looks at the runtime type's own declaration, so a private field declared in a base
        /// class is not found. GetField then returns null and GetValue throws
        /// NullReferenceException.
        /// </summary>
        static T Get<T>(object o, string sField)
        {
            return (T)o.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// The services must be assigned before Login, because Login is called through oIShowObj.
        /// Login must return 1, and the token it hands back becomes oTools.sToken for later calls.
        /// </summary>
        Tools NewTools()
        {
            Tools oTools = new Tools { ServerURL = TestServer.NewUrl(), LoginName = "admin", UserName = "admin", ApplicationName = "Wrench Enterprise" };
            oTools.ApplicationPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);   // DefaultView/ is beside the program
            oTools.LocalUserAppDataPath = sAppDir;
            oTools.oIShowObj = (IShowObjects)Internal("WelleRa.cInterfaceImpl", oTools);
            oTools.oICorrObj = (ICorrespondence)Internal("WelleRa.cCorrInterImpl", oTools);
            string sToken = "", sLoginId = "", sLang = "", sErr = "";   // a live session, as the login gives it
            int iFlag = -1;
            Assert.Equal(1, oTools.oIShowObj.Login(1, "admin", "admin", "ws", "host", ref sToken, ref sLoginId, ref iFlag, ref sLang, ref sErr));
            oTools.sToken = sToken;
            return oTools;
        }

        /// <summary>The program's internal services as frmMain makes them (new X(ref oTools)).</summary>
        static object Internal(string sType, Tools oTools)
        {
            // Takes the first constructor with one parameter and passes the Tools object
            // positionally; a ref parameter accepts it through reflection in the same way.
            return typeof(frmWrenchExplorer).Assembly.GetType(sType).GetConstructors(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(c => c.GetParameters().Length == 1).Invoke(new object[] { oTools });
        }

        static AppServer Srv(Tools oTools) { return AppServer.Connect(oTools.ServerURL); }

        /// <summary>
        /// Flattens the query result into one string. As the expected values show, columns are
        /// joined by ";" and rows by "|", with null as empty. For example, ";;;0;2" below means
        /// COUT_BY, COUT_ON and COUT_PATH are null, DOC_STATUS is 0 and VERSION_NO is 2.
        /// </summary>
        static string Rows(Tools oTools, string sSql, params object[] a) { return TestServer.Rows(Srv(oTools).Query(sSql, a)); }

        /// <summary>A personal folder of the user (document type unless given).</summary>
        static void Folder(Tools oTools, int iId, string sName, int iParent = 0, int iType = 0)
        {
            // The row is always owned by 'admin', the user NewTools logs in. FOLDER_STRING is set
            // to the bare name, the path form of a root folder, and a parent of 0 makes a root.
            // Callers choose the ids, so these must not clash within a test.
            Srv(oTools).Execute("INSERT INTO EXPLORER_FOLDER (FOLDER_ID, PARENT_FOLDER_ID, FOLDER_NAME, LOGIN_NAME, FOLDER_STRING, FOLDER_TYPE, FOLDER_SUB_TYPE, IS_PUBLISHED_FOLDER, DISPLAY_COUNT, MANUALY_ADDED_ONLY) " +
                "VALUES (@p0, @p1, @p2, 'admin', @p2, @p3, 0, 0, 0, 0)", iId, iParent, sName, iType);
        }

        /// <summary>A document with a file in the vault (through the Document module's add), its id.</summary>
        int NewDocument(Tools oTools, string sNo, string sText, int iFolder = -1, DataSet oDsInherit = null, int iGenoKey = -1)
        {
            // The source file is named after the document number. The id is then looked up by
            // DOC_NO, so document numbers must be unique within a test.
            string sFile = Path.Combine(sAppDir, sNo + ".txt");
            File.WriteAllText(sFile, sText);
            var frm = new Document.frmAddDocument(ref oTools) { FolderID = iFolder, FilePath = sFile, DocumentNo = sNo, PFProperties2Inherit = oDsInherit, iGENOKEY_ADD = iGenoKey };
            // Show raises the form's Load event before AddDocument runs on the filled-in
            // properties. The form is disposed once the row exists.
            frm.Show();
            Call(frm, "AddDocument");
            frm.Dispose();
            return Convert.ToInt32(Srv(oTools).Scalar("SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = @p0", sNo));
        }

        /// <summary>The explorer as frmMain makes it for the logged-in user, shown, with the node of the key focused and its grid filled.</summary>
        frmWrenchExplorer Explorer(Tools oTools, int iGenoKey)
        {
            // The mode number is passed straight to the constructor (see the existing note).
            frmWrenchExplorer frm = new frmWrenchExplorer(ref oTools, 2);   // the full load at once (0 waits for the first activation)
            frm.Show();
            // Lets the messages queued by the show and the load run before the checkbox and the
            // focus change.
            Application.DoEvents();
            Get<CheckBox>(frm, "chkAlwaysContent").Checked = true;   // "always show content": a level's node lists its objects
            Focus(frm, iGenoKey);
            return frm;
        }

        /// <summary>Focuses (and selects) the tree node of the key, as a click does, and waits for its list.</summary>
        static void Focus(frmWrenchExplorer frm, int iGenoKey)
        {
            // Folder nodes are also found through the GENO_KEY field: tests pass folder ids such
            // as 5 or iFolder here, just as they pass level keys such as 2.
            var tl = Get<DevExpress.XtraTreeList.TreeList>(frm, "xtlExplorer");
            var n = tl.FindNodeByFieldValue("GENO_KEY", iGenoKey);
            Assert.NotNull(n);
            tl.Selection.Clear();
            n.Selected = true;
            tl.FocusedNode = n;
            // Pumps messages for up to 3 seconds until the grid has rows. A level that is rightly
            // empty just uses the whole wait and returns without failing, as it does after the
            // removal further down.
            for (DateTime dtEnd = DateTime.Now.AddSeconds(3); Grid(frm).RowCount == 0 && DateTime.Now < dtEnd; ) Application.DoEvents();
        }

        static DevExpress.XtraGrid.Views.Grid.GridView Grid(frmWrenchExplorer frm)
        {
            return (DevExpress.XtraGrid.Views.Grid.GridView)Get<DevExpress.XtraGrid.GridControl>(frm, "gcObjets").DefaultView;
        }

        /// <summary>Selects the grid row of the document (alone).</summary>
        static void Select(frmWrenchExplorer frm, int iDocId)
        {
            // Both focuses and selects the row, so a handler that reads the focused row and one
            // that reads the selection see the same document. ITEM_ID is compared as a string, so
            // a numeric or a text column matches either way.
            var gv = Grid(frm);
            gv.ClearSelection();
            for (int i = 0; i < gv.RowCount; i++)
                if (Convert.ToString(gv.GetDataRow(i)["ITEM_ID"]) == iDocId.ToString()) { gv.FocusedRowHandle = i; gv.SelectRow(i); return; }
            throw new Exception("The grid has no row of document " + iDocId);
        }

        // ---- Document lifecycle ----------------------------------------------------------------------------------------

        [Fact]
        public void Check_out_then_check_in_from_the_explorer_makes_the_edited_work_copy_the_next_version_then_release()
        {
            Tools oTools = NewTools();
            // Genealogy key 2 is the level the explorer opens on below. A folder of -1 puts the
            // document in no personal folder.
            int iDoc = NewDocument(oTools, "L-1", "first", -1, null, 2);
            frmWrenchExplorer frm = Explorer(oTools, 2);
            Select(frm, iDoc);
            // Before check-out there is no work copy, and the handler reports the item as missing.
            Call(frm, "tsmOpenCheckoutFile_Click", null, EventArgs.Empty);   // not checked out yet
            Assert.EndsWith("The item no longer exists.", lstModals.Last());
            Call(frm, "tsmCheckOut_Click", null, EventArgs.Empty);
            // Remembers the log size so the next assertion only looks at messages raised by this
            // open.
            int iBoxes = lstModals.Count;
            Call(frm, "tsmOpenCheckoutFile_Click", null, EventArgs.Empty);   // the work copy goes to the desktop's opener (none on a bare Xvfb: its error is shown)
            Assert.DoesNotContain(lstModals.Skip(iBoxes), m => m.EndsWith("The item no longer exists."));
            string sWork = Path.Combine(sAppDir, "CheckOut", iDoc.ToString(), "L-1.txt");
            // Expected after check-out: holder ADMIN, status 0, version still 1, a check-out time
            // present (1) and the work folder as the path.
            Assert.Equal("ADMIN;0;1;1;" + Path.GetDirectoryName(sWork), Rows(oTools, "SELECT UPPER(FI.COUT_BY), DI.DOC_STATUS, DI.VERSION_NO, FI.COUT_ON IS NOT NULL, FI.COUT_PATH FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE IDOC_ID = @p0", iDoc));
            Select(frm, iDoc);   // the default view shows the check out's date
            Assert.True(Grid(frm).Columns["COUT_ON"].Visible && Grid(frm).GetFocusedRowCellValue("COUT_ON") is DateTime);
            Assert.Equal("first", File.ReadAllText(sWork));
            File.WriteAllText(sWork, "second");
            Call(frm, "tsmRelease_Click", null, EventArgs.Empty);   // refused while checked out
            // Status is still 0, so the release was refused.
            Assert.Equal("0", Rows(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc));

            Select(frm, iDoc);
            Call(frm, "tsmCheckIn_Click", null, EventArgs.Empty);
            // Check-in clears all three check-out columns and raises the version from 1 to 2.
            Assert.Equal(";;;0;2", Rows(oTools, "SELECT FI.COUT_BY, FI.COUT_ON, FI.COUT_PATH, DI.DOC_STATUS, DI.VERSION_NO FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE IDOC_ID = @p0", iDoc));
            string sOut = Path.Combine(sAppDir, "out.txt");
            // Fetches the vault copy to prove the edited work copy, not the first text, was
            // stored.
            Srv(oTools).GetFile(Convert.ToString(Srv(oTools).Scalar("SELECT VAULT_PATH FROM FILE_INDEX FI JOIN DOC_INFO DI ON FI.FILE_ID = DI.FILE_ID WHERE IDOC_ID = @p0", iDoc)), sOut);
            Assert.Equal("second", File.ReadAllText(sOut));
            Select(frm, iDoc);   // checked in, it opens for commenting
            Call(frm, "tsmOpenforCommenting_Click", null, EventArgs.Empty);
            Assert.StartsWith("Open for Commenting: ", lstModals.Last());
            Select(frm, iDoc);
            Call(frm, "tsmRelease_Click", null, EventArgs.Empty);
            // After release the status is 3 and the releaser is recorded.
            Assert.Equal("3;ADMIN", Rows(oTools, "SELECT DOC_STATUS, UPPER(RELEASED_BY) FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc));
        }

        [Fact]
        public void Remove_from_the_explorer_deletes_the_selected_document_only()
        {
            Tools oTools = NewTools();
            // Both documents go to level 2, so the grid holds two rows and the remove must pick
            // only the selected one.
            int iDoc1 = NewDocument(oTools, "R-1", "1", -1, null, 2), iDoc2 = NewDocument(oTools, "R-2", "2", -1, null, 2);
            frmWrenchExplorer frm = Explorer(oTools, 2);
            Srv(oTools).Execute("INSERT INTO USER_MSTR (USER_ID, LOGIN_NAME, USER_NAME) VALUES (2, 'bob', 'Bob')");
            // Sets ORDER_ID 1 on every document, so both now belong to a project bob has no role
            // in.
            Srv(oTools).Execute("UPDATE DOC_INFO SET ORDER_ID = 1");   // a project that bob is no resource of
            oTools.LoginName = "bob";
            Select(frm, iDoc1);
            Call(frm, "tsmRemove_Click", null, EventArgs.Empty);
            // Both rows remain, so the removal as bob was refused.
            Assert.Equal("2", Rows(oTools, "SELECT COUNT(*) FROM DOC_INFO"));   // refused
            oTools.LoginName = "admin";
            Select(frm, iDoc1);
            // The timer answers the confirmation through the Yes entry of aAnswer.
            Call(frm, "tsmRemove_Click", null, EventArgs.Empty);   // its confirmation answered Yes
            Assert.Equal("R-2", Rows(oTools, "SELECT DOC_NO FROM DOC_INFO"));
            Assert.Equal(iDoc2.ToString(), string.Join(",", Enumerable.Range(0, Grid(frm).RowCount).Select(i => Grid(frm).GetDataRow(i)["ITEM_ID"])));   // the list shows it gone
            Assert.True(Grid(frm).GetDataRow(0).Table.Columns.Contains("FILE_COMPOSITION"));   // with the columns the document menu reads
        }

        [Fact]
        public void Cut_in_one_level_and_paste_in_another_moves_the_document()
        {
            Tools oTools = NewTools();
            int iDoc = NewDocument(oTools, "M-1", "m", -1, null, 2);
            frmWrenchExplorer frm = Explorer(oTools, 2);
            Select(frm, iDoc);
            Call(frm, "tsmCutDocument_Click", null, EventArgs.Empty);
            // Key 4 is a different level; the paste acts on the node that has focus.
            Focus(frm, 4);
            Call(frm, "tsmPasteDocument_Click", null, EventArgs.Empty);
            Assert.Equal("4", Rows(oTools, "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc));
            // One row in total shows the document was moved rather than copied.
            Assert.Equal("1", Rows(oTools, "SELECT COUNT(*) FROM DOC_INFO"));
        }

        [Fact]
        public void Copy_out_from_the_explorer_copies_the_selected_documents_files_into_the_folder_picked()
        {
            Tools oTools = NewTools();
            int iDoc1 = NewDocument(oTools, "C-1", "one", -1, null, 2), iDoc2 = NewDocument(oTools, "C-2", "two", -1, null, 2);
            frmWrenchExplorer frm = Explorer(oTools, 2);
            sPickFolder = Path.Combine(sAppDir, "picked");
            Directory.CreateDirectory(sPickFolder);
            // Selects every row, meaning both documents.
            for (int i = 0; i < Grid(frm).RowCount; i++) Grid(frm).SelectRow(i);
            // The first run proves a cancelled pick ends quietly: the picker is cancelled here
            // rather than given sPickFolder.
            fnModal = f =>   // Cancel in the folder picker
            {
                if (!(f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) is FolderBrowserDialog)) return false;
                f.DialogResult = DialogResult.Cancel;
                return true;
            };
            Call(frm, "tsmCopyOut_Click", null, EventArgs.Empty);
            Assert.Empty(lstModals);   // a cancelled folder pick shows no message
            // Returning true for the download manager leaves it open and unanswered while its
            // copies run.
            fnModal = f => f is frmDownloadManager;   // the download manager copies the files (and stays open)
            int iDone = 0;   // its reports of finished copies (each refreshes the explorer)
            // The reports can come from another thread, so they are counted with Interlocked.
            UIOperations.EH_ExplorerViewOperations fnDone = e => System.Threading.Interlocked.Increment(ref iDone);
            UIOperations.EO_ExplorerViewOperations += fnDone;
            Call(frm, "tsmCopyOut_Click", null, EventArgs.Empty);
            for (DateTime dtEnd = DateTime.Now.AddSeconds(10); iDone < 2 && DateTime.Now < dtEnd; ) System.Threading.Thread.Sleep(50);   // (no DoEvents: Mono's X11 queues are not safe with two UI threads busy)
            UIOperations.EO_ExplorerViewOperations -= fnDone;
            // One report for each of the two documents.
            Assert.Equal(2, iDone);
            frmWrenchExplorer.ofrmDownloadManager.CloseDownloadWIndow();
            Application.DoEvents();   // the explorer's refreshes
            // Files are sorted by path and shown as name=content, so each document's own file must
            // arrive with its own text.
            Assert.Equal("C-1.txt=one,C-2.txt=two", string.Join(",", Directory.GetFiles(sPickFolder).OrderBy(x => x).Select(x => Path.GetFileName(x) + "=" + File.ReadAllText(x))));
        }

        // ---- Personal folders ------------------------------------------------------------------------------------------

        [Fact]
        public void Personal_folder_made_renamed_filled_emptied_and_deleted_from_the_explorer()
        {
            Tools oTools = NewTools();
            int iDoc = NewDocument(oTools, "P-1", "p", -1, null, 2);
            frmWrenchExplorer frm = Explorer(oTools, 3);   // Smart Folders
            Call(frm, "setContextMenu");   // a right click on the root offers the personal-folder menu (Add Folder)
            Assert.Same(Get<ContextMenuStrip>(frm, "cmnuPersonalFolder"), Get<DevExpress.XtraTreeList.TreeList>(frm, "xtlExplorer").ContextMenuStrip);
            sInput = "Mine";
            // The timer types sInput into the name prompt and clicks OK.
            Call(frm, "tsmSingleFolder_Click", null, EventArgs.Empty);
            // The new folder is found by its name, its owner and its root parent.
            int iFolder = Convert.ToInt32(Srv(oTools).Scalar("SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE FOLDER_NAME = 'Mine' AND LOGIN_NAME = 'admin' AND PARENT_FOLDER_ID = 0"));
            Focus(frm, iFolder);
            sInput = "Ours";
            Call(frm, "tsmRenameFolder_Click", null, EventArgs.Empty);
            Assert.Equal("Ours", Rows(oTools, "SELECT FOLDER_NAME FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iFolder));

            Focus(frm, 2);
            Select(frm, iDoc);
            Call(frm, "tsmISendToPFolder_Click", null, EventArgs.Empty);   // the folder list's only folder is picked
            // The sent document is now linked to the folder with object type 0.
            Assert.Equal(iDoc + ";0", Rows(oTools, "SELECT OBJECT_ID, OBJECT_TYPE FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0", iFolder));
            // An inherit rule is inserted directly, so the pasted copy can be checked for it as
            // well.
            Srv(oTools).Execute("INSERT INTO PRSNL_FLDR_INHERIT_RULE (FOLDER_ID, FIELD_NAME, DEFAULT_VALUE) VALUES (@p0, 'DOC_TITLE', 'T')", iFolder);
            Focus(frm, iFolder);
            Call(frm, "tsmCopyPF_Click", null, EventArgs.Empty);
            Focus(frm, 3);
            Call(frm, "tsmPastePF_Click", null, EventArgs.Empty);   // the copy beside it keeps its document and inherited value
            // The pasted copy is named "Ours - Copy" and carries both the document link and the
            // DOC_TITLE rule.
            Assert.Equal(iDoc + ";DOC_TITLE", Rows(oTools, "SELECT O.OBJECT_ID, R.FIELD_NAME FROM EXPLORER_FOLDER F INNER JOIN EXPLORER_FOLDER_OBJECTS O ON O.FOLDER_ID = F.FOLDER_ID"
                + " INNER JOIN PRSNL_FLDR_INHERIT_RULE R ON R.FOLDER_ID = F.FOLDER_ID WHERE F.FOLDER_NAME = 'Ours - Copy'"));
            Focus(frm, iFolder);
            Select(frm, iDoc);
            // The opening handler decides which document menu items are available, so it runs
            // before checking that the remove item is offered.
            Call(frm, "cmnuProjs_Opening", null, new System.ComponentModel.CancelEventArgs());   // the document's menu in a folder offers Remove From Smart Folder
            Assert.True(Get<ToolStripMenuItem>(frm, "tsmRemoveFromPersonalFolder").Available);
            Call(frm, "RemovePFObject", null, EventArgs.Empty);
            Assert.Equal("", Rows(oTools, "SELECT OBJECT_ID FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0", iFolder));
            // The folder's list has been refilled without the document (Focus waits only when
            // filling a fresh node).
            Assert.Equal(0, Grid(frm).RowCount);   // the folder's list shows it gone

            // The focus is still on iFolder, so this deletes that folder.
            Call(frm, "tsmDeleteFolder_Click", null, EventArgs.Empty);
            Assert.Equal("", Rows(oTools, "SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iFolder));

            // "Ours - Copy" is a root folder left by the paste above, so a root "Mine" may not
            // take its name.
            Focus(frm, 3);   // a root folder can't take its sibling's name ("Ours - Copy")
            sInput = "Mine";
            Call(frm, "tsmSingleFolder_Click", null, EventArgs.Empty);
            int iMine = Convert.ToInt32(Srv(oTools).Scalar("SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE FOLDER_NAME = 'Mine'"));
            sInput = "Ours - Copy";
            // The rename and the next new folder act on the focused node. The expected rows show
            // the explorer focuses each folder it makes, first the new root "Mine", then "Sub".
            Call(frm, "tsmRenameFolder_Click", null, EventArgs.Empty);
            Assert.EndsWith("A folder with this name already exists here.", lstModals.Last());
            sInput = "Sub";   // a sub-folder made in it can take its name
            Call(frm, "tsmSingleFolder_Click", null, EventArgs.Empty);
            sInput = "Mine";
            Call(frm, "tsmRenameFolder_Click", null, EventArgs.Empty);
            // Sorted by name and then id: the root "Mine", the renamed sub-folder "Mine" under
            // iMine, and the root "Ours - Copy".
            Assert.Equal("Mine;0|Mine;" + iMine + "|Ours - Copy;0", Rows(oTools, "SELECT FOLDER_NAME, PARENT_FOLDER_ID FROM EXPLORER_FOLDER ORDER BY FOLDER_NAME, FOLDER_ID"));
            // bob's "Mine", published to the user, carries the address of the user's "Mine": its rename ends (the refresh focuses bob's)
            Srv(oTools).Execute("INSERT INTO EXPLORER_FOLDER (FOLDER_ID, PARENT_FOLDER_ID, FOLDER_NAME, LOGIN_NAME) VALUES (900, 0, 'Mine', 'bob')");
            Srv(oTools).Execute("INSERT INTO PUBLISH_FOLDER_USER (FOLDER_ID, LOGIN_NAME) VALUES (900, 'admin')");
            Call(frm, "RefreshExplorerTree");
            Focus(frm, iMine);
            sInput = "Yours";
            Call(frm, "tsmRenameFolder_Click", null, EventArgs.Empty);
            Assert.Equal("Yours", Rows(oTools, "SELECT FOLDER_NAME FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0", iMine));
            // bob's sub-folder, published to the user with manage rights, renamed by the user keeps its parent's address
            Srv(oTools).Execute("INSERT INTO EXPLORER_FOLDER (FOLDER_ID, PARENT_FOLDER_ID, FOLDER_NAME, LOGIN_NAME, FOLDER_STRING) VALUES (910, 0, 'Top', 'bob', 'Top'), (911, 910, 'Sub', 'bob', 'Top --> Sub')");
            Srv(oTools).Execute("INSERT INTO PUBLISH_FOLDER_USER (FOLDER_ID, LOGIN_NAME, CAN_MANAGE) VALUES (910, 'admin', 1), (911, 'admin', 1)");
            Call(frm, "RefreshExplorerTree");
            Focus(frm, 911);
            sInput = "Renamed";
            Call(frm, "tsmRenameFolder_Click", null, EventArgs.Empty);
            // Only the last part of the " --> " path changes; the parent's "Top" part is kept.
            Assert.Equal("Top --> Renamed", Rows(oTools, "SELECT FOLDER_STRING FROM EXPLORER_FOLDER WHERE FOLDER_ID = 911"));
        }

        [Fact]
        public void Hidden_personal_folder_leaves_the_tree_until_it_is_unhidden()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "Hidden one");
            // Folder 6 is a child of folder 5, so hiding 5 must take 6 with it.
            Folder(oTools, 6, "Below it", 5);
            frmWrenchExplorer frm = Explorer(oTools, 5);
            var tl = Get<DevExpress.XtraTreeList.TreeList>(frm, "xtlExplorer");
            Call(frm, "tsmHidePF_Click", null, EventArgs.Empty);
            // Two hidden rows: 5 with parent 0 and flag 1 as the folder hidden, and 6 with parent
            // 5 and flag 0 as a folder hidden with it.
            Assert.Equal("5;0;1|6;5;0", Rows(oTools, "SELECT WS_FOLDER_ID, WS_PARENT_FOLDER_ID, IS_PARENT_FOLDER FROM WS_HIDDEN_DETAILS WHERE LOGIN_NAME = 'admin' ORDER BY WS_FOLDER_ID"));
            Assert.Null(tl.FindNodeByFieldValue("GENO_KEY", 6));   // the sub-folder goes with it

            fnModal = f =>   // frmUnhidePF: the user ticks the folder and clicks OK
            {
                if (!(f is frmUnhidePF)) return false;
                // The timer ticks every 40 ms while the window stays open. The Tag marks it as
                // answered so only one OK is queued, and returning true keeps the generic path
                // from cancelling it.
                if (f.Tag != null) return true;
                f.Tag = "answered";
                foreach (DataRow dr in ((frmUnhidePF)f).oDtHiddenModule.Rows) dr["IS_CHKD"] = 1;
                f.BeginInvoke(new Action(() => Call(f, "btnOK_Click", null, EventArgs.Empty)));
                return true;
            };
            Call(frm, "tsmUnhidePF_Click", null, EventArgs.Empty);
            // Every hidden row is gone, and the child is back under folder 5 in the tree.
            Assert.Equal("", Rows(oTools, "SELECT WS_FOLDER_ID FROM WS_HIDDEN_DETAILS"));
            Assert.Equal(5, Convert.ToInt32(tl.FindNodeByFieldValue("GENO_KEY", 6).ParentNode.GetValue("GENO_KEY")));
        }

        [Fact]
        public void Personal_folder_published_to_a_user_picked_in_the_publish_window()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "Shared");
            Srv(oTools).Execute("INSERT INTO USER_MSTR (USER_ID, LOGIN_NAME, USER_NAME) VALUES (2, 'bob', 'Bob')");
            Srv(oTools).Execute("INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES ('2', 'Designers')");
            // The group is published beforehand, so the test can show a cancelled group pick keeps
            // it.
            Srv(oTools).Execute("INSERT INTO PUBLISH_FOLDER_GROUP (FOLDER_ID, GROUP_CODE, CAN_MANAGE) VALUES (5, '2', 0)");
            frmWrenchExplorer frm = Explorer(oTools, 5);
            fnModal = f =>   // frmPublishPF: Users..., bob picked, Groups... closed without a pick, then OK
            {
                // The groups picker is cancelled, so the groups keep their published state.
                if (f.GetType().Name == "PickList" && f.Text == "Groups") { f.DialogResult = DialogResult.Cancel; return true; }
                if (f.GetType().Name == "PickList")
                {
                    var grd = Get<DataGridView>(f, "grd");
                    grd.ClearSelection();
                    // Only bob's row is left selected.
                    foreach (DataGridViewRow r in grd.Rows) r.Selected = r.Cells["LOGIN_NAME"].Value.ToString() == "bob";
                    f.DialogResult = DialogResult.OK;
                    return true;
                }
                if (!(f is frmPublishPF)) return false;
                if (f.Tag != null) return true;
                f.Tag = "answered";
                // The three clicks run in order in a single queued action, after this tick has
                // returned.
                f.BeginInvoke(new Action(() => { Call(f, "btnUser_Click", null, EventArgs.Empty); Call(f, "btnUserGroup_Click", null, EventArgs.Empty); Call(f, "btnOk_Click", null, EventArgs.Empty); }));
                return true;
            };
            Call(frm, "tsmPublishFolder_Click", null, EventArgs.Empty);
            // bob is published, and the folder's IS_PUBLISHED_FOLDER is set to 1.
            Assert.Equal("bob;1", Rows(oTools, "SELECT PU.LOGIN_NAME, EF.IS_PUBLISHED_FOLDER FROM PUBLISH_FOLDER_USER PU INNER JOIN EXPLORER_FOLDER EF ON EF.FOLDER_ID = PU.FOLDER_ID WHERE PU.FOLDER_ID = 5"));
            Assert.Equal("2", Rows(oTools, "SELECT GROUP_CODE FROM PUBLISH_FOLDER_GROUP WHERE FOLDER_ID = 5"));   // the group stays published
        }

        [Fact]
        public void Custom_list_value_ticked_for_a_folder_is_linked_to_it_on_OK()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "F");
            // Seeds one class with one list-valued characteristic, links the class to object type
            // 0, and adds the list value Red with id 7.
            foreach (string sSql in new[] { "INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES (1, 'C')", "INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, LOV_TYPE) VALUES (1, 'Colour', 1)",
                "INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (1, 1)", "INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (OBJ_TYPE, CLASS_ID) VALUES (0, 1)",
                "INSERT INTO CUSTOM_LOV_MSTR (LOV_ID, CLASS_ID, CHAR_ID, LOV_VALUE, LOV_DESCRIPTION) VALUES (7, 1, 1, 'Red', 'red')" })
                Srv(oTools).Execute(sSql);
            var frm = new frmCustomPersonalFolderLOV(ref oTools, 5);
            frm.Show();
            Application.DoEvents();
            Get<DevExpress.XtraGrid.Views.Grid.GridView>(frm, "gvdata").FocusedRowHandle = 0;   // the property: its values are listed
            // Tables[1] holds the values of the focused property; its first row is the seeded Red.
            DataRow dr = Get<DataSet>(frm, "odsCustopProperty").Tables[1].Rows[0];   // the user ticks Red
            dr["SELECTED"] = 1;
            dr["ROW_STATUS"] = "A";
            Call(frm, "btnOK_Click", null, EventArgs.Empty);
            // The link row saved on OK carries Red's id, 7.
            Assert.Equal("7", Rows(oTools, "SELECT LOV_ID FROM PF_CUSTOM_LOV_LINK WHERE FOLDER_ID = 5"));
        }

        // ---- Folder rules ----------------------------------------------------------------------------------------------

        [Fact]
        public void Folder_rule_saved_in_the_rule_editor_makes_the_folder_list_what_it_selects()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "A documents");
            // Two numbers, so the rule below must keep exactly one of them.
            NewDocument(oTools, "A-100", "a");
            NewDocument(oTools, "B-200", "b");

            var frm = new frmCreateRuleExplorer(ref oTools, 5, 0);
            frm.Show();
            Application.DoEvents();
            var fltr = Get<DevExpress.XtraEditors.FilterControl>(frm, "fltrRule");
            Assert.NotNull(fltr.FilterColumns["DOC_INFO.DOC_NO"]);   // the seeded rule fields are offered
            fltr.FilterString = "[DOC_INFO.DOC_NO] Like 'A%'";
            Call(frm, "btnOK_Click", null, EventArgs.Empty);

            // ORG_CONDITION keeps the filter exactly as typed; RULE_DESC holds the same condition
            // without the brackets.
            Assert.Equal("[DOC_INFO.DOC_NO] Like 'A%';DOC_INFO.DOC_NO Like 'A%'", Rows(oTools, "SELECT ORG_CONDITION, RULE_DESC FROM EXPLORER_FOLDER WHERE FOLDER_ID = 5"));
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            string sFields = string.Empty, sErr = string.Empty;
            int iRows = 100;
            DataSet oDs = null;
            // A return of 1 means success, with the folder's objects filled into oDs.
            Assert.Equal(1, new FrameworkTools(ref oTools).GetObjectPersonalFolderDetails(5, NucleusEnumerators.Nucleus_Objects.Document, "", ref sFields, (int)Enumerators.EnumExplorerView.Details, ref iRows, "", ref oDs, ref sErr));
            // Only A-100 matches Like 'A%'.
            Assert.Equal("A-100", string.Join(",", oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["ITEM_NO"])));
        }

        [Fact]
        public void Folder_rule_on_a_list_field_is_saved_and_the_folder_lists_what_it_selects()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "Released");
            NewDocument(oTools, "A-100", "a");
            // NewDocument returns the id, which this update uses to give B-200 status 3.
            Srv(oTools).Execute("UPDATE DOC_INFO SET DOC_STATUS = 3 WHERE IDOC_ID = @p0", NewDocument(oTools, "B-200", "b"));

            var frm = RuleEditor(oTools, 5, "[DOC_INFO.DOC_STATUS] = 'Released'");
            Call(frm, "btnOK_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // The shown value 'Released' is stored as N'Released' in ORG_CONDITION, while
            // RULE_DESC holds the status code 3. That is why the list returns B-200 and not A-100.
            Assert.Equal("[DOC_INFO.DOC_STATUS] = N'Released';DOC_INFO.DOC_STATUS = 3", Rows(oTools, "SELECT ORG_CONDITION, RULE_DESC FROM EXPLORER_FOLDER WHERE FOLDER_ID = 5"));
            string sFields = string.Empty, sErr = string.Empty;
            int iRows = 100;
            DataSet oDs = null;
            Assert.Equal(1, new FrameworkTools(ref oTools).GetObjectPersonalFolderDetails(5, NucleusEnumerators.Nucleus_Objects.Document, "", ref sFields, (int)Enumerators.EnumExplorerView.Details, ref iRows, "", ref oDs, ref sErr));
            Assert.Equal("B-200", string.Join(",", oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["ITEM_NO"])));
        }

        /// <summary>The rule editor on the folder, shown, with the rule typed into its filter.</summary>
        static frmCreateRuleExplorer RuleEditor(Tools oTools, int iFolder, string sRule)
        {
            var frm = new frmCreateRuleExplorer(ref oTools, iFolder, 0);
            frm.Show();
            Application.DoEvents();
            Get<DevExpress.XtraEditors.FilterControl>(frm, "fltrRule").FilterString = sRule;
            return frm;
        }

        [Fact]
        public void Folder_rule_the_database_cannot_run_is_refused_and_not_saved()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "Broken");
            var frm = RuleEditor(oTools, 5, "[DOC_INFO.NO_SUCH_FIELD] = 'x'");
            Call(frm, "btnOK_Click", null, EventArgs.Empty);
            // The error shown names the unknown field.
            Assert.Contains(lstModals, s => s.Contains("NO_SUCH_FIELD"));
            // ";" means both ORG_CONDITION and RULE_DESC stayed empty.
            Assert.Equal(";", Rows(oTools, "SELECT ORG_CONDITION, RULE_DESC FROM EXPLORER_FOLDER WHERE FOLDER_ID = 5"));
            Assert.NotEqual(DialogResult.OK, frm.DialogResult);
        }

        [Fact]
        public void Folder_rule_changed_with_apply_to_subfolders_changes_the_subfolders_rule_too()
        {
            Tools oTools = NewTools();
            Folder(oTools, 5, "Parent");
            Folder(oTools, 6, "Child", 5);
            Call(RuleEditor(oTools, 5, "[DOC_INFO.DOC_NO] Like 'A%'"), "btnOK_Click", null, EventArgs.Empty);
            // Both folders start with rule A, so the change on the parent must reach the child.
            Call(RuleEditor(oTools, 6, "[DOC_INFO.DOC_NO] Like 'A%'"), "btnOK_Click", null, EventArgs.Empty);

            var frm = RuleEditor(oTools, 5, "[DOC_INFO.DOC_NO] Like 'B%'");
            Assert.True(Get<CheckBox>(frm, "chkExtend").Visible);   // offered because the folder has a subfolder
            Get<CheckBox>(frm, "chkExtend").Checked = true;
            Call(frm, "btnOK_Click", null, EventArgs.Empty);
            // Ordered by FOLDER_ID, parent 5 and child 6 both now hold rule B.
            Assert.Equal("[DOC_INFO.DOC_NO] Like 'B%'|[DOC_INFO.DOC_NO] Like 'B%'", Rows(oTools, "SELECT ORG_CONDITION FROM EXPLORER_FOLDER ORDER BY FOLDER_ID"));
        }

        // ---- Inherited properties --------------------------------------------------------------------------------------

        [Fact]
        public void Values_saved_in_the_inherit_rule_fill_a_document_added_into_the_folder()
        {
            Tools oTools = NewTools();
            Folder(oTools, 6, "Client docs");
            var frm = new frmInheritRule(ref oTools, 6, 0, -1);
            frm.Show();
            Application.DoEvents();
            DataTable dt = Get<DataSet>(frm, "oDsDocProp").Tables[0];
            // The default is written straight into the form's own dataset, standing for what the
            // user would type in the grid.
            dt.Select("FIELD_NAME = 'CLIENT_DOC_NO'")[0]["DEFAULT_VALUE"] = "CL-7";
            // The user clicks the Genealogy row's value and its "..." (the editor's first button), and picks PRJ-->DOC.
            var gv = Get<DevExpress.XtraGrid.Views.Grid.GridView>(frm, "grdviewDoc");
            gv.FocusedRowHandle = Enumerable.Range(0, gv.RowCount).First(h => gv.GetDataRow(h)["FIELD_NAME"].ToString() == "GENO_KEY");
            gv.FocusedColumn = Get<DevExpress.XtraGrid.Columns.GridColumn>(frm, "gcPropertyValue");
            var dgv = Get<DataGridView>(Get<DevExpress.XtraGrid.GridControl>(frm, "grdDocProperties"), "dgv");
            // The protected OnCellClick is reached through Call; it opens the cell's editor, whose
            // button is clicked below.
            Call(dgv, "OnCellClick", new DataGridViewCellEventArgs(dgv.CurrentCell.ColumnIndex, dgv.CurrentCell.RowIndex));
            fnModal = f =>
            {
                if (f.GetType().Name != "PickList") return false;
                var grd = Get<DataGridView>(f, "grd");
                grd.ClearSelection();
                foreach (DataGridViewRow r in grd.Rows) r.Selected = r.Cells["GENO_KEY"].Value.ToString() == "2";
                f.DialogResult = DialogResult.OK;
                return true;
            };
            // The leftmost button of the active editor is the "..." the picker opens from.
            Button btnPick = Buttons(gv.ActiveEditor).OrderBy(b => b.Left).First();
            Assert.Equal("...", btnPick.Text);
            // The timer's fnModal answers the PickList that opens by selecting genealogy key 2.
            btnPick.PerformClick();
            Call(frm, "btnOk_Click", null, EventArgs.Empty);
            // OK saved the typed client number as the folder's default.
            Assert.Equal("CL-7", Rows(oTools, "SELECT DEFAULT_VALUE FROM PRSNL_FLDR_INHERIT_RULE WHERE FOLDER_ID = 6 AND FIELD_NAME = 'CLIENT_DOC_NO'"));
            // Picking a genealogy reads its custom properties (GET_CUSTOM_CHAR_DETAILS).
            Assert.True((bool)Call(frm, "GetCustomFields", 2, false, string.Empty));

            // The explorer's add into a personal folder: the folder's values, then the add window with them.
            DataSet oDsInherit = null;
            int iGeno = -1, iOrder = -1;
            string sOrderNo = string.Empty;
            // The prepared values give genealogy 2, the key picked in the rule editor.
            oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(6, 0, ref oDsInherit, ref iGeno, ref iOrder, ref sOrderNo);
            Assert.Equal(2, iGeno);
            int iDoc = NewDocument(oTools, "D-1", "d", 6, oDsInherit, iGeno);
            // The document took CL-7 from the rule, genealogy 2, and ORDER_ID 1.
            Assert.Equal("CL-7;2;1", Rows(oTools, "SELECT CLIENT_DOC_NO, GENO_KEY, ORDER_ID FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc));
            // The add into folder 6 also linked the document to it.
            Assert.Equal("6", Rows(oTools, "SELECT FOLDER_ID FROM EXPLORER_FOLDER_OBJECTS WHERE OBJECT_ID = @p0", iDoc));
            // The explorer's Add on a task folder opens the add window for the folder, with the folder's genealogy.
            Folder(oTools, 8, "Task docs", 0, 1);
            Srv(oTools).Execute("UPDATE EXPLORER_FOLDER SET GENO_KEY = 2 WHERE FOLDER_ID = 8");
            Document.frmAddDocument frmAdd = null;
            // Captures the add window and closes it so the handler returns, keeping its properties
            // for the checks.
            fnModal = f => { if (!(f is Document.frmAddDocument)) return false; frmAdd = (Document.frmAddDocument)f; f.Close(); return true; };
            Call(Explorer(oTools, 8), "tsmAddSingleDoc_Click", null, EventArgs.Empty);
            Assert.NotNull(frmAdd);
            Assert.Equal(8, frmAdd.FolderID);
            Assert.Equal(2, frmAdd.DocGenKey);
        }
    }
}
