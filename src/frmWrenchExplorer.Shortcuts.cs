/*
 * Manages desktop shortcuts for the explorer form. DeleteShortcut removes the shortcuts picked in
 * the object grid, and CreateShortcut adds shortcuts either from grid rows or from the focused
 * explorer tree node. Both change the server side first: deletion goes through LevelTools, and
 * creation sends CREATE_SHORTCUT commands through oTools.ExecuteSQL. Only after that do they
 * mirror the change in the third table of oDsGenealogy, which holds the shortcut rows kept on the
 * form. Both share the grid gcObjets, the tree xtlExplorer, the oTools helper and that dataset.
 * Both end in a finally block that calls oTools.Msg and restores the default cursor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using System.Data;
using Shared;
using DevExpress.XtraBars;
using BOM;
using PartMaster;
using ChangeManagement;
using DevExpress.XtraGrid.Columns;
using Services;
using LevelManager;
using CertificationBreakdownStructure;
using DevExpress.XtraTreeList.Nodes;
using WBizLogics;
using MOM;
using Document;
using WMsg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        /// <summary>
        /// Removes the shortcuts for every row selected in the object grid. The server deletion
        /// runs first, then the grid rows are removed, then the matching rows in the local shortcut
        /// table. Any exception is shown in a message box rather than rethrown.
        /// </summary>
        private void DeleteShortcut()
        {
            string strOut = string.Empty;
            string[] arrInput = new string[1];
            string[] arrOutput = new string[1];
            int iResult = -1;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                                               
                DataRow[] drSelectedRows = null;
                int[] iItemID ;
                int[] iObject;
                int[] iLevel;
                // All three arrays and the row array are sized to the selection count, so index i
                // in each of them refers to the same selected row.
                iItemID = new int[oGridView.SelectedRowsCount];
                iObject = new int[oGridView.SelectedRowsCount];
                iLevel = new int[oGridView.SelectedRowsCount];
                drSelectedRows = new DataRow[oGridView.SelectedRowsCount];

                // Data rows are captured into an array up front, so the next loop reads its values
                // from these rows rather than from grid handles.
                for (int irow = 0; irow < oGridView.SelectedRowsCount; irow++)
                {
                    drSelectedRows[irow] = oGridView.GetDataRow(oGridView.GetSelectedRows()[irow]);
                }
                for (int irow = 0; irow < oGridView.SelectedRowsCount; irow++)
                {
                    // Values are converted through ToString. A DBNull or non-numeric cell
                    // therefore makes Convert.ToInt32 throw, and the method ends in the catch
                    // block before any deletion call is made.
                    iObject[irow] = Convert.ToInt32(drSelectedRows[irow]["OBJECT"].ToString());
                    iLevel[irow] = Convert.ToInt32(drSelectedRows[irow]["LEVEL_NUMBER"].ToString());
                    // Every row carries its object's id in ITEM_ID, item rows (LEVEL_NUMBER -999)
                    // and folder rows alike; it goes to the delete call and the local lookup.
                    iItemID[irow] = Convert.ToInt32(drSelectedRows[irow]["ITEM_ID"].ToString());
                }

                LevelTools oLevelTools = new LevelTools(ref oTools);

                // Each call overwrites iResult and the loop runs backwards. Only the value
                // returned for the first selected row (index 0) reaches the check below, and a -1
                // there stops the method before the grid or the local table is touched.
                for (int irow = iItemID.Length - 1; irow >= 0; irow--)
                {
                    iResult = oLevelTools.DeleteShortCutFromWrenchDesktop((Enumerators.Objects)iObject[irow], iItemID[irow]);
                }
                if (iResult == -1)
                    return;
                // Grid rows are deleted from the highest selection index down to 0, and the
                // current selection is read again on each pass.
                for (int irow = iItemID.Length - 1; irow >= 0; irow--)
                {
                    oGridView.DeleteRow(oGridView.GetSelectedRows()[irow]);
                }
                // Focus moves to row handle 0 and that row is selected, so the view still has a
                // current row after the deletion.
                oGridView.FocusedRowHandle = 0;
                oGridView.SelectRow(oGridView.FocusedRowHandle);
                for (int irow = iItemID.Length - 1; irow >= 0; irow--)
                {
                    // The local shortcut table is searched by object type and object id. For
                    // example, OBJECT 5 with ITEM_ID 42 builds the filter OBJECT=5 AND
                    // OBJECT_ID=42. Only the first match is deleted, and a selected row with no
                    // matching shortcut row is skipped.
                    DataRow[] dr = oDsGenealogy.Tables[2].Select("OBJECT=" + iObject[irow] + " AND OBJECT_ID=" + iItemID[irow].ToString());
                    if (dr != null && dr.Length > 0)
                        dr[0].Delete();

                    // AcceptChanges commits the Delete, so the row leaves the table at once
                    // instead of staying in the Deleted state.
                    oDsGenealogy.Tables[2].AcceptChanges();
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Runs whether the method succeeded, returned early or failed.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// iCalledFrom selects the source: 1 takes every row selected in the object grid, 0 takes
        /// the focused explorer tree node, and any other value does nothing. The server is called
        /// first, and a matching row is added to the local shortcut table only after it reports
        /// success. Failures become a message box in the catch block.
        /// </summary>
        private void CreateShortcut(int iCalledFrom)
        {
            string strOut = string.Empty;
            string[] arrInput = null;
            string[] arrOutput = null;
            // In the grid path iResult is reused to hold each row's LEVEL_NUMBER, and the catch
            // block reads its latest value to word the duplicate message. In the tree path it
            // stays -1.
            int iResult = -1;

            try
            {
                int iID = 0;
                int iShortcutType = 0;
                int iProjectEnquiry = 0;
                int iObject = -1;
                string strItemNo = string.Empty;
                string strItemDescr = string.Empty;
                DataRow dr = null;
                DataRow drCreateShortCuts = null;
                DataTable dtTempMainTable = new DataTable();
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                Cursor.Current = Cursors.WaitCursor;

                if (iCalledFrom == 1)
                {
                    // With nothing selected, the method shows M_2815 and returns, and the finally
                    // block still restores the cursor.
                    if (oGridView.SelectedRowsCount == 0)
                    {
                        MessageBox.Show(
                            MsgManager.GetMessage("M_2815"),
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    arrInput = new string[oGridView.SelectedRowsCount];
                    arrOutput = new string[oGridView.SelectedRowsCount];
                    // The temporary table copies only the schema of the first selected row's
                    // table, and each selected row is then imported into it. The local rows added
                    // after the server call are built from this snapshot.
                    dtTempMainTable = oGridView.GetDataRow(oGridView.GetSelectedRows()[0])
                        .Table.Clone();

                    for (int irow = 0; irow < oGridView.SelectedRowsCount; irow++)
                    {
                        dr = oGridView.GetDataRow(oGridView.GetSelectedRows()[irow]);
                        if (dr != null)
                        {
                            dtTempMainTable.ImportRow(dr);
                            dtTempMainTable.AcceptChanges();
                        }

                        iObject = Convert.ToInt32(dr["OBJECT"].ToString());
                        iResult = Convert.ToInt32(dr["LEVEL_NUMBER"].ToString());
                        iID = Convert.ToInt32(dr["ITEM_ID"].ToString());
                        strItemNo = dr["ITEM_NO"].ToString();
                        strItemDescr = dr["ITEM_DESCR"].ToString();
                        // PROJECT_ENQUIRY is parsed only when the column exists and the object
                        // code is 5. A failed parse leaves iProjectEnquiry at 0.
                        if (dr.Table.Columns.Contains("PROJECT_ENQUIRY"))
                            if (iObject == 5)
                                int.TryParse(dr["PROJECT_ENQUIRY"].ToString(), out iProjectEnquiry);
                        // Each row gets its own type: 1 for level rows and 0 for item rows.
                        iShortcutType = (iResult != -999) ? 1 : 0;
                        // One command is built per row. For example, OBJECT 5, ITEM_ID 42, ITEM_NO
                        // A1 and LEVEL_NUMBER -999 give CREATE_SHORTCUT 5,42,N'<login>',N'Shortcut
                        // to A1', N'<descr>',0. The three text values pass through
                        // oTools.CompileSQL before they are placed inside the N'...' literals.
                        arrInput[irow] = "CREATE_SHORTCUT " +
                                         iObject.ToString()
                                         + "," + iID.ToString() + ",N'"
                                         + oTools.CompileSQL(oTools.LoginName) + "',N'Shortcut to " +
                                         oTools.CompileSQL(strItemNo)
                                         + "', N'" + oTools.CompileSQL(strItemDescr) + "'," + iShortcutType;
                    }

                    // All commands go to ExecuteSQL in one call, and any result other than 1
                    // counts as failure. The known duplicate-value text is replaced by a message
                    // naming strItemNo, which holds the item number of the last selected row. Any
                    // other output is rethrown as it is.
                    if (oTools.ExecuteSQL(oTools.Native, arrInput, ref arrOutput, ref strOut) != 1)
                    {
                        if (strOut == "\nSpecified value is already existing. Please enter a new value and try again.")
                        {
                            throw new Exception("Shortcut for " + strItemNo + " is already existing in the Desktop.");
                        }
                        else
                            throw new Exception(strOut);
                    }

                    MessageBox.Show(
                        MsgManager.GetMessage("M_9437"),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                    // Each snapshot row becomes one local shortcut row. SHORTCUT_TYPE is
                    // recomputed from LEVEL_NUMBER with the same rule as the command, so it
                    // matches the type sent to the server.
                    if (dtTempMainTable != null && dtTempMainTable.Rows.Count > 0)
                    {
                        for (int idr = 0; idr < dtTempMainTable.Rows.Count; idr++)
                        {
                            drCreateShortCuts = oDsGenealogy.Tables[2].NewRow();
                            drCreateShortCuts["OBJECT_ID"] = dtTempMainTable.Rows[idr]["ITEM_ID"];
                            drCreateShortCuts["OBJECT"] = dtTempMainTable.Rows[idr]["OBJECT"];
                            drCreateShortCuts["SHORTCUT_NAME"] =
                                "Shortcut to " + dtTempMainTable.Rows[idr]["ITEM_NO"].ToString();
                            drCreateShortCuts["SHORTCUT_DESCR"] = dtTempMainTable.Rows[idr]["ITEM_DESCR"];
                            drCreateShortCuts["SHORTCUT_TYPE"] =
                                Convert.ToInt32(dtTempMainTable.Rows[idr]["LEVEL_NUMBER"].ToString()) != -999 ? 1 : 0;
                            drCreateShortCuts["OBJECT_NO"] = dtTempMainTable.Rows[idr]["ITEM_NO"];
                            // PROJECT_ENQUIRY is copied only when the grid's table has that
                            // column. Otherwise the new row keeps the column's default value.
                            if (dtTempMainTable.Columns.Contains("PROJECT_ENQUIRY"))
                                drCreateShortCuts["PROJECT_ENQUIRY"] = dtTempMainTable.Rows[idr]["PROJECT_ENQUIRY"];
                            
                            oDsGenealogy.Tables[2].Rows.Add(drCreateShortCuts);
                            oDsGenealogy.Tables[2].AcceptChanges();
                        }

                    }
                }
                else if (iCalledFrom == 0)
                {
                    // When no node is focused, nothing is sent and no message is shown.
                    TreeListNode tlnFoucsedNode = xtlExplorer.FocusedNode;
                    if (tlnFoucsedNode != null)
                    {
                        iObject = Convert.ToInt32(tlnFoucsedNode.GetValue("OBJECT").ToString());
                        // In the tree, the object's id comes from GENO_KEY, and its number and
                        // description come from LEVEL_CODE and LEVEL_DESCRIPTION.
                        iID = Convert.ToInt32(tlnFoucsedNode.GetValue("GENO_KEY").ToString());
                        strItemNo = tlnFoucsedNode.GetValue("LEVEL_CODE").ToString();
                        strItemDescr = tlnFoucsedNode.GetValue("LEVEL_DESCRIPTION").ToString();

                        // iResult still holds its initial -1 here, so shortcuts made from the tree
                        // are always created with type 1.
                        if (iResult != -999)
                            iShortcutType = 1;
                        arrInput = new string[1];
                        arrInput[0] = "CREATE_SHORTCUT " +
                                      iObject.ToString()
                                      + "," + iID.ToString() + ",N'"
                                      + oTools.CompileSQL(oTools.LoginName) + "',N'Shortcut to " +
                                      oTools.CompileSQL(strItemNo)
                                      + "', N'" + oTools.CompileSQL(strItemDescr) + "'," + iShortcutType;

                        if (oTools.ExecuteSQL(oTools.Native, arrInput, ref arrOutput, ref strOut) != 1)
                            throw new Exception(strOut);


                        drCreateShortCuts = oDsGenealogy.Tables[2].NewRow();
                        drCreateShortCuts["OBJECT_ID"] = iID;
                        drCreateShortCuts["OBJECT"] = iObject;
                        drCreateShortCuts["SHORTCUT_NAME"] = "Shortcut to " + strItemNo;
                        drCreateShortCuts["SHORTCUT_DESCR"] = strItemDescr;
                        drCreateShortCuts["SHORTCUT_TYPE"] = iShortcutType;
                        drCreateShortCuts["OBJECT_NO"] = strItemNo;
                        // Shortcuts made from the tree record PROJECT_ENQUIRY as 0 in the local
                        // table.
                        drCreateShortCuts["PROJECT_ENQUIRY"] = 0;

                        oDsGenealogy.Tables[2].Rows.Add(drCreateShortCuts);
                        oDsGenealogy.Tables[2].AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rebuilds the error text when the failure matches the M_4966 message. It uses the
                // object type of the tree's first selected node, together with the name of either
                // the first selected grid row or the focused tree node.
                string strFolderName = string.Empty;
                DataRow drselectedRow = null;
                string strSelectedFolderName = string.Empty;
                string strErrMessage = ex.Message;
                int iSelectedObject = -1;
                // The folder label comes from the object type of the tree's first selected node,
                // not from the grid row.
                iSelectedObject = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                Enumerators.Objects iSelectedObjectEnum = (Enumerators.Objects)iSelectedObject;
                if (iCalledFrom == 1)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView oGridView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                    drselectedRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    strSelectedFolderName = drselectedRow["ITEM_NO"].ToString();
                    // Only these six object types have a readable label. For any other type
                    // strFolderName stays empty, and the enum name is used below instead.
                    if (iSelectedObjectEnum == Enumerators.Objects.WorkBreakdownStructure)
                        strFolderName = "Work Breakdown Structure";
                    if (iSelectedObjectEnum == Enumerators.Objects.ChangeNote)
                        strFolderName = "Change Note";
                    if (iSelectedObjectEnum == Enumerators.Objects.ChangeRequest)
                        strFolderName = "Change Request";
                    if (iSelectedObjectEnum == Enumerators.Objects.PSN)
                        strFolderName = "Product Structure";
                    if (iSelectedObjectEnum == Enumerators.Objects.WorkBreakDownCertificationStructure)
                        strFolderName = "Certification Breakdown Structure";
                    if (iSelectedObjectEnum == Enumerators.Objects.FactoryOrder)
                        strFolderName = "Factory Order";
                }
                else if (iCalledFrom == 0)
                {
                    TreeListNode tlnFoucsedNode = xtlExplorer.FocusedNode;
                    strSelectedFolderName = tlnFoucsedNode["LEVEL_CODE"].ToString();
                }
                    
                    // Newlines are removed before the comparison, so a server message that starts
                    // with \n followed by the M_4966 text still matches.
                    if (strErrMessage.Replace("\n", "").Equals(MsgManager.GetMessage("M_4966")))
                    {
                        if (iCalledFrom == 1)
                        {
                            if (strFolderName != string.Empty)
                            {
                                // iResult holds the LEVEL_NUMBER of the most recently read grid
                                // row. A level row (any value but -999) is described as a Folder,
                                // for example "...Change Note Folder F1 is already existing in the
                                // Desktop." An item row leaves out the word Folder.
                                if (iResult != -999)
                                {
                                    strErrMessage = MsgManager.GetMessage("M_6904") + strFolderName +
                                                           " Folder " +
                                                           strSelectedFolderName + " is already existing in the Desktop.";
                                }
                                else
                                {
                                    strErrMessage = MsgManager.GetMessage("M_6904") + strFolderName + " " +
                                                           strSelectedFolderName + " is already existing in the Desktop.";
                                }
                            }
                            else
                            {
                                if (iResult != -999)
                                {
                                    strErrMessage = MsgManager.GetMessage("M_6904") + iSelectedObjectEnum.ToString() +
                                                           " Folder " +
                                                           strSelectedFolderName + " is already existing in the Desktop.";
                                }
                                else
                                {
                                    strErrMessage = MsgManager.GetMessage("M_6904") + iSelectedObjectEnum.ToString() + " " +
                                                           strSelectedFolderName + " is already existing in the Desktop.";
                                }
                            }
                        }
                        else
                        {
                            // In the tree path only the node's LEVEL_CODE is named, and a fixed
                            // sentence is used when that code is blank.
                            if (strSelectedFolderName.Trim().Length > 0)
                                strErrMessage = MsgManager.GetMessage("M_6904") + strSelectedFolderName + " is already existing in the Desktop.";
                            else
                                strErrMessage = "Shortcut is already existing in the Destop.";

                        }
                    }
                    // Messages that do not match M_4966 are shown unchanged.
                    MessageBox.Show(strErrMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
