/*
 * Handles the explorer form's object grid and its navigation bar links: opening and showing linked
 * documents, tooltips, the object icon, custom grid views and check-out status updates. Most nav
 * bar link handlers forward to the matching toolstrip menu click handler, passing the same sender
 * and a new EventArgs, and silently drop any exception. The tooltip handler builds multi-line text
 * for the grid row under the mouse from its LEVEL_NUMBER, SHORTCUT and OBJECT columns. The custom
 * view handler saves the current grid layout to an XML file under the startup path and shows a
 * modal custom view dialog; when the dialog reports success, it reloads and rebinds the grid. The
 * linked document helpers look up the document tied to a task and open it directly when exactly
 * one exists, otherwise they fall back to a document list.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using Microsoft.VisualBasic;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Win.Gauges.Digital;
using DevExpress.XtraGauges.Win.Gauges.State;
using ErrorLogger;
using WJol;
using WrenchDrive;
using System.Linq;

namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        /// <summary>
        /// Gets a file id for the object through WBSPublicTools.ViewDocuments, which fills iFileId
        /// by ref, and opens that file with oIShowObj.View only if the id was set. sErr is a
        /// form-level string shared with other methods, and any non-empty text it holds after these
        /// calls is shown as a warning.
        /// </summary>
        private void ShowLinkedDocuments(ref int iObjId)
        {
            // -1 is the sentinel for "no file chosen"; the View call below is skipped while it
            // stays -1.
            int iFileId = -1;
            Utilities.WBSPublicTools oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);

            try
            {
                oWBSPublicTools.ViewDocuments(0, iObjId, ref iFileId);
                if (iFileId != -1)
                {
                    oTools.oIShowObj.View(iFileId, ref sErr, -1, -1);
                }

                if (!sErr.Equals(string.Empty))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception eX)
            {
                // Logging has its own try block, so a failure inside ErrorLog cannot escape the
                // outer catch and reach the caller.
                try
                {
                    oTools.ErrorLog(eX.ToString(), eX.Message, "FillTaskWorkSpace ", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        /// <summary>
        /// Show the document associated to this task. Instead of displaying a list of the documents associated to this task, the document is directly shown.
        /// Resource Id: WBS_BEFORE_MSG_006
        /// </summary>
        /// <param name="iObjId"></param>
        private void ShowLinkedDocumentDetails(ref int iObjId)
        {
            int iFileId = -1;
            int iRetVal = -1;
            // GetData takes an array of statements, so the single query goes into a one-element
            // array.
            string[] sSql = new string[1];
            string sMsg = string.Empty, sObjectNo = string.Empty;
            System.Data.DataSet oWBSDS = new DataSet();
            Utilities.WBSPublicTools oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
            try
            {
                //From the link table WBS_ITEMS, get the IDOC_ID
                sSql[0] = "*,SELECT IDOC_ID,DI.DOC_NO,ORIGINAL_F_NAME,DOC_DESCRIPTION FROM DOC_INFO DI " +
                       " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID " +
                       " INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID " +
                       " WHERE " +
                       " WO.TASK_ID=" + iObjId + " and WO.OBJECT_TYPE=0 and WO.LINK_TYPE = 0";
                // GetData fills oWBSDS by ref. The branch below is chosen by the rows that come
                // back, not by iRetVal. The query links DOC_INFO to FILE_INDEX by FILE_ID and to
                // WBS_OBJECTS by document id, filtered to this task with OBJECT_TYPE and LINK_TYPE
                // both 0.
                iRetVal = oTools.GetData(oTools.Native, sSql, ref oWBSDS, ref sMsg);

                // The document opens directly only when exactly one row comes back. No dataset, no
                // table, zero rows or several rows all fall through to ShowLinkedDocuments. For
                // example, a task with three linked documents shows the list, and a task with one
                // opens that document.
                if (oWBSDS != null && oWBSDS.Tables.Count > 0 && oWBSDS.Tables[0].Rows.Count > 0 && oWBSDS.Tables[0].Rows.Count == 1)
                {
                    // If IDOC_ID does not parse, TryParse sets iFileId to 0 rather than leaving
                    // -1, so the check below still passes with 0.
                    Int32.TryParse(oWBSDS.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iFileId);
                    if (iFileId != -1)
                    {
                        iRetVal = -1;
                        // Show reports a status code and returns the object number through
                        // sObjectNo.
                        iRetVal = oTools.oIShowObj.Show(iFileId, ref sObjectNo);
                    }
                }
                else
                {
                    // The same task id is passed on by ref, so ShowLinkedDocuments works on the
                    // object the caller asked for.
                    ShowLinkedDocuments(ref iObjId);
                }
            }
            catch (Exception ex)
            {
                // Unlike ShowLinkedDocuments, errors here are shown to the user before they are
                // logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Double-click opens the focused object through OpenObjectDetails. Errors are only logged,
        /// and no message is shown.
        /// </summary>
        private void gcObjets_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                OpenObjectDetails();
            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "gcObjets_DoubleClick", this.Name, "Explorer");
                }
                catch { }
            }
        }

        /// <summary>
        /// Supplies the tooltip for the objects grid only. Other controls return early and leave
        /// the tooltip controller's default behaviour untouched.
        /// </summary>
        private void tlpGrid_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gcObjets)
                return;

            string value = string.Empty;
            ToolTipControlInfo info = null;

            DevExpress.XtraGrid.Views.Card.CardView cardView = null;
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            DevExpress.XtraGrid.Views.Card.ViewInfo.CardHitInfo cardHitInfo = null;
            GridHitInfo hitInfo = null;

            // GetViewAt returns the view under the mouse. The cast yields null for any
            // non-GridView view, such as a card view, and then no tooltip is set.
            gridView = gcObjets.GetViewAt(e.ControlMousePosition)
                as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView == null)
                return;

            hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
            DataRow oRow = null;

            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools();
            int iStatus = 0;
            string sRetStatus = string.Empty;
            // Any exception inside this block, such as a blank numeric column making
            // Convert.ToInt32 throw, is swallowed before e.Info is assigned, so that row shows no
            // new tooltip.
            try
            {
                // Only row cells get tooltip text. Any other hit, such as a column header or empty
                // space, leaves info null, and that null is assigned at the end to suppress the
                // tooltip.
                if (hitInfo.HitTest == GridHitTest.RowCell)
                {
                    // The tooltip object key combines the hit type and the row handle, for example
                    // "RowCell5". Cells of the same row share one key, and moving to another row
                    // gives a new key.
                    object obj = hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString();
                    oRow = gridView.GetDataRow(hitInfo.RowHandle);
                    if (oRow != null)
                    {

                        // Rows whose LEVEL_NUMBER is -999 are file explorer items and get their
                        // text built here. Any other level takes its text from GetToolTipMessages,
                        // keyed by the OBJECT type.
                        if (Convert.ToInt32(oRow["LEVEL_NUMBER"].ToString()) != -999)
                        {
                            GetToolTipMessages(Convert.ToInt32(oRow["OBJECT"].ToString()), ref value);
                            info = new ToolTipControlInfo(obj, value);
                        }
                        else
                        {
                            // Shortcut rows use GetShortcutToolTip. Change requests and change
                            // notes pass OBJECT_NO as the label, while every other type passes
                            // ITEM_DESCR.
                            if (Convert.ToInt32(oRow["SHORTCUT"].ToString()) == 1)
                            {
                                if (oRow["OBJECT"].ToString().Equals(((int)Shared.Enumerators.Objects.ChangeRequest).ToString()) || oRow["OBJECT"].ToString().Equals(((int)Shared.Enumerators.Objects.ChangeNote).ToString()))
                                {
                                    value = GetShortcutToolTip(Convert.ToInt32(oRow["OBJECT"].ToString()), oRow["OBJECT_NO"].ToString(), Convert.ToInt32(oRow["SHORTCUT_TYPE"].ToString()));
                                }
                                else
                                {
                                    value = GetShortcutToolTip(Convert.ToInt32(oRow["OBJECT"].ToString()), oRow["ITEM_DESCR"].ToString(), Convert.ToInt32(oRow["SHORTCUT_TYPE"].ToString()));
                                }
                            }
                            else
                            {
                                // Builds one "Label: value" line per field, joined with \r\n.
                                // Dates come from LAST_EDITED_ON in oTools.sLocalDateFormat. Types
                                // whose case is empty, or that are not listed, leave value empty.
                                switch ((Shared.Enumerators.Objects)Convert.ToInt32(oRow["OBJECT"].ToString()))
                                {
                                    case Shared.Enumerators.Objects.ProjectEnquiry:
                                        // For a project enquiry the result looks like "Type:
                                        // <PROJECT_ENQUIRY_DESC>\r\nTitle:
                                        // <ITEM_NO>\r\nDescription: <ITEM_DESCR>\r\nDate Modified:
                                        // <formatted date>".
                                        value = "Type: " + oRow["PROJECT_ENQUIRY_DESC"].ToString() + "\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.Document:
                                        value = "Type: Document" + "\r\nCreated By: " + oRow["CREATED_BY"].ToString() + "\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        // A missing or non-numeric ASSOCIATION_STATUS parses as 0.
                                        // GetAssociatedDocumentStatus turns the code into text,
                                        // which is added as an extra line only when it is not
                                        // empty.
                                        Int32.TryParse(oRow["ASSOCIATION_STATUS"].ToString(), out iStatus);
                                        oDocumentTools.GetAssociatedDocumentStatus(iStatus, ref sRetStatus);
                                        if (sRetStatus != string.Empty)
                                        {
                                            value = value + "\r\n" + sRetStatus;
                                        }
                                        // The length test comes before Convert.ToInt32, so a blank
                                        // count skips the line instead of throwing. A count of 0
                                        // also adds nothing.
                                        if (oRow != null && oRow["REFERRED_DOC_COUNT"].ToString().Length != 0 && Convert.ToInt32(oRow["REFERRED_DOC_COUNT"].ToString()) > 0)
                                        {
                                            value = value + "\r\nRefered Document(s) : " + oRow["REFERRED_DOC_COUNT"].ToString();
                                        }
                                        // Cross references add a fixed line whenever XREF_COUNT is
                                        // positive, without showing the count itself.
                                        if (oRow != null && oRow["XREF_COUNT"].ToString().Length != 0 && Convert.ToInt32(oRow["XREF_COUNT"].ToString()) > 0)
                                        {
                                            value += "\r\nX'ref(s) Associated";
                                        }
                                        break;
                                    case Shared.Enumerators.Objects.Project:
                                        // Project rows are labelled as a task. ITEM_DESCR is shown
                                        // as the project number and ORDER_DESC as its description.
                                        value = "Type: Task\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nProject Number: " + oRow["ITEM_DESCR"].ToString() + "\r\nProject Description: " + oRow["ORDER_DESC"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.WBS:
                                        value = "Type: Work Breakdown Structure" + "\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.ChangeRequest:
                                        value = "Type: Change Request\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.ChangeNote:
                                        value = "Type: Change Note\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.Part:
                                        value = "Type: Part" + "\r\nCreated By: " + oRow["CREATED_BY"].ToString() + "\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        // The info built here is replaced at the end of the
                                        // branch, after the smart folder line may have been added,
                                        // so the final tooltip includes that line.
                                        info = new ToolTipControlInfo(obj, value);

                                        break;
                                    case Shared.Enumerators.Objects.BOM:
                                        value = "Type: Product Structure\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + oRow["ITEM_DESCR"].ToString() + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.FactoryOrder:
                                        // For factory orders, LAST_EDITED_ON is shown under
                                        // "Created On" rather than "Date Modified".
                                        value = "Type: Factory Order\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nProject Number: " + oRow["ITEM_DESCR"].ToString() + "\r\nCreated By: " + oRow["CREATED_BY"].ToString() + "\r\nCreated On: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.Transmittal:
                                        value = "Type: Transmittal\r\nTransmittal Number: " + oRow["ITEM_NO"].ToString() + "\r\nProject Number: " + (oRow["ITEM_DESCR"].ToString()) + "\r\nStatus: " + (oRow["STATUS"].ToString()) + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    case Shared.Enumerators.Objects.Report:
                                        value = "Type: Report" + "\r\nTitle: " + oRow["ITEM_NO"].ToString() + "\r\nDescription: " + (oRow["ITEM_DESCR"].ToString()) + "\r\nDate Modified: " + Convert.ToDateTime(oRow["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                        break;
                                    // These object types produce no text, so the tooltip for them
                                    // carries at most the smart folder line.
                                    case Shared.Enumerators.Objects.TimeSheet:
                                        break;
                                    case Shared.Enumerators.Objects.Dashboard:
                                        break;
                                    case Shared.Enumerators.Objects.WorkFlow:
                                        break;
                                    case Shared.Enumerators.Objects.Recycle:
                                        break;
                                    case Shared.Enumerators.Objects.File:
                                        break;
                                    case Shared.Enumerators.Objects.LevelManager:
                                        break;
                                    case Shared.Enumerators.Objects.ECF:
                                        break;

                                }
                                // The column check is needed because the grid's data source does
                                // not always include ADDED_BY_USER, and indexing a missing column
                                // would throw. Here the line is joined with a bare \n rather than
                                // \r\n.
                                if (oRow.Table.Columns.Contains("ADDED_BY_USER"))
                                {
                                    if (oRow["ADDED_BY_USER"].ToString().Equals("1"))
                                    {
                                        value += "\nAdded to Smart folder by user";
                                    }
                                }
                            }
                            info = new ToolTipControlInfo(obj, value);
                        }
                    }
                }
                // Assigned on every path that reaches here. A null info hides the tooltip for
                // non-cell hits.
                e.Info = info;
            }
            catch { }
        }

        /// <summary>
        /// Draws the 32-pixel icon of the first selected explorer tree node at offset 10,10 in the
        /// icon box, using the node's OBJECT value.
        /// </summary>
        private void pctObjectIcon_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // With no node selected, nothing is drawn. Errors, such as a non-numeric OBJECT
                // value, are swallowed so painting never throws.
                if(xtlExplorer.Selection.Count>0)
                {

                    int iObjectType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                    if (iObjectType >= 0)
                    {
                        e.Graphics.Clear(this.pctObjectIcon.BackColor);
                        // Images are offset by one, so object type 0 draws image 1 and object type
                        // 5 draws image 6. Negative types only clear the box.
                        // The image list draws the image itself, so no icon handle is made.
                        this.imgImages32.Draw(e.Graphics, 10, 10, iObjectType + 1);
                    }
                    else e.Graphics.Clear(this.pctObjectIcon.BackColor);
                }
            }
            catch (Exception)
            {
            }
        }
        private void nbcExplorer_GroupCollapsed(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {

        }
        private void nbcExplorer_GroupExpanded(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {

        }
        /// <summary>
        /// On each key release in the address combo, the sender and key data are passed to
        /// BreadCrumbDisplayStyle. Failures are shown to the user rather than logged.
        /// </summary>
        private void tsComboAddress_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                BreadCrumbDisplayStyle(sender, e);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void gvObjects_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {

        }
        /// <summary>
        /// Saves the current grid layout, opens the custom view dialog and, if the dialog succeeds,
        /// reloads the grid with the chosen view. The status message and wait cursor are reset at
        /// the end of the method, after the catch.
        /// </summary>
        private void tsmiCustomView_Click(object sender, System.EventArgs e)
        {
            // An empty path means no layout file is written before the dialog opens.
            string sCurrentSearchGridViewFile = "";
            oTools.Msg("Initilising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int iObjType = -1;
            int iFolderId = -1;
            try
            {

                // With no visible columns there is no layout to save or customise.
                if (this.gvObjects.VisibleColumns.Count == 0)
                {
                    return;
                }
                // Selection[0] requires a selected tree node. With none, the exception is caught
                // and shown as a warning.
                iObjType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                // The tree's Tag holds the current folder id. -999 picks a per-object-type layout
                // file, and any other value uses the general file. For example, Tag "-999" with a
                // Part node gives ViewCurExplorerGridPart.XML, and Tag "12" gives
                // ViewCurExplorerGridGeneral.XML. An empty or null Tag keeps -1 and so uses the
                // general file.
                if (this.xtlExplorer.Tag != null && this.xtlExplorer.Tag.ToString() != string.Empty) iFolderId = Convert.ToInt32(this.xtlExplorer.Tag.ToString());
                if (iFolderId == -999)
                {
                    // Project, TimeSheet and unlisted types leave the path empty, so no layout
                    // file is saved for them.
                    switch (iObjType)
                    {
                        case (int)Shared.Enumerators.Objects.ProjectEnquiry:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridProject.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.WBS:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridWBS.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.ChangeRequest:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridCR.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.ChangeNote:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridCN.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.Document:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridDocument.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.Part:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridPart.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.BOM:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridBOM.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.FactoryOrder:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridFO.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.Folder:
                            sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridPersonalFolder.XML";
                            break;
                        case (int)Shared.Enumerators.Objects.Project:
                            break;
                        case (int)Shared.Enumerators.Objects.TimeSheet:
                            break;
                    }
                }
                else
                {
                    sCurrentSearchGridViewFile = System.Windows.Forms.Application.StartupPath + "\\ViewCurExplorerGridGeneral.XML";
                }
                if (sCurrentSearchGridViewFile.Length > 0)
                {
                    if (this.gcObjets.Visible)
                    {
                        // The layout is written only while the grid is visible, so the dialog
                        // receives a path that may not have been refreshed if another view is
                        // showing.
                        gvObjects.SaveLayoutToXml(sCurrentSearchGridViewFile);
                    }
                }
                Utilities.frmCustomView oFrmCustomView = new Utilities.frmCustomView(ref oTools);
                // ViewType 1 is used for the small-icon general view, and 0 for every other view
                // style.
                if (iViewStyle == (int)Shared.Enumerators.ExplorerView.GeneralSmallIcon) oFrmCustomView.ViewType = 1;
                else oFrmCustomView.ViewType = 0;
                int iViewID;
                // Non-document nodes use NormalDocument. Document nodes ask IsCorrspondenceGeno,
                // by GENO_KEY, whether the node is incoming or outgoing correspondence.
                if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) != (int)Shared.Enumerators.Objects.Document) oFrmCustomView.DocType = (int)Shared.Enumerators.DocumentType.NormalDocument;
                else
                {
                    Document.DocumentTools oDocMgr = null;
                    oDocMgr = new Document.DocumentTools(ref oTools);
                    bool blnIsIncomingCorrespondence = false;
                    // If the lookup does not return NoErrors, iDocType, a form-level field, keeps
                    // the value it held before, and that value is passed to the dialog.
                    if (oDocMgr.IsCorrspondenceGeno(ref blnIsIncomingCorrespondence, oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString())) == (int)Shared.Enumerators.EntLayer.NoErrors) if (blnIsIncomingCorrespondence) iDocType = (int)Shared.Enumerators.DocumentType.IncommingCorrespondence; else iDocType = (int)Shared.Enumerators.DocumentType.OutGoingCorrespondence;
                    oFrmCustomView.DocType = iDocType;
                }

                oFrmCustomView.CurrentSearchGridViewFilePath = sCurrentSearchGridViewFile;
                oFrmCustomView.ObjectType = iObjType;
                oFrmCustomView.CorrSource = oTools.ConvertToInt(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString());

                // Folder details are passed only when the grid is visible and the node is a
                // folder. FolderCriteriaID carries the last search criteria id held by the form.
                if (this.gcObjets.Visible && iObjType == (int)Shared.Enumerators.Objects.Folder)
                {
                    oFrmCustomView.ControlType = (int)Shared.Enumerators.ControlType.DataGrid;


                    oFrmCustomView.FolderID = oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                    oFrmCustomView.FolderType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                    oFrmCustomView.FolderSubType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString());
                    oFrmCustomView.FolderCriteriaID = iLastCriteriaID;
                }

                // The dialog is modal. Its chosen file id, view id and view name are read only
                // after it closes. The file id is kept in a form field for the icon selection
                // after the catch.
                oFrmCustomView.ShowDialog();
                iViewFileIdToCache = oFrmCustomView.iFileID;
                iViewID = oFrmCustomView.iView_ID;
                sCustomViewNameSelected = oFrmCustomView.ViewName;
                // A reload needs three things: a positive OperationStatus, a loaded items dataset,
                // a non-empty folder list and a selected node. Otherwise the grid keeps its
                // current contents.
                if (oFrmCustomView.OperationStatus > 0)
                {
                    if (oDsObjectItems != null && oDsObjectItems.Tables.Count > 0)
                    {
                        if (oDsFolderList != null && oDsFolderList.Tables.Count > 0 && oDsFolderList.Tables[0].Rows.Count > 0)
                        {
                            if (xtlExplorer.Selection.Count > 0)
                            {
                                // Existing custom views are cleared before Set_Cust_Views rebuilds
                                // them for the node's type.
                                Clear_Cust_Views();

                                bool blnIsFolder = false;
                                int iFolderType = -1, iFolderSubType = 0;

                                // iFolderType starts as the node's OBJECT type. For folder nodes
                                // it is replaced by OBJECT_CATEGORY, and the sub-type by
                                // OBJECT_SUB_CATEGORY, so LoadAndCacheView receives the folder's
                                // category instead of the generic folder type.
                                iFolderType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                int iFolderID = oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                                int iCorr_Source = oTools.ConvertToInt(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString());

                                if (oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)Shared.Enumerators.Objects.Folder)
                                {
                                    blnIsFolder = true;
                                    iFolderType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                                    iFolderSubType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString());
                                }

                                // The grid is detached while LoadAndCacheView runs. It is then
                                // rebound to the default view of the first items table, and the
                                // content label is hidden.
                                gcObjets.DataSource = null;
                                Set_Cust_Views((Shared.Enumerators.Objects)iFolderType);


                                LoadAndCacheView(iViewID, iFolderType, iFolderSubType,
                                     iFolderID, iCorr_Source, blnIsFolder);

                                gcObjets.DataSource = oDsObjectItems.Tables[0].DefaultView;
                                lblShowContent.Visible = false;
                            }
                        }
                    }
                }
                // Dispose is reached only when no exception occurred inside the try.
                oFrmCustomView.Dispose();
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            //-- Added on 04-08-2005 for changing the path of the corresponding icon for the custome view
            if (iViewFileIdToCache > 0) Sel_Cust_Views(iViewFileIdToCache);
            // Msg with no arguments resets the status text set at the start.
            oTools.Msg();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Sets bIsFromComboAddress for other handlers to read. It then sends the End key to the
        /// focused control, which moves the caret to the end of the selected address text, and
        /// shows the cursor again.
        /// </summary>
        private void tsComboAddress_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            try
            {
                bIsFromComboAddress = true;
                SendKeys.Send("{END}");
                Cursor.Show();
            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "tsComboAddress_SelectedIndexChanged_1", this.Name, "Explorer");
                }
                catch { }
            }
        }

        /// <summary>
        /// To add a new object
        /// </summary>
        private void nbiObjNew_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // The original sender is passed on, so the menu handler runs exactly as if its own
                // item had been clicked. Exceptions are dropped without a message.
                EventArgs eventArgs = new EventArgs();
                tsmNew_Click(sender, eventArgs);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// To open the selected object details
        /// </summary>
        private void nbiObjOpen_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Opens the selected grid row, or, when no row is selected, the first order returned
            // by Get_Order.
            System.Data.DataSet oWBSDS = null;
            try
            {
                Shared.Enumerators.Objects eObjectType;
                GridView view = (gcObjets.DefaultView) as GridView;
                System.Data.DataRow SelectedRow = null;
                string strObjectKey;
                int iObjectKey, iObjId;
                string strObjectCode;
                int iOut;
                Search.CommomSearch oComSearch = new Search.CommomSearch(ref oTools);
                if (view.SelectedRowsCount == 0)
                {//getting the Recent project if none is selected in the datagrid
                    // Get_Order fills oWBSDS by ref. A result other than 1, or an empty table,
                    // ends the handler without opening anything.
                    iOut = oComSearch.Get_Order(ref oWBSDS, false, ref sErr, "", false);
                    if (iOut == 1 && oWBSDS != null && oWBSDS.Tables.Count > 0 && oWBSDS.Tables[0].Rows.Count > 0)
                    {
                        eObjectType = Shared.Enumerators.Objects.ProjectEnquiry;
                        // Setting both keys to -999 sends this order through the file explorer
                        // branch below, with its number and id taken from the first row.
                        strObjectKey = "-999";
                        iObjectKey = -999;
                        strObjectCode = oWBSDS.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        // Int32.Parse throws on a non-numeric ORDER_ID, and the catch shows that
                        // as an information message.
                        iObjId = Int32.Parse(oWBSDS.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    }
                    else return;
                }
                else
                {
                    // Only the first selected row is used, even when several are selected.
                    SelectedRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    eObjectType = (Shared.Enumerators.Objects)Convert.ToInt32(SelectedRow["OBJECT"].ToString());
                    strObjectKey = SelectedRow["LEVEL_NUMBER"].ToString();
                    iObjectKey = Convert.ToInt32(SelectedRow["OBJECT_KEY"].ToString());
                    iObjId = Convert.ToInt32(SelectedRow["ITEM_ID"].ToString());
                    strObjectCode = SelectedRow["ITEM_NO"].ToString();
                }
                if (strObjectKey != "-999")
                {//Object
                }
                else
                {//File Explorer object
                    // When OBJECT_KEY equals the folder type, the handler navigates into that
                    // folder by its ITEM_ID. Any other object opens its screen, with code key -1
                    // and the row's item number.
                    if (iObjectKey == (int)Shared.Enumerators.FolderType.Folder)
                    {//Folder
                        GotoFolder(iObjId);
                    }
                    else
                    {
                        int iCodeKey = -1;
                        OpenScreens(eObjectType, iObjId, iCodeKey, strObjectCode);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// To refresh the current view
        /// </summary>
        private void nbiObjRefresh_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // Reloads the current view through the same routine as the context menu refresh.
                // Errors are ignored.
                RefreshRightClick();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To create shortcut for the selected object
        /// </summary>        
        private void nbiObjCreateShortcut_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the shortcut menu handler with the nav bar sender and a new
                // EventArgs.
                tsmCreateShortcut_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Remove the selected object
        /// </summary>
        private void nbiObjRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Both this link and the document remove link go to the same tsmRemove_Click
                // handler.
                tsmRemove_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To view the BOM for the selected structure
        /// </summary>
        private void nbiObjViewBOM_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the BOM view menu handler. Any exception it raises is swallowed
                // here.
                tsmViewBOM_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Genearte Material BOM for the selected purchase orders
        /// </summary>
        private void nbiObjGenMatBOM_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the material BOM generation menu handler. Any exception it raises is
                // swallowed here.
                tsmGenerateBOM_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To attach a new single file to the selected correspondence
        /// </summary>
        private void nbiObjNewSingleDoc_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the single-file attach menu handler.
                tsmAddSingleDoc_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To attach new multiple files for the selected correspondence
        /// </summary>
        private void nbiObjNewMultipleDoc_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the multiple-file attach menu handler.
                tsmAddMultipleDoc_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To add a new reply for the selected correspondence object
        /// </summary>        
        private void nbiObjAddReplyNew_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the new reply menu handler.
                tsmAddNewReply_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To add an existing reply for the selected correspondence object
        /// </summary>        
        private void nbiObjAddReplyExisting_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the handler that adds an existing reply from the system.
                tsmExistingFromWrench_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To show the details of the selected incoming correspondence file
        /// </summary>
        private void nbiObjShowDetails_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the details menu handler.
                tsmShowDetails_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To show the properties of the selected document object
        /// </summary>
        private void nbiObjDocProperties_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the object properties menu handler.
                tsmObjectProperties_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To check out the selected document object
        /// </summary>
        private void nbiObjCheckOut_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the check-out menu handler. Any exception it raises is swallowed
                // here.
                tsmCheckOut_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Replace the selected document object
        /// </summary>
        private void nbiObjReplace_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the replace menu handler.
                tsmnuReplace_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To copy out the selected document object
        /// </summary>
        private void nbiObjCopy_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the copy-out menu handler.
                tsmCopyOut_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To view the selected file object
        /// </summary>
        private void nbiObjView_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the view menu handler.
                tsmView_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To release the selected document object
        /// </summary>
        private void nbiObjDocRelease_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the release menu handler.
                tsmRelease_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Check in the selected document object
        /// </summary>        
        private void nbiObjCheckIn_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the check-in menu handler. Any exception it raises is swallowed
                // here.
                tsmCheckIn_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To remove the selected document
        /// </summary>
        private void nbiObjDocRemove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Uses the same remove handler as the object remove link, so both links behave
                // identically.
                tsmRemove_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To revise the selected document
        /// </summary>
        private void nbiObjRevise_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the revise menu handler.
                tsmRevise_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Fast Track the selected document
        /// </summary>
        private void nbiObjFastTrackRev_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs eventArgs = new EventArgs();
                // Forwards to the fast track menu handler.
                tsmFastTrack_Click(sender, eventArgs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To open the column chooser of the objects grid
        /// </summary>
        private void tsmiChooseColumns_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the grid's column customization window, from which columns can be dragged
                // into or out of the view.
                gvObjects.ColumnsCustomization();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To change the status of the inccominng correspondence to checkIn
        /// </summary>
        /// <param name="oDtDocuments">The list of the documents whose status are to be changed.</param>
        private void ChangeCheckIn(System.Data.DataTable oDtDocuments)
        {
            try
            {
                // The delegate targets ChangeCheckOutStatus and is invoked synchronously on the
                // calling thread. That method performs the UI-thread marshaling and the icon
                // update for the given documents.
                ChangeCheckINStatus oChangeInCheckInStatus = new ChangeCheckINStatus(ChangeCheckOutStatus);
                oChangeInCheckInStatus(oDtDocuments);
            }
            catch (System.Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "ChangeCheckOutStatus", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }
        /// <summary>
        /// To change the status of the selected correspondence to check-out
        /// </summary>
        private void ChangeCheckOutStatus(System.Data.DataTable oDtDocuments)
        {
            string sObjectNo = string.Empty;
            try
            {
                // When called from a worker thread, the method re-invokes itself on the UI thread
                // through Invoke, which blocks until it finishes. The return then stops the icon
                // update from also running on the worker thread.
                if (this.InvokeRequired)
                {
                    ChangeCheckINStatus oChangeCheckoutStatus = new ChangeCheckINStatus(ChangeCheckOutStatus);
                    this.Invoke(oChangeCheckoutStatus, new object[] { oDtDocuments });

                    return;
                }
                // Updates the grid icons for the documents in the table.
                // ChangeCheckOutIconAfterOperation returns an object number through sObjectNo.
                ChangeCheckOutIconAfterOperation(oDtDocuments, ref sObjectNo);
            }
            catch (System.Exception exp)
            {
                // Errors are shown and then logged. Logging has its own try block, so a failing
                // logger does not throw out of this handler.
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "ChangeCheckOutStatus", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }
    }
}
