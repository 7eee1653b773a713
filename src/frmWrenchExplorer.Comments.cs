/*
 * Handles the explorer grid's comment menu commands, and provides document and correspondence
 * helpers for the same form. The three comment handlers work the same way. They read the selected
 * grid rows, collect each row's ITEM_ID and copy the rows into a DataSet built from an empty copy
 * of the grid's bound view. One selected row goes to a per-item method; several go to a modal
 * batch dialog. The helpers read document data through oTools.GetData with "*,"-prefixed SQL
 * strings, send notifications and mail, check documents out or in, record a recipient's read
 * status and draw file-type thumbnails. CheckOutIn, SendMail and SendNotification return 0 for an
 * ApplicationException and -1 for any other exception, and pass the message back through sErr.
 */
#region Using Directives
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Drawing;
using Shared;
using WSecurity;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

using WSecurity;
using ChangeManagement;
using Correspondence;
using Services;
using Document;
using Workflow;
using RFIProcess;
using RapidForms;
using Settings;
using DevExpress.XtraPrinting;
using System.Windows.Forms.DataVisualization;
using Workspace;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraEditors.Filtering;
using System.Security.Cryptography;
using Transmittal;
using DynamicGanttChart;
using WrenchEnterpriseGanttChart;
using PermissionMaster;
using FormDesigner;
using System.Security.Policy;
using DevExpress.XtraEditors.Repository;
using FormDesigner.DynamicEngin;
using FormDesigner.FormDesigner;
using BluePrintInfo;
using SchedulerChartControl;
using MasterChartControl;
using System.Management;
using WMsg;
using Microsoft.Exchange.WebServices.Data;
using System.Linq;
using DevExpress.XtraCharts.Native;
using System.Resources;
using DevExpress.XtraWaitForm;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Core.Drawing;

#endregion
namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        #region Custom Methods

        /// <summary>
        /// Adds comments to the selected grid documents. A single selected row goes to AddComment
        /// with mode 1 and that row's item id. Two or more rows open frmMultipleAttachComments with
        /// the whole id list as a Document association. iToMaintainRampView is set to 1 while this
        /// runs, and the finally block puts it back to 0 on every exit path, including early
        /// returns and caught errors.
        /// </summary>
        private void tsmAttachComments_Click(object sender, System.EventArgs e)
        {
            int iItemId = 0;

            try
            {
                GridView bgvObjects = gcObjets.DefaultView as GridView;

                DataRow drchange = null;
                int icount = -1;
                int iChangeID = -1;

                iToMaintainRampView = 1;

                DataTable docdt = new DataTable();

                List<int> ilistitemid = new List<int>();
                DataSet ds = new DataSet();
                int itemid = 0;

                // With nothing selected the user gets message M_2815 and the handler stops. The
                // finally block still resets iToMaintainRampView.
                if (bgvObjects.SelectedRowsCount == 0)
                {

                    MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                if (bgvObjects.SelectedRowsCount < 1) { }

                else
                {
                    // The grid's DataSource is cast to DataView, so another source type throws and
                    // ends in the catch. ToTable followed by Rows.Clear leaves only the column
                    // layout, so after the merge ds.Tables[0] is an empty table that can take
                    // copies of the selected rows.
                    docdt = ((DataView)bgvObjects.DataSource).ToTable();

                    docdt.Rows.Clear();

                    ds.Merge(docdt);
                    // A negative first handle, which a DevExpress grid gives to group rows, ends
                    // the handler without doing anything.
                    int[] rowindx = bgvObjects.GetSelectedRows();
                    if (rowindx[0] < 0) return;
                    for (int iRowIndex = 0; iRowIndex < rowindx.Length; iRowIndex++)
                    {
                        // TryParse sets itemid to 0 when ITEM_ID is not numeric, and that 0 is
                        // still added. This handler keeps duplicate ids, unlike the other two.
                        int.TryParse(bgvObjects.GetRowCellValue(rowindx[iRowIndex], "ITEM_ID").ToString(), out itemid);
                        ilistitemid.Add(itemid);
                        // ImportRow copies the grid's DataRow into ds, keeping its values.
                        // AcceptChanges after each import marks the copied rows as unchanged.
                        ds.Tables[0].ImportRow(bgvObjects.GetDataRow(rowindx[iRowIndex]));
                        ds.AcceptChanges();

                    }

                    if (rowindx.Length != 0)
                    {
                        // The branch counts selected row handles, not distinct ids. For example,
                        // three selected rows always open the batch dialog with three list
                        // entries, even when some ids repeat.
                        if (rowindx.Length == 1)
                        {
                            AddComment(1, ilistitemid[0]);
                        }
                        if (rowindx.Length > 1)
                        {
                            // oTools and the id list are passed by ref, and the dialog is shown
                            // modally. The handler therefore resumes only after the user closes
                            // it.
                            Document.frmMultipleAttachComments CMSAsr = new Document.frmMultipleAttachComments(ref oTools, ref ilistitemid, Shared.NucleusEnumerators.Document.AssociationType.Document);
                            CMSAsr.StartPosition = FormStartPosition.CenterScreen;
                            CMSAsr.ShowDialog();
                        }
                    }

                    return;
                }

                DataRow dr = bgvObjects.GetDataRow(bgvObjects.GetSelectedRows()[0]);
                icount = Convert.ToInt32(dr["LEVEL_NUMBER"].ToString());
                iChangeID = Convert.ToInt32(dr["ITEM_ID"].ToString());



            }
            catch (Exception error)
            {
                // Any failure is shown to the user as a warning containing the exception message.
                // This covers the cast, an id lookup, or the called comment code.
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iToMaintainRampView = 0;
            }
        }
        /// <summary>
        /// Opens the selected documents for commenting after checking that the selection allows it.
        /// The handler builds a distinct id list and a comma-separated id string. It stops if any
        /// selected row is itself a comment file. It also stops if the DOC_INFO status check finds
        /// a selected document in a blocked status. Only then does it open a single document
        /// directly or several through frmMultipleOpenforComenting.
        /// </summary>
        private void tsmOpenforCommenting_Click(object sender, System.EventArgs e)
        {
            int iItemId = 0;

            try
            {

                GridView bgvObjects = gcObjets.DefaultView as GridView;
                DataRow drObjDetails = null;
                int icount = -1;
                int iItemID = -1;

                // The finally block here is empty, so iToMaintainRampView keeps the value 1 after
                // this handler returns.
                iToMaintainRampView = 1;

                int itemid = 0;
                List<int> ilistitemid = new List<int>();
                DataTable docdt = new DataTable();
                DataSet ds = new DataSet();

                if (bgvObjects.SelectedRowsCount == 0)
                {

                    MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                if (bgvObjects.SelectedRowsCount < 1) { }

                else
                {

                    // Builds the same column-only copy of the bound view as the attach handler.
                    // Selected rows are then imported into it for the FILE_COMPOSITION checks
                    // below.
                    docdt = ((DataView)bgvObjects.DataSource).ToTable();

                    docdt.Rows.Clear();

                    ds.Merge(docdt);
                    // These checks come after the merge. An empty grid or empty selection
                    // therefore returns silently, with no message.
                    if (bgvObjects.RowCount == 0)
                    {
                        return;
                    }
                    if (bgvObjects.SelectedRowsCount == 0)
                    {
                        return;
                    }
                    int[] iSelectedRows = bgvObjects.GetSelectedRows();
                    if (iSelectedRows[0] < 0) return;
                    int iTotalEasyPDFCounter = 0;
                    string sItemIdString = string.Empty;
                    // For example, rows with ITEM_ID 12, 15 and 12 give the list {12, 15} but the
                    // string "12,15,12". The string feeds the SQL IN clause, where the repeat does
                    // not change the count.
                    for (int iRowIndex = 0; iRowIndex < iSelectedRows.Length; iRowIndex++)
                    {
                        int.TryParse(bgvObjects.GetRowCellValue(iSelectedRows[iRowIndex], "ITEM_ID").ToString(), out itemid);
                        if (!ilistitemid.Contains(itemid))
                            ilistitemid.Add(itemid);
                        if (sItemIdString.Length > 0)
                            sItemIdString = sItemIdString + ",";
                        sItemIdString = sItemIdString + itemid;
                        ds.Tables[0].ImportRow(bgvObjects.GetDataRow(iSelectedRows[iRowIndex]));
                        ds.AcceptChanges();
                    }
                  
                    // Single-row case. If that one row is a comment file, message M_17529 is shown
                    // and the handler returns before the general check below.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 1)
                    {
                        DataRow[] br = null;
                        // The filter compares FILE_COMPOSITION with the integer value of
                        // FileComposition.CommentFile. The result holds the selected rows that are
                        // comment files.
                        br = ds.Tables[0].Select(String.Format("FILE_COMPOSITION = {0}", (int)Shared.NucleusEnumerators.FileComposition.CommentFile));
                        if (br != null && br.Length > 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17529"), oTools.ApplicationName, MessageBoxButtons.OK,
                                  MessageBoxIcon.Information);
                            return;
                        }
                    }
                    // Covers selections of two or more rows, since a single comment-file row
                    // already returned above. One comment file anywhere in the selection blocks
                    // the whole batch with M_17530.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] br = null;
                        br = ds.Tables[0].Select(String.Format("FILE_COMPOSITION = {0}", (int)Shared.NucleusEnumerators.FileComposition.CommentFile));
                        if (br != null && br.Length > 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17530"), oTools.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            return;
                        }
                    }
                    //Validating status of selected seletedrows.
                    if (ds != null && ds.Tables.Count > 0 && sItemIdString.Length > 0)
                    {
                        string stempSql = string.Empty;
                        String stempString = string.Empty;
                        // Counts how many selected ids have DOC_STATUS equal to Checked_In or
                        // Checked_Out. For example, "12,15" where document 15 is Checked_In gives
                        // a count of 1. Any count above zero blocks the operation. The message
                        // wording depends only on how many rows were selected.
                        stempSql = "Select count(IDOC_ID) CNT from DOC_INFO where DOC_STATUS in("
                            + (int)DocumentStatus.Checked_In + "," + (int)DocumentStatus.Checked_Out + ") AND IDOC_ID IN(" + sItemIdString + ")";
                        // GetFieldValue puts the single scalar result into stempString, and
                        // ConvertToInt turns it into the count. sErr here is the form's field.
                        oTools.GetFieldValue(stempSql, ref stempString, ref sErr);
                        if (oTools.ConvertToInt(stempString) > 0)
                        {
                            if (ds.Tables[0].Rows.Count > 1)
                            {
                                MessageBox.Show("Operation failed. Some of the selected documents are workflow completed or obsolete.", oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                MessageBox.Show("Comment files cannot be added in this status.", oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }


                          
                        }
                    }
                    if (iSelectedRows.Length != 0)
                    {
                        // Branches on selected row handles. For example, two rows that both carry
                        // ITEM_ID 12 open the batch dialog with the one-entry list {12}.
                        if (iSelectedRows.Length == 1)
                        {
                            OpenDocumentForCommenting(ilistitemid[0]);
                        }
                        if (iSelectedRows.Length > 1)
                        {
                                Document.frmMultipleOpenforComenting _frmMultipleOpenforComenting = new Document.frmMultipleOpenforComenting(ref oTools, ref ilistitemid);
                                _frmMultipleOpenforComenting.StartPosition = FormStartPosition.CenterParent;
                                _frmMultipleOpenforComenting.ShowDialog();
                             
                            }


                    }

                    return;
                }

                drObjDetails = bgvObjects.GetDataRow(bgvObjects.GetSelectedRows()[0]);
                icount = Convert.ToInt32(drObjDetails["LEVEL_NUMBER"].ToString());
                iItemID = Convert.ToInt32(drObjDetails["ITEM_ID"].ToString());



            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Copies out comment files for the selected documents. One row calls CopyOutFiles with the
        /// form's sErr. Several rows open frmConsolidatedCommentCopyOutManager modally with the
        /// distinct id list. Unlike the open-for-commenting handler, this one does no comment-file
        /// or status check.
        /// </summary>
        private void tsmCopyOutComment_Click(object sender, System.EventArgs e)
        {
            int ITEM_ID = 0;

            try
            {
                GridView bgvObjects = gcObjets.DefaultView as GridView;
                DataRow drObjDetails = null;
                int icount = -1;
                int iItemID = -1;


                // The finally block is empty here as well, so iToMaintainRampView stays 1 after
                // this handler.
                iToMaintainRampView = 1;

                int itemid = 0;
                List<int> ilistitemid = new List<int>();
                DataTable docdt = new DataTable();
                DataSet ds = new DataSet();

                if (bgvObjects.SelectedRowsCount == 0)
                {

                    MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                if (bgvObjects.SelectedRowsCount < 1) { }

                else
                {

                    // Same schema-only copy of the bound view as in the other two handlers. A
                    // DataSource that is not a DataView throws into the catch.
                    docdt = ((DataView)bgvObjects.DataSource).ToTable();

                    docdt.Rows.Clear();

                    ds.Merge(docdt);
                    if (bgvObjects.RowCount == 0)
                    {
                        return;
                    }
                    if (bgvObjects.SelectedRowsCount == 0)
                    {
                        return;
                    }
                    int[] iSelectedRows = bgvObjects.GetSelectedRows();
                    if (iSelectedRows[0] < 0) return;
                    for (int iRowIndex = 0; iRowIndex < iSelectedRows.Length; iRowIndex++)
                    {
                        int.TryParse(bgvObjects.GetRowCellValue(iSelectedRows[iRowIndex], "ITEM_ID").ToString(), out itemid);
                        // Duplicate ITEM_ID values are skipped, so the dialog gets each document
                        // once.
                        if (!ilistitemid.Contains(itemid))
                            ilistitemid.Add(itemid);
                        ds.Tables[0].ImportRow(bgvObjects.GetDataRow(iSelectedRows[iRowIndex]));
                        ds.AcceptChanges();
                    }
                    if (iSelectedRows.Length != 0)
                    {
                        if (iSelectedRows.Length == 1)
                        {
                            CopyOutFiles(ilistitemid[0], ref sErr);
                        }
                        if (iSelectedRows.Length > 1)
                        {

                                Document.frmConsolidatedCommentCopyOutManager _frmConsolidatedCommentCopyOutManager = new Document.frmConsolidatedCommentCopyOutManager(ref oTools, ref ilistitemid);
                                _frmConsolidatedCommentCopyOutManager.StartPosition = FormStartPosition.CenterParent;
                                _frmConsolidatedCommentCopyOutManager.ShowDialog();
                          
                        }
                    }

                    return;
                }

                drObjDetails = bgvObjects.GetDataRow(bgvObjects.GetSelectedRows()[0]);
                icount = Convert.ToInt32(drObjDetails["LEVEL_NUMBER"].ToString());
                iItemID = Convert.ToInt32(drObjDetails["ITEM_ID"].ToString());



            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Sends a workflow notification for the document in oDr's ITEM_ID column. The method reads
        /// that document's GENO_KEY and ORDER_ID from DOC_INFO and passes them with the id to
        /// cWorkFlow.SendNotification as a Document object. The return value is GetData's result
        /// when no exception occurs. An ApplicationException gives 0 and any other exception gives
        /// -1.
        /// </summary>
        private int SendNotification(DataRow oDr, ref string sErr)
        {
            int iRet = -1;
            DataSet ds = new DataSet();
            int varOrderId = -1;
            int varGenieId = -1;
            string[] sError = new string[1];
            Workflow.cWorkFlow wf = new Workflow.cWorkFlow(ref oTools);
            int varObjSubCategory = -1;
            int varDocid = -1;
            try
            {
                // OBJECT_SUB_CATEGORY is read from the first selected tree node, but this method
                // does not use the parsed value afterwards.
                int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out varObjSubCategory);
                int.TryParse(oDr["ITEM_ID"].ToString(), out varDocid);
                // Uses the same "*,"-prefixed query format as the other GetData calls in this
                // form.
                sError[0] = " *," + "SELECT GENO_KEY,ORDER_ID FROM DOC_INFO  WHERE IDOC_ID = " + varDocid + "";
                if (sError != null && sError.Length > 0 && sError[0].Trim().Length > 0)
                    iRet = oTools.GetData(oTools.Native, sError, ref ds, ref sErr);
                // The notification is sent only when GetData returned 1. With no matching row the
                // loop does not run, and the call goes out with both ids still -1.
                if (ds != null && iRet == 1)
                {
                    for (int ik = 0; ik < ds.Tables[0].Rows.Count; ik++)
                    {
                        // GENO_KEY is converted without a check, so an empty value throws
                        // FormatException and the method returns -1. When several rows come back,
                        // the values from the last row are used.
                        varGenieId = Convert.ToInt32(ds.Tables[0].Rows[ik]["GENO_KEY"].ToString());
                        // An empty ORDER_ID keeps varOrderId at -1 instead of throwing.
                        if (ds.Tables[0].Rows[ik]["ORDER_ID"].ToString() != string.Empty)
                            varOrderId = Convert.ToInt32(ds.Tables[0].Rows[ik]["ORDER_ID"].ToString());



                    }
                    wf.SendNotification(varOrderId, varGenieId, varDocid, Shared.NucleusEnumerators.Nucleus_Objects.Document);
                }
            }

            catch (System.ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;

            }
            catch (Exception e)
            {
                iRet = -1;
                sErr = e.Message;
            }
            return iRet;
        }
        /// <summary>
        /// Mails the document named by oDr's ITEM_ID. The method fetches its details with
        /// Get_DocumentDetails and passes the first result table to SendDocMail. A result of 0 or
        /// less from SendDocMail becomes an ApplicationException, so the method returns 0 with sErr
        /// set. Other exceptions return -1.
        /// </summary>
        private int SendMail(DataRow oDr, ref string sErr)
        {
            int iRet = -1;
            string[] strSQLArr = new String[1];
            DataSet dsDocDets = new DataSet();
            int varObjSubCategory = -1;
            int varDocid = -1;
            DocumentTools DocTools = new DocumentTools(ref oTools);
            try
            {
                int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out varObjSubCategory);
                int.TryParse(oDr["ITEM_ID"].ToString(), out varDocid);
                iRet = DocTools.Get_DocumentDetails(varDocid, ref dsDocDets, ref sErr);

                // GetTempPath ends with a directory separator, so the path is the user temp folder
                // plus WRENCHTEMP\MAILTEMP. The recursive delete removes that folder and
                // everything in it before the send.
                if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "WRENCHTEMP\\MAILTEMP"))
                {
                    System.IO.Directory.Delete(System.IO.Path.GetTempPath() + "WRENCHTEMP\\MAILTEMP", true);
                }
                if (dsDocDets != null && dsDocDets.Tables.Count > 0 && dsDocDets.Tables[0].Rows.Count > 0)
                {
                    // DefaultView.ToTable copies the details table through its default view,
                    // applying the view's row filter and sort.
                    DataTable dtAttachments = dsDocDets.Tables[0].DefaultView.ToTable();
                    iRet = DocTools.SendDocMail(dtAttachments, ref sErr);
                    if (iRet <= 0) throw new System.ApplicationException(sErr);
                }
                // Also returns 1 when the details query yields no rows. In that case no mail was
                // sent.
                return 1;
            }


            catch (System.ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;

            }
            catch (Exception e)
            {
                iRet = -1;
                sErr = e.Message;
            }
            return iRet;
        }
        #endregion


        private void gvObjects_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {

        }

        /// <summary>
        /// Applies only when the first selected tree node's OBJECT is CorrespondenceIN. For each
        /// drawn cell it looks up the row. Rows whose READ_STATUS equals ReadStatus.Unread get a
        /// bold italic font, and other rows get a regular font built from the current appearance
        /// font.
        /// </summary>
        private void gvObjects_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {

            try
            {
                if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)Shared.NucleusEnumerators.NodeType.CorrespondenceIN)
                {
                    DataRow dr = gvObjects.GetDataRow(e.RowHandle);
                    if (dr != null)
                    {
                        if (dr.Table.Columns.Contains("READ_STATUS"))
                        {
                            // A DataRow field is never C# null, so the null test always passes. A
                            // DBNull READ_STATUS becomes "", Convert.ToInt32 throws, and the empty
                            // catch leaves that cell with its default appearance.
                            if (dr["READ_STATUS"] != null && Convert.ToInt32(dr["READ_STATUS"].ToString()) == (int)Shared.Correspondence.ReadStatus.Unread)
                            {
                                FontStyle fStyle = FontStyle.Bold; // apply a bold font
                                fStyle |= FontStyle.Italic; // add italic

                                e.Appearance.Font = new Font(e.Appearance.Font, fStyle);
                            }
                            else
                            {
                                FontStyle fStyle = FontStyle.Regular;

                                e.Appearance.Font = new Font(e.Appearance.Font, fStyle);
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Returns CREATED_BY from DOC_INFO for the given id as text. The result is an empty string
        /// when the query does not return 1, finds no row, or throws. GetData's error text goes
        /// into the form's sErr field.
        /// </summary>
        private string CheckCreator(int iObjId)
        {
            string screator = string.Empty;
            try
            {
                string[] skeygen = new string[1];
                DataSet dskeyGen = new DataSet();
                skeygen[0] = "*,SELECT CREATED_BY FROM DOC_INFO WHERE IDOC_ID=" + iObjId;

                if (oTools.GetData(oTools.Native, skeygen, ref dskeyGen, ref sErr) == 1)
                {
                    if (dskeyGen != null && dskeyGen.Tables.Count > 0 && dskeyGen.Tables[0].Rows.Count > 0)
                    {
                        screator = dskeyGen.Tables[0].Rows[0]["CREATED_BY"].ToString();
                    }
                    else screator = string.Empty;
                }


                return screator;
            }
            catch
            {
                screator = string.Empty;
                return screator;

            }

        }
        /// <summary>
        /// Records the current user's read status for a correspondence item. The method builds one
        /// row on the gateway's read-status schema table with PROCESS_ID RecipientReadStatus, a
        /// chosen READ_STATUS and READ_ON, the document id and the login name as RECIPIENTS. It
        /// then hands the dataset to ManageCorrespondenceReadStatus. Any exception shows M_1421
        /// with the message, is written to the error log and returns -1.
        /// </summary>
        private int UpdateReadUnread(int iObjId)
        {
            string[] sSQLArr = new string[2];
            string[] sSql = new string[1];
            string sErr = string.Empty;
            DataSet dsSchemaManageCorresReadStatus = new DataSet();
            string stemp = string.Empty;
            DataSet dstemp = new DataSet();
            DataSet dsApplicationConfig = new DataSet();
            int ibTrackMail = -1;
            int ibPromptTrackMail = -1;
            string sLogingName = string.Empty;
            int iCorrId = -1;
            int iconReadOption = 0;
            try
            {
                Nucleus_GateWay.cDocument oGate = new Nucleus_GateWay.cDocument(ref oTools);
                // Anything other than Success from the schema call throws, so no row is built and
                // the catch reports the gateway's sErr.
                if (oGate.GetSchemaManageCorrespondenceReadStatus(ref dsSchemaManageCorresReadStatus, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(sErr);

                if (dsSchemaManageCorresReadStatus != null && dsSchemaManageCorresReadStatus.Tables.Count > 0)
                {
                    DataRow drReadStatus = dsSchemaManageCorresReadStatus.Tables[0].NewRow();

                    drReadStatus["PROCESS_ID"] = (int)Shared.NucleusEnumerators.GenieInfo.RecipientReadStatus;
                    // Read-receipt handling runs only when the form field bToCcUsers is true.
                    // Otherwise the row is marked ReadWithReceipt with a null READ_ON.
                    if (bToCcUsers)
                    {
                        // Both statements go in one GetData call. The code reads the user settings
                        // from Tables[0] and the DOC_CORRESPONDENCE row from Tables[1], in array
                        // order. iRet here is the form's field, not a local.
                        sSQLArr[0] = "*,SELECT TRACK_MAIL ,PROMPT_TRACK_MAIL FROM USER_PERSONAL_SETTINGS WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                        sSQLArr[1] = "*,SELECT CORR_ID,MAIL_FROM,TRACK_MAIL" +

                                        " FROM DOC_CORRESPONDENCE WHERE IDOC_ID = " + iObjId + "";
                        iRet = oTools.GetData(oTools.Native, sSQLArr, ref dsApplicationConfig, ref sErr);
                        if (iRet != 1)
                        {
                            throw new Exception(sErr);
                        }
                        // Clears both array slots before the array is reused for the next query.
                        // The later GetData call then carries only the newly set first statement.
                        Array.Clear(sSQLArr, 0, 2);
                        if (dsApplicationConfig != null && dsApplicationConfig.Tables.Count > 0 && dsApplicationConfig.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(dsApplicationConfig.Tables[0].Rows[0]["PROMPT_TRACK_MAIL"].ToString(), out ibPromptTrackMail);
                        }
                        if (dsApplicationConfig != null && dsApplicationConfig.Tables.Count > 1 && dsApplicationConfig.Tables[1].Rows.Count > 0)
                        {
                            int.TryParse(dsApplicationConfig.Tables[1].Rows[0]["CORR_ID"].ToString(), out iCorrId);
                            sLogingName = dsApplicationConfig.Tables[1].Rows[0]["MAIL_FROM"].ToString();
                            int.TryParse(dsApplicationConfig.Tables[1].Rows[0]["TRACK_MAIL"].ToString(), out ibTrackMail);
                        }
                        // With no correspondence row, iCorrId stays -1. The recipient lookup is
                        // then skipped and iconReadOption stays 0.
                        if (iCorrId > 0)
                        {
                            // Returns a row with VALUE 1 only if this user already has a non-null
                            // READ_ON for the correspondence.
                            sSQLArr[0] = "*,SELECT 1 AS VALUE,READ_ON FROM CORRESPONDENCE_RECIPIENTS WHERE READ_ON IS NOT NULL AND " +
                             "CORR_ID = " + iCorrId + " AND RECIPIENTS = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                            iRet = oTools.GetData(oTools.Native, sSQLArr, ref dstemp, ref sErr);
                            if (iRet != 1)
                            {
                                throw new Exception(sErr);
                            }
                            if (dstemp != null && dstemp.Tables.Count > 0 && dstemp.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(dstemp.Tables[0].Rows[0]["VALUE"].ToString(), out iconReadOption);
                            }
                        }
                        // TRACK_MAIL comes from the correspondence and PROMPT_TRACK_MAIL from the
                        // user's settings. With tracking on, a prompt setting of 0 gives
                        // ReadReceiptSuppressed and 1 gives ReadWithReceipt. Setting 2 asks the
                        // user. Any other value, such as -1 when the user has no settings row,
                        // gives ReadWithReceipt. In the setting-2 case, when iconReadOption is
                        // already 1, this block assigns no READ_STATUS.
                        if (ibTrackMail == 1)
                        {
                            if (ibPromptTrackMail == 0)
                            {
                                drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadReceiptSuppressed;

                            }
                            else if (ibPromptTrackMail == 1)
                            {
                                drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadWithReceipt;

                            }
                            else if (ibPromptTrackMail == 2)
                            {
                                // iconReadOption is only ever 0 or 1. The user is asked only
                                // while it is 0, that is on the first read.
                                if (iconReadOption < 1)
                                {
                                    // Button2 (No) is the default button, so pressing Enter takes
                                    // the No path of this prompt.
                                    if (MessageBox.Show(this, sLogingName + " requested a read receipt be sent when the message is read. Do you want to send a receipt?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                                    {
                                        drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadWithReceipt;


                                    }
                                    else
                                    {
                                        drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadReceiptSuppressed;

                                    }
                                }

                            }
                            else
                            {
                                drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadWithReceipt;

                            }
                            // An existing READ_ON for this recipient is kept, so the first read
                            // time is preserved on later reads. The query already excludes nulls.
                            // Without one, READ_ON is set from oTools.GetDate when that call
                            // returns 1.
                            if (dstemp != null && dstemp.Tables.Count > 0 && dstemp.Tables[0].Rows.Count > 0)
                            {
                                if (dstemp.Tables[0].Rows[0]["READ_ON"].ToString() != "")
                                    drReadStatus["READ_ON"] = dstemp.Tables[0].Rows[0]["READ_ON"];
                            }
                            else
                            {
                                if (oTools.GetDate(ref stemp, ref sErr) == 1)
                                    drReadStatus["READ_ON"] = Convert.ToDateTime(stemp.Trim());
                            }

                        }
                        else
                        {
                            drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadWithReceipt;
                            drReadStatus["READ_ON"] = System.DBNull.Value;
                        }
                    }
                    else
                    {
                        drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.ReadWithReceipt;
                        drReadStatus["READ_ON"] = System.DBNull.Value;
                    }
                    // The form flag IsRepliedYesorNO overrides any status chosen above with
                    // Replied. It is cleared here, so it applies to one call only.
                    if (IsRepliedYesorNO == true)
                    {
                        drReadStatus["READ_STATUS"] = (int)Shared.Correspondence.ReadStatus.Replied;
                        IsRepliedYesorNO = false;
                    }
                    drReadStatus["IDOC_ID"] = iObjId;
                    drReadStatus["RECIPIENTS"] = oTools.LoginName;
                    drReadStatus["RECIPIENTS_TYPE"] = System.DBNull.Value;
                    // The new row must be added to the schema table before the gateway call,
                    // because the call receives the whole dataset. If the schema dataset has no
                    // table, no row is added and the call still runs.
                    dsSchemaManageCorresReadStatus.Tables[0].Rows.Add(drReadStatus);
                }
                oGate.ManageCorrespondenceReadStatus(ref dsSchemaManageCorresReadStatus, ref sErr);
                return 1;
            }
            catch (Exception error)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1421") + error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // Logging is wrapped in its own try so that a logging failure cannot replace
                    // the -1 result.
                    oTools.ErrorLog(error.ToString(), error.Message, "ShowCorrespondence", "frmWrenchExplorer", "FrameWork");
                }
                catch
                { }
                return -1;
            }
        }
        /// <summary>
        /// Draws a 75×75 thumbnail for oDr's file type and stores the Bitmap in the row's
        /// TN_TEMP_FILE_PATH column when that column exists. The type is trimmed and upper-cased
        /// before the lookup, so " .pdf" and ".PDF" match the same entry. Returns 1 on success. On
        /// any exception it logs the error and returns -1.
        /// </summary>
        private int GenerateReadUnreadIcon(DataRow oDr, ref string sErr)
        {
            int error = -1;
            Image img = null;
            Icon icon = null;
            Bitmap Bmp = new Bitmap(75, 75);
            int index;
            try
            {
                index = objAListIcon.IndexOf(oDr["FILE_TYPE"].ToString().Trim().ToUpper(), 0);
                // Unknown types fall back to the ".UNKNOWN" entry. If that entry is missing too,
                // the index stays -1, GetValue throws and the method returns -1.
                if (index == -1)
                    index = objAListIcon.IndexOf(".UNKNOWN", 0);


                // objIconArray is indexed as [0, type index, size], using the normal icon size.
                icon = (Icon)(objIconArray.GetValue(0, index, (int)Shared.NucleusEnumerators.FileIconSize.IconNormalSize));
                img = icon.ToBitmap();
                using (Graphics g = Graphics.FromImage(Bmp))
                {
                    // The icon is drawn at its own size with its top-left corner at (25, 25). The
                    // rest of the bitmap is left blank.
                    g.DrawImage(img, new Rectangle(25, 25, img.Width, img.Height));
                    Pen pen = new Pen(Color.Transparent, 1);
                    g.DrawRectangle(pen, new Rectangle(0, 0, 0, 0));

                }

                if (Bmp != null)
                {
                    if (oDr.Table.Columns.Contains("TN_TEMP_FILE_PATH"))
                        oDr["TN_TEMP_FILE_PATH"] = Bmp;
                }
                error = 1;
                return error;
            }
            catch (Exception error1)
            {
                try
                {
                    oTools.ErrorLog(error1.ToString(), error1.Message, "", this.Name, "Framework");
                }
                catch
                { }
            }
            return error;
        }
    
        
        /// <summary>
        /// Checks a document out or in after verifying its current state. The id column depends on
        /// the selected tree node's sub-category. Folder, group, activities and bookmark nodes use
        /// ATTACHMENT_IDOC_ID. Cabinet, access cabinet and document nodes use ITEM_ID. Any other
        /// category leaves the id at -1. Returns 1 on success, 0 with a user message for a state
        /// mismatch, or -1 for other failures.
        /// </summary>
        private int CheckOutIn(DataRow oDr, Boolean isCheckIn, ref string sErr)
        {
            int iRet = -1;
            DocumentTools DocTools = new DocumentTools(ref oTools);
            int varObjSubCategory = -1;
            int varDocid = -1;
            DataSet dsDocDets = new DataSet();
            int varDocItemId = -1;
            DataSet dsDoc = new DataSet();
            try
            {
                int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out varObjSubCategory);
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString().Trim(), out varDocid);
                switch (varObjSubCategory)
                {

                    case (int)Shared.NucleusEnumerators.NodeType.DocFolder:
                    case (int)Shared.NucleusEnumerators.NodeType.DocGroup:
                    case (int)Shared.NucleusEnumerators.NodeType.Activities:
                    case (int)Shared.NucleusEnumerators.NodeType.BookMarks:
                        int.TryParse(oDr["ATTACHMENT_IDOC_ID"].ToString(), out varDocItemId);
                        break;
                    case (int)Shared.NucleusEnumerators.NodeType.Cabinet:
                    case (int)Shared.NucleusEnumerators.NodeType.AccessCabinet:
                    case (int)Shared.NucleusEnumerators.NodeType.Documents:
                        int.TryParse(oDr["ITEM_ID"].ToString(), out varDocItemId);
                        break;
                }

                iRet = DocTools.Get_DocumentDetails(varDocItemId, ref dsDoc, ref sErr);
                // A details result below 1 throws a plain Exception, so the method returns -1
                // rather than 0.
                if (iRet < 1) throw new Exception(sErr);

                // The state check runs only when exactly one details row comes back. Otherwise the
                // method goes straight to Check_In_Out.
                if (iRet == 1 && dsDoc!=null && dsDoc.Tables.Count>0 && dsDoc.Tables[0].Rows.Count == 1)
                {
                    // A non-empty COUT_BY means the document is checked out. Checking it out again
                    // raises M_3958 for Documents nodes and M_3783 for other nodes.
                    if (!isCheckIn && !dsDoc.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(String.Empty))
                    {
                        if (varObjSubCategory == (int)Shared.NucleusEnumerators.NodeType.Documents)
                            throw new System.ApplicationException(MsgManager.GetMessage("M_3958"));
                        else
                            throw new System.ApplicationException(MsgManager.GetMessage("M_3783"));
                    }
                    else if (isCheckIn && dsDoc.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(String.Empty))
                    {
                        if (varObjSubCategory == (int)Shared.NucleusEnumerators.NodeType.Documents)
                            throw new System.ApplicationException(MsgManager.GetMessage("M_3959"));
                        else
                            throw new System.ApplicationException(MsgManager.GetMessage("M_3784"));
                    }
                }
                // Check_In_Out gets no direction argument, so isCheckIn only selects which
                // precondition is tested above. A result below 1 throws with the form's
                // ErrorOnFailure text.
                if (DocTools.Check_In_Out(varDocItemId, ref dsDocDets, ref ErrorOnFailure) < 1) throw new Exception(ErrorOnFailure);

                iRet = 1;
            }

            catch (System.ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception e)
            {
                iRet = -1;
                sErr = e.Message;
            }
            return iRet;
        }

        private void pgvObjects_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Sets iOperation to View only for the duration of OpenObjectDetails. The finally block
        /// restores 0 even when the call throws. Exceptions are swallowed without any message.
        /// </summary>
        private void tsmCorresView_Click(object sender, System.EventArgs e)
        {
            try
            {
                iOperation = (int)Shared.NucleusEnumerators.OperationType.View;
                this.OpenObjectDetails();

            }
            catch
            {
            }
            finally
            {
                iOperation = 0;
            }
        }

        private void tsmCorresNew_Click(object sender, System.EventArgs e)
        {
           
            NewSingleDoc();
        }

        /// <summary>
        /// Edit counterpart of the view handler. It sets iOperation to Edit around
        /// OpenObjectDetails, resets it to 0 in finally and swallows any exception.
        /// </summary>
        private void tsmCorresDetails_Click(object sender, System.EventArgs e)
        {
            try
            {
                iOperation = (int)Shared.NucleusEnumerators.OperationType.Edit;
                this.OpenObjectDetails();

            }
            catch
            {
            }
            finally
            {
                iOperation = 0;
            }
        }
    }
}
