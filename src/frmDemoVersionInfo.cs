/*
 * Shows the trial licence screen. On load it reads the organisation name from SYS_CONFIG, shows a
 * fixed trial licence type and shows the licence expiry date or " Not Applicable". It then
 * initialises a Shared.CWEIManager with the module and form names. The load handler also starts
 * timer1, whose 1000 ms ticks count up in iCount until the OK button is enabled, and btnOK then
 * closes the form. Any exception in the load handler is caught and dropped, so the steps after the
 * failing one do not run.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;



namespace WelleRa
{
	/// <summary>
	/// Shows the trial licence information.
	/// </summary>
	public class frmDemoVersionInfo : System.Windows.Forms.Form
	{
        /// <summary>
        /// Tools instance passed in by the caller; used for the SYS_CONFIG query, the
        /// access-control and integration objects, and error logging.
        /// </summary>
        private Shared.Tools oTools;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private Button btnOK;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lblProductLicense;
        private Label lblTypeOfLicense;
        private Label lblLicenseExpiryDate;
        /// <summary>
        /// Tick counter for timer1; starting at 1 and reaching 7 on the sixth tick, it holds back
        /// the OK button for about six seconds at the 1000 ms interval.
        /// </summary>
        int iCount = 1;
        private System.ComponentModel.IContainer components = null;


		public frmDemoVersionInfo( ref Shared.Tools roTools)
		{
            InitializeComponent();
            oTools = roTools;
		}

        private void frmDemoVersionInfo_Load(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string[] sQry = new string[1];
            DataSet _dsSysConfig = new DataSet();

            try
            {
                // Started before anything else, so the countdown to enabling OK runs even if a
                // later step throws.
                timer1.Start();
                Shared.CWEIManager _oWexEntIntegration = null;
                object _ofrmMain = null;
                _oWexEntIntegration = new Shared.CWEIManager(ref oTools);
                _ofrmMain = this;
                string _sConfigString = string.Empty;

                DataSet _dsLicenceDetails = new DataSet();
                Nucleus_GateWay.cAccessControl _DoAccessControl = new Nucleus_GateWay.cAccessControl(ref oTools);

                sQry[0] = "*, SELECT ORGANISATION_NAME,DB_VERSION FROM SYS_CONFIG";
                // A result below 1 is turned into an exception carrying sMessage; the empty catch
                // then leaves the labels at their designer text and skips the integration call.
                if (oTools.GetData(oTools.Native, sQry, ref _dsSysConfig, ref sMessage) < 1)
                    throw new Exception(sMessage);

                // Reads row 0 only; an empty result table throws here and ends the handler the
                // same way.
                lblProductLicense.Text = _dsSysConfig.Tables[0].Rows[0]["ORGANISATION_NAME"].ToString();
                lblTypeOfLicense.Text = "TRIAL LICENSE";

                // NoDataFound is the only code treated as no licence; every other return code goes
                // on to inspect the returned DataSet.
                if (_DoAccessControl.GetLicenseDetails(ref _dsLicenceDetails, ref sMessage)
                    == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoDataFound)
                {
                    lblLicenseExpiryDate.Text = " Not Applicable";
                }
                else
                {
                    // Each guard is needed before indexing: a null DataSet, no table, no row or an
                    // empty VALID_TO all fall back to " Not Applicable".
                    if (_dsLicenceDetails != null && _dsLicenceDetails.Tables.Count > 0 &&
                        _dsLicenceDetails.Tables[0].Rows.Count > 0 &&
                        _dsLicenceDetails.Tables[0].Rows[0]["VALID_TO"].ToString().Length > 0)
                        lblLicenseExpiryDate.Text = _dsLicenceDetails.Tables[0].Rows[0]["VALID_TO"].ToString();
                    else
                        lblLicenseExpiryDate.Text = " Not Applicable";
                }

                // Runs last, so it is reached only when the query and label steps succeeded; the
                // form itself is passed as the object reference.
                _oWexEntIntegration.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name,
                        ref _ofrmMain, ref _sConfigString);
            }
            catch
            {
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmDemoVersionInfo_Activated(object sender, EventArgs e)
        {
            
        }

        private void frmDemoVersionInfo_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                iCount = iCount + 1;

                // iCount goes 2, 3 … 7 over the ticks; on the sixth the timer stops, so OK is
                // enabled once and no further ticks arrive.
                if (iCount == 7)
                {
                    timer1.Stop();
                    btnOK.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging has its own try so a failure while logging does not escape the Tick
                    // handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, Shared.Enumerators.ApplicationCode.Framework.ToString());
                }
                catch { }
            }
        }



        #region Windows Form Designer generated code
        private void label1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDemoVersionInfo));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblProductLicense = new System.Windows.Forms.Label();
            this.lblTypeOfLicense = new System.Windows.Forms.Label();
            this.lblLicenseExpiryDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblProductLicense
            // 
            resources.ApplyResources(this.lblProductLicense, "lblProductLicense");
            this.lblProductLicense.Name = "lblProductLicense";
            // 
            // lblTypeOfLicense
            // 
            resources.ApplyResources(this.lblTypeOfLicense, "lblTypeOfLicense");
            this.lblTypeOfLicense.Name = "lblTypeOfLicense";
            // 
            // lblLicenseExpiryDate
            // 
            resources.ApplyResources(this.lblLicenseExpiryDate, "lblLicenseExpiryDate");
            this.lblLicenseExpiryDate.Name = "lblLicenseExpiryDate";
            // 
            // frmDemoVersionInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblLicenseExpiryDate);
            this.Controls.Add(this.lblTypeOfLicense);
            this.Controls.Add(this.lblProductLicense);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDemoVersionInfo";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmDemoVersionInfo_Activated);
            this.Load += new System.EventHandler(this.frmDemoVersionInfo_Load);
            this.VisibleChanged += new System.EventHandler(this.frmDemoVersionInfo_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion
	}
}
