/*
 * A Windows Forms dialog loads an explorer folder's stored rule condition into a DevExpress
 * FilterControl and sets up its controls for one of three cases: the folder uses a system
 * criterion, a custom rule, or a free-form filter. The constructors store the shared Tools plus an
 * optional folder id, folder type and genealogy key. The Load event sets read-only or edit mode
 * from iManage and calls LoadRuleDefaults, then LoadFilterCriteria. It then enables buttons from
 * the resulting filter string and criteria text. LoadFilterCriteria fetches five result sets in
 * one GetData call and parses the stored condition into oDtLoadRules through BuildRuleTable. It
 * then uses those rows to strip clauses on custom properties that oDsCustomProp does not list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Shared;

namespace WelleRa
{
    public partial class frmCreateRuleExplorer : System.Windows.Forms.Form
    {

        #region  Windows Form Designer Code

        /// <summary>
        /// With no Tools and iFolderID left at 0, LoadFilterCriteria takes its early return and the
        /// form opens in create mode with content mode index 2.
        /// </summary>
        public frmCreateRuleExplorer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the caller's Tools reference. The folder id stays 0, so no stored folder is
        /// loaded.
        /// </summary>
        public frmCreateRuleExplorer(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// A positive iFldID makes LoadFilterCriteria load that folder's row and switch the form to
        /// update mode.
        /// </summary>
        public frmCreateRuleExplorer(ref Tools roTools, int iFldID, int iFldType)
        {
            InitializeComponent();
            oTools = roTools;
            iFolderID = iFldID;
            iFolderType = iFldType;
        }

        /// <summary>
        /// Same as the three-argument form, and also stores iGenKey in iSelectedGenealogyID, which
        /// otherwise stays -1.
        /// </summary>
        public frmCreateRuleExplorer(ref Tools roTools, int iFldID, int iFldType, int iGenKey)
        {
            InitializeComponent();
            oTools = roTools;
            iFolderID = iFldID;
            iFolderType = iFldType;
            iSelectedGenealogyID = iGenKey;
        }

        #endregion

        #region  Class Variables

        /// <summary>
        /// Repository editors created with the form. Of these, only riBtnGen gets a handler in the
        /// shown code, attached in the Load event.
        /// </summary>
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbStatus = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbOriginType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbCategory = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCbGen = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCBCorrType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiYesNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riBtnGen = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riCbTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiBtnLogin = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiBtnLov = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiBtnCustCode = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiSelectDate = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumber = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiString = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiSelection = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiLov = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiBtnCustomLov = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        private string RuleTextLabel = string.Empty;

        int iRet = -1;
        DataSet oDsGenealogy = new DataSet();
        DataSet oDsCustomProp = new DataSet();
        DataSet oDsFieldsDtls = new DataSet();
        /// <summary>
        /// Receives the five result tables from LoadFilterCriteria in query order: 0 folder row, 1
        /// and 2 user and group publish counts, 3 matching criteria count, 4 descendant folders.
        /// </summary>
        DataSet oDsTemp = new DataSet();
        DataSet oDsRuleExtendErr = new DataSet();
        Tools oTools = null;
        int iFolderID = 0;
        int iParentFolderID = 0;
        int iFolderType = 0;
        int iRuleID = 0;
        /// <summary>
        /// Stays "create" unless LoadFilterCriteria finds a row for iFolderID, which sets it to
        /// "update".
        /// </summary>
        private string sOpeartion = string.Empty;
        string sGenVal = string.Empty;
        int iSelectedGenealogyID = -1;
        string sSelFieldName = string.Empty;
        string sSelFieldDesc = string.Empty;
        string sSelOperand = string.Empty;
        string sOldFolderName = string.Empty;
        /// <summary>
        /// The filter string as it stood when Load finished. It is set in Load's finally block, so
        /// it is recorded even when loading throws.
        /// </summary>
        string sLoadFilterString = string.Empty;
        string sValidatedQuery = string.Empty;
        private bool bFolderNameChanged = false;
        string sGenoCode = string.Empty;
        /// <summary>
        /// Public so it can be set before the form loads. iManage equal to 1 turns the form
        /// read-only in the Load event.
        /// </summary>
        public int iFolderSubType = -1;
        public int iManage = -1;

        /// <summary>
        /// Filled from the folder row's FOLDER_TYPE and FOLDER_SUB_TYPE when a stored folder is
        /// loaded.
        /// </summary>
        int iObjectType = -1;
        int iObjectSubType = -1;
        /// <summary>
        /// Starts with no columns, so the first BuildRuleTable call builds it. It then holds one
        /// row per clause of the stored condition.
        /// </summary>
        System.Data.DataTable oDtLoadRules = new System.Data.DataTable();
        System.Data.DataTable oDtSaveRules = new System.Data.DataTable();
        /// <summary>
        /// Stays -1 when the folder has neither a criterion id nor a custom rule id.
        /// </summary>
        int iRuleType = -1; // 0 = Custom System Criteria, 1 = Custom Rule
        /// <summary>
        /// The CUSTOM_RULE_QUERY text of the folder's custom rule, when it has one.
        /// </summary>
        string sCustRuleQuery = string.Empty;

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private DevExpress.XtraEditors.FilterControl fltrRule;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblFolderName;
        private System.Windows.Forms.TextBox txtbxFolderName;
        private System.Windows.Forms.ComboBox cmbShowPFContentsMode;
        private Panel panel1;
        private Label label1;
        private TextBox txtSysCriteria;
        private Button btnDelSysCriteria;
        private Button btnAddSysCriteria;
        private CheckBox chkExtend;
        private Button btnRuleCopy;
        private CheckBox chkDisplayCount;
        private Label lblRemarks;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;
        private void frmCreateRuleExplorer_Load(object sender, System.EventArgs e)
        {
            try
            {
                // iManage 1 gives a view-only dialog: the name can't be edited and OK and Clear
                // are disabled.
                if (iManage == 1)
                {
                    txtbxFolderName.ReadOnly = true;
                    cmbShowPFContentsMode.Enabled = false;
                    btnOK.Enabled = false;
                    btnClear.Enabled = false;
                }
                else
                {
                    txtbxFolderName.ReadOnly = false;
                    cmbShowPFContentsMode.Enabled = true;
                    btnOK.Enabled = true;
                    btnClear.Enabled = true;
                }
                // Reset to create. LoadFilterCriteria switches it to update when it finds the
                // folder row.
                sOpeartion = "create";
                LoadRuleDefaults();
                // Must run before the checks below, which read the filter string and criteria text
                // it sets.
                LoadFilterCriteria();
                // These two checks run after LoadFilterCriteria and overwrite any Enabled value it
                // gave btnAddSysCriteria and btnRuleCopy. A non-empty filter blocks adding a
                // system criterion, and a named criterion blocks rule copy.
                if (fltrRule.FilterString.Length > 0)
                {
                    btnAddSysCriteria.Enabled = false;
                }
                else
                    btnAddSysCriteria.Enabled = true;
                if (txtSysCriteria.Text.Length > 0)
                {
                    btnRuleCopy.Enabled = false;
                }
                else
                    btnRuleCopy.Enabled = true;
                // The handler is attached once per Load, after the defaults and filter are in
                // place.
                riBtnGen.Click += new EventHandler(riBtnGen_Click);
                // Snapshot of the folder name as it stands after loading.
                sOldFolderName = txtbxFolderName.Text;
                Shared.CWEIManager W3DMySelf = new Shared.CWEIManager(ref oTools);
                object W3Ref = this;
                string W3WhereToHang = string.Empty;
                // Registers this form with CWEIManager under the executing module's name and the
                // form name. A result other than 1 leads to no action.
                if (!(W3DMySelf.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref W3Ref, ref W3WhereToHang) == 1))
                {
                }
            }
            catch (System.Exception exc)
            {
                // The logging call has its own catch, so a failing ErrorLog (for example with
                // oTools null) cannot escape Load.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Utilities");
                }
                catch
                {
                }
            }
            finally
            {
                // In finally, so the snapshot reflects whatever filter the steps above managed to
                // set.
                sLoadFilterString = fltrRule.FilterString;
            }
        }

        //Builds the rule table from the stored filter string
        private void BuildRuleTable(string sRuleStr, ref DataTable oDt)
        {
            string sLhsStr = string.Empty;
            DataRow oDr = null;
            int iSLno = 0;

            try
            {
                // A table that already has columns is left untouched. Through the ref parameter, a
                // new table replaces the caller's field only on the first call.
                if (oDt != null && oDt.Columns.Count > 0)
                    return;

                // CONDITION is the whole clause. APPEND_OPERATOR is the connector that joined it
                // to the previous clause, and SL_NO is its 1-based position.
                oDt = new DataTable();
                oDt.Columns.Add("CONDITION", typeof(string));
                oDt.Columns.Add("OPERATOR", typeof(string));
                oDt.Columns.Add("FIELD", typeof(string));
                oDt.Columns.Add("VALUE", typeof(string));
                oDt.Columns.Add("APPEND_OPERATOR", typeof(string));
                oDt.Columns.Add("SL_NO", typeof(int));
                oDt.AcceptChanges();

                // An empty rule string gives the schema with no rows.
                if (sRuleStr.Length == 0)
                    return;
                // Each connector becomes the split marker #TG# plus a code tag. " Not And " and "
                // Not Or " go first, because replacing " And " first would leave " Not" stranded
                // on the left clause.
                sRuleStr = sRuleStr.Replace(" Not And ", "#TG##TG1#");
                sRuleStr = sRuleStr.Replace(" Not Or ", "#TG##TG2#");
                sRuleStr = sRuleStr.Replace(" Or ", "#TG##TG3#");
                sRuleStr = sRuleStr.Replace(" And ", "#TG##TG4#");

                // Only parentheses with spaces on both sides are removed here. Parentheses
                // touching the clause text are trimmed per clause below.
                sRuleStr = sRuleStr.Replace(" ( ", "");
                sRuleStr = sRuleStr.Replace(" ) ", "");

                sLhsStr = "#TG#";
                // For example, "[A] = 1 And [B] = 2" becomes "[A] = 1#TG##TG4#[B] = 2" and splits
                // into "[A] = 1" and "#TG4#[B] = 2". So every clause but the first carries its
                // connector tag.
                string[] sArrStr = sRuleStr.Split(new string[] { "#TG#" }, System.StringSplitOptions.RemoveEmptyEntries);

                int iPos = 0;
                for (int i = 0; i < sArrStr.Length; i++)
                {
                    oDr = oDt.NewRow();
                    sRuleStr = sArrStr[i];

                    // The tag tells which connector preceded this clause. The first clause has
                    // none, so its APPEND_OPERATOR is "".
                    if (sRuleStr.Contains("#TG1#"))
                    {
                        oDr["APPEND_OPERATOR"] = " Not And ";
                        sRuleStr = sRuleStr.Replace("#TG1#", "");
                    }
                    else if (sRuleStr.Contains("#TG2#"))
                    {
                        oDr["APPEND_OPERATOR"] = " Not Or ";
                        sRuleStr = sRuleStr.Replace("#TG2#", "");
                    }
                    else if (sRuleStr.Contains("#TG3#"))
                    {
                        oDr["APPEND_OPERATOR"] = " Or ";
                        sRuleStr = sRuleStr.Replace("#TG3#", "");
                    }
                    else if (sRuleStr.Contains("#TG4#"))
                    {
                        oDr["APPEND_OPERATOR"] = " And ";
                        sRuleStr = sRuleStr.Replace("#TG4#", "");
                    }
                    else
                    {
                        oDr["APPEND_OPERATOR"] = "";
                    }
                    try
                    {
                        // Drops one leading "(" and one trailing ")". If a piece is empty after
                        // tag removal, Substring throws and the catch keeps it as it is.
                        if (sRuleStr.Substring(0, 1) == "(")
                        {
                            sRuleStr = sRuleStr.Substring(1, sRuleStr.Length - 1);
                        }
                        if (sRuleStr.Substring(sRuleStr.Length - 1, 1) == ")")
                        {
                            // Condition not like
                            //[PART_MASTER.REVISION_NO] In('A', 'B', 'C')
                            if (sRuleStr.Contains("] In (") || sRuleStr.Contains("] Not In ("))
                            {
                                // An In list already ends in ")", so only a doubled "))" loses its
                                // last character. For example, "[F] In ('A', 'B')" keeps its
                                // closing parenthesis.
                                if (sRuleStr.Substring(sRuleStr.Length - 2, 2) == "))")
                                {
                                    sRuleStr = sRuleStr.Substring(0, sRuleStr.Length - 1);
                                }
                            }
                            else
                            {
                                sRuleStr = sRuleStr.Substring(0, sRuleStr.Length - 1);
                            }

                        }
                    }
                    catch
                    { }
                    // CONDITION keeps the clause text before it is split into field, operator and
                    // value. LoadFilterCriteria matches this text when it removes clauses.
                    oDr["CONDITION"] = sRuleStr;

                    // Handles "Not [F] In (...)". After "Not " is cut, the field is the text up to
                    // the first space, and "In " is stripped from the rest. For example, "Not [F]
                    // In ('A', 'B')" gives FIELD "[F]" and VALUE "('A', 'B')".
                    if (sRuleStr.Length >= 4 && sRuleStr.Substring(0, 4) == "Not ")
                    {
                        oDr["OPERATOR"] = "Not <<>> In";
                        sRuleStr = sRuleStr.Substring(4, sRuleStr.Length - 4);

                        // This path has no inner try. A clause with no space, or a remainder
                        // shorter than three characters, throws into the outer catch, which shows
                        // the message and adds none of the remaining clauses.
                        iPos = sRuleStr.IndexOf(" ");
                        sLhsStr = sRuleStr.Substring(0, iPos);
                        oDr["FIELD"] = sLhsStr.Trim().Replace("(", "").Replace(")", "");
                        // Replace removes every occurrence of the field text, not just the leading
                        // one, before the rest is trimmed.
                        sRuleStr = sRuleStr.Replace(sLhsStr, "").Trim();
                        if (sRuleStr.Substring(0, 3) == "In ")
                            sRuleStr = sRuleStr.Substring(3, sRuleStr.Length - 3);
                        oDr["VALUE"] = sRuleStr.Trim();

                    }
                    else
                    {
                        try
                        {
                            iPos = sRuleStr.IndexOf(" ");
                            sLhsStr = sRuleStr.Substring(0, iPos);
                            oDr["FIELD"] = sLhsStr.Trim().Replace("(", "").Replace(")", "");
                            sRuleStr = sRuleStr.Replace(sLhsStr, "").Trim();

                            // The null tests need an exact match of the remainder and leave VALUE
                            // unset.
                            if (sRuleStr == "Is Not Null")
                            {
                                oDr["OPERATOR"] = "Is Not Null";
                            }
                            else if (sRuleStr == "Is Null")
                            {
                                oDr["OPERATOR"] = "Is Null";
                            }
                            else if (sRuleStr.Length >= 8 && sRuleStr.Substring(0, 8) == "Not Like")
                            {
                                oDr["OPERATOR"] = "Not Like";
                                sRuleStr = sRuleStr.Substring(8, sRuleStr.Length - 8).Trim();

                                oDr["VALUE"] = sRuleStr.Trim();
                            }
                            else
                            {
                                try
                                {
                                    // The operator is taken as the text before the next space and
                                    // the value as the rest. For example, "[F] = 'X'" leaves "=
                                    // 'X'", so the value is "'X'" and the operator "=". A
                                    // remainder with no space throws, and the catch leaves
                                    // OPERATOR and VALUE unset.
                                    iPos = sRuleStr.IndexOf(" ");
                                    sLhsStr = sRuleStr.Substring(iPos, sRuleStr.Length - iPos);
                                    oDr["VALUE"] = sLhsStr.Trim();
                                    sRuleStr = sRuleStr.Replace(sLhsStr, "").Trim();
                                    oDr["OPERATOR"] = sRuleStr;
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                        }
                        catch (System.Exception)
                        { }
                    }
                    // SL_NO counts clauses in split order starting at 1.
                    iSLno = iSLno + 1;

                    oDr["SL_NO"] = iSLno;
                    oDt.Rows.Add(oDr);
                }
            }
            catch (System.Exception exc)
            {
                // Shows the error. Rows added before the failure stay in the table.
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //To get the selected filter criteria
        private void LoadFilterCriteria()
        {
            try
            {
                // Hidden by default. It is shown below only when the folder has descendant
                // folders.
                chkExtend.Visible = false;
                // Without a stored folder the form stays in create mode. Index 2 is the same index
                // that MANUALY_ADDED_ONLY 0 maps to below.
                if (iFolderID < 1)
                {
                    cmbShowPFContentsMode.SelectedIndex = 2;
                    return;
                }
                string[] oQry = new string[5];
                string sQryStr = string.Empty;
                int iPFManual;

                sOpeartion = "create";

                // All five queries go to one GetData call, and the code below reads the results
                // back by table index in this order. Table 0 is the folder row, left-joined to its
                // criterion and custom rule only when those ids are positive. ENT_VISIBILITY falls
                // back to 1.
                oQry[0] = "*, SELECT ORG_CONDITION,RULE_DESC, IS_PUBLISHED_FOLDER,FOLDER_NAME,PARENT_FOLDER_ID, SOURCE_FOLDER_ID,MANUALY_ADDED_ONLY " +
                          " ,EF.CRITERIA_ID,PCC.CRITERIA_NAME,EF.CUSTOM_RULE_ID , PCR.CUSTOM_RULE_NAME,PCR.CUSTOM_RULE_QUERY" +
                          ",EF.FOLDER_TYPE,EF.FOLDER_SUB_TYPE,EF.DISPLAY_COUNT,ISNULL(PCC.ENT_VISIBILITY,1) ENT_VISIBILITY FROM EXPLORER_FOLDER EF" +
                          " LEFT JOIN PF_CUSTOM_CRITERIA PCC ON PCC.CRITERIA_ID=EF.CRITERIA_ID AND ISNULL(EF.CRITERIA_ID,0) > 0 " +
                          " LEFT JOIN PF_CUSTOM_RULES PCR ON PCR.CUSTOM_RULE_ID=EF.CUSTOM_RULE_ID AND ISNULL(EF.CUSTOM_RULE_ID,0) >0 " +
                          " WHERE FOLDER_ID=" + iFolderID;

                // Counts direct publish entries for the current login. Single quotes in the login
                // name are doubled before it is embedded.
                oQry[1] = "*, SELECT count(*) as Count FROM PUBLISH_FOLDER_USER " +
                          "WHERE FOLDER_ID=" + iFolderID + "AND LOGIN_NAME=N'" + oTools.LoginName.ToString().Replace("'", "''") + "'";
                // Counts publish entries reaching the current login through its group memberships.
                oQry[2] = "*, SELECT count(*) as Count " +
                          "FROM PUBLISH_FOLDER_GROUP PG INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = PG.GROUP_CODE   INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME" +
                          "  WHERE PG.FOLDER_ID=" + iFolderID + "AND UIG.LOGIN_NAME=N'" + oTools.LoginName.ToString().Replace("'", "''") + "'";
                // Counts custom criteria for the folder's object type. Subtypes match when both
                // are equal and positive, or when both are zero or null.
                oQry[3] = "*, SELECT COUNT(PF.CRITERIA_ID) CNT FROM PF_CUSTOM_CRITERIA PF INNER JOIN EXPLORER_FOLDER EF ON EF.FOLDER_TYPE=PF.OBJECT_TYPE AND " +
                          "((EF.FOLDER_SUB_TYPE>0 AND EF.FOLDER_SUB_TYPE=PF.OBJECT_SUB_TYPE) OR  ( ISNULL(EF.FOLDER_SUB_TYPE,0)=0 AND ISNULL(PF.OBJECT_SUB_TYPe,0)=0))  WHERE EF.FOLDER_ID=" + iFolderID;

                // A recursive query that walks PARENT_FOLDER_ID links downward and returns every
                // descendant of the folder, excluding the folder itself.
                oQry[4] = string.Format(@"*, WITH TREETABLE (FOLDER_ID  )AS 
                        ( 
                            SELECT FOLDER_ID
                            FROM EXPLORER_FOLDER WHERE FOLDER_ID= {0}
                            UNION ALL 
                          SELECT WD.FOLDER_ID
                          FROM EXPLORER_FOLDER AS WD   
                          INNER JOIN TREETABLE TT ON TT.FOLDER_ID=WD.PARENT_FOLDER_ID  
                        ) 
                        SELECT * FROM TREETABLE WHERE FOLDER_ID<> {0}", iFolderID);

                // This local iRet hides the class field of the same name. A return of 1 is treated
                // as success.
                int iRet = oTools.GetData(oTools.Native, oQry, ref oDsTemp, ref sQryStr);

                if (iRet != 1)
                {
                    // On failure the form keeps its create-mode state and shows message M_6116.
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_6116"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // A folder row exists, so the form edits an existing folder.
                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                    {
                        sOpeartion = "update";
                        // The stored condition goes into the filter control and is also parsed
                        // into oDtLoadRules for the clause removal below.
                        fltrRule.FilterString = oDsTemp.Tables[0].Rows[0]["ORG_CONDITION"].ToString();
                        BuildRuleTable(oDsTemp.Tables[0].Rows[0]["ORG_CONDITION"].ToString(), ref oDtLoadRules);
                        // Rows in table 4 mean the folder has descendants, which makes the extend
                        // option available.
                        if (oDsTemp.Tables.Count > 4 && oDsTemp.Tables[4].Rows.Count > 0)
                        {
                            chkExtend.Visible = true;
                        }
                        // DISPLAY_COUNT of 1 checks the box. Any other value, including null,
                        // leaves it unchecked.
                        chkDisplayCount.CheckState = CheckState.Unchecked;
                        if (oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["DISPLAY_COUNT"].ToString()) == 1)
                        {
                            chkDisplayCount.CheckState = CheckState.Checked;
                        }
                        #region "Remove invalid custom properties"
                        // Removes clauses on custom properties that oDsCustomProp does not list.
                        // For example, FIELD "[CUSTOM_OBJECT_CHAR_DETAILS.CHAR5]" is reduced to
                        // "CHAR5" and looked up in FIELD_NAME. If oDsCustomProp has no rows,
                        // nothing is removed.
                        try
                        {
                            System.Data.DataRow[] oDrCustProp;
                            System.Data.DataRow[] oRetDataRow;
                            string sPropName = string.Empty;
                            string sQuery = string.Empty;
                            string sFilterStr = string.Empty;
                            string sConStr = string.Empty;
                            sFilterStr = fltrRule.FilterString;
                            int iDRCount = 0;
                            oDrCustProp = oDtLoadRules.Select("FIELD like '%CUSTOM_OBJECT_CHAR_DETAILS.CHAR%'");
                            if (oDrCustProp.Length > 0)
                            {
                                if (oDsCustomProp != null && oDsCustomProp.Tables.Count > 0 && oDsCustomProp.Tables[0].Rows.Count > 0)
                                {
                                    // Sized for the worst case and filled from the front. The
                                    // first null slot marks the end of the entries found.
                                    string[] OarayCustProp = new string[oDrCustProp.Length];
                                    for (int j = 0; j < oDrCustProp.Length; j++)
                                    {
                                        sPropName = oDrCustProp[j]["FIELD"].ToString().Replace("CUSTOM_OBJECT_CHAR_DETAILS", "").Replace("[", "").Replace("]", "").Replace(".", "");
                                        oRetDataRow = oDsCustomProp.Tables[0].Select("FIELD_NAME='" + sPropName + "'");
                                        if (oRetDataRow.Length == 0)
                                        {
                                            OarayCustProp[iDRCount] = oDrCustProp[j]["CONDITION"].ToString();
                                            iDRCount++;
                                        }
                                    }
                                    if (OarayCustProp.Length > 0)
                                    {
                                        for (int k = 0; k < OarayCustProp.Length; k++)
                                        {
                                            if (OarayCustProp[k] == null)
                                            {
                                                break;
                                            }
                                            for (int j = 0; j < oDtLoadRules.Rows.Count; j++)
                                            {
                                                if (oDtLoadRules.Rows[j]["CONDITION"].ToString().Equals(OarayCustProp[k]))
                                                {
                                                    // Picks the connector text that goes with the
                                                    // clause. With a following row, the clause plus that
                                                    // row's connector is removed, so "[A] = 1 And [C] =
                                                    // 2" becomes "[C] = 2". For the last of several
                                                    // rows, the preceding connector plus the clause is
                                                    // removed. A single row is removed alone.
                                                    if (oDtLoadRules.Rows.Count > j + 1)
                                                    {
                                                        sConStr = OarayCustProp[k] + oDtLoadRules.Rows[j + 1]["APPEND_OPERATOR"].ToString();
                                                    }
                                                    else if (oDtLoadRules.Rows.Count == 1)
                                                    {
                                                        sConStr = OarayCustProp[k];
                                                    }
                                                    else if (oDtLoadRules.Rows.Count == j + 1)
                                                    {
                                                        sConStr = oDtLoadRules.Rows[j]["APPEND_OPERATOR"].ToString() + OarayCustProp[k];
                                                    }
                                                    else
                                                        sConStr = OarayCustProp[k];
                                                    // Replace drops every occurrence of that text in the
                                                    // filter string.
                                                    sFilterStr = sFilterStr.Replace(sConStr, "");
                                                    break;
                                                }
                                            }
                                        }
                                        // Trimmed because the removal can leave leading or
                                        // trailing spaces.
                                        fltrRule.FilterString = sFilterStr.Trim();
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {

                        }
                        #endregion
                        iParentFolderID = oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["PARENT_FOLDER_ID"].ToString());
                        txtbxFolderName.Text = oDsTemp.Tables[0].Rows[0]["FOLDER_NAME"].ToString();
                        // MANUALY_ADDED_ONLY maps 1, 2, 0 and 3 to indexes 0, 1, 2 and 3. An
                        // unparsable value becomes 0 through TryParse and selects index 2. Any
                        // other number leaves the selection unchanged.
                        int.TryParse(oDsTemp.Tables[0].Rows[0]["MANUALY_ADDED_ONLY"].ToString(), out iPFManual);
                        if (iPFManual == 1)
                            cmbShowPFContentsMode.SelectedIndex = 0;
                        else if (iPFManual == 2)
                            cmbShowPFContentsMode.SelectedIndex = 1;
                        else if (iPFManual == 0)
                            cmbShowPFContentsMode.SelectedIndex = 2;
                        else if (iPFManual == 3)
                            cmbShowPFContentsMode.SelectedIndex = 3;
                        iObjectType = oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["FOLDER_TYPE"].ToString().Trim());
                        iObjectSubType = oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["FOLDER_SUB_TYPE"].ToString().Trim());
                        lblRemarks.Visible = false;
                        // A criterion id takes precedence over a custom rule id. The id is kept in
                        // Tag as a trimmed string.
                        if (oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["CRITERIA_ID"].ToString()) > 0)
                        {
                            iRuleType = 0;
                            txtSysCriteria.Text = oDsTemp.Tables[0].Rows[0]["CRITERIA_NAME"].ToString().Trim();
                            txtSysCriteria.Tag = oDsTemp.Tables[0].Rows[0]["CRITERIA_ID"].ToString().Trim();
                            // ENT_VISIBILITY other than 1 shows the remarks label. A null value
                            // counts as 1 because of ISNULL in the query.
                            if (oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["ENT_VISIBILITY"].ToString()) != 1)
                            {
                                lblRemarks.Visible = true;
                            }
                            // Only criterion id 13 keeps the filter editable alongside the
                            // criterion.
                            if(oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["CRITERIA_ID"].ToString().Trim())== 13)
                            {
                                fltrRule.Enabled = true;
                            }
                            else
                            {
                                fltrRule.Enabled = false;
                            }
                       
                            btnRuleCopy.Enabled = false;
                            chkExtend.Enabled = false;
                        }
                        else if (oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["CUSTOM_RULE_ID"].ToString()) > 0)
                        {
                            // With a custom rule, its query text is kept, and the filter, rule
                            // copy and extend option are disabled.
                            iRuleType = 1;
                            txtSysCriteria.Text = oDsTemp.Tables[0].Rows[0]["CUSTOM_RULE_NAME"].ToString().Trim();
                            txtSysCriteria.Tag = oDsTemp.Tables[0].Rows[0]["CUSTOM_RULE_ID"].ToString().Trim();
                            sCustRuleQuery = oDsTemp.Tables[0].Rows[0]["CUSTOM_RULE_QUERY"].ToString().Trim();
                            fltrRule.Enabled = false;
                            btnRuleCopy.Enabled = false;
                            chkExtend.Enabled = false;
                        }
                        else
                        {
                            // A plain filter folder keeps the filter, rule copy and extend option
                            // enabled.
                            fltrRule.Enabled = true;
                            btnRuleCopy.Enabled = true;
                            chkExtend.Enabled = true;
                        }
                        if (oDsTemp.Tables.Count > 3)
                        {
                            // A COUNT query without GROUP BY returns exactly one row, so Rows[0]
                            // is present. Zero matching criteria disables adding and deleting
                            // criteria, though Load later recomputes btnAddSysCriteria.Enabled.
                            if (!(oTools.ConvertToInt(oDsTemp.Tables[3].Rows[0]["CNT"].ToString()) > 0))
                            {
                                btnAddSysCriteria.Enabled = false;
                                btnDelSysCriteria.Enabled = false;
                            }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                try
                {
                    // Logged inside its own try, so a logging failure does not escape the method.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Utilities");
                }
                catch
                {
                }
            }
        }
    }
}
