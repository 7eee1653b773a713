/*
 * Tests that drive the desktop forms through reflection and check the results in the database and
 * in exported files. The areas covered are the personal-folder archive export, the user and
 * operation log reports, the explorer's task context menu and the document web links. Call and
 * Field reach private handlers and designer fields by name. Modal runs an action while a
 * message-pumped timer catches each modal window it opens, then answers or closes that window and
 * records its title. Each test starts its own session with Session and seeds rows through SQL or
 * AddDocs before clicking handlers. It then reads tables back through Q and TestServer.Rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OfficeOpenXml;
using Shared;
using WelleRa;
using Xunit;

namespace WrenchENT.Tests
{
    /// <summary>Personal-folder archive, task menu, log reports, document web link.</summary>
    public class ReportJobTests
    {
        /// <summary>
        /// Covers instance and static members of any visibility, so private event handlers and
        /// designer-generated control fields can be reached by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

        /// <summary>
        /// Looks the method up on the runtime type by name alone, so an overloaded name throws
        /// AmbiguousMatchException. A missing name makes Invoke fail on null, and any exception
        /// thrown by the handler arrives wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string sName, params object[] a) { return o.GetType().GetMethod(sName, Any).Invoke(o, a); }
        /// <summary>
        /// Private fields declared on a base class are not returned by GetField on the derived
        /// type. The cast throws if the field holds another type.
        /// </summary>
        static T Field<T>(object o, string sName) { return (T)o.GetType().GetField(sName, Any).GetValue(o); }

        /// <summary>Runs the action; each modal window that opens meanwhile goes to onOpen (else it is closed). Returns their titles (message boxes: "title: text").</summary>
        static List<string> Modal(Action act, Action<Form> onOpen = null)
        {
            // Titles of the windows caught while the action runs, in the order the timer found
            // them.
            var lst = new List<string>();
            // Snapshot of the windows already open, so a form the test showed beforehand is never
            // treated as a new dialog.
            var aBefore = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks on the UI thread, and only while messages are pumped:
            // inside a modal window's own loop or during Application.DoEvents. A blocking
            // ShowDialog in the action therefore still gets answered.
            var tmr = new System.Windows.Forms.Timer { Interval = 50 };
            tmr.Tick += (s, e) =>
            {
                // Copied to a list first, because closing a form changes Application.OpenForms
                // during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Hidden and modeless windows are ignored.
                    if (aBefore.Contains(f) || !f.Visible || !f.Modal) continue;
                    // Marking the form as seen means it is reported and handled once, even if
                    // onOpen leaves it open for a later tick.
                    aBefore.Add(f);
                    // Forms that carry a msgbox_text field are recorded with their text as well,
                    // which gives entries such as "Title: message".
                    FieldInfo fi = f.GetType().GetField("msgbox_text", Any);
                    lst.Add(fi != null ? f.Text + ": " + fi.GetValue(f) : f.Text);
                    // Without a handler every caught window is closed, so an unexpected dialog
                    // cannot leave the test hanging.
                    if (onOpen != null) onOpen(f); else f.Close();
                }
            };
            tmr.Start();
            // The timer is stopped in finally, so a failing action cannot leave ticks running into
            // later code.
            try { act(); } finally { tmr.Stop(); tmr.Dispose(); }
            return lst;
        }

        /// <summary>
        /// Each test gets a fresh Tools from the test server, acting under the administrator's user
        /// name.
        /// </summary>
        static Tools Session()
        {
            Tools oTools = TestServer.NewTools();
            oTools.UserName = "Administrator";
            return oTools;
        }

        static DataTable Q(Tools oTools, string sSql, params object[] a) { return ServerCore.AppServer.Connect(oTools.ServerURL).Query(sSql, a); }

        /// <summary>Adds documents (their files to the vault) under the Documents level through the Document stand-in; returns their ids.</summary>
        static int[] AddDocs(Tools oTools, params string[] aNames)
        {
            // A new GUID-named temp folder keeps files from different calls and tests from
            // colliding.
            string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            var lst = new List<int>();
            foreach (string sName in aNames)
            {
                string sFile = Path.Combine(sDir, sName);
                // The text "content of <name>" is what the archive test later reads back from the
                // exported copy.
                File.WriteAllText(sFile, "content of " + sName);
                int iDoc = 0, iWf = 0, iMail = 0;
                string sCaption = "", sErr = "";
                DataSet oDs = null;
                // One Add call per file, each expected to return 1. The new document's id comes
                // back through the iDoc reference, so the returned array lines up with aNames.
                Assert.Equal(1, new Document.DocumentTools(ref oTools).Add(-1, ref iDoc, ref iWf, false, ref oDs, -1, -1, ref sCaption, 0, 2, ref iMail, -1, null, ref sErr, new StringCollection { sFile }));
                lst.Add(iDoc);
            }
            return lst.ToArray();
        }

        // ---------------------------------------------------------------- 14 Archive

        [Fact]
        public void Archive_exports_the_folder_tree_with_its_files_and_an_xlsx_index()
        {
            Tools oTools = Session();
            int iRoot, iChild;
            using (var oExplorer = new frmWrenchExplorer(ref oTools, 0))
            {
                // The slash in "Proj/A" cannot appear in a folder name on disk, and the export
                // writes it as "Proj-A" in both folder and workbook names.
                iRoot = (int)Call(oExplorer, "CreatePersonalFolder", 0, "Proj/A");
                iChild = (int)Call(oExplorer, "CreatePersonalFolder", iRoot, "Specs");
            }
            int[] aDocs = AddDocs(oTools, "plan.txt", "spec.txt");
            string sErr = "";
            var oUt = new Utilities.DocumentTools(ref oTools);
            // The first document goes into the root folder and the second into its Specs
            // subfolder, so the export has to walk the tree.
            Assert.Equal(1, oUt.UpdateInPersonalFolder(iRoot, aDocs[0], ref sErr, (int)Enumerators.Objects.Document, 0, false));
            Assert.Equal(1, oUt.UpdateInPersonalFolder(iChild, aDocs[1], ref sErr, (int)Enumerators.Objects.Document, 0, false));
            // A fresh, existing output folder per run, so the file checks below see only this
            // export.
            string sOut = Path.Combine(Path.GetTempPath(), "arc" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sOut);

            string sPage = "";
            using (var oArchive = new frmPersonalFolderArchive(ref oTools, iRoot))
            {
                var lstBoxes = Modal(() =>
                {
                    oArchive.Show();
                    Application.DoEvents();
                    var wiz = Field<DevExpress.XtraWizard.WizardControl>(oArchive, "wizControl");
                    var btnNext = Field<Button>(wiz, "btnNext");
                    // The path is typed into the box instead of being picked through a browse
                    // dialog.
                    Field<TextBox>(oArchive, "txtFilePath").Text = sOut;   // typed, as a user may
                    // Next is clicked until the process page is reached. If the wizard never gets
                    // there, this loop does not end.
                    while (wiz.SelectedPage.Name != "WPProcess") { btnNext.PerformClick(); Application.DoEvents(); }
                    // The export runs on a worker thread; the loop pumps messages while waiting,
                    // so whatever the thread posts back to the form can run.
                    Thread th = oArchive.oTHProcessImportResult;
                    while (th != null && th.IsAlive) { Application.DoEvents(); Thread.Sleep(20); }
                    Application.DoEvents();
                    sPage = wiz.SelectedPage.Name;
                });
                // Page and dialog titles are joined into one string, so a failure shows both.
                // Success is the completion page with no dialog at all.
                Assert.Equal("WPCompletion|", sPage + "|" + string.Join("; ", lstBoxes));
            }
            // Each folder's documents are copied into a "1.Documents" subfolder beneath the
            // folder's own path.
            Assert.Equal("content of plan.txt", File.ReadAllText(Path.Combine(sOut, "Proj-A", "1.Documents", "plan.txt")));
            Assert.Equal("content of spec.txt", File.ReadAllText(Path.Combine(sOut, "Proj-A", "Specs", "1.Documents", "spec.txt")));
            // The index workbook is named W_ARCHIVE_ plus the root folder's exported name and sits
            // at the top of the destination.
            using (var oPkg = new ExcelPackage(new FileInfo(Path.Combine(sOut, "W_ARCHIVE_Proj-A.xlsx"))))
            {
                ExcelWorksheet oSheet = oPkg.Workbook.Worksheets["Main documents"];
                Assert.NotNull(oSheet);
                Assert.NotNull(oPkg.Workbook.Worksheets["Attachment"]);
                // a row per document: its number, and its copied file linked relative to the workbook's folder
                Assert.Equal(3, oSheet.Dimension.End.Row);
                // Rows 2 and 3 are the two data rows under the header. A cell holding a formula is
                // read as "=" plus the formula, so the hyperlink target can be compared.
                var lstRows = Enumerable.Range(2, 2).Select(r => Enumerable.Range(1, oSheet.Dimension.End.Column).Select(c => oSheet.Cells[r, c].Formula.Length > 0 ? "=" + oSheet.Cells[r, c].Formula : oSheet.Cells[r, c].Text).ToList()).ToList();
                // Header lookups give a 1-based Excel column, and subtracting one turns it into an
                // index into the row lists built above.
                int iDocNo = Enumerable.Range(1, oSheet.Dimension.End.Column).First(c => oSheet.Cells[1, c].Text == "Document Number") - 1;
                int iLink = Enumerable.Range(1, oSheet.Dimension.End.Column).First(c => oSheet.Cells[1, c].Text == "Current Revision") - 1;
                // Document numbers pad the id to five digits, so id 7 gives "DOC-00007". The
                // hyperlink paths are relative, and the pairs are sorted because row order is not
                // fixed.
                Assert.Equal(new[] { "DOC-" + aDocs[0].ToString("00000") + " =HYPERLINK(\"Proj-A\\1.Documents\\plan.txt\",\"plan.txt\")",
                    "DOC-" + aDocs[1].ToString("00000") + " =HYPERLINK(\"Proj-A\\Specs\\1.Documents\\spec.txt\",\"spec.txt\")" },
                    lstRows.Select(r => r[iDocNo] + " " + r[iLink]).OrderBy(x => x).ToArray());
            }
            // the destination is kept for the next export of this folder
            Assert.Equal(sOut, Q(oTools, "SELECT DESTINATION_FOLDER FROM PF_ARCHIVE_CACHE WHERE FOLDER_ID = @p0", iRoot).Rows[0][0]);
        }

        // ---------------------------------------------------------------- 16 Log reports

        static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }

        /// <summary>Answers a save-file dialog with the path (its file-name box and Save button).</summary>
        static Action<Form> SaveAs(string sPath)
        {
            return f =>
            {
                // Picks the first combo of exactly type ComboBox that accepts typed text, and
                // skips drop-down-list combos, which cannot take a path.
                ComboBox cbo = All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList);
                cbo.Text = sPath;
                // The ampersand is stripped so a mnemonic such as "&Save" still matches.
                All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
        }

        /// <summary>A user "bob" in the group "Designers"; admin and bob log in through the gateway (USER_LOG rows).</summary>
        static void TwoUsersLogIn(Tools oTools)
        {
            string[] aRes = null;
            string sErr = "";
            // The second user copies the admin row's password, which is why each login below can
            // pass "admin" as the password. The group with code 2 holds only the second user.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] {
                "*,INSERT INTO USER_MSTR (USER_ID, LOGIN_NAME, USER_NAME, PASSWORD) SELECT 2, 'bob', 'Bob Smith', PASSWORD FROM USER_MSTR WHERE LOGIN_NAME = 'admin'",
                "*,INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES ('2', 'Designers')",
                "*,INSERT INTO USERS_IN_GROUP (GROUP_CODE, LOGIN_NAME) VALUES ('2', 'bob')" }, ref aRes, ref sErr));
            // The second user logs in twice, giving two USER_LOG rows for that login that later
            // date filters can tell apart.
            foreach (string sLogin in new[] { "admin", "bob", "bob" })
            {
                string sToken = "", sLoginId = "", sLang = "";
                int iFlag = -1;
                Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, new Nucleus_GateWay.cAccessControl(ref oTools).Login(1, sLogin, "admin", "ws", "host", ref sToken, ref sLoginId, ref iFlag, ref sLang, ref sErr));
            }
            // one of bob's sessions was three days ago
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,UPDATE USER_LOG SET LOGIN_ON = '" + DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss")
                + "' WHERE ROWID = (SELECT MIN(ROWID) FROM USER_LOG WHERE LOGIN_NAME = 'bob')", ref aRes, ref sErr));
        }

        [Fact]
        public void User_log_report_lists_the_picked_users_sessions_of_the_day_and_exports_them()
        {
            Tools oTools = Session();
            TwoUsersLogIn(oTools);
            // bob's latest session was on 10 December, a day whose number could also be a month's
            string[] aRes = null;
            string sErr = "";
            // MAX(ROWID) targets the second user's later session, which gets a fixed login and
            // logout on one day.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,UPDATE USER_LOG SET LOGIN_ON = '2026-12-10 09:30:00', LOGOUT_ON = '2026-12-10 10:30:00'"
                + " WHERE ROWID = (SELECT MAX(ROWID) FROM USER_LOG WHERE LOGIN_NAME = 'bob')", ref aRes, ref sErr));
            string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            using (var oReport = new frmUserLogReport(ref oTools))
            {
                var lstBoxes = Modal(() =>
                {
                    oReport.Show();
                    Application.DoEvents();
                    // Clearing first resets the criteria, so only the values set below apply.
                    Call(oReport, "tsbtnClear_Click", null, EventArgs.Empty);          // a whole day: 10 December
                    Field<DateTimePicker>(oReport, "dateTimePicker1").Value = new DateTime(2026, 12, 10);
                    // The range runs from midnight to 23:59 of the same day, which covers the
                    // moved session but not the row three days earlier.
                    Field<DateTimePicker>(oReport, "dateTimePicker2").Value = new DateTime(2026, 12, 10, 23, 59, 0);
                    Field<ComboBox>(oReport, "cboSelection").Text = "Users";
                    // Opens the user picker. The handler below selects the second user's row, and
                    // setting DialogResult closes the modal picker with OK.
                    Call(oReport, "btnSelection_Click", null, EventArgs.Empty);
                }, f =>
                {
                    DataGridView grd = All(f).OfType<DataGridView>().First();
                    grd.ClearSelection();
                    grd.Rows.Cast<DataGridViewRow>().First(r => r.Cells["LOGIN_NAME"].Value.ToString() == "bob").Selected = true;
                    f.DialogResult = DialogResult.OK;
                });
                // Only the picker window appeared, with no warning boxes.
                Assert.Equal(new[] { "Users" }, lstBoxes.ToArray());
                Assert.Empty(Modal(() => Call(oReport, "tsbtnGenerate_Click", null, EventArgs.Empty)));
                var grdLog = Field<DevExpress.XtraGrid.GridControl>(oReport, "grdLog");
                // The grid is bound to a DataView; ToTable copies the rows it currently shows.
                DataTable oDt = ((DataView)grdLog.DataSource).ToTable();
                Assert.Equal(new[] { "bob" }, oDt.Rows.Cast<DataRow>().Select(r => r["LOGIN_NAME"].ToString()).ToArray());
                // The day is shown first and the month second, as the report's query formats it.
                Assert.Equal("10/12/2026", ((DevExpress.XtraGrid.Views.Grid.GridView)grdLog.MainView).GetRowCellDisplayText(0, "DATE"));   // shown as the query gives it
                // The save dialog is answered with the temp path, so the export lands where the
                // checks below read it.
                Modal(() => Call(oReport, "btnExport_Click", null, EventArgs.Empty), SaveAs(sFile));
            }
            string sXml = File.ReadAllText(sFile);
            Assert.Contains("Bob Smith", sXml);
            Assert.Contains("10/12/2026", sXml);
            // The administrator's display name is absent, so only the picked user's sessions were
            // exported.
            Assert.DoesNotContain("Administrator", sXml);
        }

        [Fact]
        public void User_log_report_filters_by_the_picked_user_group()
        {
            Tools oTools = Session();
            TwoUsersLogIn(oTools);
            using (var oReport = new frmUserLogReport(ref oTools))
            {
                oReport.Show();
                Application.DoEvents();
                Call(oReport, "tsbtnClear_Click", null, EventArgs.Empty);
                // The selection type is switched to groups, so the picker lists groups and the
                // report filters by members of the chosen group.
                Field<ComboBox>(oReport, "cboSelection").Text = "User Groups";
                Modal(() => Call(oReport, "btnSelection_Click", null, EventArgs.Empty), f =>
                {
                    DataGridView grd = All(f).OfType<DataGridView>().First();
                    grd.ClearSelection();
                    grd.Rows.Cast<DataGridViewRow>().First(r => r.Cells["GROUP_DESC"].Value.ToString() == "Administrators").Selected = true;
                    f.DialogResult = DialogResult.OK;
                });
                Assert.Empty(Modal(() => Call(oReport, "tsbtnGenerate_Click", null, EventArgs.Empty)));
                DataTable oDt = ((DataView)Field<DevExpress.XtraGrid.GridControl>(oReport, "grdLog").DataSource).ToTable();
                // Only the admin's rows come back, since the second user belongs to the other
                // group.
                Assert.Equal("admin;Administrator", string.Join("|", oDt.Rows.Cast<DataRow>().Select(r => r["LOGIN_NAME"] + ";" + r["USER_NAME"])));
            }
        }

        [Fact]
        public void Log_reports_are_offered_to_administrators_only()
        {
            Tools oTools = Session();
            TwoUsersLogIn(oTools);
            var aEnabled = new List<string>();
            using (var oExplorer = new frmWrenchExplorer(ref oTools, 0))
                foreach (string sLogin in new[] { "bob", "admin" })
                {
                    oTools.LoginName = sLogin;
                    // Security is re-read after each login-name change. Checking the second user
                    // first also shows the items turning back on for the admin, not just staying
                    // on.
                    Call(oExplorer, "CheckSecurity");
                    aEnabled.Add(sLogin + ":" + Field<DevExpress.XtraNavBar.NavBarItem>(oExplorer, "nbiUserLogReport").Enabled + "," + Field<DevExpress.XtraNavBar.NavBarItem>(oExplorer, "nbiOperationsLog").Enabled);
                }
            Assert.Equal(new[] { "bob:False,False", "admin:True,True" }, aEnabled.ToArray());
        }

        /// <summary>Answers a message box with the button of that text.</summary>
        static Action<Form> Press(string sButton)
        {
            // Clicks the first button whose text, with ampersands removed, equals the given label.
            return f => All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == sButton).PerformClick();
        }

        [Fact]
        public void Operation_log_report_lists_the_filtered_operations_and_exports_them()
        {
            Tools oTools = Session();
            int[] aDocs = AddDocs(oTools, "a.txt", "b.txt");
            var oDoc = new Document.DocumentTools(ref oTools);
            string sErr = "";
            DataSet oDs = null;
            // Check-out may show message boxes; each one is answered with OK and not asserted.
            Modal(() =>
            {
                Assert.Equal(1, oDoc.Checkout(aDocs[0], ref oDs, out sErr));
                Assert.Equal(1, oDoc.Checkout(aDocs[1], ref oDs, out sErr));
            }, Press("OK"));
            var lstIn = new List<int> { aDocs[0] };
            // Only the first document is checked back in, so its log holds both a check-out and a
            // check-in. The criteria below keep just the check-out.
            Assert.Equal(1, oDoc.MultipleCheckIn(ref lstIn, ref sErr));
            string sDocNo = "DOC-" + aDocs[0].ToString("00000"), sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            using (var oReport = new frmOperationLogReport(ref oTools))
            {
                oReport.Show();
                Application.DoEvents();
                DataTable oDtCriteria = Field<DataSet>(oReport, "oDsLocal").Tables[0];
                foreach (DataRow dr in oDtCriteria.Rows)
                {
                    string sField = dr["FIELD"].ToString();
                    // Criteria are written straight into the local table. The time window is one
                    // hour either side of now, in the current culture's format, and every other
                    // criterion is blanked.
                    dr["VALUE"] = sField == "DOC_NO" ? sDocNo : sField == "OPERATION" ? "Check Out"
                        : sField == "DT_FROM" ? DateTime.Now.AddHours(-1).ToString() : sField == "DT_TO" ? DateTime.Now.AddHours(1).ToString() : "";
                }
                // the login name is picked with its cell's "..." button, and stays once the cell's editor is posted
                var grdCriteria = Field<DevExpress.XtraGrid.GridControl>(oReport, "GrdCriteria");
                DataGridView dgvCriteria = All(grdCriteria).OfType<DataGridView>().First();
                // Position of the login criterion in the table; it is used to put the grid's
                // current cell on that row's value column.
                int iLoginRow = oDtCriteria.Rows.IndexOf(oDtCriteria.Select("FIELD = 'LOGIN_NAME'")[0]);
                dgvCriteria.CurrentCell = dgvCriteria.Rows[iLoginRow].Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.DataPropertyName == "VALUE");
                // Starting the edit creates the cell's active editor, whose "..." button is
                // searched for next.
                dgvCriteria.BeginEdit(true);
                var gvCriteria = (DevExpress.XtraGrid.Views.Grid.GridView)grdCriteria.MainView;
                Button btnBrowse = All(gvCriteria.ActiveEditor).OfType<Button>().First();
                Modal(() => btnBrowse.PerformClick(), f =>
                {
                    DataGridView grd = All(f).OfType<DataGridView>().First();
                    grd.ClearSelection();
                    grd.Rows.Cast<DataGridViewRow>().First(r => r.Cells["LOGIN_NAME"].Value.ToString() == "admin").Selected = true;
                    f.DialogResult = DialogResult.OK;
                });
                // Posting the editor writes the picked login into the data row. Without it the
                // value would stay in the editor and the row check below would fail.
                gvCriteria.PostEditor();
                Assert.Equal("admin", oDtCriteria.Rows[iLoginRow]["VALUE"]);
                Assert.Empty(Modal(() => Call(oReport, "tsbtnGenerate_Click", null, EventArgs.Empty)));
                DataTable oDt = ((DataView)Field<DevExpress.XtraGrid.GridControl>(oReport, "grdLog").DataSource).ToTable();
                // The column's bound field name is read from the form instead of being written
                // out, so the check follows whatever field the revision column uses.
                string sRevField = Field<DevExpress.XtraGrid.Columns.GridColumn>(oReport, "gcRevNo").FieldName;   // the Revision column shows the query's revision
                // One row: the document, revision 0, the admin login, the check-out operation, and
                // the file name as its description.
                Assert.Equal(sDocNo + ";0;admin;Check Out;a.txt", string.Join("|", oDt.Rows.Cast<DataRow>().Select(r => r["DOC_NO"] + ";" + r[sRevField] + ";" + r["LOGIN_NAME"] + ";" + r["OPERATION"] + ";" + r["DESCRIPTION"])));
                // The export runs here, before the revision, so the file holds only the revision-0
                // result.
                Modal(() => Call(oReport, "btnExport_Click", null, EventArgs.Empty), SaveAs(sFile));
                // once revised, the operation is listed under the earlier revision's label, kept in DOC_INFO_REV with its number
                Assert.Equal(1, oDoc.Revise(aDocs[0], ref sErr));
                string[] aRes = null;
                // The earlier revision's row is given label A and the document number, which the
                // report then joins for the logged operation.
                Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "*,UPDATE DOC_INFO_REV SET REV_NO_VALUE = 'A', DOC_NO = N'" + sDocNo + "' WHERE IDOC_ID = " + aDocs[0] }, ref aRes, ref sErr));
                Assert.Empty(Modal(() => Call(oReport, "tsbtnGenerate_Click", null, EventArgs.Empty)));
                oDt = ((DataView)Field<DevExpress.XtraGrid.GridControl>(oReport, "grdLog").DataSource).ToTable();
                // The same check-out now reports revision A.
                Assert.Equal(sDocNo + ";A;Check Out", string.Join("|", oDt.Rows.Cast<DataRow>().Select(r => r["DOC_NO"] + ";" + r[sRevField] + ";" + r["OPERATION"])));
            }
            string sXml = File.ReadAllText(sFile);
            Assert.Contains(sDocNo, sXml);
            Assert.Contains("Check Out", sXml);
            // The check-in was filtered out of the export.
            Assert.DoesNotContain("Check In", sXml);
        }

        // ---------------------------------------------------------------- 17 Web link

        [Fact]
        public void Web_link_for_documents_is_stored_with_its_expiry_and_handed_to_mail()
        {
            Tools oTools = Session();
            int[] aDocs = AddDocs(oTools, "a.txt", "b.txt");
            string[] aRes = null;
            string sErr = "";
            // Sets the external link host, the external server address and a guest login. The
            // refusal test shows that a missing host and a missing guest each stop link creation.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "*,UPDATE SERVER_MST SET EXTERNAL_ATOM_URL = 'http://atom.example', EXT_SERVER_URL = 'http://wrench.example'",
                "*,UPDATE SYS_CONFIG SET GUEST_USER_LOGIN_NAME = 'admin'" }, ref aRes, ref sErr));
            object oImpl = Services(oTools);
            frmCreateDocumentWebURL oLinkForm = null;
            int iRet = 0;
            // The two document ids are passed as one comma-separated string. Windows other than
            // the link form are closed; on the link form both Create Link and Create Link and Send
            // Mail are pressed.
            var lstBoxes = Modal(() => iRet = (int)Call(oImpl, "CreateAtomDownloadLink", "1,2", "", (int)Enumerators.Objects.Document, aDocs[0] + "," + aDocs[1], new DataSet()), f =>
            {
                oLinkForm = f as frmCreateDocumentWebURL;
                if (oLinkForm == null) { f.Close(); return; }
                Field<Button>(f, "btnCreatelink").PerformClick();
                Field<Button>(f, "btnCreatelinkSendMail").PerformClick();
            });
            Assert.Equal(1, iRet);
            // Only the link form opened.
            Assert.Equal(new[] { "Create Document Web URL" }, lstBoxes.ToArray());
            DataTable oDt = Q(oTools, "SELECT LINK_ID, LINK_KEY, EXPIRY_DATE, OBJECT_TYPE, ALLOW_EXTERNAL_ACCESS FROM WEB_LINK");
            // A single link row covers both documents, which are listed in WEB_LINK_OBJECT.
            Assert.Equal(1, oDt.Rows.Count);
            // the default expiry: the end of the day 15 days ahead
            Assert.Equal(DateTime.Today.AddDays(15).AddSeconds(86399), Convert.ToDateTime(oDt.Rows[0]["EXPIRY_DATE"]));
            Assert.Equal(aDocs[0] + "|" + aDocs[1], TestServer.Rows(Q(oTools, "SELECT OBJECT_ID FROM WEB_LINK_OBJECT ORDER BY OBJECT_ID")));
            string sKey = oDt.Rows[0]["LINK_KEY"].ToString();
            Assert.StartsWith("<a href=http://atom.example/link/" + sKey + ">", oLinkForm.ExternalUrl);
            Assert.StartsWith("<a href=local://Server/link/" + sKey + ">", oLinkForm.InternalUrl);
            // the link's mail is written as a message file holding both links
            Assert.Contains(Directory.GetFiles(Path.Combine(Path.GetTempPath(), "WrenchMail"), "*.eml", SearchOption.AllDirectories),
                f => File.ReadAllText(f).Replace("=\r\n", "").Contains("http://atom.example/link/" + sKey));
        }

        // ---------------------------------------------------------------- 15 Task menu

        /// <summary>A task module's level (GENEALOGY OBJECT 1, under the root) with three tasks of one work breakdown of the seeded project, listed in the explorer's grid as its own field list fetches them.</summary>
        static frmWrenchExplorer TaskGrid(Tools oTools)
        {
            // Only task 1 has internal start and finish dates, which the scheduling test later
            // expects to see as its baseline. All three tasks belong to work breakdown 1.
            string[] aRes = null;
            string sErr = "";
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] {
                "*,INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING) VALUES (10, 1, 1, 1, 'TSK', 'Tasks', 'TSK')",
                "*,INSERT INTO WBS_HEADER (WBS_ID, ORDER_ID, WBS_NAME, STATUS) VALUES (1, 1, 'Design', 0)",
                "*,INSERT INTO WBS_DETAILS (TASK_ID, WBS_ID, TASK_NAME, TASK_LEVEL, TASK_REVNO, WF_TEAM_ID, PERCENT_COMPLETED, INTR_START_DATE, INTR_FINISH_DATE) VALUES "
                    + "(1, 1, 'Survey', 1, 0, 5, 0, '2026-03-01 00:00:00', '2026-03-10 00:00:00'), (2, 1, 'Layout', 1, 0, 5, 0, NULL, NULL), (3, 1, 'Model', 1, 0, 5, 0, NULL, NULL)" }, ref aRes, ref sErr));
            var oFT = new FrameworkTools(ref oTools);
            string sFields = "";
            int iRows = 0;
            // The field list comes first, and it is passed by reference into the detail fetch for
            // level 10, so the grid gets the columns the explorer itself would request.
            oFT.GetFieldstoDisplay(ref sFields, NucleusEnumerators.Nucleus_Objects.Tasks, 0, ref iRows, "");
            DataSet oDs = null;
            Assert.Equal(1, oFT.GetExplorerObjectDetailsNucleus(10, NucleusEnumerators.Nucleus_Objects.Tasks, "", ref sFields, 0, ref iRows, "", ref oDs, ref sErr));
            var oExplorer = new frmWrenchExplorer(ref oTools, 0);
            // CreateControl builds the handles without showing the form, so the grid can bind
            // data. The caller owns the returned explorer and disposes it.
            oExplorer.CreateControl();
            Field<DevExpress.XtraGrid.GridControl>(oExplorer, "gcObjets").DataSource = oDs.Tables[0].DefaultView;
            return oExplorer;
        }

        /// <summary>Selects the grid rows of the tasks and clicks the menu item (its handler).</summary>
        static List<string> Menu(frmWrenchExplorer oExplorer, string sHandler, params int[] aTasks) { return Menu(oExplorer, sHandler, null, aTasks); }

        static List<string> Menu(frmWrenchExplorer oExplorer, string sHandler, Action<Form> onOpen, params int[] aTasks)
        {
            // The selection is cleared, then exactly the rows whose ITEM_ID is listed are
            // selected.
            var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field<DevExpress.XtraGrid.GridControl>(oExplorer, "gcObjets").DefaultView;
            gv.ClearSelection();
            for (int h = 0; h < gv.RowCount; h++)
                if (aTasks.Contains(Convert.ToInt32(gv.GetDataRow(h)["ITEM_ID"]))) gv.SelectRow(h);
            // Fails before the handler runs if a listed id is not in the grid, or if an id is
            // listed twice.
            Assert.Equal(aTasks.Length, gv.SelectedRowsCount);
            // The handler is called with a null sender, as if the menu item were clicked, and any
            // windows it opens are caught by Modal.
            return Modal(() => Call(oExplorer, sHandler, null, EventArgs.Empty), onOpen);
        }

        [Fact]
        public void Task_menu_schedules_runs_flushes_completes_deletes_revises_and_views_the_selected_tasks()
        {
            Tools oTools = Session();
            var lstSpecter = new List<string>();
            using (frmWrenchExplorer oExplorer = TaskGrid(oTools))
            {
                // The steps run in this order on purpose: scheduling and starting the workflow act
                // on task 1, and the workflow run row is checked at status 0 before the later
                // steps.
                Assert.Empty(Menu(oExplorer, "tsmShedule_Click", 1));
                Assert.Empty(Menu(oExplorer, "tsmStartWorkflow_Click", 1));
                Assert.Equal("1;0", TestServer.Rows(Q(oTools, "SELECT OBJECT_ID, STATUS FROM WF_RUN WHERE OBJECT_TYPE = 'TSK'")));
                Assert.Empty(Menu(oExplorer, "tsmFlushWorkflow_Click", 1));
                // Task 2 is completed and task 3 deleted. The final table check shows task 2 at
                // 100 percent and no row for task 3.
                Assert.Empty(Menu(oExplorer, "tsmCompleteTask_Click", 2));
                Assert.Empty(Menu(oExplorer, "tsmDeleteTask_Click", 3));
                // Revising task 1 raises its revision number to 1.
                Assert.Empty(Menu(oExplorer, "tsmReviseTask_Click", 1));
                // The viewer window's first text box is captured before the window is closed.
                Assert.Equal(new[] { "Spectre" }, Menu(oExplorer, "tsmViewSpecter_Click", f => { lstSpecter.Add(f.Controls.OfType<TextBox>().First().Text); f.Close(); }, 2).ToArray());
                // Configure Menu with no saved layout opens nothing and leaves the task menu's later entries on
                Assert.Empty(Modal(() => Call(oExplorer, "tsmTskConfigureMenu_Click", null, EventArgs.Empty)));
                // The first nine menu items are not checked; each item after them must still be
                // available.
                Assert.All(Field<ContextMenuStrip>(oExplorer, "cmnuTask").Items.Cast<ToolStripItem>().Skip(9), i => Assert.True(i.Available, i.Name));
            }
            Assert.Equal("Spectre\r\nArgument 1: 1\r\nArgument 2: 2".Replace("\r\n", Environment.NewLine), lstSpecter.Single());
            // The workflow run for task 1 is at status 1 once all the menu steps have run.
            Assert.Equal("1;1", TestServer.Rows(Q(oTools, "SELECT OBJECT_ID, STATUS FROM WF_RUN WHERE OBJECT_TYPE = 'TSK'")));
            // Task 1 keeps its internal dates as baseline dates; task 2 has none.
            Assert.Equal("1;2026-03-01 00:00:00;2026-03-10 00:00:00;0;1|2;;;100;0",
                TestServer.Rows(Q(oTools, "SELECT TASK_ID, BASELINE_START_DATE, BASELINE_FINISH_DATE, PERCENT_COMPLETED, TASK_REVNO FROM WBS_DETAILS ORDER BY TASK_ID")));
        }

        [Fact]
        public void Related_item_links_the_picked_document_and_copied_tasks_paste_into_the_picked_work_breakdown()
        {
            Tools oTools = Session();
            int[] aDocs = AddDocs(oTools, "a.txt", "b.txt");
            string[] aRes = null;
            string sErr = "";
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "*,INSERT INTO WBS_HEADER (WBS_ID, ORDER_ID, WBS_NAME, STATUS) VALUES (2, 1, 'Build', 0)" }, ref aRes, ref sErr));
            // Answers a grid picker by selecting the row whose column holds the value. Windows
            // without a grid are closed unanswered.
            Func<string, string, Action<Form>> pick = (sCol, sVal) => f =>
            {
                DataGridView grd = All(f).OfType<DataGridView>().FirstOrDefault();
                if (grd == null) { f.Close(); return; }
                grd.ClearSelection();
                grd.Rows.Cast<DataGridViewRow>().First(r => r.Cells[sCol].Value.ToString() == sVal).Selected = true;
                f.DialogResult = DialogResult.OK;
            };
            var lstBoxes = new List<string>();
            // The copy handler keeps copied tasks in this file, so a copy left by an earlier run
            // is removed first. File.Delete ignores a missing file but needs the folder to exist.
            File.Delete(Path.Combine(Application.StartupPath, "WRENCH TEMP", "ExplorerWbs_ClipBoard.XML"));   // the copy's clipboard file
            using (frmWrenchExplorer oExplorer = TaskGrid(oTools))
            {
                // the explorer lists the tasks' level itself, as a click on its node does
                oExplorer.Show();
                // The activation handler is called directly, and the task level's node is focused
                // below, as a click on it would do.
                Call(oExplorer, "frmWrenchExplorer_Activated", oExplorer, EventArgs.Empty);
                Field<CheckBox>(oExplorer, "chkAlwaysContent").Checked = true;
                var tl = Field<DevExpress.XtraTreeList.TreeList>(oExplorer, "xtlExplorer");
                tl.FocusedNode = tl.FindNodeByFieldValue("GENO_KEY", 10);
                tl.FocusedNode.Selected = true;
                Assert.Same(Field<ContextMenuStrip>(oExplorer, "cmnuTask"), Field<DevExpress.XtraGrid.GridControl>(oExplorer, "gcObjets").ContextMenuStrip);   // a task row's right-click opens the task menu
                // Task 2 gets the second document as a related item, picked by IDOC_ID.
                lstBoxes.AddRange(Menu(oExplorer, "tsmAddRelatedItem_Click", pick("IDOC_ID", aDocs[1].ToString()), 2));
                lstBoxes.AddRange(Menu(oExplorer, "tsmCopyTask_Click", 1, 3));
                // Tasks 1 and 3 were copied. Pasting with task 1 selected and breakdown 2 picked
                // adds their copies there.
                lstBoxes.AddRange(Menu(oExplorer, "tsmPasteTask_Click", pick("WBS_ID", "2"), 1));
                // Add task: the work breakdown picked, then the new task's name in the task window
                lstBoxes.AddRange(Menu(oExplorer, "tsmAddtask_Click", f =>
                {
                    // The breakdown picker comes first and is answered with breakdown 2; the task
                    // details window then gets the name and the Add click.
                    if (!(f is WorkBreakdown.frmTaskDetails)) { pick("WBS_ID", "2")(f); return; }
                    All(f).OfType<TextBox>().First(t => !t.ReadOnly).Text = "Review";
                    All(f).OfType<Button>().First(x => x.Text == "Add").PerformClick();
                }));
            }
            // The windows, in order: the related-item picker, the paste picker, the add-task
            // picker, then the task window.
            Assert.Equal(new[] { "Related Item: PRJ Project", "Work Breakdowns", "Work Breakdowns", "Task Details" }, lstBoxes.ToArray());
            // One link row: task 2, the second document, object type 0, link type 1.
            Assert.Equal("2;" + aDocs[1] + ";0;1", TestServer.Rows(Q(oTools, "SELECT TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE FROM WBS_OBJECTS")));
            // Breakdown 1 is unchanged, and breakdown 2 holds the two copies plus the added task.
            Assert.Equal("1;Layout|1;Model|1;Survey|2;Model|2;Review|2;Survey", TestServer.Rows(Q(oTools, "SELECT WBS_ID, TASK_NAME FROM WBS_DETAILS ORDER BY WBS_ID, TASK_NAME")));
        }

        [Fact]
        public void Approval_status_is_set_from_the_pick_and_refused_for_tasks_of_two_work_breakdowns()
        {
            Tools oTools = Session();
            string[] aRes = null;
            string sErr = "";
            // Two approval codes are seeded; pickB below always picks the second one.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "*,INSERT INTO APPROV_STAT_MSTR (APP_STAT_CODE, DESCRIPTION) VALUES ('A', 'Approved'), ('B', 'Rejected')" }, ref aRes, ref sErr));
            using (frmWrenchExplorer oExplorer = TaskGrid(oTools))
            {
                Action<Form> pickB = f =>
                {
                    DataGridView grd = All(f).OfType<DataGridView>().FirstOrDefault();
                    if (grd == null) { f.Close(); return; }
                    grd.ClearSelection();
                    grd.Rows.Cast<DataGridViewRow>().First(r => r.Cells["APP_STAT_CODE"].Value.ToString() == "B").Selected = true;
                    f.DialogResult = DialogResult.OK;
                };
                // Tasks 1 and 2 share breakdown 1, so the update goes through after the picker.
                var lstBoxes = Menu(oExplorer, "tsmUpdateApprovalStatusCode_Click", pickB, 1, 2);
                // task 3 moves to another work breakdown: a selection across both is refused before anything changes
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field<DevExpress.XtraGrid.GridControl>(oExplorer, "gcObjets").DefaultView;
                // Only the grid's copy of task 3 is moved to breakdown 2, not the database row, so
                // the refusal rests on what the grid holds.
                Enumerable.Range(0, gv.RowCount).Select(h => gv.GetDataRow(h)).First(r => r["ITEM_ID"].ToString() == "3")["WBS_ID"] = 2;
                lstBoxes.AddRange(Menu(oExplorer, "tsmUpdateApprovalStatusCode_Click", pickB, 2, 3));
                // The second call shows the refusal box with no picker window before it.
                Assert.Equal(new[] { "Approval Status", "Wrench Enterprise: Please select task(s) of same WBS" }, lstBoxes.ToArray());
            }
            // Task 3 keeps an empty code, so nothing changed for the refused selection.
            Assert.Equal("1;B|2;B|3;", TestServer.Rows(Q(oTools, "SELECT TASK_ID, APP_STATUS_CODE FROM WBS_DETAILS ORDER BY TASK_ID")));
        }

        static object Services(Tools oTools)
        {
            // Creates the internal WelleRa.cInterfaceImpl class from the main form's assembly
            // through its Tools constructor, whatever that constructor's visibility.
            return Activator.CreateInstance(typeof(frmMain).Assembly.GetType("WelleRa.cInterfaceImpl"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { oTools }, null);
        }

        [Fact]
        public void Web_link_is_refused_without_an_atom_host_or_a_guest_user()
        {
            Tools oTools = Session();
            int[] aDocs = AddDocs(oTools, "a.txt");
            object oImpl = Services(oTools);
            Func<int> create = () => (int)Call(oImpl, "CreateAtomDownloadLink", "1", "", (int)Enumerators.Objects.Document, aDocs[0].ToString(), new DataSet());
            int iNoHost = 0, iNoGuest = 0;
            // No external host is set yet, so creation is refused first for the missing host.
            var lstBoxes = Modal(() => iNoHost = create());
            string[] aRes = null;
            string sErr = "";
            // With the host set, the second attempt is refused for the missing guest user.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,UPDATE SERVER_MST SET EXTERNAL_ATOM_URL = 'http://atom.example'", ref aRes, ref sErr));
            lstBoxes.AddRange(Modal(() => iNoGuest = create()));
            Assert.Equal("-1 -1", iNoHost + " " + iNoGuest);
            Assert.Equal(new[] { "Wrench Enterprise: The external address for download links is not set.", "Wrench Enterprise: Guest User is not configured." }, lstBoxes.ToArray());
            // Neither refused attempt left a link row behind.
            Assert.Equal(0, Q(oTools, "SELECT * FROM WEB_LINK").Rows.Count);
        }
    }
}
