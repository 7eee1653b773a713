namespace Shared
{
    public static class IntDetails
    {
        public enum UserLoginAction
        {
            NOT_ALLOWED = 0,
            ALLOWED = 1
        }

        /// <summary>ROUTE_SUB_TYPE of a workflow route (see Enumerators.RouteSubType).</summary>
        public enum WorkFlowRouteTypesEnum
        {
            WORKSPACE_PREVIEW = 5
        }

        public enum eFormID
        {
            MyDay = 1,
            MonthlyTimesheet = 2
        }
    }

    public static class Accessories
    {
        /// <summary>Positions in the program's start-up arguments (an object to open at start).</summary>
        public enum StartupArguments
        {
            iOBJECT_TYPE = 0,
            iOBJECT_ID = 1,
            iOBJECT_OPENED_FROM = 2
        }
    }

    public static class Constants
    {
        /// <summary>The explorer's grid styles (iViewStyle) that list documents: its three grid views (SetExplorerView), Default 1, Advanced 7, Modified 6.</summary>
        public enum Grid_Styles
        {
            DOCUMENTS = 1,
            CORESPONDENCE = 7,
            NEWDOCUMENTS = 6
        }
    }

    /// <summary>The outcome of a module call: FunctionResult and, for Error and Undefined, the Message.</summary>
    public class FunctionReturn
    {
        public enum Result
        {
            Undefined = 0,
            Success = 1,
            Error = -1
        }

        public Result FunctionResult = Result.Undefined;
        public string Message = string.Empty;
    }

    /// <summary>Operations on the objects of a smart (personal) folder.</summary>
    public enum PFObjects
    {
        DELINK = 2
    }

}

// A namespace, not a class: a type Shared.Correspondence would hide the Correspondence module's
// namespace in the files that import Shared inside their namespace declaration.
namespace Shared.Correspondence
{
    /// <summary>READ_STATUS of a correspondence recipient.</summary>
    public enum ReadStatus
    {
        Unread = 0,
        ReadWithReceipt = 1,
        ReadReceiptSuppressed = 2,
        Replied = 3
    }
}

// Namespaces the program imports (using directives) without naming a type of them.
namespace Shared.TreeNode_Management
{
    internal static class NamespaceMarker
    {
    }
}

namespace Shared.WorkSpaces
{
    internal static class NamespaceMarker
    {
    }
}

namespace WMsgWindow
{
    internal static class NamespaceMarker
    {
    }
}

namespace wMsg
{
    internal static class NamespaceMarker
    {
    }
}
