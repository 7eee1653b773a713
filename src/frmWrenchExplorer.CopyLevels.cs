/*
 * Handles adding, copying and cutting genealogy levels selected in the explorer tree. Adding a
 * level first checks admin or manage rights. It then loads the selected node's key, code,
 * description and object type into form fields and opens the list-of-values dialog in add mode. On
 * OK it reloads the tree and reselects the resulting key. Copying runs four queries over the
 * selected keys and their descendants into the form's oDsCopy dataset. In cut mode it asks
 * CheckObjectExistsUnderALevelinCutGeno about each selected level, drops in-use subtrees from
 * oDsCopy and lets the user keep or abandon the cut. Both oDsCopy and isCut are form state, and
 * the paste menu item is enabled once the copy succeeds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.Utils;
using System.IO;
using System.Data.SqlClient;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Utilities;
using WMsg;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form , Shared.IExplorer
    {
        private void AddNewGenealogy()
        {
            int nReturn = -1;
            bool noSecur = false;
            int iRowCount = 0;
            try
            {
                DataRow dr = null;

                // View styles 1, 6 and 7 show the objects as a GridView, so the grid cast is only
                // attempted for those styles; any other style leaves dr null.
                if ((this.iViewStyle == 1 || this.iViewStyle == 7) || this.iViewStyle==6)
                {
                    GridView oView = (this.gcObjets.DefaultView) as GridView;
                    iRowCount = oView.SelectedRowsCount;
                    if (oView.SelectedRowsCount > 0)
                        dr = oView.GetDataRow(oView.GetSelectedRows()[0]);
                }

                oCsecurity = new WSecurity.CSecurity(ref oTools);
                WSecurity.Tools oWSsecur = new WSecurity.Tools(ref oTools);
                // A result of -1 or 0 is treated as "not an administrator", so only then is the
                // narrower manage permission consulted before anything else runs.
                nReturn = oWSsecur.GetAdminAccess(this.oTools.LoginName, ref sFillErr);
                if (nReturn == -1 || nReturn == 0)
                {
                    noSecur = CheckManageSecurity();
                    if (!noSecur)
                    {
                        // The thrown message goes to the catch below, which logs it and shows it
                        // to the user, so a denied user never reaches the dialog.
                        throw new Exception(MsgManager.GetMessage("M_9164"));
                    }
                }

                if (this.xtlExplorer.Selection.Count == 0 && this.xtlExplorer.Selection[0] == null)
                    return;

                Int32 iNewLevelNumber = (-1);
                Shared.Enumerators.Objects enumObject = (Shared.Enumerators.Objects)this.xtlExplorer.Selection[0]["OBJECT"];
                TreeListNode tNode = this.xtlExplorer.Selection[0];
                if (this.xtlExplorer.Selection.Count < 0)
                {
                    throw new Exception("Select atleast one level");
                }
                
                // These fields hold the selected node's values so the dialog and the later
                // reselection can use them; sGenoKey is passed by ref into the dialog's
                // constructor.
                this.sChildLevelcode = (this.xtlExplorer.Selection[0]["LEVEL_CODE"]).ToString();
                this.sGenoKey = Convert.ToInt32((this.xtlExplorer.Selection[0]["GENO_KEY"]).ToString());
                this.sLevelDes = (this.xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"]).ToString();
                this.iObjectType = Convert.ToInt32((this.xtlExplorer.Selection[0]["OBJECT"]).ToString());
                LevelManager.frmListofValuesDetails oListofValuesDetails = new LevelManager.frmListofValuesDetails(ref this.oTools, ref oChkEdit, ref oDsLevelDes, ref this.sGenoKey);
                // -1 is the level number handed to the dialog for a new level, together with Add
                // as the operation and the object type of the selected node.
                oListofValuesDetails.LevelNumber = iNewLevelNumber;
                oListofValuesDetails.Object = (Shared.Enumerators.Objects)this.iObjectType;
                oListofValuesDetails.oLOVOperation = Shared.Enumerators.Actions.Add;
                oListofValuesDetails.ShowDialog();

                if (oListofValuesDetails.DialogResult == DialogResult.OK)
                {
                    // The dialog reports a new key through riGENO_KEY; when it is not positive the
                    // previously selected node's key is kept, so the same node is reselected after
                    // the refresh.
                    if (oListofValuesDetails.riGENO_KEY > 0)
                        this.sGenoKey = oListofValuesDetails.riGENO_KEY;

                    // The tree is rebuilt before the search, so the node must be looked up again
                    // by key rather than reused from the old selection.
                    DisplayGenealogyDetails();

                    TreeListNode nSelect = null;
                    nSelect = xtlExplorer.FindNodeByFieldValue("GENO_KEY", this.sGenoKey);
                    if (nSelect != null)
                    {
                         
                        // Clearing the selection first leaves only the found node selected after
                        // it is made visible and focused.
                        this.xtlExplorer.Selection.Clear();
                        this.xtlExplorer.MakeNodeVisible(nSelect);
                        this.xtlExplorer.FocusedNode = nSelect;
                        nSelect.Selected = true;
                    }
                }

            }
            catch (Exception ex)
            {
                try 
                {
                    // Logging is wrapped in its own try so a failure to write the log cannot hide
                    // the original error from the user.
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "LevelManager");
                }
                catch { }                 
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void CopyGenealogy()
        {
            int nSecCheck = 0;
            
            string sMsg, sMsg1;
            int nReturn;
            try
            {
                sMsg = string.Empty;
                
                string[] saValues = new string[4];
                WSecurity.Tools oWSsecur = new WSecurity.Tools(ref oTools);
                int nObjectType = 0;
                bool noSecur = false;
                // oDsCopy is cleared up front so tables from an earlier copy or cut are never
                // mixed with this one.
                oDsCopy.Clear();
                bool flag = false;
                string sWarning = string.Empty;
                string[] sa = new string[1];
                int nReturn1 = -1;
                DataSet odsRemove = new DataSet();

                // Same admin-then-manage rights check as when adding a level; a refused user gets
                // an exception and nothing is queried.
                nSecCheck = oWSsecur.GetAdminAccess(this.oTools.LoginName, ref sMsg);

                if (nSecCheck == -1 || nSecCheck == 0)
                {
                    noSecur = CheckManageSecurity();
                    if (!noSecur)
                    {
                        throw new Exception("You are not permitted to remove list of values, Please contact your administrator");
                    }
                }

                if (this.xtlExplorer.Selection.Count < 0)
                {
                    throw new Exception("Select atleast one level");
                }

                    TreeListMultiSelection oMultiSelection = this.xtlExplorer.Selection;
                    nObjectType = Convert.ToInt32((oMultiSelection[0]["OBJECT"]).ToString());
                    
                    #region Query Formation for Paste Genalogies
                    int nSelCount = oMultiSelection.Count;
                    string sGeno = string.Empty;
                    // Builds a comma-separated key list for the SQL IN clauses; for keys 10 and 12
                    // it becomes "10,12". Each value goes through Convert.ToInt32, so a
                    // non-integer key throws before any query is sent.
                    for (int i = 0; i < nSelCount; i++)
                    {
                        if (i == 0)
                        {
                            sGeno = Convert.ToInt32((oMultiSelection[i]["GENO_KEY"]).ToString()).ToString();
                        }
                        else
                        {
                            sGeno += "," +  Convert.ToInt32((oMultiSelection[i]["GENO_KEY"]).ToString());
                        }
                    }

                    // The four queries return, in order: the count of direct children of the
                    // selected keys; the selected rows plus every descendant found by a recursive
                    // CTE on PARENT_GENO_KEY; the selected rows at the lowest level number; and
                    // the level span of the whole subtree. For example, levels 2 through 4 give 4
                    // - 2 + 1 = 3.
                    saValues[0] = "*,SELECT COUNT(1) AS COUNT FROM GENEALOGY WHERE PARENT_GENO_KEY  IN (" + sGeno + " )";
                    saValues[1] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key in (" + sGeno + " ) UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL ) select GENO_KEY,PARENT_GENO_KEY,OBJECT,LEVEL_NUMBER,LEVEL_CODE,LEVEL_DESCRIPTION,GEN_STR_DISP_STYLE_CODE,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE_DESCR,GEN_STR_DISP_STYLE_DESCR_CODE,LVL_STR_CODE_DESC, LVL_STR_DESC_CODE from GENEALOGY where GENO_KEY in (" + sGeno + " ) or GENO_KEY in (select geno_key from MyCTE)";
                    saValues[2] = "*,SELECT GENO_KEY,LEVEL_CODE,LEVEL_NUMBER FROM GENEALOGY WHERE GENO_KEY IN(" + sGeno + ")  AND LEVEL_NUMBER =(SELECT MIN(LEVEL_NUMBER) FROM  GENEALOGY WHERE GENO_KEY IN(" + sGeno + ") )  ORDER BY LEVEL_NUMBER";
                    saValues[3] = "*,WITH TREE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE PARENT_GENO_KEY IN(" + sGeno + ") UNION ALL " +
                        " SELECT GENEALOGY.GENO_KEY FROM GENEALOGY " +
                        " INNER JOIN TREE ON GENEALOGY.PARENT_GENO_KEY = TREE.GENO_KEY " +
                        " WHERE GENEALOGY.PARENT_GENO_KEY IS NOT NULL ) " +
                        "  SELECT MAX(LEVEL_NUMBER)-MIN(LEVEL_NUMBER)+1 LEVEL FROM GENEALOGY WHERE GENO_KEY IN(" + sGeno + " ) OR   GENO_KEY IN (SELECT GENO_KEY FROM TREE)";


                    #endregion
                    // A negative return means the fetch failed, and sMsg carries the text that is
                    // rethrown. The rest of the method reads Tables[1] as the
                    // selected-plus-descendant rows from the second query.
                    nReturn = oTools.GetData(oTools.Native, saValues, ref oDsCopy, ref sMsg);
                    if (nReturn < 0)
                    {
                        throw new Exception(sMsg);
                    }

                    // A plain copy skips this block and goes straight to enabling paste. A cut
                    // must first remove levels whose subtree is referenced by data.
                    if (this.isCut == true)
                    {
                        // dsd collects the code and description of every level that cannot be cut;
                        // it is later shown to the user in the details dialog.
                        DataSet dsd = new DataSet();
                        dsd.Tables.Add("Help");
                        dsd.Tables[0].Columns.Add("Genealogy Level Code", typeof(string));
                        dsd.Tables[0].Columns.Add("Genealogy Level Description", typeof(string));
                        string[] strTypes = sGeno.Split(',');
                        string sGenoKeys = string.Empty;
                        foreach (string sindex in strTypes)
                        {
                            if (this.oDsCopy != null && this.oDsCopy.Tables.Count > 1 && this.oDsCopy.Tables[1].Rows.Count > 0)
                            {
                                // A selected key missing from the subtree rows was already removed
                                // as part of an earlier in-use subtree, so it is skipped.
                                DataRow[] objectType = this.oDsCopy.Tables[1].Select("GENO_KEY = " + Convert.ToInt32(sindex.ToString()));
                                if (objectType.Length == 0)
                                    continue;
                                sWarning = objectType[0]["LEVEL_CODE"].ToString();

                                // Keys whose level code is already listed in dsd are not checked
                                // again, which avoids repeating the database check for a level
                                // already reported.
                                if (!dsd.Tables[0].AsEnumerable().Any((System.Data.DataRow row) => sWarning.ToString() == (row.Field<string>("Genealogy Level Code"))))
                                {
                                    
                                        int nChkObj = CheckObjectExistsUnderALevelinCutGeno(Convert.ToInt32(sindex.ToString()), nObjectType, ref sMsg);
                                        // Only a result of 1 (in use) removes anything; 0 and the
                                        // error result -1 both leave the subtree in the copy set.
                                        if (nChkObj == 1)
                                        {
					   // This fetches the level itself and all of its descendants, because an
					   // in-use level cannot be cut and neither can anything below it.
					   sa[0] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key = " + Convert.ToInt32(sindex.ToString()) + " UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL )  select GENO_KEY AS GENO_KEY_REMOVE from GENEALOGY where GENO_KEY = " + Convert.ToInt32(sindex.ToString()) + " or GENO_KEY in (select geno_key from MyCTE)";
                                            nReturn1 = oTools.GetData(oTools.Native, sa, ref odsRemove, ref sMsg);
                                            if(nReturn1 != -1)
                                            {
                                                if (odsRemove != null && odsRemove.Tables.Count > 0 && odsRemove.Tables[0].Rows.Count > 0)
                                                {
                                                    // Joins the subtree keys into one list; the first
                                                    // row overwrites sGenoKeys, so the list holds only
                                                    // this level's subtree and not keys from earlier
                                                    // iterations.
                                                    for (int iCount = 0; iCount < odsRemove.Tables[0].Rows.Count; iCount++)
                                                    {
                                                        if(iCount == 0)
                                                            sGenoKeys = odsRemove.Tables[0].Rows[iCount]["GENO_KEY_REMOVE"].ToString();
                                                        else
                                                            sGenoKeys = sGenoKeys + "," + odsRemove.Tables[0].Rows[iCount]["GENO_KEY_REMOVE"].ToString();
                                                    }
                                                    if (this.oDsCopy.Tables[1].AsEnumerable().Any((System.Data.DataRow row) => Convert.ToInt32(sindex.ToString()) == (row.Field<Int32>("GENO_KEY"))))
                                                    {
                                                        foreach (DataRow drRemoveCount in this.oDsCopy.Tables[1].Select("GENO_KEY in (" + sGenoKeys + ")"))
                                                        {
                                                            // Each removed row is listed in dsd before it is
                                                            // deleted, so the dialog can show exactly what stays
                                                            // behind.
                                                            dsd.Tables[0].Rows.Add(new object[]
                                                {
                                                    drRemoveCount["LEVEL_CODE"].ToString(),
                                                    drRemoveCount["LEVEL_DESCRIPTION"].ToString()
                                                });
                                                        }
                                                        dsd.AcceptChanges();
                                                        foreach (DataRow dwer0 in this.oDsCopy.Tables[1].Select("GENO_KEY in (" + sGenoKeys +")"))
                                                        {
                                                            // Deleting from Tables[1] and then calling
                                                            // AcceptChanges drops these rows from oDsCopy for
                                                            // good, so they are left out of the copy set. flag
                                                            // records that at least one level was withheld.
                                                            dwer0.Delete();
                                                            flag = true;
                                                        }
                                                        this.oDsCopy.AcceptChanges();
                                                    }
                                                }
                                            }
                                 }
                               }
                            }
                        }

                        if (flag)
                        {
                            // If nothing remains to paste, the cut fails outright. The singular
                            // message applies only when one level was selected and exactly one row
                            // was listed; more than one listed row gives the plural message.
                            if (strTypes.Length == 1 && dsd.Tables[0].Rows.Count == 1 && this.oDsCopy.Tables[1].Rows.Count == 0)
                            {
                                throw new Exception("Failed to cut genealogy. The selected genealogy is in use.");
                            }
                            if ((strTypes.Length == 1 || strTypes.Length > 1) && (dsd.Tables[0].Rows.Count > 1) && this.oDsCopy.Tables[1].Rows.Count == 0)
                            {
                                throw new Exception("Failed to cut genealogies. The selected genealogies are in use.");
                            }
                            // When some levels can still be cut, the user sees the withheld ones
                            // and decides whether to go on with only the rest.
                            frmMessageDetails oMsgbox = new frmMessageDetails(MessageBoxIcon.Question, ref this.oTools);
                            oMsgbox.sShowMessage = "You cannot cut some levels, level value is in use.";
                            oMsgbox.sDetailedMsg = "Following level value is in use. ";
                            oMsgbox.UIFrom = "Genealogy Cut";
                            oMsgbox.oDsDetails = dsd;
                            oMsgbox.ShowDialog();
                            // Declining, or having nothing left, cancels the cut and disables
                            // paste so the stripped oDsCopy is not used.
                            if (oMsgbox.DialogResult != "OK")
                            {
                                this.isCut = false;
                                this.tsmPasteGenealogy.Enabled = false;
                                return;
                            }
                            if (this.oDsCopy.Tables[1].Rows.Count == 0 || this.oDsCopy.Tables[1] == null)
                            {
                                this.isCut = false;
                                this.tsmPasteGenealogy.Enabled = false;
                                return;
                            }
                            this.tsmPasteGenealogy.Enabled = true;
                        }
                        // flag is reset so the next call starts without a leftover "levels
                        // withheld" state.
                        flag = false;
                    }
                    // Reached for a plain copy and for an accepted cut, so paste is enabled
                    // whenever the method finishes without returning early or throwing.
                    this.tsmPasteGenealogy.Enabled = true;
                
            }
            catch (Exception ex)
            {
                // Any failure cancels cut mode, so a later paste is not handled as a move.
                this.isCut = false;
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "LevelManager");
                }
                catch { }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Counts the data rows linked to a level or any of its descendants, with the table chosen
        /// by object type: documents for 0, work packages for 1, parts for 2 and orders for 5.
        /// Returns 1 when the count is above zero, 0 when it is zero, when no row comes back or
        /// when GetData returns -1, and -1 when an exception is caught, with rsErr holding its
        /// message.
        /// </summary>
        private int CheckObjectExistsUnderALevelinCutGeno(int iGenoKey, int iObject, ref string rsErr)
        {
            string[] saValue = new string[2];
            DataSet oDS = new DataSet();
            DataSet oDS1 = new DataSet();
            int nReturn = -1;
            int nStatus = 0;
            try
            {
                if (iObject == 0) // File
                {
                    string sWhere = string.Empty;
                    // The recursive CTE walks PARENT_GENO_KEY down from iGenoKey, and the outer
                    // count includes the level itself through the GENO_KEY = iGenoKey test.
                    saValue[0] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key = " + iGenoKey + " UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL )  select count(1) AS ROWCNT from DOC_INFO where GENO_KEY = " + iGenoKey + "or GENO_KEY in (select geno_key from MyCTE)";
                }
                else if (iObject == 1) // Workpackages
                {
                    saValue[0] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key = " + iGenoKey + " UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL )  select count(1) AS ROWCNT from WBS_DETAILS where GENO_KEY = " + iGenoKey + "or GENO_KEY in (select geno_key from MyCTE)";
                }
                else if (iObject == 2) // Parts
                {
                    saValue[0] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key = " + iGenoKey + " UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL )  select count(1) AS ROWCNT from PART_MASTER where GENO_KEY = " + iGenoKey + "or GENO_KEY in (select geno_key from MyCTE)";
                }
                else if (iObject == 5) // Manufacture
                {

                    saValue[0] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key = " + iGenoKey + " UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL )  select count(1) AS ROWCNT from ORDER_MASTER where GENO_KEY = " + iGenoKey + "or GENO_KEY in (select geno_key from MyCTE)";
                }

                nReturn = oTools.GetData(oTools.Native, saValue, ref oDS, ref rsErr);
                // On a -1 return from GetData, nStatus keeps its initial 0, so the caller sees
                // "not in use" rather than an error.
                if (nReturn != -1)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row's ROWCNT matters, and the query yields a single count
                        // row; any positive count marks the level as in use.
                        if (Convert.ToInt32(oDS.Tables[0].Rows[0]["ROWCNT"].ToString()) > 0)
                        {
                            nStatus = 1; // Value In Use
                        }
                        else
                        {
                            nStatus = 0;
                        }
                    }
                    else
                    {
                        nStatus = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WrenchENT");
                }
                catch { }
                // The message goes back through rsErr and -1 signals the error, so callers can
                // tell a failure apart from the 0 of "not in use".
                rsErr = ex.Message;
                nStatus = -1;
            }
            return nStatus;
        }

        /// <summary>
        /// Builds an empty table with typed columns for a level's key, its parent key, its code and
        /// the key it receives when pasted; callers fill the rows themselves.
        /// </summary>
        private DataTable GetTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Geno_Key_Result", typeof(int));
            table.Columns.Add("Parent_Geno_Key_Result", typeof(int));
            table.Columns.Add("Level_Code_Result", typeof(string));
            table.Columns.Add("Paste_Geno_Key_Result", typeof(int));
            return table;
        }
    }
}
