/*
 * Runs a dialog that sets who a folder is published to: a user list and a group list, each with a
 * CAN_MANAGE check, plus a project tab whose rows carry origin restrictions. The six-argument
 * constructor hands in four working DataSets. Load binds the three grids to table 0 of the user,
 * group and project sets and snapshots them into the public co* fields. Picker dialogs (users,
 * groups, order search, origins) then replace or edit the working sets, and origin and group
 * removals are carried in ROW_STATUS 'A'/'D'. OK copies all four working sets into the co* fields
 * and returns DialogResult.OK, so a caller reads co* and the deleted-row sets after OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Shared;
using Utilities;
using Search;
using DevExpress.XtraEditors.Repository;
using WMsg;

namespace WelleRa
{
    /// <summary>
    /// Keeps the working DataSets (o-prefixed) that pickers replace, and the public result sets the
    /// caller reads back; every grid is bound to the DefaultView of table 0 of a working set.
    /// </summary>
    public class frmPublishPF : Form
    {

        /// <summary>
        /// Passed by ref to every picker and search opened here; also supplies ApplicationName,
        /// LoginName, CompileSQL and ErrorLog.
        /// </summary>
        Tools oTools;

        //Additional declaration..
        public DataSet coDsUser, coDsGroup,coDsProject;
        /// <summary>
        /// Filled only by btnOk_Click; Load does not snapshot it, unlike the other three co* sets.
        /// </summary>
        public DataSet coDsRestrictedOrgin;
        private Button btnExit;
        private Button btnOk;
        private Button btnUser;
        private Button btnUserGroup;
        private GridControl grdUser;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private GridColumn gcLoginname;
        private GridColumn gcUsername;
       
        /// <summary>
        /// The third constructor stores the caller's reference, so grid edits such as CAN_MANAGE
        /// land in the caller's DataSet until btnUser_Click swaps in the picker's result.
        /// </summary>
        DataSet oDsUser = null;
        /// <summary>
        /// Edited in place by btnUserGroup_Click (rows cleared and reimported) or replaced by its
        /// backup.
        /// </summary>
        DataSet oDsGp = null;
        private GridControl grdGroup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private GridColumn gcGroupCode;
        private GridColumn gcGroup;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private Panel panel2;
        private GroupBox groupBox2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private GridColumn gcManage;
        private RepositoryItemCheckEdit rpiChkManage;
        private GridColumn gcMan;
        private RepositoryItemCheckEdit rpiChkManageGroup;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBox3;
        private Panel panel6;
        private GridControl grdProject;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private Panel panel7;
        private Button btnProjectUser;
        private GridColumn gcOriginName;
        private RepositoryItemHyperLinkEdit rpiHLEOrginName;
        /// <summary>
        /// When true the project tab is disabled at Load and tab-change focusing of the project
        /// grid is skipped.
        /// </summary>
        private bool oDisableProjTab = false;
        /// <summary>
        /// Passed by ref to the order search in btnProjectUser_Click, which may replace it.
        /// </summary>
        DataSet oDsProject = null;
        /// <summary>
        /// Restricted origins keyed by ORDER_ID and ORIGIN_ID, with ROW_STATUS 'A' or 'D'; shared
        /// by ref with the origin picker.
        /// </summary>
        DataSet oDsRestrictedOrgin = null;

        /// <summary>
        /// Copy of the group picker's OdsDeleted, refreshed on each group pick.
        /// </summary>
        public DataSet oDsDeleted = new DataSet();
        /// <summary>
        /// Copy of the order search's odsProjectdelete after each project search.
        /// </summary>
        public DataSet oDsDeletedProject = new DataSet();        

        //oDsPublished parameter has been added in constructor.

        public DataSet oDsPublished = new DataSet();

        int iFolderID = -1; 

        /// <summary>
        /// Set by the caller before the form loads; the value 1 makes Load show label1, any other
        /// value hides it.
        /// </summary>
        public int iChildExists = -1;

        /// <summary>
        /// Rows the group picker returned with ROW_STATUS 'D', held in a table with the working
        /// group schema.
        /// </summary>
        public DataSet oDsGroupDeletedUsers = new DataSet();
        

        private Label label1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves every working set null.
        /// </summary>
        public frmPublishPF()
        {
            //
            //Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Stores the tools, folder id and published set; the user, group and project sets stay
        /// null.
        /// </summary>
        public frmPublishPF(ref Tools roTools, int iFolderid, ref DataSet oDsPublish)
        {
            //
            //Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
            this.oDsPublished = oDsPublish;

            iFolderID = iFolderid;

        }

        /// <summary>
        /// roDs1 to roDs4 are the user, group, project and restricted-origin sets. Only references
        /// are stored, so roDs2, though passed by value, still shares the caller's DataSet object.
        /// </summary>
        public frmPublishPF(ref Tools roTools, ref DataSet roDs1, DataSet roDs2, ref DataSet roDs3, ref DataSet roDs4, bool disableProjTab)
        {
            //
            //Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
            this.oDsUser = roDs1;
            this.oDsGp = roDs2;
            this.oDsProject = roDs3;
            this.oDsRestrictedOrgin  = roDs4;
            this.oDisableProjTab = disableProjTab;
        }

        /// <summary>
        /// Closes without copying the working sets into co*, so co* keep their Load snapshot; edits
        /// already made in place in the shared sets remain.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmPublishPF_Load(object sender, EventArgs e)
        {
            try
            {
                // Binding to DefaultView means a later RowFilter on that view also filters the
                // grid.
                this.grdUser.DataSource = oDsUser.Tables[0].DefaultView;
                this.grdGroup.DataSource = oDsGp.Tables[0].DefaultView;
                this.grdProject.DataSource = oDsProject.Tables[0].DefaultView;

                // Snapshots taken before any edit; btnUser_Click and btnOk_Click overwrite them
                // later.
                coDsUser = oDsUser.Copy();
                coDsGroup = oDsGp.Copy();
                coDsProject  = oDsProject.Copy();

                if (iChildExists == 1)
                {
                    label1.Visible = true;
                }
                else
                {
                    label1.Visible = false;
                }

                // Disabling the page blocks its controls; tabControl1_SelectedIndexChanged also
                // returns early on this flag.
                if (oDisableProjTab)
                {
                    this.tabPage2.Enabled  = false; 
                }

            }
            catch (Exception ex)
            {
                // Any failure here, such as a set without table 0, is shown in a message box and
                // the form still opens.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Replaces the user list with the picker's result. The current login is kept out unless it
        /// was already in the list before the picker opened. For example, the list was {A,B}, the
        /// current login is C and the picker returns {A,C}: C is removed and the list becomes {A}.
        /// If the picker returns {C} alone, M_1469 is shown and the previous list is kept.
        /// </summary>
        private void btnUser_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsUserTemp = new DataSet();
                // Backup restored when the picker returns nothing or only the current login.
                oDsUserTemp = oDsUser.Copy();

                frmUserList oFrmUserList = null;
                oFrmUserList = new frmUserList(ref oTools, ref oDsUser, 1);
                oFrmUserList.ShowDialog();
                // Whatever the picker exposes in coDs replaces the working set, even null, which
                // the next check handles.
                oDsUser = oFrmUserList.coDs;
                oFrmUserList.Dispose();


                if (oDsUser == null || oDsUser.Tables.Count == 0 || oDsUser.Tables[0].Rows.Count == 0)
                {
                    oDsUser = oDsUserTemp;
                    // Carries the grid's current filter onto the restored view so rows hidden
                    // before stay hidden.
                    oDsUser.Tables[0].DefaultView.RowFilter = ((DataView)this.grdUser.DataSource).RowFilter;
                    this.grdUser.DataSource = oDsUser.Tables[0].DefaultView;
                    MessageBox.Show(MsgManager.GetMessage("M_2189"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                // The login is passed through CompileSQL before it is quoted into the filter.
                // oSelRow tells whether the current login was listed before the picker opened;
                // oSelRowcurrUser whether it is listed now.
                DataRow[] oSelRow = oDsUserTemp.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'");
                DataRow[] oSelRowcurrUser = oDsUser.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'");
                if (oSelRow.Length < 1)
                {
                    // donot allow user to publiish if current user is not selected...           
                    if (oDsUser.Tables[0].Rows.Count == 1 && oSelRowcurrUser.Length == 1)
                    {
                        oDsUser = oDsUserTemp;
                        oDsUser.Tables[0].DefaultView.RowFilter = ((DataView)this.grdUser.DataSource).RowFilter;
                        this.grdUser.DataSource = oDsUser.Tables[0].DefaultView;
                        MessageBox.Show(MsgManager.GetMessage("M_1469"),
                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // AcceptChanges after the removal also marks every remaining row, including
                    // those the picker added, as unchanged.
                    if (oDsUser.Tables[0].Rows.Count > 1 && oSelRowcurrUser.Length == 1)
                    {
                        //remove row                
                        oDsUser.Tables[0].Rows.Remove(oSelRowcurrUser[0]);
                        oDsUser.Tables[0].AcceptChanges();
                    }
                }
                // A DBNull CAN_MANAGE turns into an empty string via ToString, so the first test
                // is the one that catches missing values and sets them to 0.
                foreach (DataRow orow in oDsUser.Tables[0].Rows)
                {
                    if (orow["CAN_MANAGE"].ToString() == "" || orow["CAN_MANAGE"] == null)
                    {
                        orow["CAN_MANAGE"] = 0;
                    }
                }
                // Rows marked ROW_STATUS 'D' stay in the set but are hidden from the grid; this
                // replaces any earlier filter.
                oDsUser.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                this.grdUser.DataSource = oDsUser.Tables[0].DefaultView;
                // Refreshes the snapshot so it matches the accepted list.
                coDsUser = oDsUser.Copy();
            }
            catch
            {
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies rather than references, so later changes to the working sets do not reach
                // the results the caller reads.
                this.coDsUser = this.oDsUser.Copy();
                this.coDsGroup = this.oDsGp.Copy();
                this.coDsProject = this.oDsProject.Copy();
                this.coDsRestrictedOrgin = this.oDsRestrictedOrgin.Copy();
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
            catch { }

        }

        private void btnUserGroup_Click(object sender, EventArgs e)
        {
            bool bAssign = false;
            // Backup taken before any row is cleared; restored when the picker sets
            // bFromformClose.
            DataSet odsTemp = new DataSet();
            try
            {
                odsTemp = oDsGp.Copy();
                frmGroupList ofrmGrps = new frmGroupList(ref oTools, true);               
                // The picker works on a copy of the current groups; its oDsPubGroups is read back
                // below as the source of CAN_MANAGE values.
                ofrmGrps.oDsPubGroups = oDsGp.Copy();
                ofrmGrps.ShowDialog();
                this.oDsDeleted = ofrmGrps.OdsDeleted.Copy();                
                bAssign = ofrmGrps.bFromformClose;
                if (!bAssign)
                {
                    oDsGp.Tables[0].Rows.Clear();
                }

                // Clears the bound table in place, so the grid empties; with no CHK=1 rows the
                // list stays empty unless the backup is restored below.
                oDsGp.Tables[0].Rows.Clear();
                if (ofrmGrps.oDsGroups != null && ofrmGrps.oDsGroups.Tables.Count > 0 && ofrmGrps.oDsGroups.Tables[0].Rows.Count > 0)
                {
                    // CHK=1 rows become the new group list; ROW_STATUS 'D' rows are kept aside as
                    // removed groups.
                    DataRow[] Selrow = ofrmGrps.oDsGroups.Tables[0].Select("CHK=1");
                    DataRow[] drrow = ofrmGrps.oDsGroups.Tables[0].Select("ROW_STATUS='D'");
                    if (Selrow != null && Selrow.Length > 0)
                    {
                        DataSet oDsManage = new DataSet();
                        oDsManage = ofrmGrps.oDsPubGroups.Copy();

                        for (int i = 0; i < Selrow.Length; i++)
                        {
                            oDsGp.Tables[0].ImportRow(Selrow[i]);
                        }

                        // Imported rows may lack CAN_MANAGE, so the column is added before values
                        // are copied into it.
                        if (!oDsGp.Tables[0].Columns.Contains("CAN_MANAGE")) oDsGp.Tables[0].Columns.Add("CAN_MANAGE", typeof(System.Int32));
                        oDsGp.Tables[0].AcceptChanges();                      

                        foreach (DataRow odr in oDsGp.Tables[0].Rows)
                        {
                            // GROUP_CODE goes into the filter unquoted, so it is matched as a
                            // number. Each group takes the CAN_MANAGE it has in the picker's
                            // oDsPubGroups; for example group 12 with 1 there keeps 1, while a
                            // group not found there gets 0.
                            DataRow[] oNerrow = oDsManage.Tables[0].Select("GROUP_CODE=" + odr["GROUP_CODE"]);
                            if (oNerrow.Length > 0)
                            {
                                odr["CAN_MANAGE"] = oNerrow[0]["CAN_MANAGE"];
                            }
                            if (odr["CAN_MANAGE"].ToString() == "" || odr["CAN_MANAGE"] == null)
                            {
                                odr["CAN_MANAGE"] = 0;
                            }
                        }

                        oDsGp.Tables[0].AcceptChanges(); 
                        grdGroup.DataSource = oDsGp.Tables[0].DefaultView;
                    }

                    if (drrow != null && drrow.Length > 0)
                    {
                        DataSet oDsManage = new DataSet();
                        oDsManage = ofrmGrps.oDsPubGroups.Copy();

                        // Clone copies only the schema, so the removed rows are imported into an
                        // empty table of the group shape.
                        this.oDsGroupDeletedUsers = oDsGp.Clone();
                        for (int i = 0; i < drrow.Length; i++)
                        {
                            this.oDsGroupDeletedUsers.Tables[0].ImportRow(drrow[i]);
                        }

                        this.oDsGroupDeletedUsers.Tables[0].AcceptChanges();
                    }
                }

             

                // The picker closed from its window: the backup replaces the cleared list and the
                // grid is rebound, so the pick is dropped. oDsDeleted and oDsGroupDeletedUsers
                // were already taken from the picker above and are not undone.
                if (bAssign)
                {
                    //for back from form close:
                    oDsGp = odsTemp;
                    this.grdGroup.DataSource = oDsGp.Tables[0].DefaultView;
                    bAssign = false;
                    ofrmGrps.bFromformClose = false;
                }
            }

            catch { }

        }

        private void rpiChkManageGroup_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.grdGroup.Refresh();
                // PostEditor writes the check value (1 checked, 0 unchecked) into the group's
                // CAN_MANAGE at once, without waiting for the cell to lose focus.
                this.gridView2.PostEditor();
            }
            catch { }

        }

        private void rpiChkManage_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.grdUser.Refresh();
                // Same as the group grid: the user's CAN_MANAGE cell gets 1 or 0 at once.
                this.gridView1.PostEditor();
            }
            catch { }

        }

        private void btnProjectUser_Click(object sender, EventArgs e)
        {
            string sErrorMsg = string.Empty;
            string sSelectedOrderIds = string.Empty;

            bool bAssign = false;
            CommomSearch oCommonSearch = new CommomSearch(ref oTools);       
 
            DataTable odtrows = new DataTable();
            try
            {
                // ToTable(true, ...) keeps distinct ORDER_ID and ORDER_NO pairs of the rows the
                // view shows, so rows hidden by a RowFilter are left out.
                if (oDsProject != null && oDsProject.Tables.Count > 0)
                {
                    // added multi selected Project Code to search behind
                    odtrows = oDsProject.Tables[0].DefaultView.ToTable(true, new string[] { "ORDER_ID", "ORDER_NO" });
                    odtrows.AcceptChanges();
                }

                // Example: listed orders 5 and 9 give "5,9". Field<Int32> needs ORDER_ID typed
                // Int32; any other type throws and is logged below.
                if (odtrows != null && odtrows.Rows.Count > 0)
                    sSelectedOrderIds = string.Join(",", odtrows.AsEnumerable().Select(r => r.Field<Int32>("ORDER_ID"))); // to get comma seperated orderid from the selected project code...

                // The search gets the project set and the selected ids by ref and may replace
                // both; a negative return becomes an exception carrying sErrorMsg so it reaches
                // the log.
                if (oCommonSearch.Get_Order(ref oDsProject, ref sSelectedOrderIds, ref bAssign, ref sErrorMsg, true, false) < 0)
                {
                    throw new Exception(sErrorMsg);
                }

                if (oDsProject != null && oDsProject.Tables.Count > 0 && oDsProject.Tables[0].Rows.Count > 0)
                {
                    // Every project row, old or new, gets 1 in IS_ORIGIN_RESTRICTED, the field
                    // behind the origin hyperlink column.
                    if (!oDsProject.Tables[0].Columns.Contains("IS_ORIGIN_RESTRICTED"))
                    {
                        oDsProject.Tables[0].Columns.Add("IS_ORIGIN_RESTRICTED", typeof(System.Int32));
                    }

                    for (int i = 0; i < oDsProject.Tables[0].Rows.Count; i++)
                    {
                        oDsProject.Tables[0].Rows[i]["IS_ORIGIN_RESTRICTED"] = 1;
                    }
                }

                // The grid is rebound because the search may have put a different DataSet into
                // oDsProject.
                oDsDeletedProject = oCommonSearch.odsProjectdelete.Copy();
                this.grdProject.DataSource = oDsProject.Tables[0].DefaultView;
                this.gridView3.Focus(); 

            }
            catch(Exception ex)
            {
                try
                {
                    // Logged under the name btnProject_Click; a failing log call is ignored.
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "btnProject_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the origin picker with only the tools and reads nothing back from it.
        /// </summary>
        private void rpiHLEOrginName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                frmSelectOrigin OFrmOrigin = new frmSelectOrigin(ref oTools); //creating object variable for frmSelectOrigin
                OFrmOrigin.ShowDialog(); //showing the form as dialog
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiHLEOrginName_ButtonClick", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Edits the origin restrictions of the selected project. Origins picked but not yet listed
        /// for that ORDER_ID get a new row with ROW_STATUS 'A', and listed ones marked 'D' go back
        /// to 'A'. Listed origins that were not picked are marked 'D'. An empty pick marks every
        /// origin of that project 'D'.
        /// </summary>
        private void rpiHLEOrginName_Click(object sender, EventArgs e)
        {
            string sOriginName = string.Empty;
            DataSet oDsOriginDetails = new DataSet();
            DataTable odt = new DataTable();
            int iOrderId = -1;

            DataRow[] dr = null;
            DataRow[] dr1 = null;           
          
            try
            {
                DataTable odtProject = new DataTable();

                // Empty table with the grid's column layout, used to hold a copy of the selected
                // project row.
                odtProject = ( ( DataView )grdProject.DataSource ).ToTable().Clone();               

                int iRowHandle = this.gridView3.FocusedRowHandle;
                DevExpress.XtraGrid.Views.Grid.GridView view = this.grdProject.DefaultView
                        as DevExpress.XtraGrid.Views.Grid.GridView;
                
                if (view.RowCount < 1) return;


                // The first selected row picks the project; GetDataRow returns null for a handle
                // without a data row, and the method then stops.
                DataRow drv = view.GetDataRow(view.GetSelectedRows()[0]);
                if (drv == null)
                    return;

                odtProject.ImportRow(drv);
                if (odtProject != null && odtProject.Rows.Count > 0)
                {
                    // iOrderId stays -1 when ORDER_ID does not parse.
                    int.TryParse(odtProject.Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                }

                // The restricted set goes to the picker by ref, so the picker may replace the set
                // edited below.
                frmSelectOrigin OFrmOrigin = new frmSelectOrigin(ref oTools, true, iOrderId, ref oDsRestrictedOrgin);
                OFrmOrigin.bIsMultySelect = true;
                OFrmOrigin.sSelOriginNames = sOriginName;
                OFrmOrigin.ShowDialog(); 

                oDsOriginDetails = OFrmOrigin.oDsSelected.Copy();
                // Nothing changes when the picker returns no table.
                if (oDsOriginDetails == null || oDsOriginDetails.Tables.Count == 0 )
                    return;

                // The return above guarantees a table, so the non-short-circuit & cannot index a
                // missing one.
                if (oDsOriginDetails != null && oDsOriginDetails.Tables.Count > 0 & oDsOriginDetails.Tables[0].Rows.Count > 0)
                {            
                    if (!oDsOriginDetails.Tables[0].Columns.Contains("ORDER_ID"))
                    {
                        oDsOriginDetails.Tables[0].Columns.Add("ORDER_ID", typeof(System.Int32));
                    }                    

                    // Origin Selected
                    for (int k = 0; k < oDsOriginDetails.Tables[0].Rows.Count; k++)
                    {
                        // Tagging each pick with the project's ORDER_ID lets the second pass match
                        // picks by order and origin.
                        oDsOriginDetails.Tables[0].Rows[k]["ORDER_ID"] = odtProject.Rows[0]["ORDER_ID"];

                        dr = null; // to check the project already have the same origin if not add it...
                        // ORDER_ID and ORIGIN_ID go into the filter unquoted, so both are matched
                        // as numbers.
                        dr = oDsRestrictedOrgin.Tables[0].Select("ORDER_ID =" + odtProject.Rows[0]["ORDER_ID"] + " AND ORIGIN_ID = " + oDsOriginDetails.Tables[0].Rows[k]["ORIGIN_ID"]);
                        if (dr != null && dr.Length == 0)
                        {
                            DataRow drow = oDsRestrictedOrgin.Tables[0].NewRow();

                            drow["ORDER_ID"] = odtProject.Rows[0]["ORDER_ID"];
                            drow["ORIGIN_ID"] = oDsOriginDetails.Tables[0].Rows[k]["ORIGIN_ID"];
                            drow["ORIGIN_NAME"] = oDsOriginDetails.Tables[0].Rows[k]["ORIGIN_NAME"].ToString();
                            drow["ROW_STATUS"] = "A";

                            oDsRestrictedOrgin.Tables[0].Rows.Add(drow);
                        }
                        else if (dr != null && dr[0]["ROW_STATUS"].ToString() == "D")
                        {
                            // An origin removed earlier and picked again is published again.
                            dr[0]["ROW_STATUS"] = "A";
                        }
                    }

                    // After AcceptChanges every row is unchanged; additions and removals are
                    // carried only by ROW_STATUS.
                    oDsRestrictedOrgin.AcceptChanges();

                    // for deleted origins of the project...
                    
                    for (int j = 0; j < oDsRestrictedOrgin.Tables[0].Rows.Count; j++)
                    {
                        dr = null;
                        // Each restricted row, from any project, is looked up among the picks of
                        // this ORDER_ID; when missing, this project's row with that ORIGIN_ID is
                        // marked 'D'. Example: project 7 lists origins 1 and 2, picks are {2,3}: 3
                        // was added above, 1 is not picked so project 7's origin 1 becomes 'D'; a
                        // project 8 row for origin 4 finds no project 7 row to mark, so other
                        // projects stay as they are.
                        dr = oDsOriginDetails.Tables[0].Select("ORDER_ID =" + odtProject.Rows[0]["ORDER_ID"] + " AND ORIGIN_ID = " + oDsRestrictedOrgin.Tables[0].Rows[j]["ORIGIN_ID"]);
                        if (dr != null && dr.Length == 0)
                        {
                            dr1 = null;
                            dr1= oDsRestrictedOrgin.Tables[0].Select("ORDER_ID =" + odtProject.Rows[0]["ORDER_ID"] + " AND ORIGIN_ID = " + oDsRestrictedOrgin.Tables[0].Rows[j]["ORIGIN_ID"]);

                            if (dr1 != null && dr1.Length > 0)
                            {
                                dr1[0]["ROW_STATUS"] = "D";
                                oDsRestrictedOrgin.AcceptChanges();
                            }
                        }
                    }
                }
                else if (oDsOriginDetails != null && oDsOriginDetails.Tables.Count > 0 & oDsOriginDetails.Tables[0].Rows.Count == 0)
                {
                    // Each pass of the outer loop selects and marks the same rows of this
                    // ORDER_ID, so the result equals a single pass.
                    for (int j = 0; j < oDsRestrictedOrgin.Tables[0].Rows.Count; j++)
                    {
                        dr1 = null;
                        dr1 = oDsRestrictedOrgin.Tables[0].Select("ORDER_ID =" + odtProject.Rows[0]["ORDER_ID"]);
                        if (dr1 != null && dr1.Length > 0)
                        {
                            for (int i = 0; i < dr1.Length; i++)
                            {
                                dr1[i]["ROW_STATUS"] = "D";
                                oDsRestrictedOrgin.AcceptChanges();
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "rpiHLEOrginName_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts only when the project tab becomes the selected one.
                if ((TabPage)this.tabControl1.SelectedTab == (TabPage)this.tabPage2) // for project restrictions tab controll...
                {
                    if (oDisableProjTab) return;

                    DevExpress.XtraGrid.Views.Grid.GridView view = this.grdProject.DefaultView
                      as DevExpress.XtraGrid.Views.Grid.GridView;
                    // With exactly one row, MoveFirst makes it the focused row before the grid
                    // takes focus.
                    if (view.RowCount == 1)
                    {
                        this.gridView3.MoveFirst();
                        this.gridView3.Focus();
                    }
                    this.gridView3.Focus();
                   
                }
            }
            catch (Exception )
            {
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; the base call disposes the form and
            // its controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the user and group grids side by side in a split container on the first tab, the
        /// project grid with its search button on the second, and OK, Exit and label1 below. Both
        /// CAN_MANAGE check editors store 1 when checked and 0 when unchecked. The hyperlink column
        /// is bound to IS_ORIGIN_RESTRICTED, is read-only, and wires ButtonClick and Click to
        /// separate handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPublishPF));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grdUser = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLoginname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUsername = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcManage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkManage = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnUser = new Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.grdGroup = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcGroupCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkManageGroup = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnUserGroup = new Button();
            this.btnExit = new Button();
            this.btnOk = new Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new GroupBox();
            this.panel6 = new Panel();
            this.grdProject = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOriginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiHLEOrginName = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.panel7 = new Panel();
            this.btnProjectUser = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkManage)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkManageGroup)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiHLEOrginName)).BeginInit();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel4);
            this.groupBox1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grdUser);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // grdUser
            // 
            resources.ApplyResources(this.grdUser, "grdUser");
            this.grdUser.MainView = this.gridView1;
            this.grdUser.Name = "grdUser";
            this.grdUser.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkManage});
            this.grdUser.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLoginname,
            this.gcUsername,
            this.gcManage});
            this.gridView1.GridControl = this.grdUser;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcLoginname
            // 
            resources.ApplyResources(this.gcLoginname, "gcLoginname");
            this.gcLoginname.FieldName = "LOGIN_NAME";
            this.gcLoginname.Name = "gcLoginname";
            // 
            // gcUsername
            // 
            resources.ApplyResources(this.gcUsername, "gcUsername");
            this.gcUsername.FieldName = "USER_NAME";
            this.gcUsername.Name = "gcUsername";
            // 
            // gcManage
            // 
            resources.ApplyResources(this.gcManage, "gcManage");
            this.gcManage.ColumnEdit = this.rpiChkManage;
            this.gcManage.FieldName = "CAN_MANAGE";
            this.gcManage.Name = "gcManage";
            // 
            // rpiChkManage
            // 
            resources.ApplyResources(this.rpiChkManage, "rpiChkManage");
            this.rpiChkManage.Name = "rpiChkManage";
            this.rpiChkManage.ValueChecked = 1;
            this.rpiChkManage.ValueUnchecked = 0;
            this.rpiChkManage.CheckStateChanged += new System.EventHandler(this.rpiChkManage_CheckStateChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnUser);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnUser
            // 
            resources.ApplyResources(this.btnUser, "btnUser");
            this.btnUser.Name = "btnUser";
            this.btnUser.UseVisualStyleBackColor = true;
            this.btnUser.Click += new System.EventHandler(this.btnUser_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel5);
            this.groupBox2.Controls.Add(this.panel3);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.grdGroup);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // grdGroup
            // 
            resources.ApplyResources(this.grdGroup, "grdGroup");
            this.grdGroup.MainView = this.gridView2;
            this.grdGroup.Name = "grdGroup";
            this.grdGroup.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkManageGroup});
            this.grdGroup.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcGroupCode,
            this.gcGroup,
            this.gcMan});
            this.gridView2.GridControl = this.grdGroup;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gcGroupCode
            // 
            resources.ApplyResources(this.gcGroupCode, "gcGroupCode");
            this.gcGroupCode.FieldName = "GROUP_CODE";
            this.gcGroupCode.Name = "gcGroupCode";
            this.gcGroupCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcGroup
            // 
            resources.ApplyResources(this.gcGroup, "gcGroup");
            this.gcGroup.FieldName = "GROUP_DESC";
            this.gcGroup.Name = "gcGroup";
            // 
            // gcMan
            // 
            resources.ApplyResources(this.gcMan, "gcMan");
            this.gcMan.ColumnEdit = this.rpiChkManageGroup;
            this.gcMan.FieldName = "CAN_MANAGE";
            this.gcMan.Name = "gcMan";
            // 
            // rpiChkManageGroup
            // 
            resources.ApplyResources(this.rpiChkManageGroup, "rpiChkManageGroup");
            this.rpiChkManageGroup.Name = "rpiChkManageGroup";
            this.rpiChkManageGroup.ValueChecked = 1;
            this.rpiChkManageGroup.ValueUnchecked = 0;
            this.rpiChkManageGroup.CheckStateChanged += new System.EventHandler(this.rpiChkManageGroup_CheckStateChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnUserGroup);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnUserGroup
            // 
            resources.ApplyResources(this.btnUserGroup, "btnUserGroup");
            this.btnUserGroup.Name = "btnUserGroup";
            this.btnUserGroup.UseVisualStyleBackColor = true;
            this.btnUserGroup.Click += new System.EventHandler(this.btnUserGroup_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnExit);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel6);
            this.groupBox3.Controls.Add(this.panel7);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.grdProject);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // grdProject
            // 
            resources.ApplyResources(this.grdProject, "grdProject");
            this.grdProject.MainView = this.gridView3;
            this.grdProject.Name = "grdProject";
            this.grdProject.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiHLEOrginName});
            this.grdProject.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gcOriginName});
            this.gridView3.GridControl = this.grdProject;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "ORDER_ID";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "ORDER_NO";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "ORDER_DESCRIPTION";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gcOriginName
            // 
            resources.ApplyResources(this.gcOriginName, "gcOriginName");
            this.gcOriginName.ColumnEdit = this.rpiHLEOrginName;
            this.gcOriginName.FieldName = "IS_ORIGIN_RESTRICTED";
            this.gcOriginName.Name = "gcOriginName";
            this.gcOriginName.OptionsColumn.ReadOnly = true;
            // 
            // rpiHLEOrginName
            // 
            resources.ApplyResources(this.rpiHLEOrginName, "rpiHLEOrginName");
            this.rpiHLEOrginName.Name = "rpiHLEOrginName";
            this.rpiHLEOrginName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiHLEOrginName_ButtonClick);
            this.rpiHLEOrginName.Click += new System.EventHandler(this.rpiHLEOrginName_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.btnProjectUser);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // btnProjectUser
            // 
            resources.ApplyResources(this.btnProjectUser, "btnProjectUser");
            this.btnProjectUser.Name = "btnProjectUser";
            this.btnProjectUser.UseVisualStyleBackColor = true;
            this.btnProjectUser.Click += new System.EventHandler(this.btnProjectUser_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmPublishPF
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPublishPF";
            this.Load += new System.EventHandler(this.frmPublishPF_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkManage)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkManageGroup)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiHLEOrginName)).EndInit();
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }//CLASS
}
