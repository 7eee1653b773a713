/*
 * Drives the main window as a logged-in user would see it, on a fresh test server, and checks the
 * windows, menus, task bar buttons, timers and database rows that result. Each main window is
 * built by NewMain the way its Load would leave it, minus the login, and its private handlers are
 * reached through the reflection helpers Call, Get and New. A 50 ms timer started in the
 * constructor watches for modal windows. It records each new one with its visible text, offers it
 * once to fnModal, and otherwise cancels and closes it, so code that shows a dialog always
 * returns. Files written beside the program are recorded by StartupFile and put back by Dispose,
 * which then disposes every form and deletes the per-test folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using WelleRa;
using Xunit;

namespace WrenchENT.Tests
{
    /// <summary>
    /// The main window, about and help, background work and the services for modules,
    /// driven through frmMain's handlers, cInterfaceImpl and COutbox on a fresh server.
    /// </summary>
    public class MainWindowJobTests : IDisposable
    {
        /// <summary>
        /// Text of every modal window in the order first seen. Tests assert it is empty where no
        /// dialog may appear.
        /// </summary>
        readonly List<string> lstModals = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread whenever messages are pumped, including
        /// inside a dialog's own modal loop. That is what lets it act while ShowDialog blocks the
        /// test.
        /// </summary>
        readonly Timer tmrModal = new Timer { Interval = 50 };
        /// <summary>
        /// lstMains holds the windows made by NewMain so Dispose can free them after everything
        /// else. lstSeen makes each modal form noted and offered only once.
        /// </summary>
        readonly List<Form> lstMains = new List<Form>(), lstSeen = new List<Form>();
        /// <summary>
        /// Set by a test before the action that opens a dialog. Returning true spares the form on
        /// that tick only; a later tick that finds it innermost again cancels and closes it.
        /// </summary>
        Func<Form, bool> fnModal;
        /// <summary>
        /// A unique folder per test instance, used as the application and user data paths, so
        /// caches and mail files never mix between tests.
        /// </summary>
        readonly string sAppDir = Path.Combine(Path.GetTempPath(), "wrench-main-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xunit makes a new instance for each test, so the timer, lists and folder belong to one
        /// test.
        /// </summary>
        public MainWindowJobTests()
        {
            // The innermost modal window (a module's dialog or a message box) is noted with what it
            // shows, offered once to fnModal (true keeps it open), then closed.
            tmrModal.Tick += (s, e) =>
            {
                // The last modal form in OpenForms is the one opened most recently, which is the
                // one whose modal loop is running.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal);
                if (f == null) return;
                // First sight: record the text and let the test act before any closing.
                if (!lstSeen.Contains(f))
                {
                    lstSeen.Add(f);
                    lstModals.Add(Shown(f));
                    if (fnModal != null && fnModal(f)) return;
                }
                // Setting Cancel before Close ends the modal loop so the caller of ShowDialog gets
                // Cancel back.
                f.DialogResult = DialogResult.Cancel;
                f.Close();
            };
            tmrModal.Start();
            // Created before any test code runs, because tests write cache, mail and report files
            // into it.
            Directory.CreateDirectory(sAppDir);
        }

        /// <summary>
        /// A file beside the program (Application.StartupPath, the runner's folder under xunit) that
        /// the test writes or needs: put back as it was when the test ends.
        /// </summary>
        readonly Dictionary<string, string> dicStartupFiles = new Dictionary<string, string>();
        /// <summary>
        /// Records the file's current text, or null when it does not exist, then copies sCopyFrom
        /// over it when given. Returns the full path beside the program.
        /// </summary>
        string StartupFile(string sName, string sCopyFrom = null)
        {
            string sPath = Path.Combine(Application.StartupPath, sName);
            dicStartupFiles[sPath] = File.Exists(sPath) ? File.ReadAllText(sPath) : null;
            // The full-path comparison skips the copy when the source already is that file.
            if (sCopyFrom != null && Path.GetFullPath(sCopyFrom) != Path.GetFullPath(sPath)) File.Copy(sCopyFrom, sPath, true);
            return sPath;
        }

        /// <summary>
        /// Order matters. Files are restored first. The timer is stopped so it stops closing forms
        /// during teardown. Non-main forms are disposed before the main windows that may own them.
        /// </summary>
        public void Dispose()
        {
            foreach (var kv in dicStartupFiles)
                if (kv.Value == null) File.Delete(kv.Key); else File.WriteAllText(kv.Key, kv.Value);
            tmrModal.Stop();
            // ToList takes a snapshot, because disposing a form removes it from OpenForms while
            // the loop runs.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !lstMains.Contains(f)).ToList()) f.Dispose();
            foreach (Form f in lstMains) f.Dispose();
            // A failure to delete the folder is ignored so teardown never fails the test.
            try { Directory.Delete(sAppDir, true); } catch { }
        }

        /// <summary>A window's title and the text of its controls (a stand-in lists its arguments there).</summary>
        static string Shown(Control c)
        {
            // A message box (Mono's MessageBoxForm) draws its text itself: read it from its fields.
            string sDrawn = c.GetType().Name != "MessageBoxForm" ? "" : string.Join("\n", c.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(fi => fi.Name == "msgbox_text").Select(fi => fi.GetValue(c))) + "\n";
            // Recursive. It yields the title, any drawn message text, then the same for every
            // child control, all joined by newlines. Substring checks therefore find text at any
            // depth.
            return c.Text + "\n" + sDrawn + string.Join("\n", c.Controls.Cast<Control>().Select(Shown));
        }

        /// <summary>
        /// Finds the method by name alone among public and private instance methods, so the name
        /// must not be overloaded. An exception thrown inside arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object o, string sMethod, params object[] aArgs)
        {
            return o.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, aArgs);
        }

        /// <summary>The program's internal service classes, made as frmMain_Load makes them (new X(ref oTools)).</summary>
        static object New(string sType, Tools oTools)
        {
            // Nonpublic binding reaches the internal types and constructors. The single argument
            // array matches their one-parameter constructors taking Tools.
            return Activator.CreateInstance(typeof(frmMain).Assembly.GetType(sType), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { oTools }, null);
        }

        static T Get<T>(object o, string sField)
        {
            // A name that matches no field makes GetField return null, so GetValue throws. A wrong
            // T makes the cast throw.
            return (T)o.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// The main window as its Load leaves it after a login (the services set on Tools, the task
        /// bar and the Tools events served), without the login dialog.
        /// </summary>
        frmMain NewMain(string sLogin = "admin", string sUrl = null)
        {
            // Each main window gets its own fresh server unless a URL is passed. LoginName and
            // UserName are both the given login.
            Tools oTools = new Tools { ServerURL = sUrl ?? TestServer.NewUrl(), LoginName = sLogin, UserName = sLogin, ApplicationName = "Wrench Enterprise" };
            // Both paths point into the per-test folder, which WaitFor checks and the mail test
            // inspect.
            oTools.ApplicationPath = sAppDir;
            oTools.LocalUserAppDataPath = sAppDir;
            frmMain frm = new frmMain();
            // A delegate built for the same target and method compares equal to the one the
            // designer attached, so -= removes it. Show then skips the login, and closing runs
            // none of its closing handler.
            frm.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "frmMain_Load");
            frm.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), frm, "frmMain_FormClosing");
            // From here the services are set on Tools as the comment on NewMain describes, so
            // modules can call back into this window.
            object oImpl = New("WelleRa.cInterfaceImpl", oTools);
            // The implementation's oFrmMDIParent field is pointed at this window; ShowTransmittal
            // later opens its window as a child of it.
            oImpl.GetType().GetField("oFrmMDIParent").SetValue(oImpl, frm);
            oTools.oIShowObj = (IShowObjects)oImpl;
            oTools.oICorrObj = (ICorrespondence)New("WelleRa.cCorrInterImpl", oTools);
            oTools.MainFormObject = frm;
            // The window's private oTools field must be set before HandleEvents and Show, which
            // read it.
            frm.GetType().GetField("oTools", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, oTools);
            UIOperations.EH_UIOperations hUI = (UIOperations.EH_UIOperations)Delegate.CreateDelegate(typeof(UIOperations.EH_UIOperations), frm, "frmMain_UIOperations");
            // UIOperations raises a static event, so this subscription outlives the window unless
            // removed on Dispose below.
            UIOperations.EO_UIOperations += hUI;
            // Without this cleanup, a later test's UI operation would still call into a disposed
            // window.
            frm.Disposed += (s, e) =>
            {
                // The main window's handlers on the framework's static events go with it.
                foreach (FieldInfo fi in typeof(UIOperations).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(fi => typeof(Delegate).IsAssignableFrom(fi.FieldType)))
                {
                    Delegate d = (Delegate)fi.GetValue(null);
                    // Rebuilds each static delegate from the handlers whose target is not this
                    // form, starting from null. When none remain the field becomes null.
                    if (d != null) fi.SetValue(null, d.GetInvocationList().Where(h => h.Target != frm).Aggregate((Delegate)null, Delegate.Combine));
                }
            };
            // Subscribes the window to the Tools events that modules raise, such as
            // oShowTaskDetails and oExternalMail, which several tests fire directly.
            Call(frm, "HandleEvents");
            frm.Show();
            // Recorded so Dispose frees main windows only after their children and dialogs.
            lstMains.Add(frm);
            return frm;
        }

        /// <summary>The explorer in the main window, as ShowExplorerView leaves it.</summary>
        frmWrenchExplorer WithExplorer(frmMain frm)
        {
            // The explorer is created with level 0 and stored in the private oExplorer field
            // before ApplyExplorerObjectSettings, which reads that field.
            Tools oTools = ToolsOf(frm);
            frmWrenchExplorer frmExp = new frmWrenchExplorer(ref oTools, 0);
            frm.GetType().GetField("oExplorer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, frmExp);
            Call(frm, "ApplyExplorerObjectSettings");
            lstModals.Clear(); // the welcome tour that a new user gets with the explorer
            return frmExp;
        }

        /// <summary>
        /// Asserts that GetData returns 1 and gives back the first table as TestServer.Rows formats
        /// it. Expected values such as "1;16|2;16" show fields joined by ';' and rows by '|'.
        /// </summary>
        static string Query(Tools oTools, string sSql)
        {
            DataSet oDs = null;
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, "*," + sSql, ref oDs, ref sErr));
            return TestServer.Rows(oDs.Tables[0]);
        }

        /// <summary>
        /// All statements go in one call. The assertion message is sErr, so a failing statement
        /// shows the server's error.
        /// </summary>
        static void Execute(Tools oTools, params string[] aSql)
        {
            string[] aRes = null;
            string sErr = "";
            Assert.True(oTools.ExecuteSQL(oTools.Native, aSql.Select(q => "*," + q).ToArray(), ref aRes, ref sErr) == 1, sErr);
        }

        /// <summary>Pumps messages until the background thread in the main window's field ends.</summary>
        static void WaitFor(frmMain frm, string sThreadField, Func<bool> fnWhile = null)
        {
            // The thread is read from the field when called, so it must already have been started.
            // A null field makes IsAlive throw.
            System.Threading.Thread t = Get<System.Threading.Thread>(frm, sThreadField);
            DateTime dEnd = DateTime.Now.AddSeconds(20);
            // Pumping messages lets work the thread hands to the UI thread complete. fnWhile lets
            // the caller sample the UI while waiting, and 20 seconds is the limit.
            while (t.IsAlive && DateTime.Now < dEnd) { Application.DoEvents(); if (fnWhile != null) fnWhile(); System.Threading.Thread.Sleep(20); }
            // One last pump handles updates the thread posted just before ending.
            Application.DoEvents();
            Assert.False(t.IsAlive);
        }

        static Tools ToolsOf(frmMain frm) { return Get<Tools>(frm, "oTools"); }

        static Form Child(frmMain frm, string sTitle)
        {
            // Exact title match, first child only; null when no child has that title.
            return frm.MdiChildren.FirstOrDefault(f => f.Text == sTitle);
        }

        [Fact]
        public void StartMenu_entries_open_their_modules_in_the_main_window_with_task_bar_buttons()
        {
            frmMain frm = NewMain();
            // Each click opens its module as a child window. lstModals is checked empty right
            // after, so none of them may show a dialog.
            foreach (string sItem in new[] { "tsmMailNew", "tsmMom", "tsmTransmittal", "tsmDocSearch", "tsmDashBoard" })
                Get<ToolStripMenuItem>(frm, sItem).PerformClick();
            Assert.Empty(lstModals);
            Assert.IsType<Mail.frmInternalMail>(Child(frm, "Mail"));
            // ShowButtons is read by reflection from the Minutes of Meeting window and must be 1.
            Assert.Equal(1, Child(frm, "Minutes of Meeting").GetType().GetField("ShowButtons").GetValue(Child(frm, "Minutes of Meeting")));
            // The transmittal window's shown text names its first argument, which the start menu
            // passes as 1.
            Assert.Contains("Argument 1: 1", Shown(Child(frm, "Document Transmittal")));
            Assert.NotNull(frm.MdiChildren.OfType<Document.frmSearchContainer>().SingleOrDefault());
            Assert.NotNull(frm.MdiChildren.OfType<Dash_Board.frmDashBoardMainUI>().SingleOrDefault());
            ToolStrip tsTaskBar = Get<ToolStrip>(frm, "tsTaskBar");
            foreach (Form f in frm.MdiChildren)
                Assert.Single(tsTaskBar.Items.OfType<ToolStripButton>(), b => b.Text == f.Text);
            // The same entry again brings the open window forward instead of a second one.
            Get<ToolStripMenuItem>(frm, "tsmMailNew").PerformClick();
            Assert.Single(frm.MdiChildren.OfType<Mail.frmInternalMail>());
            // Module > Work Breakdown Structure: the work breakdown picked opens in its window.
            Execute(ToolsOf(frm), "INSERT INTO WBS_HEADER (WBS_ID, WBS_NAME) VALUES (3, 'W3')");
            // Setting DialogResult to OK ends the pick dialog's modal loop itself. Returning true
            // stops the timer cancelling it first, so the seeded work breakdown 3 is picked.
            fnModal = f => { f.DialogResult = DialogResult.OK; return true; };
            Get<ToolStripMenuItem>(frm, "tsmWBS").PerformClick();
            Form frmWbs = Child(frm, "WBS-W3");
            Assert.Equal(3, ((WorkBreakdown.frmWBSMain)frmWbs).iWBS_ID);
            // Picked again after Show Desktop, the open window comes back at its size, with its button.
            System.Drawing.Rectangle rcWbs = frmWbs.Bounds;
            Get<ToolStripButton>(frm, "tsbShowDesktop").PerformClick();
            Get<ToolStripMenuItem>(frm, "tsmWBS").PerformClick();
            Assert.Equal(rcWbs, frmWbs.Bounds);
            Assert.Single(tsTaskBar.Items.OfType<ToolStripButton>(), b => b.Text == "WBS-W3");
        }

        [Fact]
        public void Recent_items_menu_groups_by_type_and_a_click_opens_the_object()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            string sErr = "";
            // Arguments in order are object id, object type, 1, name, kind, login and error. Types
            // 4 and 3 decide the grouping checked below.
            oTools.saveRecentItems(12, 4, 1, "PRJ-12", "PROJECT", "admin", ref sErr);
            oTools.saveRecentItems(7, 3, 1, "TR-7", "TRANS", "admin", ref sErr);
            oTools.saveRecentItems(13, 4, 1, "PRJ-13", "PROJECT", "admin", ref sErr);
            // A row for another login, which must not appear in admin's list.
            oTools.saveRecentItems(99, 4, 1, "OTHER-USER", "PROJECT", "someone", ref sErr);
            // Opening the start menu rebuilds the recent list from the saved rows.
            Call(frm, "tsbStartMenu_DropDownOpening", null, EventArgs.Empty);
            ToolStripMenuItem tsmRecent = Get<ToolStripMenuItem>(frm, "tsmRecent");
            // Transmittals (3) before projects (4), newest first within a type, a separator between.
            Assert.Equal(new[] { "TR-7", "", "PRJ-13", "PRJ-12" }, tsmRecent.DropDownItems.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "" : i.Text));
            // Index 3 is PRJ-12 in the expected order above. Its click opens the project window
            // with that id.
            Call(frm, "tsmRecent_DropDownItemClicked", tsmRecent, new ToolStripItemClickedEventArgs(tsmRecent.DropDownItems[3]));
            Form frmProject = Child(frm, "Project-PRJ-12");
            Assert.Equal(12, ((WorkOrder.frmOrder)frmProject).iProjectId);
            // Index 0 is TR-7. A transmittal click opens the transmittal window with argument 7.
            Call(frm, "tsmRecent_DropDownItemClicked", tsmRecent, new ToolStripItemClickedEventArgs(tsmRecent.DropDownItems[0]));
            Assert.Contains("Argument 1: 7", Shown(Child(frm, "Document Transmittal")));
            Assert.Empty(lstModals);
        }

        [Fact]
        public void Pinning_a_start_menu_entry_shows_it_on_top_for_that_login_only_until_unpinned()
        {
            // Recorded without copying, so the pin settings the program writes to this file beside
            // it are undone after the test.
            StartupFile("WrenchConfig.xml");
            frmMain frm = NewMain("pinner");
            ToolStripMenuItem tsmPinMail = Get<ToolStripMenuItem>(frm, "tsmPinMail");
            Call(frm, "ShowPinnedItems");
            // A fresh login has nothing pinned, so the pinned Mail entry is hidden.
            Assert.False(tsmPinMail.Available);
            // Right click on the Mail entry, then Pin in its menu.
            Call(frm, "tsmMailNew_MouseUp", Get<ToolStripMenuItem>(frm, "tsmMailNew"), new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Get<ToolStripMenuItem>(frm, "cmnuPin").PerformClick();
            // The context menu is closed by hand, as a user's click elsewhere would.
            Get<ContextMenuStrip>(frm, "cmsPinItems").Close();
            Assert.True(tsmPinMail.Available);
            Assert.True(Get<ToolStripSeparator>(frm, "tssPinSeperator").Available);
            // Another login does not see it; the same login does after a new start.
            frmMain frmOther = NewMain("other");
            Call(frmOther, "ShowPinnedItems");
            Assert.False(Get<ToolStripMenuItem>(frmOther, "tsmPinMail").Available);
            // A new window for the same login reads the pin back, as at a new start.
            frmMain frmAgain = NewMain("pinner");
            Call(frmAgain, "ShowPinnedItems");
            Assert.True(Get<ToolStripMenuItem>(frmAgain, "tsmPinMail").Available);
            // The pinned entry opens its module; unpinning it from its own menu hides it.
            tsmPinMail.PerformClick();
            Assert.IsType<Mail.frmInternalMail>(Child(frm, "Mail"));
            Call(frm, "tsmPinMail_MouseUp", tsmPinMail, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Get<ToolStripMenuItem>(frm, "cmnuUnpin").PerformClick();
            Get<ContextMenuStrip>(frm, "cmsUnpinItems").Close();
            Assert.False(tsmPinMail.Available);
            Assert.False(Get<ToolStripSeparator>(frm, "tssPinSeperator").Available);
        }

        [Fact]
        public void Explorer_recent_list_pins_an_item_into_the_pinned_group_and_unpins_it_back()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            string sErr = "";
            oTools.saveRecentItems(12, 4, 1, "PRJ-12", "PROJECT", "admin", ref sErr);
            // Made directly, not through WithExplorer, and shown so its grid has rows to select.
            frmWrenchExplorer frmExp = new frmWrenchExplorer(ref oTools, 0);
            frmExp.Show();
            Call(frmExp, "LoadRecentItems");
            DevExpress.XtraGrid.Views.Grid.GridView gvRecent = (DevExpress.XtraGrid.Views.Grid.GridView)Get<DevExpress.XtraGrid.GridControl>(frmExp, "grdResentList").DefaultView;
            // Reads the stored group of each recent row. The assertions expect 0 once pinned and 1
            // when back among the recent items.
            Func<string> fnGroup = () => { DataSet oDs = null; oTools.LoadRecentItems(ref oDs, "admin", ref sErr); return TestServer.Rows(oDs.Tables[0].DefaultView.ToTable(false, "OBJECT_NAME", "GROUP_TYPE")); };
            // Calls the menu's Opening handler with fresh args. Cancel false means the menu would
            // open, and the handler sets which of Pin and Unpin is available.
            Func<System.ComponentModel.CancelEventArgs> fnMenu = () => { var e = new System.ComponentModel.CancelEventArgs(); Call(frmExp, "cmnuResentItem_Opening", frmExp, e); return e; };
            // Selects the row by its OBJECT_NAME rather than a fixed index, and is called again
            // before each use.
            Action fnSelect = () => { gvRecent.ClearSelection(); gvRecent.SelectRow(Enumerable.Range(0, gvRecent.RowCount).First(h => Convert.ToString(gvRecent.GetRowCellValue(h, "OBJECT_NAME")) == "PRJ-12")); };
            fnSelect();
            // Asserts the recent item context menu does not cancel its own opening for the
            // selected row.
            Assert.False(fnMenu().Cancel);
            Assert.True(Get<ToolStripMenuItem>(frmExp, "tsmPin").Available && !Get<ToolStripMenuItem>(frmExp, "tsmUnpin").Available);
            Call(frmExp, "tsmPin_Click", frmExp, EventArgs.Empty);
            Assert.Equal("PRJ-12;0", fnGroup());
            fnSelect();
            fnMenu();
            Assert.True(Get<ToolStripMenuItem>(frmExp, "tsmUnpin").Available && !Get<ToolStripMenuItem>(frmExp, "tsmPin").Available);
            Call(frmExp, "tsmUnpin_Click", frmExp, EventArgs.Empty);
            Assert.Equal("PRJ-12;1", fnGroup());
        }

        [Fact]
        public void Task_bar_buttons_follow_the_open_windows_and_show_desktop_minimises_them()
        {
            frmMain frm = NewMain();
            ToolStrip tsTaskBar = Get<ToolStrip>(frm, "tsTaskBar");
            Get<ToolStripMenuItem>(frm, "tsmMailNew").PerformClick();
            Get<ToolStripMenuItem>(frm, "tsmTransmittal").PerformClick();
            Form frmMail = Child(frm, "Mail"), frmTrans = Child(frm, "Document Transmittal");
            // A button brings its window back; closing a window removes its button.
            ToolStripButton btnMail = tsTaskBar.Items.OfType<ToolStripButton>().Single(b => b.Text == "Mail");
            frmMail.WindowState = FormWindowState.Minimized;
            btnMail.PerformClick();
            Assert.NotEqual(FormWindowState.Minimized, frmMail.WindowState);
            // The button's Tag holds the window's height and width as "height - width". It must
            // match the full size, not the minimised one.
            Assert.Equal(btnMail.Tag, frmMail.Height + " - " + frmMail.Width);   // at its full size, not the minimised bar's
            frmTrans.Close();
            // The closed window's button is gone and the other window's stays.
            Assert.DoesNotContain(tsTaskBar.Items.OfType<ToolStripButton>(), b => b.Text == "Document Transmittal");
            Assert.Contains(tsTaskBar.Items.OfType<ToolStripButton>(), b => b.Text == "Mail");
            Get<ToolStripButton>(frm, "tsbShowDesktop").PerformClick();
            Assert.Equal(FormWindowState.Minimized, frmMail.WindowState);
            // Minimised windows lose their buttons, leaving only Show Desktop.
            Assert.Equal(new[] { "Show Desktop" }, tsTaskBar.Items.OfType<ToolStripButton>().Select(b => b.Text));
            Get<ToolStripMenuItem>(frm, "tsmMailNew").PerformClick();   // reopened from the start menu: back, with its button
            Assert.NotEqual(FormWindowState.Minimized, frmMail.WindowState);
            Assert.Equal(new[] { "Show Desktop", "Mail" }, tsTaskBar.Items.OfType<ToolStripButton>().Select(b => b.Text));
            Get<ToolStripButton>(frm, "tsbShowDesktop").PerformClick();
            // Show Desktop in the start menu does the same and leaves the explorer open.
            frmWrenchExplorer frmExp = WithExplorer(frm);
            Get<ToolStripMenuItem>(frm, "tsmTransmittal").PerformClick();
            Form frmTrans2 = Child(frm, "Document Transmittal");
            System.Drawing.Rectangle rcTrans = frmTrans2.Bounds;
            Get<ToolStripMenuItem>(frm, "TsishowDesktop").PerformClick();
            Assert.Equal(FormWindowState.Minimized, frmTrans2.WindowState);
            Assert.False(frmTrans2.IsDisposed || frmExp.IsDisposed);
            Assert.True(frmExp.Visible);
            Assert.Equal(new[] { "Show Desktop" }, tsTaskBar.Items.OfType<ToolStripButton>().Select(b => b.Text));
            // No separators are left once only Show Desktop remains.
            Assert.Empty(tsTaskBar.Items.OfType<ToolStripSeparator>());
            Get<ToolStripMenuItem>(frm, "tsmTransmittal").PerformClick();   // reopened: its place and full size, and its button's size
            Assert.Equal(rcTrans, frmTrans2.Bounds);
            // The new button's Tag again holds the restored size, not the minimised one.
            Assert.Equal(rcTrans.Height + " - " + rcTrans.Width, tsTaskBar.Items.OfType<ToolStripButton>().Single(b => b.Text == frmTrans2.Text).Tag);
            Assert.Empty(lstModals);
        }

        [Fact]
        public void Explorer_opens_preferences_control_panel_and_level_configurator_and_switch_plant_asks()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            WithExplorer(frm);
            Get<ToolStripMenuItem>(frm, "tsiPersonalPreferences").PerformClick();
            Get<ToolStripMenuItem>(frm, "tsmControlPanels").PerformClick();
            Get<ToolStripMenuItem>(frm, "tsmGenealogy").PerformClick();
            // Clicked twice. Assert.Single below shows the second click reuses the open level
            // configurator.
            Get<ToolStripMenuItem>(frm, "tsmGenealogy").PerformClick();   // again: the open one, not a second
            Assert.Single(frm.MdiChildren.OfType<Utilities.frmPreferences>());
            Assert.Single(frm.MdiChildren.OfType<Masters.frmControlsettingsContainer>());
            Assert.Single(frm.MdiChildren.OfType<LevelManager.frmLevelManager>());
            Assert.Empty(lstModals);
            // Switch Plant asks through a dialog whose title starts with "Switch Plant". The timer
            // records and cancels it, and it must be the only modal seen.
            Call(frm, "tsiSwitchPlant_Click", frm, EventArgs.Empty);
            Assert.StartsWith("Switch Plant", Assert.Single(lstModals));
        }

        [Fact]
        public void Explorer_My_Wrench_group_opens_the_desktop_and_home_or_a_module_brings_the_folders_back()
        {
            frmMain frm = NewMain();
            frmWrenchExplorer frmExp = WithExplorer(frm);
            var nbcOptions = Get<DevExpress.XtraNavBar.NavBarControl>(frmExp, "nbcOptions");
            var nbgFolders = Get<DevExpress.XtraNavBar.NavBarGroup>(frmExp, "nbgFolders");
            Action fnClickMyWrench = () =>
            {
                Application.DoEvents();
                // The nav bar draws a button per group with the group in its Tag. The one for
                // nbgMyWrench is found and pressed by calling OnMouseDown directly.
                Button btn = nbcOptions.Controls.OfType<Button>().Single(b => b.Tag == Get<object>(frmExp, "nbgMyWrench"));
                Call(btn, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                // Pressing it again must reuse the open workspace window, not open a second one.
                Assert.Single(frm.MdiChildren.OfType<WorkSpace.frmWorkspaceMainUI>());
                Assert.Equal("nbgMyWrench", nbcOptions.ActiveGroup.Name);
            };
            fnClickMyWrench();
            // Home switches the explorer back to the folders group.
            Call(frmExp, "tsHome_Click", frmExp, EventArgs.Empty);
            Assert.Same(nbgFolders, nbcOptions.ActiveGroup);
            fnClickMyWrench();
            // SetActivegroup(1) selects the folders group again after My Wrench.
            frmExp.SetActivegroup(1);
            Assert.Same(nbgFolders, nbcOptions.ActiveGroup);
        }

        [Fact]
        public void About_shows_organisation_version_and_licence_and_its_components_list_compares_versions()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            string[] aRes = null;
            string sErr = "";
            // Seeds the organisation name and database version that the About window must show.
            oTools.ExecuteSQL(oTools.Native, new[] { "*,UPDATE SYS_CONFIG SET ORGANISATION_NAME = N'Acme Works'", "*,UPDATE SERVER_MST SET DB_VERSION = N'7.2'" }, ref aRes, ref sErr);
            // Points the application path at the test's output folder, where the components are
            // found.
            oTools.ApplicationPath = AppDomain.CurrentDomain.BaseDirectory; // the components beside the program
            Assert.Equal(1, new Utilities.frmLogin(ref oTools).Login("admin", "admin", null, ref sErr)); // the licence part refuses: a trial
            DataTable dtComponents = null;
            // On the About window, a Components click is queued with BeginInvoke so it runs inside
            // About's modal loop, and About is kept open. The comparison window's data is copied,
            // and returning false lets the timer close it. About, already seen, is closed on a
            // later tick.
            fnModal = f =>
            {
                if (f is frmAboutWrench) { f.BeginInvoke((Action)(() => Call(f, "btnComponents_Click", f, EventArgs.Empty))); return true; }
                if (f is frmDllComparison) dtComponents = ((DataView)Get<DevExpress.XtraTreeList.TreeList>(f, "xtlWrenchDetails").DataSource).ToTable();
                return false;
            };
            Get<ToolStripMenuItem>(frm, "tsiAbout").PerformClick();
            // Exactly two modals: the About window, then the components list opened from it.
            Assert.Equal(2, lstModals.Count);
            Assert.Contains("Acme Works", lstModals[0]);
            Assert.Contains("Version : 7.2", lstModals[0]);
            Assert.Contains("TRIAL LICENSE", lstModals[0]);
            Assert.Contains("Not Applicable", lstModals[0]);
            // Components: the server's DLL rows with the version found beside the program.
            Assert.Contains(dtComponents.Rows.Cast<DataRow>(), r => r["VI_COMPONENT"].ToString() == "Shared.dll" && r["FILE_VERSION"].ToString().Length > 0);
        }

        [Fact]
        public void F1_offers_the_help_topics_of_the_window_in_front()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            Get<ToolStripMenuItem>(frm, "tsmMailNew").PerformClick();
            // The window opened last, the mail window just opened, whose ProductName and Name key
            // the help rows below.
            Form frmTop = Application.OpenForms[Application.OpenForms.Count - 1];
            // Version.xml is copied beside the program from the test output folder and put back by
            // Dispose.
            StartupFile("Version.xml", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Version.xml"));
            string[] aRes = null;
            string sErr = "";
            // Two topics for the mail window, one for another form, and two with an empty module
            // name for the explorer.
            oTools.ExecuteSQL(oTools.Native, new[] { "*,INSERT INTO HELP_CONTEXTS (ID, MODULE_NAME, FORM_NAME, CONTEXT_ID, FILE_NAME, HELP_DESC) VALUES (1, N'" + frmTop.ProductName + "', N'" + frmTop.Name + "', 41, N'Mail.chm', N'Sending mail'), (2, N'" + frmTop.ProductName + "', N'" + frmTop.Name + "', 42, N'Mail.chm', N'Mail folders'), (3, N'Other', N'frmOther', 43, N'Other.chm', N'Other'), (4, N'', N'frmWrenchExplorer', 51, N'Explorer.chm', N'Browsing'), (5, N'', N'frmWrenchExplorer', 52, N'Explorer.chm', N'Folders')" }, ref aRes, ref sErr);
            DataTable dtTopics = null;
            string sTopics = null;
            fnModal = f =>
            {
                if (!(f is frmHelpContext)) return false;
                // Copies the help dataset, then reads the listed texts from the tree's tcHelpDesc
                // column. Returning false lets the timer close the dialog.
                dtTopics = Get<DataSet>(f, "oDsHelp").Tables[0];
                // The topics the dialog lists (its Topic column).
                sTopics = string.Join("|", Get<DevExpress.XtraTreeList.TreeList>(f, "xtlHelp").Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetValue(Get<object>(f, "tcHelpDesc"))));
                return false;
            };
            // GetHelp runs with an empty point, as an F1 press would, and must pick the front mail
            // window's topics.
            Call(frm, "GetHelp", frm, new HelpEventArgs(Point.Empty));
            Assert.IsType<frmHelpContext>(lstSeen.Single());
            // Only the mail window's rows, 41 and 42, survive the filter; the other form's and the
            // explorer's are left out.
            Assert.Equal("41|42", TestServer.Rows(dtTopics.DefaultView.ToTable(false, "CONTEXT_ID")));
            Assert.Equal("Sending mail|Mail folders", sTopics);

            // The explorer's help: the user picks "Folders" and clicks Open, which ends the dialog's modal run
            // (a dialog only hidden keeps the other windows disabled under Mono).
            DialogResult eResult = DialogResult.None;
            fnModal = f =>
            {
                var tl = Get<DevExpress.XtraTreeList.TreeList>(f, "xtlHelp");
                tl.Selection.Clear();
                // Node 1 is the explorer's second topic, Folders, in the order inserted.
                tl.Nodes[1].Selected = true;
                // Queued so the click runs inside the dialog's modal loop. eResult records what
                // the dialog's own button set.
                f.BeginInvoke(new Action(() => { Call(f, "btnSelect_Click", null, EventArgs.Empty); eResult = f.DialogResult; }));
                return true;
            };
            frmWrenchExplorer frmExpl = new frmWrenchExplorer(ref oTools, 0);
            frmExpl.Show();
            Call(frmExpl, "ShowHelpFile");
            // OK, not the timer's Cancel, shows the Open button itself ended the dialog.
            Assert.Equal(DialogResult.OK, eResult);
        }

        [Fact]
        public void Pdf_report_checking_fetches_a_converted_report_and_stops_its_timer_when_none_is_pending()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            string sFile = Path.Combine(sAppDir, "Monthly.rpt"), sErr = "";
            // The report file's text is checked later in the cache, so the fetched PDF must arrive
            // byte for byte as stored.
            File.WriteAllText(sFile, "%PDF report");
            int iFileID = 0;
            // Stores the file on the server and returns its id in iFileID, which the report view
            // below points at.
            Assert.Equal(1, oTools.oIShowObj.Add_File(ref iFileID, sFile, ref sErr));
            // Two existing requests, one for admin and one for another login, whose rows must stay
            // unchanged.
            Execute(oTools, "INSERT INTO PDF_CONVERSION_REQUEST (LOGIN_NAME, OBJECT_TYPE, QUEUE_ID, STATUS, FILE_ID, ORIGINAL_FILENAME) VALUES (N'admin', 16, 1, 2, 0, N'Old.rpt'), (N'other', 16, 2, 1, 0, N'Theirs.rpt')");
            Execute(oTools, "INSERT INTO REPORT_CONFIG_VIEW (VIEW_ID, VIEW_NAME, MODE, RDL_FILE_ID, RDL_FILE_NAME) VALUES (3, N'Monthly', 1, " + iFileID + ", N'Monthly.rpt')");
            Timer timPDFReport = Get<Timer>(frm, "timPDFReport");
            // The user shows the seed's Reports level and double-clicks its view: Open Report queues the view's report file and starts the checking.
            oTools.ApplicationPath = AppDomain.CurrentDomain.BaseDirectory; // the explorer's default views beside the program
            frmWrenchExplorer frmExp = WithExplorer(frm);
            // Activation loads the explorer's level tree from the default views beside the
            // program.
            Call(frmExp, "frmWrenchExplorer_Activated", frmExp, EventArgs.Empty);
            var tl = Get<DevExpress.XtraTreeList.TreeList>(frmExp, "xtlExplorer");
            // The root's child whose GENO_KEY is "7" is focused, which the comment above calls the
            // Reports level.
            tl.FocusedNode = tl.Nodes[0].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => n["GENO_KEY"].ToString() == "7");
            // Checked so the grid shows the level's content, where the Monthly view is row 0.
            Get<CheckBox>(frmExp, "chkAlwaysContent").Checked = true;
            var gv = Get<DevExpress.XtraGrid.Views.Grid.GridView>(frmExp, "gvObjects");
            Assert.Equal("Monthly", gv.GetRowCellValue(0, "ITEM_NO"));
            gv.SelectRow(0);
            // The double-click adds a request with QUEUE_ID 3 and OBJECT_TYPE 4, checked below,
            // and enables the timer.
            Call(frmExp, "gcObjets_DoubleClick", frmExp, EventArgs.Empty);
            Assert.True(timPDFReport.Enabled);
            // A tick starts the background thread in oStartBackgroundPDFReports, which fetches the
            // report into the cache folder.
            Call(frm, "timPDFReport_Tick", frm, EventArgs.Empty);
            WaitFor(frm, "oStartBackgroundPDFReports");
            Assert.Equal("%PDF report", File.ReadAllText(Path.Combine(sAppDir, "Cache", "Monthly.pdf")));
            Assert.Equal("1;16|2;16|3;4", Query(oTools, "SELECT QUEUE_ID, OBJECT_TYPE FROM PDF_CONVERSION_REQUEST ORDER BY QUEUE_ID"));
            // The timer stays on after a fetch, and the next tick checks again.
            Assert.True(timPDFReport.Enabled);
            // Only finished requests are left for this user: the check stops the timer.
            Call(frm, "timPDFReport_Tick", frm, EventArgs.Empty);
            WaitFor(frm, "oStartBackgroundPDFReports");
            Assert.False(timPDFReport.Enabled);
            // The stop flag is left cleared after the timer stops.
            Assert.False(oTools.bStopReportChecking);
            Assert.Empty(lstModals);
        }

        [Fact]
        public void Mail_timer_fetches_the_mail_in_the_background_and_reports_on_the_task_bar()
        {
            frmMain frm = NewMain();
            WithExplorer(frm);
            Tools oTools = ToolsOf(frm);
            Timer timMail = Get<Timer>(frm, "timMailIntervel");
            // The user sets a two-minute interval in the mail configuration, which the Mail module asks the main window for.
            int iInterval = 2;
            // iInterval is captured, so changing it later changes what the next configuration
            // dialog is given. AcceptButton is clicked to save it.
            fnModal = f => { if (!(f is Mail.frmExternalMailConfigure)) return false; Get<TextBox>(f, "txtMailInterval").Text = iInterval.ToString(); ((Button)f.AcceptButton).PerformClick(); return true; };
            // The Tools event is served by the main window through HandleEvents, which opens the
            // configuration dialog and sets the timer from its answer.
            oTools.oExternalMail(frm, EventArgs.Empty);
            Assert.True(timMail.Enabled);
            ToolStripItem tslProcessing = Get<ToolStripItem>(frm, "tslProcessing");
            var lstShown = new List<string>();
            Call(frm, "timMailIntervel_Tick", frm, EventArgs.Empty);
            // The first tick does not start the mail thread, so the field is still null.
            Assert.Null(Get<System.Threading.Thread>(frm, "oStartBackgroundMailing"));
            Call(frm, "timMailIntervel_Tick", frm, EventArgs.Empty);
            // While the thread runs, each new text of the processing panel is collected. The
            // delegate's return value is ignored by WaitFor.
            WaitFor(frm, "oStartBackgroundMailing", () => { if (tslProcessing.Available && !lstShown.Contains(tslProcessing.Text)) lstShown.Add(tslProcessing.Text); return true; });
            Assert.Contains("Getting mails completed.", lstShown);
            Assert.DoesNotContain(lstShown, t => t.StartsWith("Error"));
            // The inbox is written under the per-test folder, in Mail and then the login name.
            Assert.True(File.Exists(Path.Combine(sAppDir, "Mail", "admin", "GETINBOX.xml")));
            // After a while the panel goes. The interval is kept for the user's next login; a zero interval stops the timer.
            Assert.False(tslProcessing.Available);
            // The saved interval is read back from USER_MSTR for admin.
            Assert.Equal("2", Query(oTools, "SELECT MAIL_INTERVAL FROM USER_MSTR WHERE LOGIN_NAME = 'admin'"));
            iInterval = 0;
            oTools.oExternalMail(frm, EventArgs.Empty);
            // A zero interval, given by the dialog on this second call, disables the timer.
            Assert.False(timMail.Enabled);
        }

        [Fact]
        public void Background_routing_answers_the_module_request()
        {
            frmMain frm = NewMain();
            WithExplorer(frm);
            Tools oTools = ToolsOf(frm);
            // A module asks for background routing of everything: the thread takes the request over once.
            oTools.bRouteAll = true;
            // The request event is served by the main window, which starts the thread in
            // oStartBackgroundRouting.
            oTools.eBackgroundRouting();
            WaitFor(frm, "oStartBackgroundRouting");
            // The thread clears the flag, so the request is taken only once.
            Assert.False(oTools.bRouteAll);
            // Tools keeps a reference to the same thread the window started.
            Assert.Same(Get<System.Threading.Thread>(frm, "oStartBackgroundRouting"), oTools.oBackgroundRouting);
            Assert.Empty(lstModals);
        }

        [Fact]
        public void Module_requests_reach_the_window_they_ask_for_with_their_arguments()
        {
            frmMain frm = NewMain();
            Tools oTools = ToolsOf(frm);
            var lstWindows = new List<Form>();
            // Every dialog is recorded in order and left for the timer to close, so each call
            // below returns.
            fnModal = f => { lstWindows.Add(f); return false; };
            // IShowObjects: a transmittal in the main window; a task and a meeting as dialogs.
            oTools.oIShowObj.ShowTransmittal(5);
            Assert.Contains("Argument 1: 5", Shown(Child(frm, "Document Transmittal")));
            oTools.oIShowObj.ShowTaskDetails(7, 2);
            string sErr = "";
            // ShowMOM reports success with 1. Its dialog is the second modal seen, checked through
            // lstModals[1].
            Assert.Equal(1, oTools.oIShowObj.ShowMOM(3, ref oTools, ref sErr));
            // Tools events that frmMain.HandleEvents serves.
            oTools.oShowTaskDetails(9);
            // ICorrespondence.
            oTools.oICorrObj.ShowEmailSignature("admin", true);
            // Order of the dialogs: the task from ShowTaskDetails, the meeting, the task from the
            // Tools event, then the signatures dialog.
            Assert.Equal(new[] { "WorkBreakdown.frmTaskDetails", "MOM.frmMOM", "WorkBreakdown.frmTaskDetails", "Correspondence.frmSignatures" }, lstWindows.Select(f => f.GetType().FullName));
            var oTask = (WorkBreakdown.frmTaskDetails)lstWindows[0];
            Assert.Equal(7, oTask.iTask_ID);
            // ShowTaskDetails(7, 2) opens the task in edit mode.
            Assert.Equal(WorkBreakdown.frmTaskDetails.OperationMode.EDIT, oTask.eOperationMode);
            Assert.Contains("Argument 1: 3", lstModals[1]);
            Assert.True(((MOM.frmMOM)lstWindows[1]).CalledFromDocUsageInfo);
            var oTaskFromEvent = (WorkBreakdown.frmTaskDetails)lstWindows[2];
            Assert.Equal(9, oTaskFromEvent.iTask_ID);
            // The event's task records 1 in iCalledFromUsageInformation.
            Assert.Equal(1, oTaskFromEvent.iCalledFromUsageInformation);
            Assert.Contains("sLoginName = admin", lstModals[3]);
            // The signatures dialog's text shows the login and the user master flag it was given.
            Assert.Contains("bUserMaster = True", lstModals[3]);
            // IExplorer: a folder rule's conditions split into the values they set, an In list written without a space too.
            IExplorer oExplorer = WithExplorer(frm);
            DataSet oDsSplit = null;
            // Run on a pool thread with a five-second limit, so a hang fails the test instead of
            // stalling it.
            var tSplit = System.Threading.Tasks.Task.Run(() => oExplorer.GetItSplit("(DOC_INFO.DOC_TYPE_NAME In('Drawing'))", 0, ref oDsSplit, ref sErr));
            Assert.True(tSplit.Wait(5000));
            Assert.Equal(1, tSplit.Result);
            // In('Drawing') with no space still splits into the DOC_TYPE_NAME column, the value
            // Drawing and 1 in the IN column.
            Assert.Equal("DOC_TYPE_NAME;Drawing;1", TestServer.Rows(oDsSplit.Tables[0].DefaultView.ToTable(false, "PROPERTY_COLUMN_NAME", "PROPERTY_VALUE", "IN")));
        }
    }
}
