/*
 * Hosts a MultiThreadControl.DownloadContainer inside this window and relays its events to the
 * caller. The constructor gives the container a separate Shared.Tools copied field by field from
 * the caller's instance and marked with RunningOnThread = 1, then embeds the container as a
 * borderless child that fills the form. startDownload passes a DataSet of jobs to the container,
 * its status events are forwarded through evtDownload_Status, and each completed job is handled on
 * the UI thread, where FILE_OPERATION_TYPE selects CheckOut or AddDoc. Closing the form disposes
 * the container and clears frmWrenchExplorer.ofrmDownloadManager.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Proj_Documents = Document;
namespace WelleRa
{
    public class frmDownloadManager : Form
    {
        #region Delegates
        /// <summary>
        /// DownloadStatus has this signature and is attached directly to the container's status
        /// event, so both carry the same status and row.
        /// </summary>
        public delegate void Download_statusUpdate(Shared.Enumerators.DownloadStatus eStatus, DataRow oDrowValue);
        /// <summary>
        /// Parameterless delegate through which CloseDownloadWIndow re-runs itself on the UI
        /// thread.
        /// </summary>
        public delegate void CloseForm();
        #endregion 

        #region Events
        /// <summary>
        /// Raised for every status the container reports, and with DownloadStatus.Close when a job
        /// completes; it is null when nobody subscribes, so each raise checks first.
        /// </summary>
        public event Download_statusUpdate evtDownload_Status;
        #endregion 
        #region Members
        /// <summary>
        /// Child form doing the downloads; created in the constructor and disposed in FormClosing.
        /// </summary>
        MultiThreadControl.DownloadContainer dwncntr;
        /// <summary>
        /// This form's own Tools copy, separate from the caller's instance; after construction only
        /// its sToken is refreshed, through ResetTokenValues.
        /// </summary>
        private Shared.Tools oTools;
        private IContainer components;
        #endregion 
        #region Constructor
        public frmDownloadManager(ref Shared.Tools roTools)
        {
            components = null;
            try
            {
                // A fresh instance rather than the caller's, so the download container works with
                // its own Tools; the values below are copied from roTools.
                oTools = new Shared.Tools();
                oTools.oCredentials = roTools.oCredentials;
                oTools.ApplicationName = roTools.ApplicationName;
                oTools.ApplicationPath = roTools.ApplicationPath;
                oTools.LocalUserAppDataPath = roTools.LocalUserAppDataPath;
                oTools.ServerURL = roTools.ServerURL;
                oTools.ProxyURL = roTools.ProxyURL;
                oTools.ProxyUserName = roTools.ProxyUserName;
                oTools.ProxyPassword = roTools.ProxyPassword;
                oTools.LocalServerID = roTools.LogOnServerID;
                // Marks this copy as running on a worker thread; set before Initilise, together
                // with the path, server and proxy values above.
                oTools.RunningOnThread =1;
                oTools.Initilise();
                // The values from here on are copied after Initilise has run on the copy.
                oTools.LoginName = roTools.LoginName;
                // Refresh notifications raised on the copy reach the caller's Tools through its
                // Refresh_CheckOutStatus handler.
                oTools.oRefreshCheckOutStatus += roTools.Refresh_CheckOutStatus;
                oTools.SloginID = roTools.SloginID;
                oTools.ServerID = roTools.ServerID;
                oTools.UserName = roTools.UserName;
                oTools.UserOriginCode = roTools.UserOriginCode;
                oTools.NextIdleTime = roTools.NextIdleTime;
                oTools.LogID = roTools.LogID;
                oTools.MainServerID = roTools.MainServerID;
                oTools.LogOnServerID = roTools.LogOnServerID;
                oTools.LogOnServerName = roTools.LogOnServerName;
                oTools.ServerConnectionMode = roTools.ServerConnectionMode;
                oTools.sToken = roTools.sToken;
                oTools.oIShowObj = roTools.oIShowObj;
                oTools.oFrmReloginShared = roTools.oFrmReloginShared;
                oTools.MainWindowHandle = roTools.MainWindowHandle;
                // Keeps a link back to the caller's instance alongside the copied values.
                oTools.oToolsShared = roTools;
                // The container is built from the copy before the handlers below are attached to
                // it.
                dwncntr = new MultiThreadControl.DownloadContainer(ref oTools);
                InitializeComponent();
                //Remove the first
                dwncntr.evtJobCompleted -= dwncntr_evtJobCompleted;
                dwncntr.evtJobCompleted += dwncntr_evtJobCompleted;
                dwncntr.evtDownload_Status -= DownloadStatus;
                dwncntr.evtDownload_Status += DownloadStatus;
                // A Form needs TopLevel false before it can be given a parent; with no border and
                // DockStyle.Fill it becomes the whole content of this window.
                dwncntr.TopLevel = false;
                dwncntr.FormBorderStyle = FormBorderStyle.None;
                dwncntr.Parent = this;
                dwncntr.Dock = DockStyle.Fill;
                dwncntr.BringToFront();
                dwncntr.Show();
            }
            catch (Exception Ex)
            {
                //log error here
                oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmDownloadMgr", "frmDownloadmgr", Shared.Enumerators.ApplicationCode.Framework.ToString());
            }
        }
        #endregion 
        #region Download members
        /// <summary>
        /// The token is the only value refreshed after construction; call this when the caller's
        /// sToken changes so downloads use the current one.
        /// </summary>
        public void ResetTokenValues(ref Shared.Tools roTools)
        {
            try
            {
                if (oTools != null)
                {
                    oTools.sToken = roTools.sToken;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Forwards container status straight to subscribers on the thread that raised it, without
        /// the Invoke used for job completion.
        /// </summary>
        public void DownloadStatus(Shared.Enumerators.DownloadStatus eStatus, DataRow oDrow)
        {
            if (evtDownload_Status != null)
                evtDownload_Status(eStatus, oDrow);
        }
        private void dwncntr_evtJobCompleted(DataRow oDrowObject)
        {
            try
            {
                // From a worker thread the method re-runs itself on the UI thread through a
                // synchronous Invoke with the same row, and that call does the work.
                if (InvokeRequired)
                {
                    Invoke(new MultiThreadControl.DownloadContainer.JobCompleted(dwncntr_evtJobCompleted), new object[] { oDrowObject });
                }
                else
                {
                    if (evtDownload_Status != null)
                    {
                        // Subscribers get DownloadStatus.Close before the row is processed.
                        evtDownload_Status.Invoke(Shared.Enumerators.DownloadStatus.Close, oDrowObject);
                    }
                    // FILE_OPERATION_TYPE is parsed from its text: 1 records a checkout, 0 goes to
                    // AddDoc and any other number does nothing. A non-numeric value throws and is
                    // logged and shown below.
                    if (Convert.ToInt32(oDrowObject["FILE_OPERATION_TYPE"].ToString()) == 1)
                    {
                        CheckOut(oDrowObject);
                    }

                    else if (Convert.ToInt32(oDrowObject["FILE_OPERATION_TYPE"].ToString()) == 0)
                    {
                        AddDoc(oDrowObject);
                    }
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.Message, ex.ToString(), "dwncntr_evtJobCompleted", "Download", Shared.Enumerators.ApplicationCode.Framework.ToString());

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void AddDoc(DataRow oDrowObject)
        {
            string[] SELECT_Native = new string[3];
            string[] SELECT_Sqlite_Deliverable = new string[3];

            string sProjectCode = string.Empty;
            string sProjectPath = string.Empty;
            DataSet dsPrefix = null;
            try
            {
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.Message, ex.ToString(), "AddDoc","Download",Shared.Enumerators.ApplicationCode.Framework.ToString());

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void CheckOut(DataRow oDrowObject)
        {
            try
            {
                string[] sQuery = new string[1];
                string[] sSelectQry = new string[1];
                string sMessage = string.Empty;
                Proj_Documents.DocumentTools objProj_Documents = new Proj_Documents.DocumentTools(ref oTools);
                Utilities.DocumentTools objUtilityDoc = new Utilities.DocumentTools(ref oTools);
                // Only rows with TO_BE_WATCHED equal to 1 are recorded; all others leave the
                // watcher file untouched.
                if (Convert.ToInt32(oDrowObject["TO_BE_WATCHED"]) == 1)
                {
                    DataSet dsOldData = new DataSet();
                    // The watch list is an XML DataSet file in the user's local application data
                    // folder, read whole and written back whole.
                    string sFilePath = Path.Combine(oTools.LocalUserAppDataPath, "WrenchFileWatcher.xml");
                    if (File.Exists(sFilePath))
                    {
                        dsOldData.ReadXml(sFilePath);
                    }
                    // With no file yet, or a file holding no tables, a FILE_INFO table with seven
                    // columns is created; each Contains check adds its column only once.
                    if (dsOldData == null || dsOldData.Tables.Count < 1)
                    {
                        DataTable dt = new DataTable();
                        dt.TableName = "FILE_INFO";
                        dsOldData.Tables.Add(dt);
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("FILE_PATH")) dsOldData.Tables["FILE_INFO"].Columns.Add("FILE_PATH", typeof(string));
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("FILE_NAME")) dsOldData.Tables["FILE_INFO"].Columns.Add("FILE_NAME", typeof(string));
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("CHECKOUT_PATH")) dsOldData.Tables["FILE_INFO"].Columns.Add("CHECKOUT_PATH", typeof(string));
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("SERVER_URL")) dsOldData.Tables["FILE_INFO"].Columns.Add("SERVER_URL", typeof(string));
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("SERVER_ID")) dsOldData.Tables["FILE_INFO"].Columns.Add("SERVER_ID", typeof(int));
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("FILE_ID")) dsOldData.Tables["FILE_INFO"].Columns.Add("FILE_ID", typeof(int));
                        if (!dsOldData.Tables["FILE_INFO"].Columns.Contains("COUT_BY")) dsOldData.Tables["FILE_INFO"].Columns.Add("COUT_BY", typeof(string));
                    }
                    if (dsOldData != null && dsOldData.Tables.Count > 0)
                    {
                        DataRow dr = dsOldData.Tables["FILE_INFO"].NewRow();
                        // FILE_PATH and CHECKOUT_PATH both take CLIENT_FILE_PATH, so a file at
                        // C:\Work\a.txt is stored with that path in both columns.
                        dr["FILE_PATH"] = oDrowObject["CLIENT_FILE_PATH"].ToString();
                        dr["FILE_NAME"] = oDrowObject["ORIGINAL_F_NAME"].ToString();
                        dr["CHECKOUT_PATH"] = oDrowObject["CLIENT_FILE_PATH"].ToString();
                        dr["SERVER_URL"] = oTools.ServerURL;
                        dr["SERVER_ID"] = oTools.ServerID;
                        dr["FILE_ID"] = Convert.ToInt32(oDrowObject["FILE_ID"].ToString());
                        // The login name goes through oTools.CompileSQL before it is stored.
                        dr["COUT_BY"] = oTools.CompileSQL(oTools.LoginName);
                        dsOldData.Tables["FILE_INFO"].Rows.Add(dr);
                        // WriteXml rewrites the file with all earlier rows plus the new one.
                        dsOldData.WriteXml(sFilePath);
                        dsOldData = null;
                        dr = null;
                    }
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.Message, ex.ToString(), "CheckOut", "Download", Shared.Enumerators.ApplicationCode.Framework.ToString());
                
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        public void startDownload(DataSet voDsInfo)
        {
            try
            {
                // Hands the whole job DataSet to the container; progress comes back through
                // DownloadStatus and dwncntr_evtJobCompleted.
                dwncntr.Start(voDsInfo);
            }
            catch (Exception Ex)
            {
                //log error here
                oTools.ErrorLog(Ex.ToString(), Ex.Message, "startDownload", "frmDownloadMgr", Shared.Enumerators.ApplicationCode.Framework.ToString());
            }
        }
        #endregion
        #region Form Events
        public void CloseDownloadWIndow()
        {
            try
            {
                // Close must run on the thread that owns the form, so calls from other threads are
                // marshalled with Invoke.
                if (InvokeRequired)
                {
                    Invoke(new CloseForm(CloseDownloadWIndow));
                }
                else
                {
                    Close();
                }
            }
            catch (Exception Ex)
            {
                //log error here
                oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmDownloadManager_FormClosed", "frmDownloadMgr", Shared.Enumerators.ApplicationCode.Framework.ToString());
            }
        }
        private void frmDownloadManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Clears the static reference on frmWrenchExplorer so it no longer points to this
                // closed form.
                frmWrenchExplorer.ofrmDownloadManager = null;
            }
            catch (Exception Ex)
            {
                //log error here
                oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmDownloadManager_FormClosed", "frmDownloadMgr", Shared.Enumerators.ApplicationCode.Framework.ToString());
            }
        }
        private void frmDownloadManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The container is disposed while the form closes, before FormClosed clears the
                // outer reference.
                dwncntr.Dispose();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmDownloadManager_FormClosing", this.Name, Shared.Enumerators.ApplicationCode.Framework.ToString());
            }
        }
        #endregion 
        #region Protected members
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDownloadManager));
            this.SuspendLayout();
            // 
            // frmDownloadManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.Name = "frmDownloadManager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDownloadManager_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDownloadManager_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion
    
    }
}
