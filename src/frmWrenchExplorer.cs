/*
 * Holds the field state of the explorer main form, which implements IExplorer. This covers Win32
 * message constants and user32 imports, references to the child forms it can open, enum and
 * DataTable fields for the current object, and the controls behind its toolbars, navigation bar
 * groups, context menus, trees, grids, timers and image lists. Only field initializers run here:
 * oTools is created and sUserViewXMLFilePathGL, iPageCount, iRet, iType, DefGenoKey, oMEA and
 * lvObjects get their starting values when an instance is created, before its constructor body
 * runs. Every other reference field starts as null and every other value field at its type's
 * default until assigned.
 */
namespace WelleRa
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using BOM;
    using Document;
    using LevelManager;
    using Masters;
    using Mail;
    using Dash_Board;
    using MOM;
    using PartMaster;
    using Reports;
    using Reports.CustomReports;
    using Search;
    using Utilities;
    using WorkBreakdown;
    using WorkOrder;
    using Shared;
    using WorkSpace;
    using ChangeManagement;
    using WMsgWindow;
    using System.Collections.Generic;
    using Workflow;
    using WSecurity;
    using Microsoft.Win32;
    using DevExpress.XtraTreeList.Columns;
    using System.Security.Cryptography;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Card.Drawing;
    using Factory_Order;
    using Shared.TreeNode_Management;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraGauges.Core.Model;
    using DevExpress.XtraGauges.Core.Drawing;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using WorkSpaceCustomer;
    using CustomProperties;
    using WrenchBlog;
    using wMsg;

    #endregion Using Directives

    #region frmWrenchExplorer (Public Class)

    /// <summary>
    ///   Explorer Form UI class for WrenchENT Project
    /// </summary>
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        #region Declaration Section

        #region Constant veriables

        /// <summary>
        /// WM_SYSCOMMAND (0x0112) is the message Windows sends for title-bar and system-menu
        /// commands. Its wParam names the command, which is how a close request is told apart from
        /// minimize, maximize or move.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// SC_CLOSE (0xF060) is the WM_SYSCOMMAND wParam for a close request from the title-bar
        /// button, the system menu or Alt+F4. Windows uses the low four bits of that wParam itself,
        /// so the value is commonly compared after masking with 0xFFF0.
        /// </summary>
        private const int SC_CLOSE = 0xF060;

        #endregion Constant veriables

        #region Variable Section

        #region Non - Object variables
        /// <summary>
        /// user view xml file path gl
        /// </summary>
        private string sUserViewXMLFilePathGL = string.Empty;

        #region Pagination

        /// <summary>
        /// i page count
        /// </summary>
        private int iPageCount = 1;

        #endregion Pagination


        /// <summary>
        /// t os
        /// </summary>
        private Shared.Tools oTools = new Shared.Tools();

        /// <summary>
        /// Bulk attach form reference, null until assigned, like the other child-form fields. A
        /// modeless form that has been closed is disposed, but the field still points to it, so
        /// IsDisposed, not a null check, shows whether that instance can be shown again.
        /// </summary>
        private Document.frmBulkAttachSpector oBulkAttach;

        /// <summary>
        ///   To hold return value from Method
        /// </summary>
        private int iRet = 0;

        /// <summary>
        ///   To hold Recent List Object Type.
        /// </summary>
        private int iType = 0;

        /// <summary>
        /// o mea
        /// </summary>
        private MouseEventArgs oMEA = null;

        /// <summary>
        ///   To hold Bullet image for docked controls of MyWrench.
        /// </summary>
        private Image oBullet;

        /// <summary>
        /// The lv objects
        /// </summary>
        private ListViewEx lvObjects = null;

        /// <summary>
        ///   This Variable is used to invoke the form : frmControlsettingsContainer.
        /// </summary>
        private Masters.frmControlsettingsContainer oControlSettings;

        /// <summary>
        /// o list of values
        /// </summary>
        private LevelManager.frmListOfValues oListOfValues;

        /// <summary>
        /// The o reports
        /// </summary>
        private Reports.CustomReports.frmCustomReport oReports;

        /// <summary>
        /// o report main
        /// </summary>
        private Reports.frmReportMainUI oReportMain;

        /// <summary>
        /// o order master
        /// </summary>
        private WorkOrder.frmOrder oOrderMaster;

        /// <summary>
        /// o mail
        /// </summary>
        private Mail.frmInternalMail oMail;

        /// <summary>
        /// The o mailsa
        /// </summary>
        private Mail.frmViewMail omails;

        /// <summary>
        /// o mom
        /// </summary>
        private MOM.frmMOM oMOM;

        /// <summary>
        /// o DCR
        /// </summary>
        private ChangeManagement.frmDCR oDCR;

        /// <summary>
        /// o DCN
        /// </summary>
        private ChangeManagement.frmDCN oDCN;

        /// <summary>
        /// o transmittal
        /// </summary>
        private Transmittal.frmTransmittal oTransmittal;

        /// <summary>
        /// o submittal trans
        /// </summary>
        private Transmittal.frmSubmittalTransmital oSubmittalTrans;

        /// <summary>
        /// o SRCH submittal
        /// </summary>
        private Search.frmSubmittalSearch oSrchSubmittal;

        /// <summary>
        /// o re assign user
        /// </summary>
        private Workflow.frmReAssignUser oReAssignUser;

        /// <summary>
        /// o work breakdown structure
        /// </summary>
        private WorkBreakdown.frmWBSMain oWorkBreakdownStructure;

        /// <summary>
        /// o scan manager
        /// </summary>
        private Document.frmScanManager oScanManager;

        /// <summary>
        /// o print manager
        /// </summary>
        private Document.frmPrintManager oPrintManager;
        /// <summary>
        /// o document search
        /// </summary>
        private Document.frmSearchContainer oDocumentSearch;

        /// <summary>
        /// o document details
        /// </summary>
        private Document.frmDocDetails oDocDetails;

        /// <summary>
        /// o user preferences
        /// </summary>
        private Utilities.frmPreferences oUserPreferences;

        /// <summary>
        /// o desktop
        /// </summary>
        private WorkSpace.frmWorkspaceMainUI oDesktop;

        /// <summary>
        /// o part details
        /// </summary>
        private PartMaster.frmPartDetails oPartDetails;

        /// <summary>
        /// o bom import
        /// </summary>
        private BOM.frmImportWizard oBOMImport;

        /// <summary>
        /// Blog main window reference; null until assigned.
        /// </summary>
        private WrenchBlog.frmBLOGMain pBlog;

        /// <summary>
        /// Dashboard main window reference; null until assigned.
        /// </summary>
        private Dash_Board.frmDashBoardMainUI oDBPS;

        /// <summary>
        /// The o search container
        /// </summary>
        private Document.frmSearchContainer oSearchContainer;

        /// <summary>
        /// New factory order form reference; null until assigned.
        /// </summary>
        private Factory_Order.frmNewFO oNewFO;

        #endregion Non - Object variables
        #region Object variables

        /// <summary>
        /// Being an enum, this field starts at numeric 0, not null, so an unset value cannot be
        /// told apart from a member whose value is 0. It is a separate field from oObject, which
        /// has the same enum type, and the two can hold different values.
        /// </summary>
        private Enumerators.Objects oObjectValue;

        /// <summary>
        /// Value of a separate enum type from Enumerators.Objects. Values of the two types convert
        /// to each other only by an explicit cast, and that cast maps by underlying number, not by
        /// member name.
        /// </summary>
        private NucleusEnumerators.Nucleus_Objects oObjectType;

        /// <summary>
        /// Document details table; null until assigned, so reading its Rows before assignment
        /// throws.
        /// </summary>
        private DataTable oDtDocDetails;

        /// <summary>
        /// Public three-dimensional object array, readable and replaceable from outside the form.
        /// It stays null until allocated, and its three bounds are fixed at allocation: for an
        /// array created as new object[2,3,4], GetLength(0), GetLength(1) and GetLength(2) return
        /// 2, 3 and 4.
        /// </summary>
        public object[,,] objIconArray;

        /// <summary>
        /// Notifications window reference; null until assigned.
        /// </summary>
        private frmNotifications ofrmNotifications;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread through the message loop. Its handler
        /// can therefore touch controls such as ofrmNotifications without Invoke, but the form does
        /// not respond while the handler runs.
        /// </summary>
        private System.Windows.Forms.Timer timerForNotifications;
        #endregion Object variables
        #region const variables

        /// <summary>
        /// EM_LIMITTEXT (197, hex 0xC5) caps how many characters a user can type into an edit
        /// control. wParam carries the limit, and a limit of 0 resets it to the control's default
        /// maximum.
        /// </summary>
        private const int EM_LIMITTEXT = 197;
        /// <summary>
        /// LVM_FIRST (0x1000, decimal 4096) is the base from which list-view control messages are
        /// numbered.
        /// </summary>
        private const int LVM_FIRST = 0x1000;
        /// <summary>
        /// 0x1000 + 24 gives 0x1018, decimal 4120. Sent to a list view, it returns the handle of
        /// the edit box used for in-place label editing, or zero when no label is being edited;
        /// that edit box is the window an EM_LIMITTEXT message has to go to.
        /// </summary>
        private const int LVM_GETEDITCONTROL = (LVM_FIRST + 24);

        #endregion const variables

        #region int variables
        /// <summary>
        /// int DefGenoKey
        /// </summary>
        private int DefGenoKey = 0;

        /// <summary>
        /// s gen o key
        /// </summary>
        private int sGenoKey;

        /// <summary>
        /// s chil dlevelcode
        /// </summary>
        private string sChildLevelcode;

        /// <summary>
        /// s level des
        /// </summary>
        private string sLevelDes;

        #endregion int variables

        #region boolean variables

        /// <summary>
        /// o flag
        /// </summary>
        private bool oFlag;

        /// <summary>
        /// o chk edit
        /// </summary>
        public bool oChkEdit;

        #endregion boolean variables

        #region Enumarator Variable

        /// <summary>
        /// o object
        /// </summary>
        private Enumerators.Objects oObject;

        #endregion Enumarator Variable

        #region Thread variable

        /// <summary>
        /// o background routing
        /// </summary>
        public Thread oBackgroundRouting;

        /// <summary>
        /// o start background mailing
        /// </summary>
        public Thread oStartBackgroundMailing;

        #endregion Thread variable
        #region Exposed Variable

        /// <summary>
        /// i main handle
        /// </summary>
        public int iMainHandle;

        #endregion Exposed Variable

        #region string valiables

        /// <summary>
        /// s TMP
        /// </summary>
        private string sTmp;

        #endregion string variables

        #region Data object
        /// <summary>
        /// o ds tree
        /// </summary>
        private DataSet oDsTree;

        /// <summary>
        /// EXPLORE R_ TREE
        /// </summary>
        private DataTable EXPLORER_TREE;

        /// <summary>
        /// PAREN t_ ID
        /// </summary>
        private DataColumn PARENT_ID;

        /// <summary>
        /// IT e m_ ID
        /// </summary>
        private DataColumn ITEM_ID;

        /// <summary>
        /// IT e m_ DESC
        /// </summary>
        private DataColumn ITEM_DESC;

        /// <summary>
        /// IT e m_ TYPE
        /// </summary>
        private DataColumn ITEM_TYPE;
        #endregion Data objects

        #region context menu objects

        /// <summary>
        /// The cmnu project
        /// </summary>
        private ContextMenuStrip cmnuProject;

        /// <summary>
        /// The TSM add
        /// </summary>
        private ToolStripMenuItem tsmAdd;

        /// <summary>
        /// The TSM search
        /// </summary>
        private ToolStripMenuItem tsmSearch;

        /// <summary>
        /// The TSM rename
        /// </summary>
        private ToolStripMenuItem tsmRename;

        /// <summary>
        /// The TSM properties
        /// </summary>
        private ToolStripMenuItem tsmProperties;

        /// <summary>
        /// The data column1
        /// </summary>
        private DataColumn dataColumn1;

        /// <summary>
        /// The cmnu projs
        /// </summary>
        private ContextMenuStrip cmnuProjs;

        /// <summary>
        /// The TSM new
        /// </summary>
        private ToolStripMenuItem tsmNew;

        /// <summary>
        /// The TSM open details
        /// </summary>
        private ToolStripMenuItem tsmOpenDetails;

        /// <summary>
        /// The TSM delete shortcut
        /// </summary>
        private ToolStripMenuItem tsmDeleteShortcut;

        /// <summary>
        /// The data column2
        /// </summary>
        private DataColumn dataColumn2;

        /// <summary>
        /// The data column3
        /// </summary>
        private DataColumn dataColumn3;

        /// <summary>
        /// The TSM object properties
        /// </summary>
        private ToolStripMenuItem tsmObjectProperties;

        /// <summary>
        /// The TSM check in
        /// </summary>
        private ToolStripMenuItem tsmCheckIn;

        /// <summary>
        /// The TSM check out
        /// </summary>
        private ToolStripMenuItem tsmCheckOut;

        /// <summary>
        /// The TSM copy out
        /// </summary>
        private ToolStripMenuItem tsmCopyOut;

        /// <summary>
        /// The data column4
        /// </summary>

        private DataColumn dataColumn4;

        /// <summary>
        /// The data column5
        /// </summary>
        private DataColumn dataColumn5;

        /// <summary>
        /// The TSM remove
        /// </summary>
        private ToolStripMenuItem tsmRemove;

        /// <summary>
        /// The TSS sep1
        /// </summary>
        private ToolStripSeparator tssSep1;

        /// <summary>
        /// The TSS sep2
        /// </summary>
        private ToolStripSeparator tssSep2;

        /// <summary>
        /// The TSS sep3
        /// </summary>
        private ToolStripSeparator tssSep3;

        /// <summary>
        /// The TSM refresh
        /// </summary>
        private ToolStripMenuItem tsmRefresh;

        /// <summary>
        /// The TSS sep4
        /// </summary>
        private ToolStripSeparator tssSep4;

        /// <summary>
        /// Explorer refresh menu item, a separate object from tsmRefresh, so each has its own Click
        /// handler, Enabled state and Visible state.
        /// </summary>
        private ToolStripMenuItem mnuExpRefresh;

        /// <summary>
        /// The TSM show details
        /// </summary>
        private ToolStripMenuItem tsmShowDetails;

        /// <summary>
        /// The TSM view
        /// </summary>
        private ToolStripMenuItem tsmView;

        /// <summary>
        /// The TSMNU replace
        /// </summary>
        private ToolStripMenuItem tsmnuReplace;

        /// <summary>
        /// The TSM doc new
        /// </summary>
        private ToolStripMenuItem tsmDocNew;

        /// <summary>
        /// The TSM add single document
        /// </summary>
        private ToolStripMenuItem tsmAddSingleDoc;

        /// <summary>
        /// The TSM add multiple document
        /// </summary>
        private ToolStripMenuItem tsmAddMultipleDoc;

        /// <summary>
        /// The TSM add replay
        /// </summary>
        private ToolStripMenuItem tsmAddReplay;

        /// <summary>
        /// The TSM add new reply
        /// </summary>
        private ToolStripMenuItem tsmAddNewReply;

        /// <summary>
        /// The TSM existing from wrench
        /// </summary>
        private ToolStripMenuItem tsmExistingFromWrench;

        /// <summary>
        /// The TSM view bom
        /// </summary>
        private ToolStripMenuItem tsmViewBOM;

        /// <summary>
        /// The TSM generate bom
        /// </summary>

        private ToolStripMenuItem tsmGenerateBOM;
        #endregion context menu objects

        #region General controles

        /// <summary>
        /// The tool tip controller1
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;

        /// <summary>
        /// The TLP grid
        /// </summary>
        private DevExpress.Utils.ToolTipController tlpGrid;

        /// <summary>
        /// The img images32
        /// </summary>
        public System.Windows.Forms.ImageList imgImages32;

        /// <summary>
        /// The img images16
        /// </summary>
        public System.Windows.Forms.ImageList imgImages16;

        /// <summary>
        /// The ts option
        /// </summary>
        private ToolStrip tsOption;

        /// <summary>
        /// The lbl address
        /// </summary>
        private ToolStripLabel lblAddress;

        /// <summary>
        /// The ts combo address
        /// </summary>
        private ToolStripComboBox tsComboAddress;

        /// <summary>
        /// The TSB go
        /// </summary>
        private ToolStripButton tsbGo;

        /// <summary>
        /// The PCT object icon
        /// </summary>
        private PictureBox pctObjectIcon;

        /// <summary>
        /// The nbc options
        /// </summary>
        private DevExpress.XtraNavBar.NavBarControl nbcOptions;

        /// <summary>
        /// The nbi control settings
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiControlSettings;

        /// <summary>
        /// The nbi level configuration
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiLevelConfiguration;

        /// <summary>
        ///   To Form Window Navigation.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgWindow;

        /// <summary>
        /// The nbi switch to classic view
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiSwitchToClassicView;

        /// <summary>
        /// The nbg search
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgSearch;

        /// <summary>
        ///   To search option scan manager.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiScanManager;

        /// <summary>
        /// The nbi time sheet
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiTimeSheet;

        /// <summary>
        /// The nbi reassign user
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiReassignUser;

        /// <summary>
        /// Bulk ATTACH SPECTOR
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiBulkAttachSpector;

        /// <summary>
        /// The nbi print manager
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiPrintManager;

        /// <summary>
        /// The nbi user log report
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiUserLogReport;

        /// <summary>
        /// The nbi operations log
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiOperationsLog;

        /// <summary>
        ///   To Other Places
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgOtherPlaces;

        /// <summary>
        /// The nbi transmittal
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiTransmittal;

        /// <summary>
        /// The nbi minutesof meetings
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiMinutesofMeetings;

        /// <summary>
        /// The nbi search
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiSearch;

        /// <summary>
        /// The nbi part search
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiPartSearch;

        /// <summary>
        /// The nbi bom search
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiBOMSearch;

        /// <summary>
        /// The nbi admin reports
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiAdminReports;

        /// <summary>
        /// The nbg my wrench
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgMyWrench;

        /// <summary>
        /// The nbi my desktop
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiMyDesktop;

        /// <summary>
        /// The nbi mail
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiMail;

        /// <summary>
        /// The nbi help
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiHelp;

        /// <summary>
        /// The nbi about enterprise
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiAboutEnterprise;

        /// <summary>
        /// The nbi log off
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiLogOff;

        /// <summary>
        /// The nbi exit
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiExit;

        /// <summary>
        /// The nbi user name
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiUserName;

        /// <summary>
        /// The nbi server name
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiServerName;

        /// <summary>
        /// The LBL object
        /// </summary>
        private Label lblObject;

        /// <summary>
        /// The LBL object count
        /// </summary>
        private Label lblObjectCount;

        /// <summary>
        /// Icon and nested panels that frame the selected object's summary; pnlObjectDetails is a
        /// separate Panel from pnlObject, so each can be shown, hidden or docked on its own.
        /// </summary>
        private PictureBox pctWrenchIcon;
        private Panel pnlObject;
        private Panel pnlObjectDetails;
        /// <summary>
        /// Labels for the selected object's number, the last-edited caption and value, and its
        /// description.
        /// </summary>
        private System.Windows.Forms.Label lblObjectNo;
        private Label lblCaptionLastEditedOn;
        private Label label2;
        private Label lblLastEditedOn;
        private Label lblObjectDesc;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Object-action group of the navigation bar. The NavBarItem fields that follow carry the
        /// same action names as several tsm context-menu items, such as New, Open, Refresh,
        /// Properties, Check In, Check Out and Revise, but they are distinct objects with their own
        /// LinkClicked events.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgOptions;
        private DevExpress.XtraNavBar.NavBarItem nbiObjNew;
        private DevExpress.XtraNavBar.NavBarItem nbiObjNewSingleDoc;
        private DevExpress.XtraNavBar.NavBarItem nbiObjNewMultipleDoc;
        private DevExpress.XtraNavBar.NavBarItem nbiObjAddReplyNew;
        private DevExpress.XtraNavBar.NavBarItem nbiObjAddReplyExisting;
        private DevExpress.XtraNavBar.NavBarItem nbiObjOpen;
        private DevExpress.XtraNavBar.NavBarItem nbiObjRefresh;
        private DevExpress.XtraNavBar.NavBarItem nbiObjProperties;
        private DevExpress.XtraNavBar.NavBarItem nbiObjCreateShortcut;
        private DevExpress.XtraNavBar.NavBarItem nbiObjRemove;
        private DevExpress.XtraNavBar.NavBarItem nbiObjViewBOM;
        private DevExpress.XtraNavBar.NavBarItem nbiObjShowDetails;
        private DevExpress.XtraNavBar.NavBarItem nbiObjFastTrackRev;
        private DevExpress.XtraNavBar.NavBarItem nbiObjRevise;
        private DevExpress.XtraNavBar.NavBarItem nbiObjView;
        private DevExpress.XtraNavBar.NavBarItem nbiObjCopy;
        private DevExpress.XtraNavBar.NavBarItem nbiObjCheckIn;
        private DevExpress.XtraNavBar.NavBarItem nbiObjReplace;
        private DevExpress.XtraNavBar.NavBarItem nbiObjCheckOut;
        private DevExpress.XtraNavBar.NavBarItem nbiObjGenMatBOM;
        /// <summary>
        /// Second action group, with its own items for document properties and removal.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgDocOptions;
        private DevExpress.XtraNavBar.NavBarItem nbiObjDocProperties;
        private DevExpress.XtraNavBar.NavBarItem nbiObjDocRemove;
        /// <summary>
        /// Drop-down that groups the Details, Custom View and Normal View menu items.
        /// </summary>
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem tsmiDetails;
        private ToolStripMenuItem tsmiCustomView;
        private ToolStripMenuItem tsmiNormalView;
        private Label label1;
        private DevExpress.XtraNavBar.NavBarItem navBarItem1;
        private ToolStripMenuItem tsmCutDocument;
        private ToolStripMenuItem tsmCopyDocument;
        private ToolStripMenuItem tsmPasteDocument;
        /// <summary>
        /// Image lists for folders, 32- and 16-pixel icons, PF icons and check-out marks. Images in
        /// an ImageList are addressed by position, so any stored image index depends on the order
        /// of images in the list it refers to.
        /// </summary>
        private ImageList imglstFolder;
        private ImageList imgIcons32;
        private ImageList imgIcons16;
        private ImageList imgPFIcons32;
        private ImageList imgPFIcons16;
        private ImageList imgCheckOUT;
        /// <summary>
        /// Fourth DevExpress ToolTipController, besides toolTipController1, tlpGrid and tlpFolder.
        /// Each controller keeps its own appearance and delay settings, and a control shows hints
        /// through whichever controller is assigned to it.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController;
        private ToolStripMenuItem tsmArrangeIcons;
        private ToolStripMenuItem tsmArrangeByName;
        private ToolStripMenuItem tsmArrangeByModified;
        /// <summary>
        /// Fetch-mail entry on the navigation bar and in the context menu, plus the DCR/DCN search
        /// menu item.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiObjFetchMail;
        private ToolStripMenuItem tsmFetchMail;
        private ToolStripMenuItem tsmSearchDCR_DCN;
        /// <summary>
        /// Object search, complete and release actions, each present as a navigation item and as a
        /// menu item.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiSearchObject;
        private DevExpress.XtraNavBar.NavBarItem nbiComplete;
        private DevExpress.XtraNavBar.NavBarItem nbiRelease;
        private ToolStripMenuItem tsmComplete;
        private ToolStripMenuItem tsmRelease;
        /// <summary>
        /// Mail interval timer. Interval is in milliseconds, and Tick fires only while Enabled is
        /// true and the UI message loop is running.
        /// </summary>
        private System.Windows.Forms.Timer timMailIntervel;
        /// <summary>
        /// Blog navigation item and attachment icon lists at 16 and 8 pixels, separate from
        /// imgLstAttachments.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiWrenchBlog;
        private ImageList imlAttachmentIcon16;
        private ImageList imlAttachmentIcon8;
        private ToolStripSeparator toolStripSeparator3;
        private ImageList imgLstAttachments;
        /// <summary>
        /// Menu and navigation items for updating document details, part properties and bulk file
        /// replacement.
        /// </summary>
        private ToolStripMenuItem tsmUpdateDocDetails;
        private ToolStripMenuItem tsmPartProperties;
        private DevExpress.XtraNavBar.NavBarItem nbiBulkReaplceFiles;
        private DevExpress.XtraNavBar.NavBarItem nbiUpdateDocDetails;
        private DevExpress.XtraNavBar.NavBarItem nbiObjDocRelease;
        /// <summary>
        /// Two more UI-thread timers, named for showing and closing the gauge display.
        /// </summary>
        private System.Windows.Forms.Timer timer_display_gauge;
        private System.Windows.Forms.Timer timer_display_close;
        private DevExpress.XtraNavBar.NavBarItem nbiDashBoard;
        /// <summary>
        /// Status panel with labels for login date, user name and server name, separate from the
        /// nbiUserName and nbiServerName navigation items.
        /// </summary>
        private Panel panel1;
        private Label lblLoginDate;
        private Label lblUserName;
        private Label lblServerName;
        /// <summary>
        /// New project and new enquiry actions, present as menu items and as navigation items.
        /// </summary>
        private ToolStripMenuItem tsmnewProject;
        private ToolStripMenuItem tsmnewEnquiry;
        private DevExpress.XtraNavBar.NavBarItem nbiPartProperties;
        private DevExpress.XtraNavBar.NavBarItem nabiNewEnquiry;
        private DevExpress.XtraNavBar.NavBarItem navNewProject;
        private DevExpress.XtraNavBar.NavBarItem navBarItem3;
        private DevExpress.XtraNavBar.NavBarItem navBarItem4;
        private DevExpress.XtraNavBar.NavBarItem navBarItem5;
        /// <summary>
        /// Print, open and open-with actions; open project and open enquiry are separate menu
        /// items.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiPrint;
        private ToolStripMenuItem tsmPrint;
        private DevExpress.XtraNavBar.NavBarItem nbiOpenEnquiry;
        private ToolStripMenuItem tsmOpenProject;
        private ToolStripMenuItem tsmOpenEnquiry;
        private ToolStripMenuItem tsmOpenWith;
        private DevExpress.XtraNavBar.NavBarItem nbiObjOpenWith;
        /// <summary>
        /// Folders and recent-items navigation groups. Each NavBarGroupControlContainer hosts
        /// ordinary controls inside a group in place of a link list.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgFolders;
        private DevExpress.XtraNavBar.NavBarGroup nbgRecentItems;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
        /// <summary>
        /// Recent-items grid with its view and columns. An image combo repository item such as
        /// rptRecent maps each cell value to a description and an image index, so a stored type
        /// code is displayed as an icon.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdResentList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private GridColumn grdclIcons;
        private GridColumn grdObjectName;
        private GridColumn grdObjectId;
        private GridColumn grdclGrpType;
        private RepositoryItemImageComboBox rptRecent;
        private GridColumn grdclIconTyp;
        /// <summary>
        /// Explorer tree panel and TreeList with columns for the genealogy key, the parent key, the
        /// level number and code, the object, the category and a display copy of the level code.
        /// </summary>
        private Panel panel3;
        private DevExpress.XtraTreeList.TreeList xtlExplorer;
        private TreeListColumn tlcGenoKey;
        private TreeListColumn tlcParentGenoyKey;
        private TreeListColumn tlcLevelNumber;
        private TreeListColumn tlcObject;
        private TreeListColumn tlcLevelCode;
        private TreeListColumn tlcLevelDescr;
        private TreeListColumn tlcLevelCodeDisplay;
        private TreeListColumn tlcObjectCategory;
        private ToolStripSeparator tssSep6;
        /// <summary>
        /// List panel and paging toolbar with first, previous, page-picker, next and last controls;
        /// the page-count field iPageCount starts at 1, not 0.
        /// </summary>
        private Panel pnlList;
        private ToolStrip tsPageBar;
        private ToolStripButton tsbFirst;
        private ToolStripButton tsbPrevious;
        private ToolStripComboBox tscPage;
        private ToolStripButton tsbNext;
        private ToolStripButton tsbLast;
        /// <summary>
        /// Recent-item context menu with pin and unpin commands.
        /// </summary>
        private ContextMenuStrip cmnuResentItem;
        private ToolStripMenuItem tsmPin;
        private ToolStripMenuItem tsmUnpin;
        /// <summary>
        /// Last-used and login-name columns, the imgResend image list, and two image combo editors
        /// for the recent list.
        /// </summary>
        private GridColumn grdLastUsed;
        private GridColumn grdLoginName;
        private ImageList imgResend;
        private RepositoryItemImageComboBox rptImage;
        private RepositoryItemImageComboBox ricboIcon;
        /// <summary>
        /// Personal-folder context menu with add, rename, delete and create-rule commands.
        /// </summary>
        private ContextMenuStrip cmnuPersonalFolder;
        private ToolStripMenuItem tsmAddFolder;
        private ToolStripMenuItem tsmRenameFolder;
        private ToolStripMenuItem tsmDeleteFolder;
        private ToolStripMenuItem tsmCreateRule;
        /// <summary>
        /// Folder search box: find-text combo, search button, close picture, search-in combo and
        /// their labels.
        /// </summary>
        private GroupBox grbFolderSearch;
        private ComboBox cboFindText;
        private Button btnFolderSearch;
        private PictureBox pbSearchClose;
        private ComboBox cboSearchIn;
        private Label lblSearch;
        private Label lblLookFor;
        /// <summary>
        /// Folder panel and folder-search panel, laid out as siblings.
        /// </summary>
        private Panel pnlFolders;
        private Panel pnlFolderSearch;
        private ToolStripMenuItem tsmPublishFolder;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private DevExpress.XtraNavBar.NavBarItem navBarItem6;
        private DevExpress.XtraNavBar.NavBarItem navBarItem7;
        private DevExpress.XtraNavBar.NavBarItem navBarItem8;
        private DevExpress.XtraNavBar.NavBarItem navBarItem9;
        /// <summary>
        /// Utilities navigation group, splitter control and help button.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgUtilities;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private ToolStripButton tsbHelp;
        /// <summary>
        /// Folder-and-rule tree columns: rule name, image, rule description, folder id, parent
        /// folder id and GENO_KEY.
        /// </summary>
        private TreeListColumn trclRULE_NAME;
        private TreeListColumn tlcImage;
        private TreeListColumn trlclmRuleDesc;
        private TreeListColumn tlcFOLDER_ID;
        private TreeListColumn tlcPARENT_FOLDER_ID;
        private TreeListColumn tlcGENO_KEY;
        /// <summary>
        /// Search split container and the Advanced toolbar button.
        /// </summary>
        private SplitContainer spltSearch;
        private ToolStripButton tsbAdvanced;
        /// <summary>
        /// Create-transmittal menu with General, Release and Final Release entries.
        /// </summary>
        private ToolStripMenuItem tsmCreateTransmittal;
        private ToolStripMenuItem tsmTransGeneral;
        private ToolStripMenuItem tsmTransRelease;
        private ToolStripMenuItem tsmTransFinalRelease;
        /// <summary>
        /// Menu items for hiding, attachments, routing and showing the workflow.
        /// </summary>
        private ToolStripMenuItem tsmPHideWrenchEnt;
        private ToolStripMenuItem tsmHideWrenchEnt;
        private ToolStripMenuItem tsmAttachments;
        private ToolStripMenuItem tsmRoute;
        private ToolStripMenuItem tsmShowWrokflow;
        private DevExpress.XtraNavBar.NavBarItem nbiShowDetails;
        private DevExpress.XtraNavBar.NavBarItem nbiRoute;
        private DevExpress.XtraNavBar.NavBarItem nbiShowWorkflow;
        private DevExpress.XtraNavBar.NavBarItem nbiOpenFolder;
        /// <summary>
        /// Back-to-pivot panel.
        /// </summary>
        private System.Windows.Forms.Panel pnlBackToPivot;
        private ToolStripMenuItem tsmiStdBOM;
        private ToolStripMenuItem tsmiMaterialBOM;
        private ToolStripMenuItem tsmRemoveFromPersonalFolder;
        /// <summary>
        /// Public 32-pixel task image list, reachable from outside the form.
        /// </summary>
        public ImageList imlTasks32;
        /// <summary>
        /// Report open, open-with and manage actions, as menu items and as navigation items.
        /// </summary>
        private ToolStripMenuItem tsmOpenReport;
        private ToolStripMenuItem tsmOpenWithReport;
        private ToolStripMenuItem tsmManage;
        private DevExpress.XtraNavBar.NavBarItem nbiOpenReport;
        private DevExpress.XtraNavBar.NavBarItem nbiReportOpenwith;
        private DevExpress.XtraNavBar.NavBarItem nbiManage;
        /// <summary>
        /// Send mail and send notification menu items, plus the matching navigation item for
        /// documents.
        /// </summary>
        private ToolStripMenuItem tsmSendMail;
        private ToolStripMenuItem tsmSendNotification;
        private DevExpress.XtraNavBar.NavBarItem nbiObjDocSendNotification;
        /// <summary>
        /// Transmittal search, create-from, custom report, create-copy and transmittal search
        /// actions.
        /// </summary>
        private ToolStripMenuItem tsmSearchTrans;
        private ToolStripMenuItem tsmTransCreateFrom;
        private DevExpress.XtraNavBar.NavBarItem nbiCustomReport;
        private DevExpress.XtraNavBar.NavBarItem nbiCreateCopy;
        private DevExpress.XtraNavBar.NavBarItem nbiSearchTrans;
        /// <summary>
        /// Digital gauge and its background layer from XtraGauges. The layer draws behind the
        /// gauge's digits and belongs to that gauge.
        /// </summary>
        private DevExpress.XtraGauges.Win.Gauges.Digital.DigitalBackgroundLayerComponent digitalBackgroundLayerComponent1;
        private DevExpress.XtraGauges.Win.Gauges.Digital.DigitalGauge digitalGauge2;
        private DevExpress.XtraNavBar.NavBarItem nbiCreateStandardBOM;
        private DevExpress.XtraNavBar.NavBarItem nbiCreateMaterialBOM;
        /// <summary>
        /// Progress panel with two picture boxes.
        /// </summary>
        private Panel pnlProgress;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        /// <summary>
        /// Standard Windows Forms ToolTip, unlike the DevExpress controllers; its text is set per
        /// control through SetToolTip.
        /// </summary>
        private ToolTip TtpPublicIp;
        /// <summary>
        /// Send-to submenu with desktop-shortcut and personal-folder targets, plus the navigation
        /// equivalents for objects and documents.
        /// </summary>
        private ToolStripMenuItem tsmSendto;
        private ToolStripMenuItem desktopCreateShortcutToolStripMenuItem;
        private ToolStripMenuItem personalFolderToolStripMenuItem;
        private DevExpress.XtraNavBar.NavBarItem nbiSendToPFolder;
        private DevExpress.XtraNavBar.NavBarItem nbiSendToPFolderDoc;
        /// <summary>
        /// BOM properties and BOM item-details menu items.
        /// </summary>
        private ToolStripMenuItem tsmViewBOMProperties;
        private ToolStripMenuItem tsmViewBOMItemDetails;
        /// <summary>
        /// Toolbar search button and New drop-down with project, enquiry, single document, multiple
        /// documents, standard BOM and material BOM.
        /// </summary>
        private ToolStripButton tsSearch;
        private ToolStripDropDownButton tsNew;
        private ToolStripMenuItem smProject;
        private ToolStripMenuItem smEnquiry;
        private ToolStripMenuItem smSingleDocument;
        private ToolStripMenuItem smMultipleDocument;
        private ToolStripMenuItem smStandard;
        private ToolStripMenuItem smMeterial;
        /// <summary>
        /// BOM data loader and BOM comparison actions.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem nbiBOMDataLoader;
        private ToolStripMenuItem tsmBOMComparison;
        private DevExpress.XtraNavBar.NavBarItem nbiBOMComparison;
        /// <summary>
        /// Rule inherit and configure items, and personal-folder copy and paste.
        /// </summary>
        private ToolStripMenuItem tsmInheritRule;
        private ToolStripMenuItem tsmConfigure;
        private ToolStripMenuItem tsmCopyPF;
        private ToolStripMenuItem tsmPastePF;
        /// <summary>
        /// Transmittal, custom report and dashboard navigation groups.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgTransmittal;
        private DevExpress.XtraNavBar.NavBarGroup nbgCustomReport;
        private DevExpress.XtraNavBar.NavBarGroup nbgDashBoard;
        /// <summary>
        /// Back, forward, home and refresh toolbar buttons.
        /// </summary>
        private ToolStripButton tsBack;
        private ToolStripButton tsForeward;
        private ToolStripButton tsHome;
        private ToolStripButton tsRefresh;
        /// <summary>
        /// Hide and unhide items for personal folders.
        /// </summary>
        private ToolStripMenuItem tsmHidePF;
        private ToolStripMenuItem tsmUnhidePF;
        /// <summary>
        /// Document, part and BOM search navigation groups.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbgDocumentSearch;
        private DevExpress.XtraNavBar.NavBarGroup nbgPartSearch;
        private DevExpress.XtraNavBar.NavBarGroup nbgBOMSearch;
        /// <summary>
        /// Folder tooltip controller.
        /// </summary>
        private DevExpress.Utils.ToolTipController tlpFolder;
        /// <summary>
        /// Hide and unhide items for modules, and the separators between rule, copy-paste and hide
        /// groups in the menu.
        /// </summary>
        private ToolStripMenuItem tsmHideModule;
        private ToolStripMenuItem tsmUnhideModule;
        private ToolStripSeparator tSSRuleSeparator;
        private ToolStripSeparator tSSCopyPasteSeparator;
        private ToolStripSeparator tSSHideUnHideseparator;
        /// <summary>
        /// Options menu with genealogy create, remove, rename, copy, paste and cut.
        /// </summary>
        private ToolStripMenuItem tsmOptions;
        private ToolStripMenuItem tsmCreateGenealogy;
        private ToolStripMenuItem tsmRemoveGenealogy;
        private ToolStripMenuItem tsmRenameGenealogy;
        private ToolStripMenuItem tsmCopyGenealogy;
        private ToolStripMenuItem tsmPasteGenealogy;
        private ToolStripMenuItem tsmCutGenealogy;
        /// <summary>
        /// Workflow options submenu with show and flush items.
        /// </summary>
        private ToolStripMenuItem tsmWorkflowOptions;
        private ToolStripMenuItem tsmShowWorkflow;
        private ToolStripMenuItem tsmFlushWorkflow;
        /// <summary>
        /// Second split container and the options toolbar with a search button and separators.
        /// </summary>
        private SplitContainer splitContainer2;
        private ToolStrip tsOptions;
        private ToolStripButton tsmSearchItems;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Split button for new items. Clicking its main part raises ButtonClick, while the arrow
        /// opens the drop-down with the single-document, multi-document, project, enquiry, standard
        /// BOM and material BOM choices, so these are separate event paths.
        /// </summary>
        private ToolStripSplitButton tsmsbNewItems;
        private ToolStripMenuItem tsmsbSingleDoc;
        private ToolStripMenuItem tsmsbMultiDocs;
        private ToolStripMenuItem tsmsbProject;
        private ToolStripMenuItem tsmsbEnquiry;
        private ToolStripMenuItem tsmsbStandardBOM;
        private ToolStripMenuItem tsmsbMaterialBOM;
        /// <summary>
        /// Create-shortcut items, send-document item and a separator.
        /// </summary>
        private ToolStripMenuItem tsmiCreateShortcut;
        private ToolStripMenuItem tsmiPCreateShortcut;
        private ToolStripMenuItem tsmSendDoc;
        private ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Genealogy default view, document workflow, export button and reassign items for
        /// documents and tasks.
        /// </summary>
        private ToolStripMenuItem tsmiGenealogyDefaultView;
        private ToolStripMenuItem tsmShowDocWorkflow;
        private ToolStripButton tsbExport;
        private ToolStripMenuItem tsmReAssignDoc;
        private ToolStripMenuItem tsmReAssignTask;
        /// <summary>
        /// Bulk copy-out of attachments and document-reference items for new and existing
        /// references.
        /// </summary>
        private ToolStripMenuItem tsmBulkCopyoutAttach;
        private ToolStripMenuItem tsmAddDocReference;
        private ToolStripMenuItem tsmNewDocRefrence;
        private ToolStripMenuItem tsmExisDocReference;
        /// <summary>
        /// Attachment context menu: view, open with, attach, replace, copy out, send mail and
        /// notification, delete, remove from PF, show details, check out, check in, add external
        /// markup and remove.
        /// </summary>
        private ContextMenuStrip cmnuAttachments;
        private ToolStripMenuItem tsmiAView;
        private ToolStripMenuItem tsmiAOpenWith;
        private ToolStripMenuItem tsmiAAttach;
        private ToolStripMenuItem tsmiAReplace;
        private ToolStripMenuItem tsmiACopyOut;
        private ToolStripMenuItem tsmiASendMail;
        private ToolStripMenuItem tsmiASendNotification;
        private ToolStripMenuItem tsmiADelete;
        private ToolStripMenuItem tsmiARemoveFromPF;
        private ToolStripMenuItem tsmiAShowDetails;
        private ToolStripMenuItem tsmiACheckOut;
        private ToolStripMenuItem tsmiACheckIn;
        private ToolStripMenuItem tsmiAAddExternalMarkup;
        private ToolStripMenuItem tsmiARemove;
        /// <summary>
        /// Open-for-commenting, attach-comments and copy-out-comment menu items.
        /// </summary>
        private ToolStripMenuItem tsmOpenforCommenting;
        private ToolStripMenuItem tsmAttachComments;
        private ToolStripMenuItem tsmCopyOutComment;
        /// <summary>
        /// Object subcategory column of the explorer tree.
        /// </summary>
        private TreeListColumn tlcObjectSubCategory;
        /// <summary>
        /// Correspondence context menu: view, new, details, reply, reply all, forward, remove,
        /// refresh, copy and print.
        /// </summary>
        private ContextMenuStrip cmnuProjectCorrespondence;
        private ToolStripMenuItem tsmCorresView;
        private ToolStripMenuItem tsmCorresNew;
        private ToolStripMenuItem tsmCorresDetails;
        private ToolStripMenuItem tsmCorresReply;
        private ToolStripMenuItem tsmCorresReplyAll;
        private ToolStripMenuItem tsmCorresForward;
        private ToolStripMenuItem tsmCorresRemove;
        private ToolStripMenuItem tsmCorresRefresh;
        private ToolStripMenuItem tsmCorresCopy;
        private ToolStripMenuItem tsmCorresPrint;
        /// <summary>
        /// Read and unread image list.
        /// </summary>
        private ImageList imgReadUnread;
        /// <summary>
        /// Always-show-content check box and the show and close content labels.
        /// </summary>
        private CheckBox chkAlwaysContent;
        private Label lblCloseContent;
        private Label lblShowContent;
        /// <summary>
        /// Task context menu with add, schedule options, details, send, approval status, related
        /// items, configure, complete, revise, copy, paste and delete entries.
        /// </summary>
        private ContextMenuStrip cmnuTask;
        private ToolStripMenuItem tsmAddtask;
        private ToolStripMenuItem tsmTskScheduleOpt;
        private ToolStripMenuItem tsmTskShowDetails;
        private ToolStripMenuItem tsmTskSend;
        private ToolStripMenuItem tsmUpdateApprovalStatusCode;
        private ToolStripMenuItem tsmAddRelatedItem;
        private ToolStripMenuItem tsmTskConfigureMenu;
        private ToolStripMenuItem tsmCompleteTask;
        private ToolStripMenuItem tsmReviseTask;
        private ToolStripMenuItem tsmTskViewRelatedItem;
        private ToolStripMenuItem tsmViewSpecter;
        private ToolStripMenuItem tsmCopyTask;
        private ToolStripMenuItem tsmTskPasteOpt;
        private ToolStripMenuItem tsmDeleteTask;
        private ToolStripMenuItem tsmTskSendTo;
        private ToolStripMenuItem tsmSchedule;
        private ToolStripMenuItem tsmPasteTask;
        private ToolStripMenuItem tsmPasteSpecial;
        /// <summary>
        /// Linked-document and correspondence items, workflow options, reassign, desktop and PF
        /// send-to items.
        /// </summary>
        private ToolStripMenuItem tsmLinkedDocument;
        private ToolStripMenuItem tsmCorrespondence;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem tsmTskWorkflowOpt;
        private ToolStripMenuItem tsmTskShowWorkflow;
        private ToolStripMenuItem tsmTskFlushWorkflow;
        private ToolStripMenuItem tsmTskReAssignTask;
        private ToolStripMenuItem tsmTskDeskTop;
        private ToolStripMenuItem tsmTskPF;
        /// <summary>
        /// Start-workflow and schedule-start-workflow items, followed by four separators.
        /// </summary>
        private ToolStripMenuItem tsmStartWorkflow;
        private ToolStripMenuItem tsmSheduleStartWorkflow;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        /// <summary>
        /// Copy-out submenu for specters, related files, comments, squad-check comments and client
        /// comments.
        /// </summary>
        private ToolStripMenuItem tsmiCopyOutSpecters;
        private ToolStripMenuItem tsmiCopyOutRelatedFiles;
        private ToolStripMenuItem tsmiCopyOutComments;
        private ToolStripMenuItem tsmiCopyOutSquadCheckComments;
        private ToolStripMenuItem tsmiCopyOutClientComments;
        /// <summary>
        /// Specter creation and copy, bulk comment, task PF removal, single and multiple reference
        /// documents, and view comments.
        /// </summary>
        private ToolStripMenuItem tsmCreateSpecter;
        private ToolStripMenuItem tsmCopySpecterTask;
        private ToolStripMenuItem tsmBlkCComment;
        private ToolStripMenuItem tsmRemoveFromPersonalFolderTsk;
        private ToolStripMenuItem tsmAddSingleRefDoc;
        private ToolStripMenuItem tsmAddMultipleRedDoc;
        private ToolStripMenuItem tsmViewComments;
        /// <summary>
        /// Approval status code, internal response, workflow assignment and document link items.
        /// </summary>
        private ToolStripMenuItem tsmUpdateAppStatusCode;
        private ToolStripMenuItem tsmUpdateIntResponse;
        private ToolStripMenuItem tsmAssignWorkflow;
        private ToolStripMenuItem tsmCreateDocumentLink;
        /// <summary>
        /// Open checked-out file, copy out reference document and bulk import into a personal
        /// folder.
        /// </summary>
        private ToolStripMenuItem tsmOpenCheckoutFile;
        private ToolStripMenuItem tsmiCopyOutReferDocument;
        private ToolStripMenuItem tsmBulkImportPersonalFolder;
        /// <summary>
        /// Object grid with its view and first column. Each repository item below is an editor
        /// template shared by every cell of every column that uses it, so changing one alters all
        /// of those columns at once.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcObjets;
        private DevExpress.XtraGrid.Views.Grid.GridView gvObjects;
        private GridColumn gridColumn1;
        private RepositoryItemImageComboBox RPI_attachments;
        private RepositoryItemImageComboBox ricboImgObjects;
        private RepositoryItemPictureEdit RPI_ThumpNail;
        private RepositoryItemHyperLinkEdit RPIView;
        private RepositoryItemTextEdit repTextEdit1ssss;
        private RepositoryItemHyperLinkEdit RPIShowDetails;
        private RepositoryItemImageComboBox RPI_PF;
        private RepositoryItemDateEdit RPIDate;
        private RepositoryItemImageComboBox rpiHasSpecter;
        private RepositoryItemImageComboBox RPI_readUnread;
        private RepositoryItemImageComboBox rpiPriority;
        private RepositoryItemImageComboBox rpiModulesImage;
        /// <summary>
        /// Second grid view and column. A GridView is displayed only when it is a grid's MainView
        /// or is linked as a detail level.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private GridColumn gridColumn2;
        /// <summary>
        /// Items for cancelling comment-in-review, single folder, Excel import, template generation
        /// and create-from-genealogy.
        /// </summary>
        private ToolStripMenuItem tsmCancelCommentinReview;
        private ToolStripMenuItem tsmSingleFolder;
        private ToolStripMenuItem tsmImportFromExcel;
        private ToolStripMenuItem tsmGenerateTemplate;
        private ToolStripMenuItem tsmCreateFromGenelogy;
        /// <summary>
        /// Second date editor, separate from RPIDate, so each can carry its own format and range
        /// settings.
        /// </summary>
        private RepositoryItemDateEdit rpiDateNew;

        /// <summary>
        /// Items for assigning a custom property list of values and for bulk copy-out.
        /// </summary>
        private ToolStripMenuItem tsmAssignCustomPropertyLOVToolStripMenuItem;
        private ToolStripMenuItem tsmBulkCopyOut;
        #endregion General controles
        #endregion Variable Section
        #endregion Declaration Section

        #region Native Methods

        /// <summary>
        /// Returns the handle of the window the user is working in, from any process, or zero when
        /// no window has focus. It is declared as int here, matching the int-handle SendMessage
        /// overload.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetForegroundWindow();

        /// <summary>
        /// Int overload of SendMessage. It blocks until the target window's procedure has handled
        /// the message, so sending to an unresponsive window stalls the calling thread.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SendMessage(
            int hWnd,      // handle to destination window 
            uint Msg,       // message 
            int wParam,  // first message parameter 
            int lParam   // second message parameter 
            );

        /// <summary>
        /// IntPtr overload with the same entry point. Its handle-sized parameters and result hold a
        /// full handle in both 32- and 64-bit processes, such as the edit-box handle returned for
        /// LVM_GETEDITCONTROL, and CharSet.Ansi binds the call to SendMessageA.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int len, IntPtr order);
        #endregion Native Methods
    }

    #endregion frmWrenchExplorer (Public Class)
}
