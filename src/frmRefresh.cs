/*
 * A borderless, double-buffered form that shows one bordered panel holding a label and a picture
 * box. All text, images and layout come from the form's resources, and the form has no behaviour
 * beyond building and disposing these controls.
 */
#region

using System.Windows.Forms;

#endregion

namespace WelleRa
{
    public class frmRefresh : Form
    {
        #region Declarations

        private Panel pnlRefresh;
        private Label label2;
        private PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors
        public frmRefresh()
        {
            InitializeComponent();
        }
        #endregion
        #region Disposing methods
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit Dispose call and
            // only if it was created; base.Dispose then releases the form and its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRefresh));
            this.pnlRefresh = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlRefresh.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlRefresh
            // 
            this.pnlRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRefresh.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRefresh.Controls.Add(this.label2);
            this.pnlRefresh.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.pnlRefresh, "pnlRefresh");
            this.pnlRefresh.Name = "pnlRefresh";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // frmRefresh
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlRefresh);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmRefresh";
            this.pnlRefresh.ResumeLayout(false);
            this.pnlRefresh.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
