/*
 * Lets the user pick a help topic from a DataSet supplied by the caller. The description column is
 * switched to a language-specific one before binding. On load, ClientType reads the current
 * culture, and the switch maps its code to a HELP_DESC_* field for the description column. Table 0
 * of the caller's set is then bound, and a CWEIManager is initialised with this form. Select, or a
 * double-click, copies CONTEXT_ID and FILE_NAME from the first selected node into the Help_id and
 * FileName properties. Close leaves them as they were.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace WelleRa
{
    /// <summary>
    /// Lists help topics from table 0 of the caller's DataSet, with the description column chosen
    /// by the current culture. Select stores CONTEXT_ID and FILE_NAME in Help_id and FileName, then
    /// ends the modal run with OK (the form is hidden, not disposed) so the caller can still read them.
    /// </summary>
    public class frmHelpContext : Form
    {
        /// <summary>
        /// Set only by the two-argument constructor. It supplies the message box title and is
        /// handed to CWEIManager.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Replaced by the caller's set in the constructor. Load binds Tables[0], so the set needs
        /// at least one table.
        /// </summary>
        private DataSet oDsHelp = new DataSet();
        /// <summary>
        /// Filled by ClientType. While empty, the switch in Load falls to the plain HELP_DESC
        /// field.
        /// </summary>
        private string sClientType = string.Empty;
        /// <summary>
        /// Backing field for Help_id. It holds CONTEXT_ID of the chosen row as text, and starts
        /// empty.
        /// </summary>
        private string sContext_id = string.Empty;
        public string Help_id
        {
            get
            {
                return sContext_id;
            }
            set
            {
                sContext_id = value;
            }
        }

        /// <summary>
        /// Backing field for FileName. It holds FILE_NAME of the chosen row as text.
        /// </summary>
        private string sFileName = string.Empty;
        public string FileName
        {
            get
            {
                return sFileName;
            }
            set
            {
                sFileName = value;
            }
        }

        public frmHelpContext()
        {
            InitializeComponent();
        }

        public frmHelpContext(ref Shared.Tools roTools, DataSet oDs)
        {
            InitializeComponent();
            oTools = roTools;
            // The caller's DataSet object itself is kept, so the list shows the caller's own table
            // through its DefaultView.
            oDsHelp = oDs;
        }

        private void frmHelpContext_Load(object sender, EventArgs e)
        {
            try
            {
                // Clears any nodes from an earlier binding before the field names and data source
                // are set.
                xtlHelp.Nodes.Clear();
                xtlHelp.KeyFieldName = "Id";
                // Must run before the switch, since the switch reads the sClientType value it
                // sets.
                ClientType();
                //Bind dataset to treelist
                switch (sClientType)
                {
                    case "ES":
                        tcHelpDesc.FieldName = "HELP_DESC_ES";
                        break;
                    case "JA":
                        tcHelpDesc.FieldName = "HELP_DESC_JA";
                        break;
                    case "RU":
                        tcHelpDesc.FieldName = "HELP_DESC_RU";
                        break;
                    case "PT":
                        tcHelpDesc.FieldName = "HELP_DESC_PT";
                        break;
                    case "DE":
                        tcHelpDesc.FieldName = "HELP_DESC_DE";
                        break;
                    case "FR":
                        tcHelpDesc.FieldName = "HELP_DESC_FR";
                        break;
                    case "HI":
                        tcHelpDesc.FieldName = "HELP_DESC_HI";
                        break;
                    case "ZH":
                        // For example, a culture such as zh-CN gives ZH, which maps to the
                        // HELP_DESC_ZH_CN field. The table must then contain that column.
                        tcHelpDesc.FieldName = "HELP_DESC_ZH_CN";
                        break;
                    default:
                        // Also the field the designer sets, used for any language not listed here.
                        tcHelpDesc.FieldName = "HELP_DESC";
                        break;
                }
                // Set after the FieldName choice, so the description column binds to the chosen
                // language field.
                xtlHelp.DataSource = oDsHelp.Tables[0].DefaultView;

                Shared.CWEIManager oCWEIManager = null;
                object oCWControl = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oCWControl = this;
                string sReturn = string.Empty;
                // Identifies the form by the executing assembly's module file name and its Name,
                // and passes the form itself by reference. A return other than 1 leaves the form
                // as already bound.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oCWControl, ref sReturn) != 1)
                {
                }
            }
            catch (Exception ex)
            {
                // Load errors are only shown, and the form still opens with whatever was bound.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                                      MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Compares the upper-cased two-letter language code of the culture. For example, "es" and
        /// "es-ES" both give ES; unmatched codes leave sClientType empty. Errors here leave it empty as well.
        /// </summary>
        private void ClientType()
        {
            try
            {
                // Upper-cases the code so the comparison matches the upper-case labels below.
                switch (System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToUpper())
                {
                    case "ES":
                        sClientType = "ES";
                        break;
                    case "JA":
                        sClientType = "JA";
                        break;
                    case "RU":
                        sClientType = "RU";
                        break;
                    case "PT":
                        sClientType = "PT";
                        break;
                    case "DE":
                        sClientType = "DE";
                        break;
                    case "FR":
                        sClientType = "FR";
                        break;
                    case "HI":
                        sClientType = "HI";
                        break;
                    case "ZH":
                        sClientType = "ZH";
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Help_id and FileName are not touched here, so a caller reading them after Close sees
            // their earlier values.
            Close();
        }

        /// <summary>
        /// With nothing selected, Help_id and FileName keep their earlier values, which start
        /// empty, and the form still ends with OK.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlHelp.Selection.Count > 0)
                {
                    // Reads fields by name from the first selected node only, even when several
                    // nodes are selected.
                    sContext_id = xtlHelp.Selection[0]["CONTEXT_ID"].ToString();
                    sFileName = xtlHelp.Selection[0]["FILE_NAME"].ToString();
                }
                // OK is set after both values are stored, so a failure while reading them skips OK
                // and shows the error instead.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                                      MessageBoxIcon.Information);
            }
        }
        private void xtlHelp_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
           
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }
        private void button2_Click(object sender, EventArgs e)
        {

        }   
        private void xtlHelp_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A double-click on the list takes the same path as the Select button, including
                // setting OK.
                btnSelect_Click(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                                      MessageBoxIcon.Information);
            }
        }  
        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraTreeList.TreeList xtlHelp;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcSlno;
        /// <summary>
        /// The designer's HELP_DESC field is overwritten in Load according to the culture.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcHelpDesc;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSelect;
        /// <summary>
        /// Bound to CONTEXT_ID, the value that Select copies into Help_id.
        /// </summary>
        private TreeListColumn tcContext_id;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcID;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHelpContext));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.xtlHelp = new DevExpress.XtraTreeList.TreeList();
            this.tcSlno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcHelpDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcContext_id = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlHelp)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.xtlHelp);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            // 
            // xtlHelp
            // 
            this.xtlHelp.Columns.AddRange(new TreeListColumn[] {
            this.tcSlno,
            this.tcHelpDesc,
            this.tcContext_id,
            this.tcID});
            resources.ApplyResources(this.xtlHelp, "xtlHelp");
            this.xtlHelp.Name = "xtlHelp";
            // 
            // xtlHelp.OptionsMenu
            // 
            this.xtlHelp.OptionsMenu.EnableColumnMenu = false;
            this.xtlHelp.OptionsMenu.EnableFooterMenu = false;
            // 
            // xtlHelp.OptionsSelection
            // 
            this.xtlHelp.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlHelp.OptionsView.ShowRoot = false;
            this.xtlHelp.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlHelp_FocusedNodeChanged);
            this.xtlHelp.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlHelp_MouseDoubleClick);
            // 
            // tcSlno
            // 
            resources.ApplyResources(this.tcSlno, "tcSlno");
            this.tcSlno.FieldName = "SL_NO";
            this.tcSlno.Name = "tcSlno";
            // 
            // tcSlno.OptionsColumn
            // 
            this.tcSlno.OptionsColumn.AllowEdit = false;
            // 
            // tcHelpDesc
            // 
            resources.ApplyResources(this.tcHelpDesc, "tcHelpDesc");
            this.tcHelpDesc.FieldName = "HELP_DESC";
            this.tcHelpDesc.Name = "tcHelpDesc";
            // 
            // tcHelpDesc.OptionsColumn
            // 
            this.tcHelpDesc.OptionsColumn.AllowEdit = false;
            // 
            // tcContext_id
            // 
            this.tcContext_id.FieldName = "CONTEXT_ID";
            this.tcContext_id.Name = "tcContext_id";
            // 
            // tcID
            // 
            this.tcID.FieldName = "ID";
            this.tcID.Name = "tcID";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSelect, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // frmHelpContext
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHelpContext";
            this.Load += new System.EventHandler(this.frmHelpContext_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlHelp)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
