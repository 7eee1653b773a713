/*
 * Backs the workflow-reassignment and client-comment features of the document screens by handing
 * work to document, search, workflow, file and WrenchDrive helpers. Every method builds its
 * helpers from the shared oTools instance. Most methods show a modal WinForms dialog or forward to
 * a helper, then turn the outcome into an int code, where 1 usually means success and -1 failure,
 * and pass error text back through a ref string, often logging it with oTools.ErrorLog as well.
 * DocWorkflowValidation reads pending routings for the selected documents and either reports a
 * conflict or merges task details back into the caller's table. AddAssociatedDocument runs a fixed
 * chain: association template, order lookup, genealogy key, association record, Nucleus gateway
 * attachment, replication request and client-comment notification.
 */
using System;
using System.Data;

using System.Windows.Forms;
using System.Collections.Specialized;

namespace WelleRa
{
    internal partial class cInterfaceImpl : Shared.IShowObjects
    {
        /// <summary>
        /// Checks whether the documents in SelectedObjectInfo have pending routings sent to the
        /// current login. It returns 1 when one or more documents have a pending routing on both
        /// the document and its linked task, after listing those documents in a dialog. It returns
        /// -1 otherwise, including when nothing is selected or an exception is caught. In the -1
        /// case sType may be set to "TSK" or "Doc", and task routing columns may be merged into
        /// SelectedObjectInfo.
        /// </summary>
        public int DocWorkflowValidation(Shared.Enumerators.Objects ObjectType, ref System.Data.DataTable SelectedObjectInfo, ref string sType)
        {
            int iReturn = -1;
            System.Data.DataSet oDs = null;
            System.Data.DataSet oDsDocDetails1 = null;
            System.Data.DataSet oDsDocDetails2 = null, oDsDocDetails3 = null;
            Document.DocumentTools oclsDocument = null;
            Utilities.frmHelpGrid oFrmHelpGrid = null;
            System.Data.DataRow oDr = null;
            string sError = string.Empty;
            string[] sSql;
            string SelectedDocIds = string.Empty;
            try
            {
                // Joins the IDOC_ID values into a comma list for the IN clauses, so rows with ids
                // 12 and 15 give "12,15". Field<int> throws on a DBNull or non-int cell, which the
                // catch turns into a -1 return.
                SelectedDocIds = string.Join(",", System.Linq.Enumerable.Select(System.Data.DataTableExtensions.AsEnumerable(SelectedObjectInfo), r => System.Data.DataRowExtensions.Field<int>(r, "IDOC_ID")));

                if (SelectedDocIds.Trim().Length > 0)
                {

                    sSql = new string[3];
                    // Query 0 finds selected documents that have a document workflow run with a
                    // routing history row where ROUTE_SUB_TYPE=2, STATUS=0 and SENT_TO is the
                    // current login name, escaped through oTools.CompileSQL.
                    sSql[0] = "*,SELECT DISTINCT DI.IDOC_ID AS OBJECT_ID,0 AS TASK_ID ,'DOC' WF_FOR,1 AS IS_ACTIVE,\r\n WR.WF_TEAM_ID FROM DOC_INFO DI --WRH.SENT_TO_STAGE_ID,\r\n INNER JOIN WF_RUN WR ON WR.OBJECT_ID=DI.IDOC_ID AND WR.OBJECT_TYPE='DOC' \r\n INNER JOIN WF_RUN_ROUTING_HISTORY WRH ON WRH.RUN_ID=WR.RUN_ID \r\n AND ROUTE_SUB_TYPE=2 AND  WRH.STATUS=0 AND SENT_TO=N'" + oTools.CompileSQL(oTools.LoginName) + "' WHERE DI.IDOC_ID IN(" + SelectedDocIds + ") ORDER BY OBJECT_ID";
                    // Query 1 applies the same pending-routing test to the task workflows of the
                    // tasks the documents are linked to through WBS_OBJECTS (OBJECT_TYPE=0,
                    // LINK_TYPE=0), and adds the TASK_NAME from WBS_DETAILS.
                    sSql[1] = "*,SELECT DISTINCT WO.OBJECT_ID, WO.TASK_ID,WD.TASK_NAME,'TSK' WF_FOR,1 AS IS_ACTIVE,\r\n WR.WF_TEAM_ID FROM WBS_OBJECTS WO --WRH.SENT_TO_STAGE_ID ,\r\n INNER JOIN WF_RUN WR ON WR.OBJECT_ID=WO.TASK_ID AND WR.OBJECT_TYPE='TSK' \r\n INNER JOIN WF_RUN_ROUTING_HISTORY WRH ON WRH.RUN_ID=WR.RUN_ID \r\n AND ROUTE_SUB_TYPE=2 AND  WRH.STATUS=0 AND WRH.SENT_TO=N'" + oTools.CompileSQL(oTools.LoginName) + "' LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID WHERE WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 AND WO.OBJECT_ID IN(" + SelectedDocIds + ") ORDER BY OBJECT_ID";
                    // Query 2 is a UNION of two SELECTs. It lists selected documents that have
                    // neither a document run nor a linked-task run, split by whether the task has
                    // a WF_TEAM_ID. All three queries go to GetData in one call and come back as
                    // tables 0 to 2.
                    sSql[2] = "*, SELECT DI.IDOC_ID AS OBJECT_ID,ISNULL(WO.TASK_ID,0) AS TASK_ID,'DOC' WF_FOR ,\r\n CASE WHEN WR.RUN_ID IS NULL THEN 0 ELSE 1 END AS IS_ACTIVE,\r\n 0 AS SENT_TO_STAGE_ID ,DI.DOC_WF_TEAM_ID  \r\n FROM  DOC_INFO DI \r\n LEFT JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 \r\n LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID \r\n LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WO.TASK_ID AND WR.OBJECT_TYPE='TSK' \r\n LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DI.IDOC_ID AND WR1.OBJECT_TYPE='DOC' \r\n WHERE DI.IDOC_ID IN(" + SelectedDocIds + ") AND WR1.RUN_ID IS NULL AND  WR.RUN_ID IS NULL AND (WD.WF_TEAM_ID IS NULL OR LTRIM(WD.WF_TEAM_ID)='')  UNION \r\n\r\n SELECT DI.IDOC_ID AS OBJECT_ID,ISNULL(WO.TASK_ID,0) AS TASK_ID,'TSK' WF_FOR , \r\n CASE WHEN WR.RUN_ID IS NULL THEN 0 ELSE 1 END AS IS_ACTIVE, \r\n 0 AS SENT_TO_STAGE_ID ,DI.DOC_WF_TEAM_ID \r\n FROM  DOC_INFO DI \r\n LEFT JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 \r\n LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID  \r\n LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WO.TASK_ID AND WR.OBJECT_TYPE='TSK' \r\n LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DI.IDOC_ID AND WR1.OBJECT_TYPE='DOC' \r\n WHERE WR.RUN_ID IS NULL AND WR1.RUN_ID IS NULL AND WD.WF_TEAM_ID IS NOT NULL \r\n AND DI.IDOC_ID IN (" + SelectedDocIds + ") ORDER BY OBJECT_ID";

                    // Throws only when GetData returns a negative code together with error text. A
                    // negative code with an empty sError falls through to the dataset checks
                    // below.
                    if (oTools.GetData(oTools.Native, sSql, ref oDs, ref sError) < 0 && sError.Length > 0) throw new Exception(sError);

                    if (oDs != null && oDs.Tables.Count > 0)
                    {
                        // Rows in both table 0 and table 1 mean pending routings exist for
                        // documents and for tasks among the selection, which is reported below as
                        // a reassignment failure.
                        if (oDs.Tables.Count > 1 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[1].Rows.Count > 0)
                        {
                            oDsDocDetails1 = new System.Data.DataSet();
                            oDsDocDetails3 = new System.Data.DataSet();
                            oDsDocDetails2 = new System.Data.DataSet();
                            oDsDocDetails1.Tables.Add();
                            oDsDocDetails1.Tables[0].Columns.Add(new System.Data.DataColumn("Document Number", typeof(string)));
                            oDsDocDetails1.Tables[0].Columns.Add(new System.Data.DataColumn("Sheet Number", typeof(string)));
                            oDsDocDetails1.Tables[0].Columns.Add(new System.Data.DataColumn("Workflow For", typeof(string)));
                            // Copies table 0 so that oDs stays untouched, then renames OBJECT_ID
                            // to IDOC_ID before the copy is handed to Get_DocumentDetails.
                            oDsDocDetails3.Tables.Add(oDs.Tables[0].Copy());
                            oDsDocDetails3.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                            oDsDocDetails3.AcceptChanges();
                            oclsDocument = new Document.DocumentTools(ref oTools);
                            oclsDocument.Get_DocumentDetails(oDsDocDetails3, ref oDsDocDetails2, ref sError);

                            // One grid row per detail row, tagged "Document" so the user can tell
                            // which kind of workflow blocked it.
                            foreach (System.Data.DataRow DR in oDsDocDetails2.Tables[0].Rows)
                            {
                                oDr = oDsDocDetails1.Tables[0].NewRow();
                                oDr["Document Number"] = DR["DOC_NO"].ToString();
                                oDr["Sheet Number"] = DR["SHEET_NO"].ToString();
                                oDr["Workflow For"] = "Document";
                                oDsDocDetails1.Tables[0].Rows.Add(oDr);
                            }

                            // Fresh datasets are created here so that the task-side lookup does
                            // not reuse the document-side results.
                            oDsDocDetails2 = new System.Data.DataSet();
                            oDsDocDetails3 = new System.Data.DataSet();
                            oDsDocDetails3.Tables.Add(oDs.Tables[1].Copy());
                            oDsDocDetails3.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                            oDsDocDetails3.AcceptChanges();
                            if (oclsDocument.Get_DocumentDetails(oDsDocDetails3, ref oDsDocDetails2, ref sError) < 0 && sError.Length > 0) throw new Exception(sError);

                            foreach (System.Data.DataRow DR in oDsDocDetails2.Tables[0].Rows)
                            {
                                oDr = oDsDocDetails1.Tables[0].NewRow();
                                oDr["Document Number"] = DR["DOC_NO"].ToString();
                                oDr["Sheet Number"] = DR["SHEET_NO"].ToString();
                                oDr["Workflow For"] = "Task";
                                oDsDocDetails1.Tables[0].Rows.Add(oDr);
                            }

                            // The dialog lists every conflicting document and sheet number. The
                            // method then reports 1 to the caller.
                            oFrmHelpGrid = new Utilities.frmHelpGrid("Failed to reassign.", oDsDocDetails1, "Document NumbeR");
                            oFrmHelpGrid.ShowDialog();
                            iReturn = 1;

                        }
                        else
                        {
                            // Only one of tables 0 and 1 can have rows on this branch. When it is
                            // table 1, its task routing columns are merged into the caller's
                            // selection.
                            if (oDs.Tables[1].Rows.Count > 0)
                            {
                                sType = "TSK";
                                oDs.Tables[1].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                oDs.Tables[1].AcceptChanges();
                                // Both tables are keyed on IDOC_ID so that Merge updates the
                                // matching selected rows instead of appending new ones. Columns
                                // that exist only in table 1, such as TASK_ID and WF_FOR, are
                                // added to SelectedObjectInfo by the merge.
                                oDs.Tables[1].PrimaryKey = new DataColumn[] { oDs.Tables[1].Columns["IDOC_ID"] };
                                SelectedObjectInfo.PrimaryKey = new DataColumn[] { SelectedObjectInfo.Columns["IDOC_ID"] };
                                oDs.Tables[1].AcceptChanges();
                                SelectedObjectInfo.AcceptChanges();

                                SelectedObjectInfo.Merge(oDs.Tables[1]);
                                SelectedObjectInfo.AcceptChanges();
                            }
                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                sType = "Doc";
                            }

                            // The -1 tells the caller that no conflicting pair was found and the
                            // dialog was not shown. sType and the merged table tell it which
                            // workflow kind was found.
                            iReturn = -1;
                        }
                    }
                }
                return iReturn;

            }
            catch (Exception excep)
            {
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "DocWorkflowValidation", "cInterfaceImpl", "Framework"); }
                catch { }
                return iReturn;
            }

        }
        //to get origin name and code based on the origin type(Originating Unit  -0 ,vendor -1,External unit--2,discipline--3 )

        public void SelectOriginName(int OriginTypeId, ref string OriginName, ref string OriginNameCode)
        {
            int iReturn = -1;
            System.Data.DataSet oDs = null;
            string sErr = string.Empty;
            string sCol_1 = string.Empty;
            string sCol_2 = string.Empty;
            Search.CommomSearch oCommonSearch = null;
            try
            {
                if (OriginTypeId < 0)
                    return;
                // Each branch sets the two column names that are read from the first returned row,
                // then calls the matching CommomSearch lookup into oDs.
                oDs = new DataSet();
                oCommonSearch = new Search.CommomSearch(ref oTools);
                //Originating unit
                if (OriginTypeId == 0)
                {
                    sCol_1 = "NAME";
                    sCol_2 = "CUSTOMER_CODE";
                    iReturn = oCommonSearch.Get_Customer(ref oDs, ref sErr);
                }
                //Vendor
                else if (OriginTypeId == 1)
                {
                    sCol_1 = "VENDOR_NAME";
                    sCol_2 = "VENDOR_CODE";
                    iReturn = oCommonSearch.Get_Vendor(ref oDs, ref sErr);
                }
                //External unit
                else if (OriginTypeId == 2)
                {
                    sCol_1 = "OTHER_UNIT_NAME";
                    sCol_2 = "OTHER_UNIT_CODE";
                    iReturn = oCommonSearch.Get_OtherUnit(ref oDs, ref sErr);
                }
                //Discipline
                else if (OriginTypeId == 3)
                {
                    sCol_1 = "DISPLN_NAME";
                    sCol_2 = "DISPLN_CODE";
                    iReturn = oCommonSearch.Get_Discipline(ref oDs, 0, ref sErr);
                }
                else
                    return;
                // Any lookup result other than 1 becomes an exception carrying sErr. The catch
                // then shows the message, if it has text, and logs it.
                if (iReturn != 1)
                    throw new Exception(sErr);
                // Only row 0 is used. An empty result leaves OriginName and OriginNameCode as the
                // caller passed them.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    OriginName = oDs.Tables[0].Rows[0][sCol_1].ToString();
                    OriginNameCode = oDs.Tables[0].Rows[0][sCol_2].ToString();
                }

            }
            catch (Exception exp)
            {
                if (exp.Message.Length > 0)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "SelectOriginName", "DocumentTools", "Document"); }
                catch { }
            }
            finally
            {
                oDs = null;
                oCommonSearch = null;
            }

        }
        //Get revsion series details
        public int GetRevisionSeriesDetailsForDocument(int iRevSeriesId, ref System.Data.DataSet oDsRevSeries, ref string sErr)
        {
            string[] sSql = new string[1];
            int iReturn = 0;
            try
            {
                sSql[0] = "*," + "SELECT REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO,REV_SERIES_DTL_MSTR.REV_SERIES_ID FROM  REV_SERIES_HDR_MST INNER JOIN REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID WHERE REV_SERIES_HDR_MST.REV_SERIES_ID=" + iRevSeriesId + "";
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDsRevSeries, ref sErr);
                return iReturn;
            }

            catch (Exception ex)
            {
                sErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetRevisionSeriesDetailsForDocument", "cInterfaceImpl", " WrenchENT"); }
                catch { }
                return iReturn;
            }
        }


        /// <summary>
        /// Function to get documents from Nucleus
        /// </summary>
        /// <param name="bMultiple"></param>
        /// <param name="bCorrespondence"></param>
        /// <returns></returns>
        public int Get_Documents(ref System.Data.DataSet roDs, bool bMultiple, bool bCorrespondence, ref string rsErr)
        {
            int iReturn = -1;
            try
            {
                Document.frmAdvancedSearch ofrmDMC = new Document.frmAdvancedSearch(ref oTools);
                ofrmDMC.Height = 600;
                ofrmDMC.Width = 900;
                ofrmDMC.StartPosition = FormStartPosition.CenterScreen;
                ofrmDMC.MaximizeBox = false;
                ofrmDMC.MinimizeBox = false;
                ofrmDMC.MDI_ChildMode = 1;
                ofrmDMC.iCalledForSerachAndSelect = 1;
                ofrmDMC.bIsMultiple = bMultiple;
                if (bCorrespondence)
                {
                    ofrmDMC.CallFromCorrespondence = 1;
                }
                ofrmDMC.FormBorderStyle = FormBorderStyle.FixedSingle;
                ofrmDMC.ShowDialog();
                // roDs is replaced only when the form produced a result dataset, so a cancelled
                // search leaves the caller's dataset as it was. The return is still 1.
                if (ofrmDMC.coDs != null)
                {
                    roDs = ofrmDMC.coDs;
                }
                // The form is disposed only after coDs has been read from it.
                ofrmDMC.Dispose();
                iReturn = 1;
                return iReturn;
            }

            catch (Exception ex)
            {
                rsErr = ex.Message;
                iReturn = -1;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "Get_Documents", "cInterfaceImpl", " WrenchENT"); }
                catch { }
                return iReturn;
            }
        }

        /// <summary>
        /// Shows the task-name picker modally and copies its search result into oDsTask only when
        /// the user confirmed. The return is 1 on every path, so callers tell the outcomes apart by
        /// whether oDsTask was replaced or sErr was set.
        /// </summary>
        public int Get_TaskName(ref System.Data.DataSet oDsTask, ref string sErr)
        {
            int iReturn = -1;

            try
            {
                Reports.CustomReports.frmTaskName oFrmTaskName = new Reports.CustomReports.frmTaskName(ref oTools, true);
                oFrmTaskName.ShowDialog();
                if (oFrmTaskName.bOk)
                {
                    oDsTask = oFrmTaskName.oDsTaskSearch;
                }
                iReturn = 1;
                return iReturn;
            }

            catch (Exception ex)
            {
                sErr = ex.Message;
                iReturn = 1;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "Get_TaskName", "WBSPublicTools", "Utilities"); }
                catch { }
                return iReturn;
            }
        }

        /// <summary>
        /// Function to add file without prompting Save As dialog
        /// </summary>
        /// <param name="riFileID"></param>
        /// <returns></returns>
        public int Add_File(ref int riFileID, string vsFilePath, ref string rsErr, Shared.NucleusEnumerators.Document.DocumentType eDocType = Shared.NucleusEnumerators.Document.DocumentType.DOCUMENT)
        {
            int iReturn = -1;
            try
            {
                Utilities.DocumentTools ofrmFM = new Utilities.DocumentTools(ref oTools);
                iReturn = ofrmFM.Add_File(ref riFileID, vsFilePath, ref rsErr, eDocType);

                if (iReturn < 1)
                    throw (new Exception(rsErr));
                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iReturn = -1;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "Get_TaskName", "WBSPublicTools", "Utilities"); }
                catch { }
            }
            return iReturn;
        }
        //// Get Comments for Rejection

        public int AddComments(ref string sComm, ref string sErr, bool bFromCP, bool bRemarks)
        {
            int iReturn = -1;
            try
            {
                Workflow.frmHoldingComment frmHComments = new Workflow.frmHoldingComment("Rejected", ref oTools);

                // When called from CP, the dialog opens pre-filled with the caller's current sComm
                // text.
                if (bFromCP)
                {
                    frmHComments.bFromCP = true;
                    frmHComments.sComment = sComm;
                }

                // Remarks type set to true if remarks button in correspondence workspace is clicked
                if (bRemarks)
                {
                    frmHComments.bRemarks = true;
                }

                frmHComments.ShowDialog();
                // On OK the trimmed comment goes back in sComm, with a blank entry replaced by a
                // fixed completion text, and the method returns 1. On cancel it returns -1 and
                // leaves sComm unchanged.
                if (frmHComments.btnoK)
                {
                    sComm = frmHComments.sComment;
                    sComm = sComm.Trim();
                    if (sComm == "")
                        sComm = "Acitivity completed";
                    iReturn = 1;
                }
                else
                {

                    return iReturn;
                }
                return iReturn;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iReturn = 1;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddComments", "cInterfaceImpl", "WrenchENT"); }
                catch { }
                return iReturn;
            }
        }

        /// <summary>
        /// Creates a client-comment document associated with the parent document described in row 0
        /// of oDsPassedDetails, where iDocumentID is the parent's id. It then attaches the new file
        /// to the parent through the Nucleus gateway, raises a replication request and sends the
        /// client-comment notification. sFilePath receives the new document's SOURCE_LOCATION. The
        /// return is 1 on success, -1 on an exception, and the failing step's code when a step
        /// fails without error text.
        /// </summary>
        public int AddAssociatedDocument(ref DataSet oDsPassedDetails, int iDocumentID, int iOrderID, ref string sFilePath, ref string sErr)
        {
            int iReturn = -1;
            int iOrderId = 0;
            int iDocId = -1, iRevDocId = -1, iGenoKey = -1;
            int iClientComment = 0;
            int iVersion_no = 0;
            int iInt_rev_no = 0;
            int iOrder_id = 0;
            int iOriginalDoc_id = 0;
            int iOriginalIntRevNo = 0;
            int iDoc_id = 0;
            int iIntRevNo = 0;
            int iOrderDtl_id = 0;
            int iRun_Id = 0;
            int iRouting_ID = 0;
            int iRouting_Sub_ID = 0;
            int iClientCommentGenealogyKey = -1;

            bool bIsTSK = false;

            string sMessage = string.Empty;
            string sReferenceNo = string.Empty;
            string sDocDescr = string.Empty;
            string sDocNo = string.Empty;
            string sSheetNo = "0";
            string sPurposeOfAsso = string.Empty;
            string sRemarks = string.Empty;
            string[] sSql = new string[1];
            System.Data.DataSet oDsPassed = new System.Data.DataSet();
            System.Data.DataSet oDsAssignedValues = new System.Data.DataSet();
            System.Data.DataSet oDs = new System.Data.DataSet();
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Data.DataSet oCommentsDS = new System.Data.DataSet();


            Nucleus_GateWay.cDocument oclsDocument;
            System.Data.DataSet oDSInput = null;
            string sRtrVal = string.Empty;
            System.Data.DataRow drrow = null;
            //Adding Additional input.
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            Utilities.DocumentTools ofrmDMC = new Utilities.DocumentTools(ref oTools);

            try
            {


                oDocumentTools = new Document.DocumentTools(ref oTools);
                // The template supplies the empty association table whose first row is filled in
                // below. A failure with no error text returns the template's code without
                // throwing.
                iReturn = oDocumentTools.CreateDocAssoAddTemplate(ref oDsPassed, ref sErr);
                if (iReturn != 1)
                {
                    if (sErr.ToString() != string.Empty)
                    {
                        throw new Exception(sErr);
                    }
                    else
                    {
                        return iReturn;
                    }
                }
                // An order id of -2 skips the order lookup, leaving ORDER_NO empty. Any other id
                // must match an ORDER_MASTER row, because row 0 is read directly. The order number
                // is kept in sRemarks.
                if (iOrderID != -2)
                {
                    sSql = new string[1];
                    sSql[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + iOrderID;
                    iReturn = oTools.GetData(oTools.Native, sSql, ref oDsAssignedValues, ref sErr);
                    if (iReturn != 1)
                    {
                        return iReturn;
                    }

                    sRemarks = oDsAssignedValues.Tables[0].Rows[0]["ORDER_NO"].ToString();
                }
                //Getting Genealogy key from ClientCommentGenealogy table
                Utilities.DocumentTools oUtilityDocumentTools = new Utilities.DocumentTools(ref oTools);
                // TryParse sets iGenoKey to 0 when GENO_KEY is not a number. The client-comment
                // genealogy key replaces it only when the lookup gives a positive value.
                int.TryParse(oDsPassedDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                oUtilityDocumentTools.GetClientCommentGenealogy(iGenoKey, ref iClientCommentGenealogyKey);

                oDsPassed.Tables[0].Rows.Add();
                //Setting Genealogy key in input.
                if (iClientCommentGenealogyKey > 0)
                {
                    oDsPassed.Tables[0].Rows[0]["GENO_KEY"] = iClientCommentGenealogyKey;
                }
                else
                {
                    oDsPassed.Tables[0].Rows[0]["GENO_KEY"] = iGenoKey;
                }

                oDsPassed.Tables[0].Rows[0]["ORDER_ID"] = iOrderID;
                oDsPassed.Tables[0].Rows[0]["ORDER_NO"] = sRemarks;
                // CLIENT_REF is optional in the passed details. When it is absent, no client
                // reference is stored and the client-comment number lookup below is skipped, which
                // leaves ASSO_DOC_NO and ASSO_DOC_DESC empty.
                if (oDsPassedDetails.Tables[0].Columns.Contains("CLIENT_REF"))
                {
                    oDsPassed.Tables[0].Rows[0]["CLIENT_REF_NO"] = oDsPassedDetails.Tables[0].Rows[0]["CLIENT_REF"].ToString();
                }
                oDsPassed.Tables[0].Rows[0]["PARENT_DOC_ID"] = oDsPassedDetails.Tables[0].Rows[0]["IDOC_ID"].ToString();
                oDsPassed.Tables[0].Rows[0]["PARENT_DOC_NO"] = oDsPassedDetails.Tables[0].Rows[0]["DOC_NO"].ToString();
                iClientComment = iClientComment + 1;
                oDsPassed.Tables[0].Rows[0]["ATTACHMENT_COUNT"] = iClientComment;
                //Need not check client comment, if part of multiple.
                if (oDsPassedDetails.Tables[0].Columns.Contains("CLIENT_REF"))
                {
                    // Derives the associated document's number and description from the client
                    // reference and the order number. The lookup may also update the
                    // iClientComment count.
                    iReturn = ofrmDMC.GetClientCommentDocNo(oDsPassedDetails.Tables[0].Rows[0]["CLIENT_REF"].ToString(), sRemarks, ref iClientComment, ref sDocNo, ref sDocDescr, ref sErr);
                    if (iReturn != 1)
                    {
                        if (sErr.ToString() != string.Empty)
                        {
                            throw new Exception(sErr);
                        }
                        else
                        {
                            return iReturn;
                        }
                    }
                }
                oDsPassed.Tables[0].Rows[0]["ASSO_DOC_NO"] = sDocNo;
                oDsPassed.Tables[0].Rows[0]["ASSO_DOC_DESC"] = sDocDescr;
                oDsPassed.Tables[0].Rows[0]["ASSOCATION_TYPE"] = (int)Shared.Enumerators.DocAsso.AssociatedDocument;
                oDocumentTools.PromptToSend = 0;
                oDocumentTools = new Document.DocumentTools(ref oTools);
                // Result codes 1 and 4 both count as success here. iDocId receives the id of the
                // document just created, and 0 or less there means no document to attach.
                iReturn = oDocumentTools.Addin_Doc_Asso(oDsPassed, ref iDocId, ref sErr);
                if (iReturn != 1 && iReturn != 4)
                {
                    if (sErr.ToString() != string.Empty)
                    {
                        throw new Exception(sErr);
                    }
                    else
                    {
                        return iReturn;
                    }
                }

                if (iDocId > 0)
                {
                    oDocumentTools = new Document.DocumentTools(ref oTools);
                    iReturn = oDocumentTools.Get_DocumentDetails(iDocId, ref oDs, ref sErr);
                    if (iReturn != 1)
                    {
                        throw new Exception(sErr);
                    }
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        // iRevDocId keeps the new document's IDOC_ID. iDoc_id holds the
                        // AssociatedDocument association type value, not a document id. Missing
                        // sheet, version and revision values default to "0" or 0.
                        iRevDocId = Convert.ToInt32(oDs.Tables[0].Rows[0]["IDOC_ID"].ToString());
                        iDoc_id = (int)Shared.Enumerators.DocAsso.AssociatedDocument;
                        sSheetNo = (oDs.Tables[0].Rows[0]["SHEET_NO"]) == System.DBNull.Value ? "0" : oDs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                        iVersion_no = (oDs.Tables[0].Rows[0]["VERSION_NO"]) == System.DBNull.Value ? 0 : Convert.ToInt32(oDs.Tables[0].Rows[0]["VERSION_NO"].ToString());
                        iInt_rev_no = (oDs.Tables[0].Rows[0]["INT_REV_NO"]) == System.DBNull.Value ? 0 : Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                        iOrder_id = iDocumentID;
                        iOriginalIntRevNo = iIntRevNo;
                        iOriginalDoc_id = iOrderDtl_id;
                        sMessage = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        // From here iDocId holds the new document's FILE_ID, which is what the
                        // attachment row and the replication request need.
                        iDocId = Convert.ToInt32(oDs.Tables[0].Rows[0]["FILE_ID"].ToString());
                        oclsDocument = new Nucleus_GateWay.cDocument(ref oTools);
                        // The gateway supplies the input schema with INPUT_MAIN and
                        // INPUT_DOC_ATTACHMENTS tables. Both tables share PROCESS_ID 1 so that the
                        // attachment row is tied to the main row.
                        if ((int)oclsDocument.GetSchemaAddAssoDocument(ref oDSInput, ref sRtrVal) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.PROCSSED)
                        {
                            throw new Exception(sRtrVal);
                        }
                        drrow = oDSInput.Tables["INPUT_MAIN"].NewRow();
                        drrow["PROCESS_ID"] = 1;
                        // The main row names the parent document (iDocumentID) as the document
                        // that receives the attachment. Its revision number comes from iIntRevNo,
                        // which stays 0 in this method.
                        drrow["MAIN_DOC_ID"] = iOrder_id;
                        drrow["MAIN_DOC_REV_NO"] = iOriginalIntRevNo;
                        oDSInput.Tables["INPUT_MAIN"].Rows.Add(drrow);
                        oDSInput.AcceptChanges();
                        drrow = oDSInput.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                        drrow["PROCESS_ID"] = 1;
                        drrow["ASSO_TYPE"] = iDoc_id;
                        // The share type is the default oTools gives for the association type.
                        // RUN_ID and the routing ids are 0 here, so the attachment is not bound to
                        // a workflow routing.
                        drrow["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iDoc_id);
                        drrow["FILE_NAME"] = sMessage;
                        drrow["FILE_ID"] = iDocId;
                        drrow["DESCRIPTION"] = oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                        drrow["ASSO_PURPOSE"] = sPurposeOfAsso;
                        drrow["RUN_ID"] = iRun_Id;
                        drrow["ROUTING_ID"] = iRouting_ID;
                        drrow["ROUTING_SUB_ID"] = iRouting_Sub_ID;
                        oDSInput.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(drrow);
                        oDSInput.AcceptChanges();
                        // sFilePath is assigned before AddAssoDocument runs, so the caller
                        // receives the path even if the gateway call then fails.
                        sFilePath = oDs.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString();
                        if ((int)oclsDocument.AddAssoDocument(ref oDSInput, ref sRtrVal) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.PROCSSED)
                        {
                            throw new Exception(sRtrVal);
                        }

                        oCommentsDS = new System.Data.DataSet();
                        // Builds a one-row table describing the new association: its description,
                        // new document id, association type, original file name and internal
                        // revision number.
                        dt.Columns.Add("DESCRIPTION", typeof(string));
                        dt.Columns.Add("DOC_ID_ASSO", typeof(int));
                        dt.Columns.Add("ASSOCIATION_TYPE", typeof(int));
                        dt.Columns.Add("ORIGINAL_F_NAME", typeof(string));
                        dt.Columns.Add("ASSOC_PURPOSE", typeof(string));
                        dt.Columns.Add("LINK_OBJECT_INT_REV_NO", typeof(string));
                        dt.AcceptChanges();
                        System.Data.DataRow dr = dt.NewRow();
                        dr["DESCRIPTION"] = oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"];
                        dr["DOC_ID_ASSO"] = iRevDocId;
                        dr["ASSOCIATION_TYPE"] = iDoc_id;
                        dr["ORIGINAL_F_NAME"] = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"];
                        dr["ASSOC_PURPOSE"] = DBNull.Value;
                        dr["LINK_OBJECT_INT_REV_NO"] = oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                        oCommentsDS.Tables.Add(dt);
                        oCommentsDS.AcceptChanges();

                        // Asks for the parent document's task to be sent. The return code is not
                        // checked, and errors only land in sErr.
                        oDocumentTools.PromptAndSentDocTask(iDocumentID, true, ref sErr);

                        FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                        string sMessageForRepli = string.Empty;
                        string sMessage2 = string.Empty;
                        // Raises a file replication request for the parent id and new file id.
                        // Only a -1 result stops the method, with -1 returned.
                        iReturn = oFileManager.CheckAndRaiseReplicationRequest(iOrder_id, iDocId, true, bIsTSK, sMessage2, -1, ref sMessageForRepli);
                        if (iReturn == -1)
                        {
                            return iReturn;
                        }
                        // bIsTSK stays false in this method, so the client-comment notification is
                        // sent on every path that reaches here. It is sent for a one-row table
                        // holding the parent document id.
                        if (!bIsTSK)
                        {
                            Workflow.cWorkFlow oCWorkFlow = new Workflow.cWorkFlow(ref oTools);
                            DataTable TaskDT = new DataTable();
                            TaskDT.Columns.Add("OBJECT_ID", typeof(int));
                            DataRow Newrow = TaskDT.NewRow();
                            Newrow["OBJECT_ID"] = iDocumentID;
                            TaskDT.Rows.Add(Newrow);
                            TaskDT.AcceptChanges();
                            iReturn = oCWorkFlow.SendClientCommNotification(1,true, TaskDT, ref sErr);
                            oCWorkFlow = null;
                            TaskDT = null;
                            Newrow = null;
                        }
                    }
                    //Initially it is given as 1 in addin and then checking it when associating documnet. If final document fails to associate then come out of the count.
                    if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    {
                        iClientComment -= 1;
                    }
                }
                else
                {
                    iClientComment -= 1;
                }

                iReturn = 1;
                return iReturn;
            }
            catch (Exception ex)
            {
                iReturn = -1;
                sErr = ex.Message.ToString();
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl", "WrenchENT"); }
                catch { }
                return iReturn;
            }
        }


        // To create security flag for wrenchdrive document level.
        public int CreateWrenchDriveSecurityFlag(int iObjectId, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, int iOrder_id, Shared.NucleusEnumerators.Utilities.WrenchDriveSecurityOperation oOperation, string sLoginName, string sRemark)
        {
            Shared.FunctionReturn Result = null;
            int iReturn = -1;


            try
            {
                if (oTools.IntegrateWrenchDrive == (int)Utilities.Enumerators.WrenchDriveIntegration.Yes)
                {
                    WrenchDrive.WrenchDrive oCls = new WrenchDrive.WrenchDrive(ref oTools);
                    Result = oCls.CreateWrenchDriveSecurityFlag(iObjectId, oObjectType, iOrder_id, oOperation, sLoginName, sRemark);
                    // Both Error and Undefined results are thrown so that they end in the same
                    // catch, which logs them and returns -1. Any other result counts as success.
                    if (Result.FunctionResult == Shared.FunctionReturn.Result.Error)
                        throw new Exception(Result.Message);
                    if (Result.FunctionResult == Shared.FunctionReturn.Result.Undefined)
                        throw new System.ApplicationException(Result.Message);
                }

                iReturn = 1;

            }
            catch (Exception exp)
            {
                iReturn = -1;
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "CreateWrenchDriveSecurityFlag", "cInterfaceImpl", "WrenchENT"); }
                catch { }
            }
            return iReturn;

        }
        /// <summary>
        /// The function checks for any existing workflow cache, if does not exists then prompts the user with available workflow stages
        /// If the user completes with selecting stages and selects ok them the stages will be cached.
        /// </summary>
        /// <param name="iStages">Returns number of stages selected from the cache or the ones pormpted and selected</param>
        /// <param name="sErr">Returns the error messages</param>
        /// <returns>1 --> Prompted and the user has selected one or more stages
        ///          0 --> Cancelled by the user
        ///         -1 --> Some error occurred</returns>
        public int PromptToCacheStampingWFStageDetails(ref int iStages, ref string sErr)
        {
            int iReturn = -1;
            Utilities.DocumentTools ofrmDoc = new Utilities.DocumentTools(ref oTools);
            try
            {
                // The helper is built before the try, so an exception from its construction
                // reaches the caller. The helper's 0 (cancel) is mapped through
                // ApplicationException to 0, negative results to -1 and positive results to 1,
                // with sErr carrying the message in the first two cases.
                iReturn = ofrmDoc.PromptToCacheStampingWFStageDetails(ref iStages, ref sErr);
                if (iReturn == 0) throw new System.ApplicationException(sErr);
                if (iReturn < 0) throw new Exception(sErr);

                iReturn = 1;
            }
            catch (System.ApplicationException appEx)
            {
                iReturn = 0;
                sErr = appEx.Message;
            }
            catch (Exception ex)
            {
                iReturn = -1;
                sErr = ex.Message;
            }

            return iReturn;
        }
        /// <summary>
        /// Function to create Comments from document vend i.e. Double Clicking on Document
        /// </summary>
        public void ShowNewCorrespondence(int iFolderID, int iGenoKey, int iCallingFromExplore, bool bGenoFromPFExist, int iOrderID,
            string sOrderNo, bool bOrderFromPFExist, int CallingFromWorksspace, System.Collections.Specialized.StringCollection scFileList = null)
        {
            try
            {
                Correspondence.frmNewCorrespondence ofrmCorrFM = new Correspondence.frmNewCorrespondence(ref oTools);
                ofrmCorrFM.FolderID = iFolderID;
                ofrmCorrFM.DocGenKey = iGenoKey;
                ofrmCorrFM.CallingFromExplore = iCallingFromExplore;
                ofrmCorrFM.bGenoFromPFExist = true;
                // Order id and number are passed to the form only for a positive order id.
                // Otherwise the form keeps its own defaults.
                if (iOrderID > 0)
                {
                    ofrmCorrFM.OrderID = iOrderID;
                    ofrmCorrFM.OrderNo = sOrderNo;
                    ofrmCorrFM.bOrderFromPFExist = true;
                }
                ofrmCorrFM.CallingFromWorksspace = 1;

                // Only the first path in scFileList is given to the form. A null or empty list
                // leaves FilePath unset.
                if (scFileList != null && scFileList.Count > 0)
                {
                    ofrmCorrFM.FilePath = scFileList[0];
                }

                ofrmCorrFM.ShowDialog();
            }
            catch { }
        }

       
        /// <summary>
        /// Function to Call WBS Generate Template Dialog to get Selected Fields
        /// </summary>
        /// <param name="roTools"></param>
        /// <param name="iWBSId"></param>
        /// <param name="bChooseCols"></param>
        /// <param name="bOk"></param>
        /// <param name="bBasic"></param>
        /// <param name="oDsTemplateFields"></param>
        public void WBSGenerateTemplate(ref Shared.Tools roTools, int iWBSId, ref bool bChooseCols, ref bool bOk, ref bool bBasic,
           ref System.Data.DataSet oDsTemplateFields)
        {
            try
            {
                WorkBreakdown.frmGenerateTemplate oWBSTemplate = new WorkBreakdown.frmGenerateTemplate(ref oTools, 1);
                oWBSTemplate.iWbsId = iWBSId;
                oWBSTemplate.ShowDialog();
                bChooseCols = oWBSTemplate.bChooseCols;
                bBasic = oWBSTemplate.bBasic;
                bOk = oWBSTemplate.bOk;
                oDsTemplateFields = oWBSTemplate.oDsTemplateFiels;
            }
            catch { }
        }
        /// <summary>
        /// Forwards reference-document operations to Document.DocumentTools. Because a non-empty
        /// sErr after the call is rethrown and caught back into sErr, sErr is the only failure
        /// signal. A null sErr makes the Length check throw, and that exception's message ends up
        /// in sErr.
        /// </summary>
        public void ReferenceDocumentOperations(ref System.Data.DataSet oDsRefDtls, int eOperations, ref string sErr, bool bReferenceDocOperation = true)
        {
            try
            {

                Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
                oDocument.ReferenceDocumentOperations(ref oDsRefDtls, eOperations, ref sErr, bReferenceDocOperation);
                if (sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
            }
        }

        // Function to validate whether the document file is in use logically. To move doc file from temp location if it is in use
        public bool FileInUse(string path)
        {
            bool bIsInUse = false;
            try
            {
                Utilities.DocumentTools ofrmDoc = new Utilities.DocumentTools(ref oTools);
                bIsInUse = ofrmDoc.FileInUse(path);
            }
            catch (System.IO.IOException)
            {
                bIsInUse = true;
            }
            catch (Exception)
            {
                bIsInUse = true;
            }

            return bIsInUse;
        }
    }
}
