namespace WelleRa
{
    using System.Windows.Forms;
    using Shared;

    public partial class frmWrenchExplorer : Form, IExplorer
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(frmWrenchExplorer));
            this.nbiReassignUser.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReAssignUser_LinkClicked);
            resources.ApplyResources(this.nbiBulkAttachSpector, "nbiBulkAttachSpector");
            this.nbiBulkAttachSpector.Name = "nbiBulkAttachSpector";
            this.nbiBulkAttachSpector.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBulkAttachSpector_LinkClicked);
            resources.ApplyResources(this.nbiBulkReaplceFiles, "nbiBulkReaplceFiles");
            this.nbiBulkReaplceFiles.Name = "nbiBulkReaplceFiles";
            this.nbiBulkReaplceFiles.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBulkReaplceFiles_LinkClicked);
            resources.ApplyResources(this.nbiWrenchBlog, "nbiWrenchBlog");
            this.nbiWrenchBlog.Name = "nbiWrenchBlog";
            this.nbiWrenchBlog.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiWrenchBlog_LinkClicked);
            resources.ApplyResources(this.nbiAdminReports, "nbiAdminReports");
            this.nbiAdminReports.Name = "nbiAdminReports";
            this.nbiAdminReports.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAdminReports_LinkClicked);
            resources.ApplyResources(this.nbiCustomReport, "nbiCustomReport");
            this.nbiCustomReport.Name = "nbiCustomReport";
            this.nbiCustomReport.SmallImage = global::WelleRa.Properties.Resources.reports_icon;
            this.nbiCustomReport.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCustomReport_LinkClicked);
            resources.ApplyResources(this.nbiDashBoard, "nbiDashBoard");
            this.nbiDashBoard.Name = "nbiDashBoard";
            this.nbiDashBoard.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiDashBoard_LinkClicked);
            resources.ApplyResources(this.nbiUserLogReport, "nbiUserLogReport");
            this.nbiUserLogReport.Name = "nbiUserLogReport";
            this.nbiUserLogReport.Visible = false;
            this.nbiUserLogReport.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiUserLogReport_LinkClicked);
            resources.ApplyResources(this.nbiOperationsLog, "nbiOperationsLog");
            this.nbiOperationsLog.Name = "nbiOperationsLog";
            this.nbiOperationsLog.Visible = false;
            this.nbiOperationsLog.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOperationsLog_LinkClicked);
            resources.ApplyResources(this.nbiBOMDataLoader, "nbiBOMDataLoader");
            this.nbiBOMDataLoader.Name = "nbiBOMDataLoader";
            this.nbiBOMDataLoader.LinkClicked +=
                new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBOMDataLoader_LinkClicked);
            resources.ApplyResources(this.nbgRecentItems, "nbgRecentItems");
            this.nbgRecentItems.ControlContainer = this.navBarGroupControlContainer1;
            this.nbgRecentItems.GroupClientHeight = 80;
            this.nbgRecentItems.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgRecentItems.Name = "nbgRecentItems";
            this.nbgRecentItems.Visible = false;
            resources.ApplyResources(this.nbgWindow, "nbgWindow");
            this.nbgWindow.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsList;
            this.nbgWindow.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[]
            {
                new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSwitchToClassicView)
            });
            this.nbgWindow.Name = "nbgWindow";
            this.nbgWindow.Visible = false;
            this.nbiSwitchToClassicView.CanDrag = false;
            resources.ApplyResources(this.nbiSwitchToClassicView, "nbiSwitchToClassicView");
            this.nbiSwitchToClassicView.Name = "nbiSwitchToClassicView";
            resources.ApplyResources(this.nbgOtherPlaces, "nbgOtherPlaces");
            this.nbgOtherPlaces.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsList;
            this.nbgOtherPlaces.Name = "nbgOtherPlaces";
            this.nbgOtherPlaces.Visible = false;
            resources.ApplyResources(this.nbgTransmittal, "nbgTransmittal");
            this.nbgTransmittal.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsList;
            this.nbgTransmittal.Name = "nbgTransmittal";
            resources.ApplyResources(this.nbgCustomReport, "nbgCustomReport");
            this.nbgCustomReport.LargeImage = global::WelleRa.Properties.Resources.reports_icon;
            this.nbgCustomReport.Name = "nbgCustomReport";
            this.nbgCustomReport.NavigationPaneVisible = false;
            this.nbgCustomReport.SmallImage = global::WelleRa.Properties.Resources.reports_icon;
            resources.ApplyResources(this.nbgDashBoard, "nbgDashBoard");
            this.nbgDashBoard.LargeImage = global::WelleRa.Properties.Resources.Dashboard_16x16;
            this.nbgDashBoard.Name = "nbgDashBoard";
            this.nbgDashBoard.NavigationPaneVisible = false;
            this.nbgDashBoard.SmallImage = global::WelleRa.Properties.Resources.Dashboard_16x16;
            resources.ApplyResources(this.nbgDocumentSearch, "nbgDocumentSearch");
            this.nbgDocumentSearch.Name = "nbgDocumentSearch";
            this.nbgDocumentSearch.ItemChanged += new System.EventHandler(this.nbgDocumentSearch_ItemChanged);
            resources.ApplyResources(this.nbgPartSearch, "nbgPartSearch");
            this.nbgPartSearch.Name = "nbgPartSearch";
            this.nbgPartSearch.NavigationPaneVisible = false;
            resources.ApplyResources(this.nbgBOMSearch, "nbgBOMSearch");
            this.nbgBOMSearch.Name = "nbgBOMSearch";
            this.nbgBOMSearch.NavigationPaneVisible = false;
            this.nbiControlSettings.CanDrag = false;
            resources.ApplyResources(this.nbiControlSettings, "nbiControlSettings");
            this.nbiControlSettings.Name = "nbiControlSettings";
            this.nbiLevelConfiguration.CanDrag = false;
            resources.ApplyResources(this.nbiLevelConfiguration, "nbiLevelConfiguration");
            this.nbiLevelConfiguration.Name = "nbiLevelConfiguration";
            this.nbiUserName.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("nbiUserName.Appearance.BackColor")));
            this.nbiUserName.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("nbiUserName.Appearance.Font")));
            this.nbiUserName.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("nbiUserName.Appearance.ForeColor")));
            this.nbiUserName.Appearance.Options.UseFont = true;
            this.nbiUserName.Appearance.Options.UseForeColor = true;
            this.nbiUserName.AppearanceHotTracked.Font = ((System.Drawing.Font)(resources.GetObject("nbiUserName.AppearanceHotTracked.Font")));
            this.nbiUserName.AppearanceHotTracked.Options.UseFont = true;
            resources.ApplyResources(this.nbiUserName, "nbiUserName");
            this.nbiUserName.Name = "nbiUserName";
            resources.ApplyResources(this.nbiServerName, "nbiServerName");
            this.nbiServerName.Name = "nbiServerName";
            resources.ApplyResources(this.navBarItem1, "navBarItem1");
            this.navBarItem1.Name = "navBarItem1";
            this.navBarItem1.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItem1_LinkClicked);
            resources.ApplyResources(this.navBarItem3, "navBarItem3");
            this.navBarItem3.Name = "navBarItem3";
            resources.ApplyResources(this.navBarItem4, "navBarItem4");
            this.navBarItem4.Name = "navBarItem4";
            resources.ApplyResources(this.navBarItem5, "navBarItem5");
            this.navBarItem5.Name = "navBarItem5";
            resources.ApplyResources(this.navBarItem2, "navBarItem2");
            this.navBarItem2.Name = "navBarItem2";
            resources.ApplyResources(this.navBarItem6, "navBarItem6");
            this.navBarItem6.Name = "navBarItem6";
            resources.ApplyResources(this.navBarItem7, "navBarItem7");
            this.navBarItem7.Name = "navBarItem7";
            resources.ApplyResources(this.navBarItem8, "navBarItem8");
            this.navBarItem8.Name = "navBarItem8";
            resources.ApplyResources(this.navBarItem9, "navBarItem9");
            this.navBarItem9.Name = "navBarItem9";
            resources.ApplyResources(this.tsPageBar, "tsPageBar");
            this.tsPageBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsbFirst,
                this.tsbPrevious,
                this.tscPage,
                this.tsbNext,
                this.tsbLast
            });
            this.tsPageBar.Name = "tsPageBar";
            this.tsbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbFirst, "tsbFirst");
            this.tsbFirst.Name = "tsbFirst";
            this.tsbPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbPrevious, "tsbPrevious");
            this.tsbPrevious.Name = "tsbPrevious";
            this.tscPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscPage.Items.AddRange(new object[]
            {
                resources.GetString("tscPage.Items"),
                resources.GetString("tscPage.Items1"),
                resources.GetString("tscPage.Items2"),
                resources.GetString("tscPage.Items3"),
                resources.GetString("tscPage.Items4"),
                resources.GetString("tscPage.Items5"),
                resources.GetString("tscPage.Items6"),
                resources.GetString("tscPage.Items7"),
                resources.GetString("tscPage.Items8"),
                resources.GetString("tscPage.Items9"),
                resources.GetString("tscPage.Items10"),
                resources.GetString("tscPage.Items11"),
                resources.GetString("tscPage.Items12"),
                resources.GetString("tscPage.Items13"),
                resources.GetString("tscPage.Items14"),
                resources.GetString("tscPage.Items15")
            });
            this.tscPage.Name = "tscPage";
            resources.ApplyResources(this.tscPage, "tscPage");
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbNext, "tsbNext");
            this.tsbNext.Name = "tsbNext";
            this.tsbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbLast, "tsbLast");
            this.tsbLast.Name = "tsbLast";
            this.imgImages32.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "icon2.ico");
            this.imgImages32.Images.SetKeyName(2, "tasks-icon 32.png");
            this.imgImages32.Images.SetKeyName(3, "part-32x32.png");
            this.imgImages32.Images.SetKeyName(4, "CR 32x32.png");
            this.imgImages32.Images.SetKeyName(5, "CN-32x32.png");
            this.imgImages32.Images.SetKeyName(6, "Projects.ico");
            this.imgImages32.Images.SetKeyName(7, "WBS.ico");
            this.imgImages32.Images.SetKeyName(8, "BOM.ico");
            this.imgImages32.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages32.Images.SetKeyName(10, "MOM.ico");
            this.imgImages32.Images.SetKeyName(11, "Open.ico");
            this.imgImages32.Images.SetKeyName(12, "close.ico");
            this.imgImages32.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages32.Images.SetKeyName(14, "Transmittal-icon32x32.png");
            this.imgImages32.Images.SetKeyName(15, "mail.ico");
            this.imgImages32.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages32.Images.SetKeyName(17, "Custome report-32x32.png");
            this.imgImages32.Images.SetKeyName(18, "Stickies-32x32_1.png");
            this.imgImages32.Images.SetKeyName(19, "Transmittal.ico");
            this.imgImages32.Images.SetKeyName(20, "mydocument.gif");
            this.imgImages32.Images.SetKeyName(21, "Part.ico");
            this.imgImages32.Images.SetKeyName(22, "PART_LINK");
            this.imgImages32.Images.SetKeyName(23, "CN.ico");
            this.imgImages32.Images.SetKeyName(24, "Search.ico");
            this.imgImages32.Images.SetKeyName(25, "CR.ico");
            this.imgImages32.Images.SetKeyName(26, "PART_LINK32.png");
            this.imgImages32.Images.SetKeyName(27, "FO-32.png");
            this.imgImages32.Images.SetKeyName(28, "Personal Folders-32.png");
            this.imgImages32.Images.SetKeyName(29, "Enquiry32x32.ico");
            this.imgImages32.Images.SetKeyName(30, "folder-yellow-icon32X32.png");
            this.imgImages32.Images.SetKeyName(31, "folder_files.ico");
            this.imgImages32.Images.SetKeyName(32, "CheckOut.png");
            this.imgImages32.Images.SetKeyName(33, "Mail Icon.png");
            this.imgImages32.Images.SetKeyName(34, "Email-Reply-icon.png");
            this.imgImages32.Images.SetKeyName(35, "Submittal.png");
            this.imgImages32.Images.SetKeyName(36, "RecycleBin.ico");
            this.toolTipController.GetActiveObjectInfo +=
                new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            this.imgLstAttachments.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstAttachments.ImageStream")));
            this.imgLstAttachments.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLstAttachments.Images.SetKeyName(0, "attachment-16x16.png");
            this.imgLstAttachments.Images.SetKeyName(1, "");
            this.imgLstAttachments.Images.SetKeyName(2, "");
            this.imglstFolder.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstFolder.ImageStream")));
            this.imglstFolder.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstFolder.Images.SetKeyName(0, "Personal Folders-32.png");
            this.imglstFolder.Images.SetKeyName(1, "btnSelect.Image.png");
            this.oDsTree.DataSetName = "NewDataSet";
            this.oDsTree.Tables.AddRange(new System.Data.DataTable[]
            {
                this.EXPLORER_TREE
            });
            this.EXPLORER_TREE.Columns.AddRange(new System.Data.DataColumn[]
            {
                this.PARENT_ID,
                this.ITEM_ID,
                this.ITEM_DESC,
                this.ITEM_TYPE,
                this.dataColumn1,
                this.dataColumn2,
                this.dataColumn3,
                this.dataColumn4,
                this.dataColumn5
            });
            this.EXPLORER_TREE.Constraints.AddRange(new System.Data.Constraint[]
            {
                new System.Data.UniqueConstraint("Constraint1",
                                                 new string[]
                                                 {
                                                     "ITEM_ID"
                                                 }, true)
            });
            this.EXPLORER_TREE.PrimaryKey = new System.Data.DataColumn[]
            {
                this.ITEM_ID
            };
            this.EXPLORER_TREE.TableName = "EXPLORER_TREE";
            this.PARENT_ID.ColumnName = "PARENT_ID";
            this.PARENT_ID.DataType = typeof(int);
            this.ITEM_ID.AllowDBNull = false;
            this.ITEM_ID.ColumnName = "ITEM_ID";
            this.ITEM_ID.DataType = typeof(int);
            this.ITEM_DESC.ColumnName = "ITEM_DESC";
            this.ITEM_TYPE.ColumnName = "ITEM_TYPE";
            this.dataColumn1.ColumnName = "IMG_INDEX";
            this.dataColumn1.DataType = typeof(int);
            this.dataColumn2.ColumnName = "SHORT_NAME";
            this.dataColumn3.ColumnName = "LEVEL_IN_HEAD";
            this.dataColumn4.ColumnName = "SHORTCUT_TEXT";
            this.dataColumn5.ColumnName = "IS_SHORTCUT";
            this.dataColumn5.DataType = typeof(int);
            this.toolTipController1.ShowBeak = true;
            this.toolTipController1.GetActiveObjectInfo +=
                new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            this.imlAttachmentIcon8.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlAttachmentIcon8.ImageStream")));
            this.imlAttachmentIcon8.TransparentColor = System.Drawing.Color.Transparent;
            this.imlAttachmentIcon8.Images.SetKeyName(0, "attachment-8x8.png");
            this.imlAttachmentIcon8.Images.SetKeyName(1, "Personal Folder Manual Added.png");
            this.imgIcons32.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.imgIcons32, "imgIcons32");
            this.imgIcons32.TransparentColor = System.Drawing.SystemColors.Control;
            this.imgIcons16.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.imgIcons16, "imgIcons16");
            this.imgIcons16.TransparentColor = System.Drawing.SystemColors.Control;
            this.imgPFIcons32.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.imgPFIcons32, "imgPFIcons32");
            this.imgPFIcons32.TransparentColor = System.Drawing.SystemColors.Control;
            this.imgPFIcons16.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.imgPFIcons16, "imgPFIcons16");
            this.imgPFIcons16.TransparentColor = System.Drawing.SystemColors.Control;
            this.imgCheckOUT.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgCheckOUT.ImageStream")));
            this.imgCheckOUT.TransparentColor = System.Drawing.Color.Transparent;
            this.imgCheckOUT.Images.SetKeyName(0, "folder-yellow-icon32X32.png");
            this.imgCheckOUT.Images.SetKeyName(1, "Document.png");
            this.imgCheckOUT.Images.SetKeyName(2, "tsmCheckOut3.Image.png");
            this.imgCheckOUT.Images.SetKeyName(3, "image01712.jpg");
            this.imgCheckOUT.Images.SetKeyName(4, "Folder.JPG");
            this.imgCheckOUT.Images.SetKeyName(5, "folder-yellow-icon48X48.png");
            this.imgCheckOUT.Images.SetKeyName(6, "closed_folder_yellow.png");
            this.timMailIntervel.Interval = 60000;
            this.timer_display_gauge.Interval = 1000;
            this.timer_display_close.Interval = 60000;
            this.trclRULE_NAME.FieldName = "FOLDER_NAME";
            this.trclRULE_NAME.Name = "trclRULE_NAME";
            this.trclRULE_NAME.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.trclRULE_NAME, "trclRULE_NAME");
            this.tlcImage.FieldName = "IMAGE_INDEX";
            this.tlcImage.Name = "tlcImage";
            resources.ApplyResources(this.tlcImage, "tlcImage");
            this.trlclmRuleDesc.FieldName = "RULE_DESC";
            this.trlclmRuleDesc.Name = "trlclmRuleDesc";
            this.tlcFOLDER_ID.FieldName = "FOLDER_ID";
            this.tlcFOLDER_ID.Name = "tlcFOLDER_ID";
            this.tlcPARENT_FOLDER_ID.FieldName = "PARENT_FOLDER_ID";
            this.tlcPARENT_FOLDER_ID.Name = "tlcPARENT_FOLDER_ID";
            this.tlcGENO_KEY.FieldName = "GENO_KEY";
            this.tlcGENO_KEY.Name = "tlcGENO_KEY";
            this.imlTasks32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks32.ImageStream")));
            this.imlTasks32.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTasks32.Images.SetKeyName(0, "");
            this.imlTasks32.Images.SetKeyName(1, "");
            this.imlTasks32.Images.SetKeyName(2, "");
            this.imlTasks32.Images.SetKeyName(3, "");
            this.imlTasks32.Images.SetKeyName(4, "");
            this.imlTasks32.Images.SetKeyName(5, "");
            this.imlTasks32.Images.SetKeyName(6, "warning.ico");
            this.imlTasks32.Images.SetKeyName(7, "milestone3.ico");
            this.imlTasks32.Images.SetKeyName(8, "");
            this.imlTasks32.Images.SetKeyName(9, "");
            this.imlTasks32.Images.SetKeyName(10, "");
            this.imlTasks32.Images.SetKeyName(11, "user.ico");
            this.imlTasks32.Images.SetKeyName(12, "");
            this.imlTasks32.Images.SetKeyName(13, "");
            this.imlTasks32.Images.SetKeyName(14, "user.ico");
            this.imlTasks32.Images.SetKeyName(15, "delay.ico");
            this.imlTasks32.Images.SetKeyName(16, "");
            this.imlTasks32.Images.SetKeyName(17, "ConstraintViolation.png");
            this.imlTasks32.Images.SetKeyName(18, "view.png");
            this.imlTasks32.Images.SetKeyName(19, "constarin violation-32x32.png");
            this.imlTasks32.Images.SetKeyName(20, "cmnuCheckOut2.Image.png");
            this.digitalBackgroundLayerComponent1.BottomRight = new DevExpress.XtraGauges.Core.Base.PointF2D(4580F, 124F);
            this.digitalBackgroundLayerComponent1.Name = "bg1";
            this.digitalBackgroundLayerComponent1.Shader = new DevExpress.XtraGauges.Core.Drawing.GrayShader("");
            this.digitalBackgroundLayerComponent1.ShapeType =
                DevExpress.XtraGauges.Core.Model.DigitalBackgroundShapeSetType.Style8;
            this.digitalBackgroundLayerComponent1.TopLeft = new DevExpress.XtraGauges.Core.Base.PointF2D(20F, 0F);
            this.digitalBackgroundLayerComponent1.ZOrder = 1000;
            this.digitalGauge2.AppearanceOff.ContentBrush =
                new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#34000000");
            this.digitalGauge2.AppearanceOn.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Black");
            this.digitalGauge2.BackgroundLayers.AddRange(new DevExpress.XtraGauges.Win.Gauges.Digital.DigitalBackgroundLayerComponent[]
            {
                this.digitalBackgroundLayerComponent1
            });
            this.digitalGauge2.Bounds = new System.Drawing.Rectangle(0, 3, 1051, 31);
            this.digitalGauge2.DigitCount = 95;
            this.digitalGauge2.DisplayMode = DevExpress.XtraGauges.Core.Model.DigitalGaugeDisplayMode.Matrix8x14;
            this.digitalGauge2.Name = "digitalGauge2";
            this.digitalGauge2.Text = "";
            this.cmnuAttachments.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmiAView,
                this.tsmiAOpenWith,
                this.tsmiAAttach,
                this.tsmiAReplace,
                this.tsmiACopyOut,
                this.tsmiASendMail,
                this.tsmiASendNotification,
                this.tsmiADelete,
                this.tsmiARemoveFromPF,
                this.tsmiAShowDetails,
                this.tsmiACheckOut,
                this.tsmiACheckIn,
                this.tsmiAAddExternalMarkup,
                this.tsmiARemove
            });
            this.cmnuAttachments.Name = "cmnuAttachments";
            resources.ApplyResources(this.cmnuAttachments, "cmnuAttachments");
            this.tsmiAView.Name = "tsmiAView";
            resources.ApplyResources(this.tsmiAView, "tsmiAView");
            this.tsmiAView.Click += new System.EventHandler(this.tsmiAView_Click);
            this.tsmiAOpenWith.Name = "tsmiAOpenWith";
            resources.ApplyResources(this.tsmiAOpenWith, "tsmiAOpenWith");
            this.tsmiAOpenWith.Click += new System.EventHandler(this.tsmiAOpenWith_Click);
            this.tsmiAAttach.Name = "tsmiAAttach";
            resources.ApplyResources(this.tsmiAAttach, "tsmiAAttach");
            this.tsmiAAttach.Click += new System.EventHandler(this.tsmiAAttach_Click);
            this.tsmiAReplace.Name = "tsmiAReplace";
            resources.ApplyResources(this.tsmiAReplace, "tsmiAReplace");
            this.tsmiAReplace.Click += new System.EventHandler(this.tsmiAReplace_Click);
            this.tsmiACopyOut.Name = "tsmiACopyOut";
            resources.ApplyResources(this.tsmiACopyOut, "tsmiACopyOut");
            this.tsmiACopyOut.Click += new System.EventHandler(this.tsmiACopyOut_Click);
            this.tsmiASendMail.Name = "tsmiASendMail";
            resources.ApplyResources(this.tsmiASendMail, "tsmiASendMail");
            this.tsmiASendMail.Click += new System.EventHandler(this.tsmiASendMail_Click);
            this.tsmiASendNotification.Name = "tsmiASendNotification";
            resources.ApplyResources(this.tsmiASendNotification, "tsmiASendNotification");
            this.tsmiASendNotification.Click += new System.EventHandler(this.tsmiASendNotification_Click);
            this.tsmiADelete.Name = "tsmiADelete";
            resources.ApplyResources(this.tsmiADelete, "tsmiADelete");
            this.tsmiADelete.Click += new System.EventHandler(this.tsmiADelete_Click);
            this.tsmiARemoveFromPF.Name = "tsmiARemoveFromPF";
            resources.ApplyResources(this.tsmiARemoveFromPF, "tsmiARemoveFromPF");
            this.tsmiARemoveFromPF.Click += new System.EventHandler(this.tsmiARemoveFromPF_Click);
            this.tsmiAShowDetails.Name = "tsmiAShowDetails";
            resources.ApplyResources(this.tsmiAShowDetails, "tsmiAShowDetails");
            this.tsmiAShowDetails.Click += new System.EventHandler(this.tsmiAShowDetails_Click);
            this.tsmiACheckOut.Name = "tsmiACheckOut";
            resources.ApplyResources(this.tsmiACheckOut, "tsmiACheckOut");
            this.tsmiACheckOut.Click += new System.EventHandler(this.tsmiACheckOut_Click);
            this.tsmiACheckIn.Name = "tsmiACheckIn";
            resources.ApplyResources(this.tsmiACheckIn, "tsmiACheckIn");
            this.tsmiACheckIn.Click += new System.EventHandler(this.tsmiACheckIn_Click);
            this.tsmiAAddExternalMarkup.Name = "tsmiAAddExternalMarkup";
            resources.ApplyResources(this.tsmiAAddExternalMarkup, "tsmiAAddExternalMarkup");
            this.tsmiAAddExternalMarkup.Click += new System.EventHandler(this.tsmiAAddExternalMarkup_Click);
            this.tsmiARemove.Name = "tsmiARemove";
            resources.ApplyResources(this.tsmiARemove, "tsmiARemove");
            this.tsmiARemove.Click += new System.EventHandler(this.tsmiARemove_Click);
            this.cmnuProjectCorrespondence.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmCorresView,
                this.tsmCorresNew,
                this.tsmCorresDetails,
                this.tsmCorresReply,
                this.tsmCorresReplyAll,
                this.tsmCorresForward,
                this.tsmCorresRemove,
                this.tsmCorresRefresh,
                this.tsmCorresCopy,
                this.tsmCorresPrint
            });
            this.cmnuProjectCorrespondence.Name = "cmnuProjectCorrespondence";
            resources.ApplyResources(this.cmnuProjectCorrespondence, "cmnuProjectCorrespondence");
            this.tsmCorresView.Name = "tsmCorresView";
            resources.ApplyResources(this.tsmCorresView, "tsmCorresView");
            this.tsmCorresView.Click += new System.EventHandler(this.tsmCorresView_Click);
            this.tsmCorresNew.Name = "tsmCorresNew";
            resources.ApplyResources(this.tsmCorresNew, "tsmCorresNew");
            this.tsmCorresNew.Click += new System.EventHandler(this.tsmCorresNew_Click);
            this.tsmCorresDetails.Name = "tsmCorresDetails";
            resources.ApplyResources(this.tsmCorresDetails, "tsmCorresDetails");
            this.tsmCorresDetails.Click += new System.EventHandler(this.tsmCorresDetails_Click);
            this.tsmCorresReply.Name = "tsmCorresReply";
            resources.ApplyResources(this.tsmCorresReply, "tsmCorresReply");
            this.tsmCorresReply.Click += new System.EventHandler(this.tsmCorresReply_Click);
            this.tsmCorresReplyAll.Name = "tsmCorresReplyAll";
            resources.ApplyResources(this.tsmCorresReplyAll, "tsmCorresReplyAll");
            this.tsmCorresReplyAll.Click += new System.EventHandler(this.tsmCorresReplyAll_Click);
            this.tsmCorresForward.Name = "tsmCorresForward";
            resources.ApplyResources(this.tsmCorresForward, "tsmCorresForward");
            this.tsmCorresForward.Click += new System.EventHandler(this.tsmCorresForward_Click);
            this.tsmCorresRemove.Name = "tsmCorresRemove";
            resources.ApplyResources(this.tsmCorresRemove, "tsmCorresRemove");
            this.tsmCorresRemove.Click += new System.EventHandler(this.tsmCorresRemove_Click);
            this.tsmCorresRefresh.Name = "tsmCorresRefresh";
            resources.ApplyResources(this.tsmCorresRefresh, "tsmCorresRefresh");
            this.tsmCorresRefresh.Click += new System.EventHandler(this.tsmCorresRefresh_Click);
            this.tsmCorresCopy.Name = "tsmCorresCopy";
            resources.ApplyResources(this.tsmCorresCopy, "tsmCorresCopy");
            this.tsmCorresCopy.Click += new System.EventHandler(this.tsmCorresCopy_Click);
            this.tsmCorresPrint.Name = "tsmCorresPrint";
            resources.ApplyResources(this.tsmCorresPrint, "tsmCorresPrint");
            this.tsmCorresPrint.Click += new System.EventHandler(this.tsmCorresPrint_Click);
            this.cmnuTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmTskShowDetails,
                this.tsmAddtask,
                this.tsmTskScheduleOpt,
                this.tsmTskWorkflowOpt,
                this.tsmTskSend,
                this.tsmAddRelatedItem,
                this.tsmTskViewRelatedItem,
                this.tsmTskConfigureMenu,
                this.tsmUpdateApprovalStatusCode,
                this.tsmCompleteTask,
                this.tsmReviseTask,
                this.tsmViewSpecter,
                this.tsmCopySpecterTask,
                this.tsmCopyTask,
                this.tsmTskPasteOpt,
                this.tsmDeleteTask,
                this.tsmTskSendTo,
                this.tsmRemoveFromPersonalFolderTsk,
                this.toolStripSeparator7,
                this.toolStripSeparator8,
                this.toolStripSeparator9,
                this.toolStripSeparator10
            });
            this.cmnuTask.Name = "cmnuProject";
            resources.ApplyResources(this.cmnuTask, "cmnuTask");
            this.cmnuTask.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuTask_Opening);
            this.tsmTskShowDetails.Name = "tsmTskShowDetails";
            resources.ApplyResources(this.tsmTskShowDetails, "tsmTskShowDetails");
            this.tsmTskShowDetails.Click += new System.EventHandler(this.tsmTskShowDetails_Click);
            this.tsmAddtask.Name = "tsmAddtask";
            resources.ApplyResources(this.tsmAddtask, "tsmAddtask");
            this.tsmAddtask.Click += new System.EventHandler(this.tsmAddtask_Click);
            this.tsmTskScheduleOpt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmSchedule,
                this.tsmStartWorkflow,
                this.tsmSheduleStartWorkflow
            });
            this.tsmTskScheduleOpt.Name = "tsmTskScheduleOpt";
            resources.ApplyResources(this.tsmTskScheduleOpt, "tsmTskScheduleOpt");
            this.tsmSchedule.Name = "tsmSchedule";
            resources.ApplyResources(this.tsmSchedule, "tsmSchedule");
            this.tsmSchedule.Click += new System.EventHandler(this.tsmShedule_Click);
            this.tsmStartWorkflow.Name = "tsmStartWorkflow";
            resources.ApplyResources(this.tsmStartWorkflow, "tsmStartWorkflow");
            this.tsmStartWorkflow.Click += new System.EventHandler(this.tsmStartWorkflow_Click);
            this.tsmSheduleStartWorkflow.Name = "tsmSheduleStartWorkflow";
            resources.ApplyResources(this.tsmSheduleStartWorkflow, "tsmSheduleStartWorkflow");
            this.tsmSheduleStartWorkflow.Click += new System.EventHandler(this.tsmSheduleStartWorkflow_Click);
            this.tsmTskWorkflowOpt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmTskShowWorkflow,
                this.tsmTskFlushWorkflow,
                this.tsmTskReAssignTask
            });
            this.tsmTskWorkflowOpt.Name = "tsmTskWorkflowOpt";
            resources.ApplyResources(this.tsmTskWorkflowOpt, "tsmTskWorkflowOpt");
            this.tsmTskShowWorkflow.Name = "tsmTskShowWorkflow";
            resources.ApplyResources(this.tsmTskShowWorkflow, "tsmTskShowWorkflow");
            this.tsmTskShowWorkflow.Click += new System.EventHandler(this.tsmShowWorkflow_Click);
            this.tsmTskFlushWorkflow.Name = "tsmTskFlushWorkflow";
            resources.ApplyResources(this.tsmTskFlushWorkflow, "tsmTskFlushWorkflow");
            this.tsmTskFlushWorkflow.Click += new System.EventHandler(this.tsmFlushWorkflow_Click);
            this.tsmTskReAssignTask.Name = "tsmTskReAssignTask";
            resources.ApplyResources(this.tsmTskReAssignTask, "tsmTskReAssignTask");
            this.tsmTskReAssignTask.Click += new System.EventHandler(this.tsmReAssignTask_Click);
            this.tsmTskSend.Name = "tsmTskSend";
            resources.ApplyResources(this.tsmTskSend, "tsmTskSend");
            this.tsmTskSend.Click += new System.EventHandler(this.tsmTskSend_Click);
            this.tsmAddRelatedItem.Name = "tsmAddRelatedItem";
            resources.ApplyResources(this.tsmAddRelatedItem, "tsmAddRelatedItem");
            this.tsmAddRelatedItem.Click += new System.EventHandler(this.tsmAddRelatedItem_Click);
            this.tsmTskViewRelatedItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmLinkedDocument,
                this.tsmCorrespondence,
                this.toolStripMenuItem3
            });
            this.tsmTskViewRelatedItem.Name = "tsmTskViewRelatedItem";
            resources.ApplyResources(this.tsmTskViewRelatedItem, "tsmTskViewRelatedItem");
            this.tsmLinkedDocument.Name = "tsmLinkedDocument";
            resources.ApplyResources(this.tsmLinkedDocument, "tsmLinkedDocument");
            this.tsmLinkedDocument.Click += new System.EventHandler(this.tsmLinkedDocument_Click);
            this.tsmCorrespondence.Name = "tsmCorrespondence";
            resources.ApplyResources(this.tsmCorrespondence, "tsmCorrespondence");
            this.tsmCorrespondence.Click += new System.EventHandler(this.tsmReferredDoument_Click);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Click += new System.EventHandler(this.tsmCorrespondence_Click);
            resources.ApplyResources(this.tsmTskConfigureMenu, "tsmTskConfigureMenu");
            this.tsmTskConfigureMenu.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tsmTskConfigureMenu.Name = "tsmTskConfigureMenu";
            this.tsmTskConfigureMenu.Click += new System.EventHandler(this.tsmTskConfigureMenu_Click);
            this.tsmUpdateApprovalStatusCode.Name = "tsmUpdateApprovalStatusCode";
            resources.ApplyResources(this.tsmUpdateApprovalStatusCode, "tsmUpdateApprovalStatusCode");
            this.tsmUpdateApprovalStatusCode.Click += new System.EventHandler(this.tsmUpdateApprovalStatusCode_Click);
            this.tsmCompleteTask.Name = "tsmCompleteTask";
            resources.ApplyResources(this.tsmCompleteTask, "tsmCompleteTask");
            this.tsmCompleteTask.Click += new System.EventHandler(this.tsmCompleteTask_Click);
            this.tsmReviseTask.Name = "tsmReviseTask";
            resources.ApplyResources(this.tsmReviseTask, "tsmReviseTask");
            this.tsmReviseTask.Click += new System.EventHandler(this.tsmReviseTask_Click);
            this.tsmViewSpecter.Name = "tsmViewSpecter";
            resources.ApplyResources(this.tsmViewSpecter, "tsmViewSpecter");
            this.tsmViewSpecter.Click += new System.EventHandler(this.tsmViewSpecter_Click);
            this.tsmCopySpecterTask.Name = "tsmCopySpecterTask";
            resources.ApplyResources(this.tsmCopySpecterTask, "tsmCopySpecterTask");
            this.tsmCopySpecterTask.Click += new System.EventHandler(this.tsmCopySpecterTask_Click);
            this.tsmCopyTask.Name = "tsmCopyTask";
            resources.ApplyResources(this.tsmCopyTask, "tsmCopyTask");
            this.tsmCopyTask.Click += new System.EventHandler(this.tsmCopyTask_Click);
            this.tsmTskPasteOpt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmPasteTask,
                this.tsmPasteSpecial
            });
            this.tsmTskPasteOpt.Name = "tsmTskPasteOpt";
            resources.ApplyResources(this.tsmTskPasteOpt, "tsmTskPasteOpt");
            this.tsmPasteTask.Name = "tsmPasteTask";
            resources.ApplyResources(this.tsmPasteTask, "tsmPasteTask");
            this.tsmPasteTask.Click += new System.EventHandler(this.tsmPasteTask_Click);
            this.tsmPasteSpecial.Name = "tsmPasteSpecial";
            resources.ApplyResources(this.tsmPasteSpecial, "tsmPasteSpecial");
            this.tsmPasteSpecial.Click += new System.EventHandler(this.tsmPasteSpecial_Click);
            this.tsmDeleteTask.Name = "tsmDeleteTask";
            resources.ApplyResources(this.tsmDeleteTask, "tsmDeleteTask");
            this.tsmDeleteTask.Click += new System.EventHandler(this.tsmDeleteTask_Click);
            this.tsmTskSendTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsmTskDeskTop,
                this.tsmTskPF
            });
            this.tsmTskSendTo.Name = "tsmTskSendTo";
            resources.ApplyResources(this.tsmTskSendTo, "tsmTskSendTo");
            this.tsmTskDeskTop.Name = "tsmTskDeskTop";
            resources.ApplyResources(this.tsmTskDeskTop, "tsmTskDeskTop");
            this.tsmTskDeskTop.Click += new System.EventHandler(this.desktopCreateShortcutToolStripMenuItem_Click);
            this.tsmTskPF.Name = "tsmTskPF";
            resources.ApplyResources(this.tsmTskPF, "tsmTskPF");
            this.tsmTskPF.Click += new System.EventHandler(this.personalFolderToolStripMenuItem_Click);
            this.tsmRemoveFromPersonalFolderTsk.Name = "tsmRemoveFromPersonalFolderTsk";
            resources.ApplyResources(this.tsmRemoveFromPersonalFolderTsk, "tsmRemoveFromPersonalFolderTsk");
            this.tsmRemoveFromPersonalFolderTsk.Click += new System.EventHandler(this.tsmRemoveFromPersonalFolderTsk_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsOption);
            this.KeyPreview = true;
            this.Name = "frmWrenchExplorer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmWrenchExplorer_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWrenchExplorer_FormClosing);
            this.Load += new System.EventHandler(this.frmWrenchExplorer_Load);
            this.SizeChanged += new System.EventHandler(this.frmWrenchExplorer_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmWrenchExplorer_KeyDown);
            this.cmnuProject.ResumeLayout(false);
            this.cmnuProjs.ResumeLayout(false);
            this.tsOption.ResumeLayout(false);
            this.tsOption.PerformLayout();
            this.pnlObjectDetails.ResumeLayout(false);
            this.pnlObjectDetails.PerformLayout();
            this.pnlObject.ResumeLayout(false);
            this.pnlObject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctObjectIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctWrenchIcon)).EndInit();
            this.navBarGroupControlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdResentList)).EndInit();
            this.cmnuResentItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptRecent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptImage)).EndInit();
            this.cmnuPersonalFolder.ResumeLayout(false);
            this.navBarGroupControlContainer3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlFolders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).EndInit();
            this.pnlFolderSearch.ResumeLayout(false);
            this.grbFolderSearch.ResumeLayout(false);
            this.grbFolderSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchClose)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlList.ResumeLayout(false);
            this.pnlList.PerformLayout();
            this.spltSearch.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltSearch)).EndInit();
            this.spltSearch.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tsOptions.ResumeLayout(false);
            this.tsOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcObjets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPI_attachments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboImgObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPI_ThumpNail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repTextEdit1ssss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIShowDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPI_PF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIDate.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiHasSpecter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPI_readUnread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiModulesImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateNew.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.pnlProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbcOptions)).EndInit();
            this.nbcOptions.ResumeLayout(false);
            this.tsPageBar.ResumeLayout(false);
            this.tsPageBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oDsTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EXPLORER_TREE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalBackgroundLayerComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalGauge2)).EndInit();
            this.cmnuAttachments.ResumeLayout(false);
            this.cmnuProjectCorrespondence.ResumeLayout(false);
            this.cmnuTask.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
