using System;
using System.Data;

namespace Shared
{
    #region Event arguments

    /// <summary>A change request or revision asked for: the object, its revision and type, where it was asked from, or a list of objects.</summary>
    public class DCRArgs : EventArgs
    {
        public int viObject_ID, viRev_no, viObject_Type, viCalledFrom;
        public DataTable voDtObjects;
    }

    /// <summary>A change notice asked for: the object (or the document and task) it is for.</summary>
    public class ToolsDCNArgs : EventArgs
    {
        public int viObject_ID, viRevision_no, viObject_Type, viDOC_ID, viTask_ID;
    }

    /// <summary>The user whose details are to be shown.</summary>
    public class UserArgs : EventArgs
    {
        public string vsLogin_Name;

        public UserArgs(string sLoginName)
        {
            vsLogin_Name = sLoginName;
        }
    }

    /// <summary>A project (or enquiry) to show in the explorer.</summary>
    public class ToolsProjectArgs : EventArgs
    {
        public int iProjectId;
        public Enumerators.Objects eObType;
        public string sOrderName;
    }

    /// <summary>An object to go to in a workspace.</summary>
    public class GotoWSEventArgs : EventArgs
    {
        public int Obj { get; set; }
        public int ObjId { get; set; }

        public GotoWSEventArgs(int iObj, int iObjId)
        {
            Obj = iObj;
            ObjId = iObjId;
        }
    }

    #endregion

    #region Delegates

    public delegate void GoToWSEventHandler(object sender, GotoWSEventArgs GoToargs);

    #endregion
}
