/*
 * Routes a selection of documents in bulk, and wraps the forms for assigning a workflow, adding
 * document references and choosing export templates. BulkRoute handles only the DOC object type.
 * It builds four queries from the selected ids and the login name, runs them in one GetData call,
 * and reads the result tables by position to sort documents into four groups: pending on their own
 * workflow, pending through a task, with no workflow, and pending-entry counts. After validation
 * lists and a continue prompt, it loads the user's workspace rows through GetWorkSpcaeData, keeps
 * only the pending ones and passes them to Workflow.CommonSearch.BulkRoute. The other methods each
 * wrap one form or DocumentTools call and return integer status codes, with -1 for most caught
 * exceptions.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;


namespace WelleRa
{
    partial class cInterfaceImpl : Shared.IShowObjects
    {
        #region bulk route
        /// <summary>
        /// Route the opened objects
        /// </summary>
        /// <param name="ObjectType">Type of the Object</param>
        /// <param name="SelectedObjectInfo">DataSet containing Object ids</param>
        /// <param name="ObjectIdColumnName">Name of the Object Id column name</param>
        /// <param name="ExcludeNoWfObjects">To Exclude Objects without any workflows </param>
        /// <param name="AssignWfForNoWfObjects">Perform Assign Wokflow and Route the Objects</param>
        /// <param name="ObjectsSent">Sent status of Objects</param>
        /// <param name="ErrorMsg">Error Message</param>
        /// <param name="oDsErrors">Error Dataset</param>
        public int BulkRoute(Shared.Enumerators.Objects ObjectType, DataSet SelectedObjectInfo, string ObjectIdColumnName, bool SendTaskForDocument, bool ExcludeNoWfObjects, bool AssignWfForNoWfObjects, ref bool ObjectsSent, ref string ErrorMsg, ref DataSet oDsErrors, bool bFromExplorer = false)
        {
            // Stays -1 in these cases: the selection is null or empty; ObjectType is anything but
            // DOC, since the switch has no other case; nothing is pending for the user; the
            // workflow-team check fails; or an exception is caught. 1 means the mixed-selection
            // grid was shown or the user cancelled. Otherwise the value comes from
            // CommonSearch.BulkRoute.
            int iRetVal = -1;
            string[] sCommand = null;
            DataSet oDsDocs = null;
            DataSet oDsConsolidated = null;
            DataSet oDsDocProp = null;
            DataSet oDsPrimaryDocProp = null;
            Document.DocumentTools oDocTool = null;
            Utilities.frmHelpGrid ofrmHelpGrid = null;
            DataRow oDr = null;
            bool bValidationFailedForAnyDocs = false;
            string sMsg = string.Empty;
            string sDocIds, sSentIds;
            Shared.Enumerators.Objects eObjectType;
            try
            {
                // The ref outputs are reset only inside this check, so for an empty selection the
                // caller's ObjectsSent, ErrorMsg and oDsErrors are left as they were; otherwise
                // oDsErrors starts as a new empty DataSet.
                if (SelectedObjectInfo != null && SelectedObjectInfo.Tables.Count > 0 && SelectedObjectInfo.Tables[0].Rows.Count > 0)
                {
                    ObjectsSent = false;
                    ErrorMsg = string.Empty;
                    oDsErrors = new DataSet();
                    sDocIds = string.Empty;
                    sSentIds = string.Empty;
                    eObjectType = ObjectType;

                    switch (eObjectType)
                    {
                        case Shared.Enumerators.Objects.DOC:
                            #region DOC
                            //Get comma seperated Ids
                            sSentIds = String.Join(",", SelectedObjectInfo.Tables[0].AsEnumerable().Select(r => r.Field<int>(ObjectIdColumnName)));

                            // The id column is read with Field<int>, so it must hold non-null
                            // integers or the cast throws into the catch below. The ids are joined
                            // straight into the IN lists of all four queries; for example, rows 12
                            // and 40 give "12,40".
                            if (sSentIds.Trim().Length > 0)
                            {
                                // The rest of the method reads the result tables by position,
                                // taking table N as the answer to sCommand[N].
                                sCommand = new string[4];

                                // Table 0 holds selected documents whose own DOC run has an open
                                // (STATUS=0) routing-history entry of the PENDING sub-type sent to
                                // the login user. A document with several such entries yields
                                // several rows.
                                sCommand[0] = "*," +
                                    "SELECT  DI.IDOC_ID AS OBJECT_ID,0 AS TASK_ID ,'DOC' WF_FOR,1 AS IS_ACTIVE,\r\n" +
                                                "WRH.SENT_TO_STAGE_ID, WR.WF_TEAM_ID FROM DOC_INFO DI\r\n" +
                                                "INNER JOIN WF_RUN WR ON WR.OBJECT_ID=DI.IDOC_ID AND WR.OBJECT_TYPE='DOC' \r\n" +
                                                "INNER JOIN WF_RUN_ROUTING_HISTORY WRH ON WRH.RUN_ID=WR.RUN_ID \r\n" +
                                                "AND ROUTE_SUB_TYPE=" + (int)Shared.Enumerators.RouteSubType.PENDING + " AND  WRH.STATUS=0 AND SENT_TO=N'" + oTools.CompileSQL(oTools.LoginName) + "' WHERE DI.IDOC_ID IN(" + sSentIds + ") ORDER BY OBJECT_ID";
                                // Table 1 applies the same test to the task a document is linked
                                // to (WBS_OBJECTS with OBJECT_TYPE and LINK_TYPE 0). OBJECT_ID
                                // stays the document id and TASK_ID names the task whose TSK run
                                // is pending for the user.
                                sCommand[1] = "*," +
                                    "SELECT WO.OBJECT_ID, WO.TASK_ID,'TSK' WF_FOR,1 AS IS_ACTIVE,\r\n" +
                                                "WRH.SENT_TO_STAGE_ID ,WR.WF_TEAM_ID FROM WBS_OBJECTS WO\r\n" +
                                                "INNER JOIN WF_RUN WR ON WR.OBJECT_ID=WO.TASK_ID AND WR.OBJECT_TYPE='TSK' \r\n" +
                                                "INNER JOIN WF_RUN_ROUTING_HISTORY WRH ON WRH.RUN_ID=WR.RUN_ID \r\n" +
                                                "AND ROUTE_SUB_TYPE=" + (int)Shared.Enumerators.RouteSubType.PENDING + " AND  WRH.STATUS=0 AND WRH.SENT_TO=N'" + oTools.CompileSQL(oTools.LoginName) + "' WHERE WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 AND WO.OBJECT_ID IN(" + sSentIds + ") ORDER BY OBJECT_ID";
                                // Table 2 holds selected documents with neither a DOC run nor a
                                // run on their linked task. The first half covers tasks with no or
                                // blank team, including documents with no linked task; the second
                                // covers tasks with a team. UNION drops duplicate rows. IS_ACTIVE
                                // is always 0 because both halves require WR.RUN_ID to be null.
                                sCommand[2] = "*, " +
                                "SELECT DI.IDOC_ID AS OBJECT_ID,ISNULL(WO.TASK_ID,0) AS TASK_ID,'DOC' WF_FOR ,\r\n" +
                                "CASE WHEN WR.RUN_ID IS NULL THEN 0 ELSE 1 END AS IS_ACTIVE,\r\n" +
                                "0 AS SENT_TO_STAGE_ID ,DI.DOC_WF_TEAM_ID  \r\n" +
                                "FROM  DOC_INFO DI \r\n" +
                                "LEFT JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 \r\n" +
                                "LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID \r\n" +
                                "LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WO.TASK_ID AND WR.OBJECT_TYPE='TSK' \r\n" +
                                "LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DI.IDOC_ID AND WR1.OBJECT_TYPE='DOC' \r\n" +
                                "WHERE DI.IDOC_ID IN(" + sSentIds + ") AND WR1.RUN_ID IS NULL AND  WR.RUN_ID IS NULL AND (WD.WF_TEAM_ID IS NULL OR LTRIM(WD.WF_TEAM_ID)='')  UNION \r\n\r\n" +
                                "SELECT DI.IDOC_ID AS OBJECT_ID,ISNULL(WO.TASK_ID,0) AS TASK_ID,'TSK' WF_FOR , \r\n" +
                                "CASE WHEN WR.RUN_ID IS NULL THEN 0 ELSE 1 END AS IS_ACTIVE, \r\n" +
                                "0 AS SENT_TO_STAGE_ID ,DI.DOC_WF_TEAM_ID \r\n" +
                                "FROM  DOC_INFO DI \r\n" +
                                "LEFT JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID AND WO.OBJECT_TYPE=0 AND WO.LINK_TYPE=0 \r\n" +
                                "LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID  \r\n" +
                                "LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WO.TASK_ID AND WR.OBJECT_TYPE='TSK' \r\n" +
                                "LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DI.IDOC_ID AND WR1.OBJECT_TYPE='DOC' \r\n" +
                                "WHERE WR.RUN_ID IS NULL AND WR1.RUN_ID IS NULL AND WD.WF_TEAM_ID IS NOT NULL \r\n" +
                                "AND DI.IDOC_ID IN (" + sSentIds + ") ORDER BY OBJECT_ID";
                                // Table 3 counts, per selected document, the open routing-history
                                // entries sent to the user on its DOC runs; a COUNT above 1 is
                                // rejected further down.
                                sCommand[3] = "*," +
                                 "SELECT  WR.OBJECT_ID ,COUNT(OBJECT_ID) COUNT FROM WF_RUN WR  \r\n" +
                                                "INNER JOIN WF_RUN_ROUTING_HISTORY WH ON WH.SENT_TO= N'" + oTools.CompileSQL(oTools.LoginName) + "'AND WH.STATUS=0  AND WH.RUN_ID=WR.RUN_ID WHERE WR.OBJECT_TYPE='DOC' " +
                                                "AND WR.OBJECT_ID IN (" + sSentIds + ") GROUP BY OBJECT_ID";

                                // A negative result throws only when GetData also put a message in
                                // sDocIds; a negative result with an empty message carries on with
                                // whatever oDsConsolidated holds.
                                if (oTools.GetData(oTools.Native, sCommand, ref oDsConsolidated, ref sDocIds) < 0 && sDocIds.Length > 0)
                                    throw new Exception(sDocIds);

                                // If GetData gave back no DataSet, message M_1523 is shown and the
                                // method returns -1.
                                if (oDsConsolidated != null)
                                {
                                    // Routing is attempted only when something is pending for the
                                    // user, either on the document itself or through its task;
                                    // otherwise the else branch below explains why nothing can be
                                    // routed.
                                    if (oDsConsolidated.Tables[0].Rows.Count > 0 || oDsConsolidated.Tables[1].Rows.Count > 0)
                                    {
                                        #region Unable to Route DOCS
                                        //if both docs and task are selected
                                        if (oDsConsolidated.Tables.Count > 1 && oDsConsolidated.Tables[0].Rows.Count > 0 && oDsConsolidated.Tables[1].Rows.Count > 0)
                                        {
                                            // Documents pending on their own workflow and
                                            // documents pending through a task cannot be routed
                                            // together. Both lists are shown in one grid, marked
                                            // by its Workflow For column, and nothing is routed.
                                            ErrorMsg = WMsg.MsgManager.GetMessage("M_8092");//unable to route send Docs and Docs in Task 
                                            oDsDocProp = new DataSet();
                                            oDsDocs = new DataSet();
                                            oDsPrimaryDocProp = new DataSet();
                                            oDsDocProp.Tables.Add();
                                            oDsDocProp.Tables[0].Columns.Add(new DataColumn("Document Number", typeof(string)));
                                            oDsDocProp.Tables[0].Columns.Add(new DataColumn("Sheet Number", typeof(string)));
                                            oDsDocProp.Tables[0].Columns.Add(new DataColumn("Workflow For", typeof(string)));

                                            //for documents
                                            oDsDocs.Tables.Add(oDsConsolidated.Tables[0].Copy());
                                            // Get_DocumentDetails receives a copy of table 0 with
                                            // OBJECT_ID renamed. Because only the copy is renamed,
                                            // oDsConsolidated keeps OBJECT_ID for the steps that
                                            // follow. DOC_NO and SHEET_NO from the answer fill the
                                            // grid rows.
                                            oDsDocs.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID"; //to validate GetDocProp id column is IDOC_ID
                                            oDsDocs.AcceptChanges();
                                            oDocTool = new Document.DocumentTools(ref oTools);
                                            oDocTool.Get_DocumentDetails(oDsDocs, ref oDsPrimaryDocProp, ref sMsg);

                                            foreach (DataRow oDrToCopy in oDsPrimaryDocProp.Tables[0].Rows)
                                            {
                                                oDr = oDsDocProp.Tables[0].NewRow();
                                                oDr["Document Number"] = oDrToCopy["DOC_NO"].ToString();
                                                oDr["Sheet Number"] = oDrToCopy["SHEET_NO"].ToString();
                                                oDr["Workflow For"] = "Document";
                                                oDsDocProp.Tables[0].Rows.Add(oDr);
                                            }

                                            //for tasks
                                            oDsPrimaryDocProp = new DataSet();
                                            oDsDocs = new DataSet();
                                            // The same lookup runs for table 1. Its OBJECT_ID is
                                            // the document id, so the grid lists the documents
                                            // whose tasks are pending.
                                            oDsDocs.Tables.Add(oDsConsolidated.Tables[1].Copy());
                                            oDsDocs.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";//to validate GetDocProp id column is IDOC_ID
                                            oDsDocs.AcceptChanges();
                                            if (oDocTool.Get_DocumentDetails(oDsDocs, ref oDsPrimaryDocProp, ref sMsg) < 0 && sMsg.Length > 0)
                                                throw new Exception(sMsg);

                                            foreach (DataRow oDrToCopy in oDsPrimaryDocProp.Tables[0].Rows)
                                            {
                                                oDr = oDsDocProp.Tables[0].NewRow();
                                                oDr["Document Number"] = oDrToCopy["DOC_NO"].ToString();
                                                oDr["Sheet Number"] = oDrToCopy["SHEET_NO"].ToString();
                                                oDr["Workflow For"] = "Task";
                                                oDsDocProp.Tables[0].Rows.Add(oDr);
                                            }
                                            ofrmHelpGrid = new Utilities.frmHelpGrid(ErrorMsg, oDsDocProp, "Document NumbeR");
                                            ofrmHelpGrid.ShowDialog();
                                            iRetVal = 1;
                                            // break leaves the switch, so the method returns the 1
                                            // set above.
                                            break;
                                        }

                                        //when only one object either docs or tasks are selected   
                                        oDsDocProp = new DataSet();
                                        // From here exactly one of tables 0 and 1 has rows.
                                        // oDsDocProp collects every document that will not be
                                        // routed, and a Comments column is added only when a check
                                        // fails. Most rows are added without setting Comments, so
                                        // they take the column's DefaultValue at the moment the
                                        // row is created.
                                        oDsDocs = new DataSet();
                                        oDsPrimaryDocProp = new DataSet();
                                        oDsDocProp.Tables.Add();
                                        // One DataColumn object serves every kind of failure: its
                                        // DefaultValue is switched between messages. A column can
                                        // belong to only one table and cannot be added twice,
                                        // hence the Contains checks before each Add.
                                        DataColumn oDs = new DataColumn("Comments", typeof(string));
                                        oDsDocProp.Tables[0].Columns.Add(new DataColumn("Document Number", typeof(string)));
                                        oDsDocProp.Tables[0].Columns.Add(new DataColumn("Sheet Number", typeof(string)));

                                        // Documents with no workflow at all (table 2) are listed
                                        // with message M_4048 as their comment. This happens only
                                        // here, where something else is pending; when nothing is
                                        // pending, the else branch further down handles them
                                        // instead.
                                        if (oDsConsolidated.Tables.Count > 2 && oDsConsolidated.Tables[2].Rows.Count > 0 && (oDsConsolidated.Tables[0].Rows.Count > 0 || oDsConsolidated.Tables[1].Rows.Count > 0))
                                        {
                                            oDocTool = new Document.DocumentTools(ref oTools);
                                            oDs.DefaultValue = WMsg.MsgManager.GetMessage("M_4048");//document could not be sent                              
                                            oDsDocProp.Tables[0].Columns.Add(oDs);
                                            //proceed for document which were already sent should not route
                                            oDsPrimaryDocProp.Tables.Add(oDsConsolidated.Tables[2].Copy());
                                            oDsPrimaryDocProp.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";//to validate GetDocProp id column is IDOC_ID
                                            oDsPrimaryDocProp.AcceptChanges();

                                            // Here the lookup runs the other way round: table 2
                                            // goes in as oDsPrimaryDocProp and the document
                                            // details come back in oDsDocs.
                                            if (oDocTool.Get_DocumentDetails(oDsPrimaryDocProp, ref oDsDocs, ref sMsg) < 0 && sMsg.Length > 0)
                                                throw new Exception(sMsg);

                                            foreach (DataRow dr in oDsDocs.Tables[0].Rows)
                                            {
                                                oDr = oDsDocProp.Tables[0].NewRow();
                                                oDr["Document Number"] = dr["DOC_NO"].ToString();
                                                oDr["Sheet Number"] = dr["SHEET_NO"].ToString();
                                                oDsDocProp.Tables[0].Rows.Add(oDr);
                                            }
                                            oDsDocProp.Tables[0].AcceptChanges();
                                            bValidationFailedForAnyDocs = true;
                                        }

                                        // Selected ids missing from all of tables 0 to 2 have
                                        // nothing pending for this user. The test sums row counts,
                                        // not distinct ids, and table 0 can hold several rows per
                                        // document. For example, 5 selected ids against 2 rows in
                                        // table 0 and 1 in table 2 give 3, so the missing ones are
                                        // looked up.
                                        if ((oDsConsolidated.Tables[0].Rows.Count > 0 || oDsConsolidated.Tables[1].Rows.Count > 0 || oDsConsolidated.Tables[2].Rows.Count > 0)
                                            && !(oDsConsolidated.Tables[0].Rows.Count + oDsConsolidated.Tables[1].Rows.Count + oDsConsolidated.Tables[2].Rows.Count == SelectedObjectInfo.Tables[0].Rows.Count))
                                        {////if there is one or more docs/task which is either has never assigned and ignored/  sent/ not pending
                                            //merge consolidated values
                                            oDsPrimaryDocProp = new DataSet();
                                            oDsPrimaryDocProp.Tables.Add();
                                            oDsPrimaryDocProp.Tables[0].Merge(oDsConsolidated.Tables[0].Copy());
                                            oDsPrimaryDocProp.Tables[0].Merge(oDsConsolidated.Tables[1].Copy());
                                            oDsPrimaryDocProp.Tables[0].Merge(oDsConsolidated.Tables[2].Copy());
                                            // Merging into the empty table takes its columns from
                                            // the sources, so OBJECT_ID exists even when one
                                            // source is empty. The condition above guarantees at
                                            // least one row, so sComId is never an empty list.
                                            string sComId = string.Join(",", oDsPrimaryDocProp.Tables[0].AsEnumerable().Select(r => r.Field<int>("OBJECT_ID")));
                                            //compar with DOC ids column name
                                            DataRow[] oDrDocs = SelectedObjectInfo.Tables[0].Select(ObjectIdColumnName + " NOT IN ( " + sComId + ")");
                                            // oDrDocs holds the selected rows whose id is not in
                                            // sComId; for selected 12, 40 and 55 with sComId
                                            // "12,40", it is the row for 55. The rows go into a
                                            // fresh DataSet, replacing the merged table.
                                            oDsPrimaryDocProp = new DataSet();
                                            if (oDrDocs != null && oDrDocs.Length > 0)
                                            {
                                                oDsPrimaryDocProp.Tables.Add(oDrDocs.CopyToDataTable());
                                            }
                                            oDsPrimaryDocProp.AcceptChanges();
                                            oDocTool = new Document.DocumentTools(ref oTools);
                                            if (oDsPrimaryDocProp != null && oDsPrimaryDocProp.Tables.Count > 0 && oDsPrimaryDocProp.Tables[0].Rows.Count > 0)
                                            {
                                                // CopyToDataTable keeps the caller's column names,
                                                // so the id column is renamed to IDOC_ID unless it
                                                // already has that name.
                                                if (!oDsPrimaryDocProp.Tables[0].Columns.Contains("IDOC_ID"))
                                                    oDsPrimaryDocProp.Tables[0].Columns[ObjectIdColumnName].ColumnName = "IDOC_ID";

                                                if (oDocTool.Get_DocumentDetails(oDsPrimaryDocProp, ref oDsDocs, ref sMsg) < 0 && sMsg.Length > 0)
                                                    throw new Exception(sMsg);

                                                // If the table-2 check already added the Comments
                                                // column, its default stays M_4048. That is why the
                                                // rows added below set their comment explicitly.
                                                if (!oDsDocProp.Tables[0].Columns.Contains(oDs.ColumnName))
                                                {//2398179                                          
                                                    oDs.DefaultValue = WMsg.MsgManager.GetMessage("M_4398");//"Document not exist for routing"; 
                                                    oDsDocProp.Tables[0].Columns.Add(oDs);
                                                }
                                            }
                                            if (oDsDocs != null && oDsDocs.Tables.Count > 0 && oDsDocs.Tables[0].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr in oDsDocs.Tables[0].Rows)
                                                {
                                                    oDr = oDsDocProp.Tables[0].NewRow();
                                                    oDr["Document Number"] = dr["DOC_NO"].ToString();
                                                    oDr["Sheet Number"] = dr["SHEET_NO"].ToString();
                                                    oDr["Comments"] = WMsg.MsgManager.GetMessage("M_4398");//Document not exist for routing
                                                    oDsDocProp.Tables[0].Rows.Add(oDr);
                                                }

                                            }
                                            oDsDocProp.Tables[0].AcceptChanges();
                                            // Reaching this block marks validation as failed,
                                            // which later brings up the continue-or-cancel dialog.
                                            bValidationFailedForAnyDocs = true;
                                        }
                                        #endregion

                                        // All rows pending on the documents' own workflow must
                                        // share one workflow team. The first row's WF_TEAM_ID is
                                        // parsed, giving 0 when null or non-numeric, and rows with
                                        // that team are counted. Teams 5, 5 and 7 give 2 of 3, so
                                        // -1 is returned with ErrorMsg set and no dialog. If no
                                        // row matches, oDrs is empty and the check passes.
                                        if (oDsConsolidated != null && oDsConsolidated.Tables[0].Rows.Count > 0 && oDsConsolidated.Tables[0].Rows.Count > 0)
                                        {
                                            string sUniqueDocPropId = string.Empty;
                                            int iWfTeamId = -1;
                                            int.TryParse(oDsConsolidated.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                                            DataRow[] oDrs = oDsConsolidated.Tables[0].Select("WF_TEAM_ID = " + iWfTeamId + "");
                                            if (oDrs != null && oDrs.Length > 0 && oDsConsolidated.Tables[0].Rows.Count != oDrs.Length)
                                            {
                                                ErrorMsg = "Selected documents are assigned with different workflows. Please select documents of same workflow";
                                                iRetVal = -1;
                                                return iRetVal;
                                            }
                                        }
                                        // Applies only when documents are pending on their own
                                        // workflow. A document with more than one open entry for
                                        // the user in table 3 is added to the list, with the
                                        // message set as DefaultValue just before the rows are
                                        // created.
                                        if (oDsConsolidated != null && oDsConsolidated.Tables[0].Rows.Count > 0 && oDsConsolidated.Tables[3].Rows.Count > 0)
                                        {
                                            #region ADD ROUTING VALIDATION

                                            // If multiple entries are there for the selected object related to PENDING status, 
                                            // it will create validity issue upon performing OTHER MENU OPERATION

                                            DataRow[] oValidDrs = oDsConsolidated.Tables[3].Select("COUNT > 1");
                                            if (oValidDrs != null && oValidDrs.Length > 0)
                                            {
                                                oDsPrimaryDocProp = new DataSet();
                                                oDsDocs = new DataSet();
                                                oDsDocs.Tables.Add(oDsConsolidated.Tables[3].Copy());
                                                oDsDocs.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID"; //to validate GetDocProp id column is IDOC_ID
                                                oDsDocs.AcceptChanges();
                                                // oDocTool is still null when neither earlier check
                                                // created it, so it is made on demand.
                                                if (oDocTool == null)
                                                    oDocTool = new Document.DocumentTools(ref oTools);
                                                if (oDocTool.Get_DocumentDetails(oDsDocs, ref oDsPrimaryDocProp, ref sMsg) < 0 && sMsg.Length > 0)
                                                    throw new Exception(sMsg);
                                                // Changing DefaultValue affects only rows created
                                                // afterwards, so rows already in oDsDocProp keep
                                                // their earlier comments.
                                                oDs.DefaultValue = "There are more than one active entries for the selected document(s) in your workspace. Kindly perform the operation from workspace.";
                                                if (!oDsDocProp.Tables[0].Columns.Contains(oDs.ColumnName))
                                                {                                         
                                                    oDsDocProp.Tables[0].Columns.Add(oDs);

                                                }
                                                foreach (DataRow dr in oDsPrimaryDocProp.Tables[0].Rows)
                                                {
                                                    oDr = oDsDocProp.Tables[0].NewRow();
                                                    oDr["Document Number"] = dr["DOC_NO"].ToString();
                                                    oDr["Sheet Number"] = dr["SHEET_NO"].ToString();                                                        
                                                    oDsDocProp.Tables[0].Rows.Add(oDr);
                                                }
                                                bValidationFailedForAnyDocs = true;
                                            }

                                            #endregion
                                        }

                                        // frmMessageDetails reports its result as a string.
                                        // Anything other than "OK" cancels the whole run and
                                        // returns 1 without routing.
                                        if (bValidationFailedForAnyDocs)
                                        {//to ask user to proceed or cancel
                                            Utilities.frmMessageDetails oDtMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                            oDtMsg.sShowMessage = "Some of the selected documents cannot be routed.Do you want to continue?";
                                            oDtMsg.sDetailedMsg = "The following documents could not be routed. Please refer the comments.";
                                            oDtMsg.UIFrom = "BULK_ROUTE";
                                            oDtMsg.oDsDetails = oDsDocProp;
                                            oDtMsg.vsKeyColumnForHelpGrid = "Document NumbeR";
                                            oDtMsg.ShowDialog();                                              
                                            if (oDtMsg.DialogResult != "OK")
                                            {
                                                iRetVal = 1;
                                                return iRetVal;//to cancel
                                            }
                                            //proceed
                                        }
                                        //To Route
                                        //oDsConsolidated.Tables[0] and oDsConsolidated.Tables[1] - have docs and tasks respectively to route                             
                                        if (oDsConsolidated.Tables[0].Rows.Count > 0 || (oDsConsolidated.Tables.Count > 1 && oDsConsolidated.Tables[1].Rows.Count > 0))
                                        {
                                            // Only one of tables 0 and 1 has rows here. Routing is
                                            // either for documents (ids from OBJECT_ID, WfFor DOC)
                                            // or for tasks (ids from TASK_ID, WfFor TSK); for
                                            // example, OBJECT_ID 12 and 40 give sIds "12,40".
                                            Workflow.CommonSearch ofrmCommonSearch = new Workflow.CommonSearch(ref oTools);
                                            string sIds = string.Empty;
                                            DataSet oDsRoute = new DataSet();
                                            string WfFor = "DOC";
                                            if (oDsConsolidated.Tables[0].Rows.Count > 0)
                                            {
                                                WfFor = "DOC";
                                                oDsRoute.Tables.Add(oDsConsolidated.Tables[0].Copy());
                                                sIds = string.Join(",", oDsRoute.Tables[0].AsEnumerable().Select(r => r.Field<int>("OBJECT_ID")));
                                            }
                                            else if (oDsConsolidated.Tables.Count > 1 && oDsConsolidated.Tables[1].Rows.Count > 0)
                                            {
                                                WfFor = "TSK";
                                                oDsRoute.Tables.Add(oDsConsolidated.Tables[1].Copy());
                                                sIds = string.Join(",", oDsRoute.Tables[0].AsEnumerable().Select(r => r.Field<int>("TASK_ID")));
                                            }
                                            if (oDsRoute != null && oDsRoute.Tables.Count > 0 && oDsRoute.Tables[0].Rows.Count > 0)    
                                            {
                                                DataRow[] dr11;

                                                DataSet ods = new DataSet();

                                                // ods starts empty, so GetWorkSpcaeData copies into
                                                // it the user's current-stage workspace rows for
                                                // these ids.
                                                if (GetWorkSpcaeData(WfFor == "TSK" ? Shared.Enumerators.Objects.TSK : Shared.Enumerators.Objects.DOC, sIds, true, ref ods, ref sDocIds) < 0 && sDocIds.Length > 0)
                                                    throw new Exception(sDocIds);

                                                // No workspace rows means nothing can be routed. The
                                                // warning is shown and the same text is thrown, so
                                                // the catch returns -1 with ErrorMsg set to it.
                                                if (ods == null || ods.Tables.Count <= 0 || ods.Tables[0].Rows.Count <= 0)
                                                {
                                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9255"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); throw new Exception(WMsg.MsgManager.GetMessage("M_9255"));
                                                }

                                                if (ods != null && ods.Tables.Count > 0)
                                                {
                                                    // Rows whose ROUTE_SUB_TYPE is not PENDING are
                                                    // deleted and the deletions accepted, so
                                                    // CommonSearch.BulkRoute receives only pending
                                                    // entries.
                                                    dr11 = ods.Tables[0].Select("ROUTE_SUB_TYPE<>" + ((int)Shared.Enumerators.RouteSubType.PENDING) + "");

                                                    if (dr11 != null && dr11.Length > 0)
                                                    {
                                                        foreach (DataRow dr in dr11) { dr.Delete(); } ods.AcceptChanges();
                                                    }
                                                }
                                                // Its return value becomes this method's result. -1,
                                                // -2 and -3 are handled as failures below, and 2 is
                                                // treated as sent; ods, oDsErrors and ErrorMsg may
                                                // be changed through ref.
                                                iRetVal = ofrmCommonSearch.BulkRoute(ref ods, WfFor, ref oDsErrors, ref ErrorMsg);

                                                if (iRetVal < 0)
                                                {
                                                    switch (iRetVal)
                                                    {
                                                        case -2:
                                                        case -1:
                                                            // When bFromExplorer is set, the message is not
                                                            // shown here and stays in ErrorMsg for the caller.
                                                            if (bFromExplorer == false)
                                                            {
                                                                if (ErrorMsg.Length > 0)
                                                                    MessageBox.Show(ErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                            }
                                                            break;
                                                        case -3:
                                                            // For -3 the failed ids are read from table 0 of
                                                            // oDsErrors under OBJECT_ID. The user may choose to
                                                            // see them as a list; either way iRetVal stays -3.
                                                            if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7810"), 2400036, true), oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                                            {
                                                                oDsErrors.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID"; //to validate GetDocProp id column is IDOC_ID
                                                                oDsErrors.AcceptChanges();
                                                                oDocTool = new Document.DocumentTools(ref oTools);
                                                                //document proper
                                                                if (oDocTool.Get_DocumentDetails(oDsErrors, ref oDsDocs, ref sMsg) < 0 && sMsg.Length > 0)
                                                                    throw new Exception(sMsg);
                                                                // The Comments column is removed and added again
                                                                // with ErrorMsg as its default. Clear drops the
                                                                // earlier validation rows, so the list shows only
                                                                // the documents returned in oDsErrors, each with
                                                                // that message.
                                                                if (oDsDocProp.Tables[0].Columns.Contains(oDs.ColumnName))
                                                                    oDsDocProp.Tables[0].Columns.Remove(oDs);
                                                                oDs.DefaultValue = ErrorMsg;
                                                                oDsDocProp.Tables[0].Columns.Add(oDs);
                                                                oDsDocProp.Clear();
                                                                foreach (DataRow dr in oDsDocs.Tables[0].Rows)
                                                                {
                                                                    oDr = oDsDocProp.Tables[0].NewRow();
                                                                    oDr["Document Number"] = dr["DOC_NO"].ToString();
                                                                    oDr["Sheet Number"] = dr["SHEET_NO"].ToString();
                                                                    oDsDocProp.Tables[0].Rows.Add(oDr);
                                                                }
                                                                ofrmHelpGrid = new Utilities.frmHelpGrid("The following documents could not be routed. Please refer the comments", oDsDocProp, "Document NumbeR");
                                                                ofrmHelpGrid.ShowDialog();
                                                                //return  documents which could not routed
                                                            }
                                                            break;

                                                    }
                                                }
                                                else if (iRetVal == 2)
                                                {
                                                    //status is send then refresh
                                                    ObjectsSent = true;
                                                    // Only a result of 2 sets ObjectsSent and refreshes
                                                    // the active workspace tree.
                                                    oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.ActiveTree, 0, 0, 0, false);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Nothing is pending for the user. If every selected row
                                        // is in table 2, a warning is shown only when more than
                                        // one document was selected; a single such document gets
                                        // no message. The method returns -1 in this branch.
                                        if (oDsConsolidated.Tables[2].Rows.Count > 0 && oDsConsolidated.Tables[2].Rows.Count == SelectedObjectInfo.Tables[0].Rows.Count)
                                        {
                                            //all documents are sent
                                            if (oDsConsolidated.Tables[2].Rows.Count > 1)
                                            {//multiple docs, all of them already sent
                                                ErrorMsg = WMsg.MsgManager.GetMessage("M_8091");//"Documents are already routed. Please select pending documents for bulk route option.";
                                                MessageBox.Show(ErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        else if (oDsConsolidated.Tables[0].Rows.Count == 0 && oDsConsolidated.Tables[1].Rows.Count == 0)
                                        {
                                            //if selected obj ids are not in pending status
                                            if (oDsConsolidated.Tables[2].Rows.Count == 0)
                                            {
                                                // Tables 0 and 1 are always empty in this branch, so
                                                // the message depends only on table 2: empty gives
                                                // M_4398, and non-empty (but not matching the
                                                // selection count) gives M_8094.
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4398"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);//Document not exist for routing
                                            }
                                            else if (oDsConsolidated.Tables[2].Rows.Count > 0)
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_8094"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);//"Documents could not be processed. None of the selected documents are pending for routing"
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1523"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);//Invalid Document Number.
                                }
                            }
                            #endregion
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception in the method ends here: -1 is returned with the exception text
                // in ErrorMsg. A failure while logging is swallowed so it cannot replace that
                // result.
                iRetVal = -1;
                ErrorMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ErrorMsg, "BulkRout", "FrameworkTools", "WrenchENT");
                }
                catch { }
            }
            return iRetVal;

        }



        /// <summary>
        /// Gets the workflow data for the given object ids
        /// </summary>
        /// <param name="ObjectType">Document or Task Type</param>
        /// <param name="CommaSeperatedObjectIds">Comma seperated Object ids to fetch the data</param>
        /// <param name="InCurrentStageUsersWS">To Get only the data where the current user is present in active stage</param>
        /// <param name="WorkspaceData">Return the workspace data. If the WorkspaceData contains data (which is passed as reference) then </param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public int GetWorkSpcaeData(Shared.Enumerators.Objects ObjectType, string CommaSeperatedObjectIds, bool InCurrentStageUsersWS, ref DataSet WorkspaceData, ref string ErrorMsg)
        {
            // Returns 1 unless an exception is caught. That includes calls that fetch nothing,
            // such as when InCurrentStageUsersWS is false or ObjectType is neither DOC nor TSK;
            // WorkspaceData is then left unchanged.
            int ires_i = -1;
            DataSet oDsWS = new DataSet();
            // Each comma-separated piece is trimmed and kept only if it parses as an int, so "12,
            // x ,7" becomes "12,7". If none parse, the IN list is empty.
            string sSafeIds = string.Join(",", (CommaSeperatedObjectIds ?? string.Empty).Split(',').Select(sId => sId.Trim()).Where(sId => int.TryParse(sId, out int iId)));
            string sWhere = " AND OBJECT_ID IN(" + sSafeIds + ")";
            string WfTeamId = string.Empty;//2391425
            string sDocTeamId = string.Empty;
            string[] sRACINames = new string[1];
            ErrorMsg = string.Empty;
            Document.DocumentTools oDocTool = new Document.DocumentTools(ref this.oTools);
            try
            {

                if (InCurrentStageUsersWS)
                {
                    if (ObjectType == Shared.Enumerators.Objects.DOC)
                    {
                        // As in BulkRoute, a negative result throws only when ErrorMsg is
                        // non-empty.
                        if (oDocTool.GetDocumentWorkspaceData(ref oDsWS, ref ErrorMsg, ref WfTeamId, ref sDocTeamId, 0, false, ref sWhere, ref sRACINames, "") < 0 && ErrorMsg.Length > 0)
                            throw new Exception(ErrorMsg);
                    }
                    else if (ObjectType == Shared.Enumerators.Objects.TSK)
                    {
                        Nucleus_GateWay.cWorkBreakdownStructure oCWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        // Task workspace rows are fetched for the login name and sWhere. Any code
                        // other than Successful throws only when ErrorMsg is set.
                        if (oCWbs.GetTaskWorkspace(oTools.CompileSQL(oTools.LoginName), 0, "", sWhere, ref oDsWS, ref ErrorMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful && ErrorMsg.Length > 0)
                            throw new Exception(ErrorMsg);
                    }

                }
                // Nothing is merged when the fetch returned no rows, so WorkspaceData keeps its
                // prior content.
                if (oDsWS != null && oDsWS.Tables.Count > 0 && oDsWS.Tables[0].Rows.Count > 0)
                {
                    // Existing rows get a primary key of RUN_ID, ROUTING_ID and ROUTING_SUB_ID, so
                    // Merge updates a row with the same key instead of adding a second copy. The
                    // caller's table must have all three columns.
                    if (WorkspaceData != null && WorkspaceData.Tables.Count > 0 && WorkspaceData.Tables[0].Rows.Count > 0)
                    {
                        WorkspaceData.Tables[0].PrimaryKey = new DataColumn[]{//2398373 multiple workflow existed
                                WorkspaceData.Tables[0].Columns["RUN_ID"], WorkspaceData.Tables[0].Columns["ROUTING_ID"], WorkspaceData.Tables[0].Columns["ROUTING_SUB_ID"]
                                };
                        WorkspaceData.AcceptChanges();
                    }
                    // WorkspaceData must not be null here, or the exception becomes a -1 result.
                    // When it is empty, Merge copies the fetched tables into it.
                    WorkspaceData.Merge(oDsWS);//if current users has any other workflows running in task they cannot route. 
                }
                ires_i = 1;
            }
            catch (Exception ex)
            {
                ires_i = -1;
                ErrorMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ErrorMsg, "GetWorkSpcaeData", "FrameworkTools", "WrenchENT");
                }
                catch { }
            }
            return ires_i;

        }
        #endregion 

        #region "Document Reference"
        /// <summary>
        /// To add references for the selected drawing
        /// </summary>
        /// <param name="oDsDocSelected">Source Document : In case of Bulk Reference - One row will be passed. </param>
        /// <param name="ReferenceType">Reference type, Reference type will be Incoming or Outgoing</param>
        /// <param name="bReferenceAdded">Whether reference added or not</param>
        /// <param name="sErr">Error message</param>
        /// <returns>1: On success; -1: On Failure</returns>
        public int AddReferencedDocument(DataSet oDsDocSelected, int ReferenceType, ref bool bReferenceAdded, ref string sErr)
        {
            // ReferenceType is cast straight to ReferenceAddType, and the result of AddReference
            // is returned unchanged; only an exception forces -1. The DocumentTools instance is
            // kept in the class field oDocTools, replacing any earlier one.
            int iRetVal = -1;
            try
            {
                bReferenceAdded = false;
                Document.DocumentTools.ReferenceAddType eRefrenceType = (Document.DocumentTools.ReferenceAddType)ReferenceType;
                oDocTools = new Document.DocumentTools(ref oTools);
                iRetVal = oDocTools.AddReference(oDsDocSelected, eRefrenceType, ref bReferenceAdded, ref sErr);
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }
        #endregion

        #region "Document"

        /// <summary>
        /// To Open Assign Workflow Window for the given Orderid
        /// </summary>
        /// <param name="iOrderID"></param>
        /// <param name="iDocSystemCodeId"></param>
        /// <param name="iDocAreaCodeId"></param>
        /// <param name="iGenoKey"></param>
        /// <param name="iTeamID"></param>
        /// <param name="sWorkflowTeam"></param>
        /// <param name="bGuidedorUnguided"></param>
        /// <param name="bShowExtenalStage"></param>
        /// <param name="iAddDocUi"></param>
        /// <param name="iDefaultMail"></param>
        /// <param name="sApproveType"></param>
        /// <param name="oDsPreUsersInfo"></param>
        /// <param name="oDsMFUsers"></param>
        /// <param name="oDsmailInfo"></param>
        /// <param name="oDtRes"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int AssignWorkflowToObjects(int iOrderID, int iDocSystemCodeId, int iDocAreaCodeId, int iGenoKey, ref int iTeamID, ref string sWorkflowTeam,
                                    ref bool bGuidedorUnguided, bool bShowExtenalStage, int iAddDocUi, ref int iDefaultMail, ref string sApproveType,
                                    ref DataSet oDsPreUsersInfo, ref DataSet oDsMFUsers, ref DataSet oDsmailInfo, ref DataTable oDtRes, ref bool bBypassOnStartWf, ref string sErr)
        {
            // The ref values seed the assign-workflow form before it is shown modally, and are
            // written back only when the dialog does not end with Cancel.
            int iRetVal = -1;
            try
            {
                Document.frmAssignWF ofrmAssignWF = new Document.frmAssignWF(iOrderID, iGenoKey, ref oTools);
                ofrmAssignWF.ShowWorkflowsWithExternalStages = bShowExtenalStage;
                ofrmAssignWF.bCallforSingleAdd = true;
                ofrmAssignWF.oDsGuidedUsers = oDsPreUsersInfo;
                ofrmAssignWF.oDsUnGuidedUsers = oDsMFUsers;
                ofrmAssignWF.oDsConfigMail = oDsmailInfo;
                ofrmAssignWF.oDtToBeReplyUser = oDtRes;
                ofrmAssignWF.iWorkFlowTeamID = iTeamID;
                ofrmAssignWF.sTeamName = sWorkflowTeam;
                ofrmAssignWF.iDefMail = iDefaultMail;
                ofrmAssignWF.sAppType = sApproveType;
                ofrmAssignWF.sObjectType = "DOC";
                ofrmAssignWF.bSelectedTab = bGuidedorUnguided;
                ofrmAssignWF.AreaCodeForDoc = iDocAreaCodeId;
                ofrmAssignWF.iAreaCodeId = iDocAreaCodeId;
                ofrmAssignWF.iSystemId = iDocSystemCodeId;
                ofrmAssignWF.ShowBypassOption = false;
                ofrmAssignWF.ShowDialog();

                // Cancel returns -1 with message M_6609 in sErr and leaves every ref argument as
                // passed in.
                if (ofrmAssignWF.DialogResult == DialogResult.Cancel)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_6609");
                    return iRetVal;
                }
                // oDtRes is handed to the form but not read back; the other ref values take the
                // form's final state.
                oDsPreUsersInfo = ofrmAssignWF.oDsGuidedUsers;
                oDsMFUsers = ofrmAssignWF.oDsUnGuidedUsers;
                oDsmailInfo = ofrmAssignWF.oDsConfigMail;
                iTeamID = ofrmAssignWF.iWorkFlowTeamID;
                sWorkflowTeam = ofrmAssignWF.sTeamName;
                iDefaultMail = ofrmAssignWF.iDefMail;
                sApproveType = ofrmAssignWF.sAppType;
                bGuidedorUnguided = ofrmAssignWF.bSelectedTab;
                bBypassOnStartWf = ofrmAssignWF.BypassOnStartWorkFlow;

                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception ex)
            {
                // On exception the error is logged and -1 returned, but sErr is not set.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AssignWorkflowToObjects", "DocumentTools", "Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
            }
        }
        #endregion

        #region "ExportTemplate"
        public int ShowExportTemplate(int iExportTmpltObjectType, ref string sErr)
        {
            // Returns 1 once the dialog closes, whichever way it was closed. An
            // ApplicationException gives 0 and any other exception -1, with the message in sErr.
            int iRetVal = -1;
            try
            {
                WorkBreakdown.frmExportTemplate ofrmExport = new WorkBreakdown.frmExportTemplate(ref oTools, iExportTmpltObjectType);
                ofrmExport.ShowDialog();

                iRetVal = 1;
            }
            catch (System.ApplicationException ApEx)
            {
                iRetVal = 0;
                sErr = ApEx.Message;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }
        #endregion
        #region "ExportTemplateSelector"
        public int ShowTemplateSelecter(int iExportTmpltObjectType, ref DataSet oDsTemplateFields, ref bool bChooseCols,
                                                        ref bool bBasic, ref string sFilePath, ref int iGenoKey, ref string sErr)
        {
            // Returns 1 only when the form reports bOk and closed with OK. The template fields are
            // then copied with DataSet.Copy, separate from the form's DataSet, and the key is
            // stored both in the class field iGeno_Key and in iGenoKey. Any other close returns 0
            // with the outputs unchanged.
            int iRetVal = -1;
            try
            {
                WorkBreakdown.frmGenerateTemplate ofrmCts = new WorkBreakdown.frmGenerateTemplate(ref oTools, iExportTmpltObjectType);
                ofrmCts.ShowDialog();

                if (ofrmCts.bOk && ofrmCts.DialogResult == DialogResult.OK)
                {
                    oDsTemplateFields = ofrmCts.oDsTemplateFiels.Copy();
                    bChooseCols = ofrmCts.bChooseCols;
                    bBasic = ofrmCts.bBasic;
                    sFilePath = ofrmCts.sFilePath;
                    iGeno_Key = ofrmCts.iGeno_key;
                    iGenoKey = iGeno_Key;
                    iRetVal = 1;
                }
                else
                    iRetVal = 0;
            }
            catch (System.ApplicationException ApEx)
            {
                // An ApplicationException is reported as 0, the same code as a dialog closed
                // without OK, while other exceptions give -1.
                iRetVal = 0;
                sErr = ApEx.Message;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }
        #endregion
    }
}
