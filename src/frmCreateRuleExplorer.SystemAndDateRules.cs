// frmCreateRuleExplorer's members that its designer code and first-commit pieces call: the system-rule
// and rule-copy buttons, the date-rule picker (frmSelectDate, stored in FOLDER_RULE_DATE), the
// multi-user value and the LOV and date rewrites of the rule query.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WelleRa
{
    public partial class frmCreateRuleExplorer
    {
        #region Class Variables

        /// <summary>The text that a date rule of FOLDER_RULE_DATE shows in the rule's value, e.g. "Today+5 (Date rule 12)".</summary>
        private static readonly Regex rxDateRule = new Regex(@"\(Date rule (\d+)\)");

        #endregion

        #region Events

        private void txtbxFolderName_TextChanged(object sender, EventArgs e)
        {
            bFolderNameChanged = true;
        }

        /// <summary>Picks a system or custom rule (frmSystemCriteria) for the folder's object type and sub type.</summary>
        private void btnAddSysCriteria_Click(object sender, EventArgs e)
        {
            try
            {
                int iType = iObjectType >= 0 ? iObjectType : iFolderType;
                frmSystemCriteria ofrmCriteria = new frmSystemCriteria(ref oTools, iType, iObjectSubType);
                if (!ofrmCriteria.bHasRules)
                {
                    MessageBox.Show("No system or custom rules are set up for this folder type.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ofrmCriteria.iRuleType = iRuleType;
                if (txtSysCriteria.Tag != null)
                    ofrmCriteria.iRuleID = oTools.ConvertToInt(txtSysCriteria.Tag.ToString());
                if (ofrmCriteria.ShowDialog(this) != DialogResult.OK || ofrmCriteria.iRuleID <= 0)
                    return;
                iRuleType = ofrmCriteria.iRuleType;
                txtSysCriteria.Text = ofrmCriteria.sRuleName;
                txtSysCriteria.Tag = ofrmCriteria.iRuleID.ToString();
                sCustRuleQuery = iRuleType == (int)AddCriteria.CUST_CRITERIA ? ofrmCriteria.sCustRuleQuery : string.Empty;
                lblRemarks.Visible = iRuleType == (int)AddCriteria.SYS_CRITERIA && ofrmCriteria.iENT_VISIBILITY != 1;
                // Criterion 13 is the only one that keeps the filter editable beside it.
                fltrRule.Enabled = iRuleType == (int)AddCriteria.SYS_CRITERIA && ofrmCriteria.iRuleID == 13;
                btnRuleCopy.Enabled = false;
                chkExtend.Checked = false;
                chkExtend.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Removes the folder's system or custom rule; the filter becomes editable again.</summary>
        private void btnDelSysCriteria_Click(object sender, EventArgs e)
        {
            txtSysCriteria.Text = string.Empty;
            txtSysCriteria.Tag = null;
            iRuleType = -1;
            sCustRuleQuery = string.Empty;
            lblRemarks.Visible = false;
            fltrRule.Enabled = true;
            btnRuleCopy.Enabled = true;
            chkExtend.Enabled = true;
            btnAddSysCriteria.Enabled = true;
        }

        /// <summary>Copies the rule (ORG_CONDITION) of another of the user's folders of the same type into the filter.</summary>
        private void btnRuleCopy_Click(object sender, EventArgs e)
        {
            try
            {
                int iType = iObjectType >= 0 ? iObjectType : iFolderType;
                DataTable oDt = DlgDb.Query(oTools, "SELECT FOLDER_ID, FOLDER_NAME, ORG_CONDITION FROM EXPLORER_FOLDER WHERE LOGIN_NAME = @p0 AND FOLDER_TYPE = @p1 " +
                    "AND COALESCE(FOLDER_SUB_TYPE, 0) = @p2 AND FOLDER_ID <> @p3 AND ORG_CONDITION IS NOT NULL AND ORG_CONDITION <> '' ORDER BY FOLDER_NAME",
                    oTools.LoginName, iType, Math.Max(iObjectSubType, 0), iFolderID);
                if (oDt.Rows.Count == 0)
                {
                    MessageBox.Show("No other folder of this type has a rule to copy.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                using (Form ofrmPick = new Form())
                {
                    ListBox lstFolders = new ListBox { Dock = DockStyle.Fill, DisplayMember = "FOLDER_NAME", DataSource = oDt };
                    Button btnPick = new Button { Text = "&Copy", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                    ofrmPick.Text = "Copy rule from folder";
                    ofrmPick.StartPosition = FormStartPosition.CenterParent;
                    ofrmPick.ClientSize = new Size(320, 300);
                    ofrmPick.Controls.Add(lstFolders);
                    ofrmPick.Controls.Add(btnPick);
                    ofrmPick.AcceptButton = btnPick;
                    lstFolders.DoubleClick += new EventHandler(lstFolders_DoubleClick);
                    if (ofrmPick.ShowDialog(this) != DialogResult.OK || lstFolders.SelectedIndex < 0)
                        return;
                    fltrRule.FilterString = oDt.Rows[lstFolders.SelectedIndex]["ORG_CONDITION"].ToString();
                }
                btnAddSysCriteria.Enabled = fltrRule.FilterString.Length == 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>A double-click on a folder of the rule-copy list picks it.</summary>
        private void lstFolders_DoubleClick(object sender, EventArgs e)
        {
            ((Control)sender).FindForm().DialogResult = DialogResult.OK;
        }

        /// <summary>Asks before the rule changes are set to be applied to the sub-folders on OK.</summary>
        private void chkExtend_CheckedChanged(object sender, EventArgs e)
        {
            if (chkExtend.Checked && MessageBox.Show("The changes of this rule will also be applied to the rules of all its sub-folders. Continue?",
                oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                chkExtend.Checked = false;
        }

        /// <summary>
        /// Value editor of date fields: opens frmSelectDate on the date rule the value names (a new one
        /// when none) and writes the saved rule as "Today+N (Date rule ID)" or "yyyy/MM/dd (Date rule ID)".
        /// </summary>
        private void rpiSelectDate_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                Match oMatch = rxDateRule.Match(fltrRule.Controls[2].Text);
                frmSelectDate ofrmDate = new frmSelectDate(oTools, oMatch.Success ? int.Parse(oMatch.Groups[1].Value) : 0, 0);
                ofrmDate.ShowDialog(this);
                if (ofrmDate.OkButtonClicked != 1)
                    return;
                DataTable oDt = DlgDb.Query(oTools, "SELECT DATE_TYPE, DAYS, DATE FROM FOLDER_RULE_DATE WHERE RULE_ID = @p0", ofrmDate.RuleID);
                if (oDt.Rows.Count == 0)
                    return;
                fltrRule.Controls[2].Text = DateRuleText(oDt.Rows[0]) + " (Date rule " + ofrmDate.RuleID + ")";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Methods

        private string DateRuleText(DataRow oDr)
        {
            if (oDr["DATE_TYPE"].ToString() == "Current")
            {
                int iDays = oTools.ConvertToInt(oDr["DAYS"].ToString());
                return "Today" + (iDays == 0 ? "" : (iDays > 0 ? "+" : "") + iDays);
            }
            DateTime oDate;
            if (oDr["DATE"] is DateTime)
                return ((DateTime)oDr["DATE"]).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            return DateTime.TryParse(oDr["DATE"].ToString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out oDate)
                ? oDate.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) : oDr["DATE"].ToString();
        }

        /// <summary>
        /// Value of the AnyOf operand on a user field: the users already in the value (sUsers, quoted) and
        /// the picked ones (LOGIN_NAME of oDsUsers), each once, as "A, B, C".
        /// </summary>
        private int EnableMultiSelectUsers(ref DataSet oDsUsers, string sUsers, string sFieldDesc, ref string sErrMsg)
        {
            try
            {
                List<string> lstUsers = new List<string>();
                foreach (string sUser in sUsers.Split(','))
                {
                    string sName = sUser.Trim().Trim('\'').Trim();
                    if (sName.Length > 0)
                        lstUsers.Add(sName);
                }
                foreach (DataRow oDr in oDsUsers.Tables[0].Rows)
                {
                    string sLogin = oDr["LOGIN_NAME"].ToString().Trim();
                    if (sLogin.Length > 0 && !ContainsUser(lstUsers, sLogin))
                        lstUsers.Add(sLogin);
                }
                fltrRule.Controls[2].Text = string.Join(", ", lstUsers);
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>True when the list holds the login name (in any case).</summary>
        private bool ContainsUser(List<string> lstUsers, string sLogin)
        {
            foreach (string sUser in lstUsers)
            {
                if (string.Equals(sUser, sLogin, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// List-of-values fields (FIELD_TYPE 3) compare with the stored value: each "[ALIAS.FIELD] op
        /// N'text'" of a list value becomes "[ALIAS.FIELD] op LOV_INT_VALUE" where the list gives one.
        /// </summary>
        private int Correct_LOV_Value(ref string sQuery)
        {
            try
            {
                foreach (DataRow oDrLov in oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 3"))
                {
                    string sField = Regex.Escape("[" + oDrLov["TABLE_ALIAS"] + "." + oDrLov["FIELD_NAME"] + "]");
                    foreach (DataRow oDrValue in oDsFieldsDtls.Tables[1].Select("FIELD_ID = " + oDrLov["FIELD_ID"]))
                    {
                        if (oDrValue["LOV_INT_VALUE"] == DBNull.Value || oDrValue["LOV_INT_VALUE"].ToString().Trim().Length == 0)
                            continue;
                        string sValue = Regex.Escape(oDrValue["LOV_VALUE"].ToString().Replace("'", "''"));
                        sQuery = Regex.Replace(sQuery, "(" + sField + @"\s*(?:=|<>))\s*N?'" + sValue + "'",
                            "$1 " + oTools.ConvertToInt(oDrValue["LOV_INT_VALUE"].ToString()), RegexOptions.IgnoreCase);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }

        /// <summary>
        /// Date rules in the query ("... (Date rule ID)" values) become dates: "Actual" rules the fixed
        /// date, "Current" rules today's date plus the rule's days, worked out when the rule runs.
        /// </summary>
        private int GetRuleDescForDate(ref string sQuery)
        {
            try
            {
                // Last match first, so that the earlier matches' positions stay as they were.
                MatchCollection oMatches = Regex.Matches(sQuery, @"N?'[^']*\(Date rule (\d+)\)'");
                for (int iMatch = oMatches.Count - 1; iMatch >= 0; iMatch--)
                {
                    Match oMatch = oMatches[iMatch];
                    DataTable oDt = DlgDb.Query(oTools, "SELECT DATE_TYPE, DAYS, DATE FROM FOLDER_RULE_DATE WHERE RULE_ID = @p0", int.Parse(oMatch.Groups[1].Value));
                    if (oDt.Rows.Count == 0)
                    {
                        MessageBox.Show("The date rule " + oMatch.Groups[1].Value + " no longer exists. Please select the date again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                    string sDate;
                    if (oDt.Rows[0]["DATE_TYPE"].ToString() == "Current")
                        sDate = "CONVERT(DATE, DATEADD(DAY, " + oTools.ConvertToInt(oDt.Rows[0]["DAYS"].ToString()) + ", GETDATE()))";
                    else
                        sDate = "'" + DateRuleText(oDt.Rows[0]).Replace('/', '-') + "'";
                    sQuery = sQuery.Substring(0, oMatch.Index) + sDate + sQuery.Substring(oMatch.Index + oMatch.Length);
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }

        #endregion
    }
}
