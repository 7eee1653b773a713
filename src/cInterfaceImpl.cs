/*
 * Opens the application's windows for transmittals, submittals, documents, tasks, BOMs,
 * correspondence, meeting minutes and error lists, and forwards document and correspondence
 * operations to DocumentTools, as the implementation of Shared.IShowObjects. The constructor's
 * Shared.Tools instance is passed to every form and helper it creates, so it must be supplied
 * before any other call. The transmittal and submittal windows are looked up by title and kept in
 * fields so one instance is reused across calls. Detail dialogs are built fresh on each call.
 * Failures are shown in a message box and logged through oTools.ErrorLog, or are swallowed, and
 * most int results use 1 for success and -1 for failure.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;



using Document;
using Masters;
using WMsg;
using Transmittal;
namespace WelleRa
{
    partial class cInterfaceImpl:Shared.IShowObjects
    {
        /// <summary>
        /// Used as the MdiParent of the transmittal and submittal windows; if it is still null when
        /// they are shown, they open as ordinary top-level windows rather than MDI children.
        /// </summary>
        public System.Windows.Forms.Form oFrmMDIParent = null;
        /// <summary>
        /// Holds the reused transmittal window between calls; the ShowTransmittal overloads and
        /// ShowTransmittalFrmWS replace it when it is null or disposed.
        /// </summary>
        Transmittal.frmTransmittal oTransmittal;
        Transmittal.frmSubmittalTransmital oSubmittal;
        Document.frmDocDetails oDocDetails;
        WorkBreakdown.frmTaskDetails oTaskDetails;
        BOM.frmBOMPropertyValues oBOMDetails;
        PartMaster.frmPartDetails oPartDetails;
        ChangeManagement.frmDCR oCRDetails;
        ChangeManagement.frmDCN oCNDetails;
        MOM.frmMOMPointsAdd oActDetails;
        BOM.frmBOMDisplay oBOMSearch;        //For BOM Search
        Factory_Order.frmSearchFO oFOSearch;    //For SalesOrder Search.. 
        DocumentTools oDocTools;
        Utilities.DocumentTools oUtiTools;
        FileManager.FileManager oFileMgr;
        WorkBreakdown.WBSTools oWBSTools;
        Workflow.cWorkFlow oWorkflow;
        Utilities.MailTools oUtiMailTools;
	    /// <summary>
	    /// Shared context set by the constructor and passed by ref to every form and tools object
	    /// built here, and used for the application name, login name and error logging.
	    /// </summary>
	    Shared.Tools oTools=null;
        int iGeno_Key=-1;

        #region "Constructor"
        /// <summary>
        /// The Tools reference is stored as it is, so every later call in this class works against
        /// the caller's instance.
        /// </summary>
        public cInterfaceImpl(ref Shared.Tools roTools)
        {
            this.oTools = roTools;
        }
        /// <summary>
        /// Normalises the DocumentTools result to exactly 1 or -1: any other return code is turned
        /// into an exception carrying rsErr, which the catch then writes back into rsErr.
        /// </summary>
        public int GetRestrictedFileTypes(ref System.Data.DataSet oDsSelFileType, int iObjectId, Shared.NucleusEnumerators.Document.Objects ObjectType, Shared.NucleusEnumerators.Document.ObjectSubType ObjectSubType, ref string rsErr)
            {
				int iRetVal=-1;
                try
                {
                    // This local instance shadows the oDocTools field, so the field is neither
                    // read nor set here.
                    DocumentTools oDocTools = new DocumentTools(ref oTools);
                    iRetVal = oDocTools.GetRestrictedFileTypes(ref oDsSelFileType, iObjectId, ObjectType, ObjectSubType, ref rsErr);
                    // Example: if DocumentTools returns 0 and sets rsErr to "x", this throws, the
                    // catch sets rsErr back to "x", and the method returns -1.
                    if (iRetVal != 1) throw (new System.Exception(rsErr));
                    return iRetVal;
                }
                catch (System.Exception exc)
                {
                    rsErr = exc.Message;
                    return -1;
                }
            }
        #endregion
		
        #region "For Claim Management"

        /// <summary>
        /// Shows the error DataSet in a modal message-details dialog with a question icon and
        /// returns the user's choice: -1 when the No button was clicked, 1 otherwise.
        /// </summary>
        public int ShowDetailErrorGrid(System.Data.DataSet oDsError, string sError,string sErrMsg)
        {
            int iRetVal = -1;
            try
            {
                Utilities.frmMessageDetails osub = new Utilities.frmMessageDetails(MessageBoxIcon.Question,ref this.oTools);
                osub.sShowMessage = sErrMsg;
                osub.UIFrom = sError;
                osub.oDsValues = oDsError;
                osub.BringToFront();
                osub.ShowDialog();
                // The flag is read after ShowDialog returns, so it reflects the button the user
                // pressed to close the dialog.
                if (osub.bNoclick)
                    iRetVal = -1;
                else
                    iRetVal = 1;
            }
            catch (System.Exception exc)
            {
                // On an exception the method shows the error and logs it, and still returns -1.
                // That is the same value a No answer gives, so callers cannot tell the two cases
                // apart.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The logging call is wrapped in its own empty catch so that a logging failure
                // cannot escape after the message has already been shown.
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowDetailErrorGrid", "WelleRa"); }
                catch { }
            }
            return iRetVal;
        }
        /// <summary>
        /// Lets the user pick workflow teams through CommonSearch in multi-select mode; the picks
        /// come back only through the ref DataSet, and the return code from Get_WFTeam is
        /// discarded.
        /// </summary>
        public void ShowWFteam(int ICalledFrom,ref System.Data.DataSet oDsSearch)
        {
            int iRetVal = -1;
            string sMsg = string.Empty;
            try
            {
                Workflow.CommonSearch osub = new Workflow.CommonSearch(ref this.oTools);
                osub.ICalledFrom = ICalledFrom;
                osub.ForMultySearch = true;
                // oDsSearch is passed by ref, so Get_WFTeam may replace the caller's DataSet
                // rather than only fill it.
                iRetVal = osub.Get_WFTeam(ref oDsSearch, ref sMsg);
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTransmittal", "Framework"); }
                catch { }
            }
        }
        /// <summary>
        /// A variant of ShowWFteam that hands CommonSearch a string of team IDs before the search
        /// and calls the overload of Get_WFTeam that also takes a column name and a return-all
        /// flag.
        /// </summary>
        public void ShowWFteamMultiple(int ICalledFrom, ref System.Data.DataSet oDsSearch,string sWFT_IDs)
        {
            int iRetVal = -1;
            string sMsg = string.Empty;
            bool bReturnAll = false;
            string sCol_WFTID = string.Empty;
            try
            {
                Workflow.CommonSearch osub = new Workflow.CommonSearch(ref this.oTools);
                osub.ICalledFrom = ICalledFrom;
                osub.ForMultySearch = true;
                osub.WFT_IDs = sWFT_IDs;
                // bReturnAll is always false here, and the column string filled by ref is not used
                // afterwards; only the DataSet reaches the caller.
                iRetVal = osub.Get_WFTeam(ref oDsSearch, ref sCol_WFTID, bReturnAll, ref sMsg);
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTransmittal", "Framework"); }
                catch { }
            }
        }
        /// <summary>
        /// Shows the error DataSet in a modal help grid whose caption or context is taken from
        /// sError.
        /// </summary>
        public void ShowErrorGrid(System.Data.DataSet oDsError, string sError)
        {
            try
            {
                Utilities.frmHelpGrid ofrm = new Utilities.frmHelpGrid(sError, oDsError);
                ofrm.ShowDialog();
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTransmittal", "Framework"); }
                catch { }
            }
        }
        #endregion
        #region "Workspace user controls"
        
        /// <summary>
        /// Reuses an open "Document Transmittal" window when one exists. Otherwise it keeps the
        /// form already held in the field, or creates and registers a new one, and then loads the
        /// given transmittal into it.
        /// </summary>
        public void ShowTransmittal(int iTransID)
        {
            
            try
            {
                System.Windows.Forms.Form existing = null;
                Shared.UIOperations ouiobj = new Shared.UIOperations();
                // The lookup is by window title. A window found this way overrides whatever the
                // field held, which keeps the field in step with a form opened elsewhere.
                existing = ouiobj.GetExistingFormObject("Document Transmittal");
                if (existing != null)
                    oTransmittal = (frmTransmittal)existing;
                ouiobj = null;
                bool bShowUserRpt = true;
                Cursor.Current = Cursors.WaitCursor;
                // A new form is created only when the field is null or holds a disposed form, and
                // each new form is registered through UIOperations.Load under its title.
                if (oTransmittal == null)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    Shared.UIOperations.Load(oTransmittal.Text, oTransmittal, ref bShowUserRpt);
                }
                else if (oTransmittal.IsDisposed)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    Shared.UIOperations.Load(oTransmittal.Text, oTransmittal, ref bShowUserRpt);
                }
                    // These settings are applied on every call, including to a reused form, so a
                    // minimised window is restored and attached to the current MDI parent.
                    oTransmittal.WindowState = FormWindowState.Normal;
                    oTransmittal.MdiParent = oFrmMDIParent;
                    oTransmittal.TopMost = true;
                    oTransmittal.Show();
                    // The record is loaded after Show, so a reused window that already holds
                    // another transmittal is refilled in place.
                    oTransmittal.ShowTransmittal(iTransID);
                    oTransmittal.BringToFront();
                
                // oTools.Msg runs only on the success path; the catch block does not call it or
                // reset the cursor.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTransmittal","Framework"); }
                catch { }
            }
        }

		/// <summary>
		/// Follows the same reuse pattern as ShowTransmittal, for the "Document Submittal" window.
		/// iCalledFor reaches only a newly constructed form; a reused form keeps the value it was
		/// built with.
		/// </summary>
		public void ShowDocSubmittal(int iSubmittalID, int iCalledFor = - 1)
        {
            bool bShowUserRpt = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                System.Windows.Forms.Form existing = null;
                Shared.UIOperations ouiobj = new Shared.UIOperations();
                existing = ouiobj.GetExistingFormObject("Document Submittal");
                if (existing != null)
                    oSubmittal = (frmSubmittalTransmital)existing;
                ouiobj = null;                
                if (oSubmittal == null)
                {
                    // The default of -1 for iCalledFor is what the form receives when the caller
                    // leaves the argument out.
                    oSubmittal = new frmSubmittalTransmital(ref oTools,iCalledFor);
                    Shared.UIOperations.Load(oSubmittal.Text, oSubmittal, ref bShowUserRpt);
                }
                else if (oSubmittal.IsDisposed)
                {
                    oSubmittal = new frmSubmittalTransmital(ref oTools, iCalledFor);
                    Shared.UIOperations.Load(oSubmittal.Text, oSubmittal, ref bShowUserRpt);
                }
                oSubmittal.WindowState = FormWindowState.Normal;
                oSubmittal.MdiParent = oFrmMDIParent;
                oSubmittal.TopMost = true;
                // Unlike ShowTransmittal, the ID is assigned as a property before Show rather than
                // passed to a load method afterwards.
                oSubmittal.iSubmittalID = iSubmittalID;
                oSubmittal.Show();
                oSubmittal.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowSubmittal", "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Opens the mail transmittal dialog modally for one document and order. Every exception is
        /// swallowed without a message or log entry.
        /// </summary>
        public void CallMailTransmittalUI(int iDocID,string sOrderid)
        {
            try
            {
                Transmittal.frmMailTransmittalUI osub =new Transmittal.frmMailTransmittalUI(ref oTools,iDocID,sOrderid);
                osub.ShowDialog();
            }
            catch { }
        }
        /// <summary>
        /// Same window reuse as the single-argument overload. With blCreateCopy true, the form is
        /// put in create-from mode and filled from transmittal iTransID as the source of a new one;
        /// otherwise that transmittal is simply opened.
        /// </summary>
        public void ShowTransmittal(int iTransID, bool blCreateCopy)
        {
            try
            {

                System.Windows.Forms.Form existing = null;
                Shared.UIOperations ouiobj = new Shared.UIOperations();
                existing = ouiobj.GetExistingFormObject("Document Transmittal");
                if (existing != null)
                    oTransmittal = (frmTransmittal)existing;
                ouiobj = null;
                bool bShowUserRpt = true;
                Cursor.Current = Cursors.WaitCursor;
                if (oTransmittal == null)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    Shared.UIOperations.Load(oTransmittal.Text, oTransmittal, ref bShowUserRpt);
                }
                else if (oTransmittal.IsDisposed)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    Shared.UIOperations.Load(oTransmittal.Text, oTransmittal, ref bShowUserRpt);
                }
                oTransmittal.WindowState = FormWindowState.Normal;
                oTransmittal.MdiParent = oFrmMDIParent;
                oTransmittal.TopMost = true;
                // Both flags are set before Show so the form is already in the right mode when it
                // loads; iCalledDirectly is set to 1 on every call of this overload.
                oTransmittal.IsCreateFrom = blCreateCopy;
                oTransmittal.iCalledDirectly = 1;
                oTransmittal.Show();
                // Example: ShowTransmittal(42, true) calls FillCreateFromDetails(42), while
                // ShowTransmittal(42, false) calls ShowTransmittal(42) on the form.
                if (blCreateCopy)
                {
                    oTransmittal.FillCreateFromDetails(iTransID);
                }
                else
                    oTransmittal.ShowTransmittal(iTransID);
                oTransmittal.BringToFront();
                
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTransmittal", "Framework"); }
                catch { }
            }
        }
        /// <summary>
        /// Opens the transmittal window modally for the workspace with the given order, document
        /// set and transmittal type. Before that, it checks the order's project details when
        /// sOrderId is a positive number. When the dialog closes, it reports back through
        /// bRfrshWSByTransRelease whether the workspace should be refreshed.
        /// </summary>
        public void ShowTransmittalFrmWS(bool bIsFrmWS, string sOrderId, string sOrderNo, System.Data.DataSet oDsWSDocDetails, int iTransCategory, string sTransType, string sTransTypeId, ref bool bRfrshWSByTransRelease,int iMode, Shared.Enumerators.Transmittal.UICalledFrom eCallFrom)
        {
            try
            {
                int vPendingTrnsmitalCount = -1;
                // An empty sOrderId leaves the value at -1 and skips the project check. A
                // non-numeric string makes Int32.Parse throw, which is caught, logged and shown
                // below.
                if (sOrderId.Length > 0)
                    vPendingTrnsmitalCount = Int32.Parse(sOrderId.ToString());
                // Example: sOrderId "15" gives 15, so project 15 is read. "0" or "-3" skip the
                // read, as does an empty string.
                if(vPendingTrnsmitalCount>0)
                {
                    DataSet oDsOrderDetails = new DataSet();
                    int iResult = -1;
                    string sMsg = string.Empty;
                    System.Collections.Generic.List<Shared.NucleusEnumerators.Project.ProjectProperties> oListProjectProperties = new System.Collections.Generic.List<Shared.NucleusEnumerators.Project.ProjectProperties>();
                    Nucleus_GateWay.cProject oProject = new Nucleus_GateWay.cProject(ref oTools);

                    // Only ORDER_PLANNED_START_DATE is requested. The details DataSet is not used
                    // after the call, so the read serves only as a check that must succeed.
                    oListProjectProperties.Add(Shared.NucleusEnumerators.Project.ProjectProperties.ORDER_PLANNED_START_DATE);

                    // Any return code other than SUCCESS aborts the method before a window is
                    // opened, with sMsg as the exception message.
                    if (oProject.GetProjectDetails(vPendingTrnsmitalCount, oTools.LoginName, ref oDsOrderDetails, oListProjectProperties, ref sMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        iResult = -1;
                        throw new System.Exception(sMsg);
                    }
                }

				System.Windows.Forms.Form existing = null;
                Shared.UIOperations ouiobj = new Shared.UIOperations();
                // The modal workspace flow needs its own fresh form, so an open "Document
                // Transmittal" window found here is disposed and the field cleared.
                existing = ouiobj.GetExistingFormObject("Document Transmittal");
                if (existing != null)
                    oTransmittal = (frmTransmittal)existing;
                ouiobj = null;

                //dispose existing transmittal form
                if (existing != null)
                {
                    // After this, only the null branch below can run for a window that was found
                    // by title.
                    ouiobj = new Shared.UIOperations();
                    ouiobj.DisposeExistingTransForm("Document Transmittal");
                    ouiobj = null;
                    oTransmittal = null;
                }
				
                Cursor.Current = Cursors.WaitCursor;
                if (oTransmittal == null)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                }
                else if (oTransmittal.IsDisposed)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                }
                else if (oTransmittal != null)
                {
                    // This branch runs only when no titled window was found but the field still
                    // holds a live form. Resetting the flag stops a refresh request left over from
                    // an earlier session from being reported again.
                    oTransmittal.BRfrshWSByTransRelease = false;
                }
                // These properties are all set before ShowDialog because the form runs modally and
                // must be fully configured when it opens.
                oTransmittal.BIsFrmWS = true;
                oTransmittal.SOrderIdFrmWs = sOrderId;
                oTransmittal.SOrderNoFrmWS = sOrderNo;
                oTransmittal.ODsWSDocDetails = oDsWSDocDetails;
                oTransmittal.ITransCategoryFrmWS = iTransCategory;
                oTransmittal.STransTypeFrmWS = sTransType;
                oTransmittal.STransTypeIdFrmWS = sTransTypeId;
                oTransmittal.TransmittalMode = iMode;
                oTransmittal.ThisCallFrom = eCallFrom;
                
                // ShowDialog blocks until the user closes the window. Unlike the other transmittal
                // methods, no MdiParent is set here.
                oTransmittal.ShowDialog();
                // The ref flag is only ever set to true and never to false, so a caller that
                // passes in true gets true back whatever the form did.
                if (oTransmittal.BRfrshWSByTransRelease)
                {
                    bRfrshWSByTransRelease = true;
                }
                oTransmittal.Close();
            }
            catch (System.Exception exc)
            {
                // The error is logged before the message box here, and the box is skipped when the
                // message is empty, so a failed project check with an empty sMsg ends silently.
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTransmittalFrmWS", "Framework"); }
                catch { }
                if (exc.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region "Calling Document Details from Workspace"
        /// <summary>
        /// Opens a new modal document-details dialog for iDocId on every call, in workflow-details
        /// mode; nothing is reused from earlier calls.
        /// </summary>
        public void ShowDocumentDetails(Int32 iDocId)
        {
            try
            {

                Shared.UIOperations oUIOperations = new Shared.UIOperations();
                Cursor.Current = Cursors.WaitCursor;
                int iResult = -1;
                
                // iResult is always -1 when it is passed to the form.
                oDocDetails = new frmDocDetails(ref oTools, iDocId, iResult);
                oDocDetails.CallForWfDetals = true;
                Cursor.Current = Cursors.Default;
                oDocDetails.ShowDialog();
                oDocDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oDocDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowDocumentDetails", "Framework"); }
                catch { }
            }
        }
        #endregion
       
        #region "Document Methods"
        /// <summary>
        /// Thin wrapper that forwards every argument to DocumentTools.Add and returns its code.
        /// Exceptions thrown by that call are swallowed and the method returns -1.
        /// </summary>
        public int Add(Int32 viOrderID, ref Int32 riDocID, ref Int32 riWorkflowStarted,bool IsCorrespondence, ref System.Data.DataSet oDsCorDet,int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int Mail_ID,int iParentDoc_id, string sDocNo, ref string rsErr, System.Collections.Specialized.StringCollection scFileList = null)
        {
            int iRetValue=-1;
            // The DocumentTools instance is built outside the try, so an exception from its
            // constructor does reach the caller.
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRetValue = oDocTools.Add(viOrderID, ref riDocID, ref riWorkflowStarted, IsCorrespondence, ref oDsCorDet, iGroupCorMailId, iParentCorMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref Mail_ID, iParentDoc_id, sDocNo, ref rsErr, scFileList);
            }
            catch { }
            return (iRetValue);
        }

        /// <summary>
        /// Builds internal and external download links for the given files through a dialog, using
        /// the server's external Atom URL and the configured guest account. When both links come
        /// back it mails them. It returns 1 after the dialog is confirmed and -1 on cancel or
        /// error.
        /// </summary>
        public int CreateAtomDownloadLink(string sFileIds,string sError,int iObject_Type, string sObjectIds, DataSet oDsObjectDetails)        
        {
            int iResult = -1;
            string sMsg = string.Empty;
            string[] sSqlQuery = new string[2];
            DataSet oDs = new DataSet();
            string sGustUserLogin = string.Empty;
            string sGustUserPWD = string.Empty;
            try
            {
                // Two queries are run in one GetData call: table 0 holds the native server's
                // external Atom URL, and table 1 holds the guest login name and its password.
                sSqlQuery[0] = "*,SELECT EXTERNAL_ATOM_URL FROM SERVER_MST SM INNER JOIN SYS_CONFIG SC ON SM.SERVER_ID=SC.NATIVE_SERVER_ID";
                sSqlQuery[1] = "*,SELECT GUEST_USER_LOGIN_NAME,PASSWORD FROM SYS_CONFIG INNER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME=SYS_CONFIG.GUEST_USER_LOGIN_NAME";
                // Any GetData result other than 1 is turned into an exception whose text is the
                // returned message.
                if (oTools.GetData(oTools.Native, sSqlQuery, ref oDs, ref sMsg) != 1)
                    throw (new System.ApplicationException(sMsg));
                // If table 0 is missing or has no rows, the whole block is skipped and the method
                // returns -1 without showing any message.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // A null or blank URL stops the method with the M_9396 message.
                    if (oDs.Tables[0].Rows[0]["EXTERNAL_ATOM_URL"] == System.DBNull.Value || oDs.Tables[0].Rows[0]["EXTERNAL_ATOM_URL"].ToString().Trim().Length == 0)
                    {
                        throw (new System.ApplicationException(MsgManager.GetMessage("M_9396")));
                    }
                    // This throws when table 1 is missing, has no rows, has a null login, or has a
                    // login that is blank after trimming.
                    if (!(oDs.Tables.Count >= 2 && oDs.Tables[1].Rows.Count > 0 && oDs.Tables[1].Rows[0]["GUEST_USER_LOGIN_NAME"] != System.DBNull.Value) || oDs.Tables[1].Rows[0]["GUEST_USER_LOGIN_NAME"].ToString().Trim().Length == 0)
                    {
                        throw (new System.ApplicationException("Guest User is not configured."));
                    }
                    sGustUserLogin = oDs.Tables[1].Rows[0]["GUEST_USER_LOGIN_NAME"].ToString();
                    sGustUserPWD = oDs.Tables[1].Rows[0]["PASSWORD"].ToString();
                    // This local variable shadows the oUtiMailTools field; the field is left
                    // untouched.
                    Utilities.MailTools oUtiMailTools = new Utilities.MailTools(ref oTools);
                    frmCreateDocumentWebURL ofrm = new frmCreateDocumentWebURL(this.oTools);
                    ofrm.FileId=sFileIds;
                    ofrm.AtomHostUrl=oDs.Tables[0].Rows[0]["EXTERNAL_ATOM_URL"].ToString();
                    ofrm.GustUserLogin=sGustUserLogin;
                    ofrm.GustUserPWD=sGustUserPWD;
                    ofrm.ObjectIds = sObjectIds;
                    ofrm.ObjectType = iObject_Type;
                    ofrm.ObjectDetaiils = oDsObjectDetails;
                    
                    // The dialog is modal, and the links are read from its properties only after
                    // it closes.
                    ofrm.ShowDialog();
                    // Cancelling returns -1 straight away, so no mail is sent.
                    if (!ofrm.iOkClick) return -1;
                    string sInternalUrl = ofrm.InternalUrl;
                    string sExternalUrl = ofrm.ExternalUrl;
                    // The mail is sent only when both links are non-blank after trimming; if
                    // either is empty, the method still goes on to return 1.
                    if (sInternalUrl.Trim().Length > 0 && sExternalUrl.Trim().Length > 0)
                    {
                        // The form hands each URL as its link already (<a href=...>description</a>).
                        string sMailMessage = "Internal: </br></br></br> " + sInternalUrl + "\r\n" +
                                                "External: </br></br></br> " + sExternalUrl;
                        // SendOLMail writes its own status into sMsg and iResult, but iResult is
                        // set to 1 on the next line whatever it reported.
                        oUtiMailTools.SendOLMail(oTools.UserName + " " + WMsg.MsgManager.GetMessage("M_9526"), sMailMessage, ref sMsg, ref iResult);
                    }                    
                    iResult =1;
                }
            }
            catch(System.Exception exc)
            {
                // sError is a value parameter, so this assignment does not reach the caller; the
                // message reaches the user only through the box below.
                iResult = -1;
                sError = exc.Message.ToString();
                if (exc.Message.Length > 0)
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return iResult;
        }

        /// <summary>
        /// Forwards a document creation inside a WBS task to DocumentTools.Add_InWBS. The four
        /// predefined revision arguments are packed into one DocumentTaskRevsionData object first.
        /// Exceptions from the call give -1.
        /// </summary>
        public int Add_InWBS(Int32 iTaskID, Int32 iTaskRevNo, Int32 viOrderID, ref Int32 riDocID, Int32 iPredefined_RevisionNo,Int32 iPredefined_MajorNumber,Int32 iPredefined_MinorNumber, string sPredefined_UserRevisionNumber, bool IsCorrespondence, int iPreventWF, ref System.Data.DataSet oDsCorDet,int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int MailID, int iParentDoc_id, string sDocNo, ref string rsErr)
        {
            int iRetValue=-1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                // The four values are passed to the data object in the order revision, major,
                // minor, user revision string.
                DocumentTools.DocumentTaskRevsionData oTaskRevData = new DocumentTools.DocumentTaskRevsionData(iPredefined_RevisionNo , iPredefined_MajorNumber, iPredefined_MinorNumber, sPredefined_UserRevisionNumber);
                iRetValue = oDocTools.Add_InWBS(iTaskID, iTaskRevNo, viOrderID, ref riDocID, oTaskRevData, IsCorrespondence, iPreventWF, ref oDsCorDet, iGroupCorMailId, iParentCorMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref MailID, iParentDoc_id, sDocNo, ref rsErr);
            }
            catch { }
            return (iRetValue);
        }

        /// <summary>
        /// Forwards a correspondence-level document creation to
        /// DocumentTools.AddCorrespondenceLevel; an exception from that call gives -1.
        /// </summary>
        public int AddCorrespondenceLevel(int iOrderid, ref int IDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int imailDirection, int iGeno_key,ref int MailID,int iParentId, string sDocNo, ref string rsErr)
        {
            int iRetValue=-1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRetValue = oDocTools.AddCorrespondenceLevel(iOrderid, ref IDocID, iParentMailId, iGroupMailId, sGroupCaption, imailDirection, iGeno_key, ref MailID, iParentId, sDocNo, ref rsErr);
            }
            catch { }
            return (iRetValue);

        }

        /// <summary>
        /// Forwards a reply to existing correspondence identified by a document ID string, with an
        /// optional DataSet of correspondence IDs; an exception from the call gives -1.
        /// </summary>
        public int AddExisitingCorrespondenceReply(string sDoc_ID, ref string sErr, DataSet oDsCorrId = null) 
        {
            int iRetVal = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRetVal = oDocTools.AddExisitingCorrespondenceReply(sDoc_ID, ref sErr, oDsCorrId);
            }
            catch { }
            return (iRetVal);
        }

        /// <summary>
        /// Lets DocumentTools fill roDs with the selected documents, allowing more than one pick
        /// only when bAllowMultiSelection is true; an exception from the call gives -1.
        /// </summary>
        public int Get_Documents(ref System.Data.DataSet roDs, ref string rsErr, bool bAllowMultiSelection)
        {
            int iRetVal = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRetVal = oDocTools.Get_Documents(ref roDs, ref rsErr, bAllowMultiSelection);
            }
            catch { }
            return iRetVal;
        }
        #endregion

        #region"correspondence"
        /// <summary>
        /// Overload that names the document, mail, parent, group and object explicitly and can hand
        /// back reply data through oDsReply; an exception from the call gives -1.
        /// </summary>
        public int AddExisitingCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, ref DataSet oDsReply, ref string sErr) 
        {
            int iRetVal = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools); ;
            try
            {
                iRetVal = oDocTools.AddExisitingCorrespondenceReply(iDoc_ID, iMail_ID, iParentMailId, iGroupMailId, sGroupCaption, iObject_type, iObject_ID, ref  oDsReply, ref sErr);
            }
            catch { }
            return (iRetVal);
        }
        /// <summary>
        /// Forwards a new correspondence reply linked to an object and its revision number to
        /// DocumentTools; an exception from the call gives -1.
        /// </summary>
        public int AddCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID,int iObjRevNo, ref string rsErr)
        {
            int iRetVal = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRetVal = oDocTools.AddCorrespondenceReply(iDoc_ID, iMail_ID, iParentMailId, iGroupMailId, sGroupCaption, iObject_type, iObject_ID, iObjRevNo, ref rsErr);
            }
            catch { }
            return (iRetVal);
        }
        /// <summary>
        /// Opens the correspondence dialog modally for an existing document and swallows any
        /// exception.
        /// </summary>
        public void ShowCorrespondence(int iDoc_ID)
 		{ 
			try 
			{ 
				Correspondence.frmNewCorrespondence ofrm=new Correspondence.frmNewCorrespondence(ref this.oTools);
                 ofrm.DocumentID   =iDoc_ID;
                 
                ofrm.ShowDialog();  
         	}
         	catch{} 
     	}
        /// <summary>
        /// Opens the correspondence dialog with reference data and a key. After the dialog closes,
        /// it copies the form's DocumentID into iDoc_ID. On an exception, iDoc_ID keeps the value
        /// the caller passed in.
        /// </summary>
        public void ShowCorrespondence(DataSet oDsRef, int iGeno_Key,ref int iDoc_ID)
        {
            try
            {
                Correspondence.frmNewCorrespondence ofrm = new Correspondence.frmNewCorrespondence(ref this.oTools);
                ofrm.ODsRef = oDsRef;
                ofrm.DocGenKey = iGeno_Key;
                ofrm.ShowDialog();
                // The ID is read after the modal dialog closes, so it is whatever the form holds
                // at that point.
                iDoc_ID = ofrm.DocumentID;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Opens the meeting-minutes dialog for iMOM_ID using the Tools passed in as roTools, not
        /// the stored oTools.
        /// </summary>
        public int ShowMOM(int iMOM_ID, ref Shared.Tools roTools, ref string rsError)
        {
            try
            {
                MOM.frmMOM ofrm = new MOM.frmMOM(ref roTools, iMOM_ID);
                ofrm.CalledFromDocUsageInfo = true;
                ofrm.ShowDialog();

                // This returns 1 whenever the dialog opened and closed without an exception,
                // whatever the user did in it.
                return 1;
            }
            catch (System.Exception exc)
            {
                rsError = exc.Message;
                return -1;
            }
        }
        #region Document and Task Details call from Workspace
        /// <summary>
        /// Opens a new modal task-details dialog for iTaskId, flagged as called from the workspace.
        /// </summary>
        public void ShowTaskDetails(int iTaskId, int iOperationMode)
        {
            try
            {                
                Shared.UIOperations oUIOperations = new Shared.UIOperations();
                Cursor.Current = Cursors.WaitCursor;
                oTaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools);
                oTaskDetails.iTask_ID = iTaskId;
                oTaskDetails.iCalledFromWS = 1;                
                oTaskDetails.iCalledSend = 1;
                oTaskDetails.bCalledFromTask = true;
                oTaskDetails.CallForWfDetals = true;
                // Only iOperationMode 2 opens the task for editing. Any other value, for example 1
                // or 0, opens it in CREATE mode.
                if (iOperationMode == 2)
                    oTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.EDIT;
                else
                    oTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.CREATE;
                Cursor.Current = Cursors.Default;
                oTaskDetails.ShowDialog();
                oTaskDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oTaskDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowTaskDetails", "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Opens the BOM property view for iBOMId under the title "BOM-" plus sObjNo. It first
        /// checks BOM view rights, the BOM-to-part lookup, and the part owner rights; any refusal
        /// shows a message and returns without opening the view.
        /// </summary>
        public void ShowBOMDetails(int iBOMId,string sObjNo)
        {
            try
            {
                Shared.UIOperations oUIOperations = new Shared.UIOperations();
                Cursor.Current = Cursors.WaitCursor;
                // iGeno_Key starts at 1 and iBom_Category at 0. These defaults remain if
                // GetBOMCategoryGenoKey does not fill them, and its return code is not checked.
                int iBOM_ID = 0;
                int iGeno_Key = 1;
                int iBom_Category = 0;
                string msg = string.Empty;
                string sMsg = string.Empty;
                int iPartId = 0;
                // A return below 1 means no open window has this title, so only then is a new view
                // built; otherwise the method does nothing further.
                if (oUIOperations.ShowExistingForm("BOM-" + sObjNo) < 1)
                {
                   
                        WBizLogics.CBom oBomLogic = new WBizLogics.CBom();
                        sMsg = string.Empty;
                        oBomLogic.GetBOMCategoryGenoKey(iBOMId, ref iBom_Category, ref iGeno_Key, ref sMsg);
                        WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
                        // The VIEW_BOM right is checked against the current login. A refusal shows
                        // M_4813 and returns before any form is built.
                        if (!oSec.SM_CheckSecurity((int)Shared.NucleusEnumerators.Nucleus_Objects.BOM, iBOMId, oTools.LoginName, (int)WSecurity.CSecurity.SecurityAccess.VIEW_BOM, ref sMsg))
                        {                                                        
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4813"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        string BOMCategory = string.Empty;
                        // A failed part lookup shows M_6064 and stops the method. When the lookup
                        // succeeds but the part-details call fails, the owner check below is
                        // skipped and the view still opens.
                        if (oBomLogic.GetPartGenokeyByBOM(iBOMId, out iBOM_ID, out BOMCategory, out msg) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                        {
                            if (oBomLogic.GetPartDetailsByBOM(iBOMId, out iBOM_ID, out iPartId, out BOMCategory, out msg) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                            {
                                
                                if (!oSec.SM_CheckSecurity((int)Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, (int)WSecurity.CSecurity.SecurityAccess.GETSTPARTOWNER, ref sMsg))
                                {
                                    // The BOM category text is appended to the M_4816 message and
                                    // closed with ")." to complete the sentence.
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4816") + BOMCategory + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }                                
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        BOM.frmBOMPropertyValues ofrmBOMcategory = new BOM.frmBOMPropertyValues(ref oTools);
                        // Category 0 maps to ENG and any other value to MFG. This throwaway form
                        // instance only carries that value to the view created below.
                        if (iBom_Category == 0)
                        {
                            ofrmBOMcategory.BOMCategory = WBizLogics.CEnum.BOMCategory.ENG;
                        }
                        else
                        {
                            ofrmBOMcategory.BOMCategory = WBizLogics.CEnum.BOMCategory.MFG;
                        }
                        oBOMDetails = new BOM.frmBOMPropertyValues(ref oTools, WBizLogics.CEnum.Action.VIEW);
                        oBOMDetails.BOMCategory = ofrmBOMcategory.BOMCategory;
                        Cursor.Current = Cursors.Default;
                        oBOMDetails.GenoKey = iGeno_Key;
                        oBOMDetails.BOM_ID = iBOMId;
                        oBOMDetails.WS_CalledFromWorkspace = 1;
                        // This is the title that ShowExistingForm looks for, so a second call with
                        // the same sObjNo while the dialog is open finds it and does not open
                        // another.
                        oBOMDetails.Text = "BOM-" + sObjNo;
                        oBOMDetails.ShowDialog();
                        oBOMDetails.Close();
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        oBOMDetails.BringToFront();
                
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                }
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "", "ShowBOMDetails", "Framework"); }
                catch { }
            }
        }
        #endregion
    }
}
