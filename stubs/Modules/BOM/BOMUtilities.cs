// Stand-in for the maker's BOM module, class BOMUtilities: BOM pick lists from the database (BOM_HDR with
// its parent part, BOM_GROUP_MASTER, BOM_USAGE_MASTER), the BOM explorer window, and the BOM steps that a
// task's release triggers, which report the BOM's state from its row.
using System;
using System.Data;
using System.Windows.Forms;
using Modules;
using Shared;
using WBizLogics;

namespace BOM
{
    public class BOMUtilities
    {
        private Tools oTools;
        /// <summary>Set by callers that open a child item's details.</summary>
        public int iForGetiingChildItemDetails;

        public BOMUtilities(ref Tools oTools) { this.oTools = oTools; }

        private const string SelBom = "SELECT BH.BOM_ID, PM.PART_NO, PM.PART_DESC, BH.BOM_USAGE_ID, BUM.BOM_USAGE, BH.BOM_GROUP_ID, BGM.BOM_GROUP, BH.PLANT_ID, " +
            "BH.CREATED_BY, BH.CREATED_ON, BH.RELEASED_BY, BH.RELEASED_ON, BH.PARENT_PART_ID FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID " +
            "LEFT JOIN BOM_USAGE_MASTER BUM ON BH.BOM_USAGE_ID = BUM.BOM_USAGE_ID LEFT JOIN BOM_GROUP_MASTER BGM ON BH.BOM_GROUP_ID = BGM.BOM_GROUP_ID ";

        private int Pick(string sTitle, DataTable dt, bool bMulti, ref DataSet roDs)
        {
            DataTable dtPick = StandInForm.Pick(sTitle, dt, bMulti);
            roDs = Db.AsDataSet(dtPick ?? dt.Clone());
            return 1;
        }

        /// <summary>Lists the BOMs (of the part, when iPartID is given) and returns the user's pick in roDs.</summary>
        public int Get_BOM(CEnum.BOMCategory eCategory, ref DataSet roDs, bool bMulti, ref string rsErr, int iPartID = -1, bool bTaskRefer = false)
        {
            try
            {
                DataTable dt = iPartID > 0 ? Db.Query(oTools, SelBom + "WHERE BH.PARENT_PART_ID = @p0 ORDER BY PM.PART_NO", iPartID) : Db.Query(oTools, SelBom + "ORDER BY PM.PART_NO");
                return Pick("BOMs (" + eCategory + ")", dt, bMulti, ref roDs);
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_BOM", "BOM"); }
        }

        public int Get_BOMGroup(int iConfigurable, ref DataSet roDs, ref string rsErr)
        {
            try { return Pick("BOM Groups", Db.Query(oTools, "SELECT BOM_GROUP_ID, BOM_GROUP FROM BOM_GROUP_MASTER ORDER BY BOM_GROUP"), false, ref roDs); }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_BOMGroup", "BOM"); }
        }

        public int Get_BOMUsage(ref DataSet roDs, ref string rsErr)
        {
            try { return Pick("BOM Usages", Db.Query(oTools, "SELECT BOM_USAGE_ID, BOM_USAGE FROM BOM_USAGE_MASTER ORDER BY BOM_USAGE"), false, ref roDs); }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_BOMUsage", "BOM"); }
        }

        /// <summary>
        /// The BOM view the user last opened (-1 explorer, -2 comprehensive, -3 tree), kept in the user's settings file;
        /// riType stays as given when none was kept.
        /// </summary>
        public int GetLastCachedBOMView(ref int riType, ref string rsErr)
        {
            try
            {
                string sFile = ViewFile(oTools);
                int i;
                if (System.IO.File.Exists(sFile) && int.TryParse(System.IO.File.ReadAllText(sFile).Trim(), out i)) riType = i;
                return (int)CEnum.ReturnCodes.Success;
            }
            catch (Exception ex) { Db.Fail(oTools, ex, ref rsErr, "GetLastCachedBOMView", "BOM"); return (int)CEnum.ReturnCodes.ERR; }
        }

        private static string ViewFile(Tools oTools) { return System.IO.Path.Combine(oTools.LocalUserAppDataPath ?? System.IO.Path.GetTempPath(), "BOMView.txt"); }

        /// <summary>Keeps the BOM view just opened (mode 0, 1, 2 kept as -1, -2, -3) for GetLastCachedBOMView.</summary>
        internal static void CacheView(Tools oTools, int iMode)
        {
            try { System.IO.File.WriteAllText(ViewFile(oTools), (-1 - iMode).ToString()); } catch { }
        }

        /// <summary>Opens the BOM explorer on the BOM.</summary>
        public int ShowBOMExplorer(int iBOMID, CEnum.BOMCategory eCategory, int iGenoKey, ref string rsErr)
        {
            var frm = new frmBOMExplorerComprehensiveView(0, ref oTools) { iParentBOMId = iBOMID, eBOMCategory = eCategory, iGenoKey = iGenoKey, Text = "BOM-" + iBOMID };
            frm.Show();
            return 1;
        }

        /// <summary>Opens the item's details (the BOM's row) for viewing or editing.</summary>
        public int ShowItemDetails(CEnum.BOMCategory eCategory, int iBOMCategoryID, int iStatus, int iPartID, int iNavigationTag, DataSet oDsBOM, CEnum.Action eAction,
            ref bool rbComment, ref string rsErr)
        {
            var frm = new frmBOMDetails(iBOMCategoryID, eAction, ref oTools);
            frm.SetArgs(eCategory, iBOMCategoryID, iStatus, iPartID, oDsBOM);
            frm.ShowDialog();
            return 1;
        }

        /// <summary>rsStatus: the BOM's state when its task completes (released when BOM_HDR.RELEASED_ON is set, else in work).</summary>
        public int CompleteBOMOnTaskRelease(int iBOMID, bool bSingle, ref string rsStatus, ref string rsErr) { return State(iBOMID, ref rsStatus, ref rsErr); }

        public int ReleaseBOMOnTaskRelease(int iBOMID, Enumerators.BOM_Actions eAction, ref string rsStatus, ref string rsErr) { return State(iBOMID, ref rsStatus, ref rsErr); }

        private int State(int iBOMID, ref string rsStatus, ref string rsErr)
        {
            try
            {
                DataTable dt = Db.Query(oTools, "SELECT RELEASED_ON FROM BOM_HDR WHERE BOM_ID = @p0", iBOMID);
                if (dt.Rows.Count == 0) { rsErr = "The BOM " + iBOMID + " does not exist."; return -1; }
                rsStatus = dt.Rows[0]["RELEASED_ON"] == DBNull.Value ? "In work" : "Released";
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "State", "BOM"); }
        }
    }
}
