/*
 * A borderless About dialog that, on load, reads the organisation name and database version
 * through the shared tools object and shows a trial or perpetual license label with an expiry
 * date. It then lays its labels over the background picture. Its buttons open a component
 * comparison dialog, a support web page, the Windows System Information tool, or a message chosen
 * by the database connection mode. F12 opens a credits dialog. Almost every handler calls into the
 * Shared.Tools instance given to the second constructor, which the parameterless constructor
 * leaves unset. Most failures end in empty catch blocks, so the dialog keeps whatever text it had.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using WMsg;

namespace WelleRa
{
	/// <summary>
	/// Summary description for frmAboutWrench.
	/// </summary>
	public class frmAboutWrench : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by the ref constructor; it supplies status-bar messages, the wait cursor's data
		/// queries, the demo-license flag, the connection mode and error logging.
		/// </summary>
		Shared.Tools oTools;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lblLicensedToOrganization;
		private System.Windows.Forms.Label lblVersion;
		private DevExpress.XtraEditors.SimpleButton btnComponents;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnTechnicalSupport;
		private DevExpress.XtraEditors.SimpleButton btnSystemInfom;
		private DevExpress.XtraEditors.SimpleButton sbDBConnection;
		private System.Windows.Forms.Label lblLicenseType;
		private System.Windows.Forms.Label lblExpiryDate;
		private System.Windows.Forms.Label lblTypeOfLicense;
		private System.Windows.Forms.Label lblLicenseExpiryDate;
		private System.ComponentModel.IContainer components = null;

		public frmAboutWrench()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Methods

		/// <summary>
		/// The ref parameter is only read here; the form keeps the caller's tools object.
		/// </summary>
		public frmAboutWrench(ref Shared.Tools roTools)
		{
			InitializeComponent();
			this.oTools = roTools;
		}

		private void btnTechSupport_Click(object sender, EventArgs e)
		{

		}

		private void btnSystemInfo_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Assigning DialogResult on a form shown with ShowDialog closes it and returns OK to the
		/// caller.
		/// </summary>
		private void btnOk_Click2(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult = DialogResult.OK;
			}
			catch
			{ }
		}

        /// <summary>
        /// Fills the license and version labels; the finally block always clears the status message
        /// and restores the cursor, even when a step throws.
        /// </summary>
        private void frmAboutWrench_Load(object sender, System.EventArgs e)
        {
            try
            {
                string strLoginServerID = string.Empty;

                string[] aQueries = new string[2];
                DataSet oData = new DataSet();
                DataSet odslicenseDetails = new DataSet();
                Nucleus_GateWay.cAccessControl oGWAuthorisation = new Nucleus_GateWay.cAccessControl(ref oTools);

                oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                oTools.GetLoginServerIDUsingURL(ref strLoginServerID);

                // The code reads Tables[0] for the organisation name and Tables[1] for the
                // version, so the order of these queries fixes which table holds which result.
                aQueries[0] = @"*, SELECT ORGANISATION_NAME,DB_VERSION FROM SYS_CONFIG";
                aQueries[1] = @"*, SELECT distinct DB_VERSION FROM SERVER_MST WHERE DB_VERSION is not null and DB_VERSION<>'' ";
                // When GetData returns less than 1, the code throws with strLoginServerID as the
                // message, so that ref string carries the error text.
                if (oTools.GetData(oTools.Native, aQueries, ref oData, ref strLoginServerID) < 1) { throw (new Exception(strLoginServerID)); }
                // With no configuration row, loading stops here and the catch leaves every label
                // as designed.
                if (oData == null || oData.Tables.Count == 0 || oData.Tables[0].Rows.Count == 0) { throw (new Exception("Configuration data is not yet populated")); }
                lblLicensedToOrganization.Text = oData.Tables[0].Rows[0]["ORGANISATION_NAME"].ToString();
                // If servers report several distinct versions, only the first returned row is
                // shown.
                if (oData.Tables[1].Rows.Count > 0) { lblVersion.Text = "Version : " + oData.Tables[1].Rows[0]["DB_VERSION"].ToString(); }


                if (oTools.DemoLicence)
                {
                    lblTypeOfLicense.Text = "TRIAL LICENSE";
                }
                else if (!oTools.DemoLicence)
                {
                    lblTypeOfLicense.Text = "PERPETUAL LICENSE";
                }


                // A LicenceExpire result shows "Not Applicable"; otherwise the first row's
                // VALID_TO is shown. For example, an empty VALID_TO also falls back to "Not
                // Applicable".
                if (oGWAuthorisation.GetLicenseDetails(ref odslicenseDetails, ref strLoginServerID) == Shared.NucleusEnumerators.ReturnCode_Nucleus.LicenceExpire)
                {
                    lblLicenseExpiryDate.Text = " Not Applicable";
                }
                else
                {
                    if (odslicenseDetails != null && odslicenseDetails.Tables.Count > 0 && odslicenseDetails.Tables[0].Rows.Count > 0 && odslicenseDetails.Tables[0].Rows[0]["VALID_TO"].ToString().Length > 0)
                        lblLicenseExpiryDate.Text = odslicenseDetails.Tables[0].Rows[0]["VALID_TO"].ToString();
                    else
                        lblLicenseExpiryDate.Text = " Not Applicable";
                }

                // Transparent WinForms labels paint their parent's background, so each label is
                // moved onto the picture box; its Location now counts from the picture box's
                // corner rather than the form's.
                lblVersion.Parent = pictureBox2;
                lblVersion.BackColor = Color.Transparent;
                lblVersion.ForeColor = Color.White;

                lblLicensedToOrganization.Parent = pictureBox2;
                lblLicensedToOrganization.BackColor = Color.Transparent;
                lblLicensedToOrganization.ForeColor = Color.White;

                lblLicenseType.Parent = pictureBox2;
                lblLicenseType.BackColor = Color.Transparent;
                lblLicenseType.ForeColor = Color.White;
                lblExpiryDate.Parent = pictureBox2;
                lblExpiryDate.BackColor = Color.Transparent;
                lblExpiryDate.ForeColor = Color.White;
                lblTypeOfLicense.Parent = pictureBox2;
                lblTypeOfLicense.BackColor = Color.Transparent;
                lblTypeOfLicense.ForeColor = Color.White;
                lblLicenseExpiryDate.Parent = pictureBox2;
                lblLicenseExpiryDate.BackColor = Color.Transparent;
                lblLicenseExpiryDate.ForeColor = Color.White;




                Shared.CWEIManager oWEIManager = null;
                object oInParam = null;
                oWEIManager = new Shared.CWEIManager(ref oTools);
                oInParam = this;
                string strLicensedTo = string.Empty;

                // Passes the form itself, with the executing module's name and the form name, to
                // the CWEIManager.
                if (oWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oInParam, ref strLicensedTo) == 1)
                {
                }

            }
            catch
            { }
            finally
            { oTools.Msg(); System.Windows.Forms.Cursor.Current = Cursors.Default; }
        }

		/// <summary>
		/// Shows the license agreement modally; the status message stays until the dialog is
		/// closed.
		/// </summary>
		private void llblEndUserLicenseAgreement_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				oTools.Msg("Initialising...");
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

				frmLicenseAgreement oLicAgreement = new frmLicenseAgreement();
				oLicAgreement.ShowDialog();
			}
			catch
			{ }
			finally
			{ oTools.Msg(); System.Windows.Forms.Cursor.Current = Cursors.Default; }
		}

		/// <summary>
		/// KeyPreview is on, so F12 reaches this handler even while a button has focus; the credits
		/// dialog gets this form's Top and Left.
		/// </summary>
		private void frmAboutWrench_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode.Equals(Keys.F12))
				{
					frmCredits creditFrm = new frmCredits(this.Top, this.Left);
					creditFrm.ShowDialog();
				}
			}
			catch { }
		}
		/// <summary>
		/// Loads the version index. If the first call fails with a "not well-formed XML" message,
		/// it retries exactly once; any other failure throws a generic message. For example, a
		/// return of 0 with that text followed by a return of 1 succeeds on the retry.
		/// </summary>
		private void ShowVersionDiff()
		{
			int iRetCode = -1;
			string strSQL = string.Empty;
			DataSet oDataSet = new DataSet();
			try
			{
                iRetCode = oTools.GetVersionIndex(ref oDataSet, ref strSQL);
                if (iRetCode != 1)
                {
                    if (strSQL.Contains("Response is not well-formed XML."))
                    {
                        iRetCode = oTools.GetVersionIndex(ref oDataSet, ref strSQL);
                        if (iRetCode != 1) { throw (new Exception(strSQL)); }
                    }
                    else
                    {
                        throw (new Exception("Failed to collect server details"));
                    }
                }
				// A data set with no tables throws here and is logged by the catch.
				oDataSet.Tables[0].TableName = "VERSION_INDEX";
			}
			catch (Exception exc)
			{
                strSQL = exc.Message;
				iRetCode = 3;
				try
				{
					// Logging has its own try so a failure to log does not escape the handler.
					oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "Framework");
				}
				catch
				{
				}
			}
		}

		private void btnAdvanced_Click(object sender, System.EventArgs e)
		{
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				DialogResult = DialogResult.OK;
			}
			catch
			{ }
		}

		private void btnTechnicalSupport_Click(object sender, EventArgs e)
		{
			try
			{
				oTools.Msg("Initialising...");
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				// Process.Start with a web address asks the shell to open it in the default
				// browser.
				System.Diagnostics.Process.Start("http://support.example/support.php");
			}
			catch
			{ }
			finally
			{
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}
        private void btnComponents_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other buttons, this one sets no status message, only the cursor.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                frmDllComparison dlg = new frmDllComparison(ref oTools);
                dlg.ShowDialog();
            }
            catch
            { }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

		private void btnOk1_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSystemInfom_Click(object sender, EventArgs e)
		{
			try
			{
				oTools.Msg("Initialising...");
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				// The tool is started by executable name, so Windows finds it on the search path.
				System.Diagnostics.Process.Start("msinfo32.exe");
			}
			catch
			{ }
			finally
			{
				oTools.Msg();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		/// <summary>
		/// Mode 1 shows message M_711, mode 2 shows M_607, and any other value shows M_1337, all
		/// captioned with the application name.
		/// </summary>
		private void sbDBConnection_Click(object sender, EventArgs e)
		{
			try
			{
				if (oTools.DBConnectionMode == 1)
				{
					MessageBox.Show(MsgManager.GetMessage("M_711"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else if (oTools.DBConnectionMode == 2)
				{
					MessageBox.Show(MsgManager.GetMessage("M_607"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(MsgManager.GetMessage("M_1337"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception exc)
			{
				try
				{
					// The handler name is passed so the log entry names where the error arose.
					oTools.ErrorLog(exc.ToString(), exc.Message, "sbDBConnection_Click", this.Name, "Framework");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is true only for an explicit Dispose call; the base class is always called
			// to release the window.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAboutWrench));
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.lblLicensedToOrganization = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnComponents = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnTechnicalSupport = new DevExpress.XtraEditors.SimpleButton();
			this.btnSystemInfom = new DevExpress.XtraEditors.SimpleButton();
			this.sbDBConnection = new DevExpress.XtraEditors.SimpleButton();
			this.lblLicenseType = new System.Windows.Forms.Label();
			this.lblExpiryDate = new System.Windows.Forms.Label();
			this.lblTypeOfLicense = new System.Windows.Forms.Label();
			this.lblLicenseExpiryDate = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// lblLicensedToOrganization
			// 
			this.lblLicensedToOrganization.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblLicensedToOrganization, "lblLicensedToOrganization");
			this.lblLicensedToOrganization.Name = "lblLicensedToOrganization";
			// 
			// lblVersion
			// 
			this.lblVersion.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";
			// 
			// btnComponents
			// 
			this.btnComponents.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			resources.ApplyResources(this.btnComponents, "btnComponents");
			this.btnComponents.Name = "btnComponents";
			this.btnComponents.Click += new System.EventHandler(this.btnComponents_Click);
			// 
			// btnOK
			// 
			this.btnOK.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnTechnicalSupport
			// 
			this.btnTechnicalSupport.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			resources.ApplyResources(this.btnTechnicalSupport, "btnTechnicalSupport");
			this.btnTechnicalSupport.Name = "btnTechnicalSupport";
			this.btnTechnicalSupport.Click += new System.EventHandler(this.btnTechnicalSupport_Click);
			// 
			// btnSystemInfom
			// 
			this.btnSystemInfom.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			resources.ApplyResources(this.btnSystemInfom, "btnSystemInfom");
			this.btnSystemInfom.Name = "btnSystemInfom";
			this.btnSystemInfom.Click += new System.EventHandler(this.btnSystemInfom_Click);
			// 
			// sbDBConnection
			// 
			this.sbDBConnection.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			resources.ApplyResources(this.sbDBConnection, "sbDBConnection");
			this.sbDBConnection.Name = "sbDBConnection";
			this.sbDBConnection.Click += new System.EventHandler(this.sbDBConnection_Click);
			// 
			// lblLicenseType
			// 
			this.lblLicenseType.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblLicenseType, "lblLicenseType");
			this.lblLicenseType.Name = "lblLicenseType";
			// 
			// lblExpiryDate
			// 
			this.lblExpiryDate.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblExpiryDate, "lblExpiryDate");
			this.lblExpiryDate.Name = "lblExpiryDate";
			// 
			// lblTypeOfLicense
			// 
			this.lblTypeOfLicense.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblTypeOfLicense, "lblTypeOfLicense");
			this.lblTypeOfLicense.Name = "lblTypeOfLicense";
			// 
			// lblLicenseExpiryDate
			// 
			this.lblLicenseExpiryDate.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.lblLicenseExpiryDate, "lblLicenseExpiryDate");
			this.lblLicenseExpiryDate.Name = "lblLicenseExpiryDate";
			// 
			// frmAboutWrench
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblLicenseExpiryDate);
			this.Controls.Add(this.lblTypeOfLicense);
			this.Controls.Add(this.lblExpiryDate);
			this.Controls.Add(this.lblLicenseType);
			this.Controls.Add(this.sbDBConnection);
			this.Controls.Add(this.btnSystemInfom);
			this.Controls.Add(this.btnTechnicalSupport);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnComponents);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblLicensedToOrganization);
			this.Controls.Add(this.pictureBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAboutWrench";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAboutWrench_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAboutWrench_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
