/*
 * Exposes correspondence operations by forwarding them to Document.DocumentTools or by opening
 * WinForms dialogs. Each public method builds its own helper or form from the single Tools
 * instance given to the constructor. That instance is the only state the methods share. The add
 * and reply wrappers pass their arguments on unchanged and return the helper's integer result.
 * LoadCorrespondenceDetails is the exception: it combines a details load, a creator lookup, an
 * auto-draft query and a security check to choose which form to open. Failures surface as message
 * boxes, error-log entries, exceptions or ref error strings, depending on the method.
 */
using System;
using System.Data;
using Shared;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;

namespace WelleRa
{
    internal class cCorrInterImpl : ICorrespondence
    {
        /// <summary>
        /// Shared context passed by reference to every helper and form created here, and the source
        /// of the login name, application name, data access and error logging used below. It stays
        /// null until the constructor assigns it, so every method depends on construction through
        /// that constructor.
        /// </summary>
        private Tools oTools = null;
        #region Constructor
        public cCorrInterImpl(ref Tools roTools)
        {
            // Copies the object reference held by the caller's variable at this moment.
            // Reassigning that variable after construction does not change the field.
            oTools = roTools;
        }
        #endregion Constructor


        /// <summary>
        /// Shows the Error Grid
        /// </summary>
        /// <param name="oDsError">DataSet containing the errors</param>
        /// <param name="sError">Title of the grid</param>
        public void ShowErrorGrid(DataSet oDsError, String sError)
        {
            // A failure while building or showing the grid is shown to the user as a warning and
            // then written to the error log. A failure in the logging itself is swallowed, so this
            // method does not throw.
            try
            {
                Utilities.frmHelpGrid ofrmHelpGrid = new Utilities.frmHelpGrid(sError, oDsError);
                ofrmHelpGrid.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
        }


        public void ShowEmailSignature(string sLoginName, bool bUserMaster)
        {
            // Every exception from creating or showing the signature dialog is swallowed, so the
            // caller gets no sign that the dialog failed.
            try
            {
                Correspondence.frmSignatures oSignature = new Correspondence.frmSignatures(ref oTools);
                // Both properties are assigned before ShowDialog, so the form already has them
                // when it is displayed.
                oSignature.bUserMaster = bUserMaster;
                oSignature.sLoginName = sLoginName;
                oSignature.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// To add reply to attachment WF
        /// </summary>
        /// <param name="sDoc_ID"></param>
        /// <param name="sErr"></param>
        /// <param name="oDsCorrId">ds containing 2 tables, 1st table corr_id list and 2nd table object_type path list</param>
        /// <returns></returns>
        public int AddExistingReply(string sDoc_ID, ref String sErr, DataSet oDsCorrId = null)
        {
            // When oDsCorrId is omitted it stays null, and null is what the helper receives. The
            // count returned and any message in sErr come straight from
            // AddExisitingCorrespondenceReply.
            DataSet oDsCorrID = oDsCorrId;
            int iDocuments = 0;
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);

            iDocuments = oDocuments.AddExisitingCorrespondenceReply(sDoc_ID, ref sErr, oDsCorrID);

            return iDocuments;
        }

        /// <summary>
        /// To add reply to replied correspondance
        /// </summary>
        /// <param name="oDsReply"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int AddExistingReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, ref DataSet oDsReply, ref string sErr)
        {

            int iDocuments = 0;
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);
            // oDsReply is passed by ref, so the helper may fill or replace the caller's DataSet.
            iDocuments = oDocuments.AddExisitingCorrespondenceReply(iDoc_ID, iMail_ID, iParentMailId, iGroupMailId, sGroupCaption, iObject_type, iObject_ID, ref oDsReply, ref sErr);
            return iDocuments;
        }

        public int AddCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, int iObjRevNo, ref string rsErr)
        {
            //* this is a API available to CORR to add new reply to corr from WF,
            int iDocuments = 0;
            // A fresh DocumentTools is created for each call. Its integer result and any text
            // written to rsErr reach the caller unchanged.
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);
            iDocuments = oDocuments.AddCorrespondenceReply(iDoc_ID, iMail_ID, iParentMailId, iGroupMailId, sGroupCaption, iObject_type, iObject_ID, iObjRevNo, ref rsErr);
            return iDocuments;
        }


        /// <summary>
        /// Wrapper Method to get documents
        /// </summary>
        /// <param name="roDs"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Get_Documents(ref DataSet roDs, ref string rsErr)
        {
            int iDocuments = 0;
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);
            // The third argument is fixed to true for this wrapper. Because roDs is passed by ref,
            // the helper may fill or replace the caller's DataSet.
            iDocuments = oDocuments.Get_Documents(ref roDs, ref rsErr, true);
            return iDocuments;
        }

        public int ShowExplorer(ref string sErr)
        {
            // Does no work: it leaves sErr untouched and always reports 1.
            return 1;
        }

        /// <summary>
        /// Wrapper Method to add document in error cases
        /// </summary>
        /// <param name="viOrderID"></param>
        /// <param name="riDocID"></param>
        /// <param name="riWorkflowStarted"></param>
        /// <param name="IsCorrespondence"></param>
        /// <param name="oDsCorDet"></param>
        /// <param name="iGroupCorMailId"></param>
        /// <param name="iParentCorMailId"></param>
        /// <param name="sGroupCaption"></param>
        /// <param name="iMailDirection"></param>
        /// <param name="iGenoKey"></param>
        /// <param name="Mail_ID"></param>
        /// <param name="iParentDoc_id"></param>
        /// <param name="sDocNo"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int AddCorrespondence(int viOrderID, ref int riDocID, ref int riWorkflowStarted, bool IsCorrespondence, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int Mail_ID, int iParentDoc_id, string sDocNo, ref string rsErr)
        {
            int iDocuments = 0;
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);
            // The cast fixes the type of the trailing null argument. All ref values, including
            // riDocID, riWorkflowStarted and Mail_ID, come back as the helper sets them.
            iDocuments = oDocuments.Add(viOrderID, ref riDocID, ref riWorkflowStarted, IsCorrespondence, ref oDsCorDet, iGroupCorMailId, iParentCorMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref Mail_ID, iParentDoc_id, sDocNo, ref rsErr, (StringCollection)null);
            return iDocuments;
        }

        /// <summary>
        /// Wrapper Method to add Correspondence and Links to Level Doc
        /// </summary>
        /// <param name="iOrderid"></param>
        /// <param name="IDocID"></param>
        /// <param name="iParentMailId"></param>
        /// <param name="iGroupMailId"></param>
        /// <param name="sGroupCaption"></param>
        /// <param name="imailDirection"></param>
        /// <param name="iGeno_key"></param>
        /// <param name="MailID"></param>
        /// <param name="iParentId"></param>
        /// <param name="sDocNo"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int AddCorrespondenceLevel(int iOrderid, ref int IDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int imailDirection, int iGeno_key, ref int MailID, int iParentId, string sDocNo, ref string rsErr)
        {
            int iDocuments = 0;
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);
            // The permission check must return exactly 1. Any other value throws with rsErr as the
            // message, so the form is never opened. On success that same 1 becomes this method's
            // return value.
            iDocuments = oDocuments.CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, true, ref rsErr);
            if (iDocuments != 1) { throw new Exception(rsErr); }

            // The form's inputs are all set before the modal ShowDialog. Once the dialog closes,
            // the document id, mail id and group caption are read back from the form into the ref
            // parameters.
            using (Correspondence.frmNewCorrespondence olevel = new Correspondence.frmNewCorrespondence(ref oTools))
            {
                olevel.iOrder_id = iOrderid;
                olevel.LinkCorrespodence = 1;
                olevel.iParentCorMailId = iParentMailId;
                olevel.iGroupCorMailId = iGroupMailId;
                olevel.sGroupCaption = sGroupCaption;
                olevel.MailDirection = imailDirection;
                olevel.DocGenKey = iGeno_key;
                olevel.ParentDocId = iParentId;
                olevel.DocumentNo = sDocNo;
                olevel.BringToFront();
                olevel.ShowDialog();
                olevel.Activate();
                olevel.Focus();
                IDocID = olevel.DocumentID;
                MailID = olevel.MailID;
                sGroupCaption = olevel.sGroupCaption;
                olevel.Dispose();
            }


            return iDocuments;
        }

        public int Add_InWBS(int iTaskID, int iTaskRevNo, int viOrderID, ref int riDocID, Enumerators.DocumentTaskRevsionData structDocumentTaskRevisionData, bool IsCorrespondence, int iPreventWF, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int MailID, int iParentDoc_id, string sDocNo, ref string rsErr)
        {
            int iDocuments = 0;
            // Copies the four predefined revision fields from the Enumerators struct into the
            // DocumentTools nested type that Add_InWBS takes.
            Document.DocumentTools.DocumentTaskRevsionData oDocumentTaskRevisionData = new Document.DocumentTools.DocumentTaskRevsionData(structDocumentTaskRevisionData.iPredefined_RevisionNo, structDocumentTaskRevisionData.iPredefined_MajorNumber, structDocumentTaskRevisionData.iPredefined_MinorNumber, structDocumentTaskRevisionData.sPredefined_UserRevisionNumber);
            Document.DocumentTools oDocuments = new Document.DocumentTools(ref oTools);
            iDocuments = oDocuments.Add_InWBS(iTaskID, iTaskRevNo, viOrderID, ref riDocID, oDocumentTaskRevisionData, IsCorrespondence, iPreventWF, ref oDsCorDet, iGroupCorMailId, iParentCorMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref MailID, iParentDoc_id, sDocNo, ref rsErr);
            return iDocuments;
        }

        public int LoadCorrespondenceDetails(int iDocid, int iFromWksp, DataSet oDsDetails, ref int iSend, int iCalledForRcpt, ref String sErr)
        {

            // Returns 1 when a form was opened or no branch applied, and -1 when security denies
            // access or an exception is caught. Example: a non-creator without the auto-draft
            // right on a status-0 document falls through to the final return 1 without any form.
            try
            {
                bool bIsCreator = false;
                int ibRev = 0;
                int iGenoKey = 0;
                int iDummyTempl = 0;
                int rc = 0;
                int documentStatus = 0;
                string[] sQuery = new string[1];
                DataSet oDsAutoDraftRecords = new DataSet();

                // Details are loaded only when the caller passed none or an empty first table.
                // oDsDetails is a value parameter, so a DataSet loaded here is not visible to the
                // caller.
                if (oDsDetails == null || oDsDetails.Tables.Count == 0 || oDsDetails.Tables[0].Rows.Count == 0)
                {
                    Document.DocumentTools oDocumentDetails = new Document.DocumentTools(ref oTools);
                    oDocumentDetails.bFromDocDetailsLoad = true;
                    rc = oDocumentDetails.DocumentDetailsLoad(iDocid, ref oDsDetails, ref sErr);
                }

                if (oDsDetails != null && oDsDetails.Tables.Count > 0 && oDsDetails.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read. TryParse leaves a variable at 0 when the text is
                    // not an integer. A missing DOC_STATUS column or an unparsable value therefore
                    // means status 0, which sends a creator to the editable form.
                    int.TryParse(oDsDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out ibRev);

                    int.TryParse(oDsDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iGenoKey);
                    if (oDsDetails.Tables[0].Columns.Contains("IS_EXTERNAL"))
                        int.TryParse(oDsDetails.Tables[0].Rows[0]["IS_EXTERNAL"].ToString(), out iDummyTempl);
                    if (oDsDetails.Tables[0].Columns.Contains("DOC_STATUS"))
                        int.TryParse(oDsDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out documentStatus);
                }

                // CheckCreator returns an empty string on any failure. The creator flag is
                // therefore set only when CREATED_BY equals LoginName exactly, using ordinal,
                // case-sensitive string comparison.
                if (CheckCreator(iDocid) == oTools.LoginName) bIsCreator = true;
                bool bCanViewAutoDraft = false;
                // The query is limited to the given document and to rows with FETCH_MODE 2 or 3,
                // and is passed to GetData as a one-element array.
                sQuery[0] = "*,SELECT CAN_VIEW_AUTO_DRAFT_TO_ALL FROM DP_LEVEL_DOC DPD INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DPD.GENO_KEY  INNER JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID WHERE DC.IDOC_ID = " + iDocid + "  AND (DC.FETCH_MODE=" + 2 + " OR DC.FETCH_MODE=" + 3 + ")";
                string strErr = string.Empty;
                rc = oTools.GetData(oTools.Native, sQuery, ref oDsAutoDraftRecords, ref strErr);
                // A result of -1 means the query failed. In that case bCanViewAutoDraft stays
                // false and only the creator check counts.
                if (rc != -1)
                {
                    if (oDsAutoDraftRecords != null && oDsAutoDraftRecords.Tables.Count > 0)
                    {
                        // Auto-draft viewing is granted only when the first row holds non-empty
                        // text that converts to an integer greater than 0. For example, "1" grants
                        // it, while "0", DBNull (which yields empty text) or no row do not.
                        // Non-numeric text makes Convert.ToInt32 throw, which lands in the catch
                        // below and returns -1.
                        if (oDsAutoDraftRecords.Tables[0].Rows.Count > 0 && oDsAutoDraftRecords.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"] != null && oDsAutoDraftRecords.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString() != string.Empty && Convert.ToInt32(oDsAutoDraftRecords.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString()) > 0)
                        {
                            bCanViewAutoDraft = true;
                        }
                    }
                }
                if (bIsCreator || (bCanViewAutoDraft))
                {
                    // A status-0 document opens modelessly with Show, and 1 is returned at once,
                    // so the caller does not wait for the user.
                    if (documentStatus == 0)
                    {

                        Correspondence.frmNewCorrespondence _Form = new Correspondence.frmNewCorrespondence(ref oTools);
                        _Form.DocumentID = iDocid;

                        _Form.Show();

                        return 1;
                    }
                    else if (documentStatus > 0)
                    {

                        WSecurity.CSecurity oCSecurity = new WSecurity.CSecurity(ref oTools);
                        bool isHaveAccess = false;
                        // Access is checked against the correspondence object and the mail-log
                        // history search execute right. If access is denied and a message is
                        // present, the method throws; the catch shows the message and returns -1.
                        // If access is denied with no message, -1 is returned silently.
                        isHaveAccess = oCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CORR, iDocid, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CorrespondenceMailLogHistoryDocumentSearch_Execute, ref sErr);

                        if (isHaveAccess == false)
                        {
                            if (sErr != string.Empty)
                            { throw (new Exception(sErr)); }
                            return (-1);
                        }
                        else
                        {
                            Correspondence.frmMailPreview _Form = new Correspondence.frmMailPreview(ref oTools);

                            _Form.iCorrespondenceId = iDocid;
                            _Form.bIsCreator = bIsCreator;

                            _Form.ShowDialog();

                            return 1;
                        }
                    }
                }
                else
                    if (documentStatus > 0)
                    {
                        WSecurity.CSecurity oCSecurity = new WSecurity.CSecurity(ref oTools);
                        bool isHaveAccess = false;
                        isHaveAccess = oCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CORR, iDocid, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CorrespondenceMailLogHistoryDocumentSearch_Execute, ref sErr);

                        if (isHaveAccess == false)
                        {
                            if (sErr != string.Empty)
                            {
                                throw (new Exception(sErr));
                            }
                            return (-1);
                        }
                        else
                        {

                            Correspondence.frmMailPreview _Form = new Correspondence.frmMailPreview(ref oTools);

                            _Form.iCorrespondenceId = iDocid;
                            _Form.bIsCreator = bIsCreator;

                            _Form.ShowDialog();
                            return 1;
                        }
                    }
                return 1;
            }
            catch
            {
                // The message box shows sErr, which holds whatever the last step wrote to it. An
                // exception that did not come through sErr may therefore show empty or earlier
                // text.
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return (-1);
            }
        }
        /// <summary>
        /// Reads CREATED_BY from the first DOC_INFO row for the id. It returns an empty string when
        /// GetData does not return 1, when no row exists, or when any exception is thrown.
        /// </summary>
        private String CheckCreator(int iObjId)
        {
            String sUserName = string.Empty;
            String Errmess = string.Empty;

            try
            {
                String[] SQRY = new string[1];

                DataSet oDataSet = new DataSet();

                SQRY[0] = "*,SELECT CREATED_BY FROM DOC_INFO WHERE IDOC_ID=" + iObjId;
                if (oTools.GetData(oTools.Native, SQRY, ref oDataSet, ref Errmess) == 1)
                {
                    if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        sUserName = oDataSet.Tables[0].Rows[0]["CREATED_BY"].ToString();
                    }
                    else
                        sUserName = string.Empty;
                }

                return sUserName;
            }
            catch
            {
                return sUserName = string.Empty;
            }

        }

        public void ShowCustomMsg(ref string sReturn)
        {
            Utilities.frmMessageBoxCustom _Form = new Utilities.frmMessageBoxCustom(ref oTools);
            _Form.ShowDialog();
            // sReturn is read only after the modal dialog closes, so it holds the form's final
            // value.
            sReturn = _Form.sReturn;
        }

        public bool FileInUse(string path)
        {
            bool bIsFileInUse = false;
            // Any exception from the helper, IO-related or not, is reported as the file being in
            // use. Callers therefore treat a failed check as a locked file.
            try
            {
                Utilities.DocumentTools oDocument = new Utilities.DocumentTools(ref oTools);
                bIsFileInUse = oDocument.FileInUse(path);
            }
            catch (System.IO.IOException)
            {
                bIsFileInUse = true;
            }
            catch (Exception)
            {
                bIsFileInUse = true;
            }
            return bIsFileInUse;

        }

        public void showCopyCompleted(int iCopyOut, string sTargetPath, bool isCalledForGenerateTempalate = false, DataSet oDsBulkCopyOut = null)
        {
            try
            {
                // A non-null bulk DataSet selects the constructor that also takes that DataSet;
                // otherwise the single-path constructor is used. Both branches set the template
                // flag before showing the dialog modally.
                if (oDsBulkCopyOut != null)
                {
                    Utilities.frmCopyComplete objFrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, iCopyOut, oDsBulkCopyOut, sTargetPath);
                    objFrmCopyComplete.bCalledForGenerateTemplate = isCalledForGenerateTempalate;
                    objFrmCopyComplete.ShowDialog();
                }
                else
                {
                    Utilities.frmCopyComplete objFrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, iCopyOut, sTargetPath);
                    objFrmCopyComplete.bCalledForGenerateTemplate = isCalledForGenerateTempalate;
                    objFrmCopyComplete.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                // Rethrows a new Exception carrying only the message, so the original exception
                // type and stack trace do not reach the caller.
                throw (new Exception(exc.Message));
            }
        }
    }
}
