using WMsg;
using System.Resources;

namespace WelleRa
{
    partial class frmInheritRule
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInheritRule));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.grdDocProperties = new DevExpress.XtraGrid.GridControl();
            this.grdviewDoc = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDocPropType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPropertyValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcKeyValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiNumeric = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.rpiDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rpiCmbYesNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpicboPublish = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiIncomingOutgoin = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdviewDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIncomingOutgoin)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdDocProperties
            // 
            resources.ApplyResources(this.grdDocProperties, "grdDocProperties");
            this.grdDocProperties.MainView = this.grdviewDoc;
            this.grdDocProperties.Name = "grdDocProperties";
            this.grdDocProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiButton,
            this.rpiCombo,
            this.rpiNumeric,
            this.rpiCheck,
            this.rpiDate,
            this.rpiText,
            this.rpiCmbYesNo,
            this.rpicboPublish,
            this.rpiIncomingOutgoin});
            this.grdDocProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdviewDoc});
            // 
            // grdviewDoc
            // 
            this.grdviewDoc.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDocPropType,
            this.gcPropertyName,
            this.gcPropertyValue,
            this.gcDocFieldName,
            this.gcKeyValue});
            this.grdviewDoc.GridControl = this.grdDocProperties;
            this.grdviewDoc.GroupCount = 1;
            resources.ApplyResources(this.grdviewDoc, "grdviewDoc");
            this.grdviewDoc.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("grdviewDoc.GroupSummary"))), resources.GetString("grdviewDoc.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("grdviewDoc.GroupSummary2"))), resources.GetString("grdviewDoc.GroupSummary3"))});
            this.grdviewDoc.Name = "grdviewDoc";
            this.grdviewDoc.OptionsDetail.EnableDetailToolTip = true;
            this.grdviewDoc.OptionsMenu.EnableColumnMenu = false;
            this.grdviewDoc.OptionsMenu.EnableFooterMenu = false;
            this.grdviewDoc.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdviewDoc.OptionsView.ShowColumnHeaders = false;
            this.grdviewDoc.OptionsView.ShowGroupPanel = false;
            this.grdviewDoc.OptionsView.ShowIndicator = false;
            this.grdviewDoc.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcDocPropType, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.grdviewDoc.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewDoc_FocusedRowChanged);
            // 
            // gcDocPropType
            // 
            resources.ApplyResources(this.gcDocPropType, "gcDocPropType");
            this.gcDocPropType.FieldName = "GROUP_DESCRIPTION";
            this.gcDocPropType.Name = "gcDocPropType";
            this.gcDocPropType.OptionsColumn.AllowEdit = false;
            this.gcDocPropType.OptionsColumn.AllowMove = false;
            this.gcDocPropType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPropertyName
            // 
            resources.ApplyResources(this.gcPropertyName, "gcPropertyName");
            this.gcPropertyName.FieldName = "FIELD_DESCRIPTION";
            this.gcPropertyName.Name = "gcPropertyName";
            this.gcPropertyName.OptionsColumn.AllowEdit = false;
            this.gcPropertyName.OptionsColumn.AllowMove = false;
            this.gcPropertyName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcPropertyName.OptionsColumn.TabStop = false;
            this.gcPropertyName.OptionsFilter.AllowAutoFilter = false;
            this.gcPropertyName.OptionsFilter.AllowFilter = false;
            this.gcPropertyName.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
            // 
            // gcPropertyValue
            // 
            this.gcPropertyValue.AppearanceCell.Options.UseTextOptions = true;
            this.gcPropertyValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gcPropertyValue, "gcPropertyValue");
            this.gcPropertyValue.FieldName = "DEFAULT_VALUE";
            this.gcPropertyValue.Name = "gcPropertyValue";
            this.gcPropertyValue.OptionsColumn.AllowMove = false;
            this.gcPropertyValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcPropertyValue.OptionsFilter.AllowAutoFilter = false;
            this.gcPropertyValue.OptionsFilter.AllowFilter = false;
            // 
            // gcDocFieldName
            // 
            resources.ApplyResources(this.gcDocFieldName, "gcDocFieldName");
            this.gcDocFieldName.FieldName = "FIELD_NAME";
            this.gcDocFieldName.Name = "gcDocFieldName";
            this.gcDocFieldName.OptionsColumn.AllowEdit = false;
            this.gcDocFieldName.OptionsColumn.AllowMove = false;
            this.gcDocFieldName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcKeyValue
            // 
            resources.ApplyResources(this.gcKeyValue, "gcKeyValue");
            this.gcKeyValue.FieldName = "KEY_FIELD";
            this.gcKeyValue.Name = "gcKeyValue";
            this.gcKeyValue.OptionsColumn.AllowMove = false;
            // 
            // rpiButton
            // 
            resources.ApplyResources(this.rpiButton, "rpiButton");
            this.rpiButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons"))), resources.GetString("rpiButton.Buttons1"), ((int)(resources.GetObject("rpiButton.Buttons2"))), ((bool)(resources.GetObject("rpiButton.Buttons3"))), ((bool)(resources.GetObject("rpiButton.Buttons4"))), ((bool)(resources.GetObject("rpiButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("rpiButton.Buttons8"), resources.GetObject("rpiButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons10"))), ((bool)(resources.GetObject("rpiButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons12"))), resources.GetString("rpiButton.Buttons13"), ((int)(resources.GetObject("rpiButton.Buttons14"))), ((bool)(resources.GetObject("rpiButton.Buttons15"))), ((bool)(resources.GetObject("rpiButton.Buttons16"))), ((bool)(resources.GetObject("rpiButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("rpiButton.Buttons20"), resources.GetObject("rpiButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons22"))), ((bool)(resources.GetObject("rpiButton.Buttons23"))))});
            this.rpiButton.Name = "rpiButton";
            this.rpiButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButton_ButtonClick);
            this.rpiButton.EditValueChanged += new System.EventHandler(this.rpiButton_EditValueChanged);
            // 
            // rpiCombo
            // 
            resources.ApplyResources(this.rpiCombo, "rpiCombo");
            this.rpiCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons"))))});
            this.rpiCombo.DropDownRows = 50;
            this.rpiCombo.Name = "rpiCombo";
            this.rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiCombo.SelectedValueChanged += new System.EventHandler(this.rpiCombo_SelectedValueChanged);
            this.rpiCombo.Leave += new System.EventHandler(this.rpiCombo_Leave);
            // 
            // rpiNumeric
            // 
            resources.ApplyResources(this.rpiNumeric, "rpiNumeric");
            this.rpiNumeric.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiNumeric.IsFloatValue = false;
            this.rpiNumeric.Mask.EditMask = resources.GetString("rpiNumeric.Mask.EditMask");
            this.rpiNumeric.Name = "rpiNumeric";
            // 
            // rpiCheck
            // 
            this.rpiCheck.Name = "rpiCheck";
            // 
            // rpiDate
            // 
            resources.ApplyResources(this.rpiDate, "rpiDate");
            this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
            this.rpiDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.rpiDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.rpiDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.Mask.EditMask = resources.GetString("rpiDate.Mask.EditMask");
            this.rpiDate.Name = "rpiDate";
            this.rpiDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDate.EditValueChanged += new System.EventHandler(this.rpiDate_EditValueChanged);
            // 
            // rpiText
            // 
            resources.ApplyResources(this.rpiText, "rpiText");
            this.rpiText.Name = "rpiText";
            this.rpiText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rpiText_KeyPress);
            // 
            // rpiCmbYesNo
            // 
            resources.ApplyResources(this.rpiCmbYesNo, "rpiCmbYesNo");
            this.rpiCmbYesNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmbYesNo.Buttons"))))});
            this.rpiCmbYesNo.Items.AddRange(new object[] {
            resources.GetString("rpiCmbYesNo.Items"),
            resources.GetString("rpiCmbYesNo.Items1")});
            this.rpiCmbYesNo.Name = "rpiCmbYesNo";
            this.rpiCmbYesNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiCmbYesNo.SelectedValueChanged += new System.EventHandler(this.rpiCmbYesNo_SelectedValueChanged);
            // 
            // rpicboPublish
            // 
            resources.ApplyResources(this.rpicboPublish, "rpicboPublish");
            this.rpicboPublish.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboPublish.Buttons"))))});
            this.rpicboPublish.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items"), resources.GetObject("rpicboPublish.Items1"), ((int)(resources.GetObject("rpicboPublish.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items3"), resources.GetObject("rpicboPublish.Items4"), ((int)(resources.GetObject("rpicboPublish.Items5"))))});
            this.rpicboPublish.Name = "rpicboPublish";
            // 
            // rpiIncomingOutgoin
            // 
            resources.ApplyResources(this.rpiIncomingOutgoin, "rpiIncomingOutgoin");
            this.rpiIncomingOutgoin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIncomingOutgoin.Buttons"))))});
            this.rpiIncomingOutgoin.Items.AddRange(new object[] {
            resources.GetString("rpiIncomingOutgoin.Items"),
            resources.GetString("rpiIncomingOutgoin.Items1")});
            this.rpiIncomingOutgoin.Name = "rpiIncomingOutgoin";
            this.rpiIncomingOutgoin.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiIncomingOutgoin.SelectedValueChanged += new System.EventHandler(this.rpiIncomingOutgoin_SelectedValueChanged);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Controls.Add(this.btnApply);
            this.pnlButtons.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.grdDocProperties, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlButtons, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // frmInheritRule
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmInheritRule";
            this.Load += new System.EventHandler(this.frmInheritRule_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDocProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdviewDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIncomingOutgoin)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl grdDocProperties;
        private DevExpress.XtraGrid.Views.Grid.GridView grdviewDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocPropType;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyName;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocFieldName;
        private DevExpress.XtraGrid.Columns.GridColumn gcKeyValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumeric;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmbYesNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicboPublish;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiIncomingOutgoin;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
