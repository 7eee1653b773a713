/*
 * Lets the user pick one system rule (from PF_CUSTOM_CRITERIA) or one custom rule (from
 * PF_CUSTOM_RULES) for a given folder type and subfolder type. The constructor runs both queries
 * into oDsSysCriteria and sets bHasRules before any control exists. The Load event binds the two
 * tables to the two grids, removes any tab whose table is empty, and, if the caller preset iRuleID
 * and iRuleType, focuses that rule. The Select button and a double-click on either grid call
 * SelectSysCriteria. It copies the chosen row into the public fields and closes with
 * DialogResult.OK, and the caller then reads those fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using WSecurity;
using Tools = Shared.Tools;

namespace WelleRa
{
    public partial class frmSystemCriteria : Form
    {
        /// <summary>
        /// name of the selected system/custom rule
        /// </summary>
        public string sRuleName = string.Empty;
        /// <summary>
        /// id of the selected system/custom rule
        /// </summary>      
        public int iRuleID = -1;
        /// <summary>
        /// 0 = system rule, 1 = custom rule
        /// </summary>
        public int iRuleType = -1;
        /// <summary>
        /// the criteria query
        /// </summary>
        public string sCustRuleQuery = string.Empty;
        /// <summary>
        /// if the system/custom rule is applicable at web or both
        /// </summary>
        public int iENT_VISIBILITY = 1;
           
        /// <summary>
        /// to get the tool object for my perosnalized functions
        /// </summary>
        private Tools oTools = null;
        /// <summary>
        /// strores the type of folder whose criteria has to be configured
        /// </summary>
        private int iFolderType = 0;
        /// <summary>
        /// A value of zero or less means no subfolder, which makes GetSysCustRules use the queries
        /// that do not match on a specific subtype.
        /// </summary>
        private int iSubFolderType = -1;
        /// <summary>
        /// Table 0 holds the system criteria and table 1 the custom rules, in the same order as the
        /// two query strings in GetSysCustRules.
        /// </summary>
        private DataSet oDsSysCriteria = new DataSet();
        /// <summary>
        /// to see whether custom rule or system rule of this folder type/subfolder type has any RULE setup or not
        /// </summary>
        public bool bHasRules = false;

        #region "Constructor"
        /// <summary>
        /// Data is loaded here, before InitializeComponent, so a caller can check bHasRules right
        /// after construction and decide whether to show the form at all.
        /// </summary>
        public frmSystemCriteria(ref Tools roTools, int iFldType, int iSubFldrType)
        {
            iFolderType = iFldType;
            iSubFolderType =  iSubFldrType;
            oTools = roTools;
            // Only a return of 1 (rows in either table) sets bHasRules; both 0 (nothing found) and
            // -1 (failure) leave it false.
            if (GetSysCustRules() == 1)
                bHasRules = true;           
            InitializeComponent();
        }

        /// <summary>
        /// Builds the controls only: oTools, the folder types and the data set are left at their
        /// field defaults.
        /// </summary>
        public frmSystemCriteria()
        {
            InitializeComponent();
        }
        #endregion

        #region "Events"

        /// <summary>
        ///  on form load event filling the rule grids
        /// </summary>
        private void frmSystemCriteria_Load(object sender, EventArgs e)
        {
            try
            {
                //load the system and custom rules defined at database                   
                FillSysAndCustFolders();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// on select button click event
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                SelectSysCriteria();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// on close button click event
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to Cancel before closing tells a caller of ShowDialog that no
            // rule was chosen, so the public fields should be ignored.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// to select the rule on double click
        /// </summary>
        private void grdSysCriteria_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                SelectSysCriteria();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gvSysFolders_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Goes through the same SelectSysCriteria as the system grid; that method decides what to
        /// read by which tab is selected, not by which grid was clicked.
        /// </summary>
        private void grdCustomRules_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                SelectSysCriteria();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region "Functions"

        /// <summary>
        /// to get all the system rules/custom rules created in administration side.
        /// </summary>
        /// <returns> 1 if has rule, 0 if fo rules found at db, -1 for error</returns>
        private int GetSysCustRules()
        {
            // Each entry becomes one result table in oDsSysCriteria; the strings are passed to
            // GetData exactly as built below.
            string[] saData = new string[2];
            string sErrDesc = string.Empty;
            int iRetVal = -1;

            try
            {
                // Without a subfolder, the system query matches criteria whose subtype is NULL or
                // -1, and the custom query matches rules whose subtype is NULL or at most 0. For
                // example, iFolderType 3 and iSubFolderType -1 give OBJECT_TYPE=3 AND
                // (OBJECT_SUB_TYPE IS NULL Or OBJECT_SUB_TYPE=-1).
                if (iSubFolderType <= 0)
                {
                    // The computed REMARK column feeds the grid's Remarks column and reads
                    // 'Available Only in Web' when ENT_VISIBILITY is 0. Only criteria with
                    // ALLOW_CONFIGURE_IN_ENT=1 are listed.
                    saData[0] = string.Format("*,SELECT CRITERIA_ID,CRITERIA_NAME,ENT_VISIBILITY,CASE WHEN ENT_VISIBILITY=0 THEN 'Available Only in Web' ELSE '' END AS REMARK FROM PF_CUSTOM_CRITERIA WHERE ALLOW_CONFIGURE_IN_ENT=1 AND OBJECT_TYPE={0} AND (OBJECT_SUB_TYPE IS NULL Or OBJECT_SUB_TYPE=-1) ORDER BY CRITERIA_NAME", iFolderType);
                    // Custom rules must have a non-null query, and a NULL object type is compared
                    // as 0.
                    saData[1] = string.Format("*,SELECT CUSTOM_RULE_ID,CUSTOM_RULE_NAME,CUSTOM_RULE_DESC,CUSTOM_RULE_QUERY,CUSTOM_RULE_OBJECT_TYPE,CUSTOM_RULE_OBJECT_SUB_TYPE FROM PF_CUSTOM_RULES  WHERE CUSTOM_RULE_QUERY IS NOT NULL AND  ISNULL(CUSTOM_RULE_OBJECT_TYPE,0)={0} AND ISNULL(CUSTOM_RULE_OBJECT_SUB_TYPE,0)<=0 ORDER BY CUSTOM_RULE_NAME,CUSTOM_RULE_DESC ", iFolderType, iSubFolderType);
                }
                else
                {
                    // With a positive subfolder type, both queries require an exact subtype match.
                    saData[0] = string.Format("*,SELECT CRITERIA_ID,CRITERIA_NAME,ENT_VISIBILITY,CASE WHEN ENT_VISIBILITY=0 THEN 'Available Only in Web' ELSE '' END AS REMARK FROM PF_CUSTOM_CRITERIA WHERE ALLOW_CONFIGURE_IN_ENT=1 AND OBJECT_TYPE={0} AND OBJECT_SUB_TYPE={1}  ORDER BY CRITERIA_NAME", iFolderType, iSubFolderType);
                    saData[1] = string.Format("*,SELECT CUSTOM_RULE_ID,CUSTOM_RULE_NAME,CUSTOM_RULE_DESC,CUSTOM_RULE_QUERY,CUSTOM_RULE_OBJECT_TYPE,CUSTOM_RULE_OBJECT_SUB_TYPE FROM PF_CUSTOM_RULES WHERE CUSTOM_RULE_QUERY IS NOT NULL AND ISNULL(CUSTOM_RULE_OBJECT_TYPE,0)={0} AND ISNULL(CUSTOM_RULE_OBJECT_SUB_TYPE,0)={1} ORDER BY CUSTOM_RULE_NAME,CUSTOM_RULE_DESC", iFolderType, iSubFolderType);                   
                }
                // Any result other than 1 from GetData is treated as a failure.
                iRetVal = oTools.GetData(oTools.Native, saData, ref oDsSysCriteria, ref sErrDesc);
                if (iRetVal != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1529"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                // Both tables must be present; a result with fewer than two tables counts as no
                // rules.
                if (oDsSysCriteria != null && oDsSysCriteria.Tables.Count > 1)
                {
                    if (oDsSysCriteria.Tables[0].Rows.Count > 0 || oDsSysCriteria.Tables[1].Rows.Count > 0)
                        return 1;
                    else
                        return 0;
                }
                else
                    return 0;
            }

            catch
            {
                // An exception is swallowed here without a message, and the caller sees it only as
                // -1.
                return -1;
            }
        }

        /// <summary>
        /// To fill the system and custom rule grids and focus the current rule
        /// </summary>
        private void FillSysAndCustFolders()
        {
            try
            {
                //the system and custom rules                
                if (oDsSysCriteria == null || oDsSysCriteria.Tables.Count == 0)
                {
                    // Runs the queries again when the data set holds no tables, for example after
                    // the constructor's load failed.
                    GetSysCustRules();
                }
                if (oDsSysCriteria != null && oDsSysCriteria.Tables.Count > 0)
                {
                    grdSysCriteria.DataSource = oDsSysCriteria.Tables[0];
                    grdSysCriteria.MainView = gvSysFolders;
                    if (oDsSysCriteria.Tables[0].Rows.Count == 0)
                    {
                        // Removing the empty tab moves the selection to the other tab, so
                        // SelectSysCriteria then takes the custom-rule branch. If both tables are
                        // empty, both tabs are removed.
                        tcCriteria.TabPages.Remove(tpSystemCriteria);
                    }
                    if (oDsSysCriteria.Tables.Count > 1)
                    {
                        grdCustomRules.DataSource = oDsSysCriteria.Tables[1];
                        if (oDsSysCriteria.Tables[1].Rows.Count == 0)
                        {
                            tcCriteria.TabPages.Remove(tpCustomRule);
                        }
                    }
                }
                // Preselection happens only when the caller set iRuleID to a positive value,
                // together with iRuleType, before showing the form.
                if (iRuleID > 0)
                {
                    DevExpress.XtraGrid.Views.Base.ColumnView cvView = null;
                    DevExpress.XtraGrid.Columns.GridColumn gcKPICrit = null;
                    if (iRuleType == (int)AddCriteria.SYS_CRITERIA)
                    {
                        tcCriteria.SelectedTab = tpSystemCriteria;
                        cvView = gvSysFolders;
                        gcKPICrit = cvView.Columns["CRITERIA_ID"];
                    }
                    else if (iRuleType == (int)AddCriteria.CUST_CRITERIA)
                    {
                        tcCriteria.SelectedTab = tpCustomRule;
                        cvView = gvCustomRules;
                        gcKPICrit = cvView.Columns["CUSTOM_RULE_ID"];
                    }
                    if (cvView != null)
                    {
                        cvView.ClearSelection();
                        if (gcKPICrit != null)
                        {
                            // Searches from row 0 for a row whose displayed ID text equals the
                            // rule ID, for example "42" for iRuleID 42. It returns int.MinValue
                            // when no row matches, and in that case nothing is focused.
                            int iLocateCriteria = cvView.LocateByDisplayText(0, gcKPICrit, iRuleID.ToString());
                            if (iLocateCriteria != int.MinValue)
                            {
                                // Focusing and selecting the row means pressing Select at once
                                // returns the same rule.
                                cvView.FocusedRowHandle = iLocateCriteria;
                                cvView.FocusedColumn = gcKPICrit;
                                cvView.SelectRow(iLocateCriteria);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// to select a system / custom rule from the list
        /// </summary>   
        private void SelectSysCriteria()
        {
            try
            {
                // The branch follows the visible tab, so a double-click on either grid reads from
                // whichever tab is selected.
                if (tcCriteria.SelectedTab == tpSystemCriteria)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView oView = grdSysCriteria.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // The selection check comes before the RowCount check, so an empty grid shows
                    // the warning instead of returning silently.
                    if (oView.SelectedRowsCount == 0)
                    {
                        MessageBox.Show("Please select a System Rule", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (oView.RowCount == 0)
                    {
                        return;
                    }
                    else
                    {
                        // Only the first selected row is used.
                        int[] iSelRow = oView.GetSelectedRows();
                        iRuleType = (int)AddCriteria.SYS_CRITERIA;
                        sRuleName = oView.GetRowCellValue(iSelRow[0], "CRITERIA_NAME").ToString();
                        iRuleID = oTools.ConvertToInt(oView.GetRowCellValue(iSelRow[0], "CRITERIA_ID").ToString());
                        // iENT_VISIBILITY is set only for system rules, and sCustRuleQuery only
                        // for custom rules; the field the other branch would set keeps its earlier
                        // value.
                        iENT_VISIBILITY = oTools.ConvertToInt(oView.GetRowCellValue(iSelRow[0], "ENT_VISIBILITY").ToString());
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
                else
                {
                    
                    DevExpress.XtraGrid.Views.Grid.GridView oView = grdCustomRules.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oView.SelectedRowsCount == 0)
                    {
                        MessageBox.Show("Please select a Custom Rule", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (oView.RowCount == 0)
                    {
                        return;
                    }
                    else
                    {
                        // Reads the bound DataRow; if no data row lies behind the selected handle,
                        // the method returns and the form stays open.
                        DataRow dtRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                        if (dtRow == null) return;
                       
                        sRuleName = dtRow["CUSTOM_RULE_NAME"].ToString();
                        iRuleID = oTools.ConvertToInt(dtRow["CUSTOM_RULE_ID"].ToString());
                        // The rule's stored query text is passed back to the caller as it is.
                        sCustRuleQuery = dtRow["CUSTOM_RULE_QUERY"].ToString();
                        
                        iRuleType = (int)AddCriteria.CUST_CRITERIA;
                        // Closing with OK signals the caller that sRuleName, iRuleID and iRuleType
                        // now describe the chosen rule.
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }      

        #endregion
    }
}
