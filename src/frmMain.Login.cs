/*
 * Runs the main form's work around login: it refreshes two local XML caches when their version
 * numbers differ from SYS_CONFIG, loads integration flags and per-user settings into the shared
 * oTools object, and shows pending popup messages. It also starts a splash screen on its own
 * thread, picks a login path from the authentication type, and opens MDI child windows. Each child
 * window is reused until it has been disposed. ShowLogin closes the splash only after the login
 * step, through ofrmLogin_evtCloseSplash. ChangeFormName needs FillOrderDetails to fill oDsOrder
 * before it builds the title and calls LastOpened.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace WelleRa
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sends seven queries in one GetData call and reads result table n as the answer to query
        /// n. Any exception, including the one thrown when GetData fails, ends the method through
        /// the empty catch, so settings not yet assigned keep their earlier values in oTools.
        /// </summary>
        private void LocaliseSettings()
        {
            // Shared by reference with the cache builders and then overwritten by the GetData
            // result.
            int iRet = -1;
            string sMsg = string.Empty;

            string spathLocalizationServerXML = oTools.ApplicationPath + "\\Localization.XML";
            DataSet oDSLocSettings = new DataSet();
            // Despite its name, this ends up holding the database's LOCALIZATION_INDEX_VERSION,
            // which is compared against the cached value.
            int iVersionLocal = 0;
            int iDatabaseVersion = 0;
            // Version read from a local cache file; first from Localization.XML, later reused for
            // MessageMap.xml.
            int ioLocal = 0;
            int iStartUpModule = 0;
            // The order of these seven entries fixes the table indexes used below: 0 config, 1
            // integration, 2 WBS, 3 welcome text, 4 queued message, 5 default project, 6 startup
            // settings.
            string[] sStoredProcedure = new string[7];
            string sWelcomeMessage = string.Empty;
            DataSet oDSTemp = new DataSet();
            try
            {
                #region Informing the user of File status
                //Checking the XML files are exist or otherwise creating the xml
                
                if (!File.Exists(spathLocalizationServerXML))
                {
                    // Builds the cache when the file is missing, so the version read that follows
                    // always has a file to open.
                    CreateLocalizationXML(ref iRet, ref sMsg, spathLocalizationServerXML, ref oDSLocSettings);
                }


                #endregion

                #region Comparing the VersionIndex Localization Server and User
                // Loads the cached localization version into ioLocal for the comparison with the
                // database value below.
                ReadLocalizationVersionIndexFromLocalCache(spathLocalizationServerXML, ref oDSLocSettings, ref ioLocal);

                //Check the Configuration Parameters

                sStoredProcedure[0] = "*, SELECT LOCALIZATION_INDEX_VERSION,MESSAGE_INDEX_VERSION,DB_TYPE FROM SYS_CONFIG";
                sStoredProcedure[1] = "*, SELECT INTEGRATE_PART,INTEGRATE_BOM,INTEGRATE_CBS,INTEGRATE_BLOG, INTEGRATE_DASHBOARD, INTEGRATE_FACTORYORDER, INTEGRATE_PDFVIEWER,CONTENT_SEARCH,INTEGRATE_WRENCH_DRIVE  FROM CONFIG_INTEGRATION";
                sStoredProcedure[2] = "*, SELECT ISNULL(UPDATE_WBS_PERCENTAGE_ON_LOAD,0) AS UPDATE_WBS_PERCENTAGE_ON_LOAD FROM CONFIG_WBS";
                // The login name goes through oTools.CompileSQL before it is placed inside the
                // N'...' literal; queries 3 to 6 all do the same.
                sStoredProcedure[3] = "*, SELECT POP_MSG, MESSAGE_TO_POP FROM USER_MSTR WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // Picks only the newest unread popup (highest MESSAGE_ID with POPUP_STATUS 0 and
                // DISPLAY_MODE 0), unlike ShowStartUpMessage, which returns all of them oldest
                // first.
                sStoredProcedure[4] = "*, SELECT TOP 1 MESSAGE_ID,SUBJECT,POPUP_MESSAGE FROM MESSAGE_QUEUE WHERE POPUP_STATUS=0 AND LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' AND DISPLAY_MODE=0 ORDER BY MESSAGE_ID DESC";
                sStoredProcedure[5] = "*, SELECT DEFAULT_PRJ_ID from USER_MSTR where LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                sStoredProcedure[6] = "*, SELECT STARTUP_MODULE,USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES FROM USER_MSTR WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                iRet = oTools.GetData(oTools.Native, sStoredProcedure, ref oDSTemp, ref sMsg);

                // A negative result ends the whole method through the catch block, so no cache
                // refresh or setting load happens.
                if (iRet < 0)
                    throw new Exception(sMsg);

                if (oDSTemp != null && oDSTemp.Tables.Count > 0 && oDSTemp.Tables[0].Rows.Count > 0)
                {
                    // TryParse leaves 0 when the value is not numeric, and both versions stay 0
                    // when SYS_CONFIG returns no row.
                    int.TryParse(oDSTemp.Tables[0].Rows[0]["LOCALIZATION_INDEX_VERSION"].ToString(), out iVersionLocal);
                    int.TryParse(oDSTemp.Tables[0].Rows[0]["MESSAGE_INDEX_VERSION"].ToString(), out iDatabaseVersion);
                }
                // Any difference rebuilds the cache, whether higher or lower: a cache at 7 against
                // a database at 8 triggers a rebuild, and so would 9 against 8.
                if (!(ioLocal == iVersionLocal))
                {
                    CreateLocalizationXML(ref iRet, ref sMsg, spathLocalizationServerXML, ref oDSLocSettings);
                }
                //Create XML for Messaging
                spathLocalizationServerXML = oTools.ApplicationPath + "\\MessageMap.xml";
                // A fresh DataSet keeps the messaging tables apart from the localization tables
                // loaded above.
                oDSLocSettings = new DataSet();
                if (!File.Exists(spathLocalizationServerXML))
                {
                    CreateLocalizationXML_Messaging(ref iRet, ref sMsg, spathLocalizationServerXML, ref oDSLocSettings);
                }
                // ioLocal now holds the messaging cache version.
                ReadLocalizationVersionIndexFromLocalCache_Messaging(spathLocalizationServerXML, ref oDSLocSettings, ref ioLocal);
                // Unlike the TryParse above, Convert.ToInt32 throws on a non-numeric value or when
                // table 0 has no row; that ends the method before the integration flags are read.
                iDatabaseVersion = Convert.ToInt32(oDSTemp.Tables[0].Rows[0]["MESSAGE_INDEX_VERSION"].ToString().Trim());
                if (!(ioLocal == iDatabaseVersion))
                {
                    CreateLocalizationXML_Messaging(ref iRet, ref sMsg, spathLocalizationServerXML, ref oDSLocSettings);
                }
                #endregion
                
                // Both the integration table and the WBS table must be present whenever more than
                // the config table came back.
                if (oDSTemp.Tables.Count > 1 && (oDSTemp.Tables[1] == null || oDSTemp.Tables[2] == null))
                    throw new Exception("Control data is missing, please contact your administrator");

                // A blank DB_TYPE stops the method here, so mDB_Type and the flags below stay as
                // they were.
                if (oDSTemp.Tables[0].Rows[0]["DB_TYPE"].ToString().Trim().Equals(string.Empty))
                    throw new Exception("Database type is not defined, please contact your administrator");

                if (oDSTemp.Tables.Count > 1)
                {
                    // Each flag is assigned only when the column is non-empty; a NULL column
                    // becomes an empty string through ToString, so oTools keeps its current value
                    // for it.
                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_PART"].ToString() != string.Empty)
                        oTools.IntegratePart = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_PART"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_BOM"].ToString() != string.Empty)
                        oTools.IntegrateBOM = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_BOM"].ToString());

                    if (Convert.ToString(oDSTemp.Tables[1].Rows[0]["INTEGRATE_PDFVIEWER"]) != string.Empty)
                        oTools.IntegratePDFViewer = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_PDFVIEWER"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_CBS"].ToString() != string.Empty)
                        oTools.IntegrateCertification = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_CBS"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_BLOG"].ToString() != string.Empty)
                        oTools.IntegrateBlog = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_BLOG"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_DASHBOARD"].ToString() != string.Empty)
                        oTools.IntegrateDashboard = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_DASHBOARD"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_FACTORYORDER"].ToString() != string.Empty)
                        oTools.IntegrateFactoryOrder = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_FACTORYORDER"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["CONTENT_SEARCH"].ToString() != string.Empty)
                        oTools.IntegrateContentSearch = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["CONTENT_SEARCH"].ToString());

                    if (oDSTemp.Tables[1].Rows[0]["INTEGRATE_WRENCH_DRIVE"].ToString() != string.Empty)
                        oTools.IntegrateWrenchDrive = Convert.ToInt32(oDSTemp.Tables[1].Rows[0]["INTEGRATE_WRENCH_DRIVE"].ToString());

                    // The query wraps this column in ISNULL(...,0), so a NULL setting arrives as 0
                    // rather than being skipped.
                    if (oDSTemp.Tables.Count > 2 && oDSTemp.Tables[2].Rows.Count > 0 &&
                        oDSTemp.Tables[2].Rows[0]["UPDATE_WBS_PERCENTAGE_ON_LOAD"].ToString().Length > 0)
                    {
                        oTools.IUpdateWBSPercentOnLoad = Convert.ToInt32(oDSTemp.Tables[2].Rows[0]["UPDATE_WBS_PERCENTAGE_ON_LOAD"].ToString());
                    }
                }

                // Only the exact text "ORACLE" selects Oracle; "SQL_SERVER" and every other value
                // map to SqlServer.
                switch (oDSTemp.Tables[0].Rows[0]["DB_TYPE"].ToString())
                {
                    case "SQL_SERVER":
                        oTools.mDB_Type = Shared.Enumerators.ControlData.DatabaseType.SqlServer;
                        break;
                    case "ORACLE":
                        oTools.mDB_Type = Shared.Enumerators.ControlData.DatabaseType.Oracle;
                        break;
                    default:
                        oTools.mDB_Type = Shared.Enumerators.ControlData.DatabaseType.SqlServer;
                        break;
                }
                sMsg = string.Empty;

                if (oDSTemp.Tables.Count > 2 && oDSTemp.Tables[3] != null)
                {
                    // The welcome text is taken only when exactly one user row exists, POP_MSG is
                    // 1 and MESSAGE_TO_POP is not blank after trimming.
                    if (oDSTemp.Tables[3].Rows.Count == 1 && Convert.ToInt32(oDSTemp.Tables[3].Rows[0]["POP_MSG"].ToString()) == 1 &&
                        !oDSTemp.Tables[3].Rows[0]["MESSAGE_TO_POP"].ToString().Trim().Equals(string.Empty))
                        sWelcomeMessage = oDSTemp.Tables[3].Rows[0]["MESSAGE_TO_POP"].ToString().Trim();

                    // The whole DataSet goes to frmMessage, with the queued-message table given
                    // the name "Popupmsg".
                    oDSTemp.Tables[4].TableName = "Popupmsg";
                    oDSTemp.AcceptChanges();

                    // The modal message window opens when there is welcome text or at least one
                    // queued message; otherwise nothing is shown.
                    if (sWelcomeMessage != "" || (oDSTemp.Tables.Count > 3 && oDSTemp.Tables[4].Rows.Count > 0))
                    {
                        frmMessage frmMsg = new frmMessage(ref oTools, sWelcomeMessage, oDSTemp);
                        frmMsg.ShowDialog();
                    }

                }

                if (oDSTemp.Tables.Count > 6 && oDSTemp.Tables[6].Rows.Count > 0
                    && !oDSTemp.Tables[6].Rows[0]["STARTUP_MODULE"].ToString().Equals(string.Empty))
                {

                    // iStartUpModule stays 0 when the value is not numeric.
                    int.TryParse(oDSTemp.Tables[6].Rows[0]["STARTUP_MODULE"].ToString(), out iStartUpModule);

                    if (!oDSTemp.Tables[6].Rows[0]["USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES"].ToString().Equals(string.Empty))
                    {
                        oTools.UseCommaNumericValuesUser = Convert.ToInt32(oDSTemp.Tables[6].Rows[0]["USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES"].ToString());
                    }                    
                }
            }
            catch
            {
            }
            finally
            {
                // Clears the message text on every exit path, including the silent catch.
                sMsg = string.Empty;
                sWelcomeMessage = string.Empty;
            }
        }

        /// <summary>
        /// Starts CDisplaySplash.DisplaySplashScreen on a new thread and keeps both the object and
        /// the thread in fields, so ofrmLogin_evtCloseSplash can stop and join it later. Startup
        /// errors are ignored and the form carries on without a splash.
        /// </summary>
        private void DisplaySplashScreen()
        {
            try
            {
                objCSplash = new CDisplaySplash();
                System.Threading.ThreadStart threadstart = new System.Threading.ThreadStart(objCSplash.DisplaySplashScreen);
                ThrdSplashScreen = new Thread(threadstart);
                ThrdSplashScreen.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the splash object to stop and then blocks the calling thread on Join until the
        /// splash thread has finished. The IsAlive check makes later calls do nothing, so every
        /// login path can call this without tracking whether the splash is already closed.
        /// </summary>
        public void ofrmLogin_evtCloseSplash()
        {
            try
            {
                if (ThrdSplashScreen != null && ThrdSplashScreen.IsAlive)
                {
                    // A one-millisecond sleep yields the processor briefly before the stop
                    // request.
                    System.Threading.Thread.Sleep(1);
                    objCSplash.RequestForStopThreading();
                    ThrdSplashScreen.Join();
                }
            }
            catch
            {

            }
        }



        /// <summary>
        /// Moves NextIdleTime forward only when it is already in the past: at 10:00 with
        /// NextIdleTime 9:58 it becomes 10:03, while 10:05 is left alone. Then it calls
        /// oTools.LogOut; the error text it returns and any exception are discarded.
        /// </summary>
        private void LogOut()
        {

            try
            {
                string sErr = string.Empty;
                if (System.DateTime.Now > oTools.NextIdleTime)
                    oTools.NextIdleTime = System.DateTime.Now.AddMinutes(3);
                oTools.LogOut(ref sErr);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Fetches the user's welcome text and every unread popup message, oldest first, and shows
        /// them in frmMessage. Nothing happens unless GetData returns exactly 1. Unlike
        /// LocaliseSettings, the message table keeps its default name here.
        /// </summary>
        private void ShowStartUpMessage()
        {
            string sErrorMessage = "";
            string sWelcomeMessage = "";
            string[] sStoredProcedure = new string[2];
            DataSet oDS = new DataSet();
            try
            {
                sStoredProcedure[0] = "*, SELECT POP_MSG, MESSAGE_TO_POP FROM USER_MSTR WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                sStoredProcedure[1] = "*, SELECT MESSAGE_ID,SUBJECT,POPUP_MESSAGE FROM MESSAGE_QUEUE WHERE POPUP_STATUS=0 AND LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' AND DISPLAY_MODE=0 ORDER BY MESSAGE_ID";
                if (oTools.GetData(oTools.Native, sStoredProcedure, ref oDS, ref sErrorMessage) == 1)
                {
                    if (oDS != null && oDS.Tables.Count > 0)
                    {
                        // The welcome text needs exactly one user row, POP_MSG equal to 1 and a
                        // non-blank message; a non-numeric POP_MSG throws and ends the method
                        // silently.
                        if (oDS.Tables[0].Rows.Count == 1 && Convert.ToInt32(oDS.Tables[0].Rows[0]["POP_MSG"].ToString()) == 1 &&
                            !oDS.Tables[0].Rows[0]["MESSAGE_TO_POP"].ToString().Trim().Equals(""))
                            sWelcomeMessage = oDS.Tables[0].Rows[0]["MESSAGE_TO_POP"].ToString().Trim();

                        if (sWelcomeMessage != string.Empty || (oDS.Tables.Count > 1 && oDS.Tables[1].Rows.Count > 0))
                        {
                            frmMessage frmMsg = new frmMessage(ref oTools, sWelcomeMessage, oDS);
                            frmMsg.ShowDialog();
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Leaves an empty "WRENCH TEMP" folder under the application path, deleting whatever it
        /// held, and removes the BulkPrint folder under the system temp path.
        /// </summary>
        public void CreateTempFolder()
        {
            string strPath = "";
            try
            {
                if (Directory.Exists(oTools.ApplicationPath + "\\WRENCH TEMP"))
                {
                    Directory.Delete(oTools.ApplicationPath + "\\WRENCH TEMP", true);
                    Directory.CreateDirectory(oTools.ApplicationPath + "\\WRENCH TEMP");
                }
                else
                {
                    Directory.CreateDirectory(oTools.ApplicationPath + "\\WRENCH TEMP");
                }

                // Adds a trailing backslash only when it is missing, so "C:\Temp" and "C:\Temp\"
                // both lead to "C:\Temp\BulkPrint".
                strPath = Path.GetTempPath();
                if (!strPath.Equals(""))
                {
                    if (!strPath[strPath.Length - 1].ToString().Equals(@"\"))
                    {
                        strPath += @"\";
                    }
                    strPath += @"BulkPrint";
                }
                // If GetTempPath returned an empty string, strPath stays empty, Directory.Exists
                // returns false and nothing is deleted.
                if (Directory.Exists(strPath))
                {
                    Directory.Delete(strPath, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads ORDER_NO and ORDER_DESCRIPTION for one order into the field oDsOrder, which
        /// ChangeFormName then reads. It returns -1 with the error text when GetData returns -1,
        /// and 1 for any other GetData result, including 0. An exception returns whatever iRetVal
        /// held at that moment.
        /// </summary>
        private int FillOrderDetails(int iOrderID, ref string sErrFill)
        {
            string[] sStoredProcedure = new string[1];
            string sErrInfo = "";
            int iRetVal = -1;

            try
            {

                // iOrderID is an int, so the concatenation places only its digits into the query.
                sStoredProcedure[0] = "*,SELECT ORDER_NO,ORDER_DESCRIPTION FROM  ORDER_MASTER WHERE ORDER_ID =" + iOrderID;

                iRetVal = oTools.GetData(oTools.Native, sStoredProcedure, ref oDsOrder, ref sErrInfo);
                if (iRetVal == -1)
                {
                    sErrFill = sErrInfo;
                    return iRetVal;
                }
                else if (iRetVal > 0)
                {
                    if (oDsOrder.Tables.Count > 0)
                    {
                        // When the order is not found, the current order is cleared (OrderID = 0)
                        // and the default-title handler is called.
                        if (!(oDsOrder.Tables[0].Rows.Count > 0))
                        {
                            oTools.OrderID = 0;
                            ChangeFormNameToDefault(this, null);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return iRetVal;
            }

            iRetVal = 1;

            return iRetVal;
        }

        /// <summary>
        /// Returns 1 only when the workflow reports the current user in an active stage (result 1)
        /// and bAccessType is true. A result of 1 without access becomes -1 with a looked-up
        /// message in sErr. Any other workflow result is passed back unchanged, and an exception is
        /// logged and returns -1 with its text in sErr. iRet here is the form-level field, not a
        /// local variable.
        /// </summary>
        public int isObjectInWs(string sObjectType, int iObjectId, ref string sErr)
        {
            sErr = "";
            iRet = -1;
            bool bAccessType = false;
            Workflow.cWorkFlow oWF = default(Workflow.cWorkFlow);
            try
            {
                oWF = new Workflow.cWorkFlow(ref oTools);
                iRet = oWF.CurrUsrInActStage(iObjectId, sObjectType, ref bAccessType, ref sErr);

                if (iRet == 1)
                {
                    if (iRet == 1 & bAccessType)
                    {
                        return iRet;
                    }
                    else if (iRet == 1 && !bAccessType)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_7080");
                        return -1;
                    }
                }
                else
                {
                    return iRet;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
                sErr = ex.ToString();
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Chooses the login path from oTools.AuthenticationType and iPublicLogin. Type 0, or
        /// public login (iPublicLogin 1) under any type, shows the login dialog. Types 1 and 2
        /// first try ValidateAuthentication and log in automatically when it returns 1. The splash
        /// is closed after each path that shows the dialog or logs in automatically.
        /// </summary>
        private void ShowLogin(int Top, int Left)
        {
            iRet = -1;
            string sText = string.Empty;
            string sName = string.Empty;
            string sInfo = string.Empty;
            DataSet oDS = new DataSet();

            oTools.Msg("Initilizing...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                switch (oTools.AuthenticationType)
                {
                    case 0:
                        // An existing, undisposed login form is reused. When startup details are
                        // present, entry 3 is passed to the login form, so a non-empty
                        // sStartUpDetails must hold at least four entries.
                        if (ofrmLogin == null)
                            if (sStartUpDetails != null && sStartUpDetails.Length != 0)
                                ofrmLogin = new Utilities.frmLogin(ref oTools, sStartUpDetails[3].ToString());
                            else
                                ofrmLogin = new Utilities.frmLogin(ref oTools);
                        else if (ofrmLogin.IsDisposed)
                            if (sStartUpDetails != null && sStartUpDetails.Length != 0)
                                ofrmLogin = new Utilities.frmLogin(ref oTools, sStartUpDetails[3].ToString());
                            else
                                ofrmLogin = new Utilities.frmLogin(ref oTools);

                        ofrmLogin.ShowDialog(this);
                        ofrmLogin_evtCloseSplash();
                        break;
                    case 1:
                        if (iPublicLogin == 0)
                        {
                            iRet = oTools.ValidateAuthentication(ref sText, ref sName, ref sInfo, ref sErr);
                            // For type 1, a failed validation warns the user and calls
                            // Application.Exit instead of falling back to the dialog.
                            if (iRet == -1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_7932"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                System.Windows.Forms.Application.Exit();
                            }
                            else
                            {
                                tsilogoff.Enabled = false;
                                ofrmLogin = new Utilities.frmLogin(ref oTools);
                                // 0 means the user must enter credentials in the dialog; 1 means
                                // ValidateAuthentication supplied text, info and name for a login
                                // without the dialog.
                                if (iRet == 0)
                                {
                                    ofrmLogin.ShowDialog(this);
                                    ofrmLogin_evtCloseSplash();
                                }
                                else if (iRet == 1)
                                {
                                    ofrmLogin.AutoLogin = 1;
                                    iAutologin = 1;
                                    ofrmLogin_evtCloseSplash();
                                    // Open child forms are closed before the automatic login runs.
                                    CloseAllForms();
                                    iRet = ofrmLogin.Login(sText, sInfo, sName, ref sErr);
                                }
                            }
                        }
                        else if (iPublicLogin == 1)
                        {
                            if (ofrmLogin == null)
                                if (sStartUpDetails != null && sStartUpDetails.Length != 0)
                                    ofrmLogin = new Utilities.frmLogin(ref oTools, sStartUpDetails[3].ToString());
                                else
                                    ofrmLogin = new Utilities.frmLogin(ref oTools);
                            else if (ofrmLogin.IsDisposed)
                                if (sStartUpDetails != null && sStartUpDetails.Length != 0)
                                    ofrmLogin = new Utilities.frmLogin(ref oTools, sStartUpDetails[3].ToString());
                                else
                                    ofrmLogin = new Utilities.frmLogin(ref oTools);

                            ofrmLogin.ShowDialog(this);
                            ofrmLogin_evtCloseSplash();
                        }
                        break;
                    default:
                        // Only type 2 does anything here when iPublicLogin is 0; any other type
                        // beyond 1 shows no login at all.
                        if (iPublicLogin == 0)
                        {
                            if (oTools.AuthenticationType == 2)
                            {
                                iRet = oTools.ValidateAuthentication(ref sText, ref sName, ref sInfo, ref sErr);
                                ofrmLogin = new Utilities.frmLogin(ref oTools);
                                // Unlike type 1, a validation result of -1 under type 2 falls back
                                // to the login dialog instead of exiting.
                                if (iRet == -1 || iRet == 0)
                                {
                                    ofrmLogin.ShowDialog(this);
                                    ofrmLogin_evtCloseSplash();
                                }
                                else
                                {
                                    if (iRet == 1)
                                    {
                                        ofrmLogin.AutoLogin = 1;
                                        iAutologin = 1;
                                        ofrmLogin_evtCloseSplash();
                                        // Set only on the type 2 automatic login path.
                                        iIsWindows = 1;
                                        CloseAllForms();
                                        iRet = ofrmLogin.Login(sText, sInfo, sName, ref sErr);
                                    }
                                }
                            }
                        }
                        else if (iPublicLogin == 1)
                        {
                            if (ofrmLogin == null)
                                if (sStartUpDetails != null && sStartUpDetails.Length != 0)
                                    ofrmLogin = new Utilities.frmLogin(ref oTools, sStartUpDetails[3].ToString());
                                else
                                    ofrmLogin = new Utilities.frmLogin(ref oTools);
                            else if (ofrmLogin.IsDisposed)
                                if (sStartUpDetails != null && sStartUpDetails.Length != 0)
                                    ofrmLogin = new Utilities.frmLogin(ref oTools, sStartUpDetails[3].ToString());
                                else
                                    ofrmLogin = new Utilities.frmLogin(ref oTools);

                            ofrmLogin.ShowDialog(this);
                            ofrmLogin_evtCloseSplash();
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and then written to the error log; a failure while
                // logging is ignored.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
            // Clears the status text and restores the cursor after both success and error.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Shows the workspace window as a maximized, top-most MDI child. An existing instance is
        /// reused unless it has been disposed, and UIOperations.Load is given its caption and the
        /// shared IsNew flag by reference.
        /// </summary>
        private void ShowMyDesktop()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oDesktop == null)
                {
                    oDesktop = new WorkSpace.frmWorkspaceMainUI(ref oTools);
                }
                else if (oDesktop.IsDisposed)
                {
                    oDesktop = new WorkSpace.frmWorkspaceMainUI(ref oTools);
                }
                Shared.UIOperations.Load(oDesktop.Text, oDesktop, ref IsNew);

                oDesktop.MdiParent = this;
                oDesktop.WindowState = FormWindowState.Maximized;
                oDesktop.TopMost = true;
                oDesktop.Show();
                oDesktop.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the work order window in normal size. The rename handlers are attached only when a
        /// new instance is created, so reopening an existing window does not subscribe them twice.
        /// ChangNameOnOpen leads to ChangeFormName, which puts the selected order into the main
        /// title.
        /// </summary>
        private void ShowWorkOrder()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oOrderMaster == null)
                {
                    oOrderMaster = new WorkOrder.frmOrder(ref oTools);
                    oOrderMaster.ChangNameOnOpen += new EventHandler(ChangeFormName);
                    oOrderMaster.ChangNameOnClose += new EventHandler(ChangeFormNameToDefault);
                }
                else if (oOrderMaster.IsDisposed)
                {
                    oOrderMaster = new WorkOrder.frmOrder(ref oTools);
                    oOrderMaster.ChangNameOnOpen += new EventHandler(ChangeFormName);
                    oOrderMaster.ChangNameOnClose += new EventHandler(ChangeFormNameToDefault);
                }

                Shared.UIOperations.Load(oOrderMaster.Text, oOrderMaster, ref IsNew);

                oOrderMaster.MdiParent = this;
                oOrderMaster.WindowState = FormWindowState.Normal;
                oOrderMaster.TopMost = true;
                oOrderMaster.Show();
                oOrderMaster.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Clone copies only the table layout of oDsRecentOpened, so the file is written with the
        /// schema and this single row, replacing any earlier contents. When the file is missing, an
        /// empty copy is written first, and the second check then finds it.
        /// </summary>
        private void LastOpened(int iOredrId, string sOrderNo)
        {
            DataRow oRow = null;
            DataSet oDS = new DataSet();
            oDS = oDsRecentOpened.Clone();
            string parpathLocalizationServerXML = oTools.ApplicationPath + "\\LastOpend.xml";
            try
            {
                if (!(File.Exists(parpathLocalizationServerXML)))
                {
                    oDS.WriteXml(parpathLocalizationServerXML);
                }

                if (File.Exists(parpathLocalizationServerXML))
                {
                    // The row is created from the first table but added to the table named "OPEN",
                    // so both must be the same table in oDsRecentOpened.
                    oRow = oDS.Tables[0].NewRow();
                    oRow["ORDER_ID"] = iOredrId;
                    oRow["ORDER_NO"] = sOrderNo;
                    oDS.Tables["OPEN"].Rows.Add(oRow);
                    oDS.WriteXml(parpathLocalizationServerXML);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs when the work order window raises ChangNameOnOpen. For a positive OrderID it loads
        /// the order through FillOrderDetails and writes it into the title, for example "App -
        /// [user] - [PROJECT ID.A12 :: Pump]", leaving out the user part when UserName is empty. A
        /// failed load shows a warning and stops before LastOpened.
        /// </summary>
        public void ChangeFormName(System.Object sender, System.EventArgs e)
        {
            int iRet = -1;
            string sErr = "";
            try
            {
                if (oTools.OrderID > 0)
                {
                    iRet = FillOrderDetails(oTools.OrderID, ref sErr);
                    if (iRet == -1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7869"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oTools != null && oTools.UserName.Length > 0)
                        this.Text = oTools.ApplicationName + " - [" + oTools.UserName + "] - [PROJECT ID." + oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString() + " :: " + oDsOrder.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString() + "]";
                    else
                        this.Text = oTools.ApplicationName + "- [PROJECT ID." + oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString() + " :: " + oDsOrder.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString() + "]";
                }
                // This runs outside the OrderID check and reads row 0 of oDsOrder; when no row is
                // there, the exception ends the handler through the empty catch.
                LastOpened(oTools.OrderID, oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString());
            }
            catch
            {
            }
        }
        /// <summary>
        /// The body is empty, so ChangNameOnClose events and the call from FillOrderDetails leave
        /// the title as it is.
        /// </summary>
        public void ChangeFormNameToDefault(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the internal mail window with the same create-if-missing-or-disposed, load,
        /// maximize and bring-to-front steps as the workspace window.
        /// </summary>
        private void ShowMail()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oMail == null)
                {
                    oMail = new Mail.frmInternalMail(ref oTools);
                }
                else if (oMail.IsDisposed)
                {
                    oMail = new Mail.frmInternalMail(ref oTools);
                }

                Shared.UIOperations.Load(oMail.Text, oMail, ref IsNew);

                oMail.MdiParent = this;
                oMail.WindowState = FormWindowState.Maximized;
                oMail.TopMost = true;
                oMail.Show();
                oMail.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the document search container the same way, maximized and top-most.
        /// </summary>
        private void ShowDocSearch()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oDocumentSearch == null)
                {
                    oDocumentSearch = new Document.frmSearchContainer(ref oTools);
                }
                else if (oDocumentSearch.IsDisposed)
                {
                    oDocumentSearch = new Document.frmSearchContainer(ref oTools);
                }
                Shared.UIOperations.Load(oDocumentSearch.Text, oDocumentSearch, ref IsNew);

                oDocumentSearch.MdiParent = this;
                oDocumentSearch.WindowState = FormWindowState.Maximized;
                oDocumentSearch.TopMost = true;
                oDocumentSearch.Show();
                oDocumentSearch.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The window is loaded and shown only when ShowExistingForm returns less than 1 for the
        /// caption "Minutes Of Meeting - New". Otherwise the status text and wait cursor set above
        /// are left as they are.
        /// </summary>
        public void ShowMOM()
        {
            Shared.UIOperations op = new Shared.UIOperations();
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oMOM == null)
                {
                    oMOM = new MOM.frmMOM(ref oTools);
                }
                else if (oMOM.IsDisposed)
                {
                    oMOM = new MOM.frmMOM(ref oTools);
                }

                if (op.ShowExistingForm("Minutes Of Meeting - New") < 1)
                {
                    Shared.UIOperations.Load(oMOM.Text, oMOM, ref IsNew);
                    oMOM.MdiParent = this;
                    oMOM.WindowState = FormWindowState.Maximized;
                    oMOM.TopMost = true;
                    // ShowButtons is set to 1 on every display through this path.
                    oMOM.ShowButtons = 1;
                    oMOM.Show();
                    oMOM.BringToFront();
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the change request window in normal size. Unlike the other windows, it is not
        /// passed through UIOperations.Load.
        /// </summary>
        public void ShowDCR()
        {
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;
                if (oDCR == null)
                {
                    oDCR = new ChangeManagement.frmDCR(ref oTools);
                }
                else if (oDCR.IsDisposed)
                {
                    oDCR = new ChangeManagement.frmDCR(ref oTools);
                }
                oDCR.MdiParent = this;
                oDCR.WindowState = FormWindowState.Normal;
                oDCR.TopMost = true;
                oDCR.Show();
                oDCR.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

    }
}
