/*
 * Drives the explorer window on a fresh test server per test, reaching its private handlers and
 * fields by reflection, and checks the tree, the grid, the address box and the database
 * afterwards. The constructor starts a WinForms timer that sweeps open modal forms. Each one goes
 * first to the test's fnModal; any it declines is recorded in lstModals with its texts and
 * cancelled. Tests assert on lstModals to prove which dialogs appeared. NewExplorer builds the
 * Tools and the form and runs the first activation. Focus and AddDocument set up state before a
 * handler is called through Call, and Dispose closes every form and removes the per-test folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WelleRa;
using Xunit;

namespace WrenchENT.Tests
{
    /// <summary>The explorer (frmWrenchExplorer) browsing, opening and creating, on a fresh server.</summary>
    public class ExplorerJobTests : IDisposable
    {
        /// <summary>
        /// Every modal the sweep saw, in order: "handled " plus the title for ones fnModal took,
        /// otherwise the form's full Shown text. Tests assert it empty, equal to an expected list,
        /// or on its first entry.
        /// </summary>
        readonly List<string> lstModals = new List<string>();
        /// <summary>
        /// A System.Windows.Forms timer ticks on the UI thread, so it also fires inside a modal
        /// dialog's own message loop. That is how a ShowDialog call made by a handler under test
        /// gets answered instead of blocking the test; 50 ms keeps the wait short.
        /// </summary>
        readonly Timer tmrModal = new Timer { Interval = 50 };
        /// <summary>
        /// A unique temporary folder per test instance, so written files and the explorer's user
        /// data never clash between tests.
        /// </summary>
        readonly string sAppDir = Path.Combine(Path.GetTempPath(), "wrench-expl-" + Guid.NewGuid().ToString("N"));
        /// <summary>Answers a modal window the test expects (true when handled); others are noted and cancelled.</summary>
        Func<Form, bool> fnModal;

        public ExplorerJobTests()
        {
            tmrModal.Tick += (s, e) =>
            {
                // The list is copied first because closing a form removes it from
                // Application.OpenForms while the loop runs. Only forms shown modally are touched,
                // so modeless windows such as the bulk and details windows stay open.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // A handled form is left as the handler set it; the handler must close it or
                    // set its DialogResult itself, or the sweep sees it again on the next tick.
                    if (fnModal != null && fnModal(f)) { lstModals.Add("handled " + f.Text); continue; }
                    lstModals.Add(Shown(f));
                    // On a modal form, setting DialogResult ends ShowDialog with Cancel; Close is
                    // then called as well.
                    f.DialogResult = DialogResult.Cancel;
                    f.Close();
                }
            };
            tmrModal.Start();
            Directory.CreateDirectory(sAppDir);
        }

        public void Dispose()
        {
            tmrModal.Stop();
            // Disposes every open form, the explorer included, plus any windows a test left open
            // such as frmDocDetails or frmBulkDocumentHandling.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            // Deletion errors, for example a file still held open, are swallowed so cleanup never
            // fails a test.
            try { Directory.Delete(sAppDir, true); } catch { }
        }

        /// <summary>A window's title and texts (a message box's text on Mono is its field msgbox_text).</summary>
        static string Shown(Control c)
        {
            // Recurses depth first: the control's Text, then ": " and the message field if the
            // type has one, then each child's own text on a new line. A form titled "Add" with one
            // button "OK" gives "Add\nOK", which is what the handlers' Contains checks search.
            FieldInfo fi = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return c.Text + (fi != null ? ": " + fi.GetValue(c) : "") + string.Concat(c.Controls.Cast<Control>().Select(x => "\n" + Shown(x)));
        }

        static object Call(object o, string sMethod, params object[] aArgs)
        {
            // Picks the first instance method, public or not, whose name and parameter count
            // match; argument types are not compared. Exceptions thrown inside the method come
            // back wrapped in TargetInvocationException, and the return value is the method's
            // result boxed, or null for void.
            return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == sMethod && m.GetParameters().Length == aArgs.Length).Invoke(o, aArgs);
        }

        static T Get<T>(object o, string sField)
        {
            // Looks the field up only on the object's runtime type. A missing name gives a null
            // FieldInfo and so a NullReferenceException, and a field of another type fails the
            // cast.
            return (T)o.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>The explorer as frmMain makes it for a logged-in user, shown and loaded.</summary>
        frmWrenchExplorer NewExplorer(out Tools oTools, string sUrl = null)
        {
            // Without sUrl each explorer gets a new server and so an empty database. Passing a URL
            // reuses one already seeded through TestServer.NewTools.
            oTools = new Tools { ServerURL = sUrl ?? TestServer.NewUrl(), LoginName = "admin", UserName = "admin", ApplicationName = "Wrench Enterprise" };
            // Trailing separators are trimmed from the base directory before it becomes the
            // application path.
            oTools.ApplicationPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            // User data goes to the per-test folder that Dispose deletes.
            oTools.LocalUserAppDataPath = sAppDir;
            oTools.oIShowObj = (IShowObjects)Impl("WelleRa.cInterfaceImpl", oTools);
            oTools.oICorrObj = (ICorrespondence)Impl("WelleRa.cCorrInterImpl", oTools);
            // The Tools is passed by ref, so the out parameter hands back whatever instance the
            // constructor leaves in it.
            frmWrenchExplorer frm = new frmWrenchExplorer(ref oTools, 0);
            frm.Show();
            // frmMain activates it; the first activation (load type 0) loads the tree.
            Call(frm, "frmWrenchExplorer_Activated", frm, EventArgs.Empty);
            // Lets the messages queued by Show and the load run before the test inspects the tree.
            Application.DoEvents();
            return frm;
        }

        static object Impl(string sType, Tools oTools)
        {
            // Finds the type by name in the explorer's assembly and builds it with the Tools as
            // the only constructor argument; the binding flags let a non-public constructor be
            // used.
            return Activator.CreateInstance(typeof(frmWrenchExplorer).Assembly.GetType(sType), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new object[] { oTools }, null);
        }

        static IEnumerable<TreeListNode> AllNodes(DevExpress.XtraTreeList.TreeList tl)
        {
            // Walks iteratively with a stack, seeded with the roots, yielding each node before
            // pushing its children. Every node already in the tree is visited, but not in display
            // order, so callers only search by key.
            var st = new Stack<TreeListNode>(tl.Nodes.Cast<TreeListNode>());
            while (st.Count > 0) { var n = st.Pop(); yield return n; foreach (TreeListNode c in n.Nodes) st.Push(c); }
        }

        /// <summary>
        /// These helpers read the explorer's private controls by field name, so a renamed field
        /// fails every test that uses them.
        /// </summary>
        DevExpress.XtraTreeList.TreeList Tree(frmWrenchExplorer frm) { return Get<DevExpress.XtraTreeList.TreeList>(frm, "xtlExplorer"); }
        DevExpress.XtraGrid.Views.Grid.GridView Grid(frmWrenchExplorer frm) { return Get<DevExpress.XtraGrid.Views.Grid.GridView>(frm, "gvObjects"); }
        string Address(frmWrenchExplorer frm) { return Get<ToolStripComboBox>(frm, "tsComboAddress").Text; }

        /// <summary>Clicks the level's node in the tree (with "Always show content" ticked, as a user does for a document level).</summary>
        void Focus(frmWrenchExplorer frm, int iGenoKey)
        {
            var tl = Tree(frm);
            // Keys are compared as strings because the cell's boxed type is not fixed. First
            // throws if no node carries the key, which surfaces a missing level as an error.
            tl.FocusedNode = AllNodes(tl).First(n => n["GENO_KEY"].ToString() == iGenoKey.ToString());
            // Without this tick a document level's grid stays empty, as the first browse test
            // checks.
            Get<CheckBox>(frm, "chkAlwaysContent").Checked = true;
            Application.DoEvents();
        }

        /// <summary>A file on disk, added to a level through the Document module's add path (DocumentTools.Add); its IDOC_ID.</summary>
        int AddDocument(Tools oTools, int iGenoKey, string sName, bool bCorrespondence = false)
        {
            // Files of the same name overwrite each other in the per-test folder.
            string sFile = Path.Combine(sAppDir, sName);
            File.WriteAllText(sFile, "content of " + sName);
            // iDocID starts at -1 and is filled by Add through its ref parameter. The test
            // requires Add to return 1 and then hands the new IDOC_ID back to the caller.
            int iDocID = -1, iWF = 0, iMailID = -1;
            string sCaption = "", sErr = "";
            DataSet oDs = null;
            // The single new file is passed in a one-item StringCollection, and iGenoKey picks the
            // level it lands on.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Add(-1, ref iDocID, ref iWF, bCorrespondence, ref oDs, -1, -1, ref sCaption, 0, iGenoKey, ref iMailID, -1, null,
                ref sErr, new System.Collections.Specialized.StringCollection { sFile }));
            return iDocID;
        }

        /// <summary>
        /// When no content is loaded yet, an empty table is returned so column and row checks still
        /// work. Otherwise the grid's DataView is copied into a new table with its current rows.
        /// </summary>
        static DataTable Rows(DevExpress.XtraGrid.Views.Grid.GridView gv) { return gv.DataSource == null ? new DataTable() : ((DataView)gv.DataSource).ToTable(); }

        [Fact]
        public void Browse_focusing_levels_fills_the_grid_and_back_forward_home_follow_the_address()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            // The document is added before browsing, so level 2 has exactly one row when its
            // content is loaded.
            AddDocument(oTools, 2, "Pump layout.txt");
            var tl = Tree(frm);
            var gv = Grid(frm);
            // The load focuses My Desktop, the root; its grid lists the modules' levels. Smart Folders, no module, is a root beside it.
            Assert.Equal(1, Convert.ToInt32(tl.FocusedNode["GENO_KEY"]));
            // The expected strings show TestServer.Rows joining columns with ";" and rows with
            // "|"; here the root lists two level rows.
            Assert.Equal("PRJ|RPT", TestServer.Rows(Rows(gv).DefaultView.ToTable(false, "ITEM_NO")));
            Assert.Equal("My Desktop|Smart Folders", string.Join("|", tl.Nodes.Cast<TreeListNode>().Select(n => n["LVL_CODE_DISP_STRING"])));
            // A document level shows nothing until its content is asked for.
            tl.FocusedNode = AllNodes(tl).First(n => n["GENO_KEY"].ToString() == "2");
            Assert.Null(gv.DataSource);
            Assert.True(Get<Label>(frm, "lblShowContent").Visible);
            Get<CheckBox>(frm, "chkAlwaysContent").Checked = true;
            Assert.Equal("Pump layout.txt", gv.GetRowCellValue(0, "ORIGINAL_F_NAME"));
            Assert.Equal(1, gv.RowCount);
            // The address is built from the module code and the level code joined by a backslash.
            Assert.Equal("PRJ\\DOC", Address(frm));
            // Back returns to My Desktop, and Forward restores the document level with its grid
            // reloaded.
            Call(frm, "tsBack_Click", frm, EventArgs.Empty);
            Assert.Equal("My Desktop", Address(frm));
            Assert.Equal(1, Convert.ToInt32(tl.FocusedNode["GENO_KEY"]));
            Call(frm, "tsForeward_Click", frm, EventArgs.Empty);
            Assert.Equal("PRJ\\DOC", Address(frm));
            Assert.Equal(1, gv.RowCount);
            Call(frm, "tsHome_Click", frm, EventArgs.Empty);
            Assert.Equal(1, Convert.ToInt32(tl.FocusedNode["GENO_KEY"]));
            // No dialog may appear anywhere in the browse.
            Assert.Empty(lstModals);
        }

        [Fact]
        public void Hide_module_takes_Project_off_the_tree_and_unhide_modules_brings_it_back()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            // Key 4 is the Project module's node; hiding it must remove it from the tree.
            Focus(frm, 4);
            Call(frm, "tsmHideModule_Click", frm, EventArgs.Empty);
            Assert.DoesNotContain(AllNodes(Tree(frm)), n => n["GENO_KEY"].ToString() == "4");
            fnModal = f =>   // frmUnhidePF lists the module: the user ticks it and clicks OK
            {
                if (!(f is frmUnhidePF)) return false;
                // Ticks every hidden row in the dialog's data set before OK, so whatever the
                // dialog lists comes back.
                foreach (DataRow dr in Get<DataSet>(f, "oDsHiddenFolders").Tables[0].Rows) dr["IS_CHKD"] = 1;
                Call(f, "btnOK_Click", f, EventArgs.Empty);
                return true;
            };
            Call(frm, "tsmUnhideModule_Click", frm, EventArgs.Empty);
            // Exactly one modal appears and the handler takes it; its title is "Unhide Module".
            Assert.Equal(new[] { "handled Unhide Module" }, lstModals);
            Assert.Contains(AllNodes(Tree(frm)), n => n["GENO_KEY"].ToString() == "4");
        }

        [Fact]
        public void Browse_a_level_of_more_than_a_page_shows_the_page_bar_and_pages_through_the_gateway()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            string[] aRes = null;
            string sErr = "";
            // One multi-row INSERT puts 501 documents on level 2. With the 500 rows per page the
            // asserts expect, that gives two pages, the second holding 1 row.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, GENO_KEY, INT_REV_NO, VERSION_NO) VALUES "
                + string.Join(",", Enumerable.Range(1, 501).Select(i => "(" + i + ", 'D-" + i.ToString("0000") + "', 'Sheet', 2, 0, 1)")), ref aRes, ref sErr));
            Focus(frm, 2);
            var gv = Grid(frm);
            Assert.True(Get<ToolStrip>(frm, "tsPageBar").Visible);
            // The page box offers one item per page.
            Assert.Equal(new[] { "1", "2" }, Get<ToolStripComboBox>(frm, "tscPage").Items.Cast<string>());
            Assert.Equal(500, gv.RowCount);
            Call(frm, "tsbNext_Click", frm, EventArgs.Empty);
            Assert.Equal(1, gv.RowCount);
            // The second page is checked for FILE_COMPOSITION too, not only for its row count.
            Assert.True(Rows(gv).Columns.Contains("FILE_COMPOSITION"));   // a page carries the columns the menus read (Open for Commenting)
            Call(frm, "tsbFirst_Click", frm, EventArgs.Empty);
            Assert.Equal(500, gv.RowCount);
            Assert.Empty(lstModals);
        }

        [Fact]
        public void Open_double_clicking_a_document_for_editing_opens_its_details_window()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            int iDocID = AddDocument(oTools, 2, "Pump layout.txt");
            Focus(frm, 2);
            var gv = Grid(frm);
            gv.FocusedRowHandle = 0;
            // The only document is focused and selected, since the double-click acts on the
            // selection.
            gv.SelectRow(0);
            // A new session has no remembered double-click choice; "Open the document for editing?" is answered Yes.
            FieldInfo fiCached = typeof(Utilities.DocumentTools).GetField("iCachedDoubleClick", BindingFlags.NonPublic | BindingFlags.Static);
            fiCached.SetValue(null, 0);
            // Matches the prompt by its text and answers Yes; setting DialogResult is enough to
            // end the modal loop.
            fnModal = f => { if (!Shown(f).Contains("for editing")) return false; f.DialogResult = DialogResult.Yes; return true; };
            Call(frm, "gcObjets_DoubleClick", frm, EventArgs.Empty);
            Application.DoEvents();
            // Only that prompt may appear; the details window opens modeless and so stays in
            // OpenForms.
            Assert.Single(lstModals);
            Document.frmDocDetails frmDetails = Application.OpenForms.OfType<Document.frmDocDetails>().Single();
            Assert.Equal(iDocID, frmDetails.DocumentID);
            Assert.True(frmDetails.WS_CalledFromExplorer);
            // the opened document is among the user's recent items (Start > Recent Items)
            DataSet oDsRecent = null;
            string sErr = "";
            oTools.LoadRecentItems(ref oDsRecent, oTools.LoginName, ref sErr);
            // The recent item carries the document's ID, object type 1 and the file's upper-cased
            // extension as its icon type.
            Assert.Equal(iDocID + ";1;.TXT", TestServer.Rows(oDsRecent.Tables[0].DefaultView.ToTable(false, "OBJECT_ID", "OBJECT_TYPE", "ICON_TYPE")));
            // Clearing the cache again keeps this test's choice from leaking into others.
            fiCached.SetValue(null, 0);
        }

        [Fact]
        public void Open_add_reference_to_existing_documents_links_the_picked_ones_and_cancel_links_none()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            int iDocID = AddDocument(oTools, 2, "Pump layout.txt"), iRefID = AddDocument(oTools, 2, "Valve list.txt");
            Focus(frm, 2);
            var gv = Grid(frm);
            // Two documents share the level and the grid order is not fixed, so the row is found
            // by its ITEM_ID.
            int iRow = Enumerable.Range(0, gv.RowCount).First(h => gv.GetRowCellValue(h, "ITEM_ID").ToString() == iDocID.ToString());
            gv.FocusedRowHandle = iRow;
            gv.SelectRow(iRow);
            // the pick list offers the project's other documents; Cancel links none, OK links the picked one
            List<string> lstOffered = null;
            // Builds a handler for the pick list: it records the offered IDOC_IDs, selects only
            // the first row and closes the window with the given result.
            Func<DialogResult, Func<Form, bool>> answer = r => f =>
            {
                DataGridView grd = f.Controls.OfType<DataGridView>().Single();
                lstOffered = grd.Rows.Cast<DataGridViewRow>().Select(x => x.Cells["IDOC_ID"].Value.ToString()).ToList();
                grd.ClearSelection();
                grd.Rows[0].Selected = true;
                f.DialogResult = r;
                return true;
            };
            fnModal = answer(DialogResult.Cancel);
            Call(frm, "tsmExisDocReference_Click", frm, EventArgs.Empty);
            // The focused document is left out of its own pick list, so only the other one is
            // offered.
            Assert.Equal(new[] { iRefID.ToString() }, lstOffered);
            fnModal = answer(DialogResult.OK);
            Call(frm, "tsmExisDocReference_Click", frm, EventArgs.Empty);
            // Both pick-list windows were handled, the cancelled one and the confirmed one.
            Assert.Equal(2, lstModals.Count);
            DataSet oDs = null;
            string sErr = "";
            new Nucleus_GateWay.cDocument(ref oTools).GetDocumentDetails(new[] { iDocID }, null, ref oDs, ref sErr);
            // Only one reference exists, which shows the cancelled pick linked nothing.
            Assert.Equal(iRefID + ";Valve list.txt", TestServer.Rows(oDs.Tables["DOC_REFERENCES"].DefaultView.ToTable(false, "REF_IDOC_ID", "ORIGINAL_F_NAME")));
            // the refreshed grid counts it (the row's tooltip: "Refered Document(s) : 1")
            Assert.Equal(iDocID + ";1", string.Join("|", Rows(gv).Rows.Cast<DataRow>().Where(r => r["REFERRED_DOC_COUNT"] != DBNull.Value).Select(r => r["ITEM_ID"] + ";" + r["REFERRED_DOC_COUNT"])));
        }

        [Fact]
        public void Open_double_clicking_a_level_row_of_the_project_focuses_that_level()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            Focus(frm, 4);
            var gv = Grid(frm);
            // Row 0 of the Project grid is the DOC level itself, not a document.
            Assert.Equal("DOC", gv.GetRowCellValue(0, "ITEM_NO"));
            gv.FocusedRowHandle = 0;
            gv.SelectRow(0);
            Call(frm, "gcObjets_DoubleClick", frm, EventArgs.Empty);
            Application.DoEvents();
            Assert.Empty(lstModals);
            // Double-clicking a level row moves the tree to that level (key 2) without any dialog.
            Assert.Equal(2, Convert.ToInt32(Tree(frm).FocusedNode["GENO_KEY"]));
        }

        [Fact]
        public void Create_single_document_from_the_new_menu_adds_it_to_the_level_and_the_grid()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            Focus(frm, 2);
            string sFile = Path.Combine(sAppDir, "Valve.txt");
            File.WriteAllText(sFile, "valve");
            fnModal = f =>
            {
                // Any other modal falls through to the default cancel. Here the file box is filled
                // and AddDocument is run on the form itself.
                if (!(f is Document.frmAddDocument)) return false;
                Get<TextBox>(f, "txtFile").Text = sFile;
                Call(f, "AddDocument");
                return true;
            };
            Call(frm, "smSingleDocument_Click", frm, EventArgs.Empty);
            Application.DoEvents();
            Assert.Equal(new[] { "handled Add Document" }, lstModals);
            DataSet oDs = null;
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, "*,SELECT DI.DOC_NO, DI.GENO_KEY, FI.ORIGINAL_F_NAME FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID", ref oDs, ref sErr));
            // The first document on an empty database is numbered DOC-00001 and lands on the
            // focused level 2.
            Assert.Equal("DOC-00001;2;Valve.txt", TestServer.Rows(oDs.Tables[0]));
            Assert.Equal(1, Grid(frm).RowCount);
            Assert.Equal("DOC-00001", Grid(frm).GetRowCellValue(0, "ITEM_NO"));
            // On the Project level (it has sub-levels) the document goes to the level picked in the window, with the project.
            Focus(frm, 4);
            Call(frm, "smSingleDocument_Click", frm, EventArgs.Empty);
            Application.DoEvents();
            Assert.Equal(1, oTools.GetData(oTools.Native, "*,SELECT GENO_KEY, ORDER_ID FROM DOC_INFO WHERE IDOC_ID = 2", ref oDs, ref sErr));
            // The second document, IDOC_ID 2, is expected at level 2 with ORDER_ID 1, not at the
            // Project level itself.
            Assert.Equal("2;1", TestServer.Rows(oDs.Tables[0]));
        }

        [Fact]
        public void Create_new_reply_on_a_correspondence_row_asks_for_the_reply_files()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            // The true flag adds the file as correspondence, which the reply command needs.
            AddDocument(oTools, 2, "Letter.txt", true);
            Focus(frm, 2);
            Grid(frm).FocusedRowHandle = 0;
            Grid(frm).SelectRow(0);
            Call(frm, "tsmAddNewReply_Click", frm, EventArgs.Empty);   // Add Reply > New Reply in the default view
            // fnModal is null, so the reply window is recorded and cancelled; its recorded text
            // must begin with "Add correspondence".
            Assert.StartsWith("Add correspondence", lstModals.First());
        }

        [Fact]
        public void Create_several_documents_by_dropping_files_on_the_grid_lists_them_once_the_bulk_window_adds_them()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            AddDocument(oTools, 2, "Pump layout.txt");
            Focus(frm, 2);
            string[] aFiles = { Path.Combine(sAppDir, "Valve.txt"), Path.Combine(sAppDir, "Motor.txt") };
            foreach (string sFile in aFiles) File.WriteAllText(sFile, sFile);
            // A FileDrop payload with two paths, as Explorer sends when files are dragged.
            var oData = new DataObject(DataFormats.FileDrop, aFiles);
            // The grid control is passed as sender, with no keys pressed, position 0,0 and Copy
            // both allowed and chosen.
            Call(frm, "gcObjets_DragDrop", Get<Control>(frm, "gcObjets"), new DragEventArgs(oData, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Application.DoEvents();
            // The bulk window opens modeless, so the sweep leaves it alone and Single finds
            // exactly one.
            Document.frmBulkDocumentHandling frmBulk = Application.OpenForms.OfType<Document.frmBulkDocumentHandling>().Single();
            // The window takes its target level from the level focused in the tree.
            Assert.Equal(2, frmBulk.iExGenoKey);
            // AddAll is called directly with an empty string and must return 1.
            Assert.Equal(1, Call(frmBulk, "AddAll", ""));
            Application.DoEvents();
            Assert.Empty(lstModals);
            // The names are sorted because the grid's row order is not part of what is checked.
            Assert.Equal("Motor.txt|Pump layout.txt|Valve.txt", string.Join("|", Rows(Grid(frm)).Rows.Cast<DataRow>().Select(r => r["ORIGINAL_F_NAME"].ToString()).OrderBy(x => x)));
        }

        [Fact]
        public void Create_a_document_by_dropping_one_file_on_the_grid_adds_it_to_the_focused_level()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            Focus(frm, 2);
            string sFile = Path.Combine(sAppDir, "Valve.txt");
            File.WriteAllText(sFile, "valve");
            // Only the confirmation titled with the application name and naming the file is
            // answered OK; any other dialog is recorded.
            fnModal = f => { if (f.Text != oTools.ApplicationName || !Shown(f).Contains("Add Valve.txt")) return false; f.DialogResult = DialogResult.OK; f.Close(); return true; };
            var oData = new DataObject(DataFormats.FileDrop, new[] { sFile });
            Call(frm, "gcObjets_DragDrop", Get<Control>(frm, "gcObjets"), new DragEventArgs(oData, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Application.DoEvents();
            Assert.Equal("handled " + oTools.ApplicationName, lstModals.First());
            // After the drop the grid holds just the new document, numbered DOC-00001.
            Assert.Equal("DOC-00001|Valve.txt", string.Join("|", Rows(Grid(frm)).Rows.Cast<DataRow>().Select(r => r["ITEM_NO"] + "|" + r["ORIGINAL_F_NAME"])));
        }

        [Fact]
        public void Create_level_under_the_focused_level_shows_and_focuses_the_new_node()
        {
            Tools oTools;
            frmWrenchExplorer frm = NewExplorer(out oTools);
            Focus(frm, 4);
            fnModal = f =>
            {
                if (!(f is LevelManager.frmListofValuesDetails)) return false;
                // Code 7 and description "Drawings" are typed into the level window, then its
                // AddLevel runs.
                Get<NumericUpDown>(f, "numCode").Value = 7;
                Get<TextBox>(f, "txtDesc").Text = "Drawings";
                Call(f, "AddLevel");
                return true;
            };
            Call(frm, "tsmCreateGenealogy_Click", frm, EventArgs.Empty);
            Application.DoEvents();
            Assert.Equal(new[] { "handled Add Level" }, lstModals);
            TreeListNode oNew = Tree(frm).FocusedNode;
            Assert.Equal("Drawings", oNew["LEVEL_DESCRIPTION"]);
            Assert.Equal(4, Convert.ToInt32(oNew["PARENT_GENO_KEY"]));
            // The address uses the new level's code, 7, under the project code.
            Assert.Equal("PRJ\\7", Address(frm));
            // Renaming it starts from its description, and the header shows the new one.
            string sShown = null;
            // Takes any modal holding a TextBox, records the text it was opened with and replaces
            // it with "Plans".
            fnModal = f => { TextBox t = f.Controls.OfType<TextBox>().FirstOrDefault(); if (t == null) return false; sShown = t.Text; t.Text = "Plans"; f.DialogResult = DialogResult.OK; return true; };
            Call(frm, "tsmRenameGenealogy_Click", frm, EventArgs.Empty);
            Assert.Equal("Drawings", sShown);
            Assert.Equal("Plans", Get<Label>(frm, "lblObject").Text);
            // The project now lists both its levels.
            Focus(frm, 4);
            // The project's grid now lists the new level 7 before DOC.
            Assert.Equal("7|DOC", TestServer.Rows(Rows(Grid(frm)).DefaultView.ToTable(false, "ITEM_NO")));
        }

        [Fact]
        public void Copy_a_level_and_paste_it_under_another_level_adds_it_there_without_an_error()
        {
            // The level is seeded through a separate Tools on a new server, then the explorer is
            // opened on the same URL so its tree already contains key 10 under Project.
            Tools oTools = TestServer.NewTools();
            string[] aRes = null;
            string sErr = "";
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING, GEN_STR_DISP_STYLE_CODE)"
                + " VALUES (10, 4, 0, 2, '7', 'Drawings', 'PRJ-->7', 'PRJ-->7')", ref aRes, ref sErr));
            frmWrenchExplorer frm = NewExplorer(out oTools, oTools.ServerURL);
            Focus(frm, 10);
            Call(frm, "tsmCopyGenealogy_Click", frm, EventArgs.Empty);
            Focus(frm, 2);
            Call(frm, "tsmPasteGenealogy_Click", frm, EventArgs.Empty);
            Application.DoEvents();
            Assert.Empty(lstModals);
            // Single requires exactly one node under level 2 after the paste.
            TreeListNode oNew = AllNodes(Tree(frm)).Single(n => n["PARENT_GENO_KEY"].ToString() == "2");
            Assert.Equal("Drawings", oNew["LEVEL_DESCRIPTION"]);
            // The copy's genealogy string is rebuilt from its new parent, PRJ-->7 becoming
            // PRJ-->DOC-->7.
            Assert.Equal("PRJ-->DOC-->7", oNew["GENEALOGY_STRING"]);
        }

        [Fact]
        public void Shortcut_to_a_folder_made_from_the_tree_shows_on_the_desktop_and_delete_shortcut_on_the_folder_row_removes_it()
        {
            Tools oTools = TestServer.NewTools();
            string[] aRes = null;
            string sErr = "";
            // Folder 100 sits at the top (parent 0) and belongs to the logged-in admin.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,INSERT INTO EXPLORER_FOLDER (FOLDER_ID, PARENT_FOLDER_ID, FOLDER_NAME, LOGIN_NAME) VALUES (100, 0, 'Mine', 'admin')", ref aRes, ref sErr));
            frmWrenchExplorer frm = NewExplorer(out oTools, oTools.ServerURL);
            // Focus searches GENO_KEY, so the folder node is found under its FOLDER_ID, 100.
            Focus(frm, 100);
            Call(frm, "tsmiPCreateShortcut_Click", frm, EventArgs.Empty);
            Focus(frm, 1);
            Assert.Contains("Shortcut to Mine", TestServer.Rows(Rows(Grid(frm)).DefaultView.ToTable(false, "ITEM_DESCR")));
            // Smart Folders lists the folder; its row's menu offers Delete Shortcut, answered Yes
            Focus(frm, 3);
            var gv = Grid(frm);
            gv.ClearSelection();
            // Exactly one row, the folder's, is selected before the context menu opens.
            gv.SelectRow(Enumerable.Range(0, gv.RowCount).Single(h => gv.GetDataRow(h)["ITEM_ID"].ToString() == "100"));
            // Raising the Opening handler by hand sets which menu items are available for the
            // current selection.
            Call(frm, "cmnuProjs_Opening", frm, new System.ComponentModel.CancelEventArgs());
            Assert.True(Get<ToolStripMenuItem>(frm, "tsmDeleteShortcut").Available);
            // Clicks the Yes button, ignoring its accelerator ampersand. The handler returns false
            // when there is none, so the dialog is then cancelled and recorded.
            fnModal = f => { Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "Yes"); if (b != null) b.PerformClick(); return b != null; };
            Call(frm, "tsmDeleteShortcut_Click", frm, EventArgs.Empty);
            DataSet oDs = null;
            // This GetData overload takes an array of statements; an empty SHORTCUTS table proves
            // the shortcut was deleted.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT OBJECT_ID FROM SHORTCUTS" }, ref oDs, ref sErr));
            Assert.Equal(0, oDs.Tables[0].Rows.Count);
        }

        /// <summary>
        /// FrameworkTools' explorer SQL (GetObjectTypeSQL) and the gateway's lists of a level (GetFieldstoDisplay, then
        /// GetExplorerObjectDetailsNucleus) run for every object type the explorer lists and every view, on a fresh database.
        /// </summary>
        [Fact]
        public void Explorer_queries_of_each_object_type_and_view_run_through_the_gateway()
        {
            Tools oTools = TestServer.NewTools();
            FrameworkTools oFT = new FrameworkTools(ref oTools);
            var lFailed = new List<string>();
            string[] aRes = null;
            string sErr = "";
            foreach (Enumerators.Objects eType in new[] { Enumerators.Objects.Document, Enumerators.Objects.Task, Enumerators.Objects.Part, Enumerators.Objects.ChangeRequest,
                Enumerators.Objects.ChangeNote, Enumerators.Objects.Project, Enumerators.Objects.WBS, Enumerators.Objects.BOM, Enumerators.Objects.CBS,
                Enumerators.Objects.FactoryOrder, Enumerators.Objects.Transmittal, Enumerators.Objects.ReportView })
            {
                // Each object type gets its own level key, 100 plus its enum value, all under root
                // 1.
                int iLevel = 100 + (int)eType;
                Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING, GEN_STR_DISP_STYLE_CODE)"
                    + " VALUES (" + iLevel + ", 1, " + (int)eType + ", 2, 'L', 'Level', 'PRJ-->L', 'PRJ-->L')", ref aRes, ref sErr));
                // Every explorer view value is run for every object type.
                foreach (Enumerators.EnumExplorerView eView in System.Enum.GetValues(typeof(Enumerators.EnumExplorerView)))
                {
                    string sFields = "", sJoins = "", sWhere = "", sOrderBy = "";
                    DataSet oDs = new DataSet();
                    sErr = "";
                    // The short-circuit OR means GetData only runs once the SQL has been built.
                    // Either failure is recorded with its error text rather than asserted at once,
                    // so one run reports every failing pair.
                    if (oFT.GetObjectTypeSQL(eType, 2, eView, "", ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref sErr) != 1
                        || oTools.GetData(oTools.Native, sFields + sJoins + sWhere + sOrderBy, ref oDs, ref sErr) != 1)
                        lFailed.Add("SQL " + eType + "/" + eView + ": " + sErr);
                    // Documents list the view's columns; the other types build their own list.
                    string sList = eType == Enumerators.Objects.Document ? "ITEM_NO,ITEM_DESCR,REV_NO_VALUE,COUT_STATUS,COUT_BY,FILE_TYPE,ORIGINAL_F_NAME,LAST_EDITED_ON" : "";
                    int iRows = 0;
                    sErr = "";
                    // For the other types sList starts empty and is filled by this call; iRows is
                    // passed by ref as well.
                    oFT.GetFieldstoDisplay(ref sList, (NucleusEnumerators.Nucleus_Objects)eType, (int)eView, ref iRows, "");
                    // Only a negative return counts as a failure; other codes, 0 included, are
                    // accepted.
                    if (oFT.GetExplorerObjectDetailsNucleus(iLevel, (NucleusEnumerators.Nucleus_Objects)eType, "", ref sList, (int)eView, ref iRows, "", ref oDs, ref sErr) < 0)
                        lFailed.Add("Gateway " + eType + "/" + eView + ": " + sErr);
                }
            }
            Assert.Empty(lFailed);
            // A document characteristic kept in the second custom table: the views join the details table once.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "*,ALTER TABLE CUSTOM_DOC_CHAR_DETAILS ADD COLUMN COLOUR TEXT",
                "*,INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, LOV_TYPE, TABLE_ID) VALUES (1, 'Colour', 1, 0, 2)", "*,INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (1, 1)",
                "*,INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID, FIELD_OBJECT_TYPE) VALUES (0, 2, 1, 0)", "*,INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, FIELD_NAME, OBJECT_TYPE) VALUES (1, 'COLOUR', 0)" }, ref aRes, ref sErr));
            string sCustFields = "", sCustJoins = "", sCustWhere = "", sCustOrderBy = "";
            DataSet oDsCust = new DataSet();
            // The Advanced view of a document level must build SQL that runs and returns the
            // COLOUR column.
            Assert.Equal(1, new FrameworkTools(ref oTools).GetObjectTypeSQL(Enumerators.Objects.Document, 2, Enumerators.EnumExplorerView.Advanced, "", ref sCustFields, ref sCustJoins, ref sCustWhere, ref sCustOrderBy, ref sErr));
            Assert.Equal(1, oTools.GetData(oTools.Native, sCustFields + sCustJoins + sCustWhere + sCustOrderBy, ref oDsCust, ref sErr));
            Assert.True(oDsCust.Tables[0].Columns.Contains("COLOUR"));
            // The explorer adds the characteristic's column to a document level's grid; a saved custom view picked takes it out again
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,INSERT INTO CUSTOM_VIEWS (FILE_ID, VIEW_NAME, VIEW_TYPE) VALUES (50, 'Mine', 0)", ref aRes, ref sErr));
            frmWrenchExplorer frm = NewExplorer(out oTools, oTools.ServerURL);
            Focus(frm, 2);
            Assert.NotNull(Grid(frm).Columns.ColumnByFieldName("COLOUR"));
            // Call matches LoadViewFromCache by its two arguments; loading view 50 must drop the
            // COLOUR column the level had shown.
            Call(frm, "LoadViewFromCache", 50, "");
            Assert.Null(Grid(frm).Columns.ColumnByFieldName("COLOUR"));
        }
    }
}
