namespace WelleRa
{
    partial class frmSystemCriteria
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSystemCriteria));
            this.grdSysCriteria = new DevExpress.XtraGrid.GridControl();
            this.gvSysFolders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFolderName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFolderID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkManage = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tcCriteria = new System.Windows.Forms.TabControl();
            this.tpSystemCriteria = new System.Windows.Forms.TabPage();
            this.tpCustomRule = new System.Windows.Forms.TabPage();
            this.grdCustomRules = new DevExpress.XtraGrid.GridControl();
            this.gvCustomRules = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRuleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDescription = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcCustQuery = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustRuleObj = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOBJECT_SUB_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdSysCriteria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSysFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkManage)).BeginInit();
            this.panel1.SuspendLayout();
            this.tcCriteria.SuspendLayout();
            this.tpSystemCriteria.SuspendLayout();
            this.tpCustomRule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSysCriteria
            // 
            this.grdSysCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSysCriteria.Location = new System.Drawing.Point(2, 2);
            this.grdSysCriteria.MainView = this.gvSysFolders;
            this.grdSysCriteria.Name = "grdSysCriteria";
            this.grdSysCriteria.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkManage});
            this.grdSysCriteria.Size = new System.Drawing.Size(588, 401);
            this.grdSysCriteria.TabIndex = 18;
            this.grdSysCriteria.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSysFolders});
            this.grdSysCriteria.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grdSysCriteria_MouseDoubleClick);
            // 
            // gvSysFolders
            // 
            this.gvSysFolders.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcFolderName,
            this.gcFolderID,
            this.gridColumn1,
            this.gridColumn2});
            this.gvSysFolders.GridControl = this.grdSysCriteria;
            this.gvSysFolders.Name = "gvSysFolders";
            this.gvSysFolders.OptionsBehavior.Editable = false;
            this.gvSysFolders.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSysFolders.OptionsView.ShowGroupPanel = false;
            this.gvSysFolders.DoubleClick += new System.EventHandler(this.gvSysFolders_DoubleClick);
            // 
            // gcFolderName
            // 
            this.gcFolderName.Caption = "Folder Name";
            this.gcFolderName.FieldName = "CRITERIA_NAME";
            this.gcFolderName.Name = "gcFolderName";
            this.gcFolderName.OptionsColumn.ReadOnly = true;
            this.gcFolderName.Visible = true;
            this.gcFolderName.VisibleIndex = 0;
            // 
            // gcFolderID
            // 
            this.gcFolderID.Caption = "Folder ID";
            this.gcFolderID.FieldName = "CRITERIA_ID";
            this.gcFolderID.Name = "gcFolderID";
            this.gcFolderID.OptionsColumn.AllowEdit = false;
            this.gcFolderID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Remarks";
            this.gridColumn1.FieldName = "REMARK";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 1;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "ENT_VISIBILITY";
            this.gridColumn2.FieldName = "ENT_VISIBILITY";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            // 
            // rpiChkManage
            // 
            this.rpiChkManage.AllowGrayed = true;
            this.rpiChkManage.AutoHeight = false;
            this.rpiChkManage.Name = "rpiChkManage";
            this.rpiChkManage.ValueChecked = 1;
            this.rpiChkManage.ValueGrayed = 2;
            this.rpiChkManage.ValueUnchecked = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSelect);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 431);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 41);
            this.panel1.TabIndex = 17;
            // 
            // btnSelect
            // 
            this.btnSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelect.Location = new System.Drawing.Point(437, 8);
            this.btnSelect.Margin = new System.Windows.Forms.Padding(6);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(78, 23);
            this.btnSelect.TabIndex = 6;
            this.btnSelect.Text = "&Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(516, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(78, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tcCriteria
            // 
            this.tcCriteria.Controls.Add(this.tpSystemCriteria);
            this.tcCriteria.Controls.Add(this.tpCustomRule);
            this.tcCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcCriteria.Location = new System.Drawing.Point(0, 0);
            this.tcCriteria.Name = "tcCriteria";
            this.tcCriteria.SelectedIndex = 0;
            this.tcCriteria.Size = new System.Drawing.Size(600, 431);
            this.tcCriteria.TabIndex = 19;
            // 
            // tpSystemCriteria
            // 
            this.tpSystemCriteria.Controls.Add(this.grdSysCriteria);
            this.tpSystemCriteria.Location = new System.Drawing.Point(4, 22);
            this.tpSystemCriteria.Name = "tpSystemCriteria";
            this.tpSystemCriteria.Padding = new System.Windows.Forms.Padding(2);
            this.tpSystemCriteria.Size = new System.Drawing.Size(592, 405);
            this.tpSystemCriteria.TabIndex = 0;
            this.tpSystemCriteria.Text = "System Rules";
            this.tpSystemCriteria.UseVisualStyleBackColor = true;
            // 
            // tpCustomRule
            // 
            this.tpCustomRule.Controls.Add(this.grdCustomRules);
            this.tpCustomRule.Location = new System.Drawing.Point(4, 22);
            this.tpCustomRule.Name = "tpCustomRule";
            this.tpCustomRule.Padding = new System.Windows.Forms.Padding(2);
            this.tpCustomRule.Size = new System.Drawing.Size(592, 405);
            this.tpCustomRule.TabIndex = 1;
            this.tpCustomRule.Text = "Custom Rules";
            this.tpCustomRule.UseVisualStyleBackColor = true;
            // 
            // grdCustomRules
            // 
            this.grdCustomRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCustomRules.Location = new System.Drawing.Point(2, 2);
            this.grdCustomRules.MainView = this.gvCustomRules;
            this.grdCustomRules.Name = "grdCustomRules";
            this.grdCustomRules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiDescription});
            this.grdCustomRules.Size = new System.Drawing.Size(588, 401);
            this.grdCustomRules.TabIndex = 19;
            this.grdCustomRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCustomRules});
            this.grdCustomRules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grdCustomRules_MouseDoubleClick);
            // 
            // gvCustomRules
            // 
            this.gvCustomRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRuleName,
            this.gridColumn4,
            this.gcDescription,
            this.gcCustQuery,
            this.gcCustRuleObj,
            this.gcOBJECT_SUB_TYPE});
            this.gvCustomRules.GridControl = this.grdCustomRules;
            this.gvCustomRules.Name = "gvCustomRules";
            this.gvCustomRules.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvCustomRules.OptionsView.ShowGroupPanel = false;
            // 
            // gcRuleName
            // 
            this.gcRuleName.Caption = "Rule Name";
            this.gcRuleName.FieldName = "CUSTOM_RULE_NAME";
            this.gcRuleName.Name = "gcRuleName";
            this.gcRuleName.OptionsColumn.AllowEdit = false;
            this.gcRuleName.OptionsColumn.ReadOnly = true;
            this.gcRuleName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcRuleName.Visible = true;
            this.gcRuleName.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Rule ID";
            this.gridColumn4.FieldName = "CUSTOM_RULE_ID";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDescription
            // 
            this.gcDescription.Caption = "Description";
            this.gcDescription.ColumnEdit = this.rpiDescription;
            this.gcDescription.FieldName = "CUSTOM_RULE_DESC";
            this.gcDescription.Name = "gcDescription";
            this.gcDescription.OptionsColumn.AllowMove = false;
            this.gcDescription.OptionsColumn.ReadOnly = true;
            this.gcDescription.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDescription.Visible = true;
            this.gcDescription.VisibleIndex = 1;
            // 
            // rpiDescription
            // 
            this.rpiDescription.AutoHeight = false;
            this.rpiDescription.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiDescription.Name = "rpiDescription";
            this.rpiDescription.ReadOnly = true;
            this.rpiDescription.ShowIcon = false;
            // 
            // gcCustQuery
            // 
            this.gcCustQuery.Caption = "Custom Query";
            this.gcCustQuery.FieldName = "CUSTOM_RULE_QUERY";
            this.gcCustQuery.Name = "gcCustQuery";
            this.gcCustQuery.OptionsColumn.AllowEdit = false;
            this.gcCustQuery.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCustRuleObj
            // 
            this.gcCustRuleObj.Caption = "CUST_RULE_OBJECT";
            this.gcCustRuleObj.FieldName = "CUSTOM_RULE_OBJECT_TYPE";
            this.gcCustRuleObj.Name = "gcCustRuleObj";
            this.gcCustRuleObj.OptionsColumn.AllowEdit = false;
            this.gcCustRuleObj.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOBJECT_SUB_TYPE
            // 
            this.gcOBJECT_SUB_TYPE.Caption = "CUST_RULE_OBJECT_SUB_TYPE";
            this.gcOBJECT_SUB_TYPE.FieldName = "CUSTOM_RULE_OBJECT_SUB_TYPE";
            this.gcOBJECT_SUB_TYPE.Name = "gcOBJECT_SUB_TYPE";
            this.gcOBJECT_SUB_TYPE.OptionsColumn.AllowEdit = false;
            this.gcOBJECT_SUB_TYPE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmSystemCriteria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 472);
            this.Controls.Add(this.tcCriteria);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSystemCriteria";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Select System / Custom Rule";
            this.Load += new System.EventHandler(this.frmSystemCriteria_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSysCriteria)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSysFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkManage)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tcCriteria.ResumeLayout(false);
            this.tpSystemCriteria.ResumeLayout(false);
            this.tpCustomRule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDescription)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl grdSysCriteria;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSysFolders;
        private DevExpress.XtraGrid.Columns.GridColumn gcFolderName;
        private DevExpress.XtraGrid.Columns.GridColumn gcFolderID;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkManage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnClose;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private System.Windows.Forms.TabControl tcCriteria;
        private System.Windows.Forms.TabPage tpSystemCriteria;
        private System.Windows.Forms.TabPage tpCustomRule;
        private DevExpress.XtraGrid.GridControl grdCustomRules;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCustomRules;
        private DevExpress.XtraGrid.Columns.GridColumn gcRuleName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcCustQuery;
        private DevExpress.XtraGrid.Columns.GridColumn gcCustRuleObj;
        private DevExpress.XtraGrid.Columns.GridColumn gcOBJECT_SUB_TYPE;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiDescription;
    }
}
