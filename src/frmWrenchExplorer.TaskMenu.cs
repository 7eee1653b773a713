/*
 * Removes genealogy levels from the explorer tree and runs the task actions on the object grid's
 * context menu. RemoveGenealogy first checks admin or ManageLevel access, then reads the selected
 * node's OBJECT and GENO_KEY. It uses CheckObjExistsInThisGenealogy to block the delete while any
 * affected level still has records, asks for confirmation, deletes with SQL, and then reloads the
 * tree and puts focus back on the parent level. The task handlers share one shape: they create the
 * shared oWbsTools if needed, require a grid selection, fill a DataSet through GetTaskId, take
 * ORDER_ID from its first row, pass the work to a WBSTools method and call RefreshRightClick.
 * Errors end up in a message box and in oTools.ErrorLog, and any failure of the logging itself is
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using System.Xml.Serialization;
using SpreadsheetGear;
using WorkBreakdown;
using LevelManager;
using Microsoft.Win32;
using DevExpress.XtraBars;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWaitForm;
using DevExpress.XtraTreeList.Nodes;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        /// <summary>
        /// Two paths lead to the delete. A level that has children in the cached oDsLOVs is deleted
        /// together with its same-OBJECT subtree by a recursive statement. A level with no children
        /// goes through DELETE_LEVEL_LOV. Both paths then clear and reload the cached levels, mark
        /// the level cache dirty, refresh the explorer and focus the parent node.
        /// </summary>
        private void RemoveGenealogy()
        {
            int iGenoKey = 0;
            int objRes;
            string ErrorOnFailure = string.Empty;
            // ExecuteSQL takes an array of statements, so the single DELETE_LEVEL_LOV call is
            // placed in a one-element array.
            string[] strSQL = new string[1];
            string[] pstrNoError = new string[1];
            string[] pstrQuery = new string[3];
            DataSet rdsQuery = new DataSet();
            int iParentGenoKey = 0;
            object iObjectNR;
            string strLevel = "";
            // This is built on the shared oTools. Its only use here is to mark the level cache
            // dirty after a delete.
            LevelTools oLevelTools = new LevelTools(ref oTools);
            bool CheckManage = false;

            try
            {
                // A selected row whose LEVEL_DESCRIPTION is "-1" ends the method without doing
                // anything. Because this return is inside the try, the finally block still sets
                // iRemoveClicked to 1.
                if (xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString() == "-1")
                    return;

                //Added to check is user a administrator or not
                WSecurity.Tools oTool = new WSecurity.Tools(ref oTools);
                // GetAdminAccess returns an integer code. Only -1 and 0 send the user through the
                // ManageLevel check below; any other value counts as administrator and skips that
                // check.
                objRes = oTool.GetAdminAccess(oTools.LoginName, ref ErrorOnFailure);

                if (objRes == -1 || objRes == 0)
                {
                    // A user who is not an administrator must have ManageLevel access for the
                    // selected object type, as decided by CheckManageSecurity.
                    CheckManage = CheckManageSecurity();

                    if (!CheckManage)
                    {
                        // The outer catch logs this exception under "RemoveLov" and shows its text
                        // to the user, so nothing is deleted.
                        throw new Exception("You are not permitted to remove list of values, Please contact your administrator");
                        
                    }
                }
                // If nothing is selected, the method returns here and the finally block still
                // runs.
                if (xtlExplorer.Selection.Count == 0) return;
                // These values all come from the first selected node. If several nodes are
                // selected, the others are ignored.
                string strSelectedLevel = xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString();
                int objectid = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                // iObjectNR holds the object number as a Shared.Enumerators.Objects value. The
                // confirmation prompt uses its name, and it is passed to every usage check.
                iObjectNR = (Shared.Enumerators.Objects)objectid;
                iGenoKey = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());

                // When PARENT_GENO_KEY is DBNull, ToString gives an empty string and TryParse
                // fails, so iParentGenoKey stays 0. In that case the parent-node lookup at the end
                // finds nothing to focus.
                int.TryParse(xtlExplorer.Selection[0]["PARENT_GENO_KEY"].ToString(), out iParentGenoKey);

                // Both delete branches also set this to true, so the reload below runs whenever
                // control gets past the branch.
                bool booIsRootDeleted = true;
                TreeListNode Parentnode;
                // The genealogy string is only used to set oTools.sLevelName at the end. A lookup
                // failure here is ignored: strLevel stays empty and sLevelName keeps its old
                // value.
                try
                {
                    if (iGenoKey != 0)
                    {
                        string[] strSQL1 = new string[1];
                        DataSet GenealogyStringDS = new DataSet();
                        // The level's GENEALOGY_STRING must be read before the delete, because the
                        // row no longer exists afterwards.
                        strSQL1[0] = "*,SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY = " + iGenoKey;
                        objRes = oTools.GetData(oTools.Native, strSQL1, ref GenealogyStringDS, ref ErrorOnFailure);
                        // The value is taken only when GetData returns 1 and at least one row
                        // comes back; otherwise strLevel stays empty.
                        if (objRes == 1 && GenealogyStringDS.Tables.Count > 0 && GenealogyStringDS.Tables[0].Rows.Count > 0)
                        {
                            strLevel = GenealogyStringDS.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                        }
                    }
                }
                catch
                {
                }
                // The cached oDsLOVs decides the path. If any cached row names the selected
                // GENO_KEY as its PARENT_GENO_KEY, the level has children and the subtree path is
                // used. Otherwise the single-level branch further down runs.
                if (oDsLOVs.Tables[0].Select("PARENT_GENO_KEY =" + Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString())).Length > 0)
                {
                    string[] strSql = new string[1];
                    DataSet rDsHirachy = new DataSet();
              
                    // The recursive query starts from the direct children with the same OBJECT. It
                    // then adds their descendants, following PARENT_GENO_KEY and keeping OBJECT
                    // the same, and finally appends the selected level itself. Example: if level
                    // 10 has children 11 and 12, and 11 has child 13, the rows returned are 11,
                    // 12, 13 and then 10, so every level is checked before any delete happens.
                    strSql[0] = "*,WITH TREETEST AS " +
                        " ( " +
                        " SELECT LEVEL_DESCRIPTION,GENO_KEY,PARENT_GENO_KEY,LEVEL_CODE FROM GENEALOGY WHERE PARENT_GENO_KEY =" + iGenoKey + 
                        " AND OBJECT = " + objectid + " UNION ALL " +
                        " SELECT G.LEVEL_DESCRIPTION,G.GENO_KEY,G.PARENT_GENO_KEY,G.LEVEL_CODE FROM GENEALOGY G " +
                        " INNER JOIN TREETEST D ON G.PARENT_GENO_KEY = D.GENO_KEY " +
                        " AND G.OBJECT = " + objectid + " ) " + 
                        " SELECT * FROM TREETEST " +
                        " UNION ALL  " + 
                        " SELECT LEVEL_DESCRIPTION,GENO_KEY,PARENT_GENO_KEY,LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY =" + iGenoKey + " AND OBJECT = " + objectid;

                    // If GetData fails or returns no rows, the level is neither checked nor
                    // deleted and no prompt appears. Control then goes on to the reload and
                    // refresh steps.
                    objRes = oTools.GetData(oTools.Native, strSql, ref rDsHirachy, ref ErrorOnFailure);
                    if (objRes == 1 && rDsHirachy != null && rDsHirachy.Tables.Count > 0 && rDsHirachy.Tables[0].Rows.Count > 0)
                    {
                        // Every level in the subtree is checked before anything is removed. The
                        // first level that still holds records throws that check's message, and
                        // the whole subtree stays in place.
                        foreach (DataRow dr in rDsHirachy.Tables[0].Rows)
                        {
                            // The selected level is checked with the condition "selected" and each
                            // descendant with "sub". Any result other than 1 blocks the delete.
                            if (Convert.ToInt32(dr["GENO_KEY"].ToString()) == iGenoKey)
                            {                               
                                if (!(CheckObjExistsInThisGenealogy(objectid, Convert.ToInt32(dr["GENO_KEY"].ToString()), iObjectNR, "selected", ref ErrorOnFailure) == 1))
                                    throw new Exception(ErrorOnFailure);
                            }
                            else
                            {
                                if (!(CheckObjExistsInThisGenealogy(objectid, Convert.ToInt32(dr["GENO_KEY"].ToString()), iObjectNR, "sub", ref ErrorOnFailure) == 1))
                                    throw new Exception(ErrorOnFailure);
                            }
                        }
                        
                        // The prompt begins with the object name taken from iObjectNR, followed by
                        // message M_218. Answering No returns before any delete.
                        if (MessageBox.Show(iObjectNR + " genealogy, " + WMsg.MsgManager.GetMessage("M_218"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            return;
                        }

                        // The delete starts from the selected GENO_KEY and follows PARENT_GENO_KEY
                        // links down. It removes the selected level together with every level
                        // under it that has the same OBJECT in one statement.
                        strSql[0] = "with cte as ("+ 
                            " SELECT GENO_KEY from GENEALOGY where GENO_KEY =" + iGenoKey+ 
                            " UNION ALL "+
                            " SELECT  g.GENO_KEY from GENEALOGY g inner join cte on "+
                            " g.PARENT_GENO_KEY = cte.GENO_KEY AND g.OBJECT = " + objectid + 
                            " ) "+
                            " delete GENEALOGY where GENO_KEY in(select cte.geno_key from cte) "; 

                        // The subtree delete runs as one statement, so either the whole subtree is
                        // removed or ExecuteSQL reports a failure. Any return value other than 1
                        // throws the error text.
                        if (!(oTools.ExecuteSQL(oTools.Native, strSql, ref pstrNoError, ref ErrorOnFailure) == 1))
                            throw new Exception(ErrorOnFailure);
                        booIsRootDeleted = true;       
                    }
                }
                else
                {
                    //Child not found in Genealogy
                    if (!(CheckObjExistsInThisGenealogy(objectid, iGenoKey, iObjectNR, "selected", ref ErrorOnFailure) == 1))
                        throw new Exception(ErrorOnFailure);
                    // This is the same confirmation as on the subtree path, shown only after the
                    // single-level usage check has passed.
                    if (MessageBox.Show(iObjectNR + " genealogy, " + WMsg.MsgManager.GetMessage("M_218"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return;
                    }

                    // The cached row, when it has a non-empty PARENT_GENO_KEY, replaces the parent
                    // key read from the selection. The node focused after the refresh is then the
                    // parent that the cache knows about.
                    DataRow[] drfilterData = oDsLOVs.Tables[0].Select("GENO_KEY = " + iGenoKey);
                    if(drfilterData != null && drfilterData.Length > 0 && drfilterData[0]["PARENT_GENO_KEY"] != null && drfilterData[0]["PARENT_GENO_KEY"] != DBNull.Value && drfilterData[0]["PARENT_GENO_KEY"].ToString() != String.Empty)
                    {
                        iParentGenoKey = Convert.ToInt32(drfilterData[0]["PARENT_GENO_KEY"].ToString());
                    }

                    // The stored procedure gets the object number and the level key separated by a
                    // comma. For example, object 1 and key 42 give "DELETE_LEVEL_LOV 1,42".
                    strSQL[0] = "DELETE_LEVEL_LOV " + objectid + "," + iGenoKey.ToString();
                    if (!(oTools.ExecuteSQL(oTools.Native, strSQL, ref pstrNoError, ref ErrorOnFailure) == 1))
                        throw new Exception(ErrorOnFailure);

                    booIsRootDeleted = true;
                }

                if (booIsRootDeleted)
                {
                    // The cached levels are cleared before DisplayGenealogyDetails, so the deleted
                    // rows do not stay in oDsLOVs.
                    oDsLOVs.Clear();
                    DisplayGenealogyDetails();
                }
                // iRemoveClicked is set here on success, and the finally block sets it again on
                // every exit path.
                iRemoveClicked = 1;
                // The level cache is marked dirty after the delete, so later lookups through
                // LevelTools do not see cached removed levels.
                oLevelTools.MakeCacheDirty();               
                // The genealogy string of the removed level, read before the delete, is stored in
                // oTools.sLevelName before the explorer refresh.
                if (strLevel != string.Empty)
                    oTools.sLevelName = strLevel.ToString();
                // Refreshing the explorer rebuilds the tree, so the parent node must be looked up
                // again afterwards instead of being kept from before.
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.RefreshExplorer);
                Cursor.Current = Cursors.Default;
                // The parent is found by GENO_KEY in the refreshed tree. If the key is 0 or no
                // node matches, the focus is left as the refresh set it.
                Parentnode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iParentGenoKey);
                if (Parentnode != null)
                    xtlExplorer.FocusedNode = Parentnode;
            }
            catch (Exception Ex)
            {
                // The error is logged under the name "RemoveLov". A failure in logging is
                // swallowed, so the message box below is still shown.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "RemoveLov", this.Name, "LevelManager");
                }
                catch { }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // This runs on success, on error and on every early return, so iRemoveClicked
                // always ends at 1 after the method is entered.
                strSQL = null;
                pstrNoError = null;
                pstrQuery = null;
                rdsQuery = null;
                iObjectNR = null;
                oLevelTools = null;
                iRemoveClicked = 1;
            }
        }

        /// <summary>
        /// Returns 1 when records for the object type exist under the given level, 0 when none are
        /// found or no rows come back, and -1 on an exception, with rsErr set to its message.
        /// Object types 0 and 1 count two tables and find a match if either count is above zero;
        /// types 2 and 5 count one table. Example: for type 1, a WBS_DETAILS count of 0 and a
        /// WBS_DETAILS_MST count of 3 give 1.
        /// </summary>
        int CheckObjectExistsUnderALevel(int iGenoKey, int iObject, ref string rsErr)
        {
            string[] strArry = new string[2];
            DataSet rDs = new DataSet();
            int iRetVal = -1;
            // The status starts at 0, so a failed GetData or a type that sets no query returns 0
            // and not -1.
            int CheckObject_Status = 0; // 0 = Doesn't Exists, 1 = Exists, -1 = Error
            try
            {
                // Only object types 0, 1, 2 and 5 build queries; for any other type the array is
                // left empty.
                if (iObject == 0)
                {
                    // Documents
                    strArry[0] = "*,SELECT COUNT(1) AS ROWCNT FROM DOC_INFO WHERE GENO_KEY=" + iGenoKey;
                    strArry[1] = "*,SELECT  COUNT(1) AS ROWCNT FROM WBS_DETAILS_MST WHERE DOC_GENO_KEY =" + iGenoKey;
                }
                else if (iObject == 1)
                {
                    // Jobs & Tasks
                    strArry[0] = "*,SELECT COUNT(1) AS ROWCNT FROM WBS_DETAILS WHERE GENO_KEY=" + iGenoKey;
                    strArry[1] = "*,SELECT  COUNT(1) AS ROWCNT FROM WBS_DETAILS_MST WHERE GENO_KEY =" + iGenoKey;
                }
                else if (iObject == 2)
                {
                    // Part Master
                    strArry[0] = "*,SELECT COUNT(1) AS ROWCNT FROM PART_MASTER WHERE GENO_KEY=" + iGenoKey;
                }
                else if (iObject == 5)
                {
                    // Factory Order
                    strArry[0] = "*,SELECT COUNT(1) AS ROWCNT FROM ORDER_MASTER WHERE GENO_KEY=" + iGenoKey;
                }

                // The queries are sent together in one GetData call. Each statement fills its own
                // table, in array order, in rDs.
                iRetVal = oTools.GetData(oTools.Native, strArry, ref rDs, ref rsErr);
                // Only the Failure return code skips the row checks; any other code goes on to
                // read the tables.
                if (iRetVal != Shared.Enumerators.ReturnCode.Failure)
                {
                    if (rDs != null && rDs.Tables.Count > 0 && rDs.Tables[0].Rows.Count > 0)
                    {
                        // Types 0 and 1 need both result tables. If the second table is missing or
                        // empty, the status stays 0.
                        if (iObject != 2 && iObject != 5)
                        {
                            // For Docs, Jobs & Tasks
                            if (rDs.Tables.Count > 1 && rDs.Tables[0].Rows.Count > 0 && rDs.Tables[1].Rows.Count > 0)
                            {
                                // Either count above zero is enough. Example: counts of 0 and 2
                                // give status 1.
                                if (Convert.ToInt32(rDs.Tables[0].Rows[0]["ROWCNT"].ToString()) > 0 || Convert.ToInt32(rDs.Tables[1].Rows[0]["ROWCNT"].ToString()) > 0)
                                {
                                    CheckObject_Status = 1; //// Record Exist
                                }
                                else
                                {
                                    CheckObject_Status = 0; //// Record Not Exist
                                }
                            }
                        }
                        else
                        {
                            // Part Master & Factory Order Objects
                            if (Convert.ToInt32(rDs.Tables[0].Rows[0]["ROWCNT"].ToString()) > 0)
                            {
                                CheckObject_Status = 1;
                            }
                            else
                            {
                                CheckObject_Status = 0;
                            }
                        }
                    }
                    else
                    {
                        CheckObject_Status = 0;   // Record Not Exist
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    // The error is logged with an empty method name. A logging failure is
                    // swallowed so the -1 status is still returned.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "LevelManager");
                }
                catch { }
                rsErr = Ex.Message;
                CheckObject_Status = -1;  // -1 = Error
            }
            return CheckObject_Status;
        }

        /// <summary>
        /// Returns 1 when the level has no dependent records and -1 otherwise, with ErrorOnFailure
        /// set to the reason. A record that is found is reported by throwing a message such as
        /// M_9235, which the method's own catch turns into -1. RemoveGenealogy treats any result
        /// other than 1 as a block and rethrows ErrorOnFailure.
        /// </summary>
        int CheckObjExistsInThisGenealogy(int iObjectType, int GenoKey, object iObjString, string sCondition, ref string ErrorOnFailure)
        {
            string[] pstrSQL = null;
            DataSet rdsResult = null;
            // The result starts as Failure and only becomes 1 when the whole try block finishes
            // without throwing.
            int iresult = Shared.Enumerators.ReturnCode.Failure;
            try
            {
                if (GenoKey.ToString().Trim().Length > 0)
                {
                    // The array always has three slots, but type 1 fills only two of them and type
                    // 5 fills one.
                    pstrSQL = new string[3];
                    rdsResult = new DataSet();
                    if (iObjectType == 0)
                    {
                        // For documents, the checks cover records filed on the level itself and
                        // WBS rows that reference the level through DOC_GENO_KEY.
                        pstrSQL[0] = "*,SELECT  COUNT(1) AS COUNT FROM DOC_INFO WHERE GENO_KEY IN (" + GenoKey + ")";
                        pstrSQL[1] = "*,SELECT  COUNT(1) AS COUNT FROM WBS_DETAILS WHERE DOC_GENO_KEY IN (" + GenoKey + ")";
                        pstrSQL[2] = "*,SELECT  COUNT(1) AS COUNT FROM WBS_DETAILS_MST WHERE DOC_GENO_KEY IN (" + GenoKey + ")";
                    }
                    else if (iObjectType == 1)
                    {
                        pstrSQL[0] = "*,SELECT COUNT(1)  AS COUNT FROM WBS_DETAILS WHERE GENO_KEY IN (" + GenoKey + ")";
                        pstrSQL[1] = "*,SELECT  COUNT(1) AS COUNT FROM WBS_DETAILS_MST WHERE GENO_KEY IN (" + GenoKey + ")";
                    }
                    else if (iObjectType == 2)
                    {
                        // For parts, the checks cover parts on the level and WBS rows that
                        // reference the level through PART_GENO_KEY.
                        pstrSQL[0] = "*,SELECT COUNT(1) AS COUNT FROM PART_MASTER WHERE GENO_KEY IN (" + GenoKey + ")";
                        pstrSQL[1] = "*,SELECT  COUNT(1) AS COUNT FROM WBS_DETAILS WHERE PART_GENO_KEY IN (" + GenoKey + ")";
                        pstrSQL[2] = "*,SELECT  COUNT(1) AS COUNT FROM WBS_DETAILS_MST WHERE PART_GENO_KEY IN (" + GenoKey + ")";
                    }
                    else if (iObjectType == 5)
                    {
                        pstrSQL[0] = "*,SELECT COUNT(1) AS COUNT FROM ORDER_MASTER WHERE GENO_KEY IN (" + GenoKey + ")";
                    }

                    iresult = oTools.GetData(oTools.Native, pstrSQL, ref rdsResult, ref ErrorOnFailure);
                    // A negative GetData result turns into an exception carrying the data layer's
                    // error text, which then becomes -1.
                    if (iresult < 0)
                    {
                        throw new Exception(ErrorOnFailure);
                    }
                    // If no table or row comes back, no count is checked and the method returns 1.
                    if (rdsResult != null && rdsResult.Tables.Count > 0 && rdsResult.Tables[0].Rows.Count > 0)
                    {
                        // For types 0 and 2 the three counts are tested in order, and the first
                        // one that is not zero decides the message: M_9235 for the first table,
                        // M_9236 for the second and M_9237 for the third. Example: a part level
                        // with 0 parts but 2 WBS_DETAILS rows fails with M_9236.
                        if (iObjectType == 0 || iObjectType == 2)
                        {
                            if (Convert.ToInt32(rdsResult.Tables[0].Rows[0]["COUNT"].ToString()) > 0)
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_9235"));
                            }
                            if (Convert.ToInt32(rdsResult.Tables[1].Rows[0]["COUNT"].ToString()) > 0)
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_9236"));
                            }
                            if (Convert.ToInt32(rdsResult.Tables[2].Rows[0]["COUNT"].ToString()) > 0)
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_9237"));
                            }
                        }
                        else if (iObjectType == 1)
                        {
                            // For type 1, a non-zero count in either table gives the same message,
                            // M_9235.
                            if (Convert.ToInt32(rdsResult.Tables[0].Rows[0]["COUNT"].ToString()) > 0 || Convert.ToInt32(rdsResult.Tables[1].Rows[0]["COUNT"].ToString()) > 0)
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_9235"));
                            }
                        }
                        else if (iObjectType == 5)
                        {
                            if (Convert.ToInt32(rdsResult.Tables[0].Rows[0]["COUNT"].ToString()) > 0)
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_9235"));
                            }
                        }
                    }
                }
                // This is reached only when no count matched and no error was thrown.
                iresult = 1;
            }
            catch (Exception ex)
            {
                iresult = -1;
                // The exception text goes back through the ref parameter, because the caller only
                // receives the -1 code.
                ErrorOnFailure = ex.Message;
            }
            finally
            {
                pstrSQL = null;
                rdsResult = null;
            }
            return iresult;
        }

        /// <summary>
        /// Maps OBJECT 0, 2, 5 and 1 to Documents, Part, FACTORYORDER and Tasks, and checks
        /// ManageLevel access for the current login. Any exception returns false. For any other
        /// object type, the result is false.
        /// </summary>
        private bool CheckManageSecurity()
        {
            try
            {
                // iObjectType and bCSecurity are shared fields. Resetting them first stops a value
                // left from an earlier check from deciding this one.
                iObjectType = -1;
                bCSecurity = false;
                oCsecurity = new WSecurity.CSecurity(ref oTools);
                if(xtlExplorer.Selection.Count < 0)
                {
                    throw new Exception("Select atleast one level");
                }
                // If OBJECT cannot be parsed, TryParse sets iObjectType to 0, so the Documents
                // check is used.
                int.TryParse(xtlExplorer.Selection[0]["OBJECT"].ToString(), out iObjectType);

                if (iObjectType == 0)
                {
                    // The key passed is the sGenoKey field, not a value read from the selection.
                    // Any error text from the security call lands in sFillErr.
                    bCSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Documents, sGenoKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ManageLevel, ref sFillErr);
                }
                else if (iObjectType == 2)
                {
                    bCSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part, sGenoKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ManageLevel, ref sFillErr);
                }
                else if (iObjectType == 5)
                {
                    bCSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.FACTORYORDER, sGenoKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ManageLevel, ref sFillErr);
                }
                else if (iObjectType == 1)
                {
                    bCSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Tasks, sGenoKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ManageLevel, ref sFillErr);
                }
                
                // When the object type matched none of the four branches, bCSecurity is still
                // false from the reset above, so the result is false.
                if (!bCSecurity)
                {
                    return false;
                }
                else
                    return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// F2 is the only key acted on. Any exception, including one from reading the selection
        /// when nothing is selected, is swallowed without a message.
        /// </summary>
        private void xtlExplorer_KeyDown(object sender, KeyEventArgs e)
        {
            // Reads LEVEL_NUMBER inside the try block. F2 opens the edit only when the level
            // number is zero or greater.
            try
            {
                // LevelNumber is a field, so it is updated on every key press, even for keys other
                // than F2.
                LevelNumber = Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);
                if (LevelNumber >= 0)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        EditGenealogy();                       
                    }
                }
            }
            
            catch
            {
                
            }
        }

        #region "Events"
        private void pnlObject_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Initiates add task option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmAddtask_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection may be empty here; in that case the flag stays false and ShowWBS
                // still runs.
                if (xtlExplorer.Selection != null && xtlExplorer.Selection.Count > 0)
                {
                    // bIsFromPersonalFolder is a field that is true only while ShowWBS runs for a
                    // personal-folders root selection. The finally block resets it afterwards.
                    if (oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)Enumerators.Objects.PersonalFoldersRoot)
                        bIsFromPersonalFolder = true;
                }

                // Any exception from ShowWBS is shown and then logged under "tsmAddtask_Click".
                ShowWBS();

            }
            catch (Exception ex)
            {
                // An exception with an empty message shows no box but is still logged.
                if (ex.Message.ToString().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "tsmAddtask_Click", this.Name, "Framework");
                }
                catch
                {
                    //do nothing
                }
            }
            finally
            {
                // The flag is reset on both success and failure, so a later call to ShowWBS from
                // elsewhere does not see a leftover true.
                bIsFromPersonalFolder = false;
            }
        }

        /// <summary>
        /// Initiates copytask option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void tsmCopyTask_Click(object sender, EventArgs e)
        {
            string strMessage = string.Empty;
            try
            {
                // All work is done in CopyTask. Its exceptions are shown if they have text and are
                // always logged.
                CopyTask();
            }
            catch (Exception exp)
            {
                strMessage = exp.Message.ToString();
                if (strMessage.Length > 0)
                    MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmCopyTask_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Initiates flush workflow option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmFlushWorkflow_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iOrderId = -1;
            string Message = string.Empty;
            DataSet ds = new DataSet();
            // The grid's default view is cast to a GridView, and its selection decides whether the
            // action runs.
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                  gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                // oWbsTools is created on first use and shared by all the task handlers.
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                // An empty selection shows message M_17125 through the catch block, unlike some
                // handlers below that just return.
                if (gridView.SelectedRowsCount == 0)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17125"));

                // GetTaskId fills ds with task rows. Only the first row's ORDER_ID is read, and
                // that single order id is passed for the whole set.
                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                    // FlushWorkflow reports through ref parameters. The view is refreshed only
                    // when iRetVal comes back as 1.
                    oWbsTools.FlushWorkflow(ds, iOrderId, ref Message, ref iRetVal);
                    if (iRetVal == 1)
                        RefreshRightClick();
                }

            }
            catch (Exception exp)
            {
                Message = exp.Message.ToString();
                if (Message.Length > 0)
                    MessageBox.Show(Message, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmShowWorkflow_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Initiates show workflow option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmShowWorkflow_Click(object sender, EventArgs e)
        {
            int iOrderId = -1;
            string Message = string.Empty;
            DataSet ds = new DataSet();

            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                if (gridView.SelectedRowsCount == 0)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17125"));

                // The count of selected rows is passed along so that ValidateAndShowWorkFlow can
                // check it.
                int iSelectedRows = gridView.SelectedRowsCount;

                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                    // This action does not call RefreshRightClick afterwards, so the grid is not
                    // reloaded.
                    oWbsTools.ValidateAndShowWorkFlow(ds, iOrderId, iSelectedRows);
                }


            }
            catch (Exception exp)
            {
                Message = exp.Message.ToString();
                if (Message.Length > 0)
                    MessageBox.Show(Message, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmShowWorkflow_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }


        /// <summary>
        /// Initiates view specter option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void tsmViewSpecter_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int ItemId = -1;
            string srMessaage = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                 gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            DataRow dr = null;
            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);
                // The selected row indexes are taken from the focused view. Their count is passed
                // to ViewSpectre.
                int[] intSelectedRows = (gcObjets.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                if (gridView.SelectedRowsCount == 0)
                    return;

                // Only the first selected row supplies ITEM_ID. If the row is null or the value
                // does not parse, ItemId stays -1.
                dr = gridView.GetDataRow(gridView.GetSelectedRows()[0]);

                if (dr != null)
                    int.TryParse(dr["ITEM_ID"].ToString(), out ItemId);

                iRetVal = oWbsTools.ViewSpectre(intSelectedRows.Length, ItemId, ref srMessaage);

                // A negative result with an empty message is dropped without a message box.
                if (iRetVal < 0 && srMessaage.Trim().Length > 0)
                    throw new Exception(srMessaage);

            }
            catch (Exception exp)
            {
                srMessaage = exp.Message.ToString();
                if (srMessaage.Trim().Length > 0)
                    MessageBox.Show(srMessaage, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmViewSpecter_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }



        /// <summary>
        /// Initiates update approval status code option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void tsmUpdateApprovalStatusCode_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iOrderId = -1;
            List<int> wiIdList = new List<int>();
            string srMessaage = string.Empty;
            DataSet ds = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                 gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                if (gridView.SelectedRowsCount == 0)
                    return;

                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Every task row must belong to one WBS. For example, WBS_ID values 7, 7 and 9
                    // give the distinct list [7, 9], which is refused. Field<int> throws if WBS_ID
                    // is null or not an int, and that error is shown through the catch.
                    wiIdList = ds.Tables[0].AsEnumerable().Select(r => r.Field<int>("WBS_ID")).Distinct().ToList();
                    if(wiIdList.Count>1)
                        throw new Exception("Please select task(s) of same WBS");
                    int.TryParse(ds.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                    iRetVal = oWbsTools.UpdateApprovalStatusCode(ds, iOrderId, ref srMessaage);

                    // Failure is raised only when it comes with a message. In every other case,
                    // including Failure with an empty message, the view is refreshed.
                    if (iRetVal == Shared.Enumerators.ReturnCode.Failure && srMessaage.Length > 0)
                        throw new Exception(srMessaage);
                    RefreshRightClick();
                }

            }
            catch (Exception exp)
            {
                srMessaage = exp.Message.ToString();
                if (srMessaage.Trim().Length > 0)
                    MessageBox.Show(srMessaage, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmUpdateApprovalStatusCode_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }
        
        /// <summary>
        /// Initiates Start Workflow option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void tsmStartWorkflow_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iWFCount = -1;
            int iOrderId = -1;
            bool IsMoreThanOneAssignedWorkflow = false;
            bool IsQEOp = false;
            string srMessaage = string.Empty;
            DataSet ds = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                 gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                if (gridView.SelectedRowsCount == 0)
                    return;

                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                    // StartWF also returns, through ref parameters, whether more than one workflow
                    // is assigned, a workflow count and an IsQEOp flag. Only iRetVal and
                    // srMessaage are checked here.
                    iRetVal = oWbsTools.StartWF(ds, iOrderId, ref srMessaage, ref IsMoreThanOneAssignedWorkflow, ref iWFCount, ref IsQEOp);

                    // As with the other workflow actions, a Failure without message text skips the
                    // error box and goes straight to the refresh.
                    if (iRetVal == Shared.Enumerators.ReturnCode.Failure && srMessaage.Length > 0)
                        throw new Exception(srMessaage);
                    RefreshRightClick();
                }

            }
            catch (Exception exp)
            {
                srMessaage = exp.Message.ToString();
                if (srMessaage.Trim().Length > 0)
                    MessageBox.Show(srMessaage, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmStartWorkflow_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }

       /// <summary>
       /// Initiates Shedule and Start Workflow option 
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>


        private void tsmSheduleStartWorkflow_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iOrderId = -1;
            int iWFCount = -1;
            string srMessaage = string.Empty;
            DataSet ds = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                 gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                if (gridView.SelectedRowsCount == 0)
                    return;

                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                    // SheduleandStart receives the task rows and the first row's ORDER_ID, and
                    // reports a workflow count through iWFCount.
                    iRetVal = oWbsTools.SheduleandStart(ds, iOrderId, ref srMessaage, ref iWFCount);

                    if (iRetVal == Shared.Enumerators.ReturnCode.Failure && srMessaage.Length > 0)
                        throw new Exception(srMessaage);
                    RefreshRightClick();
                }

            }
            catch (Exception exp)
            {
                srMessaage = exp.Message.ToString();
                if (srMessaage.Trim().Length > 0)
                    MessageBox.Show(srMessaage, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmSheduleStartWorkflow_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Initiates shedule option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void tsmShedule_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string strRetErr = string.Empty;
            DataSet ds = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                 gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                if (gridView.SelectedRowsCount == 0)
                    return;

                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Scheduling covers one level (NoOfLevels.OneLevel) with false as the last
                    // argument. No ORDER_ID is read for this action.
                    iRetVal = oWbsTools.SheduleTask((int)Enumerators.NoOfLevels.OneLevel, ds, ref strRetErr, false);

                    // Only a Failure that carries error text is raised; otherwise
                    // RefreshRightClick runs.
                    if (iRetVal == Shared.Enumerators.ReturnCode.Failure && strRetErr.Length > 0)
                        throw new Exception(strRetErr);
                    RefreshRightClick();
                }

            }
            catch (Exception exp)
            {
                strRetErr = exp.Message.ToString();
                if (strRetErr.Trim().Length > 0)
                    MessageBox.Show(strRetErr, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmShedule_Click",
                                         this.Name, "FrameWork");
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Initiates Revise Task option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmReviseTask_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string Message = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView gridView =
                gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            DataSet ds = new DataSet();
            Shared.NucleusEnumerators.ReturnCode_Nucleus retVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.unknown;

            try
            {
                if (oWbsTools == null)
                    oWbsTools = new WBSTools(ref oTools);

                // Like flush and show workflow, an empty selection is reported with message
                // M_17125 and is not ignored silently.
                if (gridView.SelectedRowsCount == 0)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17125"));

                GetTaskId(ref ds);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // ReviseTask returns a status code and also a Nucleus return code through
                    // retVal. The Nucleus code is checked separately below.
                    iRetVal = oWbsTools.ReviseTask(ds, ref Message, ref retVal);

                    // A result below 1 throws only when a message came with it. Without one, the
                    // method goes on to the invalidated-files check and the refresh.
                    if (iRetVal < 1)
                    {
                        if (Message.Length > 0)
                            throw new Exception(Message);
                    }

                    #region "Invalidated Files"

                    // FilesInvalidated is not an error: message M_3936 is shown as information,
                    // and the view is still refreshed afterwards.
                    if (retVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.FilesInvalidated)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3936"), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }

                    #endregion

                    RefreshRightClick();
                }

            }
            catch (Exception exp)
            {
                Message = exp.Message.ToString();
                if (Message.Trim().Length > 0)
                    MessageBox.Show(Message, oTools.ApplicationName, MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message.ToString(), "tsmReviseTask_Click",
                                         this.Name, "Framework");
                }
                catch
                {
                    //do nothing
                }
            }
        }
        #endregion 
    }
}
