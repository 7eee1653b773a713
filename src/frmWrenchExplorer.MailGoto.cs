/*
 * Handles a goto request raised from internal mail by turning the request's object type code,
 * object ID and origin flag into integers and opening the form that matches the type code. Some
 * types are shown as modal dialogs and others as non-modal windows, several of which are kept in
 * fields of the explorer form. For the DCR, DCN and MOM types, the result of isObjectInWs picks
 * between two paths. When that result is 1, the DCR and DCN paths first load workflow routing rows
 * with oTools.GetData and hand them to the form as WorkFlowData. Each case catches its own errors,
 * and an outer handler reports anything thrown outside them.
 */
namespace WelleRa
{
    using Shared;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using WMsg;
    using WorkSpace;

    public partial class frmWrenchExplorer : Form, IExplorer
    {
        /// <summary>
        /// Raised by the internal mail tool when the user follows a link in a message. GoToargs
        /// carries the type code in Obj, the record ID in ObjId and an origin flag in FromWS. Its
        /// fields go through ToString before conversion, so any value whose text is an integer is
        /// accepted.
        /// </summary>
        private void oInternalMail_GotoEvent(object sender, Tools.GotoObjectEventArgs GoToargs)
        {
            // These defaults matter when conversion fails part way through, because the switch
            // below still runs with whatever values were set.
            int Obj = 0;
            int ObjID = 0;
            int FromWS = 0;
            string objName = "";
            // Reused for both isObjectInWs results and GetData return codes, so each case reads it
            // right after the call that sets it.
            int nResult = -1;
            // Passed by reference to every Shared.UIOperations.Load call below, so the same
            // variable receives the layout flag for whichever form is loaded.
            bool isDefaultLayout = true;

            try
            {
                // Example: an Obj of "13" converts to 13. If ObjId then fails to convert, ObjID
                // stays 0 and case 13 still runs with ID 0 after the message below.
                Obj = Convert.ToInt32(GoToargs.Obj.ToString());
                ObjID = Convert.ToInt32(GoToargs.ObjId.ToString());
                FromWS = Convert.ToInt32(GoToargs.FromWS.ToString());
            }
            catch (Exception ex)
            {
                // The message only reports the error and does not leave the method; control
                // continues into the switch.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            try
            {
                // Only index 0 of strRev is used. Each query overwrites it before the next GetData
                // call, so its contents belong to whichever query ran last.
                string[] strMst = new string[3];
                string[] strRev = new string[1];
                DataSet dsTemplateMst = new DataSet();
                DataSet dsProjectMst = new DataSet();
                DataSet dsRevision = new DataSet();
                string sErrMsg = string.Empty;
                // Both start at -1, but int.TryParse in the DCN case sets them to 0 when a
                // column's text is not a number.
                int iRouting_sub_id = -1;
                int run_ID = -1;

                // Type codes with no case here, such as 5 or 7, fall through the switch and
                // nothing is opened.
                switch (Obj)
                {
                    case 0:
                        try
                        {
                            // When ObjectsExists returns false, the user sees message M_1402 and
                            // no form is created. The same check guards the task case.
                            if (!ObjectsExists(0, ObjID, ref objName))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1402"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            // The details form is kept in the oDocDetails field. The bare catch
                            // that follows drops any exception without a message.
                            oDocDetails = new Document.frmDocDetails(ref oTools) { DocumentID = ObjID, MaximizeBox = false, MinimizeBox = true };
                            oDocDetails.BringToFront();
                            oDocDetails.ShowDialog();
                        }
                        catch { break; }
                        break;
                    case 1:
                        try
                        {
                            if (!ObjectsExists(1, ObjID, ref objName))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1402"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            // The second constructor argument and iCalledFromWS = 1 are passed to
                            // the task form as given. The task ID must be set before ShowDialog so
                            // the form loads the right task.
                            WorkBreakdown.frmTaskDetails TaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools, 5);
                            TaskDetails.iTask_ID = ObjID;
                            TaskDetails.MaximizeBox = true;
                            TaskDetails.MinimizeBox = true;
                            TaskDetails.StartPosition = FormStartPosition.CenterScreen;
                            TaskDetails.WindowState = FormWindowState.Normal;
                            TaskDetails.iCalledFromWS = 1;
                            TaskDetails.BringToFront();
                            TaskDetails.ShowDialog();
                            // A form shown with ShowDialog is hidden, not disposed, when the user
                            // closes it, so Dispose is called here to free the local instance once
                            // the dialog returns.
                            TaskDetails.Close();
                            TaskDetails.Dispose();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 2:
                        try
                        {
                            // Any exception from OpenPart is swallowed by the bare catch, so the
                            // user gets no message on failure.
                            OpenPart(ObjID);
                        }
                        catch { break; }
                        break;
                    case 3:
                        try
                        {
                            // Only a result of exactly 1 takes the workflow path. Every other
                            // value, including negative error codes, opens the plain DCR dialog
                            // further down.
                            nResult = isObjectInWs(Shared.Enumerators.ObjectType.DCR.ToString(), ObjID, ref objName);

                            if (nResult == 1)
                            {
                                // Selects the open routing entries (STATUS = 0) addressed to the
                                // current login for this DCR, joined with stage, team, message and
                                // change-request details. The login name becomes an N'' literal:
                                // null is replaced by an empty string and each apostrophe is
                                // doubled, so a name like O'Neil becomes O''Neil and the literal
                                // stays valid.
                                strRev[0] = "*, SELECT WS.*,WTSD.STAGE_NAME,WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED, WTSD.REJECTED,WTSD.MOREINFO,WTSD.TIME_ALLOT,WTSD.IS_COND,CRM.RAISED_BY,WS.ROUTE_SUB_TYPE  " +
                                            " FROM ( SELECT WR.OBJECT_TYPE, WR.OBJECT_ID,WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID,WFRH.ROUTE_SUB_TYPE ,  WFRH.RUN_ID,WFRH.GUIDED_UNGUIDED,  WFRH.SENT_BY,UM.USER_NAME,WFRH.SENT_DATE,Convert(Varchar(32),WFRH.SENT_DATE) AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL,WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO,ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WFRH.USR_ACCESS,  WFRH.REQUEST,WFRH.PROGRESS_MODE, WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE, WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE,  WR.WF_TEAM_ID,WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED,  WFRH.DUE_DATE,WFRH.IS_READ,WFRH.SEQUENCE  " +
                                            " FROM WF_RUN_ROUTING_HISTORY WFRH " +
                                            " OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER " +
                                            " WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID	)MCM INNER JOIN WF_RUN_STAGE_STATUS WRSS " +
                                            " ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID " +
                                            " LEFT JOIN USER_MSTR UM ON WFRH.SENT_BY=UM.LOGIN_NAME " +
                                            " WHERE WFRH.SENT_TO = N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND WFRH.STATUS = 0 " +
                                            " AND WR.OBJECT_TYPE = 'DCR' AND WR.OBJECT_ID= " + ObjID + ") WS " +
                                            " LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND  WS.STAGE_ID = WTSD.STAGE_ID " +
                                            " LEFT OUTER JOIN CR_MST CRM ON WS.OBJECT_ID = CRM.CR_ID LEFT OUTER JOIN WS_ROUTED_FOLDER WSRF ON WSRF.RUN_ID=WS.RUN_ID " +
                                            " AND WSRF.ROUTING_ID=WS.ROUTING_ID AND WSRF.ROUTING_SUB_ID=WS.ROUTING_SUB_ID ";
                                // GetData fills dsProjectMst. If it returns zero or less, no form
                                // opens and no message is shown.
                                nResult = this.oTools.GetData(this.oTools.Native, strRev, ref dsProjectMst, ref sErrMsg);
                                if (nResult > 0)
                                {
                                    // Both branches build a new frmDCR. The existing-instance
                                    // branch also calls FillDcrDetails and HandleButtonsForProcess
                                    // before WorkFlowData is set, and HandleButtonsForProcess then
                                    // runs again for both branches.
                                    if (this.oDCRws == null)
                                    {
                                        this.oDCRws = new ChangeManagement.frmDCR(ref this.oTools, ObjID);
                                    }
                                    else
                                    {
                                        this.oDCRws = new ChangeManagement.frmDCR(ref this.oTools, ObjID);
                                        this.oDCRws.FillDcrDetails(ObjID);
                                        this.oDCRws.HandleButtonsForProcess(ChangeManagement.frmDCR.ButtonAction.Process);
                                    }
                                    this.oDCRws.WindowState = FormWindowState.Normal;
                                    // WorkFlowData gets the whole dataset from the routing query,
                                    // so the DCR form receives the routing rows found for this
                                    // user.
                                    this.oDCRws.WorkFlowData = dsProjectMst;
                                    this.oDCRws.HandleButtonsForProcess(ChangeManagement.frmDCR.ButtonAction.Process);

                                    // Exceptions from the modal DCR form are swallowed here, so a
                                    // failure inside the dialog does not reach the case's message
                                    // box.
                                    try
                                    {
                                        oDCRws.ShowDialog();
                                    }
                                    catch
                                    { }
                                }
                            }
                            else if (nResult != 1)
                            {
                                // Without a workflow result, the DCR opens centred with no
                                // WorkFlowData in a separate field, oDCR, leaving oDCRws as it
                                // was.
                                this.oDCR = new ChangeManagement.frmDCR(ref this.oTools, ObjID);
                                this.oDCR.StartPosition = FormStartPosition.CenterScreen;
                                this.oDCR.BringToFront();
                                this.oDCR.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 4:
                        try
                        {
                            // Same split as the DCR case: only a result of 1 loads workflow data
                            // before opening the DCN form.
                            nResult = isObjectInWs(Shared.Enumerators.ObjectType.DCN.ToString(), ObjID, ref objName);

                            if (nResult == 1)
                            {
                                // The first query reads the workflow run for this DCN. Only its
                                // first row is used, to get RUN_ID and ROUTING_SUB_ID for the
                                // routing query.
                                strRev[0] = "*,select RUN_ID,ROUTING_SUB_ID, STATUS,GUIDED_UNGUIDED from WF_RUN WHERE OBJECT_ID = " + ObjID + " and OBJECT_TYPE = '" + Shared.Enumerators.ObjectType.DCN.ToString() + "'";
                                nResult = oTools.GetData(oTools.Native, strRev, ref dsTemplateMst, ref sErrMsg);
                                // Here success means GetData returned exactly 1 with at least one
                                // table. Otherwise the method returns, leaving the whole event
                                // handler without opening a form or showing a message. Setting
                                // nResult first has no effect outside this method.
                                if (nResult != 1 || dsTemplateMst == null || dsTemplateMst.Tables.Count < 1)
                                {
                                    nResult = -1;
                                    return;
                                }
                                if (dsTemplateMst != null && dsTemplateMst.Tables.Count > 0 && dsTemplateMst.Tables[0].Rows.Count > 0)
                                {
                                    // If RUN_ID reads as a non-number, for example an empty
                                    // string, TryParse leaves run_ID at 0. The routing query then
                                    // filters on RUN_ID = 0.
                                    int.TryParse(dsTemplateMst.Tables[0].Rows[0]["RUN_ID"].ToString(), out run_ID);
                                    int.TryParse(dsTemplateMst.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRouting_sub_id);
                                }
                                else
                                    return;
                                // Joins routing history, stage status, the DCN master, any linked
                                // change request, the sender's user name and team stage details.
                                // It is restricted to this DCN's object ID and the run and routing
                                // sub ID read above, so only routing entries of that run come
                                // back. The document columns are returned as empty strings.
                                strRev[0] = "*, SELECT WR.OBJECT_TYPE, WR.OBJECT_ID,WFRH.ROUTING_ID,WFRH.ROUTING_SUB_ID,WFRH.RUN_ID,WFRH.GUIDED_UNGUIDED, CN.DCN_REF_NO, '' DOC_NO, '' DOC_DESCRIPTION, '' USER_REV_NO,  WFRH.SENT_BY,UM.USER_NAME,WFRH.SENT_DATE,  CONVERT(VARCHAR,WFRH.SENT_DATE) AS SENT_DATE_STR,  WFRH.FROM_STAGE_ID,  WRSS.IS_EXTERNAL,WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO,  ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WFRH.USR_ACCESS,  WFRH.REQUEST,  WFRH.PROGRESS_MODE,  WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE,WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE,  WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS  OBJECT_GUID_UNGUIDED,WFRH.DUE_DATE,  WTSD.STAGE_NAME, WTSD.APPROVAL_OF_PARALLEL_STAGES,  WTSD.ACCEPTED,WTSD.REJECTED, WTSD.MOREINFO,WTSD.TIME_ALLOT,WTSD.IS_COND,CN.REMARKS,CR.CR_REF_NO, CN.RAISED_BY, CN.RAISED_ON,CONVERT(VARCHAR,CN.RAISED_ON) AS RAISED_ON_STR,WFRH.IS_READ  " +
                                               " FROM WF_RUN_ROUTING_HISTORY WFRH " +
                                               " OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER " +
                                               " WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID	)MCM " +
                                                " INNER JOIN WF_RUN_STAGE_STATUS WRSS " +
                                                " ON WFRH.ROUTING_ID = WRSS.ROUTING_ID " +
                                                " INNER JOIN WF_RUN WR " +
                                                " ON WFRH.RUN_ID = WR.RUN_ID AND WR.OBJECT_TYPE='DCN' INNER JOIN DCN_MST CN ON CN.DCN_ID = OBJECT_ID " +
                                                " LEFT OUTER JOIN CR_MST CR ON CR.CR_ID=CN.CR_ID  " +
                                                " LEFT JOIN USER_MSTR UM " +
                                                " ON WFRH.SENT_BY=UM.LOGIN_NAME " +
                                                " LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD " +
                                                " ON WR.WF_TEAM_ID = WTSD.WF_TEAM_ID " +
                                                " AND  WRSS.STAGE_ID = WTSD.STAGE_ID " +
                                                "WHERE ( OBJECT_ID= N'" + ObjID + "'" +
                                                " And WFRH.RUN_ID = " + run_ID +
                                                " And WFRH.ROUTING_SUB_ID = " + iRouting_sub_id + ")";
                                // A positive GetData result is required before the DCN workflow
                                // form is shown. A zero or negative result ends this case
                                // silently.
                                nResult = this.oTools.GetData(this.oTools.Native, strRev, ref dsRevision, ref sErrMsg);
                                if (nResult > 0)
                                {
                                    if (this.oDCNRws == null)
                                    {
                                        this.oDCNRws = new ChangeManagement.frmDCN(ref this.oTools, ObjID);
                                    }
                                    else
                                    {
                                        // When a DCN workflow form already exists, it is replaced
                                        // by a new instance that is then refreshed for the same
                                        // ID.
                                        this.oDCNRws = new ChangeManagement.frmDCN(ref this.oTools, ObjID);
                                        this.oDCNRws.Refresh(ObjID);
                                    }
                                    this.oDCNRws.WindowState = FormWindowState.Normal;
                                    this.oDCNRws.WorkFlowData = dsRevision;

                                    // ShowDialog blocks until the user closes the DCN form, so
                                    // BringToFront runs only after the dialog has returned.
                                    oDCNRws.ShowDialog();
                                    this.oDCNRws.BringToFront();

                                }
                            }
                            else if (nResult != 1)
                            {
                                // Without a workflow result, the DCN opens centred in the oDCN
                                // field with no WorkFlowData.
                                this.oDCN = new ChangeManagement.frmDCN(ref this.oTools, ObjID);
                                this.oDCN.StartPosition = FormStartPosition.CenterScreen;
                                this.oDCN.BringToFront();
                                this.oDCN.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 6:                 //WBS
                        try
                        {
                            // A status message and wait cursor are shown while the WBS window is
                            // prepared. Both are reset only along the non-exception path below.
                            oTools.Msg("Initialising...");
                            Cursor.Current = Cursors.WaitCursor;
                            // The WBS window is non-modal and reused. A new one is built when the
                            // field is null or its form has been disposed, because a disposed form
                            // cannot be shown again.
                            if (oWorkBreakdownStructure == null)
                            {
                                oWorkBreakdownStructure = new WorkBreakdown.frmWBSMain(ref oTools);
                            }
                            else if (oWorkBreakdownStructure.IsDisposed)
                            {
                                oWorkBreakdownStructure = new WorkBreakdown.frmWBSMain(ref oTools);
                            }
                            string[] strWBS = new string[1];
                            string sCaption = string.Empty;
                            DataSet dsWBS = new DataSet();
                            // Reads the WBS name so it can be used as the window caption.
                            // GetData's error text goes into objName here.
                            strWBS[0] = "*,SELECT WBS_ID,WBS_NAME FROM WBS_HEADER WHERE WBS_ID =" + ObjID;
                            nResult = oTools.GetData(oTools.Native, strWBS, ref dsWBS, ref objName);
                            // The check reads Tables[0] without testing the table count. If no
                            // table comes back, the indexer throws and the catch below shows the
                            // error under caption M_7943.
                            if (dsWBS != null && dsWBS.Tables != null && dsWBS.Tables[0].Rows.Count > 0)
                            {
                                sCaption = dsWBS.Tables[0].Rows[0]["WBS_NAME"].ToString();
                                oWorkBreakdownStructure.WindowState = FormWindowState.Normal;
                                oWorkBreakdownStructure.iWBS_ID = ObjID;
                                oWorkBreakdownStructure.Text = sCaption;
                                oWorkBreakdownStructure.Show();
                                // iWBS_ID is assigned before Show and again just before
                                // DisplayWBSDetails, so the details load for this ID after the
                                // window is shown.
                                oWorkBreakdownStructure.iWBS_ID = ObjID;
                                oWorkBreakdownStructure.DisplayWBSDetails();
                                oWorkBreakdownStructure.BringToFront();
                                // Msg is called with no arguments only when the WBS record was
                                // found. It is not called on the not-found branch.
                                oTools.Msg();
                            }
                            else
                            {
                                // A missing WBS record shows message M_3479, and the existing
                                // window is left as it was.
                                MessageBox.Show(MsgManager.GetMessage("M_3479"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            // Placed after the if/else, so the wait cursor is reset on both found
                            // and not-found paths but not when an exception is thrown.
                            Cursor.Current = Cursors.Default;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        break;
                    case 9:
                        //MOM
                        try
                        {
                            // The two branches below test opposite values, so exactly one of them
                            // runs for any result.
                            nResult = isObjectInWs(Shared.Enumerators.ObjectType.MOM.ToString(), ObjID, ref objName);

                            if (nResult != 1)
                            {
                                //Existing MOM frm open, close it
                                if (oMOM != null)
                                {
                                    // Any MOM window already held in oMOM is closed through
                                    // UIOperations.Close and disposed before the field is
                                    // replaced.
                                    Shared.UIOperations.Close(oMOM.Text, oMOM, "");
                                    oMOM.Dispose();
                                }
                                // This branch marks the form as opened outside the workspace
                                // (CalledFromWorkspace 0, FromMail_Item_Not_In_WorkSpace 1) and
                                // refreshes it for this ID before layout loading.
                                oMOM = new MOM.frmMOM(ref oTools, ObjID);
                                oMOM.CalledFromWorkspace = 0;
                                oMOM.FromMail_Item_Not_In_WorkSpace = 1;
                                oMOM.Refresh(ObjID);
                                oMOM.MaximizeBox = false;
                                oMOM.MinimizeBox = true;
                                oMOM.ShowButtons = 1;
                                // The saved layout is loaded after the window settings are set and
                                // before Show, so the layout applies before the form first
                                // appears.
                                Shared.UIOperations.Load(oMOM.Text, oMOM, ref isDefaultLayout);
                                oMOM.WindowState = FormWindowState.Normal;
                                // The MOM form is non-modal and becomes a child of the same MDI
                                // parent as the explorer, so this handler returns while the form
                                // stays open.
                                oMOM.MdiParent = this.MdiParent;
                                oMOM.Show();
                                oMOM.BringToFront();
                            }

                            if (nResult == 1)
                            {
                                // With a result of 1, a new form is created with
                                // CalledFromWorkspace 1. Any form held in oMOM is replaced in the
                                // field without first being closed through UIOperations.Close.
                                oMOM = new MOM.frmMOM(ref oTools, ObjID);
                                oMOM.CalledFromWorkspace = 1;
                                oMOM.Refresh(ObjID);
                                oMOM.MaximizeBox = false;
                                oMOM.MinimizeBox = true;
                                oMOM.ShowButtons = 1;
                                Shared.UIOperations.Load(oMOM.Text, oMOM, ref isDefaultLayout);
                                oMOM.WindowState = FormWindowState.Normal;
                                oMOM.MdiParent = this.MdiParent;
                                oMOM.Show();
                                oMOM.BringToFront();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 13:
                        //Transmittal
                        try
                        {
                            // The transmittal opens only when FromWS is 0. Any other origin flag,
                            // for example 1, ends the case with no form and no message.
                            if (FromWS == 0)
                            {
                                oTransmittal = new Transmittal.frmTransmittal(ref oTools, ObjID);
                                oTransmittal.StartPosition = FormStartPosition.CenterScreen;
                                oTransmittal.BringToFront();
                                oTransmittal.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 26:
                        try
                        {
                            // OpenFOMail handles this type. Its exceptions are shown in full with
                            // ex.ToString.
                            OpenFOMail(ObjID);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 25:
                        try
                        {
                            // A processing window is shown, and Refresh paints it at once, because
                            // ShowMyDesktop runs on the same thread and would otherwise block
                            // painting until it returns.
                            frmProcessing loadMesage = new frmProcessing();
                            loadMesage.Show();
                            loadMesage.BringToFront();
                            loadMesage.Refresh();

                            // The arguments 9 and -1 are passed to ShowMyDesktop as given. The
                            // processing window is closed only after ShowMyDesktop returns
                            // normally.
                            ShowMyDesktop(9, -1);

                            loadMesage.Close();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 31:
                        try
                        {
                            // The print manager is built and loaded with its saved layout only
                            // when FromWS is 0. The modal dialog is then shown centred.
                            if (FromWS == 0)
                            {
                                oPrintManager = new Document.frmPrintManager(ref oTools, ObjID);
                                Shared.UIOperations.Load(oPrintManager.Text, oPrintManager, ref isDefaultLayout);
                                oPrintManager.StartPosition = FormStartPosition.CenterScreen;
                                oPrintManager.BringToFront();
                                oPrintManager.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;

                    case 32:                        
                        try
                        {
                            // The scan manager follows the same pattern as the print manager: only
                            // when FromWS is 0, layout loaded first, then shown as a centred modal
                            // dialog.
                            if (FromWS == 0)
                            {
                                oScanManager = new Document.frmScanManager(ref oTools, ObjID);
                                Shared.UIOperations.Load(oScanManager.Text, oScanManager, ref isDefaultLayout);           
                                oScanManager.StartPosition = FormStartPosition.CenterScreen;
                                oScanManager.BringToFront();
                                oScanManager.ShowDialog();                     
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions raised outside the per-case handlers, such as while creating
                // the datasets, and shows only the exception message.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
