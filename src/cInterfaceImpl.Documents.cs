/*
 * Exposes document, BOM, part, help, mail and work-breakdown operations through a set of thin
 * wrappers on the shared oTools instance. Most methods either forward to a tool object built per
 * call (FrameworkTools, the two DocumentTools classes, BOMUtilities, WBSTools) or open a modal
 * form and copy its results back through ref parameters. Document wrappers share the oDocTools,
 * oUtiTools and oDocDetails fields: each creates the object when the field is null, uses it, and
 * most set it back to null in finally, so the next call builds a fresh one. Failures usually
 * become -1 plus an error string, a warning box or an ErrorLog entry rather than an exception.
 * SendDocsByMail does the most local work, building a document query and shaping its result for
 * the mail form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using Shared;
using Document;
using CustomProperties;
using LevelManager;
using Utilities;
using WMsg;
using WBizLogics;
using Mail;

namespace WelleRa
{
    partial class cInterfaceImpl : IShowObjects
    {
        /// <summary>
        /// Forwards the explorer query to FrameworkTools and returns its code unchanged; the field
        /// list and row count are passed by ref so the callee's values reach the caller. Any
        /// exception is shown as a warning and turned into -1.
        /// </summary>
        public int GetExplorerObjectDetailsNucleus(int iGenokey, NucleusEnumerators.Nucleus_Objects oObjectType,
            string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields,
            ref DataSet oDsExplorer, ref string sError)
        {
            int iRetVal = -1;

            try
            {
                // A new FrameworkTools is built on every call over the shared oTools, so no state
                // from an earlier query is carried into this one.
                FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
                iRetVal = oFrameworkTools.GetExplorerObjectDetailsNucleus(iGenokey, oObjectType, sFilterCondition, ref sFieldList, iViewType, ref iRowCount, sCustomCharFields, ref oDsExplorer, ref sError);

            }
            catch (Exception ex)
            {
                // The exception stops here; the caller only sees -1, and sError is not filled from
                // the exception.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRetVal = -1;
            }

            return iRetVal;
        }

        /// <summary>
        /// Same pattern as the explorer query, for a personal folder; iPageNumber and bGetCount
        /// keep their defaults of 1 and true unless the caller passes others, and are forwarded as
        /// given.
        /// </summary>
        public int GetObjectPersonalFolderDetailsNucleus(int iFolderID, NucleusEnumerators.Nucleus_Objects oObjectType,
            string sFiltercondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields,
            ref DataSet oDsExplorer, ref string sError,int iPageNumber =1 ,bool bGetCount = true)
        {

            int iRetVal = -1;

            try
            {

                FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);

                iRetVal = oFrameworkTools.GetObjectPersonalFolderDetails(iFolderID, oObjectType, sFiltercondition, ref 
                    sFieldList, iViewType, ref iRowCount, sCustomCharFields, ref oDsExplorer, ref sError, iPageNumber, bGetCount);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRetVal = -1;
            }

            return iRetVal;

        }

        /// <summary>
        /// The oTools parameter hides the field of the same name, so the notification form gets the
        /// caller's Tools instance; ShowDialog blocks until the form closes.
        /// </summary>
        public void TaskNotification(ref Shared.Tools oTools,int iGenoKey) 
        {
            WorkBreakdown.frmNotification frmWSnew = new WorkBreakdown.frmNotification(ref oTools,iGenoKey);
            frmWSnew.ShowDialog();
         
        }



        /// <summary>
        /// Lets the user pick a part, but only when oTools.IntegratePart is 1; otherwise both
        /// outputs stay as they are apart from sPartNo, which is always cleared first. When the
        /// search returns several rows only the first one is used.
        /// </summary>
        public void GetPartNo(ref int iPart_ID, ref string sPartNo)
        {
            DataSet oDsParts = new DataSet();
            sPartNo = string.Empty;
            try
            {
                if (oTools.IntegratePart == 1)
                {
                    PartMaster.frmPartSearch ofrmPart = new PartMaster.frmPartSearch(ref oTools, 1, "");

                    ofrmPart.MaximizeBox = false;
                    ofrmPart.MinimizeBox = false;
                    ofrmPart.ShowDialog();
                    // The result dataset is read from the form after ShowDialog returns and before
                    // Dispose, while the form object is still usable.
                    oDsParts = ofrmPart.PropDsSearchResults;
                    ofrmPart.Dispose();
                    // A null dataset, no tables or an empty first table all leave sPartNo empty
                    // and iPart_ID unchanged.
                    if (oDsParts != null && oDsParts.Tables.Count > 0)
                    {
                        if (oDsParts.Tables[0].Rows.Count > 0)
                        {
                            sPartNo = oDsParts.Tables[0].Rows[0]["PART_NO"].ToString();
                            // PART_ID is parsed from its string form; a value that is not an
                            // integer throws and is reported through the warning box below.
                            iPart_ID = Convert.ToInt32(oDsParts.Tables[0].Rows[0]["PART_ID"].ToString());
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oDsParts = null;
            }
        }

        /// <summary>
        /// Opens the new-BOM form modally and reports 1 with iBOM_ID set when the form ends with a
        /// BOM id above 0; otherwise returns 0 and leaves iBOM_ID as passed in. There is no catch,
        /// so exceptions reach the caller.
        /// </summary>
        public int ShowNewBOM(int iPart_Geno_Key, DataTable oDtGenealogy, Enumerators.ObjectType Obj, bool link, bool bISsNew, ref int iBOM_ID)
        {

            int iRetVal = 0;
            BOM.frmNewBOM frmBOMNew = new BOM.frmNewBOM(ref oTools, iPart_Geno_Key, oDtGenealogy, Obj, link);
            // Set before ShowDialog, because a value assigned afterwards would only reach the form
            // once the dialog has already closed.
            frmBOMNew.IsNew = bISsNew;
            frmBOMNew.ShowDialog();
            if (frmBOMNew.iBOM_iD > 0)
            {
                iBOM_ID = frmBOMNew.iBOM_iD;
                iRetVal = 1;
            }
            return iRetVal;


        }

        /// <summary>
        /// Hands the group view details and object type to the customisation form, then copies its
        /// update flag and the deleted and renamed group strings back to the caller. Returns 1
        /// after the dialog closes, or -1 with sErr holding the exception message.
        /// </summary>
        public int CustomizeGenoGroups(ref Shared.Tools oTools, ref DataSet oDsViewDtls, int iObject, ref int iUpdStat, ref string sDeletedGroups, ref string sRenamedGroups, ref string sErr)
        {

            frmCustomizedGroup oFrmCustomizeGrps = null;

            try
            {
                oFrmCustomizeGrps = new frmCustomizedGroup(ref oTools);

                oFrmCustomizeGrps.oDsGroupDetails = oDsViewDtls;
                oFrmCustomizeGrps.ObjectType = iObject;

                oFrmCustomizeGrps.ShowDialog();

                // These outputs are read only after ShowDialog returns, so they reflect what the
                // user did in the dialog.
                iUpdStat = oFrmCustomizeGrps.iGroupUpdated;
                sDeletedGroups = oFrmCustomizeGrps.sDeletedGroups;
                sRenamedGroups = oFrmCustomizeGrps.sRenamedGroups;

                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oFrmCustomizeGrps = null;

            }

        }

        /// <summary>
        /// Opens the scheduling form for the given rule set, task and order; any exception is
        /// swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void ShowScheduling(ref Shared.Tools oTools, int riRuleSetID, int riTaskId, int riOrderID, string rsCalledFrom)
        {
            try
            {
                WorkOrder.frmScheduling frmTaskScheduling = new WorkOrder.frmScheduling(ref oTools, riRuleSetID, riTaskId, riOrderID, rsCalledFrom);
                frmTaskScheduling.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forwards the delink to Document.DocumentTools and returns its code; on an exception it
        /// returns -1 and rsErr keeps whatever the callee had set before throwing.
        /// </summary>
        public int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr)
        {
            int iRetVal = -1;
            try
            {
                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                iRetVal = oDocTools.DelinkDocument(iParentId, iChildId, iMainIntRevNo, iChildIntRevNo, ref rsErr);
                return iRetVal;
            }
            catch (Exception)
            {
                return iRetVal;
            }
        }

        /// <summary>
        /// Runs the completion through BOMUtilities built on the caller's Tools; status and error
        /// text come back by ref, and exceptions are not caught here.
        /// </summary>
        public int CompleteBOMOnTaskRelease(ref Shared.Tools roTools, int iBOMId, bool bCompleteSingle, ref string sBOMStatus, ref string sErr)
        {
            BOM.BOMUtilities oBomTools = new BOM.BOMUtilities(ref roTools);
            return oBomTools.CompleteBOMOnTaskRelease(iBOMId, bCompleteSingle, ref sBOMStatus, ref sErr);
        }

        
        /// <summary>
        /// Same forwarding pattern as the completion call, with the requested BOM action passed
        /// through unchanged.
        /// </summary>
        public int ReleaseBOMOnTaskRelease(ref Shared.Tools roTools, int iBOMId, Enumerators.BOM_Actions eBOMAction, ref string sBOMStatus, ref string sErr)
        {
            BOM.BOMUtilities oBomTools = new BOM.BOMUtilities(ref roTools);
            return oBomTools.ReleaseBOMOnTaskRelease(iBOMId, eBOMAction, ref sBOMStatus, ref sErr);
        }
        
        /// <summary>
        /// Shows the numbering options only for documents and document templates; any other object
        /// type returns at once without touching oDsNumOpt.
        /// </summary>
        public void ShowNumberingOptions(ref Shared.Tools roTools, Shared.Enumerators.ObjectType eObject, ref DataSet oDsNumOpt)
        {

            // This guard is what keeps the two branches below exclusive and complete: past it, the
            // type is exactly one of the two.
            if (eObject != Enumerators.ObjectType.Document && eObject != Enumerators.ObjectType.TDocTemplate) return;

            if (eObject == Enumerators.ObjectType.Document)
            {
                Document.frmDocumentNumberGeneration ofrmDocument = new Document.frmDocumentNumberGeneration(ref oTools, ref oDsNumOpt);
                ofrmDocument.bIsFromDefaultproperties = true;
                ofrmDocument.ShowDialog();
            }

            if (eObject == Enumerators.ObjectType.TDocTemplate)
            {
                // The extra true argument selects the template variant of the same numbering form;
                // both branches mark the form as opened from default properties.
                Document.frmDocumentNumberGeneration ofrmDocument = new Document.frmDocumentNumberGeneration(ref oTools, ref oDsNumOpt, true);
                ofrmDocument.bIsFromDefaultproperties = true;
                ofrmDocument.ShowDialog();
            }



        }

        /// <summary>
        /// Forwards straight to Document.DocumentTools; results and errors come back by ref and
        /// exceptions propagate to the caller.
        /// </summary>
        public void Get_Documents(Boolean IsCalledFromTimesheet, string sOrderNumber, ref DataSet roDsDoc, ref string sErr)
        {
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            oDocTools.Get_Documents(IsCalledFromTimesheet, sOrderNumber, ref roDsDoc, ref sErr);
        }

        /// <summary>
        /// Builds a list of the documents named in the ATTACHMENTS table of oDsMail and opens the
        /// new-mail form with it, the subject and the message. Every precondition that fails ends
        /// the method silently without showing the form.
        /// </summary>
        public void SendDocsByMail(DataSet oDsMail, string sSub, string sMsg)
        {
            // sSql collects the OR-joined IDOC_ID filter built from the attachment rows.
            string sSql = string.Empty;
            string sErr = string.Empty;
            string[] sSqlQuery = new string[1];
            DataSet ods = new DataSet();
            DataSet oDsFilettype = new DataSet();
            int iret = 0;

            try
            {
                CacheManager objCacheManager = new CacheManager(ref oTools);
                // The attachment file type list comes from the cache; a negative result or an
                // empty first table ends the method, so no mail form opens without that list.
                iret = objCacheManager.GetFromCache("MAIL_FILEATTACHTYPE", ref oDsFilettype, ref sErr);
                if (iret < 0)
                {
                    return;
                }
                if (oDsFilettype == null || oDsFilettype.Tables.Count == 0 || oDsFilettype.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                // Requires an ATTACHMENTS table with at least one row and an IDOC_ID column;
                // anything else falls through and does nothing.
                if (oDsMail != null && oDsMail.Tables.Contains("ATTACHMENTS") && oDsMail.Tables["ATTACHMENTS"].Rows.Count > 0 && oDsMail.Tables["ATTACHMENTS"].Columns.Contains("IDOC_ID"))
                {
                    for (Int32 iRow = 0; iRow < oDsMail.Tables["ATTACHMENTS"].Rows.Count; iRow++)
                    {
                        int iDocId;
                        // Rows whose IDOC_ID is not an integer are skipped. For values 12, x and
                        // 40 the filter becomes " IDOC_ID = 12 OR  IDOC_ID = 40".
                        if (!int.TryParse(oDsMail.Tables["ATTACHMENTS"].Rows[iRow]["IDOC_ID"].ToString(), out iDocId)) continue;
                        if (sSql.Length > 0) sSql += " OR ";
                        sSql += " IDOC_ID = " + iDocId.ToString();
                    }
                    // When every row was skipped there is nothing to query, so the method stops.
                    if (sSql.Length == 0) return;

                    // Besides the document fields, the query returns fixed placeholder columns
                    // (WRENCH_DOC, FILE_PATH, SL_NO, FILETYPE_ID) and INT_REV_NO renamed to
                    // REV_NO; the loop below fills SL_NO and FILETYPE_ID per row.
                    sSqlQuery[0] = "*, SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,FILE_TYPE,0 as WRENCH_DOC,INT_REV_NO as REV_NO,'N.A' as FILE_PATH,0 as SL_NO,0 as FILETYPE_ID " +
                              " FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID " +
                              " WHERE " + sSql;

                    // Only a return of exactly 1 continues; any other code stops without a
                    // message.
                    iret = oTools.GetData(oTools.Native, sSqlQuery, ref ods, ref sErr);
                    if (iret != 1) return;

                    if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                    {
                        Int32 iSLNo = 1;
                        DataRow[] drMailAttachmentFileType;
                        string sFileExtn = string.Empty;
                        int iFileAttachTypeId = 0;

                        for (Int32 iRow = 0; iRow < ods.Tables[0].Rows.Count; iRow++)
                        {
                            iFileAttachTypeId = 0;

                            // Serial numbers run from 1 in the order the rows came back.
                            ods.Tables[0].Rows[iRow]["SL_NO"] = iSLNo;
                            iSLNo++;

                            sFileExtn = ods.Tables[0].Rows[iRow]["FILE_TYPE"].ToString();

                            // Single quotes are doubled because DataTable.Select uses quoted
                            // string literals: a type o'x becomes FILETYPE='o''x'. Only the first
                            // matching row is used, and no match leaves FILETYPE_ID at 0.
                            drMailAttachmentFileType = oDsFilettype.Tables[0].Select("FILETYPE='" + sFileExtn.Replace("'", "''") + "'");
                            if (drMailAttachmentFileType != null)
                            {
                                if (drMailAttachmentFileType.Length != 0)
                                {
                                    // If the cached FILETYPE_ID is not an integer, TryParse yields
                                    // 0 and that 0 is written.
                                    int.TryParse(drMailAttachmentFileType[0]["FILETYPE_ID"].ToString(), out iFileAttachTypeId);
                                    ods.Tables[0].Rows[iRow]["FILETYPE_ID"] = iFileAttachTypeId;
                                }

                            }

                            // Accepting after each row leaves every edited row unchanged in state,
                            // so the mail form receives the table without pending changes.
                            ods.Tables[0].AcceptChanges();
                        }

                        frmNewMail frmNewMail = new frmNewMail(ref oTools, ods, sSub, sMsg);
                        frmNewMail.ShowDialog();

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user first, then logged; a failure inside the
                // logging itself is ignored.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowBOMDetails", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns 1 only when the validation call returns 1, else -1, with sErr set from any
        /// exception. oDocTools is created if null and cleared in finally, the lifecycle every
        /// document wrapper below follows unless noted.
        /// </summary>
        public int ValidateReleaseTransDocs(ref DataTable oDt, ref string sErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                if (oDocTools.ValidateReleaseTransDocs(ref oDt, ref sErr) == 1)
                    retVal = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }
        /// <summary>
        /// Returns the status code from DocumentTools as is, or -1 when an exception occurs.
        /// </summary>
        public int GetDocStatus(int iDocID, ref string sErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                retVal = oDocTools.GetDocStatus(iDocID, ref sErr);
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }

            return retVal;
        }
        /// <summary>
        /// Maps the callee's result to 1 only when it is exactly 1; any other value, 0 included,
        /// comes back as -1.
        /// </summary>
        public int IsDocLinkedToOtherTransmittal(int iDocID, ref string sErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                if (oDocTools.IsDocLinkedToOtherTransmittal(iDocID, ref sErr) == 1)
                    retVal = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }

            return retVal;
        }
        /// <summary>
        /// Returns the callee's bool; an exception gives false with sErr holding its message.
        /// </summary>
        public bool IsDocLinkedToOtherObjects(int iDocID, ref string sErr)
        {
            bool bRetVal = false;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                bRetVal = oDocTools.IsDocLinkedToOtherObjects(iDocID, ref sErr);
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }

            return bRetVal;
        }

        /// <summary>
        /// Opens the bulk document form to add Outlook mail content as linked documents. With
        /// iAttach equal to 1 the form gets the attachments dataset and its attachment flag;
        /// otherwise it gets the mail dataset.
        /// </summary>
        public void ShowMultipleDocumentUI_AddEmailAsLinked(ref Shared.Tools roTools, ref int iTaskid, ref DataSet OdsMails, ref DataSet odtAttachments, ref DataSet oDsTempTask, ref int iGenoKey, ref int iAttach)
        {
            Document.frmBulkDocumentHandling frmBulkDocWBS = null;
            try
            {
                string sErr = "";
                frmBulkDocWBS = new Document.frmBulkDocumentHandling(ref roTools);
                // Assigned here and again in each branch below, so the branch decides what the
                // form finally receives.
                frmBulkDocWBS.OutlookMailData = OdsMails;

                frmBulkDocWBS.IsFromTaskDetails = 1;

                frmBulkDocWBS.StartPosition = FormStartPosition.CenterScreen;
                frmBulkDocWBS.EAddFileType = Shared.Enumerators.AddFileType.AddLinkedDocuments;

                frmBulkDocWBS.ECallFrom = WBizLogics.CEnum.MultipleDocumentAccessMode.AddingFromOutLookMail;
                frmBulkDocWBS.AccessMode = WBizLogics.CEnum.MultipleDocumentAccessMode.AddingFromOutLookMail;
                frmBulkDocWBS.OTools = roTools;
                frmBulkDocWBS.IGenoKey = iGenoKey;
              
                if (iAttach != 1)
                {
                    frmBulkDocWBS.OutlookMailData = OdsMails;
                    bool bCalledFromDashboard = false;
                    // A ShowWindow result below 1 is raised as an exception carrying sErr, but the
                    // empty catch below drops it, so the caller gets neither a result nor an error
                    // text.
                    if (frmBulkDocWBS.ShowWindow(ref oDsTempTask, -1, string.Empty, -1, string.Empty, ref sErr, ref bCalledFromDashboard) < 1)
                        throw new Exception(sErr);
                }
                else
                {
                    frmBulkDocWBS.OutlookMailData = odtAttachments;
                    frmBulkDocWBS.IAttcah = 1;
                    bool bCalledFromDashboard = false;
                    if (frmBulkDocWBS.ShowWindow(ref oDsTempTask, -1, string.Empty, -1, string.Empty, ref sErr, ref bCalledFromDashboard) < 1)
                        throw new Exception(sErr);
                }
            

               
            }
            catch
            {
            
            }
            finally
            {
                frmBulkDocWBS = null;
            }
        }

        public void GetDocDetails(int iTaskid, ref int iDocId, ref Shared.Tools roTools)
        {
        }

        /// <summary>
        /// Adds an integer SL_NO column to the first help table, numbers its rows from 1, shows the
        /// help context form and returns the chosen Help_id in sContextID. Returns 1 on success and
        /// -1 on any exception.
        /// </summary>
        public int ShowHelp(System.Data.DataSet oDsHelp, ref string sContextID)
        {
            int iRetVal = -1;
            int iRow = 1;
            try
            {
                // The caller's dataset is changed in place; passing the same dataset again throws
                // DuplicateNameException here because SL_NO already exists, and the method returns
                // -1.
                oDsHelp.Tables[0].Columns.Add("SL_NO",typeof(int));
                oDsHelp.AcceptChanges();

                foreach (DataRow oRow in oDsHelp.Tables[0].Rows)
                {
                    oRow["SL_NO"]= iRow;
                    iRow++;
                }
                // Accepting after numbering keeps the rows from being reported as modified to the
                // help form.
                oDsHelp.AcceptChanges();
                frmHelpContext frmHelp = new frmHelpContext(ref oTools,oDsHelp);
                frmHelp.StartPosition = FormStartPosition.CenterScreen;
                frmHelp.ShowDialog();
                // Help_id is read after the dialog closes and before Close, while the form object
                // still holds the selection.
                sContextID = frmHelp.Help_id;
                frmHelp.Close();
                iRetVal = 1;
            }
            catch
            {

            }
            return iRetVal;
        }

        /// <summary>
        /// Starts the download on a new thread and returns at once; only failures while creating or
        /// starting the thread are logged here. The thread is a foreground thread, so the process
        /// stays alive until StartThread finishes.
        /// </summary>
        public void ShowDownload(ref Shared.Tools oTools, DataSet voDsInfo) 
        {
            try
            {
                InterFaceThread oInterface = new InterFaceThread(ref oTools);
                // The anonymous delegate captures oInterface and voDsInfo, so the thread works on
                // the same dataset object the caller passed.
                Thread othread = new Thread(delegate() { oInterface.StartThread(voDsInfo); });
                othread.Priority = ThreadPriority.Highest;
                othread.Start();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDownload", "cInterFaceImpl", "Framework");
            }
        }

        /// <summary>
        /// Same threading pattern as ShowDownload, running the replication entry point of
        /// InterFaceThread instead.
        /// </summary>
        public void ShowReplicationDownload(ref Shared.Tools oTools, DataSet voDsInfo)
        {
            try
            {
                InterFaceThread oInterface = new InterFaceThread(ref oTools);
                Thread othread = new Thread(delegate() { oInterface.StartReplicationThread(voDsInfo); });
                othread.Priority = ThreadPriority.Highest;
                othread.Start();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowReplicationDownload", "cInterFaceImpl", "Framework");
            }
        }


        /// <summary>
        /// Opens the order form modally for the given id, titled "Project-" followed by the order
        /// number; any exception is ignored.
        /// </summary>
        public void ShowProjectDetails(int iOrderID, string sOrderNo, ref string sErr)
        {
            WorkOrder.frmOrder frmPrj = null;

            try
            {
                frmPrj = new WorkOrder.frmOrder(ref oTools);
                frmPrj.Text = "Project-" + sOrderNo;
                frmPrj.iProjectId = iOrderID;
                frmPrj.StartPosition = FormStartPosition.CenterScreen;
                frmPrj.MinimizeBox = false;
                frmPrj.MaximizeBox = false;
                frmPrj.HelpButton = false;
                frmPrj.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                frmPrj = null;
            }
        }

        /// <summary>
        /// Opens the file in the PDF viewer through a local Utilities.DocumentTools, with printing
        /// restricted. Returns the viewer's code, or -1 if an exception occurs, which is logged but
        /// not copied to sErr.
        /// </summary>
        public int ViewFile(int iFileID, ref string sErr)
        {
            int iRetVal = -1;
            bool bRestrictPrint = true;
            Utilities.DocumentTools oDocTools = null;

            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                iRetVal = oDocTools.ViewinPDFViewer(iFileID, true, bRestrictPrint, ref sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, string.Empty, "ShowTransmittal", "Framework");
                }
                catch
                {
                }

            }
            finally
            {
                oDocTools = null;
            }

            return iRetVal;
        }

        /// <summary>
        /// Forwards to WBSTools to work out workflow resources and the budgeted cost, hours and
        /// lead time; all results come back by ref and exceptions propagate.
        /// </summary>
        public void GetTaskWorkflowResources(int riWFTeamId, int riTaskId, int riTaskRevNo, bool rbDocumentTask, int riDocumentGenealogyId, int riOrderId, int riSystemId, int riAreaId, int riDoNotCalculateBudgetted, ref decimal riBudgettedCost, ref decimal riBudgettedHrs, ref decimal riTotalLeadTime, ref DataSet oDsResources, ref DataSet oDsResGrpDetails, ref DataSet oDsCopyTaskRes, ref string sErr)
        {
            WorkBreakdown.WBSTools oWBSTools = new WorkBreakdown.WBSTools(ref oTools);
            oWBSTools.Get_UsersFromWorkflow(riWFTeamId, riTaskId, riTaskRevNo, rbDocumentTask, riDocumentGenealogyId, riOrderId, riSystemId, riAreaId, riDoNotCalculateBudgetted, ref riBudgettedCost, ref riBudgettedHrs, ref riTotalLeadTime, ref oDsResources, ref oDsResGrpDetails, ref oDsCopyTaskRes, ref sErr);
            oWBSTools = null;
        }

        /// <summary>
        /// The insert query array is passed by ref so WBSTools can replace it; no exception
        /// handling here.
        /// </summary>
        public void AddResourcesToTask(int riTaskId, int riTaskRevNo, System.Data.DataSet oDsResource, ref string[] rsInsertResourceQuery, ref string rsErr)
        {
            WorkBreakdown.WBSTools oWBSTools = new WorkBreakdown.WBSTools(ref oTools);
            oWBSTools.AddResources(riTaskId, riTaskRevNo, oDsResource, ref rsInsertResourceQuery, ref rsErr);
            oWBSTools = null;
        }

        /// <summary>
        /// Returns 1 only when the callee returns exactly 1, otherwise -1, with sErr set from any
        /// exception.
        /// </summary>
        public int ViewAssociatedDocument(int iDocID, int iAssociatedID, int iAssoicatedType, bool bCalledForOldRev, ref string sErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                if (oDocTools.ViewAssociatedDocument(iDocID, iAssociatedID, iAssoicatedType, bCalledForOldRev, ref sErr) == 1)
                    retVal = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Same 1 or -1 mapping as ViewAssociatedDocument.
        /// </summary>
        public int ShowAssoDetails(int iDocIDAsso, int iAssoicatedType, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                if (oDocTools.ShowAssoDetails(iDocIDAsso, iAssoicatedType, ref rsErr) == 1)
                    retVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Uses the oUtiTools field with the same create-if-null and clear-in-finally lifecycle as
        /// oDocTools.
        /// </summary>
        public int Copy_Associated(int viAssociatedDocumentID, int iCheckRight, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oUtiTools == null)
                    oUtiTools = new Utilities.DocumentTools(ref oTools);

                if (oUtiTools.Copy_Associated(viAssociatedDocumentID, iCheckRight, ref rsErr) == 1)
                    retVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oUtiTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Copies a referenced document revision; the target path comes back by ref. A result other
        /// than 1 is turned into an exception so it goes through the same catch and is always
        /// logged.
        /// </summary>
        public int Copy_Referenced(int viReferencedDocID, int viReferencedDocRevNo,
            ref string rsTargetPath, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oUtiTools == null)
                    oUtiTools = new Utilities.DocumentTools(ref oTools);

                if (oUtiTools.Copy_Referenced(viReferencedDocID, viReferencedDocRevNo, ref rsTargetPath, ref rsErr) == 1)
                    retVal = 1;
                else
                    throw new ApplicationException(rsErr);
            }

            catch (Exception ex)
            {
                // For a failure thrown just above, the message equals the callee's rsErr, so the
                // text the caller sees does not change.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");

            }
            finally
            {
                oUtiTools = null;
            }
            return retVal;
        }
        /// <summary>
        /// Returns 1 when the callee returns 1, otherwise -1.
        /// </summary>
        public int Show(int viDocID, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                if (oDocTools.Show(viDocID, ref rsErr) == 1)
                    retVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// The optional revision and version numbers default to -1 and are forwarded unchanged.
        /// </summary>
        public int View(int viDocID, ref string rsErr, int iRevNo = -1, int iVersionNo = -1)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                if (oDocTools.View(viDocID, ref rsErr, iRevNo, iVersionNo) == 1)
                    retVal = 1;
            }
            catch(Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Returns the callee's code directly. Exceptions are swallowed and leave -1, and oDocTools
        /// is not cleared, so a later call reuses this instance.
        /// </summary>
        public int View(int viDocID, int viRevisionNo, ref string rsErr)
        {
            int retVal = -1;
            
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                retVal = oDocTools.View(viDocID, viRevisionNo, ref rsErr);
            }
            catch
            {
            }
            finally
            {
            }
            return retVal;
        }

        /// <summary>
        /// Exceptions are dropped, and unlike most wrappers here oDocTools keeps its instance
        /// afterwards.
        /// </summary>
        public void CancelCommentingOrReview(List<int> iDocIDList)
        {
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);
                oDocTools.CancelCommentingOrReview(iDocIDList);
            }
            catch (Exception)
            {
            
            }
        }

        /// <summary>
        /// Configures the document details form for one document and shows it modally. The
        /// oDocDetails field is reused if set and cleared in finally, so each call after the first
        /// completed one builds a new form.
        /// </summary>
        public void ShowDocumentDetails(int iDocId, bool bExternal, DataSet oDsPassDoc, 
            int iCalledForRcpt, int iCalledFromRoutedDocument ,int iCalledFromWorkspace ,ref string rsErr)
        {
            try
            {
                if (oDocDetails == null)
                    oDocDetails = new Document.frmDocDetails(ref oTools);

                oDocDetails.DocumentID = iDocId;
                oDocDetails.MaximizeBox = true;

                oDocDetails.MinimizeBox = false;
                oDocDetails.WS_CalledFromWorkspace = iCalledFromWorkspace;
                oDocDetails.WS_IsCalledFromRoutedDocument = iCalledFromRoutedDocument;
                oDocDetails.WS_WorkSpaceDetails = oDsPassDoc;

                // bExternal decides whether the form allows status updates.
                oDocDetails.CanUpdateStatus = bExternal;
                // Only a value of exactly 1 makes the form expand group 5 when it opens.
                if (iCalledForRcpt == 1)
                {
                    oDocDetails.bExpandGroup = true;
                    oDocDetails.iGroupToExpand = 5;
                }
                // The attachment setting simply mirrors oTools.bShowAttachments.
                if (oTools.bShowAttachments)
                {
                        oDocDetails.showDocumentAttachments = true;
                }
                else
                {
                    oDocDetails.showDocumentAttachments = false;
                }
                oDocDetails.ShowDialog();

                // Runs only after the modal dialog has closed.
                oDocDetails.BringToFront();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowDocumentDetails", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oDocDetails = null;
            }
        }

        /// <summary>
        /// Returns the callee's code, or -1 with rsErr set when an exception occurs.
        /// </summary>
        public int RemoveAssoicatedDocument(int iDocID, int iAssociatedID, int iAssoicatedType, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                retVal = oDocTools.RemoveAssoicatedDocument(iDocID, iAssociatedID, iAssoicatedType, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterface.cs", "FrameWork");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Same forwarding and error handling as RemoveAssoicatedDocument, for a referenced
        /// document revision.
        /// </summary>
        public int RemoveReferencedDocument(int iReferencedDocID, int iReferencedDocRevNo, int iDocID, int iDocRevno, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                retVal = oDocTools.RemoveReferencedDocument(iReferencedDocID, iReferencedDocRevNo, iDocID, iDocRevno, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "FrameWork");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Check-in or check-out without checks beforehand; returns the callee's code, or -1 on an
        /// exception.
        /// </summary>
        public int CheckIn_CheckOut(int iDocID, ref DataSet oDsDocs, ref string rsErr)
        {
            int retVal = -1;
            try
            {

                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                retVal = oDocTools.Check_In_Out(iDocID, ref oDsDocs, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }

        /// <summary>
        /// Shows the document genealogy picker. When it closes with OK, the selected genealogy key
        /// and levels are copied back; any other result clears both strings.
        /// </summary>
        public void ShowDocGenoKeys(ref Shared.Tools roTools, ref string sGenoKey, ref string sDocLevels)
        {
            try
            {
                Dash_Board.frmDocGenealogy frmDocGenealogy = new Dash_Board.frmDocGenealogy(ref roTools, ref sGenoKey, ref sDocLevels);
                frmDocGenealogy.ShowDialog();
                if (frmDocGenealogy.DialogResult == DialogResult.OK)
                {
                    sGenoKey = frmDocGenealogy.sGeno;
                    sDocLevels = frmDocGenealogy.sDocLevels;

                }
                else
                {
                    sGenoKey = string.Empty;
                    sDocLevels = string.Empty;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging uses the oTools field rather than the roTools parameter.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocGenoKeys", "cInterfaceImpl.cs", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Forwards the list by ref, so the callee can change it; an exception replaces
        /// ErrorOnFailure with its message.
        /// </summary>
        public void MultipleCheckIn(ref List<int> IDocList, ref string ErrorOnFailure)
        {
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                oDocTools.MultipleCheckIn(ref IDocList, ref ErrorOnFailure);
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MultipleCheckIn", "cInterfaceImpl.cs", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
            }
        }

        /// <summary>
        /// iRet is both passed by ref and assigned the return value; since the assignment happens
        /// after the call returns, iRet ends as the returned code. Example: a callee that sets the
        /// ref to 0 and returns 1 leaves iRet at 1.
        /// </summary>
        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDsDocDetails, ref int iRet, ref string rsErr)
        {
            iRet = -1;
            try
            {
                if (oDocTools == null) oDocTools = new Document.DocumentTools(ref oTools);

                iRet = oDocTools.Get_DocumentDetails(oDsInput, ref roDsDocDetails, ref iRet, ref rsErr);
            }
            catch (Exception ex)
            {
                iRet = -1;
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Get_DocumentDetails", "cInterfaceImpl.cs", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }

        /// <summary>
        /// Checks before the file operation: the document must exist and its details must load,
        /// then HandlePrevFileTransportStatus decides. A result below 1 with a message fails with
        /// it, below 1 without one returns 1 and skips the operation, exactly 1 runs Check_In_Out,
        /// and any higher value leaves -1.
        /// </summary>
        public int CheckIn_CheckOut(int iDocID, Enumerators.FileOperationType eFileOperationType, ref DataSet oDsDocs, ref string rsErr)
        {
            int retVal = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);

                bool bRetVal = false;
                string sErr = string.Empty;
                // A call result below 1 means the check itself failed; bRetVal then says whether
                // the document exists.
                if (oDocTools.IsDocumentExists(iDocID, ref bRetVal, ref sErr) < 1)
                    throw new Exception(sErr);

                // The message for a missing document comes from the message manager and is thrown,
                // so the catch copies it to rsErr.
                if (!bRetVal)
                    throw new Exception(oTools.GetMessage(MsgManager.GetMessage("M_9099"), 700059, true));

                DataSet oDsDocDetails = new DataSet();
                if (oDocTools.Get_DocumentDetails(iDocID, ref oDsDocDetails, ref sErr) < 1)
                    throw new Exception(sErr);

                string sPrevetransportStatus = string.Empty;

                int iRetVal = 0;
                iRetVal = oDocTools.HandlePrevFileTransportStatus(iDocID, oDsDocDetails, eFileOperationType, ref sPrevetransportStatus);
                if (iRetVal < 1)
                {
                    if (sPrevetransportStatus.Length > 0) throw new Exception(sPrevetransportStatus);
                    // No file operation runs on this path; the transport status handling already
                    // dealt with it.
                    retVal = 1;  //Just Show Info...and no need to do anything
                }
                else if (iRetVal == 1)
                {
                    retVal = oDocTools.Check_In_Out(iDocID, ref oDsDocs, ref rsErr);
                }

            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                retVal = -1;

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
            }
            return retVal;
        }
    }
}
