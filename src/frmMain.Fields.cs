/*
 * Holds the state shared by every part of the partial frmMain class, and builds and tears down the
 * form. The fields fall into four groups: a Tools object with dialog and explorer references,
 * values read at startup, background threads with static stop flags, and one reference per module
 * window. Each module reference stays null until that window is first opened. The designer's
 * controls are declared here but are only assigned when the constructor runs InitializeComponent,
 * so every handler in the other parts depends on that call having finished. Dispose releases the
 * designer's component container before the base form's own resources.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using Shared;
using System.Windows.Forms;

namespace WelleRa
{
    // The fields of the designer's controls, the constructor and Dispose: the part of frmMain
    // that the first commit lacks.
    public partial class frmMain
    {
        #region Fields

        /// <summary>
        /// Container for the components the designer creates that are not child controls; disposing
        /// it disposes each of them. It can stay null when the designer registers nothing, which is
        /// why Dispose checks it.
        /// </summary>
        private IContainer components = null;

        // The fields that the pieces of frmMain use.
        private Tools oTools = null;
        private Utilities.frmLogin ofrmLogin = null;
        private frmRelogin ofrmRelogin = null;
        /// <summary>
        /// The explorer window; its class, frmWrenchExplorer, is the one whose personal-folder
        /// handlers also appear in this document.
        /// </summary>
        private frmWrenchExplorer oExplorer = null;
        private IAsyncResult oResExplorer = null;
        /// <summary>The command-line arguments the program was started with.</summary>
        public string[] sStartUpDetails = null;
        /// <summary>Raised to take the user to an object of the workspace.</summary>
        public event GoToWSEventHandler GotoWSEvent;
        /// <summary>
        /// Field initializers run before the constructor body, so this value is already set when
        /// InitializeComponent, and any handler it triggers, runs.
        /// </summary>
        private string sApplicationName = Application.ProductName;
        private string sErr = string.Empty;
        private int iRet = -1;
        private bool IsNew = true;
        private string sUser = string.Empty;
        private int iTimes = 0;
        private string sDbVersion = string.Empty;
        private string sLastUpgradedVersion = string.Empty;
        private bool bAppClosed = false;
        private bool isConfirm = false;
        private bool IsLoginCancelled = false;
        private bool bExists = false;
        private bool bShowMessage = false;
        private string sMailLogMessage = string.Empty;
        private int iTimeIntervel = 0;
        private int iMailIntervel = 0;
        private int iAutologin = 0;
        private int iIsWindows = 0;
        private int iPublicLogin = 0;
        private int iPublicIpStatus = 0;
        private int iProjectId = 0;
        private int iSelectedDocRevNo = 0;
        private bool bIsFromPersonalFolder = false;
        private bool bIsFromSearcButtonClick = false;
        private DevExpress.XtraTreeList.TreeList xtlExplorer = null;
        /// <summary>
        /// The three DataSets are created with the form rather than left null, so their Tables
        /// collections can be read at once. They start with zero tables, so indexing Tables[0]
        /// before anything fills them throws.
        /// </summary>
        private DataSet oDsResent = new DataSet();
        private DataSet oDsOrder = new DataSet();
        private DataSet oDsRecentOpened = new DataSet();
        private Form oStartupfrm = null;

        // The background threads, and the flags with which the program tells them to stop.
        public static int miAbortMailingThread = 0;
        /// <summary>
        /// Static fields belong to the class, not to one form, so a background thread can read them
        /// and any code can set them through frmMain without holding a form reference. The value is
        /// shared by every frmMain in the process.
        /// </summary>
        public static int miAbortRoutingThread = 0;
        /// <summary>
        /// Each stays null until the matching thread is created, so null means this form has not
        /// created a thread of that kind.
        /// </summary>
        private Thread oStartBackgroundRouting = null;
        private Thread oStartBackgroundMailing = null;
        private Thread oStartBackgroundPDFReports = null;
        private Thread ThrdSplashScreen = null;
        private CDisplaySplash objCSplash = null;
        private frmLoadingSplash frmSplash = null;

        // The module windows that the start menu opens, one of each.
        private ChangeManagement.frmDCN oDCN = null;
        /// <summary>
        /// One field per module window means the form holds at most one instance of each at a time;
        /// opening another replaces the reference rather than adding one.
        /// </summary>
        private ChangeManagement.frmDCR oDCR = null;
        private WorkBreakdown.frmWBSMain oWorkBreakdownStructure = null;
        private WorkOrder.frmOrder oOrderMaster = null;
        private Transmittal.frmTransmittal oTransmittal = null;
        private Reports.CustomReports.frmCustomReport oReports = null;
        private Reports.frmReportMainUI oReportMain = null;
        private MOM.frmMOM oMOM = null;
        private LevelManager.frmLevelManager oLevelManager = null;
        private Document.frmScanManager oScanManager = null;
        private Document.frmPrintManager oPrintManager = null;
        private Document.frmSearchContainer oDocumentSearch = null;
        /// <summary>
        /// BulkAttach shows how these fields are used: a window is created when the field is null
        /// or IsDisposed, and reused otherwise. A closed and disposed window is therefore replaced
        /// rather than shown again.
        /// </summary>
        private Document.frmBulkAttachSpector oBulkAttach = null;
        private Document.frmMultipleReplace ofrmReplaceFiles = null;
        private Workflow.frmReAssignUser oReAssignUser = null;
        private Workflow.frmBulkReAssignUser oBulkReAssignUser = null;
        private Mail.frmInternalMail oMail = null;
        private WorkSpace.frmWorkspaceMainUI oDesktop = null;
        private WrenchBlog.frmBLOGMain pBlog = null;
        private Dash_Board.frmDashBoardMainUI oDBPS = null;
        private Masters.frmControlsettingsContainer oControlSettings = null;

        #endregion

        #region Controls of the designer

        /// <summary>
        /// The controls below are assigned only inside InitializeComponent; before the constructor
        /// calls it, they are all null.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem TsishowDesktop;
        private System.Windows.Forms.Button btnRefreshWS;
        private System.Windows.Forms.ToolStripMenuItem cmnuPin;
        private System.Windows.Forms.ToolStripMenuItem cmnuUnpin;
        /// <summary>
        /// The two context menus that ShowPinUnpinMenu opens at the cursor: cmsPinItems for an
        /// entry in its normal place, cmsUnpinItems for one of the pinned copies.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsPinItems;
        private System.Windows.Forms.ContextMenuStrip cmsUnpinItems;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpHelp;
        private DevExpress.XtraBars.Docking.DockPanel dpWS;
        private DevExpress.XtraBars.Docking.DockPanel dpWorkspace;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        private System.Windows.Forms.ImageList imgImages32;
        private System.Windows.Forms.ImageList imlImages;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarControl navDashBoard;
        private DevExpress.XtraNavBar.NavBarControl navWorkspace;
        private DevExpress.XtraNavBar.NavBarGroup nbgWindow;
        private DevExpress.XtraNavBar.NavBarItem nbiSwitchToClassicView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.SplitContainer splWorkSpace;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Timer timMailIntervel;
        private System.Windows.Forms.Timer timMessage;
        private System.Windows.Forms.Timer timPDFReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStrip tsTaskBar;
        private System.Windows.Forms.ToolStripButton tsbShowDesktop;
        /// <summary>
        /// This button's drop-down holds every start-menu entry. The pin menus switch its AutoClose
        /// off while they are open and back on when they close.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton tsbStartMenu;
        private System.Windows.Forms.ToolStripMenuItem tsiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsiPersonalPreferences;
        private System.Windows.Forms.ToolStripMenuItem tsiSwitchPlant;
        private System.Windows.Forms.ToolStripMenuItem tsiexit;
        private System.Windows.Forms.ToolStripMenuItem tsihelp;
        private System.Windows.Forms.ToolStripMenuItem tsilogoff;
        private System.Windows.Forms.ToolStripLabel tslCancel;
        private System.Windows.Forms.ToolStripLabel tslImage;
        private System.Windows.Forms.ToolStripLabel tslOutBoxImage;
        private System.Windows.Forms.ToolStripLabel tslProcessing;
        private System.Windows.Forms.ToolStripLabel tslSpace;
        private System.Windows.Forms.ToolStripMenuItem tsmAdminReports;
        private System.Windows.Forms.ToolStripMenuItem tsmBom;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkAttach;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkAttachAttachments;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkAttachComments;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkAttachMarkups;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkReassign;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkReplace;
        private System.Windows.Forms.ToolStripMenuItem tsmControlPanels;
        private System.Windows.Forms.ToolStripMenuItem tsmCustomReport;
        private System.Windows.Forms.ToolStripMenuItem tsmDCN;
        private System.Windows.Forms.ToolStripMenuItem tsmDashBoard;
        private System.Windows.Forms.ToolStripMenuItem tsmDocSearch;
        private System.Windows.Forms.ToolStripMenuItem tsmDocSubmittal;
        private System.Windows.Forms.ToolStripMenuItem tsmGenealogy;
        private System.Windows.Forms.ToolStripMenuItem tsmMailNew;
        private System.Windows.Forms.ToolStripMenuItem tsmModule;
        private System.Windows.Forms.ToolStripMenuItem tsmMom;
        private System.Windows.Forms.ToolStripMenuItem tsmPart;
        /// <summary>
        /// The tsmPin entries are the pinned copies shown at the top of the start menu. Their order
        /// inside PinItems, not this declaration order, fixes the numbers stored in
        /// WrenchConfig.xml.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmPinAdminReports;
        private System.Windows.Forms.ToolStripMenuItem tsmPinBulkAttach;
        private System.Windows.Forms.ToolStripMenuItem tsmPinBulkAttachAttachments;
        private System.Windows.Forms.ToolStripMenuItem tsmPinBulkAttachComments;
        private System.Windows.Forms.ToolStripMenuItem tsmPinBulkAttachMarkUps;
        private System.Windows.Forms.ToolStripMenuItem tsmPinBulkReassign;
        private System.Windows.Forms.ToolStripMenuItem tsmPinBulkReplace;
        private System.Windows.Forms.ToolStripMenuItem tsmPinCustomReport;
        private System.Windows.Forms.ToolStripMenuItem tsmPinDashBoard;
        private System.Windows.Forms.ToolStripMenuItem tsmPinDocSubmittal;
        private System.Windows.Forms.ToolStripMenuItem tsmPinMOM;
        private System.Windows.Forms.ToolStripMenuItem tsmPinMail;
        private System.Windows.Forms.ToolStripMenuItem tsmPinPrintManager;
        private System.Windows.Forms.ToolStripMenuItem tsmPinReassignUser;
        private System.Windows.Forms.ToolStripMenuItem tsmPinScanManager;
        private System.Windows.Forms.ToolStripMenuItem tsmPinTimeSheet;
        private System.Windows.Forms.ToolStripMenuItem tsmPinTransmittal;
        private System.Windows.Forms.ToolStripMenuItem tsmPinWrenchBlog;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintManager;
        private System.Windows.Forms.ToolStripMenuItem tsmProject;
        private System.Windows.Forms.ToolStripMenuItem tsmReassign;
        private System.Windows.Forms.ToolStripMenuItem tsmRecent;
        private System.Windows.Forms.ToolStripMenuItem tsmScan;
        private System.Windows.Forms.ToolStripMenuItem tsmSearch;
        private System.Windows.Forms.ToolStripMenuItem tsmTakeATour;
        private System.Windows.Forms.ToolStripMenuItem tsmTimeSheetNew;
        private System.Windows.Forms.ToolStripMenuItem tsmTransmittal;
        private System.Windows.Forms.ToolStripMenuItem tsmUtilities;
        private System.Windows.Forms.ToolStripMenuItem tsmWBS;
        private System.Windows.Forms.ToolStripMenuItem tsmWrenchBlog;
        /// <summary>
        /// Visible only while at least one stored index falls inside PinItems, as ShowPinnedItems
        /// decides.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator tssPinSeperator;
        private System.Windows.Forms.TextBox txtDashBoard;
        private System.Windows.Forms.TextBox txtDetails;

        #endregion

        #region Constructor and Dispose

        /// <summary>
        /// Builds the form; all controls exist once this returns, and nothing else is set up here.
        /// </summary>
        public frmMain()
        {
            // Creates and lays out the designer's controls and wires their handlers, including the
            // start-menu MouseUp and Click handlers in the pins part.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from the finalizer; managed objects such as the
            // container must then be left alone, so only the true path disposes them.
            if (disposing && components != null)
                components.Dispose();
            // Runs whichever branch was taken, so the base class always releases the form's window
            // handle and child controls.
            base.Dispose(disposing);
        }

        #endregion
    }
}
