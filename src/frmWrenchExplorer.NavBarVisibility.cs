/*
 * Sets which navigation-bar items the explorer form shows and enables for the node selected in its
 * tree list. It also opens three tool windows, each kept in a reusable form field.
 * EnableNavbarMenu reads the first selected tree node and maps a document node to its category. It
 * combines that with the view type held in the tree's Tag and, in card, preview or thumbnail
 * styles, with the first selected row of the object grid. It then hides every item before
 * switching on the ones that apply. The three Show methods share one pattern: reuse the stored
 * form unless it is null or disposed, load it through UIOperations, attach it to this form's MDI
 * parent and bring it to the front.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Controls;
using Shared;
using Document;
using DevExpress.XtraNavBar;
using DevExpress.XtraWizard;
using Utilities;
using Workflow;
using WMsg;

using DevExpress.XtraGrid.Columns;
using SpreadsheetGear;

namespace WelleRa
{
    /// <summary>
    /// Summary description for frmWrenchExplorer.
    /// </summary>
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        #region My Region

        /// <summary>
        /// Rebuilds the navigation bar from scratch on every call, so it has to run again whenever
        /// the tree selection, view style or view type changes. All the work sits in one try block.
        /// Any exception, such as an empty tree selection at Selection[0] or a non-numeric OBJECT
        /// value, stops the update part way and is reported in a message box, and Localise is then
        /// skipped.
        /// </summary>
        private void EnableNavbarMenu()
        {
            // iSelectionOBJECT becomes the value the switch dispatches on; iViewType stays -1 when
            // the tree's Tag is empty.
            int iSelectionOBJECT = -1;
            int iViewType = -1;
            // dr is filled from the first selected grid row and is read again in the DocTrans
            // case.
            DataRow dr = null;
            int iItemID = -1;
            DataSet ds = new DataSet();

            // Category
            nbiObjRevise.Visible = false;
            // Revise, complete and release are hidden here rather than in the main reset list
            // below, so only the WBOM case turns them back on. They are hidden even when the
            // switch is not reached.
            nbiComplete.Visible = false;
            nbiRelease.Visible = false;

            // Count of selected grid rows. It stays 0 when the style is not card, preview or
            // thumbnail, or when the grid's default view is not a GridView. So whenever irSelected
            // is above 0, gridView is known to be non-null.
            int irSelected = 0;


            DevExpress.XtraGrid.Views.Card.CardView cardView = null;
            DevExpress.XtraGrid.Views.Layout.LayoutView layoutView = null;
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;

            // iType keeps the raw OBJECT of the tree node, while iObject holds the OBJECT of the
            // first selected grid row and stays -1 when no row was read. Several cases compare
            // iObject with their own type to tell whether the selected row is of that kind.
            int iType = -1;
            int iObject = -1;

            try
            {
                // The negated test reduces to: the style is CardView, PreviewView or
                // ThumbnailView. Only in those styles is the grid selection read; in any other
                // style irSelected and iObject keep their defaults.
                if (!(iViewStyle != (int)ViewStyle.CardView && iViewStyle != (int)ViewStyle.PreviewView) || iViewStyle == (int)ViewStyle.ThumbnailView)
                {
                    // The as-cast yields null when the default view is not a GridView, which
                    // leaves irSelected at 0.
                    gridView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (gridView != null)
                    {
                        irSelected = gridView.SelectedRowsCount;

                        if (irSelected > 0)
                        {
                            // Only the first selected row counts; any further selected rows do not
                            // affect the menu.
                            dr = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
                            iObject = Convert.ToInt32(dr["OBJECT"].ToString());
                        }
                    }

                }

                // Selection[0] assumes at least one tree node is selected. With none, the call
                // throws and the catch block reports it.
                iType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());

                iSelectionOBJECT = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                // A document node is relabelled with its OBJECT_CATEGORY, so a document filed
                // under a category such as WBOM is dispatched to that case. iType still records
                // that the node is a document.
                if (iSelectionOBJECT == ObjectType.Document)
                {
                    iSelectionOBJECT = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                }
                // The tree's Tag carries the current view type as text; a null or empty Tag leaves
                // iViewType at -1.
                if (xtlExplorer.Tag != null && xtlExplorer.Tag.ToString() != string.Empty) iViewType = Convert.ToInt32(xtlExplorer.Tag.ToString());

                // Every item in this list is hidden before the branch below, so each case only
                // turns on what applies to it. Items outside this list keep the state left by the
                // previous call unless the chosen case sets them. Examples are nbiBOMComparison,
                // the document items used by DocTrans and the two add-reply items.
                nbiShowDetails.Visible = false;
                nbiShowWorkflow.Visible = false;
                nbiRoute.Visible = false;
                nbiObjOpen.Visible = false;
                nbiOpenFolder.Visible = false;
                nbiObjNew.Visible = false;
                nbiObjRefresh.Visible = false;
                nbiSearchObject.Visible = false;
                nbiObjRemove.Visible = false;
                nbiObjViewBOM.Visible = false;
                nbiSendToPFolder.Visible = false;
                nbiObjGenMatBOM.Visible = false;
                nbiObjProperties.Visible = false;
                nbiPartProperties.Visible = false;
                nbiObjRefresh.Visible = false;
                nabiNewEnquiry.Visible = false;
                navNewProject.Visible = false;
                nbiOpenEnquiry.Visible = false;
                nbiObjCreateShortcut.Visible = false;
                nbiOpenReport.Visible = false;
                nbiSearchTrans.Visible = false;
                nbiCreateCopy.Visible = false;
                nbiReportOpenwith.Visible = false;
                nbiManage.Visible = false;
                nbiCreateMaterialBOM.Visible = false;
                nbiCreateStandardBOM.Visible = false;
                // The per-object menu is built in the search-results view, or for a document node
                // whose category is something other than Document. A document node whose category
                // resolves to Document reaches the switch only in the search-results view. Any
                // other tree node outside search results takes the else branch.
                if (iViewType == (int)ViewType.SearchResults || (iType == ObjectType.Document && !(iSelectionOBJECT == ObjectType.Document)))
                {
                    nbgSearch.Expanded = false;
                    // Hints are set for each type but never cleared. For a type with no branch
                    // here, or a BOM category other than 0 or 1, the New and Open items keep the
                    // hint text from the last type that set one.
                    if (iSelectionOBJECT == ObjectType.ProjectFolder)
                    {
                        nbiObjNew.Hint = "Click to create a new project";
                        nbiObjOpen.Hint = "Click to open the details of the project";
                    }
                    else if (iSelectionOBJECT == ObjectType.WBS)
                    {
                        nbiObjNew.Hint = "Click to create a new WBS";
                        nbiObjOpen.Hint = "Click to open the details of the WBS";
                    }
                    else if (iSelectionOBJECT == ObjectType.CR)
                    {
                        nbiObjNew.Hint = "Click to create a new CR";
                        nbiObjOpen.Hint = "Click to open the details of the CR";
                    }
                    else if (iSelectionOBJECT == ObjectType.CN)
                    {
                        nbiObjNew.Hint = "Click to create a new CN";
                        nbiObjOpen.Hint = "Click to open the details of the CN";
                    }
                    else if (iSelectionOBJECT == ObjectType.WPart)
                    {
                        nbiObjNew.Hint = "Click to create a new part";
                        nbiObjOpen.Hint = "Click to open the details of the part";
                    }
                    else if (iSelectionOBJECT == ObjectType.WBOM)
                    {
                        // OBJECT_CATEGORY is read again from the tree node; 0 selects the
                        // standard-BOM wording and 1 the material-BOM wording.
                        if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 0)
                        {
                            nbiObjNew.Hint = "Click to create a new standard BOM";
                            nbiObjOpen.Hint = "Click to open the details of the standard BOM";
                        }
                        else if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 1)
                        {
                            nbiObjNew.Hint = "Click to create a new material BOM";
                            nbiObjOpen.Hint = "Click to open the details of the material BOM";
                        }
                    }
                    else if (iSelectionOBJECT == ObjectType.CRMS)
                    {
                        nbiObjNew.Hint = "Click to create a new CRMS";
                        nbiObjOpen.Hint = "Click to open the details of the CRMS";
                    }
                    else if (iSelectionOBJECT == ObjectType.FactoryOrder)
                    {
                        nbiObjNew.Hint = "Click to create a new FO";
                        nbiObjOpen.Hint = "Click to open the details of the FO";
                    }
                    // Each case hides both option groups and then shows and enables its own items;
                    // DocTrans also collapses Other places. Some cases set Enabled on an item
                    // without setting Visible, so whether that item appears still depends on the
                    // reset above.
                    switch (iSelectionOBJECT)
                    {
                        // Project folders get refresh, send-to, new enquiry, new project, open and
                        // shortcut, without regard to the grid selection.
                        case (int)ObjectType.ProjectFolder:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;

                            nbiObjRefresh.Visible = true;
                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;
                            nbiObjRefresh.Enabled = true;

                            nabiNewEnquiry.Visible = true;
                            navNewProject.Visible = true;

                            nbiObjOpen.Enabled = true;
                            nbiObjOpen.Visible = true;


                            nbiObjCreateShortcut.Visible = true;
                            nbiObjCreateShortcut.Enabled = true;
                            nbiBOMComparison.Visible = false;


                            break;
                        // Report: in a tile-like style with a row selected, a selected report row
                        // shows details, workflow and route, and any other selected row shows Open
                        // folder instead. With no such selection, Open folder is shown. For
                        // example, ThumbnailView with one Report row selected gives details,
                        // workflow and route but no Open folder.
                        case (int)ObjectType.Report:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;

                            nbiShowDetails.Visible = false;
                            nbiShowWorkflow.Visible = false;
                            nbiRoute.Visible = false;
                            nbiOpenFolder.Visible = false;
                            nbiBOMComparison.Visible = false;
                            // This test recurs in most cases. It is true only in card, thumbnail
                            // or preview style with at least one grid row selected, which is also
                            // the only time iObject holds a row's OBJECT value.
                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                if (iObject == (int)ObjectType.Report)
                                {
                                    nbiShowDetails.Visible = true;
                                    nbiShowWorkflow.Visible = true;
                                    nbiRoute.Visible = true;
                                }
                                else
                                    nbiOpenFolder.Visible = true;
                            }
                            else
                                nbiOpenFolder.Visible = true;

                            break;
                        // WBS: the shortcut item appears only when the selected grid row is itself
                        // a WBS; in every other situation it stays hidden.
                        case (int)ObjectType.WBS:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiObjNew.Visible = true;

                            nbiOpenFolder.Visible = true;
                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;
                            nbiOpenFolder.Enabled = true;
                            nbiObjRefresh.Enabled = true;

                            nbiBOMComparison.Visible = false;

                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                if (iObject == (int)ObjectType.WBS)
                                {
                                    nbiObjCreateShortcut.Visible = true;
                                    nbiObjCreateShortcut.Enabled = true;
                                }
                            }
                            else
                            {
                                nbiObjCreateShortcut.Visible = false;
                            }

                            break;
                        // WPS shows the folder, new, report, nbiSearchTrans and copy items without
                        // regard to the grid.
                        case (int)ObjectType.WPS:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiOpenFolder.Visible = true;
                            nbiOpenFolder.Enabled = true;
                            nbiObjNew.Visible = true;
                            nbiObjNew.Enabled = true;
                            nbiOpenReport.Visible = true;
                            nbiBOMComparison.Visible = false;
                            nbiOpenReport.Enabled = true;

                            nbiSearchTrans.Visible = true;
                            nbiSearchTrans.Enabled = true;

                            nbiCreateCopy.Visible = true;
                            nbiCreateCopy.Enabled = true;

                            break;

                        // LeaveTemplate shows the open-folder, open-with, send-to, manage and
                        // remove items, also without regard to the grid.
                        case (int)ObjectType.LeaveTemplate:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;

                            nbiOpenFolder.Visible = true;
                            nbiOpenFolder.Enabled = true;
                            nbiReportOpenwith.Visible = true;
                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;
                            nbiReportOpenwith.Enabled = true;

                            nbiManage.Visible = true;
                            nbiManage.Enabled = true;
                            nbiObjRemove.Visible = true;
                            nbiObjRemove.Enabled = true;
                            nbiBOMComparison.Visible = false;
                            break;
                        // CR: a CR row selected in a tile-like style adds the shortcut and hides
                        // refresh, while any other selected row re-enables Open folder. Without a
                        // selection the shortcut is hidden and refresh is enabled, but refresh
                        // stays invisible because the reset hid it.
                        case (int)ObjectType.CR:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiObjNew.Visible = true;

                            nbiOpenFolder.Visible = true;
                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;
                            nbiOpenFolder.Enabled = true;

                            nbiSearchObject.Visible = true;
                            nbiBOMComparison.Visible = false;

                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                if (iObject == (int)ObjectType.CR)
                                {
                                    nbiObjCreateShortcut.Visible = true;
                                    nbiObjCreateShortcut.Enabled = true;

                                    nbiSendToPFolder.Enabled = true;
                                    nbiSendToPFolder.Visible = true;

                                    nbiObjRefresh.Visible = false;
                                }
                                else
                                {
                                    nbiOpenFolder.Visible = true;
                                    nbiOpenFolder.Enabled = true;
                                }
                            }
                            else
                            {
                                nbiObjCreateShortcut.Visible = false;
                                nbiObjRefresh.Enabled = true;
                                nbiOpenFolder.Enabled = true;
                            }

                            break;
                        // CN follows CR, except that without a tile selection it also makes
                        // refresh visible.
                        case (int)ObjectType.CN:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiObjNew.Visible = true;



                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;

                            nbiSearchObject.Visible = true;

                            nbiOpenFolder.Visible = true;
                            nbiOpenFolder.Enabled = true;
                            nbiBOMComparison.Visible = false;

                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                if (iObject == (int)ObjectType.CN)
                                {
                                    nbiObjCreateShortcut.Visible = true;
                                    nbiObjCreateShortcut.Enabled = true;
                                    nbiObjRefresh.Visible = false;
                                }
                                else
                                    nbiOpenFolder.Enabled = true;
                            }
                            else
                            {
                                nbiObjCreateShortcut.Visible = false;
                                nbiObjRefresh.Visible = true;
                                nbiObjRefresh.Enabled = true;
                            }

                            break;
                        // CRMS does not check iObject. Any selected row in a tile-like style
                        // enables the shortcut and hides refresh; otherwise refresh is shown and
                        // enabled.
                        case (int)ObjectType.CRMS:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiObjNew.Visible = true;
                            nbiBOMComparison.Visible = false;

                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                nbiObjCreateShortcut.Visible = true;
                                nbiObjCreateShortcut.Enabled = true;
                                nbiObjRefresh.Visible = false;
                            }
                            else
                            {
                                nbiObjCreateShortcut.Visible = false;
                                nbiObjRefresh.Visible = true;
                                nbiObjRefresh.Enabled = true;
                            }

                            break;
                        // WPart makes the shortcut visible at the start and enables it only when a
                        // WPart row is selected in a tile-like style. With no tile selection it
                        // hides the shortcut again.
                        case (int)ObjectType.WPart:
                            nbgDocOptions.Visible = false;
                            nbiObjNew.Visible = true;
                            nbgOptions.Visible = false;


                            nbiObjRemove.Visible = true;
                            nbiObjRemove.Enabled = true;

                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;

                            nbiOpenFolder.Visible = true;
                            nbiOpenFolder.Enabled = true;

                            nbiObjCreateShortcut.Visible = true;
                            nbiBOMComparison.Visible = false;

                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                if (iObject == (int)ObjectType.WPart)
                                {
                                    nbiObjCreateShortcut.Enabled = true;


                                    nbiObjRefresh.Visible = false;

                                    nbiObjRemove.Enabled = true;
                                }
                                else
                                    nbiOpenFolder.Enabled = true;
                            }
                            else
                            {
                                nbiObjCreateShortcut.Visible = false;
                                nbiObjRefresh.Enabled = true;
                            }

                            break;
                        // WBOM is the only case that shows revise, complete, release and BOM
                        // comparison, and it shows the most items. Open folder starts hidden and
                        // appears only when a non-BOM row is selected in a tile-like style.
                        case (int)ObjectType.WBOM:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiObjNew.Visible = true;
                            nbiObjOpen.Visible = true;

                            nbiObjRefresh.Visible = true;
                            nbiObjCreateShortcut.Visible = true;
                            nbiObjViewBOM.Visible = true;
                            nbiSendToPFolder.Enabled = true;
                            nbiSendToPFolder.Visible = true;

                            nbiPartProperties.Visible = true;
                            nbiObjRemove.Visible = true;
                            nbiObjRemove.Enabled = true;

                            nbiObjRevise.Visible = true;
                            nbiObjRevise.Enabled = true;

                            nbiComplete.Visible = true;
                            nbiComplete.Enabled = true;

                            nbiRelease.Visible = true;
                            nbiRelease.Enabled = true;
                            nbiBOMComparison.Visible = true;

                            nbiOpenFolder.Visible = false;
                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                if (iObject == (int)ObjectType.WBOM)
                                {
                                    nbiObjCreateShortcut.Enabled = true;

                                    nbiObjViewBOM.Enabled = true;
                                    nbiSendToPFolder.Enabled = true;
                                    nbiSendToPFolder.Enabled = true;
                                }
                                else
                                    nbiOpenFolder.Visible = true;
                            }
                            else
                            {
                                nbiObjRefresh.Enabled = true;
                            }
                            // Generating a material BOM is offered only for category 0; as with
                            // the hints, the category is read straight from the tree node.
                            if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 0)
                            {
                                nbiObjGenMatBOM.Visible = true;
                                nbiObjGenMatBOM.Enabled = true;
                            }
                            else
                            {
                                nbiObjGenMatBOM.Visible = false;
                                nbiObjGenMatBOM.Enabled = false;
                            }
                            // When the WBOM case was reached through a document node, the two
                            // create-BOM items take the place of New. For a plain BOM node, New is
                            // shown and they are hidden.
                            if (iType == (int)ObjectType.Document)
                            {
                                nbiCreateStandardBOM.Visible = true;
                                nbiCreateMaterialBOM.Visible = true;
                                nbiObjNew.Visible = false;
                            }
                            else
                            {
                                nbiCreateStandardBOM.Visible = false;
                                nbiCreateMaterialBOM.Visible = false;
                                nbiObjNew.Visible = true;
                            }



                            break;
                        // DocTrans sets the Enabled flags of the document items but the Visible
                        // flags of only a few, so most of them appear only if they were already
                        // visible.
                        case (int)ObjectType.DocTrans:
                            nbgOtherPlaces.Expanded = false;
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;

                            nbiObjFetchMail.Visible = true;
                            nbiObjView.Enabled = true;
                            nbiObjOpenWith.Visible = true;
                            nbiObjOpenWith.Enabled = true;
                            nbiObjShowDetails.Enabled = true;
                            nbiObjDocProperties.Enabled = true;
                            nbiSendToPFolderDoc.Enabled = true;
                            nbiSendToPFolderDoc.Visible = true;
                            nbiObjCopy.Enabled = true;
                            nbiObjCheckIn.Enabled = true;
                            nbiObjDocSendNotification.Enabled = true;
                            nbiObjCheckOut.Enabled = true;
                            nbiObjReplace.Enabled = true;
                            nbiObjDocRemove.Enabled = true;
                            nbiPrint.Enabled = true;
                            nbiObjDocRelease.Enabled = true;
                            nbiObjFastTrackRev.Enabled = true;
                            nbiObjNewSingleDoc.Enabled = true;
                            nbiObjNewMultipleDoc.Enabled = true;
                            nbiObjFetchMail.Enabled = true;
                            nbiObjCreateShortcut.Enabled = true;
                            nbiObjRevise.Enabled = true;
                            nbiObjRefresh.Enabled = true;
                            nbiUpdateDocDetails.Enabled = true;
                            nbiObjNew.Visible = true;
                            nbiBOMComparison.Visible = false;

                            // Fetch mail is hidden again when the tree node is a document rather
                            // than a plain DocTrans node.
                            if (iType == ObjectType.Document)
                            {
                                nbiObjFetchMail.Visible = false;
                            }

                            // gridView is non-null whenever irSelected is above 0, because the
                            // count is only taken from a non-null GridView. The row read here is
                            // the same first selected row as before.
                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.PreviewView) || iViewStyle == (int)ViewStyle.ThumbnailView)
                            {
                                if (irSelected > 0)
                                {
                                    dr = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
                                    iItemID = Convert.ToInt32(dr["ITEM_ID"].ToString());

                                }
                            }

                            // Each guard avoids a throw. dr is null when no row is selected, the
                            // grid's table may lack the column, and an empty DOC_TYPE would make
                            // Convert.ToInt32 fail. Only rows marked ExternalRelatedDocuments get
                            // the two add-reply items.
                            if (dr != null && dr.Table.Columns.Contains("DOC_TYPE") &&
                                dr["DOC_TYPE"].ToString() != string.Empty &&
                                Convert.ToInt32(dr["DOC_TYPE"].ToString()) == (int)SearchResultsType.ExternalRelatedDocuments)
                            {
                                nbiObjAddReplyNew.Visible = true;
                                nbiObjAddReplyExisting.Visible = true;
                                nbiObjAddReplyNew.Enabled = true;
                                nbiObjAddReplyExisting.Enabled = true;
                            }
                            else
                            {
                                nbiObjAddReplyNew.Visible = false;
                                nbiObjAddReplyExisting.Visible = false;
                            }
                            break;

                        // FactoryOrder switches between two states, with both items visible
                        // throughout. With a tile selection the shortcut is enabled and refresh is
                        // disabled; otherwise it is the reverse.
                        case (int)ObjectType.FactoryOrder:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;

                            nbiObjNew.Visible = true;
                            nbiObjRefresh.Enabled = true;
                            nbiObjRefresh.Visible = true;
                            nbiObjCreateShortcut.Visible = true;

                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                nbiObjCreateShortcut.Enabled = true;
                                nbiObjRefresh.Enabled = false;
                            }
                            else
                            {
                                nbiObjCreateShortcut.Enabled = false;
                                nbiObjRefresh.Enabled = true;
                            }

                            break;
                        // Document reaches this case only in the search-results view. Refresh is
                        // shown unless a row is selected in a tile-like style.
                        case (int)ObjectType.Document:
                            nbgDocOptions.Visible = false;
                            nbgOptions.Visible = false;
                            nbiObjRefresh.Visible = false;
                            if ((iViewStyle == (int)ViewStyle.CardView || iViewStyle == (int)ViewStyle.ThumbnailView || iViewStyle == (int)ViewStyle.PreviewView) && irSelected > 0)
                            {
                                nbiObjRefresh.Visible = false;
                            }
                            else
                            {
                                nbiObjRefresh.Visible = true;
                                nbiObjRefresh.Enabled = true;
                            }
                            break;
                        // Other types leave everything as the reset set it.
                        default:
                            nbiSearchObject.Visible = false;
                            break;
                    }

                }
                else
                {
                    // Outside the per-object menu, both option groups are hidden and Other places
                    // is expanded if it was collapsed.
                    nbgOptions.Visible = false;
                    nbgDocOptions.Visible = false;

                    if (nbgOtherPlaces.Expanded == false) nbgOtherPlaces.Expanded = true;
                }
                // Localise runs after all visibility and hint changes on both branches, but not
                // when an exception was thrown.
                Localise();

            }
            catch (Exception ex)
            {
                // Shows the exception text with a caption looked up through MsgManager. The menu
                // stays in whatever partial state it had reached.
                MessageBox.Show(ex.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                ds = null;
            }
        }
        /// <summary>
        /// Shows the print manager as a sibling MDI child of this form, reusing the stored instance
        /// while it is still alive. The status text and wait cursor are set around the load and are
        /// cleared only when it succeeds.
        /// </summary>
        private void ShowPrintManager()
        {
            try
            {
                bool flag = true;
                oTools.Msg("Initialising...");

                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // A closed form is disposed, so a null or disposed instance is replaced with a new
                // one built on the shared oTools. Otherwise the existing window is shown again
                // with its state kept.
                if (oPrintManager == null)
                {
                    oPrintManager = new Document.frmPrintManager(ref oTools);
                }
                else if (oPrintManager.IsDisposed == true)
                {
                    oPrintManager = new Document.frmPrintManager(ref oTools);
                }
                // The form's Text is passed as its name, together with a flag that starts as true
                // and is passed by reference.
                UIOperations.Load(oPrintManager.Text.ToString(), oPrintManager, ref flag);
                oPrintManager.WindowState = FormWindowState.Normal;
                // Taking this form's MdiParent places the tool window in the same MDI container;
                // TopMost and BringToFront then keep it above the explorer.
                oPrintManager.MdiParent = this.MdiParent;
                oPrintManager.TopMost = true;
                oPrintManager.Show();
                oPrintManager.BringToFront();
                oTools.Msg();
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Applies the same reuse-or-recreate pattern as ShowPrintManager to the scan manager form.
        /// </summary>
        private void ShowScanManager()
        {
            try
            {
                bool flag = true;
                oTools.Msg("Initialising...");

                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (oScanManager == null)
                {
                    oScanManager = new Document.frmScanManager(ref oTools);
                }
                else if (oScanManager.IsDisposed == true)
                {
                    oScanManager = new Document.frmScanManager(ref oTools);
                }
                UIOperations.Load(oScanManager.Text.ToString(), oScanManager, ref flag);
                oScanManager.WindowState = FormWindowState.Normal;
                oScanManager.MdiParent = this.MdiParent;
                oScanManager.TopMost = true;
                oScanManager.Show();
                oScanManager.BringToFront();
                oTools.Msg();
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Opens the user reassignment form with the same reuse-or-recreate logic, but with no
        /// status message or wait cursor. Failures are reported under a different message key.
        /// </summary>
        private void ShowReAssignUser()
        {
            try
            {
                bool flag = true;
                if (oReAssignUser == null)
                {
                    oReAssignUser = new Workflow.frmReAssignUser(ref oTools);
                }
                else if (oReAssignUser.IsDisposed == true)
                {
                    oReAssignUser = new Workflow.frmReAssignUser(ref oTools);
                }
                UIOperations.Load(oReAssignUser.Text.ToString(), oReAssignUser, ref flag);
                oReAssignUser.WindowState = FormWindowState.Normal;
                oReAssignUser.MdiParent = this.MdiParent;
                oReAssignUser.TopMost = true;
                oReAssignUser.Show();
                oReAssignUser.BringToFront();
            }
            catch (System.Exception FolderEx)
            {
                MessageBox.Show(FolderEx.Message, MsgManager.GetMessage("M_7944"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion
    }
}
