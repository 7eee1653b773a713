namespace WelleRa
{
    /// <summary>
    /// Represents a customized window form, that is used to browse and manage the objects 
    /// contained within an Explorer visually.
    /// </summary>
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        #region Private Methods

        /// <summary>
        /// Initializes the component part3.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWrenchExplorer));

            gvObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvObjects.OptionsSelection.MultiSelect = true;
            this.gvObjects.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.gvObjects.OptionsView.ColumnAutoWidth = false;            
            this.gvObjects.OptionsView.ShowAutoFilterRow = true;
            this.gvObjects.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvObjects.OptionsView.ShowIndicator = false;
            this.gvObjects.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvObjects.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.Default;
            this.gvObjects.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.gvObjects_DragObjectDrop);
            this.gvObjects.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.gvObjects_DragObjectStart);
            this.gvObjects.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvObjects_CustomDrawCell);
            this.gvObjects.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gvObjects_CustomDrawGroupRow);
            this.gvObjects.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvObjects_RowStyle);
            this.gvObjects.ShowCustomizationForm += new System.EventHandler(this.gvObjects_ShowCustomizationForm);
            this.gvObjects.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvObjects_SelectionChanged);
            this.gvObjects.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvObjects_FocusedRowChanged);
            this.gvObjects.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvObjects_MouseDown);
            this.gvObjects.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvObjects_MouseMove);
            this.gvObjects.Click += new System.EventHandler(this.gvObjects_Click);

            // Columns

            gridColumn1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.BackColor")));
            gridColumn1.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.BackColor2")));
            gridColumn1.AppearanceCell.Options.UseBackColor = true;

            gridColumn1.Name = "gridColumn1";

            resources.ApplyResources(this.RPI_attachments, "RPI_attachments");
            this.RPI_attachments.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_attachments.Items"), resources.GetObject("RPI_attachments.Items1"), ((int)(resources.GetObject("RPI_attachments.Items2")))),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_attachments.Items3"), resources.GetObject("RPI_attachments.Items4"), ((int)(resources.GetObject("RPI_attachments.Items5"))))
            });
            this.RPI_attachments.Name = "RPI_attachments";
            this.RPI_attachments.SmallImages = this.imlAttachmentIcon16;

            this.imlAttachmentIcon16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlAttachmentIcon16.ImageStream")));
            this.imlAttachmentIcon16.TransparentColor = System.Drawing.Color.Transparent;
            this.imlAttachmentIcon16.Images.SetKeyName(0, "attachment-16x16.png");
            this.imlAttachmentIcon16.Images.SetKeyName(1, "Actions-bookmark-add-icon.png");
            this.imlAttachmentIcon16.Images.SetKeyName(2, "Personal Folder Manual Added.png");

            resources.ApplyResources(this.ricboImgObjects, "ricboImgObjects");
            this.ricboImgObjects.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items"), resources.GetObject("ricboImgObjects.Items1"), ((int)(resources.GetObject("ricboImgObjects.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items3"), resources.GetObject("ricboImgObjects.Items4"), ((int)(resources.GetObject("ricboImgObjects.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items6"), resources.GetObject("ricboImgObjects.Items7"), ((int)(resources.GetObject("ricboImgObjects.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items9"), resources.GetObject("ricboImgObjects.Items10"), ((int)(resources.GetObject("ricboImgObjects.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items12"), resources.GetObject("ricboImgObjects.Items13"), ((int)(resources.GetObject("ricboImgObjects.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items15"), resources.GetObject("ricboImgObjects.Items16"), ((int)(resources.GetObject("ricboImgObjects.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items18"), resources.GetObject("ricboImgObjects.Items19"), ((int)(resources.GetObject("ricboImgObjects.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items21"), resources.GetObject("ricboImgObjects.Items22"), ((int)(resources.GetObject("ricboImgObjects.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items24"), resources.GetObject("ricboImgObjects.Items25"), ((int)(resources.GetObject("ricboImgObjects.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items27"), resources.GetObject("ricboImgObjects.Items28"), ((int)(resources.GetObject("ricboImgObjects.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items30"), resources.GetObject("ricboImgObjects.Items31"), ((int)(resources.GetObject("ricboImgObjects.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items33"), resources.GetObject("ricboImgObjects.Items34"), ((int)(resources.GetObject("ricboImgObjects.Items35")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items36"), resources.GetObject("ricboImgObjects.Items37"), ((int)(resources.GetObject("ricboImgObjects.Items38")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items39"), resources.GetObject("ricboImgObjects.Items40"), ((int)(resources.GetObject("ricboImgObjects.Items41")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items42"), resources.GetObject("ricboImgObjects.Items43"), ((int)(resources.GetObject("ricboImgObjects.Items44")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items45"), resources.GetObject("ricboImgObjects.Items46"), ((int)(resources.GetObject("ricboImgObjects.Items47")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items48"), resources.GetObject("ricboImgObjects.Items49"), ((int)(resources.GetObject("ricboImgObjects.Items50")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items51"), resources.GetObject("ricboImgObjects.Items52"), ((int)(resources.GetObject("ricboImgObjects.Items53")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items54"), resources.GetObject("ricboImgObjects.Items55"), ((int)(resources.GetObject("ricboImgObjects.Items56")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items57"), resources.GetObject("ricboImgObjects.Items58"), ((int)(resources.GetObject("ricboImgObjects.Items59")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items60"), resources.GetObject("ricboImgObjects.Items61"), ((int)(resources.GetObject("ricboImgObjects.Items62")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items63"), resources.GetObject("ricboImgObjects.Items64"), ((int)(resources.GetObject("ricboImgObjects.Items65")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items66"), resources.GetObject("ricboImgObjects.Items67"), ((int)(resources.GetObject("ricboImgObjects.Items68")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items69"), resources.GetObject("ricboImgObjects.Items70"), ((int)(resources.GetObject("ricboImgObjects.Items71")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items72"), resources.GetObject("ricboImgObjects.Items73"), ((int)(resources.GetObject("ricboImgObjects.Items74")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items75"), resources.GetObject("ricboImgObjects.Items76"), ((int)(resources.GetObject("ricboImgObjects.Items77")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items78"), resources.GetObject("ricboImgObjects.Items79"), ((int)(resources.GetObject("ricboImgObjects.Items80")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items81"), resources.GetObject("ricboImgObjects.Items82"), ((int)(resources.GetObject("ricboImgObjects.Items83")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items84"), resources.GetObject("ricboImgObjects.Items85"), ((int)(resources.GetObject("ricboImgObjects.Items86")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items87"), resources.GetObject("ricboImgObjects.Items88"), ((int)(resources.GetObject("ricboImgObjects.Items89")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items90"), resources.GetObject("ricboImgObjects.Items91"), ((int)(resources.GetObject("ricboImgObjects.Items92")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items93"), resources.GetObject("ricboImgObjects.Items94"), ((int)(resources.GetObject("ricboImgObjects.Items95")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricboImgObjects.Items96"), resources.GetObject("ricboImgObjects.Items97"), ((int)(resources.GetObject("ricboImgObjects.Items98"))))});
            this.ricboImgObjects.Name = "ricboImgObjects";
            this.ricboImgObjects.ReadOnly = true;
            this.ricboImgObjects.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ricboImgObjects.SmallImages = this.imgImages16;

            this.RPI_ThumpNail.Name = "RPI_ThumpNail";

            this.RPIView.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.RPIView, "RPIView");
            this.RPIView.Name = "RPIView";
            this.RPIView.SingleClick = true;
            this.RPIView.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.RPIView_OpenLink);
            this.RPIView.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIView_ButtonClick);
            this.RPIView.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIView_ButtonPressed);
            this.RPIView.Click += new System.EventHandler(this.RPIView_Click);
            this.RPIView.DoubleClick += new System.EventHandler(RPIView_DoubleClick);
            this.RPIView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RPIView_MouseDown);

            resources.ApplyResources(this.repTextEdit1ssss, "repTextEdit1ssss");
            this.repTextEdit1ssss.Name = "repTextEdit1ssss";

            resources.ApplyResources(this.RPIShowDetails, "RPIShowDetails");
            this.RPIShowDetails.Name = "RPIShowDetails";
            this.RPIShowDetails.SingleClick = true;
            this.RPIShowDetails.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.RPIShowDetails_OpenLink);
            this.RPIShowDetails.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIShowDetails_ButtonClick);
            this.RPIShowDetails.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RPIShowDetails_ButtonPressed);
            this.RPIShowDetails.Click += new System.EventHandler(this.RPIShowDetails_Click);
            this.RPIShowDetails.Enter += new System.EventHandler(this.RPIShowDetails_Enter);
            this.RPIShowDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIShowDetails_KeyDown);

            resources.ApplyResources(this.RPI_PF, "RPI_PF");
            this.RPI_PF.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_PF.Items"), resources.GetObject("RPI_PF.Items1"), ((int)(resources.GetObject("RPI_PF.Items2"))))});
            this.RPI_PF.Name = "RPI_PF";
            this.RPI_PF.SmallImages = this.imlAttachmentIcon16;

            resources.ApplyResources(this.RPIDate, "RPIDate");
            this.RPIDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIDate.Name = "RPIDate";

            resources.ApplyResources(this.rpiHasSpecter, "rpiHasSpecter");
            this.rpiHasSpecter.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiHasSpecter.Items"), resources.GetObject("rpiHasSpecter.Items1"), ((int)(resources.GetObject("rpiHasSpecter.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiHasSpecter.Items3"), resources.GetObject("rpiHasSpecter.Items4"), ((int)(resources.GetObject("rpiHasSpecter.Items5"))))});
            this.rpiHasSpecter.Name = "rpiHasSpecter";

            resources.ApplyResources(this.RPI_readUnread, "RPI_readUnread");
            this.RPI_readUnread.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_readUnread.Items"), resources.GetObject("RPI_readUnread.Items1"), ((int)(resources.GetObject("RPI_readUnread.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_readUnread.Items3"), resources.GetObject("RPI_readUnread.Items4"), ((int)(resources.GetObject("RPI_readUnread.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_readUnread.Items6"), resources.GetObject("RPI_readUnread.Items7"), ((int)(resources.GetObject("RPI_readUnread.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("RPI_readUnread.Items9"), resources.GetObject("RPI_readUnread.Items10"), ((int)(resources.GetObject("RPI_readUnread.Items11"))))});
            this.RPI_readUnread.Name = "RPI_readUnread";
            this.RPI_readUnread.SmallImages = this.imgReadUnread;

            this.imgReadUnread.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgReadUnread.ImageStream")));
            this.imgReadUnread.TransparentColor = System.Drawing.Color.Transparent;
            this.imgReadUnread.Images.SetKeyName(0, "Mail-icon.png");
            this.imgReadUnread.Images.SetKeyName(1, "Fasticon-Isimple-System-Mail.ico");
            this.imgReadUnread.Images.SetKeyName(2, "1384252797_27850.ico");

            resources.ApplyResources(this.rpiPriority, "rpiPriority");
            this.rpiPriority.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPriority.Items"), resources.GetObject("rpiPriority.Items1"), ((int)(resources.GetObject("rpiPriority.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPriority.Items3"), resources.GetObject("rpiPriority.Items4"), ((int)(resources.GetObject("rpiPriority.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPriority.Items6"), resources.GetObject("rpiPriority.Items7"), ((int)(resources.GetObject("rpiPriority.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPriority.Items9"), resources.GetObject("rpiPriority.Items10"), ((int)(resources.GetObject("rpiPriority.Items11"))))});
            this.rpiPriority.Name = "rpiPriority";

            resources.ApplyResources(this.rpiModulesImage, "rpiModulesImage");
            this.rpiModulesImage.DropDownRows = 50;
            this.rpiModulesImage.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items"), resources.GetObject("rpiModulesImage.Items1"), ((int)(resources.GetObject("rpiModulesImage.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items3"), resources.GetObject("rpiModulesImage.Items4"), ((int)(resources.GetObject("rpiModulesImage.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items6"), resources.GetObject("rpiModulesImage.Items7"), ((int)(resources.GetObject("rpiModulesImage.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items9"), resources.GetObject("rpiModulesImage.Items10"), ((int)(resources.GetObject("rpiModulesImage.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items12"), resources.GetObject("rpiModulesImage.Items13"), ((int)(resources.GetObject("rpiModulesImage.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items15"), resources.GetObject("rpiModulesImage.Items16"), ((int)(resources.GetObject("rpiModulesImage.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items18"), resources.GetObject("rpiModulesImage.Items19"), ((int)(resources.GetObject("rpiModulesImage.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items21"), resources.GetObject("rpiModulesImage.Items22"), ((int)(resources.GetObject("rpiModulesImage.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items24"), resources.GetObject("rpiModulesImage.Items25"), ((int)(resources.GetObject("rpiModulesImage.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items27"), resources.GetObject("rpiModulesImage.Items28"), ((int)(resources.GetObject("rpiModulesImage.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items30"), resources.GetObject("rpiModulesImage.Items31"), ((int)(resources.GetObject("rpiModulesImage.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items33"), resources.GetObject("rpiModulesImage.Items34"), ((int)(resources.GetObject("rpiModulesImage.Items35")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items36"), resources.GetObject("rpiModulesImage.Items37"), ((int)(resources.GetObject("rpiModulesImage.Items38")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items39"), resources.GetObject("rpiModulesImage.Items40"), ((int)(resources.GetObject("rpiModulesImage.Items41")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items42"), resources.GetObject("rpiModulesImage.Items43"), ((int)(resources.GetObject("rpiModulesImage.Items44")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items45"), resources.GetObject("rpiModulesImage.Items46"), ((int)(resources.GetObject("rpiModulesImage.Items47")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items48"), resources.GetObject("rpiModulesImage.Items49"), ((int)(resources.GetObject("rpiModulesImage.Items50")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items51"), resources.GetObject("rpiModulesImage.Items52"), ((int)(resources.GetObject("rpiModulesImage.Items53")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items54"), resources.GetObject("rpiModulesImage.Items55"), ((int)(resources.GetObject("rpiModulesImage.Items56")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items57"), resources.GetObject("rpiModulesImage.Items58"), ((int)(resources.GetObject("rpiModulesImage.Items59")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items60"), resources.GetObject("rpiModulesImage.Items61"), ((int)(resources.GetObject("rpiModulesImage.Items62")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items63"), resources.GetObject("rpiModulesImage.Items64"), ((int)(resources.GetObject("rpiModulesImage.Items65")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items66"), resources.GetObject("rpiModulesImage.Items67"), ((int)(resources.GetObject("rpiModulesImage.Items68")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items69"), resources.GetObject("rpiModulesImage.Items70"), ((int)(resources.GetObject("rpiModulesImage.Items71")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items72"), resources.GetObject("rpiModulesImage.Items73"), ((int)(resources.GetObject("rpiModulesImage.Items74")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiModulesImage.Items75"), resources.GetObject("rpiModulesImage.Items76"), ((int)(resources.GetObject("rpiModulesImage.Items77"))))});
            this.rpiModulesImage.Name = "rpiModulesImage";
            this.rpiModulesImage.ReadOnly = true;
            this.rpiModulesImage.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.rpiModulesImage.SmallImages = this.imgImages16;

            resources.ApplyResources(this.rpiDateNew, "rpiDateNew");
            this.rpiDateNew.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDateNew.Name = "rpiDateNew";

            #region gridView2 settings

            this.gridView2.Appearance.FilterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView2.Appearance.FilterPanel.BackColor")));
            this.gridView2.Appearance.FilterPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView2.Appearance.FilterPanel.BackColor2")));
            this.gridView2.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridView2.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView2.Appearance.HeaderPanel.Font")));
            this.gridView2.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.gridView2.GridControl = this.gcObjets;
            this.gridView2.Images = this.imgImages16;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsCustomization.AllowSort = false;
            this.gridView2.OptionsSelection.MultiSelect = true;
            this.gridView2.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.gridView2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.Name = "gridColumn2";

            #endregion

            resources.ApplyResources(this.lblShowContent, "lblShowContent");
            this.lblShowContent.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.lblShowContent.Name = "lblShowContent";
            this.lblShowContent.Click += new System.EventHandler(this.lblShowContent_Click);
            this.lblShowContent.MouseHover += new System.EventHandler(this.lblShowContent_MouseHover);
            this.lblShowContent.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblShowContent_MouseMove);
            this.lblShowContent.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblShowContent_MouseUp);
            
            resources.ApplyResources(this.lblCloseContent, "lblCloseContent");
            this.lblCloseContent.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.lblCloseContent.Name = "lblCloseContent";

            this.pnlBackToPivot.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            resources.ApplyResources(this.pnlBackToPivot, "pnlBackToPivot");
            this.pnlBackToPivot.Name = "pnlBackToPivot";

            this.pnlProgress.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pnlProgress.Controls.Add(this.pictureBox2);
            this.pnlProgress.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.pnlProgress, "pnlProgress");
            this.pnlProgress.Name = "pnlProgress";

            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;

            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;

            resources.ApplyResources(this.splitterControl1, "splitterControl1");
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.TabStop = false;           

            this.nbcOptions.ActiveGroup = this.nbgFolders;
            this.nbcOptions.ContentButtonHint = null;
            this.nbcOptions.Controls.Add(this.navBarGroupControlContainer1);
            this.nbcOptions.Controls.Add(this.navBarGroupControlContainer3);
            resources.ApplyResources(this.nbcOptions, "nbcOptions");
            this.nbcOptions.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgOptions,
            this.nbgDocOptions,
            this.nbgFolders,
            this.nbgMyWrench,
            this.nbgSearch,
            this.nbgUtilities,
            this.nbgRecentItems,
            this.nbgWindow,
            this.nbgOtherPlaces,
                this.nbgTransmittal,
                this.nbgCustomReport,
                this.nbgDashBoard,
                this.nbgDocumentSearch,
                this.nbgPartSearch,
                this.nbgBOMSearch});
            this.nbcOptions.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiSwitchToClassicView,
            this.nbiControlSettings,
            this.nbiLevelConfiguration,
            this.nbiPrintManager,
            this.nbiScanManager,
            this.nbiReassignUser,
            this.nbiTimeSheet,
                this.nbiTransmittal,
            this.nbiMinutesofMeetings,
            this.nbiSearch,
            this.nbiMyDesktop,
            this.nbiMail,
            this.nbiHelp,
            this.nbiAboutEnterprise,
            this.nbiLogOff,
            this.nbiExit,
            this.nbiUserName,
            this.nbiServerName,
            this.nbiAdminReports,
            this.nbiBulkAttachSpector,
                this.nbiPartSearch,
                this.nbiBOMSearch,
            this.nbiUserLogReport,
            this.nbiOperationsLog,
                this.nbiObjNew,
                this.nbiObjNewSingleDoc,
                this.nbiObjNewMultipleDoc,
                this.nbiObjAddReplyNew,
                this.nbiObjAddReplyExisting,
                this.nbiObjOpen,
                this.nbiObjRefresh,
                this.nbiObjProperties,
                this.nbiObjCreateShortcut,
                this.nbiObjRemove,
                this.nbiObjViewBOM,
                this.nbiObjShowDetails,
                this.nbiObjGenMatBOM,
                this.nbiObjCheckOut,
                this.nbiObjReplace,
                this.nbiObjCheckIn,
                this.nbiObjCopy,
                this.nbiObjView,
                this.nbiObjRevise,
                this.nbiObjFastTrackRev,
                this.nbiObjDocProperties,
                this.nbiObjDocRemove,               
                this.navBarItem1,
                this.nbiObjFetchMail,
                this.nbiSearchObject,
            this.nbiComplete,
            this.nbiRelease,
            this.nbiWrenchBlog,
            this.nbiBulkReaplceFiles,
            this.nbiUpdateDocDetails,
            this.nbiObjDocRelease,
            this.nbiDashBoard,
            this.nbiPartProperties,
            this.nabiNewEnquiry,
            this.navNewProject,
            this.navBarItem3,
            this.navBarItem4,
            this.navBarItem5,
            this.nbiPrint,
            this.nbiOpenEnquiry,
            this.nbiObjOpenWith,
            this.navBarItem2,
            this.navBarItem6,
            this.navBarItem7,
            this.navBarItem8,
            this.navBarItem9,
            this.nbiShowDetails,
            this.nbiRoute,
            this.nbiShowWorkflow,
            this.nbiOpenFolder,
            this.nbiOpenReport,
            this.nbiReportOpenwith,
            this.nbiManage,
            this.nbiObjDocSendNotification,
            this.nbiCustomReport,
                this.nbiCreateCopy,
            this.nbiSearchTrans,
                this.nbiCreateStandardBOM,
            this.nbiCreateMaterialBOM,
                this.nbiSendToPFolder,
                this.nbiSendToPFolderDoc,
                this.nbiBOMDataLoader,
                this.nbiBOMComparison});
            this.nbcOptions.Name = "nbcOptions";
            this.nbcOptions.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.nbcOptions.ShowHintInterval = 500;
            this.nbcOptions.ToolTipController = this.tlpGrid;
            this.nbcOptions.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            this.nbcOptions.ActiveGroupChanged += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbcOptions_ActiveGroupChanged);
            this.nbcOptions.Click += new System.EventHandler(this.nbcOptions_Click_1);
            this.nbcOptions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nbcOptions_MouseDown);

            resources.ApplyResources(this.nbgFolders, "nbgFolders");
            this.nbgFolders.ControlContainer = this.navBarGroupControlContainer3;
            this.nbgFolders.Expanded = true;
            this.nbgFolders.GroupClientHeight = 80;
            this.nbgFolders.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgFolders.Name = "nbgFolders";
            this.nbgFolders.NavigationPaneVisible = false;

            resources.ApplyResources(this.nbgOptions, "nbgOptions");
            this.nbgOptions.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.nbgOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navNewProject),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nabiNewEnquiry),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjViewBOM),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBOMComparison),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjProperties),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendToPFolder),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPartProperties),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjRefresh),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjCreateShortcut),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjNew),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCreateStandardBOM),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCreateMaterialBOM),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenFolder),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiComplete),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRelease),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReportOpenwith),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiManage),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjRevise),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjRemove),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjGenMatBOM),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjOpen),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenEnquiry),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShowDetails),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRoute),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenReport),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCreateCopy),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSearchTrans),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShowWorkflow),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSearchObject)
               });
            this.nbgOptions.Name = "nbgOptions";
            this.nbgOptions.TopVisibleLinkIndex = 8;
            this.nbgOptions.Visible = false;

            resources.ApplyResources(this.navNewProject, "navNewProject");
            this.navNewProject.CanDrag = false;  
            this.navNewProject.Name = "navNewProject";
            this.navNewProject.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navNewProject_LinkClicked);

            resources.ApplyResources(this.nabiNewEnquiry, "nabiNewEnquiry");
            this.nabiNewEnquiry.CanDrag = false;
            this.nabiNewEnquiry.Name = "nabiNewEnquiry";
            this.nabiNewEnquiry.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nabiNewEnquiry_LinkClicked);

            resources.ApplyResources(this.nbiObjViewBOM, "nbiObjViewBOM");
            this.nbiObjViewBOM.CanDrag = false;
            this.nbiObjViewBOM.Name = "nbiObjViewBOM";
            this.nbiObjViewBOM.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjViewBOM_LinkClicked);

            resources.ApplyResources(this.nbiBOMComparison, "nbiBOMComparison");
            this.nbiBOMComparison.Name = "nbiBOMComparison";
            this.nbiBOMComparison.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBOMComparison_LinkClicked);

            resources.ApplyResources(this.nbiObjProperties, "nbiObjProperties");
            this.nbiObjProperties.CanDrag = false;
            this.nbiObjProperties.Name = "nbiObjProperties";
            this.nbiObjProperties.Tag = "D";

            resources.ApplyResources(this.nbiSendToPFolder, "nbiSendToPFolder");
            this.nbiSendToPFolder.Name = "nbiSendToPFolder";
            this.nbiSendToPFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendToPFolder_LinkClicked);

            resources.ApplyResources(this.nbiPartProperties, "nbiPartProperties");
            this.nbiPartProperties.CanDrag = false;
            this.nbiPartProperties.Name = "nbiPartProperties";
            this.nbiPartProperties.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPartProperties_LinkClicked);

            resources.ApplyResources(this.nbiObjRefresh, "nbiObjRefresh");
            this.nbiObjRefresh.CanDrag = false;
            this.nbiObjRefresh.Name = "nbiObjRefresh";
            this.nbiObjRefresh.Tag = "D";
            this.nbiObjRefresh.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjRefresh_LinkClicked);

            resources.ApplyResources(this.nbiObjCreateShortcut, "nbiObjCreateShortcut");
            this.nbiObjCreateShortcut.CanDrag = false;
            this.nbiObjCreateShortcut.Name = "nbiObjCreateShortcut";
            this.nbiObjCreateShortcut.Tag = "ALL";
            this.nbiObjCreateShortcut.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjCreateShortcut_LinkClicked);

            resources.ApplyResources(this.nbiObjNew, "nbiObjNew");
            this.nbiObjNew.CanDrag = false;
            this.nbiObjNew.Name = "nbiObjNew";
            this.nbiObjNew.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjNew_LinkClicked);

            resources.ApplyResources(this.nbiCreateStandardBOM, "nbiCreateStandardBOM");
            this.nbiCreateStandardBOM.CanDrag = false;
            this.nbiCreateStandardBOM.Name = "nbiCreateStandardBOM";
            this.nbiCreateStandardBOM.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCreateStandardBOM_LinkClicked);

            resources.ApplyResources(this.nbiCreateMaterialBOM, "nbiCreateMaterialBOM");
            this.nbiCreateMaterialBOM.CanDrag = false;
            this.nbiCreateMaterialBOM.Name = "nbiCreateMaterialBOM";
            this.nbiCreateMaterialBOM.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCreateMaterialBOM_LinkClicked);

            resources.ApplyResources(this.nbiOpenFolder, "nbiOpenFolder");
            this.nbiOpenFolder.Name = "nbiOpenFolder";
            this.nbiOpenFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenFolder_LinkClicked);

            resources.ApplyResources(this.nbiComplete, "nbiComplete");
            this.nbiComplete.CanDrag = false;
            this.nbiComplete.Name = "nbiComplete";
            this.nbiComplete.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiComplete_LinkClicked);

            resources.ApplyResources(this.nbiRelease, "nbiRelease");
            this.nbiRelease.CanDrag = false;
            this.nbiRelease.Name = "nbiRelease";
            this.nbiRelease.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRelease_LinkClicked);

            resources.ApplyResources(this.nbiReportOpenwith, "nbiReportOpenwith");
            this.nbiReportOpenwith.Name = "nbiReportOpenwith";
            this.nbiReportOpenwith.SmallImage = global::WelleRa.Properties.Resources.navBItemOpenWith_SmallImage;
            this.nbiReportOpenwith.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReportOpenwith_LinkClicked);

            resources.ApplyResources(this.nbiManage, "nbiManage");
            this.nbiManage.Name = "nbiManage";
            this.nbiManage.SmallImage = global::WelleRa.Properties.Resources.navBItemManageRep_SmallImage;
            this.nbiManage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiManage_LinkClicked);

            resources.ApplyResources(this.nbiObjRevise, "nbiObjRevise");
            this.nbiObjRevise.CanDrag = false;
            this.nbiObjRevise.Name = "nbiObjRevise";
            this.nbiObjRevise.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjRevise_LinkClicked);

            resources.ApplyResources(this.nbiObjRemove, "nbiObjRemove");
            this.nbiObjRemove.CanDrag = false;
            this.nbiObjRemove.Name = "nbiObjRemove";
            this.nbiObjRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjRemove_LinkClicked);

            resources.ApplyResources(this.nbiObjGenMatBOM, "nbiObjGenMatBOM");
            this.nbiObjGenMatBOM.CanDrag = false;
            this.nbiObjGenMatBOM.Name = "nbiObjGenMatBOM";
            this.nbiObjGenMatBOM.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjGenMatBOM_LinkClicked);

            resources.ApplyResources(this.nbiObjOpen, "nbiObjOpen");
            this.nbiObjOpen.CanDrag = false;
            this.nbiObjOpen.Name = "nbiObjOpen";
            this.nbiObjOpen.Visible = false;
            this.nbiObjOpen.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjOpen_LinkClicked);

            resources.ApplyResources(this.nbiOpenEnquiry, "nbiOpenEnquiry");
            this.nbiOpenEnquiry.CanDrag = false;
            this.nbiOpenEnquiry.Name = "nbiOpenEnquiry";
            this.nbiOpenEnquiry.Visible = false;
            this.nbiOpenEnquiry.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenEnquiry_LinkClicked);

            resources.ApplyResources(this.nbiShowDetails, "nbiShowDetails");
            this.nbiShowDetails.Name = "nbiShowDetails";
            this.nbiShowDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShowDetails_LinkClicked);

            resources.ApplyResources(this.nbiRoute, "nbiRoute");
            this.nbiRoute.Name = "nbiRoute";
            this.nbiRoute.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRoute_LinkClicked);

            resources.ApplyResources(this.nbiOpenReport, "nbiOpenReport");
            this.nbiOpenReport.Name = "nbiOpenReport";
            this.nbiOpenReport.SmallImage = global::WelleRa.Properties.Resources.viewreport_icon;
            this.nbiOpenReport.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenReport_LinkClicked);

            resources.ApplyResources(this.nbiCreateCopy, "nbiCreateCopy");
            this.nbiCreateCopy.Name = "nbiCreateCopy";
            this.nbiCreateCopy.SmallImage = global::WelleRa.Properties.Resources.CreateCopy_icon;
            this.nbiCreateCopy.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCreateCopy_LinkClicked);

            resources.ApplyResources(this.nbiSearchTrans, "nbiSearchTrans");
            this.nbiSearchTrans.Name = "nbiSearchTrans";
            this.nbiSearchTrans.SmallImage = global::WelleRa.Properties.Resources.app_search_icon;
            this.nbiSearchTrans.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSearchTrans_LinkClicked);

            resources.ApplyResources(this.nbiShowWorkflow, "nbiShowWorkflow");
            this.nbiShowWorkflow.Name = "nbiShowWorkflow";
            this.nbiShowWorkflow.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShowWorkflow_LinkClicked);

            resources.ApplyResources(this.nbiSearchObject, "nbiSearchObject");
            this.nbiSearchObject.Name = "nbiSearchObject";
            this.nbiSearchObject.Visible = false;
            this.nbiSearchObject.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSearchObject_LinkClicked);

            resources.ApplyResources(this.nbgDocOptions, "nbgDocOptions");
            this.nbgDocOptions.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.nbgDocOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgDocOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjView),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjOpenWith),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjShowDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjDocProperties),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjCopy),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjCheckOut),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjDocSendNotification),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendToPFolderDoc),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjCheckIn),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjReplace),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjDocRemove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPrint),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjDocRelease),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjRevise),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjFastTrackRev),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjNewSingleDoc),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjNewMultipleDoc),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjFetchMail),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjAddReplyNew),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObjAddReplyExisting),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiUpdateDocDetails)});
            this.nbgDocOptions.Name = "nbgDocOptions";
            this.nbgDocOptions.Visible = false;

            resources.ApplyResources(this.nbiObjView, "nbiObjView");
            this.nbiObjView.Name = "nbiObjView";
            this.nbiObjView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjView_LinkClicked);

            resources.ApplyResources(this.nbiObjOpenWith, "nbiObjOpenWith");
            this.nbiObjOpenWith.Name = "nbiObjOpenWith";
            this.nbiObjOpenWith.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjOpenWith_LinkClicked);            

            resources.ApplyResources(this.nbiObjShowDetails, "nbiObjShowDetails");
            this.nbiObjShowDetails.Name = "nbiObjShowDetails";
            this.nbiObjShowDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjShowDetails_LinkClicked);

            resources.ApplyResources(this.nbiObjDocProperties, "nbiObjDocProperties");
            this.nbiObjDocProperties.Name = "nbiObjDocProperties";
            this.nbiObjDocProperties.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjDocProperties_LinkClicked);

            resources.ApplyResources(this.nbiObjCopy, "nbiObjCopy");
            this.nbiObjCopy.Name = "nbiObjCopy";
            this.nbiObjCopy.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjCopy_LinkClicked);            

            resources.ApplyResources(this.nbiObjCheckOut, "nbiObjCheckOut");
            this.nbiObjCheckOut.Name = "nbiObjCheckOut";
            this.nbiObjCheckOut.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjCheckOut_LinkClicked);

            resources.ApplyResources(this.nbiObjDocSendNotification, "nbiObjDocSendNotification");
            this.nbiObjDocSendNotification.Name = "nbiObjDocSendNotification";            
            this.nbiObjDocSendNotification.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjDocSendNotification_LinkClicked);

            resources.ApplyResources(this.nbiSendToPFolderDoc, "nbiSendToPFolderDoc");
            this.nbiSendToPFolderDoc.Name = "nbiSendToPFolderDoc";
            this.nbiSendToPFolderDoc.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendToPFolderDoc_LinkClicked);

            resources.ApplyResources(this.nbiObjCheckIn, "nbiObjCheckIn");
            this.nbiObjCheckIn.Name = "nbiObjCheckIn";
            this.nbiObjCheckIn.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjCheckIn_LinkClicked);            

            resources.ApplyResources(this.nbiObjReplace, "nbiObjReplace");
            this.nbiObjReplace.Name = "nbiObjReplace";
            this.nbiObjReplace.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjReplace_LinkClicked);            

            resources.ApplyResources(this.nbiObjDocRemove, "nbiObjDocRemove");
            this.nbiObjDocRemove.Name = "nbiObjDocRemove";
            this.nbiObjDocRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjDocRemove_LinkClicked);

            resources.ApplyResources(this.nbiPrint, "nbiPrint");
            this.nbiPrint.Name = "nbiPrint";
            this.nbiPrint.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPrint_LinkClicked);

            resources.ApplyResources(this.nbiObjDocRelease, "nbiObjDocRelease");
            this.nbiObjDocRelease.Name = "nbiObjDocRelease";
            this.nbiObjDocRelease.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjDocRelease_LinkClicked);

            resources.ApplyResources(this.nbiObjFastTrackRev, "nbiObjFastTrackRev");
            this.nbiObjFastTrackRev.Name = "nbiObjFastTrackRev";
            this.nbiObjFastTrackRev.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjFastTrackRev_LinkClicked);

            resources.ApplyResources(this.nbiObjNewSingleDoc, "nbiObjNewSingleDoc");
            this.nbiObjNewSingleDoc.Name = "nbiObjNewSingleDoc";
            this.nbiObjNewSingleDoc.Tag = "D";            
            this.nbiObjNewSingleDoc.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjNewSingleDoc_LinkClicked);

            resources.ApplyResources(this.nbiObjNewMultipleDoc, "nbiObjNewMultipleDoc");
            this.nbiObjNewMultipleDoc.Name = "nbiObjNewMultipleDoc";
            this.nbiObjNewMultipleDoc.Tag = "D";
            this.nbiObjNewMultipleDoc.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjNewMultipleDoc_LinkClicked);

            resources.ApplyResources(this.nbiObjFetchMail, "nbiObjFetchMail");
            this.nbiObjFetchMail.Name = "nbiObjFetchMail";            
            this.nbiObjFetchMail.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjFetchMail_LinkClicked);

            resources.ApplyResources(this.nbiObjAddReplyNew, "nbiObjAddReplyNew");
            this.nbiObjAddReplyNew.Name = "nbiObjAddReplyNew";
            this.nbiObjAddReplyNew.Tag = "D";            
            this.nbiObjAddReplyNew.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjAddReplyNew_LinkClicked);

            resources.ApplyResources(this.nbiObjAddReplyExisting, "nbiObjAddReplyExisting");
            this.nbiObjAddReplyExisting.Name = "nbiObjAddReplyExisting";
            this.nbiObjAddReplyExisting.Tag = "D";
            this.nbiObjAddReplyExisting.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObjAddReplyExisting_LinkClicked);

            resources.ApplyResources(this.nbiUpdateDocDetails, "nbiUpdateDocDetails");
            this.nbiUpdateDocDetails.Name = "nbiUpdateDocDetails";
            this.nbiUpdateDocDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiUpdateDocDetails_LinkClicked);

            resources.ApplyResources(this.nbgMyWrench, "nbgMyWrench");
            this.nbgMyWrench.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgMyWrench.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMyDesktop),            
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiHelp),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAboutEnterprise),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiLogOff),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiExit)});
            this.nbgMyWrench.Name = "nbgMyWrench";

            resources.ApplyResources(this.nbiMyDesktop, "nbiMyDesktop");
            this.nbiMyDesktop.CanDrag = false;
            this.nbiMyDesktop.Name = "nbiMyDesktop";
            this.nbiMyDesktop.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiMyDesktop_LinkClicked);

            resources.ApplyResources(this.nbiHelp, "nbiHelp");
            this.nbiHelp.CanDrag = false;
            this.nbiHelp.Name = "nbiHelp";
            this.nbiHelp.Visible = false;
            this.nbiHelp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiHelp_LinkClicked);

            resources.ApplyResources(this.nbiAboutEnterprise, "nbiAboutEnterprise");
            this.nbiAboutEnterprise.CanDrag = false;
            this.nbiAboutEnterprise.Name = "nbiAboutEnterprise";
            this.nbiAboutEnterprise.Visible = false;
            this.nbiAboutEnterprise.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAboutEnterprise_LinkClicked);

            resources.ApplyResources(this.nbiLogOff, "nbiLogOff");
            this.nbiLogOff.CanDrag = false;
            this.nbiLogOff.Name = "nbiLogOff";
            this.nbiLogOff.Visible = false;
            this.nbiLogOff.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiLogOff_LinkClicked);

            resources.ApplyResources(this.nbiExit, "nbiExit");
            this.nbiExit.CanDrag = false;
            this.nbiExit.Name = "nbiExit";
            this.nbiExit.Visible = false;
            this.nbiExit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiExit_LinkClicked);

            resources.ApplyResources(this.nbgSearch, "nbgSearch");
            this.nbgSearch.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgSearch.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSearch),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPartSearch),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBOMSearch)});
            this.nbgSearch.Name = "nbgSearch";
            this.nbgSearch.Visible = false;

            resources.ApplyResources(this.nbiSearch, "nbiSearch");
            this.nbiSearch.CanDrag = false;
            this.nbiSearch.Name = "nbiSearch";
            this.nbiSearch.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSearch_LinkClicked);            

            resources.ApplyResources(this.nbiPartSearch, "nbiPartSearch");
            this.nbiPartSearch.Name = "nbiPartSearch";
            this.nbiPartSearch.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPartSearch_LinkClicked);

            resources.ApplyResources(this.nbiBOMSearch, "nbiBOMSearch");
            this.nbiBOMSearch.Name = "nbiBOMSearch";
            this.nbiBOMSearch.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBOMSearch_LinkClicked);

            resources.ApplyResources(this.nbgUtilities, "nbgUtilities");
            this.nbgUtilities.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgUtilities.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiTransmittal),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiTimeSheet),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMinutesofMeetings),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMail),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPrintManager),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiScanManager),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReassignUser),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBulkAttachSpector),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBulkReaplceFiles),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiWrenchBlog),                
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAdminReports),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCustomReport),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDashBoard),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiUserLogReport),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOperationsLog),
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBOMDataLoader)});
            this.nbgUtilities.Name = "nbgUtilities";
            this.nbgUtilities.Visible = false;

            resources.ApplyResources(this.nbiTransmittal, "nbiTransmittal");
            this.nbiTransmittal.CanDrag = false;
            this.nbiTransmittal.Name = "nbiTransmittal";
            this.nbiTransmittal.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiTransmittal_LinkClicked);

            resources.ApplyResources(this.nbiTimeSheet, "nbiTimeSheet");
            this.nbiTimeSheet.CanDrag = false;
            this.nbiTimeSheet.Name = "nbiTimeSheet";
            this.nbiTimeSheet.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiTimeSheet_LinkClicked);

            resources.ApplyResources(this.nbiMinutesofMeetings, "nbiMinutesofMeetings");
            this.nbiMinutesofMeetings.CanDrag = false;
            this.nbiMinutesofMeetings.Name = "nbiMinutesofMeetings";
            this.nbiMinutesofMeetings.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiMOM_LinkClicked);

            resources.ApplyResources(this.nbiMail, "nbiMail");
            this.nbiMail.CanDrag = false;
            this.nbiMail.Name = "nbiMail";
            this.nbiMail.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiMail_LinkClicked);

            resources.ApplyResources(this.nbiPrintManager, "nbiPrintManager");
            this.nbiPrintManager.CanDrag = false;
            this.nbiPrintManager.Name = "nbiPrintManager";
            this.nbiPrintManager.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPrintManager_LinkClicked);

            resources.ApplyResources(this.nbiScanManager, "nbiScanManager");
            this.nbiScanManager.CanDrag = false;
            this.nbiScanManager.Name = "nbiScanManager";
            this.nbiScanManager.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiScanManager_LinkClicked);

            resources.ApplyResources(this.nbiReassignUser, "nbiReassignUser");
            this.nbiReassignUser.CanDrag = false;
            this.nbiReassignUser.Name = "nbiReassignUser";
        }

        #endregion
    }
}
