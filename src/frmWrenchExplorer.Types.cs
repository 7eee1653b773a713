/*
 * Declares the explorer form's shared field, nested event-argument class, delegate signatures and
 * private enums. Nothing here runs on its own. Other parts of the partial form class use these
 * members.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Nucleus_GateWay;
using WBizLogics;
using Shared;
using Masters;
using Search;
using PartMaster;
using BOM;
using ChangeManagement;
using MOM;
using FileManager;
using Document;
using Workflow;
using Transmittal;
using FactoryOrder;
using WorkBreakdown;
using Correspondence;
using Workspace;

using Nucleus_GateWay.Utilities;
using Nucleus_GateWay.Network;
using WrenchBlog;
using LevelManager;

using Mail;
using Reports;
using Reports.CustomControls;
using WSecurity;
using MultiThreadControl;
using Services;
using WMsg;
using FactoryOrder.Logics;
using WorkspaceCustomer;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, Shared.IExplorer
    {

        #region declarations
        /// <summary>
        /// Static, so one reference is shared by every instance of the form. It stays null until
        /// something assigns it.
        /// </summary>
        public static frmDownloadManager ofrmDownloadManager = null;
        #endregion

        /// <summary>
        /// Carries two integers with a go-to-workspace event. Both are set by the constructor and
        /// stay writable afterwards.
        /// </summary>
        public class GotoWSEventArgs : EventArgs
        {
            private int iObj = 0;
            private int iObjId = 0;

            public GotoWSEventArgs(int vObj, int vObjId)
            {
                this.iObj = vObj;
                this.iObjId = vObjId;
            }

            public int Obj
            {
                get { return iObj; }
                set { iObj = value; }
            }
            public int ObjId
            {
                get { return iObjId; }
                set { iObjId = value; }
            }
        }
        public delegate void GoToWSEventHandler(object sender, GotoWSEventArgs GoToargs);
        public delegate void ApplicationExit();
        public delegate void ExplorerFormLoadDelegate();
        public delegate void CheckConfiguredWorkflow();
        public delegate void ChangeCheckINStatus(DataTable oDtDocID);

        /// <summary>
        /// Members have explicit values, so an int cast to this enum maps -1, 1 and 2 to these
        /// names. The value 0 has no name.
        /// </summary>
        private enum ConversionStatus
        {
            Failed = -1,
            ConvertedAndAttached = 1,
            RequestPosted = 2
        }


        private enum FormControls
        {
            Tree,
            Explorer
        }

        /// <summary>
        /// None is the first member, so a default or unset value of this enum is None.
        /// </summary>
        private enum TaskOperation
        {
            None,
            Copy,
            Cut
        }


        private delegate void ReloginDelegate(bool AskConfiramtion, bool CloseOpenWindows);



        public delegate void MyDelegate();

        public delegate void ShowTask1(int itaskid);

    }
}
