using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Shared;
using WelleRa;
using Xunit;

namespace WrenchENT.Tests
{
    /// <summary>
    /// The start, session, settings and messages, and the trial notice, through frmMain's own start
    /// path: frmMain_Load reads WrenchConfig.xml beside the program (Application.StartupPath: the tests run
    /// xunit.console from the tests' output folder, see run-tests.sh), connects to a fresh server, checks
    /// for updates and shows the login, which a timer answers as a user would.
    /// </summary>
    public class StartJobTests : IDisposable
    {
        static readonly BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        readonly string sDir = Application.StartupPath;
        readonly string sUrl = TestServer.NewUrl();
        readonly Dictionary<string, byte[]> oSaved = new Dictionary<string, byte[]>();
        readonly List<KeyValuePair<string, Action<Form>>> qAnswers = new List<KeyValuePair<string, Action<Form>>>();
        Exception exAnswer;
        frmMain oMain;

        public StartJobTests()
        {
            Assert.True(File.Exists(Path.Combine(sDir, "WrenchENT.exe")), "the runner must start from the program's folder: " + sDir);
            foreach (string s in new[] { "WrenchConfig.xml", "Version.xml", "Localization.XML", "MessageMap.xml" })
            {
                string sPath = Path.Combine(sDir, s);
                oSaved[sPath] = File.Exists(sPath) ? File.ReadAllBytes(sPath) : null;
            }
            File.Delete(Path.Combine(sDir, "Localization.XML"));
            File.Delete(Path.Combine(sDir, "MessageMap.xml"));
            string sErr = string.Empty;
            Manager.WriteData("SERVER", "SERVER_URL", sUrl, Path.Combine(sDir, "WrenchConfig.xml"), ref sErr);
        }

        public void Dispose()
        {
            if (oMain != null && !oMain.IsDisposed) Exit();
            foreach (var o in oSaved)
                if (o.Value == null) File.Delete(o.Key); else File.WriteAllBytes(o.Key, o.Value);
        }

        ServerCore.AppServer Db { get { return ServerCore.AppServer.Connect(sUrl); } }
        static T Get<T>(object o, string sName) { return (T)o.GetType().GetField(sName, Any).GetValue(o); }
        static object Call(object o, string sName, params object[] a)
        {
            MethodInfo m = (o as Type ?? o.GetType()).GetMethods(Any).First(x => x.Name == sName && x.GetParameters().Length == a.Length);
            try { return m.Invoke(o is Type ? null : o, a); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>Answers an expected window (by Name or title; the first answer queued for it first) when it shows, as a user would.</summary>
        void Answer(string sForm, Action<Form> aAct) { qAnswers.Add(new KeyValuePair<string, Action<Form>>(sForm, aAct)); }

        static Action<Form> Login(string sPassword)
        {
            return f =>
            {
                Get<TextBox>(f, "txtLogin").Text = "admin";
                Get<TextBox>(f, "txtPassword").Text = sPassword;
                ((Button)f.AcceptButton).PerformClick();
            };
        }

        /// <summary>Runs the message loop (with the answering timer) until bDone or the time is up.</summary>
        void Pump(Func<bool> bDone, Action aStart = null)
        {
            Stopwatch sw = Stopwatch.StartNew();
            using (var oTimer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                oTimer.Tick += (s, e) =>
                {
                    try
                    {
                        Form[] aForms = Application.OpenForms.Cast<Form>().ToArray();
                        if (sw.Elapsed.TotalSeconds > 30)
                            foreach (Form f in aForms.Where(x => x.Modal))
                            {
                                exAnswer = exAnswer ?? new TimeoutException("left open: " + f.Name + " " + f.Text);
                                f.Close();
                            }
                        foreach (var a in qAnswers)
                        {
                            Form f = aForms.FirstOrDefault(x => (x.Name == a.Key || x.Text == a.Key) && x.Visible && !x.IsDisposed);
                            if (f == null) continue;
                            qAnswers.Remove(a);
                            a.Value(f);
                            break;
                        }
                    }
                    catch (InvalidOperationException) { }
                    catch (Exception ex) { exAnswer = exAnswer ?? ex; }
                };
                oTimer.Start();
                if (aStart != null) aStart();
                while (!(bDone() && qAnswers.Count == 0) && sw.Elapsed.TotalSeconds < 30) { Application.DoEvents(); Thread.Sleep(10); }
            }
            if (exAnswer != null) throw exAnswer;
            Assert.True(bDone(), "not done within 30 s");
            Assert.True(qAnswers.Count == 0, "never shown: " + string.Join(", ", qAnswers.Select(a => a.Key)));
        }

        frmWrenchExplorer Explorer { get { return Get<frmWrenchExplorer>(oMain, "oExplorer"); } }
        Tools MainTools { get { return Get<Tools>(oMain, "oTools"); } }

        /// <summary>frmMain's start, the login answered with admin/admin (after the answers given before), then the trial notice (closed unless aNotice answers it).</summary>
        void Start(Action<Form> aNotice = null)
        {
            Answer("frmLogin", Login("admin"));
            Answer("frmDemoVersionInfo", aNotice ?? (f => f.Close()));
            oMain = new frmMain();
            Pump(() => Explorer != null && Get<TreeList>(Explorer, "xtlExplorer").Nodes.Count > 0, () => oMain.Show());
        }

        /// <summary>Closes the main window (exit), without Application.Exit ending the test run's loop.</summary>
        void Exit()
        {
            typeof(frmMain).GetField("bAppClosed", Any).SetValue(oMain, true);
            oMain.Close();
            Application.DoEvents();
        }

        DataTable Sessions() { return Db.Query("SELECT SESSION_TOKEN, LOGOUT_ON FROM USER_LOG WHERE LOGIN_NAME = @p0 COLLATE NOCASE ORDER BY 1", "admin"); }
        static bool Open(DataRow r) { return r["LOGOUT_ON"] == DBNull.Value || Convert.ToDateTime(r["LOGOUT_ON"]).Year <= 1900; }

        // The start shows the login, then the main window with the explorer: the tree holds the
        // seeded levels and the grid the objects of the focused level; the loading window goes away
        // (the welcome window hidden, so nothing shows it before it is closed).
        [Fact]
        public void Start_LoginThenMainWindowWithExplorerOfSeededLevels()
        {
            Db.Execute("UPDATE USER_MSTR SET HIDE_WELCOME_SCREEN = 1");
            // Cancel on the login ends the start quietly: the main window is disposed, showing it throws nothing.
            Answer("frmLogin", f => ((Button)f.CancelButton).PerformClick());
            oMain = new frmMain();
            Pump(() => oMain.IsDisposed, () => oMain.Show());
            Application.DoEvents();   // takes Application.Exit's quit message
            Start();
            Stopwatch sw = Stopwatch.StartNew();
            Pump(() => sw.ElapsedMilliseconds > 1000);
            Assert.Empty(Application.OpenForms.OfType<frmLoadingSplash>());

            Assert.True(oMain.Visible);
            Assert.Same(oMain, Explorer.MdiParent);
            Assert.Equal("ADMIN", MainTools.LoginName);
            TreeList oTree = Get<TreeList>(Explorer, "xtlExplorer");
            Assert.Equal("My Desktop", oTree.Nodes[0].GetValue("LEVEL_DESCRIPTION").ToString());
            Assert.Equal("Project", oTree.Nodes[0].Nodes[0].GetValue("LEVEL_DESCRIPTION").ToString());
            Assert.Equal("Documents", oTree.Nodes[0].Nodes[0].Nodes[0].GetValue("LEVEL_DESCRIPTION").ToString());
            var oGrid = Get<DevExpress.XtraGrid.Views.Grid.GridView>(Explorer, "gvObjects");
            Assert.Equal("PRJ", oGrid.GetRowCellValue(0, "ITEM_NO").ToString());
            Assert.Equal(1, Sessions().Rows.Cast<DataRow>().Count(Open));
            Assert.False(Get<ToolStripItem>(oMain, "tslOutBoxImage").Available);   // nothing pending in the outbox
        }

        // A login with a pending outbox item shows the outbox indicator, until a module's request hides it;
        // the user's mail check interval (mail configuration) starts the mail timer.
        [Fact]
        public void Background_LoginShowsPendingOutboxAndStartsTheMailTimer()
        {
            Db.Execute("INSERT INTO WF_RUN_ROUTING_HISTORY (SENT_BY, STATUS) VALUES ('ADMIN', 0)");
            Db.Execute("UPDATE USER_MSTR SET MAIL_INTERVAL = 5 WHERE LOGIN_NAME = 'admin'");
            Answer("frmWelcome", f => Get<Button>(f, "btnOK").PerformClick());
            try
            {
                Start();
                ToolStripItem tslOutBoxImage = Get<ToolStripItem>(oMain, "tslOutBoxImage");
                Assert.True(tslOutBoxImage.Available);
                UIOperations.eShowOutBoxPendingItem(true);
                Assert.False(tslOutBoxImage.Available);
                Assert.Equal(5, MainTools.iMailIntervel);
                Assert.True(Get<System.Windows.Forms.Timer>(oMain, "timMailIntervel").Enabled);
            }
            finally { Db.Execute("DELETE FROM WF_RUN_ROUTING_HISTORY"); }   // so that the exit asks nothing
        }

        // A wrong password is refused, log off and on again, an expired session is renewed
        // through frmRelogin; exit asks about the outbox (cancel keeps the session), then signs out and
        // empties the temp folder.
        [Fact]
        public void Session_LogOffRefusesWrongPasswordReloginAndExitSignsOut()
        {
            string sRefused = null;
            Answer("frmWelcome", f => Get<Button>(f, "btnOK").PerformClick());
            Start();
            string sFirst = MainTools.sToken;

            Answer("frmLogin", f => { Login("wrong")(f); sRefused = f.Visible ? Get<Label>(f, "lblError").Text : null; });
            Answer("frmLogin", Login("admin"));
            Pump(() => true, () => Call(oMain, "tsilogoff_Click", oMain, EventArgs.Empty));
            Assert.False(string.IsNullOrEmpty(sRefused));
            Assert.NotEqual(sFirst, MainTools.sToken);
            DataTable dt = Sessions();
            Assert.Equal(new[] { false, true }, new[] { sFirst, MainTools.sToken }.Select(t => Open(dt.Select("SESSION_TOKEN = '" + t + "'")[0])));

            // The session expires (no activity for two hours): the web API refuses its token (empty
            // token in the reply), frmRelogin refuses a wrong password and asks again, the right one
            // renews it (under the login name as USER_MSTR has it), and the new token is served.
            Tools oTools = MainTools;
            Func<string> fPost = () => new Nucleus_GateWay.cWebAPI(ref oTools).Post<Nucleus_GateWay.Utilities.DataRequest, Nucleus_GateWay.Utilities.DataResponse>(
                "PersonalFolder/GetPersonalFolderDetails", new Nucleus_GateWay.Utilities.DataRequest { Token = oTools.sToken }).Token;
            Db.Execute("UPDATE USER_LOG SET LAST_ACTIVE_ON = @p0", DateTime.Now.AddHours(-2));
            Assert.Equal(string.Empty, fPost());
            string sBefore = MainTools.sToken, sErr = string.Empty;
            int iRet = 0;
            Answer("frmRelogin", f => { Get<TextBox>(f, "txtPassword").Text = "wrong"; ((Button)f.AcceptButton).PerformClick(); });
            Answer(MainTools.ApplicationName, f => f.Close());
            Answer("frmRelogin", f => { Get<TextBox>(f, "txtPassword").Text = "admin"; ((Button)f.AcceptButton).PerformClick(); });
            Pump(() => iRet != 0, () => iRet = MainTools.Relogin(ref sErr));
            Assert.Equal(1, iRet);
            Assert.All(Db.Query("SELECT LOGIN_NAME FROM USER_LOG").Rows.Cast<DataRow>(), r => Assert.Equal("admin", r[0]));
            Assert.NotEqual(sBefore, MainTools.sToken);
            Assert.Equal(MainTools.sToken, fPost());
            Assert.Equal(1, Sessions().Rows.Cast<DataRow>().Count(Open));

            string sTemp = Path.Combine(Path.GetTempPath(), "WRENCHTEMP", "session-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sTemp);
            File.WriteAllText(Path.Combine(sTemp, "a.txt"), "x");
            File.WriteAllText(sTemp + ".txt", "x");
            Db.Execute("INSERT INTO WF_RUN_ROUTING_HISTORY (SENT_BY, STATUS) VALUES ('ADMIN', 0)");
            Answer("Outbox", f => ((Button)f.CancelButton).PerformClick());
            Pump(() => true, Exit);
            Assert.False(oMain.IsDisposed);
            Assert.Equal(1, Sessions().Rows.Cast<DataRow>().Count(Open));
            Answer("Outbox", f => f.Controls.OfType<Button>().First(b => b.Text == "Exit").PerformClick());
            Pump(() => true, Exit);
            Assert.True(oMain.IsDisposed);
            Assert.Equal(0, Sessions().Rows.Cast<DataRow>().Count(Open));
            Assert.False(Directory.Exists(sTemp) || File.Exists(sTemp + ".txt"));
        }

        // LocaliseSettings builds Localization.XML and MessageMap.xml (the messages) from the database and applies
        // the integration settings; the start-up message is shown and marked read; the welcome's
        // "don't show again" is saved, and the tour from the menu shows it.
        [Fact]
        public void Settings_LocalisationFilesStartupMessageAndTourSaved()
        {
            Db.Execute("INSERT INTO MESSAGE_QUEUE (MESSAGE_ID, LOGIN_NAME, SUBJECT, POPUP_MESSAGE, POPUP_STATUS, DISPLAY_MODE) VALUES (7, @p0, 'Hello', 'Read me', 0, 0)", "ADMIN");
            Db.Execute("UPDATE CONFIG_INTEGRATION SET INTEGRATE_BOM = 1");
            Db.Execute("INSERT INTO LOC_MESSAGE_MASTER (MESSAGE_ID, MESSAGE) VALUES ('M_TEST', 'Test message')");
            Db.Execute("UPDATE SYS_CONFIG SET LOCALIZATION_INDEX_VERSION = 2");
            string sShown = null;
            Answer("frmMessage", f => { sShown = f.Controls.OfType<TextBox>().First().Text; ((Button)f.AcceptButton).PerformClick(); });
            Answer("frmWelcome", f => { Get<CheckBox>(f, "ckbxMsg").Checked = true; Get<Button>(f, "btnOK").PerformClick(); });
            Start();

            Assert.Equal("Read me", sShown);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT POPUP_STATUS FROM MESSAGE_QUEUE WHERE MESSAGE_ID = 7")));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT HIDE_WELCOME_SCREEN FROM USER_MSTR WHERE LOGIN_NAME = 'admin'")));

            // Taking the tour from the menu: the window shows the saved choice, and its update check of
            // the tour's files (none on this server) succeeds.
            bool bSaved = false;
            int iTour = 0;
            Answer("frmWelcome", f => { bSaved = Get<CheckBox>(f, "ckbxMsg").Checked; iTour = (int)Call(f, "DownloadLatest", string.Empty); f.Close(); });
            Pump(() => true, () => Call(oMain, "tsmTakeATour_Click", oMain, EventArgs.Empty));
            Assert.True(bSaved);
            Assert.Equal(1, iTour);
            Assert.Equal(1, MainTools.IntegrateBOM);
            Assert.Equal(0, MainTools.IntegratePart);
            Assert.True(Get<ToolStripMenuItem>(oMain, "tsmBom").Available);
            Assert.False(Get<ToolStripMenuItem>(oMain, "tsmPart").Available);
            // MessageMap.xml holds the messages, and the next start's settings keep it (its version is current).
            string sMap = Path.Combine(sDir, "MessageMap.xml");
            DataSet oDs = new DataSet();
            oDs.ReadXml(sMap);
            Assert.Equal("Test message", oDs.Tables[0].Select("MESSAGE_ID = 'M_TEST'")[0]["MESSAGE"]);
            Assert.Equal("Do you want to delete the shortcut?", WMsg.MsgManager.GetMessage("M_8084"));
            File.SetLastWriteTimeUtc(sMap, new DateTime(2000, 1, 1));
            Call(oMain, "LocaliseSettings");
            Assert.Equal(new DateTime(2000, 1, 1), File.GetLastWriteTimeUtc(sMap));
            Assert.True(File.Exists(Path.Combine(sDir, "Localization.XML")));
        }

        // After the login the start shows the trial notice (the licence part refuses, so it is a
        // trial) with the organisation, "TRIAL LICENSE" and no expiry date; OK is held, then closes it.
        [Fact]
        public void TrialNotice_ShownAfterLoginWithOrganisationAndHoldsOk()
        {
            Db.Execute("UPDATE SYS_CONFIG SET ORGANISATION_NAME = 'Acme'");
            string sShown = null;
            bool bHeld = false;
            Answer("frmWelcome", f => Get<Button>(f, "btnOK").PerformClick());
            Start(f =>
            {
                sShown = string.Join("|", new[] { "lblProductLicense", "lblTypeOfLicense", "lblLicenseExpiryDate" }.Select(s => Get<Label>(f, s).Text));
                Button btnOK = Get<Button>(f, "btnOK");
                bHeld = !btnOK.Enabled;
                btnOK.EnabledChanged += (s, e) => btnOK.PerformClick();
            });
            Assert.Equal("Acme|TRIAL LICENSE| Not Applicable", sShown);
            Assert.True(bHeld);
            Assert.True(MainTools.DemoLicence);
            Assert.True(oMain.Visible);
        }

        // The component check behind Main: 1 when every listed dll is present, 0 when one is missing,
        // -1 when Version.xml is missing or lists no dll.
        [Fact]
        public void CheckDllsExisting_PresentMissingAndUnlisted()
        {
            string sVersion = Path.Combine(sDir, "Version.xml"), sErr = string.Empty;
            Func<int> fCheck = () => (int)Call(typeof(frmMain), "CheckDllsExisting", sErr);
            Assert.Equal(1, fCheck());

            DataSet oDs = new DataSet();
            oDs.ReadXml(sVersion, XmlReadMode.ReadSchema);
            DataRow r = oDs.Tables[0].Rows[0];
            r["VI_COMPONENT"] = "Missing.dll";
            oDs.WriteXml(sVersion, XmlWriteMode.WriteSchema);
            Assert.Equal(0, fCheck());
            // Its box, before any login and with no MessageMap.xml, reads the text on the server of WrenchConfig.xml.
            typeof(WMsg.MsgManager).GetField("oServer", Any).SetValue(null, null);
            ((System.Collections.IDictionary)typeof(WMsg.MsgManager).GetField("oMessages", Any).GetValue(null)).Clear();
            Assert.Equal(Db.Scalar("SELECT MESSAGE FROM LOC_MESSAGE_MASTER WHERE MESSAGE_ID = 'M_2241'"), WMsg.MsgManager.GetMessage("M_2241"));

            r["VI_COMPONENT"] = "Help.chm";
            oDs.Tables[0].Rows.Cast<DataRow>().Skip(1).ToList().ForEach(x => x.Delete());
            oDs.WriteXml(sVersion, XmlWriteMode.WriteSchema);
            Assert.Equal(-1, fCheck());
            File.Delete(sVersion);
            Assert.Equal(-1, fCheck());
        }

        // The update check with the seed finds nothing to update; a required component the client
        // lacks asks for the update (1).
        [Fact]
        public void HandleVersions_SeedIsCurrentMissingRequiredComponentNeedsUpdate()
        {
            using (frmMain f = new frmMain())
            {
                Tools oTools = new Tools { ServerURL = sUrl, LoginName = "ADMIN", ApplicationPath = sDir };
                typeof(frmMain).GetField("oTools", Any).SetValue(f, oTools);
                Func<int> fCheck = () => (int)Call(f, "HandleVersions", string.Empty, null, null);
                Assert.Equal(0, fCheck());
                Db.Execute("INSERT INTO VERSION_INDEX (VI_ID, VI_COMPONENT, VI_VERSION, FILE_VERSION, FILE_TYPE, VI_IS_ESSENTIAL, VI_TARGET_PATH, VI_VAULT_PATH, IS_COMPONENT) VALUES (8, 'New.dll', 1, '', 2, 1, '', '', 0)");
                Assert.Equal(1, fCheck());
            }
        }
    }
}
