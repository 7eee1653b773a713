// Stand-in for the windows of the maker's BOM module that the program only opens: each shows its
// title and what it was given, and closes (see Modules.StandInForm).
using System.Data;
using Modules;
using Shared;
using WBizLogics;

namespace BOM
{
    public class frmBOMDetails : StandInForm
    {
        public frmBOMDetails(int iBomId, CEnum.Action eAction, ref Tools oTools) : base("BOM Details", iBomId, eAction) { }
    }

    /// <summary>The BOM search window: lists the BOMs of a category; the pick is in coDs.</summary>
    public class frmBOMDisplay : StandInForm
    {
        public bool bEnableSelection = true, bIsFromPersonalFolder, bIsFromSearchButtonClick;
        public CEnum.BOMCategory eBOMCategory;
        public string sBOMCategory, sPersonalFolderName;
        public DataSet coDs = new DataSet();
        private Tools oTools;

        public frmBOMDisplay(ref Tools oTools) : base("BOM Search") { this.oTools = oTools; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            if (new BOMUtilities(ref oTools).Get_BOM(eBOMCategory, ref oDs, bEnableSelection, ref sErr) == 1)
                coDs = oDs;
            else
                SetArgs(sErr);
        }
    }

    public class frmBOMExplorerComprehensiveView : StandInForm
    {
        public enum CalledFrom { FROM_CHANGE_MANAGEMENT }
        public CEnum.BOMCategory eBOMCategory;
        public int iGenoKey, iParentBOMId;

        public frmBOMExplorerComprehensiveView(int iViewType, ref Tools oTools) : base("BOM Explorer", iViewType) { BOMUtilities.CacheView(oTools, iViewType); }
        public frmBOMExplorerComprehensiveView(int iViewType, ref Tools oTools, CalledFrom eCalledFrom) : base("BOM Explorer", iViewType, eCalledFrom) { BOMUtilities.CacheView(oTools, iViewType); }
    }

    public class frmBOMPropertyValues : StandInForm
    {
        public CEnum.BOMCategory BOMCategory;
        public int BOM_ID, GenoKey, WS_CalledFromWorkspace;

        public frmBOMPropertyValues(ref Tools oTools) : base("BOM Properties") { }
        public frmBOMPropertyValues(ref Tools oTools, CEnum.Action eAction) : base("BOM Properties", eAction) { }
    }

    public class frmImportWizard : StandInForm
    {
        public frmImportWizard(ref Tools oTools) : base("BOM Import Wizard") { }
    }

    /// <summary>New BOM: the stand-in creates none, so iBOM_iD stays 0.</summary>
    public class frmNewBOM : StandInForm
    {
        public bool IsNew;
        public int iBOM_iD;

        public frmNewBOM(ref Tools oTools, int iPartGenoKey, DataTable oDtGenealogy, Enumerators.ObjectType eObject, bool bLink)
            : base("New BOM", iPartGenoKey, oDtGenealogy, eObject, bLink) { }
    }
}
