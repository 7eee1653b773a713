// Designer code of frmCreateRuleExplorer (the first commit holds its fields and handlers, not this part).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelleRa
{
    partial class frmCreateRuleExplorer
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.txtbxFolderName = new System.Windows.Forms.TextBox();
            this.cmbShowPFContentsMode = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fltrRule = new DevExpress.XtraEditors.FilterControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSysCriteria = new System.Windows.Forms.TextBox();
            this.btnAddSysCriteria = new System.Windows.Forms.Button();
            this.btnDelSysCriteria = new System.Windows.Forms.Button();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.chkDisplayCount = new System.Windows.Forms.CheckBox();
            this.chkExtend = new System.Windows.Forms.CheckBox();
            this.btnRuleCopy = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new System.Drawing.Point(12, 15);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Text = "Folder Name";
            // 
            // txtbxFolderName
            // 
            this.txtbxFolderName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtbxFolderName.Location = new System.Drawing.Point(110, 12);
            this.txtbxFolderName.MaxLength = 300;
            this.txtbxFolderName.Name = "txtbxFolderName";
            this.txtbxFolderName.Size = new System.Drawing.Size(498, 21);
            this.txtbxFolderName.TabIndex = 0;
            this.txtbxFolderName.TextChanged += new System.EventHandler(this.txtbxFolderName_TextChanged);
            // 
            // cmbShowPFContentsMode: index 0..3 = MANUALY_ADDED_ONLY 1, 2, 0, 3 (see btnOK_Click)
            // 
            this.cmbShowPFContentsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbShowPFContentsMode.Items.AddRange(new object[] {
            "Show manually added items only",
            "Show rule based items only",
            "Show manually added and rule based items",
            "Hide all items"});
            this.cmbShowPFContentsMode.Location = new System.Drawing.Point(110, 40);
            this.cmbShowPFContentsMode.Name = "cmbShowPFContentsMode";
            this.cmbShowPFContentsMode.Size = new System.Drawing.Size(300, 21);
            this.cmbShowPFContentsMode.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.fltrRule);
            this.groupBox1.Location = new System.Drawing.Point(12, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(596, 270);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rule";
            // 
            // fltrRule
            // 
            this.fltrRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fltrRule.Name = "fltrRule";
            this.fltrRule.TabIndex = 0;
            this.fltrRule.BeforeShowValueEditor += this.fltrRule_BeforeShowValueEditor;
            // 
            // panel1: the system / custom rule
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtSysCriteria);
            this.panel1.Controls.Add(this.btnAddSysCriteria);
            this.panel1.Controls.Add(this.btnDelSysCriteria);
            this.panel1.Controls.Add(this.lblRemarks);
            this.panel1.Location = new System.Drawing.Point(12, 346);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(596, 48);
            this.panel1.TabIndex = 3;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 6);
            this.label1.Name = "label1";
            this.label1.Text = "System / Custom Rule";
            this.txtSysCriteria.Location = new System.Drawing.Point(130, 3);
            this.txtSysCriteria.Name = "txtSysCriteria";
            this.txtSysCriteria.ReadOnly = true;
            this.txtSysCriteria.Size = new System.Drawing.Size(380, 21);
            this.txtSysCriteria.TabIndex = 0;
            this.btnAddSysCriteria.Location = new System.Drawing.Point(514, 2);
            this.btnAddSysCriteria.Name = "btnAddSysCriteria";
            this.btnAddSysCriteria.Size = new System.Drawing.Size(38, 23);
            this.btnAddSysCriteria.TabIndex = 1;
            this.btnAddSysCriteria.Text = "...";
            this.btnAddSysCriteria.Click += new System.EventHandler(this.btnAddSysCriteria_Click);
            this.btnDelSysCriteria.Location = new System.Drawing.Point(556, 2);
            this.btnDelSysCriteria.Name = "btnDelSysCriteria";
            this.btnDelSysCriteria.Size = new System.Drawing.Size(38, 23);
            this.btnDelSysCriteria.TabIndex = 2;
            this.btnDelSysCriteria.Text = "X";
            this.btnDelSysCriteria.Click += new System.EventHandler(this.btnDelSysCriteria_Click);
            this.lblRemarks.AutoSize = true;
            this.lblRemarks.ForeColor = System.Drawing.Color.Red;
            this.lblRemarks.Location = new System.Drawing.Point(130, 28);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Text = "Available only in Web";
            this.lblRemarks.Visible = false;
            // 
            // chkDisplayCount, chkExtend, buttons
            // 
            this.chkDisplayCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkDisplayCount.AutoSize = true;
            this.chkDisplayCount.Location = new System.Drawing.Point(12, 402);
            this.chkDisplayCount.Name = "chkDisplayCount";
            this.chkDisplayCount.TabIndex = 4;
            this.chkDisplayCount.Text = "Display count";
            this.chkExtend.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkExtend.AutoSize = true;
            this.chkExtend.Location = new System.Drawing.Point(130, 402);
            this.chkExtend.Name = "chkExtend";
            this.chkExtend.TabIndex = 5;
            this.chkExtend.Text = "Apply rule changes to sub-folders";
            this.chkExtend.CheckedChanged += new System.EventHandler(this.chkExtend_CheckedChanged);
            this.btnRuleCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnRuleCopy.Location = new System.Drawing.Point(12, 432);
            this.btnRuleCopy.Name = "btnRuleCopy";
            this.btnRuleCopy.Size = new System.Drawing.Size(100, 23);
            this.btnRuleCopy.TabIndex = 6;
            this.btnRuleCopy.Text = "Co&py Rule...";
            this.btnRuleCopy.Click += new System.EventHandler(this.btnRuleCopy_Click);
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClear.Location = new System.Drawing.Point(364, 432);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(78, 23);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "C&lear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(447, 432);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(530, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCreateRuleExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 466);
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.txtbxFolderName);
            this.Controls.Add(this.cmbShowPFContentsMode);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkDisplayCount);
            this.Controls.Add(this.chkExtend);
            this.Controls.Add(this.btnRuleCopy);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 420);
            this.Name = "frmCreateRuleExplorer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Folder Rule";
            this.Load += new System.EventHandler(this.frmCreateRuleExplorer_Load);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
