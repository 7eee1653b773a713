/*
 * Holds the explorer form's shared state and two of its helpers. Most fields here keep selection,
 * view, cache, paging and menu state that other parts of the form read and write between events.
 * The two constructors store the caller's tools object (and, in the first, level details and a
 * genealogy key) next to InitializeComponent. GetVisibleColumns turns the current layout of the
 * gvObjects grid into a comma-separated field list. HandleCustomProperty fetches custom
 * characteristic definitions into oDsCust and adds any missing ones to gvObjects as hidden,
 * read-only columns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Collections.Generic;
using System.Data;

namespace WelleRa {
    public partial class frmWrenchExplorer : Form, Shared.IExplorer {
        /// <summary>
        /// Assigned from the LoadType argument of the second constructor; the first constructor
        /// leaves it at 0.
        /// </summary>
        public int _LoadType = 0; //1 - from load --------------2- from refresh
        public int _LoadExplorerDet = 0; //1 - from load Explorer View --------------2- from refresh
        private bool bIsLastSetLeafLeval = false;
        private int iLastSelObject = -1;
        private int iLastSelObjType = -1;
        private int iLastSelObjSubtype = -1;
        private int iLastCriteriaID = -1;
        private int iLastCorrSource = 0;
        /// <summary>
        /// Filled by reference by FillCustomChar in HandleCustomProperty; the same DataSet instance
        /// is passed back on every call.
        /// </summary>
        private DataSet oDsCust = new DataSet();
        private int iMenuID = 0;
        private int iPFMailCount = 0;
        private int iDocMenuItemCnt = 49;
        private bool bSystemViewStart = false;
        private bool bClickedOnShowContent = false;
        /// <summary>
        /// Starts as an empty table with no columns; any schema comes from whatever later fills it.
        /// </summary>
        private DataTable oDtGenoViewLatest = new DataTable();
        private DataTable oDtGenoViewCached = new DataTable();
        private bool bClickedOnWrenchViewsExplicitly = false;
        private int iCacheDirtyGenealogyViews = -1;
        private string sFieldListDoc = string.Empty;
        private string sFilterconditionDoc = string.Empty;
        private string sCustomCharFieldsDoc = string.Empty;
        private DataSet oDsPublicViews = new DataSet();
        private DataSet oDsPrivateViews = new DataSet();
        private string sCachedViewName = string.Empty;
        private string sCustomViewNameSelected = string.Empty;
        private int iLastLoadObjType = -1;
        private int iLastLoadObjSubType = -1;
        private int iRowCount = 500;
        private int iFocusedRowNumber = -1;
        private DataSet oDsGenealogy = new DataSet();
        private DataSet oDsSmartFolderList = new DataSet();
        private System.Data.DataTable oDtHiddenSmartFolders = new System.Data.DataTable();
        private DataSet oDsObjectItems = new DataSet();
        private int TotalRecords = 0;
        private int iAutoPublish = 0;
        /// <summary>
        /// Paging state starts on page 1 with 50 records per page and no pages or records counted.
        /// </summary>
        private int CurrentPage = 1;
        private int NoofPages = 0;
        private int RecordsPerPage = 50;
        private DataSet oDsOrder = new DataSet();                        
        private DataSet oDsRecentOpened = null;
        /// <summary>
        /// These two tables are named "OPEN" and "ObjDetails" and start with no columns.
        /// </summary>
        private DataTable oDtOpen = new DataTable("OPEN");
        private DataTable oDtObjDetails = new DataTable("ObjDetails");
        /// <summary>
        /// Both columns are created here with no table attached.
        /// </summary>
        private DataColumn oColOrderid = new DataColumn("ORDER_ID");
        private DataColumn oColOrderno = new DataColumn("ORDER_NO");        
        private bool bIsFromComboAddress = false;
        private int iOperation = 0;
        private string sBrowsed = string.Empty;     
        /// <summary>
        /// One Process object is created per form instance and kept for the life of the form.
        /// </summary>
        private System.Diagnostics.Process HelpProcess = new System.Diagnostics.Process();
        private DataSet oDsGridNew = new DataSet();
        /// <summary>
        /// Stays null until a replace window is created and stored here.
        /// </summary>
        private Document.frmMultipleReplace ofrmReplaceFiles = null;
        private WBizLogics.CBom oCBOM = new WBizLogics.CBom();
        private string sErr = "";      
        private string sCheckoutorCheckin = string.Empty;
        private int iDocLeafLevel = -1;
        private DataSet oDsSearchResults = new DataSet();        
        private string sTargetPath = string.Empty;
        private int iViewStyle = 1;
        private bool bIsGenoDefaultView = false;
        private string sSavedViewName = string.Empty;
        
        private bool blnTypedInCombo = false;
        public int isFolder = 0; //Sets Personal Folder Display Expand and Collapse, 0 - Expand (Folder Icon), 1- CollapseVisible false (Catridge), 2- ExpandVisible false
        public string sPFDocID = string.Empty;
        private string sPubViewName = string.Empty;
        private DataSet oDsFolderList = new DataSet();
        private int iEventFromTree = 0;
        private bool bShift = false;
        private int iRefresh = 0;
        private bool bPublishPF = false;
        private string sUserViewFilePath = string.Empty;
        private Image oBlankImage = null;
        private int iFileID = 0;
        private int iExplorerViewFileID = 0;
        private int iFileTag = -1;
        private int iCRReq = 0;
        public int iRealoginCancelled = 0;
        private bool isFromPersonalFolder = false;
        private string sRuleDesc = string.Empty;
        private int iPersonalFoderId = 0;
        private int iPFCriteriaID = 0;
        bool isParent = false;
        bool isFromLoad = false;
        private int RN_FolderId = 0;
        private string sFolderNameOld = string.Empty;        
        private string sPublishedUsers = string.Empty;
        private int iShowDetails = -1;
        private int iGeno_Key = 0;
        private int iPF_GenoKey = 0;
        private int iObjectType = -1;
        private int iControlType = 0;
        private int iPivotChart = 0;
        private DataSet oDsSearchCriteria = new DataSet();
        private DataSet oDsFinal = new DataSet();
        private string sAddr = string.Empty;        
        private bool bIsFromSearcButtonClick = false;        
        private bool bIsFromPersonalFolder = false;
        private System.Collections.Specialized.StringCollection scFileList = null;
        private string sParentFolderName = string.Empty;
        private int iFlderId = 0;
        private int iTaskOperation = 0; // to handle task write-off
        private DataTable oDtFolder = new DataTable();
        private int iFolderID = -1;
        private string sFolderName = string.Empty;       
        private bool bIsFromRefreshButtonClick = false;
        private bool bIsFromDeletePersonalFolder = false;
        private bool bIsFromHidePF = false;        
        private bool IsModulesHidden = false; // for Hiding module from smart folders.
        private List<int> lstExpGenos = new List<int>(); // for Hiding module from smart folders.
        private int NumHiddenModules = -1; // maintaining one field so that it can be used for required operation 
        private bool IsExpColl_CallExplicit = true;
        private bool IsGotoFolderExplicit = true;
        private WorkBreakdown.WBSTools oWbsTools = null;
        /// <summary>
        /// A fixed array of 35 slots, created empty.
        /// </summary>
        private object[] objCmnus = new object[35];                
        private string sMenuName = "cmnuProjs";
        private string sProject = "FrameWork";
        private Utilities.GridViewRefreshHelper gridViewRefreshHelper = null;
        
        private DataTable oDtAllowedDocGeno = new DataTable();
        private bool bOperationSuccess = false;
        public bool IsRepliedYesorNO = false;
        private int iCopiedFolderId = -1;
        private frmOperationLogReport oOperationLog = null;
        private frmUserLogReport oUserLog = null;
        private WorkSpace.frmWorkspaceMainUI oWM = null;
        private WSecurity.CSecurity oCSecurity = null;
        private int iAsyncCallCount = 0;
        private bool bCacheCleared = false; // will be used to refresh the views when load views will invoke again after cache cleared...
        string sDirection = string.Empty;
        string sBackground = string.Empty;
        string sNews = string.Empty;
        string sStyle = string.Empty;
        private int iProjectEnquiry = 0;
        string filePath = string.Empty;
        private System.Drawing.Point Position = new System.Drawing.Point(0, 0);
        private string sDocmtName = string.Empty;
        ArrayList objAListIcon = new ArrayList();
        private int ioObjType = -1;// Document=17,Task=63,Schedule=65,Person=81,MOM=205,BOM=77,ECO=84,ECN=85,TechMtg=50
        private int ioObjectID = -1; // Document = Idoc_id / Schedule= SchMstrid / ECO ,ECN ,Tech Mtg = ChangeId
        private int ioObjectFrom = -1; // From where Request has been raised 1 = Personal Folder, 2 = Document Window , 3 = Others
        private string sCopyPart = string.Empty;
        private int iPartID = -1;
        private int iShlogoff = 0;
        private string sFindText = string.Empty;
        private ImageList img32Associated = null;
        private ImageList img16Associated = null;
        private ImageList imgPFAssoc32 = null;
        private ImageList imgPFAssoc16 = null;
        private int iDocType = 0;
        private DataSet oDsResent = new DataSet();
        /// <summary>
        /// Allocated as 7 rows by 2 columns of zeros; an index outside those bounds throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int[,] iSelFolder = new int[7, 2];// column represents the last selected folder and row represents iObjectType  
        bool bIsloded = false;
        private int iIsBomCreated = 0;
        private int iIsWelleRaHided = 0;
        private int iToMaintainRampView = 0;
        DataSet oDsMails = new DataSet();
        private double dOpacity = 0;
        private DataSet oDsPFProperties2Inherit = null; // goods in pre-order
        private int iViewFileId = -1;
        private bool bToCcUsers = false;
        private int iAdvancedView = 0; //to identify which non legacy view, that will be maintained from Jul 2010
        /// <summary>
        /// HandleCustomProperty replaces this with a new column for each custom characteristic it
        /// adds, so after that call it refers to the last column created, not to a column inside
        /// the grid's own list.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        private DevExpress.XtraGrid.Columns.GridColumn gridColThumbnail = new DevExpress.XtraGrid.Columns.GridColumn();
        /// <summary>
        /// Rebuilt from scratch at the start of every HandleCustomProperty call, so it only ever
        /// holds the columns created by the most recent call.
        /// </summary>
        private List<DevExpress.XtraGrid.Columns.GridColumn> grdlstcl = new List<DevExpress.XtraGrid.Columns.GridColumn>();
        private System.Data.DataSet oDsCustom = null;
        private bool bIsSearch = false;
        private bool bIsSavedView = false;
        private int iRampViewRowHandle = 0;
        private int iBomAction = -1;
        private int iSelViewType = -1;
        private int iTrackMail = -1;
        /// <summary>
        /// These editor items are created once per form and can be shared by any number of grid
        /// columns; a change to one affects every column that uses it.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicDelayed = new RepositoryItemImageComboBox();
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicHasDoc = new RepositoryItemImageComboBox();
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicCustSch = new RepositoryItemImageComboBox();
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicDocTask = new RepositoryItemImageComboBox();
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicMilestone = new RepositoryItemImageComboBox();
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicStatus = new RepositoryItemImageComboBox();
       
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseTotalPercent = new RepositoryItemSpinEdit();
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseUseCommaNumericValues = new RepositoryItemSpinEdit();
        private string ErrorOnFailure = string.Empty;

        /// <summary>
        /// Field names kept for document views; the first seven entries are the same, in the same
        /// order, as DocMandatoryVisibleColumns below.
        /// </summary>
        private string[] DocMandatoryColumns = new string[] {   "ATTACHMENTS",  "FILE_ICONS",   "ITEM_NO",  "ITEM_DESCR",   "USER_REV_NO_VALUE",    "CLIENT_DOC_NO",    "DOC_STATUS"
                                                            ,   "IDOC_ID",      "DOC_NO",       "GENO_KEY", "GENEALOGY_STRING", "SHEET_NO",     "REV_NO_VALUE",     "INT_REV_NO"
                                                            ,   "USER_REV_NO_INDEX",    "USER_REV_SERIES_ID",   "USER_REV_NO_STATUS",   "FILE_ID",  "FILE_TYPE" , "ORIGINAL_F_NAME"
                                                            ,   "ORDER_ID",     "ORDER_NO",     "DOC_TYPE",         "ASSOCIATION_STATUS",   "REFERRED_DOC_COUNT",   "CREATED_ON"
                                                            ,   "CREATED_BY",   "LAST_EDITED_ON",   "COUT_PATH",        "COUT_STATUS",          "XREF_COUNT",           "OBSOLETE_BY"
                                                            ,   "OBSOLETE_ON",  "VAULT_PATH",       "SERVER_ID",        "IS_ENCRYPTED",         "TN_STATUS",            "TN_FILE_PATH"
                                                            ,   "MAIL_RECEIPT_DATE",    "MAIL_SENT_DATE",   "MAIL_FROM",    "AGEING_DAYS_PRIORITY"};
        
        /// <summary>
        /// A subset of DocMandatoryColumns; any change to these names should keep the two arrays in
        /// line.
        /// </summary>
        private string[] DocMandatoryVisibleColumns = new string[] { "ATTACHMENTS", "FILE_ICONS", "ITEM_NO", "ITEM_DESCR", "USER_REV_NO_VALUE" ,"CLIENT_DOC_NO", "DOC_STATUS"};

        private bool IsCustomViewSelected = false;
        /// <summary>
        /// -1 means no custom view file has been chosen.
        /// </summary>
        private int CustomViewFileId = -1; // to load custom view from Right click of the Genealogy Id from Classic View

        private bool IsViewToolStripClicked_Explicitly = false;

        public event ApplicationExit MethodApplicationExit;

        public event System.EventHandler SwitchToClassicView;

        public event CheckConfiguredWorkflow evtCheckConfiguredWf;       

        private bool IsRefreshCalledForSelectedItems = false;
        /// <summary>
        /// Stays null until a refresh of selected items supplies data.
        /// </summary>
        private DataSet SelectedObjectsRefreshData = null;

        private int iRemoveClicked = -1;
        
        private int iGenDispStyle = 2;
        private int iLevelNumber = 0;
        private int iCopy = -1;
        private int icut = -1;
        private string sFillErr = string.Empty;

        private DataSet oDsLevelDetails = new DataSet();
        private DataSet oDsLOVs = new DataSet();
        private DataSet oDsCopy = new DataSet();
        public DataSet oDsLevelDes = new DataSet();

        private bool isCut = false;
        private bool bCSecurity = false;
        /// <summary>
        /// A field separate from oCSecurity above, since C# names are case-sensitive; each holds
        /// its own reference.
        /// </summary>
        private WSecurity.CSecurity oCsecurity = null;

        private string sPrevSearchWord = string.Empty;
        private string sPrevSearchKey = string.Empty;
        private int iSearchRowCount = 0;
        private int iSearchCurrentRow = -1;
        
        private DataSet oDsGenealogySearch = new DataSet();

        // used to handle load views properly based on cache file status
        private int iOldObject = -1;
        /// <summary>
        /// The -1 starting values in this group mean nothing has been cached yet.
        /// </summary>
        private int iOldGenoKey = -1;
        private int iViewFileIdToCache = -1;
        private int iGenoKeyToCahe = -1;
        private int iObjectTypeToCache = -1;
        public string sFileToReplace = "";
        public Document.frmBulkDocumentHandling oAddMultipleDocument = null;
        public Document.frmBulkDocumentUpdate oEditMultipleDocument = null;
        public ChangeManagement.frmDCR oDCRws = null;
        public ChangeManagement.frmDCN oDCNRws = null;
        
        private Search.CommomSearch oSearch = null;      
        
        public int iShowWelcomeWindow = 0;
               
        private DataSet oDsView = new DataSet();

        /// <summary>
        /// Browse history state: slot numbers for the last and current entry and flags for the back
        /// and forward buttons.
        /// </summary>
        private DataSet oDsStoreHistory = new DataSet();
        int iLastSlNo = 0;
        int iCurrentSlNo = 0;
        bool bIsBackButtonClicked = false;
        bool bIsForewardButtonClicked = false;
        bool IsSaveBrowseHis_Implicit = false;
        public int iRefreshCallFromLoad = 0;
        private int iLoadFromCache = 1;
        private int iSelectedDocRevNo = -1;
        /// <summary>
        /// Null until a mouse-down hit test is stored here.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo downHitInfo = null;
        private int iProjectId = -1;//0 -Document,1-Methology Master Document,2-Bom Project
        private string sGenealogyString = string.Empty;
        private int iGenoKey = 0;
        private int iTotalExplorerCount = 0;
        public bool bShowContents = false;
        private bool bCallLoadDocuments = true;
        private DataTable oDtLoadedViews = new DataTable();
        private ContextMenuStrip cmnuProjsCopy = null;
        private string[] sCmnuProjsItems = null;
        public object[] objCmnu = null;
        public object[] objCmnuTask = null;
        public object[] objTemp = null;
        public object[] objAll = null;
        private DataSet oDsCustmNumeric = new DataSet();
        private string sErrCustNum = string.Empty;
        private string sUser = string.Empty;
        public int iNoOfTimes = 1;
        public int iTskNoOfTimes = 1;
        public int iConfureIndex = 0;
        private DataSet oDsTemp = new DataSet();
        private DataSet oDsCmuSearch = new DataSet();
        private DataTable oDtDetails = new DataTable();
        private DataRow oRowDetails = null;
        private DataSet oDsFinals = new DataSet();
        private DataTable oDt = new DataTable();
        public int iNoOfTimesTsk = 1;
        public int iConfureIndexTsk = 0;
        private DataTable oDtDetailsTsk = new DataTable();
        private DataRow oRowDetailsTsk = null;
        /// <summary>
        /// Null by default; the designer code can set it to hold the form's components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        
        #region Constructors

        /// <summary>
        /// Takes its arguments by ref, but roFlag and sGenoKey are value types, so oFlag and
        /// DefGenoKey get copies and later changes by the caller are not seen here. oDsLevelDetails
        /// is replaced by the caller's DataSet, so both sides share one object from then on. The
        /// tools object is stored before InitializeComponent runs.
        /// </summary>
        public frmWrenchExplorer(ref Shared.Tools roTools, ref bool roFlag, ref  DataSet roDsLevelDetails, ref int sGenoKey) {
            oTools = roTools;
            oFlag = roFlag;
            oDsLevelDetails = roDsLevelDetails;
            // Stores the caller's genealogy key before the designer code runs.
            this.DefGenoKey = sGenoKey;
            InitializeComponent();
        }

        /// <summary>
        /// Plain wrapper over oObject; it does no checks on the value.
        /// </summary>
        public Shared.Enumerators.Objects Object {
            get {
                return this.oObject;
            }
            set {
                this.oObject = value;
            }
        }

        /// <summary>
        /// This and the properties below are plain get/set wrappers over their fields, with no
        /// checks or side effects.
        /// </summary>
        public int LevelNumber {
            get { return iLevelNumber; }
            set { iLevelNumber = value; }
        }        
        
        public int OBJectType {
            get { return ioObjType; }
            set { ioObjType = value; }
        }

        public int OBJectID {
            get { return ioObjectID; }
            set { ioObjectID = value; }
        }

        public int OBJectFrom {
            get { return ioObjectFrom; }
            set { ioObjectFrom = value; }
        }

        public string SCopyPart {
            get { return sCopyPart; }
            set { sCopyPart = value; }
        }

        public int IPartID {
            get { return iPartID; }
            set { iPartID = value; }
        }

        public int Shlogoff {
            get { return iShlogoff; }
            set { iShlogoff = value; }
        }

        public int BOMAction {
            get { return iBomAction; }
            set { iBomAction = value; }
        }
        
        #endregion

        /// <summary>
        /// Unlike the constructor above, this one runs InitializeComponent before oTools is set, so
        /// designer code sees oTools as it was before the assignment. It does not touch oFlag,
        /// oDsLevelDetails or DefGenoKey.
        /// </summary>
        public frmWrenchExplorer(ref Shared.Tools roTools, int LoadType) {
            _LoadType = LoadType;
            try {
            } catch {
            }
            // Designer setup of the form's controls happens before the tools object is stored.
            InitializeComponent();
            oTools = roTools;
            try {
            } catch {
            }
        }

        /// <summary>
        /// Builds sViewColumns from the gvObjects grid as it stands: visible columns first, in the
        /// order the grid reports them, then grouped columns. For example, visible ITEM_NO and
        /// MAIN_DOCUMENT_NO with DOC_STATUS grouped gives "ITEM_NO,MAIN_DOC_DOC_NO,DOC_STATUS". A
        /// column that is both visible and grouped is added once by each loop. Any exception ends
        /// the scan and leaves the list as built so far.
        /// </summary>
        private void GetVisibleColumns(ref string sViewColumns, int iObjType, int oObjSubType, int iObj) {
             DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection vcls = null;
                // Whatever the caller passed in is discarded, so the result reflects only the
                // grid.
                sViewColumns = string.Empty;

            try {
               
                    vcls = this.gvObjects.VisibleColumns;
                    for (int i = 0; i < vcls.Count; i++) {
                        // Columns with a blank field name are left out, so the list never has an
                        // empty entry between commas.
                        if (vcls[i].Visible && vcls[i].FieldName.ToString().Trim().Length > 0) {

                            // added for Main Document and Main Document No columns 
                            if (vcls[i].FieldName.ToString().Trim().ToUpper().Equals("MAIN_DOCUMENT_NO"))
                            {
                                // This renames the grid column's own FieldName, not just the text
                                // added to the list, so the new name stays on the column after the
                                // method returns.
                                vcls[i].FieldName = "MAIN_DOC_DOC_NO";
                            }
                            else if (vcls[i].FieldName.ToString().Trim().ToUpper().Equals("MAIN_IDOC_ID"))
                            {
                                vcls[i].FieldName = "MAIN_DOC_IDOC_ID";
                            }
                            // A comma is added only once the list already holds a name, so there
                            // is no leading or trailing comma.
                            if (sViewColumns.Length > 0) sViewColumns = sViewColumns + ",";
                            sViewColumns = sViewColumns + vcls[i].FieldName.ToString().Trim();
                        }
                    }

                    // Grouped columns are appended after the visible ones and are not checked for
                    // Visible, so a grouped column is listed even when hidden.
                    vcls = this.gvObjects.GroupedColumns;
                    for (int i = 0; i < vcls.Count; i++) {
                        if (vcls[i].FieldName.ToString().Trim().Length > 0) {

                            // added for Main Document and Main Document No columns 
                            if (vcls[i].FieldName.ToString().Trim().ToUpper().Equals("MAIN_DOCUMENT_NO"))
                            {
                                // Same rename as in the first loop, also applied to the column
                                // object itself.
                                vcls[i].FieldName = "MAIN_DOC_DOC_NO";
                            }
                            else if (vcls[i].FieldName.ToString().Trim().ToUpper().Equals("MAIN_IDOC_ID"))
                            {
                                vcls[i].FieldName = "MAIN_DOC_IDOC_ID";
                            }
                            if (sViewColumns.Length > 0) sViewColumns = sViewColumns + ",";
                            sViewColumns = sViewColumns + vcls[i].FieldName.ToString().Trim();
                        }
                    }
            } catch (Exception ex) {
            }
        }      

        #region Handle Custom Characteristic
        /// <summary>
        /// Fetches custom characteristic definitions for the object type into oDsCust, then makes
        /// sure each distinct FIELD_NAME is in gvObjects. Field names not yet in the grid become
        /// new hidden, read-only columns gathered in grdlstcl and added in one batch. Field names
        /// already in the grid get their caption, edit flag and minimum width updated in place. Any
        /// exception skips the rest, and the finally block always tries to size the customization
        /// form.
        /// </summary>
        private void HandleCustomProperty(int iObjectType, bool bIsPF, int iGenoKey) {
            string sViewFileIds = string.Empty;
            // Cleared before anything else so columns from an earlier call are not added a second
            // time.
            grdlstcl = new List<DevExpress.XtraGrid.Columns.GridColumn>();
            try {
                FrameworkTools oFwTools = new FrameworkTools(ref oTools);
                 DevExpress.XtraGrid.Columns.GridColumn[] ColArray;
                // The -1 and the sViewFileIds output are passed as they stand; sViewFileIds is not
                // read again in this method.
                oFwTools.FillCustomChar((Shared.Enumerators.Objects)iObjectType, -1, ref oDsCust, ref sViewFileIds);
                // With no table or no rows nothing is added, but the finally block below still
                // runs.
                if (oDsCust != null && oDsCust.Tables.Count > 0 && oDsCust.Tables[0].Rows.Count > 0) {
                    // The seen-list starts and ends with a comma so every lookup can wrap the name
                    // in commas and match whole names only. After "C10" is stored, m is ",C10,",
                    // and a search for ",C1," does not match it, so "C1" is still handled as a new
                    // field.
                    string m = ",";
                    //bind repositoryitem for custom characteritics
                    for (int k = 0; k <= oDsCust.Tables[0].Rows.Count - 1; k++)
                    {
                        // A field name seen earlier in this call is skipped, so duplicate rows in
                        // oDsCust produce at most one column.
                        if (m.Contains("," + oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString() + ","))
                        {
                        }
                        else
                        {
                            m = m + oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString() + ",";
                            // Looks the column up in gvObjects by the row's field name to decide
                            // between creating a column and updating the existing one.
                            if (!gvObjects.Columns.Contains(gvObjects.Columns[oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString()]))
                            {
                                gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                                gridColumn.Caption = oDsCust.Tables[0].Rows[k]["CHAR_NAME"].ToString();
                                gridColumn.FieldName = oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString();
                                // The control name is built from the fixed prefix and the trimmed
                                // field name, while FieldName above keeps the value untrimmed.
                                gridColumn.Name = "tlcChar_1" + oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString().Trim();
                                gridColumn.OptionsColumn.AllowEdit = false;
                                // The DATA_TYPE text is converted to a number; a value that is not
                                // numeric throws, which ends the loop and jumps to the catch, so
                                // none of the collected columns are added.
                                if (Convert.ToInt32(oDsCust.Tables[0].Rows[k]["DATA_TYPE"].ToString().Trim()) == 3) {
                                    // RPIDate is a single shared editor, so every date column
                                    // points to it and all show the same local date-time format
                                    // from oTools.
                                    RPIDate.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                                    RPIDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                    gridColumn.ColumnEdit = RPIDate;

                                }
                                gridColumn.MinWidth = 100;
                                // New columns start hidden; the user or a saved layout has to show
                                // them.
                                gridColumn.VisibleIndex = -1;
                                grdlstcl.Add(gridColumn);
                            }
                            else
                            {
                                // Existing columns keep their position and visibility; only the
                                // caption, edit flag and minimum width are changed.
                                gvObjects.Columns[oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString()].Caption = oDsCust.Tables[0].Rows[k]["CHAR_NAME"].ToString();
                                gvObjects.Columns[oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString()].OptionsColumn.AllowEdit = false;
                                gvObjects.Columns[oDsCust.Tables[0].Rows[k]["FIELD_NAME"].ToString()].MinWidth = 100;
                            }
                        }
                    }
                    // The new columns are added in one AddRange call, then RefreshData makes the
                    // grid load values for them.
                    if (grdlstcl.Count > 0)
                    {
                        ColArray = grdlstcl.ToArray();
                        this.gvObjects.Columns.AddRange(ColArray);
                        this.gvObjects.RefreshData();
                    }
                }
            } catch (Exception ex) {
            } finally {
                // Runs whether or not the loop failed; this inner try keeps a problem with the
                // customization form from escaping the method.
                try {
                    // The customization form is null when it is not open, and then nothing is
                    // changed.
                    if (gvObjects.CustomizationForm != null) {
                        this.gvObjects.CustomizationForm.Width = 250;
                        // Passing false resumes layout without forcing an immediate layout pass.
                        gvObjects.CustomizationForm.ResumeLayout(false);
                    }
                } catch { }
            }
        }
        #endregion
    }
}
