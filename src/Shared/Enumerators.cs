// Enumerators: the named values that the program and its modules share. Values that go into SQL
// (object types, customize objects, route sub types, configure details) match src/Database/seed.sql.
// One value spelled several ways (Document/DOC/Doc, Success/SUCCESS/Successful) shares one number.
namespace Shared
{
    #region ENUM class
    public static partial class Enumerators
    {
        /// <summary>
        /// Because names share numbers, the value alone cannot tell which name a caller used.
        /// Enum.ToString on such a value may return any of its names, and a switch cannot list two
        /// aliases as separate case labels, since they are the same constant.
        /// </summary>
        public enum Objects
        {
            DOC = 0,
            TSK = 1,
            DCR = 3,
            DCN = 4,
            WBS = 6,
            PROJECT = 5,
            Workspace = 30,
            ProjectFolders = 27,
            /// <summary>
            /// Attachment is also 0, so a test such as eObj == Objects.Attachment is true for every
            /// document value as well.
            /// </summary>
            Attachment = 0,
            Calendar = 33,
            Transmittal = 13,
            Sessions = 34,
            WorkspaceCustomer = 35,
            WorkspaceSupplier = 36,
            PkgFolders = 37,
            /// <summary>
            /// 27 is shared by ProjectFolders, PersonalFolder, PERSONALFOLDER, PersFolder,
            /// Object_Folder, Personal_Folder and Personal_Folders. ProjectFolders1 is a separate
            /// value, 40.
            /// </summary>
            ProcurementDeliverables = 38,
            PkgSubFolders = 39,
            ProjectFolders1 = 40,
            ProjectFile = 41,
            Procurement = 42,
            BOQ = 43,
            WorkSpaceFolder = 44,
            ProjectStructure = 45,
            ChangeManagement = 46,
            Correspondence = 12,
            CorrespondenceCategories = 47,
            CorrespondenceFolders = 48,
            ProjectOrganisationStructure = 49,
            ScopeOfWork = 50,
            ProjectDocument = 51,
            /// <summary>
            /// Order is 5, the same constant as PROJECT, Project and Projects.
            /// </summary>
            Order = 5,
            WBS_BREAKDOWN = 52,
            CR = 3,
            Doc = 0,
            Part = 2,
            Document = 0,
            PartMaster = 2,
            WorkBreakDownStructure = 6,
            ECO = 53,
            FactoryOrder = 26,
            MOM = 11,
            BOM = 8,
            Tasks = 1,
            TimeSheet = 54,
            WBSMaster = 6,
            Project = 5,
            Search = 56,
            /// <summary>
            /// None and NONE are the only negative value. default(Objects), which is what an unset
            /// field holds, is 0 and therefore DOC, not None, so code that means "no object" has to
            /// assign None explicitly.
            /// </summary>
            None = -1,
            Documents = 0,
            WorkOrder = 7,
            BOM_Moulding = 57,
            ECR = 58,
            Projects = 5,
            Personal = 59,
            Task = 1,
            File = 60,
            LinkToExistingFile = 61,
            FolderManager = 29,
            Item = 62,
            Activity = 20,
            CN = 4,
            BOMEditor = 63,
            RECORD = 64,
            PersonalFolder = 27,
            BOMProductTree = 65,
            ECN = 66,
            ChangeRequest = 3,
            ChangeNote = 4,
            /// <summary>
            /// ProjectEnquiry and Enquiry both equal 110, the largest value here, though they are
            /// declared far apart.
            /// </summary>
            ProjectEnquiry = 110,
            Report = 16,
            Dashboard = 67,
            WorkFlow = 68,
            Recycle = 28,
            LevelManager = 69,
            ECF = 70,
            Folder = 15,
            PersonalFoldersRoot = 71,
            MOMDocument = 72,
            Category = 73,
            /// <summary>
            /// This member has the same name as its enum, so from outside it is written
            /// Enumerators.Objects.Objects.
            /// </summary>
            Objects = 74,
            NONE = -1,
            ASSEMBLY_PART_NUMBER = 75,
            STANDARD_PART_NUMBER = 76,
            MATERIAL_PART_NUMBER = 77,
            GENERAL = 78,
            VENDOR = 79,
            CUSTOMER = 80,
            PERSONALFOLDER = 27,
            PersFolder = 27,
            Entity = 81,
            Object_Folder = 27,
            Object_Document = 0,
            TRANSMITTAL = 13,
            SUBMITTAL = 19,
            /// <summary>
            /// WorkPackage is 1, the same constant as TSK, Tasks, Task and Default.
            /// </summary>
            WorkPackage = 1,
            Personal_Folder = 27,
            Generic = 0,
            WBS_Tree = 85,
            Change = 86,
            Parts_List = 87,
            Certificate_Structure = 88,
            Factory_Order = 26,
            Submittal = 19,
            Change_Management = 89,
            Organize_folder = 90,
            CBS = 17,
            ReportView = 16,
            Customer = 93,
            Supplier = 94,
            Plant = 95,
            Corres = 12,
            CorrBlog = 96,
            Reports = 16,
            /// <summary>
            /// FO is 26, the same constant as FactoryOrder and Factory_Order.
            /// </summary>
            FO = 26,
            DocumentSubmittals = 97,
            WorkBreakdownStructure = 6,
            PSN = 98,
            WorkBreakDownCertificationStructure = 99,
            Issue = 100,
            Personal_Folders = 27,
            CheckPoint = 102,
            Non_Project = 103,
            Task_Allocation = 104,
            Progress_report = 105,
            Instruction = 106,
            Timesheet = 107,
            /// <summary>
            /// Default is 1 and so equals TSK; it is not the 0 that default(Objects) produces.
            /// </summary>
            Default = 1,
            Enquiry = 110,
            MultipleBreakdown = 109
        }

        public enum DocAsso
        {
            AssociatedDocument = 0
        }

        public enum WrenchDriveIntegration
        {
            Yes = 1
        }

        /// <summary>The predefined revision values handed on when a document is added to a task.</summary>
        public struct DocumentTaskRevsionData
        {
            /// <summary>
            /// Plain public fields that only the constructor fills. The struct is passed by value
            /// into the IShowObjects and ICorrespondence Add_InWBS methods, so the callee gets a
            /// copy. default(DocumentTaskRevsionData) has all three numbers 0 and a null string.
            /// </summary>
            public int iPredefined_RevisionNo, iPredefined_MajorNumber, iPredefined_MinorNumber;
            public string sPredefined_UserRevisionNumber;
            /// <summary>
            /// The parameters map one to one onto the fields in declared order. The other
            /// IShowObjects.Add_InWBS overload takes these four values as separate arguments.
            /// </summary>
            public DocumentTaskRevsionData(int iRevisionNo, int iMajorNumber, int iMinorNumber, string sUserRevisionNumber)
            {
                iPredefined_RevisionNo = iRevisionNo;
                iPredefined_MajorNumber = iMajorNumber;
                iPredefined_MinorNumber = iMinorNumber;
                sPredefined_UserRevisionNumber = sUserRevisionNumber;
            }
        }

        /// <summary>
        /// No member is 0, so default(EnumExplorerView) has no name. Numbers 9 to 11 are unused
        /// before PersonalFolder (12).
        /// </summary>
        public enum EnumExplorerView
        {
            Details = 1,
            Normal = 2,
            Search = 3,
            Recent = 4,
            AdvancedSearch = 5,
            Modified = 6,
            Advanced = 7,
            Icon = 8,
            PersonalFolder = 12,
            AdvancedPersonalFolder = 13
        }

        public enum RouteSubType
        {
            PENDING = 0
        }

        public static partial class MessagesDialog
        {
            public enum MessageType
            {
                RevToLatestGeneaRev = 0
            }
        }

        public enum Actions
        {
            Add = 0
        }

        /// <summary>
        /// Its numbers line up with Objects (DCR 3, DCN 4, MOM 11, BOM 8, Document 0), so
        /// converting between the two enums is a cast through int. TDocTemplate is 20, which in
        /// Objects is Activity.
        /// </summary>
        public enum ObjectType
        {
            DCR = 3,
            DCN = 4,
            MOM = 11,
            BOM = 8,
            Document = 0,
            TDocTemplate = 20
        }

        public static partial class Document
        {
            public enum CorrespondenceDisplayMode
            {
                Search = 0
            }

            public enum DocumentBrand
            {
                Correspondence = 0,
                Mail = 1
            }
        }

        public static partial class ChangeManagement
        {
            public enum EDCN_ORIGINS
            {
                eDCN_External = 0,
                FROM_WORK_BREAKDOWN = 1
            }

            public enum EDCR_ORIGINS
            {
                eExplorer = 0,
                eDCR_FromDocUsageInfo = 1,
                FROM_DCR = 2
            }
        }

        /// <summary>What a bulk replace works on (the modules' forms take it as an int).</summary>
        public static class BulkReplace
        {
            /// <summary>
            /// Declared as int constants rather than an enum, so they can be passed where an int is
            /// expected without a cast. Both names are 0.
            /// </summary>
            public const int DOCUMENT = 0, Doc_Document = 0;
        }

        /// <summary>
        /// EMail equals Mail (3) and WBS equals WorkBreakdown (6). Explorer is 1 although it is
        /// listed after them.
        /// </summary>
        public enum StartupModule
        {
            MyDesktop = 0,
            DocumentSearch = 2,
            Mail = 3,
            MOM = 4,
            WorkOrder = 5,
            WorkBreakdown = 6,
            Explorer = 1,
            EMail = 3,
            WBS = 6
        }

        public enum ApplicationCode
        {
            Framework = 0,
            Shared = 1
        }

        public enum CustomizeObject
        {
            Document = 0
        }

        public enum DocumentFieldNames
        {
            INT_REV_NO = 0,
            USER_REV_NO = 1,
            ORDER_ID = 2,
            SHEET_SIZE = 3
        }

        public enum CorrespondenceFieldName
        {
            RCV_BACK_DATE = 0,
            REPLIED_RECEIVED_BY = 1,
            REPLAY_EXPECTED_FROM = 2,
            ISSUE_RECEIPT_DATE = 3,
            MAIL_DIRECTION = 4,
            EXPT_REPLAY_DATE = 5,
            TO_BE_REPLIED_BY = 6,
            RECEIPT_DATE = 7,
            REPLY_REQUIRED = 8
        }

        public enum DataType
        {
            Text = 0,
            Number = 1,
            Decimal = 2,
            Date = 3
        }

        public enum DocCorrespondence
        {
            Corr = 0
        }

        public enum ConfigureDetail
        {
            DocMenu = 0,
            TaskMenu = 1,
            OBJECT_TYPE = 2,
            TASK = 3,
            EXP_TASK_CONTENT_1 = 4,
            Menu = 5,
            MenuTask = 6
        }

        /// <summary>
        /// DefaultValue is 0, so an unset ConvertSpector field reads as DefaultValue.
        /// </summary>
        public enum ConvertSpector
        {
            DefaultValue = 0,
            Succeed = 1,
            RequestRaised = 2
        }

        /// <summary>
        /// These are Objects' numbers for the same kinds (PART is Part, 2; CR 3; DCN 4; WBS 6; BOM
        /// 8). OTSO takes 5, which Objects gives to PROJECT.
        /// </summary>
        public enum eObjectTypeID
        {
            Document = 0,
            PART = 2,
            CR = 3,
            DCN = 4,
            OTSO = 5,
            WBS = 6,
            BOM = 8
        }

        /// <summary>
        /// Editable is 1 and Viewable is 2 even though Viewable is listed first. None, 0, is the
        /// default.
        /// </summary>
        public enum eDocType
        {
            None = 0,
            Viewable = 2,
            Editable = 1
        }

        public enum XrefGenelogyOrgin
        {
        }

        public enum BackGroundRouting
        {
            TERMINATE = 1
        }

        public enum TaskBarMessage
        {
            PROCESSING = 0,
            COMPLETED = 1
        }

        public static partial class Mail
        {
            // The background mailing's names for the task-bar states frmMain.ShowTaskBarMessage shows
            // (DownLoad is processing, DownLoadFail the error, Undefined with no text hides the panel).
            public enum MailOperation
            {
                /// <summary>
                /// The aliases are defined from the primary names rather than from literals, so
                /// they stay equal to them if a primary number changes.
                /// </summary>
                PROCESS = 0,
                COMPLETED = 1,
                ERROR = 2,
                CANCEL = 3,
                HIDE_PANEL = 4,
                DownLoad = PROCESS,
                DownLoadComplete = COMPLETED,
                DownLoadFail = ERROR,
                Undefined = HIDE_PANEL
            }

            /// <summary>
            /// GETSENT is GETSENTITEM (2) and GETOUT is GETOUTBOX (1); GETDRAFT, 4, has a single
            /// name.
            /// </summary>
            public enum GetMailParameters
            {
                GETINBOX = 0,
                GETOUTBOX = 1,
                GETSENTITEM = 2,
                GETDELETEDITEM = 3,
                GETSENT = 2,
                GETDRAFT = 4,
                GETOUT = 1
            }

            public enum ExternalMailType
            {
                OUT = 0
            }

            public enum SendReceive
            {
                Receive = 0
            }
        }

        public enum TimeSheetSubObjects
        {
            TimeSheetUsers = 0
        }

        public static partial class DBObjects
        {
            public enum AssoDocStatus
            {
                /// <summary>
                /// Prompt, 1, is the default of IShowObjects.AddAssociatedDocument's iPromptToSend
                /// parameter.
                /// </summary>
                Prompt = 1
            }
        }

        public static partial class ControlSettings
        {
            /// <summary>
            /// IShowObjects.PRevViewDocuments and PreviewAssoDocument take these values. Maximize
            /// is 2 although it is listed first.
            /// </summary>
            public enum ViewerSettings
            {
                Maximize = 2,
                PDF = 0,
                HTML = 1
            }

            public enum ViewMode
            {
                WEB = 0
            }
        }

        public static partial class ToolSettings
        {
        }

        public static partial class Workflow
        {
        }

        /// <summary>
        /// With no members, the argument IShowObjects.ReleaseBOMOnTaskRelease takes can only be
        /// default or an int cast to this enum.
        /// </summary>
        public enum BOM_Actions
        {
        }

        /// <summary>
        /// Case changes the value here: File and FOLDER are both 1, while FILE is 0. Using File
        /// where FILE was meant therefore selects a different number.
        /// </summary>
        public enum AddFileType
        {
            AddLinkedDocuments = 5,
            File = 1,
            Email = 3,
            PFFile = 4,
            Document = 2,
            FOLDER = 1,
            FILE = 0,
            MAIL_AS_ATTACHMENT = 6,
            MAIL_AS_SEPARATE_DOCS = 7
        }

        /// <summary>
        /// COUT is CHECKOUT (0) and CIN is CheckIn (1). This is the type of eFileOperationType in
        /// the second IShowObjects.CheckIn_CheckOut overload.
        /// </summary>
        public enum FileOperationType
        {
            CHECKOUT = 0,
            CheckIn = 1,
            COUT = 0,
            CIN = 1
        }

        public static partial class Transmittal
        {
            public enum TransmittalCategory
            {
                Issue_Task = 0
            }

            /// <summary>
            /// Document_Grid (0) is the only named value of the eCallFrom argument that
            /// IShowObjects.ShowTransmittalFrmWS takes.
            /// </summary>
            public enum UICalledFrom
            {
                Document_Grid = 0
            }
        }

        public enum DownloadStatus
        {
            Close = 0
        }

        public enum FolderType
        {
            Normal_Folders = 0,
            Folder = 1
        }

        public enum FolderSubType
        {
            Public_Saved_Searches = 1,
            Private_Saved_Searches = 2,
            Special_Folder = 3,
            My_Views = 4,
            Deleted_Items = 5,
            My_Favorites = 6,
            Recent_Items = 7
        }

        public enum SubObjects
        {
            None = 0
        }

        public enum ExplorerView
        {
            GeneralSmallIcon = 0
        }

        public enum DocumentType
        {
            NormalDocument = 0,
            IncommingCorrespondence = 1,
            OutGoingCorrespondence = 2
        }

        public enum EntLayer
        {
            NoErrors = 0
        }

        public enum ControlType
        {
            DataGrid = 0
        }

        /// <summary>Plain int return codes.</summary>
        public static class ReturnCode
        {
            /// <summary>
            /// -1 is the same number as ReturnValues.FunctionReturnFailure. As an int constant it
            /// compares with int results without a cast.
            /// </summary>
            public const int Failure = -1;
        }

        public enum NoOfLevels
        {
            OneLevel = 0
        }

        /// <summary>
        /// Project and PROJECT are both 0. Others, 2, is listed first.
        /// </summary>
        public enum Project_Type
        {
            Others = 2,
            Project = 0,
            PROJECT = 0,
            ENQUIRY = 1
        }

        public enum Part_Actions
        {
            Revise = 0
        }

        /// <summary>
        /// 0 has no name here, so a result of 0 matches neither member.
        /// </summary>
        public enum ReturnValues
        {
            FunctionReturnSuccess = 1,
            FunctionReturnFailure = -1
        }

        public static partial class ControlData
        {
            public enum DatabaseType
            {
                SqlServer = 0,
                Oracle = 1
            }
        }

        /// <summary>Personal-folder sub types of master and resource links; above the document sub types (0 plain, 1 to 8), which they must not match.</summary>
        public enum ObjectLinkHistory
        {
            MASTERS_BOM = 9,
            MASTERS_MATERIAL = 10,
            MASTERS_SERVICES = 11,
            MASTERS_SITES = 12,
            RM_Resource = 13,
            RM_Customer = 14,
            RM_Vendor = 15,
            RM_User = 16
        }

        public enum GenealogyLevelTypes
        {
            CUSTOMER = 0,
            DOCUMENT = 1,
            ITEM = 2,
            SUPPLIER = 3
        }

        public enum ViewStyle
        {
            Tree_View = 0,
            Tree_All = 1,
            Custom_View = 2
        }

        public static partial class ErrorCodes
        {
            public enum EntityVisible
            {
                Invisible = 0
            }
        }

        public enum SubCorrAttributes
        {
            Gateway = 0
        }
    }
    #endregion
}
