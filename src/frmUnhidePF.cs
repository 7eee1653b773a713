/*
 * Shows a dialog listing items hidden for the current login and lets the user tick rows and unhide
 * them. UnhideModule picks the source: mode 1 queries hidden explorer modules in the constructor
 * via GetData, while other modes show the table the caller assigns through oDtHiddenModule, which
 * must be set before the form loads because the Load event binds it in LoadData. The select-all
 * checkbox writes IS_CHKD on every row of the active source, and OK reads rows with IS_CHKD = 1.
 * Mode 0 posts them to a web API, mode 1 deletes module rows, and mode 2 deletes the ticked
 * folders plus their hidden descendants. Updated and HiddenObj_Exists report the outcome back to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using System.Data;
using Nucleus_GateWay;
using Nucleus_GateWay.PersonalFolder;
using Nucleus_GateWay.Utilities;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

namespace WelleRa
{
    public partial class frmUnhidePF : Form
    {
        /// <summary>
        /// Helper used for queries, SQL execution, login name, token and error logging; the
        /// parameterized constructor replaces this instance with the caller's.
        /// </summary>
        Tools oTools = new Tools();
        /// <summary>
        /// Filled by GetData in mode 1 only; its first table is the grid source, and its IS_CHKD
        /// column comes from the query's constant 0.
        /// </summary>
        DataSet oDsHiddenFolders = new DataSet();
        /// <summary>
        /// Backing field for Updated; set to 1 only after a successful unhide.
        /// </summary>
        int iUpdated = 0;
        int iUnhideModule = 0;
        /// <summary>
        /// Backing field for HiddenObj_Exists; GetData sets it true only when module rows remain
        /// after filtering.
        /// </summary>
        bool IsHiddenObjExist = false;
        DataSet oDsTempHideFolders = new DataSet();
        /// <summary>
        /// Backing field for oDtHiddenModule; the setter keeps the caller's reference, so the
        /// column added and renamed in LoadData change the caller's table as well.
        /// </summary>
        DataTable oDtHidden_SmartFolders = new DataTable();

        #region Constructors

        public frmUnhidePF()
        {
            InitializeComponent();
            GetData();
        }
        /// <summary>
        /// UnhideModule and oTools are assigned before GetData runs because GetData reads both the
        /// mode and the login name from them.
        /// </summary>
        public frmUnhidePF(ref Tools roTools,int Unhide_Module)
        {
            InitializeComponent();
            UnhideModule = Unhide_Module;
            oTools = roTools;
            // Only mode 1 reads from the database here; other modes wait for the caller to supply
            // rows through oDtHiddenModule.
            if (UnhideModule == 1)
            {
                GetData();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// UnhideModule is an Integer, used to pass 1 if we are unhiding Module.
        /// UnhideModule is an Integer, used to pass 2 if we are unhiding Smart Folder.
        /// </summary>
        public int UnhideModule
        {
            set { iUnhideModule = value; }
            get { return iUnhideModule; }
        }
        /// <summary>
        /// HiddenObj_Exists is a bool, if it is returned as true then the calling form need not get data again.
        /// </summary>
        public bool HiddenObj_Exists
        {
            set { IsHiddenObjExist = value; }
            get { return IsHiddenObjExist; }
        }
        /// <summary>
        /// Table of hidden items supplied by the caller for modes other than 1; LoadData adds
        /// IS_CHKD and renames GENO_KEY and LEVEL_CODE on this same table so the designer's columns
        /// can bind to it.
        /// </summary>
        public DataTable oDtHiddenModule
        {
            set { oDtHidden_SmartFolders = value; }
            get { return oDtHidden_SmartFolders; }
        }

        /// <summary>
        /// Updated is an Integer, returned as 1 if Unhidden process is successfully completed.
        /// </summary>
        public int Updated
        {
            set { iUpdated = value; }
            get { return iUpdated; }
        }

        #endregion

        #region Form Events
        /// <summary>
        /// Binding runs on Load rather than in the constructor, so a table the caller assigns after
        /// construction is still picked up.
        /// </summary>
        private void frmUnhidePF_Load(object sender, EventArgs e)
        {
            LoadData();
        }
        #endregion

        #region Private Methods

        private void LoadData()
        {
            try
            {
                // Mode 1 rebinds the designer's FOLDER_ID and FOLDER_NAME grid columns to the
                // module query's fields; the checkbox column stays on IS_CHKD, which the query
                // supplies.
                if(UnhideModule==1)
                {
                    this.Text = "Unhide Module";
                    gcFolderID.FieldName = "MODULE_OBJ_TYPE";
                    gcFolderName.Caption = "Module";
                    gcFolderName.FieldName = "MODULE_NAME";

                    // With no rows the grid is left unbound and shows nothing.
                    if(oDsHiddenFolders != null && oDsHiddenFolders.Tables.Count > 0 && oDsHiddenFolders.Tables[0].Rows.Count > 0)
                    {
                        grdFolders.DataSource = oDsHiddenFolders.Tables[0];
                    }
                }


                else
                {
                    if (oDtHidden_SmartFolders != null && oDtHidden_SmartFolders.Rows.Count > 0)
                    {
                        // The column is added only when missing because adding a duplicate column
                        // name to a DataTable throws, which would happen if the same table were
                        // shown twice.
                        if (!oDtHidden_SmartFolders.Columns.Contains("IS_CHKD"))
                        {
                            oDtHidden_SmartFolders.Columns.Add("IS_CHKD", typeof(Int32));
                        }

                        // Every row is reset to 0 so the list opens with nothing ticked, including
                        // ticks left over from an earlier showing of the same table.
                        for (int i = 0; i < oDtHidden_SmartFolders.Rows.Count; i++)
                        {
                            oDtHidden_SmartFolders.Rows[i]["IS_CHKD"] = 0;
                        }

                        // Renames are skipped when the source column is absent, for example on a
                        // table that was already renamed during an earlier load.
                        if (oDtHidden_SmartFolders.Columns.Contains("GENO_KEY"))
                        {
                            oDtHidden_SmartFolders.Columns["GENO_KEY"].ColumnName = "FOLDER_ID";
                        }
                        if (oDtHidden_SmartFolders.Columns.Contains("LEVEL_CODE"))
                        {
                            oDtHidden_SmartFolders.Columns["LEVEL_CODE"].ColumnName = "FOLDER_NAME";
                        }

                        grdFolders.DataSource = oDtHidden_SmartFolders;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed, leaving the form open with whatever binding was
                // already in place.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Gets the List of Hidden Modules in the application.
        /// </summary>
        private void GetData()
        {
            int iRetVal = -1;
            string[] stSQLQuery = new string[1];
            string stErrMsg = string.Empty;
            string stMsgBoxMessage = string.Empty;
            try
            {
                if (UnhideModule == 1)
                {
                    // The constant 0 AS IS_CHKD gives each row an unticked checkbox value; the
                    // join keeps modules whose GENEALOGY entry has PARENT_GENO_KEY 1, and the
                    // login name is passed through CompileSQL before being embedded in the text.
                    stSQLQuery[0] = "*, select 0 AS IS_CHKD, HEM.MODULE_OBJ_TYPE, G.LEVEL_DESCRIPTION as MODULE_NAME from HIDDEN_EXPLORER_MODULES HEM inner join GENEALOGY G " +
                                    "on HEM.MODULE_OBJ_TYPE = G.OBJECT where G.PARENT_GENO_KEY = 1 and LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' order by MODULE_NAME";
                    stMsgBoxMessage = "None of the modules are hidden.Please refresh Wrench Enterprise Folder.";
                }

                // A return value of 1 is treated as success; any other value raises stErrMsg, and
                // the catch block displays it.
                iRetVal = oTools.GetData(oTools.Native, stSQLQuery, ref oDsHiddenFolders, ref stErrMsg);

                if(iRetVal != 1)
                {
                    throw new Exception(stErrMsg);
                }

                // An empty or missing result shows the "none hidden" message instead of flagging
                // hidden objects.
                if(oDsHiddenFolders != null && oDsHiddenFolders.Tables.Count > 0 && oDsHiddenFolders.Tables[0].Rows.Count > 0)
                {
                    if(UnhideModule == 1)
                    {
                        #region "To remove 'Certification' 'BOM' 'Parts' module if it's hidden when installed without CertificationBreakdown"

                        DataRow[] drTemp = null;

                        // When an integration flag is 0, the row for that module type is dropped
                        // from the list; only the first matching row is removed for each type.
                        if (oTools.IntegratePart == 0)
                        {
                            drTemp = oDsHiddenFolders.Tables[0].Select("MODULE_OBJ_TYPE = " + Convert.ToInt32(NativeClientRouter.GateWay.Parts));
                            if (drTemp != null && drTemp.Length > 0)
                            {
                                oDsHiddenFolders.Tables[0].Rows.Remove(drTemp[0]);
                                oDsHiddenFolders.Tables[0].AcceptChanges();
                                drTemp = null;
                            }
                        }
                        if (oTools.IntegrateBOM == 0)
                        {
                            drTemp = oDsHiddenFolders.Tables[0].Select("MODULE_OBJ_TYPE = " + Convert.ToInt32(NativeClientRouter.GateWay.BOM));
                            if (drTemp != null && drTemp.Length > 0)
                            {
                                oDsHiddenFolders.Tables[0].Rows.Remove(drTemp[0]);
                                oDsHiddenFolders.Tables[0].AcceptChanges();
                                drTemp = null;
                            }
                        }
                        if (oTools.IntegrateCertification == 0)
                        {
                            drTemp = oDsHiddenFolders.Tables[0].Select("MODULE_OBJ_TYPE = " + Convert.ToInt32(NativeClientRouter.GateWay.CertificationBreakdown));
                            if (drTemp != null && drTemp.Length > 0)
                            {
                                oDsHiddenFolders.Tables[0].Rows.Remove(drTemp[0]);
                                oDsHiddenFolders.Tables[0].AcceptChanges();
                                drTemp = null;
                            }
                        }

                        #endregion
                    }
                    // The flag depends on the count after removals, e.g. if Parts is the only
                    // hidden module and IntegratePart is 0, its row is removed, the count is 0 and
                    // the flag stays false.
                    if (oDsHiddenFolders.Tables[0].Rows.Count > 0)
                        IsHiddenObjExist = true;
                }
                else
                {
                    MessageBox.Show(stMsgBoxMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            finally
            {
                stSQLQuery = null;
            }
        }
        #endregion

        #region Control Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataRow[] drFolders = null;
            string[] stSQL = null;
            string[] stSQL1 = null;
            string stErrMsg = string.Empty;
            int iRetVal = -1;
            int iRecordsCount = -1;
            int iRetValue = -1;
            PersonalFolderRequest objreq = new PersonalFolderRequest();
            PersonalFolderReponse objres = new PersonalFolderReponse();
            cWebAPI objApi = new cWebAPI(ref oTools);
            try
            {
                // Mode 0 unhides through the web API instead of direct SQL.
                if (UnhideModule == 0)
                {
                    drFolders = oDtHidden_SmartFolders.Select("IS_CHKD = 1");
                    if (drFolders != null && drFolders.Length > 0)
                    {
                        objreq.Token = oTools.sToken;
                        objreq.personalfolder = new List<Nucleus_GateWay.PersonalFolder.PersonalFolder>();
                        PersonalFolder m_personalfolder;
                        for (int item = 0; item < drFolders.Length; item++)
                        {
                            m_personalfolder = new Nucleus_GateWay.PersonalFolder.PersonalFolder();
                            // PROCESS_ID numbers the request entries from 1 in selection order, so
                            // three ticked rows give 1, 2 and 3.
                            m_personalfolder.PROCESS_ID = item + 1;
                            m_personalfolder.personalFolderHeader = new Nucleus_GateWay.PersonalFolder.PersonalFolderHeader();
                            // FOLDER_ID here is the column LoadData renamed from GENO_KEY.
                            m_personalfolder.personalFolderHeader.FOLDER_ID = oTools.ConvertToInt(drFolders[item]["FOLDER_ID"].ToString());
                            m_personalfolder.personalFolderHeader.OPERATION_ID = (int)DesCtorOps.UnHidePF;
                            objreq.personalfolder.Add(m_personalfolder);
                        }
                        objres = objApi.Post<PersonalFolderRequest, PersonalFolderReponse>("PersonalFolder/PersonalFolderUnHide", objreq);
                        // A response with an empty token triggers a relogin; if Relogin returns 1,
                        // the same request is resent once with the new token.
                        if (objres != null && objres.Token.ToString().Length == 0)
                        {
                            string stReloginError = string.Empty;
                            if (oTools.Relogin(ref stReloginError) == 1)
                            {
                                objreq.Token = oTools.sToken;
                                objres = objApi.Post<PersonalFolderRequest, PersonalFolderReponse>("PersonalFolder/PersonalFolderUnHide", objreq);
                            }
                        }
                        // Only the first ProcessDetails entry's status is checked; on success
                        // Updated becomes 1 and the form closes, otherwise the form stays open
                        // with no message.
                        if (objres != null && objres.ProcessDetails.Count > 0 && objres.ProcessDetails[0].ProcessStatus == SuccessOrFailureStatus.Success)
                        {
                            iUpdated = 1;
                            this.Close();
                        }
                    }
                }

                else
                {
                    // Mode 2 reads ticks from the caller's table; every other mode reaching this
                    // branch reads them from the mode-1 dataset.
                    drFolders = (iUnhideModule == 2) ? oDtHidden_SmartFolders.Select("IS_CHKD = 1") : oDsHiddenFolders.Tables[0].Select("IS_CHKD = 1");
                    iRecordsCount = drFolders.Length;

                    if (iRecordsCount > 0)
                    {
                        if (iUnhideModule == 1)
                        {
                            #region "To unhide Modules"
                            stSQL = new string[iRecordsCount];
                            for (int i = 0; i < iRecordsCount; i++)
                            {
                                // Issues one delete per ticked module, each limited to the current
                                // login's rows.
                                stSQL[i] = " delete from HIDDEN_EXPLORER_MODULES where MODULE_OBJ_TYPE = " + Convert.ToInt64(drFolders[i]["MODULE_OBJ_TYPE"]) + " and LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                            }
                            // A return other than 1 is raised as an error only when stErrMsg has
                            // text; otherwise Updated is set to 1.
                            iRetValue = oTools.ExecuteSQL(oTools.Native, stSQL, ref stSQL1, ref stErrMsg);
                            if (iRetValue != 1 && stErrMsg.Length > 0)
                                throw new Exception(stErrMsg);
                            else
                                iUpdated = 1;
                            #endregion
                        }
                        else if (iUnhideModule == 2)
                        {

                            #region "To unhide Smart Folder"
                            string stFolderIDsToUnhide = string.Empty;
                            foreach (DataRow drSF in drFolders)
                            {
                                // Builds a comma list of the ticked IDs for the IN clause, e.g.
                                // folders 5, 9 and 12 give "5,9,12".
                                if (stFolderIDsToUnhide.Length == 0 && stFolderIDsToUnhide.Equals(string.Empty))
                                {
                                    stFolderIDsToUnhide = Convert.ToInt64(drSF["FOLDER_ID"]).ToString();
                                }
                                else
                                {
                                    stFolderIDsToUnhide = stFolderIDsToUnhide + "," + Convert.ToInt64(drSF["FOLDER_ID"]).ToString();
                                }
                            }
                            DataSet odsHiddenSF = new DataSet();
                            string stRecurMsg = string.Empty;

                            int iRetValue1 = -1;
                            stSQL = new string[iRecordsCount];
                            // The recursive query starts from the ticked folders hidden for this
                            // login and repeatedly joins rows whose WS_PARENT_FOLDER_ID matches a
                            // folder already found, so every hidden descendant is returned too,
                            // marked IS_PARENT_FOLDER 0.
                            stSQL[0] = "*,WITH CTE ("
                                + " FOLDER_ID,PARENT_FOLDER_ID,IS_PARENT_FOLDER "
                                + " ) AS "
                                + " ("
                                + " SELECT WS_FOLDER_ID AS FOLDER_ID,WS_PARENT_FOLDER_ID AS PARENT_FOLDER_ID, IS_PARENT_FOLDER "
                                + " FROM WS_HIDDEN_DETAILS WHERE WS_FOLDER_ID in (" + stFolderIDsToUnhide + ") AND LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'"
                                + " UNION ALL "
                                + " SELECT WHD.WS_FOLDER_ID AS FOLDER_ID, WHD.WS_PARENT_FOLDER_ID AS PARENT_FOLDER_ID , 0 AS IS_PARENT_FOLDER "
                                + " FROM WS_HIDDEN_DETAILS WHD "
                                + " INNER JOIN CTE ON CTE.FOLDER_ID = WHD.WS_PARENT_FOLDER_ID AND WHD.LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'"
                                + " ) "
                                + " SELECT FOLDER_ID,PARENT_FOLDER_ID,IS_PARENT_FOLDER FROM CTE ";
                            iRetValue1 = oTools.GetData(oTools.Native, stSQL, ref odsHiddenSF, ref stRecurMsg);
                            if (iRetValue1 != 1)
                            {
                                throw new Exception(stRecurMsg);
                            }
                            // If the query returns no rows, nothing is deleted and Updated stays
                            // 0.
                            if (odsHiddenSF != null && odsHiddenSF.Tables.Count > 0 && odsHiddenSF.Tables[0].Rows.Count > 0)
                            {

                                iRecordsCount = odsHiddenSF.Tables[0].Rows.Count;

                                stSQL = new string[iRecordsCount];

                                // Issues one delete per returned folder, e.g. ticked folder 5 with
                                // hidden children 7 and 8 gives three deletes.
                                for (int i = 0; i < iRecordsCount; i++)
                                {
                                    stSQL[i] = "DELETE FROM WS_HIDDEN_DETAILS WHERE WS_FOLDER_ID = " + Convert.ToInt64(odsHiddenSF.Tables[0].Rows[i]["FOLDER_ID"]).ToString() + " AND LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                                }
                                iRetVal = oTools.ExecuteSQL(oTools.Native, stSQL, ref stSQL1, ref stErrMsg);
                                if (iRetVal != 1 && stErrMsg.Length > 0)
                                    throw new Exception(stErrMsg);
                                else
                                    iUpdated = 1;
                            }
                            #endregion
                        }
                    }
                    // Modes other than 0 close the dialog even when nothing was ticked; the caller
                    // can tell by Updated remaining 0.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is swallowed so that the original error message is still
                // shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {

                }
                // The message box is skipped when the exception message is blank.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes 1 or 0 into IS_CHKD on every row of the active source: the module dataset in mode
        /// 1 or the caller's table in mode 0; other modes leave the rows untouched.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            DataRow drTempObj = null;
            try
            {
                if (UnhideModule == 1)
                {
                    if (oDsHiddenFolders != null && oDsHiddenFolders.Tables.Count > 0 && oDsHiddenFolders.Tables[0].Rows.Count > 0)
                    {
                        if (chkSelectAll.Checked)
                        {
                            for (int item = 0; item < oDsHiddenFolders.Tables[0].Rows.Count; item++)
                            {
                                drTempObj = oDsHiddenFolders.Tables[0].Rows[item];
                                drTempObj["IS_CHKD"] = 1;
                            }
                        }
                        else
                        {
                            for (int item = 0; item < oDsHiddenFolders.Tables[0].Rows.Count; item++)
                            {
                                drTempObj = oDsHiddenFolders.Tables[0].Rows[item];
                                drTempObj["IS_CHKD"] = 0;
                            }
                        }
                        // After the edits are committed, RefreshDataSource redraws the grid so the
                        // new tick states appear.
                        oDsHiddenFolders.Tables[0].AcceptChanges();
                        grdFolders.RefreshDataSource();
                    }
                }

                else if (UnhideModule == 0)
                {
                    if (oDtHidden_SmartFolders != null && oDtHidden_SmartFolders.Rows.Count > 0)
                    {
                        if (chkSelectAll.Checked)
                        {
                            for (int item = 0; item < oDtHidden_SmartFolders.Rows.Count; item++)
                            {
                                drTempObj = oDtHidden_SmartFolders.Rows[item];
                                drTempObj["IS_CHKD"] = 1;
                            }
                        }
                        else
                        {
                            for (int item = 0; item < oDtHidden_SmartFolders.Rows.Count; item++)
                            {
                                drTempObj = oDtHidden_SmartFolders.Rows[item];
                                drTempObj["IS_CHKD"] = 0;
                            }
                        }
                        oDtHidden_SmartFolders.AcceptChanges();
                        grdFolders.RefreshDataSource();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // The error is logged under fixed method, form and namespace names, and a
                    // logging failure is ignored.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkSelectAll_CheckStateChanged", "frmUnhidePF", "FrameWork");
                }
                catch { }
            }
        }
        #endregion

    }
}
