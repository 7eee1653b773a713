namespace WelleRa
{
    partial class frmPersonalFolderArchive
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPersonalFolderArchive));
            this.wizControl = new DevExpress.XtraWizard.WizardControl();
            this.WPWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.WPDocuments = new DevExpress.XtraWizard.WizardPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkReference = new System.Windows.Forms.CheckBox();
            this.chkClientCom = new System.Windows.Forms.CheckBox();
            this.chkRelatedFile = new System.Windows.Forms.CheckBox();
            this.chkSqdChkCom = new System.Windows.Forms.CheckBox();
            this.chkMarkUp = new System.Windows.Forms.CheckBox();
            this.chkComment = new System.Windows.Forms.CheckBox();
            this.chkSpector = new System.Windows.Forms.CheckBox();
            this.chkAttachments = new System.Windows.Forms.CheckBox();
            this.chkOldRevDoc = new System.Windows.Forms.CheckBox();
            this.chkLatRevDoc = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.WPCompletion = new DevExpress.XtraWizard.CompletionWizardPage();
            this.chkOpenFold = new System.Windows.Forms.CheckBox();
            this.WPExcelColumSel = new DevExpress.XtraWizard.WizardPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDeSelectMultiple = new System.Windows.Forms.Button();
            this.btnSelectMultiple = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grdUnselColumns = new DevExpress.XtraGrid.GridControl();
            this.grvUnselectedColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grdSelColumns = new DevExpress.XtraGrid.GridControl();
            this.grvSelectedColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.WPFolderSel = new DevExpress.XtraWizard.WizardPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBrowseFolderLocation = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.WPProcess = new DevExpress.XtraWizard.WizardPage();
            this.lblcnting = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblPercentage = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbArchive = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.chkGenExcelfile = new System.Windows.Forms.CheckBox();
            this.chkCreateFoldStruct = new System.Windows.Forms.CheckBox();
            this.chkDatabseInfo = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.wizControl)).BeginInit();
            this.wizControl.SuspendLayout();
            this.WPDocuments.SuspendLayout();
            this.panel1.SuspendLayout();
            this.WPCompletion.SuspendLayout();
            this.WPExcelColumSel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUnselColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUnselectedColumn)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSelectedColumn)).BeginInit();
            this.WPFolderSel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.WPProcess.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizControl
            // 
            this.wizControl.Controls.Add(this.WPWelcome);
            this.wizControl.Controls.Add(this.WPDocuments);
            this.wizControl.Controls.Add(this.WPCompletion);
            this.wizControl.Controls.Add(this.WPExcelColumSel);
            this.wizControl.Controls.Add(this.WPFolderSel);
            this.wizControl.Controls.Add(this.WPProcess);
            this.wizControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizControl.Location = new System.Drawing.Point(0, 0);
            this.wizControl.Name = "wizControl";
            this.wizControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.WPWelcome,
            this.WPDocuments,
            this.WPExcelColumSel,
            this.WPFolderSel,
            this.WPProcess,
            this.WPCompletion});
            this.wizControl.Size = new System.Drawing.Size(657, 500);
            this.wizControl.Text = "";
            this.wizControl.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizControl_SelectedPageChanged);
            this.wizControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizControl_SelectedPageChanging);
            this.wizControl.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizControl_CancelClick);
            this.wizControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizControl_FinishClick);
            this.wizControl.Click += new System.EventHandler(this.wizardControl1_Click);
            // 
            // WPWelcome
            // 
            this.WPWelcome.IntroductionText = resources.GetString("WPWelcome.IntroductionText");
            this.WPWelcome.Name = "WPWelcome";
            this.WPWelcome.Size = new System.Drawing.Size(440, 367);
            this.WPWelcome.Text = "Welcome to the Wrench Export wizard";
            // 
            // WPDocuments
            // 
            this.WPDocuments.Controls.Add(this.panel1);
            this.WPDocuments.DescriptionText = "Select the document which you want to export.";
            this.WPDocuments.Name = "WPDocuments";
            this.WPDocuments.Size = new System.Drawing.Size(625, 355);
            this.WPDocuments.Text = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkReference);
            this.panel1.Controls.Add(this.chkClientCom);
            this.panel1.Controls.Add(this.chkRelatedFile);
            this.panel1.Controls.Add(this.chkSqdChkCom);
            this.panel1.Controls.Add(this.chkMarkUp);
            this.panel1.Controls.Add(this.chkComment);
            this.panel1.Controls.Add(this.chkSpector);
            this.panel1.Controls.Add(this.chkAttachments);
            this.panel1.Controls.Add(this.chkOldRevDoc);
            this.panel1.Controls.Add(this.chkLatRevDoc);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(625, 355);
            this.panel1.TabIndex = 0;
            // 
            // chkReference
            // 
            this.chkReference.AutoSize = true;
            this.chkReference.Checked = true;
            this.chkReference.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReference.Location = new System.Drawing.Point(65, 164);
            this.chkReference.Name = "chkReference";
            this.chkReference.Size = new System.Drawing.Size(134, 17);
            this.chkReference.TabIndex = 18;
            this.chkReference.Text = "Referenced Document";
            this.chkReference.UseVisualStyleBackColor = true;
            this.chkReference.CheckedChanged += new System.EventHandler(this.chkReference_CheckedChanged);
            // 
            // chkClientCom
            // 
            this.chkClientCom.AutoSize = true;
            this.chkClientCom.Checked = true;
            this.chkClientCom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkClientCom.Location = new System.Drawing.Point(65, 209);
            this.chkClientCom.Name = "chkClientCom";
            this.chkClientCom.Size = new System.Drawing.Size(104, 17);
            this.chkClientCom.TabIndex = 18;
            this.chkClientCom.Text = "Client Comments";
            this.chkClientCom.UseVisualStyleBackColor = true;
            this.chkClientCom.CheckedChanged += new System.EventHandler(this.chkClientCom_CheckedChanged);
            // 
            // chkRelatedFile
            // 
            this.chkRelatedFile.AutoSize = true;
            this.chkRelatedFile.Checked = true;
            this.chkRelatedFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRelatedFile.Location = new System.Drawing.Point(65, 141);
            this.chkRelatedFile.Name = "chkRelatedFile";
            this.chkRelatedFile.Size = new System.Drawing.Size(87, 17);
            this.chkRelatedFile.TabIndex = 17;
            this.chkRelatedFile.Text = "Related Files";
            this.chkRelatedFile.UseVisualStyleBackColor = true;
            this.chkRelatedFile.CheckedChanged += new System.EventHandler(this.chkRelatedFile_CheckedChanged);
            // 
            // chkSqdChkCom
            // 
            this.chkSqdChkCom.AutoSize = true;
            this.chkSqdChkCom.Checked = true;
            this.chkSqdChkCom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSqdChkCom.Location = new System.Drawing.Point(65, 255);
            this.chkSqdChkCom.Name = "chkSqdChkCom";
            this.chkSqdChkCom.Size = new System.Drawing.Size(143, 17);
            this.chkSqdChkCom.TabIndex = 16;
            this.chkSqdChkCom.Text = "SquadCheck Comments ";
            this.chkSqdChkCom.UseVisualStyleBackColor = true;
            this.chkSqdChkCom.CheckedChanged += new System.EventHandler(this.chkSqdChkCom_CheckedChanged);
            // 
            // chkMarkUp
            // 
            this.chkMarkUp.AutoSize = true;
            this.chkMarkUp.Checked = true;
            this.chkMarkUp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMarkUp.Location = new System.Drawing.Point(65, 232);
            this.chkMarkUp.Name = "chkMarkUp";
            this.chkMarkUp.Size = new System.Drawing.Size(67, 17);
            this.chkMarkUp.TabIndex = 15;
            this.chkMarkUp.Text = "Markups";
            this.chkMarkUp.UseVisualStyleBackColor = true;
            this.chkMarkUp.CheckedChanged += new System.EventHandler(this.chkMarkUp_CheckedChanged);
            // 
            // chkComment
            // 
            this.chkComment.AutoSize = true;
            this.chkComment.Checked = true;
            this.chkComment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkComment.Location = new System.Drawing.Point(65, 186);
            this.chkComment.Name = "chkComment";
            this.chkComment.Size = new System.Drawing.Size(94, 17);
            this.chkComment.TabIndex = 14;
            this.chkComment.Text = "Comment Files";
            this.chkComment.UseVisualStyleBackColor = true;
            this.chkComment.CheckedChanged += new System.EventHandler(this.chkComment_CheckedChanged);
            // 
            // chkSpector
            // 
            this.chkSpector.AutoSize = true;
            this.chkSpector.Checked = true;
            this.chkSpector.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSpector.Location = new System.Drawing.Point(65, 118);
            this.chkSpector.Name = "chkSpector";
            this.chkSpector.Size = new System.Drawing.Size(87, 17);
            this.chkSpector.TabIndex = 13;
            this.chkSpector.Text = "Specter Files";
            this.chkSpector.UseVisualStyleBackColor = true;
            this.chkSpector.CheckedChanged += new System.EventHandler(this.chkSpector_CheckedChanged);
            // 
            // chkAttachments
            // 
            this.chkAttachments.AutoSize = true;
            this.chkAttachments.Checked = true;
            this.chkAttachments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAttachments.Location = new System.Drawing.Point(36, 95);
            this.chkAttachments.Name = "chkAttachments";
            this.chkAttachments.Size = new System.Drawing.Size(85, 17);
            this.chkAttachments.TabIndex = 12;
            this.chkAttachments.Text = "Attachments";
            this.chkAttachments.UseVisualStyleBackColor = true;
            this.chkAttachments.CheckedChanged += new System.EventHandler(this.chkAttachments_CheckedChanged);
            // 
            // chkOldRevDoc
            // 
            this.chkOldRevDoc.AutoSize = true;
            this.chkOldRevDoc.Location = new System.Drawing.Point(36, 72);
            this.chkOldRevDoc.Name = "chkOldRevDoc";
            this.chkOldRevDoc.Size = new System.Drawing.Size(143, 17);
            this.chkOldRevDoc.TabIndex = 11;
            this.chkOldRevDoc.Text = "Old Revision Documents";
            this.chkOldRevDoc.UseVisualStyleBackColor = true;
            // 
            // chkLatRevDoc
            // 
            this.chkLatRevDoc.AutoSize = true;
            this.chkLatRevDoc.Checked = true;
            this.chkLatRevDoc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLatRevDoc.Location = new System.Drawing.Point(36, 49);
            this.chkLatRevDoc.Name = "chkLatRevDoc";
            this.chkLatRevDoc.Size = new System.Drawing.Size(156, 17);
            this.chkLatRevDoc.TabIndex = 10;
            this.chkLatRevDoc.Text = "Latest Revision Documents";
            this.chkLatRevDoc.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(33, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Documents :";
            // 
            // WPCompletion
            // 
            this.WPCompletion.Controls.Add(this.chkOpenFold);
            this.WPCompletion.FinishText = "You have successfully completed the export operation.";
            this.WPCompletion.Name = "WPCompletion";
            this.WPCompletion.Size = new System.Drawing.Size(440, 367);
            this.WPCompletion.Text = "Congratulations!";
            // 
            // chkOpenFold
            // 
            this.chkOpenFold.AutoSize = true;
            this.chkOpenFold.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.chkOpenFold.Checked = true;
            this.chkOpenFold.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOpenFold.Location = new System.Drawing.Point(76, 164);
            this.chkOpenFold.Name = "chkOpenFold";
            this.chkOpenFold.Size = new System.Drawing.Size(143, 17);
            this.chkOpenFold.TabIndex = 1;
            this.chkOpenFold.Text = "Open the exported folder";
            this.chkOpenFold.UseVisualStyleBackColor = false;
            // 
            // WPExcelColumSel
            // 
            this.WPExcelColumSel.Controls.Add(this.groupBox2);
            this.WPExcelColumSel.DescriptionText = "Select the column that you want to export.";
            this.WPExcelColumSel.Name = "WPExcelColumSel";
            this.WPExcelColumSel.Size = new System.Drawing.Size(625, 355);
            this.WPExcelColumSel.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnDown);
            this.groupBox2.Controls.Add(this.btnUp);
            this.groupBox2.Controls.Add(this.btnDeSelectMultiple);
            this.groupBox2.Controls.Add(this.btnSelectMultiple);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(625, 355);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            // 
            // btnDown
            // 
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDown.Location = new System.Drawing.Point(593, 179);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 23);
            this.btnDown.TabIndex = 13;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUp.Location = new System.Drawing.Point(593, 154);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 23);
            this.btnUp.TabIndex = 12;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDeSelectMultiple
            // 
            this.btnDeSelectMultiple.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeSelectMultiple.Location = new System.Drawing.Point(272, 179);
            this.btnDeSelectMultiple.Name = "btnDeSelectMultiple";
            this.btnDeSelectMultiple.Size = new System.Drawing.Size(38, 23);
            this.btnDeSelectMultiple.TabIndex = 9;
            this.btnDeSelectMultiple.Text = "<<";
            this.btnDeSelectMultiple.UseVisualStyleBackColor = true;
            this.btnDeSelectMultiple.Click += new System.EventHandler(this.btnDeSelectMultiple_Click);
            // 
            // btnSelectMultiple
            // 
            this.btnSelectMultiple.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectMultiple.Location = new System.Drawing.Point(272, 155);
            this.btnSelectMultiple.Name = "btnSelectMultiple";
            this.btnSelectMultiple.Size = new System.Drawing.Size(38, 23);
            this.btnSelectMultiple.TabIndex = 8;
            this.btnSelectMultiple.Text = ">>";
            this.btnSelectMultiple.UseVisualStyleBackColor = true;
            this.btnSelectMultiple.Click += new System.EventHandler(this.btnSelectMultiple_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.grdUnselColumns);
            this.panel3.Location = new System.Drawing.Point(6, 19);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(245, 313);
            this.panel3.TabIndex = 1;
            // 
            // grdUnselColumns
            // 
            this.grdUnselColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdUnselColumns.Location = new System.Drawing.Point(0, 0);
            this.grdUnselColumns.MainView = this.grvUnselectedColumn;
            this.grdUnselColumns.Name = "grdUnselColumns";
            this.grdUnselColumns.Size = new System.Drawing.Size(245, 313);
            this.grdUnselColumns.TabIndex = 0;
            this.grdUnselColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvUnselectedColumn});
            // 
            // grvUnselectedColumn
            // 
            this.grvUnselectedColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn6});
            this.grvUnselectedColumn.GridControl = this.grdUnselColumns;
            this.grvUnselectedColumn.Name = "grvUnselectedColumn";
            this.grvUnselectedColumn.OptionsMenu.EnableColumnMenu = false;
            this.grvUnselectedColumn.OptionsMenu.EnableFooterMenu = false;
            this.grvUnselectedColumn.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvUnselectedColumn.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvUnselectedColumn.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvUnselectedColumn.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.grvUnselectedColumn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvUnselectedColumn.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grvUnselectedColumn.OptionsSelection.MultiSelect = true;
            this.grvUnselectedColumn.OptionsView.ShowAutoFilterRow = true;
            this.grvUnselectedColumn.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Document Column Names";
            this.gridColumn1.FieldName = "FIELD_DESC";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 218;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "FIELD_NAME";
            this.gridColumn6.FieldName = "FIELD_NAME";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grdSelColumns);
            this.panel4.Location = new System.Drawing.Point(339, 19);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(245, 313);
            this.panel4.TabIndex = 2;
            // 
            // grdSelColumns
            // 
            this.grdSelColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSelColumns.Location = new System.Drawing.Point(0, 0);
            this.grdSelColumns.MainView = this.grvSelectedColumn;
            this.grdSelColumns.Name = "grdSelColumns";
            this.grdSelColumns.Size = new System.Drawing.Size(245, 313);
            this.grdSelColumns.TabIndex = 1;
            this.grdSelColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvSelectedColumn});
            // 
            // grvSelectedColumn
            // 
            this.grvSelectedColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3,
            this.gcSerialNumber});
            this.grvSelectedColumn.GridControl = this.grdSelColumns;
            this.grvSelectedColumn.Name = "grvSelectedColumn";
            this.grvSelectedColumn.OptionsMenu.EnableColumnMenu = false;
            this.grvSelectedColumn.OptionsMenu.EnableFooterMenu = false;
            this.grvSelectedColumn.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvSelectedColumn.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvSelectedColumn.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvSelectedColumn.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.grvSelectedColumn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvSelectedColumn.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grvSelectedColumn.OptionsSelection.MultiSelect = true;
            this.grvSelectedColumn.OptionsView.ShowAutoFilterRow = true;
            this.grvSelectedColumn.OptionsView.ShowGroupPanel = false;
            this.grvSelectedColumn.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSerialNumber, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Selected Column Names";
            this.gridColumn2.FieldName = "FIELD_DESC";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 0;
            this.gridColumn2.Width = 221;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "FIELD_NAME";
            this.gridColumn3.FieldName = "FIELD_NAME";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSerialNumber
            // 
            this.gcSerialNumber.FieldName = "SORT_NO";
            this.gcSerialNumber.Name = "gcSerialNumber";
            this.gcSerialNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // WPFolderSel
            // 
            this.WPFolderSel.Controls.Add(this.groupBox1);
            this.WPFolderSel.DescriptionText = "";
            this.WPFolderSel.Name = "WPFolderSel";
            this.WPFolderSel.Size = new System.Drawing.Size(625, 355);
            this.WPFolderSel.Text = "Choose Destination Location";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnBrowseFolderLocation);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Location = new System.Drawing.Point(10, 74);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(564, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Destination Folder";
            // 
            // btnBrowseFolderLocation
            // 
            this.btnBrowseFolderLocation.Location = new System.Drawing.Point(483, 43);
            this.btnBrowseFolderLocation.Name = "btnBrowseFolderLocation";
            this.btnBrowseFolderLocation.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseFolderLocation.TabIndex = 1;
            this.btnBrowseFolderLocation.Text = "Browse";
            this.btnBrowseFolderLocation.UseVisualStyleBackColor = true;
            this.btnBrowseFolderLocation.Click += new System.EventHandler(this.btnBrowseFolderLocation_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(7, 43);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(470, 20);
            this.txtFilePath.TabIndex = 0;
            // 
            // WPProcess
            // 
            this.WPProcess.Controls.Add(this.lblcnting);
            this.WPProcess.Controls.Add(this.label2);
            this.WPProcess.Controls.Add(this.label9);
            this.WPProcess.Controls.Add(this.lblPercentage);
            this.WPProcess.Controls.Add(this.panel2);
            this.WPProcess.Controls.Add(this.label5);
            this.WPProcess.Controls.Add(this.chkGenExcelfile);
            this.WPProcess.Controls.Add(this.chkCreateFoldStruct);
            this.WPProcess.Controls.Add(this.chkDatabseInfo);
            this.WPProcess.DescriptionText = "";
            this.WPProcess.Name = "WPProcess";
            this.WPProcess.Size = new System.Drawing.Size(625, 355);
            this.WPProcess.Text = "Please wait while Wrench Complete the export operation.";
            // 
            // lblcnting
            // 
            this.lblcnting.AutoSize = true;
            this.lblcnting.Location = new System.Drawing.Point(81, 241);
            this.lblcnting.Name = "lblcnting";
            this.lblcnting.Size = new System.Drawing.Size(0, 13);
            this.lblcnting.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 240);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Copying ";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(154, 164);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "completed";
            // 
            // lblPercentage
            // 
            this.lblPercentage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPercentage.Location = new System.Drawing.Point(108, 164);
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Size = new System.Drawing.Size(81, 13);
            this.lblPercentage.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pbArchive);
            this.panel2.Location = new System.Drawing.Point(13, 195);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(536, 38);
            this.panel2.TabIndex = 11;
            // 
            // pbArchive
            // 
            this.pbArchive.Location = new System.Drawing.Point(23, 3);
            this.pbArchive.Name = "pbArchive";
            this.pbArchive.Size = new System.Drawing.Size(458, 23);
            this.pbArchive.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(33, 164);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Exporting...";
            // 
            // chkGenExcelfile
            // 
            this.chkGenExcelfile.AutoSize = true;
            this.chkGenExcelfile.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.chkGenExcelfile.Enabled = false;
            this.chkGenExcelfile.Location = new System.Drawing.Point(36, 111);
            this.chkGenExcelfile.Name = "chkGenExcelfile";
            this.chkGenExcelfile.Size = new System.Drawing.Size(126, 17);
            this.chkGenExcelfile.TabIndex = 9;
            this.chkGenExcelfile.Text = "Generating Excel File";
            this.chkGenExcelfile.UseVisualStyleBackColor = false;
            // 
            // chkCreateFoldStruct
            // 
            this.chkCreateFoldStruct.AutoSize = true;
            this.chkCreateFoldStruct.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.chkCreateFoldStruct.Enabled = false;
            this.chkCreateFoldStruct.Location = new System.Drawing.Point(36, 88);
            this.chkCreateFoldStruct.Name = "chkCreateFoldStruct";
            this.chkCreateFoldStruct.Size = new System.Drawing.Size(253, 17);
            this.chkCreateFoldStruct.TabIndex = 7;
            this.chkCreateFoldStruct.Text = "Creating Folder Structure and Downloading Files";
            this.chkCreateFoldStruct.UseVisualStyleBackColor = false;
            // 
            // chkDatabseInfo
            // 
            this.chkDatabseInfo.AutoSize = true;
            this.chkDatabseInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.chkDatabseInfo.Enabled = false;
            this.chkDatabseInfo.Location = new System.Drawing.Point(36, 65);
            this.chkDatabseInfo.Name = "chkDatabseInfo";
            this.chkDatabseInfo.Size = new System.Drawing.Size(196, 17);
            this.chkDatabseInfo.TabIndex = 6;
            this.chkDatabseInfo.Text = "Collecting information from database";
            this.chkDatabseInfo.UseVisualStyleBackColor = false;
            // 
            // frmPersonalFolderArchive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(657, 500);
            this.Controls.Add(this.wizControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPersonalFolderArchive";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPersonalFolderArchive_FormClosing);
            this.Load += new System.EventHandler(this.frmPersonalFolderArchive_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wizControl)).EndInit();
            this.wizControl.ResumeLayout(false);
            this.WPDocuments.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.WPCompletion.ResumeLayout(false);
            this.WPCompletion.PerformLayout();
            this.WPExcelColumSel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUnselColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUnselectedColumn)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSelectedColumn)).EndInit();
            this.WPFolderSel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.WPProcess.ResumeLayout(false);
            this.WPProcess.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizControl;
        private DevExpress.XtraWizard.WelcomeWizardPage WPWelcome;
        private DevExpress.XtraWizard.WizardPage WPDocuments;
        private DevExpress.XtraWizard.CompletionWizardPage WPCompletion;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkClientCom;
        private System.Windows.Forms.CheckBox chkRelatedFile;
        private System.Windows.Forms.CheckBox chkSqdChkCom;
        private System.Windows.Forms.CheckBox chkMarkUp;
        private System.Windows.Forms.CheckBox chkComment;
        private System.Windows.Forms.CheckBox chkSpector;
        private System.Windows.Forms.CheckBox chkAttachments;
        private System.Windows.Forms.CheckBox chkOldRevDoc;
        private System.Windows.Forms.CheckBox chkLatRevDoc;
        private DevExpress.XtraWizard.WizardPage WPExcelColumSel;
        private DevExpress.XtraWizard.WizardPage WPFolderSel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnBrowseFolderLocation;
        private System.Windows.Forms.TextBox txtFilePath;
        private DevExpress.XtraWizard.WizardPage WPProcess;
        private System.Windows.Forms.CheckBox chkGenExcelfile;
        private System.Windows.Forms.CheckBox chkCreateFoldStruct;
        private System.Windows.Forms.CheckBox chkDatabseInfo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblPercentage;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ProgressBar pbArchive;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkOpenFold;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDeSelectMultiple;
        private System.Windows.Forms.Button btnSelectMultiple;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraGrid.GridControl grdUnselColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView grvUnselectedColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraGrid.GridControl grdSelColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView grvSelectedColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gcSerialNumber;
        private System.Windows.Forms.CheckBox chkReference;
        private System.Windows.Forms.Label lblcnting;
        private System.Windows.Forms.Label label2;
    }
}
