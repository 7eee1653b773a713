// Stand-in for the maker's Transmittal module assembly (namespace Transmittal): windows the program only opens.
using System.Data;
using Shared;
using Modules;

namespace Transmittal
{
    public class frmTransmittal : StandInForm
    {
        public bool BIsFrmWS, BRfrshWSByTransRelease, IsCreateFrom;
        public string SOrderIdFrmWs = string.Empty, SOrderNoFrmWS = string.Empty, STransTypeFrmWS = string.Empty, STransTypeIdFrmWS = string.Empty;
        public DataSet ODsWSDocDetails;
        public int ITransCategoryFrmWS, TransmittalMode, iCalledDirectly;
        public Enumerators.Transmittal.UICalledFrom ThisCallFrom;

        private Tools oTools;
        private int iTransId;

        public frmTransmittal(ref Tools oTools) : base("Document Transmittal") { this.oTools = oTools; }
        public frmTransmittal(ref Tools oTools, int iTransId) : base("Document Transmittal", iTransId) { this.oTools = oTools; this.iTransId = iTransId; }
        public frmTransmittal(int iMode, ref Tools oTools) : base("Document Transmittal", iMode) { this.oTools = oTools; }

        /// <summary>Shows the transmittal given.</summary>
        public void ShowTransmittal(int iTransId) { SetArgs(iTransId); this.iTransId = iTransId; SaveRecent(); }

        protected override void OnShown(System.EventArgs e) { base.OnShown(e); SaveRecent(); }
        private void SaveRecent() { SaveRecentItem(oTools, iTransId, 3, "TRANS", "SELECT TRANS_REF_NO FROM TRANSMITTAL_MST WHERE TRANS_ID = @p0"); }
        /// <summary>Shows the transmittal given as the source of a new one.</summary>
        public void FillCreateFromDetails(int iTransId) { SetArgs("Create from", iTransId); }
    }

    public class frmSubmittalTransmital : StandInForm
    {
        public int iPFolderID, iSubmittalID;
        public frmSubmittalTransmital(ref Tools oTools, int iCalledFor) : base("Submittal Transmittal", iCalledFor) { }
    }

    public class frmMailTransmittalUI : StandInForm { public frmMailTransmittalUI(ref Tools oTools, int iDocId, string sOrderId) : base("Mail Transmittal", iDocId, sOrderId) { } }
}
