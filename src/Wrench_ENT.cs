/*
 * Runs UI and background work for a desktop client: a copy-completed dialog, a shared download
 * manager form, mail retrieval, and checks of pending PDF conversion requests. cStartThread copies
 * session and connection settings from its Tools instance into a fresh COutbox. Each COutbox
 * worker method then builds its own private Tools from those values before it touches the server,
 * so the worker never uses the caller's Tools directly. Results flow back through plain flags:
 * COutbox.bStopTimer is copied into the caller's Tools after a PDF check. Failures are mostly
 * logged through ErrorLog and shown as task bar messages rather than rethrown. The file ends with
 * nested enums for explorer nodes and item kinds.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using WSecurity.DataObjects;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using Shared;
using Correspondence;
using WorkspaceMOM;
using PartMaster;
using Utilities;
using System.Diagnostics;
using Nucleus_GateWay;
using FileManager;
using Workflow;
using Correspondence.DataObjects;
using ChangeManagement.DataObjects;
using Mail;
using ChangeManagement;
using WMsg;
using Enumerators = Shared.Enumerators;


namespace WelleRa
{
    partial class cInterfaceImpl : IShowObjects
    {

        /// <summary>
        /// Shows the copy-completed dialog modally. If a bulk copy-out dataset is supplied, the
        /// form is built from it; otherwise it is built from the count and target path alone. Any
        /// failure is rethrown as a new Exception that carries only the original message text, not
        /// the original exception type or stack trace.
        /// </summary>
        public void showCopyCompleted(int iCopyOut, string sTargetPath, bool isCalledForGenerateTempalate = false,DataSet oDsBulkCopyOut = null)
        {
            try
            {
                if(oDsBulkCopyOut!=null)
                {
                    frmCopyComplete ofrm = new frmCopyComplete(ref oTools, iCopyOut, oDsBulkCopyOut, sTargetPath);
                    // The template flag must be set before ShowDialog, because ShowDialog blocks
                    // until the form closes and the form reads the flag while it is open.
                    ofrm.bCalledForGenerateTemplate = isCalledForGenerateTempalate;
                    ofrm.ShowDialog();
                }
                else
                {
                    frmCopyComplete ofrm = new frmCopyComplete(ref oTools, iCopyOut, sTargetPath);
                    ofrm.bCalledForGenerateTemplate = isCalledForGenerateTempalate;
                    ofrm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
    #region "Thread classes"

    #region Startthread class
    /// <summary>
    /// Starts downloads on the single download manager form held in a static field of
    /// frmWrenchExplorer. Every instance of this class shares that one form.
    /// </summary>
    public class InterFaceThread
    {
        Tools oTools = null;
        /// <summary>
        /// Only the reference value is kept in the field. Later reassignment of the caller's
        /// variable does not reach this object, but changes to the shared Tools object do.
        /// </summary>
        public InterFaceThread(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Has the same signature as StartThread, so the method can marshal itself onto the form's
        /// thread through Control.Invoke.
        /// </summary>
        public delegate void CallParentThread(DataSet voDsInfo);
        /// <summary>
        /// When called off the form's thread, this re-invokes itself through Invoke, which blocks
        /// until the UI thread finishes. When the form exists, the else branch therefore always
        /// runs on the thread that owns it. When the static field is null, InvokeRequired is never
        /// consulted, and the form is created on the calling thread.
        /// </summary>
        public void StartThread(DataSet voDsInfo)
        {
            try
            {
                frmDownloadManager ofrmTemp = frmWrenchExplorer.ofrmDownloadManager;
                if (ofrmTemp != null && ofrmTemp.InvokeRequired)
                {
                    ofrmTemp.Invoke(new CallParentThread(StartThread), new object[] { voDsInfo });
                }
                else
                {
                    // A missing or disposed form is replaced and stored back in the static field,
                    // so later calls reuse it instead of opening a second window.
                    if(ofrmTemp == null || ofrmTemp.IsDisposed)
                    {
                        ofrmTemp = new frmDownloadManager(ref oTools);
                        frmWrenchExplorer.ofrmDownloadManager = ofrmTemp;
                        // The handler is removed before it is added, so it is attached exactly
                        // once. Removing a handler that is not attached is a no-op.
                        ofrmTemp.evtDownload_Status -= oTools.Update_FileOperationDataset;
                        ofrmTemp.evtDownload_Status += oTools.Update_FileOperationDataset;
                        // The download is started before ShowDialog, since ShowDialog does not
                        // return until the form is closed. The window is minimized so it runs
                        // without taking focus in front of the user.
                        ofrmTemp.startDownload(voDsInfo);
                        ofrmTemp.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                        ofrmTemp.ShowDialog();
                    }
                    else
                    {
                        // For a form that is already open, the current tokens are pushed into it
                        // first. The new dataset is then handed to the same window, and no second
                        // modal loop is started.
                        ofrmTemp.ResetTokenValues(ref oTools);
                        ofrmTemp.BringToFront();
                        ofrmTemp.startDownload(voDsInfo);
                    }
                }                
            }
            catch (Exception e)
            {
                // Errors are logged under this class and method name and are not rethrown, so the
                // caller continues normally.
                oTools.ErrorLog(e.ToString(), e.Message, "StartThread", "InterFaceThread", "Framework");
            }
        }

        public void StartReplicationThread(DataSet voDsInfo)
        {
        }

        #endregion
    }


    #endregion startthread class

    #region Outbox class

    /// <summary>
    /// Holds one session's settings so background work can run against its own Tools instance. The
    /// properties are plain get/set wrappers. Each worker method, such as BackGroundMailing or
    /// BackGroundPDFReportChecking, first rebuilds the private oTools from these values.
    /// </summary>
    public class COutbox
    {
        #region "Class Variables"
        ManualResetEvent Evt = new ManualResetEvent(false);
        /// <summary>
        /// This is replaced on each call to BackgroundRouting or CreteLocalObjetOfTool. It is never
        /// shared with the caller; oToolsShared is what links back to the caller's Tools.
        /// </summary>
        Tools oTools = null;
        public IShowObjects oIShowObjectOB = null;

        /// <summary>
        /// Copied into the private Tools. cStartThread always sets it to 1 before running work.
        /// </summary>
        public int RunningOnThread = 0;

        /// <summary>
        /// Set to true by BackGroundPDFReportChecking when there is no pending PDF work.
        /// cStartThread.StartPDFReportChecking reads it afterwards.
        /// </summary>
        public bool bStopTimer = false;

        DataSet oDsPendingObjects = new DataSet();

        int miServerID = 0;
        long iLogID = 0;
        /// <summary>
        /// The server IDs default to 1, 1 and -1 until the caller assigns them.
        /// </summary>
        int iLogOnServerID = 1;
        int iMainServerID = 1;
        int iLocalServerID = -1;


        string msLoginName = string.Empty;
        string msLogin_ID = string.Empty;
        /// <summary>
        /// This string field backs the sLoginID property. It is separate from msLogin_ID, which
        /// backs sLogin_ID, and the two Tools builders copy different ones.
        /// </summary>
        string iLoginID = string.Empty;
        string msUserName = string.Empty;
        string msUserOriginCode = string.Empty;
        /// <summary>
        /// Defaults to the moment this object was constructed, until the caller assigns a value.
        /// </summary>
        DateTime mdNextIdleTime = System.DateTime.Now;
        string msPassword = string.Empty;
        string msApplicationPath = string.Empty;
        string msLocalUserAppDataPath = string.Empty;
        string msApplicationName = string.Empty;
        string sServerURL = string.Empty;
        string sProxyURL = string.Empty;
        string sProxyUserName = string.Empty;
        string sProxyPassword = string.Empty;
        string sLogOnServerName = string.Empty;
        object oFrmMain = null;
        int iServerConnectionMode = 1;
        string sToken = string.Empty;
        public bool bRouteAll = false;
        /// <summary>
        /// These public fields bypass the properties. Both Tools builders copy them directly into
        /// the private Tools.
        /// </summary>
        public frmRelogin oFrmReloginShared = null;
        public Tools oToolsShared = null;
        public bool LoggingOff = false;
        public int MainWindowHandle = 0;
        #endregion

        #region "Public Methods"
        public COutbox()
        {
        }

        ~COutbox()
        {
        }

        #endregion

        #region "Public Properties"
        public int ServerID
        {
            set
            {
                miServerID = value;
            }
            get
            {
                return miServerID;
            }
        }

        public string LoginName
        {
            set
            {
                msLoginName = value;
            }
            get
            {
                return msLoginName;
            }
        }

        public string sLogin_ID
        {
            set
            {
                msLogin_ID = value;
            }
            get
            {
                return msLogin_ID;
            }
        }

        
        /// <summary>
        /// Stores into iLoginID. CreteLocalObjetOfTool passes that value to Tools.SloginID, while
        /// BackgroundRouting uses msLogin_ID for SloginID instead.
        /// </summary>
        public string sLoginID
        {
            set
            {
                iLoginID = value;
            }
            get
            {
                return iLoginID;
            }
        }


        public string UserName
        {
            set
            {
                msUserName = value;
            }
            get
            {
                return msUserName;
            }
        }

        public string UserOriginCode
        {
            set
            {
                msUserOriginCode = value;
            }
            get
            {
                return msUserOriginCode;
            }
        }

        public DateTime NextIdleTime
        {
            set
            {
                mdNextIdleTime = value;
            }
            get
            {
                return mdNextIdleTime;
            }
        }


        public string ApplicationPath
        {
            set
            {
                msApplicationPath = value;
            }
            get
            {
                return msApplicationPath;
            }
        }

        public string LocalUserAppDataPath
        {
            set
            {
                msLocalUserAppDataPath = value;
            }
            get
            {
                return msLocalUserAppDataPath;
            }
        }


        public string ApplicationName
        {
            set
            {
                msApplicationName = value;
            }
            get
            {
                return msApplicationName;
            }
        }

    

        public long LogID
        {
            set
            {
                iLogID = value;
            }
            get
            {
                return iLogID;
            }
        }

        public string ServerURL
        {
            set
            {
                sServerURL = value;
            }
            get
            {
                return sServerURL;
            }
        }

        public string ProxyURL
        {
            set
            {
                sProxyURL = value;
            }
            get
            {
                return sProxyURL;
            }
        }

        public string ProxyUserName
        {
            set
            {
                sProxyUserName = value;
            }
            get
            {
                return sProxyUserName;
            }
        }
        
        public string ProxyPassword
        {
            set
            {
                sProxyPassword = value;
            }
            get
            {
                return sProxyPassword;
            }
        }

        public int LogOnServerID
        {
            set
            {
                iLogOnServerID = value;
            }
            get
            {
                return iLogOnServerID;
            }
        }

        /// <summary>
        /// The Tools builders in this class set MainServerID to the literal 1, so the value stored
        /// here does not reach the private Tools.
        /// </summary>
        public int MainServerID
        {
            set
            {
                iMainServerID = value;
            }
            get
            {
                return iMainServerID;
            }
        }

        public string LogOnServerName
        {
            set
            {
                sLogOnServerName = value;
            }
            get
            {
                return sLogOnServerName;
            }
        }

        /// <summary>
        /// Both Tools builders fill Tools.LocalServerID from LogOnServerID, not from this property.
        /// </summary>
        public int LocalServerID
        {
            set
            {
                iLocalServerID = value;
            }
            get
            {
                return iLocalServerID;
            }
        }
        public string Password
        {
            set
            {
                msPassword = value;
            }
            get
            {
                return msPassword;
            }
        }

        /// <summary>
        /// Only InitialseVariable assigns this value. Neither Tools builder in this class copies it
        /// into the private Tools.
        /// </summary>
        public object MainFormObject
        {
            set
            {
                oFrmMain = value;
            }
            get
            {
                return oFrmMain;
            }
        }

        public int ServerConnectionMode
        {
            set
            {
                iServerConnectionMode = value;
            }
            get
            {
                return iServerConnectionMode;
            }
        }
        public string Token
        {
            set
            {
                sToken = value;
            }
            get
            {
                return sToken;
            }
        }

        #endregion

        #region "Public Procedures"
        /// <summary>
        /// Builds the private Tools for routing. The application name is fixed, and the paths come
        /// from Application rather than from this object's ApplicationName and ApplicationPath.
        /// Connection values and login IDs are set before Initilise; the session values are copied
        /// after it. The method ends once this setup is complete. Any failure is shown in a warning
        /// message box instead of being rethrown.
        /// </summary>
        public void BackgroundRouting()
        {
            try
            {
                oTools = new Tools();
                oTools.ApplicationName = "Wrench Enterprise";
                
                oTools.ApplicationPath = Application.StartupPath;
                oTools.LocalUserAppDataPath = Application.LocalUserAppDataPath;

                #region "Connection String"
                oTools.ServerURL = this.ServerURL;
                oTools.ProxyURL = this.ProxyURL;
                oTools.ProxyUserName = this.ProxyUserName;
                oTools.ProxyPassword = this.ProxyPassword;
                oTools.LocalServerID = this.LogOnServerID;
                oTools.sLogin_ID = this.msLogin_ID;
                oTools.SloginID = this.msLogin_ID;
                // Subscribes to the Tools light-change event. CallLights has an empty body, so
                // these events are received and dropped.
                oTools.CallLights += new Shared.Tools.DelegateCallLights(CallLights);                
                oTools.Initilise();

                oTools.LoginName = this.LoginName;
               
                oTools.ServerID = this.ServerID;
                oTools.UserName = this.UserName;
                oTools.UserOriginCode = this.UserOriginCode;
                oTools.NextIdleTime = this.NextIdleTime;
    
                oTools.ServerID = this.ServerID;
                oTools.UserName = this.UserName;
                oTools.LogID = this.LogID;
                // The main server is always 1 here, whatever MainServerID holds.
                oTools.MainServerID = 1;
                oTools.LogOnServerID = this.LogOnServerID;
                oTools.LogOnServerName = this.LogOnServerName;
                oTools.oIShowObj = this.oIShowObjectOB;
                oTools.ServerConnectionMode = this.ServerConnectionMode;
                oTools.bRouteAll = this.bRouteAll;
                oTools.sToken = this.Token;
                oTools.oFrmReloginShared = this.oFrmReloginShared;
                oTools.oToolsShared = this.oToolsShared;
                oTools.RunningOnThread = this.RunningOnThread;
                oTools.LoggingOff = this.LoggingOff;
                oTools.MainWindowHandle = this.MainWindowHandle;
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Event sink required by the Tools.CallLights delegate. It currently takes no action.
        /// </summary>
        private void CallLights(object Sender, Tools.ToolsArgs e)
        {
            try
            {

            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds the private Tools for worker methods and returns a success or failure code. It
        /// differs from BackgroundRouting in several ways: the name and paths come from this
        /// object's properties, SloginID comes from iLoginID, and sLogin_ID and bRouteAll are not
        /// copied. On failure, sErr holds a localized prefix followed by the exception message.
        /// </summary>
        private int CreteLocalObjetOfTool(ref string sErr)
        {
            int returnValue = (int)Enumerators.ReturnValues.FunctionReturnSuccess;

            try
            {
                oTools = new Tools();
                oTools.ApplicationName = this.ApplicationName;
                oTools.ApplicationPath = this.ApplicationPath;
                oTools.LocalUserAppDataPath = this.LocalUserAppDataPath;
                oTools.ServerURL = this.ServerURL;
                oTools.ProxyURL = this.ProxyURL;
                oTools.ProxyUserName = this.ProxyUserName;
                oTools.ProxyPassword = this.ProxyPassword;
                oTools.LocalServerID = this.LogOnServerID;
                oTools.SloginID = this.iLoginID;
                oTools.CallLights += new Shared.Tools.DelegateCallLights(CallLights);
                
                // Initilise runs after the server and proxy values are set and before the session
                // values are copied. BackgroundRouting uses the same order.
                oTools.Initilise();
                oTools.LoginName = this.LoginName;
                oTools.ServerID = this.ServerID;
                oTools.UserName = this.UserName;
                oTools.UserOriginCode = this.UserOriginCode;
                oTools.NextIdleTime = this.NextIdleTime;
                oTools.LogID = this.LogID;
                oTools.MainServerID = 1;
                oTools.LogOnServerID = this.LogOnServerID;
                oTools.LogOnServerName = this.LogOnServerName;
                oTools.ServerConnectionMode = this.ServerConnectionMode;
                oTools.sToken = this.Token;
                oTools.oIShowObj = this.oIShowObjectOB;
                oTools.oFrmReloginShared = this.oFrmReloginShared;
                oTools.oToolsShared = this.oToolsShared;
                oTools.RunningOnThread = this.RunningOnThread;
                oTools.LoggingOff = this.LoggingOff;
                oTools.MainWindowHandle = this.MainWindowHandle;
            }
            catch (Exception e)
            {
                returnValue = (int)Enumerators.ReturnValues.FunctionReturnFailure;
                sErr = MsgManager.GetMessage("M_5909") + e.Message;

                // Logging sits in its own try block, so a failing logger cannot replace the
                // failure code that is returned.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "CreteLocalObjetOfTool ", "COutBox", " FrameWork");
                }
                catch (Exception ex)
                {
                }
            }
            return returnValue;

        }


        /// <summary>
        /// Reads this login's PDF conversion requests and decides whether the polling timer may
        /// stop. For each request with STATUS 1, it copies the stored file into the local Cache
        /// folder under a .pdf name, changes the row's OBJECT_TYPE to 4 and opens the file.
        /// Example: statuses {2,2} set bStopTimer and return. Statuses {1,2,3} process the one
        /// pending row and leave the timer running. No rows at all also set bStopTimer.
        /// </summary>
        public void BackGroundPDFReportChecking()
        {
            string sErr = string.Empty;
            string[] sSQL = null;
            DataSet oPDFResult;
            string sExtensionDetail = string.Empty;

            try
            {
                if (CreteLocalObjetOfTool(ref sErr) != (int)Enumerators.ReturnValues.FunctionReturnSuccess) throw (new Exception(sErr));

                oPDFResult = new DataSet();
                sSQL = new string[1];

                // Single quotes in the login name are doubled, so a name containing an apostrophe
                // stays inside the N'...' literal.
                sSQL[0] = "*, SELECT * FROM PDF_CONVERSION_REQUEST " +
                          "WHERE OBJECT_TYPE= N'16' " +
                          "AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
             
                // A failed read throws sErr into the outer catch. That path leaves bStopTimer
                // false, so polling continues.
                if (oTools.GetData(oTools.Native, sSQL, ref oPDFResult, ref sErr) != (int)Enumerators.ReturnValues.FunctionReturnSuccess)
                    throw (new Exception(sErr));

                //If data is not there in the table, then stop the timer.
                if (oPDFResult != null && oPDFResult.Tables.Count >= 0 && oPDFResult.Tables[0].Rows.Count > 0)
                {
                    //if all the objects in PDF convertion request table is processed, no need to run the thread again and again..
                    DataRow[] oDrCompletedPrints = oPDFResult.Tables[0].Select("STATUS=2");

                    // When every row has STATUS 2, nothing remains to convert, so the timer is
                    // stopped before any file work starts.
                    if (oDrCompletedPrints.Length == oPDFResult.Tables[0].Rows.Count) //No need to run
                    {
                        bStopTimer = true;
                        return;
                    }

                    //if inprogress || Internal status || served, don't do anything. always do the pdf conversion for newly created pending requests.
                    DataRow[] oDrPending = oPDFResult.Tables[0].Select("STATUS=1");

                    // Only rows with STATUS 1 are acted on. Rows with any other status are left
                    // for a later pass.
                    if (oDrPending.Length != 0)
                    {
                        try
                        {
                            // One FileManager is created and reused for every pending row in this
                            // pass.
                            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                            int iFileID = -1;
                            string sOutputFName = "PDF.pdf";
                            string sLocalFilePath = string.Empty;
                            sSQL = new string[1];
                            string[] sMessage = new string[1];
                            int iQueueID = -1;


                            foreach (DataRow oDrPrint in oDrPending) //Handle one by one pending prints..
                            {
                                //Update the file name and retrieve the file
                                int.TryParse(oDrPrint["FILE_ID"].ToString(), out iFileID);
                                int.TryParse(oDrPrint["QUEUE_ID"].ToString(), out iQueueID);                            
                                // The output name keeps the original base name with a .pdf
                                // extension, for example "Spec.docx" becomes "Spec.pdf" under
                                // LocalUserAppDataPath\Cache.
                                sOutputFName = Path.GetFileNameWithoutExtension(oDrPrint["ORIGINAL_FILENAME"].ToString()) + ".pdf";
                            

                                sLocalFilePath = oTools.LocalUserAppDataPath + "\\Cache\\" + sOutputFName;

                                if (iFileID > 0)
                                {
                                    oFileManager.Copy(iFileID, sLocalFilePath, ref sErr, 0);

                                    // Success of the copy is judged by whether the target file
                                    // exists afterwards, not by the value Copy returns.
                                    if (File.Exists(sLocalFilePath))
                                    {
                                  
                                        // Changing OBJECT_TYPE from 16 to 4 drops the row from the
                                        // query above, so the same file is not opened again on the
                                        // next pass.
                                        sSQL[0] = "UPDATE PDF_CONVERSION_REQUEST SET OBJECT_TYPE=4 WHERE QUEUE_ID=" + iQueueID;

                                        oTools.ExecuteSQL(oTools.Native, sSQL, ref sMessage, ref sErr);

                                        // Process.Start with a file path opens the file in the
                                        // application associated with its extension.
                                        Process.Start(sLocalFilePath);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // The try block wraps the whole loop. An exception in one row is
                            // logged, and the remaining pending rows wait for the next pass.
                            try
                            {
                                oTools.ErrorLog(e.ToString(), e.Message, string.Empty, "cOutBox", "FrameWork");
                            }
                            catch
                            {

                            }
                        }
                    }
                }
                else
                {
                    bStopTimer = true;
                }
            }
            catch (Exception e)
            {
                try
                {
                    // Failures are reported on the task bar and logged. HideTaskBarButton then
                    // clears the message after about five seconds. The message text and logged
                    // method name match those used by BackGroundMailing.
                    UIOperations.showTaskBarMessage("Error while getting mails.\n" + e.Message,
                        Enumerators.Mail.MailOperation.DownLoadFail);

                    oTools.ErrorLog(e.ToString(), e.Message, "BackGroundMailing ", "cOutBox", " FrameWork");
                    HideTaskBarButton();
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Builds the private Tools and returns at once when the user is logging off. It then
        /// fetches seven mail folders in a fixed order through GetMail_Nucleus and invalidates
        /// cached attachments for received external mail. After each fetch it checks
        /// frmMain.miAbortMailingThread, which another thread can set to 1 to stop the work early.
        /// Any failed step throws, and the catch reports the error on the task bar.
        /// </summary>
        public void BackGroundMailing()
        {
            string sErr = string.Empty;
            string[] sSQL = null;
            DataSet oDsMailBox;
            string sExtensionDetail = string.Empty;
            List<string> oErrors;
            string[] sMessage = new string[1];

            try
            {
                if (CreteLocalObjetOfTool(ref sErr) != (int)Enumerators.ReturnValues.FunctionReturnSuccess) throw (new Exception(sErr));
                // This is checked after the Tools build because LoggingOff was just copied into
                // the private Tools.
                if (oTools.LoggingOff)
                    return;
                MailTools oMail = new MailTools(ref oTools);
                oErrors=new List<string>();
                UIOperations.showTaskBarMessage("Processing Mails",
                    Enumerators.Mail.MailOperation.DownLoad);

                oDsMailBox = new DataSet();
                sSQL = new string[1];

                // One error list is shared by every fetch. When a fetch returns false, the entries
                // collected so far are joined with newlines into the thrown message, and later
                // folders are not fetched.
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETINBOX, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n",oErrors));
                // When an abort is requested, the method returns without a completion message or
                // HideTaskBarButton, so the "Processing Mails" text stays on the task bar.
                if (frmMain.miAbortMailingThread == 1) return;
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETOUTBOX, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n", oErrors));
                if (frmMain.miAbortMailingThread == 1) return;
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETSENTITEM, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n", oErrors));
                if (frmMain.miAbortMailingThread == 1) return;
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETDELETEDITEM, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n", oErrors));
                if (frmMain.miAbortMailingThread == 1) return;
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETSENT, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n", oErrors));
                if (frmMain.miAbortMailingThread == 1) return;
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETDRAFT, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n", oErrors));
                if (frmMain.miAbortMailingThread == 1) return;
                if (!oMail.GetMail_Nucleus(Enumerators.Mail.GetMailParameters.GETOUT, oTools.LoginName, oErrors))
                    throw new Exception(string.Join("\n", oErrors));
                if (frmMain.miAbortMailingThread == 1) return;

                UIOperations.showTaskBarMessage("Processing Mails",
                    Enumerators.Mail.MailOperation.DownLoad);

                cMail oNMail = new cMail(ref oTools);

                //Invalidate the cached attachments
                DataSet oDsInvSchema = new DataSet();
                // GetSchema fills the dataset with the input layout for the invalidate operation.
                // On failure, the messages it returned become the exception text.
                if (oNMail.GetSchema(Shared.NucleusEnumerators.Mail.Operations.InvalidateMailAttachment, ref oDsInvSchema, ref sMessage)
                     != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(string.Join("\n", sMessage));

                // When the schema comes back with no tables, the invalidation step is skipped
                // without error.
                if (oDsInvSchema != null && oDsInvSchema.Tables.Count > 0)
                {
                    DataRow oDr = oDsInvSchema.Tables["INPUT_MAIN"].NewRow();
                    // A single input row asks the server to invalidate this login's cached
                    // attachments for outgoing external mail in the receive direction.
                    oDr["PROCESS_ID"] = 1;
                    oDr["LOGIN_NAME"] = oTools.LoginName;
                    oDr["EXT_MAIL_TYPE"] = (int)Enumerators.Mail.ExternalMailType.OUT;
                    oDr["SEND_RECEIVE"] = (int)Enumerators.Mail.SendReceive.Receive;

                    oDsInvSchema.Tables["INPUT_MAIN"].Rows.Add(oDr);

                    if (oNMail.MailOperations(Shared.NucleusEnumerators.Mail.Operations.InvalidateMailAttachment, ref oDsInvSchema, ref sMessage)
                     != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        throw new Exception(string.Join("\n", sMessage));
                }

                // The completion message and the delayed hide happen only when no abort was
                // requested; otherwise the task bar text is cleared at once.
                if (frmMain.miAbortMailingThread == 0)
                {
                    UIOperations.showTaskBarMessage("Getting mails completed",
                        Enumerators.Mail.MailOperation.DownLoadComplete);

                    HideTaskBarButton();
                }
                else
                {
                    UIOperations.showTaskBarMessage(string.Empty,
                        Enumerators.Mail.MailOperation.Undefined);
                }
                               
            }
            catch (Exception e)
            {
                try
                {
                    UIOperations.showTaskBarMessage("Error while getting mails.\n" + e.Message,
                        Enumerators.Mail.MailOperation.DownLoadFail);

                    oTools.ErrorLog(e.ToString(), e.Message, "BackGroundMailing ", "cOutBox", " FrameWork");
                    HideTaskBarButton();
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Waits about five seconds by polling the clock in a loop, then clears the task bar
        /// message. The loop keeps the calling thread busy for the whole wait. ts.Seconds is the
        /// seconds part of the elapsed time, which equals whole elapsed seconds while under a
        /// minute, so the loop ends after about 5 s.
        /// </summary>
        public void HideTaskBarButton()
        {
            try
            {
                DateTime dt = System.DateTime.Now;
                TimeSpan ts = System.DateTime.Now - dt;
                while (ts.Seconds < 5)
                {
                    ts = System.DateTime.Now - dt;
                }
                UIOperations.showTaskBarMessage(string.Empty,
                    Enumerators.Mail.MailOperation.Undefined);
            }
            catch (Exception e)
            {
                oTools.ErrorLog(e.ToString(), e.Message, "HideTasBarButton ", "cOutBox", " FrameWork");
            }
        }
        #endregion
    }
    #endregion

    #region ClientThread class
    /// <summary>
    /// Starts background work for the Tools instance passed in. Each Start method creates a fresh
    /// COutbox, copies this Tools' settings into it and runs one task. The only data flowing back
    /// is bRouteAll and bStopReportChecking.
    /// </summary>
    public class cStartThread
    {

        Tools oTools = null;
        public cStartThread(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Copies settings into a new COutbox field by field and runs BackgroundRouting. Unlike
        /// InitialseVariable, this copy omits sLoginID, Token and MainFormObject.
        /// </summary>
        public void StartThread()
        {
            try
            {
                COutbox oCOutbox = new COutbox();
                oCOutbox.ApplicationName = this.oTools.ApplicationName;
                oCOutbox.ApplicationPath = this.oTools.ApplicationPath;
                oCOutbox.LocalUserAppDataPath= this.oTools.LocalUserAppDataPath;
                oCOutbox.LocalServerID = this.oTools.LocalServerID;
                oCOutbox.LogID = this.oTools.LogID;
                oCOutbox.LoginName = this.oTools.LoginName;
                oCOutbox.LogOnServerID = this.oTools.LogOnServerID;
                oCOutbox.sLogin_ID = this.oTools.sLogin_ID;
                oCOutbox.LogOnServerName = this.oTools.LogOnServerName;
                oCOutbox.MainServerID = this.oTools.MainServerID;
                oCOutbox.ProxyPassword = this.oTools.ProxyPassword;
                oCOutbox.ProxyURL = this.oTools.ProxyURL;
                oCOutbox.ProxyUserName = this.oTools.ProxyUserName;
                oCOutbox.ServerID = this.oTools.ServerID;
                oCOutbox.ServerURL = this.oTools.ServerURL;
                oCOutbox.UserName = this.oTools.UserName;
                oCOutbox.UserOriginCode = this.oTools.UserOriginCode;
                oCOutbox.NextIdleTime = this.oTools.NextIdleTime;
                oCOutbox.oIShowObjectOB = this.oTools.oIShowObj;
                oCOutbox.ServerConnectionMode = this.oTools.ServerConnectionMode;
                oCOutbox.bRouteAll = this.oTools.bRouteAll;
                oCOutbox.oFrmReloginShared = this.oTools.oFrmReloginShared;
                // Linking the caller's Tools as oToolsShared gives the worker's Tools access to
                // the foreground session.
                oCOutbox.oToolsShared = this.oTools;
                oCOutbox.RunningOnThread = 1;
                oCOutbox.LoggingOff = this.oTools.LoggingOff;
                oCOutbox.BackgroundRouting();
                // The route-all request is cleared after BackgroundRouting has copied it, so it
                // applies to this one run unless set again.
                oTools.bRouteAll = false;
                oCOutbox.MainWindowHandle = this.oTools.MainWindowHandle;
            }
            catch (Exception ex)
            {

                MessageBox.Show(MsgManager.GetMessage("M_4349") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Runs one PDF queue check and copies bStopTimer into oTools.bStopReportChecking so the
        /// owner can stop its polling. If an exception reaches the catch here, bStopReportChecking
        /// keeps its previous value.
        /// </summary>
        public void StartPDFReportChecking()
        {
            COutbox ofTaskScript = null;
            try
            {
                string sErr = string.Empty;
                ofTaskScript = new COutbox();
                if (InitialseVariable(ref ofTaskScript, ref sErr) != (int)Enumerators.ReturnValues.FunctionReturnSuccess) throw new Exception(sErr);
                ofTaskScript.BackGroundPDFReportChecking();

                oTools.bStopReportChecking = ofTaskScript.bStopTimer;
            }
            catch (Exception ex)
            {
                try
                {
                    UIOperations.showTaskBarMessage("Error while read the queue.\n" + ex.Message,
                         Enumerators.Mail.MailOperation.DownLoadFail);
                    oTools.ErrorLog(ex.ToString(), ex.Message, string.Empty, "cStartThread", " FrameWork");
                    // A fresh COutbox is created when the failure happened before assignment, so
                    // HideTaskBarButton can still clear the task bar.
                    if (ofTaskScript == null)
                        ofTaskScript = new COutbox();
                    ofTaskScript.HideTaskBarButton();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs one mail retrieval pass on a COutbox prepared by InitialseVariable. Errors from the
        /// setup step are reported on the task bar and cleared after the usual delay.
        /// </summary>
        public void StartMailing()
        {
            COutbox ofTaskScript = null;
            try
            {
                string sErr = string.Empty;
                ofTaskScript = new COutbox();
                if (InitialseVariable(ref ofTaskScript, ref sErr) != (int)Enumerators.ReturnValues.FunctionReturnSuccess) throw (new Exception(sErr));
                ofTaskScript.BackGroundMailing();
            }
            catch (Exception ex)
            {
                try
                {
                    UIOperations.showTaskBarMessage("Error while getting mails.\n" + ex.Message,
                         Enumerators.Mail.MailOperation.DownLoadFail);
                    oTools.ErrorLog(ex.ToString(), ex.Message, "StartMailing ", "cStartThread", " FrameWork");
                    if (ofTaskScript == null)
                        ofTaskScript = new COutbox();
                    ofTaskScript.HideTaskBarButton();
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Fills a COutbox with every setting from this object's Tools and returns a success or
        /// failure code. It includes sLoginID, Token and MainFormObject, which StartThread leaves
        /// out. Because the parameter is passed by ref, a COutbox created here for a null argument
        /// is returned to the caller.
        /// </summary>
        public int InitialseVariable(ref COutbox oCOutbox, ref string sErr)
        {
            int returnValue = (int)Enumerators.ReturnValues.FunctionReturnSuccess;

            try
            {
                if (oCOutbox == null) oCOutbox = new COutbox();

                oCOutbox.ApplicationName = this.oTools.ApplicationName;
                oCOutbox.ApplicationPath = this.oTools.ApplicationPath;
                oCOutbox.LocalUserAppDataPath = this.oTools.LocalUserAppDataPath;
                oCOutbox.LocalServerID = this.oTools.LocalServerID;
                oCOutbox.LogID = this.oTools.LogID;
                oCOutbox.LoginName = this.oTools.LoginName;
                oCOutbox.LogOnServerID = this.oTools.LogOnServerID;
                oCOutbox.sLogin_ID = this.oTools.sLogin_ID;
                oCOutbox.sLoginID = this.oTools.SloginID;
                oCOutbox.LogOnServerName = this.oTools.LogOnServerName;
                oCOutbox.MainServerID = this.oTools.MainServerID;
                oCOutbox.ProxyPassword = this.oTools.ProxyPassword;
                oCOutbox.ProxyURL = this.oTools.ProxyURL;
                oCOutbox.ProxyUserName = this.oTools.ProxyUserName;
                oCOutbox.ServerID = this.oTools.ServerID;
                oCOutbox.ServerURL = this.oTools.ServerURL;
                oCOutbox.UserName = this.oTools.UserName;
                oCOutbox.UserOriginCode = this.oTools.UserOriginCode;
                oCOutbox.NextIdleTime = this.oTools.NextIdleTime;
                oCOutbox.MainFormObject = this.oTools.MainFormObject;
                oCOutbox.Token = this.oTools.sToken;
                oCOutbox.oIShowObjectOB = this.oTools.oIShowObj;
                oCOutbox.ServerConnectionMode = this.oTools.ServerConnectionMode;
                oCOutbox.bRouteAll = this.oTools.bRouteAll;
                oCOutbox.oFrmReloginShared = this.oTools.oFrmReloginShared;
                // RunningOnThread is always 1 for objects prepared here. oToolsShared points back
                // to this object's Tools.
                oCOutbox.RunningOnThread = 1;
                oCOutbox.oToolsShared = this.oTools;
                oCOutbox.LoggingOff = this.oTools.LoggingOff;
                oCOutbox.MainWindowHandle = this.oTools.MainWindowHandle;
            }
            catch (Exception e)
            {
                returnValue = (int)Enumerators.ReturnValues.FunctionReturnFailure;
                // sErr gets a localized prefix followed by the exception message; the caller
                // throws it as an exception.
                sErr = MsgManager.GetMessage("M_6024") + e.Message;

                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "Initialsevariable ", "cStartThread", " FrameWork");

                }
                catch (Exception ex)
                {
                }
            }
            return returnValue;
        }
    }
    #endregion

    #region ENUM class

    /// <summary>
    /// Container for nested enums. Inside namespace WelleRa the simple name Enum resolves to this
    /// class rather than System.Enum, so members of System.Enum need the full name in this
    /// namespace.
    /// </summary>
    public class Enum
    {

        /// <summary>
        /// Values run from 0 to 6 without gaps, so an int cast maps directly to each target.
        /// </summary>
        public enum GotoWSObject
        {
            GotoTask = 0,
            GotoDoc = 1,
            GotoCN = 2,
            GotoCR = 3,
            GotoMOM = 4,
            GotoTaskProperty = 5,
            GotoPart = 6
        }

        /// <summary>
        /// Explorer node kinds grouped as head, level and item. Values run from 0 to 35 with no
        /// gaps, so renumbering changes the meaning of any int value cast to or from this type.
        /// </summary>
        public enum ExplorerTypes : int
        {
            Root = 0,

            ProjectHead = 1,
            ProjectLevel = 2,
            Project = 3,

            WBSHead = 4,
            WBSLevel = 5,
            WBSLevelPRJ = 6,
            WBSLevelNPRJ = 7,
            WBS = 8,
            WBSPRJ = 9,
            WBSNPRJ = 10,

            DocumentHead = 11,
            DocumentLevel = 12,
            Documents = 13,

            PartHead = 14,
            PartLevel = 15,
            Part = 16,

            ProductStructureHead = 17,
            ProductStructureLevel = 18,
            ProductStructure = 19,

            WorkspaceHead = 20,
            WorkspaceProject = 21,
            WorkspaceTask = 22,
            WorkspaceDocument = 23,
            WorkspacePart = 24,
            WorkspaceBOM = 25,

            ChangeManagementHead = 26,

            ChangeProposalHead = 27,
            ChangeProposalLevel = 28,
            ChangeProposal = 29,

            ChangeNoteHead = 30,
            ChangeNoteLevel = 31,
            ChangeNote = 32,

            ChangeRequest = 33,
            DCN = 34,
            DCNLevel = 35,
        }

        /// <summary>
        /// Default is -999, well outside the other values. WrenchEnterprise is 11 although declared
        /// second, the remaining kinds use 0 to 8, and no member has 9 or 10.
        /// </summary>
        public enum ItemType
        {
            Default = -999,
            WrenchEnterprise = 11,
            Project = 0,
            WBS = 1,
            Document = 2,
            Part = 3,
            ProductStructure = 4,
            Workspace = 5,
            ChangeProcess = 6,
            ChangeNote = 7,
            ChangeMangement = 8,
        }
    }
    #endregion
}
