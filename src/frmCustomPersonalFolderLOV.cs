/*
 * Dialog that lets the user pick which list-of-values entries of custom characteristics are linked
 * to one personal folder. Load fills a shared DataSet through oTools.GetData: table 0 lists
 * class/characteristic pairs for the folder's object type, and table 1 holds every LOV row, each
 * starting with SELECTED 0 and ROW_STATUS 'U'. A web API call then marks the folder's current LOVs
 * as SELECTED 1 and 'O'. Focusing a characteristic filters table 1 into the right-hand grid, and
 * the row checkbox and select-all box move rows between 'U', 'A', 'O' and 'D' without contacting
 * the server. Save, called by OK and Apply, posts 'A' rows as links and 'D' rows as de-links, then
 * sets them to 'O' and 'U' on success so a later Save skips them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using Shared;
using Nucleus_GateWay;
using DevExpress.XtraTreeList.Nodes;
using System.Data.SqlClient;
using System.Reflection;

namespace WelleRa
{
    public partial class frmCustomPersonalFolderLOV : Form
    {
        #region Variables
        /// <summary>
        /// Folder whose LOV links are read and changed; it is -1 until the constructor sets it, and
        /// it is embedded directly into the SQL text and the API requests.
        /// </summary>
        private int iFolderID = -1;
        /// <summary>
        /// Shared helper handed in by the caller; every data call, token, relogin, error log and
        /// message-box caption goes through it.
        /// </summary>
        private Shared.Tools oTools = null;
        /// <summary>
        /// Holds the LOVs the web API reports as already linked to the folder; it is only used
        /// during Load to mark the matching rows in table 1.
        /// </summary>
        DataSet oDsLOVlist = new DataSet();
        /// <summary>
        /// Filled by Load and shared by all handlers: table 0 feeds the characteristic grid, and
        /// table 1 holds every LOV row with the SELECTED flag and ROW_STATUS code that Save reads.
        /// ROW_STATUS is 'U' for not linked, 'A' for newly checked and waiting to be linked, 'O'
        /// for linked on the server, and 'D' for linked but unchecked and waiting to be de-linked.
        /// </summary>
        private DataSet odsCustopProperty = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Load reads both oTools and iFolderID, so they are stored here before the form is shown;
        /// the folder id is not validated.
        /// </summary>
        public frmCustomPersonalFolderLOV(ref Tools rTools, int FolderId)
        {
            // Wires the Load, focus-change, checkbox and button handlers used below.
            InitializeComponent();
            oTools = rTools;
            iFolderID = FolderId;
        }
        #endregion

        #region Events

        /// <summary>
        /// Runs once when the form loads. Any failure, including a GetData result other than 1 or
        /// an error returned by the API, is only logged, and the grids stay empty if it happened
        /// before binding.
        /// </summary>
        private void frmCustomPersonalFolderLOV_Load(object sender, EventArgs e)
        {
            string sErrorMessage = string.Empty;
            // Both queries go out in one GetData call, and the code relies on Tables[0] and
            // Tables[1] holding their results in this order.
            string[] sSql = new string[2];
            DataRow[] dr = null;
            Nucleus_GateWay.cWebAPI web = new Nucleus_GateWay.cWebAPI(ref oTools);
            try
            {
                // Selects characteristics with LOV_TYPE 1 whose class is linked to the folder's
                // object type; these rows, grouped by class, become the left-hand grid.
                sSql[0] = @"*, SELECT MSTR.CHAR_ID, CCCM.CLASS_ID,CLASS_NAME,CHAR_NAME  FROM CUSTOM_CLASS_MSTR CCM 
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCM.CLASS_ID = CCCM.CLASS_ID
                                INNER JOIN CUSTOM_CHAR_MSTR MSTR ON MSTR.CHAR_ID = CCCM.CHAR_ID 
                                WHERE MSTR.LOV_TYPE=1 and exists(select 1 from CUSTOM_OBJ_TYPE_CLASS_LINK COTCL 
                                where COTCL.OBJ_TYPE= (SELECT OBJECT_TYPE FROM PERSONAL_FOLDER WHERE FOLDER_ID = " + iFolderID + " ) and  COTCL.class_id=ccm.class_id)";
                // Selects every LOV of every class and characteristic, not only this folder's.
                // SELECTED 0 and ROW_STATUS 'U' are constant columns, so each row starts unchecked
                // and unlinked until the API result below marks it.
                sSql[1] = "*, SELECT DISTINCT CLM.LOV_ID, CCM.CLASS_ID, CUSTOM_CHAR_MSTR.CHAR_ID, LOV_VALUE, LOV_DESCRIPTION, 0 AS SELECTED,'U' as ROW_STATUS " +
                             " FROM   CUSTOM_LOV_MSTR CLM " +
                             "  INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CLM.CHAR_ID" +
                             "      INNER JOIN CUSTOM_CLASS_MSTR CCM  ON CCM.CLASS_ID = CLM.CLASS_ID ORDER BY  CCM.CLASS_ID, CUSTOM_CHAR_MSTR.CHAR_ID, LOV_VALUE ";

                // A return value other than 1 is turned into an exception carrying the message
                // GetData filled in.
                if (oTools.GetData(oTools.Native, sSql, ref odsCustopProperty, ref sErrorMessage) != 1) throw new Exception(sErrorMessage);

                // With no characteristic rows the API is not called, and only the Class column is
                // hidden.
                if (odsCustopProperty.Tables[0].Rows.Count > 0)
                {
                    Nucleus_GateWay.Utilities.DataRequest req = new Nucleus_GateWay.Utilities.DataRequest();
                    Nucleus_GateWay.Utilities.DataResponse rslt = new Nucleus_GateWay.Utilities.DataResponse();

                    string responseToken = string.Empty;

                    // The request carries the session token and three properties: the folder id, a
                    // PERSONAL_FOLDER_PROPERTIES list holding 4, and FETCH_MODE 0.
                    req.Token = oTools.sToken;
                    req.objectProperties = new List<Nucleus_GateWay.Utilities.ObjectProperty>();
                    req.objectProperties.Add(new Nucleus_GateWay.Utilities.ObjectProperty() { PROPERTY = "FOLDER_ID", PROPERTY_VALUE = iFolderID });
                    req.objectProperties.Add(new Nucleus_GateWay.Utilities.ObjectProperty() { PROPERTY = "PERSONAL_FOLDER_PROPERTIES", PROPERTY_VALUE = new List<int>() { 4 } });
                    req.objectProperties.Add(new Nucleus_GateWay.Utilities.ObjectProperty() { PROPERTY = "FETCH_MODE", PROPERTY_VALUE = 0 });
                    rslt = web.Post<Nucleus_GateWay.Utilities.DataRequest, Nucleus_GateWay.Utilities.DataResponse>("PersonalFolder/GetPersonalFolderDetails", req);

                    // An empty token in the response is treated as an expired session: after a
                    // successful Relogin the same request is resent once with the new token, and
                    // if Relogin fails the first response is kept.
                    if (rslt != null && rslt.Token.ToString().Length == 0)
                    {
                        string resToken = string.Empty;

                        if (oTools.Relogin(ref resToken) == 1)
                        {
                            req.Token = oTools.sToken;
                            rslt = web.Post<Nucleus_GateWay.Utilities.DataRequest, Nucleus_GateWay.Utilities.DataResponse>("PersonalFolder/GetPersonalFolderDetails", req);
                        }
                    }
                    // Success is read from the first process detail only.
                    if (rslt.ProcessDetails[0].ProcessStatus == 1)
                    {
                        // The response's DataList is converted to a DataSet whose first table is
                        // expected to carry a LOV_ID column.
                        oDsLOVlist = web.ConvertDataListToDataSet(rslt.DataList);
                        if (oDsLOVlist != null && oDsLOVlist.Tables.Count > 0 && oDsLOVlist.Tables[0].Rows.Count > 0)
                        {
                            if (odsCustopProperty != null && odsCustopProperty.Tables.Count > 0 && odsCustopProperty.Tables[1].Rows.Count > 0)
                            {
                                // Marks each linked LOV. For example, a returned LOV_ID 42 finds
                                // the table 1 row with LOV_ID 42 and sets it to SELECTED 1 and
                                // ROW_STATUS 'O'. Only the first matching row is changed, and ids
                                // with no row are ignored.
                                for (int i = 0; i < oDsLOVlist.Tables[0].Rows.Count; i++)
                                {
                                    dr = null;
                                    dr = odsCustopProperty.Tables[1].Select("LOV_ID =" + oTools.ConvertToInt(oDsLOVlist.Tables[0].Rows[i]["LOV_ID"].ToString()));
                                    if (dr != null && dr.Length != 0)
                                    {
                                        dr[0]["SELECTED"] = 1;
                                        dr[0]["ROW_STATUS"] = "O";
                                    }
                                }
                            }
                        }


                    }
                    else if (rslt != null && rslt.ProcessDetails != null && rslt.ProcessDetails.Count > 0)
                    {
                        List<Nucleus_GateWay.Utilities.ProcessDetail> procFail = rslt.ProcessDetails.Where(x => x.ProcessStatus != 1).ToList();
                        // Only a non-blank message on the first error detail raises an exception;
                        // a failed status without such a message falls through, and the grid is
                        // still bound.
                        if (rslt.ProcessDetails[0].ErrorDetails != null && rslt.ProcessDetails[0].ErrorDetails.Count > 0
                            && !string.IsNullOrWhiteSpace(rslt.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                        {
                            sErrorMessage = rslt.ProcessDetails[0].ErrorDetails[0].ErrorMsg;
                            throw new Exception(rslt.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                        }
                    }
                    // Binding happens after the marking, so the right-hand grid, filtered later
                    // from table 1, already shows the folder's current links.
                    grdCustomProperty.DataSource = odsCustopProperty.Tables[0].DefaultView;
                    // Groups by the first column (Class) and expands all groups; group rows have
                    // negative handles, which the focus handler treats as no selection.
                    gvdata.Columns[0].GroupIndex = 0;
                    gvdata.ExpandAllGroups();
                }
                else
                {
                    gcClass.Visible = false;
                }


            }
            catch (Exception ex)
            {
                // Errors are only logged here, not shown, and a failing log call is swallowed so
                // Load never throws.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " frmCustomPersonalFolderLOV_Load ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }
            }
        }

        private void ribSelectLOV_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the LOV search dialog for the focused characteristic row and writes the chosen
        /// LOVs back into that row as comma-joined LOV_ID and LOV strings. It reads the LOV_ID and
        /// LOV columns of the row, so the bound table must contain them.
        /// </summary>
        private void ribSelectLOV_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iClassId = -1;
            int iCharID = -1;
            DataTable dtLOVList = null;
            DataSet ds = null;
            string sResult = string.Empty;
            string sFmtResult = string.Empty;
            int iTopRowIndex = 0;
            string[] sSplit = null;
            string[] ssLOV = null;
            DataRow dr = null;

            try
            {
                // The focused handle is saved before the dialog opens and is assigned back as
                // TopRowIndex afterwards.
                iTopRowIndex = gvdata.FocusedRowHandle;
                // Posting the editors commits any pending cell edit before the row is read.
                gvdata.PostEditor();
                grdCustomProperty.MainView.PostEditor();
                DataRow drw = gvdata.GetDataRow(gvdata.FocusedRowHandle);
                if (drw == null)
                {
                    return;
                }

                // TryParse sets the id to 0, not -1, when the text is not a number.
                int.TryParse(drw["CHAR_ID"].ToString(), out iCharID);
                int.TryParse(drw["CLASS_ID"].ToString(), out iClassId);
                dtLOVList = new DataTable();
                if (!dtLOVList.Columns.Contains("LOV_VALUE"))
                    dtLOVList.Columns.Add("LOV_VALUE");


                // Existing values are passed to the dialog only when the row already has LOV ids;
                // LOV text such as "Red,Blue" becomes two rows of a one-column LOV_VALUE table.
                if (drw["LOV_ID"].ToString().Length > 0)
                {
                    ssLOV = drw["LOV"].ToString().Split(',').ToArray();

                    foreach (string item in ssLOV)
                    {
                        dr = dtLOVList.NewRow();
                        dr["LOV_VALUE"] = item;
                        dtLOVList.Rows.Add(dr);
                    }

                    dtLOVList.AcceptChanges();
                }

                // The dialog gets the class and characteristic ids, the current values both as a
                // table and as the raw comma string, and the PersonalFolderLOV flag, and is then
                // shown modally.
                CustomProperties.frmSearchLOV oSearchLOVFrm = new CustomProperties.frmSearchLOV(ref oTools,
                      iClassId,
                    iCharID, 0, 0, 0, dtLOVList, false);
                oSearchLOVFrm.StartPosition = FormStartPosition.CenterScreen;
                oSearchLOVFrm.sLOVvalues = drw["LOV"].ToString();
                oSearchLOVFrm.PersonalFolderLOV = true;
                oSearchLOVFrm.ShowDialog();

                // A non-null coDs is taken as a confirmed selection. The row is cleared and
                // rebuilt from its first table, so LOVs (5,"A") and (7,"B") leave LOV_ID "5,7" and
                // LOV "A,B", and an empty result leaves both columns empty.
                if (oSearchLOVFrm.coDs != null)
                {
                    ds = oSearchLOVFrm.coDs.Copy();
                    drw["LOV_ID"] = "";
                    drw["LOV"] = "";
                    drw.AcceptChanges();
                    foreach (DataRow drLoc in ds.Tables[0].Rows)
                    {
                        if (sResult.Length == 0) sResult = drLoc["LOV_VALUE"].ToString(); else sResult = sResult + "," + drLoc["LOV_VALUE"].ToString();
                        if (sFmtResult.Length == 0) sFmtResult = drLoc["LOV_ID"].ToString(); else sFmtResult = sFmtResult + "," + drLoc["LOV_ID"].ToString();

                        drw["LOV_ID"] = sFmtResult;
                        drw["LOV"] = sResult;
                        drw.AcceptChanges();
                    }

                    gvdata.TopRowIndex = iTopRowIndex;
                    grdCustomProperty.MainView.RefreshData();
                    gvdata.PostEditor();
                    grdCustomProperty.MainView.PostEditor();
                }
                else
                {
                    // Without a result both columns are cleared, but unlike the branch above the
                    // row is not accepted.
                    drw["LOV_ID"] = "";
                    drw["LOV"] = "";

                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ribSelectLOV_Click ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }
            }
        }

        /// <summary>
        /// Sends pending changes from the LOV grid's table to the web API. It returns 1 on success,
        /// or -1 when the source is not a DataView, the table is empty, or an exception occurs;
        /// exceptions are shown and logged here instead of reaching the button handlers.
        /// </summary>
        private int Save()
        {

            string[] sSql = new string[2];
            string[] sOutVal = null;
            string sErrorMessage = string.Empty;
            DataTable tbl = null;

            int iStatus = -1;
            int iCCCID = -1;
            int iFolderPropertyID = -1;
            string[] sFile;

            DataTable dtRes = new DataTable();
            DataTable tbInsertLOV = new DataTable();
            DataRow[] drSelected = null;
            DataRow[] drDeSelected = null;
            DataRow[] dr = null;

            Nucleus_GateWay.PersonalFolder.PersonalFolderLinkCustomCharacteristicRequest personalFolderLinkCustomChar = new Nucleus_GateWay.PersonalFolder.PersonalFolderLinkCustomCharacteristicRequest();
            Nucleus_GateWay.PersonalFolder.PersonalFolderDeLinkCustomCharacteristicRequest personalFolderDeLinkCustomChar = new Nucleus_GateWay.PersonalFolder.PersonalFolderDeLinkCustomCharacteristicRequest();
            Nucleus_GateWay.PersonalFolder.PersonalFolderReponse personalFolderResponse = new Nucleus_GateWay.PersonalFolder.PersonalFolderReponse();
            Nucleus_GateWay.cWebAPI web = new Nucleus_GateWay.cWebAPI(ref oTools);


            try
            {

                // The cast to DataView decides everything: any other data source returns -1
                // without sending anything.
                DataView dv = gvLOVList.DataSource as DataView;
                if (dv == null)
                {
                    iStatus = -1;
                    return iStatus;
                }

                // tbl is the whole underlying table, and DataTable.Select ignores the view's
                // RowFilter, so the scans below pick up pending 'A' and 'D' rows of every
                // characteristic, not only the one on screen.
                tbl = dv.Table;
                if (tbl != null)
                {
                    if (tbl != null && tbl.Rows.Count > 0)
                    {
                        dtRes = tbl.Copy();
                        dtRes.DefaultView.RowFilter = "SELECTED =1";
                        tbInsertLOV = dtRes.DefaultView.ToTable();


                        //Link LOVs
                        drSelected = null;
                        // Only rows that are both checked and in state 'A' are linked; 'O' rows
                        // are already linked and are not resent.
                        drSelected = tbl.Select("SELECTED = 1 AND ROW_STATUS = 'A'");
                        if (drSelected != null && drSelected.Length != 0)
                        {
                            personalFolderLinkCustomChar.Token = oTools.sToken;
                            personalFolderLinkCustomChar.personalfolder = new List<Nucleus_GateWay.PersonalFolder.PersonalFolder>();
                            Nucleus_GateWay.PersonalFolder.PersonalFolder personalFolder = new Nucleus_GateWay.PersonalFolder.PersonalFolder();
                            // PROCESS_ID 1 and OPERATION_ID 12 on the header and on each item make
                            // up the link request; the ids are passed as given.
                            personalFolder.PROCESS_ID = 1;
                            personalFolder.personalFolderHeader = new Nucleus_GateWay.PersonalFolder.PersonalFolderHeader();
                            personalFolder.personalFolderHeader.FOLDER_ID = iFolderID;
                            personalFolder.personalFolderHeader.OPERATION_ID = 12; // Add CCC to the folder
                            personalFolder.personalFolderCustomCharacteristics = new List<Nucleus_GateWay.PersonalFolder.PersonalFolderCustomCharacteristic>();
                            Nucleus_GateWay.PersonalFolder.PersonalFolderCustomCharacteristic personalFolderCustomCharacteristic = null;
                            // Adds one characteristic entry per row, each carrying only its LOV_ID
                            // converted through oTools.ConvertToInt.
                            for (int i = 0; i < drSelected.Length; i++)
                            {
                                personalFolderCustomCharacteristic = new Nucleus_GateWay.PersonalFolder.PersonalFolderCustomCharacteristic();
                                personalFolderCustomCharacteristic.LOV_ID = oTools.ConvertToInt(drSelected[i]["LOV_ID"].ToString());
                                personalFolderCustomCharacteristic.OPERATION_ID = 12;
                                personalFolder.personalFolderCustomCharacteristics.Add(personalFolderCustomCharacteristic);
                            }

                            personalFolderLinkCustomChar.personalfolder.Add(personalFolder);

                            personalFolderResponse = web.Post<Nucleus_GateWay.PersonalFolder.PersonalFolderLinkCustomCharacteristicRequest, Nucleus_GateWay.PersonalFolder.PersonalFolderReponse>("PersonalFolder/PersonalFolderLinkCustomCharacteristic", personalFolderLinkCustomChar);

                            // Same expired-token handling as in Load: one Relogin, then one resend
                            // with the new token.
                            if (personalFolderResponse != null && personalFolderResponse.Token.ToString().Length == 0)
                            {
                                string responseToken = string.Empty;

                                if (oTools.Relogin(ref responseToken) == 1)
                                {
                                    personalFolderLinkCustomChar.Token = oTools.sToken;
                                    personalFolderResponse = web.Post<Nucleus_GateWay.PersonalFolder.PersonalFolderLinkCustomCharacteristicRequest, Nucleus_GateWay.PersonalFolder.PersonalFolderReponse>("PersonalFolder/PersonalFolderLinkCustomCharacteristic", personalFolderLinkCustomChar);
                                }

                            }


                            // On success the matching table 1 rows become 'O', so a later Save
                            // skips them and a later uncheck moves them to 'D'.
                            if (personalFolderResponse != null && personalFolderResponse.ProcessDetails.Count > 0 && personalFolderResponse.ProcessDetails[0].ProcessStatus == 1)
                            {
                                iStatus = 1;

                                if (drSelected != null && drSelected.Length != 0)
                                {
                                    for (int i = 0; i < drSelected.Length; i++)
                                    {
                                        dr = null;
                                        dr = odsCustopProperty.Tables[1].Select("LOV_ID =" + oTools.ConvertToInt(drSelected[i]["LOV_ID"].ToString()));
                                        if (dr != null && dr.Length != 0)
                                        {
                                            dr[0]["ROW_STATUS"] = "O";
                                        }

                                    }
                                }


                            }
                            else if (personalFolderResponse != null && personalFolderResponse.ProcessDetails != null && personalFolderResponse.ProcessDetails.Count > 0)
                            {
                                List<Nucleus_GateWay.Utilities.ProcessDetail> procFail = personalFolderResponse.ProcessDetails.Where(x => x.ProcessStatus != 1).ToList();
                                // A failure with a message on the first error detail throws, which
                                // skips the unlink step and makes Save return -1; a failure
                                // without a message continues to the unlink step.
                                if (personalFolderResponse.ProcessDetails[0].ErrorDetails != null && personalFolderResponse.ProcessDetails[0].ErrorDetails.Count > 0
                                    && !string.IsNullOrWhiteSpace(personalFolderResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                                {
                                    sErrorMessage = personalFolderResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg;
                                    throw new Exception(personalFolderResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                                }
                            }

                        }



                        //UnLink LOVs
                        drDeSelected = null;
                        // Unchecked rows in state 'D' are the ones to de-link; unchecked 'U' rows
                        // were never linked.
                        drDeSelected = tbl.Select("SELECTED = 0 AND ROW_STATUS = 'D'");
                        if (drDeSelected != null && drDeSelected.Length != 0)
                        {
                            personalFolderDeLinkCustomChar.Token = oTools.sToken;
                            personalFolderDeLinkCustomChar.personalfolder = new List<Nucleus_GateWay.PersonalFolder.PersonalFolder>();
                            Nucleus_GateWay.PersonalFolder.PersonalFolder personalFolder = new Nucleus_GateWay.PersonalFolder.PersonalFolder();
                            personalFolder.PROCESS_ID = 1;
                            personalFolder.personalFolderHeader = new Nucleus_GateWay.PersonalFolder.PersonalFolderHeader();
                            personalFolder.personalFolderHeader.FOLDER_ID = iFolderID;
                            // OPERATION_ID 13 on the header and on each item marks this as the
                            // de-link request, which is sent to its own endpoint.
                            personalFolder.personalFolderHeader.OPERATION_ID = 13;
                            personalFolder.personalFolderCustomCharacteristics = new List<Nucleus_GateWay.PersonalFolder.PersonalFolderCustomCharacteristic>();
                            Nucleus_GateWay.PersonalFolder.PersonalFolderCustomCharacteristic personalFolderCustomCharacteristic = null;
                            for (int i = 0; i < drDeSelected.Length; i++)
                            {
                                personalFolderCustomCharacteristic = new Nucleus_GateWay.PersonalFolder.PersonalFolderCustomCharacteristic();
                                personalFolderCustomCharacteristic.LOV_ID = oTools.ConvertToInt(drDeSelected[i]["LOV_ID"].ToString());
                                personalFolderCustomCharacteristic.OPERATION_ID = 13;
                                personalFolder.personalFolderCustomCharacteristics.Add(personalFolderCustomCharacteristic);
                            }

                            personalFolderDeLinkCustomChar.personalfolder.Add(personalFolder);

                            personalFolderResponse = web.Post<Nucleus_GateWay.PersonalFolder.PersonalFolderDeLinkCustomCharacteristicRequest, Nucleus_GateWay.PersonalFolder.PersonalFolderReponse>("PersonalFolder/PersonalFolderDeLinkCustomCharacteristic", personalFolderDeLinkCustomChar);

                            // Same one-time Relogin and resend as for the link request.
                            if (personalFolderResponse != null && personalFolderResponse.Token.ToString().Length == 0)
                            {
                                string responseToken = string.Empty;

                                if (oTools.Relogin(ref responseToken) == 1)
                                {
                                    personalFolderDeLinkCustomChar.Token = oTools.sToken;
                                    personalFolderResponse = web.Post<Nucleus_GateWay.PersonalFolder.PersonalFolderDeLinkCustomCharacteristicRequest, Nucleus_GateWay.PersonalFolder.PersonalFolderReponse>("PersonalFolder/PersonalFolderDeLinkCustomCharacteristic", personalFolderDeLinkCustomChar);
                                }

                            }


                            // On success the rows return to 'U', so checking them again produces a
                            // new 'A' link request.
                            if (personalFolderResponse != null && personalFolderResponse.ProcessDetails.Count > 0 && personalFolderResponse.ProcessDetails[0].ProcessStatus == 1)
                            {
                                iStatus = 1;

                                if (drDeSelected != null && drDeSelected.Length != 0)
                                {
                                    for (int i = 0; i < drDeSelected.Length; i++)
                                    {
                                        dr = null;
                                        dr = odsCustopProperty.Tables[1].Select("LOV_ID =" + oTools.ConvertToInt(drDeSelected[i]["LOV_ID"].ToString()));
                                        if (dr != null && dr.Length != 0)
                                        {
                                            dr[0]["ROW_STATUS"] = "U";
                                        }

                                    }
                                }

                            }
                            else if (personalFolderResponse != null && personalFolderResponse.ProcessDetails != null && personalFolderResponse.ProcessDetails.Count > 0)
                            {
                                List<Nucleus_GateWay.Utilities.ProcessDetail> procFail = personalFolderResponse.ProcessDetails.Where(x => x.ProcessStatus != 1).ToList();
                                // As with linking, only a non-blank first error message aborts
                                // Save with -1.
                                if (personalFolderResponse.ProcessDetails[0].ErrorDetails != null && personalFolderResponse.ProcessDetails[0].ErrorDetails.Count > 0
                                    && !string.IsNullOrWhiteSpace(personalFolderResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                                {
                                    sErrorMessage = personalFolderResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg;
                                    throw new Exception(personalFolderResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                                }
                            }

                        }

                        // Reaching this point without an exception yields 1, including when no
                        // rows were pending, so OK closes the form and Apply reports success.
                        iStatus = 1;
                    }
                    else
                    {
                        iStatus = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message box is shown here, so the button handlers' own catch blocks only see
                // exceptions raised outside Save; the log entry is labelled btnOK_Click whichever
                // button called Save.
                iStatus = -1;
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " btnOK_Click ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }

            }

            return iStatus;
        }

        /// <summary>
        /// Closes the form only when Save returns 1; on -1, Save has already shown the error and
        /// the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            try
            {
                if (Save() == 1)
                    Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " btnOK_Click ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }
            }


        }

        /// <summary>
        /// Rebinds the LOV grid to the focused characteristic and enables the editing controls only
        /// when exactly one data row is selected; group rows and multiple selections disable the
        /// grid, the select-all box and both save buttons.
        /// </summary>
        private void gvdata_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int iClassId = -1;
            int iCharID = -1;
            string[] sSql = new string[1];
            DataSet ds = null;
            string sErrorMessage = string.Empty;
            DataRow[] drSelected = null;
            DataRow[] drRows = null;
            try
            {
                // The select-all handler is detached while the box is reset and set below, so
                // these programmatic changes do not check or uncheck LOV rows. The finally block
                // reattaches it on every exit, including the early return.
                chkSelectAll.CheckStateChanged -= chkSelectAll_CheckStateChanged;
                chkSelectAll.CheckState = CheckState.Unchecked;
                // The LOV grid is cleared before rebinding, so it stays empty when the focused row
                // cannot be read.
                gcLovList.DataSource = null;
                if (gvdata.GetSelectedRows().Length == 1 && gvdata.FocusedRowHandle >= 0)
                {


                    DataRow drw = gvdata.GetDataRow(gvdata.FocusedRowHandle);
                    if (drw == null)
                    {
                        return;
                    }

                    int.TryParse(drw["CHAR_ID"].ToString(), out iCharID);
                    int.TryParse(drw["CLASS_ID"].ToString(), out iClassId);

                    if (odsCustopProperty != null && odsCustopProperty.Tables[1].Rows.Count > 0)
                    {
                        // Filters table 1's default view to the focused pair, for example CLASS_ID
                        // = 3 AND CHAR_ID = 8, and then binds the table itself, so the grid shows
                        // that filtered default view.
                        odsCustopProperty.Tables[1].DefaultView.RowFilter = "CLASS_ID = " + iClassId + " AND CHAR_ID = " + iCharID + "";
                        gcLovList.DataSource = odsCustopProperty.Tables[1];
                        drRows = null;
                        // Select ignores the view filter, so the pair is filtered again to count
                        // all rows and checked rows. Equal counts check the box: 3 of 3 checked
                        // does, 2 of 3 does not, and a pair with no LOV rows gives 0 == 0 and also
                        // checks it.
                        drRows = odsCustopProperty.Tables[1].Select("CLASS_ID = " + iClassId + " AND CHAR_ID = " + iCharID + "");
                        drSelected = null;
                        drSelected = odsCustopProperty.Tables[1].Select("SELECTED = 1 AND CLASS_ID = " + iClassId + " AND CHAR_ID = " + iCharID + "");
                        if (drRows != null && drSelected != null)
                        {
                            if (drRows.Length == drSelected.Length)
                            {
                                chkSelectAll.Checked = true;
                            }
                        }
                    }

                    gcLovList.Enabled = true;
                    chkSelectAll.Enabled = true;
                    btnApply.Enabled = true;
                    btnOK.Enabled = true;
                }
                else
                {
                    gcLovList.Enabled = false;
                    chkSelectAll.Enabled = false;
                    btnApply.Enabled = false;
                    btnOK.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " gvdata_FocusedRowChanged ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }
            }
            finally
            {
                chkSelectAll.CheckStateChanged += chkSelectAll_CheckStateChanged;
            }
        }

        /// <summary>
        /// Saves without closing, so the user can go on with another characteristic; the
        /// confirmation is shown only for a result of 1.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                if (Save() == 1)
                    MessageBox.Show("Custom Property LOV assigned.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " btnApply_Click ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }
            }
        }

        /// <summary>
        /// Applies the box's state to every LOV row of the focused class and characteristic, using
        /// the same ROW_STATUS codes as the row checkbox; nothing is sent until Save.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            DataTable tbl = null;
            int iCharID = -1;
            int iClassId = -1;
            DataRow[] drRows = null;
            try
            {
                if (gvdata.GetSelectedRows().Length == 1 && gvdata.FocusedRowHandle >= 0)
                {
                    DataRow drw = gvdata.GetDataRow(gvdata.FocusedRowHandle);
                    if (drw == null)
                    {
                        return;
                    }

                    int.TryParse(drw["CHAR_ID"].ToString(), out iCharID);
                    int.TryParse(drw["CLASS_ID"].ToString(), out iClassId);

                    // Checking promotes only 'U' rows to 'A' with SELECTED 1. 'O' rows are already
                    // linked and 'D' rows keep their pending de-link, so rows U, O, D end as A, O,
                    // D.
                    if (chkSelectAll.CheckState == CheckState.Checked)
                    {
                        DataView dv = gvLOVList.DataSource as DataView;
                        if (dv != null)
                        {
                            tbl = dv.Table;
                        }

                        if (tbl != null)
                        {
                            drRows = null;
                            drRows = tbl.Select("CLASS_ID = " + iClassId + " AND CHAR_ID = " + iCharID + "");
                            if (drRows != null && drRows.Length != 0)
                            {
                                for (int i = 0; i < drRows.Length; i++)
                                {
                                    if (drRows[i]["ROW_STATUS"].ToString() == "U")
                                    {
                                        drRows[i]["ROW_STATUS"] = "A";
                                        drRows[i]["SELECTED"] = 1;
                                    }
                                }
                                // AcceptChanges commits the DataRow edits; the pending work is
                                // kept in ROW_STATUS, not in the rows' RowState, so Save still
                                // finds it.
                                tbl.AcceptChanges();
                            }
                        }
                    }
                    else
                    {
                        // Unchecking drops new selections ('A' back to 'U') and turns linked rows
                        // into de-link requests ('O' to 'D'), both with SELECTED 0, so rows U, A,
                        // O end as U, U, D.
                        DataView dv = gvLOVList.DataSource as DataView;
                        if (dv != null)
                        {
                            tbl = dv.Table;
                        }

                        if (tbl != null)
                        {
                            if (tbl != null)
                            {
                                drRows = null;
                                drRows = tbl.Select("CLASS_ID = " + iClassId + " AND CHAR_ID = " + iCharID + "");
                                if (drRows != null && drRows.Length != 0)
                                {
                                    for (int i = 0; i < drRows.Length; i++)
                                    {
                                        if (drRows[i]["ROW_STATUS"].ToString() == "A")
                                        {
                                            drRows[i]["ROW_STATUS"] = "U";
                                            drRows[i]["SELECTED"] = 0;
                                        }
                                        else if (drRows[i]["ROW_STATUS"].ToString() == "O")
                                        {
                                            drRows[i]["ROW_STATUS"] = "D";
                                            drRows[i]["SELECTED"] = 0;

                                        }
                                    }
                                    tbl.AcceptChanges();
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " chkSelectAll_CheckStateChanged ", this.Name, " frmCustomPersonalFolderLOV"); }
                catch { }
            }
        }
        /// <summary>
        /// Tracks a single LOV row's checkbox against its ROW_STATUS. The row is taken from the LOV
        /// grid's focused row, so this relies on the checkbox being edited in that row.
        /// </summary>
        private void rpLovSelect_CheckedChanged(object sender, EventArgs e)
        {
            DataRow dr;
            DataRow[] drRows = null;
            try
            {
                CheckEdit chkCheck = (CheckEdit)sender;
                dr = gvLOVList.GetDataRow(gvLOVList.FocusedRowHandle);
                if (dr != null)
                {
                    // ValueChecked is 1 in the editor setup, so a checked box carries EditValue 1.
                    // A 'U' row becomes 'A', while 'A', 'O' and 'D' rows are left as they are.
                    if (chkCheck.Checked && (int)chkCheck.EditValue == 1)
                    {
                        if (dr["ROW_STATUS"].ToString() == "U")
                        {
                            dr["ROW_STATUS"] = "A";
                            dr["SELECTED"] = 1;
                        }

                    }
                    else
                    {
                        // An unchecked box reverts 'A' to 'U' or turns 'O' into 'D'; 'U' and 'D'
                        // rows stay unchanged.
                        if (dr["ROW_STATUS"].ToString() == "A")
                        {
                            dr["ROW_STATUS"] = "U";
                            dr["SELECTED"] = 0;
                        }
                        else if (dr["ROW_STATUS"].ToString() == "O")
                        {
                            dr["ROW_STATUS"] = "D";
                            dr["SELECTED"] = 0;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                try
                {
                    // The log entry takes its method name from reflection and its last field from
                    // the form's namespace; a blank exception message skips the message box.
                    oTools.ErrorLog(exc.ToString(), exc.Message,
                            System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (exc.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
