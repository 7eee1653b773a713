/*
 * Handles the grid context-menu commands that turn the documents selected in gcObjets into
 * replies, plus a few search and BOM shortcuts. Both reply handlers start the same way. They check
 * that the first selected row is a regular document and join the selected ITEM_ID values into a
 * comma list. They then query the correspondence rows for those documents, keep one row per
 * IDOC_ID and require the kept rows to agree before acting. tsmAddNewReply_Click creates a new
 * document through DocumentTools or oTools.oIShowObj, chosen by the first row's OBJECT_TYPE, links
 * the other selected documents to the new correspondence and refreshes the page with
 * FetchPageDetails. tsmExistingFromWrench_Click attaches the selection to an existing
 * correspondence through DocumentTools.AddExisitingCorrespondenceReply. A failed GetData ends a
 * handler without a message, while failed create or link calls show their sErrMsg text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Drawing.Drawing2D;

using WorkOrder;
using WorkSpace;
using PartMaster;
using Search;
using Reports;
using Shared;
using ChangeManagement;
using Document;
using MOMBO;
using WorkBreakdown;
using MOMEventArgs;

using WorkflowBOBL;
using WorkflowENT;
using Transmittal;

using WSecurity;

using WMsg;

using WelleRa;

using FileManager;
using TransmittalBO;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;

using DevExpress.XtraWizard;
using SpreadsheetGear;



using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Core.Modeling;
using CertificationBreakdownStructure;
using NumberGenerator;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraNavBar;
using WorkOrder.BackWorkorder;
using WnCommonCtrl;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPivotGrid;
using DevExpress.PivotGrid.ServerMode;
using MultiThreadControl;
using WnS;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        /// <summary>
        /// Creates one new reply document for the selected documents and then links the rest of the
        /// selection to it. Every exit before the create call leaves the data as it was. Once a
        /// create call has succeeded, nothing in this handler undoes it, even if linking or
        /// refreshing later fails.
        /// </summary>
        private void tsmAddNewReply_Click(object sender, EventArgs e)
        {
            DataSet dsCorrDetails = new DataSet();
            Int32 iRetVal = -1; string sErrMsg = "";
            DataSet dsCreatedBy = new DataSet();
            // j, k and l later receive row 0's IDOC_ID, GROUP_CORR_ID and CORR_ID. i is only
            // handed by reference to whichever create call runs.
            Int32 i = -1, j = -1;
            Int32 k = -1, l = -1;
            // Stays -1 unless the WBSTASK lookup below finds an ORDER_ID. Only the Add_InWBS call
            // reads it.
            Int32 WorkorderID = -1;
            // Keeps 0 when row 0's MAIL_DIRECTION is null, because the read below skips empty
            // values.
            Int32 iMailDirection = 0;
            string sGroupCaption = "";
            Int32 iGenoKey = -1;
            Int32 iParentCorr_ID = -1;
            Int32 iObjectType = -1;
            Int32 iObjectID = -1;
            // The create calls fill this by reference. A value of 0 means no correspondence was
            // created, and then the success message and the linking of extra documents are
            // skipped.
            Int32 iCorrID = 0;
            // Passed to oTools.GetMessage together with 2300078 whenever a success message is
            // shown.
            string sNewCorrMessage = "New document is successfully saved";
            Int32 iDocType = -1;
            DataSet dsDocNo = new DataSet();
            DataSet dsNewDocument = null;
            string sDocumentNo = "";
            string sDocNumbers = string.Empty;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            WBSTools oWBSTools = new WBSTools(ref oTools);

            string[] arrItemIDS;
            int iFocusedCount = -1;
            string sItemIDS = String.Empty;
            GridView view = this.gcObjets.DefaultView as GridView;
            DataRow drCurrentRow = null;

            // Receives the query's schema through Clone and then one row per selected document, so
            // later steps never see the same IDOC_ID twice.
            DataSet dsFinalData = new DataSet();
            try
            {
                // Only these three grid styles read the selection here. An empty selection stops
                // with message M_2815, and the first selected row of DefaultView becomes the row
                // checked below.
                if (iViewStyle == (int)Shared.Constants.Grid_Styles.CORESPONDENCE || iViewStyle == (int)Shared.Constants.Grid_Styles.DOCUMENTS || iViewStyle == (int)Shared.Constants.Grid_Styles.NEWDOCUMENTS)
                {
                    iFocusedCount = ((ColumnView)view).SelectedRowsCount;
                    if (((ColumnView)view).SelectedRowsCount > 0)
                    {
                        drCurrentRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                #region To check wether the the selected Object is Document
                // The first selected row must carry a DOC_TYPE column equal to REGULAR_DOC. A
                // missing column or any other type stops with M_61 before any data is read.
                if (drCurrentRow.Table.Columns.Contains("DOC_TYPE"))
                {
                    int iDocType_1 = 0;
                    int.TryParse(drCurrentRow["DOC_TYPE"].ToString(), out iDocType_1);
                    if (iDocType_1 != (int)Document.DocumentTools.DocType.REGULAR_DOC)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_61"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_61"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (((ColumnView)view).SelectedRowsCount == 0) return;

                #endregion

                // The IDs come from FocusedView's selected rows, while the checks above used
                // DefaultView. The rows are copied out first and then parsed.
                if (((ColumnView)view).SelectedRowsCount > 0)
                {
                    Int32 iCountFocusedView = ((ColumnView)this.gcObjets.FocusedView).SelectedRowsCount;
                    Int32 iDataRowCount = 0;
                    int[] iArrRows = new int[iCountFocusedView];

                    iArrRows = ((ColumnView)this.gcObjets.FocusedView).GetSelectedRows();
                    DataRow[] drArrFocustedViewDataRow = new DataRow[iArrRows.Length];
                    for (int i1 = 0; i1 < iArrRows.Length; i1++)
                    {
                        drArrFocustedViewDataRow[i1] = ((ColumnView)this.gcObjets.FocusedView).GetDataRow(iArrRows[i1]);
                        iDataRowCount = iDataRowCount + 1;
                    }
                    for (Int32 i2 = 0; i2 < iDataRowCount; i2++)
                    {
                        Int32 iItemID = 0;
                        Int32.TryParse(drArrFocustedViewDataRow[i2]["ITEM_ID"].ToString(), out iItemID);
                        // Each ITEM_ID is parsed to an int before it is appended, so an unparsable
                        // value becomes 0. For example, rows with ITEM_ID 12 and 15 give "12,15".
                        if (sItemIDS == string.Empty) sItemIDS = iItemID.ToString();
                        else sItemIDS = sItemIDS + "," + iItemID.ToString();
                    }
                }
                arrItemIDS = new string[1];
                // Returns one row per correspondence of each selected document, ordered by
                // CORR_ID. The LEFT JOIN keeps documents that have no DOC_CORRESPONDENCE_DET row,
                // and their GROUP_CORR_ID, OBJECT_TYPE and OBJECT_ID come back null.
                arrItemIDS[0] = "*,SELECT DOC_CORRESPONDENCE.CORR_ID, DOC_INFO.DOC_NO, FI.DOC_TYPE, DOC_INFO.ORDER_ID, DOC_INFO.IDOC_ID, DOC_CORRESPONDENCE_DET.GROUP_CORR_ID, " +
                "\tDOC_CORRESPONDENCE_DET.PARENT_CORR_ID, DOC_CORRESPONDENCE_DET.OBJECT_TYPE, DOC_CORRESPONDENCE_DET.GROUP_CAPTION, " +
                " \tDOC_CORRESPONDENCE_DET.OBJECT_ID, DOC_CORRESPONDENCE.MAIL_DIRECTION, DOC_INFO.GENO_KEY " +
                " \tFROM   DOC_CORRESPONDENCE " +
                " \tINNER JOIN DOC_INFO                     ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID " +
                " \tINNER JOIN FILE_INDEX FI                ON FI.FILE_ID = DOC_INFO.FILE_ID " +
                " \tLEFT JOIN DOC_CORRESPONDENCE_DET       ON DOC_CORRESPONDENCE_DET.CORR_ID = DOC_CORRESPONDENCE.CORR_ID " +
                " \tWHERE  DOC_CORRESPONDENCE.IDOC_ID IN(" + sItemIDS + ") ORDER  BY DOC_CORRESPONDENCE.CORR_ID  ";
                // Any result other than 1 ends the handler quietly, with no message and no
                // refresh.
                iRetVal = oTools.GetData(oTools.Native, arrItemIDS, ref dsCreatedBy, ref sErrMsg);
                if (iRetVal != 1)
                {
                    return;
                }
                // Clone copies only the schema. Because the source is ordered by CORR_ID, the
                // first row met for each IDOC_ID is kept. For example, document 7 with
                // correspondences 3 and 5 keeps only the CORR_ID 3 row.
                dsFinalData = dsCreatedBy.Clone();
                if (dsCreatedBy != null && dsCreatedBy.Tables.Count > 0 && dsCreatedBy.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsCreatedBy.Tables[0].Rows)
                    {
                        if (dsFinalData.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] drSelect = dsFinalData.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(dr["IDOC_ID"].ToString()));
                            if (drSelect.Length == 0)
                            {
                                dsFinalData.Tables[0].ImportRow(dr);
                                dsFinalData.AcceptChanges();
                            }
                        }
                        else
                        {
                            dsFinalData.Tables[0].ImportRow(dr);
                            dsFinalData.AcceptChanges();
                        }
                    }
                }
                arrItemIDS = null;
                if (dsFinalData != null && dsFinalData.Tables.Count > 0 && dsFinalData.Tables[0].Rows.Count > 0)
                {

                        // Row 0 is the reference, so the loop starts at 1, and row 0's own
                        // DOC_TYPE is not tested here. Every other row must match row 0's
                        // MAIL_DIRECTION and ORDER_ID (M_17328) and must be a regular document
                        // (M_3547).
                        for (int iRow = 1; iRow < dsFinalData.Tables[0].Rows.Count; iRow++)
                        {
                            if (dsFinalData.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString() != dsFinalData.Tables[0].Rows[iRow]["MAIL_DIRECTION"].ToString())
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            Int32.TryParse(dsFinalData.Tables[0].Rows[iRow]["DOC_TYPE"].ToString(), out iDocType);
                            if (iDocType != (int)Document.DocumentTools.DocType.REGULAR_DOC)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3547"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            if (dsFinalData.Tables[0].Rows[0]["ORDER_ID"].ToString() != dsFinalData.Tables[0].Rows[iRow]["ORDER_ID"].ToString())
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                        }
                 
                }


                if (dsFinalData != null && dsFinalData.Tables.Count > 0 && dsFinalData.Tables[0].Rows.Count > 0)
                {


                    // The create call is driven by row 0's values. DBNull.ToString() gives an
                    // empty string, so a null column keeps the default set at declaration.
                    if (dsFinalData.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
                    {
                        l = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["CORR_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString() != string.Empty)
                    {
                        k = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString() != string.Empty)
                    {
                        iMailDirection = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["GROUP_CAPTION"].ToString() != string.Empty)
                    {
                        sGroupCaption = dsFinalData.Tables[0].Rows[0]["GROUP_CAPTION"].ToString();
                    }
                    if (dsFinalData.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                    {
                        iGenoKey = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["GENO_KEY"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["OBJECT_TYPE"].ToString() != string.Empty)
                    {
                        iObjectType = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["OBJECT_TYPE"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != string.Empty)
                    {
                        iObjectID = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["DOC_NO"].ToString() != string.Empty)
                    {
                        sDocumentNo = dsFinalData.Tables[0].Rows[0]["DOC_NO"].ToString();
                    }
                    if (dsFinalData.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                    {
                        j = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["IDOC_ID"].ToString());
                    }
                    // When the first row is tied to a WBS task, the task's work order is looked up
                    // through WBS_DETAILS and WBS_HEADER. Only the first ORDER_ID returned is
                    // used, and a failed query ends the handler.
                    if (iObjectID != -1 && iObjectType == (int)CorrespondenceTools.ObjectType.WBSTASK)
                    {
                        arrItemIDS = new string[1];
                        arrItemIDS[0] = "*,SELECT ORDER_ID FROM WBS_HEADER INNER JOIN WBS_DETAILS ON WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID " +
                        " WHERE WBS_DETAILS.TASK_ID =" + iObjectID;
                        iRetVal = oTools.GetData(oTools.Native, arrItemIDS, ref dsDocNo, ref sErrMsg);
                        if (iRetVal != 1)
                        {
                            return;
                        }
                        if (dsDocNo != null && dsDocNo.Tables.Count > 0 && dsDocNo.Tables[0].Rows.Count > 0)
                        {
                            if (dsDocNo.Tables[0].Rows[0]["ORDER_ID"].ToString() != null && dsDocNo.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                            {
                                WorkorderID = Convert.ToInt32(dsDocNo.Tables[0].Rows[0]["ORDER_ID"].ToString());
                            }
                        }
                    }


                    // In the factory-order path every row must point at the same OBJECT_ID,
                    // otherwise M_17328. The document numbers of all rows are then joined and
                    // handed to the create call.
                    if (iObjectType == (int)Document.DocumentTools.DocType.FACTORY_ORDER)
                    {
                        for (int iRow = 1; iRow < dsFinalData.Tables[0].Rows.Count; iRow++)
                        {
                            if (dsFinalData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != dsFinalData.Tables[0].Rows[iRow]["OBJECT_ID"].ToString())
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (dsFinalData.Tables[0].Rows.Count > 0)
                        {
                            for (int j1 = 0; j1 < dsFinalData.Tables[0].Rows.Count; j1++)
                            {
                                // For DOC_NO values A, B and C the loop builds "A,B,C". The first
                                // pass reads row 0, which is also row j1 at that point.
                                if (sDocNumbers == string.Empty) sDocNumbers = dsFinalData.Tables[0].Rows[0]["DOC_NO"].ToString();
                                else sDocNumbers = sDocNumbers + "," + dsFinalData.Tables[0].Rows[j1]["DOC_NO"].ToString();
                            }
                        }
                        // Note the argument order: k (GROUP_CORR_ID) goes before l (CORR_ID), and
                        // j (row 0's IDOC_ID) follows i. A failed call shows sErrMsg and stops.
                        iRetVal = oDocumentTools.Add(iObjectID, ref iCorrID, ref iParentCorr_ID, true, ref dsNewDocument, k, l, ref sGroupCaption, iMailDirection, iGenoKey, ref i, j, sDocNumbers, ref sErrMsg, null);
                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (iRetVal == 1)
                        {
                            // A non-positive IDOC_ID from row 0 ends the handler here, so the page
                            // is not refreshed even though the call reported success.
                            if (j <= 0)
                            {
                                return;
                            }
                        }
                    }
                    // The WBS path joins the document numbers the same way, then creates the
                    // document under the task's work order found earlier.
                    if (iObjectType == (int)Document.DocumentTools.DocType.WBS)
                    {
                        if (dsFinalData.Tables[0].Rows.Count > 0)
                        {
                            for (int j1 = 0; j1 < dsFinalData.Tables[0].Rows.Count; j1++)
                            {
                                if (sDocNumbers == string.Empty) sDocNumbers = dsFinalData.Tables[0].Rows[0]["DOC_NO"].ToString();
                                else sDocNumbers = sDocNumbers + "," + dsFinalData.Tables[0].Rows[j1]["DOC_NO"].ToString();
                            }
                        }

                        // Fills iCorrID. A failure shows sErrMsg, and a non-positive iCorrID after
                        // success ends the handler without a refresh.
                        iRetVal = oDocumentTools.Add_InWBS(iObjectID, 0, WorkorderID, ref iCorrID, new Document.DocumentTools.DocumentTaskRevsionData(-1, -1, -1, ""), true, 0, ref dsNewDocument, k, l, ref sGroupCaption, iMailDirection, iGenoKey, ref i, j, sDocNumbers, ref sErrMsg);

                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (iRetVal == 1)
                        {
                            if (iCorrID <= 0)
                            {
                                return;
                            }
                        }
                    }

                    // When the first row has no typed object, the target comes from the document's
                    // ORDER_ID instead of OBJECT_ID.
                    if (iObjectType == (int)Document.DocumentTools.DocType.INVALID)
                    {
                        if (dsFinalData.Tables[0].Rows.Count > 0)
                        {
                            for (int j1 = 0; j1 < dsFinalData.Tables[0].Rows.Count; j1++)
                            {
                                if (sDocNumbers == string.Empty) sDocNumbers = dsFinalData.Tables[0].Rows[0]["DOC_NO"].ToString();
                                else sDocNumbers = sDocNumbers + "," + dsFinalData.Tables[0].Rows[j1]["DOC_NO"].ToString();
                            }
                        }
                        // TryParse overwrites iObjectID and leaves 0 when ORDER_ID is empty or
                        // unparsable, which triggers the DOC_INFO lookup below.
                        if (dsFinalData.Tables[0].Columns.Contains("ORDER_ID")) 
                            Int32.TryParse(dsFinalData.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iObjectID);
                        if (iObjectID == 0)
                        {
                            string strSql = string.Empty;
                            string OBJECT_ID = string.Empty;
                            // Looks up the work order stored on row 0's document (IDOC_ID j). An
                            // empty result leaves iObjectID at 0.
                            strSql = "SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID=" + j;
                            oTools.GetFieldValue(strSql, ref OBJECT_ID, ref sErrMsg);
                            if (OBJECT_ID.Trim().Length > 0) iObjectID = oTools.ConvertToInt(OBJECT_ID);
                        }
                        // A positive order ID creates the document against that order and passes
                        // scFileList. Otherwise the reply is made at correspondence level. For
                        // example, ORDER_ID 40 takes the first call, and a document with no order
                        // takes the second.
                        if (iObjectID > 0) iRetVal = oTools.oIShowObj.Add(iObjectID, ref iCorrID, ref iParentCorr_ID, true, ref dsNewDocument, k, l, ref sGroupCaption, iMailDirection, iGenoKey, ref i, j, sDocNumbers, ref sErrMsg, scFileList);
                        else iRetVal = oTools.oIShowObj.AddCorrespondenceLevel(iObjectID, ref iCorrID, l, k, sGroupCaption, iMailDirection, iGenoKey, ref i, j, sDocNumbers, ref sErrMsg);

                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    // Runs only after a create call has filled iCorrID. Any exception inside is
                    // swallowed, so the page refresh below still runs.
                    if (iCorrID != 0)
                    {
                        try
                        {
                            if (dsFinalData.Tables[0].Rows.Count > 1)
                            {
                                iRetVal = -1;
                                // The correspondence-level path, where the object type stayed -1,
                                // and the factory-order and WBS paths link the extra documents.
                                // For other types iRetVal stays -1, so no success message is shown
                                // for a multi-row selection.
                                if (iObjectType == -1 || iObjectType == (int)Document.DocumentTools.DocType.FACTORY_ORDER || iObjectType == (int)Document.DocumentTools.DocType.WBS)
                                {
                                    // Gathers the IDOC_ID of every kept row and drops the first
                                    // one, since the reply was already created for it. For
                                    // example, 7, 9 and 11 give "9,11" to link.
                                    List<int> IDOC_ID = dsFinalData.Tables[0].AsEnumerable().Select(row => row.Field<int>("IDOC_ID")).ToList();
                                    List<string> DOC_NO = new List<string>(sDocNumbers.Split(','));
                                    IDOC_ID.RemoveAt(0);
                                    string ItemIDPart = String.Join(",", IDOC_ID);
                                    DataSet dsTemp = new DataSet();
                                    DataTable dtTable1 = new System.Data.DataTable();
                                    dtTable1.Columns.Add("IDOC_ID", typeof(int));

                                    dsTemp.Tables.Add(dtTable1);

                                    // The new correspondence ID travels in a one-column table
                                    // whose column is named IDOC_ID.
                                    DataRow drIDoc = dsTemp.Tables[0].NewRow();
                                    drIDoc.SetField(0, iCorrID);
                                    dsTemp.Tables[0].Rows.Add(drIDoc);
                                    dsTemp.AcceptChanges();
                                    iRetVal = oDocumentTools.AddExisitingCorrespondenceReply(ItemIDPart, ref sErrMsg, dsTemp);
                                }
                                // Success is reported only when the linking call returns 1. The
                                // single-row branch below reports success without it.
                                if (iRetVal == 1)
                                {

                                    MessageBox.Show(oTools.GetMessage(sNewCorrMessage, 2300078, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                }

                            }
                            else
                            {
                                // For a single selected document the details toolbar image is also
                                // updated after the message.
                                MessageBox.Show(oTools.GetMessage(sNewCorrMessage, 2300078, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                ToolStrip_ChangeImage(tsmiDetails.Text);
                            }
                        }
                        catch
                        {

                        }
                    }
                    // Refreshes the grid after any path that gets this far. Errors from the
                    // refresh are ignored, and the early returns above skip it.
                    try
                    {
                        FetchPageDetails();
                    }
                    catch
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions not caught by the inner blocks end up here, and only their message
                // text is shown.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Attaches the selected documents as replies to an existing correspondence. It shares its
        /// selection checks and ID gathering with tsmAddNewReply_Click.
        /// </summary>
        private void tsmExistingFromWrench_Click(object sender, EventArgs e)
        {
            DataSet dsCorrDetails = new DataSet();
            Int32 iRetVal = -1; string sErrMsg = "";
            Int32 i = -1;
            Int32 iCorr_ID = -1;
            Int32 iParent_ID = -1;
            Int32 iGroupCorrID = -1;
            Int32 iObjectType = -1;
            Int32 iObjectID = -1;
            string sGroupCaption = "";
            // iIDOCID holds the document picked from Get_Documents, while iIDOC holds the IDOC_ID
            // of the correspondence row being processed.
            Int32 iIDOCID = -1;
            DataSet dsRecipients = new DataSet();
            string[] strArr = new string[1];
            Int32 iNewCorrID = -1;
            Int32 iDocType = -1;
            string sNewCorrMessage = "New document is successfully saved";

            DataSet dsFinalData = new DataSet();

            Int32 iIDOC = -1;

            #region Presend

            DocumentTools oDocTools = new DocumentTools(ref oTools);
            string sItemIDS = string.Empty;
            Int32 iFocusedCount = -1;
            GridView view = this.gcObjets.DefaultView as GridView;
            DataSet dsData = new DataSet();
            DataRow drCurrentRow = null;
            #endregion
            try
            {
                // Same selection rule as the new-reply handler: an empty selection in these grid
                // styles stops with M_2815.
                if (iViewStyle == (int)Constants.Grid_Styles.CORESPONDENCE || iViewStyle == (int)Constants.Grid_Styles.DOCUMENTS || iViewStyle == (int)Constants.Grid_Styles.NEWDOCUMENTS)
                {
                    iFocusedCount = ((ColumnView)view).SelectedRowsCount;
                    if (((ColumnView)view).SelectedRowsCount > 0)
                    {
                        drCurrentRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                #region To check wether the the selected Object is Document
                // The first selected row must be a regular document, otherwise M_61.
                if (drCurrentRow.Table.Columns.Contains("DOC_TYPE"))
                {
                    Int32 iDocTypeChecking = 0;
                    Int32.TryParse(drCurrentRow["DOC_TYPE"].ToString(), out iDocTypeChecking);
                    if (iDocTypeChecking != (int)Document.DocumentTools.DocType.REGULAR_DOC)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_61"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_61"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (((ColumnView)view).SelectedRowsCount == 0) return;
                #endregion

                // Builds the same comma list of parsed ITEM_ID values from FocusedView, where an
                // unparsable ID becomes 0.
                if (((ColumnView)view).SelectedRowsCount > 0)
                {
                    Int32 iCountFocusedView = ((ColumnView)this.gcObjets.FocusedView).SelectedRowsCount;
                    Int32 iDataRowCount = 0;
                    int[] iArrRows = new int[iCountFocusedView];
                    iArrRows = ((ColumnView)this.gcObjets.FocusedView).GetSelectedRows();
                    DataRow[] drArrFocustedViewDataRow = new DataRow[iArrRows.Length];
                    for (Int32 i1 = 0; i1 < iArrRows.Length; i1++)
                    {
                        drArrFocustedViewDataRow[i1] = ((ColumnView)this.gcObjets.FocusedView).GetDataRow(iArrRows[i1]);
                        iDataRowCount = iDataRowCount + 1;
                    }
                    for (Int32 i2 = 0; i2 < iDataRowCount; i2++)
                    {
                        Int32 iItemID = 0;
                        Int32.TryParse(drArrFocustedViewDataRow[i2]["ITEM_ID"].ToString(), out iItemID);
                        if (sItemIDS == string.Empty) sItemIDS = iItemID.ToString();
                        else sItemIDS = sItemIDS + "," + iItemID.ToString();
                    }
                }
                // This branch hands the whole ID list to AddExisitingCorrespondenceReply with no
                // data set. A failure shows sErrMsg only when it is non-blank, and the handler
                // returns whether the call succeeded or not.
                if (iObjectType == -1)
                {
                    iRetVal = oDocTools.AddExisitingCorrespondenceReply(sItemIDS, ref sErrMsg, null);
                    if (iRetVal != 1)
                    {
                        if (sErrMsg.Trim().Length > 0)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    return;
                }
                else

                    iRetVal = oDocTools.Get_Documents(ref dsData, ref sErrMsg, true);
                // Get_Documents fills dsData with the chosen document. A failure or an empty
                // result ends the handler without a message.
                if (iRetVal != 1)
                {
                    return;
                }
                if (dsData == null)
                {
                    return;
                }
                if (dsData.Tables.Count == 0)
                {
                    return;
                }
                if (dsData.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                // A document cannot reply to itself. If the picked IDOC_ID text occurs in the
                // selection list, for example 12 in "12,15", M_3877 stops the handler.
                if (dsData.Tables[0].Rows[0]["IDOC_ID"].ToString() != null &&
                       dsData.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                {


                    Int32.TryParse(dsData.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDOCID);
                    if (sItemIDS.Contains(dsData.Tables[0].Rows[0]["IDOC_ID"].ToString()))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3877"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (iObjectType != -1)
                {

                    // Unlike the new-reply query, this one uses an INNER JOIN on
                    // DOC_CORRESPONDENCE_DET, so documents without a detail row produce no row.
                    strArr[0] = "*,SELECT DOC_CORRESPONDENCE_DET.CORR_ID,  DOC_CORRESPONDENCE_DET.GROUP_CORR_ID,  DOC_CORRESPONDENCE_DET.PARENT_CORR_ID,  DOC_CORRESPONDENCE_DET.OBJECT_TYPE,  DOC_CORRESPONDENCE_DET.GROUP_CAPTION, DOC_CORRESPONDENCE_DET.OBJECT_ID,  DOC_CORRESPONDENCE.MAIL_DIRECTION,  DOC_INFO.GENO_KEY,  DOC_INFO.IDOC_ID" +
                    "  FROM DOC_CORRESPONDENCE  INNER JOIN DOC_CORRESPONDENCE_DET  ON DOC_CORRESPONDENCE_DET.CORR_ID = DOC_CORRESPONDENCE.CORR_ID" +
                    "  INNER JOIN DOC_INFO  ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID  WHERE DOC_CORRESPONDENCE.IDOC_ID IN(" + sItemIDS + ") ORDER BY DOC_CORRESPONDENCE_DET.CORR_ID";

                    iRetVal = oTools.GetData(oTools.Native, strArr, ref dsRecipients, ref sErrMsg);
                    if (iRetVal != 1)
                    {
                        return;
                    }
                }

                // Keeps the lowest-CORR_ID row for each IDOC_ID, the same way as in
                // tsmAddNewReply_Click.
                dsFinalData = dsRecipients.Clone();
                if (dsRecipients != null && dsRecipients.Tables.Count > 0 && dsRecipients.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsRecipients.Tables[0].Rows)
                    {
                        if (dsFinalData.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] drSelect = dsFinalData.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(dr["IDOC_ID"].ToString()));
                            if (drSelect.Length == 0)
                            {
                                dsFinalData.Tables[0].ImportRow(dr);
                                dsFinalData.AcceptChanges();
                            }
                        }
                        else
                        {
                            dsFinalData.Tables[0].ImportRow(dr);
                            dsFinalData.AcceptChanges();
                        }
                    }
                }
                strArr = null;


                if (dsFinalData != null && dsFinalData.Tables.Count > 0 && dsFinalData.Tables[0].Rows.Count > 0)
                {
                    // Each later row is compared against row 0 on the same fields as in
                    // tsmAddNewReply_Click. The loop reuses the method-level counter i.
                    for (i = 1; i < dsFinalData.Tables[0].Rows.Count; i++)
                    {
                        if (dsFinalData.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString() != dsFinalData.Tables[0].Rows[i]["MAIL_DIRECTION"].ToString())
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_17328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        Int32.TryParse(dsFinalData.Tables[0].Rows[i]["DOC_TYPE"].ToString(), out iDocType);
                        if (iDocType != (int)Document.DocumentTools.DocType.REGULAR_DOC)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3547"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dsFinalData.Tables[0].Rows[0]["ORDER_ID"].ToString() != dsFinalData.Tables[0].Rows[i]["ORDER_ID"].ToString())
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_17328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                if (dsFinalData != null && dsFinalData.Tables.Count > 0 && dsFinalData.Tables[0].Rows.Count > 0)
                {
                    // Row 0 supplies the correspondence, parent, group, object and document IDs,
                    // and null columns keep their -1 defaults.
                    if (dsFinalData.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
                    {
                        iCorr_ID = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["CORR_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["PARENT_CORR_ID"].ToString() != string.Empty)
                    {
                        iParent_ID = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["PARENT_CORR_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString() != string.Empty)
                    {
                        iGroupCorrID = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["GROUP_CAPTION"].ToString() != string.Empty)
                    {
                        sGroupCaption = dsFinalData.Tables[0].Rows[0]["GROUP_CAPTION"].ToString();
                    }
                    if (dsFinalData.Tables[0].Rows[0]["OBJECT_TYPE"].ToString() != string.Empty)
                    {
                        iObjectType = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["OBJECT_TYPE"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != string.Empty)
                    {
                        iObjectID = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                    }
                    if (dsFinalData.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                    {
                        iIDOC = Convert.ToInt32(dsFinalData.Tables[0].Rows[0]["IDOC_ID"].ToString());
                    }
                    // Attaches row 0's document to the existing correspondence as a WBS-task
                    // reply. dsData is passed by reference and is reused to carry the result.
                    if (iObjectType == (int)Document.DocumentTools.DocType.WBS)
                    {

                        iRetVal = oDocTools.AddExisitingCorrespondenceReply(iIDOC, iCorr_ID, iParent_ID, iGroupCorrID, sGroupCaption, (int)CorrespondenceTools.ObjectType.WBSTASK, iObjectID, ref dsData, ref sErrMsg);
                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                    }
                    // Factory-order replies need every row to share row 0's OBJECT_ID, otherwise
                    // M_17328, before row 0 is attached.
                    if (iObjectType == (int)Document.DocumentTools.DocType.FACTORY_ORDER)
                    {
                        for (int iOrderID = 1; iOrderID < dsFinalData.Tables[0].Rows.Count; iOrderID++)
                        {
                            if (dsFinalData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != dsFinalData.Tables[0].Rows[iOrderID]["OBJECT_ID"].ToString())
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        iRetVal = oDocTools.AddExisitingCorrespondenceReply(iIDOC, iCorr_ID, iParent_ID, iGroupCorrID, sGroupCaption, (int)CorrespondenceTools.ObjectType.FACTORY_ORDER, iObjectID, ref dsData, ref sErrMsg);
                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                    }
                    bool bIsAdded = true;
                    try
                    {
                        // dsData holds the attach call's result when one of the calls above ran;
                        // otherwise it still holds the Get_Documents rows. Its first CORR_ID
                        // becomes the parent for the remaining documents.
                        if (dsData != null && dsData.Tables.Count != 0 && dsData.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(dsData.Tables[0].Rows[0]["CORR_ID"].ToString(), out iNewCorrID);
                        }
                        Int32 iSuccessCount = 0;
                        if (dsFinalData.Tables[0].Rows.Count > 1)
                        {
                            // Each remaining row is linked under iNewCorrID with its own IDOC,
                            // CORR and group values but row 0's object type and ID. The first
                            // failure shows sErrMsg and stops, and links already made stay in
                            // place.
                            for (i = 1; i < dsFinalData.Tables[0].Rows.Count; i++)
                            {
                                Int32.TryParse(dsFinalData.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iIDOC);
                                Int32.TryParse(dsFinalData.Tables[0].Rows[i]["CORR_ID"].ToString(), out iCorr_ID);
                                Int32.TryParse(dsFinalData.Tables[0].Rows[i]["GROUP_CORR_ID"].ToString(), out iGroupCorrID);
                                sGroupCaption = dsFinalData.Tables[0].Rows[i]["GROUP_CAPTION"].ToString();
                                iRetVal = oDocTools.AddCorrespondenceReply(iIDOC, iNewCorrID, iCorr_ID, iGroupCorrID, sGroupCaption, iObjectType, iObjectID, 0, ref sErrMsg);
                                if (iRetVal != 1)
                                {
                                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                if (iRetVal == 1)
                                {
                                    iSuccessCount = iSuccessCount + 1;
                                }

                            }
                        }
                        else
                        {
                            // A single-row selection counts as one success, so the confirmation is
                            // still shown.
                            iSuccessCount = iSuccessCount + 1;
                        }
                        if (iSuccessCount > 0)
                            MessageBox.Show(oTools.GetMessage(sNewCorrMessage, 2300078, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Search and Navigation

        /// <summary>
        /// These NavBar handlers ignore the event arguments and only forward to the form's search
        /// routines.
        /// </summary>
        private void nbiPartSearch_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowPartSearch();
        }

        private void nbiBOMSearch_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowBOMSearch();
        }

        #endregion

        #region Grid Context Menu

        /// <summary>
        /// The context-menu entry only forwards to ViewBOM and does not read the grid selection
        /// itself.
        /// </summary>
        private void tsmViewBOM_Click(object sender, EventArgs e)
        {
            this.ViewBOM();
        }

        #endregion
    }
}
