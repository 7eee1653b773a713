// Stand-in for the maker's Factory_Order module: the factory order window (only opened: it shows its title
// and what it was given) and the factory order search, which lists FO_HDR's rows and returns the user's pick.
using System.Data;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Factory_Order
{
    public class frmNewFO : StandInForm
    {
        public frmNewFO(ref Tools oTools) : base("Factory Order") { }
        public frmNewFO(ref Tools oTools, ref int iFOID) : base("Factory Order", iFOID) { }
    }

    /// <summary>coDsSearchResults: the factory orders picked (FO_ID, FO_NO, ...).</summary>
    public class frmSearchFO : Form
    {
        public DataSet coDsSearchResults;
        private Tools oTools;

        public frmSearchFO(ref Tools oTools) { this.oTools = oTools; Text = "Factory Order Search"; }

        public new DialogResult ShowDialog()
        {
            DataTable dtPick = StandInForm.Pick(Text, Db.Query(oTools, "SELECT FO.FO_ID, FO.FO_NO, FO.FO_STATUS, OM.ORDER_NO, FO.CREATED_BY, FO.CREATED_ON, FO.RELEASED_ON " +
                "FROM FO_HDR FO LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = FO.ORDER_ID ORDER BY FO.FO_NO"), false);
            coDsSearchResults = dtPick == null ? null : Db.AsDataSet(dtPick);
            return DialogResult = dtPick == null ? DialogResult.Cancel : DialogResult.OK;
        }
    }

    public class cFactoryOrder
    {
        private Tools oTools;

        public cFactoryOrder(ref Tools oTools) { this.oTools = oTools; }

        /// <summary>Opens the factory order's window.</summary>
        public void cFactoryOrder_open(int iFOID)
        {
            var frm = new frmNewFO(ref oTools, ref iFOID) { Text = "Factory Order-" + Db.Scalar(oTools, "SELECT FO_NO FROM FO_HDR WHERE FO_ID = @p0", iFOID) };
            frm.Show();
        }
    }
}
