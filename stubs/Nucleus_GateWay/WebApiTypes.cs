// Stand-in for the gateway (Nucleus_GateWay): the request and response types of its web API
// (cWebAPI.Post), as the program builds and reads them.
using System.Collections.Generic;
using System.Data;

namespace Nucleus_GateWay.Utilities
{
    /// <summary>One named value of a request: PROPERTY is a name ("FOLDER_ID") or an ObjectProperties number.</summary>
    public class ObjectProperty
    {
        public object PROPERTY { get; set; }
        public object PROPERTY_VALUE { get; set; }
    }

    public class DataRequest
    {
        public string Token { get; set; } = string.Empty;
        public List<ObjectProperty> objectProperties { get; set; } = new List<ObjectProperty>();
    }

    public class ErrorDetail
    {
        public int ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
    }

    /// <summary>The outcome of one process (PROCESS_ID) of a request; ProcessStatus 1 is success.</summary>
    public class ProcessDetail
    {
        public int ProcessId { get; set; }
        public int ProcessStatus { get; set; }
        public List<ErrorDetail> ErrorDetails { get; set; } = new List<ErrorDetail>();
    }

    /// <summary>Token is empty when the request's session has expired (the caller logs in again and resends).</summary>
    public class DataResponse
    {
        public string Token { get; set; } = string.Empty;
        public List<ProcessDetail> ProcessDetails { get; set; } = new List<ProcessDetail>();
        /// <summary>The result tables, in the order the request asked for them.</summary>
        public List<DataTable> DataList { get; set; } = new List<DataTable>();
    }

    public enum PersonalFolderProperties { USER = 0, GROUP = 1, MASTER = 2, TASK = 3 }
    public enum FetchModes { NORMAL = 0 }
    public enum ProcessStatus { FAILURE = 0, SUCCESS = 1 }
    public static class SuccessOrFailureStatus { public const int Failure = 0; public const int Success = 1; }
    public enum ProcessOperation { PUBLISH = 10, UNPUBLISH = 11 }
    public enum ObjectTypes { PERSONAL_FOLDER_USER = 1, PERSONAL_FOLDER_GROUP = 2, PERSONAL_FOLDER_PROJECT = 3 }
    public enum ObjectProperties { CAN_MANAGE = 1, ORIGIN = 2 }
}

namespace Nucleus_GateWay.PersonalFolder
{
    using Nucleus_GateWay.Utilities;

    public enum DesCtorOps { UnHidePF = 9 }

    public class PersonalFolderHeader
    {
        public int FOLDER_ID { get; set; }
        public int OPERATION_ID { get; set; }
    }

    public class PersonalFolderPublish
    {
        public int OPERATION_ID { get; set; }
        public int OBJECT_TYPE { get; set; }
        public int OBJECT_ID { get; set; }
        public List<ObjectProperty> objectProperties { get; set; }
        public List<ObjectProperty> objectSubTypes { get; set; }
    }

    public class PersonalFolderCustomCharacteristic
    {
        public int LOV_ID { get; set; }
        public int OPERATION_ID { get; set; }
    }

    public class PersonalFolder
    {
        public int PROCESS_ID { get; set; }
        public PersonalFolderHeader personalFolderHeader { get; set; }
        public List<PersonalFolderPublish> personalFolderPublish { get; set; }
        public List<PersonalFolderCustomCharacteristic> personalFolderCustomCharacteristics { get; set; }
    }

    public class PersonalFolderRequest
    {
        public string Token { get; set; } = string.Empty;
        public List<PersonalFolder> personalfolder { get; set; } = new List<PersonalFolder>();
    }

    /// <summary>extentToChild: the publish or unpublish covers the folder's subfolders too.</summary>
    public class PersonalFolderPublishRequest : PersonalFolderRequest
    {
        public bool extentToChild { get; set; }
    }

    public class PersonalFolderLinkCustomCharacteristicRequest : PersonalFolderRequest { }
    public class PersonalFolderDeLinkCustomCharacteristicRequest : PersonalFolderRequest { }

    public class PersonalFolderReponse
    {
        public string Token { get; set; } = string.Empty;
        public List<ProcessDetail> ProcessDetails { get; set; } = new List<ProcessDetail>();
    }
}
