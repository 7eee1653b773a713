/*
 * Opens the object behind the explorer's selected grid row. ViewBOM builds or reuses a
 * product-structure window once the user passes security checks on the BOM and its part.
 * OpenObjectDetails decides what a double-click does from the row's data. Depending on that data
 * it moves the tree to a matching node, goes to a folder, or opens a document, correspondence,
 * task or other screen. The choice of operation for documents comes from a cached setting or a
 * prompt. Form-level state such as iOperation, iRet, iGeno_Key and bToCcUsers is shared between
 * these methods, and iOperation is reset to 0 after each OpenObjectDetails call so the next
 * double-click starts from the cache again. CheckCachedOptionForTask runs the same
 * cached-or-prompted choice for tasks in a short bounded loop.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using WSecurity;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using Document;
using Transmittal;
using ChangeManagement;
using WorkBreakdown;
using WBizLogics;
    
namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        
        # region Additional Declarations
        /// <summary>
        /// Opens the product-structure window for the first selected grid row. It needs a
        /// selection, reuses an already open window with the same key, then checks Use access on
        /// the BOM and View access on its part, and finally picks the view mode from the last
        /// cached BOM view. Any exception thrown inside the try is caught with no message, so a
        /// failed lookup or conversion simply ends the method.
        /// </summary>
        private void ViewBOM()
        {
            bool bClose = true;
            // Receives the last cached view code: -1, -2 and -3 select constructor modes 0, 1 and
            // 2, and any other value falls to mode 1.
            int iBOMResult = 0;
            int iItemID1 = 0;
            int iGeno = -1;
            // iRet is form-level state shared with other methods; it is set here and overwritten
            // by GetLastCachedBOMView before it is tested.
            iRet = -1;
            int iBOM = -1;
            string serror_message = string.Empty;
            string sProductRevNo = string.Empty;
            CEnum.BOMCategory oTtype = CEnum.BOMCategory.Product;
            BOM.BOMUtilities oBomUtil = new BOM.BOMUtilities(ref oTools);

            CSecurity oCsecurity = new WSecurity.CSecurity(ref oTools);
            bool bFlag = false;
            //  PROCEDURE STARTS FROM HERE
            try
            {
                // If the grid's default view is not a GridView the cast gives null, the next
                // access throws, and the empty catch ends the method without a message.
                DevExpress.XtraGrid.Views.Grid.GridView dvxgvDocuments = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow dr = null;
                string sItemNo = string.Empty;
                //  CHECKS WHETHER ANY ROW IS SELECTED
                if (dvxgvDocuments.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Only the first selected row is used, even when several are selected;
                // GetSelectedRows returns row handles that GetDataRow maps back to the DataRow.
                dr = dvxgvDocuments.GetDataRow(dvxgvDocuments.GetSelectedRows()[0]);

                // ITEM_ID holds the BOM id for this grid; a blank or non-numeric value makes
                // Convert.ToInt32 throw, which the outer catch absorbs.
                iBOM = System.Convert.ToInt32(dr["ITEM_ID"].ToString());
                sItemNo = dr["ITEM_NO"].ToString();
                UIOperations oFormValid = new UIOperations();


                // The search key is the same string later set as Text and Tag of the new window. A
                // result below 1 means no open window was found and a new one is built; otherwise
                // nothing else happens here.
                if ((oFormValid.ShowExistingForm("ProductStructure-" + sItemNo)) < 1)
                {
                    // The first of two security gates is Use access on the BOM object itself. On
                    // denial serror_message holds the text that is shown to the user.
                    bFlag = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iBOM, oTools.LoginName, CSecurity.SecurityAccess.Use, ref serror_message);
                    if (!bFlag)
                    {
                        MessageBox.Show(serror_message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        WBizLogics.CBom pBOM = new WBizLogics.CBom();
                        // Cleared so that the part lookup starts from an empty message, not from
                        // text left by the security check.
                        serror_message = string.Empty;
                        // The part id (iItemID1) and product revision number are looked up from
                        // the BOM. Only Success continues; any other return code shows message
                        // M_6064 and stops.
                        if (pBOM.GetPartIDByBOM(iBOM, ref iItemID1, ref sProductRevNo, ref serror_message) == CEnum.ReturnCodes.Success)
                        {
                            // The second gate is View access on the part master found for this
                            // BOM.
                            bFlag = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PartMaster, iItemID1, oTools.LoginName, CSecurity.SecurityAccess.View, ref serror_message);
                            if (!bFlag)
                            {
                                MessageBox.Show(serror_message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // The category comes from the first selected node of the explorer tree,
                        // not from the grid row: OBJECT_CATEGORY 0 gives Product and any other
                        // number gives ProductRevision. An empty tree selection throws and is
                        // absorbed by the catch.
                        if (System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 0)
                            oTtype = CEnum.BOMCategory.Product;
                        else
                            oTtype = CEnum.BOMCategory.ProductRevision;
                        // The GENO_KEY of that same tree node is passed on to the window as
                        // iGenoKey.
                        iGeno = System.Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                        BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);		    //code edit for usability enhancement 5 for checking lastly cached view
                        // Any return other than 1 is turned into an exception, which the catch
                        // swallows, so no window opens.
                        iRet = oBOMUtilities.GetLastCachedBOMView(ref iBOMResult, ref serror_message);
                        if (iRet != 1) throw new Exception(serror_message);
                        //code added for usability enhancement -5 for checking lastly viewed bomview
                        if (iBOMResult == -1)
                        {
                            BOM.frmBOMExplorerComprehensiveView oBOMExplorer = new BOM.frmBOMExplorerComprehensiveView(0, ref oTools, BOM.frmBOMExplorerComprehensiveView.CalledFrom.FROM_CHANGE_MANAGEMENT);
                            oBOMExplorer.iParentBOMId = iBOM;
                            oBOMExplorer.eBOMCategory = oTtype;
                            oBOMExplorer.iGenoKey = iGeno;
                            // Text and Tag carry the same "ProductStructure-<item no>" key that
                            // ShowExistingForm searched for, so the next request for this item
                            // finds this window instead of creating another.
                            oBOMExplorer.Text = "ProductStructure-" + sItemNo;
                            oBOMExplorer.Tag = "ProductStructure-" + sItemNo;
                            // The window is registered with UIOperations under its title before it
                            // is parented and shown.
                            UIOperations.Load(oBOMExplorer.Text, oBOMExplorer, ref bClose);
                            // The BOM window becomes an MDI child of the same parent as this
                            // explorer.
                            oBOMExplorer.MdiParent = this.MdiParent;
                            oBOMExplorer.Show();

                        }
                        else if (iBOMResult == -2)
                        {
                            BOM.frmBOMExplorerComprehensiveView oBOMExplorer = new BOM.frmBOMExplorerComprehensiveView(1, ref oTools, BOM.frmBOMExplorerComprehensiveView.CalledFrom.FROM_CHANGE_MANAGEMENT);
                            oBOMExplorer.iParentBOMId = iBOM;
                            oBOMExplorer.eBOMCategory = oTtype;
                            oBOMExplorer.iGenoKey = iGeno;
                            oBOMExplorer.Text = "ProductStructure-" + sItemNo;
                            oBOMExplorer.Tag = "ProductStructure-" + sItemNo;
                            UIOperations.Load(oBOMExplorer.Text, oBOMExplorer, ref bClose);
                            oBOMExplorer.MdiParent = this.MdiParent;
                            oBOMExplorer.Show();
                        }
                        else if (iBOMResult == -3)
                        {
                            //for colored
                            BOM.frmBOMExplorerComprehensiveView oBOMExplorer = new BOM.frmBOMExplorerComprehensiveView(2, ref oTools, BOM.frmBOMExplorerComprehensiveView.CalledFrom.FROM_CHANGE_MANAGEMENT);
                            oBOMExplorer.iParentBOMId = iBOM;
                            oBOMExplorer.eBOMCategory = oTtype;
                            oBOMExplorer.iGenoKey = iGeno;
                            oBOMExplorer.Text = "ProductStructure-" + sItemNo;
                            oBOMExplorer.Tag = "ProductStructure-" + sItemNo;
                            UIOperations.Load(oBOMExplorer.Text, oBOMExplorer, ref bClose);
                            oBOMExplorer.MdiParent = this.MdiParent;
                            oBOMExplorer.Show();
                        }
                        else // otherwise open the default BOM view
                        {
                            BOM.frmBOMExplorerComprehensiveView oBOMExplorer = new BOM.frmBOMExplorerComprehensiveView(1, ref oTools, BOM.frmBOMExplorerComprehensiveView.CalledFrom.FROM_CHANGE_MANAGEMENT);
                            oBOMExplorer.iParentBOMId = iBOM;
                            oBOMExplorer.eBOMCategory = oTtype;
                            oBOMExplorer.iGenoKey = iGeno;
                            oBOMExplorer.Text = "ProductStructure-" + sItemNo;
                            oBOMExplorer.Tag = "ProductStructure-" + sItemNo;
                            UIOperations.Load(oBOMExplorer.Text, oBOMExplorer, ref bClose);
                            oBOMExplorer.MdiParent = this.MdiParent;
                            oBOMExplorer.Show();
                        }

                    }
                    oFormValid = null;
                }

                
            }
            catch
            {
            }
            finally
            {
                serror_message = null;
                oBomUtil = null;
            }
        }

        /// <summary>
        /// Generate BOM window will be shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmGenerateBOM_Click(object sender, EventArgs e)
        {
            ShowGenerateBOM();
        }

        /// <summary>
        /// Show User Log Reports
        /// </summary>
        private void nbiUserLogReport_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowUserLog();
        }

        /// <summary>
        /// Show Operation Log Reports
        /// </summary>
        private void nbiOperationsLog_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowOperationLog();
        }


        private void modifiedToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles opening the first selected grid row. It first rejects recycle-bin tree nodes and
        /// reads the row's type and keys, resolving document ids by sub-type. Shortcut rows and
        /// smart-folder rows are then sent to the tree. Rows whose LEVEL_NUMBER is not -999 only
        /// move the tree to a matching node. Other rows go to a folder, or open a document,
        /// correspondence, task or other screen. Exceptions are shown as information messages, and
        /// iOperation is always reset to 0 in finally.
        /// </summary>
        private void OpenObjectDetails()
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode oNode = null;
            bool bClose = true;
            bool bIsCreator = false;
            string serror_message = string.Empty;
            Utilities.DocumentTools oDocTools;
            Utilities.WBSPublicTools oUtilPublicTools = new Utilities.WBSPublicTools(ref this.oTools);

            try
            {
                Shared.Enumerators.Objects eObjecttype;

                DevExpress.XtraGrid.Views.Grid.GridView dvxgvDocuments = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow dr = null;

                int iLevelNo = -1;
                int iObjKey = -1;
                int iDocIDOCID = -1;
                int iMainDocId = -1;
                int sItemID = -1;

                string sName = string.Empty;
                string sDescription = string.Empty;

                // iGeno_Key is form-level state taken from the first selected tree node. If
                // TryParse fails it leaves 0, which skips the recycle-bin test below. An empty
                // tree selection throws here and is reported by the outer catch.
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iGeno_Key);

               
                // Only positive keys are tested with IsRecycleBinType; items in the recycle bin
                // are never opened from here.
                if (iGeno_Key > 0 && IsRecycleBinType(iGeno_Key)) return;//dont allow to view the recycle bin items

                if (dvxgvDocuments == null)
                    return;

                if (dvxgvDocuments.SelectedRowsCount == 0)
                {
                    return;
                }

                dr = dvxgvDocuments.GetDataRow(dvxgvDocuments.GetSelectedRows()[0]);

                // The OBJECT column is cast straight to the enum, so a number with no named member
                // still casts and ends up in the final OpenScreens branch.
                eObjecttype = (Shared.Enumerators.Objects)System.Convert.ToInt32(dr["OBJECT"].ToString());

                // PROJECT_ENQUIRY is read only for correspondence rows and only when the column
                // exists. It goes into the form-level iProjectEnquiry and becomes 0 if the value
                // does not parse.
                if (eObjecttype == Shared.Enumerators.Objects.Correspondence)
                {
                    if (dr.Table.Columns.Contains("PROJECT_ENQUIRY"))
                    {
                        int.TryParse(dr["PROJECT_ENQUIRY"].ToString(), out iProjectEnquiry);
                    }
                }


                // LEVEL_NUMBER and OBJECT_KEY are required: a blank value makes Convert throw, and
                // the outer catch shows the message.
                iLevelNo = System.Convert.ToInt32(dr["LEVEL_NUMBER"].ToString());
                iObjKey = System.Convert.ToInt32(dr["OBJECT_KEY"].ToString());

                // The sub-type is read from the selected tree node, not from the grid row, so
                // every row in the grid is treated with the sub-type of the current tree
                // selection.
                int iDocumentSubType = 0;
                //HTC;IR;TC;PL;GRFX;PDF;OFFC;SHP
                int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out iDocumentSubType);
                // For sub-types 1 to 4, iMainDocId is ITEM_ID and sItemID is the attachment id if
                // ATTACHMENT_IDOC_ID is not blank, otherwise the main id. Example: ITEM_ID 40 with
                // attachment 95 gives main 40 and item 95; with a blank attachment both are 40.
                if (iDocumentSubType == 3 || iDocumentSubType == 4 || iDocumentSubType == 1 || iDocumentSubType == 2)
                {
                    int.TryParse(dr["ITEM_ID"].ToString(), out iMainDocId);
                    // If the grid has no ATTACHMENT_IDOC_ID column, the indexer throws and the
                    // inner catch leaves sItemID at -1 while iMainDocId keeps the ITEM_ID already
                    // parsed.
                    try
                    {
                        if (dr["ATTACHMENT_IDOC_ID"].ToString().Trim().Length > 0)
                            int.TryParse(dr["ATTACHMENT_IDOC_ID"].ToString(), out sItemID);
                        else
                            sItemID = iMainDocId;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // For sub-types 5, 6 and 7 the main document comes from MAIN_DOC_IDOC_ID and
                    // the item from ITEM_ID; all other sub-types use ITEM_ID only.
                    if (iDocumentSubType == 5 || iDocumentSubType == 7 || iDocumentSubType == 6)
                    {
                        int.TryParse(dr["MAIN_DOC_IDOC_ID"].ToString(), out iMainDocId);
                        int.TryParse(dr["ITEM_ID"].ToString(), out sItemID);
                    }
                    else
                    {
                        int.TryParse(dr["ITEM_ID"].ToString(), out sItemID);
                    }
                }

                //Code added for usability enhancement-1 
                int iShortCut = 0;
                // For a shortcut row, the tree node whose GENO_KEY equals the row's ITEM_ID is
                // looked up. If that node's OBJECT matches the row's type, the node is expanded,
                // focused and selected, and the method returns without opening anything. If no
                // node is found or the type differs, the normal open path continues below.
                int.TryParse(dr["SHORTCUT"].ToString(), out iShortCut);
                if (iShortCut == 1)
                {
                    if (oTools.ConvertToInt(dr["SHORTCUT"].ToString()) == 1)
                    {
                        int iItemId = 0;
                        int.TryParse(dr["ITEM_ID"].ToString(), out iItemId);
                        oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iItemId);
                        if (oNode != null)
                        {
                            string sType = oNode.GetValue("OBJECT").ToString();
                            if (oTools.ConvertToInt(sType) == (int)eObjecttype)
                            {
                                oNode.Expanded = true;
                                xtlExplorer.FocusedNode = oNode;
                                oNode.Selected = true;
                                this.xtlExplorer.Refresh();
                                return;
                            }
                        }
                    }
                }
                //End Code added for usability enhancement-1 
                
                iDocIDOCID = sItemID;
                // ITEM_NO is required. ITEM_DESCR is optional: if the column is missing the catch
                // leaves the description empty.
                sName = dr["ITEM_NO"].ToString();
                try
                {
                    sDescription = dr["ITEM_DESCR"].ToString();
                }
                catch
                {
                }

                //  CHECK THE OBJECT TYPE TO OPEN CORRESPONDING EDITOR

                if (eObjecttype == Shared.Enumerators.Objects.Project || eObjecttype == Shared.Enumerators.Objects.Document)
                {
                    //For project tree.

                    if (dr.Table.Columns.Contains("ORDER_ID"))
                        iProjectId = dr["ORDER_ID"] != DBNull.Value ? System.Convert.ToInt32(dr["ORDER_ID"].ToString()) : -2; //POP1

                    //Getting the InternalRevisionNumber & tagging into member field of the document.
                    if (dr.Table.Columns.Contains("INT_REV_NO"))
                        iSelectedDocRevNo = System.Convert.ToInt32(dr["INT_REV_NO"].ToString());
                    // end
                    if (sDescription.Length > 0)
                    {
                        // For project and document rows, iProjectId (-2 when ORDER_ID is null) and
                        // iSelectedDocRevNo from INT_REV_NO are also stored for later use, such as
                        // the spec viewer. The caption gets the description appended: ITEM_NO
                        // "D-1" with description "Spec" becomes "D-1[Spec]", the name later passed
                        // to OpenScreens.
                        sName = sName + "[" + sDescription + "]";
                    }
                }

                // Smart-folder rows never open an editor; this block always returns. It marks the
                // explorer as coming from a personal folder and sets the address text. When the
                // tree has nodes, the object type is re-read from the selected tree node's
                // OBJECT_CATEGORY.
                if (eObjecttype == Shared.Enumerators.Objects.Organize_folder)
                {
                    isFromPersonalFolder = true;
                    tsComboAddress.Text = "Smart Folders";
                    if (xtlExplorer.Nodes.Count > 0)
                    {
                        if (xtlExplorer.Selection.Count > 0)
                            eObjecttype = (Shared.Enumerators.Objects)Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                        else
                            eObjecttype = Shared.Enumerators.Objects.Organize_folder;

                        // For any row other than the "Smart Folders" root, the tree node whose
                        // GENO_KEY equals the resolved id is expanded, focused and selected. If no
                        // node is found, warning M_8119 is shown.
                        if (sDescription != "Smart Folders")
                        {
                            //if some item is selected in the list
                            oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iDocIDOCID);
                            if (oNode != null)
                            {

                                string sType = oNode.GetValue("OBJECT").ToString();

                                if (oTools.ConvertToInt(sType) == (int)eObjecttype)
                                {
                                }
                                oNode.Expanded = true;
                                xtlExplorer.FocusedNode = oNode;
                                oNode.Selected = true;
                                this.xtlExplorer.Refresh();
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_8119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            //added on 26/6/2010
                            try
                            {
                                int iId = 0;
                                int.TryParse(dr["ITEM_ID"].ToString(), out iId);
                                // At this point oNode is non-null only when the shortcut lookup
                                // above found a node whose type did not match, so for ordinary
                                // rows this block does nothing.
                                if (oNode != null)
                                {
                                    oNode.Expanded = true;
                                    xtlExplorer.FocusedNode = oNode;
                                    oNode.Selected = true;
                                    this.xtlExplorer.Refresh();
                                    return;
                                }
                            }
                            catch { }

                        }

                    }
                    else
                    {
                        // With an empty tree the grid is cleared and message M_4012 is shown
                        // before returning.
                        gcObjets.DataSource = null;
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4012"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    return;
                }// end of if


                // Only rows with LEVEL_NUMBER -999 reach the opening logic below. Any other level
                // just looks for the tree node whose GENO_KEY equals ITEM_ID and focuses it; if
                // none is found, or the lookup throws, nothing opens.
                if (iLevelNo != -999)
                {
                    try
                    {
                        int iOrgId = 0;
                        int.TryParse(dr["ITEM_ID"].ToString(), out iOrgId);
                        //if some item is selected in the list
                        oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iOrgId);
                        if (oNode != null)
                        {
                            oNode.Expanded = true;
                            xtlExplorer.FocusedNode = oNode;
                            oNode.Selected = true;
                            this.xtlExplorer.Refresh();
                            return;
                        }
                    }
                    catch
                    {

                    }
                }
                else if (iObjKey == 1)
                {

                    // A -999 row with OBJECT_KEY 1 moves the explorer to the folder with the
                    // resolved id instead of opening an editor.
                    GotoFolder(iDocIDOCID);
                }
                else
                {

                    if (eObjecttype == Shared.Enumerators.Objects.Document || eObjecttype == Shared.Enumerators.Objects.Project)
                    {
                        // iOperation is form-level state. A value of 0 means no choice has been
                        // made yet, so the cached double-click choice is read first.
                        oDocTools = new Utilities.DocumentTools(ref this.oTools);

                        if (iOperation == 0)
                        {
                            oDocTools.GetCachedOperation(ref iOperation ,ref serror_message);
                        }
                        #region Spec viewer for sub categories
                        // A cached spec-viewer choice (3) is not used for sub-types 1 to 4. It is
                        // reset to 0 so the user is asked instead.
                        if (iOperation == 3)
                        {
                            switch (iDocumentSubType)
                            {
                                case 3:case 4:case 1:case 2: iOperation = 0;
                                    break;
                            }
                        }    
                        #endregion
                        // If no choice is known yet, the user is asked. bAssoc is false for
                        // sub-types 1 to 4 and passed to the prompt. Example: sub-type 2 with
                        // cached choice 3 becomes 0, then a prompt with bAssoc false is shown.
                        if (iOperation == 0)
                        {
                            bool bAssoc = true;
                            switch (iDocumentSubType) 
                            {
                                case 3: case 4: case 1: case 2 :bAssoc=false; 
                                    break;
                            }
                            oDocTools.ShowMessageForDoubleClickOperation(ref iOperation, ref serror_message, bAssoc);
                        }

                        //View Linked Doucuments Details
                        if (iOperation == 2)
                        {
                            // For operation 2, sub-types 1 to 4 show the associated document. A
                            // return of 0 from either helper raises an ApplicationException and a
                            // negative return raises an Exception, and both are shown by the outer
                            // catch.
                            switch (iDocumentSubType)
                            {
                                case 3: case 4: case 1: case 2 : 
                                    DataRow oRow = null;
                                    iRet = GetSelectedDatarow(ref oRow, ref serror_message);
                                    if (iRet == 0) throw new ApplicationException(serror_message);
                                    if (iRet < 0) throw new Exception(serror_message);
                                    iRet = ViewAssociatedDocument(oRow, ref serror_message);
                                    if (iRet == 0) throw new ApplicationException(serror_message);
                                    if (iRet < 0) throw new Exception(serror_message);
                                    break;

                                default :


                                    // For other sub-types, the code checks whether the document is
                                    // a sub-correspondence, meaning CORR_SOURCE in the first
                                    // returned row is above 0. When GetData returns -1 or there
                                    // are no rows, bIsSubCorr stays false and the document opens
                                    // through ViewDocument.
                                    string[] asQuery = new string[1];
                                    DataSet oDataSet = new DataSet();
                                    asQuery[0] = @"*,SELECT GENO_CORRES,CORR_SOURCE FROM DP_LEVEL_DOC dpd inner join doc_info di on di.geno_key=dpd.geno_key WHERE di.idoc_id = " + iDocIDOCID;//comb 2
                                    string sError = string.Empty;
                                    bool bIsSubCorr = false;
                                    iRet = oTools.GetData(oTools.Native, asQuery, ref oDataSet, ref sError);
                                    if (iRet != -1)
                                    {
                                        if (oDataSet != null)
                                        {
                                            if (oDataSet.Tables.Count > 0)
                                            {
                                                if (oDataSet.Tables[0].Rows.Count > 0)
                                                {
                                                    if (oDataSet.Tables[0].Rows[0]["CORR_SOURCE"] != null && oDataSet.Tables[0].Rows[0]["CORR_SOURCE"].ToString() != string.Empty && Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CORR_SOURCE"].ToString()) > 0)
                                                    {
                                                        bIsSubCorr = true;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    if (bIsSubCorr)
                                    {

                                        // The user counts as the creator when the login name
                                        // equals the name returned by CheckCreator for this id.
                                        if (CheckCreator(iDocIDOCID) == oTools.LoginName)
                                            bIsCreator = true;

                                        //added on 30-09-10 for checking the rights of the correspondence
                                        bool bCorr = false;
                                        bool bFetchMode = false;
                                        string[] updateQry = new string[2];
                                        DataSet ds = new DataSet();
                                        // Both queries run in one GetData call and only match
                                        // correspondence in either compose-with-draft capture
                                        // mode. Table 0 gives CAN_VIEW_AUTO_DRAFT_TO_ALL; a value
                                        // above 0 sets bCorr. Any row in table 1 sets bFetchMode.
                                        updateQry[0] = string.Concat("*,SELECT CAN_VIEW_AUTO_DRAFT_TO_ALL FROM DP_LEVEL_DOC DPD INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DPD.GENO_KEY "
                                                                 , " INNER JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID WHERE DC.IDOC_ID = ", iDocIDOCID, "  AND (DC.FETCH_MODE=", (int)CEnum.CaptureMode.Compose_with_status_draft, " OR DC.FETCH_MODE=", (int)CEnum.CaptureMode.Compose_without_status_draft, ")");
                                        updateQry[1] = string.Concat("*,SELECT FETCH_MODE FROM DOC_CORRESPONDENCE WHERE (FETCH_MODE=", (int)CEnum.CaptureMode.Compose_with_status_draft, " OR FETCH_MODE=", (int)CEnum.CaptureMode.Compose_without_status_draft, ") AND IDOC_ID = ", iDocIDOCID);
                                        string s_errMsg = string.Empty;
                                        iRet = oTools.GetData(oTools.Native, updateQry, ref ds, ref s_errMsg);
                                        if (iRet != -1)
                                        {
                                            if (ds != null)
                                            {
                                                if (ds.Tables.Count > 0)
                                                {
                                                    if (ds.Tables[0].Rows.Count > 0)
                                                    {
                                                        if (ds.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"] != null && ds.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString() != string.Empty
                                                            && Convert.ToInt32(ds.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString()) > 0)
                                                        {
                                                            bCorr = true;
                                                        }
                                                    }
                                                    if (ds.Tables.Count > 1)
                                                    {
                                                        if (ds.Tables[1].Rows.Count > 0)
                                                        {
                                                            bFetchMode = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // end 
                                        bool bFlag = false;
                                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);

                                        // A negative result throws. A result of 0 opens the
                                        // editable correspondence form when the user is the
                                        // creator or bCorr is set, and otherwise raises M_17425. A
                                        // result of 1 opens the read-only mail preview. Other
                                        // values fall through to the break.
                                        iRet = oDocumentTools.CheckCorresSentForReview(iDocIDOCID, ref bFlag, ref serror_message);
                                        if (iRet < 0) throw new Exception(serror_message);
                                        if (iRet == 0 && (bIsCreator || bCorr))
                                        {
                                            WSecurity.Tools oWTools = new WSecurity.Tools(ref this.oTools);
                                            bool bAccessFlag = false;
                                            // The security object is created only if it is null. A
                                            // denial that carries a message throws; a denial with
                                            // an empty message still lets the form open.
                                            if (oCsecurity == null)
                                                oCsecurity = new WSecurity.CSecurity(ref oTools);

                                            bAccessFlag = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Correspondence, iDocIDOCID, oTools.LoginName, CSecurity.SecurityAccess.Use, ref sError);
                                            if (!bAccessFlag && sError != string.Empty) throw new Exception(sError);



                                            Correspondence.frmNewCorrespondence oForm = new Correspondence.frmNewCorrespondence(ref this.oTools);
                                            oForm.DocumentID = iDocIDOCID;
                                            oForm.Operation = iOperation;
                                            oForm.Text = dr["ITEM_NO"].ToString() + "-" + dr["ITEM_DESCR"].ToString();
                                            // Only draft-mode correspondence updates bToCcUsers,
                                            // which records whether the login is a To or Cc
                                            // recipient, and calls UpdateReadUnread.
                                            if (bFetchMode)
                                            {
                                                if (oDocumentTools.CheckUserinToCcUsers(iDocIDOCID, oTools.LoginName))
                                                    bToCcUsers = true;
                                                else
                                                    bToCcUsers = false;

                                                UpdateReadUnread(iDocIDOCID);
                                            }

                                            // ShowDialog blocks until the form closes; the return
                                            // then lets finally reset iOperation.
                                            oForm.ShowDialog();
                                            return;

                                        }
                                        if (iRet == 0 && !(bIsCreator || bCorr))
                                        {
                                            throw new Exception(WMsg.MsgManager.GetMessage("M_17425"));
                                        }

                                        //added on 12-10-10 to view only sub-correspondences in edit mode in revert back to author functionality
                                        if (iRet == 1)
                                        {
                                            // Recipients open the preview with no further check;
                                            // non-recipients first need Use access on the
                                            // correspondence. bToCcUsers is set to true or false
                                            // to match, and read status is updated in both cases.
                                            if (oDocumentTools.CheckUserinToCcUsers(iDocIDOCID, oTools.LoginName))
                                            {
                                                Correspondence.frmMailPreview oMailPreviewForm = new Correspondence.frmMailPreview(ref oTools);
                                                oMailPreviewForm.iCorrespondenceId = iDocIDOCID;
                                                oMailPreviewForm.bIsCreator = bIsCreator;
                                                bToCcUsers = true;
                                                //////code added to set the unread correspondence
                                                UpdateReadUnread(iDocIDOCID);
                                                oMailPreviewForm.Show();
                                            }
                                            else
                                            {
                                                WSecurity.Tools oWTools = new WSecurity.Tools(ref this.oTools);
                                                WSecurity.CSecurity oCorrSecurity = new WSecurity.CSecurity(ref oTools);
                                                bool bAccessFlag = false;
                                                bAccessFlag = oCorrSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Correspondence, iDocIDOCID, oTools.LoginName, CSecurity.SecurityAccess.Use, ref sError);
                                                if (!bAccessFlag && sError != string.Empty) throw new Exception(sError);
                                                Correspondence.frmMailPreview oMailPreviewForm = new Correspondence.frmMailPreview(ref oTools);
                                                oMailPreviewForm.iCorrespondenceId = iDocIDOCID;
                                                oMailPreviewForm.bIsCreator = bIsCreator;
                                                bToCcUsers = false;
                                                //////code added to set the unread correspondence
                                                UpdateReadUnread(iDocIDOCID);
                                                oMailPreviewForm.Show();

                                            }
                                            return;
                                        }
                                        //end

                                    }
                                    else
                                    {

                                        // Documents that are not sub-correspondence are shown by
                                        // ViewDocument with the resolved id.
                                        ViewDocument(iDocIDOCID);
                                    }

                                    break;
                            }
                        }
                        else if (iOperation == 1)
                        {
                            // Operation 1 mirrors operation 2 with three differences. Sub-types 1
                            // to 4 open through OpenScreens with iMainDocId, the main document and
                            // not the attachment. Non-correspondence documents also open through
                            // OpenScreens. The preview forms here get an ITEM_NO-ITEM_DESCR
                            // caption.
                            switch (iDocumentSubType)
                            {
                                case 3:
                                case 4:
                                case 1:
                                case 2:
                                    OpenScreens(eObjecttype, iMainDocId, iObjKey, sName);
                                    break;

                                default:
                                    string[] asQuery = new string[1];
                                    DataSet oDataSet = new DataSet();
                                    // This is the same sub-correspondence test as in operation 2:
                                    // CORR_SOURCE above 0 in the first row marks a
                                    // sub-correspondence.
                                    asQuery[0] = @"*,SELECT GENO_CORRES,CORR_SOURCE FROM DP_LEVEL_DOC dpd inner join doc_info di on di.geno_key=dpd.geno_key WHERE di.idoc_id = " + iDocIDOCID;//comb 2
                                    string sError = string.Empty;
                                    bool bIsSubCorr = false;
                                    iRet = oTools.GetData(oTools.Native, asQuery, ref oDataSet, ref sError);
                                    if (iRet != -1)
                                    {
                                        if (oDataSet != null)
                                        {
                                            if (oDataSet.Tables.Count > 0)
                                            {
                                                if (oDataSet.Tables[0].Rows.Count > 0)
                                                {
                                                    if (oDataSet.Tables[0].Rows[0]["CORR_SOURCE"] != null && oDataSet.Tables[0].Rows[0]["CORR_SOURCE"].ToString() != string.Empty && Convert.ToInt32(oDataSet.Tables[0].Rows[0]["CORR_SOURCE"].ToString()) > 0)
                                                    {
                                                        bIsSubCorr = true;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    if (bIsSubCorr)
                                    {

                                        if (CheckCreator(iDocIDOCID) == oTools.LoginName)
                                            bIsCreator = true;

                                        //added on 30-09-10 for checking the rights of the correspondence
                                        bool bCorr = false;
                                        bool bFetchMode = false;
                                        string[] updateQry = new string[2];
                                        DataSet ds = new DataSet();
                                        // These are the same two queries as in operation 2, giving
                                        // the auto-draft flag and the draft fetch mode.
                                        updateQry[0] = string.Concat("*,SELECT CAN_VIEW_AUTO_DRAFT_TO_ALL FROM DP_LEVEL_DOC DPD INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DPD.GENO_KEY "
                                                                 , " INNER JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID WHERE DC.IDOC_ID = ", iDocIDOCID, "  AND (DC.FETCH_MODE=", (int)CEnum.CaptureMode.Compose_with_status_draft, " OR DC.FETCH_MODE=", (int)CEnum.CaptureMode.Compose_without_status_draft, ")");
                                        updateQry[1] = string.Concat("*,SELECT FETCH_MODE FROM DOC_CORRESPONDENCE WHERE (FETCH_MODE=", (int)CEnum.CaptureMode.Compose_with_status_draft, " OR FETCH_MODE=", (int)CEnum.CaptureMode.Compose_without_status_draft, ") AND IDOC_ID = ", iDocIDOCID);
                                        string s_errMsg = string.Empty;
                                        iRet = oTools.GetData(oTools.Native, updateQry, ref ds, ref s_errMsg);
                                        if (iRet != -1)
                                        {
                                            if (ds != null)
                                            {
                                                if (ds.Tables.Count > 0)
                                                {
                                                    if (ds.Tables[0].Rows.Count > 0)
                                                    {
                                                        if (ds.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"] != null && ds.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString() != string.Empty
                                                            && Convert.ToInt32(ds.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString()) > 0)
                                                        {
                                                            bCorr = true;
                                                        }
                                                    }
                                                    if (ds.Tables.Count > 1)
                                                    {
                                                        if (ds.Tables[1].Rows.Count > 0)
                                                        {
                                                            bFetchMode = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // end 
                                        bool bFlag = false;
                                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);

                                        iRet = oDocumentTools.CheckCorresSentForReview(iDocIDOCID, ref bFlag, ref serror_message);
                                        if (iRet < 0) throw new Exception(serror_message);
                                        if (iRet == 0 && (bIsCreator || bCorr))
                                        {
                                            WSecurity.Tools oWTools = new WSecurity.Tools(ref this.oTools);
                                            bool bAccessFlag = false;
                                            if (oCsecurity == null)
                                                oCsecurity = new WSecurity.CSecurity(ref oTools);

                                            bAccessFlag = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Correspondence, iDocIDOCID, oTools.LoginName, CSecurity.SecurityAccess.Use, ref sError);
                                            if (!bAccessFlag && sError != string.Empty) throw new Exception(sError);

                                            // Unlike the operation 2 path, the editable form here
                                            // is given neither Operation nor a caption before it
                                            // is shown modally.
                                            Correspondence.frmNewCorrespondence oForm = new Correspondence.frmNewCorrespondence(ref this.oTools);
                                            oForm.DocumentID = iDocIDOCID;
                                            if (bFetchMode)
                                            {
                                                if (oDocumentTools.CheckUserinToCcUsers(iDocIDOCID, oTools.LoginName))
                                                    bToCcUsers = true;
                                                else
                                                    bToCcUsers = false;

                                                UpdateReadUnread(iDocIDOCID);
                                            }
                                            oForm.ShowDialog();
                                            return;

                                        }
                                        if (iRet == 0 && !(bIsCreator || bCorr))
                                        {
                                            throw new Exception(WMsg.MsgManager.GetMessage("M_17425"));
                                        }
                                        if (iRet == 1)
                                        {
                                            if (oDocumentTools.CheckUserinToCcUsers(iDocIDOCID, oTools.LoginName))
                                            {
                                                Correspondence.frmMailPreview oMailPreviewForm = new Correspondence.frmMailPreview(ref oTools);
                                                oMailPreviewForm.iCorrespondenceId = iDocIDOCID;
                                                oMailPreviewForm.bIsCreator = bIsCreator;
                                                oMailPreviewForm.Text = dr["ITEM_NO"].ToString() + "-" + dr["ITEM_DESCR"].ToString();
                                                bToCcUsers = true;
                                                //////code added to set the unread correspondence
                                                UpdateReadUnread(iDocIDOCID);
                                                oMailPreviewForm.Show();
                                            }
                                            else
                                            {
                                                WSecurity.Tools oWTools = new WSecurity.Tools(ref this.oTools);
                                                bool bAccessFlag = false;
                                                if (oCsecurity == null)
                                                    oCsecurity = new WSecurity.CSecurity(ref oTools);

                                                bAccessFlag = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Correspondence, iDocIDOCID, oTools.LoginName, CSecurity.SecurityAccess.Use, ref sError);
                                                if (!bAccessFlag && sError != string.Empty) throw new Exception(sError);
                                                Correspondence.frmMailPreview oMailPreviewForm = new Correspondence.frmMailPreview(ref oTools);
                                                oMailPreviewForm.iCorrespondenceId = iDocIDOCID;
                                                oMailPreviewForm.bIsCreator = bIsCreator;
                                                oMailPreviewForm.Text = dr["ITEM_NO"].ToString() + "-" + dr["ITEM_DESCR"].ToString();
                                                bToCcUsers = false;
                                                //////code added to set the unread correspondence
                                                UpdateReadUnread(iDocIDOCID);
                                                oMailPreviewForm.Show();

                                            }
                                            return;
                                        }
                                        //end
                                    }
                                    else
                                    {
                                        OpenScreens(eObjecttype, iDocIDOCID, iObjKey, sName);
                                    }


                                    break;
                            }
                        }
                        //26-Feb-2013 Spec viewer option added
                        else if (iOperation == 3)
                        {
                            // Operation 3 opens the spec viewer for the document at the stored
                            // internal revision. It throws only when the result is negative and an
                            // error message was returned.
                            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref this.oTools);
                            if ((oDocumentTools.ViewSpecter(iDocIDOCID, iSelectedDocRevNo, ref serror_message)) < 0 && serror_message.Length > 0)
                                throw new Exception(serror_message);
                        }
                    }
                    //Only if the selected object is not a project or document
                    else if (eObjecttype == Shared.Enumerators.Objects.Task)
                    {
                        //behaviour of tree view based on the cached operation, added on 24-04-2014

                        if (iDocIDOCID == -1)
                        {
                            // When no id was resolved above, for example a sub-type 1 to 4 row
                            // with no attachment column, the task id falls back to ITEM_ID.
                            iDocIDOCID = System.Convert.ToInt32(dr["ITEM_ID"].ToString());
                        }
                            CheckCachedOptionForTask(ref iDocIDOCID);
                      }
                    else
                    {
                        // Every other object type opens through OpenScreens with the resolved id,
                        // OBJECT_KEY and caption.
                        OpenScreens(eObjecttype, iDocIDOCID, iObjKey, sName);
                    }

                }

            }
            catch (Exception e)
            {
                // Every exception, access denials included, is shown with an Information icon and
                // is not logged.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

                // Resetting iOperation makes the next double-click read the cached choice or
                // prompt again instead of reusing this one.
                iOperation = 0;
            }
        }

        /// <summary>
        /// Opens the selected task depending on the cached double-click option.
        /// </summary>
        /// <param name="iObjId"></param>
        private void CheckCachedOptionForTask( ref int iObjId)
        {
            // Holds the task double-click option: 0 means no choice, 1 details, 2 linked
            // documents, 3 details with attachments, and 4 cancel.
            int iOption = 0; 
            string sError = string.Empty;
            string sMessage = string.Empty;
            Utilities.WBSPublicTools oUtilPublicTools = new Utilities.WBSPublicTools(ref this.oTools);

            try
            {
                //If its called from the other applications first time the will call with default value for iOperation 0.
                //so we have to read from the cache and override the default value.

                oUtilPublicTools.DoubleClickCachedOperation(ref iOption, ref sError);

                // The loop runs at most twice: one pass can prompt and a second can act. If the
                // cache gives 1, 2 or 3, the action runs and iCounter becomes 2 then 3, ending the
                // loop. If the cache gives 0 and the user then picks 2, pass one leaves iCounter
                // at 1 and pass two shows the linked documents. An answer of 0 or 4 ends after one
                // prompt, and an unlisted value ends after two idle passes.
                int iCounter = 0;
                while (iCounter <= 1)
                {
                    switch (iOption)
                    {
                        //No cache
                        case 0:
                            // The prompt overwrites iOption, so the next pass acts on the user's
                            // answer.
                            oUtilPublicTools.ShowMessageForDoubleClickOperationofTask(ref iOption, ref sMessage);

                            if (iOption == 0 || iOption == 4)
                            {
                                // This extra increment, together with the one at the end of the
                                // loop, pushes iCounter to 2 and ends the loop when the answer is
                                // still no choice or cancel.
                                iCounter = iCounter + 1;
                            }
                            break;

                        //view details
                        case 1:
                            ShowTaskDetails(iObjId);
                            // Setting iCounter to 2 before the final increment ensures that an
                            // action runs only once.
                            iCounter = 2;
                            break;

                        //view linkeddocuments
                        case 2:
                            // The id is passed by ref, so ShowLinkedDocuments can change the
                            // caller's task id.
                            ShowLinkedDocuments( ref iObjId);
                            iCounter = 2;
                            break;

                        // view details and attachment
                        case 3:
                            ShowLinkedDocumentDetails( ref iObjId);
                            iCounter = 2;
                            break;

                        //Cancel
                        case 4:
                            // A cached cancel still prompts, so the user can pick an action for
                            // this double-click.
                            oUtilPublicTools.ShowMessageForDoubleClickOperationofTask(ref iOption, ref sMessage);

                            if (iOption == 0 || iOption == 4)
                            {
                                iCounter = iCounter + 1;
                            }
                            break;
                    }
                    iCounter = iCounter + 1;
                }
            }
            catch (Exception ex)
            {
                // The error is shown with a Warning icon and then logged with the label
                // "ShowTaskDetails". A failure while logging is ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework");
                }
                catch { }
            }
        }
        #endregion
    }
}
