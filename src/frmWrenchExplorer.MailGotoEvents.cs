/*
 * Handles "go to object" requests raised from internal mail by turning the event's object code, id
 * and workspace flag into integers and opening the matching form, mostly modally. The DCR and DCN
 * cases first call isObjectInWs, and when it returns 1 they load routing-history rows into a
 * DataSet that is handed to the form as WorkFlowData. Other cases open a form straight away,
 * sometimes after an ObjectsExists check. GetUserExplorerView finds the saved grid view file for
 * the current login and object type, falls back to CONFIG_WS defaults, and copies that file to the
 * startup folder. Small helpers cover quote escaping, opening part and factory order forms, and UI
 * localisation.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;
using WMsg;

namespace WelleRa
{
    using Utilities;
    using Document;

    public partial class frmWrenchExplorer : Form, IExplorer
    {

        #region Event Subscriptions
        /// <summary>
        /// Each case catches its own exceptions and shows them in a message box, so a failure while
        /// opening one form does not leave the handler. There is no default case, so an object code
        /// not listed here does nothing.
        /// </summary>
        void oInternalMail_GotoEvents(object sender, Tools.GotoObjectEventArgs GoToargs)
        {
            // These start at zero and are only overwritten by the conversions below. If the Obj
            // conversion throws, all three stay 0 and the switch still runs, taking case 0 with id
            // 0.
            int iObj = 0;
            int iObjId = 0;
            int fromWS = 0;
            string strError = "";
            // Stays -1 until isObjectInWs assigns it. Only the value 1 selects the workspace path
            // in the DCR and DCN cases.
            int iWS_id = -1;
            // Passed by ref to UIOperations.Load in the print and scan manager cases.
            bool bLoad = true;

            try
            {
                // Each value is converted through its string form. Non-numeric text raises a
                // FormatException and a null member raises a NullReferenceException. Both are
                // reported by the catch below, and the conversions after the failing one are
                // skipped.
                iObj = Convert.ToInt32(GoToargs.Obj.ToString());
                iObjId = Convert.ToInt32(GoToargs.ObjId.ToString());
                fromWS = Convert.ToInt32(GoToargs.FromWS.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                         MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            try
            {
                #region Declarartion
                string[] args = new string[3];
                // This single-element query array is reused by the DCR and DCN cases. Each query
                // string starts with "*," and is passed to GetData unchanged.
                string[] arg = new string[1];
                DataSet ds = new DataSet();
                DataSet dsDCR = new DataSet();
                DataSet dsDCN = new DataSet();
                string strErrorMessage = string.Empty;
                int returncode = -1;
                int iRunID = -1;
                int iRoutingSubId = -1;
                #endregion

                switch (iObj)
                {

                    case 25: // mail workspace
                        try
                        {
                            // The processing form is shown and repainted before ShowMyDesktop
                            // runs, so it is visible while that call blocks. It is closed once the
                            // desktop has been shown.
                            WorkSpace.frmProcessing oProcess = new WorkSpace.frmProcessing();
                            oProcess.Show();
                            oProcess.BringToFront();
                            oProcess.Refresh();
                            this.ShowMyDesktop(9, -1);
                            oProcess.Close();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                         MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;

                    case 24: // view mail

                        try
                        {

                            // The omails field is replaced on every request. ShowDialog blocks
                            // this handler until the mail viewer closes.
                            omails = new Mail.frmViewMail(ref oTools, iObjId);
                            omails.StartPosition = FormStartPosition.CenterScreen;
                            omails.BringToFront();
                            omails.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        break;

                    case 3: // DCR

                        try
                        {
                            // A result of 1 opens the DCR with workflow data. Any other result,
                            // including an error reported through strError, opens a plain frmDCR
                            // further down.
                            iWS_id = isObjectInWs(Enumerators.ObjectType.DCR.ToString(), iObjId, ref strError);
                            if (iWS_id == 1)
                            {
                                // Selects the open routing-history rows (STATUS = 0) sent to the
                                // current login for this DCR, together with stage status, run,
                                // team stage details and the raiser from CR_MST. The login name
                                // goes through EscapeSqlText, and the integer id is concatenated
                                // directly.
                                arg[0] = "*, SELECT WS.*,WTSD.STAGE_NAME,WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED, WTSD.REJECTED,WTSD.MOREINFO,WTSD.TIME_ALLOT,WTSD.IS_COND,CRM.RAISED_BY  FROM ( SELECT WR.OBJECT_TYPE, WR.OBJECT_ID,WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID,  WFRH.RUN_ID,WFRH.GUIDED_UNGUIDED,  WFRH.SENT_BY,UM.USER_NAME,WFRH.SENT_DATE,Convert(Varchar(32),WFRH.SENT_DATE) AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL,WFRH.SENT_TO_STAGE_ID,WFRH.ROUTE_SUB_TYPE,WFRH.SENT_TO,ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WFRH.USR_ACCESS,  WFRH.REQUEST,WFRH.PROGRESS_MODE, WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE, WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE,  WR.WF_TEAM_ID,WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED,  WFRH.DUE_DATE,WFRH.IS_READ,WFRH.SEQUENCE  FROM WF_RUN_ROUTING_HISTORY WFRH  OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID\t)MCM  INNER JOIN WF_RUN_STAGE_STATUS WRSS  ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID  LEFT JOIN USER_MSTR UM ON WFRH.SENT_BY=UM.LOGIN_NAME  WHERE WFRH.SENT_TO = N'" + EscapeSqlText(oTools.LoginName) + "' AND WFRH.STATUS = 0  AND WR.OBJECT_TYPE = 'DCR' AND WR.OBJECT_ID= " + iObjId.ToString() + ") WS  LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND  WS.STAGE_ID = WTSD.STAGE_ID  LEFT OUTER JOIN CR_MST CRM ON WS.OBJECT_ID = CRM.CR_ID LEFT OUTER JOIN WS_ROUTED_FOLDER WSRF ON WSRF.RUN_ID=WS.RUN_ID  AND WSRF.ROUTING_ID=WS.ROUTING_ID AND WSRF.ROUTING_SUB_ID=WS.ROUTING_SUB_ID ";
                                returncode = oTools.GetData(oTools.Native, arg, ref dsDCR, ref strErrorMessage);
                                // If no rows come back or GetData reports a failure, nothing is
                                // opened and no message is shown.
                                if (returncode > 0)
                                {
                                    if (oDCRws == null)
                                    {
                                        oDCRws = new ChangeManagement.frmDCR(ref oTools, iObjId);
                                    }
                                    else
                                    {
                                        oDCRws = new ChangeManagement.frmDCR(ref oTools, iObjId);
                                        oDCRws.FillDcrDetails(iObjId);
                                        oDCRws.HandleButtonsForProcess(ChangeManagement.frmDCR.ButtonAction.RoutingInitiated);
                                    }
                                    oDCRws.WindowState = FormWindowState.Normal;

                                    // WorkFlowData and the button state are set before ShowDialog,
                                    // so the routing rows are in place when the form loads.
                                    oDCRws.WorkFlowData = dsDCR;
                                    oDCRws.HandleButtonsForProcess(ChangeManagement.frmDCR.ButtonAction.RoutingInitiated);
                                    // Any exception raised while the dialog runs is swallowed here
                                    // without a message and does not reach the case's message box.
                                    try
                                    {
                                        oDCRws.ShowDialog();

                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            else
                            {
                                oDCR = new ChangeManagement.frmDCR(ref oTools, iObjId);
                                oDCR.StartPosition = FormStartPosition.CenterScreen;
                                oDCR.BringToFront();
                                oDCR.ShowDialog();
                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;

                    case 8: // BOM
                        try
                        {
                            int iBOM_categoryID = 0;
                            int iBOM_GenoKey = 0;
                            int iBOM_ID = 0;
                            string strBOMErrorMessage = string.Empty;

                            DataSet oDSBomCategory = new DataSet();
                            iBOM_ID = iObjId;
                            string[] strSQLArray = new string[1];
                            // Reads the BOM's category id. The DataSet is then checked directly,
                            // and GetData's return code is not read.
                            strSQLArray[0] = "*,select BOM_CATEGORY_ID from BOM_HDR where BOM_ID=" + iBOM_ID + "";
                            oTools.GetData(oTools.Native, strSQLArray, ref oDSBomCategory, ref strBOMErrorMessage);
                            // If no BOM_HDR row is found, the case ends without opening anything
                            // and without a message.
                            if (oDSBomCategory != null && oDSBomCategory.Tables.Count > 0 && oDSBomCategory.Tables[0].Rows.Count > 0)
                            {
                                // A value that does not parse leaves the category at 0, which is
                                // then cast to the BOMCategory enum.
                                int.TryParse(oDSBomCategory.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString(), out iBOM_categoryID);
                                // Fills iBOM_GenoKey by ref for the category. A Failed result
                                // shows strError, and the return at 166 leaves the whole handler.
                                returncode = (int)oCBOM.GetBOMCategoryGenoKey(ref iBOM_GenoKey, (WBizLogics.CEnum.BOMCategory)iBOM_categoryID, ref strError);
                                if (returncode == (int)WBizLogics.CEnum.ReturnCodes.Failed)
                                {
                                    MessageBox.Show(strError, oTools.ApplicationName,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                // Opens the BOM details using the category, the key just looked
                                // up, and the BOM id, with 0 as the last argument.
                                oTools.ShowBOMDetails(iBOM_categoryID, iBOM_GenoKey, iBOM_ID, 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;

                    case 4: // DCN

                        try
                        {
                            // The DCN path uses two queries. The first finds the workflow run and
                            // routing sub id for this DCN in WF_RUN. The second loads only the
                            // routing history for that run.
                            iWS_id = isObjectInWs(Enumerators.ObjectType.DCN.ToString(), iObjId, ref strError);
                            if (iWS_id == 1)
                            {
                                arg[0] = "*,select RUN_ID,ROUTING_SUB_ID, STATUS,GUIDED_UNGUIDED from WF_RUN WHERE OBJECT_ID = " + iObjId.ToString() +
                                    " and OBJECT_TYPE = '" + Enumerators.ObjectType.DCN.ToString() + "'";

                                returncode = oTools.GetData(oTools.Native, arg, ref ds, ref strErrorMessage);

                                // Unlike the other cases, this one requires GetData to return
                                // exactly 1.
                                if (returncode == 1 && ds != null && ds.Tables.Count >= 1)
                                {
                                    #region
                                    // Only the first WF_RUN row is used. If no row exists, the
                                    // return below leaves the handler without opening a form.
                                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(ds.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunID);
                                        int.TryParse(ds.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubId);
                                    }
                                    else
                                        return;
                                    #endregion
                                    // Filters the history by object id, run id and routing sub id
                                    // from the first query. Unlike the DCR query, it has no
                                    // SENT_TO or STATUS filter, so rows addressed to any user are
                                    // included.
                                    arg[0] = "*, SELECT WR.OBJECT_TYPE, WR.OBJECT_ID,WFRH.ROUTING_ID,WFRH.ROUTING_SUB_ID,WFRH.RUN_ID,WFRH.GUIDED_UNGUIDED, CN.DCN_REF_NO, '' DOC_NO, '' DOC_DESCRIPTION, '' USER_REV_NO,  WFRH.SENT_BY,UM.USER_NAME,WFRH.SENT_DATE,  CONVERT(VARCHAR,WFRH.SENT_DATE) AS SENT_DATE_STR,  WFRH.FROM_STAGE_ID,  WRSS.IS_EXTERNAL,WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO,  ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WFRH.USR_ACCESS,  WFRH.REQUEST,  WFRH.PROGRESS_MODE,  WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE,WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE,  WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS  OBJECT_GUID_UNGUIDED,WFRH.DUE_DATE,  WTSD.STAGE_NAME, WTSD.APPROVAL_OF_PARALLEL_STAGES,  WTSD.ACCEPTED,WTSD.REJECTED, WTSD.MOREINFO,WTSD.TIME_ALLOT,WTSD.IS_COND,CN.REMARKS,CR.CR_REF_NO, CN.RAISED_BY, CN.RAISED_ON,CONVERT(VARCHAR,CN.RAISED_ON) AS RAISED_ON_STR,WFRH.IS_READ  FROM WF_RUN_ROUTING_HISTORY WFRH   OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID\t)MCM  INNER JOIN WF_RUN_STAGE_STATUS WRSS  ON WFRH.ROUTING_ID = WRSS.ROUTING_ID " +
                                                " INNER JOIN WF_RUN WR  ON WFRH.RUN_ID = WR.RUN_ID AND WR.OBJECT_TYPE='DCN' " +
                                                " INNER JOIN DCN_MST CN ON CN.DCN_ID = OBJECT_ID " +
                                                " LEFT OUTER JOIN CR_MST CR ON CR.CR_ID=CN.CR_ID  " +
                                                " LEFT JOIN USER_MSTR UM  ON WFRH.SENT_BY=UM.LOGIN_NAME " +
                                                " LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD  ON WR.WF_TEAM_ID = WTSD.WF_TEAM_ID" +
                                                "  AND  WRSS.STAGE_ID = WTSD.STAGE_ID WHERE ( OBJECT_ID= N'" + iObjId.ToString() + "' And WFRH.RUN_ID = " + iRunID + " And WFRH.ROUTING_SUB_ID = " + iRoutingSubId + ")";
                                    returncode = oTools.GetData(oTools.Native, arg, ref dsDCN, ref strErrorMessage);

                                    if (returncode > 0)
                                    {
                                        // Both branches create a new frmDCN. The second also calls
                                        // Refresh with the id before the workflow data is
                                        // attached.
                                        if (this.oDCNRws == null)
                                        {
                                            this.oDCNRws = new ChangeManagement.frmDCN(ref this.oTools, iObjId);
                                        }
                                        else
                                        {
                                            this.oDCNRws = new ChangeManagement.frmDCN(ref this.oTools, iObjId);
                                            this.oDCNRws.Refresh(iObjId);

                                        }
                                        oDCNRws.WindowState = FormWindowState.Normal;
                                        oDCNRws.WorkFlowData = dsDCN;

                                        // ShowDialog blocks, so the BringToFront that follows runs
                                        // only after the dialog has closed.
                                        this.oDCNRws.ShowDialog();


                                        oDCNRws.BringToFront();
                                    }
                                }
                            }
                            else
                            {
                                // A DCN not in the workspace opens without WorkFlowData, centred
                                // on screen.
                                oDCN = new ChangeManagement.frmDCN(ref oTools, iObjId);

                                oDCN.StartPosition = FormStartPosition.CenterScreen;
                                oDCN.BringToFront();
                                oDCN.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        break;

                    case 0: // document
                        try
                        {
                            try
                            {

                                // The first argument matches this case's object code, 0. A missing
                                // document shows message M_1402, and the break leaves the switch.
                                if (!ObjectsExists(0, iObjId, ref strError))
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_1402"), oTools.ApplicationName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                }
                                // The document id is set through the DocumentID property after
                                // construction, not passed to the constructor.
                                oDocDetails = new Document.frmDocDetails(ref oTools);
                                oDocDetails.DocumentID = iObjId;
                                oDocDetails.MaximizeBox = false;
                                oDocDetails.MinimizeBox = true;
                                oDocDetails.BringToFront();
                                oDocDetails.ShowDialog();
                            }
                            catch
                            {
                                // This inner catch swallows every exception, including those
                                // raised inside the dialog, without showing any message.
                                break;
                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;

                    case 9: // MOM

                        try
                        {
                            // The workspace check result is stored, but this case opens the MOM
                            // form the same way whatever it returns.
                            iWS_id = isObjectInWs(Enumerators.ObjectType.MOM.ToString(), iObjId, ref strError);
                            // An earlier MOM form is closed through UIOperations and disposed
                            // before the field is replaced, so only one instance is held.
                            if (oMOM != null)
                            {
                                UIOperations.Close(oMOM.Text, oMOM, "");
                                oMOM.Dispose();
                            }
                            oMOM = new MOM.frmMOM(ref oTools, iObjId);
                            // These flags are set before Refresh and ShowDialog, so the form reads
                            // them when it loads.
                            oMOM.CalledFromWorkspace = 0;
                            oMOM.FromMail_Item_Not_In_WorkSpace = 1;
                            oMOM.Refresh(iObjId);
                            oMOM.MaximizeBox = true;
                            oMOM.MinimizeBox = true;
                            oMOM.ShowButtons = 1;
                            oMOM.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        break;

                    case 6: // WBS

                        try
                        {
                            // Shows a status message and the wait cursor while the WBS header is
                            // looked up.
                            oTools.Msg("Initialising...");
                            Cursor.Current = Cursors.WaitCursor;


                            // The WBS window is kept in a field and reused across requests. It is
                            // rebuilt only when it has never been created or has been disposed.
                            if (oWorkBreakdownStructure == null)
                            {
                                oWorkBreakdownStructure = new WorkBreakdown.frmWBSMain(ref oTools);
                            }
                            else if (oWorkBreakdownStructure.IsDisposed)
                            {
                                oWorkBreakdownStructure = new WorkBreakdown.frmWBSMain(ref oTools);
                            }
                            string[] sqlm = new string[1];
                            string strWBS_NAME = string.Empty;
                            DataSet dsWbs = new DataSet();
                            // The WBS name read here becomes the window title.
                            sqlm[0] = "*,SELECT WBS_ID,WBS_NAME FROM WBS_HEADER WHERE WBS_ID =" + iObjId + "";
                            returncode = oTools.GetData(oTools.Native, sqlm, ref dsWbs, ref strError);
                            if (dsWbs != null && dsWbs.Tables != null && dsWbs.Tables[0].Rows.Count > 0)
                            {
                                strWBS_NAME = dsWbs.Tables[0].Rows[0]["WBS_NAME"].ToString();
                                oWorkBreakdownStructure.WindowState = FormWindowState.Normal;
                                oWorkBreakdownStructure.iWBS_ID = iObjId;
                                oWorkBreakdownStructure.Text = strWBS_NAME;
                                // Show is modeless, unlike the other cases, so the handler returns
                                // while the WBS window stays open. The id and title are set before
                                // and after Show, and then DisplayWBSDetails loads the details for
                                // iWBS_ID.
                                oWorkBreakdownStructure.Show();
                                oWorkBreakdownStructure.iWBS_ID = iObjId;
                                oWorkBreakdownStructure.Text = strWBS_NAME;
                                oWorkBreakdownStructure.DisplayWBSDetails();
                                oWorkBreakdownStructure.BringToFront();
                                oTools.Msg();
                            }
                            else
                            {
                                // Message M_3479 is shown when no WBS_HEADER row matches the id.
                                MessageBox.Show(MsgManager.GetMessage("M_3479"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            Cursor.Current = Cursors.Default;
                        }
                        catch (Exception ex)
                        {
                            // This case uses message M_7943 as the caption and an exclamation
                            // icon, instead of the application name.
                            MessageBox.Show(ex.Message, MsgManager.GetMessage("M_7943"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                        break;

                    case 1: // task
                        try
                        {
                            // Uses the task object code, 1. A missing task shows M_1402 and leaves
                            // the switch.
                            if (!ObjectsExists(1, iObjId, ref strError))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1402"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            // The form is built with the value 5 and then set to view-only mode,
                            // with iCalledFromWS set to 1.
                            WorkBreakdown.frmTaskDetails oFrm = new WorkBreakdown.frmTaskDetails(ref oTools,
                                5);

                            oFrm.iTask_ID = iObjId;
                            oFrm.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.Only_View;
                            oFrm.MaximizeBox = true;
                            oFrm.MinimizeBox = true;
                            oFrm.StartPosition = FormStartPosition.CenterScreen;
                            oFrm.WindowState = FormWindowState.Normal;
                            oFrm.iCalledFromWS = 1;
                            oFrm.BringToFront();
                            oFrm.ShowDialog();
                            // A form shown with ShowDialog is not disposed when it closes, so it
                            // is closed and disposed here explicitly.
                            oFrm.Close();
                            oFrm.Dispose();
                        }
                        catch (Exception ex)
                        {
                            // Reports ex.ToString(), which includes the stack trace, while the
                            // document and DCR cases show only ex.Message.
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;

                    case 13: // transmittal

                        try
                        {
                            // The transmittal opens only when FromWS is 0. Any other value ends
                            // the case silently. The print and scan manager cases use the same
                            // guard.
                            if (fromWS == 0)
                            {
                                oTransmittal = new Transmittal.frmTransmittal(ref oTools, iObjId);
                                oTransmittal.StartPosition = FormStartPosition.CenterScreen;
                                oTransmittal.BringToFront();
                                oTransmittal.ShowDialog();
                                oTransmittal.Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName,
                                          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;

                    case 31: // print manager

                        try
                        {
                            if (fromWS == 0)
                            {
                                oPrintManager = new frmPrintManager(ref oTools, iObjId);
                                // UIOperations.Load receives the form's title and bLoad by ref
                                // before the dialog is shown.
                                UIOperations.Load(oPrintManager.Text, oPrintManager, ref bLoad);

                                oPrintManager.StartPosition = FormStartPosition.CenterScreen;
                                oPrintManager.BringToFront();
                                oPrintManager.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName,
                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;

                    case 32: // scan manager
                        try
                        {
                            if (fromWS == 0)
                            {
                                // The scan manager follows the same steps as the print manager:
                                // construct with the id, call UIOperations.Load, then show the
                                // form centred and modal.
                                oScanManager = new frmScanManager(ref oTools, iObjId);

                                UIOperations.Load(oScanManager.Text, oScanManager, ref bLoad);

                                oScanManager.StartPosition = FormStartPosition.CenterScreen;
                                oScanManager.BringToFront();
                                oScanManager.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName,
                                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }
                        break;

                    case 2: // part
                        try
                        {
                            try
                            {
                                // Exceptions from OpenPart are swallowed by the inner catch, so
                                // the part case never shows an error message.
                                OpenPart(iObjId);
                            }
                            catch
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName,
                                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }
                        break;

                    case 26: // factory order

                        try
                        {
                            // Exceptions from the factory order form are reported with their full
                            // ToString text.
                            OpenFOMail(iObjId);

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName,
                                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the per-case handlers, such as building the
                // declared DataSets.
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Returns MsgOnly both when a view file has been copied and when none is configured; in
        /// the second case the path is set to "Normal". Any exception returns Failed, with the path
        /// left empty and its message put in SelectUserViewMsg. iDefaultViewFileId is written only
        /// after a successful copy.
        /// </summary>
        private WBizLogics.CEnum.ReturnCodes GetUserExplorerView(Shared.Enumerators.Objects oObj, ref string sUserViewXMLFilePath, ref int iDefaultViewFileId,
            ref string SelectUserViewMsg)
        {

            int returncode = -1;
            // iFileID is a class field and is reset on each call. Later steps read it to choose
            // the fallback and to set iExplorerViewFileID.
            iFileID = 0;
            string strErrorMessage = "";
            string[] args = new string[2];
            DataSet dataSetInfo = new DataSet();
            WBizLogics.CEnum.ReturnCodes returnType = WBizLogics.CEnum.ReturnCodes.Failed;
            WBizLogics.CEnum.ReturnCodes retCode = WBizLogics.CEnum.ReturnCodes.Failed;

            oTools.Msg("Initialise...");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                sUserViewXMLFilePath = string.Empty;

                // Documents are matched on TYPE 0 and the iDocType field, transmittals on their
                // enum value with DOC_TYPE 2, and every other type on its enum value with DOC_TYPE
                // 0. ISNULL makes a null DOC_TYPE compare as 0.
                if (oObj == Shared.Enumerators.Objects.Document)
                    args[0] = "*, SELECT EX.FILE_ID FROM " +
                          "EXPLORER_USER_DEFAULT_VIEWS EX " +
                          " WHERE EX.LOGIN_NAME = N'" + EscapeSqlText(oTools.LoginName) + "' AND EX.TYPE =0" +
                          " AND ISNULL(EX.DOC_TYPE,0) = " + iDocType + "";
                else if (oObj == Shared.Enumerators.Objects.Transmittal)
                    args[0] = "*, SELECT EX.FILE_ID FROM " +
                      "EXPLORER_USER_DEFAULT_VIEWS EX " +
                      " WHERE EX.LOGIN_NAME = N'" + EscapeSqlText(oTools.LoginName) + "' AND EX.TYPE = " + (int)oObj + "" +
                      "AND ISNULL(EX.DOC_TYPE,0) =2";
                else
                    args[0] = "*, SELECT EX.FILE_ID FROM " +
                      "EXPLORER_USER_DEFAULT_VIEWS EX " +
                      " WHERE EX.LOGIN_NAME = N'" + EscapeSqlText(oTools.LoginName) + "' AND EX.TYPE = " + (int)oObj + "" +
                      "AND ISNULL(EX.DOC_TYPE,0) =0";


                // Both queries go in one GetData call, so table 0 holds the user's defaults and
                // table 1 holds the CONFIG_WS row.
                args[1] = "*, SELECT EVW_PROJECT ,EVW_WBS ,EVW_CR ,EVW_CN ,EVW_DOC ,VW_DOC_SEARCH, EVW_CORRES,EVW_PS,EVW_PART  FROM CONFIG_WS ";

                retCode = WBizLogics.CAccessGateway.GetData(args, ref dataSetInfo, ref strErrorMessage);

                // A Failed result is rethrown so the catch below records the message and the
                // method returns Failed.
                if (retCode == WBizLogics.CEnum.ReturnCodes.Failed)
                {
                    throw new Exception(strErrorMessage);
                }

                if (dataSetInfo != null && dataSetInfo.Tables.Count > 0 && dataSetInfo.Tables[0].Rows.Count > 0)
                {
                    // An empty first FILE_ID leaves iFileID at 0, which enables the CONFIG_WS
                    // fallback.
                    if (dataSetInfo.Tables[0].Rows[0][0].ToString() != string.Empty)
                    {
                        iFileID = System.Convert.ToInt32(dataSetInfo.Tables[0].Rows[0][0].ToString());
                    }

                    // A first row of -1 defers to the second row. For example, rows -1 and 57 give
                    // iFileID 57, while a single row of -1 leaves -1, which skips the fallback and
                    // returns "Normal".
                    if (iFileID == -1 && dataSetInfo.Tables[0].Rows.Count > 1)
                    {
                        iFileID = System.Convert.ToInt32(dataSetInfo.Tables[0].Rows[1][0].ToString());
                    }
                }



                // The configuration fallback applies only when iFileID is still exactly 0.
                if (iFileID == 0 && dataSetInfo != null && dataSetInfo.Tables.Count > 1
                    && dataSetInfo.Tables[1].Rows.Count > 0)
                {
                    // Every branch requires EVW_PROJECT to be non-empty, even those that read a
                    // different column. Documents and object types with no branch below keep
                    // iFileID at 0.
                    if (dataSetInfo.Tables[1].Rows[0]["EVW_PROJECT"].ToString() != string.Empty)
                    {
                        if (oObj == Shared.Enumerators.Objects.Task)
                        {
                            if (dataSetInfo.Tables[1].Rows[0]["EVW_PROJECT"].ToString() != string.Empty)
                            {
                                iFileID = System.Convert.ToInt32(dataSetInfo.Tables[1].Rows[0]["EVW_PROJECT"].ToString());
                            }
                        }
                        else if (oObj == Shared.Enumerators.Objects.WBS)
                        {
                            if (dataSetInfo.Tables[1].Rows[0]["EVW_WBS"].ToString() != string.Empty)
                            {
                                iFileID = System.Convert.ToInt32(dataSetInfo.Tables[1].Rows[0]["EVW_WBS"].ToString());
                            }
                        }
                        else if (oObj == Shared.Enumerators.Objects.DCR)
                        {
                            if (dataSetInfo.Tables[1].Rows[0]["EVW_CR"].ToString() != string.Empty)
                            {
                                iFileID = System.Convert.ToInt32(dataSetInfo.Tables[1].Rows[0]["EVW_CR"].ToString());
                            }
                        }
                        else if (oObj == Shared.Enumerators.Objects.DCN)
                        {
                            if (dataSetInfo.Tables[1].Rows[0]["EVW_CN"].ToString() != string.Empty)
                            {
                                iFileID = System.Convert.ToInt32(dataSetInfo.Tables[1].Rows[0]["EVW_CN"].ToString());
                            }
                        }
                        else if (oObj == Shared.Enumerators.Objects.Transmittal)
                        {
                            // Transmittals take their fallback view from the EVW_DOC column.
                            if (dataSetInfo.Tables[1].Rows[0]["EVW_DOC"].ToString() != string.Empty)
                            {
                                iFileID = System.Convert.ToInt32(dataSetInfo.Tables[1].Rows[0]["EVW_DOC"].ToString());
                            }
                        }
                    }
                }

                // Covers both 0 and -1. The caller receives "Normal" and MsgOnly, and
                // iDefaultViewFileId is left unchanged.
                if (iFileID <= 0)
                {
                    returnType = WBizLogics.CEnum.ReturnCodes.MsgOnly;
                    sUserViewXMLFilePath = "Normal";
                    return returnType;
                }

                // Assigned before the copy, so it keeps this id even if the copy below fails.
                iExplorerViewFileID = iFileID;
                // File Path.
                sUserViewXMLFilePath = System.Windows.Forms.Application.StartupPath
                     + "\\CurrentGridView.XML";

                // If the Grid Custom View XML file exists then set its attribute
                // For copying purposes
                if (File.Exists(sUserViewXMLFilePath))
                {
                    // Resetting the attributes clears flags such as read-only on a copy left by an
                    // earlier call.
                    File.SetAttributes(sUserViewXMLFilePath, FileAttributes.Normal);
                }

                // Copy the GridCustomView XML File from DB Server to Client Application path o 
                // Startup Path
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                // Copy_File takes the path by ref, and 1 means success. Any other value clears the
                // path and throws, so the method returns Failed.
                returncode = oDocTools.Copy_File(iFileID, ref sUserViewXMLFilePath, ref strErrorMessage);
                if (returncode != 1)
                {
                    sUserViewXMLFilePath = string.Empty;
                    throw new Exception(strErrorMessage);
                }
                iDefaultViewFileId = iFileID;
                // Success returns MsgOnly, the same code as the no-view case. Callers tell the two
                // apart by the path value.
                returnType = WBizLogics.CEnum.ReturnCodes.MsgOnly;
            }
            catch (Exception ex)
            {
                // returnType is still Failed here, because it is only set to MsgOnly after every
                // earlier step has succeeded.
                SelectUserViewMsg = ex.Message;
            }
            finally
            {
                // Runs on every exit, including the early return at 616, so the status text and
                // cursor are always reset.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            return returnType;

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside an N'...' literal. For example,
        /// a'b becomes a''b. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Opens the part form modally and stores it in oPartDetails. Exceptions propagate to the
        /// caller.
        /// </summary>
        private void OpenPart(int iObjId)
        {
            oPartDetails = new PartMaster.frmPartDetails(iObjId, ref oTools);
            oPartDetails.MaximizeBox = false;
            oPartDetails.MinimizeBox = true;
            oPartDetails.BringToFront();
            oPartDetails.ShowDialog();
        }

        /// <summary>
        /// Opens the BOM import wizard modally and keeps it in the oBOMImport field.
        /// </summary>
        private void OpenBOMImportWizard()
        {
            oBOMImport = new BOM.frmImportWizard(ref oTools);
            oBOMImport.BringToFront();
            oBOMImport.ShowDialog();
        }

        /// <summary>
        /// iObjId is passed by ref to the constructor, so the form can change this method's copy,
        /// but not the caller's value.
        /// </summary>
        private void OpenFOMail(int iObjId)
        {
            Factory_Order.frmNewFO FOMailInstance = new Factory_Order.frmNewFO(ref oTools, ref iObjId);
            FOMailInstance.StartPosition = FormStartPosition.CenterScreen;
            FOMailInstance.BringToFront();
            FOMailInstance.ShowDialog(); 
        }
        #region Localisation method
        /// <summary>
        /// Applies CustomiseUI to this form using the executing assembly's name. Any exception is
        /// swallowed, so a failed customisation shows no error.
        /// </summary>
        private void Localise()
        {
            CGuiApi oGui = new CGuiApi();
            System.Windows.Forms.Form oFrm = null;
            string sSuffix = string.Empty;

            try
            {
                // The form is copied into a local variable because this cannot be passed by ref.
                oFrm = (System.Windows.Forms.Form)this;
                if (oGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oFrm, ref sSuffix) != 1) return;
            }
            catch
            {
                // ignore the exception
            }
        }
        #endregion
        #endregion
    }
}
