/*
 * Handles the explorer grid's context-menu actions and its column schema. One action copies the
 * selected document rows into a data set for a new transmittal; another opens a document's
 * workflow, falling back to the workflow of a linked task. PrepareAndBindGridSchema loads a
 * column-only table from an XML cache under the user's local app-data Cache folder, or fetches it
 * and writes the cache, then binds it to gcObjets/gvObjects. The remaining helpers decide column
 * visibility, leaf-level folders and the column chooser's hint label. They share the form's grid,
 * iViewStyle, iGenoKeyToCahe, the xtlExplorer selection, oDsFolderList and oTools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Shared;
using WMsg;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {
        /// <summary>
        /// Builds a transmittal from the rows selected in the focused grid view, for view styles 1,
        /// 6, 7 and 8 only. It stops with a message if the first row is checked out, or if the
        /// selected rows carry more than one positive ORDER_ID. Otherwise it hands a renamed copy
        /// of the rows to AddWSDocsToTransmittal.
        /// </summary>
        private void tsmCreateTransmittal_Click(object sender, EventArgs e)
        {
            string[] sServers = new string[2];
            string sErr = string.Empty;
            bool bIsMailSentToToRecipient = false;

            string sMessage = "";
            // Row handles come from the focused view, which can be a detail view rather than
            // gvObjects, so later GetDataRow calls go through the same view.
            int[] Rows = ((DevExpress.XtraGrid.Views.Base.ColumnView)(gcObjets.FocusedView)).GetSelectedRows();
            DataTable dtFireView = new DataTable();
            DataSet dsFireView = new DataSet();
            DataRow[] drFireViewArr = null;
            DataRow[] WrkDataRows = null;
            DataSet oChkDs = new DataSet();
            string sConsolidateShtDocCount = string.Empty;

            Utilities.TransmittalTools oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);

            try
            {
                if (iViewStyle == 1 || iViewStyle == 7 || iViewStyle == 8 || iViewStyle == 6)
                {
                    // Clone copies only the column schema, so the new table has the same columns
                    // as the grid's source but none of its rows.
                    dtFireView = ((DataView)gcObjets.FocusedView.DataSource).ToTable().Clone();
                    dtFireView.Rows.Clear();
                    for (int i = 0; i < Rows.Length; i++)
                    {
                        try
                        {
                            // ImportRow copies the row's values into the cloned table; a handle
                            // that fails is swallowed, and that row is simply left out of the
                            // transmittal.
                            dtFireView.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(gcObjets.FocusedView)).GetDataRow(Rows[i]));
                        }
                        catch { }
                    }

                    // Marks the imported rows as Unchanged, so later steps start from a committed
                    // table.
                    dtFireView.AcceptChanges();

                    if (dtFireView != null || dtFireView.Rows.Count > 0)
                    {
                        // Only the first selected row's COUT_STATUS is read; an empty status skips
                        // the check, and "OUT" ends the handler with message M_475.
                        if (dtFireView.Rows[0]["COUT_STATUS"].ToString() != string.Empty)
                        {
                            if (dtFireView.Rows[0]["COUT_STATUS"].ToString() == "OUT")
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_475"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }

                    if (dtFireView.Rows.Count > 0)
                    {
                        dsFireView.Tables.Add(dtFireView);
                        // The grid's ITEM_ID, ITEM_NO and ITEM_DESCR columns are renamed to
                        // IDOC_ID, DOC_NO and DOC_DESCRIPTION in the data set passed to
                        // AddWSDocsToTransmittal.
                        dsFireView.Tables[0].Columns["ITEM_ID"].ColumnName = "IDOC_ID";
                        dsFireView.Tables[0].Columns["ITEM_NO"].ColumnName = "DOC_NO";
                        dsFireView.Tables[0].Columns["ITEM_DESCR"].ColumnName = "DOC_DESCRIPTION";
                        dsFireView.AcceptChanges();

                        // Adds a string copy of DOC_STATUS; a DBNull status becomes an empty
                        // string through ToString.
                        dsFireView.Tables[0].Columns.Add("DOC_STATUS_STR", typeof(string));
                        foreach (DataRow dr in dsFireView.Tables[0].Rows)
                        {
                            dr["DOC_STATUS_STR"] = dr["DOC_STATUS"].ToString();
                        }
                        dsFireView.AcceptChanges();
                    }

                    if (dsFireView != null && dsFireView.Tables.Count > 0 && dsFireView.Tables[0].Rows.Count > 0)
                    {
                        if (dsFireView.Tables[0].Columns.Contains("ORDER_ID"))
                        {
                            // Rows with a null or zero ORDER_ID are ignored. Example: orders 5, 5
                            // and null give two rows here and two rows for ORDER_ID '5', so the
                            // set passes. Orders 5 and 7 give two rows here but only one for '5',
                            // so message M_9521 is shown and nothing is sent.
                            WrkDataRows = dsFireView.Tables[0].Select("ORDER_ID IS NOT NULL AND ORDER_ID > 0 ");

                            if (WrkDataRows != null && WrkDataRows.Length > 0)
                            {
                                drFireViewArr = dsFireView.Tables[0].Select("ORDER_ID ='" + WrkDataRows[0]["ORDER_ID"].ToString() + "'");
                                if (drFireViewArr != null && drFireViewArr.Length > 0)
                                {
                                    if (WrkDataRows.Length != drFireViewArr.Length)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9521"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                }
                            }

                        }

                        // The mail flag is filled by reference, but this handler does not read it
                        // afterwards.
                        oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.Issue_Task, dsFireView, ref bIsMailSentToToRecipient, Shared.Enumerators.Transmittal.UICalledFrom.Document_Grid);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than shown; the inner try keeps a failure inside
                // ErrorLog from escaping the click handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmGeneral_Click", this.Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Opens the workflow of the one document selected in the default grid view. No selection
        /// shows M_2815, and more than one selected row shows M_2666.
        /// </summary>
        private void tsmShowDocWorkflow_Click(object sender, EventArgs e)
        {
            DataRow WrkDataRow = null;
            int iObjectTypeLoaded = -1;
            int iLevelSpecifier = -1;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gView = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gView.SelectedRowsCount == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2815"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (gView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2666"), oTools.ApplicationName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                WrkDataRow = gView.GetDataRow(gView.GetSelectedRows()[0]);
                // Convert.ToInt32 throws on an empty or non-numeric LEVEL_NUMBER, so such a row
                // ends in the catch below and shows the exception text.
                iLevelSpecifier = Convert.ToInt32(WrkDataRow["LEVEL_NUMBER"].ToString());


                // ITEM_ID is the document id passed to ShowWorkFlowLink; it must also convert to
                // an int, or the catch shows the exception.
                int iDocId = Convert.ToInt32(WrkDataRow["ITEM_ID"].ToString());



                ShowWorkFlowLink(iDocId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Finds a task linked to the document through WBS_OBJECTS and shows that task's workflow
        /// when the document has no primary workflow of its own. It then calls ShowWorkFlow for the
        /// document itself in every case that does not throw. If a WF_RUN row exists for the
        /// document, only linked tasks with a TSK run of STATUS 0 qualify; otherwise any LINK_TYPE
        /// 0 link qualifies.
        /// </summary>
        private void ShowWorkFlowLink(int iDocId)
        {
            string[] sSQLArr = new string[1];
            string sErr = string.Empty;
            DataSet dsObjectWorkFlow = new DataSet();
            int nReturn=-1;
            int nTaskId=-1;
            int nShowWorkFlowStatus = -1;
            int nHasWorkFlowStatus = -1;
            bool bIsDocHasPrimaryWF = false;
            int nWFRunId = 0;
            Workflow.CommonSearch clsCommonSearch = new Workflow.CommonSearch(ref oTools);
            Workflow.cWorkFlow clsWorkflow = new Workflow.cWorkFlow(ref oTools);
            try
            {
                // The document id is concatenated into the SQL text, and the string starts with
                // the "*," prefix used by every GetData call in this file.
                sSQLArr[0] = "*,  SELECT OBJECT_ID FROM WF_RUN WHERE " +
                            " OBJECT_TYPE='DOC' AND OBJECT_ID = " + iDocId;

                nReturn = oTools.GetData(oTools.Native, sSQLArr, ref dsObjectWorkFlow, ref sErr);
                // On success, the single-element array is cleared and reused for the task query
                // chosen below.
                if (nReturn != -1)
                {
                    sSQLArr[0] = string.Empty;
                    nReturn = -1;
                    if (dsObjectWorkFlow != null && dsObjectWorkFlow.Tables.Count > 0 && dsObjectWorkFlow.Tables[0].Rows.Count > 0)// search in WF_RUN
                    {
                        sSQLArr[0] = "*, SELECT WBSO.TASK_ID  " +                     //and then linked WBS
                                    " FROM WBS_OBJECTS WBSO " +
                                    " INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.TASK_ID " +
                                    " WHERE WBSO.OBJECT_ID = " + iDocId + " AND WBSO.OBJECT_TYPE = " + (int)NucleusEnumerators.Nucleus_Objects.Document + " AND" +
                                    " WF_RUN.OBJECT_TYPE='TSK' AND WF_RUN.STATUS=0 AND WBSO.LINK_TYPE=0 ";
                    }
                    else
                    {
                        sSQLArr[0] = "*, SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_ID = " + iDocId + " AND " +
                            "LINK_TYPE = 0 AND OBJECT_TYPE = " + (int)NucleusEnumerators.Nucleus_Objects.Document + "";
                    }
                    // A fresh DataSet receives the task query's result, so Tables[0] below is read
                    // from that query.
                    dsObjectWorkFlow = new DataSet();
                }
                nReturn = oTools.GetData(oTools.Native, sSQLArr, ref dsObjectWorkFlow, ref sErr);
                if (dsObjectWorkFlow != null && dsObjectWorkFlow.Tables.Count > 0 && dsObjectWorkFlow.Tables[0].Rows.Count > 0)
                {
                    // When TASK_ID does not parse, TryParse sets nTaskId to 0, and the nTaskId > 0
                    // test below skips the task path.
                    int.TryParse(dsObjectWorkFlow.Tables[0].Rows[0]["TASK_ID"].ToString(), out nTaskId);
                    // HasWorkFlow reports through bIsDocHasPrimaryWF whether the document has its
                    // own primary workflow; the task's workflow is opened only when it has none.
                    nHasWorkFlowStatus = clsWorkflow.HasWorkFlow(iDocId, "DOC", ref bIsDocHasPrimaryWF, ref nWFRunId, ref sErr);
                    if (!bIsDocHasPrimaryWF)
                    {
                        if (nTaskId > 0)
                        {
                            nHasWorkFlowStatus = ShowConnectedTasksWorkflow(nTaskId, ref sErr);
                        }
                    }
                }
                // Runs after the task path as well, so a user may see the task's workflow first
                // and then the document's.
                nShowWorkFlowStatus = clsCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.IndividualWorkFlow, iDocId, "DOC", ref sErr);
                if (nShowWorkFlowStatus == -1)
                {
                    if (!sErr.Equals(string.Empty))
                    {
                        string strerrDisplay = string.Empty;
                        strerrDisplay = MsgManager.GetMessage("M_7148");

                        // When the returned error text equals catalogue message M_7148, the
                        // friendlier M_4093 is shown in its place; any other error text is shown
                        // as it is.
                        if (sErr.Equals(strerrDisplay))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4093"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Tries to show the task's running workflow first. If ShowWorkFlow returns less than 1, it
        /// reads the task's WF_TEAM_ID from WBS_DETAILS and opens a modal workflow preview for that
        /// team. The return value stays -1 when the first ShowWorkFlow succeeds, or when no team is
        /// found and an error text exists. When the lookup runs, it is GetData's result; sErr
        /// receives ShowWorkFlow's error only on that last path.
        /// </summary>
        private int ShowConnectedTasksWorkflow(int iTaskID, ref string sErr)
        {
            string[] sSQLArr = null;
            DataSet dsObjectWorkFlow = null;
            int nReturn = -1;
            int nWFTeamId = 0;
                try
                {
                Utilities.WBSPublicTools objWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);

                Workflow.CommonSearch clsCommonSearch = new Workflow.CommonSearch(ref oTools);
                string strerr = string.Empty;
                // strerr keeps ShowWorkFlow's own error separate from sErr, which GetData fills
                // below; it is copied to sErr only when no team id is found.
                if (clsCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.IndividualWorkFlow, iTaskID, "TSK", ref strerr) < 1)
                {
                    sSQLArr = new string[1];
                    dsObjectWorkFlow = new DataSet();
                    sSQLArr[0] = "*,SELECT WF_TEAM_ID FROM WBS_DETAILS WHERE TASK_ID =" + iTaskID;
                    nReturn = oTools.GetData(oTools.Native, sSQLArr, ref dsObjectWorkFlow, ref sErr);
                    if (dsObjectWorkFlow != null && dsObjectWorkFlow.Tables.Count > 0 && dsObjectWorkFlow.Tables[0].Rows.Count > 0)
                        int.TryParse(dsObjectWorkFlow.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out nWFTeamId);
                    if (nWFTeamId > 0)
                    {
                        Workflow.frmWorklfowPreview objfrmWorklfowPreview = new Workflow.frmWorklfowPreview(ref oTools);

                        // All identifiers are set before HandleLoad is called. The run and routing
                        // ids are -1 because this path is reached only when no running workflow
                        // was shown for the task.
                        objfrmWorklfowPreview.WFTeamId = nWFTeamId;
                        objfrmWorklfowPreview.RunID = -1;
                        objfrmWorklfowPreview.RoutingID = -1;
                        objfrmWorklfowPreview.ObjectId = iTaskID;
                        objfrmWorklfowPreview.ObjectType = "TSK";
                        DataSet dsWSDetails = new DataSet();
                        objfrmWorklfowPreview.WSDetails = dsWSDetails;
                        objfrmWorklfowPreview.FormCalledFrom = 1;
                        objfrmWorklfowPreview.HandleLoad();
                        objfrmWorklfowPreview.HideButtons();
                        objfrmWorklfowPreview.ShowOptions();
                        objfrmWorklfowPreview.DockControl();
                        objfrmWorklfowPreview.Dock = System.Windows.Forms.DockStyle.Fill;
                        objfrmWorklfowPreview.BringToFront();
                        objfrmWorklfowPreview.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

                        // ShowDialog blocks until the preview closes, so ShowWorkFlowLink's
                        // following ShowWorkFlow call for the document waits for it.
                        objfrmWorklfowPreview.ShowDialog();                        
                    }
                    else
                    {
                        if (strerr.Length > 0)
                        {
                            sErr = strerr;
                            nReturn = -1;
                        }
                    }
                }
     
                }
                catch (Exception ex)
                {
                    try
                    {
                    // An exception is logged with a blank method name, and nReturn keeps whatever
                    // value it had reached.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
            finally
            {
                sSQLArr = null;
                dsObjectWorkFlow = null;
            }
            return nReturn;
        }
        private void LoadGridAndHandleEvents(FormControls eControl, string sSearchData, int ObjectTypeLoaded, bool PerformLoadOperations)
        {
        }
        /// <summary>
        /// Acts only when iObject is Folders or the cached geno key is a leaf level. It then loads
        /// a column-only schema table from an XML cache file keyed by iViewStyle, or fetches and
        /// caches it when the file is missing or unreadable. The result is bound to the grid. Any
        /// failure is logged, and the grid keeps its previous binding.
        /// </summary>
        private void PrepareAndBindGridSchema(int iObject, int PFObjType)        // iObject is for ObjectType(Eg. Document, Transmittal) and PFObjType is for selected Personal Workspace(Eg. Inbox, Deleted..)
        {
            int iReturnVal = -1;
            int iKeyType = -1;
            string k_Key = string.Empty;
            string sFilter = string.Empty;
            string sQuery = string.Empty;
            string sJunction = string.Empty;
            string sCategoryType = string.Empty;
            string sAssociationString = string.Empty;
            string[] sSql = new string[1];
            string sPFErr = string.Empty;
            DataSet dsDataTable = null;
            FrameworkTools oExplTool = new FrameworkTools(ref oTools);
            try
            {
                // IsGenoLeafLevel reads the shared oDsFolderList, so this check depends on the
                // folder list already loaded for the current tree.
                if (iObject == (int)NucleusEnumerators.Nucleus_Objects.Folders || (IsGenoLeafLevel(iGenoKeyToCahe)))
                {
                    if (iObject == (int)NucleusEnumerators.Nucleus_Objects.Folders)
                    {
                        switch (PFObjType)
                        {
                            // Inside personal folders, only Document contents get a schema here;
                            // any other PFObjType leaves dsDataTable null and the grid is not
                            // rebound.
                            case (int)NucleusEnumerators.Nucleus_Objects.Document:
                                // "1 = 2" matches no rows, so the fetch returns the columns of the
                                // result set without any data.
                                sFilter = "1 = 2";
                                // Example: iViewStyle 7 gives the file
                                // "ExplorerPF_GridSchema_7.xml" in the Cache folder under
                                // LocalUserAppDataPath.
                                if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\" + "Cache" + "\\" + "ExplorerPF_GridSchema_" + iViewStyle + ".xml"))
                                {
                                    try
                                    {
                                        dsDataTable = new DataSet();
                                        // ReadSchema restores column names and types from the
                                        // file; a read error is swallowed, and the empty or
                                        // partial set falls to the refetch check below.
                                        dsDataTable.ReadXml(oTools.LocalUserAppDataPath + "\\" + "Cache" + "\\" + "ExplorerPF_GridSchema_" + iViewStyle + ".xml", XmlReadMode.ReadSchema);
                                    }
                                    catch { }
                                }
                                if (dsDataTable == null || dsDataTable.Tables.Count == 0 || dsDataTable.Tables[0].Columns.Count == 0)
                                {
                                    iKeyType = 1;
                                    iReturnVal = oExplTool.GetObjectPersonalFolderDetails(iGenoKeyToCahe, (NucleusEnumerators.Nucleus_Objects)PFObjType, sFilter,
                                          ref sQuery, iViewStyle, ref iKeyType, sAssociationString, ref dsDataTable, ref sPFErr, 1, true);
                                    // Any result other than 1 throws with the returned error text,
                                    // so the catch logs it and the grid is left as it was.
                                    if (iReturnVal != 1)
                                        throw new Exception(sPFErr);
                                    if (dsDataTable != null && dsDataTable.Tables.Count > 0 && dsDataTable.Tables[0].Columns.Count > 0)
                                    {
                                        // Rows are cleared before writing, so the cache file holds
                                        // only the schema.
                                        dsDataTable.Tables[0].Rows.Clear();
                                        dsDataTable.WriteXml(oTools.LocalUserAppDataPath + "\\" + "Cache" + "\\" + "ExplorerPF_GridSchema_" + iViewStyle + ".xml", XmlWriteMode.WriteSchema);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        switch (iObject)
                        {
                            case (int)NucleusEnumerators.Nucleus_Objects.Document:
                                string sFilePath = string.Empty;
                                // The first selected tree node's CORR_SOURCE decides the cache
                                // file: 1 uses the W_CORR document schema file, any other value
                                // uses the general document schema file.
                                if (oTools.ConvertToInt(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString().Trim()) == 1)
                                {
                                    sFilePath = oTools.LocalUserAppDataPath + "\\" + "Cache" + "\\" + "Explorer_W_CORR_Document_GridSchema_" + iViewStyle + ".xml";
                                }
                                else
                                {
                                    sFilePath = oTools.LocalUserAppDataPath + "\\" + "Cache" + "\\" + "ExplorerDocument_GridSchema_" + iViewStyle + ".xml";
                                }
                                if (System.IO.File.Exists(sFilePath))
                                {
                                    try
                                    {
                                        dsDataTable = new DataSet();
                                        dsDataTable.ReadXml(sFilePath, XmlReadMode.ReadSchema);
                                    }
                                    catch { }
                                }
                                if (dsDataTable == null || dsDataTable.Tables.Count == 0 || dsDataTable.Tables[0].Columns.Count == 0)
                                {
                                    if (xtlExplorer.Selection[0]["GENO_KEY"].ToString().Trim().Length > 0)
                                    {
                                        // Updates the shared iGenoKeyToCahe from the selected node
                                        // before fetching, so the fetch and
                                        // ValidateExplorerColHeads below use that key.
                                        iGenoKeyToCahe = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                                    }
                                    sFilter = "1 = 2";
                                    iReturnVal = oExplTool.GetExplorerObjectDetailsNucleus(iGenoKeyToCahe, NucleusEnumerators.Nucleus_Objects.Document, sFilter,
                                                    ref sQuery, iViewStyle, ref iKeyType, sAssociationString, ref dsDataTable, ref sErr);
                                    // The cache is written only when the fetch returns 1; with the
                                    // "1 = 2" filter the written table holds columns only.
                                    if (iReturnVal == 1)
                                        dsDataTable.WriteXml(sFilePath, XmlWriteMode.WriteSchema);
                                }
                                if (dsDataTable != null && dsDataTable.Tables.Count > 0 && dsDataTable.Tables[0].Columns.Count > 0)
                                {
                                    if ((int)NucleusEnumerators.Nucleus_Objects.Document == iObject && (iViewStyle == 7 || iViewStyle == 10 || iViewStyle == 11))
                                    {
                                        if (oTools.ConvertToInt(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString().Trim()) == 0)
                                        {
                                            // The P_ columns are added after the cache is written,
                                            // so they are not saved to the file. The Contains
                                            // checks stop a second Add from throwing when the
                                            // source already has them.
                                            if (!dsDataTable.Tables[0].Columns.Contains("P_TRANS_REF_NO")) dsDataTable.Tables[0].Columns.Add("P_TRANS_REF_NO", typeof(string));
                                            if (!dsDataTable.Tables[0].Columns.Contains("P_TRANS_CREATED_ON")) dsDataTable.Tables[0].Columns.Add("P_TRANS_CREATED_ON", typeof(DateTime));
                                            if (!dsDataTable.Tables[0].Columns.Contains("P_RELEASED_ON")) dsDataTable.Tables[0].Columns.Add("P_RELEASED_ON", typeof(DateTime));
                                            if (!dsDataTable.Tables[0].Columns.Contains("P_TRANS_TYPE_CODE")) dsDataTable.Tables[0].Columns.Add("P_TRANS_TYPE_CODE", typeof(string));

                                            dsDataTable.Tables[0].AcceptChanges();
                                        }
                                    }
                                    // Passed the table and the cached key; sQuery is passed by
                                    // reference and may be updated by that call.
                                    ValidateExplorerColHeads(ref sQuery, 1, dsDataTable.Tables[0], iGenoKeyToCahe, (int)NucleusEnumerators.Nucleus_Objects.Document);
                                    // Only the Document branch stores the schema set in the form's
                                    // oDsObjectItems field.
                                    oDsObjectItems = dsDataTable;
                                }
                                break;
                        }
                    }
                    if (dsDataTable != null && dsDataTable.Tables.Count > 0 && dsDataTable.Tables[0].Columns.Count > 0)
                    {
                        // Columns are cleared and the filter dropped before the data source
                        // changes, so the view builds its columns from the new table and no old
                        // filter refers to missing fields.
                        gvObjects.Columns.Clear();
                        gvObjects.ActiveFilterString = null;// Clear any active filter applied, Before the Grid gets reloaded.
                        gcObjets.DataSource = dsDataTable.Tables[0].DefaultView;
                        gvObjects.RefreshData();
                    }
                    // Runs even when nothing was rebound. Example: field CHAR_5 gets the column
                    // Name "tlcChar_1CHAR_5".
                    for (int iCounter = 0; iCounter < gvObjects.Columns.Count; iCounter++)
                    {
                        if (gvObjects.Columns[iCounter].FieldName.StartsWith("CHAR_"))
                        {
                            gvObjects.Columns[iCounter].Name = "tlcChar_1" + gvObjects.Columns[iCounter].FieldName.Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "PrepareAndBindGridSchema", this.Name, "WrenchENT");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// For documents, each grid column is shown when its upper-cased, trimmed field name is in
        /// DocMandatoryVisibleColumns, and hidden otherwise. Other object types leave the columns
        /// unchanged.
        /// </summary>
        private void MakeMandatoryColumnsVisible( int iObjectTypeToCache)
        {
            try
            {
                switch (iObjectTypeToCache)
                {
                    case (int)NucleusEnumerators.Nucleus_Objects.Document:
                        for (int i = 0; i < gvObjects.Columns.Count; i++)
                        {
                            if (DocMandatoryVisibleColumns.Contains(gvObjects.Columns[i].FieldName.ToUpper().Trim()))
                            {
                                gvObjects.Columns[i].Visible = true;
                            }
                            else
                            {
                                gvObjects.Columns[i].Visible = false;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MakeMandatoryColumnsVisible", this.Name, "WrenchENT");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns true by default, including when oDsFolderList is null or empty. Any row flagged
        /// IS_P_FOLDER_ITEM = 1 also returns true. Otherwise the key is a leaf only when no row
        /// names it as PARENT_GENO_KEY: with children under 12, key 12 gives false and key 15 gives
        /// true. An exception returns false.
        /// </summary>
        private bool IsGenoLeafLevel(int GenoToCheck)
        {
            bool bIsLeafLevel = true;
            DataRow[] drLeafData = null;
            try
            {
                if (oDsFolderList != null && oDsFolderList.Tables.Count > 0 && oDsFolderList.Tables[0].Rows.Count > 0)
                {
                    if (oDsFolderList.Tables[0].Select("IS_P_FOLDER_ITEM = 1").Length > 0)
                        return bIsLeafLevel;
                    drLeafData = oDsFolderList.Tables[0].Select("PARENT_GENO_KEY = " + GenoToCheck);
                    if (drLeafData != null && drLeafData.Length > 0)
                        bIsLeafLevel = false;
                }
            }
            catch (Exception ex)
            {
                bIsLeafLevel = false;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "IsGenoLeafLevel", this.Name, "WrenchENT");
                }
                catch
                {

                }
            }
            finally
            {
                drLeafData = null;
            }
            return bIsLeafLevel;
        }

        /// <summary>
        /// Builds the list of field names to request for the current view, for styles 1, 6 and 7
        /// only. It collects visible and grouped columns without duplicates, appends
        /// DocMandatoryColumns, adds or drops columns by the selected node's sub-category, and
        /// always removes ROWNUM. The list is replaced at entry, so the caller's list is never
        /// appended to.
        /// </summary>
        void GetViewsVisibleColumns(ref List<string> ViewColumns)
        {
            DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection columnCollection = null;
            ViewColumns = new List<string>();
            try
            {
                if (iViewStyle == 1 || iViewStyle == 7 || iViewStyle == 6)
                {
                    columnCollection = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvObjects).VisibleColumns;

                    for (int iWrkCol = 0; iWrkCol < columnCollection.Count; iWrkCol++)
                    {
                        if (columnCollection[iWrkCol].Visible && columnCollection[iWrkCol].FieldName.ToString().Trim().Length > 0)
                        {
                            if (!ViewColumns.Contains(columnCollection[iWrkCol].FieldName.ToString()))
                            {
                                if (columnCollection[iWrkCol].FieldName.ToString().StartsWith("CHAR_"))
                                {
                                    // With the outer style check, only view style 7 passes this
                                    // test, so CHAR_ columns are kept only in that view.
                                    if (iViewStyle == 7 || iViewStyle == 10 || iViewStyle == 11)
                                    {
                                        ViewColumns.Add(columnCollection[iWrkCol].FieldName.ToString());
                                    }
                                }
                                else
                                {
                                    // OBJECT_NO and SHORTCUT_TYPE are dropped from the visible
                                    // columns; the grouped-column loop below has no such
                                    // exclusion.
                                    if (!columnCollection[iWrkCol].FieldName.ToString().Equals("OBJECT_NO") && !columnCollection[iWrkCol].FieldName.ToString().Equals("SHORTCUT_TYPE"))
                                        ViewColumns.Add(columnCollection[iWrkCol].FieldName.ToString());
                                }
                            }

                        }
                    }
                    // Grouped columns can be hidden from the view yet still needed for grouping,
                    // so they are added even when not visible.
                    columnCollection = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvObjects).GroupedColumns;
                    for (int iCounter = 0; iCounter < columnCollection.Count; iCounter++)
                    {
                        if (columnCollection[iCounter].FieldName.ToString().Trim().Length > 0)
                        {
                            if (!ViewColumns.Contains(columnCollection[iCounter].FieldName.ToString()))
                            {
                                if (columnCollection[iCounter].FieldName.ToString().StartsWith("CHAR_"))
                                {
                                    if (iViewStyle == 7 || iViewStyle == 10 || iViewStyle == 11)
                                    {
                                        ViewColumns.Add(columnCollection[iCounter].FieldName.ToString());
                                    }
                                }
                                else
                                    ViewColumns.Add(columnCollection[iCounter].FieldName.ToString());
                            }
                        }
                    }
                    // Mandatory document columns are appended last, so they are present whatever
                    // the user has hidden.
                    for (int iMand = 0; iMand < DocMandatoryColumns.Length; iMand++)
                    {
                        if (!ViewColumns.Contains(DocMandatoryColumns[iMand].ToString()))
                            ViewColumns.Add(DocMandatoryColumns[iMand].ToString());
                    }
                    int iAttType = -1;
                    // A positive OBJECT_SUB_CATEGORY on the selected node triggers the extra
                    // columns below; zero, negative or non-numeric values add nothing.
                    if (int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out iAttType) && iAttType > 0)
                    {
                        switch (iAttType)
                        {
                            // Milestone kinds add the MAIN_DOC_ key columns, and every other kind
                            // adds the ATTACHMENT_ ids; both branches remove the three MAIL_
                            // columns.
                            case (int)NucleusEnumerators.NOD.MilestoneDocument:
                            case (int)NucleusEnumerators.NOD.ShortCutMilestone:
                            case (int)NucleusEnumerators.NOD.MilestoneDocShortcut:
                                if (!ViewColumns.Contains("MAIN_DOC_DOC_NO")) ViewColumns.Add("MAIN_DOC_DOC_NO");
                                if (!ViewColumns.Contains("MAIN_DOC_SHEET_NO")) ViewColumns.Add("MAIN_DOC_SHEET_NO");
                                if (!ViewColumns.Contains("MAIN_DOC_IDOC_ID")) ViewColumns.Add("MAIN_DOC_IDOC_ID");
                                if (ViewColumns.Contains("MAIL_RECEIPT_DATE")) ViewColumns.Remove("MAIL_RECEIPT_DATE");
                                if (ViewColumns.Contains("MAIL_SENT_DATE")) ViewColumns.Remove("MAIL_SENT_DATE");
                                if (ViewColumns.Contains("MAIL_FROM")) ViewColumns.Remove("MAIL_FROM");
                                break;
                            default:
                                if (!ViewColumns.Contains("ATTACHMENT_IDOC_ID")) ViewColumns.Add("ATTACHMENT_IDOC_ID");
                                if (!ViewColumns.Contains("ATTACHMENT_FILE_ID")) ViewColumns.Add("ATTACHMENT_FILE_ID");
                                if (ViewColumns.Contains("MAIL_RECEIPT_DATE")) ViewColumns.Remove("MAIL_RECEIPT_DATE");
                                if (ViewColumns.Contains("MAIL_SENT_DATE")) ViewColumns.Remove("MAIL_SENT_DATE");
                                if (ViewColumns.Contains("MAIL_FROM")) ViewColumns.Remove("MAIL_FROM");
                                break;
                        }
                        // Every positive sub-category except ShortCutAttachments also requests the
                        // attachment metadata columns.
                        if (iAttType != (int)NucleusEnumerators.NOD.ShortCutAttachments)
                        {
                            if (!ViewColumns.Contains("ATTACHED_BY")) ViewColumns.Add("ATTACHED_BY");
                            if (!ViewColumns.Contains("ATTACHED_ON")) ViewColumns.Add("ATTACHED_ON");
                            if (!ViewColumns.Contains("ASSOC_PURPOSE")) ViewColumns.Add("ASSOC_PURPOSE");
                            if (!ViewColumns.Contains("ATTACHMENT_FILE_NAME")) ViewColumns.Add("ATTACHMENT_FILE_NAME");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetViewsVisibleColumns", this.Name, "WrenchENT");
                }
                catch
                {
                }
            }
            finally
            {
                columnCollection = null;
                // Runs even after an exception, so ROWNUM never reaches the caller; the list is
                // non-null here because it was created before the try.
                if (ViewColumns.Contains("ROWNUM")) ViewColumns.Remove("ROWNUM");
            }
        }

        /// <summary>
        /// Opening the column chooser adds the hint label without checking for an existing one,
        /// since false is passed.
        /// </summary>
        private void gvObjects_ShowCustomizationForm(object sender, EventArgs e)
        {
            try
            {
                Customise_ColumnChooser(false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gvObjects_ShowCustomizationForm", this.Name, "WrenchENT");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// For view styles 1, 6 and 7, widens an open column chooser to 250 and adds a top-docked
        /// hint label with message M_9029, but only when a tree node is selected. When
        /// CheckAndAddRemove is true, it first scans the form's controls and skips the add if a
        /// control already shows that text, so repeated calls do not stack labels.
        /// </summary>
        private void Customise_ColumnChooser(bool CheckAndAddRemove)
        {
            try
            {
                if (iViewStyle == 7 || iViewStyle == 1 || iViewStyle == 6)
                {
                    if (gvObjects.CustomizationForm != null)
                    {
                        gvObjects.CustomizationForm.Width = 250;
                        if (xtlExplorer != null && xtlExplorer.Selection != null && xtlExplorer.Selection.Count > 0)
                        {
                            bool bIsDocument = false;
                            bool bExistObj = false;
                            int iIndx = -1;
                            int iGenoPresent = -1;
                            int iObjectPresent = oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                            int iObjCategory = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString());
                            // For a folder node, the category is taken from OBJECT_CATEGORY
                            // instead of OBJECT; a failed parse sets it to 0.
                            if (iObjCategory == (int)NucleusEnumerators.Nucleus_Objects.Folders)
                            {
                                iGenoPresent = iObjCategory;
                                int.TryParse(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString(), out iObjCategory);
                            }
                            bIsDocument = true;
                            if (CheckAndAddRemove)
                            {
                                if (bIsDocument)
                                {
                                    // Compares control text with the catalogue message, so the
                                    // match follows the message text currently loaded.
                                    foreach (Control aControl in gvObjects.CustomizationForm.Controls)
                                    {
                                        if (aControl.Text == MsgManager.GetMessage("M_9029"))
                                        {
                                            bIsDocument = false;
                                            break;
                                        }
                                    }
                                }
                                else if (bExistObj)
                                {
                                    foreach (Control aControl in gvObjects.CustomizationForm.Controls)
                                    {
                                        if (aControl.Text == MsgManager.GetMessage("M_9029"))
                                        {
                                            bExistObj = true;
                                            iIndx = gvObjects.CustomizationForm.Controls.IndexOf(aControl);
                                            break;
                                        }
                                        else
                                            bExistObj = false;
                                    }
                                }
                            }
                            if (bIsDocument)
                            {
                                System.Windows.Forms.Label lblHint = new System.Windows.Forms.Label();
                                lblHint.Text = MsgManager.GetMessage("M_9029");
                                lblHint.Dock = System.Windows.Forms.DockStyle.Top;
                                gvObjects.CustomizationForm.Controls.Add(lblHint);
                            }
                            else if (bExistObj)
                            {
                                if (iIndx >= 0)
                                    gvObjects.CustomizationForm.Controls.RemoveAt(iIndx);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Customise_ColumnChooser", this.Name, "WrenchENT");
                }
                catch
                {
                }
            }
        }
    }
}
