// NucleusEnumerators: the named values of the server side (gateway) calls.
namespace Shared
{
    #region ENUM class
    public static partial class NucleusEnumerators
    {
        public static partial class Document
        {
            public enum DocumentType
            {
                DOCUMENT = 0
            }

            /// <summary>
            /// Document here is 4, whereas Nucleus_Objects.Document is 0, so the two must not be
            /// mixed by number.
            /// </summary>
            public enum AssociationType
            {
                RELATIONAL = 0,
                COMMENT = 1,
                SQUADCHECKCOMMENT = 2,
                CLIENTCOMMENT = 3,
                Document = 4
            }

            public enum Objects
            {
            }

            public enum ObjectSubType
            {
            }

            /// <summary>
            /// Explicit values fix each number, so reordering the lines keeps DOC_NO at 0 and
            /// ITEM_ID at 9.
            /// </summary>
            public enum DocumentProperties
            {
                DOC_NO = 0,
                DOC_DESCRIPTION = 1,
                REV_NO_VALUE = 2,
                SHEET_NO = 3,
                ORDER_ID = 4,
                SHORTCUT = 5,
                LEVEL = 6,
                OBJECT_KEY = 7,
                GENO_KEY = 8,
                ITEM_ID = 9
            }
        }

        /// <summary>
        /// Many names share one value: SUCCESS, Success, Successful, PROCSSED and Clean are 1;
        /// Error, FAILED, Fail and Failure are -1; NoDataFound and NoRecords are 2. A cast from int
        /// equals every alias, but ToString may print any of them, so compare values rather than
        /// names.
        /// </summary>
        public enum ReturnCode_Nucleus
        {
            PROCSSED = 1,
            SUCCESS = 1,
            Successful = 1,
            Error = -1,
            Clean = 1,
            NoDataFound = 2,
            FAILED = -1,
            Success = 1,
            None = 0,
            Fail = -1,
            /// <summary>
            /// -2 is the only negative value besides -1.
            /// </summary>
            unknown = -2,
            /// <summary>
            /// Values 3 to 5 go beyond the 1 / 0 / -1 results that Manager and the other Shared
            /// helpers return.
            /// </summary>
            FilesInvalidated = 3,
            LicenceExpire = 4,
            Warning = 5,
            Failure = -1,
            NoRecords = 2
        }

        /// <summary>
        /// Several names alias one type: Document, DOC, Documents and DOCUMENT are 0; Part, PART,
        /// PartMaster and Nucleus_Objects_PARTMASTER are 2; BOM and Nucleus_Objects_BOMS are 8; WBS
        /// and WorkBreakDown are 6; CORR and Correspondence are 12; ReportView and REPORTS are 16;
        /// and the three FactoryOrder spellings are 26. Values have gaps, so walking a numeric
        /// range meets unnamed numbers.
        /// </summary>
        public enum Nucleus_Objects
        {
            Nucleus_Objects_BOMS = 8,
            Nucleus_Objects_PARTMASTER = 2,
            Document = 0,
            BOM = 8,
            Part = 2,
            WorkBreakDown = 6,
            PartMaster = 2,
            Transmittal = 13,
            ECO = 30,
            FactoryOrder = 26,
            MOM = 11,
            Tasks = 1,
            Project = 5,
            DOC = 0,
            Folders = 15,
            Personal_Folder = 27,
            Documents = 0,
            FACTORYORDER = 26,
            Submittal = 19,
            PART = 2,
            ITEM = 31,
            GENERAL = 32,
            GENEALOGY = 33,
            CORR = 12,
            Document_Level = 34,
            Folder_Level = 35,
            Doc_Change = 36,
            Correspondence = 12,
            WBS = 6,
            ChangeRequest = 3,
            ChangeNote = 4,
            CBS = 17,
            Task = 1,
            ReportView = 16,
            PROJECT = 5,
            DOCUMENT = 0,
            FACTORY_ORDER = 26,
            REPORTS = 16
        }

        public static partial class Utilities
        {
            public enum WrenchDriveSecurityOperation
            {
            }

            public enum LinkOperations
            {
                Create = 0,
                Delete = 1
            }

            public enum LinkProperties
            {
                External_Url = 0,
                Internal_Url = 1,
                Desc = 2
            }

            /// <summary>
            /// A stored flag of 1 casts to Yes and 0 to No, while any other int gives an unnamed
            /// value; default(Yes_No) is No.
            /// </summary>
            public enum Yes_No
            {
                Yes = 1,
                No = 0
            }
        }

        public static partial class Task
        {
            public enum TaskProperties
            {
                BasicTaskInformation = 0
            }

            public enum PasteOption
            {
                Default_paste = 0,
                Paste_special = 1
            }
        }

        public static partial class PersonalFolder
        {
            public enum LiveCriteria
            {
                LoggedInUser = 0,
                LOGINNAME = 1
            }
        }

        public enum NOD
        {
            MilestoneDocument = 0,
            ShortCutMilestone = 1,
            MilestoneDocShortcut = 2,
            ShortCutAttachments = 3
        }

        public static partial class Mail
        {
            public enum Operations
            {
                InvalidateMailAttachment = 0
            }
        }

        public static partial class Project
        {
            public enum ProjectProperties
            {
                ORDER_PLANNED_START_DATE = 0
            }
        }

        public enum ProjectPFFolderTypes
        {
            OutgoingCorrespondenceFolder = 0
        }

        public enum FileComposition
        {
            CommentFile = 0
        }

        public enum NodeType
        {
            CorrespondenceIN = 0,
            DocFolder = 1,
            DocGroup = 2,
            Activities = 3,
            BookMarks = 4,
            Cabinet = 5,
            AccessCabinet = 6,
            Documents = 7
        }

        public enum GenieInfo
        {
            RecipientReadStatus = 0
        }

        public enum FileIconSize
        {
            IconNormalSize = 0
        }

        /// <summary>
        /// View is 0, so an unset OperationType field reads as View.
        /// </summary>
        public enum OperationType
        {
            View = 0,
            Edit = 1
        }

    }
    #endregion
}
