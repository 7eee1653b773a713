/*
 * Starts, initialises and shuts down the main MDI window. Main checks that every .dll listed in
 * Version.xml sits beside the executable. When that check fails it runs the upgrade routine and
 * records the running version in WrenchConfig.xml, then runs the form. frmMain_Load creates the
 * shared oTools object, reads and decrypts the server settings, probes the saved connection mode
 * and falls back to the other one, then logs in and builds the menus. frmMain_FormClosing confirms
 * the exit, logs out, clears the viewer cache and empties the temp folder. Both query helpers go
 * through oTools, so they must run after its Initilise call.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using WelleRa.Properties;
using System.Reflection;
using System.Data.OleDb;
using System.Diagnostics;

using Shared;
using Document;
using WMsg;

namespace WelleRa
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Entry point. Windows Forms needs the single-threaded apartment for COM-based features
        /// such as dialogs and the clipboard.
        /// </summary>
        [STAThread]
        private static void Main(string[] vsArgs)
        {
            try
            {

                // Both calls must come before any window is created, because
                // SetCompatibleTextRenderingDefault throws once the first window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                bool lUpgradeintiated = false;

                string strErr = string.Empty;
                string versionNumber = string.Empty;
                // The result is 1 when every listed DLL exists and 0 when at least one is absent.
                // It is -1 when Version.xml is absent, has no table or no .dll rows, or reading it
                // threw; only in that last case is strErr filled.
                int dllcheck = CheckDllsExisting(ref strErr);
                if (dllcheck == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2241"), "Components missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lUpgradeintiated = RunUpgradeAngel();
                }
                else if (dllcheck == -1)
                {
                    // The -1 case also covers a missing or empty Version.xml. The exception text
                    // is appended only when CheckDllsExisting caught one.
                    string sMessahe = "Unexpected error during startup. You may need to reinstall Wrench.";
                    if (strErr != string.Empty)
                        sMessahe += " ERROR: " + strErr;

                    MessageBox.Show(sMessahe, "Components missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lUpgradeintiated = RunUpgradeAngel();
                }

                // Runs for both failure results (0 and -1). The running version is stored under
                // LAST_UPGRADED_VERSION_DETAIL/UPGRADED_VERSION. dllcheck is reused for the
                // WriteData result, which is not examined afterwards.
                if (dllcheck != 1)
                {
                    versionNumber = Application.ProductVersion;
                    string _strPath = string.Empty;
                    _strPath = Application.StartupPath;
                    // Adds a trailing backslash only when the startup path lacks one, so a folder
                    // named App becomes App\WrenchConfig.xml rather than AppWrenchConfig.xml.
                    if (!_strPath[_strPath.Length - 1].ToString().Equals("\\"))
                    {
                        _strPath = _strPath + @"\";
                    }
                    _strPath += "WrenchConfig.xml";

                    dllcheck = Manager.WriteData("LAST_UPGRADED_VERSION_DETAIL", "UPGRADED_VERSION", versionNumber, _strPath, ref strErr);
                }

                // When the upgrade routine reports that it started, Main ends here without
                // creating the main form.
                if (lUpgradeintiated)
                    return;

                frmMain oFrmMain = new frmMain();

                // Arguments are handed over only when at least one was passed; otherwise
                // sStartUpDetails keeps its initial value.
                if (vsArgs != null && vsArgs.Length > 0)
                    oFrmMain.sStartUpDetails = vsArgs;
                // The wait cursor stays until frmMain_Load finishes and sets Cursors.Default.
                Cursor.Current = Cursors.WaitCursor;
                // The attached handler has an empty body, so raising GotoWSEvent from the form has
                // no effect here.
                oFrmMain.GotoWSEvent += new GoToWSEventHandler(oFrmMain_GotoWSEvent);
                Application.Run(oFrmMain);
            }
            catch (Exception eX)
            {
                // An exception with exactly this message skips every dialog and the upgrade
                // attempt, but Application.Exit below still runs.
                if (eX.Message != "Collection was modified; enumeration operation may not execute.")
                {
                    MessageBox.Show(eX.GetBaseException().ToString(), "Components missing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    MessageBox.Show(MsgManager.GetMessage("M_3525"), "Components missing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        // A false result is turned into an exception so that failing to start and
                        // throwing both end in the same manual-upgrade message.
                        bool blnExSt = RunUpgradeAngel();
                        if (!blnExSt)
                            throw new Exception();
                    }
                    catch
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_84") + "\n\nRun Upgrade Angel manually." + "\n\nIf you dont have Upgrade Angel, contact Administrator!", "Components missing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                try
                {
                    // Application.Exit is wrapped so that a failure while exiting cannot escape
                    // Main.
                    Application.Exit();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Reads Version.xml with its schema and takes the rows whose VI_COMPONENT matches LIKE
        /// '%.dll'. Each such file is looked up relative to StartupPath, stopping at the first
        /// missing one. For rows A.dll, B.exe and C.dll, only A.dll and C.dll are checked, and the
        /// result is 0 if C.dll is absent. An exception leaves the result at -1 and puts its
        /// message in sErr.
        /// </summary>
        static int CheckDllsExisting(ref string sErr)
        {
            DataSet dsDllNames = new DataSet();
            DataRow[] drDllList = null;
            int fileExist = -1;
            try
            {
                if (System.IO.File.Exists(Application.StartupPath + @"\Version.xml"))
                {
                    dsDllNames.ReadXml(Application.StartupPath + @"\Version.xml", XmlReadMode.ReadSchema);
                    if (dsDllNames != null && dsDllNames.Tables.Count > 0)
                    {
                        // DataTable.Select matches case-insensitively by default, so a component
                        // listed as X.DLL is also checked.
                        drDllList = dsDllNames.Tables[0].Select("VI_COMPONENT LIKE '%.dll'");
                        if (drDllList != null && drDllList.Length > 0)
                        {
                            foreach (DataRow dr in drDllList)
                            {
                                if (!File.Exists(Path.Combine(Application.StartupPath, dr["VI_COMPONENT"].ToString())))
                                {
                                    fileExist = 0;
                                    break;
                                }
                            }
                            // fileExist can only be 0 after the break, so reaching here with -1
                            // means every selected DLL was found.
                            if (fileExist != 0)
                                fileExist = 1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                sErr = e.Message;
            }
            return fileExist;
        }
        /// <summary>
        /// Empty handler; it only gives Main something to subscribe to GotoWSEvent.
        /// </summary>
        static void oFrmMain_GotoWSEvent(object sender, GotoWSEventArgs GoToargs)
        {

        }

        /// <summary>
        /// Runs when the main window is asked to close. It can cancel the close (outbox prompt or a
        /// No answer), log out, and then always attempts the cleanup steps below. Any exception is
        /// logged through oTools when available, and the message dialog is disposed in the finally
        /// block.
        /// </summary>
        private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            string sPath = string.Empty;
            string sErr = string.Empty;
            string strMsg = "Are you sure you want to exit?";
            string sMAC = string.Empty;

            int iOutBoxItemCount = 0;
            WorkSpace.frmMessage oFrmMessage = null;
            try
            {
            
                // The flag is set before Application.Exit, so the FormClosing that Exit raises
                // again on this form does not call Exit a second time.
                if (!bAppClosed)
                {
                    bAppClosed = true;
                    Application.Exit();
                }

                // This workflow object is used only to count the user's outbox items.
                WBizLogics.CWorkFlow oWorkFlow = new WBizLogics.CWorkFlow();
                oWorkFlow.OTools = oTools;

                // After a cancelled login the confirmation and logout steps are skipped, but
                // help-process, cache and temp-folder cleanup still run.
                if (!IsLoginCancelled)
                {
                    if (oTools.LoginSessionExpired == 0)
                    {
                        // The outbox count is fetched only while the session has not expired;
                        // otherwise it stays 0, which later sends an expired session past the
                        // Yes/No question. The dialog appears only when items exist, the relogin
                        // was not cancelled and no earlier pass already confirmed. Choosing 0
                        // cancels the close and clears isConfirm so the next attempt asks again. A
                        // pass that finds isConfirm already set resets it without asking.
                        if ((iOutBoxItemCount = oWorkFlow.GetOutboxCount(oTools.LoginName)) > 0 && oExplorer.iRealoginCancelled == 0 && !isConfirm)
                        {
                            oFrmMessage = new WorkSpace.frmMessage();
                            oFrmMessage.ShowDialog();
                            isConfirm = true;
                            if (oFrmMessage.iSelectedValue == 0)
                            {
                                isConfirm = false;
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (isConfirm)
                            isConfirm = false;
                    }

                    // When the explorer window is the only child, the user is logged out without
                    // any question.
                    if (this.MdiChildren.Length > 0)
                    {
                        if (this.MdiChildren.Length == 1 && this.MdiChildren[0].Name == "frmWrenchExplorer")
                        {
                            LogOut();
                        }
                        else
                        {
                            // ForceCloseWIndow stays 0 while the user is asked and becomes 1 only
                            // just before the children are closed.
                            oTools.ForceCloseWIndow = 0;

                            // The Yes/No question is asked only when no outbox items were counted
                            // and the session is live. After the outbox dialog, or with an expired
                            // session, the children are closed without asking. The default button
                            // is No.
                            if (iOutBoxItemCount == 0
                                && oTools.LoginSessionExpired == 0)
                            {
                                if (MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    oTools.ForceCloseWIndow = 1;
                                    // MdiChildren is read again on every pass and a closed child
                                    // drops out of it. Counting down from the last index keeps
                                    // each index valid as the array shrinks.
                                    for (int _iCount = this.MdiChildren.Length - 1; _iCount >= 0; _iCount--)
                                    {
                                        this.MdiChildren[_iCount].Close();
                                    }
                                    LogOut();
                                }
                                else
                                {
                                    // Answering No keeps the application open and resets the
                                    // relogin counter.
                                    e.Cancel = true;
                                    oTools.iReloginCount = 0;
                                }
                            }
                            else
                            {
                                oTools.ForceCloseWIndow = 1;
                                for (int _iCount = this.MdiChildren.Length - 1; _iCount >= 0; _iCount--)
                                {
                                    this.MdiChildren[_iCount].Close();
                                }
                                LogOut();
                            }
                        }
                    }
                    else
                    {
                        LogOut();
                    }
                }

                // Only the first process named hh is handled: its main window is asked to close,
                // then the process is killed. Any further hh processes are left running.
                Process[] iCountHelpInst = Process.GetProcessesByName("hh");
                if (iCountHelpInst.Length > 0)
                {
                    iCountHelpInst[0].CloseMainWindow();
                    iCountHelpInst[0].Kill();
                }

                // The background-routing handler is detached so oTools no longer calls into this
                // closing form.
                oTools.eBackgroundRouting -= new Shared.Tools.BackgroundRouting(ShowRoutingStatusUI);

                // On the main server the cache is cleared through the MAC-based call, with
                // Type.Missing in place of a URL. sMAC starts empty, so GetMAC_ID is always
                // called, and any failure is swallowed.
                if (oTools.ServerID == oTools.MainServerID)
                {
                    try
                    {
                        if (sMAC.Trim().Length == 0)
                            sMAC = oTools.GetMAC_ID();
                        if (sMAC.Trim().Length > 0)
                            iRet = oTools.ClearCache_Viewer(sMAC, oTools.LogOnServerID, oTools.LoginName, true, Type.Missing, ref sErr);
                    }
                    catch { }
                }
                else
                {
                    string sLogOnServerName = string.Empty;
                    string sLogOnServerURL = string.Empty;
                    string sLogOnServerInfo = string.Empty;
                    string sLogOnExtServerURL = string.Empty;
                    // For a satellite logon server the server's name and URLs are fetched. An
                    // invalid internal URL throws the satellite message, which jumps to the outer
                    // catch and skips the temp-folder cleanup.
                    oTools.GetLogOnServerDetails(ref sLogOnServerName, ref sLogOnServerURL, ref sLogOnExtServerURL, ref sLogOnServerInfo);
                    string sSatelliteMsg = "Specified file needs to be saved in a satellite server [" + sLogOnServerName + "] and this server is not yet configured or not responding at this moment, Please contact your administrator";
                    if (!CustomRegularExpressions.IsValidURL(sLogOnServerURL))
                        throw new Exception(sSatelliteMsg);
                    // When a valid external URL exists it is tried first. A result below 1 retries
                    // once with the internal URL.
                    if (!sLogOnExtServerURL.Equals(string.Empty) && CustomRegularExpressions.IsValidURL(sLogOnExtServerURL))
                    {
                        if (oTools.ClearCache_Viewer(oTools.GetMAC_ID(), oTools.LogOnServerID, oTools.LoginName, true, sLogOnExtServerURL, ref sErr) < 1)
                            oTools.ClearCache_Viewer(oTools.GetMAC_ID(), oTools.LogOnServerID, oTools.LoginName, true, sLogOnServerURL, ref sErr);
                    }
                    else
                    {
                        oTools.ClearCache_Viewer(oTools.GetMAC_ID(), oTools.LogOnServerID, oTools.LoginName, true, sLogOnServerURL, ref sErr);
                    }
                }

                try
                {
                    System.IO.FileInfo[] fi;
                    string[] sfiles;
                    // The first pass clears the attributes of every file under each subfolder of
                    // WRENCHTEMP and then deletes the subfolder recursively. Directory.Delete
                    // refuses read-only files, so the reset must come first. A failure is logged
                    // for that subfolder only. If WRENCHTEMP itself does not exist, GetDirectories
                    // throws and the outer empty catch ends this block.
                    string Tempfolder = Path.GetTempPath() + "WRENCHTEMP\\";
                    foreach (string subdir in Directory.GetDirectories(Tempfolder))
                    {
                        try
                        {
                            sfiles = Directory.GetFiles(subdir, "*.*", SearchOption.AllDirectories);
                            System.IO.DirectoryInfo d1 = new System.IO.DirectoryInfo(subdir);
                            fi = d1.GetFiles();
                            foreach (string s in sfiles)
                            {
                                try
                                {
                                    System.IO.File.SetAttributes(s.ToString(), System.IO.FileAttributes.Normal);
                                }
                                catch { }
                            }
                            System.IO.File.SetAttributes(subdir.ToString(), System.IO.FileAttributes.Normal);
                            System.IO.Directory.Delete(subdir, true);
                        }
                        catch (Exception miex)
                        {
                            try
                            {
                                oTools.ErrorLog(miex.ToString(), miex.Message, "", this.Name, "Framework");
                            }
                            catch
                            { }
                        }
                    }
                    // The second pass sees only the subfolders the first pass could not delete,
                    // and marks their top-level files ReadOnly again.
                    foreach (string subdir in Directory.GetDirectories(Tempfolder))
                    {
                        try
                        {
                            System.IO.DirectoryInfo d1 = new System.IO.DirectoryInfo(subdir);
                            fi = d1.GetFiles();
                            foreach (System.IO.FileInfo f in fi)
                            {
                                try
                                {
                                    System.IO.File.SetAttributes(subdir + "\\" + f.ToString(), System.IO.FileAttributes.ReadOnly);

                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    // Loose files directly in WRENCHTEMP are reset to Normal and deleted one by
                    // one, with each failure logged. The files that remain are then marked
                    // ReadOnly.
                    string sTemppath = Path.GetTempPath() + "WRENCHTEMP";
                    System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(sTemppath);
                    System.IO.FileInfo[] fi = d.GetFiles();
                    foreach (System.IO.FileInfo f in fi)
                    {
                        try
                        {
                            System.IO.File.SetAttributes(sTemppath + "\\" + f.Name, System.IO.FileAttributes.Normal);
                            System.IO.File.Delete(sTemppath + "\\" + f.Name);
                        }
                        catch (Exception Fiex)
                        {
                            try
                            {
                                oTools.ErrorLog(Fiex.ToString(), Fiex.Message, "", this.Name, "Framework");
                            }
                            catch { }
                        }
                    }
                    fi = d.GetFiles();
                    foreach (System.IO.FileInfo f in fi)
                    {
                        try
                        {
                            System.IO.File.SetAttributes(sTemppath + "\\" + f.Name, System.IO.FileAttributes.ReadOnly);
                        }
                        catch (Exception Fiex)
                        {
                            try
                            {
                                oTools.ErrorLog(Fiex.ToString(), Fiex.Message, "", this.Name, "Framework");
                            }
                            catch { }
                        }
                    }
                }
                catch (Exception TEx)
                {
                    try
                    {
                        oTools.ErrorLog(TEx.ToString(), TEx.Message, "", this.Name, "Framework");
                    }
                    catch { }
                }
            }
            catch (Exception exp)
            {
                // The outer catch logs only when oTools exists; errors from the log call itself
                // are swallowed.
                if (oTools != null)
                {
                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                    }
                    catch { }
                }
            }
            finally
            {
                // finally also runs after the early return on a cancelled outbox prompt, so the
                // dialog is disposed on every path.
                if (oFrmMessage != null)
                    oFrmMessage.Dispose();
            }
        }
        /// <summary>
        /// Prepares the hidden main form in a fixed order. It creates and wires oTools, migrates
        /// the cache folder, validates the config file, picks a reachable server and saves the
        /// connection mode, then loads the proxy and local-server settings. It checks for running
        /// upgrades and updates, shows the login, and builds the menus and views. Each fatal step
        /// disposes the form, calls Application.Exit and returns.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {

            }
            catch { }

            // The form stays hidden while startup runs; the splash screen is shown instead.
            this.Visible = false;
            int iRet = -1;
            string sErr = "";
            string sPath = "";
            string sMsg = "";
            string sServerURL = "";
            string sSettings = "";
            string sSettings1 = "";
            string strData = "";
            string sSetting = "";
            string sServerHost = "";
            string sServerPort = "";
            string sInterval = "";
            string sVersionNumber = "";
            string sTechnologyID = "";
            string strConnMode = "";
            string sPublicServerURL = "";
            string sPublicServerURL1 = "";

            DataSet dsData = new DataSet();
            string[] saData = new string[2];
            int iConnMode = 1;

            // A fresh Tools instance serves until login; it is replaced by the login form's
            // instance further down.
            oTools = new Tools();

            iPublicLogin = 0;

            try
            {
                try
                {
                    DisplaySplashScreen();
                }
                catch { }

                if (oTools != null && oTools.UserName.Length > 0)
                    this.Text = sApplicationName + " - [" + oTools.UserName + "] ";
                else
                    this.Text = sApplicationName;
                WidowsXP.XPVisualize(this);
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Current = Cursors.WaitCursor;
                // The correspondence, workflow and UI interface implementations get this oTools by
                // reference. The UI one also gets this form as its MDI parent, and both are
                // registered on oTools before any server call.
                cCorrInterImpl oCorrImpl = new cCorrInterImpl(ref oTools);
                Workflow.cWorkFlow oWorkFlowShared = new Workflow.cWorkFlow(ref oTools);
                cInterfaceImpl oInterfaceimpl = new cInterfaceImpl(ref oTools);
                oInterfaceimpl.oFrmMDIParent = this;
                oTools.oIShowObj = oInterfaceimpl;
                oTools.oICorrObj = oCorrImpl;
                oTools.Locale = Thread.CurrentThread.CurrentUICulture.ToString();
                oTools.ApplicationPath = Application.StartupPath;
                oTools.LocalUserAppDataPath = Application.LocalUserAppDataPath;
                if (!Directory.Exists(Path.Combine(oTools.LocalUserAppDataPath, "Cache")))
                {
                    string localUserConfigFile = string.Empty;
                    localUserConfigFile = Path.Combine(Application.StartupPath, "WrenchConfig.xml");
                    //version check for already migrated users
                    iRet = Manager.ReadData("LAST_UPGRADED_VERSION_DETAIL", "UPGRADED_VERSION", ref sLastUpgradedVersion, localUserConfigFile, ref sErr);
                    //Checking for an issue where last upgraded version value retain previous version number even after a successful version upgrade
                    if (sLastUpgradedVersion.Length > 0 && Application.ProductVersion != sLastUpgradedVersion)
                    {
                        string sourceDir = string.Empty;
                        string destDir = string.Empty;
                        string _appDataPath = Directory.GetParent(oTools.LocalUserAppDataPath).ToString();
                        destDir = Path.Combine(oTools.LocalUserAppDataPath, "Cache");
                        sourceDir = Path.Combine(_appDataPath, sLastUpgradedVersion, "Cache");
                        // The stored version is updated only after a successful move; if the old
                        // Cache folder is absent the stored value stays as it was.
                        if (Directory.Exists(sourceDir))
                        {
                            Directory.Move(sourceDir, destDir);
                            iRet = Manager.WriteData("LAST_UPGRADED_VERSION_DETAIL", "UPGRADED_VERSION", Application.ProductVersion, localUserConfigFile, ref sErr);
                        }
                    }
                    else if (sLastUpgradedVersion.Length == 0)
                    {
                        iRet = Manager.WriteData("LAST_UPGRADED_VERSION_DETAIL", "UPGRADED_VERSION", Application.ProductVersion, localUserConfigFile, ref sErr);
                    }
                }
                oTools.MainFormObject = this;

                //set lastopened files path
                sPath = oTools.ApplicationPath + "\\LastOpend.xml";
                //Start Check whether WrenchENT is present or not
                if (!(File.Exists(oTools.ApplicationPath + "\\WrenchENT.exe")))
                {
                    // Application.Exit does not stop this method, so execution continues past this
                    // warning.
                    MessageBox.Show(MsgManager.GetMessage("M_3643"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        Application.Exit();
                    }
                    catch { }
                }
                // DocumentTools is built around the same oTools instance by reference.
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                //for Local
                sPath = Application.StartupPath;
                // Same path building as in Main: the trailing backslash is added only when missing
                // before the config file name.
                if (!sPath[sPath.Length - 1].ToString().Equals("\\"))
                {
                    sPath = sPath + @"\";
                }
                sPath += "WrenchConfig.xml";

                if (!File.Exists(sPath))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_600"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        Application.Exit();
                    }
                    catch { }
                    return;
                }

                // The result of the LAST_CONNECTION_MODE read is overwritten at once; only the
                // SERVER_URL read decides whether startup stops.
                iRet = Manager.ReadData("SERVER", "LAST_CONNECTION_MODE", ref strConnMode, sPath, ref sErr);
                iRet = Manager.ReadData("SERVER", "SERVER_URL", ref sServerURL, sPath, ref sErr);
                if (iRet != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_604"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        Application.Exit();
                    }
                    catch { }
                    return;
                }

                iRet = Cryptography.Decrypt_String(sServerURL, ref sMsg, ref sErr);
                sMsg = sMsg.Replace("\0", "");
                if (sMsg.Contains("http:\\\\"))
                {
                    sMsg = sMsg.Replace("\\", "/");
                }
                // A URL that decrypts to empty or whitespace ends startup with a warning.
                if (sMsg.Trim().Equals(""))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1894"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        Application.Exit();
                    }
                    catch { }
                    return;
                }

                // The comparisons are exact and case-sensitive on the trimmed value. An empty
                // mode, or anything other than LOCAL or PUBLIC such as local, is replaced by LOCAL
                // and saved.
                if (strConnMode.Trim().Length == 0)
                {
                    strConnMode = "LOCAL";
                    iRet = Manager.WriteData("SERVER", "LAST_CONNECTION_MODE", "LOCAL", sPath, ref sErr);
                }
                else if (!strConnMode.Trim().Equals("LOCAL") && !strConnMode.Trim().Equals("PUBLIC"))
                {
                    strConnMode = "LOCAL";
                    iRet = Manager.WriteData("SERVER", "LAST_CONNECTION_MODE", "LOCAL", sPath, ref sErr);
                }

                // The public URL gets the same decrypt and backslash rewrite as the main URL. The
                // branch below tests the stored encrypted text, so an absent entry means only the
                // main URL is tried.
                iRet = Manager.ReadData("SERVER", "PUBLIC_SERVER_URL", ref sPublicServerURL, sPath, ref sErr);
                iRet = Cryptography.Decrypt_String(sPublicServerURL, ref sPublicServerURL1, ref sErr);
                if (sPublicServerURL1.Contains("http:\\\\"))
                {
                    sPublicServerURL1 = sPublicServerURL1.Replace("\\", "/");
                }
                // Without a public URL there is no fallback. GetDate returning 1 counts as
                // reachable and saves the mode; any other result shows sErr when present and shuts
                // down.
                if (sPublicServerURL.Length == 0)
                {
                    oTools.ServerURL = sMsg;
                    oTools.Initilise();

                    iRet = oTools.GetDate(ref sInterval, ref sErr);

                    if (iRet == 1)
                    {
                        iRet = Manager.WriteData("SERVER", "LAST_CONNECTION_MODE", strConnMode, sPath, ref sErr);
                    }
                    else
                    {
                        if (sErr.Length > 0)
                            MessageBox.Show(sErr, sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Mono shows a maximised form after its Load and fails when Load disposed it.
                        WindowState = FormWindowState.Normal;
                        Dispose();
                        Application.Exit();
                        return;
                    }
                }
                else
                {
                    // With a public URL, the saved mode is probed first with the authentication
                    // window suppressed. On failure the other URL is probed once, with the window
                    // allowed again, and the mode that answered is saved. For example, a saved
                    // LOCAL with the local server down and the public one up ends with PUBLIC
                    // saved.
                    if (strConnMode == "LOCAL")
                    {
                        oTools.ServerURL = sMsg;
                        oTools.Initilise();
                    }
                    else if (strConnMode == "PUBLIC")
                    {
                        oTools.ServerURL = sPublicServerURL1;
                        oTools.Initilise();
                    }

                    oTools.bShowAuthenticationWindow = false;
                    iRet = oTools.GetDate(ref sInterval, ref sErr);
                    oTools.bShowAuthenticationWindow = true;

                    if (iRet == 1)
                    {
                        iRet = Manager.WriteData("SERVER", "LAST_CONNECTION_MODE", strConnMode, sPath, ref sErr);
                    }
                    else
                    {
                        if (strConnMode == "LOCAL")
                        {
                            oTools.ServerURL = sPublicServerURL1;
                            oTools.Initilise();
                            strConnMode = "PUBLIC";
                        }
                        else if (strConnMode == "PUBLIC")
                        {
                            oTools.ServerURL = sMsg;
                            oTools.Initilise();
                            strConnMode = "LOCAL";
                        }
                        iRet = oTools.GetDate(ref sInterval, ref sErr);

                        if (iRet == 1)
                        {
                            iRet = Manager.WriteData("SERVER", "LAST_CONNECTION_MODE", strConnMode, sPath, ref sErr);
                        }
                        else
                        {
                            WindowState = FormWindowState.Normal;
                            Dispose();
                            Application.Exit();
                            return;
                        }
                    }
                }

                // A PUBLIC connection sets the public-login flags. A LOCAL one refreshes the
                // stored public URL from the server, which needs the connection set up above.
                if (strConnMode == "PUBLIC")
                {
                    iPublicLogin = 1;
                    oTools.Public_Server_URL = 1;
                }
                else
                {
                    iRet = WritePublicServerURLToConfig(sMsg, sPath, ref sErr);
                }


                //Start GetControlSettings
                GetControlSettingData();
                //End GetControlSettings

                iRet = Manager.ReadData("SERVER", "PROXY_URL", ref sServerHost, sPath, ref sErr);
                iRet = Manager.ReadData("SERVER", "PROXY_USER_NAME", ref sServerPort, sPath, ref sErr);
                iRet = Manager.ReadData("SERVER", "PROXY_PASSWORD", ref sInterval, sPath, ref sErr);
                iRet = Manager.ReadData("OPTIONS", "SERVER_CONNECTION_MODE", ref strData, sPath, ref sErr);
                // The variables are reused here: sTechnologyID receives the decrypted proxy URL,
                // saData[0] the proxy user name and sVersionNumber the proxy password. Each then
                // gets the same NUL stripping and backslash rewrite as the server URL.
                iRet = Cryptography.Decrypt_String(sServerHost, ref sTechnologyID, ref sErr);
                iRet = Cryptography.Decrypt_String(sServerPort, ref saData[0], ref sErr);
                iRet = Cryptography.Decrypt_String(sInterval, ref sVersionNumber, ref sErr);
                sTechnologyID = sTechnologyID.Replace("\0", "");
                saData[0] = saData[0].Replace("\0", "");
                sVersionNumber = sVersionNumber.Replace("\0", "");
                sPublicServerURL1 = sPublicServerURL1.Replace("\0", "");
                // An empty SERVER_CONNECTION_MODE leaves the property untouched. A non-numeric
                // value makes TryParse set iConnMode to 0, and that 0 is assigned.
                if (strData != string.Empty)
                {
                    Int32.TryParse(strData, out iConnMode);
                    oTools.ServerConnectionMode = iConnMode;
                }
                if (sTechnologyID.Contains("http:\\\\"))
                {
                    sTechnologyID = sTechnologyID.Replace("\\", "/");
                }
                if (saData[0].Contains("http:\\\\"))
                {
                    saData[0] = saData[0].Replace("\\", "/");
                }
                if (sVersionNumber.Contains("http:\\\\"))
                {
                    sVersionNumber = sVersionNumber.Replace("\\", "/");
                }
                // The proxy values are set before the second Initilise call below.
                oTools.ProxyURL = sTechnologyID;
                oTools.ProxyUserName = saData[0];
                oTools.ProxyPassword = sVersionNumber;

                try
                {
                    // LocalServerID becomes -1 when LOCAL_SERVER cannot be read. A non-numeric
                    // value makes Convert.ToInt32 throw; the empty catch then leaves LocalServerID
                    // as it was.
                    int iuser = -1;
                    string sserver = "-1";
                    if (Manager.ReadData("OPTIONS", "LOCAL_SERVER", ref sserver, sPath, ref sErr) == 1)
                        iuser = Convert.ToInt32(sserver);
                    oTools.LocalServerID = iuser;
                }
                catch { }

                // Initilise runs again now that the proxy, connection-mode and local-server
                // settings are in place.
                oTools.Initilise();
                oTools.SessionExpireEventHandler += new System.EventHandler(oTools_SessionExpireEventHandler);

                try
                {
                    // Resetting the attributes to Normal removes any ReadOnly flag from the recent
                    // and last-opened list files.
                    string sRecentpath = oTools.ApplicationPath + "\\RecentOpend.xml";
                    string sLastOpen = oTools.ApplicationPath + "\\LastOpend.xml";
                    if (System.IO.File.Exists(sRecentpath))
                        System.IO.File.SetAttributes(sRecentpath, System.IO.FileAttributes.Normal);
                    if (System.IO.File.Exists(sLastOpen))
                        System.IO.File.SetAttributes(sLastOpen, System.IO.FileAttributes.Normal);
                }
                catch { }

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Connecting to server, Please wait...");
                oTools.CallLights += new Tools.DelegateCallLights(CallLights);
                int iUpgradestatus = -1;
                // A result of 1 means an upgrade blocks startup: sErr is shown and the form is
                // disposed and closed. A positive status returned through the ref value is kept as
                // the current upgrade id.
                if (oTools.CheckUpgradeIsInProgress(ref iUpgradestatus, ref sErr) == 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        // Mono shows a maximised form after its Load and fails when Load disposed it.
                        WindowState = FormWindowState.Normal;
                        Dispose();
                        Application.Exit();
                    }
                    catch { }
                    return;
                }
                if (iUpgradestatus > 0)
                    oTools.CurrentUpgradeId = iUpgradestatus;
                // When LookForUpdates returns true, startup stops the same way.
                if (LookForUpdates(ref sErr))
                {
                    try
                    {
                        WindowState = FormWindowState.Normal;
                        Dispose();
                        Application.Exit();
                    }
                    catch { }
                    return;
                }
                oTools.Msg();

                // ofrmLogin is read after ShowLogin. A LoginStatus of 0 ends the application.
                ShowLogin(0, 0);
                if (ofrmLogin.LoginStatus == 0)
                {
                    try
                    {
                        WindowState = FormWindowState.Normal;
                        Dispose();
                        Application.Exit();
                    }
                    catch { }
                    return;
                }
                if (oTools.DemoLicence)
                    new frmDemoVersionInfo(ref oTools).ShowDialog(this);

                // Pending outbox items reported by the login are shown before the main UI is
                // built; errors there are ignored.
                if (ofrmLogin.OutboxPending == 1)
                {
                    try
                    {
                        ShowOutBoxPendingItem(false);
                    }
                    catch { }
                }

                if (oTools != null && oTools.UserName.Length > 0)
                    this.Text = oTools.ApplicationName + " - [" + oTools.UserName + "] ";
                else
                    this.Text = oTools.ApplicationName;

                // The relogin form gets the credentials captured now and is owned by this form. It
                // is shared through oTools.oFrmReloginShared.
                ofrmRelogin = new frmRelogin(oTools.LoginName, oTools.UserName, oTools.Password, oTools.ApplicationName, false);
                ofrmRelogin.Owner = this;
                oTools.oFrmReloginShared = ofrmRelogin;

                FillMessageManagerCache();

                LoadRecentItems();

                sUser = oTools.UserName.ToString();
                iTimes = 1;
                sDbVersion = Application.ProductVersion;
                sDbVersion = sDbVersion.Substring(0, sDbVersion.LastIndexOf('.'));
                LocaliseSettings();
                // Each integration flag equal to 0 hides its menu item and, where one exists, its
                // pinned shortcut.
                if (oTools.IntegratePart == 0)
                {
                    tsmPart.Visible = false;
                    tsiSwitchPlant.Visible = false;
                }
                if (oTools.IntegrateBOM == 0)
                    tsmBom.Visible = false;
                if (oTools.IntegrateBlog == 0)
                {
                    tsmWrenchBlog.Visible = false;
                    tsmPinWrenchBlog.Visible = false;
                }
                if (oTools.IntegrateDashboard == 0)
                {
                    tsmDashBoard.Visible = false;
                    tsmPinDashBoard.Visible = false;
                }
                // The DCN, project and WBS menu items take images 5, 6 and 7 of the 32-pixel image
                // list.
                tsmDCN.Image = imgImages32.Images[5];
                tsmProject.Image = imgImages32.Images[6];
                tsmWBS.Image = imgImages32.Images[7];
                //********CREATE TEMP FOLDER
                CreateTempFolder();
                // From here on oTools is the login form's Tools instance. The title is rebuilt
                // from it, and the handlers wired below use it.
                oTools = ofrmLogin.ToolsClass;
                oTools.Msg();

                if (oTools != null && oTools.UserName.Length > 0)
                    this.Text = oTools.ApplicationName + " - [" + oTools.UserName + "] ";
                else
                    this.Text = oTools.ApplicationName;

                Shared.UIOperations.EO_UIOperations += new Shared.UIOperations.EH_UIOperations(frmMain_UIOperations);

                ShowExplorerView();
                ShowPinnedItems();

                HandleEvents();

                // The splash screen is closed here only for authentication type 1 or when
                // iIsWindows is 1.
                if (oTools.AuthenticationType == 1 || iIsWindows == 1)
                    ofrmLogin_evtCloseSplash();

                // The login form is disposed only after its Tools instance has been taken.
                ofrmLogin.Dispose();
                Bitmap bitmap = Resources.grey.ToBitmap();
                this.HelpRequested += new HelpEventHandler(GetHelp);
                try
                {
                    oTools.Msg("Initialising...");
                    Cursor.Current = Cursors.WaitCursor;
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception Mex)
                {
                    // An error in this status block is shown and logged but does not stop startup.
                    MessageBox.Show(Mex.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(Mex.ToString(), Mex.Message, "", this.Name, "Framework");
                    }
                    catch { }
                }
                UIOperations.EO_ShowDesktop += new UIOperations.EH_ShowDesktop(tsbShowDesktop_Click);

                CWEIManager ocols = null;
                object oAppForms = null;
                // CWEIManager is initialised with the executing module's name, this form's name
                // and the form itself. A result other than 1 has no effect.
                ocols = new CWEIManager(ref oTools);
                oAppForms = this;
                string msg = string.Empty;
                if (!(ocols.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oAppForms, ref msg) == 1))
                {

                }
            }
            catch (Exception Ex)
            {
                // Any exception during startup is shown, titled with the application name when
                // oTools exists and logged through it. The application then exits.
                if (oTools != null)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Framework");
                    }
                    catch { }
                }
                else
                {
                    MessageBox.Show(Ex.Message, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                try
                {
                    Application.Exit();
                }
                catch { }
            }
            // Clears the status message and restores the default cursor after a completed or
            // caught startup. The early returns above skip this.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Reads the first SYS_CONFIG row through oTools on the native connection. No row leaves
        /// every value as it was. A non-numeric ALLOW_SEL_CONNECTION yields 0 through TryParse. An
        /// empty or non-numeric value in either later column makes Convert.ToInt32 throw, and the
        /// catch forces iPublicIpStatus to 0 even if it had parsed; DecimalPlaceForPercentage may
        /// already be set by then.
        /// </summary>
        private void GetControlSettingData()
        {
            int iRet = -1;
            string sErr = "";
            DataSet dsData = new DataSet();
            string[] saData = new string[1];
            try
            {
                saData[0] = "*, SELECT ALLOW_SEL_CONNECTION,DECIMAL_FOR_PERCENTAG_VALUES,USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES   FROM SYS_CONFIG";
                iRet = oTools.GetData(oTools.Native, saData, ref dsData, ref sErr);
                if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                {
                    Int32.TryParse(dsData.Tables[0].Rows[0]["ALLOW_SEL_CONNECTION"].ToString(), out iPublicIpStatus);
                    oTools.DecimalPlaceForPercentage = Convert.ToInt32(dsData.Tables[0].Rows[0]["DECIMAL_FOR_PERCENTAG_VALUES"].ToString());
                    oTools.UseCommaNumericValuesGlobal = Convert.ToInt32(dsData.Tables[0].Rows[0]["USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES"].ToString());
                }
            }
            catch
            {
                iPublicIpStatus = 0;
            }
        }

        /// <summary>
        /// Looks up EXT_SERVER_URL of the server named as native in SYS_CONFIG. A non-blank value
        /// is encrypted and stored as PUBLIC_SERVER_URL in the given config file; a blank one
        /// leaves the file untouched. The method returns 1 whenever no exception occurs, whatever
        /// the encrypt and write calls returned.
        /// </summary>
        private int WritePublicServerURLToConfig(string d_sServerURL, string sConfigurationPath, ref string sErr)
        {
            int iRet = -1;
            string[] saDestination = new string[1];
            DataSet dsDestination = new DataSet();
            string sSeverURL = string.Empty;
            string sIntSeverURL = string.Empty;
            string strEncryted = "";
            try
            {
                saDestination[0] = "*,SELECT EXT_SERVER_URL,SERVER_URL FROM SERVER_MST WHERE SERVER_ID = (SELECT NATIVE_SERVER_ID FROM SYS_CONFIG)";
                iRet = oTools.GetData(oTools.Native, saDestination, ref dsDestination, ref sErr);
                if (dsDestination != null)
                {
                    if (dsDestination.Tables.Count > 0)
                    {
                        if (dsDestination.Tables[0].Rows.Count > 0)
                        {
                            sSeverURL = dsDestination.Tables[0].Rows[0]["EXT_SERVER_URL"].ToString();
                        }
                        else
                        {
                        }
                    }
                }

                if (sSeverURL.Trim().Length > 0)
                {
                    iRet = Cryptography.Encrypt_String(sSeverURL, ref strEncryted, ref sErr);
                    iRet = Manager.WriteData("SERVER", "PUBLIC_SERVER_URL", strEncryted, sConfigurationPath, ref sErr);
                }
                iRet = 1;
            }
            catch (Exception ex)
            {
                // On an exception, whatever sSeverURL holds, empty if the query never filled it,
                // is still encrypted and written. sErr is then replaced by the exception message
                // and -1 is returned.
                iRet = Cryptography.Encrypt_String(sSeverURL, ref strEncryted, ref sErr);
                iRet = Manager.WriteData("SERVER", "PUBLIC_SERVER_URL", strEncryted, sConfigurationPath, ref sErr);
                sErr = ex.Message;
                iRet = -1;
            }
            return iRet;
        }
    }
}
