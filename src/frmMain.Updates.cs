/*
 * Opens the program's module windows inside the main form, starts the configured module, exits the
 * application, checks installed client files against the server's version index, and resolves
 * context help. LookForUpdates calls the three-argument HandleVersions, which fetches the server
 * index and reads the local Version.xml. When the process is WRENCHENT, that method refreshes
 * UpgradeAngel.exe through HandleVersionUpgradeAngel before passing both sets to the comparison
 * overload. The resulting code makes LookForUpdates either warn and dispose the form or launch the
 * external updater. DisableFuturePrompting rewrites the local Version.xml. All the paths share the
 * oTools helper object and the form's child-window fields.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using WelleRa.Properties;

#region Custom Assemblies
using Shared;
using Utilities;
using WMsg;
using Nucleus_GateWay;
#endregion


/// <summary>
/// The Main Form.
/// </summary>
namespace WelleRa
{
	/// <summary>
	/// Summary description for frmMain.

	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        ///  Invokes Change Management Module
        /// </summary>
        public void ShowDCN()
        {
            // The status text and wait cursor set here are restored at the end of the try block.
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                // The oDCN field is kept between calls, and a new window is built only when none
                // exists or the earlier one was closed and disposed. Repeated calls therefore
                // bring the same window forward instead of opening duplicates.
                if (oDCN == null)
                {
                    oDCN = new ChangeManagement.frmDCN(ref oTools);
                }
                else
                {
                    if (oDCN.IsDisposed)
                    {
                        oDCN = new ChangeManagement.frmDCN(ref oTools);
                    }                    
                }

                oDCN.MdiParent = this;
                oDCN.WindowState = FormWindowState.Normal;
                // IsNew here is the form-level field, passed by ref so that Load can write a new
                // value back into it.
                Shared.UIOperations.Load(oDCN.Text, oDCN, ref IsNew);
                // TopMost together with BringToFront places the child above the other windows when
                // it is shown.
                oDCN.TopMost = true;
                oDCN.Show();
                oDCN.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exp)
            {
                // The exception is first shown in a warning box and then logged. A failure inside
                // ErrorLog is swallowed so it cannot replace the original error.
                MessageBox.Show(exp.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>For showing transmittal form</summary>
        public void ShowTransmittal()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                // This local IsNew hides the form-level field used by the other Show methods.
                // Whatever Load writes back is therefore dropped when the method returns.
                bool IsNew = true;

                // The open forms are searched first, so an existing transmittal window is reused
                // even when it is not the one held in oTransmittal. The first match ends the
                // search.
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm is Transmittal.frmTransmittal)
                    {
                        oTransmittal = (Transmittal.frmTransmittal)frm;
                        break;
                    }
                }

                // The instance is rebuilt only when no form was found or the stored one has been
                // disposed.
                if (oTransmittal == null)
                {
                    oTransmittal = new Transmittal.frmTransmittal(1, ref oTools);
                }
                else
                {
                    if (oTransmittal.IsDisposed)
                    {
                        oTransmittal = new Transmittal.frmTransmittal(1, ref oTools); 
                    }
                }

                // Unlike ShowDCN, this method calls Load before it sets MdiParent.
                UIOperations.Load(oTransmittal.Text, oTransmittal, ref IsNew);
                oTransmittal.MdiParent = this;             

                oTransmittal.WindowState = FormWindowState.Normal;
                oTransmittal.TopMost = true;
                oTransmittal.Show();
                oTransmittal.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void ShowWorkBreakdownStructure()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;
                // This uses the same reuse-or-rebuild rule as ShowDCN, keyed on null or
                // IsDisposed.
                if (oWorkBreakdownStructure == null)
                {
                    oWorkBreakdownStructure = new WorkBreakdown.frmWBSMain(ref oTools);
                }
                else
                {
                    if (oWorkBreakdownStructure.IsDisposed)
                    {
                        oWorkBreakdownStructure = new WorkBreakdown.frmWBSMain(ref oTools);
                    }                    
                }
                Shared.UIOperations.Load(oWorkBreakdownStructure.Text, oWorkBreakdownStructure, ref IsNew);
                oWorkBreakdownStructure.MdiParent = this;
                // Each handler is removed before it is added again. Because the same form instance
                // is reused across calls, this keeps exactly one subscription. Without the
                // removal, every call would attach another copy and ReviseFromMain would run
                // several times per event. Removing a handler that is not attached does nothing.
                oWorkBreakdownStructure.DocReviseFromTask -= new WorkBreakdown.frmWBSMain.ReviseDocFromTask(ReviseFromMain);
                oWorkBreakdownStructure.DocReviseFromTask += new WorkBreakdown.frmWBSMain.ReviseDocFromTask(ReviseFromMain);

                // The same remove-then-add step keeps InvokeDCN attached only once to
                // NewDCNFromTask.
                oWorkBreakdownStructure.NewDCNFromTask -= new WorkBreakdown.frmWBSMain.InvokeDCNFromTask(InvokeDCN);
                oWorkBreakdownStructure.NewDCNFromTask += new WorkBreakdown.frmWBSMain.InvokeDCNFromTask(InvokeDCN);
                // Unlike the other two module windows, this one opens maximized.
                oWorkBreakdownStructure.WindowState = FormWindowState.Maximized;
                oWorkBreakdownStructure.TopMost = true;
                oWorkBreakdownStructure.Show();
                oWorkBreakdownStructure.BringToFront();

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                }
                catch { }

            }
        }

        private void ShowModuleOnStartup()
        {
            try
            {
                // A startup module is opened only when sStartUpDetails is null or empty; any other
                // startup details skip the switch entirely. Enum values not listed below open
                // nothing. Every exception is swallowed, so a failed startup module leaves the
                // main form running without a child window.
                if (sStartUpDetails == null || sStartUpDetails.Length == 0)
                {
                    switch (oTools.StartupModule)
                    {
                        case Enumerators.StartupModule.MyDesktop:
                            {
                                ShowMyDesktop();
                                break;
                            }
                        case Enumerators.StartupModule.DocumentSearch:
                            {
                                ShowDocSearch();
                                break;
                            }
                        case Enumerators.StartupModule.Mail:
                            {
                                ShowMail();
                                break;
                            }
                        case Enumerators.StartupModule.MOM:
                            {
                                ShowMOM();
                                break;
                            }
                        case Enumerators.StartupModule.WorkOrder:
                            {
                                ShowWorkOrder();
                                break;

                            }
                        case Enumerators.StartupModule.WorkBreakdown:
                            {
                                ShowWorkBreakdownStructure();
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }

        private void EventCloseApplication()
        {
            try
            {
                // This routes through the menu's exit handler with a null EventArgs, which is
                // acceptable because mnuExit_Click reads neither argument.
                EventArgs e = null;
                mnuExit_Click(this, e);
            }
            catch { }
        }

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			try
			{
                // bAppClosed becomes true only after Application.Exit returns. If that call
                // throws, the catch repeats both steps once, and a second failure is ignored.
                Application.Exit();
                bAppClosed = true;
			}
			catch
			{
                try
                {
                    Application.Exit();
                    bAppClosed = true;
                }
                catch 
                {}
			}
        }

        public static bool RunUpgradeAngel()
        {
            int iPid = 0;
            // The current process ID is the only command-line argument given to UpgradeAngel.exe
            // in the startup folder. The method returns true only when Process.Start returns a
            // process. A missing executable, or a null result, shows an error box and falls
            // through to false.
            iPid = Process.GetCurrentProcess().Id;
            
            if (File.Exists(Application.StartupPath + ("\\UpgradeAngel.exe")))
            {
                ProcessStartInfo oStartInfo = new ProcessStartInfo((Application.StartupPath + "\\UpgradeAngel.exe"), iPid.ToString());
                if (Process.Start(oStartInfo) != null)
                    return true;
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1671"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(MsgManager.GetMessage("M_4387"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        private int HandleVersions(ref string rsErr, ref DataSet roDsClient, ref DataSet roDsServer)
		{
            // Result codes are as follows. 3 means the server index could not be fetched or an
            // exception occurred. 2 means Version.xml is missing, unreadable, empty or lacks the
            // FILE_TYPE and FILE_VERSION columns. -1 means the UpgradeAngel refresh failed. Any
            // other value is the result of the comparison overload.
            int iRet = -1;
            string[] sFileName = new string[1];
            string[] sFilePath = new string[1];
            DataSet ods = new DataSet();
            DataSet odsClient = new DataSet();
			try
			{
                iRet = oTools.GetVersionIndex(ref ods, ref rsErr);

                oTools.Msg("Looking for updates, Please wait...");

                // A failed fetch is retried exactly once, and only when the error text contains
                // "Response is not well-formed XML."; any other failure returns 3 immediately.
                if (iRet != 1)
                {
                    if (rsErr.Contains("Response is not well-formed XML."))
                    {
                        iRet = oTools.GetVersionIndex(ref ods, ref rsErr);

                        oTools.Msg("Looking for updates, Please wait...");
                        if (iRet != 1)
                        {
                            return 3;
                        }
                    }
                    else
                    {
                        return 3;
                    }
                }

                // The first server table is renamed VERSION_INDEX so that the comparison overload
                // and DisableFuturePrompting can find it by that name.
                ods.Tables[0].TableName = "VERSION_INDEX";
                                
                if (!File.Exists(Application.StartupPath + "\\Version.xml"))
                {
                    rsErr = MsgManager.GetMessage("M_7391");
                    return 2;
                }

                try
                {
                    // ReadSchema takes the column definitions from the schema written into the
                    // file. DisableFuturePrompting writes that schema with WriteSchema.
                    odsClient.ReadXml(Application.StartupPath + "\\Version.xml", XmlReadMode.ReadSchema);
                }
                catch (Exception exp)
                {
                    rsErr = exp.Message;

                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                    }
                    catch { }
                    return 2;
                }

                // Besides a missing file, an empty client index or one without both version
                // columns also yields 2. LookForUpdates treats 2 the same as 1 and runs the
                // updater.
                if (odsClient == null || odsClient.Tables.Count == 0 || odsClient.Tables[0].Rows.Count == 0 || !odsClient.Tables[0].Columns.Contains("FILE_TYPE") || !odsClient.Tables[0].Columns.Contains("FILE_VERSION"))
                {
                    return 2;
                }

                // The client set goes through CreateLocalVersionOfFile before it is handed back,
                // so the caller receives it in whatever state that call leaves it.
                oTools.CreateLocalVersionOfFile(ref odsClient, "VERSION_INDEX");
                roDsClient = odsClient;
                roDsServer = ods;

                // The updater is refreshed only when the running process name, upper-cased and
                // trimmed, is WRENCHENT; other host names go straight to the comparison. Any
                // refresh result other than 1 is reported as -1.
                if (Process.GetCurrentProcess().ProcessName.ToUpper().Trim() == "WRENCHENT")
                {
                    iRet = HandleVersionUpgradeAngel(roDsServer, roDsClient, ref rsErr);

                    if (iRet != 1)
                        return -1;
                }

                return this.HandleVersions(ref ods, ref odsClient); 
            }
			catch(Exception exp)
			{
				rsErr = exp.Message;

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                }
                catch { }
                return 3;
			}
        }

        private int HandleVersions(ref DataSet roDsServer, ref DataSet roDsClient)
        {
            bool IsComponent = false;
            bool bFileNotFound, bUpgrade, bRequired;
            int iRetVal = 0;

            int i = 0;
            int iCheckVer = 0;
            string rsTargetPath, sFile;
            DataRow rdr;
            DataRow[] drClient;

            DataSet odsInteg = new DataSet();
            
            // A missing server index gives -1, which the caller treats as a failed check. A
            // missing client index gives 1, meaning an update is needed. Inside the loop, 0 means
            // all files are current, 1 means an update is needed, and -2 is a version conflict
            // from CheckVersion. Any exception returns 2.
            if (roDsServer == null || roDsServer.Tables.Count == 0 || roDsServer.Tables["VERSION_INDEX"] == null)
                return -1;

            if (roDsClient == null || roDsClient.Tables.Count == 0 || roDsClient.Tables["VERSION_INDEX"] == null)
                return 1;

            try
            {
                // The integration DLL list is queried, but its return value is replaced with 0
                // straight away. A failed query therefore only leaves odsInteg empty, and that
                // skips the filtering below.
                iRetVal = oTools.GetData(oTools.Native, new string[1] { "*,SELECT DLL_NAME FROM CONFIG_INTEGRATION_DTL" }, ref odsInteg, ref sErr);
                iRetVal = 0;

                // The component rows (IS_COMPONENT=1) are copied to a separate table so that rows
                // can be removed from the server table while the loop walks the copy. The filter
                // is cleared afterwards so later Select calls see every row.
                roDsServer.Tables[0].DefaultView.RowFilter = "IS_COMPONENT=1";
                DataTable dtService = roDsServer.Tables[0].DefaultView.ToTable();
                roDsServer.Tables[0].DefaultView.RowFilter = "";

                DataRow[] drService = null;

                foreach (DataRow dr1 in dtService.Rows)
                {
                    // A component is dropped from the server index when its name is not listed in
                    // the integration DLL table. For example, if the server lists components A and
                    // B and the table lists only A, the row whose VI_ID matches B is removed, and
                    // B is never checked. When the query returned no rows, nothing is dropped.
                    if (odsInteg != null && odsInteg.Tables.Count > 0 && odsInteg.Tables[0].Rows.Count > 0)
                    {
                        if (odsInteg.Tables[0].Select("DLL_NAME='" + dr1["VI_COMPONENT"].ToString() + "'").Length == 0)
                        {
                             drService = roDsServer.Tables[0].Select("VI_ID=" + dr1["VI_ID"].ToString());
                            if (drService.Length != 0)
                            {
                                roDsServer.Tables[0].Rows.Remove(drService[0]);
                                roDsServer.Tables[0].AcceptChanges();
                            }
                        }
                    }
                }

                drService = null;
                // The client set is made case-insensitive so that component names differing only
                // in letter case still match.
                roDsClient.CaseSensitive = false;
                foreach (DataRow dr in roDsServer.Tables["VERSION_INDEX"].Rows)
                {
                    // Rows targeting exactly "Videos", the two .chm help files, and rows whose
                    // VI_IS_ESSENTIAL is -1 are skipped and never affect the result.
                    if (dr["VI_TARGET_PATH"].ToString() == "Videos")
                    {
                        continue;
                    }

                    //Fix to exclude AdminManual and WrenchENT.chm help file from version check
                    if ((dr["VI_COMPONENT"].ToString() == "Administrators Manual.chm") || (dr["VI_COMPONENT"].ToString() == "WrenchENT.chm"))
                    {
                        continue;
                    }
                    //end fix

                    if (int.Parse(dr["VI_IS_ESSENTIAL"].ToString()) == -1)
                    {
                        
                            continue;
                        
                    }

                    // A component counts as essential only when VI_IS_ESSENTIAL equals 1. A
                    // non-numeric value makes int.Parse throw, and the method then returns 2.
                    bRequired = (int.Parse(dr["VI_IS_ESSENTIAL"].ToString()) == 1);
                    sFile = dr["VI_VAULT_PATH"].ToString().Trim();
                    // Target path rules: a path with ':' at index 1 is taken as absolute, any
                    // other non-empty path is taken relative to the startup folder, and an empty
                    // path means the startup folder itself. For example, "Plugins" with X.dll
                    // gives StartupPath\Plugins\X.dll, while "D:\Tools" gives D:\Tools\X.dll.
                    if (dr["VI_TARGET_PATH"].ToString().Trim() != "")
                    {
                         
                        // A path such as "C:\Tools" has ':' as its second character, at index 1.
                        if (dr["VI_TARGET_PATH"].ToString().Trim().Length > 1 && dr["VI_TARGET_PATH"].ToString().Trim().Substring(1,1)==":")
                        {
                             
                            rsTargetPath = dr["VI_TARGET_PATH"].ToString().Trim() + "\\" + dr["VI_COMPONENT"].ToString().Trim();                            
                        }
                        else
                        {
                            rsTargetPath = (Application.StartupPath + "\\" + dr["VI_TARGET_PATH"].ToString().Trim() + "\\" + dr["VI_COMPONENT"].ToString().Trim());

                        }
                    }
                    else
                    {
                        rsTargetPath = (Application.StartupPath + "\\" + dr["VI_COMPONENT"].ToString().Trim());
                    }

                    // The client row is matched by trimmed component name. If there is none, an
                    // essential component returns 1 at once; otherwise the update flag is set and
                    // the loop moves on.
                    drClient = roDsClient.Tables["VERSION_INDEX"].Select("TRIM(VI_COMPONENT) = '" + dr["VI_COMPONENT"].ToString().Trim() + "'");
                    if (drClient.Length == 0)
                    {
                        if (bRequired)
                            return 1;

                        iRetVal = 1;
                        continue;
                    }

                    rdr = drClient[0];

                    // IsComponent starts as true when the file is absent, meaning the component
                    // needs updating. bUpgrade is true when the client row's REQUIRED value is 1.
                    IsComponent = bFileNotFound = !File.Exists(rsTargetPath);

                    bUpgrade = (int.Parse(rdr["REQUIRED"].ToString()) == 1);
                    if (!bFileNotFound)
                    {
                        // CheckVersion compares the file on disk against the client and server
                        // rows. A result of -2 stops the loop, prefixes the error with the file
                        // path and returns -2. A result of 1 means the file is current, and any
                        // other value marks an update.
                        iCheckVer = oTools.CheckVersion(rsTargetPath, rdr, dr, ref sErr);
                        if (iCheckVer == -2)
                        {
                            iRetVal = -2;
                            sErr = rsTargetPath + ":" + sErr;
                            break;
                        }

                        if (iCheckVer == 1)
                        {
                            // A matching file leaves any update already marked as pending in
                            // place.
                            IsComponent = false;
                        }
                        else
                        {
                            iRetVal = 1;
                            IsComponent = true;
                        }
                    }

                    // An essential component returns 1 when its file is missing, or when it is
                    // outdated and REQUIRED is 1. A non-essential one stops the loop with 1 only
                    // when REQUIRED is 1. For example, a missing non-essential file with REQUIRED
                    // 2 leaves iRetVal unchanged, while an outdated one has already set it to 1
                    // above.
                    if (bRequired)
                    {
                        if (bFileNotFound || (IsComponent && bUpgrade))
                            return 1;
                    }
                    else
                    {
                        if (bUpgrade)
                        {
                            if (IsComponent || bFileNotFound)
                            {
                                iRetVal = 1;
                                break;
                            }
                        }
                    }
                }
                return iRetVal;
            }
            catch 
            {
                return 2;
            }
        }

        /// <summary>
        /// Makes sure UpgradeAngel.exe in the startup folder matches the server index before it is
        /// launched. The result is 1 when the server does not list it, when the local copy is
        /// current, or when a downloaded copy passes verification. The result is -2 on a version
        /// conflict, and -1 with the M_7233 text prefixed on any other failure.
        /// </summary>
        private int HandleVersionUpgradeAngel(DataSet roDsServer, DataSet roDsClient, ref string sErr)
        {
            DataRow[] dr, drClient;
            string sFile = string.Empty;
            string sFilePath = string.Empty;
            string sPath = string.Empty;
            try
            {
                int iCheckVer = -1;
                sErr = string.Empty;
                dr = roDsServer.Tables[0].Select("VI_COMPONENT ='UpgradeAngel.exe'");
                drClient = roDsClient.Tables[0].Select("VI_COMPONENT ='UpgradeAngel.exe'");

                if (dr.Length != 0)
                {
                    // The server ID is taken from the login URL and used to read that server's
                    // vault path; files are fetched from its CLIENT_FILES subfolder. For example,
                    // vault V gives V\CLIENT_FILES\UpgradeAngel.exe.
                    oTools.GetLoginServerIDUsingURL(ref sErr);
                    if (sErr.Trim().Length > 0)
                    {
                        sErr = "Failed to reterieve server path. " + sErr;
                        return iRet;
                    }
                    sFile = "SELECT SERVER_VAULT_PATH FROM SERVER_MST WHERE SERVER_ID=" + oTools.iServerIDOfLoginURL;
                    oTools.GetFieldValue(sFile, ref sFilePath, ref sErr);
                    if (sFilePath.Length == 0)
                    {
                        sErr = MsgManager.GetMessage("M_9252") + sErr;
                        return iRet;
                    }
                    sFilePath = Path.Combine(sFilePath, "CLIENT_FILES");
                    if (drClient.Length != 0)
                    {
                        iCheckVer = -1;
                        sPath = Path.Combine(Application.StartupPath, dr[0]["VI_COMPONENT"].ToString());

                        // The local copy is compared only when the client index has a row for it.
                        // If it does not, the file is downloaded without a comparison.
                        iCheckVer = oTools.CheckVersion(sPath, drClient[0], dr[0], ref sErr);
                        if (iCheckVer == -2)
                        {
                            sErr = sPath + ":" + sErr;
                            return iCheckVer;
                        }

                        if (iCheckVer != 1)
                        {
                            // LoginName is set to ADMIN only for the download. It is reset to an
                            // empty string on both the success path and the exception path.
                            oTools.LoginName = "ADMIN";
                            sFilePath = Path.Combine(sFilePath, dr[0]["VI_COMPONENT"].ToString());
                            if (oTools.GetFile(sFilePath, sPath, Type.Missing, ref sErr) != 1)
                            {
                                throw new Exception(sErr);
                            }

                            // The downloaded file is checked against the server row, and any
                            // failure is thrown so that the shared catch logs it and returns -1.
                            if (oTools.CheckVersionWithServer(sPath, dr[0], ref sErr) != 1)
                            {
                                throw new Exception(sErr);
                            }                            
                        }
                    }
                    else
                    {
                        sFilePath = Path.Combine(sFilePath, dr[0]["VI_COMPONENT"].ToString());
                        sPath = Path.Combine(Application.StartupPath, dr[0]["VI_COMPONENT"].ToString());
                        oTools.LoginName = "ADMIN";
                        if (oTools.GetFile(sFilePath, sPath, Type.Missing, ref sErr) != 1)
                        {
                            throw new Exception(sErr);
                        }

                        if (oTools.CheckVersionWithServer(sPath, dr[0], ref sErr) != 1)
                        {
                            throw new Exception(sErr);
                        }                       
                    }
                }
                // Reaching this point without a server row for UpgradeAngel.exe also counts as
                // success.
                oTools.LoginName = "";
                return 1;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Framework");
                }
                catch { }
                oTools.LoginName = "";
                sErr = MsgManager.GetMessage("M_7233") + exp.Message;
                return -1;
            }
        }

        private bool LookForUpdates(ref string rsErr)
        {
            int hrVHndlVer = -1;
            string rsMsg = "";
            DataSet odsClient = null;
            DataSet odsServer = null;

            // The two data sets are filled by ref inside HandleVersions.
            hrVHndlVer = HandleVersions(ref rsErr, ref odsClient, ref odsServer);

            oTools.Msg("Ready");

            switch (hrVHndlVer)
            {
                case -2:
                case -1:
                    // -2 gets a fixed conflict message. -1 shows the error text when there is one,
                    // or a generic failure message otherwise. After that the form is disposed and
                    // the method returns true.
                    if (hrVHndlVer == -2)
                        rsMsg = "Version conflict. Wrench client is higher version than server.\nYou may need to upgrade server or install a different client to work with this server";
                    else if (rsErr != string.Empty)
                        rsMsg = rsErr;
                    else
                        rsMsg = "Version checking with wrench server failed";

                    MessageBox.Show(rsMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // base.Dispose releases this form before control returns to the caller.
                    base.Dispose();
                    return true;
                // Update-needed (1) and a bad local version file (2) both launch the external
                // updater, and its success becomes the return value.
                case 1:
                    return RunUpgradeAngel();

                case 2:
                    return RunUpgradeAngel();
                case 3:
                    // A failed server fetch shows an error and disposes the form but returns
                    // false. Result 0, and any unlisted code, also returns false.
                    MessageBox.Show(MsgManager.GetMessage("M_1080") + rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    base.Dispose();
                    break;
            }

            return false;
        }

        private bool DisableFuturePrompting(ref DataSet roDsClient, ref DataSet roDsServer)
        {
            DataRow rdr;
            DataRow[] drNotReqd, dr;
            DataTable odtClient = null;
            try
            {
                // Rewrites the local Version.xml so that pending updates stop prompting. Every
                // client row with REQUIRED 1 becomes 2. A non-essential server component with no
                // client row is added with REQUIRED 0, and an existing client row with a non-zero
                // REQUIRED value is set to 2. The method returns false when there is no client
                // index or on any exception.
                if (roDsClient == null || roDsClient.Tables.Count == 0 || roDsClient.Tables["VERSION_INDEX"] == null)
                    return false;

                drNotReqd = roDsClient.Tables["VERSION_INDEX"].Select("REQUIRED = " + 1);
                foreach (DataRow dr1 in drNotReqd)
                    dr1["REQUIRED"] = 2;

                if (roDsServer != null && roDsServer.Tables.Count > 0 && roDsServer.Tables["VERSION_INDEX"] != null)
                {
                    odtClient = roDsClient.Tables["VERSION_INDEX"];
                    odtClient.CaseSensitive = false;
                    drNotReqd = roDsServer.Tables["VERSION_INDEX"].Select("VI_IS_ESSENTIAL <> " + 1);
                    foreach (DataRow drNR in drNotReqd)
                    {
                        dr = odtClient.Select("TRIM(VI_COMPONENT) = '" + drNR["VI_COMPONENT"].ToString().Trim() + "'");
                        if (dr.Length == 0)
                        {
                            // Only the ID, component, version and essential columns are copied
                            // from the server row; other client columns keep their defaults.
                            rdr = odtClient.NewRow();
                            rdr["VI_ID"] = drNR["VI_ID"];
                            rdr["VI_COMPONENT"] = drNR["VI_COMPONENT"];
                            rdr["VI_VERSION"] = drNR["VI_VERSION"];
                            rdr["VI_IS_ESSENTIAL"] = drNR["VI_IS_ESSENTIAL"];
                            rdr["REQUIRED"] = 0;
                            odtClient.Rows.Add(rdr);
                        }
                        else
                        {
                            // A row already at 0 stays 0, so 0 and 2 are never turned back into
                            // each other here.
                            if (int.Parse(dr[0]["REQUIRED"].ToString()) != 0)
                                dr[0]["REQUIRED"] = 2;
                        }
                    }
                }
                // Changes are accepted before writing. The schema is written into the file so that
                // ReadSchema in HandleVersions restores the column types.
                roDsClient.AcceptChanges();
                roDsClient.WriteXml(Application.StartupPath + "\\Version.xml", XmlWriteMode.WriteSchema);
                return true; 
            }
            catch 
            {
                return false;
            }
        }
		#region FillMessageManagerCache
		private void FillMessageManagerCache()
		{
			string sErrorMessage = "";
			int iReturn = -1;
			try
			{
                // Fresh data sets replace any earlier ones on oTools before loading, with
                // MESSAGE_LOG going into the message cache and MESSAGE_INTERPRETER into the lookup
                // set. Only the second call's result is checked, and a -1 simply returns.
                // Exceptions are swallowed, so a failed load leaves empty sets in place.
                CacheManager oCache = new Shared.CacheManager(ref oTools);
				oTools.oDsMessageCache = new DataSet();
                oTools.oDsMessageLookUp = new DataSet();
				iReturn = oCache.GetFromCache("MESSAGE_LOG",ref oTools.oDsMessageCache,ref sErrorMessage);
                iReturn = oCache.GetFromCache("MESSAGE_INTERPRETER", ref oTools.oDsMessageLookUp, ref sErrorMessage);

                if (iReturn == -1)
                {
                    return;
                }
			}
			catch
			{
				
			}
		}
		#endregion
        
        #region HelpImplementation
        /// <summary>
        /// Help handler: it finds the active module form, filters the cached help contexts by
        /// module and form name, and opens the matching compiled help topic. When the cache call
        /// does not return 1, or the cache has no rows, nothing is shown.
        /// </summary>
        private void GetHelp(object sender, HelpEventArgs hlpevent)
        {
            DataSet oHelpContextIDSet = null;
            DataTable oDtHelp = null;
            string sErrorMessage = string.Empty;
            string sProductname = string.Empty;
            string sFormName = string.Empty;
            string sFilter = string.Empty;
            int iReturnVal = -1;
            CacheManager oCacheManager = null;

            string sHelpContextID = string.Empty;
            string sFileName = string.Empty;

            try
            {
                oCacheManager = new CacheManager(ref oTools);

                iReturnVal = oCacheManager.GetFromCache("HELP_CONTEXTS", ref oHelpContextIDSet, ref sErrorMessage);

                if (iReturnVal == 1)
                {
                    if (oHelpContextIDSet != null && oHelpContextIDSet.Tables.Count > 0 && oHelpContextIDSet.Tables[0].Rows.Count > 0)
                    {
                        // The default is the last form in OpenForms. The loop then takes the first
                        // form that has focus and is not frmMain, skipping any form named
                        // DownloadUploadFile.
                        sProductname = Application.OpenForms[Application.OpenForms.Count - 1].ProductName;
                        sFormName = Application.OpenForms[Application.OpenForms.Count - 1].Name;

                        for (int iCount = 0; iCount < Application.OpenForms.Count; iCount++)
                        {
                            if (Application.OpenForms[iCount].Name == "DownloadUploadFile")
                            {
                                continue;
                            }
                            else if (Application.OpenForms[iCount].ContainsFocus && Application.OpenForms[iCount].Name != "frmMain")
                            {
                                sProductname = Application.OpenForms[iCount].ProductName;
                                sFormName = Application.OpenForms[iCount].Name;
                                break;
                            }
                        }
                        // Both names set gives a filter on both. Only the product name gives
                        // FORM_NAME IS NULL. Only the form name filters by form alone. When both
                        // are empty the filter stays empty and every context row matches.
                        if (sProductname != string.Empty && sFormName != string.Empty)
                            sFilter = " MODULE_NAME = '" + sProductname + "' AND FORM_NAME = '" + sFormName + "'";
                        else
                        {
                            if (sFormName == string.Empty && sProductname != string.Empty)
                                sFilter = " MODULE_NAME = '" + sProductname + "' AND FORM_NAME IS NULL";
                            else if (sProductname == string.Empty && sFormName != string.Empty)
                                sFilter = " FORM_NAME = '" + sFormName + "'";
                        }
                        // A result other than 1 aborts with a warning only when an error text came
                        // back. Otherwise the help files already on disk are used.
                        if (DownloadLatestHelp(ref sErrorMessage) != 1)
                        {
                            if (sErrorMessage != null && sErrorMessage.Length > 0)
                                throw new Exception(sErrorMessage);
                        }

                        oHelpContextIDSet.Tables[0].DefaultView.RowFilter = sFilter;
                        oDtHelp = oHelpContextIDSet.Tables[0].DefaultView.ToTable();

                        if (oDtHelp != null && oDtHelp.Rows.Count > 0)
                        {
                            // When several rows match, the user picks one in a dialog. A single
                            // match is taken directly, and no match shows no help.
                            if (oDtHelp.Rows.Count > 1)
                                ShowHelp(oDtHelp, ref sHelpContextID, ref sFileName);
                            else
                            {
                                sHelpContextID = oDtHelp.Rows[0]["CONTEXT_ID"].ToString();
                                sFileName = oDtHelp.Rows[0]["FILE_NAME"].ToString();
                               
                            }

                            // An empty context ID falls back to "1", and an empty file name falls
                            // back to WrenchENT.chm. The topic is opened from the startup folder
                            // by topic ID.
                            if (sHelpContextID == string.Empty)
                                sHelpContextID = "1";
                            if (sFileName == string.Empty)
                                sFileName = "WrenchENT.chm";
                            Help.ShowHelp(this, Application.StartupPath + "\\" + sFileName, HelpNavigator.TopicId, sHelpContextID);

                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oCacheManager = null;
                oHelpContextIDSet = null;
            }
        }

        private void ShowHelp(DataTable oDtHelp, ref string sContextID, ref string sFileName)
        {
            int iTemp = 1;
            DataSet oDS = new DataSet();
            try
            {
                // Serial numbers 1 to n are added in row order so the picker can list the choices.
                // For example, three rows get 1, 2 and 3.
                oDtHelp.Columns.Add("SL_NO", typeof(Int32));
                oDtHelp.AcceptChanges();
                for (int i = 0; i < oDtHelp.Rows.Count; i++)
                {
                    DataRow dr = oDtHelp.Rows[i];
                    dr["SL_NO"] = iTemp;
                    iTemp++;
                }
                oDtHelp.AcceptChanges();
                // The table can join this new set only because it does not already belong to
                // another DataSet. DefaultView.ToTable in GetHelp produces such an unattached
                // table.
                oDS.Tables.Add(oDtHelp);
                frmHelpContext oFrmHelp = new frmHelpContext(ref oTools, oDS);
                oFrmHelp.StartPosition = FormStartPosition.CenterScreen;
                // The dialog is modal, so Help_id and FileName are read only after the user closes
                // it. Any exception is swallowed, which leaves the ref values unchanged so GetHelp
                // falls back to its defaults.
                oFrmHelp.ShowDialog();
                sContextID = oFrmHelp.Help_id;
                sFileName = oFrmHelp.FileName;
                oFrmHelp.Close();
            }
            catch
            {
            }
            finally
            {
                oDS = null;
            }
        }
        #endregion
    }
}
