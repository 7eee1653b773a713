using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;

using DevExpress;

using DevExpress.XtraGrid;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;

using System.Runtime.InteropServices;
using DevExpress.XtraNavBar.ViewInfo;

namespace WelleRa
{
    public partial class frmMain : Form
    {

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelleRa.frmMain));
            this.splWorkSpace = new System.Windows.Forms.SplitContainer();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dpWS = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dpHelp = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dpWorkspace = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.navWorkspace = new DevExpress.XtraNavBar.NavBarControl();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnRefreshWS = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txtDashBoard = new System.Windows.Forms.TextBox();
            this.navDashBoard = new DevExpress.XtraNavBar.NavBarControl();
            this.tsTaskBar = new System.Windows.Forms.ToolStrip();
            this.tsbStartMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.TsishowDesktop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPinBulkAttachComments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinBulkAttachAttachments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinBulkAttachMarkUps = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinAdminReports = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinDocSubmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinBulkAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinBulkReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinCustomReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinDashBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinMail = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinMOM = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinPrintManager = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinReassignUser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinBulkReassign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinScanManager = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinTimeSheet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPinWrenchBlog = new System.Windows.Forms.ToolStripMenuItem();
            this.tssPinSeperator = new System.Windows.Forms.ToolStripSeparator();
            this.tsiPersonalPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmControlPanels = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmModule = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGenealogy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDocSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBom = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUtilities = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdminReports = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDocSubmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCustomReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDashBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMom = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintManager = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReassign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkReassign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmScan = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWrenchBlog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkAttachComments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkAttachAttachments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulkAttachMarkups = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWBS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmMailNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTimeSheetNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTakeATour = new System.Windows.Forms.ToolStripMenuItem();
            this.tsihelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiSwitchPlant = new System.Windows.Forms.ToolStripMenuItem();
            this.tsilogoff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiexit = new System.Windows.Forms.ToolStripMenuItem();
            this.tslSpace = new System.Windows.Forms.ToolStripLabel();
            this.tsbShowDesktop = new System.Windows.Forms.ToolStripButton();
            this.tslCancel = new System.Windows.Forms.ToolStripLabel();
            this.tslImage = new System.Windows.Forms.ToolStripLabel();
            this.tslProcessing = new System.Windows.Forms.ToolStripLabel();
            this.tslOutBoxImage = new System.Windows.Forms.ToolStripLabel();
            this.nbgWindow = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiSwitchToClassicView = new DevExpress.XtraNavBar.NavBarItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.timMailIntervel = new System.Windows.Forms.Timer();
            this.imlImages = new System.Windows.Forms.ImageList();
            this.timMessage = new System.Windows.Forms.Timer();
            this.timPDFReport = new System.Windows.Forms.Timer();
            this.imgImages32 = new System.Windows.Forms.ImageList();

            this.cmsPinItems = new System.Windows.Forms.ContextMenuStrip();
            this.cmnuPin = new System.Windows.Forms.ToolStripMenuItem();

            this.cmsUnpinItems = new System.Windows.Forms.ContextMenuStrip();
            this.cmnuUnpin = new System.Windows.Forms.ToolStripMenuItem();

            ((System.ComponentModel.ISupportInitialize)(this.splWorkSpace)).BeginInit();
            this.splWorkSpace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.hideContainerLeft.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.panel2.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dpWS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navWorkspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navDashBoard)).BeginInit();
            this.tsTaskBar.SuspendLayout();
            this.cmsPinItems.SuspendLayout();
            this.cmsUnpinItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // splWorkSpace
            // 
            resources.ApplyResources(this.splWorkSpace, "splWorkSpace");
            this.splWorkSpace.Name = "splWorkSpace";
            // 
            // splWorkSpace.Panel1
            // 
            resources.ApplyResources(this.splWorkSpace.Panel1, "splWorkSpace.Panel1");
            // 
            // splWorkSpace.Panel2
            // 
            resources.ApplyResources(this.splWorkSpace.Panel2, "splWorkSpace.Panel2");
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            // 
            // splitContainerControl1.Panel2
            // 
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 410;
            // 
            // hideContainerLeft
            // 
            this.hideContainerLeft.Controls.Add(this.dockPanel2);

            resources.ApplyResources(this.hideContainerLeft, "hideContainerLeft");
            this.hideContainerLeft.Name = "hideContainerLeft";
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.controlContainer3);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel2.ID = new System.Guid("397e85e6-1a99-4f31-8caa-25bb9b61c65a");

            resources.ApplyResources(this.dockPanel2, "dockPanel2");
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.OriginalSize = new System.Drawing.Size(0, 0);
            this.dockPanel2.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel2.SavedIndex = 0;
            this.dockPanel2.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            // 
            // controlContainer3
            // 
            this.controlContainer3.Controls.Add(this.splitter1);
            this.controlContainer3.Controls.Add(this.panel1);
            this.controlContainer3.Controls.Add(this.panel2);
            resources.ApplyResources(this.controlContainer3, "controlContainer3");
            this.controlContainer3.Name = "controlContainer3";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;

            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.navBarControl1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";

            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = null;
            this.navBarControl1.ContentButtonHint = null;

            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBox2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.controlContainer1);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.ID = new System.Guid("f5565bb2-3e2e-4611-a8c4-30d387fab847");

            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(0, 0);
            this.dockPanel1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.SavedIndex = 0;
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            // 
            // dpWS
            // 
            this.dpWS.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.dpWS.Controls.Add(this.dockPanel1_Container);
            this.dpWS.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;

            resources.ApplyResources(this.dpWS, "dpWS");
            this.dpWS.ID = new System.Guid("b5e5dc3b-1521-4655-bf8e-d2747a116b97");
            this.dpWS.Name = "dpWS";
            this.dpWS.OriginalSize = new System.Drawing.Size(0, 0);
            this.dpWS.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpWS.SavedIndex = 0;
            this.dpWS.Tabbed = true;
            this.dpWS.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            // 
            // dockPanel1_Container
            // 
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // dpHelp
            // 
            this.dpHelp.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpHelp.FloatSize = new System.Drawing.Size(121, 200);
            this.dpHelp.ID = new System.Guid("3a113b53-a41a-4afd-8126-936862ad68e4");

            resources.ApplyResources(this.dpHelp, "dpHelp");
            this.dpHelp.Name = "dpHelp";
            this.dpHelp.OriginalSize = new System.Drawing.Size(0, 0);
            this.dpHelp.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpHelp.SavedIndex = 0;

            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // dpWorkspace

            this.dpWorkspace.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpWorkspace.FloatSize = new System.Drawing.Size(200, 295);
            this.dpWorkspace.ID = new System.Guid("c8c4ee99-3380-48bd-a1bd-51ac5647f67c");

            resources.ApplyResources(this.dpWorkspace, "dpWorkspace");
            this.dpWorkspace.Name = "dpWorkspace";
            this.dpWorkspace.OriginalSize = new System.Drawing.Size(0, 0);
            this.dpWorkspace.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpWorkspace.SavedIndex = 0;
            this.dpWorkspace.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            // 
            // dockPanel3_Container
            // 
            resources.ApplyResources(this.dockPanel3_Container, "dockPanel3_Container");
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            // 
            // txtDetails
            // 
            this.txtDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtDetails, "txtDetails");
            this.txtDetails.Name = "txtDetails";
            // 
            // navWorkspace
            // 
            this.navWorkspace.ActiveGroup = null;
            this.navWorkspace.ContentButtonHint = null;

            resources.ApplyResources(this.navWorkspace, "navWorkspace");
            this.navWorkspace.Name = "navWorkspace";
            this.navWorkspace.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth1")));
            // 
            // controlContainer2
            // 
            resources.ApplyResources(this.controlContainer2, "controlContainer2");
            this.controlContainer2.Name = "controlContainer2";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnRefreshWS
            // 
            resources.ApplyResources(this.btnRefreshWS, "btnRefreshWS");
            this.btnRefreshWS.Name = "btnRefreshWS";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // txtDashBoard
            // 
            this.txtDashBoard.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtDashBoard, "txtDashBoard");
            this.txtDashBoard.Name = "txtDashBoard";
            this.txtDashBoard.ReadOnly = true;
            // 
            // navDashBoard
            // 
            this.navDashBoard.ActiveGroup = null;
            this.navDashBoard.AllowDrop = false;
            this.navDashBoard.Appearance.Item.Options.UseTextOptions = true;
            this.navDashBoard.Appearance.Item.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.navDashBoard.Appearance.Item.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.navDashBoard.Appearance.Item.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.navDashBoard.ContentButtonHint = null;
            resources.ApplyResources(this.navDashBoard, "navDashBoard");
            this.navDashBoard.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navDashBoard.Name = "navDashBoard";
            this.navDashBoard.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth2")));
            this.navDashBoard.View = new DevExpress.XtraNavBar.ViewInfo.VSToolBoxViewInfoRegistrator();
            // 
            // tsTaskBar
            // 
            resources.ApplyResources(this.tsTaskBar, "tsTaskBar");
            this.tsTaskBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTaskBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbStartMenu,
            this.tslSpace,
            this.tsbShowDesktop,
            this.tslCancel,
            this.tslImage,
            this.tslProcessing,
            this.tslOutBoxImage});
            this.tsTaskBar.Name = "tsTaskBar";
            // 
            // tsbStartMenu
            // 
            this.tsbStartMenu.AutoToolTip = false;
            this.tsbStartMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsishowDesktop,
            this.toolStripSeparator1,
            this.tsmPinBulkAttachComments,
            this.tsmPinBulkAttachAttachments,
            this.tsmPinBulkAttachMarkUps,
            this.tsmPinAdminReports,
            this.tsmPinDocSubmittal,
            this.tsmPinBulkAttach,
            this.tsmPinBulkReplace,
            this.tsmPinCustomReport,
            this.tsmPinDashBoard,
            this.tsmPinMail,
            this.tsmPinMOM,
            this.tsmPinPrintManager,
            this.tsmPinReassignUser,
            this.tsmPinBulkReassign,
            this.tsmPinScanManager,
            this.tsmPinTimeSheet,
            this.tsmPinTransmittal,
            this.tsmPinWrenchBlog,
            this.tssPinSeperator,
            this.tsiPersonalPreferences,
            this.tsmControlPanels,
            this.toolStripSeparator4,
            this.tsmModule,
            this.tsmRecent,
            this.toolStripSeparator2,
            this.tsiAbout,
            this.tsmTakeATour,
            this.tsihelp,
            this.toolStripSeparator3,
            this.tsiSwitchPlant,
            this.tsilogoff,
            this.tsiexit});
            resources.ApplyResources(this.tsbStartMenu, "tsbStartMenu");
            this.tsbStartMenu.Name = "tsbStartMenu";
            this.tsbStartMenu.DropDownOpening += new System.EventHandler(this.tsbStartMenu_DropDownOpening);
            this.tsbStartMenu.Click += new System.EventHandler(this.tsbStartMenu_Click);
            // 
            // TsishowDesktop
            // 
            resources.ApplyResources(this.TsishowDesktop, "TsishowDesktop");
            this.TsishowDesktop.Name = "TsishowDesktop";
            this.TsishowDesktop.Click += new System.EventHandler(this.TsishowDesktop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmPinBulkAttachComments
            // 
            this.tsmPinBulkAttachComments.Name = "tsmPinBulkAttachComments";
            resources.ApplyResources(this.tsmPinBulkAttachComments, "tsmPinBulkAttachComments");
            this.tsmPinBulkAttachComments.Click += new System.EventHandler(this.tsmPinBulkAttachComments_Click);
            this.tsmPinBulkAttachComments.MouseUp += new MouseEventHandler(this.tsmPinBulkAttachComments_MouseUp);
            // 
            // tsmPinBulkAttachAttachments
            // 
            this.tsmPinBulkAttachAttachments.Name = "tsmPinBulkAttachAttachments";
            resources.ApplyResources(this.tsmPinBulkAttachAttachments, "tsmPinBulkAttachAttachments");
            this.tsmPinBulkAttachAttachments.Click += new System.EventHandler(this.tsmPinBulkAttachAttachments_Click);
            this.tsmPinBulkAttachAttachments.MouseUp += new MouseEventHandler(this.tsmPinBulkAttachAttachments_MouseUp);
            // 
            // tsmPinBulkAttachMarkUps
            // 
            this.tsmPinBulkAttachMarkUps.Name = "tsmPinBulkAttachMarkUps";
            resources.ApplyResources(this.tsmPinBulkAttachMarkUps, "tsmPinBulkAttachMarkUps");
            this.tsmPinBulkAttachMarkUps.Click += new System.EventHandler(this.tsmPinBulkAttachMarkUps_Click);
            this.tsmPinBulkAttachMarkUps.MouseUp += new MouseEventHandler(this.tsmPinBulkAttachMarkUps_MouseUp);
            // 
            // tsmPinAdminReports
            // 
            resources.ApplyResources(this.tsmPinAdminReports, "tsmPinAdminReports");
            this.tsmPinAdminReports.Name = "tsmPinAdminReports";
            this.tsmPinAdminReports.Click += new System.EventHandler(this.tsmAdminReports_Click);
            this.tsmPinAdminReports.MouseUp += new MouseEventHandler(this.tsmPinAdminReports_MouseUp);
            // 
            // tsmPinDocSubmittal
            // 
            resources.ApplyResources(this.tsmPinDocSubmittal, "tsmPinDocSubmittal");
            this.tsmPinDocSubmittal.Name = "tsmPinDocSubmittal";
            this.tsmPinDocSubmittal.Click += new System.EventHandler(this.tsmPinDocSubmittal_Click);
            this.tsmPinDocSubmittal.MouseUp += new MouseEventHandler(this.tsmPinDocSubmittal_MouseUp);
            // 
            // tsmPinBulkAttach
            // 
            resources.ApplyResources(this.tsmPinBulkAttach, "tsmPinBulkAttach");
            this.tsmPinBulkAttach.Name = "tsmPinBulkAttach";
            this.tsmPinBulkAttach.Click += new System.EventHandler(this.tsmBulkAttach_Click);
            this.tsmPinBulkAttach.MouseUp += new MouseEventHandler(this.tsmPinBulkAttach_MouseUp);
            // 
            // tsmPinBulkReplace
            // 
            resources.ApplyResources(this.tsmPinBulkReplace, "tsmPinBulkReplace");
            this.tsmPinBulkReplace.Name = "tsmPinBulkReplace";
            this.tsmPinBulkReplace.Click += new System.EventHandler(this.tsmBulkReplace_Click);
            this.tsmPinBulkReplace.MouseUp += new MouseEventHandler(this.tsmPinBulkReplace_MouseUp);
            // 
            // tsmPinCustomReport
            // 
            resources.ApplyResources(this.tsmPinCustomReport, "tsmPinCustomReport");
            this.tsmPinCustomReport.Name = "tsmPinCustomReport";
            this.tsmPinCustomReport.Click += new System.EventHandler(this.tsmCustomReport_Click);
            this.tsmPinCustomReport.MouseUp += new MouseEventHandler(this.tsmPinCustomReport_MouseUp);
            // 
            // tsmPinDashBoard
            // 
            resources.ApplyResources(this.tsmPinDashBoard, "tsmPinDashBoard");
            this.tsmPinDashBoard.Name = "tsmPinDashBoard";
            this.tsmPinDashBoard.Click += new System.EventHandler(this.tsmDashBoard_Click);
            this.tsmPinDashBoard.MouseUp += new MouseEventHandler(this.tsmPinDashBoard_MouseUp);
            // 
            // tsmPinMail
            // 
            resources.ApplyResources(this.tsmPinMail, "tsmPinMail");
            this.tsmPinMail.Name = "tsmPinMail";
            this.tsmPinMail.Click += new System.EventHandler(this.tsmMail_Click);
            this.tsmPinMail.MouseUp += new MouseEventHandler(this.tsmPinMail_MouseUp);
            // 
            // tsmPinMOM
            // 
            resources.ApplyResources(this.tsmPinMOM, "tsmPinMOM");
            this.tsmPinMOM.Name = "tsmPinMOM";
            this.tsmPinMOM.Click += new System.EventHandler(this.tsmMom_Click);
            this.tsmPinMOM.MouseUp += new MouseEventHandler(this.tsmPinMOM_MouseUp);
            // 
            // tsmPinPrintManager
            // 
            resources.ApplyResources(this.tsmPinPrintManager, "tsmPinPrintManager");
            this.tsmPinPrintManager.Name = "tsmPinPrintManager";
            this.tsmPinPrintManager.Click += new System.EventHandler(this.tsmPrintManager_Click);
            this.tsmPinPrintManager.MouseUp += new MouseEventHandler(this.tsmPinPrintManager_MouseUp);
            // 
            // tsmPinReassignUser
            // 
            resources.ApplyResources(this.tsmPinReassignUser, "tsmPinReassignUser");
            this.tsmPinReassignUser.Name = "tsmPinReassignUser";
            this.tsmPinReassignUser.Click += new System.EventHandler(this.tsmReassign_Click);
            this.tsmPinReassignUser.MouseUp += new MouseEventHandler(this.tsmPinReassignUser_MouseUp);
            // 
            // tsmPinBulkReassign
            // 
            this.tsmPinBulkReassign.Image = ((System.Drawing.Image)(WelleRa.Properties.Resources.Import_Users1));
            this.tsmPinBulkReassign.Name = "tsmPinBulkReassign";
            resources.ApplyResources(this.tsmPinBulkReassign, "tsmPinBulkReassign");
            this.tsmPinBulkReassign.Click += new System.EventHandler(this.tsmBulkReassign_Click);
            this.tsmPinBulkReassign.MouseUp += new MouseEventHandler(this.tsmPinBulkReassign_MouseUp);
            // 
            // tsmPinScanManager
            // 
            resources.ApplyResources(this.tsmPinScanManager, "tsmPinScanManager");
            this.tsmPinScanManager.Name = "tsmPinScanManager";
            this.tsmPinScanManager.Click += new System.EventHandler(this.tsmScan_Click);
            this.tsmPinScanManager.MouseUp += new MouseEventHandler(this.tsmPinScanManager_MouseUp);
            // 
            // tsmPinTimeSheet
            // 
            resources.ApplyResources(this.tsmPinTimeSheet, "tsmPinTimeSheet");
            this.tsmPinTimeSheet.Name = "tsmPinTimeSheet";
            this.tsmPinTimeSheet.Click += new System.EventHandler(this.tsmTimeSheet_Click);
            this.tsmPinTimeSheet.MouseUp += new MouseEventHandler(this.tsmPinTimeSheet_MouseUp);
            // 
            // tsmPinTransmittal
            // 
            resources.ApplyResources(this.tsmPinTransmittal, "tsmPinTransmittal");
            this.tsmPinTransmittal.Name = "tsmPinTransmittal";
            this.tsmPinTransmittal.Click += new System.EventHandler(this.tsmTransmittal_Click);
            this.tsmPinTransmittal.MouseUp += new MouseEventHandler(this.tsmPinTransmittal_MouseUp);
            // 
            // tsmPinWrenchBlog
            // 
            resources.ApplyResources(this.tsmPinWrenchBlog, "tsmPinWrenchBlog");
            this.tsmPinWrenchBlog.Name = "tsmPinWrenchBlog";
            this.tsmPinWrenchBlog.Click += new System.EventHandler(this.tsmWrenchBlog_Click);
            this.tsmPinWrenchBlog.MouseUp += new MouseEventHandler(this.tsmPinWrenchBlog_MouseUp);
            // 
            // tssPinSeperator
            // 
            this.tssPinSeperator.Name = "tssPinSeperator";
            resources.ApplyResources(this.tssPinSeperator, "tssPinSeperator");
            // 
            // tsiPersonalPreferences
            // 
            resources.ApplyResources(this.tsiPersonalPreferences, "tsiPersonalPreferences");
            this.tsiPersonalPreferences.Name = "tsiPersonalPreferences";
            this.tsiPersonalPreferences.Click += new System.EventHandler(this.tsiPersonalPreferences_Click);
            // 
            // tsmControlPanels
            // 
            resources.ApplyResources(this.tsmControlPanels, "tsmControlPanels");
            this.tsmControlPanels.Name = "tsmControlPanels";
            this.tsmControlPanels.Click += new System.EventHandler(this.tsmControlPanels_Click);


            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmModule
            // 
            this.tsmModule.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDCN,
            this.tsmGenealogy,
            this.tsmProject,
            this.tsmSearch,
            this.tsmUtilities,
            this.tsmWBS,
            this.toolStripSeparator5,
            this.tsmMailNew,
            this.tsmTimeSheetNew});
            resources.ApplyResources(this.tsmModule, "tsmModule");
            this.tsmModule.Name = "tsmModule";
            // 
            // tsmDCN
            // 
            this.tsmDCN.Name = "tsmDCN";
            resources.ApplyResources(this.tsmDCN, "tsmDCN");
            this.tsmDCN.Click += new System.EventHandler(this.tsmDCN_Click);
            // 
            // tsmGenealogy
            // 
            resources.ApplyResources(this.tsmGenealogy, "tsmGenealogy");
            this.tsmGenealogy.Name = "tsmGenealogy";
            this.tsmGenealogy.Click += new System.EventHandler(this.tsmGenealogy_Click);
            // 
            // tsmProject
            // 
            this.tsmProject.Name = "tsmProject";
            resources.ApplyResources(this.tsmProject, "tsmProject");
            this.tsmProject.Click += new System.EventHandler(this.tsmProject_Click);
            // 
            // tsmSearch
            // 
            this.tsmSearch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDocSearch,
            this.tsmPart,
            this.tsmBom});
            resources.ApplyResources(this.tsmSearch, "tsmSearch");
            this.tsmSearch.Name = "tsmSearch";
            // 
            // tsmDocSearch
            // 
            resources.ApplyResources(this.tsmDocSearch, "tsmDocSearch");
            this.tsmDocSearch.Name = "tsmDocSearch";
            this.tsmDocSearch.Click += new System.EventHandler(this.tsmDocSearch_Click);
            // 
            // tsmPart
            // 
            resources.ApplyResources(this.tsmPart, "tsmPart");
            this.tsmPart.Name = "tsmPart";
            this.tsmPart.Click += new System.EventHandler(this.tsmPart_Click);
            // 
            // tsmBom
            // 
            resources.ApplyResources(this.tsmBom, "tsmBom");
            this.tsmBom.Name = "tsmBom";
            this.tsmBom.Click += new System.EventHandler(this.tsmBom_Click);
            // 
            // tsmUtilities
            // 
            this.tsmUtilities.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAdminReports,
            this.tsmDocSubmittal,
            this.tsmBulkReplace,
            this.tsmCustomReport,
            this.tsmDashBoard,
            this.tsmMom,
            this.tsmPrintManager,
            this.tsmReassign,
            this.tsmBulkReassign,
            this.tsmScan,
            this.tsmTransmittal,
            this.tsmWrenchBlog,
            this.tsmBulkAttach,
            this.tsmBulkAttachComments,
            this.tsmBulkAttachAttachments,
            this.tsmBulkAttachMarkups});
            resources.ApplyResources(this.tsmUtilities, "tsmUtilities");
            this.tsmUtilities.Name = "tsmUtilities";
            // 
            // tsmAdminReports
            // 
            resources.ApplyResources(this.tsmAdminReports, "tsmAdminReports");
            this.tsmAdminReports.Name = "tsmAdminReports";
            this.tsmAdminReports.Click += new System.EventHandler(this.tsmAdminReports_Click);
            this.tsmAdminReports.MouseUp += new MouseEventHandler(this.tsmAdminReports_MouseUp);
            // 
            // tsmDocSubmittal
            // 
            resources.ApplyResources(this.tsmDocSubmittal, "tsmDocSubmittal");
            this.tsmDocSubmittal.Name = "tsmDocSubmittal";
            this.tsmDocSubmittal.Click += new System.EventHandler(this.tsmDocSubmittal_Click);
            this.tsmDocSubmittal.MouseUp += new MouseEventHandler(this.tsmDocSubmittal_MouseUp);
            // 
            // tsmBulkReplace
            // 
            resources.ApplyResources(this.tsmBulkReplace, "tsmBulkReplace");
            this.tsmBulkReplace.Name = "tsmBulkReplace";
            this.tsmBulkReplace.Click += new System.EventHandler(this.tsmBulkReplace_Click);
            this.tsmBulkReplace.MouseUp += new MouseEventHandler(this.tsmBulkReplace_MouseUp);
            // 
            // tsmCustomReport
            // 
            resources.ApplyResources(this.tsmCustomReport, "tsmCustomReport");
            this.tsmCustomReport.Name = "tsmCustomReport";
            this.tsmCustomReport.Click += new System.EventHandler(this.tsmCustomReport_Click);
            this.tsmCustomReport.MouseUp += new MouseEventHandler(this.tsmCustomReport_MouseUp);
            // 
            // tsmDashBoard
            // 
            resources.ApplyResources(this.tsmDashBoard, "tsmDashBoard");
            this.tsmDashBoard.Name = "tsmDashBoard";
            this.tsmDashBoard.Click += new System.EventHandler(this.tsmDashBoard_Click);
            this.tsmDashBoard.MouseUp += new MouseEventHandler(this.tsmDashBoard_MouseUp);
            // 
            // tsmMom
            // 
            resources.ApplyResources(this.tsmMom, "tsmMom");
            this.tsmMom.Name = "tsmMom";
            this.tsmMom.Click += new System.EventHandler(this.tsmMom_Click);
            this.tsmMom.MouseUp += new MouseEventHandler(this.tsmMom_MouseUp);
            // 
            // tsmPrintManager
            // 
            resources.ApplyResources(this.tsmPrintManager, "tsmPrintManager");
            this.tsmPrintManager.Name = "tsmPrintManager";
            this.tsmPrintManager.Click += new System.EventHandler(this.tsmPrintManager_Click);
            this.tsmPrintManager.MouseUp += new MouseEventHandler(this.tsmPrintManager_MouseUp);
            // 
            // tsmReassign
            // 
            resources.ApplyResources(this.tsmReassign, "tsmReassign");
            this.tsmReassign.Name = "tsmReassign";
            this.tsmReassign.Click += new System.EventHandler(this.tsmReassign_Click);
            this.tsmReassign.MouseUp += new MouseEventHandler(this.tsmReassign_MouseUp);
            // 
            // tsmBulkReassign
            // 
            this.tsmBulkReassign.Image = ((System.Drawing.Image)(WelleRa.Properties.Resources.Import_Users));
            this.tsmBulkReassign.Name = "tsmBulkReassign";
            resources.ApplyResources(this.tsmBulkReassign, "tsmBulkReassign");
            this.tsmBulkReassign.Click += new System.EventHandler(this.tsmBulkReassign_Click);
            this.tsmBulkReassign.MouseUp += new MouseEventHandler(this.tsmBulkReassign_MouseUp);
            // 
            // tsmScan
            // 
            resources.ApplyResources(this.tsmScan, "tsmScan");
            this.tsmScan.Name = "tsmScan";
            this.tsmScan.Click += new System.EventHandler(this.tsmScan_Click);
            this.tsmScan.MouseUp += new MouseEventHandler(this.tsmScan_MouseUp);
            // 
            // tsmTransmittal
            // 
            resources.ApplyResources(this.tsmTransmittal, "tsmTransmittal");
            this.tsmTransmittal.Name = "tsmTransmittal";
            this.tsmTransmittal.Click += new System.EventHandler(this.tsmTransmittal_Click);
            this.tsmTransmittal.MouseUp += new MouseEventHandler(this.tsmTransmittal_MouseUp);
            // 
            // tsmWrenchBlog
            // 
            resources.ApplyResources(this.tsmWrenchBlog, "tsmWrenchBlog");
            this.tsmWrenchBlog.Name = "tsmWrenchBlog";
            this.tsmWrenchBlog.Click += new System.EventHandler(this.tsmWrenchBlog_Click);
            this.tsmWrenchBlog.MouseUp += new MouseEventHandler(this.tsmWrenchBlog_MouseUp);
            // 
            // tsmBulkAttach
            // 
            resources.ApplyResources(this.tsmBulkAttach, "tsmBulkAttach");
            this.tsmBulkAttach.Name = "tsmBulkAttach";
            this.tsmBulkAttach.Click += new System.EventHandler(this.tsmBulkAttach_Click);
            this.tsmBulkAttach.MouseUp += new MouseEventHandler(this.tsmBulkAttach_MouseUp);
            // 
            // tsmBulkAttachComments
            // 
            resources.ApplyResources(this.tsmBulkAttachComments, "tsmBulkAttachComments");
            this.tsmBulkAttachComments.Name = "tsmBulkAttachComments";
            this.tsmBulkAttachComments.Click += new System.EventHandler(this.tsmBulkAttachComments_Click);
            this.tsmBulkAttachComments.MouseUp += new MouseEventHandler(this.tsmBulkAttachComments_MouseUp);
            // 
            // tsmBulkAttachAttachments
            // 
            resources.ApplyResources(this.tsmBulkAttachAttachments, "tsmBulkAttachAttachments");
            this.tsmBulkAttachAttachments.Name = "tsmBulkAttachAttachments";
            this.tsmBulkAttachAttachments.Click += new System.EventHandler(this.tsmBulkAttachAttachments_Click);
            this.tsmBulkAttachAttachments.MouseUp += new MouseEventHandler(this.tsmBulkAttachAttachments_MouseUp);
            // 
            // tsmBulkAttachMarkups
            // 
            resources.ApplyResources(this.tsmBulkAttachMarkups, "tsmBulkAttachMarkups");
            this.tsmBulkAttachMarkups.Name = "tsmBulkAttachMarkups";
            this.tsmBulkAttachMarkups.Click += new System.EventHandler(this.tsmBulkAttachMarkups_Click);
            this.tsmBulkAttachMarkups.MouseUp += new MouseEventHandler(this.tsmBulkAttachMarkups_MouseUp);
            // 
            // tsmWBS
            // 
            this.tsmWBS.Name = "tsmWBS";
            resources.ApplyResources(this.tsmWBS, "tsmWBS");
            this.tsmWBS.Click += new System.EventHandler(this.tsmWBS_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsmMailNew
            // 
            resources.ApplyResources(this.tsmMailNew, "tsmMailNew");
            this.tsmMailNew.Name = "tsmMailNew";
            this.tsmMailNew.Click += new System.EventHandler(this.tsmMailNew_Click);
            this.tsmMailNew.MouseUp += new MouseEventHandler(this.tsmMailNew_MouseUp);
            // 
            // tsmTimeSheetNew
            // 
            resources.ApplyResources(this.tsmTimeSheetNew, "tsmTimeSheetNew");
            this.tsmTimeSheetNew.Name = "tsmTimeSheetNew";
            this.tsmTimeSheetNew.Click += new System.EventHandler(this.tsmTimeSheetNew_Click);
            this.tsmTimeSheetNew.MouseUp += new MouseEventHandler(this.tsmTimeSheetNew_MouseUp);
            // 
            // tsmRecent
            // 
            resources.ApplyResources(this.tsmRecent, "tsmRecent");
            this.tsmRecent.Name = "tsmRecent";
            this.tsmRecent.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsmRecent_DropDownItemClicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsiAbout
            // 
            resources.ApplyResources(this.tsiAbout, "tsiAbout");
            this.tsiAbout.Name = "tsiAbout";
            this.tsiAbout.Click += new System.EventHandler(this.tsiAbout_Click);
            // 
            // tsmTakeATour
            // 
            resources.ApplyResources(this.tsmTakeATour, "tsmTakeATour");
            this.tsmTakeATour.Name = "tsmTakeATour";
            this.tsmTakeATour.Click += new System.EventHandler(this.tsmTakeATour_Click);
            // 
            // tsihelp
            // 
            this.tsihelp.Name = "tsihelp";
            resources.ApplyResources(this.tsihelp, "tsihelp");
            this.tsihelp.Click += new System.EventHandler(this.tsihelp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsiSwitchPlant
            // 
            resources.ApplyResources(this.tsiSwitchPlant, "tsiSwitchPlant");
            this.tsiSwitchPlant.Name = "tsiSwitchPlant";
            this.tsiSwitchPlant.Click += new System.EventHandler(this.tsiSwitchPlant_Click);
            // 
            // tsilogoff
            // 
            resources.ApplyResources(this.tsilogoff, "tsilogoff");
            this.tsilogoff.Name = "tsilogoff";
            this.tsilogoff.Click += new System.EventHandler(this.tsilogoff_Click);
            // 
            // tsiexit
            // 
            resources.ApplyResources(this.tsiexit, "tsiexit");
            this.tsiexit.Name = "tsiexit";
            this.tsiexit.Click += new System.EventHandler(this.tsiexit_Click);
            // 
            // tslSpace
            // 
            this.tslSpace.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslSpace.Name = "tslSpace";
            resources.ApplyResources(this.tslSpace, "tslSpace");
            // 
            // tsbShowDesktop
            // 
            this.tsbShowDesktop.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbShowDesktop.AutoToolTip = false;
            this.tsbShowDesktop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowDesktop.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.tsbShowDesktop, "tsbShowDesktop");
            this.tsbShowDesktop.Name = "tsbShowDesktop";
            this.tsbShowDesktop.Click += new System.EventHandler(this.tsbShowDesktop_Click);
            // 
            // tslCancel
            // 
            this.tslCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.tslCancel, "tslCancel");
            this.tslCancel.Name = "tslCancel";
            this.tslCancel.Click += new System.EventHandler(this.tslCancel_Click);
            // 
            // tslImage
            // 
            this.tslImage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tslImage.Name = "tslImage";
            resources.ApplyResources(this.tslImage, "tslImage");
            // 
            // tslProcessing
            // 
            this.tslProcessing.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslProcessing.Name = "tslProcessing";
            resources.ApplyResources(this.tslProcessing, "tslProcessing");
            this.tslProcessing.Click += new System.EventHandler(this.tslProcessing_Click);
            // 
            // tslOutBoxImage
            // 
            this.tslOutBoxImage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslOutBoxImage.Name = "tslOutBoxImage";
            resources.ApplyResources(this.tslOutBoxImage, "tslOutBoxImage");
            this.tslOutBoxImage.Click += new System.EventHandler(this.tslOutBoxImage_Click);
            // 
            // nbgWindow
            // 
            resources.ApplyResources(this.nbgWindow, "nbgWindow");
            this.nbgWindow.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgWindow.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSwitchToClassicView)});
            this.nbgWindow.Name = "nbgWindow";
            this.nbgWindow.Tag = "MAIN";
            // 
            // nbiSwitchToClassicView
            // 
            this.nbiSwitchToClassicView.CanDrag = false;
            resources.ApplyResources(this.nbiSwitchToClassicView, "nbiSwitchToClassicView");
            this.nbiSwitchToClassicView.Name = "nbiSwitchToClassicView";

            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // timMailIntervel
            // 
            this.timMailIntervel.Interval = 60000;
            this.timMailIntervel.Tick += new System.EventHandler(this.timMailIntervel_Tick);
            // 
            // imlImages
            // 
            this.imlImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlImages.ImageStream")));
            this.imlImages.TransparentColor = System.Drawing.Color.Transparent;
            this.imlImages.Images.SetKeyName(0, "Get Mail Error-16x16.png");
            this.imlImages.Images.SetKeyName(1, "mail1.gif");
            this.imlImages.Images.SetKeyName(2, "Get mail-16x16.png");
            this.imlImages.Images.SetKeyName(3, "System-Security-Warning-16x16.png");
            this.imlImages.Images.SetKeyName(4, "System-Security-Warning-32x32.png");
            // 
            // timMessage
            // 
            this.timMessage.Interval = 1000;
            this.timMessage.Tick += new System.EventHandler(this.timMessage_Tick);
            // 
            // timPDFReport
            // 
            this.timPDFReport.Interval = 1000;
            this.timPDFReport.Tick += new System.EventHandler(this.timPDFReport_Tick);
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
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
            // 
            // cmsPinItems
            // 

            this.cmsPinItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmnuPin });
            this.cmsPinItems.Name = "cmsPinItems";
            resources.ApplyResources(this.cmsPinItems, "cmsPinItems");
            this.cmsPinItems.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.cmsPinItems_Closing);
            this.cmsPinItems.Opening += new System.ComponentModel.CancelEventHandler(this.cmsPinItems_Opening);
            // 
            // cmnuPin
            resources.ApplyResources(this.cmnuPin, "cmnuPin");
            this.cmnuPin.Name = "cmnuPin";
            this.cmnuPin.Click += new System.EventHandler(this.cmnuPin_Click);
            //  
            // cmsUnpinItems
            // 

            this.cmsUnpinItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmnuUnpin });
            this.cmsUnpinItems.Name = "cmsUnpinItems";
            resources.ApplyResources(this.cmsUnpinItems, "cmsUnpinItems");
            this.cmsUnpinItems.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.cmsUnpinItems_Closing);
            this.cmsUnpinItems.Opening += new System.ComponentModel.CancelEventHandler(this.cmsUnpinItems_Opening);
            // 
            // cmnuUnpin
            resources.ApplyResources(this.cmnuUnpin, "cmnuUnpin");
            this.cmnuUnpin.Name = "cmnuUnpin";
            this.cmnuUnpin.Click += new System.EventHandler(this.cmnuUnpin_Click);
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tsTaskBar);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splWorkSpace)).EndInit();
            this.splWorkSpace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.hideContainerLeft.ResumeLayout(false);
            this.dockPanel2.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.dockPanel1.ResumeLayout(false);
            this.dpWS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navWorkspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navDashBoard)).EndInit();
            this.tsTaskBar.ResumeLayout(false);
            this.tsTaskBar.PerformLayout();
            this.cmsPinItems.ResumeLayout(false);
            this.cmsUnpinItems.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
