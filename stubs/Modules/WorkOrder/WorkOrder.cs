// Stand-in for the maker's WorkOrder (project) module assembly (namespaces WorkOrder, WorkOrder.BackWorkorder):
// windows the program only opens; the project window raises ChangNameOnOpen / ChangNameOnClose when shown and closed.
using System;
using System.Data;
using Shared;
using Modules;

namespace WorkOrder
{
    public class frmOrder : StandInForm
    {
        public event EventHandler ChangNameOnOpen, ChangNameOnClose;
        public int iProjectId, iPrjGenKey, FolderID, PROJECT_ENQUIRY, iCallFromWBS;

        private Tools oTools;

        public frmOrder(ref Tools oTools) : base("Project") { this.oTools = oTools; }
        public frmOrder(ref Tools oTools, string sCalledFrom) : base("Project", sCalledFrom) { this.oTools = oTools; }

        protected override void OnShown(EventArgs e)
        {
            SetArgs("Project " + iProjectId, "Genealogy " + iPrjGenKey, "Folder " + FolderID, "Type " + PROJECT_ENQUIRY);
            base.OnShown(e);
            SaveRecentItem(oTools, iProjectId, 4, "PROJECT", "SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID = @p0");
            ChangNameOnOpen?.Invoke(this, e);
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            ChangNameOnClose?.Invoke(this, e);
        }
    }

    public class Reopen : StandInForm { public Reopen(int iObjectId, bool bOnlyHistory, string sObjectType, DataSet oDsDetails, ref Tools oTools) : base("Revise History", sObjectType + " " + iObjectId, bOnlyHistory, oDsDetails) { } }
    public class frmScheduling : StandInForm { public frmScheduling(ref Tools oTools, int iRuleSetId, int iTaskId, int iOrderId, string sCalledFrom) : base("Scheduling", iRuleSetId, iTaskId, iOrderId, sCalledFrom) { } }
}
