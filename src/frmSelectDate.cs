/*
 * A dialog that stores one date rule per RULE_ID in FOLDER_RULE_DATE: either a number of days
 * relative to the current date or a fixed date, plus a planning stage and plan date type when the
 * planning-template mode is on. On load it binds the stage combo to WBS_TASK_RULES, then either
 * copies an existing rule's row into the controls or, for RuleID 0, picks the next free ID as one
 * past the stored maximum. OK builds an update-or-insert statement for that ID, runs it through
 * Tools, copies the chosen days and date into the read-only properties and closes. The
 * three-argument constructor must be used, since every query and message title goes through
 * oTools.
 */
#region namespace declarations

using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Shared;

#endregion

namespace WelleRa
{
    public class frmSelectDate : Form
    {
        #region Declarations

        private Panel pnlPlanningTemplate;
        private RadioButton rdActualCompldDate;
        private RadioButton rdScheduledDate;
        private RadioButton rdPlannedCompldDate;
        private ComboBox cmbStageNanes;
        private Label lblPlanTemplate;
        private Panel pnlDate;
        private Label label3;
        private RadioButton rdActualDate;
        private RadioButton rdCurrentDate;
        private DateTimePicker dtpDate;
        private Button btnOk;
        private Button btnCancel;
        private NumericUpDown nNoofDays;
        private GroupBox gbDate;
        private GroupBox groupBox2;
        private Label label2;
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Private Field Members

        /// <summary>
        /// Stays -1 unless OK is clicked, so the caller can tell OK from Cancel or the close box.
        /// It becomes 1 before the save runs, so it is 1 even if the save then fails.
        /// </summary>
        private int iOkButtonClicked = -1;
        /// <summary>
        /// 1 shows the planning panel and saves stage and plan date type. Any other value shrinks
        /// the form and saves only the date fields.
        /// </summary>
        private int iIsPlanningTmplateDate = -1;


        /// <summary>
        /// this property is for  RULE_ID 
        /// </summary>
        private int iRuleID = 0;

        /// <summary>
        /// Set only by the three-argument constructor; the default constructor leaves it null.
        /// </summary>
        private Tools oTools = null;
        /// <summary>
        /// Copied from nNoofDays only when OK is clicked, so NumberOfDays returns "0" until then.
        /// </summary>
        private decimal iNoofDays = 0;
        /// <summary>
        /// Receives the error text from the Tools calls; it is shown when a call reports failure.
        /// </summary>
        private string sErr = string.Empty;
        /// <summary>
        /// One-element statement array reused by each query and by the save. Every query text
        /// passed to GetData starts with the "*," prefix.
        /// </summary>
        private string[] sSql = null;
        /// <summary>
        /// Remains DateTime.MinValue until the picker value changes or OK is clicked.
        /// </summary>
        private DateTime dSelecteddate = DateTime.MinValue;

        #endregion Private Field Members

        #region Properties Members
        /// <summary>
        /// sets and gets Number of  Days 
        /// </summary>
        public string NumberOfDays
        {
            // This text is spliced directly into the SQL built by btnOk_Click.
            get { return iNoofDays.ToString(); }

        }
        /// <summary>
        /// sets and/ or gets Selected date as <DateTime>
        /// </summary>
        public DateTime SelectedDate
        {
            get { return dSelecteddate; }

        }
        ///<summary>
        ///This property is used to get ButtonClicked Name 
        ///Ok Button
        ///</summary>
        public int OkButtonClicked
        {
            get { return iOkButtonClicked; }

        }
        /// <summary>
        /// sets and gets IsPlanningTmplateDate 
        /// </summary>
        public int IsPlanningTmplateDate
        {

            get { return iIsPlanningTmplateDate; }
            set { iIsPlanningTmplateDate = value; }


        }

        /// <summary>
        /// sets and gets RuleID 
        /// </summary>
        public int RuleID
        {

            get { return iRuleID; }
            set { iRuleID = value; }

        }

        #endregion Properties Members
        #region Constructors

        /// <summary>
        ///     Default Constructor
        /// </summary>
        public frmSelectDate()
        {
            InitializeComponent();
        }

        /// <summary>
        ///  Overloaded Constructor
        /// </summary>
        /// <param name="osTools"></param>
        /// <param name="iRuleiD"></param>
        /// <param name="IsPlanningTemplate"></param>
        public frmSelectDate(Tools osTools, int iRuleiD, int IsPlanningTemplate)
        {
            // The controls must exist before Load runs. The three values are assigned here so they
            // are in place before Load reads them when the form is shown.
            InitializeComponent();
            oTools = osTools;
            RuleID = iRuleiD;
            IsPlanningTmplateDate = IsPlanningTemplate;
        }


        /// <summary>
        /// This Method will Fill the rule descriptions from WBS_TASK_RULES to combobox
        /// </summary>
        private void FillTemplateMilestones()
        {
            // Errors are shown in a message box and not rethrown, so Load goes on with an empty
            // combo.
            try
            {
                DataSet ds = new DataSet();
                sSql = new string[1];

                sSql[0] = "*" + ',' + "SELECT DISTINCT RULE_DESCRIPTION FROM WBS_TASK_RULES ORDER BY RULE_DESCRIPTION";

                // GetData reports success with a result above zero. If there are no rows, the
                // combo is left unbound.
                if (oTools.GetData(oTools.Native, sSql, ref ds, ref sErr) > 0)
                {
                    if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                    {
                        // Binding to the view with RULE_DESCRIPTION as the display member lets
                        // Load select the stored stage by setting cmbStageNanes.Text.
                        cmbStageNanes.DataSource = ds.Tables[0].DefaultView;

                        cmbStageNanes.DisplayMember = "RULE_DESCRIPTION";

                    }
                }
                else
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
            catch (Exception Ex)
            {

                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        #endregion
        #region Events

        /// <summary>
        /// if user changes Current date then Disable the  Date Picker   and  Enable NumericUpDown 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdCurrentDate_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios sit in gbDate and each handler unchecks the other. Checking rdActualDate
            // runs its handler (picker on, days off), which unchecks rdCurrentDate and runs this
            // handler's first branch, giving the same enabled states.
            if (!rdCurrentDate.Checked)
            {

                dtpDate.Enabled = true;
                nNoofDays.Enabled = false;
            }
            else
            {
                nNoofDays.Enabled = true;
                dtpDate.Enabled = false;
                rdActualDate.Checked = false;
            }

        }
        /// <summary>
        ///  if user changes rdActualDate  then Disable the  NumericUpDown and  Enable Date Picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdActualDate_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdActualDate.Checked)
            {
                dtpDate.Enabled = false;
                nNoofDays.Enabled = true;
            }
            else
            {
                dtpDate.Enabled = true;
                nNoofDays.Enabled = false;
                rdCurrentDate.Checked = false;
            }

        }

        /// <summary>
        /// At the time Load if IsPlanningTmplateDate=1 show the Planning Template panel else set Size as 395, 252
        /// if RuleID>0 ==> select Rules data ;RuleID=0 ==> it is new FolderRule
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSelectDate_Load(object sender, EventArgs e)
        {
            // Every exception in Load is shown in a message and disables OK. The steps after the
            // failing one are skipped.
            try
            {
                DataSet dsrules = new DataSet();

                FillTemplateMilestones();

                // A positive RuleID is an existing rule. Its stored row, if any, overrides the
                // designer defaults: Planned and Current checked.
                if (RuleID > 0)
                {
                    if (iIsPlanningTmplateDate == 1)
                    {
                        pnlPlanningTemplate.Visible = true;

                    }
                    else
                    {
                        // Without the planning template, the form is shrunk to 395x252 instead of
                        // making the planning panel visible.
                        this.Size = new System.Drawing.Size(395, 252);
                    }
                    sSql = new string[1];

                    sSql[0] = "*" + ',' + "SELECT * FROM FOLDER_RULE_DATE WHERE RULE_ID = " + iRuleID;

                    if (oTools.GetData(oTools.Native, sSql, ref dsrules, ref sErr) > 0)
                    {
                        if (dsrules != null && dsrules.Tables.Count != 0 && dsrules.Tables[0].Rows.Count != 0)
                        {
                            // DBNull also converts to an empty string, so a null stage clears the
                            // selection.
                            if (dsrules.Tables[0].Rows[0]["PLAN_STAGE"].ToString() != string.Empty)
                                cmbStageNanes.Text = dsrules.Tables[0].Rows[0]["PLAN_STAGE"].ToString();
                            else
                                cmbStageNanes.SelectedIndex = -1;

                            // The comparisons are exact and case-sensitive. A value other than
                            // Planned, Scheduled or Actual leaves the plan radios as they are.
                            if (dsrules.Tables[0].Rows[0]["PLAN_DATE_TYPE"].ToString().Equals("Planned"))
                            {
                                rdPlannedCompldDate.Checked = true;
                                rdScheduledDate.Checked = false;
                                rdActualCompldDate.Checked = false;


                            }
                            else if (dsrules.Tables[0].Rows[0]["PLAN_DATE_TYPE"].ToString().Equals("Scheduled"))
                            {
                                rdPlannedCompldDate.Checked = false;
                                rdScheduledDate.Checked = true;
                                rdActualCompldDate.Checked = false;
                            }
                            else if (dsrules.Tables[0].Rows[0]["PLAN_DATE_TYPE"].ToString().Equals("Actual"))
                            {
                                rdPlannedCompldDate.Checked = false;
                                rdScheduledDate.Checked = false;
                                rdActualCompldDate.Checked = true;
                            }

                            // A DATE_TYPE other than Current or Actual keeps the designer default,
                            // with Current checked and zero days.
                            if (dsrules.Tables[0].Rows[0]["DATE_TYPE"].ToString().Equals("Current"))
                            {
                                rdCurrentDate.Checked = true;

                                if (dsrules.Tables[0].Rows[0]["DAYS"].ToString() != string.Empty)
                                    nNoofDays.Value = Convert.ToDecimal(dsrules.Tables[0].Rows[0]["DAYS"].ToString());

                            }
                            else if (dsrules.Tables[0].Rows[0]["DATE_TYPE"].ToString().Equals("Actual"))
                            {
                                rdActualDate.Checked = true;

                                if (dsrules.Tables[0].Rows[0]["DATE"].ToString() != string.Empty)
                                    dtpDate.Value = Convert.ToDateTime(dsrules.Tables[0].Rows[0]["DATE"].ToString());
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    //For new Rule
                    if (iIsPlanningTmplateDate == 1)
                    {
                        pnlPlanningTemplate.Visible = true;

                    }
                    else
                    {
                        this.Size = new System.Drawing.Size(395, 252);
                    }

                    sSql = new string[1];
                    // A new rule takes the row with the highest RULE_ID and uses the next number.
                    // For example, a stored maximum of 41 gives RuleID 42.
                    sSql[0] = "*" + ',' + "SELECT * FROM FOLDER_RULE_DATE WHERE RULE_ID = (SELECT MAX(RULE_ID) FROM FOLDER_RULE_DATE)";

                    if (oTools.GetData(oTools.Native, sSql, ref dsrules, ref sErr) > 0)
                    {
                        if (dsrules != null && dsrules.Tables.Count != 0 && dsrules.Tables[0].Rows.Count != 0)
                        {
                            if (dsrules.Tables[0].Rows[0]["RULE_ID"].ToString() != string.Empty)
                            {
                                // RuleID and iRuleID are the same field, so either assignment sets
                                // the ID used by the save.
                                RuleID = Convert.ToInt32(dsrules.Tables[0].Rows[0]["RULE_ID"].ToString()) + 1;
                            }
                        }
                        else if (dsrules.Tables[0].Rows.Count == 0)
                        {
                            // An empty table makes the sub-select return NULL, so no row matches
                            // and numbering starts at 1.
                            iRuleID = 1;
                        }
                    }
                    else
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }

                CWEIManager oChk = null;

                string sWhere = string.Empty;
                object oFr = null;

                // Runs after either branch. The manager gets the shared Tools object, this
                // module's name, the form's name, the form itself and an empty where-string.
                oChk = new CWEIManager(ref oTools);
                oFr = this;

                sWhere = string.Empty;

                oChk.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name.ToString(), ref oFr, ref sWhere);

            }
            catch (Exception Ex)
            {
                // OK is disabled after any load failure, so a partly filled form cannot be saved.
                btnOk.Enabled = false;
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// if user click Cancel buton then form close automatically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing here leaves OkButtonClicked at -1, and NumberOfDays and SelectedDate keep
            // their defaults unless the picker changed.
            Close();
        }

        /// <summary>
        /// if user click Ok button then set iOkButtonClicked=1 

        /// if iIsPlanningTmplateDate==0 Insert Or update the date data into FOLDER_RULE_DATE else insert or update the date and plan data into FOLDER_RULE_DATE

        /// Asssign iNoofDays,dSelecteddate ,and close the Form 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Set before the try block, so it stays 1 whether or not the statement succeeds.
            iOkButtonClicked = 1;

            try
            {
                // These copies are what the caller reads through NumberOfDays and SelectedDate
                // after the dialog closes.
                iNoofDays = nNoofDays.Value;
                dSelecteddate = dtpDate.Value;

                string[] ssSQL = new string[1];

                if (IsPlanningTmplateDate == 1)
                {

                    sSql = new string[1];

                    // Apostrophes are doubled so the stage text stays inside its N'...' literal;
                    // O'Neil becomes O''Neil.
                    string sStageName = cmbStageNanes.Text.Replace("'", "''");

                    // One batch: update the row if the RULE_ID exists, else insert it. For stage
                    // X, Planned, Current and 5 days with ID 7, the batch ends with VALUES
                    // (7,N'X',N'Planned','Current',NULL,5).
                    sSql[0] = "IF EXISTS (SELECT 1 FROM FOLDER_RULE_DATE WHERE RULE_ID = " + iRuleID + " ) " +
                            "UPDATE FOLDER_RULE_DATE SET PLAN_STAGE=N'" + sStageName + "'," +
                              "PLAN_DATE_TYPE= N'";

                    // Actual wins over Planned, and Scheduled is used when neither is checked. The
                    // same choice is repeated for the insert part below.
                    sSql[0] += (rdActualCompldDate.Checked) ? "Actual'," : ((rdPlannedCompldDate.Checked) ? "Planned'," : "Scheduled',");

                    // The date is written as yyyy/MM/dd with en-US formatting, so the separator is
                    // a slash whatever the user's culture. In the Actual case the update sets DATE
                    // but leaves DAYS as stored.
                    sSql[0] += "DATE_TYPE=N'" + ((rdCurrentDate.Checked) ? "Current',DATE=NULL,DAYS=" + NumberOfDays.ToString() :
                    "Actual',DATE=N'" + dSelecteddate.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US")) + "' ") +
                            " WHERE RULE_ID = " + iRuleID + " " +
                            "ELSE INSERT INTO  FOLDER_RULE_DATE " +
                            "(RULE_ID,PLAN_STAGE,PLAN_DATE_TYPE,DATE_TYPE,DATE,DAYS) " +
                            "VALUES (" + iRuleID + ",N'" + sStageName + "',N'";

                    sSql[0] += (rdActualCompldDate.Checked) ? "Actual'," : ((rdPlannedCompldDate.Checked) ? "Planned'," : "Scheduled',");


                    // The insert stores NULL for DATE with Current, and 0 for DAYS with Actual.
                    sSql[0] += (rdCurrentDate.Checked) ? "'Current',NULL," + NumberOfDays.ToString() + ")" : "'Actual',N'" + dSelecteddate.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US")) + "',0)";


                }
                else
                {

                    sSql = new string[1];

                    // Without the planning template, the update changes only DATE_TYPE, DATE and
                    // DAYS, keeping any stored stage and plan date type. The insert below writes
                    // NULL for both.
                    sSql[0] = "IF EXISTS (SELECT 1 FROM FOLDER_RULE_DATE WHERE RULE_ID = " + iRuleID + " ) " +
                            "UPDATE FOLDER_RULE_DATE SET " +
                             "DATE_TYPE=N'";


                    sSql[0] += (rdCurrentDate.Checked) ? "Current',DATE=NULL,DAYS=" + NumberOfDays.ToString() :
                    "Actual',DATE=N'" + dSelecteddate.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US")) + "' ";


                    sSql[0] += " WHERE RULE_ID = " + iRuleID + " " +
                            "ELSE INSERT INTO  FOLDER_RULE_DATE " +
                            "(RULE_ID,PLAN_STAGE,PLAN_DATE_TYPE,DATE_TYPE,DATE,DAYS) " +
                            "VALUES (" + iRuleID + ",NULL,NULL,";

                    sSql[0] += (rdCurrentDate.Checked) ? "'Current',NULL," + NumberOfDays.ToString() + ")" : "'Actual',N'" + dSelecteddate.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US")) + "',0)";

                }


                // ExecuteSQL reports failure with a negative result. The error is shown, but the
                // form still closes on the next line.
                if (oTools.ExecuteSQL(oTools.Native, sSql, ref ssSQL, ref sErr) < 0)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Close();

            }
            catch (Exception ex)
            {
                // An exception skips Close, so the dialog stays open with OkButtonClicked already
                // 1.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// if user changes date from DatePicker then also change dSelecteddate simultaneously
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            // Keeps SelectedDate in step with the picker, including when Load sets a stored date.
            dSelecteddate = dtpDate.Value;
        }

        /// <summary>
        /// if user closes the form then Close  the Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSelectDate_FormClosing(object sender, FormClosingEventArgs e)
        {
            Close();
        }
        #endregion Events

        #region Disposing methods
        protected override void Dispose(bool disposing)
        {
            // Same disposal pattern as the other forms: the component container is disposed only
            // on an explicit Dispose and only if it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectDate));
            this.pnlPlanningTemplate = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblPlanTemplate = new System.Windows.Forms.Label();
            this.rdActualCompldDate = new System.Windows.Forms.RadioButton();
            this.cmbStageNanes = new System.Windows.Forms.ComboBox();
            this.rdScheduledDate = new System.Windows.Forms.RadioButton();
            this.rdPlannedCompldDate = new System.Windows.Forms.RadioButton();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.gbDate = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rdCurrentDate = new System.Windows.Forms.RadioButton();
            this.rdActualDate = new System.Windows.Forms.RadioButton();
            this.nNoofDays = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlPlanningTemplate.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.gbDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nNoofDays)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPlanningTemplate
            // 
            this.pnlPlanningTemplate.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.pnlPlanningTemplate, "pnlPlanningTemplate");
            this.pnlPlanningTemplate.Name = "pnlPlanningTemplate";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblPlanTemplate);
            this.groupBox2.Controls.Add(this.rdActualCompldDate);
            this.groupBox2.Controls.Add(this.cmbStageNanes);
            this.groupBox2.Controls.Add(this.rdScheduledDate);
            this.groupBox2.Controls.Add(this.rdPlannedCompldDate);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblPlanTemplate
            // 
            resources.ApplyResources(this.lblPlanTemplate, "lblPlanTemplate");
            this.lblPlanTemplate.Name = "lblPlanTemplate";
            // 
            // rdActualCompldDate
            // 
            resources.ApplyResources(this.rdActualCompldDate, "rdActualCompldDate");
            this.rdActualCompldDate.Name = "rdActualCompldDate";
            this.rdActualCompldDate.UseVisualStyleBackColor = true;
            // 
            // cmbStageNanes
            // 
            this.cmbStageNanes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStageNanes.FormattingEnabled = true;
            resources.ApplyResources(this.cmbStageNanes, "cmbStageNanes");
            this.cmbStageNanes.Name = "cmbStageNanes";
            // 
            // rdScheduledDate
            // 
            resources.ApplyResources(this.rdScheduledDate, "rdScheduledDate");
            this.rdScheduledDate.Name = "rdScheduledDate";
            this.rdScheduledDate.UseVisualStyleBackColor = true;
            // 
            // rdPlannedCompldDate
            // 
            resources.ApplyResources(this.rdPlannedCompldDate, "rdPlannedCompldDate");
            this.rdPlannedCompldDate.Checked = true;
            this.rdPlannedCompldDate.Name = "rdPlannedCompldDate";
            this.rdPlannedCompldDate.TabStop = true;
            this.rdPlannedCompldDate.UseVisualStyleBackColor = true;
            // 
            // pnlDate
            // 
            this.pnlDate.Controls.Add(this.gbDate);
            this.pnlDate.Controls.Add(this.btnCancel);
            this.pnlDate.Controls.Add(this.btnOk);
            resources.ApplyResources(this.pnlDate, "pnlDate");
            this.pnlDate.Name = "pnlDate";
            // 
            // gbDate
            // 
            this.gbDate.Controls.Add(this.label2);
            this.gbDate.Controls.Add(this.label1);
            this.gbDate.Controls.Add(this.rdCurrentDate);
            this.gbDate.Controls.Add(this.rdActualDate);
            this.gbDate.Controls.Add(this.nNoofDays);
            this.gbDate.Controls.Add(this.label3);
            this.gbDate.Controls.Add(this.dtpDate);
            resources.ApplyResources(this.gbDate, "gbDate");
            this.gbDate.Name = "gbDate";
            this.gbDate.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rdCurrentDate
            // 
            resources.ApplyResources(this.rdCurrentDate, "rdCurrentDate");
            this.rdCurrentDate.Checked = true;
            this.rdCurrentDate.Name = "rdCurrentDate";
            this.rdCurrentDate.TabStop = true;
            this.rdCurrentDate.UseVisualStyleBackColor = true;
            this.rdCurrentDate.CheckedChanged += new System.EventHandler(this.rdCurrentDate_CheckedChanged);
            // 
            // rdActualDate
            // 
            resources.ApplyResources(this.rdActualDate, "rdActualDate");
            this.rdActualDate.Name = "rdActualDate";
            this.rdActualDate.UseVisualStyleBackColor = true;
            this.rdActualDate.CheckedChanged += new System.EventHandler(this.rdActualDate_CheckedChanged);
            // 
            // nNoofDays
            // 
            resources.ApplyResources(this.nNoofDays, "nNoofDays");
            this.nNoofDays.Maximum = new decimal(new int[] {
            36500,
            0,
            0,
            0});
            this.nNoofDays.Minimum = new decimal(new int[] {
            36500,
            0,
            0,
            -2147483648});
            this.nNoofDays.Name = "nNoofDays";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // dtpDate
            // 
            resources.ApplyResources(this.dtpDate, "dtpDate");
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmSelectDate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDate);
            this.Controls.Add(this.pnlPlanningTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectDate";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectDate_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectDate_Load);
            this.pnlPlanningTemplate.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlDate.ResumeLayout(false);
            this.gbDate.ResumeLayout(false);
            this.gbDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nNoofDays)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
