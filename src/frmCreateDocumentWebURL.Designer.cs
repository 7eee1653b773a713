namespace WelleRa
{
    partial class frmCreateDocumentWebURL
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCreateDocumentWebURL));
            this.lblDateSelectPrompt = new System.Windows.Forms.Label();
            this.dtpLinkExpire = new System.Windows.Forms.DateTimePicker();
            this.txtDocumentURL = new System.Windows.Forms.TextBox();
            this.lblDocumentURL = new System.Windows.Forms.Label();
            this.btnCreatelinkSendMail = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCreatelink = new System.Windows.Forms.Button();
            this.chkEnableOTPVerification = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkReferenceDocument = new System.Windows.Forms.CheckBox();
            this.chkClientComments = new System.Windows.Forms.CheckBox();
            this.chkComments = new System.Windows.Forms.CheckBox();
            this.chkRelatedFile = new System.Windows.Forms.CheckBox();
            this.chkSquadCheckComments = new System.Windows.Forms.CheckBox();
            this.chkSpecter = new System.Windows.Forms.CheckBox();
            this.chkMarkups = new System.Windows.Forms.CheckBox();
            this.chkMainDocument = new System.Windows.Forms.CheckBox();
            this.chkAllowaccesstonewerversion = new System.Windows.Forms.CheckBox();
            this.chkAccessrestrictedtoWrenchusers = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtInternalLink = new System.Windows.Forms.TextBox();
            this.txtExternalLink = new System.Windows.Forms.TextBox();
            this.btnCopyExternal = new System.Windows.Forms.Button();
            this.btnCopyInternal = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDateSelectPrompt
            // 
            this.lblDateSelectPrompt.AutoSize = true;
            this.lblDateSelectPrompt.Location = new System.Drawing.Point(12, 23);
            this.lblDateSelectPrompt.Name = "lblDateSelectPrompt";
            this.lblDateSelectPrompt.Size = new System.Drawing.Size(87, 13);
            this.lblDateSelectPrompt.TabIndex = 0;
            this.lblDateSelectPrompt.Text = "Link expires on : ";
            // 
            // dtpLinkExpire
            // 
            this.dtpLinkExpire.Checked = false;
            this.dtpLinkExpire.Location = new System.Drawing.Point(108, 20);
            this.dtpLinkExpire.Name = "dtpLinkExpire";
            this.dtpLinkExpire.Size = new System.Drawing.Size(118, 20);
            this.dtpLinkExpire.TabIndex = 1;
            this.dtpLinkExpire.Value = new System.DateTime(2017, 5, 5, 15, 41, 56, 0);
            this.dtpLinkExpire.ValueChanged += new System.EventHandler(this.dtpLinkExpire_ValueChanged);
            // 
            // txtDocumentURL
            // 
            this.txtDocumentURL.Location = new System.Drawing.Point(227, 52);
            this.txtDocumentURL.Name = "txtDocumentURL";
            this.txtDocumentURL.ReadOnly = true;
            this.txtDocumentURL.Size = new System.Drawing.Size(269, 20);
            this.txtDocumentURL.TabIndex = 2;
            this.txtDocumentURL.Visible = false;
            // 
            // lblDocumentURL
            // 
            this.lblDocumentURL.AutoSize = true;
            this.lblDocumentURL.Location = new System.Drawing.Point(363, 55);
            this.lblDocumentURL.Name = "lblDocumentURL";
            this.lblDocumentURL.Size = new System.Drawing.Size(90, 13);
            this.lblDocumentURL.TabIndex = 3;
            this.lblDocumentURL.Text = "Document URL : ";
            this.lblDocumentURL.Visible = false;
            this.lblDocumentURL.Click += new System.EventHandler(this.lblDocumentURL_Click);
            // 
            // btnCreatelinkSendMail
            // 
            this.btnCreatelinkSendMail.Enabled = false;
            this.btnCreatelinkSendMail.Location = new System.Drawing.Point(424, 6);
            this.btnCreatelinkSendMail.Name = "btnCreatelinkSendMail";
            this.btnCreatelinkSendMail.Size = new System.Drawing.Size(83, 23);
            this.btnCreatelinkSendMail.TabIndex = 5;
            this.btnCreatelinkSendMail.Text = "Send Mail";
            this.btnCreatelinkSendMail.UseVisualStyleBackColor = true;
            this.btnCreatelinkSendMail.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(191, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCreatelinkSendMail);
            this.panel1.Controls.Add(this.btnCreatelink);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 295);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(511, 36);
            this.panel1.TabIndex = 6;
            // 
            // btnCreatelink
            // 
            this.btnCreatelink.Location = new System.Drawing.Point(340, 6);
            this.btnCreatelink.Name = "btnCreatelink";
            this.btnCreatelink.Size = new System.Drawing.Size(79, 23);
            this.btnCreatelink.TabIndex = 7;
            this.btnCreatelink.Text = "Create link";
            this.btnCreatelink.UseVisualStyleBackColor = true;
            this.btnCreatelink.Click += new System.EventHandler(this.btnCreatelink_Click);
            // 
            // chkEnableOTPVerification
            // 
            this.chkEnableOTPVerification.AutoSize = true;
            this.chkEnableOTPVerification.Location = new System.Drawing.Point(291, 22);
            this.chkEnableOTPVerification.Name = "chkEnableOTPVerification";
            this.chkEnableOTPVerification.Size = new System.Drawing.Size(139, 17);
            this.chkEnableOTPVerification.TabIndex = 7;
            this.chkEnableOTPVerification.Text = "Enable OTP Verification";
            this.chkEnableOTPVerification.UseVisualStyleBackColor = true;
            this.chkEnableOTPVerification.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Attach :";
            // 
            // chkReferenceDocument
            // 
            this.chkReferenceDocument.AutoSize = true;
            this.chkReferenceDocument.Location = new System.Drawing.Point(291, 75);
            this.chkReferenceDocument.Name = "chkReferenceDocument";
            this.chkReferenceDocument.Size = new System.Drawing.Size(128, 17);
            this.chkReferenceDocument.TabIndex = 9;
            this.chkReferenceDocument.Text = "Reference Document";
            this.chkReferenceDocument.UseVisualStyleBackColor = true;
            this.chkReferenceDocument.CheckStateChanged += new System.EventHandler(this.chkReferenceDocument_CheckStateChanged);
            // 
            // chkClientComments
            // 
            this.chkClientComments.AutoSize = true;
            this.chkClientComments.Location = new System.Drawing.Point(108, 98);
            this.chkClientComments.Name = "chkClientComments";
            this.chkClientComments.Size = new System.Drawing.Size(104, 17);
            this.chkClientComments.TabIndex = 10;
            this.chkClientComments.Text = "Client Comments";
            this.chkClientComments.UseVisualStyleBackColor = true;
            this.chkClientComments.CheckStateChanged += new System.EventHandler(this.chkClientComments_CheckStateChanged);
            // 
            // chkComments
            // 
            this.chkComments.AutoSize = true;
            this.chkComments.Location = new System.Drawing.Point(108, 121);
            this.chkComments.Name = "chkComments";
            this.chkComments.Size = new System.Drawing.Size(75, 17);
            this.chkComments.TabIndex = 11;
            this.chkComments.Text = "Comments";
            this.chkComments.UseVisualStyleBackColor = true;
            this.chkComments.CheckStateChanged += new System.EventHandler(this.chkComments_CheckStateChanged);
            // 
            // chkRelatedFile
            // 
            this.chkRelatedFile.AutoSize = true;
            this.chkRelatedFile.Location = new System.Drawing.Point(291, 98);
            this.chkRelatedFile.Name = "chkRelatedFile";
            this.chkRelatedFile.Size = new System.Drawing.Size(82, 17);
            this.chkRelatedFile.TabIndex = 12;
            this.chkRelatedFile.Text = "Related File";
            this.chkRelatedFile.UseVisualStyleBackColor = true;
            this.chkRelatedFile.CheckStateChanged += new System.EventHandler(this.chkRelatedFile_CheckStateChanged);
            // 
            // chkSquadCheckComments
            // 
            this.chkSquadCheckComments.AutoSize = true;
            this.chkSquadCheckComments.Location = new System.Drawing.Point(291, 144);
            this.chkSquadCheckComments.Name = "chkSquadCheckComments";
            this.chkSquadCheckComments.Size = new System.Drawing.Size(143, 17);
            this.chkSquadCheckComments.TabIndex = 13;
            this.chkSquadCheckComments.Text = "Squad Check Comments";
            this.chkSquadCheckComments.UseVisualStyleBackColor = true;
            this.chkSquadCheckComments.CheckStateChanged += new System.EventHandler(this.chkSquadCheckComments_CheckStateChanged);
            // 
            // chkSpecter
            // 
            this.chkSpecter.AutoSize = true;
            this.chkSpecter.Location = new System.Drawing.Point(291, 121);
            this.chkSpecter.Name = "chkSpecter";
            this.chkSpecter.Size = new System.Drawing.Size(63, 17);
            this.chkSpecter.TabIndex = 14;
            this.chkSpecter.Text = "Specter";
            this.chkSpecter.UseVisualStyleBackColor = true;
            this.chkSpecter.CheckStateChanged += new System.EventHandler(this.chkSpecter_CheckStateChanged);
            // 
            // chkMarkups
            // 
            this.chkMarkups.AutoSize = true;
            this.chkMarkups.Location = new System.Drawing.Point(108, 144);
            this.chkMarkups.Name = "chkMarkups";
            this.chkMarkups.Size = new System.Drawing.Size(67, 17);
            this.chkMarkups.TabIndex = 15;
            this.chkMarkups.Text = "Markups";
            this.chkMarkups.UseVisualStyleBackColor = true;
            this.chkMarkups.CheckStateChanged += new System.EventHandler(this.chkMarkups_CheckStateChanged);
            // 
            // chkMainDocument
            // 
            this.chkMainDocument.AutoSize = true;
            this.chkMainDocument.Checked = true;
            this.chkMainDocument.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMainDocument.Location = new System.Drawing.Point(108, 75);
            this.chkMainDocument.Name = "chkMainDocument";
            this.chkMainDocument.Size = new System.Drawing.Size(101, 17);
            this.chkMainDocument.TabIndex = 16;
            this.chkMainDocument.Text = "Main Document";
            this.chkMainDocument.UseVisualStyleBackColor = true;
            this.chkMainDocument.CheckStateChanged += new System.EventHandler(this.chkMainDocument_CheckStateChanged);
            // 
            // chkAllowaccesstonewerversion
            // 
            this.chkAllowaccesstonewerversion.AutoSize = true;
            this.chkAllowaccesstonewerversion.Location = new System.Drawing.Point(15, 178);
            this.chkAllowaccesstonewerversion.Name = "chkAllowaccesstonewerversion";
            this.chkAllowaccesstonewerversion.Size = new System.Drawing.Size(169, 17);
            this.chkAllowaccesstonewerversion.TabIndex = 17;
            this.chkAllowaccesstonewerversion.Text = "Allow access to newer version";
            this.chkAllowaccesstonewerversion.UseVisualStyleBackColor = true;
            this.chkAllowaccesstonewerversion.CheckStateChanged += new System.EventHandler(this.chkAllowaccesstonewerversion_CheckStateChanged);
            // 
            // chkAccessrestrictedtoWrenchusers
            // 
            this.chkAccessrestrictedtoWrenchusers.AutoSize = true;
            this.chkAccessrestrictedtoWrenchusers.Location = new System.Drawing.Point(15, 201);
            this.chkAccessrestrictedtoWrenchusers.Name = "chkAccessrestrictedtoWrenchusers";
            this.chkAccessrestrictedtoWrenchusers.Size = new System.Drawing.Size(188, 17);
            this.chkAccessrestrictedtoWrenchusers.TabIndex = 18;
            this.chkAccessrestrictedtoWrenchusers.Text = "Access restricted to Wrench users";
            this.chkAccessrestrictedtoWrenchusers.UseVisualStyleBackColor = true;
            this.chkAccessrestrictedtoWrenchusers.CheckStateChanged += new System.EventHandler(this.chkAccessrestrictedtoWrenchusers_CheckStateChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 240);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Link(External) :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 270);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Link(Internal) :";
            // 
            // txtInternalLink
            // 
            this.txtInternalLink.Location = new System.Drawing.Point(108, 267);
            this.txtInternalLink.Name = "txtInternalLink";
            this.txtInternalLink.ReadOnly = true;
            this.txtInternalLink.Size = new System.Drawing.Size(311, 20);
            this.txtInternalLink.TabIndex = 24;
            // 
            // txtExternalLink
            // 
            this.txtExternalLink.Location = new System.Drawing.Point(108, 237);
            this.txtExternalLink.Name = "txtExternalLink";
            this.txtExternalLink.ReadOnly = true;
            this.txtExternalLink.Size = new System.Drawing.Size(311, 20);
            this.txtExternalLink.TabIndex = 25;
            // 
            // btnCopyExternal
            // 
            this.btnCopyExternal.Location = new System.Drawing.Point(424, 235);
            this.btnCopyExternal.Name = "btnCopyExternal";
            this.btnCopyExternal.Size = new System.Drawing.Size(82, 23);
            this.btnCopyExternal.TabIndex = 8;
            this.btnCopyExternal.Text = "Copy";
            this.btnCopyExternal.UseVisualStyleBackColor = true;
            this.btnCopyExternal.Click += new System.EventHandler(this.btnCopyExternal_Click);
            // 
            // btnCopyInternal
            // 
            this.btnCopyInternal.Location = new System.Drawing.Point(424, 265);
            this.btnCopyInternal.Name = "btnCopyInternal";
            this.btnCopyInternal.Size = new System.Drawing.Size(82, 23);
            this.btnCopyInternal.TabIndex = 26;
            this.btnCopyInternal.Text = "Copy";
            this.btnCopyInternal.UseVisualStyleBackColor = true;
            this.btnCopyInternal.Click += new System.EventHandler(this.btnCopyInternal_Click);
            // 
            // frmCreateDocumentWebURL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 331);
            this.Controls.Add(this.btnCopyInternal);
            this.Controls.Add(this.btnCopyExternal);
            this.Controls.Add(this.txtExternalLink);
            this.Controls.Add(this.txtInternalLink);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkAccessrestrictedtoWrenchusers);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkAllowaccesstonewerversion);
            this.Controls.Add(this.chkMainDocument);
            this.Controls.Add(this.chkMarkups);
            this.Controls.Add(this.chkSpecter);
            this.Controls.Add(this.chkSquadCheckComments);
            this.Controls.Add(this.chkRelatedFile);
            this.Controls.Add(this.chkComments);
            this.Controls.Add(this.chkClientComments);
            this.Controls.Add(this.chkReferenceDocument);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkEnableOTPVerification);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDocumentURL);
            this.Controls.Add(this.txtDocumentURL);
            this.Controls.Add(this.dtpLinkExpire);
            this.Controls.Add(this.lblDateSelectPrompt);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateDocumentWebURL";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Document Web URL";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCreateDocumentWebURL_FormClosing);
            this.Load += new System.EventHandler(this.frmCreateDocumentWebURL_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDateSelectPrompt;
        private System.Windows.Forms.DateTimePicker dtpLinkExpire;
        private System.Windows.Forms.TextBox txtDocumentURL;
        private System.Windows.Forms.Label lblDocumentURL;
        private System.Windows.Forms.Button btnCreatelinkSendMail;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkEnableOTPVerification;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkReferenceDocument;
        private System.Windows.Forms.CheckBox chkClientComments;
        private System.Windows.Forms.CheckBox chkComments;
        private System.Windows.Forms.CheckBox chkRelatedFile;
        private System.Windows.Forms.CheckBox chkSquadCheckComments;
        private System.Windows.Forms.CheckBox chkSpecter;
        private System.Windows.Forms.CheckBox chkMarkups;
        private System.Windows.Forms.CheckBox chkMainDocument;
        private System.Windows.Forms.CheckBox chkAllowaccesstonewerversion;
        private System.Windows.Forms.CheckBox chkAccessrestrictedtoWrenchusers;
        private System.Windows.Forms.Button btnCreatelink;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInternalLink;
        private System.Windows.Forms.TextBox txtExternalLink;
        private System.Windows.Forms.Button btnCopyExternal;
        private System.Windows.Forms.Button btnCopyInternal;
    }
}
