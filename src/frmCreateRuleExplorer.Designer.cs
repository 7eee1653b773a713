// Designer code of frmCreateRuleExplorer (the first commit holds its fields and handlers, not this part),
// and the members its pieces call: the system-rule and rule-copy buttons, the date-rule picker
// (frmSelectDate, stored in FOLDER_RULE_DATE), the multi-user value and the LOV and date rewrites of
// the rule query.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WelleRa
{
    partial class frmCreateRuleExplorer
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.txtbxFolderName = new System.Windows.Forms.TextBox();
            this.cmbShowPFContentsMode = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fltrRule = new DevExpress.XtraEditors.FilterControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSysCriteria = new System.Windows.Forms.TextBox();
            this.btnAddSysCriteria = new System.Windows.Forms.Button();
            this.btnDelSysCriteria = new System.Windows.Forms.Button();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.chkDisplayCount = new System.Windows.Forms.CheckBox();
            this.chkExtend = new System.Windows.Forms.CheckBox();
            this.btnRuleCopy = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new System.Drawing.Point(12, 15);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Text = "Folder Name";
            // 
            // txtbxFolderName
            // 
            this.txtbxFolderName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtbxFolderName.Location = new System.Drawing.Point(110, 12);
            this.txtbxFolderName.MaxLength = 300;
            this.txtbxFolderName.Name = "txtbxFolderName";
            this.txtbxFolderName.Size = new System.Drawing.Size(498, 21);
            this.txtbxFolderName.TabIndex = 0;
            this.txtbxFolderName.TextChanged += new System.EventHandler(this.txtbxFolderName_TextChanged);
            // 
            // cmbShowPFContentsMode: index 0..3 = MANUALY_ADDED_ONLY 1, 2, 0, 3 (see btnOK_Click)
            // 
            this.cmbShowPFContentsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbShowPFContentsMode.Items.AddRange(new object[] {
            "Show manually added items only",
            "Show rule based items only",
            "Show manually added and rule based items",
            "Hide all items"});
            this.cmbShowPFContentsMode.Location = new System.Drawing.Point(110, 40);
            this.cmbShowPFContentsMode.Name = "cmbShowPFContentsMode";
            this.cmbShowPFContentsMode.Size = new System.Drawing.Size(300, 21);
            this.cmbShowPFContentsMode.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.fltrRule);
            this.groupBox1.Location = new System.Drawing.Point(12, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(596, 270);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rule";
            // 
            // fltrRule
            // 
            this.fltrRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fltrRule.Name = "fltrRule";
            this.fltrRule.TabIndex = 0;
            this.fltrRule.BeforeShowValueEditor += this.fltrRule_BeforeShowValueEditor;
            // 
            // panel1: the system / custom rule
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtSysCriteria);
            this.panel1.Controls.Add(this.btnAddSysCriteria);
            this.panel1.Controls.Add(this.btnDelSysCriteria);
            this.panel1.Controls.Add(this.lblRemarks);
            this.panel1.Location = new System.Drawing.Point(12, 346);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(596, 48);
            this.panel1.TabIndex = 3;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 6);
            this.label1.Name = "label1";
            this.label1.Text = "System / Custom Rule";
            this.txtSysCriteria.Location = new System.Drawing.Point(130, 3);
            this.txtSysCriteria.Name = "txtSysCriteria";
            this.txtSysCriteria.ReadOnly = true;
            this.txtSysCriteria.Size = new System.Drawing.Size(380, 21);
            this.txtSysCriteria.TabIndex = 0;
            this.btnAddSysCriteria.Location = new System.Drawing.Point(514, 2);
            this.btnAddSysCriteria.Name = "btnAddSysCriteria";
            this.btnAddSysCriteria.Size = new System.Drawing.Size(38, 23);
            this.btnAddSysCriteria.TabIndex = 1;
            this.btnAddSysCriteria.Text = "...";
            this.btnAddSysCriteria.Click += new System.EventHandler(this.btnAddSysCriteria_Click);
            this.btnDelSysCriteria.Location = new System.Drawing.Point(556, 2);
            this.btnDelSysCriteria.Name = "btnDelSysCriteria";
            this.btnDelSysCriteria.Size = new System.Drawing.Size(38, 23);
            this.btnDelSysCriteria.TabIndex = 2;
            this.btnDelSysCriteria.Text = "X";
            this.btnDelSysCriteria.Click += new System.EventHandler(this.btnDelSysCriteria_Click);
            this.lblRemarks.AutoSize = true;
            this.lblRemarks.ForeColor = System.Drawing.Color.Red;
            this.lblRemarks.Location = new System.Drawing.Point(130, 28);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Text = "Available only in Web";
            this.lblRemarks.Visible = false;
            // 
            // chkDisplayCount, chkExtend, buttons
            // 
            this.chkDisplayCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkDisplayCount.AutoSize = true;
            this.chkDisplayCount.Location = new System.Drawing.Point(12, 402);
            this.chkDisplayCount.Name = "chkDisplayCount";
            this.chkDisplayCount.TabIndex = 4;
            this.chkDisplayCount.Text = "Display count";
            this.chkExtend.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkExtend.AutoSize = true;
            this.chkExtend.Location = new System.Drawing.Point(130, 402);
            this.chkExtend.Name = "chkExtend";
            this.chkExtend.TabIndex = 5;
            this.chkExtend.Text = "Apply rule changes to sub-folders";
            this.chkExtend.CheckedChanged += new System.EventHandler(this.chkExtend_CheckedChanged);
            this.btnRuleCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnRuleCopy.Location = new System.Drawing.Point(12, 432);
            this.btnRuleCopy.Name = "btnRuleCopy";
            this.btnRuleCopy.Size = new System.Drawing.Size(100, 23);
            this.btnRuleCopy.TabIndex = 6;
            this.btnRuleCopy.Text = "Co&py Rule...";
            this.btnRuleCopy.Click += new System.EventHandler(this.btnRuleCopy_Click);
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClear.Location = new System.Drawing.Point(364, 432);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(78, 23);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "C&lear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(447, 432);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(530, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCreateRuleExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 466);
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.txtbxFolderName);
            this.Controls.Add(this.cmbShowPFContentsMode);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkDisplayCount);
            this.Controls.Add(this.chkExtend);
            this.Controls.Add(this.btnRuleCopy);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 420);
            this.Name = "frmCreateRuleExplorer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Folder Rule";
            this.Load += new System.EventHandler(this.frmCreateRuleExplorer_Load);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>The text that a date rule of FOLDER_RULE_DATE shows in the rule's value, e.g. "Today+5 (Date rule 12)".</summary>
        private static readonly Regex rxDateRule = new Regex(@"\(Date rule (\d+)\)");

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
                    ListBox lst = new ListBox { Dock = DockStyle.Fill, DisplayMember = "FOLDER_NAME", DataSource = oDt };
                    Button btnPick = new Button { Text = "&Copy", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                    ofrmPick.Text = "Copy rule from folder";
                    ofrmPick.StartPosition = FormStartPosition.CenterParent;
                    ofrmPick.ClientSize = new Size(320, 300);
                    ofrmPick.Controls.Add(lst);
                    ofrmPick.Controls.Add(btnPick);
                    ofrmPick.AcceptButton = btnPick;
                    lst.DoubleClick += (s, a) => ofrmPick.DialogResult = DialogResult.OK;
                    if (ofrmPick.ShowDialog(this) != DialogResult.OK || lst.SelectedIndex < 0)
                        return;
                    fltrRule.FilterString = oDt.Rows[lst.SelectedIndex]["ORG_CONDITION"].ToString();
                }
                btnAddSysCriteria.Enabled = fltrRule.FilterString.Length == 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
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
                Match m = rxDateRule.Match(fltrRule.Controls[2].Text);
                frmSelectDate ofrmDate = new frmSelectDate(oTools, m.Success ? int.Parse(m.Groups[1].Value) : 0, 0);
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

        private string DateRuleText(DataRow oDr)
        {
            if (oDr["DATE_TYPE"].ToString() == "Current")
            {
                int iDays = oTools.ConvertToInt(oDr["DAYS"].ToString());
                return "Today" + (iDays == 0 ? "" : (iDays > 0 ? "+" : "") + iDays);
            }
            DateTime dt;
            if (oDr["DATE"] is DateTime)
                return ((DateTime)oDr["DATE"]).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            return DateTime.TryParse(oDr["DATE"].ToString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt)
                ? dt.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) : oDr["DATE"].ToString();
        }

        /// <summary>
        /// Value of the AnyOf operand on a user field: the users already in the value (dg, quoted) and
        /// the picked ones (LOGIN_NAME of dsUsers), each once, as "A, B, C".
        /// </summary>
        private int EnableMultiSelectUsers(ref DataSet dsUsers, string dg, string sFieldDesc, ref string strMsg)
        {
            try
            {
                List<string> lUsers = dg.Split(',').Select(s => s.Trim().Trim('\'').Trim()).Where(s => s.Length > 0).ToList();
                foreach (DataRow oDr in dsUsers.Tables[0].Rows)
                {
                    string sLogin = oDr["LOGIN_NAME"].ToString().Trim();
                    if (sLogin.Length > 0 && !lUsers.Contains(sLogin, StringComparer.OrdinalIgnoreCase))
                        lUsers.Add(sLogin);
                }
                fltrRule.Controls[2].Text = string.Join(", ", lUsers);
                return 1;
            }
            catch (Exception ex)
            {
                strMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// List-of-values fields (FIELD_TYPE 3) compare with the stored value: each "[ALIAS.FIELD] op
        /// N'text'" of a list value becomes "[ALIAS.FIELD] op LOV_INT_VALUE" where the list gives one.
        /// </summary>
        private int Correct_LOV_Value(ref string sQuery)
        {
            try
            {
                foreach (DataRow drLov in oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 3"))
                {
                    string sField = Regex.Escape("[" + drLov["TABLE_ALIAS"] + "." + drLov["FIELD_NAME"] + "]");
                    foreach (DataRow d in oDsFieldsDtls.Tables[1].Select("FIELD_ID = " + drLov["FIELD_ID"]))
                    {
                        if (d["LOV_INT_VALUE"] == DBNull.Value || d["LOV_INT_VALUE"].ToString().Trim().Length == 0)
                            continue;
                        string sValue = Regex.Escape(d["LOV_VALUE"].ToString().Replace("'", "''"));
                        sQuery = Regex.Replace(sQuery, "(" + sField + @"\s*(?:=|<>))\s*N?'" + sValue + "'",
                            "$1 " + oTools.ConvertToInt(d["LOV_INT_VALUE"].ToString()), RegexOptions.IgnoreCase);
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
                foreach (Match m in Regex.Matches(sQuery, @"N?'[^']*\(Date rule (\d+)\)'").Cast<Match>().Reverse())
                {
                    DataTable oDt = DlgDb.Query(oTools, "SELECT DATE_TYPE, DAYS, DATE FROM FOLDER_RULE_DATE WHERE RULE_ID = @p0", int.Parse(m.Groups[1].Value));
                    if (oDt.Rows.Count == 0)
                    {
                        MessageBox.Show("The date rule " + m.Groups[1].Value + " no longer exists. Please select the date again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                    string sDate;
                    if (oDt.Rows[0]["DATE_TYPE"].ToString() == "Current")
                        sDate = "CONVERT(DATE, DATEADD(DAY, " + oTools.ConvertToInt(oDt.Rows[0]["DAYS"].ToString()) + ", GETDATE()))";
                    else
                        sDate = "'" + DateRuleText(oDt.Rows[0]).Replace('/', '-') + "'";
                    sQuery = sQuery.Substring(0, m.Index) + sDate + sQuery.Substring(m.Index + m.Length);
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }
    }
}
