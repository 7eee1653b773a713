/*
 * Shows a read-only list of each component's server version next to its client version. On load,
 * ShowVersionDetails asks oTools.GetVersionIndex for a version index DataSet. If that call fails
 * with a "not well-formed XML" error, it asks once more. The server's FILE_VERSION column is
 * renamed to SFILE_VERSION, and an empty FILE_VERSION column is added. The set is then handed by
 * reference to oTools.CreateLocalVersionOfFile. The first table is filtered and bound to the tree
 * list, where the columns show VI_COMPONENT, SFILE_VERSION and FILE_VERSION. Any failure shows the
 * message and is logged through oTools.ErrorLog.
 */
#region Namespace Inclusions
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
#endregion
namespace WelleRa
{
    /// <summary>
    /// Provide Client/Server version details 
    /// </summary>
    /// <AssemblyName>WrenchENT.dll</AssemblyName>
    /// <NameSpace>WrenchENT</NameSpace> 
    /// <ClassName>frmDllComparison</ClassName>
    /// <CreatedDate>10-Aug-2012</CreatedDate> 
    /// <FileName>frmDLLComparison</FileName>
    public class frmDllComparison : Form
    {

        #region Calling Constructors
        public frmDllComparison()
        {
            InitializeComponent();
        }
        /// <summary>
        /// ShowVersionDetails relies on oTools, and only this constructor sets it, so the form must
        /// be built this way to load data.
        /// </summary>
        public frmDllComparison(ref Shared.Tools voTools)
        {
            InitializeComponent();
            oTools = voTools;
        }
        #endregion                     
        #region Event(s)
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal form, so the caller gets Abort back from
            // ShowDialog.
            DialogResult = DialogResult.Abort;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region Form Events
        private void frmDownLoadOptions_Load(object sender, EventArgs e)
        {
            DataSet odaVersionIdex = new DataSet();
            string sError = string.Empty;
            try
            {
                // ShowVersionDetails catches its own errors, so this outer catch only logs what
                // escapes its handler.
                ShowVersionDetails();
            }
            catch (Exception Ex)
            {
                try
                {
                    // The empty inner catch keeps a failure while logging from leaving the Load
                    // event.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        #endregion
        #region Private Variables
        /// <summary>
        /// Shared helper passed in by the caller; it supplies the version index, client versions,
        /// the error log and the application name.
        /// </summary>
        Shared.Tools oTools;
        #endregion
        #region methods
        private void ShowVersionDetails()
        {
            int iRetVal = -1;
            DataSet odaVersionIdex = new DataSet();
            string sError = string.Empty;
            try
            {
                // A return value of 1 means success. Any other value leaves a reason in sError,
                // which is added to the thrown message.
                iRetVal = oTools.GetVersionIndex(ref odaVersionIdex, ref sError);
                if (iRetVal != 1)
                {
                    //Sometimes it fetches incomplete response from server.
                    //we can't find any connection problem or access right problem when this situation comes
                    // So rerun the comparison facility
                    if (sError.Contains("Response is not well-formed XML."))
                    {
                        // Only this one error text earns a single retry. A second failure, or any
                        // other error, throws and ends in the catch below.
                        iRetVal = oTools.GetVersionIndex(ref odaVersionIdex, ref sError);
                        oTools.Msg("Looking for updates, Please wait...");
                        if (iRetVal != 1)
                        {
                            throw new Exception("Failed to collect version details" + sError);
                        }
                    }
                    else
                    {
                        throw new Exception("Failed to collect version details" + sError);
                    }
                }
                // Continues only when the set exists, has a table and the first table has at least
                // one row.
                if (odaVersionIdex == null || odaVersionIdex.Tables.Count <= 0 ||
                    odaVersionIdex.Tables[0].Rows.Count <= 0)
                {
                    throw new Exception("Failed to collect version details");
                }
                // Must match the table name passed to CreateLocalVersionOfFile below.
                odaVersionIdex.Tables[0].TableName = "VERSION_INDEX";

                //i purposly changed column name to avoid conflict generated due to duplcate name of columns while binding
                odaVersionIdex.Tables[0].Columns["FILE_VERSION"].ColumnName = "SFILE_VERSION";

                // The new FILE_VERSION column is the one the client column of the list binds to,
                // next to SFILE_VERSION for the server.
                odaVersionIdex.Tables[0].Columns.Add("FILE_VERSION", typeof(string), "");
                // Marks the current rows as unchanged before the set is handed to oTools.
                odaVersionIdex.AcceptChanges();
                if (!oTools.CreateLocalVersionOfFile(ref odaVersionIdex, "VERSION_INDEX"))
                {
                    throw new Exception("Failed to collect version details of client component.");
                }
                odaVersionIdex.Tables[0].DefaultView.RowFilter = " FILE_TYPE=2";//Filter only dlls
                xtlWrenchDetails.KeyFieldName = "vI_COMPONENt";
                // Binding the DefaultView rather than the table makes the FILE_TYPE filter apply
                // to what the list shows.
                xtlWrenchDetails.DataSource = odaVersionIdex.Tables[0].DefaultView;
            }
            catch (Exception Ex)
            {
                // The message is shown before it is logged, and the form stays open with whatever
                // the list already held.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                                          MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Designer
        private System.Windows.Forms.Button btnClose;        
        private DevExpress.XtraTreeList.TreeList xtlWrenchDetails;
        private TreeListColumn tlComponent;
        /// <summary>
        /// Bound to SFILE_VERSION, the renamed server value.
        /// </summary>
        private TreeListColumn tlServer;
        /// <summary>
        /// Bound to FILE_VERSION, the column added at load time.
        /// </summary>
        private TreeListColumn tlcClient;
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container along with the form.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDllComparison));
            this.btnClose = new System.Windows.Forms.Button();
            this.xtlWrenchDetails = new DevExpress.XtraTreeList.TreeList();
            this.tlComponent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlServer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClient = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.xtlWrenchDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // xtlWrenchDetails
            // 
            this.xtlWrenchDetails.Columns.AddRange(new TreeListColumn[] {
            this.tlComponent,
            this.tlServer,
            this.tlcClient});
            resources.ApplyResources(this.xtlWrenchDetails, "xtlWrenchDetails");
            this.xtlWrenchDetails.Name = "xtlWrenchDetails";
            // 
            // xtlWrenchDetails.OptionsBehavior
            // 
            this.xtlWrenchDetails.OptionsBehavior.Editable = false;
            // 
            // xtlWrenchDetails.OptionsMenu
            // 
            this.xtlWrenchDetails.OptionsMenu.EnableColumnMenu = false;
            this.xtlWrenchDetails.OptionsMenu.EnableFooterMenu = false;
            // 
            // xtlWrenchDetails.OptionsSelection
            // 
            this.xtlWrenchDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlWrenchDetails.OptionsView.AutoWidth = false;
            this.xtlWrenchDetails.OptionsView.ShowFocusedFrame = false;
            this.xtlWrenchDetails.OptionsView.ShowRoot = false;
            // 
            // tlComponent
            // 
            resources.ApplyResources(this.tlComponent, "tlComponent");
            this.tlComponent.FieldName = "VI_COMPONENT";
            this.tlComponent.Name = "tlComponent";
            // 
            // tlComponent.OptionsColumn
            // 
            this.tlComponent.OptionsColumn.AllowEdit = false;
            this.tlComponent.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlComponent.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlServer
            // 
            resources.ApplyResources(this.tlServer, "tlServer");
            this.tlServer.FieldName = "SFILE_VERSION";
            this.tlServer.Name = "tlServer";
            // 
            // tlServer.OptionsColumn
            // 
            this.tlServer.OptionsColumn.AllowEdit = false;
            this.tlServer.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlServer.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcClient
            // 
            resources.ApplyResources(this.tlcClient, "tlcClient");
            this.tlcClient.FieldName = "FILE_VERSION";
            this.tlcClient.Name = "tlcClient";
            // 
            // tlcClient.OptionsColumn
            // 
            this.tlcClient.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcClient.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmDllComparison
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtlWrenchDetails);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDllComparison";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDownLoadOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlWrenchDetails)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion Designer
    }
}
