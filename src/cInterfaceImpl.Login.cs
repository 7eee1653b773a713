/*
 * Implements part of the Shared.IShowObjects interface: modal WinForms dialogs for selecting a
 * specter, sending a workflow task, comparing dashboards, check-in and check-out comments,
 * timesheet views and unhiding workspace items, plus the login, logout and session-idle logic.
 * Each dialog method builds its form from the shared oTools object and the caller's data, shows it
 * or runs its work silently, and then copies the form's results back through ref parameters. The
 * three Login overloads call the access-control gateway, record the outcome in
 * oTools.LoginSuccessStatus, and on success call GetNextIdleTime so that oTools.NextIdleTime holds
 * the session expiry in local-clock terms. Logout ends the gateway session for a token.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WelleRa
{
    internal partial class cInterfaceImpl:Shared.IShowObjects
    {
        /// <summary>
        /// Lets the user pick one specter from oDsSpecter and then cuts oDsSpecter's first table
        /// down, in place, to the rows linked to that pick. bOK is false if the dialog was not
        /// confirmed and true once a pick exists; on an exception it keeps whatever value it had,
        /// and the error is shown and logged.
        /// </summary>
        public void ViewSpecter(ref DataSet  oDsSpecter, ref bool bOK)
        {
            try
            {
                int iDocId_Asso = -1;
                int iFileId_Asso = -1;
                string sFileExt_Asso = string.Empty;
                Document.frmSelectSpecterForSignature oFrmSlctSptr = new Document.frmSelectSpecterForSignature(ref oTools);
                // The document id comes from the first row, so an empty first table throws here
                // and ends in the catch with the data unchanged.
                oFrmSlctSptr.IDOC_ID = Convert.ToInt32(oDsSpecter.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString());
                oFrmSlctSptr.GridData = oDsSpecter;
                oFrmSlctSptr.ShowDialog();
                // Leaving without OK returns before any row is touched, so the caller's dataset
                // stays complete.
                if (oFrmSlctSptr.IsOKclicked == false)
                {
                    bOK = false;
                    return;
                }

                bOK = true;
                iDocId_Asso = oFrmSlctSptr.SelectedSpecter;
                iFileId_Asso = oFrmSlctSptr.SelectedSpecterFileID;
                sFileExt_Asso = System.IO.Path.GetExtension(oFrmSlctSptr.SelectedFilename);


                // The rows are selected from a copy because the original table is cleared next;
                // rows taken from the original would be removed by that Clear before they could be
                // imported.
                DataSet oDsTempSpecter = new DataSet();
                oDsTempSpecter = oDsSpecter.Copy();

                // For example, a selected specter of 42 gives the filter "DOC_ID_ASSO=42", and
                // only rows with that value survive.
                DataRow[] rowSpecter = oDsTempSpecter.Tables[0].Select("DOC_ID_ASSO=" + iDocId_Asso);
                oDsSpecter.Tables[0].Rows.Clear();
                DataTable dtTemp = new DataTable(); 
                if (rowSpecter != null && rowSpecter.Length != 0)
                {
                    foreach (DataRow row in rowSpecter)
                    {
                        oDsSpecter.Tables[0].ImportRow(row);
                    }
                }
                // AcceptChanges marks the imported rows as unchanged, so the reduced table does
                // not look like pending edits to the caller.
                oDsSpecter.AcceptChanges();
            }
            catch (Exception Ex)
            {
                // The message is shown before logging; a failure of the log call itself is
                // swallowed so it cannot escape this method.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", "ViewSpecter", @"Framework");
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Opens the workflow send window for a single task and returns ShowWorkFlow's result, or
        /// -1 when no workflow details are found, no rows come back or any step fails. Errors are
        /// logged and sErr may carry the reason.
        /// </summary>
        public int SentTask(int iTaskId, ref string sErr)
        {
            int iRetVal = -1;
            WorkBreakdown.WBSTools oWBS = new WorkBreakdown.WBSTools(ref oTools);
            System.Collections.Generic.List<string> lstTasks = new System.Collections.Generic.List<string>();
            lstTasks.Add(iTaskId.ToString());
            DataSet setTasks = new DataSet();
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);

            int selSequence = -1;
            DataRow[] oRows = null;

            try
            {
                // The gateway takes a list of task ids; here it always holds exactly the one
                // requested task.
                if (oWBS.GetWorkFolwDetails(lstTasks, ref setTasks, ref sErr) > 0)
                {

                    if (setTasks != null && setTasks.Tables.Count > 0 && setTasks.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToString turns a DBNull SEQUENCE into an empty string, so a
                        // missing sequence falls to -1 instead of throwing in ToInt32.
                        if (Convert.ToString(setTasks.Tables[0].Rows[0]["SEQUENCE"]) != string.Empty)
                        {
                            oCommonSearch.iSelectedSequence = Convert.ToInt32(setTasks.Tables[0].Rows[0]["SEQUENCE"].ToString());
                        }
                        else
                        {
                            oCommonSearch.iSelectedSequence = -1;
                        }

                        // Selects every row that is not a workspace-preview route; removing them
                        // leaves only preview routes to send.
                        oRows = setTasks.Tables[0].Select("ROUTE_SUB_TYPE <> " + (int)Shared.IntDetails.WorkFlowRouteTypesEnum.WORKSPACE_PREVIEW);
                        if (oRows != null && oRows.Length != 0)
                        {
                            // Select returns a separate array, so removing its rows from the table
                            // while looping does not skip entries.
                            for (int i = 0; i < oRows.Length; i++)
                            {
                                setTasks.Tables[0].Rows.Remove(oRows[i]);
                            }
                            setTasks.AcceptChanges();
                        }


                        iRetVal = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlow,
                                                             setTasks, Workflow.cWorkFlow.SendUIOption.DefaultSend,
                                                             ref selSequence, ref sErr);
                        // A -1 from the send window is turned into an exception so that the catch
                        // logs sErr and the method returns -1.
                        if (iRetVal == -1)
                            throw new Exception(sErr);
                    }

                }
            }
            catch (Exception e)
            {
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "SentTask", "cInterfaceImpl", "Framework");
                }
                catch
                { }
            }
            return iRetVal;
        }

        /// <summary>
        /// Shows the compare dashboard for one WBS and order, comparing the given source and
        /// destination values; nothing is returned.
        /// </summary>
        public void ShowCompareDashBoard(ref Shared.Tools roTools, int iWBS_ID, int iSourceValue, int iDestinationValue, int iOrderId)
        {
            Dash_Board.frmCompareDashBoard frmCmpDashbrd = new Dash_Board.frmCompareDashBoard(ref roTools, iWBS_ID, iSourceValue, iDestinationValue, iOrderId);
            frmCmpDashbrd.ShowDialog();
        }


        /// <summary>
        /// Runs check-in for one document, either through the dialog or silently, and hands the
        /// form's results back through the ref parameters. bKeepCo_Status needs at least two
        /// entries: index 0 picks the silent path and index 1 is passed to the form as its
        /// keep-checked-out setting.
        /// </summary>
        public void ShowCheckinComments_Form(ref Shared.Tools roTools, ref DataSet roDs, int viDocID, DataSet oDsXrefSet, DataSet oDsNucleusDoc,
                                             int iOrderID, ref string sCheckoutPath_DT, ref DataSet coDs_DT, ref bool bReplaceCancelled,
                                             int iCheck, ref DataTable oDtCheckinDetails, 
                                             bool[]  bKeepCo_Status /* For caching check in/out window settings set by the user in the user settings interface */)
        {            
            Document.frmCheckInComments frmCheckincmmt = new Document.frmCheckInComments(ref roTools, ref roDs, viDocID);

            // Cross-references are handed to the form only when iCheck is 1; for any other value
            // the form does not get oDsXrefSet from here.
            if (iCheck == 1)
            {
                frmCheckincmmt.oDsXrefsSet = oDsXrefSet;
            }

            frmCheckincmmt.NucleusDocDetails = oDsNucleusDoc;
            frmCheckincmmt.OrderId = iOrderID;
            
            frmCheckincmmt.bKeepCo_Status_ChkinCmmt = bKeepCo_Status[1];

          
            // With the cached setting on, the form's load and check-in steps run directly without
            // showing the window, in that order; the load step has to run before the check-in
            // step.
            if (bKeepCo_Status[0])
            {
                frmCheckincmmt.CheckinCommentLoad_Main();
                frmCheckincmmt.CheckinFileMain();
            }
            else
            {
                frmCheckincmmt.ShowDialog();
            }
            
            // Clone copies only the schema and Merge then adds the rows, so the caller receives
            // its own table rather than the form's.
            oDtCheckinDetails = frmCheckincmmt.oDtCheckinDetails.Clone();
            oDtCheckinDetails.Merge(frmCheckincmmt.oDtCheckinDetails);
            
            sCheckoutPath_DT = frmCheckincmmt.sCheckiFileTodelete;
            coDs_DT = frmCheckincmmt.coDs;
            bReplaceCancelled = frmCheckincmmt.bReplaceCancelled;
        }

        /// <summary>
        /// Prepares and runs check-out for one document, via the dialog or silently, and returns
        /// the form's result dataset and DialogResult. A Fail from the check-out prerequisites
        /// throws to the caller, since there is no catch here, and a failed document-level query
        /// returns early without setting either output.
        /// </summary>
        public void ShowCheckOutComments_Form(ref Shared.Tools roTools, ref DataSet roDs, int viDocID, 
                                              bool bChkOutWindowCache_Status /* For caching check in/out window settings set by the user in the user settings interface */, 
                                              ref DataSet coDs_DT, ref DialogResult DialogResult_ref)
        {
            string sLogFilePath = string.Empty;
            Document.frmCheckOutComments frmchkoutCmmt = new Document.frmCheckOutComments(ref roTools, ref roDs, viDocID);
            ///Start Case Number-8162

            ///Loading the document level setting which has increment revision no on replace.
            DataSet oDSDocLevelData = null;
            int iIncIntDocLevelIfnoOnRep = 0;
            int iGetoDsRow = -1;
            string[] sQueryToRun = new string[1];
            string sErrorMsg = string.Empty;
            DataSet roDsNu = new DataSet();
            string sErr = string.Empty;
            Nucleus_GateWay.cDocument nucDocument = null;
            int iIncrIntRev = -1;
            int iIncrUserRev = -1;
            Shared.NucleusEnumerators.ReturnCode_Nucleus nReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.None;
            // The gateway is built from the class's oTools, not from the roTools argument.
            nucDocument = new Nucleus_GateWay.cDocument(ref oTools);
            nReturn = nucDocument.CheckoutPrerequisites(viDocID, ref roDsNu, ref sErr);
            if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail)
            {
                throw new Exception(sErr);
            }
            if (roDsNu != null && roDsNu.Tables.Count > 0 && roDsNu.Tables[0].Rows.Count > 0)
            {
                // TryParse writes 0 when a value is not numeric, and with no rows the values stay
                // -1; either way only an exact 1 turns a flag on below.
                Int32.TryParse(roDsNu.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString(), out iIncrIntRev);
                Int32.TryParse(roDsNu.Tables[0].Rows[0]["USER_REVISION_REQUIRED"].ToString(), out iIncrUserRev);
            }
            if (iIncrIntRev == 1)
                frmchkoutCmmt.iIncrIntRev = 1;
            else
                frmchkoutCmmt.iIncrIntRev = 0;

            // USER_REVISION_REQUIRED of 1 both requires a user revision increment and lets the
            // user override it; any other value clears both.
            if (iIncrUserRev == 1)
            {
                frmchkoutCmmt.iAllowUserRevOverride = 1;
                frmchkoutCmmt.iIncrUserRev = 1;
            }
            else
            {
                frmchkoutCmmt.iAllowUserRevOverride = 0;
                frmchkoutCmmt.iIncrUserRev = 0;
            }
            //If Project Level Setting for 'Incr Int Rev On Rep Dwg' is Selected Allow the user to update revision. Else follow restrictions.
            if (roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
            {
                // GENO_KEY from the caller's first row decides whether a document-level setting is
                // read; a key of 0 or less, or no rows, skips the query.
                iGetoDsRow = Convert.ToInt32(roDs.Tables[0].Rows[0]["GENO_KEY"].ToString());
            }
            if (iGetoDsRow > 0)
            {
                oDSDocLevelData = new DataSet();
                sQueryToRun[0] = @"*" + ",SELECT INC_REV_NO_ON_REPLACE FROM DP_LEVEL_DOC WHERE GENO_KEY="
                + iGetoDsRow + @"";
                // iGetoDsRow is reused here to hold GetData's return code, no longer the key.
                iGetoDsRow = oTools.GetData(oTools.Native, sQueryToRun, ref oDSDocLevelData, ref sErrorMsg);
                if (iGetoDsRow == -1)
                {
                    return;
                }
                if (oDSDocLevelData != null && oDSDocLevelData.Tables.Count > 0 && oDSDocLevelData.Tables[0].Rows.Count > 0)
                {
                    iIncIntDocLevelIfnoOnRep = Convert.ToInt32(oDSDocLevelData.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString());
                    // A setting of 2 only grants the user override; it does not change iIncrIntRev
                    // or iIncrUserRev set above.
                    if (iIncIntDocLevelIfnoOnRep == 2)
                    {
                        frmchkoutCmmt.iAllowUserRevOverride = 1;
                    }
                }
            }
            ///End Case Number-8162
            if (bChkOutWindowCache_Status)
            {
                // The load step fills sLogFilePath; when it stays empty the silent path cannot
                // continue and the dialog is shown instead of the direct check-out.
                frmchkoutCmmt.CheckOutComments_Load_Main(ref sLogFilePath);
                if (sLogFilePath == string.Empty)
                {
                    frmchkoutCmmt.ShowDialog();
                }
                else
                {
                    frmchkoutCmmt.CheckoutFile_Main();                    
                }
            }
            else
            {
                frmchkoutCmmt.ShowDialog();
            }
            
            // Both outputs are read after the form finishes, whichever of the three paths ran.
            coDs_DT = frmchkoutCmmt.coDs;
            DialogResult_ref = frmchkoutCmmt.DialogResult;
        }

        /// <summary>
        /// Shows the timesheet view customizer for the MyDay and MonthlyTimesheet forms and returns
        /// the selected view's name and id. They are read from the form however the dialog was
        /// closed.
        /// </summary>
        public void TimesheetCustomizationView(ref Shared.Tools roTools, ref string sViewName, ref int iViewID)
        {
            Timesheet.frmCustomiseTimesheetViews oFrmCusTimesheetView = 
                new Timesheet.frmCustomiseTimesheetViews(ref oTools, (int)Shared.IntDetails.eFormID.MyDay, (int)Shared.IntDetails.eFormID.MonthlyTimesheet);            
            oFrmCusTimesheetView.ShowDialog();

            sViewName = oFrmCusTimesheetView.sViewName;
            iViewID = oFrmCusTimesheetView.iSelViewID;
        }

        /// <summary>
        /// Shows the unhide window for the given module value only when the form reports hidden
        /// objects; otherwise nothing is displayed.
        /// </summary>
        public void UnHideWorkspaceDetails(ref Shared.Tools roTools, int iModValue)
        {
            frmUnhidePF frmUnHide = null;
            frmUnHide = new frmUnhidePF(ref oTools, iModValue);
            if (frmUnHide.HiddenObj_Exists)
            {
                frmUnHide.ShowDialog();
            }
        }

        /// <summary>
        /// Sets a static flag on the workspace preview form, so it is shared by every preview
        /// instance in the process.
        /// </summary>
        public void SetWSPreviewCancel()
        {
            Workflow.frmWorkspacePreview.bCancel = true;
        }

        /// <summary>
        /// Logs in with server, user name and password and returns the gateway Success value, 1
        /// when the user is not allowed, or -1 on failure, with the reason in rsError. Success also
        /// updates oTools with the login name, idle time and any forced password change.
        /// </summary>
        public int Login(int iServerID, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError)
        {
            string sMinutesLeft = string.Empty;
            string sSessionExpiryTime = string.Empty;
            string sServiceError = string.Empty;
            DateTime oNextIdleTime = oTools.NextIdleTime;

            System.DateTime dtNextIdleTime = new DateTime();
            int iRetVal = -1;
            string sErr = string.Empty;

            try
            {
                Nucleus_GateWay.cAccessControl oAC = new Nucleus_GateWay.cAccessControl(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus nReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.None;

                // The status is cleared before the call, so every path except a successful login
                // leaves it false.
                oTools.LoginSuccessStatus = false;
                nReturn = oAC.Login(iServerID, sLoginName, sPassword, sWorkStationId, sWorkStationName, ref sToken, ref sLoginId, ref iActionFlag, ref sLanguage, ref rsError);
                // A Fail result always becomes an exception; the gateway's message is kept when
                // there is one, otherwise a generic message is used.
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                else if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length == 0)
                {
                    throw new Exception("Failed to login.");
                }
                else if (iActionFlag == (int)Shared.IntDetails.UserLoginAction.NOT_ALLOWED)
                {
                    // A NOT_ALLOWED action flag returns 1 before the Success branch, so
                    // LoginSuccessStatus stays false and no idle time is set. This check comes
                    // after the Fail checks, so a failed call never reaches it.
                    return 1;
                }
                else if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iRetVal = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
                    oTools.LoginSuccessStatus = true;

                    // When the idle-time lookup fails, oTools.NextIdleTime keeps its earlier value
                    // rather than GetNextIdleTime's two-minute fallback.
                    if (GetNextIdleTime(ref dtNextIdleTime, ref sMinutesLeft) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        oTools.NextIdleTime = dtNextIdleTime;
                    }
                    // The stored login name is trimmed and upper-cased, so later comparisons
                    // against oTools.LoginName must use that form.
                    if (iActionFlag == (int)Shared.IntDetails.UserLoginAction.ALLOWED)
                    {
                        oTools.LoginName = sLoginName.Trim().ToUpper();

                        string sFlag = string.Empty;
                        oTools.GetFieldValue(@"SELECT 1 FROM USER_MSTR WHERE TEMP_PASSWORD IS NOT NULL AND LOGIN_NAME=N'" + oTools.CompileSQL(sLoginName.Trim()) + "'", ref sFlag, ref sErr);

                        // The query yields 1 only when the user still has a temporary password,
                        // which forces the change-password dialog with cancelling disabled by
                        // iAllowCancel = 0.
                        if (sFlag.Trim().Equals("1"))
                        {
                            Utilities.frmChangePassword frmChngPwd = new Utilities.frmChangePassword(ref oTools, sLoginName.Trim(), "", 0);
                            frmChngPwd.iAllowCancel = 0;
                            frmChngPwd.bCallForChangeTempPwd = true;
                            frmChngPwd.ShowDialog();
                            // Cancelling sets the result to -1 and throws; the catch then copies
                            // the message into rsError and clears LoginSuccessStatus, so the
                            // successful gateway login is reported as a failure.
                            if (frmChngPwd.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                            {
                                if (sSessionExpiryTime.Length == 0)
                                {
                                    iRetVal = -1;
                                    throw new Exception("Failed to reset temporary password.");
                                }
                            }
                            // Reached only when the dialog was not cancelled, and tells the rest
                            // of oTools that the password was changed during this login.
                            oTools.bPasswordChanged = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rsError = e.Message;
                // Status is cleared only when the result is -1; a result already set to Success
                // keeps LoginSuccessStatus true.
                if (iRetVal == -1)
                    oTools.LoginSuccessStatus = false;
            }
            return iRetVal;

        }

        /// <summary>
        /// One-time-code login that also takes the user id; the outcome and its effects on oTools
        /// follow the password overload. Unlike that overload, a NOT_ALLOWED action flag does not
        /// return 1; any flag other than ALLOWED just skips the temporary-password check.
        /// </summary>
        public int Login(int iServerID, string sOTP, int iUserId, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError)
        {
            string sMinutesLeft = string.Empty;
            string sSessionExpiryTime = string.Empty;
            string sServiceError = string.Empty;
            DateTime oNextIdleTime = oTools.NextIdleTime;

            System.DateTime dtNextIdleTime = new DateTime();

            int iRetVal = -1;
            string sErr = string.Empty;

            try
            {
                Nucleus_GateWay.cAccessControl oAC = new Nucleus_GateWay.cAccessControl(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus nReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.None;

                oTools.LoginSuccessStatus = false;
                nReturn = oAC.Login(iServerID,sOTP, iUserId, sLoginName, sPassword, sWorkStationId, sWorkStationName, ref sToken, ref sLoginId, ref iActionFlag, ref sLanguage, ref rsError);
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                else if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length == 0)
                {
                    throw new Exception("Failed to login.");
                }

                // The gateway result is checked again here because the Fail branches above throw;
                // anything other than Success returns -1.
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iRetVal = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
                    oTools.LoginSuccessStatus = true;

                    if (GetNextIdleTime(ref dtNextIdleTime, ref sMinutesLeft) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        oTools.NextIdleTime = dtNextIdleTime;
                    }
                    if (iActionFlag == (int)Shared.IntDetails.UserLoginAction.ALLOWED)
                    {
                        oTools.LoginName = sLoginName.Trim().ToUpper();

                        string sFlag = string.Empty;
                        oTools.GetFieldValue(@"SELECT 1 FROM USER_MSTR WHERE TEMP_PASSWORD IS NOT NULL AND LOGIN_NAME=N'" + oTools.CompileSQL(sLoginName.Trim()) + "'", ref sFlag, ref sErr);

                        if (sFlag.Trim().Equals("1"))
                        {
                            Utilities.frmChangePassword frmChngPwd = new Utilities.frmChangePassword(ref oTools, sLoginName.Trim(), "", 0);
                            frmChngPwd.iAllowCancel = 0;
                            frmChngPwd.bCallForChangeTempPwd = true;
                            frmChngPwd.ShowDialog();
                            if (frmChngPwd.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                            {
                                if (sSessionExpiryTime.Length == 0)
                                {
                                    iRetVal = -1;
                                    throw new Exception("Failed to reset temporary password.");
                                }
                            }
                            oTools.bPasswordChanged = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rsError = e.Message;
                if (iRetVal == -1)
                    oTools.LoginSuccessStatus = false;
            }
            return iRetVal;

        }


        /// <summary>
        /// Login by one-time code and user name only, with no action flag and no temporary-password
        /// check. It returns the gateway Success value or -1, sets LoginSuccessStatus and refreshes
        /// the idle time on success.
        /// </summary>
        public int Login(int iServerID, string sOTP, string sLoginName, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId,  ref string sLanguage, ref string rsError)
        {
            string sMinutesLeft = string.Empty;
            string sSessionExpiryTime = string.Empty;
            string sServiceError = string.Empty;
            DateTime oNextIdleTime = oTools.NextIdleTime;

            System.DateTime dtNextIdleTime = new DateTime();

            int iRetVal = -1;
            string sErr = string.Empty;

            try
            {
                Nucleus_GateWay.cAccessControl oAC = new Nucleus_GateWay.cAccessControl(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus nReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.None;

                oTools.LoginSuccessStatus = false;
                nReturn = oAC.Login(iServerID, sOTP, sLoginName, sWorkStationId, sWorkStationName, ref sToken, ref sLoginId, ref sLanguage, ref rsError);
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                else if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length == 0)
                {
                    throw new Exception("Failed to login.");
                }

                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iRetVal = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
                    oTools.LoginSuccessStatus = true;

                    if (GetNextIdleTime(ref dtNextIdleTime, ref sMinutesLeft) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        oTools.NextIdleTime = dtNextIdleTime;
                    }
                   
                }
            }
            catch (Exception e)
            {
                // This catch only records the message; LoginSuccessStatus is not reset here.
                rsError = e.Message;
            }
            return iRetVal;

        }


        /// <summary>
        /// Ends the gateway session for sToken and returns the Success value or -1. Errors are
        /// logged rather than thrown, and rsError holds only what the gateway wrote into it.
        /// </summary>
        public int Logout(string sToken, ref string rsError)
        {
            string sMinutesLeft = string.Empty;
            string sErr = string.Empty;

            int iRetVal = -1;
            try
            {
                // An empty application name returns the gateway's Fail value at once, without
                // calling the gateway or logging anything.
                if (oTools.ApplicationName == "")
                    return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;

                Nucleus_GateWay.cAccessControl oAC = new Nucleus_GateWay.cAccessControl(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus nReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.None;

                nReturn = oAC.Logout(sToken, ref rsError);
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                // A Fail with no message still throws, so it is logged with a generic text while
                // rsError stays empty.
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail && rsError.Length == 0)
                {
                    throw new Exception("Failed to logout.");
                }
                else if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iRetVal = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
                }
            }
            catch (Exception Ex)
            {
                oTools.ErrorLog(Ex.ToString(), Ex.Message, "Logout", "InterFaceThread", @"Framework");
            }
            return iRetVal;
        }

        /// <summary>
        /// Returns the session expiry moved onto the local clock, with Success, or the local time
        /// plus two minutes with Fail when the server date or expiry cannot be read or anything
        /// throws. sServiceError carries the service's error text.
        /// </summary>
        public int GetNextIdleTime(ref System.DateTime dNextIdleTime, ref string sServiceError)
        {
            string sMinutesLeft = string.Empty;
            string sSessionExpiryTime = string.Empty;
            System.DateTime dtSessionExpiry = System.DateTime.MinValue;
            System.DateTime dtNextIdleTime = System.DateTime.MinValue;
            string sServerDate = string.Empty;
            System.DateTime dtServerDate = System.DateTime.MinValue;

            System.DateTime dtSystemDate = System.DateTime.MinValue;

            try
            {
                Nucleus_GateWay.cAccessControl oAC = new Nucleus_GateWay.cAccessControl(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus nReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.None;

                // Formatting and re-parsing drops fractional seconds, so the local and server
                // times are compared at whole-second precision.
                DateTime.TryParse(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), out dtSystemDate);

                // Without the server date the clock offset is unknown, so a short two-minute
                // fallback is returned for the caller to retry soon.
                if (oTools.GetDate(ref sServerDate, ref sServiceError) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    dNextIdleTime = dtSystemDate.AddMinutes(2);
                    return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;
                }
                DateTime.TryParse(Convert.ToDateTime(sServerDate).ToString("yyyy/MM/dd HH:mm:ss"), out dtServerDate);

                // The expiry from the service is in server time; it is normalised to whole seconds
                // before the Fail check, but it is only used when the call succeeded.
                nReturn = oAC.GetLoginTimeExpiry(ref dtNextIdleTime, ref sServiceError);
                DateTime.TryParse(Convert.ToDateTime(dtNextIdleTime).ToString("yyyy/MM/dd HH:mm:ss"), out dtSessionExpiry);
                if (nReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail)
                {
                    dNextIdleTime = dtSystemDate.AddMinutes(2);
                    return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;
                }

                // The whole-minute difference between server and local clocks is applied to the
                // expiry so that it can be compared with local time. For example, server 10:05:30
                // and local 10:00:00 differ by 5.5 minutes, truncated to 5, so a server expiry of
                // 11:00:00 becomes 10:55:00 local. A difference under one minute moves nothing.
                if (dtServerDate > dtSystemDate)
                {
                    dtSessionExpiry = dtSessionExpiry.AddMinutes(-(int)(dtServerDate - dtSystemDate).TotalMinutes);
                }
                else if (dtServerDate < dtSystemDate)
                {
                    dtSessionExpiry = dtSessionExpiry.AddMinutes((int)(dtSystemDate - dtServerDate).TotalMinutes);
                }
                dNextIdleTime = dtSessionExpiry;

                return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch
            {
                // Any exception, including an unparsable server date in Convert.ToDateTime, ends
                // here with the same two-minute fallback as the explicit failures.
                dNextIdleTime = dtSystemDate.AddMinutes(2);
                return (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
        }

    }
}
