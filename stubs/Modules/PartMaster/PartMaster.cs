// Stand-in for the maker's PartMaster module assembly (namespace PartMaster): the part search lists PART_MASTER
// and hands back the pick; the other windows the program only opens.
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Modules;

namespace PartMaster
{
    public class frmPartDetails : StandInForm
    {
        public int CalledFrom, LockEdit, PlantID;
        public frmPartDetails(int iPartId, ref Tools oTools) : base("Part Details", iPartId) { }
    }

    public class frmPartMaster : StandInForm
    {
        public frmPartMaster(ref Tools oTools, int iPartId, int iGenoKey, int iForm) : base("Part Master", iPartId, iGenoKey, iForm) { }
    }

    /// <summary>Lists the parts (those whose number matches the criteria, when given); OK hands back the selected ones in PropDsSearchResults.</summary>
    public class frmPartSearch : PickList
    {
        public bool bIsFromPersonalFolder;
        public string sPersonalFolderName = string.Empty, sDefaultGenealogyString = string.Empty;
        public DataSet PropDsSearchResults;

        public frmPartSearch(ref Tools roTools) : this(ref roTools, 0, string.Empty) { }
        public frmPartSearch(ref Tools roTools, int iSearchAndSelect) : this(ref roTools, iSearchAndSelect, string.Empty) { }
        public frmPartSearch(ref Tools roTools, int iSearchAndSelect, string sCriteria) : this(roTools, "Part Search",
            "SELECT PART_ID, PART_NO, PART_DESC, INT_REV_NO, PART_STATUS, GENO_KEY, PART_ID AS ITEM_ID, PART_NO AS ITEM_NO FROM PART_MASTER WHERE PART_NO LIKE @p0 ORDER BY PART_NO", sCriteria) { }
        protected frmPartSearch(Tools oTools, string sTitle, string sSql, string sCriteria) : base(sTitle, SrvDb.Query(oTools, sSql, "%" + (sCriteria ?? "") + "%"), true) { }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) { PropDsSearchResults = new DataSet(); PropDsSearchResults.Tables.Add(Selected()); }
            base.OnFormClosing(e);
        }
    }

    /// <summary>The parts related to those matching the criteria: the assemblies (BOM_HDR) they are on.</summary>
    public class frmRelatedParts : frmPartSearch
    {
        public frmRelatedParts(ref Tools roTools, int iSearchAndSelect, string sCriteria) : base(roTools, "Related Parts",
            "SELECT DISTINCT P.PART_ID, P.PART_NO, P.PART_DESC, P.INT_REV_NO, P.GENO_KEY FROM BOM_HDR BH INNER JOIN PART_MASTER P ON P.PART_ID = BH.PARENT_PART_ID WHERE P.PART_NO LIKE @p0 ORDER BY P.PART_NO", sCriteria) { }
    }
}
