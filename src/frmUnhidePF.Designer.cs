namespace WelleRa
{
    partial class frmUnhidePF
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnhidePF));
            this.grdFolders = new DevExpress.XtraGrid.GridControl();
            this.gvFolders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcChk = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcFolderName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFolderID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // grdFolders
            // 
            resources.ApplyResources(this.grdFolders, "grdFolders");
            this.grdFolders.MainView = this.gvFolders;
            this.grdFolders.Name = "grdFolders";
            this.grdFolders.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkEdit});
            this.grdFolders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFolders});
            // 
            // gvFolders
            // 
            this.gvFolders.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcChk,
            this.gcFolderName,
            this.gcFolderID});
            this.gvFolders.GridControl = this.grdFolders;
            this.gvFolders.Name = "gvFolders";
            this.gvFolders.OptionsBehavior.FocusLeaveOnTab = true;
            this.gvFolders.OptionsCustomization.AllowColumnMoving = false;
            this.gvFolders.OptionsCustomization.AllowGroup = false;
            this.gvFolders.OptionsMenu.EnableColumnMenu = false;
            this.gvFolders.OptionsView.ShowAutoFilterRow = true;
            this.gvFolders.OptionsView.ShowGroupPanel = false;
            // 
            // gcChk
            // 
            resources.ApplyResources(this.gcChk, "gcChk");
            this.gcChk.ColumnEdit = this.rpiChkEdit;
            this.gcChk.FieldName = "IS_CHKD";
            this.gcChk.Name = "gcChk";
            this.gcChk.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // rpiChkEdit
            // 
            resources.ApplyResources(this.rpiChkEdit, "rpiChkEdit");
            this.rpiChkEdit.Name = "rpiChkEdit";
            this.rpiChkEdit.ValueChecked = 1;
            this.rpiChkEdit.ValueUnchecked = 0;
            // 
            // gcFolderName
            // 
            resources.ApplyResources(this.gcFolderName, "gcFolderName");
            this.gcFolderName.FieldName = "FOLDER_NAME";
            this.gcFolderName.Name = "gcFolderName";
            this.gcFolderName.OptionsColumn.AllowEdit = false;
            // 
            // gcFolderID
            // 
            resources.ApplyResources(this.gcFolderID, "gcFolderID");
            this.gcFolderID.FieldName = "FOLDER_ID";
            this.gcFolderID.Name = "gcFolderID";
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // frmUnhidePF
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grdFolders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUnhidePF";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmUnhidePF_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl grdFolders;
        private DevExpress.XtraGrid.Views.Grid.GridView gvFolders;
        private DevExpress.XtraGrid.Columns.GridColumn gcChk;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcFolderName;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button btnOK;
        private DevExpress.XtraGrid.Columns.GridColumn gcFolderID;
        private System.Windows.Forms.CheckBox chkSelectAll;
    }
}
