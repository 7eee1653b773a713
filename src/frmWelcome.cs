/*
 * A start-up welcome dialog that reads and saves a per-user "hide welcome screen" flag and can
 * launch a presentation or a tutorial link. On load it queries USER_MSTR for the signed-in login
 * and sets the checkbox. On every close, including the OK button, it writes the checkbox back. The
 * presentation link first runs DownloadLatest, which compares the server's VERSION_INDEX rows for
 * the Videos target against the local Version.xml, downloads any missing or outdated files and
 * rewrites Version.xml. Only then does it start Presentation.exe. All database, file-transfer and
 * version calls go through the shared Tools instance passed to the constructor.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WMsg;

namespace WelleRa
{
	/// <summary>
	/// Dialog form whose controls and event handlers are wired in InitializeComponent; it depends
	/// on oTools being set by a constructor before Load fires.
	/// </summary>
	public class frmWelcome : System.Windows.Forms.Form
	{
        private CheckBox ckbxMsg;
        /// <summary>
        /// Holds the result of the Load query; it is filled by reference through GetData.
        /// </summary>
        private DataSet oDsView = new DataSet();
        private int iChkStatus = 0;

		/// <summary>
		/// Shared helper passed in by reference from the caller; every query, file fetch, version
		/// check and error log goes through it.
		/// </summary>
		private Shared.Tools oTools = null;
        /// <summary>
        /// Receives error text from the Tools calls made in Load and SaveCheckboxValue.
        /// </summary>
        private String sErr = String.Empty;
        private LinkLabel lnkFlash;
        private Button btnOK;
        private LinkLabel lnkTutorial;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
		public frmWelcome(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Stores the caller's Tools reference so the handlers below can reach the database and
            // server.
            oTools = roTools;
        }

        /// <summary>
        /// Same as the other constructor, but it also records the integer passed as iChk.
        /// </summary>
        public frmWelcome( Int32 iChk, ref Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
            iChkStatus = iChk;
        }
        #endregion

        #region Events
        /// <summary>
        /// Form Load
        /// </summary>
        private void frmStartup_Load(object sender, System.EventArgs e)
        {
            try
            {
                // GetData takes an array of queries; only one is sent here.
                String[] saSQL = new String[1];
                Int32 b = 1;

                // The login name goes through CompileSQL before it is placed between the quotes of
                // the N'...' literal.
                saSQL[0] = "*,SELECT  HIDE_WELCOME_SCREEN FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                b = oTools.GetData(oTools.Native, saSQL, ref oDsView, ref sErr);
                // Only a return of -1 counts as failure here; any other value goes on to read the
                // rows.
                if (b != -1)
                {
                    // With no table or no row for this login, the checkbox keeps its designer
                    // default.
                    if (oDsView != null && oDsView.Tables.Count > 0 && oDsView.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = oDsView.Tables[0].Rows[0];
                        // An empty column leaves the box unchecked. Any non-empty value must parse
                        // as an integer, or Convert.ToInt32 throws into the catch below. Only the
                        // value 1 checks the box.
                        if (dr["HIDE_WELCOME_SCREEN"].ToString() != String.Empty && Convert.ToInt32(dr["HIDE_WELCOME_SCREEN"].ToString()) == 1)
                        {
                            ckbxMsg.Checked = true;
                        }
                        else
                        {
                            ckbxMsg.Checked = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Load failures are only logged, and a failure of the logger itself is swallowed,
                // so the dialog still opens.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework"); }
                catch { }
            }
        }

        
        private void btnOK_Click_1(object sender, EventArgs e)
        {
            // Close raises FormClosing, so this is also the path that saves the checkbox value.
            Close();
        }

        private void lnkFlash_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // All error reporting for the presentation happens inside OpenPresentation.
            OpenPresentation();
        }

        private void lnkTutorial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starting a process with a web address hands it to the shell, which opens the default
            // browser.
            System.Diagnostics.Process.Start("http://tutorial.productvendor.example/index.php?login=TUTORIAL_LOGIN_PLACEHOLDER");
        }
        
        
        /// <summary>
        /// Closing the form
        /// </summary>
        private void frmStartup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whatever the cause, so the flag is written even if the user
            // never touches the checkbox.
            SaveCheckboxValue();
        }
        
        #endregion
        
        #region Methods
        /// <summary>
        /// Save the check box value in the database
        /// </summary>
        private void SaveCheckboxValue()
        {
            String[] saSQL = new String[1];
            Int32 iVal = 0;
            Int32 iRes = -1;
            String[] saRes = new String[1];
            try
            {
                // Maps the checkbox to the 1/0 value that Load reads back: checked becomes 1 and
                // unchecked becomes 0.
                if (ckbxMsg.Checked)
                {
                    iVal = 1;
                }
                else
                {
                    iVal = 0;
                }

                // The login name is passed through CompileSQL in the same way as in the Load
                // query, so this UPDATE targets the row that Load read.
                saSQL[0] = "UPDATE USER_MSTR SET HIDE_WELCOME_SCREEN=" + iVal + " WHERE LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // The result and sErr are not inspected, so a failed update goes unreported unless
                // ExecuteSQL throws.
                iRes = oTools.ExecuteSQL(oTools.Native, saSQL, ref saRes, ref sErr);
                Close();
            }
            catch (Exception ex)
            {
                // Only exceptions are shown to the user; the close continues either way.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void OpenPresentation()
        {
            // This local sErr hides the form's field, so download errors stay inside this call.
            String sErr = String.Empty;
            try
            {
                // Anything other than 1 from DownloadLatest is turned into an exception that
                // carries its error text, and the catch below shows it.
                int iDownLoad = DownloadLatest(ref sErr);
                if (iDownLoad != 1)
                    throw new Exception(sErr);

                // If the executable is still missing after a successful sync, nothing is launched
                // and no message is shown.
                if (System.IO.File.Exists(Application.StartupPath + @"\Videos\Presentation.exe"))
                    System.Diagnostics.Process.Start(Application.StartupPath + @"\Videos\Presentation.exe");
            }
            catch (Exception ex)
            {
                // The message box prefixes the error text with the text stored under key M_1449.
                MessageBox.Show(MsgManager.GetMessage("M_1449")+ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Download the latest presentation files from the server
        /// </summary>
        private Int32 DownloadLatest(ref String sErr)
        {
            // Returns 1 when every Videos component is present and current, or when the sync
            // finished. Otherwise it returns -1 or the failing Tools result, with the reason in
            // sErr. Version.xml must already exist.
            Int32 iRet = -1;
            Int32 flagCopy = 0;
            Int32 iiVer = 0, iiCurrentVer = 0;
            String[] saSQL = new String[2];

            String sSourcePath = String.Empty;
            String sDestination = String.Empty;
            object oServerURL = new object();
            string sServerPath = String.Empty;
            DataSet oDstemp = null;
            DataSet oDsBackUp = new DataSet();
            DataRow[] drFinds = null;
            DataRow drFind;

            string localversionPath = Application.StartupPath + "\\Version.xml";
            string sTarget = String.Empty;

            try
            {
                // The first query lists the server's non-essential-excluded Videos components in
                // component order. The second fetches this client's server vault path.
                saSQL[0] = "*,Select * From VERSION_INDEX WHERE VI_IS_ESSENTIAL<>-1 and VI_TARGET_PATH ='Videos' Order By VI_COMPONENT";
                saSQL[1] = "*, SELECT SERVER_VAULT_PATH,SERVER_URL FROM SERVER_MST WHERE SERVER_ID =" + oTools.ServerID.ToString();

                iRet = oTools.GetData(oTools.Native, saSQL, ref oDstemp, ref sErr);
                // Any GetData result other than 1 is passed straight back to the caller.
                if (iRet != 1) return iRet;

                // Version.xml is the local record of installed versions; without it the method
                // fails with message M_7392.
                if (System.IO.File.Exists(localversionPath))
                {
                    oDsBackUp.ReadXml(localversionPath);
                    oDsBackUp.Tables[0].DefaultView.RowFilter = " VI_TARGET_PATH ='Videos' ";
                    // If the server lists no Videos rows, the method skips everything and still
                    // reports success.
                    if (oDstemp != null && oDstemp.Tables.Count > 0 && oDstemp.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow odr in oDstemp.Tables[0].Rows)
                        {
                            // The second character decides between an absolute drive path and a
                            // path under the application folder. For example, "Videos" has "i"
                            // there, so the target becomes StartupPath\Videos\component. A target
                            // path shorter than two characters would throw here.
                            if (odr["VI_TARGET_PATH"].ToString().Substring(1, 1) == ":")
                            {
                                sTarget = odr["VI_TARGET_PATH"].ToString() + "\\" + odr["VI_COMPONENT"].ToString();
                            }
                            else
                            {
                                sTarget = Application.StartupPath + "\\" + odr["VI_TARGET_PATH"].ToString() + "\\" + odr["VI_COMPONENT"].ToString();
                            }

                            // One missing file is enough to mark the whole set for copying, so the
                            // scan stops.
                            if (!System.IO.File.Exists(sTarget))
                            {
                                flagCopy = 1;
                                break;
                            }
                            try
                            {
                                // The server version must be numeric. If it is not, the catch
                                // returns -1.
                                iiVer = Convert.ToInt32(odr["VI_VERSION"].ToString());
                                // Version.xml must contain a table named VERSION_INDEX.
                                if (oDsBackUp != null && oDsBackUp.Tables.Count > 0 && oDsBackUp.Tables["VERSION_INDEX"].Rows.Count > 0)
                                {
                                    oDsBackUp.Tables["VERSION_INDEX"].CaseSensitive = false;

                                    // Components are matched on trimmed names, and case is ignored
                                    // because CaseSensitive was set to false.
                                    drFinds = oDsBackUp.Tables["VERSION_INDEX"].Select("TRIM(VI_COMPONENT) = '" + odr["VI_COMPONENT"].ToString().Trim() + "'");
                                    if (drFinds.Length == 0)
                                        iiCurrentVer = -1;
                                    else
                                    {
                                        drFind = drFinds[0];
                                        // A result of 1 makes both counters 1 so that the later
                                        // comparison finds them equal. A result of 2 aborts. Any
                                        // other result forces a copy.
                                        iRet = oTools.CheckVersion(sTarget, drFind, odr,ref sErr);
                                        if (iRet == 1)
                                        {
                                            iiCurrentVer = 1;
                                            iiVer = 1;
                                        }
                                        else if (iRet == 2)
                                        {
                                            throw new Exception("Your client file " + odr["VI_COMPONENT"].ToString() + " contains Greatest version than in Server.  Please contact your administrator");
                                        }
                                        else
                                        {
                                            flagCopy = 1;
                                            break;
                                        }
                                    }
                                }
                                else
                                    iiCurrentVer = -1;

                                // A component with no local record leaves iiCurrentVer at -1,
                                // which differs from the server version and forces a copy.
                                if (iiCurrentVer != iiVer)
                                {
                                    flagCopy = 1;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure while checking a component, including the
                                // newer-than-server case, ends the method with -1.
                                sErr = ex.Message;
                                return -1;
                            }
                        }
                        // The vault path comes from the second query's first row. If that row is
                        // absent, the path stays empty and the source becomes
                        // \CLIENT_FILES\component.
                        if (oDstemp.Tables.Count > 1 && oDstemp.Tables[1].Rows.Count > 0)
                        {
                            oServerURL = oTools.ServerURL;
                            sServerPath = oDstemp.Tables[1].Rows[0]["SERVER_VAULT_PATH"].ToString();
                        }
                        // Copy phase: every listed component is visited again, and each one is
                        // fetched only if it is missing or outdated.
                        if (flagCopy == 1)
                        {
                            foreach (DataRow odr in oDstemp.Tables[0].Rows)
                            {
                                sSourcePath = odr["VI_VAULT_PATH"].ToString();
                                // The file on the server lives at the vault path, then
                                // CLIENT_FILES, then the component name. GetFile copies from this
                                // path to the local sTarget.
                                sDestination = sServerPath + "\\CLIENT_FILES\\" + odr["VI_COMPONENT"].ToString();

                                // An empty target path places the file directly in the application
                                // folder. The other branches create the target folder when it does
                                // not exist.
                                if (odr["VI_TARGET_PATH"].ToString() == "")
                                {
                                    sTarget = Application.StartupPath + "\\" + odr["VI_COMPONENT"].ToString();
                                }
                                else
                                {
                                    if (odr["VI_TARGET_PATH"].ToString().Substring(1, 1) == ":")
                                    {
                                        if (!System.IO.Directory.Exists(odr["VI_TARGET_PATH"].ToString()))
                                        {
                                            System.IO.Directory.CreateDirectory(odr["VI_TARGET_PATH"].ToString());
                                        }
                                        sTarget = odr["VI_TARGET_PATH"].ToString() + "\\" + odr["VI_COMPONENT"].ToString();
                                    }
                                    else
                                    {
                                        sTarget = Application.StartupPath + "\\" + odr["VI_TARGET_PATH"].ToString() + "\\" + odr["VI_COMPONENT"].ToString();
                                        if (!System.IO.Directory.Exists(Application.StartupPath + "\\" + odr["VI_TARGET_PATH"].ToString()))
                                        {
                                            System.IO.Directory.CreateDirectory(Application.StartupPath + "\\" + odr["VI_TARGET_PATH"].ToString());
                                        }
                                    }
                                }

                                // A missing file is fetched without any version comparison.
                                if (!System.IO.File.Exists(sTarget))
                                {
                                    try
                                    {
                                        // The first GetFile result other than 1 triggers exactly
                                        // one retry.
                                        iRet = oTools.GetFile(sDestination, sTarget, oServerURL, ref sErr);
                                        if (iRet != 1)
                                        {
                                            iRet = oTools.GetFile(sDestination, sTarget, oServerURL, ref sErr);
                                        }

                                        // CheckVersionWithServer's result replaces the GetFile
                                        // result only when the file now exists. Otherwise the
                                        // GetFile result decides the return value.
                                        if (System.IO.File.Exists(sTarget))
                                        {
                                            iRet = oTools.CheckVersionWithServer(sTarget, odr, ref sErr);
                                        }

                                        // The first component that fails stops the sync.
                                        // Version.xml is then left unchanged.
                                        if (iRet != 1)
                                        {
                                            return iRet;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        sErr = ex.Message;
                                        return -1;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // This repeats the scan's comparison for a file that is
                                        // already present. A CheckVersion result below 1 forces a
                                        // download, a result of 1 skips it, and a result of 2
                                        // throws.
                                        iiVer = Convert.ToInt32(odr["VI_VERSION"].ToString());
                                        if (oDsBackUp != null && oDsBackUp.Tables.Count > 0 && oDsBackUp.Tables["VERSION_INDEX"].Rows.Count > 0)
                                        {
                                            oDsBackUp.Tables["VERSION_INDEX"].CaseSensitive = false;

                                            drFinds = oDsBackUp.Tables["VERSION_INDEX"].Select("TRIM(VI_COMPONENT) = '" + odr["VI_COMPONENT"].ToString().Trim() + "'");
                                            if (drFinds.Length == 0)
                                                iiCurrentVer = -1;
                                            else
                                            {
                                                drFind = drFinds[0];
                                                iRet = oTools.CheckVersion(sTarget, drFind, odr, ref sErr);
                                                if (iRet < 1)
                                                {
                                                    iiCurrentVer = -1;
                                                    iiVer = 1;
                                                }
                                                else if (iRet == 2)
                                                {
                                                    throw new Exception("Version conflict. Wrench client is higher version than server.\nYou may need to upgrade server or install a different client to work with this server");
                                                }
                                                else if (iRet == 1)
                                                {
                                                    iiCurrentVer = 1;
                                                    iiVer = 1;
                                                }
                                            }
                                        }
                                        else
                                            iiCurrentVer = -1;

                                        // Outdated files go through the same fetch, retry and
                                        // verify sequence as missing ones.
                                        if (iiCurrentVer != iiVer)
                                        {
                                            iRet = oTools.GetFile(sDestination, sTarget, oServerURL, ref sErr);
                                            if (iRet != 1)
                                            {
                                                iRet = oTools.GetFile(sDestination, sTarget, oServerURL, ref sErr);
                                            }

                                            if (System.IO.File.Exists(sTarget))
                                            {
                                                iRet = oTools.CheckVersionWithServer(sTarget, odr, ref sErr);
                                            }

                                            if (iRet != 1)
                                            {
                                                return iRet;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        sErr = ex.Message;
                                        return -1;
                                    }
                                }
                            }

                            // After all fetches succeed, the local record takes the server's
                            // version fields. Matching here uses the exact component name, and
                            // components with no local row are not added.
                            foreach (DataRow odr in oDstemp.Tables[0].Rows)
                            {
                                drFinds = oDsBackUp.Tables[0].Select("VI_COMPONENT='" + odr["VI_COMPONENT"].ToString() + "'");
                                if (drFinds.Length != 0)
                                {
                                    drFinds[0]["VI_VERSION"] = odr["VI_VERSION"];
                                    drFinds[0]["FILE_VERSION"] = odr["FILE_VERSION"];
                                    drFinds[0]["FILE_TYPE"] = odr["FILE_TYPE"];
                                }
                            }
                            // Rows are committed before WriteXml. WriteSchema stores the table
                            // structure so that a later ReadXml rebuilds the same columns.
                            oDsBackUp.Tables[0].AcceptChanges();
                            oDsBackUp.WriteXml(localversionPath, XmlWriteMode.WriteSchema);
                        }
                    }
                }
                else
                {
                    // The missing-Version.xml case is reported through message key M_7392.
                    sErr = MsgManager.GetMessage("M_7392");
                    return -1;
                }
                // Success is reported only when no earlier step returned or threw.
                iRet = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRet = -1;
            }
            return iRet;
        }
        #endregion
        
        #region Windows Form Disposing
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

      

        #endregion

      
        /// <summary>
        /// Designer-generated layout that applies resources and hooks Load, FormClosing, the OK
        /// button and both link handlers; the Load and close behaviour above depends on this
        /// wiring.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWelcome));
            this.ckbxMsg = new System.Windows.Forms.CheckBox();
            this.lnkFlash = new System.Windows.Forms.LinkLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.lnkTutorial = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // ckbxMsg
            // 
            resources.ApplyResources(this.ckbxMsg, "ckbxMsg");
            this.ckbxMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(151)))), ((int)(((byte)(56)))));
            this.ckbxMsg.Name = "ckbxMsg";
            this.ckbxMsg.UseVisualStyleBackColor = false;
            // 
            // lnkFlash
            // 
            this.lnkFlash.ActiveLinkColor = System.Drawing.Color.MediumBlue;
            resources.ApplyResources(this.lnkFlash, "lnkFlash");
            this.lnkFlash.BackColor = System.Drawing.Color.Transparent;
            this.lnkFlash.LinkColor = System.Drawing.Color.White;
            this.lnkFlash.Name = "lnkFlash";
            this.lnkFlash.TabStop = true;
            this.lnkFlash.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFlash_LinkClicked);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click_1);
            // 
            // lnkTutorial
            // 
            this.lnkTutorial.ActiveLinkColor = System.Drawing.Color.MediumBlue;
            resources.ApplyResources(this.lnkTutorial, "lnkTutorial");
            this.lnkTutorial.BackColor = System.Drawing.Color.Transparent;
            this.lnkTutorial.LinkColor = System.Drawing.Color.White;
            this.lnkTutorial.Name = "lnkTutorial";
            this.lnkTutorial.TabStop = true;
            this.lnkTutorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTutorial_LinkClicked);
            // 
            // frmWelcome
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkTutorial);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lnkFlash);
            this.Controls.Add(this.ckbxMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWelcome";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStartup_FormClosing);
            this.Load += new System.EventHandler(this.frmStartup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
