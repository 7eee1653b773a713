/*
 * Decides which items of the explorer's grid context menu cmnuProjs appear each time it opens,
 * using the first selected row of the gcObjets grid and the selected node of the xtlExplorer tree.
 * The row's object type (iObjectTypeFromP) picks the case, and the tree node's type
 * (iObjectTypeFromL) adjusts several cases. When no grid row is selected, the same decision is
 * made from the tree node alone. Every branch runs after SetMenuVisibleStatus(false), and many
 * cases call MenusForOthers() before switching on their own items, while some branches empty
 * cmnuProjs and re-add one or two items. Two helpers follow: one stores references to menu items
 * in arrays, and one pastes a copied part under the selected tree node and clears the
 * SCopyPart/IPartID copy buffer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using WSecurity;
using Shared;
using Search;
using WorkBreakdown;
using PartMaster;
using Workflow;
using DocMaster;
using Transmittal;
using CorrespondenceManagement;
using BOM;
using FileManager;
using WorkspaceCustomer;
using CustomProperties;
using Mail;
using ChangeManagement;
using LevelManager;
using WorkOrder;
using WrenchDrive;
using MOM;
using Reports;
using Dash_Board;
using WMsg;
using NumberGenerator;
using CertificationBreakdownStructure;
using Timesheet;
using WorkSpace;
using DevExpress.XtraNavBar;
using DevExpress.Utils.Controls;
using DevExpress.XtraTreeList.ViewInfo;

namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        /// <summary>
        /// Handles the Opening event of cmnuProjs. The grid branch runs when at least one grid row
        /// is selected, and the tree branch runs otherwise. A level number of -999 leads to the
        /// type-specific switch and -1 gives a short menu. Any other level reduces the menu to Open
        /// Details in the grid branch, or cancels the opening in the tree branch. An exception is
        /// shown and logged, and the exception itself does not set e.Cancel.
        /// </summary>
        private void cmnuProjs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Starts at -1, but TryParse overwrites it. A blank or non-numeric LEVEL_NUMBER
            // becomes 0, not -1, because TryParse writes 0 when it fails, so such a row falls into
            // the "other level" handling.
            int iHasChildren = -1;
            // A value of 1 marks a shortcut row. Only the -999 branch tests for 1, and the -1
            // branch builds its menu only when this is 0.
            int iIsShortCut = 0;
            string sName = string.Empty;
            // iObjectTypeFromP holds the selected grid row's type and iObjectTypeFromL the tree
            // node's type. Both stay at Workspace until they are read from the data.
            Enumerators.Objects iObjectTypeFromP = Enumerators.Objects.Workspace;
            Enumerators.Objects iObjectTypeFromL = Enumerators.Objects.Workspace;
            String[] strResults = new String[1];
            DataSet dsCheck = new DataSet();
            DataSet dsBOM = new DataSet();
            string sReturn = "";
            // Set to 1 before any test reads it, so the checks on it below are decided by the row
            // count and the row alone.
            int iTreeOrGrid = -1;
            int iRowCount = 0;
            int iSelectedType;
            int iRowHandle = -1;
            try
            {
                // Runs before anything is made visible, so each branch below starts from the state
                // this call sets and only switches on what it needs.
                SetMenuVisibleStatus(false);
                DataRow row = null;
                // Casts the grid's default view to GridView. A view of another type throws
                // InvalidCastException here, and the catch reports it.
                DevExpress.XtraGrid.Views.Grid.GridView gvView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;

                // The selected row count decides the path: zero selected rows sends control to the
                // tree-only branch at the bottom.
                iRowCount = gvView.SelectedRowsCount;

                if (gvView.SelectedRowsCount > 0)
                {
                    // Only the first selected row picks the menu type. With three rows selected,
                    // the first handle from GetSelectedRows decides, while the ADDED_BY_USER check
                    // further down looks at every selected row.
                    row = gvView.GetDataRow(gvView.GetSelectedRows()[0]);
                    // ROWNUM is optional. When the column is missing or blank, iFocusedRowNumber
                    // keeps its previous value.
                    if (row.Table.Columns.Contains("ROWNUM") && row["ROWNUM"].ToString().Trim() != "")
                        iFocusedRowNumber = oTools.ConvertToInt(row["ROWNUM"].ToString());
                }
                iTreeOrGrid = 1;

                // Because iTreeOrGrid is always 1 at this point, this condition is true exactly
                // when the grid has a selection.
                if (iTreeOrGrid == 1 && iRowCount > 0)
                {
                    if (row != null && iTreeOrGrid == 1)
                    {
                        // LEVEL_NUMBER chooses the shape of the menu (-1, -999 or any other
                        // value), and SHORTCUT flags shortcut rows. Both become 0 when they cannot
                        // be parsed.
                        int.TryParse(row["LEVEL_NUMBER"].ToString(), out iHasChildren); int.TryParse(row["SHORTCUT"].ToString(), out iIsShortCut);
                        iSelectedType = 0;
                        // OBJECT is the row's object type. A missing or non-numeric value parses
                        // to 0 and is cast to the enum member with value 0.
                        int.TryParse(row["OBJECT"].ToString(), out iSelectedType);
                        iObjectTypeFromP = (Enumerators.Objects)iSelectedType;

                        // Open Details starts hidden for every grid row, and each branch below
                        // that needs it shows it again.
                        tsmOpenDetails.Visible = false;

                        // A ProjectFolders row ends the handler here with a two-item menu (Open
                        // Details and Delete Shortcut). Its level, shortcut flag and tree node are
                        // never consulted.
                        if (iObjectTypeFromP == Enumerators.Objects.ProjectFolders)
                        {
                            int iCount = cmnuProjs.Items.Count;
                            // Items are removed from the last index downwards, so each removal
                            // does not shift the indexes still to visit. The item objects stay
                            // referenced by their fields and can be added back.
                            for (int iInd = iCount - 1; iInd >= 0; iInd--)
                            {
                                cmnuProjs.Items.Remove(cmnuProjs.Items[iInd]);
                            }
                            cmnuProjs.Items.Add(tsmOpenDetails);
                            cmnuProjs.Items.Add(tsmDeleteShortcut);
                            tsmOpenDetails.Visible = true;
                            tsmDeleteShortcut.Visible = true;
                            return;
                        }
                        // Stores the tree node's object type in the iObjectType field. This read
                        // happens only when a grid row was found.
                        int.TryParse(xtlExplorer.Selection[0]["OBJECT"].ToString(), out iObjectType);
                    }
                    // If row was null, iObjectType keeps the value from an earlier opening, and
                    // that value becomes the tree type used below.
                    iObjectTypeFromL = (Enumerators.Objects)iObjectType;
                    // Level -1 gives a short menu of Open Details, plus Object Properties when
                    // oTools.blShowContolPanel is set. This menu is built only for non-shortcut
                    // rows; a -1 shortcut row keeps the starting state.
                    if (iHasChildren == -1)
                    {

                        if (iIsShortCut == 0)
                        {
                            tsmOpenDetails.Visible = true;
                            int iCount = cmnuProjs.Items.Count;
                            for (int iInd = iCount - 1; iInd >= 0; iInd--)
                            {
                                cmnuProjs.Items.Remove(cmnuProjs.Items[iInd]);
                            }
                            cmnuProjs.Items.Add(tsmOpenDetails);
                            if(oTools.blShowContolPanel)
                            {
                                tsmObjectProperties.Visible = true;
                                cmnuProjs.Items.Add(tsmObjectProperties);
                            }
                            e.Cancel = false;
                        }
                    }
                    else if (iHasChildren == -999 && iIsShortCut == 1)
                    {
                        // A shortcut row at level -999 gets only Open Details and Delete Shortcut,
                        // whatever its object type is.
                        int iCount = cmnuProjs.Items.Count;
                        for (int iInd = iCount - 1; iInd >= 0; iInd--)
                        {
                            cmnuProjs.Items.Remove(cmnuProjs.Items[iInd]);
                        }
                        tsmOpenDetails.Visible = true;
                        tsmDeleteShortcut.Visible = true;
                        cmnuProjs.Items.Add(tsmOpenDetails);
                        cmnuProjs.Items.Add(tsmDeleteShortcut);
                        e.Cancel = false;
                    }
                    else if (iHasChildren == -999)
                    {
                        if (iTreeOrGrid == 1 && row != null)
                        {
                            // Stores the row's ITEM_ID in the ioObjectID field. A blank or
                            // non-numeric ITEM_ID stores 0.
                            int.TryParse(row["ITEM_ID"].ToString(), out ioObjectID);
                        }
                        // Both BOM entries start hidden. Only the ProjectFile case turns them back
                        // on, and only when the tree node is a ProjectFolders.
                        tsmiStdBOM.Visible = false;
                        tsmiMaterialBOM.Visible = false;

                        // The row's own type picks the items. Most cases call MenusForOthers()
                        // first and then switch individual items on or off.
                        switch (iObjectTypeFromP)
                        {
                            case Enumerators.Objects.Attachment:
                                // Attachment rows set iType to 0, while the other typed cases
                                // store their enum value.
                                iType = 0;
                                tsmCreateTransmittal.Enabled = true;
                                // Under a ProjectFolders tree node, Cut, Fetch Mail and Create
                                // Transmittal are hidden. Under an Attachment tree node, Remove
                                // From Personal Folder is hidden.
                                if (iObjectTypeFromL == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmCutDocument.Visible = false;
                                    tsmFetchMail.Visible = false;
                                    tsmCreateTransmittal.Visible = false;
                                }
                                else if (iObjectTypeFromL == Enumerators.Objects.Attachment)
                                {
                                    tsmRemoveFromPersonalFolder.Visible = false;
                                }
                                // ConfigureSearchMenu runs first, and then Hide is called on
                                // cmnuProjs while it is still opening.
                                ConfigureSearchMenu();
                                cmnuProjs.Hide();
                                // Sets the cut, fetch-mail and personal-folder flags again after
                                // ConfigureSearchMenu, so they end in the state the tree type
                                // requires whatever that call left on them.
                                if (iObjectTypeFromL == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmCutDocument.Visible = false;
                                    tsmFetchMail.Visible = false;
                                }
                                else if (iObjectTypeFromL == Enumerators.Objects.Attachment)
                                {
                                    tsmRemoveFromPersonalFolder.Visible = false;
                                }
                                break;
                            // Calendar rows switch nothing on and keep the starting state set at
                            // the top.
                            case Enumerators.Objects.Calendar:
                                break;
                            case Enumerators.Objects.Transmittal:
                                // Transmittal rows get Send To, Open Report, New, Create From and
                                // Search Transmittal, with project and enquiry creation hidden.
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.Transmittal;
                                tsmSendto.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmOpenReport.Visible = true;
                                tsmNew.Visible = true;
                                tsmTransCreateFrom.Visible = true;
                                tsmSearchTrans.Visible = true;
                                tsmnewProject.Visible = false;
                                tsmnewEnquiry.Visible = false;
                                break;
                            // Sessions matches Transmittal, except that Search Transmittal is not
                            // switched on and Remove From Personal Folder is hidden explicitly.
                            case Enumerators.Objects.Sessions:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.Sessions;
                                tsmSendto.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmRemoveFromPersonalFolder.Visible = false;
                                tsmOpenReport.Visible = true;
                                tsmNew.Visible = true;
                                tsmTransCreateFrom.Visible = true;
                                tsmnewProject.Visible = false;
                                tsmnewEnquiry.Visible = false;
                                break;
                            // Customer rows offer Open Details, Remove, Manage and Open With
                            // Report on top of Send To.
                            case Enumerators.Objects.WorkspaceCustomer:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.WorkspaceCustomer;
                                tsmSendto.Visible = true;
                                tsmOpenDetails.Visible = true;
                                tsmRemove.Visible = true;
                                tsmManage.Visible = true;
                                tsmOpenWithReport.Visible = true;
                                break;
                            // Suppliers are the only grid case that offers New Enquiry and New
                            // Project. Arrange Icons appears in every view style except 6.
                            case Enumerators.Objects.WorkspaceSupplier:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.WorkspaceSupplier;
                                tsmSendto.Visible = true;
                                tsmnewEnquiry.Visible = true;
                                tsmnewProject.Visible = true;
                                tssSep6.Visible = true;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                if (iViewStyle != 6)
                                    tsmArrangeIcons.Visible = true;
                                break;
                            // PkgFolders and ProcurementDeliverables set the same items in a
                            // different order: New and DCR/DCN search are shown, and the BOM and
                            // Update Doc Details items are hidden.
                            case Enumerators.Objects.PkgFolders:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.PkgFolders;
                                tsmSendto.Visible = true;
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tssSep6.Visible = true;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmSearchDCR_DCN.Visible = true;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            case Enumerators.Objects.ProcurementDeliverables:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.ProcurementDeliverables;
                                tsmSendto.Visible = true;
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tssSep6.Visible = true;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                tsmSearchDCR_DCN.Visible = true;
                                break;
                            // Sub-folders differ from PkgFolders in three ways: New is hidden,
                            // DCR/DCN search keeps the state MenusForOthers gave it, and Arrange
                            // Icons is offered outside view style 6.
                            case Enumerators.Objects.PkgSubFolders:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.PkgSubFolders;
                                tsmSendto.Visible = true;
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tssSep6.Visible = true;
                                tsmNew.Visible = false;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                if (iViewStyle != 6)
                                    tsmArrangeIcons.Visible = true;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            // Some items here are assigned more than once, and the last assignment
                            // wins. The final state shows Remove, Copy, Paste and the fourth
                            // separator, and hides Update Doc Details.
                            case Enumerators.Objects.ProjectFolders1:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.ProjectFolders1;
                                tsmSendto.Visible = true;
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tssSep6.Visible = true;
                                tsmNew.Visible = true;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tsmRemove.Visible = true;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmRemove.Visible = true;
                                tsmUpdateDocDetails.Visible = true;
                                tssSep4.Visible = true;
                                tsmUpdateDocDetails.Visible = false;
                                tsmCopyDocument.Visible = true;
                                tsmPasteDocument.Visible = true;
                                // Under a ProjectFolders tree node, the fourth separator is hidden
                                // and Remove From Personal Folder is shown. The ADDED_BY_USER
                                // check after the switch can only turn that item on, never off, so
                                // it stays shown.
                                if (iObjectTypeFromL == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmCopyDocument.Visible = true;
                                    tsmPasteDocument.Visible = true;
                                    tssSep4.Visible = false;
                                    tsmRemoveFromPersonalFolder.Visible = true;
                                }
                                break;
                            // ProjectFile rows get the BOM items. View BOM and BOM Item Details
                            // are always shown, BOM Properties only with the control panel flag,
                            // and Generate BOM only for a category of 0.
                            case Enumerators.Objects.ProjectFile:
                                MenusForOthers();
                                iType = (int)Enumerators.Objects.ProjectFile;
                                tsmSendto.Visible = true;
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmViewBOM.Visible = true;
                                if (oTools.blShowContolPanel) tsmViewBOMProperties.Visible = true;
                                tsmViewBOMItemDetails.Visible = true;
                                tsmBOMComparison.Visible = true;
                                tssSep6.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tsmGenerateBOM.Visible = false;
                                iSelectedType = 0;
                                // OBJECT_CATEGORY comes from the tree node, not the grid row. A
                                // blank or non-numeric value parses to 0, which also shows and
                                // enables Generate BOM.
                                int.TryParse(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString(), out iSelectedType);
                                if (iSelectedType == 0)
                                {
                                    tsmGenerateBOM.Visible = true;
                                    tsmGenerateBOM.Enabled = true;
                                }
                                tsmComplete.Visible = true;
                                tsmRelease.Visible = true;
                                tsmRemove.Visible = true;
                                tsmUpdateDocDetails.Visible = false;
                                // Part Properties, like BOM Properties, appears only when
                                // oTools.blShowContolPanel is set.
                                if (oTools.blShowContolPanel) tsmPartProperties.Visible = true;



                                // Unlike the TryParse reads above, this unboxes the tree cell
                                // straight into the enum. It works only when OBJECT is stored as
                                // the enum's underlying integer type; any other stored type
                                // throws, and the catch handles it.
                                if((Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"] == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmiStdBOM.Visible = true;
                                    tsmiMaterialBOM.Visible = true;
                                    tsmRemoveFromPersonalFolder.Visible = true;
                                }
                                else
                                {
                                    tsmiMaterialBOM.Visible = false;
                                    tsmiStdBOM.Visible = false;
                                }
                                break;
                            // Procurement and BOQ do not assign iType, so it keeps the value from
                            // the last row that set it.
                            case Enumerators.Objects.Procurement:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            case Enumerators.Objects.BOQ:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmSearchDCR_DCN.Visible = true;
                                tsmRefresh.Visible = true;
                                break;
                            // WorkSpaceFolder rows only hide Remove From Personal Folder. The
                            // ProjectFolders check after the switch can still show it again.
                            case Enumerators.Objects.WorkSpaceFolder:
                                tsmRemoveFromPersonalFolder.Visible = false;
                                break;
                            case Enumerators.Objects.ProjectFolders:
                                tsmConfigure.Visible = false;
                                tsmObjectProperties.Visible = false;
                                tsmOpenDetails.Visible = true;
                                ConfigureSearchMenu();//for search menu
                                cmnuProjs.Hide();
                                break;
                        }

                        // After the switch, Remove From Personal Folder depends on the tree node.
                        // Under a ProjectFolders node it is shown when any selected row has
                        // ADDED_BY_USER = 1; under any other node it is hidden, overriding what
                        // the case set.
                        if (iObjectTypeFromL == Enumerators.Objects.ProjectFolders)
                        {
                            // The check needs oDsObjectItems loaded, with rows and an
                            // ADDED_BY_USER column. Without them, the item keeps whatever the case
                            // set.
                            if (oDsObjectItems != null)
                            {
                                if (oDsObjectItems.Tables.Count > 0 && (oDsObjectItems.Tables[0].Rows.Count > 0))
                                {
                                    if (oDsObjectItems.Tables[0].Columns.Contains("ADDED_BY_USER"))
                                    {
                                        DataRow rw = null;
                                        // The view is fetched again and every selected handle is
                                        // read, not just the first row used above.
                                        gvView = (DevExpress.XtraGrid.Views.Grid.GridView)gcObjets.DefaultView;
                                        int[] iRowHandles = gvView.GetSelectedRows();

                                        if (gvView.SelectedRowsCount == 0)
                                            return;

                                        int rowCount = gvView.SelectedRowsCount;
                                        int[] indexes = gvView.GetSelectedRows();
                                        // Worked example: for selected rows with ADDED_BY_USER
                                        // values 0, 1, 0, the loop stops at the second row and
                                        // shows the item. For 0, 0, 0 it never touches the item.
                                        for (int i = 0; i < rowCount; i++)
                                        {
                                            int.TryParse(indexes[i].ToString(), out iRowHandle);
                                            rw = gvView.GetDataRow(iRowHandle);
                                            if (rw != null)
                                            {
                                                // Convert.ToInt32 throws on DBNull, so a null
                                                // ADDED_BY_USER in any selected row before a match
                                                // ends the handler through the catch.
                                                if (Convert.ToInt32(rw["ADDED_BY_USER"]) == 1)
                                                {
                                                    tsmRemoveFromPersonalFolder.Visible = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            tsmRemoveFromPersonalFolder.Visible = false;
                        }
                    }
                    else
                    {
                        // Any other level number, including 0 from a blank LEVEL_NUMBER, reduces
                        // the menu to Open Details. Object Properties is added as well when the
                        // control panel flag is set and the tree node is not a ProjectFolders.
                        int iCount = cmnuProjs.Items.Count;
                        for (int iInd = iCount - 1; iInd >= 0; iInd--)
                        {
                            cmnuProjs.Items.Remove(cmnuProjs.Items[iInd]);
                        }
                        tsmOpenDetails.Visible = true;
                        if (oTools.blShowContolPanel) tsmObjectProperties.Visible = true;
                        cmnuProjs.Items.Add(tsmOpenDetails);
                        if (iObjectTypeFromL != Enumerators.Objects.ProjectFolders)
                        {
                            if (oTools.blShowContolPanel) cmnuProjs.Items.Add(tsmObjectProperties);
                        }
                    }
                }
                else
                {
                    // With no grid row selected, the tree node alone decides. If the tree has no
                    // selection either, the handler returns with the menu in its starting state.
                    if (xtlExplorer.Selection.Count == 0)
                        return;

                    int.TryParse(xtlExplorer.Selection[0]["OBJECT"].ToString(), out iSelectedType);
                    iObjectTypeFromP = (Enumerators.Objects)iSelectedType;
                    // Both types come from the same node here, so the ProjectFolders checks inside
                    // the cases below test the node itself.
                    iObjectTypeFromL = iObjectTypeFromP;
                    if (iTreeOrGrid == 0)
                    {
                        if (xtlExplorer != null && xtlExplorer.Tag.ToString() != string.Empty)
                        {
                            int.TryParse(xtlExplorer.Tag.ToString(), out iHasChildren);
                        }
                    }
                    else if (iTreeOrGrid == 1)
                    {
                        // This branch runs only when no grid row is selected, so the level comes
                        // from the tree node's LEVEL_NUMBER. A level other than -999 or -1, such
                        // as 0 from a blank value, sets e.Cancel and the menu does not appear.
                        if (iRowCount > 0 && row != null)
                        {
                            int.TryParse(row["LEVEL_NUMBER"].ToString(), out iHasChildren);
                        }
                        else
                        {
                            if (xtlExplorer.Selection.Count > 0)
                                int.TryParse(xtlExplorer.Selection[0]["LEVEL_NUMBER"].ToString(), out iHasChildren);
                        }
                    }
                    else if (iObjectTypeFromP == Enumerators.Objects.Attachment)
                    {
                        int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iSelectedType);
                        if (CheckChildLevelExists(iSelectedType, ref sReturn) == 0)
                        {
                            iHasChildren = -999;
                        }
                        else
                            int.TryParse(xtlExplorer.Selection[0]["LEVEL_NUMBER"].ToString(), out iHasChildren);
                    }
                    else
                        iHasChildren = -999;

                    // At level -999, a ProjectFolders node is handled by its OBJECT_CATEGORY.
                    // iObjectTypeFromL stays ProjectFolders, so the cases can tell they were
                    // reached through a folder node.
                    if (iHasChildren == -999)
                    {
                        // Example: a ProjectFolders node whose OBJECT_CATEGORY holds the
                        // Attachment value runs the Attachment case with its ProjectFolders
                        // adjustments, so Cut and Fetch Mail are hidden and Copy and Paste are
                        // shown.
                        if (iObjectTypeFromP == Enumerators.Objects.ProjectFolders)
                        {
                            int.TryParse(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString(), out iSelectedType);
                            iObjectTypeFromP = (Enumerators.Objects)iSelectedType;
                        }
                        tsmiStdBOM.Visible = false;
                        tsmiMaterialBOM.Visible = false;

                        switch (iObjectTypeFromP)
                        {
                            // A document node shows the full set of document actions. This is the
                            // only tree case that turns on check-in/out, commenting, workflow and
                            // notification items.
                            case Enumerators.Objects.Attachment:
                                MenusForOthers();
                                tsmView.Visible = true;
                                tsmOpenWith.Visible = true;
                                tsmAddReplay.Visible = true;
                                tsmShowDetails.Visible = true;
                                tsmRefresh.Visible = true;
                                if (oTools.blShowContolPanel) tsmObjectProperties.Visible = true;
                                tsmSendto.Visible = true;
                                tsmDocNew.Visible = true;
                                tsmFetchMail.Visible = true;
                                tsmSendMail.Visible = true;
                                tsmCutDocument.Visible = true;
                                tsmCopyDocument.Visible = true;
                                tsmPasteDocument.Visible = true;
                                tsmCopyOut.Visible = true;
                                tsmPrint.Visible = true;
                                tsmCheckOut.Visible = true;
                                tsmCheckIn.Visible = true;
                                tsmAttachments.Visible = true;
                                tsmnuReplace.Visible = true;
                                tsmRelease.Visible = true;
                                tsmRemove.Visible = true;
                                tsmUpdateDocDetails.Visible = true;
                                tsmSendNotification.Visible = true;
                                tsmSendDoc.Visible = true;
                                tsmShowDocWorkflow.Visible = true;
                                tsmAddDocReference.Visible = true;
                                tsmOpenforCommenting.Visible = true;
                                tsmCancelCommentinReview.Visible = true;
                                tsmAttachComments.Visible = true;
                                tsmCopyOutComment.Visible = true;
                                tssSep1.Visible = true;
                                tssSep2.Visible = true;
                                tssSep3.Visible = true;
                                tssSep4.Visible = true;
                                tsmConfigure.Visible = true;
                                if (iObjectTypeFromL == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmCopyDocument.Visible = true;
                                    tsmCutDocument.Visible = false;
                                    tsmPasteDocument.Visible = true;
                                    tsmFetchMail.Visible = false;
                                }
                                else if (iObjectTypeFromL == Enumerators.Objects.Attachment)
                                {
                                    tsmRemoveFromPersonalFolder.Visible = false;
                                }
                                // As in the grid branch, ConfigureSearchMenu runs and Hide is
                                // called on cmnuProjs after the items have been set.
                                ConfigureSearchMenu();
                                cmnuProjs.Hide();
                                break;
                            // Unlike the grid case, Open Details is hidden and Open Project and
                            // Open Enquiry are offered instead. The second separator is shown but
                            // disabled.
                            case Enumerators.Objects.WorkspaceSupplier:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = true;
                                tsmnewProject.Visible = true;
                                tssSep6.Visible = true;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = false;
                                tsmOpenProject.Visible = true;
                                tsmOpenEnquiry.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                if (iViewStyle != 6)
                                    tsmArrangeIcons.Visible = true;
                                tssSep2.Enabled = false;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            case Enumerators.Objects.PkgFolders:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = false;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tssSep2.Enabled = false;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmSearchDCR_DCN.Visible = true;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            case Enumerators.Objects.ProcurementDeliverables:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = false;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tssSep2.Enabled = false;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                tsmSearchDCR_DCN.Visible = true;
                                break;
                            case Enumerators.Objects.PkgSubFolders:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = false;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                if (iViewStyle != 6)
                                    tsmArrangeIcons.Visible = true;
                                tssSep2.Enabled = false;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            // Paste is shown, and Copy, Remove and Update Doc Details are hidden.
                            // When reached through a ProjectFolders node, Paste and both
                            // separators are hidden too.
                            case Enumerators.Objects.ProjectFolders1:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tsmRemove.Visible = false;
                                tsmUpdateDocDetails.Visible = true;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tssSep4.Visible = true;
                                tsmCopyDocument.Visible = false;
                                tsmPasteDocument.Visible = true;
                                tsmUpdateDocDetails.Visible = false;
                                if (iObjectTypeFromL == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmPasteDocument.Visible = false;
                                    tssSep4.Visible = false;
                                    tssSep2.Visible = false;
                                }
                                break;
                            // View BOM is switched on and then off, so it ends hidden. The
                            // standard and material BOM items appear only for a ProjectFolders
                            // node whose category is ProjectFile; a node whose own type is
                            // ProjectFile gets neither.
                            case Enumerators.Objects.ProjectFile:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = false;
                                tsmViewBOM.Visible = true;
                                tsmViewBOMProperties.Visible = false;
                                tsmViewBOMItemDetails.Visible = false;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                if ((Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"] == Enumerators.Objects.ProjectFolders)
                                {
                                    tsmiStdBOM.Visible = true;
                                    tsmiMaterialBOM.Visible = true;
                                }
                                else
                                {
                                    tsmiStdBOM.Visible = false;
                                    tsmiMaterialBOM.Visible = false;
                                }
                                break;
                            case Enumerators.Objects.Procurement:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmDocNew.Visible = false;
                                tsmOpenDetails.Visible = false;
                                tsmRefresh.Visible = true;
                                tsmObjectProperties.Visible = false;
                                tssSep2.Visible = true;
                                tssSep2.Enabled = false;
                                tsmViewBOM.Visible = false;
                                tsmGenerateBOM.Visible = false;
                                tsmUpdateDocDetails.Visible = false;
                                break;
                            // BOQ is the only tree case that also sets Enabled, on DCR/DCN search
                            // and Refresh, as well as showing them.
                            case Enumerators.Objects.BOQ:
                                MenusForOthers();
                                tsmnewEnquiry.Visible = false;
                                tsmnewProject.Visible = false;
                                tsmNew.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmSearchDCR_DCN.Visible = true;
                                tsmRefresh.Visible = true;
                                tsmSearchDCR_DCN.Enabled = true;
                                tsmRefresh.Enabled = true;
                                break;
                            case Enumerators.Objects.Calendar:
                                break;
                            case Enumerators.Objects.Transmittal:
                                MenusForOthers();
                                tsmSendto.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmOpenReport.Visible = true;
                                tsmNew.Visible = true;
                                tsmTransCreateFrom.Visible = true;
                                tsmSearchTrans.Visible = true;
                                tsmnewProject.Visible = false;
                                tsmnewEnquiry.Visible = false;
                                break;
                            case Enumerators.Objects.Sessions:
                                MenusForOthers();
                                tsmSendto.Visible = true;
                                tsmOpenDetails.Visible = false;
                                tsmRemoveFromPersonalFolder.Visible = false;
                                tsmOpenReport.Visible = true;
                                tsmNew.Visible = true;
                                tsmTransCreateFrom.Visible = true;
                                tsmnewProject.Visible = false;
                                tsmnewEnquiry.Visible = false;
                                break;
                            case Enumerators.Objects.WorkspaceCustomer:
                                MenusForOthers();
                                tsmSendto.Visible = true;
                                tsmOpenDetails.Visible = true;
                                tsmRemove.Visible = true;
                                tsmManage.Visible = true;
                                tsmOpenWithReport.Visible = true;
                                break;
                            // ProjectStructure is handled only in the tree branch: MenusForOthers
                            // runs, and then Open Details is shown.
                            case Enumerators.Objects.ProjectStructure:
                                MenusForOthers();
                                tsmOpenDetails.Visible = true;
                                break;
                            // Reached when a ProjectFolders node's category is itself
                            // ProjectFolders. The menu is emptied, and Open Details is added back
                            // as its only item.
                            case Enumerators.Objects.ProjectFolders:
                                int iCount = cmnuProjs.Items.Count;
                                for (int iInd = iCount - 1; iInd >= 0; iInd--)
                                {
                                    cmnuProjs.Items.Remove(cmnuProjs.Items[iInd]);
                                }
                                cmnuProjs.Items.Add(tsmOpenDetails);
                                tsmOpenDetails.Visible = true;
                                break;
                            // The remaining types switch nothing on and leave the menu in its
                            // starting state.
                            case Enumerators.Objects.ChangeManagement:
                                break;
                            case Enumerators.Objects.Correspondence:
                                break;
                            case Enumerators.Objects.CorrespondenceCategories:
                                break;
                            case Enumerators.Objects.CorrespondenceFolders:
                                break;
                            case Enumerators.Objects.ProjectOrganisationStructure:
                                break;
                            case Enumerators.Objects.ScopeOfWork:
                                break;
                            case Enumerators.Objects.Workspace:
                                break;
                            case Enumerators.Objects.ProjectDocument:
                                break;
                            case Enumerators.Objects.WBS:
                                break;
                        }
                    }
                    else if (iHasChildren == -1)
                    {
                        // Level -1 on a tree node skips the type switch: Refresh and New Document
                        // are shown and Fetch Mail is hidden.
                        tsmRefresh.Visible = true;
                        tsmDocNew.Visible = true;
                        tsmFetchMail.Visible = false;
                    }
                    else
                        e.Cancel = true;
                }
            }
            catch (System.Exception ex)
            {
                // The error message is shown with the Information icon and then logged. A failure
                // inside ErrorLog is swallowed, so logging problems cannot escape the event
                // handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Makes menu items visible and stores references to them in arrays: the first
        /// iDocMenuItemCnt items of cmnuProjs for DocMenu, or every item of cmnuTask for TaskMenu.
        /// Any other value does nothing. Every exception is swallowed; if iDocMenuItemCnt exceeds
        /// the items present, objCmnu is filled up to the failing index and stays null after it.
        /// </summary>
        private void CreateMenuObject(Enumerators.ConfigureDetail oObject)
        {
            try
            {
                if (oObject == Enumerators.ConfigureDetail.DocMenu)
                {
                    int i = cmnuProjs.Items.Count;
                    tsmShowDocWorkflow.Visible = true;
                    tsmAddDocReference.Visible = true;

                    // The array is rebuilt on each call. Its size comes from iDocMenuItemCnt
                    // rather than the current item count, and cmnuProjs_Opening can shrink that
                    // count by removing items.
                    objCmnu = new object[iDocMenuItemCnt];
                    for (int j = 0; j < iDocMenuItemCnt; j++)
                    {
                        // References to the ToolStripItem objects are stored, so they remain
                        // usable after cmnuProjs_Opening removes them from the collection.
                        cmnuProjs.Items[j].Visible = true;
                        objCmnu[j] = cmnuProjs.Items[j];
                    }
                }
                else if (oObject == Enumerators.ConfigureDetail.TaskMenu)
                {
                    int iTaskCnt = cmnuTask.Items.Count;
                    objCmnuTask = new object[iTaskCnt];
                    // The count is read again on each pass, but nothing here adds or removes
                    // items, so it stays equal to the array size.
                    for (int j = 0; j < cmnuTask.Items.Count; j++)
                    {
                        cmnuTask.Items[j].Visible = true;
                        objCmnuTask[j] = cmnuTask.Items[j];
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Opens the part master dialog to paste part iPrtId under the selected tree node's
        /// genealogy key, after checking write access on that node. It then clears the copy buffer
        /// and calls GotoFolder and FetchPageDetails. It returns 0 when access is refused with a
        /// message and -1 after an exception. Otherwise it returns the iRet field as it stands,
        /// including when GENO_KEY is blank and nothing else runs.
        /// </summary>
        private int PastePart(int iPrtId, int iFrm)
        {
            // Constructed with oTools passed by reference, outside the try, so an exception from
            // the constructor is not caught here.
            WSecurity.CSecurity SecMaster = new WSecurity.CSecurity(ref oTools);
            bool blRet = false;
            try
            {
                // A blank GENO_KEY skips the whole paste. A non-numeric one makes Convert.ToInt32
                // throw, and the catch turns that into -1.
                if (xtlExplorer.Selection[0]["GENO_KEY"].ToString() != string.Empty)
                {
                    // Checks WRITE access for oTools.LoginName on the WorkBreakDown genealogy
                    // node. The sErr field is passed by reference for the error text.
                    blRet = SecMaster.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.WorkBreakDown, Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), oTools.LoginName, CSecurity.SecurityAccess.WRITE, ref sErr);
                    if (!blRet)
                    {
                        if (sErr != string.Empty)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return 0;
                        }
                    }
                    // The dialog receives the part id, the node's genealogy key and iFrm.
                    // ShowDialog blocks until it closes, and its result is not inspected.
                    frmPartMaster oForm = new frmPartMaster(ref oTools, iPrtId, Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), iFrm);
                    oForm.ShowDialog();
                    // The copy buffer is cleared whether or not anything was saved in the dialog,
                    // and IPartID goes back to -1.
                    SCopyPart = string.Empty;
                    IPartID = -1;
                    // The two refresh calls run in this order, and only after the modal dialog has
                    // returned.
                    GotoFolder();
                    FetchPageDetails();
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text rather than just the message. The copy buffer is
                // cleared on this path as well, so a failed paste does not leave it set.
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                { }
                SCopyPart = string.Empty;
                IPartID = -1;
                return -1;
            }
            return iRet;
        }
    }
}
