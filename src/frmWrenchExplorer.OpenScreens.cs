/*
 * Routes an explorer selection to the screen that shows it. OpenScreens switches on the object
 * type. For most types it first asks UIOperations.ShowExistingForm about a title key such as
 * "WBS-" plus the object number, and builds a new form only when that returns a value below 1. The
 * new form gets the same string as its Text, is passed through UIOperations.Load, is parented to
 * this form's MdiParent and is shown. Projects, documents and BOMs pass database existence checks
 * and security checks first, and report views are gated by GetViewSecurity on the view's MODE. The
 * check-in/out and focus helpers end by calling RefreshRightClick so the explorer reflects the new
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.IO.Compression;

namespace WelleRa
{
    /// <summary>
    /// The Wrench Brower System. 
    /// </summary>
    using Shared;
    using DevExpress;
    using Correspondence;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid;

    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {

        #region All Objects Showing by different classes

        /// <summary>
        /// Opens the screens.
        /// </summary>
        /// <param name="eExpType">The eExpType.</param>
        /// <param name="iObjId">The iObjId.</param>
        private void OpenScreens(Enumerators.Objects eExpType, int iObjId, int iObjectKey, string sObjNo)
        {
            // Passed by reference to every UIOperations.Load call below; its value is not read
            // again in this method.
            bool bAuthenticate = true;
            string sErrDesc = string.Empty;
            bool IsDocExists = false;
            // This instance is used only for ShowExistingForm. Load is called on the UIOperations
            // type itself.
            UIOperations oUIOperations = new UIOperations();
            bool IsCreator = false;
            try
            {
                if (oTools.ProjectSecurity == 1)
                {
                }

                // Object types with an empty case or no case at all (Plant, Corres, CorrBlog, MOM)
                // fall through without opening anything.
                switch (eExpType)
                {

                    #region Arranged as per the Z-Order for speeding up the operation - 19-02-2009

                    case Enumerators.Objects.Project:
                        // The key "Project-" plus the number is also assigned to the new form's
                        // Text below, so the lookup and the window use the same string.
                        if (oUIOperations.ShowExistingForm(Enumerators.Objects.Project.ToString() + "-" + sObjNo) < 1)
                        {
                            WSecurity.CSecurity ownerProjSecurity = new WSecurity.CSecurity(ref oTools);
                            Boolean isProjectAccessible = false;
                            // OrderID is set on the shared oTools object before the checks, so it
                            // stays set even when the method returns early below.
                            oTools.OrderID = iObjId;
                            #region Validating Project Existance

                            string[] sValidationSQL = new string[1];
                            DataSet projCntDS = new DataSet();
                            // Counts ORDER_MASTER rows for the order id. The count is only
                            // examined when GetData returns exactly 1. Any other return code skips
                            // this test and goes straight to the security check.
                            sValidationSQL[0] = "*,SELECT COUNT(1) AS PCOUNT FROM ORDER_MASTER WHERE ORDER_ID=" + iObjId + "";
                            int iRetVal = oTools.GetData(oTools.Native, sValidationSQL, ref projCntDS, ref sErrDesc);
                            if (iRetVal == 1)
                            {
                                if (projCntDS != null && projCntDS.Tables[0].Rows.Count > 0)
                                {
                                    // For example, PCOUNT = 0 means the order is gone: the user is
                                    // told to refresh the explorer and nothing opens.
                                    if (Convert.ToInt32(projCntDS.Tables[0].Rows[0]["PCOUNT"].ToString()) <= 0)
                                    {
                                        sErrDesc = "Failed to get project details. Project might have been deleted.\nKindly Refresh Wrench Explorer & Try Again";
                                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                            }
                            #endregion
                            // Asks for READ access on the project for the current login. On
                            // refusal, the text that the check put into sErrDesc is the warning
                            // shown.
                            isProjectAccessible = ownerProjSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PROJECT, iObjId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ, ref sErrDesc);
                            if (!isProjectAccessible)
                            {
                                // Authenticate the Project Screen Once Again in Open Screen
                                MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            WorkOrder.frmOrder frmProject = new WorkOrder.frmOrder(ref oTools, "Explorer");


                            //*** to update the Orders in Messages Screen
                            if (frmProject != null)
                            {
                                frmProject = new WorkOrder.frmOrder(ref oTools, "Explorer");
                                // The order form raises these events when it opens and closes, and
                                // this explorer's ChangeFormName and ChangeFormNameToDefault
                                // handlers respond to them.
                                frmProject.ChangNameOnOpen += new EventHandler(this.ChangeFormName);
                                frmProject.ChangNameOnClose += new EventHandler(this.ChangeFormNameToDefault);
                            }
                            frmProject.FolderID = iPersonalFoderId;
                            frmProject.Text = Enumerators.Objects.Project.ToString() + "-" + sObjNo;
                            frmProject.iProjectId = iObjId;
                            // Copies this form's iProjectEnquiry setting so the order screen opens
                            // in that mode.
                            frmProject.PROJECT_ENQUIRY = iProjectEnquiry;// ProjectEnquiry To invoke the Invoke screen in different perspective.
                            // Load runs before MdiParent is assigned and before Show, the same
                            // order used by every screen opened in this file.
                            UIOperations.Load(frmProject.Text, frmProject, ref bAuthenticate);
                            frmProject.MdiParent = this.MdiParent;
                            frmProject.Show();
                        }
                        break;
                    #endregion



                    #region Document

                    case Enumerators.Objects.Document:
                        // Documents are looked up by the bare object number, with no type prefix.
                        if (oUIOperations.ShowExistingForm(sObjNo) < 1)
                        {
                            #region check is document exits,security
                            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                            // A non-1 return from IsDocumentExists stops here, with a warning only
                            // if an error text came back. A successful call that reports the
                            // document missing shows message M_9099 instead.
                            if (oDocTools.IsDocumentExists(iObjId, ref IsDocExists, ref sErrDesc) != 1)
                            {
                                if (sErrDesc != "")
                                {
                                    MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                return;
                            }
                            if (IsDocExists == false)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9099"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            #endregion

                            #region get sent doc for approval(transmittal) details(bool)
                            string[] ssql = new string[1];
                            DataSet mds = new DataSet();
                            // Joins DP_LEVEL_DOC to doc_info on geno_key to read, for this
                            // document id, whether it is linked to a correspondence (GENO_CORRES)
                            // and where that link came from (CORR_SOURCE).
                            ssql[0] = "*,SELECT GENO_CORRES,CORR_SOURCE FROM DP_LEVEL_DOC dpd inner join doc_info di on di.geno_key=dpd.geno_key WHERE di.idoc_id = " + iObjId;
                            string errmsg = string.Empty;
                            bool bReviewSent = false;

                            //this is to find , whether its sent doc for approval.
                            bool document_of_corr_source = false;
                            // iRet is a form-level field shared with other methods. Only a return
                            // of -1 skips reading the row, and only the first row is used.
                            iRet = oTools.GetData(oTools.Native, ssql, ref mds, ref errmsg);
                            if (iRet != -1)
                            {
                                if (mds != null && mds.Tables.Count > 0 && mds.Tables[0].Rows.Count > 0)
                                {
                                    // bReviewSent becomes true only for a non-empty GENO_CORRES
                                    // greater than zero. A non-numeric value makes Convert throw,
                                    // and the outer catch shows that message.
                                    if (mds.Tables[0].Rows[0]["GENO_CORRES"] != null && mds.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(mds.Tables[0].Rows[0]["GENO_CORRES"].ToString()) > 0)
                                    {
                                        bReviewSent = true;
                                    }

                                    //for old data the CORR_SOURCE is zero.
                                    int _corr_source = 0;
                                    if (mds.Tables[0].Rows[0]["CORR_SOURCE"] != null)
                                    {
                                        // A DBNull column turns into an empty string, so TryParse
                                        // leaves _corr_source at 0. Only the value 1 marks the
                                        // document as coming from correspondence.
                                        int.TryParse(mds.Tables[0].Rows[0]["CORR_SOURCE"].ToString(), out _corr_source);
                                        if (_corr_source == 1)
                                            document_of_corr_source = true;
                                    }
                                }
                            }
                            #endregion

                            // The correspondence path needs both flags. For example, GENO_CORRES 5
                            // with CORR_SOURCE 0 still opens the normal document details screen.
                            if (!bReviewSent || !document_of_corr_source)//the document doesnot exist in transmittal
                            {

                                // The details form is told it was opened from the explorer rather
                                // than from a workspace or task. It is given the current folder,
                                // the selected revision and the project.
                                Document.frmDocDetails dDocument = new Document.frmDocDetails(ref oTools);
                                dDocument.DocumentID = iObjId;
                                dDocument.WS_CalledFromWorkspace = 0;
                                dDocument.WS_CalledForTask = 0;
                                dDocument.WS_CalledFromExplorer = true;
                                dDocument.PersonalFolderID = iPersonalFoderId;
                                dDocument.iDocRevNo = iSelectedDocRevNo;
                                dDocument.iProject_id = iProjectId;
                                UIOperations.Load(dDocument.Text, dDocument, ref bAuthenticate);
                                dDocument.MdiParent = this.MdiParent;
                                dDocument.Show();
                            }
                            else//the document is in transmittal.
                            {
                                #region transmittal
                                // The creator name from CheckCreator is compared exactly with the
                                // login name.
                                if (CheckCreator(iObjId) == oTools.LoginName)
                                    IsCreator = true;

                                bool bToUser = false;
                                Document.DocumentTools oCorresDocTools = new Document.DocumentTools(ref oTools);
                                // A negative return becomes an exception, which the outer catch
                                // shows as a warning. The value 0 or 1 picks the branch below.
                                iRet = oCorresDocTools.CheckCorresSentForReview(iObjId, ref bToUser, ref sErrDesc);
                                if (iRet < 0)
                                    throw new Exception(sErrDesc);

                                // Uses the non-short-circuit &, so both sides are evaluated. With
                                // iRet 0 and the current user as creator, a new correspondence
                                // form opens without an MDI parent. With iRet 0 and another user,
                                // or any other value, nothing opens and the case ends at break.
                                if (iRet == 0 & IsCreator)
                                {//not taken by for review
                                    Correspondence.frmNewCorrespondence _frmNewCorrespondence = new Correspondence.frmNewCorrespondence(ref oTools);
                                    _frmNewCorrespondence.DocumentID = iObjId;
                                    _frmNewCorrespondence.Show();
                                    return;
                                }
                                else if (iRet == 1)//comments may be blank can be seen by all users.
                                {
                                    // Users on the To/Cc list open the preview directly, without
                                    // the READ security check used in the other branch. The form
                                    // field bToCcUsers records which branch was taken.
                                    if (oCorresDocTools.CheckUserinToCcUsers(iObjId, oTools.LoginName) == true)//reviewed members.
                                    {//if ,he has taken for review,just open,the screen directly.
                                        Correspondence.frmMailPreview ofrmMailPreview = new Correspondence.frmMailPreview(ref oTools);

                                        ofrmMailPreview.iCorrespondenceId = iObjId;
                                        ofrmMailPreview.bIsCreator = IsCreator;
                                        bToCcUsers = true;
                                        // The read/unread state is updated before the preview is
                                        // shown.
                                        this.UpdateReadUnread(iObjId);
                                        ofrmMailPreview.Show();
                                    }
                                    else//if not taken for review,then authentiacte.
                                    {
                                        WSecurity.Tools _wsecuritytools = new WSecurity.Tools(ref oTools);
                                        bool _bsecured = false;
                                        // The security object is created on first use and kept in
                                        // the oCsecurity field for later calls.
                                        if (oCsecurity == null)
                                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                                        _bsecured = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iObjId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ, ref errmsg);
                                        // A refusal that carries a message is thrown to the outer
                                        // catch and shown. A refusal without a message simply
                                        // returns.
                                        if (!_bsecured)
                                        {
                                            if (errmsg != string.Empty)
                                                throw new Exception(errmsg);
                                            return;
                                        }

                                        Correspondence.frmMailPreview ofrmMailPreview = new Correspondence.frmMailPreview(ref oTools);
                                        ofrmMailPreview.iCorrespondenceId = iObjId;
                                        ofrmMailPreview.bIsCreator = IsCreator;
                                        bToCcUsers = false;
                                        this.UpdateReadUnread(iObjId);
                                        ofrmMailPreview.Show();
                                    }
                                    return;
                                }
                                #endregion
                            }
                        }
                        break;
                    #endregion

                    case Enumerators.Objects.Task:

                        try
                        {
                            // The form field iShowDetails chooses between the bulk task-details
                            // path (1) and opening a single task by id.
                            if (iShowDetails == 1)
                            {
                                /* WK_LMS */
                                DataSet dsTasksData = new DataSet();
                                DataSet dsLMSOutput = null;
                                DataTable dtWBSTemplateBreakdown = null;
                                List<int> uniqueWBS = new List<int>();
                                int iWBSStatus = -1;
                                string sStatus = string.Empty;
                                WorkBreakdown.WBSTools oWBSTools = new WorkBreakdown.WBSTools(ref oTools);
                                WorkBreakdown.frmTaskDetails frmTask = null;
                                // GetTaskId fills dsTasksData with the selected task rows,
                                // including their WBS_ID and WBS_STATUS columns.
                                this.GetTaskId(ref dsTasksData);
                                if (dsTasksData != null && dsTasksData.Tables.Count > 0 && dsTasksData.Tables[0].Rows.Count > 0)
                                {
                                    // All selected tasks must share one WBS_ID. For example, tasks
                                    // from WBS 10 and WBS 12 give two distinct ids, so an
                                    // exception is raised and its text is shown by the catch
                                    // below.
                                    uniqueWBS = dsTasksData.Tables[0].AsEnumerable().Select(r => r.Field<int>("WBS_ID")).Distinct().ToList();
                                    if (uniqueWBS.Count > 1)
                                    {
                                        throw new Exception("Please select task(s) of same WBS");
                                    }

                                    // Only the first row's WBS_STATUS is checked. An empty value
                                    // is refused, and after parsing, status 2 (a closed WBS) is
                                    // refused.
                                    if (dsTasksData.Tables[0].Rows[0]["WBS_STATUS"].ToString().Length <= 0)
                                        throw new Exception("Failed to perform this operation. Unable to get WBS status");

                                    int.TryParse(dsTasksData.Tables[0].Rows[0]["WBS_STATUS"].ToString(), out iWBSStatus);
                                    if (iWBSStatus == 2)
                                        throw new Exception("This operation is not valid for a closed WBS");

                                    // The selected rows are handed to WBSTools.ShowDetails, and
                                    // the right-click menu is refreshed afterwards.
                                    oWBSTools.ShowDetails(dsTasksData, ref dsLMSOutput, ref dtWBSTemplateBreakdown, ref sStatus, ref frmTask, 0, 0, 0, 0, 0, -1);
                                    RefreshRightClick();
                                }
                            }
                            else
                            {
                                this.ShowTaskDetails(iObjId);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors in this case are shown as an Information box rather than a
                            // warning and are then logged. A failure while logging is ignored.
                            sErrDesc = ex.Message.ToString();
                            if (sErrDesc.Length > 0)
                                MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "CopyTask", "WBSTools", "WorkBreakdown");
                            }
                            catch
                            { }
                        }
                        finally
                        {
                            // Reset in finally, so the next task open goes through ShowTaskDetails
                            // unless iShowDetails is set to 1 again.
                            iShowDetails = 0; // reset
                        }
                        break;

                    #region Arranged as per the Z-Order for speeding up the operation - 19-02-2009

                    case Enumerators.Objects.WBS:
                        // WBS screens use the key "WBS-" plus the number as both Text and Tag.
                        if (oUIOperations.ShowExistingForm(Enumerators.Objects.WBS.ToString() + "-" + sObjNo) < 1)
                        {
                            WorkBreakdown.frmWBSMain frmWBS = new WorkBreakdown.frmWBSMain(ref oTools);
                            frmWBS.iWBS_ID = iObjId;
                            frmWBS.iDisplayWBSForOrder = 1;
                            frmWBS.Text = Enumerators.Objects.WBS.ToString() + "-" + sObjNo;
                            frmWBS.Tag = Enumerators.Objects.WBS.ToString() + "-" + sObjNo;
                            // Removing the handler before adding it leaves exactly one InvokeDCN
                            // subscription on the form.
                            frmWBS.NewDCNFromTask -= new WorkBreakdown.frmWBSMain.InvokeDCNFromTask(InvokeDCN);
                            frmWBS.NewDCNFromTask += new WorkBreakdown.frmWBSMain.InvokeDCNFromTask(InvokeDCN);
                            UIOperations.Load(frmWBS.Text, frmWBS, ref bAuthenticate);
                            frmWBS.MdiParent = this.MdiParent;
                            frmWBS.Show();
                        }
                        break;
                    #endregion


                    #region DCR

                    case Enumerators.Objects.DCR:
                        // Change requests use the prefix "CR-" and are opened with the FROM_DCR
                        // origin. OpenCR below repeats this sequence for callers outside the
                        // explorer.
                        if (oUIOperations.ShowExistingForm("CR-" + sObjNo) < 1)
                        {
                            ChangeManagement.frmDCR frmDCR = new ChangeManagement.frmDCR(ref oTools, Enumerators.ChangeManagement.EDCR_ORIGINS.FROM_DCR, iObjId);
                            frmDCR.Text = "CR-" + sObjNo;
                            frmDCR.Tag = "CR-" + sObjNo;
                            UIOperations.Load(frmDCR.Text, frmDCR, ref bAuthenticate);
                            frmDCR.MdiParent = this.MdiParent;
                            frmDCR.Show();
                        }
                        break;
                    #endregion


                    #region DCN

                    // Change notices use the prefix "CN-" for the lookup and the Text, and set no
                    // Tag.
                    case Enumerators.Objects.DCN:
                        if (oUIOperations.ShowExistingForm("CN-" + sObjNo) < 1)
                        {
                            ChangeManagement.frmDCN frmDCN = new ChangeManagement.frmDCN(ref oTools, iObjId);
                            frmDCN.Text = "CN-" + sObjNo;
                            UIOperations.Load(frmDCN.Text, frmDCN, ref bAuthenticate);
                            frmDCN.MdiParent = this.MdiParent;
                            frmDCN.Show();
                        }
                        break;
                    #endregion


                    #region BOM

                    case Enumerators.Objects.BOM:
                        {
                            string[] sBomActionSql = new string[1];
                            DataSet dsBomAction = new DataSet();
                            // Reads the current user's saved BOM_ACTION from MESSAGE_SETTING, with
                            // the login name passed through CompileSQL before it goes into the
                            // query.
                            sBomActionSql[0] = "*,SELECT BOM_ACTION FROM MESSAGE_SETTING WHERE  LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                            int iBomActionRet = oTools.GetData(oTools.Native, sBomActionSql, ref dsBomAction, ref sErrDesc);
                            // When GetData does not return 1, the BOM case does nothing.
                            if (iBomActionRet == 1)
                            {
                                int iAction = -1;
                                if (dsBomAction != null && dsBomAction.Tables.Count > 0 && dsBomAction.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(dsBomAction.Tables[0].Rows[0]["BOM_ACTION"].ToString(), out iAction);
                                }

                                //no saved action, ask the user
                                if (iAction < 1 || iAction > 3)
                                {
                                    frmMessageBox oBomActionBox = new frmMessageBox(ref oTools, this);
                                    oBomActionBox.ShowDialog();
                                    iAction = iBomAction;
                                }

                                // 1 shows the BOM view, 2 opens the BOM property screen, and 3
                                // shows item details. Any other value opens nothing.
                                if (iAction == 1)
                                {
                                    ViewBOM();
                                }
                                else if (iAction == 2)
                                {
                                    OpenBOMDetails(iObjId, sObjNo);
                                }
                                else if (iAction == 3)
                                {
                                    ShowItemDetailsBOM();
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Part

                    case Enumerators.Objects.Part:
                        // OpenPartDetails does its own existing-window check, so none is done
                        // here.
                        OpenPartDetails(iObjId, sObjNo);
                        break;

                    #endregion

                    case Enumerators.Objects.Plant:
                        break;

                    #region Corres

                    case Enumerators.Objects.Corres:

                        break;

                    case Enumerators.Objects.CorrBlog:

                        break;

                    #endregion


                    #region Reports
                    case Enumerators.Objects.Reports:
                        // Report views are keyed by the bare number, and the object id is passed
                        // on as the view id.
                        if (oUIOperations.ShowExistingForm(sObjNo) < 1)
                        {
                            int? ViewID = iObjId;
                            OpenReportDetails(ViewID, iObjectKey);
                        }
                        break;
                    #endregion

                    #region CBS

                    case Enumerators.Objects.CBS:

                        OpenCBS(iObjId, sObjNo);
                        break;

                    #endregion

                    #region MOM

                    case Enumerators.Objects.MOM:
                        break;

                    #endregion
                    #region FO

                    case Enumerators.Objects.FO:
                        OpenFO(iObjId, sObjNo);
                        break;
                    #endregion
                    #region TRANSMITTAL
                    case Enumerators.Objects.Transmittal:
                        OpenTransmittal(iObjId);
                        break;
                    #endregion

                    #region DocumentSubmittal
                    case Enumerators.Objects.DocumentSubmittals:
                        // Document submittals are shown through the oIShowObj object held by
                        // oTools, with 0 as the second argument.
                        this.oTools.oIShowObj.ShowDocSubmittal(iObjId, 0);
                        break;
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // Any exception from the cases above ends here. An exception with an empty message
                // is dropped without a dialog.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sErrDesc = null;
                oUIOperations = null;
            }
        }

        //created on march 8 to open screen from edit link.
        public void OpenCR(int iObjId, int iObjectKey, string sObjNo)
        {
            // Public entry that opens a change request with the same "CR-" key and steps as the
            // DCR case in OpenScreens. It has no try/catch, so exceptions reach the caller.
            bool bAuthenticate = true;
            string sErrDesc = string.Empty;
            UIOperations oUIOperations = new UIOperations();
            if (oUIOperations.ShowExistingForm("CR-" + sObjNo) < 1)
            {
                ChangeManagement.frmDCR frmDCR = new ChangeManagement.frmDCR(ref oTools, Enumerators.ChangeManagement.EDCR_ORIGINS.FROM_DCR, iObjId);
                frmDCR.Text = "CR-" + sObjNo;
                frmDCR.Tag = "CR-" + sObjNo;
                UIOperations.Load(frmDCR.Text, frmDCR, ref bAuthenticate);
                frmDCR.MdiParent = this.MdiParent;
                frmDCR.Show();
            }
        }

        /// <summary>
        /// Opens the reports.
        /// </summary>
        private void OpenReportDetails(int? iViewID, int iObjectKey)
        {
            // The report object is released in finally whether or not the open succeeded.
            Reports.CustomReport oReports = new Reports.CustomReport(ref oTools);
            string sErrMsg = string.Empty;

            try
            {
                #region Check Security
                // A null view id is turned into an exception, which the catch shows as a warning.
                if (iViewID == null)
                {
                    throw new Exception("Please select a Report file.");
                }
                // OpenReport is called with 0 as its second argument. Any result other than 1
                // stops here, showing the returned text only when it is not blank.
                if (oReports.OpenReport(iViewID, 0, ref sErrMsg) != 1)
                {
                    if (sErrMsg.Trim().Length > 0)
                    {
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oReports = null;
            }
        }

        /// <summary>
        /// Returns 1 for mode 0 when the current login is the creator, and 1 for mode 1. For mode 2
        /// it returns the matching user or group count. It returns -1 with rsErr filled on any
        /// error. oDsSec must hold at least one row with MODE and CREATED_BY columns.
        /// </summary>
        public int GetViewSecurity(int iView, DataSet oDsSec, ref string rsErr)
        {
            string[] sSql = new string[2];
            string sErrDesc = string.Empty;
            DataSet oDsSelect = new DataSet();
            int iResult = 0;

            try
            {
                int iMode = 0;

                // A MODE that fails to parse stays 0, so such a view is treated as creator-only.
                int.TryParse(oDsSec.Tables[0].Rows[0]["MODE"].ToString(), out iMode);
                if (iMode == 0)
                {
                    // Login and creator are compared after ToUpper, so letter case does not
                    // matter.
                    if (!(oTools.LoginName.ToString().ToUpper().Equals(oDsSec.Tables[0].Rows[0]["CREATED_BY"].ToString().ToUpper())))
                    {
                        throw new Exception("You don't have enough permissions to view this Report.");
                    }
                    iResult = 1;
                }
                else if (iMode == 2)//the custom view
                {

                    // Mode 2 is a custom view shared with listed users or groups. The first query
                    // counts user entries for the view that name the current login, and the second
                    // counts group entries that contain the current login.
                    sSql[0] = "*,SELECT COUNT(1) CNT FROM REPORT_VIEW_USERS RVU " +
                             " INNER JOIN USER_MSTR UM ON RVU.LOGIN_NAME=UM.LOGIN_NAME" +
                             " WHERE RVU.VIEW_ID=" + iView + " AND RVU.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    sSql[1] = "*,SELECT COUNT(1) CNT FROM REPORT_VIEW_GROUPS RVG " +
                              " INNER JOIN USERS_IN_GROUP UIG ON RVG.GROUP_CODE=UIG.GROUP_CODE" +
                             " WHERE RVG.VIEW_ID=" + iView + " AND UIG.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    // Both queries go in one GetData call, and their results come back as
                    // Tables[0] and Tables[1]. A non-positive return is raised with the error
                    // text.
                    iResult = oTools.GetData(oTools.Native, sSql, ref oDsSelect, ref sErrDesc);
                    if (iResult <= 0) throw new Exception(sErrDesc);
                    if (oDsSelect == null || oDsSelect.Tables.Count == 0) return iResult = 0;
                    // The user count in the first table is examined first. The group count is
                    // looked at only when the user count is not positive.
                    if (oDsSelect.Tables[0].Rows.Count > 0)
                    {
                        // For example, a user count of 0 with a group count of 3 returns 3. Counts
                        // of 0 and 0 raise the permission exception, which leads to a -1 return.
                        int.TryParse(oDsSelect.Tables[0].Rows[0]["CNT"].ToString(), out iResult);
                        if (iResult > 0) return iResult;
                    }
                    if (oDsSelect.Tables[1].Rows.Count > 0)
                    {
                        int.TryParse(oDsSelect.Tables[1].Rows[0]["CNT"].ToString(), out iResult);
                        if (iResult > 0) return iResult;
                        else throw new Exception("You don't have enough permissions to view this Report.");
                    }
                }
                else if (iMode == 1)//only admins can view
                {
                    iResult = 1;
                }
                // For a mode outside 0, 1 and 2, iResult is still 0, which the caller's test
                // (below 1) refuses.
                return iResult;
            }
            catch (Exception e)
            {
                rsErr = e.Message;
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomeReports");
                }
                catch
                {
                }
                // Errors are logged under the category "CustomeReports", and a failure while
                // logging is ignored.
                return iResult = -1;
            }
        }

        /// <summary>
        /// To Creat the Rdl File
        /// </summary>
        /// <param name="iViewId">Identifies the View</param>
        private void ViewRdlFiles(int iViewId)
        {
            try
            {
                string[] sSql = new string[1];
                // Reads the view's RDL file name and id, together with the MODE and CREATED_BY
                // values that GetViewSecurity needs.
                sSql[0] = "*,Select RDL_FILE_NAME,RDL_FILE_ID,MODE,CREATED_BY from REPORT_CONFIG_VIEW where view_id=" + iViewId;
                DataSet oDsSec = new DataSet();
                // sErr and iRet are form-level fields, so their values remain visible to other
                // methods after this call.
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsSec, ref sErr);
                if (iRet <= 0)
                {
                    throw new Exception("Failed to retrieve the basic details.");
                }
                // A failed query and an empty result give the same exception text.
                if (!(oDsSec != null && oDsSec.Tables.Count != 0) || oDsSec.Tables[0].Rows.Count == 0)
                {
                    throw new Exception("Failed to retrieve the basic details.");
                }
                // Any positive result lets the view open.
                if (GetViewSecurity(iViewId, oDsSec, ref sErr) < 1)
                {
                    throw new Exception(sErr);
                }
                //***to recreate the rdl file
                Reports.CustomReport oReports = new Reports.CustomReport(ref oTools);
                // The stored RDL file is rebuilt from its id and name, both passed as strings.
                oReports.ViewRdlFiles(oDsSec.Tables[0].Rows[0]["RDL_FILE_ID"].ToString(), oDsSec.Tables[0].Rows[0]["RDL_FILE_NAME"].ToString());
            }
            catch (Exception ex)
            {
                // Failures are kept in the sErr field only; this method shows no message.
                sErr = ex.Message;
            }
        }
        /// <summary>
        /// OPEN FACTORY ORDER WINDOW changed on 12sep for performance
        /// </summary>
        private void OpenFO(int iObjectId, string sObjNo)
        {
            bool bAuthenticate = true;
            UIOperations oUIOperations = new UIOperations();

            // Factory orders use the key "Factory Order-" plus the number.
            if (oUIOperations.ShowExistingForm("Factory Order-" + sObjNo) < 1)
            {
                Factory_Order.frmNewFO frmFO;
                // The object id is passed by reference to the form's constructor.
                frmFO = new Factory_Order.frmNewFO(ref oTools, ref iObjectId);
                frmFO.Text = "Factory Order-" + sObjNo;
                UIOperations.Load(frmFO.Text, frmFO, ref bAuthenticate);
                frmFO.MdiParent = this.MdiParent;
                frmFO.Show();
            }
            oUIOperations = null;
        }

        #region OPEN ASSEMBLY
        private void OpenPartDetails(int iObjectId, string sObjNo)
        {
            bool bAuthenticate = true;
            string[] sSql = new string[1];
            string sErr = string.Empty;
            int iRetVal = 0;
            int iPlantId = 0;
            UIOperations oUIOperations = new UIOperations();
            DataSet dsAssemblyPlant = new DataSet();


            try
            {
                // Finds the plant linked to this object in PLANT_OBJECTS with OBJECT_TYPE 2 and
                // OPERATION_TYPE 0. Only the first row's PLANT_ID is used.
                sSql[0] = "*, select PLANT_ID from PLANT_OBJECTS where OBJECT_ID =" + iObjectId + " and OBJECT_TYPE = 2 and OPERATION_TYPE = 0";

                iRetVal = oTools.GetData(oTools.Native, sSql, ref dsAssemblyPlant, ref sErr);

                // A GetData return other than 1 throws with the returned text.
                if (iRetVal != 1)
                {
                    throw new Exception(sErr);
                }
                if (dsAssemblyPlant != null && dsAssemblyPlant.Tables.Count > 0 && dsAssemblyPlant.Tables[0].Rows.Count > 0)
                {
                    // With no matching row, or a value that does not parse, iPlantId stays 0.
                    int.TryParse(dsAssemblyPlant.Tables[0].Rows[0][0].ToString(), out iPlantId);
                }

                // The enum name Part gives the Text "Part-" plus the number, the same string as
                // this lookup key.
                if (oUIOperations.ShowExistingForm("Part-" + sObjNo) < 1)
                {
                    PartMaster.frmPartDetails frmPart = new PartMaster.frmPartDetails(iObjectId, ref oTools);
                    frmPart.Text = Enumerators.Objects.Part.ToString() + "-" + sObjNo;

                    UIOperations.Load(frmPart.Text, frmPart, ref bAuthenticate);
                    // PlantID is assigned after Load and before Show.
                    frmPart.PlantID = iPlantId;
                    frmPart.MdiParent = this.MdiParent;
                    frmPart.Show();
                }
                oUIOperations = null;
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Open CBS
        /// </summary>
        private void OpenCBS(int iObjectId, string sObjNo)
        {
            bool bAuthenticate = true;

            UIOperations oUIOperations = new UIOperations();
            // CBS screens use the key "CRMS-" plus the number.
            if (oUIOperations.ShowExistingForm("CRMS" + "-" + sObjNo) < 1)
            {
                CertificationBreakdownStructure.frmCBSMain _frmCbs = new CertificationBreakdownStructure.frmCBSMain(ref oTools, iObjectId);
                _frmCbs.Text = "CRMS" + "-" + sObjNo;
                UIOperations.Load(_frmCbs.Text, _frmCbs, ref bAuthenticate);
                _frmCbs.MdiParent = this.MdiParent;
                _frmCbs.Show();
            }

            oUIOperations = null;
        }

        private void OpenBOMDetails(int iObjectId, string sObjNo)
        {
            bool bAuthenticate = true;
            // Starts at 1 and is replaced by GetBOMCategoryGenoKey, which fills both the category
            // and the geno key.
            int iBOM_ID = 1;
            int iBomCategory = 0;
            int iPartId = 0;
            string sPart = string.Empty;
            WSecurity.CSecurity ownerBOMSecurity = new WSecurity.CSecurity(ref oTools);
            Boolean isBOMAccessible = false;
            try
            {

                UIOperations oUIOperations = new UIOperations();
                // The BOM window key is "BOM-" plus the number, and the new form's Text is set to
                // the same string.
                if (oUIOperations.ShowExistingForm(Enumerators.Objects.BOM.ToString() + "-" + sObjNo) < 1)
                {
                    #region Check Permissions and open the BOM Property Screen
                    WBizLogics.CBom oBom = new WBizLogics.CBom();
                    sErr = string.Empty;
                    oBom.GetBOMCategoryGenoKey(iObjectId, ref iBomCategory, ref iBOM_ID, ref sErr);

                    // First check: READ access on the BOM itself. A refusal shows the security
                    // text and stops.
                    isBOMAccessible = ownerBOMSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.BOM, iObjectId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ, ref sErr);
                    if (!isBOMAccessible)
                    {
                        //Authenticate the Property Screen Once Again in Open Screen
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    // Second check: the BOM's part must be found, and the user needs OPEN access
                    // on that part. When the lookup fails, message M_6064 is shown and nothing
                    // opens.
                    if (oBom.GetPartIDByBOM(iObjectId, ref iPartId, ref sPart, ref sErr) == WBizLogics.CEnum.ReturnCodes.OPERATION_SUCCESSFUL)
                    {
                        isBOMAccessible = ownerBOMSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.OPEN, ref sErr);
                        if (!isBOMAccessible)
                        {
                            //Authenticate the Property Screen Once Again in Open Screen
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }


                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    BOM.frmBOMPropertyValues frmBom = new BOM.frmBOMPropertyValues(ref oTools);
                    // Category 0 means a product BOM. Every other value opens the screen as a
                    // plant BOM.
                    if (iBomCategory == 0)
                    {
                        frmBom.BOMCategory = WBizLogics.CEnum.BOMCategory.ProductBOM;
                    }
                    else
                    {
                        frmBom.BOMCategory = WBizLogics.CEnum.BOMCategory.PlantBOM;
                    }
                    // GenoKey comes from the category lookup, and BOM_ID is the explorer's object
                    // id.
                    frmBom.GenoKey = iBOM_ID;
                    frmBom.BOM_ID = iObjectId;
                    // The property screen is flagged as called from a workspace, the value 1.
                    frmBom.WS_CalledFromWorkspace = 1;
                    frmBom.Text = Enumerators.Objects.BOM.ToString() + "-" + sObjNo;


                    UIOperations.Load(frmBom.Text, frmBom, ref bAuthenticate);
                    frmBom.MdiParent = this.MdiParent;
                    frmBom.Show();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sPart = null;
                ownerBOMSecurity = null;
            }
        }



        /// <summary>
        /// Runs after a check-in or check-out of a document. It validates the document, lets
        /// DocumentTools settle any earlier file transfer, re-reads the document and refreshes the
        /// explorer once the database shows the expected state.
        /// </summary>
        private void CheckInCheckOutDocument(int iDocID, Enumerators.FileOperationType eFileOperationType)
        {
            string Scurrenty = string.Empty;
            try
            {
                DataSet dsDoc = new DataSet();
                string sError = string.Empty;

                Scurrenty = nbcOptions.ActiveGroup.Name;
                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                //To Check the Document Existance 
                bool IsDocExists = false;
                // The document must exist. A missing document raises message M_9099 through
                // GetMessage with code 700059.
                if (oDocTools.IsDocumentExists(iDocID, ref IsDocExists, ref sError) < 1)
                    throw new Exception(sError);

                if (IsDocExists == false)
                    throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700059, true));


                if (oDocTools.Get_DocumentDetails(iDocID, ref dsDoc, ref sError) < 1)
                    throw new Exception(sError);


                string s = string.Empty;
                // A result below 1 from HandlePrevFileTransportStatus stops the method. With a
                // message it is raised; without one, the explorer is refreshed and the method
                // returns.
                if (oDocTools.HandlePrevFileTransportStatus(iDocID, dsDoc, eFileOperationType, ref s) < 1)
                {
                    if (s.Length > 0)
                        throw new Exception(s);
                    this.RefreshRightClick();
                    return;
                }

                dsDoc = new DataSet();
                // A new DataSet is passed so Check_In_Out fills it from scratch rather than adding
                // to the details loaded above.
                if (oDocTools.Check_In_Out(iDocID, ref dsDoc, ref sError) < 1)
                    throw new Exception(sError);


                //Task 079 Read Property Of FileIndex
                DataSet oDsFileIndex = new DataSet();
                string sTempNewVerBy = string.Empty;

                //SRS 138
                string[] sSql = new string[1];
                if (Enumerators.FileOperationType.COUT == eFileOperationType)
                {
                    //To Make SQL Server Refresh The Data.
                    System.Threading.Thread.Sleep(1000);
                }
                // Reads COUT_BY for the document's file after the operation, to see whether the
                // document is now checked out.
                sSql[0] = "*,SELECT COUT_BY FROM DOC_INFO INNER JOIN FILE_INDEX FI " +
                          " ON FI.FILE_ID = DOC_INFO.FILE_ID " +
                          "  WHERE IDOC_ID=" + iDocID + "";
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsFileIndex, ref sErr);
                if (oDsFileIndex != null && oDsFileIndex.Tables.Count > 0 && oDsFileIndex.Tables[0].Rows.Count > 0)
                {
                    sTempNewVerBy = oDsFileIndex.Tables[0].Rows[0]["COUT_BY"].ToString();

                }
                // The explorer refreshes only when the stored state matches the operation. After
                // COUT, COUT_BY must hold a login name; after CIN, it must be blank. Otherwise no
                // refresh happens.
                if (sTempNewVerBy.Trim().Trim().Length > 0 && Enumerators.FileOperationType.COUT == eFileOperationType
                    || (sTempNewVerBy.Trim().Trim().Length == 0 && Enumerators.FileOperationType.CIN == eFileOperationType))
                {
                    this.RefreshRightClick();
                }
            }
            catch (Exception ex)
            {
                // An exception with empty text shows the generic message M_1179 instead.
                if (ex.Message.ToString() != "")
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1179"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Refreshes the right-click state while keeping the grid's focused row. The row handle is
        /// saved before RefreshRightClick and restored afterwards, in tree, tree-all and custom
        /// views only.
        /// </summary>
        private void FocusRefresh()
        {
            //Modified on 1-jul 06 for Selecting the Focused Row while Deleting the Object
            int iFocusedRowIndex = 0;
            string Scurrenty = string.Empty;
            // The active navigation group is recorded before the refresh so it can be re-expanded
            // afterwards.
            Scurrenty = nbcOptions.ActiveGroup.Name;
            if (iViewStyle == (int)Enumerators.ViewStyle.Tree_View || iViewStyle == (int)Enumerators.ViewStyle.Tree_All || iViewStyle == (int)Enumerators.ViewStyle.Custom_View)
            {
                if (gcObjets.DataSource != null)
                {
                    iFocusedRowIndex = gvObjects.FocusedRowHandle;
                }
            }
            //*** Refresh the Right Click
            this.RefreshRightClick();
            //Modified on 1-jul 06 for Selecting the Focused Row while Deleting the Object

            if (iViewStyle == (int)Enumerators.ViewStyle.Tree_View || iViewStyle == (int)Enumerators.ViewStyle.Tree_All || iViewStyle == (int)Enumerators.ViewStyle.Custom_View)
            {
                if (gcObjets.DataSource != null)
                {
                    // Negative row handles are not restored; only a handle of 0 or more is focused
                    // and selected again after clearing the selection.
                    if (iFocusedRowIndex >= 0)
                    {
                        this.gvObjects.ClearSelection();
                        gvObjects.FocusedRowHandle = iFocusedRowIndex;
                        gvObjects.SelectRow(iFocusedRowIndex);
                    }
                }
            }
            // If the document options group was active before the refresh, it is expanded again.
            if (Scurrenty == "nbgDocOptions")
            {
                nbgDocOptions.Expanded = true;
            }
        }

        #endregion

    }

}
