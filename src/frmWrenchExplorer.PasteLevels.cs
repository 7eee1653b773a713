/*
 * Pastes genealogy levels from the copy buffer oDsCopy under the level selected in the explorer
 * tree. PasteGenealogNew first checks the buffer, the selection, the user's rights, any objects
 * linked to the target, duplicate level codes and a depth limit of seven. It then sends one SQL
 * batch that copies each level with its subfolders, deletes the source rows when isCut is set, and
 * updates the object's genealogy string pattern. Only after that batch succeeds does it change the
 * local LOV table, redisplay the details and mark caches and views dirty. Errors are shown in
 * message boxes and not rethrown.
 */
namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        private void PasteGenealogNew()
        {
            string sSQL = string.Empty;
            int iRes = 0;
            string strLevel = string.Empty;
            string strGenoID = string.Empty;
            // Becomes true only when a user without admin access passes CheckManageSecurity;
            // without admin access and without that permission the paste is refused.
            bool bDetachSecurity = false;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                #region Copy Paste
                //copy paste only if if we sleected any row from copy
                if(oDsCopy == null || oDsCopy.Tables.Count == 0 || oDsCopy.Tables[0].Rows.Count == 0 || oDsCopy.Tables[1].Rows.Count == 0 || oDsCopy.Tables[2].Rows.Count == 0 || oDsCopy.Tables[3].Rows.Count == 0)
                {return;}

                // Used only to read the display style of the target object type into
                // iGenDispStyle.
                LevelManager.frmListofValuesDetails oListofValues = new LevelManager.frmListofValuesDetails(ref oTools);
                
                if (xtlExplorer.Selection.Count == 0)
                {
                    throw new System.Exception("Select atleast one level");
                }
                int iSelectedNodeObject = -1, iSelectedNodeSysID = 0;
                // Only the first selected node is the paste target, and any further selected nodes
                // are ignored.
                DevExpress.XtraTreeList.Nodes.TreeListNode oNode = xtlExplorer.Selection[0];


                iSelectedNodeObject = oTools.ConvertToInt(oNode["OBJECT"].ToString());
                iSelectedNodeSysID = oTools.ConvertToInt(oNode["GENO_KEY"].ToString());
                // If the target's key is among the rows in buffer table 1 (the rows deleted on a
                // cut), the method returns with no message.
                if (oDsCopy.Tables[1].Select("GENO_KEY=" + iSelectedNodeSysID).Length > 0)
                {
                    return;
                }
                //construct level code to copy
                for (int iCnt = 0; iCnt < oDsCopy.Tables[2].Rows.Count; iCnt++)
                { 
                    // Builds two comma-separated lists for SQL IN clauses, passing each value
                    // through CompileSQL before quoting it. For example, codes A and B give "N'A'
                    // ,N'B' ".
                    if(strLevel.Trim().Length>0)
                        strLevel += ",";
                    strLevel = strLevel + "N'" + oTools.CompileSQL(oDsCopy.Tables[2].Rows[iCnt]["LEVEL_CODE"].ToString()) + "' " ;
                    if (strGenoID.Trim().Length > 0)
                        strGenoID += ",";
                    strGenoID = strGenoID + "'" + oTools.CompileSQL(oDsCopy.Tables[2].Rows[iCnt]["GENO_KEY"].ToString()) + "' " ;
                }
                if (strLevel.Length == 0)
                    return;

                // The depth of the copied levels, which is later added to the target's level
                // number.
                int iNumofLevelsPasted = oTools.ConvertToInt(oDsCopy.Tables[3].Rows[0]["LEVEL"].ToString());
                //copy security check
                WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
                // A result of -1 or 0 counts as no admin access, so the user then needs
                // manage-security permission.
                iRes = oSecTools.GetAdminAccess(oTools.LoginName, ref sFillErr);
                if (iRes == -1 || iRes == 0)
                {
                    bDetachSecurity = CheckManageSecurity();
                    if (!bDetachSecurity)
                    {
                        throw new System.Exception("You are not permitted to remove list of values, Please contact your administrator");
                    }
                }


                // oObject is set from the node's level type. A type outside these four leaves
                // oObject unchanged.
                oListofValues.GetDisplayStyle(ref iGenDispStyle,iSelectedNodeObject );
                if (iSelectedNodeObject == (int)Shared.Enumerators.GenealogyLevelTypes.CUSTOMER)
                    oObject = Shared.Enumerators.Objects.Customer;
                else if (iSelectedNodeObject == (int)Shared.Enumerators.GenealogyLevelTypes.DOCUMENT)
                    oObject = Shared.Enumerators.Objects.Document;
                else if (iSelectedNodeObject == (int)Shared.Enumerators.GenealogyLevelTypes.ITEM)
                    oObject = Shared.Enumerators.Objects.Item;
                else if (iSelectedNodeObject == (int)Shared.Enumerators.GenealogyLevelTypes.SUPPLIER)
                    oObject = Shared.Enumerators.Objects.Supplier;
                // A result of 1 means objects are already linked under the target, so nothing may
                // be pasted there.
                if (CheckObjectExistsUnderALevel(iSelectedNodeSysID, iSelectedNodeObject, ref sSQL) ==1)
                {
                    throw new System.Exception("List of value cannot be created under the following levels since documents are already linked.");
                }
                //Level number
                string[] sSQLS = new string[4];
                // GetData fills result tables 0, 1 and 2 in this order. The third query keeps only
                // the copied rows at the smallest LEVEL_NUMBER.
                sSQLS[0] = "*,SELECT COUNT(GENO_KEY) CNT FROM GENEALOGY WHERE PARENT_GENO_KEY=" + iSelectedNodeSysID + " AND LEVEL_CODE IN(" + strLevel + ")";
                sSQLS[1] = "*,SELECT LEVEL_NUMBER FROM GENEALOGY WHERE GENO_KEY=" + iSelectedNodeSysID;
                sSQLS[2] = "*,SELECT GENO_KEY,LEVEL_CODE,LEVEL_NUMBER FROM GENEALOGY WHERE GENO_KEY IN(" + strGenoID + ")"
                    + "  AND LEVEL_NUMBER =(SELECT MIN(LEVEL_NUMBER) FROM  GENEALOGY WHERE GENO_KEY IN(" + strGenoID + ") ) "
                    + " ORDER BY LEVEL_NUMBER";
                System.Data.DataSet oDsLevelInfo = new System.Data.DataSet();
                // iRes is not checked here, so only the emptiness checks below decide whether to
                // go on.
                iRes = oTools.GetData(oTools.Native, sSQLS, ref oDsLevelInfo, ref sFillErr);
                //If there is no data avialable then return
                if (oDsLevelInfo == null || oDsLevelInfo.Tables.Count == 0 || oDsLevelInfo.Tables[0].Rows.Count == 0)
                    return;
                //Some of the level code already exist in the selected genealogy then throw exception
                if (oTools.ConvertToInt(oDsLevelInfo.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                {
                    throw new System.Exception("Some of the level codes already exist in the selected genealogy.");
                }
                // If the target's own level number cannot be read, the method stops here with no
                // message.
                if (oDsLevelInfo.Tables[1].Rows.Count == 0)
                    return;
                // Target level 5 with 3 pasted levels gives 8, which is refused. Level 4 with 3
                // levels gives 7, which is allowed.
                if (iNumofLevelsPasted + oTools.ConvertToInt(oDsLevelInfo.Tables[1].Rows[0]["LEVEL_NUMBER"].ToString()) > 7)
                    throw new System.Exception("Maximum number of levels exceeded");
                System.Collections.ArrayList oSQLS = new System.Collections.ArrayList();
                for (int iCnt = 0; iCnt < oDsCopy.Tables[2].Rows.Count; iCnt++)
                {
                    // Adds one stored procedure call per copied level, passing the target key, the
                    // source key and the login server ID.
                    oSQLS.Add("EXEC COPY_PASTE_GEN_WITH_SUB_FOLDERS " + iSelectedNodeSysID + "," + oDsCopy.Tables[2].Rows[iCnt]["GENO_KEY"].ToString() + "," + oTools.ServerIDOfLoginURL);
                }
                if (isCut)
                {
                    // On a cut, the deletes of the source rows come after all the copy calls in
                    // the same batch, so each copy runs before its source is removed.
                    for (int iCnt = 0; iCnt < oDsCopy.Tables[1].Rows.Count; iCnt++)
                    {
                        oSQLS.Add("DELETE FROM GENEALOGY WHERE GENO_KEY=" + oDsCopy.Tables[1].Rows[iCnt]["GENO_KEY"].ToString());
                    }
                }
                //UPDATE PATTERN
                iRes = 0;
                sSQL = string.Empty;
                string sErr = string.Empty;
              
                    // Reads the display pattern for the target's object type into iRes, using 0
                    // when the lookup returns a negative value. That value goes to
                    // UPDATE_OBJ_GENO_STR, which is the last statement in the batch.
                    sSQL = " OBJECT  = " + iSelectedNodeObject;
                    oTools.GetFieldValue("GEN_STR_DISP_PATTERN", "GENEALOGY_VIEW_SETTINGS", sSQL, ref iRes, ref sErr);
                    if (iRes < 0)
                        iRes = 0 ;
                    oSQLS.Add(" EXEC [UPDATE_OBJ_GENO_STR] " + iSelectedNodeObject + "," + iSelectedNodeSysID + ", " + iRes);
                sSQLS = new string[oSQLS.Count];
                // sTemp only receives per-statement output from ExecuteSQL and is not read
                // afterwards.
                string[] sTemp = new string[oSQLS.Count];
                oSQLS.CopyTo(sSQLS);
                if (sSQLS.Length != 0)
                {
                    iRes = oTools.ExecuteSQL(oTools.Native, sSQLS, ref sTemp, ref sErr);
                    // Any result other than 1 shows sErr and returns before the local LOV table is
                    // touched.
                    if (iRes != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                }
                // Remove the cut values from the collection
                if (isCut)
                {
                    
                      System.Data.DataRow[] oDrL=null;
                      for (int iCopy = 0; iCopy < oDsCopy.Tables[1].Rows.Count; iCopy++)
                            {
                                // For each cut key, removes the first matching LOV row so the
                                // moved levels disappear from the local view.
                                oDrL=oDsLOVs.Tables["LOV"].Select("GENO_KEY ="+oDsCopy.Tables[1].Rows[iCopy]["GENO_KEY"].ToString());
                                if ((oDrL != null) && (oDrL.Length > 0))
                                {
                                    oDsLOVs.Tables["LOV"].Rows.Remove(oDrL[0]);
                                }
                            }
                  
                }
                // Commits the removals, so the LOV table holds no pending deletes when
                // DisplayGenealogyDetails runs.
                oDsLOVs.Tables["LOV"].AcceptChanges();
                DisplayGenealogyDetails();
                #endregion

                // Failures while refreshing the cache and views are swallowed, so a paste whose
                // batch succeeded is never reported as an error. The cursor is reset only inside
                // this block.
                try
                {
                    //Make dirty
                    LevelManager.LevelTools oLevelTools = new LevelManager.LevelTools(ref oTools);
                    oLevelTools.MakeCacheDirty();
                    //Make explorer dirty refresh search and dashboards only
                    Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.HandleViewChanges);
                    
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch
                {
                }
               

            }
            catch (System.Exception ex)
            {
                string sErrDesc = ex.ToString();
                // The exception text is matched so the depth-limit case shows message M_7649
                // instead of the raw exception message.
                if (sErrDesc.Contains("Maximum number of levels exceeded"))
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_7649"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
           
        }
    }
}
