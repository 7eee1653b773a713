/*
 * Handles the explorer's context-menu and navigation actions: viewing one grid document, replacing
 * one or several, adding single or multiple documents, and opening the bulk-attach form. The grid
 * handlers read the selected row's LEVEL_NUMBER and ITEM_ID and act only on rows at level -999.
 * The single-add handler branches on whether the tree selection is a personal folder (object 27).
 * For a folder it resolves a genealogy key and order, chooses between a correspondence form and a
 * document form, and passes inherited folder properties through the shared oDsPFProperties2Inherit
 * field, which it clears in finally. Shared members such as oTools, sErr and iRet supply data
 * access, error text and return codes to these handlers.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using Shared;
using DevExpress.XtraGrid.Views.Grid;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form,IExplorer 
    {
        /// <summary>
        /// Opens the single selected grid row as a document. Selecting zero rows or several rows
        /// shows an information message and stops, so exactly one row reaches ViewDocument.
        /// </summary>
        private void tsmView_Click(object sender, EventArgs e)
        {
            try
            {
                GridView activeView = (GridView)gcObjets.DefaultView;
                DataRow drObject = null;
                int iLevel = -1;
                int iId = -1;
                int iDocType = 0;
                string otMessage = string.Empty;

                DataSet oDs = new DataSet();


                string[] sSql = new string[1];
                string sProcName = string.Empty;
                int iMode = 0; int iFileId = -1; int iThirdId = -1;
                Enumerators.ControlSettings.ViewerSettings oViewerSettings = new Enumerators.ControlSettings.ViewerSettings();
                oViewerSettings = Enumerators.ControlSettings.ViewerSettings.Maximize;


                if (activeView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if (activeView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2666"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The count is exactly one here, so GetSelectedRows()[0] is the only selected
                // handle. LEVEL_NUMBER and ITEM_ID go through ToString and then Convert.ToInt32,
                // so a blank or non-numeric value throws and ends in the catch message box.
                drObject = (DataRow)activeView.GetDataRow(activeView.GetSelectedRows()[0]);
                iLevel = Convert.ToInt32(drObject["LEVEL_NUMBER"].ToString());
                iId = Convert.ToInt32(drObject["ITEM_ID"].ToString());

                // DOC_TYPE is parsed with TryParse, so a missing or non-numeric value leaves
                // iDocType at 0 instead of throwing.
                int.TryParse(drObject["DOC_TYPE"].ToString(), out iDocType);

                // Only rows at level -999 are viewed; a row at any other level falls through with
                // no action.
                if (iLevel == -999)
                {
                    ViewDocument(iId);
                    if (iRet != 1)
                    {
                        if (otMessage.Trim().Length > 0)
                            MessageBox.Show(otMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

            }

            catch (Exception ex)
            {
                // Any failure, such as a missing column or a bad conversion, is shown to the user
                // as its message text.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Reloads the page details when the project selection changes. Errors are written to the
        /// error log under "WorkBreakDown" rather than shown, and a failure of the logging itself
        /// is swallowed, so the event never throws.
        /// </summary>
        private void cboProjectNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                FetchPageDetails();
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Replaces documents from the grid. One selected document row goes to ReplaceDocument,
        /// while several selected rows are gathered into a dataset and opened in the bulk replace
        /// dialog.
        /// </summary>
        private void tsmnuReplace_Click(object sender, EventArgs e)
        {
            try
            {
                GridView activeView = (GridView)gcObjets.DefaultView;
                DataRow drObject = null;
                int iLevel = -1;
                int iId = -1;

                bool blnMulti = false;
                int[] iRowIndex = null;

                if (activeView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // With more than one row selected, the full handle array is kept for the bulk
                // path, while the first handle still supplies the level.
                if (activeView.SelectedRowsCount > 1)
                {
                    blnMulti = true;
                    iRowIndex = activeView.GetSelectedRows();
                }

                // Level and id come from the first selected row only, so a multi-selection follows
                // the path that the first row's level picks.
                drObject = (DataRow)activeView.GetDataRow(activeView.GetSelectedRows()[0]);
                iLevel = Convert.ToInt32(drObject["LEVEL_NUMBER"].ToString());
                iId = Convert.ToInt32(drObject["ITEM_ID"].ToString());

                if (iLevel == -999 && !blnMulti)
                {

                    ReplaceDocument(iId);
                   
                }
                else if (iLevel == -999)
                {

                    string sErr = string.Empty;
                    DataSet oDsTemp = new DataSet();

                    DataTable dtDocGeno = new DataTable();
                    List<int> iList = new List<int>();
                    int iDocGenKey = 0;

                    // Clone copies only the bound table's schema, so ImportRow can add copies of
                    // the selected rows with the same columns without changing the table shown in
                    // the grid.
                    dtDocGeno = ((DataView)gcObjets.DataSource).Table.Clone();
                    
                    foreach (int i in iRowIndex)
                    {
                        dtDocGeno.ImportRow(activeView.GetDataRow(i));
                    }

                    oDsTemp.Tables.Add(dtDocGeno);

                    // Renaming ITEM_ID to IDOC_ID gives the dataset the column name that the loop
                    // below reads and that is passed on to GetData and the replace form.
                    if (dtDocGeno.Columns.Contains("ITEM_ID"))
                    {
                        oDsTemp.Tables[0].Columns["ITEM_ID"].ColumnName = "IDOC_ID";
                        oDsTemp.Tables[0].AcceptChanges();
                    }


                    string strSchema = "";
                    // Builds a comma-separated id list. For ids 12, 15 and 40 the loop gives
                    // "12,15,40," and the next step removes the trailing comma; an id that fails
                    // to parse contributes 0.
                    foreach (DataRow dr in oDsTemp.Tables[0].Rows)
                    {
                        int.TryParse(dr["IDOC_ID"].ToString(), out iDocGenKey);
                        strSchema = strSchema + iDocGenKey + ",";
                    }


                    // This branch needs at least two selected rows, so the string always has a
                    // last character to remove.
                    strSchema = strSchema.Remove(strSchema.Length - 1);
                    // GetData receives the id list and fills the dataset by reference, and that
                    // dataset is then handed to the replace dialog with BulkReplace.Doc_Document
                    // as its object type.
                    GetData(ref oDsTemp, strSchema,ref  sErr);

                    Document.frmMultipleReplace oForm = new Document.frmMultipleReplace(ref oTools, ref iList, ref oDsTemp);
                    oForm.ObjectType = Shared.Enumerators.BulkReplace.Doc_Document;
                    oForm.BringToFront();
                    // ShowDialog blocks until the replace dialog closes.
                    oForm.ShowDialog();
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Adds a single document from the tree's context menu. For a personal folder (object 27)
        /// it finds a genealogy key and possibly an order, then opens either the correspondence
        /// form or the document form. For any other node it passes the node's level and object type
        /// to AddNewItems.
        /// </summary>
        private void tsmAddSingleDoc_Click(object sender, EventArgs e)
        {
            int iGenoKey = -1;
            int iOrderId = -2;
            string sOrderNo = string.Empty;
            DataSet oDsPf = new DataSet();

            try
            {
                #region "Right Clickk Add in Doc, Ref From Doc, Reference on Document. When object is PFFolder"

                if (xtlExplorer.Selection.Count > 0)
                {
                    if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == 27)
                    {
                        int iFolderId = -1;
                        int iImgIndex = -1;
                        string[] sSql = new string[1];
                        DataSet oDs = new DataSet();

                        // The personal folder node's GENO_KEY is used as the folder id and stays
                        // -1 if it does not parse.
                        int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iFolderId);


                        if (xtlExplorer.Selection[0]["IMAGE_INDEX"] != null && xtlExplorer.Selection[0]["IMAGE_INDEX"].ToString().Trim() != string.Empty)
                        {
                            // The image index is reduced by one before it is compared with
                            // ProjectPFFolderTypes, so an image index of 3 compares as 2. A
                            // missing or blank index leaves -1.
                            int.TryParse(xtlExplorer.Selection[0]["IMAGE_INDEX"].ToString().Trim(), out iImgIndex);
                            iImgIndex = iImgIndex - 1;
                        }

                        // Outgoing correspondence folders take their genealogy key, order and
                        // inherited folder data from ShowInheritRulePF. A false return is raised
                        // as an exception with sErr, which the final catch shows to the user.
                        if (iImgIndex == (int)(NucleusEnumerators.ProjectPFFolderTypes.OutgoingCorrespondenceFolder))
                        {
                            if (!(oTools.oIShowObj.ShowInheritRulePF(iFolderId, ref iGenoKey, ref iOrderId, ref sOrderNo, ref oDsPf, ref sErr))) throw new Exception(sErr);
                        }
                        else
                        {

                            // Other folder types look up GENO_KEY directly in PERSONAL_FOLDER,
                            // using the same "*," query prefix as the other GetData call here.
                            // iGenoKey stays -1 when no row comes back.
                            sSql[0] = "*,SELECT FOLDER_ID, GENO_KEY FROM PERSONAL_FOLDER WHERE FOLDER_ID=" + iFolderId;
                                    if (oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr) > 0)
                                      {
                                          if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                                          {
                                              int.TryParse(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                                          }
                                      }
                        }


                        // Fills the shared oDsPFProperties2Inherit and can update the genealogy
                        // key, order id and order number by reference, after the key lookups
                        // above.
                        oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderId, iImgIndex, ref oDsPFProperties2Inherit, ref iGenoKey, ref iOrderId, ref sOrderNo);

                        bool blnCorres = false;

                        DataSet oTempDs = new DataSet();

                        // Correspondence mode is chosen when the DP_LEVEL_DOC row has a positive
                        // GENO_CORRES, or when no row is returned and the node's LEVEL_CODE is
                        // Drafts, Inbox or Sent Items. A GetData result of -1, or a genealogy key
                        // that is not positive, keeps the plain document form.
                        if (iGenoKey > 0)
                        {
                             sSql[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey;

                            iRet = oTools.GetData(oTools.Native, sSql,ref  oTempDs,ref sErr);

                            if (iRet != -1)
                            {
                                if (oTempDs != null && oTempDs.Tables.Count > 0 && oTempDs.Tables[0].Rows.Count > 0)
                                {
                                    // The empty-string test comes before Convert.ToInt32, so a
                                    // blank GENO_CORRES short-circuits instead of throwing.
                                    if (oTempDs.Tables[0].Rows[0]["GENO_CORRES"] != null && oTempDs.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(oTempDs.Tables[0].Rows[0]["GENO_CORRES"].ToString()) > 0)
                                      {
                                          blnCorres = true;
                                      }
                                }
                                else
                                {
                                    if (xtlExplorer.Selection[0]["LEVEL_CODE"].ToString() == "2.Drafts" || xtlExplorer.Selection[0]["LEVEL_CODE"].ToString() == "1.Inbox" || xtlExplorer.Selection[0]["LEVEL_CODE"].ToString() == "3.Sent Items")
                                      {
                                          blnCorres = true;
                                      }
                                }
                            }
                        }

                        if (blnCorres)
                        {
                            Correspondence.frmNewCorrespondence oFormCorres = new Correspondence.frmNewCorrespondence(ref oTools);

                            // FolderID is passed only when the node's object is PersFolder.
                            if ((Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"] == Enumerators.Objects.PersFolder)
                                oFormCorres.FolderID = iFolderId;

                            oFormCorres.DocGenKey = iGenoKey;
                            oFormCorres.CallingFromExplore = 1;
                            oFormCorres.bGenoFromPFExist = true;

                            if (iOrderId > 0)
                            {
                                oFormCorres.OrderID = iOrderId;
                                oFormCorres.OrderNo = sOrderNo;
                                oFormCorres.bOrderFromPFExist = true;
                            }
                            oFormCorres.InheritPrsnlFolder = oDsPf;
                            oFormCorres.PFProperties2Inherit = oDsPFProperties2Inherit;
                            oFormCorres.CallingFromWorksspace = 1;

                            // When files are queued, only the first path in scFileList goes to the
                            // correspondence form.
                            if (scFileList != null && scFileList.Count > 0)
                            {
                                oFormCorres.FilePath = scFileList[0];
                            }
                            oFormCorres.ShowDialog();
                        }
                        else
                        {
                              Document.frmAddDocument oForm = new Document.frmAddDocument(ref oTools);
                              oForm.FolderID = iFolderId;

                              // Genealogy key and order are set only when positive, and each is
                              // flagged as coming from the folder.
                              if (iGenoKey > 0)
                              {
                                  oForm.DocGenKey = iGenoKey;
                                  oForm.bGenoFromPFExist = true;
                              }

                              if (iOrderId > 0)
                              {
                                  oForm.OrderID = iOrderId;
                                  oForm.OrderNo = sOrderNo;
                                  oForm.bOrderFromPFExist = true;
                              }
                              oForm.InheritPrsnlFolder = oDsPf;
                              oForm.PFProperties2Inherit = oDsPFProperties2Inherit;
                              oForm.CallingFromWorksspace = 1;
                              oForm.BringToFront();
                              oForm.ShowDialog();
                        }
                        // Runs after whichever form was shown has closed.
                        RefreshRightClick();


                    }
                    else
                    {

                        if (xtlExplorer.Selection.Count == 0 && xtlExplorer.Selection[0] == null) return;

                        int iLevelNumber = -1;
                        string sMessage = string.Empty;
                        iLevelNumber = Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);

                        Enumerators.Objects iObjectType;

                        // Organization/Entity
                        if (iLevelNumber == -2)
                        {
                            iObjectType = Enumerators.Objects.Entity;
                        }
                        else
                        {
                            // The OBJECT cell is cast straight to the enum, so it must hold a
                            // boxed value of the enum's underlying type; a boxed string would
                            // throw InvalidCastException.
                            iObjectType = (Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                        }

                        // No project type applies here, so the enum's default value is passed.
                        AddNewItems(iLevelNumber, iObjectType, default(Enumerators.Project_Type), ref sMessage);
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Clearing the shared inheritance dataset in finally, whether a form ran or an
                // exception occurred, keeps a later add from seeing properties prepared for an
                // earlier folder.
                oDsPFProperties2Inherit = null;
            }
        }
        /// <summary>
        /// Checks edit access on the selected project before adding several documents. A denied
        /// check shows sErr and stops, and any exception is discarded without a message.
        /// </summary>
        private void tsmAddMultipleDoc_Click(object sender, EventArgs e)
        {
            WSecurity.CSecurity oSecure = new WSecurity.CSecurity(ref oTools);

            bool bPermission = false;
            int iProjId = -1;
            #region "Securty check: Does user have access on project"

            try
            {
                LevelManager.LevelSecurity oSecureP = new LevelManager.LevelSecurity(ref oTools);

                    // The project id is read from GENO_KEY only while the folders group is
                    // expanded and the selected node is not a personal folder; otherwise it stays
                    // -1.
                    if (nbgFolders.Expanded)
                    {
                        if (xtlExplorer.Selection.Count > 0)
                        {
                            if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == 27)
                            {
                                int iFolderId = -1;
                                string[] sSql = new string[1];
                                DataSet oDs = new DataSet();

                                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iFolderId);
                            }
                            else
                            {
                                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iProjId);
                            }
                        }
                    }

                    if ((Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"] != Enumerators.Objects.PersFolder)
                    {
                        // The genealogy security check runs only for project ids above 1. With an
                        // id of -1 or 1, AddMultipleDocumentFromDoc is called without it.
                        if (iProjId > 1)
                        {
                            bPermission = oSecure.SM_CheckGenealogySecurity((NucleusEnumerators.Nucleus_Objects)(NucleusEnumerators.Nucleus_Objects.Project), iProjId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Security_Edit, ref sErr);
                            if (bPermission == false)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }

                AddMultipleDocumentFromDoc(iProjId);
            }
            catch (Exception) { }

            #endregion
          
        }
        private void tsmiFolders_Click(object sender, EventArgs e)
        {
            try
            {

            }
            catch { }
        }
        /// <summary>
        /// Opens the bulk attach form under this form's MDI parent. The existing instance is reused
        /// unless it is null or disposed, so repeated clicks bring back the same window; errors are
        /// ignored.
        /// </summary>
        private void nbiBulkAttachSpector_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DataTable tempview = new DataTable();
            bool blnMDIChild = true;

            try
            {
                // A new instance is built with an empty DataTable and the fixed arguments false, 0
                // and 1.
                if (oBulkAttach == null || oBulkAttach.IsDisposed) oBulkAttach = new Document.frmBulkAttachSpector(false,ref oTools, 0, 1, tempview);
                UIOperations.Load(oBulkAttach.Text, oBulkAttach, ref blnMDIChild);
                oBulkAttach.MdiParent = this.MdiParent;
                oBulkAttach.Show();
            }
            catch (Exception)
            {

            }
        }

    }
}
