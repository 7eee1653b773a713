/*
 * Handles the explorer's personal folders. sendToPersonalFolder collects the grid rows selected
 * under one selected tree node and picks a folder category from that node. It opens
 * frmPersonalFolderList only if IsPersonalFolderExists finds a matching folder in oDsGenealogy.
 * RenamePersonalFolders commits an in-place edit of a folder name: it checks the length, the
 * user's rights on folders others shared, and name clashes among siblings, then writes the new
 * name and path and rewrites every descendant's path. It relies on RN_FolderId and sFolderNameOld
 * being set beforehand and clears RN_FolderId when done, so of the three events calling it only
 * the first after an edit does work.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList;
using FileManager;
using Utilities;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using WorkspaceCustomer;

namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        private void tsmISendToPFolder_Click(object sender, EventArgs e)
        {
            sendToPersonalFolder();

        }
        private void sendToPersonalFolder()
        {

            try
            {
                int iRc = -1;
                int[] iObjectIDs = null;

                int iCategory = -1;
                int iSubType = -1;
                int iObject = -1;
                DataRow dr1 = null;
                DataTable oDtObjects = new DataTable();
                oDtObjects.Columns.Add("OBJECT_ID", typeof(int));
                oDtObjects.Columns.Add("OBJECT_NAME", typeof(string));
                // Exactly one tree node must be selected, since the folder category comes from
                // that node. With zero or several selected, the method returns without a message.
                if (xtlExplorer.Selection.Count == 1)
                {
                    iObject = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString());
                    // Other nodes keep sub-category 0, so IsPersonalFolderExists looks for a
                    // folder of the category with no sub-category. Object types not named in the
                    // chain below leave iCategory at -1.
                    iSubType = 0;
                    if (iObject == ((int)DMObjects.ePersonalFolder))
                    {
                        iCategory = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                        iSubType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString());
                        // A folder node's sub-category of 0 becomes -1; IsPersonalFolderExists
                        // treats both the same, since neither is above 0.
                        if (iSubType == 0)
                            iSubType = -1;
                    }
                    else if (iObject == ((int)DMObjects.eDocument))
                        iCategory = ((int)DMObjects.eDocument); //For Document
                    else if (iObject == ((int)DMObjects.eDocumentObject))
                        iCategory = ((int)DMObjects.eDocumentObject); //For Document Object
                    else if (iObject == ((int)DMObjects.eTransmittal))
                        iCategory = ((int)DMObjects.eTransmittal); //For Transmittals
                    else if (iObject == ((int)DMObjects.eTransmittalObject))
                        iCategory = ((int)DMObjects.eTransmittalObject); //For Transmittal Object
                    else if (iObject == ((int)DMObjects.eCorrespondence))
                        iCategory = ((int)DMObjects.eCorrespondence); //For Correspondence
                    else if (iObject == ((int)DMObjects.eTask))
                        iCategory = ((int)DMObjects.eTask); //For Task
                    else if (iObject == ((int)DMObjects.eWRSProject))
                        iCategory = ((int)DMObjects.eWRSProject); //For Project
                    else if (iObject == ((int)DMObjects.eEntity))
                        iCategory = ((int)DMObjects.eEntity); //For Entity
                    else if (iObject == ((int)DMObjects.eMom))
                        iCategory = ((int)DMObjects.eMom); //For MOM
                    else if (iObject == ((int)DMObjects.eECN))
                        iCategory = ((int)DMObjects.eECN); //For ECN
                    else if (iObject == ((int)DMObjects.ePart))
                        iCategory = ((int)DMObjects.ePart); //For Part
                }
                else
                { return; }

                // Two passes over the grid selection: the first counts rows with a non-negative
                // handle so the ID array can be sized, the second fills it. Negative handles,
                // which the grid gives to group rows, are skipped. Example: selected handles [-1,
                // 4, 7] give iRc 2, a two-element array and two rows in oDtObjects.
                iRc = 0;
                DevExpress.XtraGrid.Views.Grid.GridView oDataGridView = this.gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                int[] selectedRowsIndexes = oDataGridView.GetSelectedRows();
                for (int i = 0; i < oDataGridView.SelectedRowsCount; i++)
                {
                    if (selectedRowsIndexes[i] < 0)
                    { continue; }
                    else
                    { iRc++; }
                }
                iObjectIDs = new int[iRc];
                if (iRc > 0)
                {
                    int k = 0;
                    for (int i = 0; i < oDataGridView.SelectedRowsCount; i++)
                    {
                        if (selectedRowsIndexes[i] < 0)
                        { continue; }
                        else
                        {
                            DataRow ODR = oDataGridView.GetDataRow(selectedRowsIndexes[i]);
                            // A non-numeric ITEM_ID leaves 0 in this slot through TryParse. The
                            // same text put into the int OBJECT_ID column below raises a
                            // conversion error that lands in the catch.
                            int.TryParse(ODR["ITEM_ID"].ToString(), out iObjectIDs[k]);
                            ++k;
                            dr1 = oDtObjects.NewRow();
                            dr1["OBJECT_ID"] = ODR["ITEM_ID"].ToString();
                            dr1["OBJECT_NAME"] = ODR["ITEM_NO"].ToString();
                            oDtObjects.Rows.Add(dr1);
                        }
                    }
                }


                // With only group rows selected, or none, the method ends here before any window
                // is built.
                if (iObjectIDs.Length == 0)
                { return; }
                bool IsValid = false;
                // The dialog is built before the existence check, so when no folder matches it is
                // disposed without being shown. It receives the object table and the category and
                // sub-category worked out above.
                frmPersonalFolderList obj = new frmPersonalFolderList(ref oTools, oDtObjects);
                obj.bWindowCallForSendToPersonalFolder = true;
                obj.getFolderType = iCategory;
                obj.iSubType = iSubType;

                IsValid = IsPersonalFolderExists(iCategory, iSubType);

                if (IsValid)
                {
                    obj.ShowDialog();
                }
                else
                {
                    obj.Dispose();
                }

            }
            catch (Exception Ex)
            {
                // Errors here are shown with the information icon and are not logged.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Looks for a personal folder of the given category in the first table of oDsGenealogy,
        /// among rows with OBJECT=27.
        /// </summary>
        private bool IsPersonalFolderExists(int iFolderType, int iFolderSubType = 0)
        {
            try
            {

                DataRow[] dr = null;

                // A sub-category above 0 must match exactly; 0 or -1 matches only rows whose
                // OBJECT_SUB_CATEGORY is 0 or less. Example: category 5 with sub-category -1
                // builds "OBJECT=27 AND OBJECT_CATEGORY=5 AND OBJECT_SUB_CATEGORY<=0".
                if (iFolderSubType > 0)
                    dr = oDsGenealogy.Tables[0].Select("OBJECT=27 AND OBJECT_CATEGORY=" + iFolderType + " AND OBJECT_SUB_CATEGORY=" + iFolderSubType);
                else
                    dr = oDsGenealogy.Tables[0].Select("OBJECT=27 AND OBJECT_CATEGORY=" + iFolderType + " AND OBJECT_SUB_CATEGORY<=0");
                // When nothing matches, this method shows M_4022 itself and returns false, so the
                // caller needs no message of its own.
                if (dr.Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;

            }
            catch (Exception Ex)
            {
                // Any failure, such as oDsGenealogy having no tables, is shown, logged and treated
                // as no folder found.
                MessageBox.Show(Ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.Message.ToString(), Ex.Message.ToString(), "IsPersonalFolderExists", this.Name, "Framework");
                }
                catch { }
                return false;
            }
        }
        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        /// <summary>
        /// Adds 1 to CACHE_DIRTY in every row of CONFIG_GENO, since the statement has no WHERE
        /// clause.
        /// </summary>
        private void CachDirty()
        {
            string[] sqlArray = new string[1];
            string[] sParam = new string[1];
            try
            {
                sqlArray[0] = "update CONFIG_GENO set CACHE_DIRTY=CACHE_DIRTY+1 ";
                // A result below 1 becomes an exception carrying sErr, which the empty catch
                // drops, so callers get no sign of success or failure.
                if (oTools.ExecuteSQL(oTools.Native, sqlArray, ref sParam, ref sErr) < 1)
                {
                    throw new System.Exception(sErr);

                }
            }
            catch { }
            finally
            {
                sqlArray = null;
                sParam = null;
            }
        }
        /// <summary>
        /// Keeps the last mouse-down arguments in oMEA for code that later needs the button or
        /// position.
        /// </summary>
        private void lblUserName_MouseDown_1(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            oMEA = e;
        }
        /// <summary>
        /// Expands the folders group, shows the folder iFolderId in the tree and fills the grid for
        /// it.
        /// </summary>
        public void SetActivegroup(int iFolderId)
        {
            try
            {
                nbgFolders.Expanded = true;
                TreeListNode THandle1 = null;
                if (xtlExplorer.DataSource != null)
                {
                    // Collapsing first leaves only the path to the chosen node open.
                    xtlExplorer.CollapseAll();
                    THandle1 = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iFolderId);

                    // When no node has that GENO_KEY, the first node whose OBJECT_CATEGORY equals
                    // ePersonalFolder is taken instead. If neither is found, nothing changes.
                    if (THandle1 == null)
                    {
                        THandle1 = xtlExplorer.FindNodeByFieldValue("OBJECT_CATEGORY", (int)DMObjects.ePersonalFolder);
                    }

                    if (THandle1 != null)
                    {

                        THandle1.Expanded = true;
                        xtlExplorer.FocusedNode = THandle1;
                        THandle1.Selected = true;
                        // The grid is filled for the GENO_KEY of the first selected node, with 0
                        // as the second argument. Any error in this method is swallowed.
                        FillGridNew(oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), 0);
                    }
                }


            }
            catch { }
            finally { }
            return;
        }

        private void xtlExplorer_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // The count check keeps Selection[0] from throwing when the edited tree has no
                // selection.
                if (xtlExplorer.Selection.Count > 0)
                {
                    if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)DMObjects.ePersonalFolder)
                    {
                        RenamePersonalFolders(ref sErr);
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlExplorer_CellValueChanged", this.Name, "Explorer");
                }
                catch { }

            }
            finally { }
        }

        private void xtlExplorer_Leave(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {

                // Leaving the tree also commits a pending rename. RenamePersonalFolders returns at
                // once once RN_FolderId is 0, so calls after the rename has run do nothing. With
                // nothing selected, Selection[0] throws and the error is logged.
                if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)DMObjects.ePersonalFolder)
                {
                    RenamePersonalFolders(ref sErr);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlExplorer_Leave", this.Name, "Explorer");
                }
                catch { }

            }
            finally { }
        }

        private void xtlExplorer_ValidateNode(object sender, DevExpress.XtraTreeList.ValidateNodeEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // Same check as on Leave, run when the tree validates the node.
                if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)DMObjects.ePersonalFolder)
                {
                    RenamePersonalFolders(ref sErr);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlExplorer_ValidateNode", this.Name, "Explorer");
                }
                catch { }

            }
            finally { }
        }

        private void RenamePersonalFolders(ref string sErr)
        {
            int iRc = -1;
            string[] sSqlArray = new string[4];
            string[] sParam = new string[2];
            DataSet ods = new DataSet();
            TreeListNode THandle1 = null;
            int iParentID = 0;
            int iChildID = 0;
            DataSet odsFolderID = null;
            string sFolderString = string.Empty;
            string sNewFolderString = string.Empty;
            try
            {

                // RN_FolderId is 0 when no rename is pending. Returning inside the try still runs
                // the finally block, which switches tree editing off again.
                if (RN_FolderId == 0)
                    return;

                // PostEditor moves the text still in the in-place editor into the node's data, so
                // the checks below read the new name.
                xtlExplorer.PostEditor();
                xtlExplorer.RefreshDataSource();


                if (xtlExplorer.Nodes.Count > 0)
                {
                    THandle1 = xtlExplorer.FindNodeByFieldValue("GENO_KEY", RN_FolderId);
                }
                if (THandle1 != null)
                {
                    // Names longer than 300 characters after trimming are refused: the node gets
                    // sFolderNameOld back and M_1766 is shown.
                    if (THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim().Length > 300)
                    {
                        THandle1.SetValue("LVL_CODE_DISP_STRING", sFolderNameOld);
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1766"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The parent and folder IDs are kept for the SQL below; a value that fails to
                    // parse stays 0.
                    int.TryParse(THandle1.GetValue("PARENT_GENO_KEY").ToString(), out iParentID);
                    int.TryParse(THandle1.GetValue("GENO_KEY").ToString(), out iChildID);
                }
                else
                {
                    return;
                }
                sSqlArray[1] = null;
                sSqlArray[2] = null;
                System.Data.DataSet ods1 = new DataSet();
                int count = 0;
                // Four queries in one call. Table 0 reads the folder's publish fields. Tables 1 to
                // 3 count how often the folder is shared with the current login through a user,
                // group or project entry while another login owns it. Every login name put into
                // the text goes through CompileSQL.
                sSqlArray[0] = "*,SELECT IS_PUBLISHED_FOLDER, SOURCE_FOLDER_ID FROM  EXPLORER_FOLDER WHERE FOLDER_ID =" + RN_FolderId;
                sSqlArray[1] = "*, SELECT count(1) as Count FROM PUBLISH_FOLDER_USER PU INNER JOIN EXPLORER_FOLDER EP ON PU.FOLDER_ID=EP.FOLDER_ID " +
                              " WHERE PU.FOLDER_ID=" + RN_FolderId + "AND PU.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                              "AND EP.LOGIN_NAME <> N'" + oTools.CompileSQL(oTools.LoginName) + "' ";
                sSqlArray[2] = "*, SELECT count(1) as Count FROM PUBLISH_FOLDER_GROUP PG  INNER JOIN USERS_IN_GROUP UIG " +
                                " ON UIG.GROUP_CODE = PG.GROUP_CODE   INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME " +
                                " INNER JOIN EXPLORER_FOLDER EP ON PG.FOLDER_ID=EP.FOLDER_ID " +
                                "WHERE PG.FOLDER_ID=" + RN_FolderId + "AND UIG.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                "AND  EP.LOGIN_NAME <> N'" + oTools.CompileSQL(oTools.LoginName) + "' ";

                sSqlArray[3] = "*, SELECT count(1) as Count FROM PUBLISH_FOLDER_PROJECT PP  INNER JOIN ORDER_RESOURCES ORS " +
                                " ON ORS.ORDER_ID = PP.ORDER_ID   INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = ORS.LOGIN_NAME " +
                                " INNER JOIN EXPLORER_FOLDER EP ON PP.FOLDER_ID=EP.FOLDER_ID " +
                                "WHERE PP.FOLDER_ID=" + RN_FolderId + "AND ORS.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                "AND  EP.LOGIN_NAME <> N'" + oTools.CompileSQL(oTools.LoginName) + "' ";

                iRc = oTools.GetData(oTools.Native, sSqlArray, ref ods1, ref sErr);
                // A result of -1 throws with its sErr; the catch below then restores the old name.
                if (iRc == -1)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    try
                    {
                        if (ods1 != null)
                        {
                            // To get PUBLISH_FOLDER_USER count
                            if (ods1.Tables.Count > 1)
                            {
                                // Any of the three counts above 0 sets count to 1, meaning another
                                // login owns the folder and shares it with this one. An error
                                // while reading the tables counts as not shared.
                                if (ods1.Tables[1].Rows.Count > 0)
                                {
                                    if (oTools.ConvertToInt(ods1.Tables[1].Rows[0]["Count"].ToString()) > 0)
                                    {
                                        count = 1;
                                    }
                                }
                            }
                            // To get PUBLISH_FOLDER_GROUP count
                            if (ods1.Tables.Count > 2)
                            {
                                if (ods1.Tables[2].Rows.Count > 0)
                                {
                                    if (oTools.ConvertToInt(ods1.Tables[2].Rows[0]["Count"].ToString()) > 0)
                                    {
                                        count = 1;
                                    }
                                }
                            }
                            // To get PUBLISH_FOLDER_PROJECT count
                            if (ods1.Tables.Count > 3)
                            {
                                if (ods1.Tables[3].Rows.Count > 0)
                                {
                                    if (oTools.ConvertToInt(ods1.Tables[3].Rows[0]["Count"].ToString()) > 0)
                                    {
                                        count = 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            count = 0;
                        }
                    }
                    catch
                    {
                        count = 0;
                    }
                }

                // Only a shared folder needs the rights check; the user's own folders go straight
                // to the name checks.
                if (count == 1)
                {
                    sSqlArray[1] = null;
                    sSqlArray[2] = null;
                    int canRename = 0;
                    System.Data.DataSet ods2 = new DataSet();
                    // CAN_MANAGE is read from three places: the user share, where a value of 2
                    // takes the group share's value instead; the group share; and the project
                    // share, which always gives 0.
                    sSqlArray[0] = "*,SELECT PU.LOGIN_NAME, case ISNULL(CAN_MANAGE,0) WHEN 2 "+
                                    " THEN ISNULL((SELECT ISNULL(CAN_MANAGE,0) FROM   PUBLISH_FOLDER_GROUP PG  " +
                                    " INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = PG.GROUP_CODE "+
                                    " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME " +
                                    " WHERE UIG.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                    "AND PG.FOLDER_ID=" + RN_FolderId + "   ),0) " +
                                    " ELSE ISNULL(CAN_MANAGE,0) END AS CAN_MANAGE " +
                                    " FROM PUBLISH_FOLDER_USER PU INNER JOIN EXPLORER_FOLDER EP ON EP.FOLDER_ID=PU.FOLDER_ID " +
                                    "WHERE PU.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'   " +
                                    "AND PU.FOLDER_ID=" + RN_FolderId + "  ";
                    sSqlArray[1] = "*,SELECT UIG.LOGIN_NAME,ISNULL(CAN_MANAGE,0) AS CAN_MANAGE "+
                                    "FROM PUBLISH_FOLDER_GROUP PG  " +
                                    "INNER JOIN EXPLORER_FOLDER EP ON EP.FOLDER_ID=PG.FOLDER_ID " +
                                    "INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = PG.GROUP_CODE "+
                                    " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME "+
                                    " WHERE UIG.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'   " +
                                    "AND PG.FOLDER_ID=" + RN_FolderId + "  ";
                    sSqlArray[2] = "*,SELECT ORS.LOGIN_NAME,0 AS CAN_MANAGE FROM PUBLISH_FOLDER_PROJECT PP "+
                                  " INNER JOIN EXPLORER_FOLDER EP ON EP.FOLDER_ID=PP.FOLDER_ID INNER JOIN ORDER_RESOURCES " +
                                  " ORS ON ORS.ORDER_ID = PP.ORDER_ID   INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = ORS.LOGIN_NAME " +
                                  " WHERE ORS.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'   " +
                                  "AND PP.FOLDER_ID=" + RN_FolderId + "  ";

                    iRc = oTools.GetData(oTools.Native, sSqlArray, ref ods2, ref sErr);
                    if (iRc == -1)
                    {
                        throw new Exception(sErr);
                    }
                    else
                    {
                        //To check whether the user have CANMANAGE rights for renaming and deleting the Published Folder
                        if (ods2 != null && ods2.Tables.Count > 0)
                        {
                            // The first table with a row decides: user share, then group share,
                            // then project share. Example: a user share with CAN_MANAGE 2 and a
                            // group share with 1 give 1, so the rename may go on. A project-only
                            // share gives 0, and the rename fails with M_17329.
                            if (ods2.Tables[0].Rows.Count > 0)
                            {
                                canRename = oTools.ConvertToInt(ods2.Tables[0].Rows[0]["CAN_MANAGE"].ToString());
                            }
                            else if (ods2.Tables[1].Rows.Count > 0)
                            {
                                canRename = oTools.ConvertToInt(ods2.Tables[1].Rows[0]["CAN_MANAGE"].ToString());
                            }
                            else if (ods2.Tables[2].Rows.Count > 0)
                            {
                                canRename = oTools.ConvertToInt(ods2.Tables[2].Rows[0]["CAN_MANAGE"].ToString());
                            }
                        }

                        if (canRename != 1)
                        {
                            throw new Exception(WMsg.MsgManager.GetMessage("M_17329"));
                        }
                    }
                }

                // An empty or blank name puts the old name back and stops without writing
                // anything.
                if (THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim() == string.Empty)
                {
                    THandle1.SetValue("LVL_CODE_DISP_STRING", sFolderNameOld);
                    return;
                }
                // A trimmed name equal to sFolderNameOld is written back trimmed and the method
                // stops, so an edit that only added spaces changes nothing in the database.
                if (THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim() == sFolderNameOld)
                {
                    string sFolderNameNew = THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim();
                    THandle1.SetValue("LVL_CODE_DISP_STRING", sFolderNameNew);
                    if (sFolderNameNew == sFolderNameOld)
                        return;
                }

                string sFolderName = string.Empty;
                sFolderName = THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim();
                THandle1 = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iParentID);
                // After these two lookups, THandle1 refers to the node of RN_FolderId.
                THandle1 = xtlExplorer.FindNodeByFieldValue("GENO_KEY", RN_FolderId);
                // When the parent's own PARENT_GENO_KEY in oDsFolderList is 0, iParentID becomes
                // 0, and the clash check and path lookup below use parent 0. Example: folder 90
                // under parent 40, where 40 has parent 0, is checked against rows with
                // PARENT_FOLDER_ID 0.
                DataRow[] drMaterial = oDsFolderList.Tables[0].Select("GENO_KEY=" + iParentID);
                if (drMaterial.Length > 0)
                {
                    if (oTools.ConvertToInt(drMaterial[0]["PARENT_GENO_KEY"].ToString()) == 0)
                    {
                        iParentID = 0;
                    }
                }
                sSqlArray[0] = null;
                sSqlArray[1] = null;
                sSqlArray[2] = null;

                // Another folder of this login with the same parent and name, other than this
                // folder, makes the rename fail with M_17333. This call treats any GetData result
                // other than 1 as a failure.
                sSqlArray[0] = "*, SELECT * FROM EXPLORER_FOLDER WHERE LOGIN_NAME =N'" + oTools.CompileSQL(oTools.LoginName) + "' AND "
                             + " PARENT_FOLDER_ID = " + iParentID + " AND FOLDER_NAME = N'" + oTools.CompileSQL(sFolderName) + "'"
                             + " AND FOLDER_ID<>" + iChildID;

                iRc = oTools.GetData(oTools.Native, sSqlArray, ref ods, ref sErr);
                if (iRc != 1)
                {
                    throw new Exception(sErr);
                }
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17333"));
                }

                odsFolderID = new DataSet();
                // Table 0 gets the folder's current path, table 1 its parent's path.
                sSqlArray[0] = "*,SELECT FOLDER_STRING FROM EXPLORER_FOLDER WHERE " +
                                         "FOLDER_ID=" + iChildID;
                sSqlArray[1] = "*,SELECT FOLDER_STRING FROM EXPLORER_FOLDER WHERE " +
                                         "FOLDER_ID=" + iParentID;


                iRc = oTools.GetData(oTools.Native, sSqlArray, ref odsFolderID, ref sErr);
                if (iRc != 1)
                {
                    throw new Exception(sErr);
                }

                // sFolderString keeps the old path, which is needed below to cut the old prefix
                // off each descendant's path.
                if (odsFolderID != null && odsFolderID.Tables.Count > 0 && odsFolderID.Tables[0].Rows.Count > 0)
                {
                    if (odsFolderID.Tables[0].Rows[0]["FOLDER_STRING"].ToString() != "")
                        sFolderString = odsFolderID.Tables[0].Rows[0]["FOLDER_STRING"].ToString();
                }
                // The new path is the parent's path, then " --> ", then the new name; without a
                // parent row, it is just the name. Example: parent "A --> B" and new name "C" give
                // "A --> B --> C".
                if (odsFolderID != null && odsFolderID.Tables.Count > 0 && odsFolderID.Tables[1].Rows.Count > 0)
                {
                    if (odsFolderID.Tables[1].Rows[0]["FOLDER_STRING"].ToString() != "")
                        sNewFolderString = odsFolderID.Tables[1].Rows[0]["FOLDER_STRING"].ToString() + " --> " + THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim();
                }
                else
                    sNewFolderString = THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim();

                // Paths over 3000 characters keep their first 2997 characters and end in "...",
                // 3000 in all.
                if (sNewFolderString.Length > 3000)
                    sNewFolderString = sNewFolderString.Substring(0, 2997) + "...";

                sSqlArray[0] = null;
                sSqlArray[1] = null;
                sSqlArray[2] = null;
                sSqlArray[3] = null;

                // Three statements follow: the folder's own name and path, the FOLDER_NAME kept in
                // FOUR_R_CONFIGURATION for this folder, and the paths of all descendants.
                sSqlArray[0] = " UPDATE EXPLORER_FOLDER SET FOLDER_NAME =N'" + oTools.CompileSQL(THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim()) +
                                "',FOLDER_STRING =N'" + oTools.CompileSQL(sNewFolderString) +
                                "' WHERE  FOLDER_ID = " + RN_FolderId;
                sSqlArray[1] = " UPDATE FOUR_R_CONFIGURATION SET FOLDER_NAME =N'" + oTools.CompileSQL(THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim()) +
                               "' WHERE  FOLDER_ID = " + RN_FolderId;

                // The recursive CTE starts from the direct children of {0} and keeps adding their
                // children, so it holds every descendant but not the folder itself, whose row
                // statement 0 updates. Each descendant's path loses as many leading characters as
                // the old path has and gets the new path in front instead. Example: old "A --> B",
                // new "A --> C" and descendant "A --> B --> D" give "A --> C --> D".
                sSqlArray[2] = @"WITH TREETEST(FOLDER_ID) AS " +
                                    @"(" +
                                     @"SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE PARENT_FOLDER_ID ={0} 		" +
                                     @"UNION ALL    " +
                                     @"SELECT E.FOLDER_ID FROM EXPLORER_FOLDER E    " +
                                     @"INNER JOIN TREETEST D ON E.PARENT_FOLDER_ID = D.FOLDER_ID" +
                                 @")
                                    SELECT * INTO #TEMP_EXPLORER  FROM ( SELECT * FROM TREETEST ) EXPLORER

                                    UPDATE EXPLORER_FOLDER 
	                                SET FOLDER_STRING= N'{1}' + SUBSTRING(FOLDER_STRING,LEN(N'{2}')+1,LEN(FOLDER_STRING))
	                                WHERE EXISTS (SELECT FOLDER_ID FROM #TEMP_EXPLORER WHERE #TEMP_EXPLORER.FOLDER_ID=EXPLORER_FOLDER.FOLDER_ID)
		 	
                                    DROP TABLE #TEMP_EXPLORER";
                // {0} is the folder ID, {1} the new path and {2} the old path; both paths pass
                // through CompileSQL like the other text values.
                sSqlArray[2] = string.Format(sSqlArray[2], iChildID, oTools.CompileSQL(sNewFolderString), oTools.CompileSQL(sFolderString));

                iRc = oTools.ExecuteSQL(oTools.Native, sSqlArray, ref sParam, ref sErr);
                // On success, the trimmed name is kept in the node and the folder grid is
                // refreshed. The node is then looked up again by RN_FolderId and made the only
                // selected, visible and focused node.
                if (iRc == 1)
                {
                    THandle1.SetValue("LVL_CODE_DISP_STRING", THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim());
                    string sFoldernameNew = THandle1.GetValue("LVL_CODE_DISP_STRING").ToString().Trim();
                    THandle1.SetValue("LVL_CODE_DISP_STRING", sFoldernameNew);
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.ExpViewFolderGridRefresh);
                    TreeListNode THandle = null;
                    THandle = xtlExplorer.FindNodeByFieldValue("GENO_KEY", RN_FolderId);
                    if (THandle != null)
                    {
                        xtlExplorer.Selection.Clear();
                        xtlExplorer.MakeNodeVisible(THandle);
                        xtlExplorer.FocusedNode = THandle;
                        THandle.Selected = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    // THandle1 is still null when the failure came before the node was found; the
                    // inner try absorbs that.
                    THandle1.SetValue("LVL_CODE_DISP_STRING", sFolderNameOld);
                }
                catch { }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "RenamePersonalFolder", this.Name, "Explorer");
                }
                catch { }
            }
            finally
            {
                // Whatever happened, editing is switched off for the tree and the trclRULE_NAME
                // column, and RN_FolderId is cleared, so the next Leave or ValidateNode call
                // returns at once instead of renaming again.
                xtlExplorer.OptionsBehavior.Editable = false;
                trclRULE_NAME.OptionsColumn.AllowEdit = false;
                sSqlArray = null;
                sParam = null;
                ods = null;
                RN_FolderId = 0;
                odsFolderID = null;
            }
        }
    }
}
