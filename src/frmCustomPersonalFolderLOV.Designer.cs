namespace WelleRa
{
    partial class frmCustomPersonalFolderLOV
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomPersonalFolderLOV));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdCustomProperty = new DevExpress.XtraGrid.GridControl();
            this.gvdata = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcClass = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCharacter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCharID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClassID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.gcLovList = new DevExpress.XtraGrid.GridControl();
            this.gvLOVList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cLov_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpLovSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.cLOV_Value = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cLOV_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomProperty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvdata)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLovList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLOVList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpLovSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdCustomProperty);
            this.groupBox1.Controls.Add(this.chkSelectAll);
            this.groupBox1.Controls.Add(this.gcLovList);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(723, 462);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Custom Property LOV";
            // 
            // grdCustomProperty
            // 
            this.grdCustomProperty.Location = new System.Drawing.Point(6, 19);
            this.grdCustomProperty.MainView = this.gvdata;
            this.grdCustomProperty.Name = "grdCustomProperty";
            this.grdCustomProperty.Size = new System.Drawing.Size(291, 437);
            this.grdCustomProperty.TabIndex = 0;
            this.grdCustomProperty.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvdata});
            // 
            // gvdata
            // 
            this.gvdata.Appearance.FocusedCell.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvdata.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvdata.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.White;
            this.gvdata.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvdata.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcClass,
            this.gcCharacter,
            this.gcCharID,
            this.gcClassID});
            this.gvdata.GridControl = this.grdCustomProperty;
            this.gvdata.Name = "gvdata";
            this.gvdata.OptionsBehavior.Editable = false;
            this.gvdata.OptionsCustomization.AllowColumnMoving = false;
            this.gvdata.OptionsCustomization.AllowFilter = false;
            this.gvdata.OptionsFilter.AllowFilterEditor = false;
            this.gvdata.OptionsMenu.EnableColumnMenu = false;
            this.gvdata.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvdata.OptionsView.ShowGroupPanel = false;
            this.gvdata.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvdata_FocusedRowChanged);
            // 
            // gcClass
            // 
            this.gcClass.Caption = "Class";
            this.gcClass.FieldName = "CLASS_NAME";
            this.gcClass.Name = "gcClass";
            this.gcClass.OptionsColumn.AllowEdit = false;
            this.gcClass.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcClass.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcClass.OptionsColumn.ReadOnly = true;
            this.gcClass.Visible = true;
            this.gcClass.VisibleIndex = 0;
            this.gcClass.Width = 179;
            // 
            // gcCharacter
            // 
            this.gcCharacter.Caption = "Character";
            this.gcCharacter.FieldName = "CHAR_NAME";
            this.gcCharacter.Name = "gcCharacter";
            this.gcCharacter.OptionsColumn.AllowEdit = false;
            this.gcCharacter.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcCharacter.OptionsColumn.ReadOnly = true;
            this.gcCharacter.Visible = true;
            this.gcCharacter.VisibleIndex = 1;
            this.gcCharacter.Width = 202;
            // 
            // gcCharID
            // 
            this.gcCharID.Caption = "gcCharID";
            this.gcCharID.FieldName = "CHAR_ID";
            this.gcCharID.Name = "gcCharID";
            // 
            // gcClassID
            // 
            this.gcClassID.Caption = "ClassID";
            this.gcClassID.FieldName = "CLASS_ID";
            this.gcClassID.Name = "gcClassID";
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(322, 25);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.chkSelectAll.TabIndex = 2;
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // gcLovList
            // 
            this.gcLovList.Location = new System.Drawing.Point(295, 19);
            this.gcLovList.MainView = this.gvLOVList;
            this.gcLovList.Name = "gcLovList";
            this.gcLovList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpLovSelect});
            this.gcLovList.Size = new System.Drawing.Size(422, 437);
            this.gcLovList.TabIndex = 1;
            this.gcLovList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLOVList});
            // 
            // gvLOVList
            // 
            this.gvLOVList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cLov_ID,
            this.cSelected,
            this.cLOV_Value,
            this.cLOV_Desc});
            this.gvLOVList.GridControl = this.gcLovList;
            this.gvLOVList.Name = "gvLOVList";
            this.gvLOVList.OptionsCustomization.AllowColumnMoving = false;
            this.gvLOVList.OptionsMenu.EnableColumnMenu = false;
            this.gvLOVList.OptionsView.ShowAutoFilterRow = true;
            this.gvLOVList.OptionsView.ShowGroupPanel = false;
            // 
            // cLov_ID
            // 
            this.cLov_ID.Caption = "LOV_ID";
            this.cLov_ID.FieldName = "LOV_ID";
            this.cLov_ID.Name = "cLov_ID";
            this.cLov_ID.OptionsColumn.AllowEdit = false;
            // 
            // cSelected
            // 
            this.cSelected.ColumnEdit = this.rpLovSelect;
            this.cSelected.FieldName = "SELECTED";
            this.cSelected.Name = "cSelected";
            this.cSelected.OptionsColumn.ShowCaption = false;
            this.cSelected.Visible = true;
            this.cSelected.VisibleIndex = 0;
            this.cSelected.Width = 30;
            // 
            // rpLovSelect
            // 
            this.rpLovSelect.AutoHeight = false;
            this.rpLovSelect.Name = "rpLovSelect";
            this.rpLovSelect.ValueChecked = 1;
            this.rpLovSelect.ValueUnchecked = 0;
            this.rpLovSelect.CheckedChanged += new System.EventHandler(this.rpLovSelect_CheckedChanged);
            // 
            // cLOV_Value
            // 
            this.cLOV_Value.Caption = "Value";
            this.cLOV_Value.FieldName = "LOV_VALUE";
            this.cLOV_Value.Name = "cLOV_Value";
            this.cLOV_Value.OptionsColumn.AllowEdit = false;
            this.cLOV_Value.Visible = true;
            this.cLOV_Value.VisibleIndex = 1;
            this.cLOV_Value.Width = 153;
            // 
            // cLOV_Desc
            // 
            this.cLOV_Desc.Caption = "Description";
            this.cLOV_Desc.FieldName = "LOV_DESCRIPTION";
            this.cLOV_Desc.Name = "cLOV_Desc";
            this.cLOV_Desc.OptionsColumn.AllowEdit = false;
            this.cLOV_Desc.Visible = true;
            this.cLOV_Desc.VisibleIndex = 2;
            this.cLOV_Desc.Width = 218;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(575, 474);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(656, 474);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(494, 474);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // frmCustomPersonalFolderLOV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(743, 504);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomPersonalFolderLOV";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Custom Property LOV";
            this.Load += new System.EventHandler(this.frmCustomPersonalFolderLOV_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomProperty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvdata)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLovList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLOVList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpLovSelect)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.GridControl grdCustomProperty;
        private DevExpress.XtraGrid.Views.Grid.GridView gvdata;
        private DevExpress.XtraGrid.Columns.GridColumn gcClass;
        private DevExpress.XtraGrid.Columns.GridColumn gcCharacter;
        private DevExpress.XtraGrid.Columns.GridColumn gcCharID;
        private DevExpress.XtraGrid.Columns.GridColumn gcClassID;
        private DevExpress.XtraGrid.GridControl gcLovList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLOVList;
        private DevExpress.XtraGrid.Columns.GridColumn cLov_ID;
        private DevExpress.XtraGrid.Columns.GridColumn cSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpLovSelect;
        private DevExpress.XtraGrid.Columns.GridColumn cLOV_Value;
        private DevExpress.XtraGrid.Columns.GridColumn cLOV_Desc;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.CheckBox chkSelectAll;
    }
}
