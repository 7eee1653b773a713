// Stand-in for the maker's ChangeManagement module: the change request (CR) and change notice (CN)
// windows, which the program only opens (they show their title and what they were given), and
// CChangeManagement, whose revise and fast-track calls do their work on the database through
// Document.DocumentTools (a new revision of each document).
using System.Data;
using System.Windows.Forms;
using Modules;
using Shared;

namespace ChangeManagement
{
    public class frmDCR : StandInForm
    {
        public enum ButtonAction { Process, RoutingInitiated }
        public int FolderID, LockEdit;
        public DataSet WorkFlowData;
        /// <summary>True once the user saved a new CR in the window; the stand-in saves none.</summary>
        public bool bIsCRCreated;

        private Tools oTools;
        private int iCRId = -1;

        public frmDCR(ref Tools oTools) : base("CR") { this.oTools = oTools; }
        public frmDCR(ref Tools oTools, int iCRId) : base("CR", iCRId) { this.oTools = oTools; this.iCRId = iCRId; }
        public frmDCR(ref Tools oTools, Enumerators.ChangeManagement.EDCR_ORIGINS eOrigin, int iCRId) : base("CR", eOrigin, iCRId) { this.oTools = oTools; this.iCRId = iCRId; }

        public void FillDcrDetails(int iCRId) { this.iCRId = iCRId; SetArgs(iCRId); }
        /// <summary>The window's mode (processing, or routing started), shown in its text.</summary>
        public void HandleButtonsForProcess(ButtonAction eAction) { txtArgs.AppendText(System.Environment.NewLine + "Mode: " + eAction); }
        /// <summary>1 when the CR's mandatory custom properties all hold a value, 0 when one is missing.</summary>
        public int CheckMandatoryCustomProperties()
        {
            var oCust = new CustomProperties.Custom(ref oTools);
            DataSet oDs = null; string sErr = string.Empty;
            if (oCust.GetCustomChar(-1, (int)Enumerators.Objects.CR, ref oDs, ref sErr) != 1) throw new System.Exception(sErr);
            oCust.FillValues(iCRId, (int)Enumerators.Objects.CR, oDs);
            return oCust.CheckMandatoryEntered(oDs, ref sErr);
        }
    }

    public class frmDCN : StandInForm
    {
        public int FolderID, LockEdit;
        public DataSet WorkFlowData;
        public bool bIsCNCreated;

        public frmDCN(ref Tools oTools) : base("CN") { }
        public frmDCN(ref Tools oTools, int iCNId) : base("CN", iCNId) { }

        public void Refresh(int iCNId) { SetArgs(iCNId); }
    }

    /// <summary>Asks the reason for a rejection (or a revision); RejectReason holds what the user typed.</summary>
    public class frmReqRejRes : StandInForm
    {
        public string RejectReason = string.Empty;
        private TextBox txtReason = new TextBox { Dock = DockStyle.Top };

        public frmReqRejRes(ref Tools oTools, string sAction) : base(sAction + " - Reason", sAction)
        {
            Controls.Add(txtReason);
            txtReason.TextChanged += (s, e) => RejectReason = txtReason.Text;
        }
    }

    public class CChangeManagement
    {
        private Tools oTools;

        public CChangeManagement(ref Tools oTools) { this.oTools = oTools; }

        /// <summary>Revises a document: a new revision becomes its current one (after asking, when bPrompt).</summary>
        public int ReviseDocument(int iDocID, bool bPrompt)
        {
            string sErr = string.Empty;
            if (bPrompt && MessageBox.Show("Revise the document " + iDocID + "?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return 0;
            int iRet = new Document.DocumentTools(ref oTools).Revise(iDocID, ref sErr);
            if (iRet != 1) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return iRet;
        }

        /// <summary>Revises each document of the table (column IDOC_ID, else ITEM_ID, else the first).</summary>
        public int ReviseDocument(DataTable dtObjects)
        {
            if (dtObjects == null || dtObjects.Rows.Count == 0) return 0;
            if (MessageBox.Show("Revise " + dtObjects.Rows.Count + " document(s)?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return 0;
            int iRet = 1;
            foreach (DataRow dr in dtObjects.Rows)
                if (ReviseDocument(Document.DocumentTools.RowDocID(dr), false) != 1) iRet = -1;
            return iRet;
        }

        /// <summary>Fast track: the revision is made at once, without a change request's routing.</summary>
        public int FastTrackDCR(int iDocID, int iCalledFrom) { return ReviseDocument(iDocID, true); }
        public int FastTrackDCR(DataTable dtObjects, int iCalledFrom) { return ReviseDocument(dtObjects); }

        public int ReviseBOM(int iBomID) { return ShowNotHere("BOM", iBomID); }
        public int FastTrackBOMDCR(int iBomID) { return ShowNotHere("BOM", iBomID); }
        public int RevisePart(int iPartID) { return ShowNotHere("Part", iPartID); }
        public int FastTrackPartDCR(int iPartID) { return ShowNotHere("Part", iPartID); }

        /// <summary>Opens the CN window for the document and task; returns 1 once it is shown.</summary>
        public int InvokeDCN(Enumerators.ChangeManagement.EDCN_ORIGINS eOrigin, int iDocID, int iTaskID, Form oOwner, Form oMdiParent,
            FormWindowState eState, bool bModal, bool bNew)
        {
            var frm = new frmDCN(ref oTools) { Text = "CN", WindowState = eState };
            frm.SetArgs(eOrigin, iDocID, iTaskID);
            if (bModal) frm.ShowDialog(oOwner); else { if (oMdiParent != null && oMdiParent.IsMdiContainer) frm.MdiParent = oMdiParent; frm.Show(); }
            return 1;
        }

        /// <summary>BOM and part revisions belong to the BOM and part modules, which are not part of this program.</summary>
        private int ShowNotHere(string sObject, int iID)
        {
            MessageBox.Show(sObject + " revisions are made in the " + sObject + " module, which this installation does not have (" + sObject + " " + iID + ").",
                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return 0;
        }
    }
}
