/*
 * Asks the user whether files should be fetched from the remote server and exposes the answer
 * through FetchFromServer as 1 for Yes and 0 for No. Yes, which is also the form's AcceptButton,
 * sets 1 and, when the do-not-show box is ticked, stores the choice through SaveOption before
 * closing. No, which is the CancelButton and carries DialogResult.Cancel, sets 0 and closes
 * without storing anything, whatever the box says. SaveOption builds one cache row through
 * Nucleus_GateWay.cUtilities and saves it with CreateCache.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace WelleRa
{
    /// <summary>
    /// Asks whether files are to be fetched from the remote server.
    /// </summary>
    public class frmDownloadFrmRmtServer : System.Windows.Forms.Form
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private CheckBox chkDoNotShow;
        private Button btnYes;
        private Button btnNo;
        private Shared.Tools oTools = null;
        private int iFetch = 0;
        /// <summary>
        /// Returns or sets iFetch: 1 after Yes, 0 after No or when neither button ran its handler.
        /// </summary>
        public int FetchFromServer
        {
            get { return iFetch; }
            set { iFetch = value; }
        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls only; oTools is left null, and the ref overload below is the one
        /// that supplies it.
        /// </summary>
        public frmDownloadFrmRmtServer()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        public frmDownloadFrmRmtServer(ref Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;

        }
        private void btnYes_Click(object sender, EventArgs e)
        {
            try
            {

                iFetch = 1;
                // Only the Yes path persists the choice; btnNo_Click never reads the tick box.
                if (chkDoNotShow.Checked)
                {
                    SaveOption();
                }
                // iFetch is set before Close so the answer is already in place when a modal caller
                // regains control.
                Close();
            }


            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "btnYes_Click", this.Name,
                        Shared.Enumerators.ApplicationCode.Shared.ToString());
                }
                catch
                {
                }
            }
        }
        private void btnNo_Click(object sender, EventArgs e)
        {
            try
            {
                iFetch = 0;
                Close();

            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "btnNo_Click", this.Name,
                        Shared.Enumerators.ApplicationCode.Shared.ToString());
                }
                catch
                {
                }

            }
        }
        private void SaveOption()
        {
            DataSet dsFileStorage = new DataSet();
            DataRow drNew = null;
            string sMessage = string.Empty;
            Nucleus_GateWay.cUtilities oCuti = new Nucleus_GateWay.cUtilities(ref oTools);
            try
            {
                dsFileStorage = new DataSet();
                // Fills dsFileStorage with the cache schema; only an Error result stops here,
                // after showing sMessage, and any other code goes on to use the INPUT_MAIN table.
                if (oCuti.GetSchemaCreateCache(ref dsFileStorage, ref sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Error)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // One row describes the setting: fixed PROCESS_ID, CACHE_TYPE and CACHE_ITEM_TYPE
                // values, CACHE_ITEM_ID naming the option and CACHE_VALUE carrying the answer.
                drNew = dsFileStorage.Tables["INPUT_MAIN"].NewRow();
                drNew["PROCESS_ID"] = 1;
                drNew["CACHE_TYPE"] = 44;
                drNew["CACHE_ITEM_TYPE"] = 0;
                drNew["CACHE_ITEM_ID"] = "Fetch from remote server";
                // SaveOption is called only from btnYes_Click after iFetch is set to 1, so that
                // path stores Yes.
                if (iFetch == 1)
                {
                    drNew["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.Yes_No.Yes;
                }
                else
                {
                    drNew["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.Yes_No.No;
                }
                dsFileStorage.Tables["INPUT_MAIN"].Rows.Add(drNew);
                // AcceptChanges marks the added row as unchanged before the DataSet is handed to
                // CreateCache.
                dsFileStorage.AcceptChanges();


                if (dsFileStorage.Tables["INPUT_MAIN"].Rows.Count > 0)
                    if (oCuti.CreateCache(ref dsFileStorage, ref sMessage) !=
                            Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "btnNo_Click", this.Name,
                        Shared.Enumerators.ApplicationCode.Shared.ToString());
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDownloadFrmRmtServer));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkDoNotShow = new System.Windows.Forms.CheckBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WelleRa.Properties.Resources.Export_Wizard;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkDoNotShow
            // 
            resources.ApplyResources(this.chkDoNotShow, "chkDoNotShow");
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.Name = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // frmDownloadFrmRmtServer
            // 
            this.AcceptButton = this.btnYes;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.chkDoNotShow);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDownloadFrmRmtServer";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
