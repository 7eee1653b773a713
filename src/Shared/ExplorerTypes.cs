namespace Shared
{
    /// <summary>
    /// The object numbers that the explorer compares with the OBJECT column of its tree and grid:
    /// the numbers of Enumerators.Objects, and where that has no name, numbers of their own.
    /// </summary>
    public static class ObjectType
    {
        public const int Document = (int)Enumerators.Objects.Document;
        public const int ProjectFolder = (int)Enumerators.Objects.ProjectFolders;
        public const int CR = (int)Enumerators.Objects.ChangeRequest;
        public const int CN = (int)Enumerators.Objects.ChangeNote;
        public const int WBS = (int)Enumerators.Objects.WBS;
        public const int Wbs = (int)Enumerators.Objects.Task;   // the task list (CheckMandatoryColsAvailability gives it WBS_ID, WBS_STATUS, ITEM_SLNO, ...)
        public const int WPart = (int)Enumerators.Objects.Part;
        public const int WBOM = (int)Enumerators.Objects.BOM;
        public const int Report = (int)Enumerators.Objects.ReportView;
        public const int CBS = (int)Enumerators.Objects.CBS;
        public const int FactoryOrder = (int)Enumerators.Objects.FactoryOrder;
        public const int FACTORY_ORDER = (int)Enumerators.Objects.FactoryOrder;
        public const int Correspondence = (int)Enumerators.Objects.Correspondence;
        public const int DocTrans = (int)Enumerators.Objects.Transmittal;
        public const int Blog = (int)Enumerators.Objects.CorrBlog;
        public const int CRMS = 201, Invoice = 202, LeaveTemplate = 203, MAIL = 204, SMS = 205, SRS = 206, WPS = 207;
    }

    /// <summary>The item views of the explorer's grid (iViewStyle), beside Enumerators.EnumExplorerView's.</summary>
    public enum ViewStyle { CardView = 14, PreviewView = 15, ThumbnailView = 16 }

    /// <summary>What the tree's Tag says its grid shows.</summary>
    public enum ViewType { SearchResults = 2 }

    /// <summary>The DOC_TYPE of a search result row.</summary>
    public enum SearchResultsType { ExternalRelatedDocuments = 3 }
}
