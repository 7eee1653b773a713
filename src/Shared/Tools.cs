using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// The session and the services that the program and its modules share: who is logged in, the
    /// server it talks to, the settings read at start and login, the data calls (Tools.Data.cs), the
    /// version and file calls (Tools.Files.cs) and the events the main window serves (Tools.Events.cs).
    /// </summary>
    public partial class Tools
    {
        #region Session
        public string ApplicationName = "Wrench Enterprise";
        public string ApplicationPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        public string LocalUserAppDataPath = Path.Combine(Path.GetTempPath(), "WrenchENT");
        public string ServerURL = string.Empty, ProxyURL = string.Empty, ProxyUserName = string.Empty, ProxyPassword = string.Empty;
        public string LoginName = string.Empty, UserName = string.Empty, Password = string.Empty, UserOriginCode = string.Empty;
        public string SloginID = string.Empty, sLogin_ID = string.Empty, sToken = string.Empty, Locale = string.Empty;
        public string LogOnServerName = string.Empty, sLevelName = string.Empty, DOC_OPERATION = "NULL";
        public string sLocalDateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        public string sLocalDateTimeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        public int ServerID = 1, MainServerID = 1, LocalServerID = -1, LogOnServerID = 1, ServerIDOfLoginURL = 1, iServerIDOfLoginURL = 1;
        public int ServerConnectionMode = 1, DBConnectionMode = 1, AuthenticationType, Public_Server_URL, RunningOnThread, MainWindowHandle;
        public long LogID;
        public DateTime NextIdleTime = DateTime.Now;
        public bool LoggingOff, LoginSuccessStatus, bRouteAll, bPasswordChanged, bExplorerLoded;
        public bool bShowAuthenticationWindow = true, DemoLicence;
        public int LoginSessionExpired, iReloginCount, ForceCloseWIndow, CurrentUpgradeId, iAsyncCallCount;
        public int OrderID, iDOCID_COPY, DOC_GENOKEY;
        public object MainFormObject;
        public System.Net.ICredentials oCredentials;
        public Thread oBackgroundRouting;
        public frmRelogin oFrmReloginShared;
        public Tools oToolsShared;
        public IShowObjects oIShowObj;
        public ICorrespondence oICorrObj;
        /// <summary>The data calls' mode: the program's own SQL (T-SQL) run by the server.</summary>
        public int Native
        {
            get { return 1; }
        }
        #endregion

        #region Settings (set by the main window from SYS_CONFIG, CONFIG_INTEGRATION and USER_MSTR at login; AuthenticationType 0: the program's own login)
        public int IntegratePart, IntegrateBOM, IntegratePDFViewer, IntegrateCertification, IntegrateBlog, IntegrateDashboard;
        public int IntegrateFactoryOrder, IntegrateContentSearch, IntegrateWrenchDrive, IUpdateWBSPercentOnLoad;
        public int DecimalPlaceForPercentage = 2, UseCommaNumericValuesGlobal, UseCommaNumericValuesUser;
        public int ProjectSecurity, ShowProjIndependentDocs = 1;
        public Enumerators.StartupModule StartupModule = Enumerators.StartupModule.Explorer;
        public Enumerators.ControlData.DatabaseType mDB_Type = Enumerators.ControlData.DatabaseType.SqlServer;
        public bool blShowContolPanel = true, blShowUtilities = true, blShowGenealogy = true, blShowDocSearch = true, blShowPartSearch = true;
        public bool blShowBOMSearch = true, blShowTransmittal = true, blShowDashboard = true, blShowCustomReport = true;
        public bool blShowWrenchEnterprise = true, blShowPersonalFolderOnly, bShowAttachments = true;
        /// <summary>Caches filled by the main window (CacheManager "MESSAGE_LOG" and "MESSAGE_INTERPRETER").</summary>
        public DataSet oDsMessageCache, oDsMessageLookUp;
        /// <summary>The explorer's style settings, cached once read.</summary>
        public DataSet oDsReadExplorer;
        /// <summary>The file types (".DOC", ".UNKNOWN", ...) that have an icon in the explorer's image list.</summary>
        public ArrayList objAListIcon = new ArrayList();
        #endregion

        #region Connection
        /// <summary>
        /// Connects to the server at ServerURL ("local://FOLDER"; a changed URL takes effect here) and
        /// makes the user's local folder. A server that cannot be reached is logged here and reported
        /// by the next data call.
        /// </summary>
        public void Initilise()
        {
            oServer = null;
            try
            {
                Directory.CreateDirectory(LocalUserAppDataPath);
                if (ServerURL.Trim().Length > 0)
                {
                    ServerCore.AppServer oSrv = Server;
                }
            }
            catch (Exception ex)
            {
                oServer = null;
                ErrorLog(ex.ToString(), ex.Message, "Initilise", "Tools", "Shared");
            }
        }
        #endregion

        #region Messages, log, conversions
        static Form oMsgWindow;
        static Label oMsgLabel;

        /// <summary>Shows a status message in a small window that stays until Msg() hides it.</summary>
        public void Msg(string sMessage)
        {
            try
            {
                if (oMsgWindow != null && oMsgWindow.InvokeRequired)
                {
                    oMsgWindow.BeginInvoke(new Action<string>(Msg), sMessage);
                    return;
                }
                if (oMsgWindow == null || oMsgWindow.IsDisposed)
                {
                    oMsgWindow = new Form();
                    oMsgWindow.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    oMsgWindow.StartPosition = FormStartPosition.CenterScreen;
                    oMsgWindow.Size = new Size(320, 90);
                    oMsgWindow.ShowInTaskbar = false;
                    oMsgWindow.TopMost = true;
                    oMsgWindow.ControlBox = false;
                    oMsgWindow.Text = ApplicationName;
                    oMsgLabel = new Label();
                    oMsgLabel.Dock = DockStyle.Fill;
                    oMsgLabel.TextAlign = ContentAlignment.MiddleCenter;
                    oMsgWindow.Controls.Add(oMsgLabel);
                }
                oMsgLabel.Text = sMessage;
                if (!oMsgWindow.Visible) oMsgWindow.Show();
                oMsgWindow.Refresh();
            }
            catch { }
        }

        /// <summary>Hides the status message.</summary>
        public void Msg()
        {
            try
            {
                if (oMsgWindow == null || oMsgWindow.IsDisposed) return;
                if (oMsgWindow.InvokeRequired)
                {
                    oMsgWindow.BeginInvoke(new Action(Msg));
                    return;
                }
                oMsgWindow.Hide();
            }
            catch { }
        }

        /// <summary>Appends an error to ErrorLog.txt in the user's application data folder.</summary>
        public void ErrorLog(string sErrorDetails, string sErrorMessage, string sMethod, string sForm, string sModule)
        {
            try
            {
                Directory.CreateDirectory(LocalUserAppDataPath);
                File.AppendAllText(Path.Combine(LocalUserAppDataPath, "ErrorLog.txt"),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}\t{4}\t{5}\r\n{6}\r\n", DateTime.Now, LoginName, sModule, sForm, sMethod, sErrorMessage, sErrorDetails));
            }
            catch { }
        }

        /// <summary>
        /// The text for a message: when bLookUp is set and the MESSAGE_INTERPRETER cache holds a row
        /// for iMessageID (MESSAGE_ID, MESSAGE), that text; otherwise sMessage.
        /// </summary>
        public string GetMessage(string sMessage, int iMessageID, bool bLookUp)
        {
            try
            {
                if (bLookUp && oDsMessageLookUp != null && oDsMessageLookUp.Tables.Count > 0 && oDsMessageLookUp.Tables[0].Columns.Contains("MESSAGE_ID"))
                {
                    DataRow[] oDrMessages = oDsMessageLookUp.Tables[0].Select("MESSAGE_ID = '" + iMessageID + "'");
                    if (oDrMessages.Length > 0 && oDrMessages[0]["MESSAGE"].ToString().Trim().Length > 0) return oDrMessages[0]["MESSAGE"].ToString();
                }
            }
            catch { }
            return sMessage;
        }

        /// <summary>The integer value of a text, 0 when it is empty or not a number.</summary>
        public int ConvertToInt(string sValue)
        {
            int iValue;
            if (sValue != null && int.TryParse(sValue.Trim(), out iValue)) return iValue;
            decimal dValue;
            if (sValue != null && decimal.TryParse(sValue.Trim(), out dValue)) return (int)dValue;
            return 0;
        }

        /// <summary>KeyPress handler of number fields: lets only digits (and one decimal point when bAllowDecimal) through.</summary>
        public static void AllowOnlyNumbersOnKeyPress(object sender, KeyPressEventArgs e, bool bAllowDecimal)
        {
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            string sSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            Control oCtl = sender as Control;
            e.Handled = !(bAllowDecimal && e.KeyChar.ToString() == sSep && (oCtl == null || !oCtl.Text.Contains(sSep)));
        }

        /// <summary>Writes how long an operation took (tsStart: the time of day it started) to the trace output.</summary>
        public void PrintDiagResult(string sOperation, TimeSpan tsStart)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1} ms", sOperation, (DateTime.Now.TimeOfDay - tsStart).TotalMilliseconds));
        }

        /// <summary>Reapplies the system colours to a form and its grid after the Windows colours change.</summary>
        public int changeColour(Form oForm, object oView, ref string sErr)
        {
            try
            {
                oForm.BackColor = SystemColors.Control;
                oForm.ForeColor = SystemColors.ControlText;
                oForm.Refresh();
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }
        #endregion

        #region Login session
        /// <summary>An open session: a USER_LOG row without a real LOGOUT_ON (the server keeps 1900-01-01 there).</summary>
        const string OPEN_SESSION = "(LOGOUT_ON IS NULL OR LOGOUT_ON <= '1900-01-01 23:59:59')";

        /// <summary>Signs the user out: closes the session (USER_LOG row) of sToken and clears the token.</summary>
        public int LogOut(ref string sErr)
        {
            try
            {
                if (sToken.Length > 0)
                    Server.Execute("UPDATE USER_LOG SET LOGOUT_ON = @p1 WHERE SESSION_TOKEN = @p0 AND " + OPEN_SESSION, sToken, DateTime.Now);
                sToken = string.Empty;
                LoginSuccessStatus = false;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Renews an expired session: the re-login window asks for the password again, which is
        /// checked against USER_MSTR (a wrong one is refused and asked for again); on success a new
        /// token is issued, its session under the login name as USER_MSTR keeps it. Returns 1, or 0
        /// when the user cancels (sErr says why).
        /// </summary>
        public int Relogin(ref string sErr)
        {
            try
            {
                frmRelogin oFrmRelogin = oFrmReloginShared;
                if (oFrmRelogin == null || oFrmRelogin.IsDisposed) oFrmRelogin = new frmRelogin(LoginName, UserName, Password, ApplicationName, true);
                Form oOwner = MainFormObject as Form;
                if (oOwner != null && oOwner.InvokeRequired)
                {
                    string sMsg = sErr;
                    int iRet = 0;
                    oOwner.Invoke(new Action(() => iRet = Relogin(ref sMsg)));
                    sErr = sMsg;
                    return iRet;
                }
                oFrmRelogin.TopMost = true;
                while (true)
                {
                    if (oFrmRelogin.ShowDialog() != DialogResult.OK)
                    {
                        sErr = "Re-login cancelled.";
                        LoginSessionExpired = 1;
                        RaiseSessionExpired();
                        return 0;
                    }
                    if (CheckPassword(LoginName, oFrmRelogin.Password)) break;
                    MessageBox.Show("The password is not correct.", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                Password = oFrmRelogin.Password;
                string sOld = sToken;
                sToken = Guid.NewGuid().ToString();
                DateTime dtNow = DateTime.Now;
                Server.Execute("UPDATE USER_LOG SET LOGOUT_ON = @p1 WHERE SESSION_TOKEN = @p0 AND " + OPEN_SESSION, sOld ?? string.Empty, dtNow);
                Server.Execute("INSERT INTO USER_LOG (LOGIN_NAME, LOGIN_ON, LOGOUT_ON, SESSION_TOKEN, LAST_ACTIVE_ON, WORKSTATION_ID, WORKSTATION_NAME) SELECT LOGIN_NAME, @p1, @p2, @p3, @p1, @p4, @p5 FROM USER_MSTR WHERE LOGIN_NAME = @p0 COLLATE NOCASE",
                    LoginName, dtNow, new DateTime(1900, 1, 1), sToken, GetMAC_ID(), Environment.MachineName);
                LoginSessionExpired = 0;
                iReloginCount++;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>True when USER_MSTR holds this login with this password (stored as the SHA-256 hex of its UTF-8 bytes).</summary>
        internal bool CheckPassword(string sLogin, string sPassword)
        {
            System.Text.StringBuilder oSbHash = new System.Text.StringBuilder();
            using (System.Security.Cryptography.SHA256 oSha = System.Security.Cryptography.SHA256.Create())
            {
                foreach (byte bByte in oSha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(sPassword ?? string.Empty)))
                {
                    oSbHash.Append(bByte.ToString("x2"));
                }
            }
            string sHash = oSbHash.ToString();
            DataTable oDt = Server.Query("SELECT PASSWORD, TEMP_PASSWORD FROM USER_MSTR WHERE LOGIN_NAME = @p0 COLLATE NOCASE", sLogin ?? string.Empty);
            return oDt.Rows.Count > 0 && (string.Equals(oDt.Rows[0][0].ToString(), sHash, StringComparison.OrdinalIgnoreCase) || string.Equals(oDt.Rows[0][1].ToString(), sHash, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Windows authentication: finds the Windows user in USER_MSTR. Returns 1 with sText (login
        /// name), sName (the Windows user) and sInfo (its domain) set, 0 when the user is not
        /// registered, -1 on failure.
        /// </summary>
        public int ValidateAuthentication(ref string sText, ref string sName, ref string sInfo, ref string sErr)
        {
            try
            {
                sName = Environment.UserName;
                sInfo = Environment.UserDomainName;
                object oLoginName = Server.Scalar("SELECT LOGIN_NAME FROM USER_MSTR WHERE LOGIN_NAME = @p0 COLLATE NOCASE", sName);
                if (oLoginName == null || oLoginName == DBNull.Value) return 0;
                sText = oLoginName.ToString();
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>The MAC address of the first working network interface, or "".</summary>
        public string GetMAC_ID()
        {
            try
            {
                foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (oNic.OperationalStatus == OperationalStatus.Up && oNic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        return oNic.GetPhysicalAddress().ToString();
                    }
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>Deletes the viewer's cached files of this machine and user. Returns 1, or -1 with sErr.</summary>
        public int ClearCache_Viewer(string sMAC, int iServerID, string sLoginName, bool bDeleteFiles, object oServerURL, ref string sErr)
        {
            try
            {
                string sFolder = Path.Combine(LocalUserAppDataPath, "Viewer");
                if (bDeleteFiles && Directory.Exists(sFolder)) Directory.Delete(sFolder, true);
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 with sErr set when the server is being upgraded (an UPGRADE_STATUS row with
        /// IN_PROGRESS = 1, its UPGRADE_ID in iUpgradeId), 0 when not, -1 (logged) when it cannot be checked.
        /// </summary>
        public int CheckUpgradeIsInProgress(ref int iUpgradeId, ref string sErr)
        {
            try
            {
                DataTable oDt = Server.Query("SELECT UPGRADE_ID FROM UPGRADE_STATUS WHERE IN_PROGRESS = 1");
                if (oDt.Rows.Count == 0) return 0;
                iUpgradeId = ConvertToInt(oDt.Rows[0][0].ToString());
                sErr = "The server is being upgraded. Please try again later.";
                return 1;
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "CheckUpgradeIsInProgress", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>Finds the SERVER_MST row of ServerURL and sets ServerIDOfLoginURL (the main server when none matches).</summary>
        public void GetLoginServerIDUsingURL(ref string sErr)
        {
            try
            {
                DataTable oDt = Server.Query("SELECT SERVER_ID, SERVER_URL FROM SERVER_MST ORDER BY SERVER_ID");
                DataRow oDr = null;
                foreach (DataRow oDrServer in oDt.Rows)
                {
                    if (string.Equals(oDrServer["SERVER_URL"].ToString().Trim(), ServerURL.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        oDr = oDrServer;
                        break;
                    }
                }
                if (oDr == null && oDt.Rows.Count > 0) oDr = oDt.Rows[0];
                if (oDr == null)
                {
                    sErr = "No server is configured in SERVER_MST.";
                    return;
                }
                iServerIDOfLoginURL = ServerIDOfLoginURL = ConvertToInt(oDr["SERVER_ID"].ToString());
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
        }

        /// <summary>The name (SERVER_NAME), URL, external URL and vault path of the server the user logged on to (LogOnServerID).</summary>
        public void GetLogOnServerDetails(ref string sServerName, ref string sServerURL, ref string sExtServerURL, ref string sServerInfo)
        {
            try
            {
                DataTable oDt = Server.Query("SELECT * FROM SERVER_MST WHERE SERVER_ID = @p0", LogOnServerID);
                if (oDt.Rows.Count == 0) return;
                DataRow oDr = oDt.Rows[0];
                sServerName = oDt.Columns.Contains("SERVER_NAME") ? oDr["SERVER_NAME"].ToString() : LogOnServerName;
                sServerURL = oDr["SERVER_URL"].ToString();
                sExtServerURL = oDr["EXT_SERVER_URL"].ToString();
                sServerInfo = oDr["SERVER_VAULT_PATH"].ToString();
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "GetLogOnServerDetails", "Tools", "Shared");
            }
        }
        #endregion
    }
}
