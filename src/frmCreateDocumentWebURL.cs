/*
 * Lets a user create, and later replace, a server-side link to a set of objects, then returns that
 * link to the caller as HTML anchors. The caller supplies oTools, the object ids and a details
 * dataset through the constructor and properties. Load fills in the batch id, the host URL and a
 * default expiry 15 days ahead. Create link builds a create request from the checkboxes and date,
 * validates it, submits it and shows the external and internal URLs that come back. iFlag records
 * whether any option changed after the shown link was made, so a later Create link or Send Mail
 * first deletes that link and creates a new one. Send Mail sets InternalUrl and ExternalUrl and
 * closes the form; closing it any other way leaves both empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Shared;
using static Shared.NucleusEnumerators;
using Nucleus_GateWay;


namespace WelleRa
{
	public partial class frmCreateDocumentWebURL : Form
	{
        /// <summary>
        /// Tools instance passed to the second constructor. Load, the handlers and each cUtilities
        /// instance all dereference it, and the parameterless constructor leaves it null.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Caller-supplied rows keyed by DOCUMENT_ID. ValidateCreateLink reads DOCUMENT_NO,
        /// DOCUMENT_DESC, SHEET_NO and REV_NO from Tables[0] to label per-object warnings, so this
        /// must be set before a validation warning with detail rows can arrive.
        /// </summary>
        private DataSet oDsObjectDetails;
        private string sPlainTextURL = string.Empty;
        private string sAtomHostUrl = string.Empty;
        private string sGustUserLogin = string.Empty;
        private string sGustUserPWDEnp = string.Empty;
        private string sFileId = string.Empty;
        /// <summary>
        /// -1 means no batch id yet. Load replaces it with GetBatchId's result only while it is
        /// still -1.
        /// </summary>
        private int iBatchId = -1;
        /// <summary>
        /// Set true only by the Send Mail handler. FormClosing clears both URL fields when it is
        /// false, so the caller can test it to tell whether InternalUrl and ExternalUrl hold a
        /// result.
        /// </summary>
        public bool iOkClick = false;
        /// <summary>
        /// Comma-separated object ids. CreateLink adds one INPUT_LINK_OBJECT_ADD row per non-empty
        /// entry, and sends no distribution options when this is empty.
        /// </summary>
        private string sObjectIds = "";       
        /// <summary>
        /// Written to OBJECT_TYPE in the INPUT_MAIN row of the create request.
        /// </summary>
        private int iObject_Type = -1;
        /// <summary>
        /// Holds the anchor markup built by Send Mail and exposed as ExternalUrl; sIntUrl below
        /// does the same for InternalUrl. Both are emptied on close unless iOkClick is true.
        /// </summary>
        private string sExtUrl = string.Empty;
        private string sIntUrl = string.Empty;
        /// <summary>
        /// Set to 1 when the date or any option checkbox changes after the current link was shown.
        /// Reset to 0 once a link's URLs are loaded, or when a create attempt reports an error.
        /// Create link and Send Mail replace the link only when this is positive and both link
        /// boxes are filled.
        /// </summary>
        private int iFlag = 0;
        /// <summary>
        /// Id of the link currently shown. It is read back after a create, and RemoveLink deletes a
        /// link only when this is greater than 0. -1 means no link is held.
        /// </summary>
        private int iLinkId = -1;
        /// <summary>
        /// LINK_DESC of the current link, used as the anchor text when Send Mail builds the URLs.
        /// </summary>
        private string sLinkDesc = string.Empty;

		public frmCreateDocumentWebURL()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Normal entry point: the controls are created first, then the shared tools instance is
        /// stored.
        /// </summary>
        public frmCreateDocumentWebURL(Tools rooTools)
        {
            InitializeComponent();
            oTools = rooTools;
        }

        #region Properties
        public DataSet ObjectDetaiils
        {
            get { return oDsObjectDetails; }
            set { oDsObjectDetails = value; }
        }

        public string PlainTextURL
        {
            get { return sPlainTextURL; }
            set { sPlainTextURL = value; }
        }

        public string AtomHostUrl
        {
            get { return sAtomHostUrl; }
            set { sAtomHostUrl = value; }
        }

        /// <summary>
        /// Read by the caller after the dialog closes. It holds an anchor tag only if Send Mail was
        /// used.
        /// </summary>
        public string InternalUrl
        {
            get { return sIntUrl; }
            set { sIntUrl = value; }
        }

        public string ExternalUrl
        {
            get { return sExtUrl; }
            set { sExtUrl = value; }
        }

        public string GustUserLogin
        {
            get { return sGustUserLogin; }
            set { sGustUserLogin = value; }
        }

        public string GustUserPWD
        {
            get { return sGustUserPWDEnp; }
            set { sGustUserPWDEnp = value; }
        }

        public string FileId
        {
            get { return sFileId; }
            set { sFileId = value; }
        }

        public int BatchId
        {
            get { return iBatchId; }
            set { iBatchId = value; }
        }

        public int ObjectType
        {
            get { return iObject_Type; }
            set { iObject_Type = value; }
        }

        public string ObjectIds
        {
            get { return sObjectIds; }
            set { sObjectIds = value; }
        }
        #endregion
        
        #region events

        /// <summary>
        /// Marks the options as changed so that the next Create link or Send Mail replaces the
        /// existing link with one carrying the new expiry. It also asks the server for the current
        /// date, shows the error if that call reports failure, and blanks the hidden document URL
        /// box.
        /// </summary>
        private void dtpLinkExpire_ValueChanged(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string sCurrentDate = string.Empty;
            string sSelectedDate = string.Empty;           
            string sFileName = string.Empty;
            string sFilePath = string.Empty;
            string[] saSessionId = new string[2];   
            string[] saEncrypt = new string[2];
            DataSet oDsSessionId = new DataSet();
            DataSet oDsEncrypt = new DataSet();
            string sEncryptedString = string.Empty;
            
            try
            {
                // Set before the date lookup, so the change is recorded even if that lookup
                // throws.
                iFlag = 1;               
                if (oTools.GetDate(ref sCurrentDate, ref sErr) != 1)
                    throw new ApplicationException(sErr);

                txtDocumentURL.Text = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Send Mail handler; the button is enabled only after CreateLink has loaded a link. If
        /// options changed since then, RemoveLink asks for confirmation, deletes the link and
        /// recreates it. The anchors below use whatever the link boxes hold once that call returns.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;           
            int iRetStatus = -1;

            try
            {
                if ((txtExternalLink.Text != "" && txtInternalLink.Text != "") && (iFlag > 0))
                    iRetStatus = RemoveLink(ref sErr);

                // Builds an anchor with an unquoted href: box text X and description D give <a
                // href=X>D</a>.
                sIntUrl = "<a href=" + txtInternalLink.Text + ">" + sLinkDesc + "</a>";
                sExtUrl = "<a href=" + txtExternalLink.Text + ">" + sLinkDesc + "</a>";
                // Set before Close so that FormClosing keeps the two URLs instead of clearing
                // them.
                iOkClick = true;
                Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Prepares the defaults before the user interacts: the batch id, the host URL and the
        /// expiry picker.
        /// </summary>
        private void frmCreateDocumentWebURL_Load(object sender, EventArgs e)
        {
            string[] saSysConfig = new string[2];
            string sErr = string.Empty;            
            DataSet oDsSysConfig = new DataSet();

            // Getting Sys config for the attributes to be configured
            try
            {      
                // A BatchId the caller set before showing the form is kept.
                if (iBatchId == -1)
                {
                    iBatchId = GetBatchId();
                }

                //Getting Atom Host Url
                if (sAtomHostUrl.Length == 0)
                {
                    saSysConfig[0] = "*,SELECT EXTERNAL_ATOM_URL FROM SERVER_MST SM INNER JOIN SYS_CONFIG SC ON SM.SERVER_ID=SC.NATIVE_SERVER_ID";
                    // Get values
                    if (oTools.GetData(oTools.Native, saSysConfig, ref oDsSysConfig, ref sErr) != 1)
                        throw new ApplicationException(sErr);

                    if (oDsSysConfig != null && oDsSysConfig.Tables.Count > 0 && oDsSysConfig.Tables[0].Rows.Count > 0)
                    {
                        sAtomHostUrl = oDsSysConfig.Tables[0].Rows[0]["EXTERNAL_ATOM_URL"].ToString();
                    }
                }

                // A blank custom format hides the picker's text while its bounds and value are
                // being adjusted.
                dtpLinkExpire.Format = DateTimePickerFormat.Custom;
                dtpLinkExpire.CustomFormat = " ";
                // The handler is detached while MinDate is raised to now. Raising MinDate above
                // the designer's initial value moves Value, which would otherwise fire
                // ValueChanged.
                dtpLinkExpire.ValueChanged -= new EventHandler(dtpLinkExpire_ValueChanged);
                dtpLinkExpire.MinDate = DateTime.Now;
                // Reattached before the default is set, so setting Value to 15 days from now does
                // run the handler and leaves iFlag at 1 before any link exists.
                dtpLinkExpire.ValueChanged += new EventHandler(dtpLinkExpire_ValueChanged);
                dtpLinkExpire.Value = DateTime.Now.AddDays(15);
                // Switching back to Short format makes the chosen date visible again.
                dtpLinkExpire.Format = DateTimePickerFormat.Short;
                dtpLinkExpire.Text = dtpLinkExpire.Value.ToShortDateString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Reserves the next NEXT_BATCH_ID value from CONFIG_DOC through oTools. Any failure,
        /// whether reported or thrown, returns -1, so Load keeps the unassigned value.
        /// </summary>
        private int GetBatchId()
        {
            int iNextBatchId = -1;
            string[] saSysConfig = new string[1];
            string sErr = string.Empty;
            DataSet oDsSysConfig = new DataSet();

            try
            {
                if (oTools.GetNextID("NEXT_BATCH_ID", "CONFIG_DOC", ref iNextBatchId, ref sErr) != 1)
                    throw new ApplicationException(sErr);
            }
            catch (Exception ex)
            {
                iNextBatchId = -1;
            }

            return iNextBatchId;
        }

        /// <summary>
        /// Runs on every close path, including Cancel and the window's close box. Unless Send Mail
        /// set iOkClick, both URL fields are cleared, so the caller reads empty strings. Any
        /// exception here is swallowed.
        /// </summary>
        private void frmCreateDocumentWebURL_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!iOkClick)
                {
                    sExtUrl = "";
                    sIntUrl = "";
                }
            }
            catch
            {
            }
        }

        private void lblDocumentURL_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Three cases. If both boxes are filled and changes are pending (iFlag &gt; 0), RemoveLink
        /// deletes and recreates the link after confirmation. If both boxes are empty, CreateLink
        /// runs directly. Any other state, such as a shown link with no changes, does nothing. A
        /// message appears only for -1 with a non-empty sErr, so a declined confirmation or a
        /// validation result of 0 stays silent.
        /// </summary>
        private void btnCreatelink_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iRetStatus = -1;

            try
            {
                if ((txtExternalLink.Text != "" && txtInternalLink.Text != "") && (iFlag > 0))
                    iRetStatus = RemoveLink(ref sErr);

                else if (txtExternalLink.Text == "" && txtInternalLink.Text == "")
                    iRetStatus = CreateLink(ref sErr);

                if (iRetStatus == -1 && sErr.Length > 0)
                {
                    // Clearing the flag means that while the link boxes are still filled, another
                    // click with no further option change does nothing.
                    iFlag = 0;
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Each option checkbox handler below does only this: it marks the shown link as out of
        /// date so the next Create link or Send Mail replaces it.
        /// </summary>
        private void chkMainDocument_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkReferenceDocument_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkClientComments_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkRelatedFile_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkComments_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkSpecter_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkMarkups_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkSquadCheckComments_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        private void chkAllowaccesstonewerversion_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }

        /// <summary>
        /// Also fires when ValidateCreateLink checks this box itself, which marks the link as
        /// changed in the same way.
        /// </summary>
        private void chkAccessrestrictedtoWrenchusers_CheckStateChanged(object sender, EventArgs e)
        {
            iFlag = 1;
        }   

        /// <summary>
        /// Builds the create request in the dataset schema from GetSchemaManageLink, validates it,
        /// submits it, then reads back the new link's id and URLs. Returns 1 only when the link
        /// details come back with at least one row and the boxes have been filled. Returns 0 when
        /// validation stops the request, and -1 otherwise, including on any exception. sErr carries
        /// the gateway's message where one was set.
        /// </summary>
        private int CreateLink(ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                ReturnCode_Nucleus eReturnCode = ReturnCode_Nucleus.Failure;
                DataSet oDsCreateLink = new DataSet();
                DataSet oDsErrors = new DataSet();
                cUtilities oCUtilities = new cUtilities(ref oTools);

                // The Create schema supplies the INPUT_MAIN, INPUT_LINK_OBJECT_ADD and
                // INPUT_LINK_DISTRIBUTION_OPTION_ADD tables filled below. If fetching it fails,
                // the method returns -1 with the gateway's sErr.
                eReturnCode = oCUtilities.GetSchemaManageLink(NucleusEnumerators.Utilities.LinkOperations.Create, ref oDsCreateLink, ref sErr);
                if (eReturnCode == ReturnCode_Nucleus.Success)
                {
                    string sDate, strdate;
                    DateTime dateTime;
                    // Moves the expiry to the last second of the chosen day. The date is formatted
                    // with oTools.sLocalDateFormat under en-US, " 23:59:59" is appended, and the
                    // text is parsed back with the current culture, so that format must be one
                    // Convert.ToDateTime can read.
                    DateTime dtDate = dtpLinkExpire.Value;
                    dtDate = Convert.ToDateTime(dtDate.ToString()); 
                    sDate = dtDate.ToString(oTools.sLocalDateFormat, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    strdate = sDate + " 23:59:59";
                    dateTime = Convert.ToDateTime(strdate);

                    // The schema must hold more than two tables. Otherwise nothing is filled, and
                    // the empty request still goes on to validation.
                    if (oDsCreateLink != null && oDsCreateLink.Tables.Count > 2)
                    {
                        if (oDsCreateLink.Tables.Contains("INPUT_MAIN"))
                        {
                            DataRow oDrCreateLinkMain = oDsCreateLink.Tables["INPUT_MAIN"].NewRow();
                            // Each column is set only if the schema has it, so a missing column is
                            // simply left out of the request.
                            if (oDsCreateLink.Tables["INPUT_MAIN"].Columns.Contains("PROCESS_ID"))
                                oDrCreateLinkMain["PROCESS_ID"] = 1;
                            if (oDsCreateLink.Tables["INPUT_MAIN"].Columns.Contains("OBJECT_TYPE"))
                                oDrCreateLinkMain["OBJECT_TYPE"] = iObject_Type;
                            if (oDsCreateLink.Tables["INPUT_MAIN"].Columns.Contains("EXPIRY_DATE"))
                                oDrCreateLinkMain["EXPIRY_DATE"] = dateTime;
                            // Both flags are the inverse of their checkboxes. Allowing newer
                            // versions sends VERSION_SPECIFIC 0, and restricting access sends
                            // ALLOW_EXTERNAL_ACCESS 0; an unchecked box sends 1.
                            if (oDsCreateLink.Tables["INPUT_MAIN"].Columns.Contains("VERSION_SPECIFIC"))
                                oDrCreateLinkMain["VERSION_SPECIFIC"] = (chkAllowaccesstonewerversion.Checked) ? 0 : 1;
                            if (oDsCreateLink.Tables["INPUT_MAIN"].Columns.Contains("ALLOW_EXTERNAL_ACCESS"))
                                oDrCreateLinkMain["ALLOW_EXTERNAL_ACCESS"] = (chkAccessrestrictedtoWrenchusers.Checked) ? 0 : 1;
                            oDsCreateLink.Tables["INPUT_MAIN"].Rows.Add(oDrCreateLinkMain);
                            oDsCreateLink.Tables["INPUT_MAIN"].AcceptChanges();
                        }

                        string[] sObjectList;                                       
                        sObjectList = null;
                        // Empty entries from the split are skipped: "12,,15," produces rows for 12
                        // and 15 only.
                        if (sObjectIds != "")
                        {
                            sObjectList = sObjectIds.Split(',');
                            for (int i = 0; sObjectList.Length > i; i++)
                            {
                                if (sObjectList[i] != "")
                                {
                                    if (oDsCreateLink.Tables.Contains("INPUT_LINK_OBJECT_ADD"))
                                    {
                                        DataRow oDrInputLink_Object_Add = oDsCreateLink.Tables["INPUT_LINK_OBJECT_ADD"].NewRow();
                                        if (oDsCreateLink.Tables["INPUT_LINK_OBJECT_ADD"].Columns.Contains("PROCESS_ID"))
                                            oDrInputLink_Object_Add["PROCESS_ID"] = 1;
                                        if (oDsCreateLink.Tables["INPUT_LINK_OBJECT_ADD"].Columns.Contains("OBJECT_ID"))
                                            oDrInputLink_Object_Add["OBJECT_ID"] = sObjectList[i];
                                        oDsCreateLink.Tables["INPUT_LINK_OBJECT_ADD"].Rows.Add(oDrInputLink_Object_Add);
                                        oDsCreateLink.Tables["INPUT_LINK_OBJECT_ADD"].AcceptChanges();
                                    }
                                }
                            }

                            // This block sits inside the object-id check, so with no object ids no
                            // distribution options are sent. Each checked box adds one row with a
                            // fixed DISTRIBUTION_OPTION code. The checkbox tested in each if, not
                            // the row variable's name, decides which code is written.
                            if (oDsCreateLink.Tables.Contains("INPUT_LINK_DISTRIBUTION_OPTION_ADD"))
                            {
                                if (chkClientComments.Checked)
                                {
                                    DataRow oDrDistOption = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrDistOption["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrDistOption["DISTRIBUTION_OPTION"] = 11;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrDistOption);
                                }
                                if (chkComments.Checked)
                                {
                                    DataRow oDrRelatedFile = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrRelatedFile["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrRelatedFile["DISTRIBUTION_OPTION"] = 1;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrRelatedFile);
                                }
                                if (chkMainDocument.Checked)
                                {
                                    DataRow oDrComments = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrComments["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrComments["DISTRIBUTION_OPTION"] = -1;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrComments);
                                }
                                if (chkMarkups.Checked)
                                {
                                    DataRow oDrSpecter = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrSpecter["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrSpecter["DISTRIBUTION_OPTION"] = 0;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrSpecter);
                                }
                                if (chkReferenceDocument.Checked)
                                {
                                    DataRow oDrReferenceDocument = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrReferenceDocument["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrReferenceDocument["DISTRIBUTION_OPTION"] = 13;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrReferenceDocument);
                                }
                                if (chkRelatedFile.Checked)
                                {
                                    DataRow oDrClientComments = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrClientComments["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrClientComments["DISTRIBUTION_OPTION"] = 6;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrClientComments);
                                }
                                if (chkSpecter.Checked)
                                {
                                    DataRow oDrMarkups = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrMarkups["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrMarkups["DISTRIBUTION_OPTION"] = 4;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrMarkups);
                                }
                                if (chkSquadCheckComments.Checked)
                                {
                                    DataRow oDrSquadCheckComments = oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].NewRow();
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("PROCESS_ID"))
                                        oDrSquadCheckComments["PROCESS_ID"] = 1;
                                    if (oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Columns.Contains("DISTRIBUTION_OPTION"))
                                        oDrSquadCheckComments["DISTRIBUTION_OPTION"] = 10;
                                    oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].Rows.Add(oDrSquadCheckComments);
                                }

                                // AcceptChanges, here and on the other tables, turns the added
                                // rows into Unchanged rows before the dataset is passed on.
                                oDsCreateLink.Tables["INPUT_LINK_DISTRIBUTION_OPTION_ADD"].AcceptChanges();
                            }
                        }
                    }
                    // 1 continues to submission. 0 (the user declined, or a link-level warning)
                    // and -1 stop before ManageLink is called.
                    iRetVal = ValidateCreateLink(oDsCreateLink, ref sErr); //Validate

                    if (iRetVal == 1) //Success
                    {
                        // Reset so that a failed submit or a failed detail fetch below returns -1.
                        iRetVal = -1;
                        eReturnCode = oCUtilities.ManageLink(NucleusEnumerators.Utilities.LinkOperations.Create, ref oDsCreateLink, ref sErr);

                        // Warning counts as success here, whereas RemoveLink continues only on
                        // Success.
                        if (eReturnCode == ReturnCode_Nucleus.Success || eReturnCode == ReturnCode_Nucleus.Warning)
                        {
                            DataSet oDsLinkDetails = new DataSet();
                            List<NucleusEnumerators.Utilities.LinkProperties> oLiLinkProperties = new List<NucleusEnumerators.Utilities.LinkProperties>();

                            // LINK_ID is read from the INPUT_MAIN row that ManageLink received by
                            // ref. When the column is missing or empty, iLinkId keeps its previous
                            // value; text that does not parse sets it to 0 through TryParse.
                            if (oDsCreateLink.Tables["INPUT_MAIN"].Columns.Contains("LINK_ID"))
                                if (oDsCreateLink.Tables["INPUT_MAIN"].Rows[0]["LINK_ID"] != null && oDsCreateLink.Tables["INPUT_MAIN"].Rows[0]["LINK_ID"].ToString() != string.Empty)
                                    int.TryParse(oDsCreateLink.Tables["INPUT_MAIN"].Rows[0]["LINK_ID"].ToString(), out iLinkId);

                            //Link Details - Required for displaying updated external link and internal link
                            oLiLinkProperties.Add(NucleusEnumerators.Utilities.LinkProperties.External_Url);
                            oLiLinkProperties.Add(NucleusEnumerators.Utilities.LinkProperties.Internal_Url);  
                            oLiLinkProperties.Add(NucleusEnumerators.Utilities.LinkProperties.Desc);

                            // Requests the external URL, internal URL and description of the new
                            // link. If this fails or returns no rows, the boxes stay empty and the
                            // method returns -1.
                            eReturnCode = oCUtilities.GetLinkDetails(iLinkId, oLiLinkProperties, ref oDsLinkDetails, ref sErr);
                            if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                if (oDsLinkDetails != null && oDsLinkDetails.Tables.Count > 0 && oDsLinkDetails.Tables[0].Rows.Count > 0)
                                {
                                    // With access restricted, the restricted URL columns are shown
                                    // instead of the plain ones.
                                    if (chkAccessrestrictedtoWrenchusers.Checked)
                                    {
                                        iFlag = 0;
                                        if (oDsLinkDetails.Tables[0].Rows[0]["RESTRICTED_EXT_URL"] != null)
                                            txtExternalLink.Text = oDsLinkDetails.Tables[0].Rows[0]["RESTRICTED_EXT_URL"].ToString();
                                        if (oDsLinkDetails.Tables[0].Rows[0]["RESTRICTED_INT_URL"] != null)
                                            txtInternalLink.Text = oDsLinkDetails.Tables[0].Rows[0]["RESTRICTED_INT_URL"].ToString();
                                        sLinkDesc = oDsLinkDetails.Tables[0].Rows[0]["LINK_DESC"].ToString();
                                        iRetVal = 1;
                                    }
                                    else
                                    {
                                        iFlag = 0;
                                        if (oDsLinkDetails.Tables[0].Rows[0]["EXT_URL"] != null)
                                            txtExternalLink.Text = oDsLinkDetails.Tables[0].Rows[0]["EXT_URL"].ToString();
                                        if (oDsLinkDetails.Tables[0].Rows[0]["INT_URL"] != null)
                                            txtInternalLink.Text = oDsLinkDetails.Tables[0].Rows[0]["INT_URL"].ToString();
                                        if (oDsLinkDetails.Tables[0].Rows[0]["LINK_DESC"] != null)
                                            sLinkDesc = oDsLinkDetails.Tables[0].Rows[0]["LINK_DESC"].ToString();
                                        iRetVal = 1;
                                    }                                     
                                    // Send Mail is enabled only here, once a link's URLs have been
                                    // shown.
                                    btnCreatelinkSendMail.Enabled = true;
                                }
                            }                           
                        }                      
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Asks the user to confirm, then deletes the link in iLinkId through the Delete operation.
        /// On Success it clears the boxes, description and id and calls CreateLink with the current
        /// options. Returns CreateLink's result, or -1 when the user declines, no link id is held
        /// or any earlier step fails; in those cases the shown URLs stay in place.
        /// </summary>
        private int RemoveLink(ref string sErr)
        {
            int iRetVal = -1;

            try
            {
                // The prompt text comes from message key M_9488. Answering No returns -1 with sErr
                // empty, so the caller shows nothing.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_9488"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ReturnCode_Nucleus eReturnCode = ReturnCode_Nucleus.Failure;
                    DataSet oDsRemoveLink = new DataSet();
                    DataSet oDsErrors = new DataSet();
                    cUtilities oCUtilities = new cUtilities(ref oTools);

                    // Only a positive id is deleted. After a failed id parse iLinkId is 0, and the
                    // call returns -1 without deleting.
                    if (iLinkId > 0)
                    {
                        eReturnCode = oCUtilities.GetSchemaManageLink(NucleusEnumerators.Utilities.LinkOperations.Delete, ref oDsRemoveLink, ref sErr);
                        if (eReturnCode == ReturnCode_Nucleus.Success)
                        {
                            if (oDsRemoveLink != null)
                            {
                                // The delete request's INPUT_MAIN row carries only LINK_ID.
                                DataRow oDrRemoveLinkMain = oDsRemoveLink.Tables["INPUT_MAIN"].NewRow();
                                if (oDsRemoveLink.Tables["INPUT_MAIN"].Columns.Contains("LINK_ID"))
                                    oDrRemoveLinkMain["LINK_ID"] = iLinkId;
                                oDsRemoveLink.Tables["INPUT_MAIN"].Rows.Add(oDrRemoveLinkMain);
                                oDsRemoveLink.Tables["INPUT_MAIN"].AcceptChanges();

                                eReturnCode = oCUtilities.ManageLink(NucleusEnumerators.Utilities.LinkOperations.Delete, ref oDsRemoveLink, ref sErr);

                                // Only Success, not Warning, clears the current link and goes on
                                // to create the replacement.
                                if (eReturnCode == ReturnCode_Nucleus.Success)
                                {
                                    txtExternalLink.Text = "";
                                    txtInternalLink.Text = "";
                                    sLinkDesc = "";
                                    iLinkId = -1;

                                    iRetVal = CreateLink(ref sErr);
                                }
                            }
                        }
                    }                  
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Runs the server-side validation for a create request; Success gives 1. On Warning with
        /// rows in PROCESS_DETAILS, a link-level row (OBJECT_TYPE 50) is shown as a message and the
        /// method returns 0. Otherwise the per-object warnings are listed in a grid: OK gives 1,
        /// anything else gives 0. Any other return code, or Warning without detail rows, gives -1,
        /// and exceptions are rethrown to CreateLink.
        /// </summary>
        private int ValidateCreateLink(DataSet oDsValidateCreateLink, ref string sErr)
        {
            int iRetVal = -1;
            cUtilities oCUtilities = new cUtilities(ref oTools);
            ReturnCode_Nucleus eReturnCode = ReturnCode_Nucleus.Failure;
            DataSet oDsError = new DataSet();
            
            try
            {
                eReturnCode = oCUtilities.ValidateManageLink(NucleusEnumerators.Utilities.LinkOperations.Create, ref oDsValidateCreateLink, ref sErr);
                if (eReturnCode == ReturnCode_Nucleus.Warning)
                {
                    if (oDsValidateCreateLink != null && oDsValidateCreateLink.Tables.Count > 0)
                    {
                        if (oDsValidateCreateLink.Tables.Contains("PROCESS_DETAILS") && oDsValidateCreateLink.Tables["PROCESS_DETAILS"].Rows.Count > 0)
                        {
                            oDsError.Tables.Add();
                            oDsError.Tables[0].Columns.Add("Document Number", typeof(string));
                            oDsError.Tables[0].Columns.Add("Document Description", typeof(string));
                            oDsError.Tables[0].Columns.Add("Sheet Number", typeof(string));
                            oDsError.Tables[0].Columns.Add("Revision Number", typeof(string));
                            oDsError.Tables[0].Columns.Add("Error", typeof(string));

                            DataRow[] oDrDocument = null;
                            // Only the first matching link-level row is shown, and the per-object
                            // grid is skipped whenever such a row exists.
                            oDrDocument = oDsValidateCreateLink.Tables["PROCESS_DETAILS"].Select("OBJECT_TYPE=50");//get Link Errors. We should not display Document info.
                            if (oDrDocument != null && oDrDocument.Length > 0)
                            {
                                MessageBox.Show(oDrDocument[0]["NUCLEUS_ERRORS_WARNINGS"].ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                // For this error code the restricted-access box is checked and
                                // disabled. The next attempt is then sent with
                                // ALLOW_EXTERNAL_ACCESS 0, and the user cannot uncheck it.
                                if (oDrDocument[0]["ERROR_CODE"].ToString() == "260119")
                                {
                                    chkAccessrestrictedtoWrenchusers.Checked = true;
                                    chkAccessrestrictedtoWrenchusers.Enabled = false;
                                }
                                
                                return 0;
                            }
                                

                            // Each PROCESS_DETAILS row becomes one grid row, with its OBJECT_ID
                            // matched against DOCUMENT_ID in ObjectDetaiils. A row with no match
                            // is still added, with every column blank, including the error text.
                            for (int X = 0; X < oDsValidateCreateLink.Tables["PROCESS_DETAILS"].Rows.Count; X++)
                            {
                                DataRow oDrNewRow = oDsError.Tables[0].NewRow();
                                // The filter is built by concatenation: OBJECT_ID 42 gives
                                // "DOCUMENT_ID=42".
                                DataRow[] odrDoc = oDsObjectDetails.Tables[0].Select("DOCUMENT_ID=" + oDsValidateCreateLink.Tables["PROCESS_DETAILS"].Rows[X]["OBJECT_ID"]);
                                if (odrDoc != null && odrDoc.Length > 0)
                                {
                                    oDrNewRow["Document Number"] = odrDoc[0]["DOCUMENT_NO"].ToString();
                                    oDrNewRow["Document Description"] = odrDoc[0]["DOCUMENT_DESC"].ToString();
                                    oDrNewRow["Sheet Number"] = odrDoc[0]["SHEET_NO"].ToString();
                                    oDrNewRow["Revision Number"] = odrDoc[0]["REV_NO"].ToString();
                                    oDrNewRow["Error"] = oDsValidateCreateLink.Tables["PROCESS_DETAILS"].Rows[X]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                }
                                oDsError.Tables[0].Rows.Add(oDrNewRow);
                            }
                            Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid(WMsg.MsgManager.GetMessage("M_9491"), oDsError);
                            oFrmHelpGrid.sCalledFrom = "CreateLink";
                            oFrmHelpGrid.ShowDialog();
                            // Pressing OK in the grid lets the create go ahead despite the
                            // warnings; closing it any other way cancels.
                            if (oFrmHelpGrid.DialogResult == DialogResult.OK)
                                iRetVal = 1;
                            else
                                iRetVal = 0;
                        }
                    }
                }
                else if (eReturnCode == ReturnCode_Nucleus.Success)
                {
                    iRetVal = 1;
                }               
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                throw ex;
            }            
            return iRetVal;
        }

        /// <summary>
        /// Copies the external link to the clipboard. The empty check skips Clipboard.SetText,
        /// which rejects an empty string.
        /// </summary>
        private void btnCopyExternal_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtExternalLink.Text != "")
                    System.Windows.Forms.Clipboard.SetText(txtExternalLink.Text);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same as the external copy, for the internal link box.
        /// </summary>
        private void btnCopyInternal_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtInternalLink.Text != "")
                    System.Windows.Forms.Clipboard.SetText(txtInternalLink.Text);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
