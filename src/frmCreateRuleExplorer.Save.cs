/*
 * Saves the rule of a personal explorer folder from the filter editor into the EXPLORER_FOLDER
 * table, and can also push the changed conditions down to its sub-folders. btnOK_Click drives the
 * save. It rejects rules that still hold placeholder values and checks the folder name. It then
 * lets ValidateQuery rewrite the filter text and check it on the server, renames the folder if
 * that was asked for, and builds a single UPDATE. When the extend box is checked,
 * ExtendToSubFolfer rebuilds oDtSaveRules from the filter. CompareChanges then marks each row of
 * oDtLoadRules against it, and the result goes to ApplyChanges. ShowPartSearch and rpiBtnLov_Click
 * fill the editor's value control, fltrRule.Controls[2], from search dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using WSecurity;
using WMsg;
using DevExpress.XtraEditors;

namespace WelleRa
{
   public partial class frmCreateRuleExplorer : System.Windows.Forms.Form
   {
       #region Functions

        /// <summary>
        /// Opens the part search dialog modally and copies the PART_NO of the first result row into
        /// the filter editor's value control. Nothing changes if the dialog returns null, no tables
        /// or no rows. Any exception is shown in a message box and is not passed on.
        /// </summary>
        private void  ShowPartSearch(ref string sPartNo)
        {
            DataSet oDScopy = new DataSet(); 
            try
            {
                PartMaster.frmPartSearch ofrmPartSearch = new PartMaster.frmPartSearch(ref oTools, 1);
                ofrmPartSearch.MaximizeBox = false;
                ofrmPartSearch.MinimizeBox = false;
                ofrmPartSearch.ShowDialog();

                // Read only after ShowDialog returns. Only the first row is used, even if the
                // result holds several parts.
                oDScopy = ofrmPartSearch.PropDsSearchResults;

                if (oDScopy != null)
                {
                    if (oDScopy.Tables.Count > 0)
                    {
                        if (oDScopy.Tables[0].Rows.Count > 0)
                        {
                            // Controls[2] is the editor's third child control, the same one
                            // rpiBtnLov_Click writes to. The code relies on that position, not on
                            // a name.
                            fltrRule.Controls[2].Text = oDScopy.Tables[0].Rows[0]["PART_NO"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void rpiBtnCustCode_Click(object sender, EventArgs e)
        {
        }

        private void rpiBtnLogin_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Finds the selected field in oDsCustomProp by the part of its name after the last dot. It
        /// opens the LOV search dialog for that field's CHAR_ID, preloaded with the current value
        /// text, and writes the chosen LOV_DISPLAY values back into the value control, joined by
        /// commas.
        /// </summary>
        private void rpiBtnLov_Click(object sender, EventArgs e)
        {
            int iTblFldMapID = -1;
            int iCharID = -1;
            DataTable dtr = new DataTable();
            DataRow[] drrField = null;
            string sFieldName = string.Empty;
            string sLOV_Values = string.Empty;
            int iPos = 0;

            try
            {
                // Example: sSelFieldName "D.REF_NO" gives iPos 1 and sFieldName "REF_NO". With no
                // dot, or a dot at position 0, sFieldName is never set from sSelFieldName.
                iPos = sSelFieldName.LastIndexOf('.');
                if (iPos > 0)
                {
                    sFieldName = sSelFieldName.Substring(iPos + 1);
                }

                // Single quotes are doubled so that a field name containing an apostrophe stays
                // inside the DataTable.Select string literal.
                drrField = oDsCustomProp.Tables[0].Select("FIELD_NAME = '" + sFieldName.Replace("'", "''") + "'");

                if (drrField != null && drrField.Length > 0)
                {
                    // int.Parse throws when CHAR_ID is blank or not numeric; the catch below
                    // reports it as a message box.
                    iCharID = int.Parse(drrField[0]["CHAR_ID"].ToString());
                    iTblFldMapID = -1;

                    // iTblFldMapID is always -1 here and dtr is a new empty table. The lines below
                    // force single selection and pass the current value text.
                    CustomProperties.frmSearchLOV ofrmSearchLOV = new CustomProperties.frmSearchLOV(ref oTools, iTblFldMapID, iCharID, -1, -1, 0, dtr, false);
                    ofrmSearchLOV.StartPosition = FormStartPosition.CenterScreen;
                    ofrmSearchLOV.sLOVvalues = fltrRule.Controls[2].Text;
                    ofrmSearchLOV.bfromPersonalFolderRule = true;
                    ofrmSearchLOV.bDontAllowMultySelect = true;
                    ofrmSearchLOV.ShowDialog();
                    // The value control is overwritten only when the dialog returns at least one
                    // row; otherwise the existing text is kept.
                    if (ofrmSearchLOV.coDs != null && ofrmSearchLOV.coDs.Tables.Count > 0 && ofrmSearchLOV.coDs.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ofrmSearchLOV.coDs.Tables[0].Rows)
                        {
                            // Example: rows "A" then "B" produce "A,B", with no leading comma
                            // before the first value.
                            if (sLOV_Values == string.Empty)
                                sLOV_Values = dr["LOV_DISPLAY"].ToString();
                            else
                                sLOV_Values = sLOV_Values + "," + dr["LOV_DISPLAY"];

                        }
                        fltrRule.Controls[2].Text = sLOV_Values;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Validates the edited rule and saves it. Every check returns early with a warning, so
        /// nothing is written until all checks pass. The form closes with DialogResult.OK only when
        /// the UPDATE succeeded and any extension to sub-folders did not return -1.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            string sQuery = string.Empty;
            string sErr = string.Empty;
            StringBuilder sbQry = new StringBuilder();
            string[] sSqlArr = new string[1];
            string[] sResult = new string[1];
            int iRet = -1;
            FrameworkTools oFT = new FrameworkTools(ref oTools);
            Enumerators.Objects enumObj;
            DataSet oDScopy = new DataSet();
            int iNumOfOpenBrackets = 0;
            int iNumOfCloseBrackets = 0;
            string sErrorMsg = string.Empty;
            string[] sSQL = new string[1];
            DataSet oDS = new DataSet();
            int iManuallyAddedOnly = 0;
            NucleusEnumerators.Nucleus_Objects enumObjNuc = NucleusEnumerators.Nucleus_Objects.Document;

            try
            {
                DataTable dt = new DataTable();
                // BuildRuleTable turns the filter string into one row per condition with a VALUE
                // column. Each VALUE is then compared with the exact texts the editor leaves when
                // a value was never entered.
                BuildRuleTable(fltrRule.FilterString, ref dt);

                if (dt !=null && dt.Rows.Count > 0)
                {
                    for (int x = 0; x < dt.Rows.Count; x++)
                    {

                        // Any of these placeholder texts aborts the save with the same warning,
                        // and the first matching row ends the loop.
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals("''"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" = ?"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" <> ?"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" Like '%%'"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" Like '%'"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" Like ?"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" In (?)"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (dt.Rows[x]["VALUE"].ToString().Trim().Equals(" In (?, ?"))
                        {
                            MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                
                // Reset on every attempt, so that error rows from an earlier attempt are not
                // reported again after ExtendToSubFolfer.
                oDsRuleExtendErr = new DataSet();
                // The name must not be blank after trimming. The 300-character limit below is
                // checked on the untrimmed text.
                if (txtbxFolderName.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1765"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (txtbxFolderName.Text.Length > 300)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1766"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Throwing here, unlike the plain warnings around it, sends the message through
                // the catch, which adds the M_1641 prefix and writes the error log.
                if (fltrRule.FilterString.Contains("[Enter a value\\]"))
                {
                    throw new Exception(MsgManager.GetMessage("M_6221"));
                }

                // The same placeholder texts, now searched for anywhere in the whole filter string
                // instead of matched against a single VALUE.
                if (fltrRule.FilterString.Contains(" = ?") ||
                    fltrRule.FilterString.Contains(" <> ?") ||
                    fltrRule.FilterString.Contains(" Like '%%'") ||
                    fltrRule.FilterString.Contains(" Like ?") ||
                    fltrRule.FilterString.Contains(" In (?)") ||
                    fltrRule.FilterString.Contains(" In (?, ?"))
                {
                    MessageBox.Show("Failed to set rules.\r\nValues missing in some of the rules.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A non-empty filter may only be combined with a system criterion whose Tag is
                // "13". Criterion text with any other Tag, or with a null Tag, blocks the save.
                if (fltrRule.FilterString.Length > 0)
                {
                    if (txtSysCriteria.Text.Trim().Length > 0)
                    {
                        if (txtSysCriteria.Tag == null || txtSysCriteria.Tag.ToString() != "13")
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_17419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                // sQuery starts as the raw filter text, and ValidateQuery rewrites it in place
                // through ref. Only the rewritten form goes into sValidatedQuery and RULE_DESC;
                // ORG_CONDITION gets the raw filter string.
                sQuery = fltrRule.FilterString;
                //
                //Validate the string before doing any other operations. An invalid query will cause exceptions
                iRet = this.ValidateQuery(ref sQuery, true, ref sErr);

                if (iRet != 1) return;  //The query is not valid

                sValidatedQuery = sQuery;

                // oDsTemp must already hold this folder's row. An empty table or a non-numeric
                // PARENT_FOLDER_ID throws here and ends in the catch.
                int iParentFolderID = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["PARENT_FOLDER_ID"].ToString());
                int iFolderTpe = oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["FOLDER_TYPE"].ToString());


                // Renames only when the name was edited and differs from sOldFolderName. The check
                // looks for another folder of the same login under the same parent with the same
                // trimmed name.
                if (bFolderNameChanged && txtbxFolderName.Text != string.Empty && sOldFolderName != txtbxFolderName.Text)
                {

                    sSQL[0] = "*, SELECT * FROM EXPLORER_FOLDER WHERE (LOGIN_NAME =N'" + oTools.CompileSQL(oTools.LoginName) + "')" +
                                " AND  PARENT_FOLDER_ID = " + iParentFolderID + " AND FOLDER_NAME = N'" + oTools.CompileSQL(txtbxFolderName.Text.ToString().Trim()) + "' AND FOLDER_ID<>" + iFolderID;

                    // A failed lookup throws sErr, so neither the rename nor the rule update runs.
                    iRet = oTools.GetData(oTools.Native, sSQL, ref oDS, ref sErr);
                    if (iRet != 1)
                    {
                        throw new Exception(sErr);
                    }


                    // A duplicate name stops the whole save, not just the rename, and clears
                    // bFolderNameChanged.
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        bFolderNameChanged = false;
                        return;
                    }

                    // The rename runs as its own statement, before the rule UPDATE is built. It
                    // stores the untrimmed name, while the duplicate check above used the trimmed
                    // one.
                    sSQL[0] = "UPDATE EXPLORER_FOLDER SET FOLDER_NAME = N'" + oTools.CompileSQL(txtbxFolderName.Text) + "' WHERE FOLDER_ID = " + iFolderID;
                    iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sResult, ref sErr);
                    bFolderNameChanged = false;
                }
                // A rule without a "G.GENEALOGY_STRING " condition drops any selected genealogy,
                // so GENO_KEY is saved as -1.
                if (!sQuery.Contains("G.GENEALOGY_STRING "))
                {
                    iSelectedGenealogyID = -1;
                }

                // Maps the combo position to MANUALY_ADDED_ONLY: index 0 gives 1, 1 gives 2, 2
                // gives 0 and 3 gives 3. With no selection (index -1) the value stays 0.
                if (cmbShowPFContentsMode.SelectedIndex == 1)
                    iManuallyAddedOnly = 2;
                else if (cmbShowPFContentsMode.SelectedIndex == 0)
                    iManuallyAddedOnly = 1;
                else if (cmbShowPFContentsMode.SelectedIndex == 2)
                    iManuallyAddedOnly = 0;
                else if (cmbShowPFContentsMode.SelectedIndex == 3)
                    iManuallyAddedOnly = 3;

                // One UPDATE is assembled. Exactly one of the three branches below decides
                // RULE_DESC, CRITERIA_ID and CUSTOM_RULE_ID.
                sbQry.Append(@"UPDATE EXPLORER_FOLDER SET ");

                // Custom rule: RULE_DESC comes from sCustRuleQuery, CUSTOM_RULE_ID from the Tag,
                // and CRITERIA_ID is cleared. For FOLDER_TYPE 1, " AND IS_SUMMARY = 0" is added
                // inside the stored text.
                if (iRuleType == 1 && sCustRuleQuery.Trim().Length>0 && txtSysCriteria.Tag != null)
                {
                    if (iFolderTpe == 1 && oTools.CompileSQL(sCustRuleQuery) != "")
                    {
                        sbQry.Append("RULE_DESC =N'" + oTools.CompileSQL(sCustRuleQuery) + " AND IS_SUMMARY = 0'");
                    }
                    else
                    {
                        sbQry.Append("RULE_DESC =N'" + oTools.CompileSQL(sCustRuleQuery) + "'");
                    }
                    sbQry.Append(",CUSTOM_RULE_ID=" + txtSysCriteria.Tag);
                    sbQry.Append(",CRITERIA_ID=NULL ");
                }
                else if (iRuleType == 0 && txtSysCriteria.Tag != null && oTools.ConvertToInt(txtSysCriteria.Tag.ToString()) > 0)
                {
                    // System criterion: CRITERIA_ID is always set. RULE_DESC is written only for
                    // criterion 13, the one allowed next to a filter, and CUSTOM_RULE_ID is not
                    // touched in this branch.
                    sbQry.Append("CRITERIA_ID=" + oTools.ConvertToInt(txtSysCriteria.Tag.ToString()));
                    if (oTools.ConvertToInt(txtSysCriteria.Tag.ToString()) == 13)
                    {
                        sbQry.Append(",RULE_DESC =N'" + oTools.CompileSQL(sQuery) + "'");
                    }
                    
                }
                else
                {
                    // Plain filter rule: RULE_DESC holds the validated query and both criterion
                    // columns are set to NULL. Example: folder type 1 with the query "X = 1"
                    // stores "X = 1 AND IS_SUMMARY = 0".
                    if (iFolderTpe == 1 && oTools.CompileSQL(sQuery) != "")
                    {
                        sbQry.Append("RULE_DESC =N'" + oTools.CompileSQL(sQuery) + " AND IS_SUMMARY = 0'");
                    }
                    else
                    {
                        sbQry.Append("RULE_DESC =N'" + oTools.CompileSQL(sQuery) + "'");
                    }
                    sbQry.Append(",CRITERIA_ID=null");
                    sbQry.Append(",CUSTOM_RULE_ID=NULL ");
                }
                // ORG_CONDITION keeps the editor's own filter string, so the condition can be
                // shown again as it was entered.
                sbQry.Append(", ORG_CONDITION =N'");
                sbQry.Append(oTools.CompileSQL(fltrRule.FilterString));
                sbQry.Append("',GENO_KEY=" + iSelectedGenealogyID);

                sbQry.Append(",MANUALY_ADDED_ONLY=" + iManuallyAddedOnly);

                // DISPLAY_COUNT follows the checkbox. Indeterminate counts as unchecked.
                if (chkDisplayCount.CheckState == CheckState.Checked)
                {
                    sbQry.Append(",DISPLAY_COUNT=1 ");
                }
                else
                {
                    sbQry.Append(",DISPLAY_COUNT=0 ");
                }
                sbQry.Append(" WHERE FOLDER_ID=");
                sbQry.Append(iFolderID);


                sSqlArr[0] = sbQry.ToString();
                iRet = oTools.ExecuteSQL(oTools.Native, sSqlArr, ref sResult, ref sErr);

                // Only a result of 1 leads to the extension step and to closing. Any other result
                // shows M_8076 with sOpeartion and the error text, and leaves the form open.
                if (iRet == 1)
                {
                    if (chkExtend.CheckState == CheckState.Checked)
                    {
                        // An extension result of 0 or 1 gets a success message and -1 a failure
                        // message. Any rows left in oDsRuleExtendErr after the call turn these
                        // into a Yes/No question that offers the per-folder error grid, keyed on
                        // FOLDER_ID.
                        iRet = ExtendToSubFolfer();
                        bool bError = false;

                        if (oDsRuleExtendErr != null && oDsRuleExtendErr.Tables.Count > 0 && oDsRuleExtendErr.Tables[0].Rows.Count > 0)
                        {
                            bError = true;
                        }

                        if (iRet == 0 && !bError)
                            MessageBox.Show(MsgManager.GetMessage("M_8075"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else if (iRet == 1 && !bError)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_9299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (iRet >= 0 & bError)
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_9300") + "\r\n" + MsgManager.GetMessage("M_68"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Utilities.frmHelpGrid ofrmhelpgrid = new Utilities.frmHelpGrid(MsgManager.GetMessage("M_9302"), oDsRuleExtendErr,"FOLDER_ID");
                                ofrmhelpgrid.ShowDialog();
                            }
                        }
                        else if (iRet == -1 && !bError)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_9301"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (iRet == -1 & bError)
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_9301") + "\r\n" + MsgManager.GetMessage("M_68"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Utilities.frmHelpGrid ofrmhelpgrid = new Utilities.frmHelpGrid(MsgManager.GetMessage("M_9302"), oDsRuleExtendErr, "FOLDER_ID");
                                ofrmhelpgrid.ShowDialog();
                            }
                        }
                        
                    }
                    else MessageBox.Show(MsgManager.GetMessage("M_8075"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // When the extend box is unchecked, iRet is still 1 here and the form closes;
                    // only an extension result of -1 keeps it open.
                    if (iRet != -1)
                    {
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }
                        
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_8076") + sOpeartion + " rule.\r\n" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception ex)
            {
                // Errors from any step are shown with the M_1641 prefix and logged. A failure
                // while logging is swallowed, so the message box is the last visible effect.
                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1641") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Utilities");
                }
                catch
                { }
            }

        }

        /// <summary>
        /// Rewrites bracketed pseudo-fields into SQL and rejects more than one "[WRRH.SENT_TO] ="
        /// condition. It then runs the chain of correction helpers and asks FrameworkTools to check
        /// the rule for the folder's object kind. Returns 1 when the rule is valid and -1
        /// otherwise. bShowMsg chooses between showing a message box and only filling sErr. sQuery
        /// is changed in place even when -1 is returned.
        /// </summary>
        private int ValidateQuery(ref string sQuery, bool bShowMsg, ref string sErr)
        {
            FrameworkTools oFT = new FrameworkTools(ref oTools);
            Enumerators.Objects enumObj;
            NucleusEnumerators.Nucleus_Objects enumObjNuc = NucleusEnumerators.Nucleus_Objects.Document;
            int iNumOfOpenBrackets = 0;
            int iNumOfCloseBrackets = 0;

            try
            {
                // Example: "[WRRH.SENT_TO_ACTION] = 'x'" becomes "WRRH.ROUTE_SUB_TYPE=2 AND
                // WRRH.SENT_TO = 'x'". The iAction and iInfo flags set on oFT travel into the
                // validation call further down.
                if (sQuery.Contains("[WRRH.SENT_TO_ACTION]"))
                {
                    oFT.iAction = 1;
                    sQuery = sQuery.Replace("[WRRH.SENT_TO_ACTION]", "WRRH.ROUTE_SUB_TYPE=2 AND WRRH.SENT_TO");
                }

                if (sQuery.Contains("[WRRH1.SENT_TO]"))
                {
                    oFT.iAction = 1;
                    sQuery = sQuery.Replace("[WRRH1.SENT_TO]", "WRRH1.SENT_TO");
                }

                if (sQuery.Contains("[WD.DUE_DATE]"))
                {
                    oFT.iAction = 1;
                    sQuery = sQuery.Replace("[WD.]", "DUE_DATE");
                }

                if (sQuery.Contains("[WRRH.SENT_TO_INFO]"))
                {
                    oFT.iInfo = 1;
                    sQuery = sQuery.Replace("[WRRH.SENT_TO_INFO]", "WRRH.ROUTE_SUB_TYPE < 2 AND WRRH.SENT_TO");
                }
                // Inserts the "<<LOGGED IN USER>>" token. It must happen before the step below
                // that wraps that token in tags, or the token would reach validation unwrapped.
                if (sQuery.Contains("[TMB.TRANS_TYPE_CODE_FOR_USER]"))
                {
                    sQuery = sQuery.Replace("[TMB.TRANS_TYPE_CODE_FOR_USER]", ("TTCDB.USER_ID='<<LOGGED IN USER>>' AND TMB.TRANS_TYPE_CODE"));
                }
                // Counts matches by restarting the search one character after each hit. Two or
                // more matches are rejected with M_643. The counter reuses iNumOfOpenBrackets.
                int iStartIndex = 0;
                while ((iStartIndex = sQuery.IndexOf("[WRRH.SENT_TO] =", iStartIndex)) != -1)
                {
                    iNumOfOpenBrackets++;
                    iStartIndex++;
                }

                if (iNumOfOpenBrackets >= 2)
                {
                    // With bShowMsg false only sErr is set, and the caller must report it.
                    if (bShowMsg)
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_643"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                        sErr = MsgManager.GetMessage("M_643");
                    return -1;
                }



                // A query that is empty after trimming skips every check below and returns 1.
                sQuery = sQuery.Trim();

                if (sQuery.Trim().Length > 0)
                {
                    // Order matters: each helper rewrites sQuery for the next one.
                    // Correct_Field_Name runs last, so the earlier helpers still see field
                    // descriptions. The first failing helper ends validation with -1, and
                    // Correct_Recipients_Condition must return exactly 1.
                    if (Check_LOV_Operator(ref sQuery) == -1) return -1;             //Check operator for LOV fields
                    if (!ValidateComboVal(sQuery)) return -1;
                    if (Correct_LOV_Value(ref sQuery) == -1) return -1;              //Correct LOV values
                    if (Correct_Recipients_Condition(ref sQuery) != 1) return -1;    //Correct Recipients condition
                    if (Correct_Null_Operator(ref sQuery) == -1) return -1;          //Correct Null Operator
                    if (GetRuleDescForDate(ref sQuery) == -1) return -1;             //Correct Data condition in case Project Calender date
                    if (Correct_Field_Name(ref sQuery) == -1) return -1;             // Find out field description and replace it with actual field Name

                    // Maps iFolderType to the matching Nucleus object kind. Any type not listed
                    // keeps the Document default.
                    enumObj = (Enumerators.Objects)iFolderType;
                    if (enumObj == Enumerators.Objects.Document)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.Document;
                    }
                    else if (enumObj == Enumerators.Objects.PartMaster)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.PartMaster;
                    }
                    else if (enumObj == Enumerators.Objects.Transmittal)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.Transmittal;
                    }
                    else if (enumObj == Enumerators.Objects.WorkBreakDownStructure)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.WorkBreakDown;
                    }
                    else if (enumObj == Enumerators.Objects.ECO)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.ECO;
                    }
                    else if (enumObj == Enumerators.Objects.FactoryOrder)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.FactoryOrder;
                    }
                    else if (enumObj == Enumerators.Objects.MOM)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.MOM;
                    }
                    else if (enumObj == Enumerators.Objects.BOM)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.BOM;
                    }
                    else if (enumObj == Enumerators.Objects.Tasks)
                    {
                        enumObjNuc = NucleusEnumerators.Nucleus_Objects.Tasks;
                    }


                    string sBOMPartNo = string.Empty;
                    bool bEnd = true;
                    // Every "<<LOGGED IN USER>>" token is wrapped in the start and end tags around
                    // the LoggedInUser live-criteria name before the query is sent for validation.
                    if (sQuery.Contains("<<LOGGED IN USER>>"))
                    {
                        sQuery = sQuery.Replace("<<LOGGED IN USER>>", "_#WRENCH_TAG_START#_" + NucleusEnumerators.PersonalFolder.LiveCriteria.LoggedInUser.ToString() + "_#WRENCH_TAG_END#_");


                    }
                    // Validates against iFolderID and the mapped object kind. A return of 1 with
                    // bEnd false means the rule was rejected, and sErr holds the text from the
                    // database.
                    iRet = oFT.ValidatePersonalFolderRuleCriteria(iFolderID, enumObjNuc, sBOMPartNo, sQuery, 0, ref bEnd, ref sErr);


                    // Known database messages are replaced with user messages in turn, so a later
                    // match overrides an earlier one. The result is thrown so the catch below
                    // shows it, logs it and returns -1.
                    if (iRet == 1 && !bEnd)
                    {
                        if (sErr == "Incorrect syntax near '?'.\nIncorrect syntax near ')'.")
                        {
                            sErr = MsgManager.GetMessage("M_7387");
                        }

                        if (sErr.Contains("[Enter a value\\]"))
                        {
                            sErr = MsgManager.GetMessage("M_6221");
                        }

                        if (sErr.Contains("Conversion failed when converting"))
                        {
                            sErr = MsgManager.GetMessage("M_17397");

                        }

                        if (sErr.Contains("Database operation failed."))
                        {
                            sErr = "Invalid rule supplied.";
                        }

                        throw new Exception(sErr);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // The message is always copied into sErr for the caller, even when a message box
                // was already shown.
                if (bShowMsg)
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1641") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Utilities");
                }
                catch
                { }
                sErr = ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// Rebuilds oDtSaveRules from the current filter and compares it with oDtLoadRules. Only a
        /// successful comparison leads to ApplyChanges. Returns -1 when the comparison fails and
        /// otherwise ApplyChanges' result; an exception also gives -1 after a message and a log
        /// entry.
        /// </summary>
        private int ExtendToSubFolfer()
        {
            int iRet = 0;
            try
            {
                oDtSaveRules = new DataTable();
                BuildRuleTable(fltrRule.FilterString, ref oDtSaveRules);

                // oDtLoadRules must already hold the rules as they were loaded; CompareChanges
                // adds its status columns to it in place.
                iRet = CompareChanges();    // Compare the changes with the old (existing) rules
                if (iRet == 1)              // Aply the changes to the child folders
                {
                    iRet = ApplyChanges();
                    if (iRet == -1)
                    {
                        MessageBox.Show("Failed to extent rules into sub-folders", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

                return iRet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1641") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Utilities");
                }
                catch
                { }
                return -1;
            }
        }
        /// <summary>
        /// Gives every loaded rule a RULE_STATUS: 1 for the same condition and APPEND_OPERATOR, 4
        /// for the same condition with a different APPEND_OPERATOR, 2 for the same FIELD and
        /// OPERATOR with other text (new text in CHANGED_CODITION), and 3 for no match. Saved rules
        /// still unmatched are appended with status 0. PROCESSED ensures a saved row is matched at
        /// most once. Returns 1, or -1 after a message on an exception.
        /// </summary>
        private int CompareChanges()
        {
            try
            {
                // Columns are dropped and added again, so each save starts with empty status and
                // PROCESSED values.
                if (oDtLoadRules.Columns.Contains("RULE_STATUS")) oDtLoadRules.Columns.Remove("RULE_STATUS");
                oDtLoadRules.Columns.Add("RULE_STATUS", typeof(int));

                if (oDtLoadRules.Columns.Contains("CHANGED_CODITION")) oDtLoadRules.Columns.Remove("CHANGED_CODITION");
                oDtLoadRules.Columns.Add("CHANGED_CODITION", typeof(string));

                if (oDtSaveRules.Columns.Contains("PROCESSED")) oDtSaveRules.Columns.Remove("PROCESSED");
                oDtSaveRules.Columns.Add("PROCESSED", typeof(int));

                string sOperator = string.Empty;
                string sAppOperator = string.Empty;
                string sField = string.Empty;
                string sValue = string.Empty;
                string sCondition = string.Empty;
                string sField_Value = string.Empty;

                DataRow[] drs = null;
                DataRow drNew;
                int iSl_NO_ORDER = 0;
                for (int i = 0; i < oDtLoadRules.Rows.Count; i++)
                {
                    sOperator = oDtLoadRules.Rows[i]["OPERATOR"].ToString();
                    sField = oDtLoadRules.Rows[i]["FIELD"].ToString();
                    sValue = oDtLoadRules.Rows[i]["VALUE"].ToString();
                    sCondition = oDtLoadRules.Rows[i]["CONDITION"].ToString();
                    sAppOperator = oDtLoadRules.Rows[i]["APPEND_OPERATOR"].ToString();


                    // CONDITION text must match exactly. Example: loaded "F = 1" joined with AND,
                    // saved "F = 1" joined with OR, gives status 4.
                    drs = oDtSaveRules.Select("PROCESSED IS NULL AND CONDITION='" + oTools.CompileSQL(sCondition) + "'");
                    if (drs.Length > 0)         // Rule unchanged 
                    {
                        if (drs[0]["APPEND_OPERATOR"].ToString() != sAppOperator)
                        {
                            oDtLoadRules.Rows[i]["RULE_STATUS"] = 4;
                        }
                        else
                            oDtLoadRules.Rows[i]["RULE_STATUS"] = 1;

                        // Every unprocessed saved row with that exact condition is marked, so
                        // duplicates in the new filter all collapse onto this one loaded rule.
                        for (int a = 0; a < drs.Length; a++)// Mark as processed in the SaveRules table
                        {
                            drs[a]["PROCESSED"] = 1;
                        }
                        oDtLoadRules.AcceptChanges();
                    }
                    else
                    {
                        drs = oDtSaveRules.Select("PROCESSED IS NULL AND CONDITION='" + oTools.CompileSQL(sCondition) + "'");
                        sField_Value = sCondition.Replace(sValue, "").Trim();

                        // Apply on changes with Value attached at last ( e.g. refrenece no )
                        drs = oDtSaveRules.Select("PROCESSED IS NULL AND FIELD = '" + oTools.CompileSQL(sField) + "' AND OPERATOR='" + oTools.CompileSQL(sOperator) + "'");
                        // Example: loaded condition on field REF with operator "=" and value 'A',
                        // saved condition on REF with "=" and value 'B', gives status 2, and
                        // CHANGED_CODITION takes the saved condition text.
                        if (drs.Length > 0)
                        {
                            oDtLoadRules.Rows[i]["RULE_STATUS"] = 2;
                            oDtLoadRules.Rows[i]["CHANGED_CODITION"] = drs[0]["CONDITION"];
                            for (int a = 0; a < drs.Length; a++)// Mark as processed in the SaveRules table
                            {
                                drs[a]["PROCESSED"] = 1;
                            }
                            oDtSaveRules.AcceptChanges();
                        }
                        else
                        {
                            // Status 3: no unprocessed saved rule has this condition, or this
                            // field and operator.
                            oDtLoadRules.Rows[i]["RULE_STATUS"] = 3;
                        }
                    }
                }
                oDtLoadRules.AcceptChanges();
                oDtSaveRules.AcceptChanges();

                // Insert the additional rows added in the Save Rules
                drs = oDtSaveRules.Select("PROCESSED IS NULL");
                // Unmatched saved rows become new loaded rows with status 0 and their condition in
                // CHANGED_CODITION. SL_NO is numbered 1, 2, 3 in the order Select returns them.
                if (drs.Length > 0)
                {
                    int iSlNo = 0;
                    for (int i = 0; i < drs.Length; i++)
                    {
                        iSlNo = oTools.ConvertToInt(drs[i]["SL_NO"].ToString());
                        drs[i]["PROCESSED"] = 1;

                        drNew = oDtLoadRules.NewRow();
                        drNew["CHANGED_CODITION"] = drs[i]["CONDITION"];
                        drNew["OPERATOR"] = drs[i]["OPERATOR"];
                        drNew["FIELD"] = drs[i]["FIELD"];
                        drNew["VALUE"] = drs[i]["VALUE"];
                        drNew["RULE_STATUS"] = 0; // New Rule added
                        drNew["APPEND_OPERATOR"] = drs[i]["APPEND_OPERATOR"];
                        oDtSaveRules.AcceptChanges();
                        iSl_NO_ORDER++;
                        drNew["SL_NO"] = iSl_NO_ORDER;
                        oDtLoadRules.Rows.Add(drNew);

                    }
                    oDtLoadRules.AcceptChanges();
                }
                // Reached only when every comparison and insert succeeded; ExtendToSubFolfer needs
                // exactly 1 to go on to ApplyChanges.
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1641") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Utilities");
                }
                catch
                { }
                return -1;
            }
        }
        #endregion Functions

        #region Methods
        #endregion Methods


    }
}
