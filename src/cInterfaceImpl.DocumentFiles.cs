/*
 * Exposes document, workflow and change-management operations behind one interface class by
 * delegating each call to a helper object or opening a modal dialog. Most wrappers lazily create a
 * shared helper field such as oDocTools, forward the call, and null the field in finally, so every
 * call starts with a fresh helper built from the shared oTools. Results use an integer convention:
 * 1 for success and -1 for failure. Exception text is copied into the caller's ref error string
 * and often written through oTools.ErrorLog. Check-out and replace also re-query the document's
 * FILE_ID afterwards to refresh the displayed file size.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Rows;
using WBizLogics;
using WMsg;
using NucleusTools = Shared.Tools;
using WorkSpace = Shared.WorkSpaces;
using static Shared.NucleusEnumerators;
using static Shared.Enumerators.ChangeManagement;
using static Shared.Enumerators.DBObjects;
using static Shared.Enumerators.ControlSettings;
using static Shared.Enumerators.ToolSettings;
using static Shared.Enumerators.Workflow;

namespace WelleRa
{
    partial class cInterfaceImpl : Shared.IShowObjects
    {
        /// <summary>
        /// Copies the file with id iFileID to sDestinationFileName through a FileManager. It
        /// returns 1 only when FileManager.Copy returns exactly 1; any other result, or an
        /// exception, gives -1. The file manager is built on demand and dropped in finally, so it
        /// is never reused across calls.
        /// </summary>
        public int Copy(int iFileID, string sDestinationFileName, ref string ErrorOnFailure)
        {
            int functionReturnValue = -1;
            try
            {
                // Because the finally below always nulls oFileMgr, this check is true on every
                // call unless another member has set the field in the meantime.
                if (oFileMgr == null)
                    oFileMgr = new FileManager.FileManager(ref oTools);
                if (oFileMgr.Copy(iFileID, sDestinationFileName, ref ErrorOnFailure) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                // The exception message goes back to the caller before logging is tried. A failure
                // while logging cannot replace the original error or escape the method.
                ErrorOnFailure = ex.Message;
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
                oFileMgr = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Copies the document viDocID through DocumentTools and normalises the outcome to 1 or -1.
        /// The same lazy-create, delegate and clear pattern on oDocTools is repeated by most of the
        /// document wrappers below.
        /// </summary>
        public int Copy(int viDocID, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                // rsErr is a ref parameter here but is passed on as out, so whatever the caller
                // put in it is overwritten by DocumentTools.
                if (oDocTools.Copy(viDocID, out rsErr) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                // Clearing the shared field means the next wrapper builds its own DocumentTools
                // instead of inheriting state from this call.
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Copies the document out of its workspace under category iCategory. It returns 1 only
        /// when the helper returns 1; otherwise it returns -1 with rsErr filled.
        /// </summary>
        public int CopyOutWorkspace(int viDocID, int iCategory, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.CopyOutWorkspace(viDocID, iCategory, out rsErr) == 1)
                    functionReturnValue = 1;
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
            return functionReturnValue;
        }

        /// <summary>
        /// Opens the BOM details form for iBomId as a centred modal dialog in Modify mode. Control
        /// returns only after the user closes it. Construction or display errors are reported in
        /// sErr and logged.
        /// </summary>
        public void ShowItemDetails(int iBomId, ref string sErr)
        {
            BOM.frmBOMDetails oBOMDetails = null;
            try
            {
                oBOMDetails = new BOM.frmBOMDetails(iBomId, CEnum.Action.Modify, ref oTools);
                oBOMDetails.StartPosition = FormStartPosition.CenterScreen;
                oBOMDetails.ShowDialog();
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowItemDetails", "InterFaceThread", "Framework");
            }
            finally
            {
                oBOMDetails = null;
            }
        }

        /// <summary>
        /// Shows the document with the supplied workspace dataset and forwards the flag saying
        /// whether the call came from a task. Any helper result other than 1 is reported as -1.
        /// </summary>
        public int Show(int viDocID, DataSet voDsWorkspace, bool vbCallFromTask, ref string rsErr)
        {

            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.Show(viDocID, voDsWorkspace, vbCallFromTask, out rsErr) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Show", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Opens the document details view and returns the move up/down status the viewer reports
        /// through riMoveUpDownStatus. iRevNo and iVersioNo default to -1 and are passed through
        /// unchanged to the Show overload that takes them.
        /// </summary>
        public int ShowDocumentDetails(int viDocID, ref int riMoveUpDownStatus, ref string rsErr,int iRevNo = -1, int iVersioNo = -1)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.Show(viDocID, out riMoveUpDownStatus, out rsErr, iRevNo,iVersioNo) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocumentDetails", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Opens or saves the file iFileId to sTargetPath for the object iObjId and association
        /// type iAssoType. sSourcePath receives the path the helper actually used. The optional
        /// panel is forwarded as is and may be null.
        /// </summary>
        public int OpenSaveDocuments(int iFileId, string sTargetPath, int iObjId, int iAssoType, ref string sSourcePath, ref string rsErr,Panel oPanel=null)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.OpenSaveDocuments(iFileId, sTargetPath, iObjId, iAssoType, out sSourcePath, out rsErr,oPanel) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "OpenSaveDocuments", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Opens the workflow window for a document in the viewer context. If the document has no
        /// workflow, one is assigned instead and a confirmation message is shown. If it has one,
        /// its details and workspace data are loaded and the send dialog opens on the My Inbox tab.
        /// Any thrown exception ends with -1 and rsErr set.
        /// </summary>
        public int ShowWorkflowforAutoVue(int iDocID, ref string rsErr)
        {
            int functionReturnValue = -1;
            bool bHasFlow = false;
            bool bIsGuidedFlow = false;
            int iCurrentStage = 0;
            DataSet oDsWS = new DataSet();
            string strErr = "";
            // These helpers are locals. The local oWBSTools hides the class field of the same
            // name, so the finally block touches only this local.
            Document.DocumentTools oDocTool = new Document.DocumentTools(ref oTools);
            Utilities.WBSPublicTools oWBSTools = new Utilities.WBSPublicTools(ref oTools);
            Workflow.cWorkFlow oWorkFlw = new Workflow.cWorkFlow(ref oTools);
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            try
            {
                int iTaskId = -1;
                string sTaskNo = string.Empty;
                // A task lookup result below 1 puts the text from sTaskNo into rsErr. Execution
                // still continues with the workflow check, which overwrites functionReturnValue.
                if (oWBSTools.Get_Task_ID(iDocID, Nucleus_Objects.DOC, ref iTaskId, ref sTaskNo) < 1)
                {
                    rsErr = sTaskNo;
                    functionReturnValue = -1;
                }

                // This one call sets bHasFlow, bIsGuidedFlow and iCurrentStage. Only bHasFlow
                // decides which branch runs below.
                functionReturnValue = oWorkFlw.HasWorkFlowIsGuidedWorkflow(iDocID, "DOC", out bHasFlow, out bIsGuidedFlow, out iCurrentStage, out strErr);
                if (!bHasFlow)
                {
                    // The second argument passed as true is forwarded to AssignWorkflow as given.
                    functionReturnValue = oDocTool.AssignWorkflow(iDocID, true, out strErr);
                    // Three outcomes follow. A non-1 result with an error text returns -1 with
                    // that text. A result of 1 shows message M_825 and returns 1. A non-1 result
                    // with an empty error text leaves AssignWorkflow's own return value as the
                    // method result.
                    if (functionReturnValue != 1 && strErr != string.Empty)
                    {
                        rsErr = strErr;
                        functionReturnValue = -1;
                    }
                    else if (functionReturnValue == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_825"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        functionReturnValue = 1;
                    }
                }
                else
                {
                    bool bIsError = false;
                    List<string> oGeneric_Current_Object_Ids = new List<string>();
                    // GetWorkFlowDetails takes the ids as a list of strings, so the single
                    // document id is converted to text; for example, 1234 becomes "1234".
                    oGeneric_Current_Object_Ids.Add(Convert.ToString(iDocID));

                    //Getting Workflow details for the object.
                    if (oWorkFlw.GetWorkFlowDetails("DOC", ref oGeneric_Current_Object_Ids, out bIsError, out strErr) > 0)
                    {
                        // A failed workspace lookup is turned into an exception, so the catch
                        // block below sets rsErr and returns -1.
                        if (oDocTool.GetDocumentWorkspaceData(iDocID, ref oDsWS, out strErr) < 1)
                        {
                            throw new Exception(strErr);
                        }
                        if (oDsWS != null && oDsWS.Tables.Count > 0 && oDsWS.Tables[0].Rows.Count > 0)
                        {
                            // The workflow dialog opens only when OBJECT_GUID_UNGUIDED in the
                            // first workspace row reads "1" or "0". Any other value skips it
                            // without raising an error.
                            if (oDsWS.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString() == "1" ||
                                oDsWS.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString() == "0")
                                functionReturnValue = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.MyInbox
                                    , oDsWS, Workflow.cWorkFlow.SendUIOption.SynchronousCheckoutCheckinOnly, out strErr);
                        }
                        else
                            throw new Exception("This user is not an active user to send the document.");
                    }
                    // Whenever the workflow branch finishes without an exception, the method
                    // reports success. This happens whether or not details were found and whatever
                    // ShowWorkFlow returned.
                    functionReturnValue = 1;
                }
            }
            catch (Exception e)
            {
                strErr = e.Message;
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, " ", "", "Document");
                }
                catch
                {
                }
                rsErr = strErr;
                functionReturnValue = -1;
            }
            finally
            {
                oWorkFlw = null;
                oWBSTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Checks out a document after confirming its details load, its file exists on disk, and
        /// nobody already holds a check-out. Each failed check ends the method early, usually after
        /// a warning box. bCheckOutCancelled receives the helper's cancel flag only when a
        /// check-out is actually attempted. After a successful check-out the document's file size
        /// is shown again.
        /// </summary>
        public void HandleCheck_In_Out(int iDocID, ref bool bCheckOutCancelled)
        {
            bool bPathExist = false;
            string sMessage = string.Empty;
            int iReturn = -1;
            DataSet aoDsWS = new DataSet();
            DataSet oDsList = new DataSet();
            string sErr = string.Empty;
            string checkoutDetails = string.Empty;
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);

            try
            {

                iReturn = oDocumentTools.Get_DocumentDetails(iDocID, ref oDsList, ref sMessage);

                // When the document details cannot be read, the method returns silently and shows
                // no message.
                if (iReturn != 1)
                {
                    return;
                }

                iReturn = oDocumentTools.IsDocumentExists(iDocID, ref bPathExist, ref sMessage);

                if (iReturn != 1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The lookup itself succeeded but found no file at the stored path, so the M_1653
                // warning is shown instead of attempting a check-out.
                if (!bPathExist)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708090, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //Get Checkin Checkout status
                if (iDocID > 0)
                {
                    // checkoutDetails receives COUT_BY for the document's file. It stays empty
                    // when the query returns no rows or fails, and in that case the check-out goes
                    // ahead.
                    CheckinCheckoutStatus(iDocID, ref checkoutDetails);
                }

                // Any non-empty COUT_BY value is treated as an existing check-out. iReturn is
                // forced to -1 so the shared failure branch below shows the message.
                if (checkoutDetails.Length > 0)
                {
                    iReturn = -1;
                    sMessage = " The file is already been checked out.";
                }
                else
                {
                    iReturn = oDocumentTools.Checkout(iDocID, ref aoDsWS, out sMessage);
                    bCheckOutCancelled = oDocumentTools.bCheckOutCancelled;
                }

                if (iReturn != 1)
                {
                    // A blank message suppresses the warning. A cancelled check-out that returns
                    // no text therefore ends quietly.
                    if (!sMessage.Trim().Equals(""))
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, " ", "", "Interface");
                }
                catch
                {
                }
                return;
            }
            // This block runs only after a successful check-out, because every failure path above
            // returns first. It is outside the try, so a failed FILE_ID query throws to the
            // caller.
            if (iDocID > 0)
            {
                DataSet oDsFile = new DataSet();
                string[] arrSQLQuery = new string[1];
                arrSQLQuery[0] = "*,select FILE_ID from DOC_INFO where IDOC_ID=" + iDocID;
                if (oTools.GetData(oTools.Native,arrSQLQuery, ref oDsFile,ref sMessage) < 0) throw new Exception(sMessage);
                    int iFileId = -1;
                if (oDsFile != null && oDsFile.Tables != null && oDsFile.Tables.Count > 0 && oDsFile.Tables[0].Rows.Count > 0)
                {
                    // A FILE_ID that does not parse leaves iFileId at -1, which is then passed to
                    // ShowFileSize as is.
                    int.TryParse(oDsFile.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
                    // The new details form is stored in the class field oDocDetails, replacing any
                    // earlier instance, and is used only to call ShowFileSize.
                    oDocDetails = new Document.frmDocDetails(ref oTools);
                    oDocDetails.ShowFileSize(iFileId);
                }
            }
        }


        /// <summary>
        /// Reads COUT_BY for the document by joining DOC_INFO to FILE_INDEX on FILE_ID, and copies
        /// the first row's value into sCheckoutby. With no rows, or after an exception, sCheckoutby
        /// keeps its incoming value. Errors are shown in an information box and are not rethrown.
        /// </summary>
        private void CheckinCheckoutStatus(int iDocId, ref string sCheckoutby)
        {
            try
            {
                int result = -1;
                string[] arrSQLQuery = new string[1];
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                // iDocId is an int concatenated into the SQL text, so the statement always ends in
                // a numeric literal.
                arrSQLQuery[0] = "*,SELECT COUT_BY FROM DOC_INFO INNER JOIN FILE_INDEX FI " +
                    " ON FI.FILE_ID = DOC_INFO.FILE_ID  WHERE IDOC_ID=" + iDocId;
                result = oTools.GetData(oTools.Native, arrSQLQuery, ref oDs, ref sErr);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    sCheckoutby = oDs.Tables[0].Rows[0]["COUT_BY"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Replaces a document's file from the viewer context and then refreshes the displayed file
        /// size from the FILE_ID in the returned dataset. A Replace_Doc result below 1 becomes an
        /// exception. In that case bReplaceCancelled is not updated, and the error is shown only
        /// when its text is not blank.
        /// </summary>
        public void ReplaceDoc_AutoVue(int iDocID, ref bool bReplaceCancelled)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            try
            {
                if (oDocumentTools.Replace_Doc(iDocID, out oDs, out sErr) < 1)
                    throw new Exception(sErr);
                // This line is reached only when Replace_Doc succeeded, so the cancel flag is
                // copied only on that path.
                bReplaceCancelled = oDocumentTools.bReplaceCancelled;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    int iFileId = -1;
                    int.TryParse(oDs.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
                    oDocDetails = new Document.frmDocDetails(ref oTools);
                    oDocDetails.ShowFileSize(iFileId);
                }
            }
            catch (Exception e)
            {
                // An exception with an empty message, such as one built from an empty sErr,
                // produces no message box but is still logged below.
                if (!e.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, " ", "", "Interface");
                }
                catch
                {
                }
            }
            finally
            {
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Asks the helper to prompt for and send the document task. Unlike the wrappers above, it
        /// returns the helper's own result unchanged instead of mapping it to 1 or -1. The finally
        /// block still clears oDocTools after the early return.
        /// </summary>
        public int PromptAndSentDocTask(int iDocId, bool bPrompt, ref string sErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                functionReturnValue = oDocTools.PromptAndSentDocTask(iDocId, bPrompt, ref sErr);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                functionReturnValue = -1;
                oTools.ErrorLog(ex.ToString(), ex.Message, "PromptAndSentDocTask", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Adds an associated document of type iAssoType to iDocId using the schema dataset
        /// oDsAssoSchema. iPromptToSend defaults to AssoDocStatus.Prompt and is set on the helper
        /// before the add, because AddAssociatedDocument reads it from the instance rather than
        /// taking it as an argument. The helper's result is returned as is.
        /// </summary>
        public int AddAssociatedDocument(int iDocId, int iAssoType, DataSet oDsAssoSchema, ref string rsErr, int iPromptToSend = (int)AssoDocStatus.Prompt)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                oDocTools.PromptToSend = iPromptToSend;
                functionReturnValue = oDocTools.AddAssociatedDocument(iDocId, iAssoType, oDsAssoSchema, out rsErr);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                functionReturnValue = -1;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Fetches the associated-document schema into oDsAssoSchema. This method returns nothing,
        /// so callers must check sErr. Exceptions are not logged here, only copied into sErr.
        /// </summary>
        public void GetAssociatedSchema(ref DataSet oDsAssoSchema, ref string sErr)
        {
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                oDocTools.GetAssociatedSchema(out oDsAssoSchema, out sErr);
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
        }
        /// <summary>
        /// Replaces the document file and returns the resulting dataset through roDs. It returns 1
        /// only on an exact helper result of 1, and it does not log exceptions.
        /// </summary>
        public int Replace_Doc(int viDocID, ref DataSet roDs, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.Replace_Doc(viDocID, out roDs, out rsErr) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Opens the associated-document dialog for the linked object and associated document at
        /// the given revision and version, always passing true to the dialog. The form is built
        /// with the class field oTools rather than roTools. Every exception is swallowed, so the
        /// caller gets no error report.
        /// </summary>
        public void ReplaceAssoDoc(int iLnkObjId, int iAssoDocID, string sLCSRevNO, string sUsrRevNo, int iAssoVerNo, bool bReplace, ref Shared.Tools roTools)
        {
            Document.frmAddAssoicated oAssoDialog = null;
            try
            {
                oAssoDialog = new Document.frmAddAssoicated(iLnkObjId, iAssoDocID, sLCSRevNO, sUsrRevNo, iAssoVerNo, true, ref oTools);
                oAssoDialog.StartPosition = FormStartPosition.CenterScreen;
                oAssoDialog.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                oAssoDialog = null;
            }
        }

        /// <summary>
        /// Shows the version history of an associated document as a centred modal dialog.
        /// Exceptions are reported through sErr only.
        /// </summary>
        public void ShowAssoDetails(int iDocIDAsso, ref string sErr)
        {
            Document.frmAssoVersionHistory oAssoDialog = null;
            try
            {
                oAssoDialog = new Document.frmAssoVersionHistory(iDocIDAsso, ref oTools);
                oAssoDialog.StartPosition = FormStartPosition.CenterScreen;
                oAssoDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            finally
            {
                oAssoDialog = null;
            }
        }
        /// <summary>
        /// Previews a document at revision iRevNo and version iVerNo with the chosen viewer
        /// setting. sPath and oDsErr are passed by ref so the helper can fill them. It returns 1
        /// only when the helper returns 1.
        /// </summary>
        public int PRevViewDocuments(int iDocID, int iRevNo, int iVerNo, Shared.Enumerators.ControlSettings.ViewerSettings eViewerSetting, ref string sPath, ref DataSet oDsErr, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.PRevViewDocuments(iDocID, iRevNo, iVerNo, eViewerSetting, ref sPath, ref oDsErr, out rsErr) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Opens the workflow team search and returns the selected rows in oDsSearch. iCalledFrom
        /// is set on the search object first, because Get_WFTeam reads it from there. sDesign is a
        /// local that starts empty, so no design name is returned to the caller. The search's own
        /// result is returned, or -1 after an exception.
        /// </summary>
        public int Get_WFTeam(ref DataSet oDsSearch, int iCalledFrom, ref bool bDocument, ref string sErr, int iWFTeamId, bool bSelMultiple=false)
        {
            int functionReturnValue = 0;
            string sDesign = string.Empty;
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            try
            {
                oCommonSearch.ICalledFrom = iCalledFrom;
                functionReturnValue = oCommonSearch.Get_WFTeam(out oDsSearch, ref sDesign, bDocument, out sErr, iWFTeamId, bSelMultiple);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oCommonSearch = null;
            }
        }

        /// <summary>
        /// Works like the overload above, except that sDesign starts from sDesignName and the
        /// search is told whether the workflow name may be changed. Both settings must be in place
        /// before Get_WFTeam runs, because the search object reads them during the call.
        /// </summary>
        public int Get_WFTeam(ref DataSet oDsSearch, int iCalledFrom, ref bool bNonTransWFTOnly, bool bCanChangeWFName, ref string sErr, string sDesignName, int iWFTeamId)
        {
            int functionReturnValue = 0;
            string sDesign = string.Empty;
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            try
            {
                sDesign = sDesignName;
                oCommonSearch.ICalledFrom = iCalledFrom;
                oCommonSearch.bCanChangeWFName = bCanChangeWFName;
                functionReturnValue = oCommonSearch.Get_WFTeam(out oDsSearch, ref sDesign, bNonTransWFTOnly, out sErr, iWFTeamId);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oCommonSearch = null;
            }
        }

        /// <summary>
        /// Shows the workflow selection form modally and copies its result dataset into oDsDesign
        /// when one exists. It returns 1 even when the user closes the form without choosing
        /// anything; in that case oDsDesign keeps its incoming value.
        /// </summary>
        public int Get_WfDesgin(ref DataSet oDsDesign, bool bNonTransWF, ref string sErr)
        {
            try
            {
                Workflow.frmSelWorkFlow oWrkFlow = new Workflow.frmSelWorkFlow(1, ref oTools);
                oWrkFlow.bNonTransWF = bNonTransWF;
                oWrkFlow.ShowDialog();
                if (oWrkFlow.oDsRes != null)
                {
                    oDsDesign = oWrkFlow.oDsRes;
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Opens the assign-workflow dialog for the objects in oDtObjects, seeded with system,
        /// area, order, team and object-type settings. A cancel returns 0 with message M_6607. A
        /// failed assignment returns -1 with M_6192. Otherwise the method returns the dialog's
        /// final team id and copies its bypass-on-start flag, so a chosen team 42 comes back as 42.
        /// The ref iWFTeam_id itself is not written back.
        /// </summary>
        public int AssignWF(ref DataTable oDtObjects, string sObjType, ref int iWFTeam_id, int iOrderID, int iSystem, int iArea,
                                            bool bForMulti, bool bShowExtStages, ref bool bBypassOnStartWorkFlow, ref string sErr)
        {
            try
            {
                Document.frmAssignWF oWFMgr = new Document.frmAssignWF(ref oDtObjects, ref this.oTools);
                oWFMgr.iSystemId = iSystem;
                oWFMgr.iAreaCodeId = iArea;
                oWFMgr.iOrderID = iOrderID;
                oWFMgr.iWorkFlowTeamID = iWFTeam_id;
                oWFMgr.sObjectType = sObjType;
                oWFMgr.bIsMultipleAssign = bForMulti;
                oWFMgr.ShowWorkflowsWithExternalStages = bShowExtStages;
                oWFMgr.ShowDialog();

                // The cancel check comes before the assignment check, so a cancelled dialog always
                // returns 0 even if iAssignSuccess was also set.
                if (oWFMgr.DialogResult == DialogResult.Cancel)
                {
                    bBypassOnStartWorkFlow = false;
                    sErr = WMsg.MsgManager.GetMessage("M_6607");
                    return 0;
                }

                if (oWFMgr.iAssignSuccess == -1)
                {
                    bBypassOnStartWorkFlow = false;
                    sErr = WMsg.MsgManager.GetMessage("M_6192");
                    return -1;
                }
                bBypassOnStartWorkFlow = oWFMgr.BypassOnStartWorkFlow;
                return oWFMgr.iWorkFlowTeamID;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Routes the rows in oDsRoutingData in bulk through CommonSearch. Per-item routing errors
        /// come back in oDsErrors_Route. An exception returns -1 with its message in
        /// sErr_RouteTask.
        /// </summary>
        public int BulkRoute(ref DataSet oDsRoutingData, string sObject, ref DataSet oDsErrors_Route, ref string sErr_RouteTask)
        {
            int functionReturnValue = 0;
            try
            {
                Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref this.oTools);
                // The object type passed to the bulk router is always the literal TSK.
                functionReturnValue = oCommonSearch.BulkRoute(ref oDsRoutingData, "TSK", ref oDsErrors_Route, ref sErr_RouteTask);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                sErr_RouteTask = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Previews an associated document with the given viewer setting and returns the path used
        /// in sTargetPath. It returns 1 only on an exact helper result of 1.
        /// </summary>
        public int PreviewAssoDocument(int viAssociatedDocumentID, Shared.Enumerators.ControlSettings.ViewerSettings eViewerSetting, ref string sTargetPath, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.PreviewAssoDocument(viAssociatedDocumentID, eViewerSetting, out sTargetPath, out rsErr) == 1)
                    functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Shows the customer workspace for the task details in voDsTaskWSDetails. There is no
        /// catch, so any exception reaches the caller. The finally block still clears the shared
        /// oWBSTools field.
        /// </summary>
        public int ShowCustomerWorkspace(DataSet voDsTaskWSDetails, ref string rsEr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oWBSTools == null)
                    oWBSTools = new WorkBreakdown.WBSTools(ref oTools);
                if (oWBSTools.ShowCustomerWorkspace(voDsTaskWSDetails, out rsEr) == 1)
                {
                    functionReturnValue = 1;
                }
            }
            finally
            {
                oWBSTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Attaches associated documents in bulk to the objects listed in voDtObjectDetails. It
        /// returns 1 only on an exact helper result of 1. Exceptions are not caught here and
        /// propagate after oDocTools is cleared.
        /// </summary>
        public int BulkAttachAssociatedDoc(DataTable voDtObjectDetails, string vsObjectType, int viLoadFrom, int viAssoType, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new Document.DocumentTools(ref oTools);
                if (oDocTools.BulkAttachAssociatedDoc(voDtObjectDetails, vsObjectType, viLoadFrom, viAssoType, out rsErr) == 1)
                {
                    functionReturnValue = 1;
                }
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Looks up the workflow team id for an object and returns it through riWfTeamId. oWorkflow
        /// is created on first use and is not cleared by this method, so later calls reuse the same
        /// instance.
        /// </summary>
        public int GetTeamId(int iObjId, string sObjType, ref int riWfTeamId, ref string rsErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oWorkflow == null)
                    oWorkflow = new Workflow.cWorkFlow(ref oTools);
                if (oWorkflow.GetTeamId(iObjId, sObjType, out riWfTeamId, out rsErr) == 1)
                {
                    functionReturnValue = 1;
                }
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Opens the change request form for iCRId as a centred modal dialog, marked as raised from
        /// document usage info. The caption and Tag are both set to CR- followed by sCrNo. All
        /// exceptions are swallowed.
        /// </summary>
        public void ShowCRFromDocUsageInfo(int iCRId, string sCrNo, ref Shared.Tools roTools)
        {
            ChangeManagement.frmDCR frmChangeMngRaiseRequest = null;
            try
            {
                frmChangeMngRaiseRequest = new ChangeManagement.frmDCR(ref oTools, Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.eDCR_FromDocUsageInfo, iCRId);
                frmChangeMngRaiseRequest.Text = "CR-" + sCrNo;
                frmChangeMngRaiseRequest.Tag = "CR-" + sCrNo;
                frmChangeMngRaiseRequest.StartPosition = FormStartPosition.CenterScreen;
                frmChangeMngRaiseRequest.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the change notification form for iCNId as a centred modal dialog captioned CN-
        /// followed by sCnNo. All exceptions are swallowed.
        /// </summary>
        public void ShowCNFromDocUsageInfo(int iCNId, string sCnNo, ref Shared.Tools roTools)
        {
            ChangeManagement.frmDCN frmChangeMngRaiseNotification = null;
            try
            {
                frmChangeMngRaiseNotification = new ChangeManagement.frmDCN(ref oTools, iCNId);
                frmChangeMngRaiseNotification.Text = "CN-" + sCnNo;
                frmChangeMngRaiseNotification.Tag = "CR-" + sCnNo;
                frmChangeMngRaiseNotification.StartPosition = FormStartPosition.CenterScreen;
                frmChangeMngRaiseNotification.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Obsolete attribute with error set to true makes any call to this method a
        /// compile-time error.
        /// </summary>
        [Obsolete("Method not in use", true)]
        public int SendExternalMail(int iMail_ID, ref string sErr)
        {
            int functionReturnValue = -1;
            try
            {
                if (oUtiMailTools == null)
                    oUtiMailTools = new Utilities.MailTools(ref oTools);
                if (oUtiMailTools.SendExternalMail(iMail_ID, out sErr) == 1)
                {
                    functionReturnValue = 1;
                }
            }
            finally
            {
                oDocTools = null;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Checks whether the logged-in user has admin access. bIsAdminGrp becomes true only when
        /// GetAdminAccess returns 1. The method returns 1 whenever the check ran without an
        /// exception, so its return value reports that the check completed, not that the user is an
        /// admin.
        /// </summary>
        public int UserInAdminGroup(ref bool bIsAdminGrp, ref string ErrorOnFailure)
        {
            int functionReturnValue = -1;
            LevelManager.LevelSecurity oLvlSecurity = null;
            try
            {
                // The outputs are reset first, so an exception inside GetAdminAccess leaves
                // bIsAdminGrp false and not stale from an earlier call.
                ErrorOnFailure = string.Empty;
                bIsAdminGrp = false;
                oLvlSecurity = new LevelManager.LevelSecurity(ref oTools);
                if (oLvlSecurity.GetAdminAccess(oTools.LoginName, out ErrorOnFailure) == 1)
                    bIsAdminGrp = true;
                functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
            }
            finally
            {
                oLvlSecurity = null;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Shows the comments form in Revise mode and returns the entered reason only when the user
        /// confirms with OK. Cancel, or any exception, gives an empty string.
        /// </summary>
        public string ViewReasonRevise()
        {
            string reason = string.Empty;
            try
            {
                ChangeManagement.frmReqRejRes oComments = new ChangeManagement.frmReqRejRes(ref this.oTools, "Revise");
                if (oComments.ShowDialog() == DialogResult.OK)
                    reason = oComments.RejectReason;
            }
            catch
            { }
            return reason;
        }

        /// <summary>
        /// Shows the WBS reopen/revise details form for iWBS_ID with the supplied revise data. It
        /// shows only history when bOnlyHistory is true. Errors are logged, if logging works, and
        /// then shown as a warning.
        /// </summary>
        public void ViewReviseHistory(int iWBS_ID, DataSet oDsReviseDtls, bool bOnlyHistory)
        {
            try
            {
                WorkOrder.Reopen oReopenDets = new WorkOrder.Reopen(iWBS_ID, bOnlyHistory, "WBS", oDsReviseDtls, ref oTools);
                oReopenDets.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "approve WBS", "cInterfaceImpl");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shows a question-style message window with sMessage, the help rows in oDsHelp and the
        /// calling UI name. It copies the window's DialogResult into s_YesNO after it closes.
        /// bNoChoice is passed to the form's NoChoice setting. On an exception the error is logged
        /// and s_YesNO keeps its incoming value.
        /// </summary>
        public void ShowMultipleHelpWindow(string sMessage, DataSet oDsHelp, string UIFrom, bool bNoChoice, ref string s_YesNO)
        {
            try
            {

                Utilities.frmMessageDetails oMessagedetails = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref this.oTools);
                oMessagedetails.sShowMessage = sMessage;
                oMessagedetails.oDsDetails = oDsHelp;
                oMessagedetails.UIFrom = UIFrom;
                oMessagedetails.NoChoice = bNoChoice;
                oMessagedetails.ShowDialog();
                s_YesNO = oMessagedetails.DialogResult;
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "ShowMultipleHelpWindow", "cInterfaceImpl", "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Lets the user pick a task genealogy. On a normal close the selected genealogy and task
        /// levels are written back into rsGeno and rsTskLevels. On cancel they keep their incoming
        /// values and bCancelled is set from the form. The form is created with false for its last
        /// argument and is disposed afterwards.
        /// </summary>
        public void SelectTaskGenealogy(ref Shared.Tools roTools, ref string rsGeno, ref string rsTskLevels, bool rIsSingle, ref bool bCancelled)
        {
            try
            {
                Reports.CustomReports.frmTaskGenealogy frmSelectTask = new Reports.CustomReports.frmTaskGenealogy(ref this.oTools, ref rsGeno, ref rsTskLevels, false);
                frmSelectTask.ShowDialog();
                if (!frmSelectTask.bCancelled)
                {
                    rsGeno = frmSelectTask.sTaskGeno;
                    rsTskLevels = frmSelectTask.sTskLevels;
                }
                else
                {
                    // bCancelled is assigned only on this branch, so a completed selection leaves
                    // the caller's flag as it was.
                    bCancelled = frmSelectTask.bCancelled;
                }
                frmSelectTask.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Applies the ruleset for iTaskId through WBSTools and returns its result, or -1 after an
        /// exception. The oTools parameter hides the class field, so the WBSTools instance is built
        /// from the caller's tools, while errors are logged through this.oTools.
        /// </summary>
        public int SetRuleset(int iTaskId, ref Shared.Tools oTools, ref string sErr)
        {
            int iResult = -1;
            
            try
            {
                WorkBreakdown.WBSTools oTask = new WorkBreakdown.WBSTools(ref oTools);
                iResult =  oTask.SetRuleset(iTaskId, out sErr);
            }
            catch (Exception ex)
            {
                iResult = -1;
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "SetRuleset", "cInterfaceImpl", "Framework");
                }
                catch
                {
                }
            }
            return iResult;
        }

        /// <summary>
        /// Creates a document details form without showing it and uses it only to add comment
        /// iComment to document iDocId. Errors are shown as a warning and then logged.
        /// </summary>
        public void AddComment(int iComment, int iDocId)
        {
            try
            {
                Document.frmDocDetails oDocDetails = new Document.frmDocDetails(ref this.oTools);
                oDocDetails.AddComment(iComment, iDocId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ViewSpecter", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies the document genealogy into task iTaskId through WBSFunctions and returns that
        /// call's result. The result starts at 0, so an exception returns 0 after showing and
        /// logging the error.
        /// </summary>
        public int AssignDocumentGenealogyintoTask(int iTaskId, ref string sErr)
        {
            int iResult = 0;
            try
            {
                WorkBreakdown.WBSFunctions oTaskFunctions = new WorkBreakdown.WBSFunctions(ref this.oTools);
                iResult = oTaskFunctions.AssignDocumentGenealogyintoTask(iTaskId,out sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "AssignDocumentGenealogyintoTask", "Framework");
                }
                catch
                {
                }
            }
            return iResult;
        }

        /// <summary>
        /// Opens the document iDocID at revision iRev in the viewer. A negative result is turned
        /// into an exception only when sErr has text. A negative result with an empty sErr is
        /// returned unchanged and no message appears. Any exception shows a warning and returns -1.
        /// </summary>
        public int ViewSpector(int iDocID,int iRev,ref string sErr)
        {
            int iResult = 0;
            try
            {
                Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                iResult = oDocumentTools.ViewSpecter(iDocID, iRev,ref sErr);
                if (iResult < 0 && sErr.Length>0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                iResult = -1;
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "AssignDocumentGenealogyintoTask", "Framework");
                }
                catch
                {
                }
            }
            return iResult;
        }
    }
}
