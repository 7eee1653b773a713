/*
 * Builds the explorer-folder rule dialog's logic for pushing an edited rule down to subfolders,
 * validating list-of-values conditions, and reacting to the filter editor's buttons and value
 * editors. ApplyChanges reads the folder tree below the current folder and rewrites each
 * subfolder's stored condition from the rule rows in oDtLoadRules. It collects UPDATE statements
 * and runs them in one batch. Folders whose rewritten condition fails ValidateQuery are gathered
 * into oDsRuleExtendErr. The event handlers share form fields such as fltrRule, rpiLov,
 * oDsFieldsDtls and the sSel* selection fields with the rest of the partial class.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Shared;
using Microsoft.Win32;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;
using SpreadsheetGear;
using DevExpress.XtraEditors.DXErrorProvider;
using WMsg;
using WSecurity;
using Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.PivotGrid;
using DevExpress.XtraPivotGrid;
using Search;
using static Shared.NucleusEnumerators;
using DevExpress.XtraEditors.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using Timesheet_Management;

namespace WelleRa
{
	public partial class frmCreateRuleExplorer : System.Windows.Forms.Form
	{
        #region Methods

        /// <summary>
        /// Returns 1 when subfolder updates were executed, 0 when there were no rule rows, no
        /// subfolders or no updates to run, and -1 when the batch or anything else failed.
        /// oDsRuleExtendErr is rebuilt before any updates run, so it can hold failed folders even
        /// when 0 is returned.
        /// </summary>
        private int ApplyChanges()
        {
            DataSet odsGetFolderTree = new DataSet();
            string sMessage = string.Empty;
            string[] sSQLs = null;
            string[] sSPNames = null;
            string sMessageCode = string.Empty;
            string sQry = string.Empty;

            string sFinalQry = string.Empty;
            string sFolderquery = string.Empty;
            string sChangedCondition = string.Empty;
            string sCondition = string.Empty;
            string sCheckMsg = string.Empty;
            DataRow[] oRuleRows = null;
            bool bNeedToReplace = false;

            ArrayList arlSqls = new ArrayList();
            int iFolderID = 0;
            string sGenerateQuery = string.Empty;
            DataTable dtErroFolders = new DataTable();
            DataTable BuiltClausesSource = new DataTable();
            int iParentFolderID = 0;
            string sFolderName = string.Empty;
            string sFolderPath = string.Empty;
            DataRow drErr = null;
            bool bNeedValidate = false;
            string sAppendOpr = string.Empty;
            string sOpr = string.Empty;
            string sAppenExp = string.Empty;
            try
            {
                oDsRuleExtendErr = new DataSet();
                // Columns of the per-folder failure report that is copied into oDsRuleExtendErr
                // after the loop.
                dtErroFolders.Columns.Add("FOLDER_ID", typeof(int));
                dtErroFolders.Columns.Add("Error", typeof(string));
                dtErroFolders.Columns.Add("Folder Name", typeof(string));
                dtErroFolders.Columns.Add("Folder Path", typeof(string));
                dtErroFolders.AcceptChanges();
                if (oDtLoadRules != null && oDtLoadRules.Rows.Count > 0)
                {
                    FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
                    //'Extend only if rule related changes are found
                    //' For that Folder and It's subfolders need to be fetch and проверка should happen in folder level for each change
                    {
                        // The tree is a flat table with FOLDER_ID and PARENT_FOLDER_ID columns;
                        // the error path walk below reads the same rows.
                        oFrameworkTools.GetChildFoldersp(this.iFolderID, 0, ref odsGetFolderTree, ref sMessage);
                        if (odsGetFolderTree == null || odsGetFolderTree.Tables.Count == 0 || odsGetFolderTree.Tables[0].Rows.Count == 0)
                        {
                            return 0;//'If whereis no subfolders under it then no need to proceed further just return.
                        }

                        for (int i = 0; i < odsGetFolderTree.Tables[0].Rows.Count; i++)
                        {
                            bNeedToReplace = false;
                            sCheckMsg = string.Empty;
                            sFolderquery = string.Empty;
                            bNeedValidate = false;
                            iFolderID = oTools.ConvertToInt(odsGetFolderTree.Tables[0].Rows[i]["FOLDER_ID"].ToString());
                            // The starting folder is skipped, and so is any subfolder with its own
                            // custom rule (CUSTOM_RULE_ID > 0); those folders are never rewritten.
                            if (iFolderID == this.iFolderID) { continue; }
                            if (oTools.ConvertToInt(odsGetFolderTree.Tables[0].Rows[i]["CUSTOM_RULE_ID"].ToString()) > 0)
                            {
                                continue;
                            }
                            iParentFolderID = oTools.ConvertToInt(odsGetFolderTree.Tables[0].Rows[i]["PARENT_FOLDER_ID"].ToString());
                            sFolderquery = odsGetFolderTree.Tables[0].Rows[i]["ORG_CONDITION"].ToString();
                            sFolderName = odsGetFolderTree.Tables[0].Rows[i]["FOLDER_NAME"].ToString();
                            // A subfolder whose stored condition differs from the filter this form
                            // loaded gets patched rule by rule. An identical one is overwritten
                            // with the new filter in the else branch.
                            if (sFolderquery != sLoadFilterString)
                            {
                                // Status 2 rows are edited rules: each original CONDITION text
                                // found in the folder's condition is replaced by its
                                // CHANGED_CODITION, unless the changed text is blank.
                                oRuleRows = oDtLoadRules.Select("RULE_STATUS=2" );
                                if (oRuleRows.Length > 0)
                                {
                                    for (int j = 0; j < oRuleRows.Length; j++)
                                    {
                                        sCondition = string.Empty;
                                        sChangedCondition = string.Empty;
                                        sCondition = oRuleRows[j]["CONDITION"].ToString();
                                        sChangedCondition = oRuleRows[j]["CHANGED_CODITION"].ToString();
                                        if (sFolderquery.Contains(sCondition))
                                        {
                                            if (sChangedCondition.Trim().Length > 0)
                                            {
                                                bNeedToReplace = true;
                                                sFolderquery = sFolderquery.Replace(sCondition, sChangedCondition);
                                            }
                                        }
                                    }
                                }
                                // Status 3 rows are removed rules: the condition is cut out
                                // together with a neighbouring And/Or so no dangling connective is
                                // left. A final bare Replace clears any remaining occurrence.
                                oRuleRows = oDtLoadRules.Select("RULE_STATUS=3");
                                if (oRuleRows.Length > 0)
                                {
                                    for (int j = 0; j < oRuleRows.Length; j++)
                                    {
                                        sCondition = string.Empty;
                                        sCondition = oRuleRows[j]["CONDITION"].ToString();
                                        if (sFolderquery.Contains(sCondition))
                                        {
                                            bNeedToReplace = true;
                                            // The spaced forms are tried before the unspaced ones
                                            // so the trailing blank goes with the connective; all
                                            // six checks run, so several occurrences can be
                                            // removed in one pass.
                                            if (sFolderquery.Contains("And " + sCondition + " "))
                                            {
                                                sFolderquery = sFolderquery.Replace("And " + sCondition + " ", "");
                                            }
                                            if (sFolderquery.Contains("And " + sCondition))
                                            {
                                                sFolderquery = sFolderquery.Replace("And " + sCondition, "");
                                            }
                                            if (sFolderquery.Contains(sCondition + " And"))
                                            {
                                                sFolderquery = sFolderquery.Replace(sCondition + " And", "");
                                            }
                                            if (sFolderquery.Contains("Or " + sCondition + " "))
                                            {
                                                sFolderquery = sFolderquery.Replace("Or " + sCondition + " ", "");
                                            }
                                            if (sFolderquery.Contains("Or " + sCondition))
                                            {
                                                sFolderquery = sFolderquery.Replace("Or " + sCondition, "");
                                            }
                                            if (sFolderquery.Contains(sCondition + " Or"))
                                            {
                                                sFolderquery = sFolderquery.Replace(sCondition + " Or", "");
                                            }
                                            sFolderquery = sFolderquery.Replace(sCondition, "");
                                        }
                                    }
                                }

                                // Status 0 rows are newly added rules that must be appended to the
                                // subfolder's condition.
                                oRuleRows = oDtLoadRules.Select("RULE_STATUS=0");
                                if (oRuleRows.Length > 0)
                                {
                                    sAppendOpr = string.Empty;
                                    sOpr = string.Empty;
                                    sAppenExp = string.Empty;
                                    sAppenExp = this.fltrRule.FilterString;
     
                                    if (sLoadFilterString.Length > 0)
                                    {
                                        // The new filter is assumed to start with the loaded
                                        // filter, so its tail is exactly what was added; e.g.
                                        // loaded "A" and current "A And B" leave " And B".
                                        sAppenExp = sAppenExp.Substring(sLoadFilterString.Length);                                      
                                        FrameworkTools oFrameworkTools1 = new FrameworkTools(ref oTools);
                                        Nucleus_Objects eObject = new Nucleus_Objects();
                                        if (sFolderquery.Length > 0)
                                        {
                                            string sFolderExp = string.Empty;
                                            // When the folder condition ends with ")", the tail is
                                            // first inserted inside that last group by dropping
                                            // the bracket. If ValidateQuery rejects that, the tail
                                            // is appended after the intact bracket instead.
                                            string sLastChar = sFolderquery.Substring( sFolderquery.Length - 1);
                                            if (sLastChar.Trim() == ")")
                                            {
                                                  sFolderExp = sFolderquery.Substring(0, sFolderquery.Length - 1);
                                              }
                                              else
                                              {
                                                  sFolderExp = sFolderquery;
                                              }
                                            sFolderExp = sFolderExp.Trim() + " " + sAppenExp.Trim();
                                              iRet = -1;
                                            sQry = sFolderExp;
                                            iRet = ValidateQuery(ref sQry, false, ref sMessage);
                                            if (iRet != 1)
                                            {
                                                if (sLastChar.Trim() == ")")
                                                {
                                                    sFolderExp = sFolderquery.Trim() + " " + sAppenExp.Trim();
                                                    sQry = sFolderExp;
                                                    iRet = ValidateQuery(ref sQry, false, ref sMessage);
                                                }
                                            }
                                              // A validated merge is final, so the rule-by-rule
                                              // append below is skipped and the result of
                                              // ValidateQuery in sQry is reused.
                                              if (iRet == 1)
                                              {
                                                  sFolderquery = sFolderExp;
                                                bNeedToReplace = true;
                                                  bNeedValidate = true;
                                              }
                                        }
                                    }
                                    // Fallback: the added rules' CHANGED_CODITION texts are joined
                                    // and appended with the operator that ends the folder's
                                    // existing clauses.
                                    if (!bNeedValidate)
                                    {
                                        int j = 0;
                                        if (sFolderquery.Length == 0) sOpr = "And";
                                        else
                                        {
                                            // BuildRuleTable splits the condition into clause
                                            // rows; the last row's APPEND_OPERATOR is taken only
                                            // when there are at least two clauses, otherwise "And"
                                            // is used.
                                            BuildRuleTable(sFolderquery, ref BuiltClausesSource);
                                            if (BuiltClausesSource != null && BuiltClausesSource.Rows.Count > 1)
                                            {
                                                sOpr = BuiltClausesSource.Rows[BuiltClausesSource.Rows.Count - 1]["APPEND_OPERATOR"].ToString();
                                            }
                                        }
                                        if (sFolderquery.Length == 0) sOpr = "And";
                                        if (sOpr.Trim().Length == 0) sOpr = "And";
                                        sOpr = sOpr.Trim();
                                        for (j = 0; j < oRuleRows.Length; j++)
                                        {
                                            sChangedCondition = string.Empty;
                                            sChangedCondition = oRuleRows[j]["CHANGED_CODITION"].ToString();
                                            // Joins the added conditions; e.g. "A" and "B" with
                                            // "Or" become "A Or B " after the second pass.
                                            if (sCheckMsg.Trim().Length > 0) sCheckMsg += sOpr;
                                            sCheckMsg = sCheckMsg.Trim() + " " + sChangedCondition.Trim() + " ";
                                        }

                                        // The block is added only if it is not already in the
                                        // folder condition, so repeated runs don't append it
                                        // twice.
                                        if (sCheckMsg.Length > 0 && !sFolderquery.Contains(sCheckMsg.Trim()))
                                        {
                                            bNeedToReplace = true;
                                            if (sFolderquery.Trim().Length > 0)
                                            {
                                                if (sOpr.Length == 0) sOpr = "And";
                                                sFolderquery = sFolderquery.Trim() + " " + sOpr + " " + sCheckMsg.Trim();
                                            }
                                            else sFolderquery = sCheckMsg;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no added rules, the folder is still rewritten when its
                                    // patched condition differs from the current filter.
                                    if (sFolderquery != this.fltrRule.FilterString) bNeedToReplace = true;
                                }
                            }
                            else if ((sFolderquery.Trim().Length == 0 && sLoadFilterString.Trim().Length == 0 && this.fltrRule.FilterString.Length > 0) || sFolderquery == sLoadFilterString)
                            {
                                // This branch is reached only when the folder's condition equals
                                // the loaded filter, so the new filter is copied as is and the
                                // already validated query in sValidatedQuery is reused with iRet
                                // forced to 1.
                                bNeedToReplace = true;
                                sFolderquery = this.fltrRule.FilterString;
                                sQry = sValidatedQuery;
                                bNeedValidate = true;
                                iRet = 1;
                            }
                            if (bNeedToReplace)
                            {
                                // Collapses one level of double spaces left behind by the removals
                                // and joins above.
                                sFolderquery = sFolderquery.Replace("  ", " ");
                                if (!bNeedValidate)
                                {
                                    // ValidateQuery takes sQry by reference, and the value it
                                    // leaves there is what gets stored as RULE_DESC.
                                    sQry = sFolderquery;
                                    iRet = ValidateQuery(ref sQry, false, ref sMessage);
                                }
                                sMessage = string.Empty;
                                if (iRet == 1)
                                {
                                    // Both texts pass through CompileSQL before being placed in
                                    // N'' literals. The WHERE clause repeats the custom-rule
                                    // guard, so a folder given a custom rule in the meantime is
                                    // not overwritten.
                                    sFinalQry = "UPDATE EXPLORER_FOLDER SET RULE_DESC =N'" + oTools.CompileSQL(sQry) + "', ORG_CONDITION =N'" + oTools.CompileSQL(sFolderquery) + "',CRITERIA_ID=null where ISNULL(CUSTOM_RULE_ID,0)<=0 AND FOLDER_ID=" + iFolderID;
                                    arlSqls.Add(sFinalQry);
                                }
                                else
                                {
                                    // A folder that fails validation gets no update; it is
                                    // recorded with its path for the error report instead.
                                    sGenerateQuery = string.Empty;
                                    iParentFolderID = oTools.ConvertToInt(odsGetFolderTree.Tables[0].Rows[i]["PARENT_FOLDER_ID"].ToString());
                                    sFolderName = odsGetFolderTree.Tables[0].Rows[i]["FOLDER_NAME"].ToString();                                    
                                    iFolderID = oTools.ConvertToInt(odsGetFolderTree.Tables[0].Rows[i]["FOLDER_ID"].ToString());
                                    sGenerateQuery = sFolderName;
                                    drErr = dtErroFolders.NewRow();
                                    drErr["FOLDER_ID"] = iFolderID;
                                    drErr["Folder Name"] = sFolderName;
                                    drErr["Error"] = sMessage;
                                    // Walks up through parents until the starting folder is
                                    // reached. For Root(10) > A(11) > B(12) with B failing, "B"
                                    // becomes "A -->> B" and then "Root -->> A -->> B", and the
                                    // walk stops when FOLDER_ID 10 is read.
                                    while (iParentFolderID > 0)
                                    {
                                        oRuleRows = odsGetFolderTree.Tables[0].Select("FOLDER_ID=" + iParentFolderID);
                                        if (oRuleRows.Length > 0)
                                        {
                                            iParentFolderID = oTools.ConvertToInt(oRuleRows[0]["PARENT_FOLDER_ID"].ToString());
                                            sFolderName = oRuleRows[0]["FOLDER_NAME"].ToString();
                                            sGenerateQuery = sFolderName + " -->> " + sGenerateQuery;
                                        }
                                        iFolderID = oTools.ConvertToInt(oRuleRows[0]["FOLDER_ID"].ToString());
                                        if (iFolderID == this.iFolderID) iParentFolderID = 0;
                                    }
                                    drErr["Folder Path"] = sGenerateQuery;
                                    dtErroFolders.Rows.Add(drErr);
                                }

                            }

                        }
                    }
                    // Errors are published before the updates run, so they are available whatever
                    // the batch result.
                    oDsRuleExtendErr = new DataSet();
                    if (dtErroFolders != null && dtErroFolders.Rows.Count > 0)
                        oDsRuleExtendErr.Tables.Add(dtErroFolders.Copy());
                    dtErroFolders = null;
                    if (arlSqls.Count > 0)
                    {
                        sSQLs = new string[arlSqls.Count];
                        sSPNames = new string[arlSqls.Count];
                        arlSqls.CopyTo(sSQLs);
                        
                        // All collected UPDATE statements go to ExecuteSQL in one call, with an
                        // SP-name array of the same length.
                        iRet = this.oTools.ExecuteSQL(this.oTools.Native, sSQLs, ref sSPNames, ref sMessage);
                        if (iRet != 1)
                        {
                            System.Windows.Forms.MessageBox.Show("Failed to extend rule to subfolders.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                    }
                    else return 0;
                    return 1;
                }
                else return 0;
            }
            catch (System.Exception Ex)
            {
                // Any exception shows message M_1641 with the error text and is logged; a failure
                // in the logging itself is ignored so that -1 is still returned.
                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1641") + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Utilities");
                }
                catch
                { }
                return -1;
            }
        }
        
        /// <summary>
        /// Checks that every condition on a list-of-values field (FIELD_TYPE 3) uses one of that
        /// field's allowed LOV_VALUE entries. Each allowed clause is stripped out, and any
        /// reference to the field that remains must hold a value outside the list.
        /// </summary>
        private bool ValidateComboVal(string sQuery)
        {
            try
            {
                sQuery = sQuery.Trim();
                // The query is uppercased, so LOV values are uppercased below to match. The
                // appended " AND " lets the last clause match the same "... AND " pattern as the
                // others.
                sQuery = sQuery.ToUpper() + " AND ";

                DataRow[] dr = null;
                sQuery = sQuery.Replace("  ", " ");
                dr = oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 3");
                foreach (DataRow drLov in dr)
                {

                    DataRow[] drdata = oDsFieldsDtls.Tables[1].Select("FIELD_ID = " + drLov["FIELD_ID"].ToString());

                    foreach (DataRow d in drdata)
                    {
                        string sSelFieldName = drLov["FIELD_NAME"].ToString();
                        // Removes "[alias.field] = N'VALUE'" and the "<>" form when followed by
                        // OR, AND or ")". E.g. "[T.STATUS] = N'OPEN' AND " disappears when OPEN is
                        // in the list.
                        sQuery = sQuery.Replace("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "] = N'" + d["LOV_VALUE"].ToString().ToUpper() + "'" + " OR ", "");
                        sQuery = sQuery.Replace("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "] = N'" + d["LOV_VALUE"].ToString().ToUpper() + "'" + " AND ", "");
                        sQuery = sQuery.Replace("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "] = N'" + d["LOV_VALUE"].ToString().ToUpper() + "'" + ")", "");
                        sQuery = sQuery.Replace("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "] <> N'" + d["LOV_VALUE"].ToString().ToUpper() + "'" + " OR ", "");
                        sQuery = sQuery.Replace("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "] <> N'" + d["LOV_VALUE"].ToString().ToUpper() + "'" + " AND ", "");
                        sQuery = sQuery.Replace("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "] <> N'" + d["LOV_VALUE"].ToString().ToUpper() + "'" + ")", "");
                    }

                    // A leftover "[alias.field]" means a comparison used a value not in the list;
                    // the user is told which field and false is returned at the first such field.
                    if (sQuery.Contains("[" + drLov["TABLE_ALIAS"].ToString() + "." + drLov["FIELD_NAME"].ToString() + "]"))
                    {
                                                

                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_8076") + sOpeartion + " Rule. Value specified for " + drLov["DESCRIPTION"].ToString() + " is invalid. \r\nPlease select the value from the list.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }

                return true;
            }
            catch (System.Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Utilities");
                }
                catch
                { }
                // Errors are logged and treated as a failed check, with no message shown.
                return false;
            }

        }
        #endregion
  

        #region Events
     
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Returning Cancel lets the caller tell a dismissed dialog from an applied one.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears the rule and resets the show-contents mode to its third entry.
                fltrRule.FilterString = string.Empty;
                cmbShowPFContentsMode.SelectedIndex = 2;
                // Rule editing and copying stay available only while no system criteria text is
                // set; the system criteria button is re-enabled either way.
                if (txtSysCriteria.Text.Trim().Length == 0)
                {
                    btnRuleCopy.Enabled = true;
                    fltrRule.Enabled = true;
                }
                else
                {
                    btnRuleCopy.Enabled = false;
                    fltrRule.Enabled = false;
                }
                btnAddSysCriteria.Enabled = true;
                    
            }
            catch (System.Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Utilities");
                }
                catch {}
            }
        }
        /// <summary>
        /// Opens the genealogy search for the folder's object type. It stores the chosen id in
        /// iSelectedGenealogyID and writes the chosen text into the filter control's third child
        /// control, which is its value editor. Other folder types do nothing, and errors are
        /// swallowed.
        /// </summary>
        private void riBtnGen_Click(object sender, System.EventArgs e)
        {
            Search.CommomSearch cSearch = new Search.CommomSearch(ref oTools);
            string sSearchText = string.Empty;
            DataTable dtData = new DataTable();
            string sMsgCode = string.Empty;
            try
            {
                

                switch (iFolderType)
                {

                    case (int)Shared.Enumerators.Objects.WorkOrder:
                        if (cSearch.Get_Genealogy(Shared.Enumerators.Objects.WorkOrder, false, ref iSelectedGenealogyID, ref sSearchText, ref dtData, ref sMsgCode) == 1)
                        {
                            fltrRule.Controls[2].Text = sSearchText;
                        }
                        break;
                    case (int)Shared.Enumerators.Objects.WorkFlow:
                        if (cSearch.Get_Genealogy(Shared.Enumerators.Objects.WorkFlow, false, ref iSelectedGenealogyID, ref sSearchText, ref dtData, ref sMsgCode) == 1)
                        {
                            fltrRule.Controls[2].Text = sSearchText;
                        }
                        break;
                    case (int)Shared.Enumerators.Objects.Transmittal:
                        // Transmittal and Change_Management folders search the WorkFlow genealogy,
                        // and MOM folders search the WorkOrder genealogy.
                        if (cSearch.Get_Genealogy(Shared.Enumerators.Objects.WorkFlow, false, ref iSelectedGenealogyID, ref sSearchText, ref dtData, ref sMsgCode) == 1)
                        {
                            fltrRule.Controls[2].Text = sSearchText;
                        }
                        break;

                    case (int)Shared.Enumerators.Objects.Change_Management:
                       if (cSearch.Get_Genealogy(Shared.Enumerators.Objects.WorkFlow, false, ref iSelectedGenealogyID, ref sSearchText, ref dtData, ref sMsgCode) == 1)
                        {
                            fltrRule.Controls[2].Text = sSearchText;
                        }
                       break;
                   case (int)Shared.Enumerators.Objects.MOM:
                        if (cSearch.Get_Genealogy(Shared.Enumerators.Objects.WorkOrder, false,  ref iSelectedGenealogyID, ref sSearchText, ref dtData, ref sMsgCode) == 1)
                        {
                            fltrRule.Controls[2].Text = sSearchText;
                        }
                        break;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Runs before the filter editor shows a value editor. It records the selected field,
        /// description and operation in form fields, swaps in a read-only list editor for
        /// list-of-values fields, and warns when SENT_TO is compared more than once.
        /// </summary>
        private void fltrRule_BeforeShowValueEditor(object sender, DevExpress.XtraEditors.Filtering.ShowValueEditorEventArgs e)
        {
            DataRow[] drData = null;
            DataRow[] dDataRows = null;
            int iSendToCount = 0;
            int iStartIndex = 0;
            int iIndex = 0;
            try
            {
                sSelFieldName = e.CurrentNode.FirstOperand.PropertyName; //(Field name)
                sSelFieldDesc = e.CurrentNode.Property.Name.ToString().Trim();
                sSelOperand = e.CurrentNode.Operation.ToString().Trim(); 
                // SENT_TO_ACTION nodes are treated as the SENT_TO field in the field name recorded
                // for the rest of the form.
                if (sSelFieldName.Equals("WRRH.SENT_TO_ACTION"))
                    sSelFieldName = "WRRH.SENT_TO";                
                
                // The description is the text between the leading "[" and the first "]". E.g.
                // "[Status]" gives index 7 and Substring(1, 6) = "Status". A name with no "]"
                // makes Substring throw, and the catch shows that error.
                int index = sSelFieldDesc.IndexOf(']');
                sSelFieldDesc = sSelFieldDesc.Substring(1, index - 1);
                if (oDsFieldsDtls != null && oDsFieldsDtls.Tables.Count > 0)
                    drData = oDsFieldsDtls.Tables[0].Select("OBJECT_TYPE =" + this.iFolderType.ToString() + " AND DESCRIPTION ='" + oTools.CompileSQL(sSelFieldDesc) + "'");
                if (drData != null && drData.Length > 0)
                {
                    foreach (DataRow d in drData)
                    {
                        if (d["FIELD_TYPE"].ToString() == "3")
                        {
                            // The field is looked up by folder object type and description; only
                            // FIELD_TYPE 3 fields get the LOV list.
                            dDataRows = oDsFieldsDtls.Tables[1].Select("FIELD_ID =" + int.Parse(d["FIELD_ID"].ToString()));
                            if (dDataRows != null && dDataRows.Length > 0)
                            {
                                rpiLov.Items.Clear();
                                fltrRule.Controls[2].Text = string.Empty;
                                foreach (DataRow dLovRow in dDataRows)
                                {
                                    rpiLov.Items.Add(dLovRow["LOV_VALUE"].ToString());
                                }
                                // A read-only combo limits the user to the listed values, which is
                                // what ValidateComboVal later checks.
                                e.CustomRepositoryItem = rpiLov;
                                e.CustomRepositoryItem.ReadOnly = true;
                            }
                        }
                    }
                }
                // Counts occurrences of "[WRRH.SENT_TO] =" in the current criteria text; iIndex++
                // moves the search past each match.
                while ((iIndex = ((object)this.fltrRule.FilterCriteria).ToString().IndexOf("[WRRH.SENT_TO] =", iIndex)) != -1)
                {
                    iSendToCount++;
                    iIndex++;

                }
                // The check uses the node's own property name, so SENT_TO_ACTION nodes do not
                // raise this warning.
                if ((iSendToCount >= 2) && (e.CurrentNode.FirstOperand.PropertyName == "WRRH.SENT_TO"))
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_645"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
      
        #endregion
    }
}
