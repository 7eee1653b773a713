/*
 * Exports a document's consolidated files to disk, shows or hides the explorer's content grid,
 * configures the task context menu, and runs the document context-menu actions such as bulk
 * copy-out, specter creation, bulk client comments and viewing comments. Data is read and written
 * with SQL through oTools.GetData and oTools.ExecuteSQL, and the grid actions work on the selected
 * rows of the gcObjets default view. The handlers share form state: lblShowContent and
 * chkAlwaysContent for the content pane, cmnuTask and its item visibility for the menu, and fields
 * such as iFocusedRowNumber, iToMaintainRampView and iType. ShowContent must run with the checkbox
 * handler detached, because that handler calls ShowContent itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraPivotGrid;
using Shared;
using Nucleus_GateWay;
using WrenchBlog;
using WMsg;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;
using AppLink;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        #region Copy Out Function
        /// <summary>
        /// Returns 1 on success and -1 when the user cancels, no consolidated file exists, the
        /// single-file copy fails, or any exception is caught; the outer catch discards the
        /// exception, so sErr holds only what earlier steps put there. One result row leads to a
        /// save-file dialog and one copy. Several rows lead to a folder dialog and one copy per
        /// file into that folder. sErr is cleared at entry, so a leftover value from the caller is
        /// never reported.
        /// </summary>
        private int CopyOutFiles(int iDocId, ref string sErr)
        {
            string sSql = string.Empty;
            int iFileID = 0;            
            sErr = string.Empty;
            string sDocNo = string.Empty, sVerNO = string.Empty;
            string[] sDocNoVerNo = new string[2];
            DataSet DsGetDocDetails = new DataSet();
            string sSeed = string.Empty ;
            string extn = string.Empty;
            string[] Params = new string[1];
            string sDocumentDirectoryPath = string.Empty;
          
            try
            {
               
                    // The file manager is built before the query and is used by both the
                    // single-file and multi-file branches for the actual copy.
                    FileManager.FileManager objFileManager = new FileManager.FileManager(ref oTools);
               // Get all associated consolidated files related to this document.

                sDocNoVerNo[0] = string.Format(@"*, WITH DOC_CTE (DOC_NO,REV_NO_VALUE,VERSION_NO,FILE_ID,ORIGINAL_F_NAME,IDOC_ID)
                                            AS(SELECT DI.DOC_NO,DI.REV_NO_VALUE,DI.VERSION_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,
                                        DI.IDOC_ID FROM DOC_INFO DI INNER JOIN  FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE 
                                        DI.IDOC_ID IN ({0})) SELECT DC.DOC_NO,DC.REV_NO_VALUE,DC.VERSION_NO,DIA.FILE_ID,
                                        FI.ORIGINAL_F_NAME,DC.IDOC_ID,DIA.ASSOCIATION_TYPE FROM DOC_CTE DC INNER JOIN DOC_INFO_ASSO
                                        DIA  ON DC.IDOC_ID=DIA.LINK_OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DIA.FILE_ID 
                                        WHERE DC.IDOC_ID={0} AND DIA.ASSOC_PURPOSE IN('Consolidated File') AND 
                                            DC.REV_NO_VALUE=DC.REV_NO_VALUE AND DIA.LINK_OBJECT_VER_NO=DC.VERSION_NO AND 
                                           DIA.ASSOCIATION_TYPE=1", iDocId);
                // The return code is not checked here; the emptiness test below decides whether
                // any file is copied.
                oTools.GetData(oTools.Native, sDocNoVerNo, ref DsGetDocDetails, ref sErr);

                // A null dataset, no tables or zero rows all fall to the else branch, which shows
                // a message and returns -1.
                if (DsGetDocDetails != null && DsGetDocDetails.Tables.Count > 0 && DsGetDocDetails.Tables[0].Rows.Count > 0)
                {
                    if (DsGetDocDetails.Tables[0].Rows.Count == 1) //Single File scenario.
                    {
                        // Splitting into name and extension and joining them again keeps only the
                        // file-name part of ORIGINAL_F_NAME; for example, "C:\a\plan.dwg" gives
                        // "plan" + ".dwg" = "plan.dwg", which becomes the dialog's suggested name.
                        sSeed = System.IO.Path.GetFileNameWithoutExtension(DsGetDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                        extn = System.IO.Path.GetExtension(DsGetDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                        sSeed = sSeed + extn;
                        // int.Parse throws on an empty or non-numeric FILE_ID, and the outer catch
                        // turns that into -1.
                        iFileID = int.Parse(DsGetDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString());

                        SaveFileDialog objSaveFileDialog = new SaveFileDialog();
                        objSaveFileDialog.FileName = sSeed;
                        // The chosen full path, not a folder, is passed to Copy as the target.
                        if (objSaveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            sDocumentDirectoryPath = objSaveFileDialog.FileName;
                        }
                        else
                        {
                            sErr = "Operation cancelled by User.";
                            return -1;
                        }
                        // A failed Copy ends the method with -1 (sErr says why) before the
                        // completion dialog shows.
                        if (objFileManager.Copy(iFileID, sDocumentDirectoryPath, ref sErr) != 1)
                            return -1;
                        // The completion dialog gets mode 0 and the file path here; the multi-file
                        // branch passes mode 1 and the folder path.
                        Utilities.frmCopyComplete objfrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, 0, sDocumentDirectoryPath);
                        objfrmCopyComplete.ShowDialog();
                    }
                    else //Multi-File Scenario.
                    {
                        string sTargetPath = string.Empty;
                        Utilities.frmCopyComplete objfrmCopyComplete;
                        try
                        {
                              // If showing the folder dialog throws, the empty catch swallows it
                              // and the method continues with an empty directory path, so
                              // Path.Combine yields just the file name.
                              FolderBrowserDialog objFolderBrowserDialog = new FolderBrowserDialog();
                              if (objFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                              {
                                  sDocumentDirectoryPath = objFolderBrowserDialog.SelectedPath;
                              }
                              else
                              {
                                  sErr = "Operation cancelled by User.";
                                  return -1;
                              }   
                        }
                        catch (Exception ex)
                        {
                        }
                        // The wait cursor stays on for the whole copy loop; the finally block
                        // restores it on every exit, including exceptions.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        for (int i = 0; i < DsGetDocDetails.Tables[0].Rows.Count; i++)
                        {
                            sSeed = System.IO.Path.GetFileNameWithoutExtension(DsGetDocDetails.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                            extn = System.IO.Path.GetExtension(DsGetDocDetails.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                            sSeed = sSeed + extn;
                            iFileID = int.Parse(DsGetDocDetails.Tables[0].Rows[i]["FILE_ID"].ToString());
                            // Each file goes into the chosen folder under its original name; for
                            // example, folder "D:\out" and "spec.pdf" give "D:\out\spec.pdf".
                            sTargetPath = Path.Combine(sDocumentDirectoryPath, sSeed);
                            // Unlike the single-file branch, the return of Copy is not checked
                            // here. The loop always moves on to the next file, sErr keeps whatever
                            // the last call left, and the method can still return 1.
                            objFileManager.Copy(iFileID, sTargetPath, ref sErr);
                        }
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        objfrmCopyComplete =new Utilities.frmCopyComplete(ref oTools,1,sDocumentDirectoryPath);
                        objfrmCopyComplete.ShowDialog();
                    }
                   
                }
                else
                {
                    // The user is told directly, and sErr carries the same text back to the
                    // caller.
                    MessageBox.Show("No Consolidated File in document. ", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    sErr = "No Consolidated File in document";
                    return -1;
                }
            }
            catch
            {
                return -1;
            }           
            finally
            {
                // Also runs after the early returns for cancel and failure, so the cursor never
                // stays as a wait cursor.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            
            return 1;
        }
        #endregion

        #region Show / Hide Content
        private void lblShowContent_Click(object sender, EventArgs e)
        {
            ShowContent();
        }

        /// <summary>
        /// Fills the content grid for the first selected tree node. The tree's AfterFocusNode
        /// handler is detached at the start and reattached in finally, so it is attached exactly
        /// once again on every exit path. Exceptions are swallowed.
        /// </summary>
        private void ShowContent()
        {
            xtlExplorer.AfterFocusNode -= new NodeEventHandler(xtlExplorer_AfterFocusNode);
            try
            {
                lblShowContent.Visible = false;
                // With no selected node, only the label is hidden and the grid is left unfilled.
                if (xtlExplorer.Selection.Count > 0)
                {
                    // The checkbox is ticked with its handler detached. Otherwise the handler
                    // would write the preference to USER_MSTR again and call ShowContent
                    // recursively.
                    chkAlwaysContent.CheckedChanged -= new EventHandler(chkAlwaysContent_CheckedChanged);
                    this.chkAlwaysContent.CheckState = CheckState.Checked;
                    chkAlwaysContent.CheckedChanged += new EventHandler(chkAlwaysContent_CheckedChanged);
                    // The first selected node's GENO_KEY is converted with oTools.ConvertToInt and
                    // passed to FillGridNew together with 0.
                    this.FillGridNew(oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), 0);
                    gvObjects.RefreshData();
                    lblShowContent.Visible = false;
                }
            }
            catch (Exception exp)
            {
               
            }
            finally
            {
                xtlExplorer.AfterFocusNode += new NodeEventHandler(xtlExplorer_AfterFocusNode);
            }
        }

        /// <summary>
        /// This handler and the next two set the hand cursor on hover, move and mouse-up over the
        /// label.
        /// </summary>
        private void lblShowContent_MouseHover(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
        }

        private void lblShowContent_MouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
        }

        private void lblShowContent_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Empties the content grid and shows the centred "show content" label in its place. The
        /// checkbox is not touched, so the caller decides whether the preference changes.
        /// </summary>
        private void HideContent()
        {
            iPageCount = 0;
            
            // Centring halves the spare space; for example, a panel 400 wide and a label 100 wide
            // give Left = (400 - 100) / 2 = 150. Top is computed the same way from the heights.
            lblShowContent.Left = (splitContainer2.Panel2.Width - lblShowContent.Width) / 2;
            lblShowContent.Top = (splitContainer2.Panel2.Height - lblShowContent.Height) / 2;
            
            lblShowContent.BringToFront();
            lblCloseContent.Visible = false;
            lblShowContent.Visible = true;
            // Columns, filter and data source are all cleared, so the next ShowContent rebuilds
            // the grid from scratch.
            this.gvObjects.Columns.Clear();
            this.gvObjects.ActiveFilterString = null;
            this.gcObjets.DataSource = null;
            bClickedOnShowContent = false;
        }

        /// <summary>
        /// Saves the "always show content" choice for the current login as 1 or 0, then shows or
        /// hides the grid to match. If the UPDATE fails, the thrown exception is swallowed by the
        /// empty catch, so neither ShowContent nor HideContent runs and the checkbox keeps its new
        /// state.
        /// </summary>
        private void chkAlwaysContent_CheckedChanged(object sender, EventArgs e)
        {
            int iVal = 0;
            string sErr = String.Empty;
            string[] sQuery = new string[1];
            string[] sResult = new string[1];
            
            try
            {
                if (chkAlwaysContent.Checked)
                    iVal = 1;
                else
                    iVal = 0;

                // iVal is an int, so only 0 or 1 is concatenated; the login name passes through
                // oTools.CompileSQL inside an N'' literal.
                sQuery[0] = "UPDATE USER_MSTR SET EXPLORER_SHOWCONTENT=" + iVal + " WHERE LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                if (oTools.ExecuteSQL(oTools.Native, sQuery, ref sResult, ref sErr) != 1)
                    throw new Exception(sErr);

                // iVal is only ever 0 or 1, so exactly one of these branches runs.
                if (iVal == 1)
                {
                    ShowContent();
                    lblShowContent.Visible = false;
                }
                else if (iVal == 0)
                {
                    HideContent();
                    lblShowContent.Visible = true;
                }
            }
            catch { }
        }
        
        public void SaveGenealogyViewToCacheForCustomViews()
        {
        }
       
        #endregion Show / Hide Content

        private void toolStripDropDownButton2_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Explorer");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Records the ROWNUM of the first selected grid row in iFocusedRowNumber, but only when
        /// the column exists and its value is not blank. The method returns silently when the
        /// default view is not a GridView or nothing is selected, and any exception is shown in a
        /// message box.
        /// </summary>
        private void gcObjets_Click(object sender, EventArgs e)
        {
            try
            {
            GridView objview = gcObjets.DefaultView as GridView;
            DataRow objRow = null;
            int iObjectId = -1;
            int iType = -1;
            int iCatId = -1;
            int iDviId = -1;
            int iisNative = -1;
            string MSTR_TABLE = string.Empty;
            string STS_TABLE = string.Empty;

            if (objview == null) return;
            if (objview.SelectedRowsCount == 0) return;
            objRow = objview.GetDataRow(objview.GetSelectedRows()[0]);
            if (objRow.Table.Columns.Contains("ROWNUM") && objRow["ROWNUM"].ToString().Trim() != "")
                 iFocusedRowNumber = oTools.ConvertToInt(objRow["ROWNUM"].ToString());
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        
        }
        
        #region Task Context Menu 
       private void tsmTskShowDetails_Click(object sender, EventArgs e)
        {
            ShowDetails();
       }

        private void tsmTskSend_Click(object sender, EventArgs e)
        {
            RouteTask();
        }

        /// <summary>
        /// Opens the menu-configuration dialog for cmnuTask, after checking that a saved layout
        /// exists for either the user or the project default. The finally block undoes the
        /// visibility changes made at the start.
        /// </summary>
        private void tsmTskConfigureMenu_Click(object sender, EventArgs e)
        {
            DataSet ds;
            DataTable dt;
            int iCount = cmnuTask.Items.Count;
            string sFormName = this.Name;
            string[] Params = new string[2];
            string[] strQuery = new string[2];
            string sErr = string.Empty;
            int iRet = -1;
            int iconstructQuery = -1;
            string sMenuName = "cmnuTask";
            
            try
            {
                cmnuTask.Hide();
                //Close menu before showing.

                cmnuTask.Visible = false;
                // The first nine items stay visible while the rest are hidden before the
                // configuration is read.
                for (int i = 9; i < cmnuTask.Items.Count; i++)
                {
                    cmnuTask.Items[i].Visible = false;
                }
                cmnuTask.Visible = true;

                ds = new DataSet();
                
                // Params[0] reads the current user's own layout. Params[1] reads the layout stored
                // under login 'WRENCH' for the current project. Both queries are limited to the
                // EXP_TASK_CONTENT_1 object, drop denied items and are sorted by MENU_ORDER, so
                // GetData returns up to two tables.
                Params[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO   FROM MENU_ITEM_DETAILS  MID " +
                    "   INNER JOIN FORM_MENU_MSTR " +
                    "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                    "   WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                    "   FORM_NAME = N'" + sFormName + "' and " +
                    "   MENU_NAME = 'cmnuTask'  and " +
                    "  OBJECT =" + (int)Enumerators.ConfigureDetail.EXP_TASK_CONTENT_1 + " AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";

                Params[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                    "   INNER JOIN FORM_MENU_MSTR " +
                    "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                    "   WHERE LOGIN_NAME = 'WRENCH' and " +
                    "   FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                    "   PROJECT = N'" + oTools.CompileSQL(sProject) + "' and " +
                    "   MENU_NAME = 'cmnuTask' and " +
                    "   OBJECT =" + (int)Enumerators.ConfigureDetail.EXP_TASK_CONTENT_1 + "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";
                iconstructQuery = oTools.GetData(oTools.Native, Params, ref ds, ref sErr);
                // Any result other than 1 leaves without opening the dialog; the finally block
                // still restores every item.
                if (!(iconstructQuery==1))
                {
                    return;
                }
                if (ds!=null && ds.Tables.Count > 0)
                {
                    // The user's layout wins over the default; for example, 0 user rows and 5
                    // default rows copy the default table. Copy is needed because a DataTable can
                    // belong to only one DataSet, and the chosen table is moved into a fresh set.
                    // When both are empty, the method returns without the dialog.
                    if (ds.Tables[0].Rows.Count > 0)
                        dt = ds.Tables[0].Copy();
                    else if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                        dt = ds.Tables[1].Copy();
                    else
                        return;
                    ds = new DataSet();
                    ds.Tables.Add(dt);
                }
                if (!(ds != null && ds.Tables.Count >= 0 && ds.Tables[0].Rows.Count > 0))
                {
                    cmnuTask.Visible = false;
                    
                    cmnuTask.Visible = true;
                }

                Utilities.frmConfigureDetails objfrmConfigureDetails;
                // The dialog receives cmnuTask, objCmnuTask, oTools, the project, the menu name
                // and the form name by reference, along with the configuration object it edits.
                objfrmConfigureDetails=new Utilities.frmConfigureDetails(ref cmnuTask,ref objCmnuTask,ref  oTools,ref  sProject, ref sMenuName, ref sFormName, Enumerators.ConfigureDetail.EXP_TASK_CONTENT_1);
                objfrmConfigureDetails.ShowDialog();
                // The counter rises only when the dialog returns without an exception.
                iNoOfTimesTsk = iNoOfTimesTsk + 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmTskConfigureMenu_Click", this.Name, "Framework");
                }
                catch { }
            }
            finally
            {
                cmnuTask.Visible = false;
                // Every item is made visible again after the dialog, and on the early returns,
                // including those hidden above.
                for (int i = 0; i < cmnuTask.Items.Count ;i++)
                {
                    cmnuTask.Items[i].Visible = true;
                }
                cmnuTask.Hide();
            }
        }

        /// <summary>
        /// Sets the form-level iType to 1 before ConfigureSearchMenuTask runs, then hides the menu;
        /// failures are logged and not rethrown.
        /// </summary>
        private void cmnuTask_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                iType = 1;      // 1 -Task menu
                ConfigureSearchMenuTask();             
                   cmnuTask.Hide();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmTskConfigureMenu_Click", this.Name, "Framework");

                }
                catch { }
            }
        }
        #endregion Task Context Menu

        #region Doc Context Menu
        /// <summary>
        /// Delegates the bulk specter copy and logs any exception under the name
        /// "tsmCopySpectre_Click".
        /// </summary>
        private void tsmiCopyOutSpecters_Click(object sender, EventArgs e)
        {
            try
            {
                BulkCopyDocSpecter();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmCopySpectre_Click", this.Name, "WelleRa");
                }
                catch { }
            }
        }

        /// <summary>
        /// This handler and the three that follow differ only in the association type passed to
        /// BulkCopyDocAssoDoc: relational here, then comment, squad-check comment and client
        /// comment. Their exceptions are swallowed without logging.
        /// </summary>
        private void tsmiCopyOutRelatedFiles_Click(object sender, EventArgs e)
        {
            int iRelationDef = -1;
            try
            {
                iRelationDef = (int)NucleusEnumerators.Document.AssociationType.RELATIONAL;
                BulkCopyDocAssoDoc(iRelationDef);
            }
            catch (Exception)
            {
            }

        }

        private void tsmiCopyOutComments_Click(object sender, EventArgs e)
        {
            int iRelationDef = -1;
            try
            {
                iRelationDef = (int)NucleusEnumerators.Document.AssociationType.COMMENT;
                BulkCopyDocAssoDoc(iRelationDef);
            }
            catch (Exception)
            {
            }

        }

        private void tsmiCopyOutSquadCheckComments_Click(object sender, EventArgs e)
        {
            int iRelationDef = -1;
            try
            {
                iRelationDef = (int)NucleusEnumerators.Document.AssociationType.SQUADCHECKCOMMENT;
                BulkCopyDocAssoDoc(iRelationDef);
            }
            catch (Exception)
            {
            }

        }
        
        private void tsmiCopyOutClientComments_Click(object sender, EventArgs e)
        {
            int iRelationDef = -1;
            try
            {
                iRelationDef = (int)NucleusEnumerators.Document.AssociationType.CLIENTCOMMENT;
                BulkCopyDocAssoDoc(iRelationDef);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Asks for a specter for every selected grid row and records one STATUS row per document
        /// with its number, outcome code and message. After the loop, one summary shows failures, a
        /// mixed result, pending server requests or full success. A failed client-side creation
        /// shows its error and ends the method at once, so the rows already handled get no summary.
        /// </summary>
        private void tsmCreateSpecter_Click(object sender, EventArgs e)
        {
            int iIDoc_Id = -1;
            Utilities.DocumentTools objDocTools = null;
            WrenchAutoCADLink objLink = new WrenchAutoCADLink();
            bool bIsRequestRaised = false;
            int iRet = 0;
            int iIDINO = -1;
            int iStatus = -1;
            string sGenealogyString = string.Empty;
            string sVersionString = string.Empty;
            string sReturn = string.Empty;
            int iGenealogyKey = -1;
            DataSet dsStatus = new DataSet();
            DataRow dr = null;
            string DocNo = string.Empty;
            DataSet dsdetails = new DataSet();
            string sMessage = string.Empty;
            string sFile_Format = string.Empty;
            int iDocType = -1;
            int iFileId = -1;
            DataSet ds_Client_details = new DataSet();
            Nucleus_GateWay.cSecurity objcSecurity = null;
            NucleusEnumerators.ReturnCode_Nucleus oReturn = NucleusEnumerators.ReturnCode_Nucleus.FAILED;

            // If the default view is not a GridView, objview is null, and the first use inside the
            // try throws, which the catch logs.
            GridView objview = gcObjets.DefaultView as GridView;
            

            try
            {
                dsStatus.Tables.Add("STATUS");
                dsStatus.Tables["STATUS"].Columns.Add("DOCUMENT_NO", typeof(string));
                dsStatus.Tables["STATUS"].Columns.Add("CONVERSION_STATUS", typeof(int));
                dsStatus.Tables["STATUS"].Columns.Add("MESSAGE", typeof(string));
                // This DataSet is a working table for this click only; its CONVERSION_STATUS
                // column drives which summary is shown.
                dsStatus.AcceptChanges();
                objDocTools = new Utilities.DocumentTools(ref oTools);
                int[] distinctArray = objview.GetSelectedRows();
                for (int j = 0; j < distinctArray.Length; j++)
                {
                    dr = null;
                    dr = dsStatus.Tables["STATUS"].NewRow();
                    // int.TryParse leaves 0 when a cell is not numeric, so a row without a usable
                    // FILE_ID later takes the "Document Details not available" path.
                    int.TryParse(objview.GetRowCellValue(distinctArray[j], "ITEM_ID").ToString(), out iIDoc_Id);
                    int.TryParse(objview.GetRowCellValue(distinctArray[j], "FILE_ID").ToString(), out iFileId);
                    DocNo = objview.GetRowCellValue(distinctArray[j], "ITEM_NO").ToString();
                    dr["DOCUMENT_NO"] = DocNo;

                    if (objcSecurity == null) objcSecurity = new cSecurity(ref oTools);

                    int.TryParse(objview.GetRowCellValue(distinctArray[j], "GENO_KEY").ToString(), out iGenealogyKey);
                    sGenealogyString = objview.GetRowCellValue(distinctArray[j], "GENEALOGY_STRING").ToString();

                    // A call result other than 1 records the returned text as a failure, and the
                    // loop continues with the next row.
                    iRet = objDocTools.Get_SpecterFileDisposition_Status(iGenealogyKey, ref iStatus, ref sReturn);

                    if (iRet != 1)
                    {
                        dr["MESSAGE"] = sReturn;
                        dr["CONVERSION_STATUS"] = (int)Enumerators.ConvertSpector.DefaultValue;
                        dsStatus.Tables[0].Rows.Add(dr);
                        continue;
                    }

                    // A status of 0 records a failure message built from two message-table entries
                    // around the genealogy string; line breaks are removed before it is stored.
                    if (iStatus == 0)
                    {
                        sMessage = oTools.GetMessage(MsgManager.GetMessage("M_9101") + sGenealogyString + MsgManager.GetMessage("M_9102"), 708106, false);
                        dr["MESSAGE"] = sMessage.Replace("\r\n", "");
                        dr["CONVERSION_STATUS"] = (int)Enumerators.ConvertSpector.DefaultValue;
                        dsStatus.Tables[0].Rows.Add(dr);
                        continue;
                    }
                    sFile_Format = string.Empty;
                    sVersionString = string.Empty;
                    iDocType = -1;
                    iIDINO = -1;

                    objDocTools.GetFileType(iIDoc_Id, ref iDocType, ref sFile_Format, ref sVersionString, ref iIDINO);
                    

                    bIsRequestRaised = false;
                    // The comparison is case-insensitive through ToUpper, so ".dwg" and ".DWG"
                    // both match; 14 extensions use client-side creation, and any other format
                    // falls through to the server PDF request.
                    if (sFile_Format.ToUpper().Equals(".DWG") || sFile_Format.ToUpper().Equals(".DOC") ||
                             sFile_Format.ToUpper().Equals(".DOCX") || sFile_Format.ToUpper().Equals(".XLS") || sFile_Format.ToUpper().Equals(".XLSX") ||
                             sFile_Format.ToUpper().Equals(".PPT") || sFile_Format.ToUpper().Equals(".PPTX") || sFile_Format.ToUpper().Equals(".VSD") ||
                             sFile_Format.ToUpper().Equals(".VSDX") || sFile_Format.ToUpper().Equals(".JPG") || sFile_Format.ToUpper().Equals(".GIF") ||
                             sFile_Format.ToUpper().Equals(".TIF") || sFile_Format.ToUpper().Equals(".PDF") || sFile_Format.ToUpper().Equals(".RTF"))
                    {
                        iRet = objDocTools.CreateSpector_Client(iIDoc_Id, out ds_Client_details, ref sReturn);
                        if (iRet == 1)
                        {
                            bIsRequestRaised = true;
                            dr["MESSAGE"] = MsgManager.GetMessage("M_3633");
                            dr["CONVERSION_STATUS"] = (int)Enumerators.ConvertSpector.Succeed;
                            dsStatus.Tables[0].Rows.Add(dr);
                            continue;
                        }
                        else
                        {
                            // Unlike the other failures, this one is not recorded in the table; it
                            // interrupts the whole batch with a message box.
                            MessageBox.Show(sReturn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }


                    if (!bIsRequestRaised)
                    {
                        // A server request is possible only when the row has a positive FILE_ID;
                        // otherwise the row is recorded as a failure.
                        if (iFileId > 0)
                        {
                            

                            iRet = objDocTools.CreatePDFServerRequest(iFileId, iIDoc_Id, ref sReturn);

                            
                            // A positive return marks the row as RequestRaised; the specter is
                            // produced later on the server.
                            if (iRet > 0)
                            {
                                bIsRequestRaised = true;
                                dr["MESSAGE"] = "Your request for PDF conversion has been posted successfully. PDF generation is under processing, please try after sometime.";
                                dr["CONVERSION_STATUS"] = (int)Enumerators.ConvertSpector.RequestRaised;

                                dsStatus.Tables[0].Rows.Add(dr);
                                continue;
                            }
                        }
                        else
                        {
                            dr["MESSAGE"] = "Document Details not available.";
                            dr["CONVERSION_STATUS"] = (int)Enumerators.ConvertSpector.DefaultValue;
                            dsStatus.Tables[0].Rows.Add(dr);
                            continue;
                        }

                        if (!bIsRequestRaised)
                        {
                            // Reached only when CreatePDFServerRequest returned 0 or less, and the
                            // text it returned is appended to the failure message.
                            dr["MESSAGE"] = "PDF creation failed. " + sReturn;
                            dr["CONVERSION_STATUS"] = (int)Enumerators.ConvertSpector.DefaultValue;
                            dsStatus.Tables[0].Rows.Add(dr);
                            continue;
                        }
                        
                    }

                }
                    // The summary checks in order: any failure, then a mix of outcomes, then
                    // pending requests, and otherwise success. The first test lists only the
                    // failed rows.
                    if(dsStatus.Tables[0].Select("CONVERSION_STATUS = '" + ((int)Enumerators.ConvertSpector.DefaultValue).ToString().Trim() + "'").Length>0)
                    {
                        DataRow[] dRows = null;
                        dRows = dsStatus.Tables[0].Select("CONVERSION_STATUS = '" + ((int)Enumerators.ConvertSpector.DefaultValue).ToString().Trim() + "'");
                        // Clone copies the STATUS schema without rows, and Tables.Add appends an
                        // extra empty table after it. Tables[0] is still the cloned STATUS table,
                        // and the imports and caption changes go there. Removing CONVERSION_STATUS
                        // leaves only the number and message for display.
                        dsdetails = dsStatus.Clone();
                        dsdetails.Tables.Add();
                        for (int i = 0; i < dRows.Length; i++)
                            dsdetails.Tables[0].ImportRow(dRows[i]);
                        dsdetails.Tables[0].Columns["MESSAGE"].Caption = "Message";
                        dsdetails.Tables[0].Columns["DOCUMENT_NO"].Caption = "Document No";
                        dsdetails.Tables[0].Columns.Remove("CONVERSION_STATUS");

                        Utilities.frmMessageDetails objfrmMessageDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
                        objfrmMessageDetails.sShowMessage = " Warning: Failed to create specter for some documents.";
                        objfrmMessageDetails.sDetailedMsg = "";
                        objfrmMessageDetails.UIFrom = "CREATE_SPECTER";
                        objfrmMessageDetails.oDsDetails = dsdetails;
                        objfrmMessageDetails.ShowDialog();

                    }
                    else if (dsStatus.Tables[0].Select("CONVERSION_STATUS = '" + ((int)Enumerators.ConvertSpector.Succeed).ToString().Trim() + "'").Length != dsStatus.Tables[0].Rows.Count &&
                        !(dsStatus.Tables[0].Select("CONVERSION_STATUS = '" + ((int)Enumerators.ConvertSpector.RequestRaised).ToString().Trim() + "'").Length == dsStatus.Tables[0].Rows.Count))
                    {
                        //This means some of the document conversion is sucessfull and request has been raised for others.

                        dsdetails = dsStatus.Clone();
                        dsdetails.Tables.Add();
                        for (int i = 0; i < dsStatus.Tables[0].Rows.Count; i++)
                            dsdetails.Tables[0].ImportRow(dsStatus.Tables[0].Rows[i]);
                        dsdetails.Tables[0].Columns["MESSAGE"].Caption = "Message";
                        dsdetails.Tables[0].Columns["DOCUMENT_NO"].Caption = "Document No";
                        dsdetails.Tables[0].Columns.Remove("CONVERSION_STATUS");

                        Utilities.frmMessageDetails objfrmMessageDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
                        objfrmMessageDetails.sShowMessage = "Some documents have been converted successfully. Request has been raised in the server for \r\nthe remaining document(s).";
                        objfrmMessageDetails.sDetailedMsg = "";
                        objfrmMessageDetails.UIFrom = "CREATE_SPECTER";
                        objfrmMessageDetails.oDsDetails = dsdetails;
                        objfrmMessageDetails.ShowDialog();
                    }
                    else if (dsStatus.Tables[0].Select("CONVERSION_STATUS = '" + ((int)Enumerators.ConvertSpector.RequestRaised).ToString().Trim() + "'").Length != 0)
                    {
                        DataRow[] dRows = null;
                        dRows = dsStatus.Tables[0].Select("CONVERSION_STATUS = '" + ((int)Enumerators.ConvertSpector.RequestRaised).ToString().Trim() + "'");
                        dsdetails = dsStatus.Clone();
                        dsdetails.Tables.Add();
                        for (int i = 0; i < dRows.Length; i++)
                            dsdetails.Tables[0].ImportRow(dRows[i]);
                        dsdetails.Tables[0].Columns["MESSAGE"].Caption = "Message";
                        dsdetails.Tables[0].Columns["DOCUMENT_NO"].Caption = "Document No";
                        dsdetails.Tables[0].Columns.Remove("CONVERSION_STATUS");

                        Utilities.frmMessageDetails objfrmMessageDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
                        objfrmMessageDetails.sShowMessage = MsgManager.GetMessage("M_8007") + "\r\n" + MsgManager.GetMessage("M_17198");
                        objfrmMessageDetails.sDetailedMsg = "";
                        objfrmMessageDetails.UIFrom = "CREATE_SPECTER";
                        objfrmMessageDetails.oDsDetails = dsdetails;
                        objfrmMessageDetails.ShowDialog();
                    }
                    else
                    {
                        // Reached when every row succeeded, and also when no row was selected:
                        // zero rows make the Succeed count equal the row count and give no
                        // RequestRaised rows.
                        MessageBox.Show(MsgManager.GetMessage("M_3633"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            catch (Exception Ex)
            {
                

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmCreatePDFrequest_Click", this.Name, "Document");
                }
                catch { }
            }

            finally
            {
                // Drops the helper reference on every exit, including the early return after a
                // client-side failure.
                objDocTools = null;
            }
        }

        private void tsmCopySpecterTask_Click(object sender, EventArgs e)
        {
            BulkCopyTaskSpecter();
        }

        /// <summary>
        /// Opens the multiple-comment dialog for the ITEM_IDs of all selected rows, with the
        /// association type CLIENTCOMMENT. iToMaintainRampView is 1 while this runs and is set back
        /// to 0 in finally on every exit. With no selection the user gets message M_2815, and any
        /// exception is shown in a message box.
        /// </summary>
        private void tsmBlkCComment_Click(object sender, EventArgs e)
        {
            int iRigorRequiredToMaintain = 0;
            try
            {
                GridView objview = gcObjets.DefaultView as GridView;
                DataRow objRow = null;
                int iType = -1;
                int iObjectID = -1;
                iToMaintainRampView = 1;
                DataTable dtToInsertRow = new DataTable();
                List<int> lstIObjectIds = new List<int>();
                DataSet dsSelections = new DataSet();
                int iDocID = 0;

                if (objview.SelectedRowsCount == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                #region Multiselect
                if ((objview.SelectedRowsCount >= 1))
                {
                    // The grid's DataSource is cast to DataView; any other source type throws, and
                    // the catch shows the error. Clearing the rows keeps only the schema, so the
                    // selected rows can be imported into the same columns.
                    dtToInsertRow = ((DataView)objview.DataSource).ToTable();
                    dtToInsertRow.Rows.Clear();
                    dsSelections.Merge(dtToInsertRow);

                    int[] distinctArray = objview.GetSelectedRows();
                    // A negative first row handle ends the method before any ID is collected.
                    if (distinctArray[0] < 0)
                        return;

                    for (int j = 0; j < distinctArray.Length; j++)
                    {
                        // A non-numeric ITEM_ID is added to the list as 0, because TryParse sets
                        // its output to 0 when it fails.
                        int.TryParse(objview.GetRowCellValue(distinctArray[j], "ITEM_ID").ToString(), out iDocID);
                        lstIObjectIds.Add(iDocID);
                        dsSelections.Tables[0].ImportRow(objview.GetDataRow(distinctArray[j]));
                        dsSelections.AcceptChanges();                       
                    }
                    if (distinctArray.Length != 0)
                    {
                        Document.frmMultipleAttachComments objCor = new Document.frmMultipleAttachComments(ref oTools, ref lstIObjectIds, NucleusEnumerators.Document.AssociationType.CLIENTCOMMENT);
                        objCor.StartPosition = FormStartPosition.CenterScreen;
                        objCor.ShowDialog();
                    }
                    
                }
                #endregion
                else
                {

                    objRow = objview.GetDataRow(objview.GetSelectedRows()[0]);
                    iType = Convert.ToInt32(objRow["LEVEL_NUMBER"].ToString());
                    iObjectID = Convert.ToInt32(objRow["ITEM_ID"].ToString());
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                iToMaintainRampView = 0;
            }
        }
        
        /// <summary>
        /// Delegates to RemovePFObject with the original sender and event arguments.
        /// </summary>
        private void tsmRemoveFromPersonalFolderTsk_Click(object sender, EventArgs e)
        {
            RemovePFObject(sender, e);
        }

        /// <summary>
        /// Shows comments for exactly one selected document. Selecting several rows shows message
        /// M_2666 and stops. The document's INT_REV_NO is read first; if that query fails or
        /// returns no row, iRevNo stays 0 and ViewComments is still called with 0. A negative
        /// result with a non-empty sErr is rethrown and logged.
        /// </summary>
        private void tsmViewComments_Click(object sender, EventArgs e)
        {
            GridView objview = gcObjets.DefaultView as GridView;
            DataRow objRow = null;
            int idocId = 0, iRevNo = 0;
            string[] strQuery = new string[1];
            DataSet objDS = new DataSet();
            string sErr = string.Empty;

            int iReturn = -1;
            try
            {
                if (objview.SelectedRowsCount == 0) return;
                objRow = objview.GetDataRow(objview.GetSelectedRows()[0]);

                if (objview.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2666"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                int.TryParse(objRow["ITEM_ID"].ToString(), out idocId);
                // idocId is an int parsed from ITEM_ID, so only a number is concatenated into the
                // query, and it is 0 when parsing failed.
                strQuery[0] = "*,SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + idocId;
                iReturn = oTools.GetData(oTools.Native, strQuery, ref objDS, ref sErr);
                if (iReturn == 1)
                {
                    if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(objDS.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRevNo);
                    }
                }
                // This uses Document.DocumentTools, a different type from the
                // Utilities.DocumentTools used for specter creation.
                Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);
                if (objDocTools.ViewComments(idocId, iRevNo, ref sErr) < 0 && sErr.Length > 0)
                    throw (new Exception(sErr));
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmViewComments_Click", this.Name, "Document");
                }
                catch { }
            }

        }

        #endregion Doc Context Menu
    }
}
