// Stand-in for the maker's Dash_Board module: the dashboards (only opened: they show their title and what
// they were given) and the pick list of document levels (GENEALOGY rows of documents) that dashboards filter on.
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Dash_Board
{
    public class frmDashBoardMainUI : StandInForm
    {
        public frmDashBoardMainUI(ref Tools oTools) : base("Dashboard") { }
    }

    public class frmCompareDashBoard : StandInForm
    {
        public frmCompareDashBoard(ref Tools oTools, int iWBS_ID, int iSource, int iDestination, int iOrderID) : base("Compare Dashboard", iWBS_ID, iSource, iDestination, iOrderID) { }
    }

    /// <summary>Picks document levels: sGeno gets their GENO_KEYs and sDocLevels their descriptions, joined by commas.</summary>
    public class frmDocGenealogy : Form
    {
        public string sGeno = string.Empty, sDocLevels = string.Empty;
        private Tools oTools;

        public frmDocGenealogy(ref Tools oTools, ref string sGenoKey, ref string sLevels) { this.oTools = oTools; sGeno = sGenoKey; sDocLevels = sLevels; Text = "Document Levels"; }

        public new DialogResult ShowDialog()
        {
            DataTable dtPick = StandInForm.Pick(Text, Db.Query(oTools, "SELECT GENO_KEY, LEVEL_DESCRIPTION, GENEALOGY_STRING, LEVEL_NUMBER FROM GENEALOGY WHERE OBJECT = @p0 ORDER BY GENEALOGY_STRING",
                (int)Enumerators.Objects.Document), true);
            if (dtPick == null) return DialogResult = DialogResult.Cancel;
            sGeno = string.Join(",", dtPick.Rows.Cast<DataRow>().Select(dr => dr["GENO_KEY"].ToString()));
            sDocLevels = string.Join(",", dtPick.Rows.Cast<DataRow>().Select(dr => dr["LEVEL_DESCRIPTION"].ToString()));
            return DialogResult = DialogResult.OK;
        }
    }
}
