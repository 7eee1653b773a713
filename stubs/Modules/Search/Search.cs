// Stand-in for the maker's Search module assembly (namespace Search): the pick lists. Each lists the
// database's rows (new SQL, parameters only) and hands back the user's pick.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Modules;

namespace Search
{
    /// <summary>The search helpers: each Get_* lists a master table and returns the pick (1), 0 when cancelled, -1 on error.</summary>
    public class CommomSearch
    {
        Tools oTools;
        public bool bFromPersonalFolder, bShowAllGen;
        public int Category;
        public string sJoinEditWbsPermission = string.Empty;
        public DataSet odsProjectdelete = new DataSet();

        const string sUsers = "SELECT LOGIN_NAME, USER_NAME, LOGIN_NAME AS CODE, USER_NAME AS VALUE, DISPLN_CODE FROM USER_MSTR ORDER BY LOGIN_NAME";
        const string sOrders = "SELECT ORDER_ID, ORDER_NO, ORDER_DESCRIPTION, ORDER_DESCRIPTION AS VALUE, CUSTOMER AS CUSTOMER_CODE, GENO_KEY, ORDER_ID AS ITEM_ID, ORDER_NO AS ITEM_NO, 5 AS OBJECT, GENO_KEY AS OBJECT_KEY, '-999' AS LEVEL_NUMBER FROM ORDER_MASTER";

        public CommomSearch(ref Tools roTools) { oTools = roTools; }

        int Pick(string sTitle, bool bMulti, ref DataSet oDs, ref string sErr, string sSql, params object[] a) { return SrvDb.Pick(oTools, sTitle, bMulti, ref oDs, ref sErr, sSql, a); }

        public int Get_AssocPurpose(ref DataSet oDs, ref string sErr) { return Pick("Association Purpose", false, ref oDs, ref sErr, "SELECT DISTINCT ASSOC_PURPOSE FROM DOC_INFO_ASSO WHERE ASSOC_PURPOSE IS NOT NULL"); }
        public int Get_Customer(ref DataSet oDs, ref string sErr) { return Pick("Customers", true, ref oDs, ref sErr, "SELECT CUSTOMER_CODE, NAME FROM CUSTOMER_MSTR ORDER BY CUSTOMER_CODE"); }
        public int Get_Vendor(ref DataSet oDs, ref string sErr) { return Pick("Vendors", true, ref oDs, ref sErr, "SELECT VENDOR_CODE, VENDOR_NAME AS NAME FROM VENDOR_HDR_MST ORDER BY VENDOR_CODE"); }
        public int Get_OtherUnit(ref DataSet oDs, ref string sErr) { return Pick("Other Units", true, ref oDs, ref sErr, "SELECT OTHER_UNIT_CODE, OTHER_UNIT_NAME AS NAME FROM OTHUNIT_HDR_MSTR ORDER BY OTHER_UNIT_CODE"); }
        public int Get_Discipline(ref DataSet oDs, int iMulti, ref string sErr) { return Pick("Disciplines", iMulti == 1, ref oDs, ref sErr, "SELECT DISPLN_CODE, DISPLN_NAME FROM DISCIPLINE_MSTR ORDER BY DISPLN_CODE"); }
        public int Get_DCN(ref DataSet oDs, bool bMulti, ref string sErr) { return Pick("Change Notes", bMulti, ref oDs, ref sErr, "SELECT DCN_ID, DCN_REF_NO, RAISED_BY, RAISED_ON, REMARKS FROM DCN_MST ORDER BY DCN_ID DESC"); }
        public int Get_DCR(ref DataSet oDs, Form oMdiParent, int iMode, ref string sErr) { return Pick("Change Requests", false, ref oDs, ref sErr, "SELECT CR_ID, CR_REF_NO, RAISED_BY, STATUS FROM CR_MST ORDER BY CR_ID DESC"); }
        public int Get_Enquiry(ref DataSet oDs, bool bMulti, ref string sErr) { return Pick("Enquiries", bMulti, ref oDs, ref sErr, sOrders + " WHERE ORDER_ID IN (SELECT ORDER_ID FROM ORDER_TYPE WHERE ORDER_TYPE_ID = @p0) ORDER BY ORDER_NO", (int)Enumerators.Project_Type.ENQUIRY); }
        public int Get_Order(ref DataSet oDs, bool bMulti, ref string sErr, string sFilter, bool bAll) { return Pick("Projects", bMulti, ref oDs, ref sErr, sOrders + " ORDER BY ORDER_NO"); }
        public int Get_OrderType(ref DataSet oDs, ref string sErr) { return Pick("Project Types", true, ref oDs, ref sErr, "SELECT ORDER_TYPE_ID, ORDER_TYPE_DESC FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC"); }
        public int Get_PE(ref DataSet oDs, ref string sErr) { return Pick("Project Engineers", true, ref oDs, ref sErr, "SELECT LOGIN_NAME, USER_NAME AS NAME FROM USER_MSTR ORDER BY LOGIN_NAME"); }
        public int Get_Part_Group(ref DataSet oDs, ref string sErr) { return Pick("Part Groups", true, ref oDs, ref sErr, "SELECT GROUP_CODE, GROUP_DESC FROM PART_GROUP_MSTR ORDER BY GROUP_CODE"); }
        public int Get_ProjectArea(ref DataSet oDs, ref string sErr) { return Pick("Project Areas", true, ref oDs, ref sErr, "SELECT ORD_AREA_ID, AREA_DESCRIPTION AS AREA_CODE, AREA_DESCRIPTION AS GROUP_CODE FROM ORDER_AREA"); }
        // The log reports read GROUP_CODE/GROUP_DESC and LOGIN_NAME/USER_NAME, drop ROW_STATUS and rename the pair to CODE/DESCRIPTION.
        public int Get_SelectGroups(ref DataSet oDs, ref string sErr) { return Pick("Groups", true, ref oDs, ref sErr, "SELECT DISTINCT GROUP_CODE, GROUP_DESC, 'O' AS ROW_STATUS FROM USER_GROUP_MSTR ORDER BY GROUP_CODE"); }
        public int Get_SelectUsers(ref DataSet oDs, ref string sErr, bool bMulti, string sGroup) { return Pick("Users", true, ref oDs, ref sErr, "SELECT LOGIN_NAME, USER_NAME, DISPLN_CODE, 'O' AS ROW_STATUS FROM USER_MSTR ORDER BY LOGIN_NAME"); }
        public int Get_GroupUsers(ref DataSet oDs, ref string sErr) { return Pick("Users", true, ref oDs, ref sErr, sUsers); }
        public int Get_GroupUsers(ref DataSet oDs, ref DataSet oDsGroups, ref string sErr, string sGroup)
        {
            int iRet = Get_GroupUsers(ref oDs, ref sErr);
            if (iRet == 1) iRet = SrvDb.Fill(oTools, ref oDsGroups, ref sErr, "SELECT DISTINCT GROUP_CODE, GROUP_DESC FROM USER_GROUP_MSTR");
            return iRet;
        }
        public int Get_TransType(ref DataSet oDs, ref string sErr) { return Pick("Transmittal Types", true, ref oDs, ref sErr, "SELECT * FROM TRANSMITTAL_TYPE_MSTR"); }
        public int GetPartType(ref DataSet oDs) { string sErr = string.Empty; return Pick("Part Types", true, ref oDs, ref sErr, "SELECT PART_TYPE_ID, PART_TYPE_CODE FROM PART_TYPE_MASTER ORDER BY PART_TYPE_CODE"); }
        public int Get_LifeCycleStatus(int iRevSeries, int iType, int iOrderId, ref DataSet oDs, ref string sErr, bool bMulti) { return Pick("Lifecycle Status", true, ref oDs, ref sErr, "SELECT DISTINCT STATUS_CODE, STATUS_DESC, STATUS_DESC AS TRANS_DESC FROM LIFECYCLE_STATUS_MASTER ORDER BY STATUS_CODE"); }
        public int Get_WBS(ref DataSet oDs, ref string sErr) { return Pick("Work Breakdowns", false, ref oDs, ref sErr, "SELECT W.WBS_ID, W.WBS_NAME, W.ORDER_ID, O.ORDER_NO, O.GENO_KEY FROM WBS_HEADER W LEFT JOIN ORDER_MASTER O ON O.ORDER_ID = W.ORDER_ID ORDER BY W.WBS_ID"); }
        /// <summary>The work breakdown iWBS_ID; without one (below 1) the one the user picks.</summary>
        public int Get_WBS(int iWBS_ID, ref DataSet oDs, ref string sErr) { return iWBS_ID < 1 ? Get_WBS(ref oDs, ref sErr) : SrvDb.Fill(oTools, ref oDs, ref sErr, "SELECT W.WBS_ID, W.WBS_NAME, W.ORDER_ID, O.ORDER_NO, O.GENO_KEY FROM WBS_HEADER W LEFT JOIN ORDER_MASTER O ON O.ORDER_ID = W.ORDER_ID WHERE W.WBS_ID = @p0", iWBS_ID); }

        /// <summary>Shows the transmittals and opens the one picked.</summary>
        public int Get_Transmittal(ref DataSet oDs, Form oMdiParent, ref string sErr)
        {
            int iRet = Pick("Transmittals", false, ref oDs, ref sErr, "SELECT TRANS_ID, TRANS_REF_NO, TRANS_DESC, TRANS_STATUS, CREATED_BY, CREATED_ON FROM TRANSMITTAL_MST ORDER BY TRANS_ID DESC");
            if (iRet == 1 && oDs.Tables[0].Rows.Count > 0)
                new Transmittal.frmTransmittal(ref oTools, SrvDb.ToInt(oDs.Tables[0].Rows[0]["TRANS_ID"])) { MdiParent = oMdiParent }.Show();
            return iRet;
        }

        public int Get_CRCategory(ref int iCategoryId, ref string sCategory, ref string sErr)
        {
            DataSet oDs = null;
            int iRet = Pick("Change Request Categories", false, ref oDs, ref sErr, "SELECT CATEGORY_ID FROM CR_CATEGORY_MSTR");
            if (iRet == 1 && oDs.Tables[0].Rows.Count > 0) { iCategoryId = SrvDb.ToInt(oDs.Tables[0].Rows[0][0]); sCategory = iCategoryId.ToString(); }
            return iRet;
        }

        /// <summary>Picks a genealogy level of the object's kind (any level with bShowAllGen): its key, its name and the table of the picked rows.</summary>
        public int Get_Genealogy(Enumerators.Objects eObject, bool bMulti, ref int iGenoKey, ref string sGenoName, ref DataTable oDt, ref string sErr)
        {
            DataSet oDs = null;
            int iRet = bShowAllGen || eObject != Enumerators.Objects.Project
                ? Pick("Genealogy", bMulti, ref oDs, ref sErr, "SELECT GENO_KEY, GENEALOGY_STRING, GEN_STR_DISP_STYLE_CODE, LEVEL_CODE, LEVEL_DESCRIPTION, LEVEL_NUMBER FROM GENEALOGY WHERE @p0 = 1 OR OBJECT = @p1 ORDER BY GENEALOGY_STRING", bShowAllGen ? 1 : 0, (int)eObject)
                : Pick("Genealogy", bMulti, ref oDs, ref sErr, "SELECT G.GENO_KEY, G.GENEALOGY_STRING, G.GEN_STR_DISP_STYLE_CODE, O.ORDER_NO FROM GENEALOGY G INNER JOIN ORDER_MASTER O ON O.GENO_KEY = G.GENO_KEY ORDER BY O.ORDER_NO");
            if (iRet == 1 && oDs.Tables[0].Rows.Count > 0)
            {
                oDt = oDs.Tables[0];
                iGenoKey = SrvDb.ToInt(oDt.Rows[0]["GENO_KEY"]);
                sGenoName = SrvDb.Str(oDt.Rows[0]["GEN_STR_DISP_STYLE_CODE"]);
            }
            return iRet;
        }

        /// <summary>Manages a list of projects: sSelectedOrderIds are picked already; oDs gets the new pick, odsProjectdelete the ones dropped.</summary>
        public int Get_Order(ref DataSet oDs, ref string sSelectedOrderIds, ref bool bAssign, ref string sErr, bool bMulti, bool bAll)
        {
            DataSet oOld = oDs;
            int iRet = Pick("Projects", true, ref oDs, ref sErr, sOrders + " ORDER BY ORDER_NO");
            bAssign = iRet == 1;
            if (iRet != 1) { oDs = oOld; return iRet; }
            var aNew = oDs.Tables[0].AsEnumerable().Select(r => SrvDb.ToInt(r["ORDER_ID"])).ToList();
            odsProjectdelete = new DataSet();
            DataTable oDel = oDs.Tables[0].Clone();
            if (oOld != null && oOld.Tables.Count > 0 && oOld.Tables[0].Columns.Contains("ORDER_ID"))
                foreach (DataRow r in oOld.Tables[0].Rows)
                    if (!aNew.Contains(SrvDb.ToInt(r["ORDER_ID"]))) { DataRow d = oDel.NewRow(); d["ORDER_ID"] = r["ORDER_ID"]; d["ORDER_NO"] = r["ORDER_NO"]; oDel.Rows.Add(d); }
            odsProjectdelete.Tables.Add(oDel);
            sSelectedOrderIds = string.Join(",", aNew);
            return 1;
        }
    }

    /// <summary>Base of the search windows: the rows are listed when the window opens; the pick is kept and the window closes.</summary>
    public abstract class SearchForm : Form
    {
        protected Tools oTools;
        protected bool bMulti;
        protected SearchForm(Tools roTools, string sTitle) { oTools = roTools; Text = sTitle; ShowInTaskbar = false; }
        protected abstract string Sql { get; }
        protected virtual object[] Args { get { return new object[0]; } }
        protected abstract void Picked(DataSet oDs);
        protected virtual bool Multi { get { return bMulti; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataSet oDs = null;
            string sErr = string.Empty;
            int iRet = SrvDb.Pick(oTools, Text, Multi, ref oDs, ref sErr, Sql, Args);
            if (iRet < 0) MessageBox.Show(sErr, Text);
            if (iRet == 1) Picked(oDs);
            DialogResult = iRet == 1 ? DialogResult.OK : DialogResult.Cancel;
            BeginInvoke(new MethodInvoker(Close));
        }
    }

    public class frmOrderSearch : SearchForm
    {
        public bool bIsSelected;
        public DataSet oDsSearchResult;
        string sProjectTypeID;
        public frmOrderSearch(ref Tools roTools) : base(roTools, "Project Search") { }
        public frmOrderSearch(ref Tools roTools, ref string rsProjectTypeID, ref bool bFromReport, bool bAllowEdit) : base(roTools, "Project Search") { sProjectTypeID = rsProjectTypeID; }
        /// <summary>The projects, of the given types (a comma separated list of ORDER_TYPE_ID) when given.</summary>
        protected override string Sql
        {
            get
            {
                string sTypes = string.Join(",", Args.Select((o, i) => "@p" + i));
                return "SELECT O.ORDER_ID, O.ORDER_NO, O.ORDER_DESCRIPTION, O.CUSTOMER, O.GENO_KEY FROM ORDER_MASTER O"
                    + (sTypes.Length == 0 ? "" : " WHERE O.ORDER_ID IN (SELECT ORDER_ID FROM ORDER_TYPE WHERE ORDER_TYPE_ID IN (" + sTypes + "))") + " ORDER BY O.ORDER_NO";
            }
        }
        /// <summary>The project types given (ORDER_TYPE_ID values), bound as @p0, @p1, ...</summary>
        protected override object[] Args { get { return (sProjectTypeID ?? "").Split(',').Select(s => SrvDb.ToInt(s)).Where(i => i >= 0).Cast<object>().ToArray(); } }
        protected override void Picked(DataSet oDs) { oDsSearchResult = oDs; bIsSelected = true; }
    }

    public class frmWBSSearch : SearchForm
    {
        public bool bIsSelected;
        public DataSet coDs;
        public frmWBSSearch(ref Tools roTools) : base(roTools, "Work Breakdown Search") { }
        protected override string Sql { get { return "SELECT W.WBS_ID, W.WBS_NAME, W.ORDER_ID, O.ORDER_NO FROM WBS_HEADER W LEFT JOIN ORDER_MASTER O ON O.ORDER_ID = W.ORDER_ID ORDER BY W.WBS_ID"; } }
        protected override void Picked(DataSet oDs) { coDs = oDs; bIsSelected = true; }
    }

    public class frmSelectInternalStatusCode : SearchForm
    {
        public DataSet coDs;
        public frmSelectInternalStatusCode(ref Tools roTools) : base(roTools, "Internal Status Codes") { }
        protected override string Sql { get { return "SELECT INTR_STAT_CODE, INTR_STAT_DESC FROM INT_STAT_MSTR ORDER BY INTR_STAT_CODE"; } }
        protected override void Picked(DataSet oDs) { coDs = oDs; }
    }

    /// <summary>Origins are customers (type 1), vendors (type 2) and other units (type 3).</summary>
    public class frmSelectOrigin : SearchForm
    {
        public int iOriginType;
        public bool bIsMultySelect;
        public string sOriginCode = string.Empty, sOriginName = string.Empty, sSelOriginNames = string.Empty;
        public DataSet oDsSelected = new DataSet();
        public frmSelectOrigin(ref Tools roTools) : base(roTools, "Select Origin") { }
        public frmSelectOrigin(ref Tools roTools, bool bMultiple, int iOrderId, ref DataSet oDsRestricted) : base(roTools, "Select Origin") { bMulti = bMultiple; }
        protected override bool Multi { get { return bMulti || bIsMultySelect; } }
        protected override string Sql
        {
            get
            {
                return "SELECT 1 AS ORIGIN_TYPE, CUSTOMER_CODE AS ORIGIN_CODE, NAME AS ORIGIN_NAME FROM CUSTOMER_MSTR UNION ALL "
                    + "SELECT 2, VENDOR_CODE, VENDOR_NAME FROM VENDOR_HDR_MST UNION ALL SELECT 3, OTHER_UNIT_CODE, OTHER_UNIT_NAME FROM OTHUNIT_HDR_MSTR";
            }
        }
        protected override void Picked(DataSet oDs)
        {
            oDsSelected = oDs;
            DataTable oDt = oDs.Tables[0];
            if (oDt.Rows.Count == 0) return;
            iOriginType = SrvDb.ToInt(oDt.Rows[0]["ORIGIN_TYPE"]);
            sOriginCode = SrvDb.Str(oDt.Rows[0]["ORIGIN_CODE"]);
            sOriginName = SrvDb.Str(oDt.Rows[0]["ORIGIN_NAME"]);
            sSelOriginNames = string.Join(",", oDt.AsEnumerable().Select(r => SrvDb.Str(r["ORIGIN_NAME"])));
        }
    }

    public class frmSubmittalSearch : SearchForm
    {
        public DataSet coDs;
        public frmSubmittalSearch(ref Tools roTools) : base(roTools, "Submittal Search") { }
        protected override string Sql { get { return "SELECT SUBMITTAL_ID, REPORT_FILE_ID FROM SUBMITTAL_MST ORDER BY SUBMITTAL_ID DESC"; } }
        protected override void Picked(DataSet oDs) { coDs = oDs; }
    }

    /// <summary>Picks the users a folder is published to: coDs is the list handed in (USER_ID, LOGIN_NAME, USER_NAME, CAN_MANAGE,
    /// ROW_STATUS) with the users not picked marked 'D' and the new picks added as 'A'.</summary>
    public class frmUserList : SearchForm
    {
        public DataSet coDs;
        public frmUserList(ref Tools roTools, ref DataSet oDsUsers, int iMode) : base(roTools, "Users") { coDs = oDsUsers; bMulti = true; }
        protected override string Sql { get { return "SELECT USER_ID, LOGIN_NAME, USER_NAME FROM USER_MSTR ORDER BY LOGIN_NAME"; } }
        protected override void Picked(DataSet oDs)
        {
            DataTable oDt = coDs != null && coDs.Tables.Count > 0 ? coDs.Tables[0].Copy() : new DataTable();
            foreach (string c in new[] { "USER_ID", "LOGIN_NAME", "USER_NAME", "CAN_MANAGE", "ROW_STATUS" })
                if (!oDt.Columns.Contains(c)) oDt.Columns.Add(c, c == "USER_ID" || c == "CAN_MANAGE" ? typeof(int) : typeof(string));
            var lPicked = oDs.Tables[0].AsEnumerable().Select(r => SrvDb.ToInt(r["USER_ID"])).ToList();
            foreach (DataRow r in oDt.Rows) r["ROW_STATUS"] = !lPicked.Contains(SrvDb.ToInt(r["USER_ID"])) ? "D" : SrvDb.Str(r["ROW_STATUS"]) == "D" ? "O" : r["ROW_STATUS"];
            foreach (DataRow p in oDs.Tables[0].Rows)
                if (!oDt.AsEnumerable().Any(r => SrvDb.ToInt(r["USER_ID"]) == SrvDb.ToInt(p["USER_ID"])))
                {
                    DataRow n = oDt.NewRow();
                    n["USER_ID"] = p["USER_ID"]; n["LOGIN_NAME"] = p["LOGIN_NAME"]; n["USER_NAME"] = p["USER_NAME"]; n["CAN_MANAGE"] = 0; n["ROW_STATUS"] = "A";
                    oDt.Rows.Add(n);
                }
            coDs = new DataSet();
            coDs.Tables.Add(oDt);
        }
    }

    /// <summary>Picks the groups a folder is published to: oDsGroups lists them with CHK=1 for the picked and ROW_STATUS='D' for those
    /// dropped; bFromformClose stays true when the window is closed without a pick.</summary>
    public class frmGroupList : SearchForm
    {
        public bool bFromformClose = true;
        public DataSet oDsGroups, oDsPubGroups = new DataSet(), OdsDeleted = new DataSet();
        public frmGroupList(ref Tools roTools, bool bMultiple) : base(roTools, "Groups") { bMulti = bMultiple; }
        protected override string Sql { get { return "SELECT DISTINCT GROUP_CODE, GROUP_DESC FROM USER_GROUP_MSTR ORDER BY GROUP_CODE"; } }
        protected override void Picked(DataSet oDs)
        {
            DataTable oDt = oDs.Tables[0];
            oDt.Columns.Add("CHK", typeof(int));
            oDt.Columns.Add("ROW_STATUS", typeof(string));
            foreach (DataRow r in oDt.Rows) { r["CHK"] = 1; r["ROW_STATUS"] = "N"; }
            DataTable oDel = oDt.Clone();
            if (oDsPubGroups != null && oDsPubGroups.Tables.Count > 0 && oDsPubGroups.Tables[0].Columns.Contains("GROUP_CODE"))
                foreach (DataRow r in oDsPubGroups.Tables[0].Rows)
                    if (!oDt.AsEnumerable().Any(x => SrvDb.Str(x["GROUP_CODE"]) == SrvDb.Str(r["GROUP_CODE"])))
                    {
                        DataRow d = oDt.Rows.Add(r["GROUP_CODE"], oDsPubGroups.Tables[0].Columns.Contains("GROUP_DESC") ? r["GROUP_DESC"] : null, 0, "D");
                        oDel.ImportRow(d);
                    }
            oDsGroups = oDs;
            OdsDeleted = new DataSet();
            OdsDeleted.Tables.Add(oDel);
            bFromformClose = false;
        }
    }
}
