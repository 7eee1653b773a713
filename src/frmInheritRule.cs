/*
 * Loads the document field rows that a folder passes on to its documents, lets the user set a
 * default value for each row in a grouped grid, and writes every row back to
 * PRSNL_FLDR_INHERIT_RULE. oDsDocProp's first table is the grid's data source, so each row the
 * methods add, remove or merge shows up in the grid at once. Focusing a row picks an in-cell
 * editor from the row's FIELD_NAME, or from custom-field metadata when IS_CUSTOM is 1. Editor
 * events then store the shown text in DEFAULT_VALUE and the key in DEFAULT_VALUE_INTERNAL. Picking
 * a genealogy key rebuilds the custom rows and adds or drops correspondence rows, and a mail
 * direction change swaps the direction-specific rows. Load has to fill oDsDocProp before the
 * custom fields are read, because the genealogy key is taken from the GENO_KEY row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.Utils;
using CustomProperties;
using SpreadsheetGear;
using DevExpress.XtraGrid;



namespace WelleRa
{
    public partial class frmInheritRule : Form
    {
        /// <summary>
        /// Shared helper used for every query, the save batch, error logging, message captions and
        /// SQL escaping; only the four-argument constructor assigns it.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Backing data for the grid. Table 0 has one row per field, with FIELD_NAME as the row
        /// identity, DEFAULT_VALUE as the text shown and DEFAULT_VALUE_INTERNAL as the stored key.
        /// IS_CUSTOM and IS_CORRESPONDENCE mark the rows that genealogy changes add or remove.
        /// </summary>
        DataSet oDsDocProp = null;        
        /// <summary>
        /// Folder whose rules are read, rebuilt and saved; it stays -1 unless the four-argument
        /// constructor runs, and it is written into FOLDER_ID for every generated or saved row.
        /// </summary>
        int iFolderId = -1;
        int iFolderType = -1;        
        /// <summary>
        /// SHT_SIZE and SHT_DESC pairs from FillSheetSize. The sheet-size combo lists the
        /// descriptions, and rpiCombo_SelectedValueChanged maps a chosen description back to its
        /// size code.
        /// </summary>
        DataSet oDsSheetSize = null; 
        /// <summary>
        /// FIELD_NAME of the most recently focused data row with a non-empty name. Every editor
        /// setup method and button handler branches on it, so they act on whichever field the user
        /// last focused.
        /// </summary>
        string sPropertyFieldName = string.Empty;
        /// <summary>
        /// Custom characteristic details for the current genealogy key. It is a fresh empty DataSet
        /// whenever the key is not positive, so custom lookups then find nothing.
        /// </summary>
        DataSet oDsCustom = null;
        /// <summary>
        /// Custom LOV values gathered across ShowCustomLov calls, filtered by CHAR_ID before each
        /// dialog opens; it stays null until Custom.CollectingCustomLovs fills it.
        /// </summary>
        DataSet oDsCustomLov = null;
        /// <summary>
        /// IS_CUSTOM of the focused row, reset to -1 on every focus change; a value of 1 makes the
        /// button editor open the custom LOV dialog.
        /// </summary>
        int iSCustom = -1;
        /// <summary>
        /// Master rows for correspondence fields, fetched by GetCoressFields the first time they
        /// are needed and reused on later calls while the cached table has rows.
        /// </summary>
        DataSet oDsCoressFields = null;

        /// <summary>
        /// Selects a branch in SetCorrespondanceType and ChangeCorresTypes; these numbers are not
        /// the values written to the MAIL_DIRECTION row's DEFAULT_VALUE_INTERNAL.
        /// </summary>
        private enum CorresType
        {
            Outgoing = 0,
            Incoming = 1
        }

        /// <summary>
        /// FIELD_NAME values that SelectEditor's switch and the handlers compare with; the
        /// comparison is ordinal and case-sensitive, so a stored name in another case falls to the
        /// read-only default.
        /// </summary>
        public static class FieldNames
        {
            public const string sClientDocNo = "CLIENT_DOC_NO";
            public const string sVendorDocNo = "VENDOR_DOC_NO";
            public const string sDocDesc = "DOC_DESCRIPTION";
            public const string sExtAgncyTrnsNo = "EXT_AGENCY_TRN_NO";
            public const string sNoSheets = "NO_OF_SHEETS";
            public const string sSheetNo = "SHEET_NO";
            public const string sSheetSize = "SHEET_SIZE";
            public const string sEndOfLife = "END_OF_LIFE";
            public const string sExtAgncyTrnsRcptDate = "EXT_AGENCY_TRN_RCPT_DATE";
            public const string sLcsStatusCode = "LCS_STATUS_CODE";
            public const string sUsrRevNo = "USER_REV_NO";
            public const string sRevNo = "INT_REV_NO";
            public const string sDocNo = "DOC_NO";
            public const string sGenoKey = "GENO_KEY";
            public const string sOrderId = "ORDER_ID";
            public const string sLetterDate = "LETTER_DATE";
            public const string sIssueDate = "ISSUE_RECEIPT_DATE";
            public const string sExpectedRcvBkDate = "RCV_BACK_DATE";
            public const string sRecieptDate = "RECEIPT_DATE";
            public const string sExpectedReplyDate = "EXPT_REPLAY_DATE";
            public const string sCorresType = "MAIL_DIRECTION";
            public const string sReplyRequired = "REPLY_REQUIRED";
            public const string sReplyToBeRcvdBy = "REPLIED_RECEIVED_BY";
            public const string sToBeRepliedBy = "TO_BE_REPLIED_BY";
            public const string sCorresRefNo = "CORRESPONDENCE_REF_NO";
            public const string sReplyExpectedFrom = "REPLAY_EXPECTED_FROM";
        }

        /// <summary>
        /// Builds the controls only: oTools stays null and iFolderId stays -1, so loading and
        /// saving need the other constructor.
        /// </summary>
        public frmInheritRule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the tools instance and folder id and type for later queries; the genealogy key
        /// argument is not stored, because the key is read from the GENO_KEY row during load.
        /// </summary>
        public frmInheritRule(ref Shared.Tools voTools, int viFolderId, int viFldType, int viGenoKey)
        {
            InitializeComponent();
            oTools = voTools;
            iFolderId = viFolderId;
            iFolderType = viFldType;
        }


        /// <summary>
        /// Load work is kept in HandleLoad so that all of its steps share one error display and
        /// logging path.
        /// </summary>
        private void frmInheritRule_Load(object sender, EventArgs e)
        {
            HandleLoad();
        }

        /// <summary>
        /// Runs the load steps in a fixed order and stops at the first one that fails. The steps
        /// already completed keep their data, so the form can open partly filled after an error
        /// message.
        /// </summary>
        private void HandleLoad()
        {                        
            string sErr = string.Empty;
            
            try
            {
            // Has to run first: GetCustomFields reads the GENO_KEY row from oDsDocProp, and
            // FillGrid binds that same table.
            if (!GetDocFields(ref sErr))// Getting Document Properties
                throw new Exception(sErr);

            //Get Custom Fields
            if (!GetCustomFields(-1, true, ref sErr))
                throw new Exception(sErr);


            // Sheet sizes are loaded before the grid is bound, because the sheet-size combo is
            // built from oDsSheetSize when that row gets focus.
            if (!FillSheetSize(ref sErr)) // Filling Sheet datasource
                throw new Exception(sErr);

            // Binding comes last so the grid shows the rows as they stand after the correspondence
            // filtering in GetDocFields.
            if (!FillGrid(ref sErr))// Filling Grid
                throw new Exception(sErr);


            }
            catch (Exception ex)
            {
                // Shows the failure to the user and then tries to log it; a logging failure is
                // swallowed so it cannot replace the original error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " Form Load " , this.Name, " Smart folder");
                }
                catch
                { }
            }
            finally
            {
                sErr = null;
            }
        }
        /// <summary>
        /// Returns the folder's saved rules if there are any, with their stored defaults and
        /// without applying the direction filter. Otherwise it builds rows from the field master
        /// with empty defaults and applies the Outgoing set of correspondence rows. On failure it
        /// returns false with the message in sErr.
        /// </summary>
        private bool GetDocFields(ref string sErr)
        {
            string[] sSQL = null;
            bool bFlag = false;

            try
            {
                sSQL = new string[1];

                oDsDocProp = new DataSet();
                // The left join keeps rule rows whose GROUP_ID has no group record;
                // GROUP_DESCRIPTION is the column the designer groups and sorts the grid by.
                sSQL[0] = "*,SELECT *,OGG.GROUP_DESCRIPTION FROM PRSNL_FLDR_INHERIT_RULE PFIR LEFT JOIN OBJECT_GENO_GROUP OGG ON "
                    + " PFIR.GROUP_ID=OGG.GROUP_ID WHERE PFIR.FOLDER_ID=" + iFolderId + " AND PFIR.CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.Document + "";
                // A GetData result other than 1 counts as failure, and sErr then carries the
                // message that HandleLoad shows.
                if (oTools.GetData(oTools.Native , sSQL, ref oDsDocProp, ref sErr) != 1)
                    throw new Exception(sErr);

                // Saved rules exist, so they are used exactly as stored and the master query below
                // is skipped.
                if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                {
                    bFlag = true;
                    return bFlag;
                }

                // Fallback rows from the field master, excluding INT_REV_NO and USER_REV_NO.
                // FOLDER_ID is a constant, both default columns are empty strings and IS_CUSTOM is
                // 0, which gives these columns the shape that Save and AddCustomFieldsToGrid
                // expect.
                sSQL[0] = "*,SELECT " + iFolderId + " AS FOLDER_ID,OFM.*,OGG.GROUP_DESCRIPTION,'' AS DEFAULT_VALUE,'' AS DEFAULT_VALUE_INTERNAL,0 AS IS_CUSTOM FROM OBJECT_FIELD_MSTR OFM LEFT OUTER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID=OGG.GROUP_ID " 
                           + " WHERE OFM.CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.Document + " AND OFM.FIELD_NAME <>N'" + Shared.Enumerators.DocumentFieldNames.INT_REV_NO.ToString() + "' AND OFM.FIELD_NAME <>N'" + Shared.Enumerators.DocumentFieldNames.USER_REV_NO.ToString() + "'";
                if (oTools.GetData(oTools.Native, sSQL, ref oDsDocProp, ref sErr) != 1)
                    throw new Exception(sErr);

                // New rule sets start as Outgoing: the incoming-only rows are removed and the
                // MAIL_DIRECTION row gets its Outgoing values.
                if (!SetCorrespondanceType((int)CorresType.Outgoing, ref sErr))
                    throw new Exception(sErr);

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                sSQL = null;
            }

            return bFlag;
        }
        /// <summary>
        /// Loads the custom characteristics for a genealogy key into oDsCustom. During load
        /// (bOnload) the passed key is replaced by the one stored in the GENO_KEY row. A key of
        /// zero or less skips the query and leaves oDsCustom as an empty DataSet.
        /// </summary>
        private bool GetCustomFields(int iGenoKey, bool bOnload, ref string sErr)
        {
            string[] sSQL = new string[1];
            bool bFlag = false;
            DataRow[] dtRow = null;

            try
            {
                oDsCustom = new DataSet();

                if (bOnload)
                {
                    if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                    {
                        // The genealogy key is kept as text in the GENO_KEY row's
                        // DEFAULT_VALUE_INTERNAL; if that row is missing or the value is blank,
                        // iGenoKey keeps the caller's value.
                        dtRow = oDsDocProp.Tables[0].Select("FIELD_NAME='" + "GENO_KEY" + "'");
                        if (dtRow != null && dtRow.Length > 0)
                        {
                            if (dtRow[0]["DEFAULT_VALUE_INTERNAL"] != null && dtRow[0]["DEFAULT_VALUE_INTERNAL"].ToString().Trim() != string.Empty)
                            {
                                // TryParse sets iGenoKey to 0 when the text is not a number, so a
                                // stored value such as "abc" skips the query below.
                                Int32.TryParse(dtRow[0]["DEFAULT_VALUE_INTERNAL"].ToString().Trim(), out iGenoKey);
                            }
                        }
                    }
                }

                // Cleared keys are saved as "-1", which is not positive, so no custom
                // characteristics are requested for them.
                if (iGenoKey > 0)
                {
                    // Calls GET_CUSTOM_CHAR_DETAILS with the key, the Document object number and
                    // the login name; the login name goes through CompileSQL before it is put into
                    // the N'' literal.
                    sSQL[0] = "*,GET_CUSTOM_CHAR_DETAILS " + iGenoKey + ", " + (int)Shared.Enumerators.CustomizeObject.Document
                       + " ,N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    if (oTools.GetData(oTools.Native, sSQL, ref oDsCustom, ref sErr) != 1)
                        throw new Exception(sErr);
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
                sSQL = null;
                dtRow = null;
            }

            return bFlag;
        }
        /// <summary>
        /// Fills oDsSheetSize once per load; DropDownRpi rebuilds the combo items from it each time
        /// the sheet-size row gets focus.
        /// </summary>
        private bool FillSheetSize(ref string sErr)
        {
            bool bFlag = false;
            string[] sSQL = new string[1];

            try
            {
                oDsSheetSize = new DataSet();
                // The UNION adds one row with NULL size and description, giving the combo a blank
                // entry that clears the size. UNION also removes duplicates, so that blank row
                // appears at most once, and it is absent when DOC_SIZE_MSTR has no rows.
                sSQL[0] = "*, Select SHT_SIZE, SHT_DESC From DOC_SIZE_MSTR UNION SELECT NULL,NULL FROM DOC_SIZE_MSTR ORDER BY SHT_DESC";
                if (oTools.GetData(oTools.Native, sSQL, ref oDsSheetSize, ref sErr) != 1)
                    throw new Exception(sErr);

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                sSQL = null;
            }

            return bFlag;
        }

        

        /// <summary>
        /// Binds the grid to the default view of the field table; if the table is empty the grid
        /// stays unbound, but the method still returns true.
        /// </summary>
        private bool FillGrid(ref string sErr)
        {
            bool bFlag = false;
            try
            {
                if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                {
                    grdDocProperties.DataSource = oDsDocProp.Tables[0].DefaultView;
                    try
                    {
                        // A failure to expand the group row is swallowed so that the binding still
                        // counts as a successful load.
                        grdviewDoc.SetRowExpanded(-2, true);
                    }
                    catch
                    {
                    }
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                // Clears any row filter on the bound view so that every field row is visible after
                // loading.
                oDsDocProp.Tables[0].DefaultView.RowFilter = "";
            }

            return bFlag;
        }

        //
        // * value changed event for Correspondence Type
        // 
        // * Remove FIELDS (may added as Custom Fields) from Grid
        //
        // * ADD FIELDS (may removed as Custom Fields) in Grid
        private bool SetCorrespondanceType(int iCorresType, ref string sErr)
        {
            // Removes the correspondence rows that belong to the other direction and sets the
            // MAIL_DIRECTION row's text and internal value. Any iCorresType other than the two
            // enum values leaves the rows as they are.
            bool bFlag = false;
            DataRow[] drRow = null;

            try
            {
                // Select() returns a separate array of rows, so removing rows from the table
                // inside the loops below does not shift the positions being walked.
                drRow = oDsDocProp.Tables[0].Select();

                if (drRow != null && drRow.Length > 0)
                {
                    // Incoming removes RCV_BACK_DATE, REPLIED_RECEIVED_BY, REPLAY_EXPECTED_FROM
                    // and ISSUE_RECEIPT_DATE, and sets MAIL_DIRECTION to "Incoming" with internal
                    // value 0.
                    if (iCorresType == (int)CorresType.Incoming)
                    {                           
                        for (int i = 0; i < drRow.Length; i++)
                        {
                            if (drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.RCV_BACK_DATE.ToString())
                                || drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.REPLIED_RECEIVED_BY.ToString())
                                || drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.REPLAY_EXPECTED_FROM.ToString())
                                || drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.ISSUE_RECEIPT_DATE.ToString()))
                            {
                                oDsDocProp.Tables[0].Rows.Remove(drRow[i]);                                
                            }
                            else if (drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.MAIL_DIRECTION.ToString()))
                            {
                                drRow[i]["DEFAULT_VALUE"] = "Incoming";
                                drRow[i]["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                        }
                    }
                    else if (iCorresType == (int)CorresType.Outgoing)
                    {
                        // Outgoing removes EXPT_REPLAY_DATE, TO_BE_REPLIED_BY and RECEIPT_DATE,
                        // and sets MAIL_DIRECTION to "Outgoing" with internal value 1.
                        for (int i = 0; i < drRow.Length; i++)
                        {
                            if (drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.EXPT_REPLAY_DATE.ToString())
                                || drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.TO_BE_REPLIED_BY.ToString())
                                || drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.RECEIPT_DATE.ToString()))
                            {
                                oDsDocProp.Tables[0].Rows.Remove(drRow[i]);
                            }
                            else if (drRow[i]["FIELD_NAME"].ToString().Equals(Shared.Enumerators.CorrespondenceFieldName.MAIL_DIRECTION.ToString()))
                            {
                                drRow[i]["DEFAULT_VALUE"] = "Outgoing";
                                drRow[i]["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                        }
                    }
                }
                // Commits the value edits so the rows count as unchanged; Save later reads every
                // row whatever its state.
                oDsDocProp.AcceptChanges();
                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
            }

            return bFlag;
        }

        // * rpivalueChanged event of GridView        
        // *SelectEditor
        // *DropDownRpi
        // *DateRpi
        // *TextRpi
        // *ButtonRpi
        private void grdviewDoc_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Sets up the value cell for the newly focused row. Editing is switched off first, so
            // a row that matches no editor stays read-only. Custom rows (IS_CUSTOM 1) take their
            // editor only from SelectEditorCustom; other rows go through SelectEditor. Any error
            // here is swallowed without a message.
            DataRow oSelectedRow;
            string sErr = string.Empty;

            try
            {
                // Reset before the checks so that a row without IS_CUSTOM is not treated as custom
                // because of the previous row.
                iSCustom = -1;
                gcPropertyValue.OptionsColumn.AllowEdit = false; // not to receive input

                //set edit column to appropriate editor
                //DropDownRpi  DateRpi  TextRpi ButtonRpi
                if (grdviewDoc != null && grdviewDoc.RowCount != 0 && grdviewDoc.SelectedRowsCount != 0
                    && grdviewDoc.SelectedRowsCount == 1)//one row should be selected
                {
                    // get the corresponding row
                    oSelectedRow = grdviewDoc.GetDataRow(grdviewDoc.FocusedRowHandle);

                    // The view returns no DataRow for a group row, so focusing a group header only
                    // leaves the value column read-only.
                    if (oSelectedRow != null)
                    {
                        if (oSelectedRow["FIELD_NAME"] != null && oSelectedRow["FIELD_NAME"].ToString().Trim() != string.Empty)
                        {
                            sPropertyFieldName = oSelectedRow["FIELD_NAME"].ToString().Trim();

                            if (oSelectedRow["IS_CUSTOM"] != null && oSelectedRow["IS_CUSTOM"].ToString().Trim() != string.Empty)
                            {
                                // If IS_CUSTOM does not parse, TryParse sets iSCustom to 0, and
                                // the row is handled as a built-in field.
                                Int32.TryParse(oSelectedRow["IS_CUSTOM"].ToString().Trim(), out iSCustom);

                                if (iSCustom == 1)
                                {
                                    // Custom rows return here so that SelectEditor's FIELD_NAME
                                    // switch cannot replace the editor chosen from the custom
                                    // metadata.
                                    if (!SelectEditorCustom(oSelectedRow, ref sErr))
                                        throw new Exception(sErr);
                                    return;
                                }
                            }

                            // Runs for rows with IS_CUSTOM 0, blank or unparsable, using the
                            // sPropertyFieldName set just above.
                            if (!SelectEditor(oSelectedRow, ref sErr))
                                throw new Exception(sErr);                            

                        }
                    }
                    else
                        return;
                }
            }
            catch
            { }
            finally
            {

            }
        }
        /// <summary>
        /// Chooses the editor family from the focused FIELD_NAME: text, date, lookup button or
        /// fixed drop-down. Names not listed, including any correspondence field that is not in
        /// FieldNames, fall to the default branch and stay read-only.
        /// </summary>
        private bool SelectEditor(DataRow oSelectedRow, ref string sErr)
        {
            bool bFlag = false;
            try
            {
                if (sPropertyFieldName != null && sPropertyFieldName.ToString().Trim() != string.Empty)
                {
                    switch (sPropertyFieldName)
                    {

                        // Free-text fields; TextRpi sets the maximum length for each of these
                        // names.
                        case FieldNames.sClientDocNo:
                        case FieldNames.sVendorDocNo:
                        case FieldNames.sDocDesc:
                        case FieldNames.sExtAgncyTrnsNo:
                        case FieldNames.sNoSheets:
                        case FieldNames.sSheetNo:
                        case FieldNames.sCorresRefNo:
                        case FieldNames.sDocNo:
                            if (!TextRpi(ref sErr))
                                throw new Exception(sErr);
                            break;
                        //Date Row
                        case FieldNames.sEndOfLife:
                        // Date fields all share rpiDate; DateRpi also sets the column's display
                        // format from the user's local date-time format.
                        case FieldNames.sExtAgncyTrnsRcptDate:
                        case FieldNames.sLetterDate:
                        case FieldNames.sIssueDate:
                        case FieldNames.sExpectedRcvBkDate:
                        case FieldNames.sRecieptDate:
                        case FieldNames.sExpectedReplyDate:
                            if (!DateRpi(ref sErr))
                                throw new Exception(sErr);
                            break;
                        //Button Row
                        case FieldNames.sLcsStatusCode:
                        // Lookup fields whose values are picked through search dialogs in
                        // rpiButton_ButtonClick, keyed by this same field name.
                        case FieldNames.sOrderId:
                        case FieldNames.sGenoKey:
                        case FieldNames.sReplyExpectedFrom:
                        case FieldNames.sReplyToBeRcvdBy:
                        case FieldNames.sToBeRepliedBy:
                            if (!ButtonRpi(ref sErr))
                                throw new Exception(sErr);
                            break;
                        //Combo rows
                        case FieldNames.sSheetSize:
                        // Fields with fixed choices: the sheet-size list from oDsSheetSize,
                        // incoming/outgoing, and yes/no.
                        case FieldNames.sCorresType:
                        case FieldNames.sReplyRequired:
                            if (!DropDownRpi(ref sErr))
                                throw new Exception(sErr);
                            break;
                        //other rows are not editable OR this has to be custom lookup
                        default:
                            // Read-only default, matching the AllowEdit = false already set by the
                            // focus handler.
                            gcPropertyValue.OptionsColumn.AllowEdit = false;
                            break;
                    }
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
            }

            return bFlag;
        }
        /// <summary>
        /// Sets up the editor for a custom row from its entry in oDsCustom, matched by FIELD_NAME.
        /// A LOV_TYPE above zero means a lookup button; otherwise DATA_TYPE selects a numeric,
        /// text, decimal or date editor. Editing is allowed only when CAN_ADD is 1 and IS_OBSOLETE
        /// is not 1. If there is no matching entry, the column stays read-only.
        /// </summary>
        private bool SelectEditorCustom(DataRow oSelectedRow, ref string sErr)
        {
            bool bFlag = false;
            int iCanAdd = 0;
            int iCanView = 0;
            int iObsolete = 0;
            int iDataType = -1;
            int iFieldSize = -1;
            int iDecimalSize = -1;
            DataRow[] drCustom = null;


            try
            {
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    drCustom = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                    if (drCustom != null && drCustom.Length > 0)
                    {
                        // A blank or non-numeric flag parses as 0, which keeps the column
                        // read-only.
                        Int32.TryParse(drCustom[0]["CAN_ADD"].ToString(), out iCanAdd);
                        Int32.TryParse(drCustom[0]["CAN_VIEW"].ToString(), out iCanView);
                        Int32.TryParse(drCustom[0]["IS_OBSOLETE"].ToString(), out iObsolete);

                        // Convert.ToInt32 throws on non-numeric LOV_TYPE text; the method then
                        // returns false, and the focus handler swallows the error with the column
                        // still read-only.
                        if (drCustom[0]["LOV_TYPE"].ToString().Length > 0)
                        {
                            if (Convert.ToInt32(drCustom[0]["LOV_TYPE"].ToString()) > 0)
                            {
                                // Hides the second (clear) button and blocks typing, so values can
                                // only come from ShowCustomLov; ButtonRpi makes both buttons
                                // visible again for built-in lookup rows.
                                rpiButton.Buttons[1].Visible = false;
                                rpiButton.ReadOnly = true;
                                gcPropertyValue.OptionsColumn.AllowEdit = false;
                                gcPropertyValue.ColumnEdit = rpiButton;
                                if (iCanAdd == 1 && iObsolete != 1) // only addable, non-obsolete custom chars accept new values
                                {
                                    gcPropertyValue.OptionsColumn.AllowEdit = true;
                                }
                                else
                                {
                                    gcPropertyValue.OptionsColumn.AllowEdit = false;
                                }
                            }
                            else
                            {
                                //Numeric property
                                //Text Based property
                                if (drCustom[0]["DATA_TYPE"].ToString().Length > 0) //for simple Custom chars we use this
                                {
                                    // A DATA_TYPE that matches none of the four types below leaves
                                    // the column read-only with the editor of the previous row.
                                    Int32.TryParse(drCustom[0]["DATA_TYPE"].ToString(), out iDataType);
                                    if (drCustom[0]["FIELD_SIZE"].ToString().Length > 0)
                                    {
                                        Int32.TryParse(drCustom[0]["FIELD_SIZE"].ToString(), out iFieldSize);
                                    }
                                    if (drCustom[0]["DECIMAL_SIZE"].ToString().Length > 0)
                                    {
                                        Int32.TryParse(drCustom[0]["DECIMAL_SIZE"].ToString(), out iDecimalSize);
                                    }
                                    if (iDataType == (int)(Shared.Enumerators.DataType.Number))
                                    {
                                        // Number bounds come from FIELD_SIZE, with one digit fewer
                                        // for negatives. For FIELD_SIZE 5: MaxValue is 99999 and
                                        // MinValue is -9999.
                                        rpiNumeric.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);

                                        rpiNumeric.MinValue = 0 - (Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1));
                                        // Integer entry only when DECIMAL_SIZE is exactly 0; a
                                        // missing DECIMAL_SIZE stays -1 and so allows fractions.
                                        if (iDecimalSize == 0)
                                            rpiNumeric.IsFloatValue = false;
                                        else
                                            rpiNumeric.IsFloatValue = true;
                                        rpiNumeric.Mask.EditMask = "";
                                        string sEditMask = string.Empty;
                                        // One '#' per integer digit, FIELD_SIZE minus
                                        // DECIMAL_SIZE. For FIELD_SIZE 5 and DECIMAL_SIZE 0 the
                                        // mask is "#####"; if the loop adds nothing, the mask
                                        // cleared above stays empty.
                                        for (int i = 0; i < iFieldSize - iDecimalSize; i++)
                                        {
                                            sEditMask += "#";
                                        }
                                        if (sEditMask.Length > 0)
                                        {
                                            rpiNumeric.Mask.EditMask = sEditMask;
                                        }

                                        gcPropertyValue.ColumnEdit = rpiNumeric;
                                        if (iCanAdd == 1 && iObsolete != 1)
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else if (iDataType == (int)(Shared.Enumerators.DataType.Text))
                                    {
                                        // FIELD_SIZE caps the length the shared text editor
                                        // accepts, and this value stays on rpiText until TextRpi
                                        // or another custom text row sets it again.
                                        rpiText.MaxLength = iFieldSize;
                                        gcPropertyValue.ColumnEdit = rpiText;
                                        if (iCanAdd == 1 && iObsolete != 1)
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else if (iDataType == (int)(Shared.Enumerators.DataType.Decimal))
                                    {
                                        // These power-based bounds are replaced further down by
                                        // the bounds built from the 9s string.
                                        rpiNumeric.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);

                                        rpiNumeric.MinValue = 0 - (Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1));
                                        if (iFieldSize == 0)
                                            rpiNumeric.IsFloatValue = false;
                                        else
                                            rpiNumeric.IsFloatValue = true;
                                        // Builds the mask and bounds from the digit counts. For
                                        // FIELD_SIZE 6 and DECIMAL_SIZE 2: the mask is "####.##"
                                        // and the bounds are 9999.99 and -9999.99. If neither loop
                                        // adds a digit, Convert.ToDecimal fails on the empty
                                        // string and the method returns false.
                                        rpiNumeric.Mask.MaskType = MaskType.Numeric;
                                        
                                        string sEditMask = string.Empty;
                                        string sMaxMinValue = string.Empty;
                                        
                                        for (int i = 0; i < iFieldSize - iDecimalSize; i++)
                                        {
                                            sEditMask += "#";
                                            sMaxMinValue += "9";
                                        }
                                        if (iDecimalSize > 0)
                                        {
                                            sEditMask += ".";
                                            sMaxMinValue += ".";
                                            for (int i = 0; i < iDecimalSize; i++)
                                            {
                                                sEditMask += "#";
                                                sMaxMinValue += "9";
                                            }
                                        }
                                        rpiNumeric.Mask.EditMask = sEditMask;
                                        // Final bounds for decimals: the largest value that fits
                                        // the mask, and its negative.
                                        rpiNumeric.MaxValue = Convert.ToDecimal(sMaxMinValue);
                                                                                
                                        rpiNumeric.MinValue = 0 - (Convert.ToDecimal(sMaxMinValue));

                                        gcPropertyValue.ColumnEdit = rpiNumeric;
                                        if (iCanAdd == 1 && iObsolete != 1)
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else if (iDataType == (int)(Shared.Enumerators.DataType.Date))
                                    {
                                        // Custom dates use rpiDate with the designer's display and
                                        // edit formats; no column format is set here.
                                        gcPropertyValue.ColumnEdit = rpiDate;
                                        if (iCanAdd == 1 && iObsolete != 1)
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = true;
                                        }
                                        else
                                        {
                                            gcPropertyValue.OptionsColumn.AllowEdit = false;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                drCustom = null;
            }

            return bFlag;
        }
        // Dropdown Row editor code
        //
        //
        // Set sheet size properties
        private bool DropDownRpi(ref string sErr)
        {
            // Sheet size rebuilds the shared combo's items from oDsSheetSize every time;
            // correspondence type and reply required switch to the combos whose fixed items come
            // from resources. Columns["DEFAULT_VALUE"] is looked up by field name and is the same
            // column as gcPropertyValue.
            bool bFlag = false;
            try
            {
                //sheet size
                if (sPropertyFieldName == FieldNames.sSheetSize)
                {
                    rpiCombo.TextEditStyle = TextEditStyles.DisableTextEditor;
                    rpiCombo.MaxLength = 0;
                    // Items are cleared before the refill so that focusing the row again does not
                    // add duplicate entries.
                    rpiCombo.Items.Clear();

                    if (oDsSheetSize != null && oDsSheetSize.Tables.Count > 0 && oDsSheetSize.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsSheetSize.Tables[0].Rows.Count; i++)
                        {
                            // Only descriptions are listed, and a DBNull description becomes an
                            // empty item. The size code is found again by matching the chosen text
                            // in rpiCombo_SelectedValueChanged, where the first row with that
                            // description wins.
                            rpiCombo.Items.Add(oDsSheetSize.Tables[0].Rows[i]["SHT_DESC"].ToString());
                        }
                    }

                    gcPropertyValue.ColumnEdit = rpiCombo;
                    gcPropertyValue.OptionsColumn.AllowEdit = true;
                }
                else if (sPropertyFieldName == FieldNames.sCorresType)
                {
                    // Choosing a value in this combo fires
                    // rpiIncomingOutgoin_SelectedValueChanged, which rebuilds the
                    // direction-specific rows.
                    grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiIncomingOutgoin;
                    grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                }
                else if (sPropertyFieldName == FieldNames.sReplyRequired)
                {
                    grdviewDoc.Columns["DEFAULT_VALUE"].ColumnEdit = rpiCmbYesNo;
                    grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
            }

            return bFlag;
        }
        //
        // Setting Date row editor properties
        private bool DateRpi(ref string sErr)
        {
            bool bFlag = false;

            try
            {
                // Built-in date rows share rpiDate with custom date rows.
                gcPropertyValue.ColumnEdit = rpiDate;
                gcPropertyValue.OptionsColumn.AllowEdit = true;
                // The display format is set on the column, not on the editor, so it stays on
                // gcPropertyValue after focus moves to other rows.
                gcPropertyValue.DisplayFormat.FormatType = FormatType.DateTime;
                gcPropertyValue.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;

                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
            }

            return bFlag;
        }
        //
        // Setting Text row editor properties
        private bool TextRpi(ref string sErr)
        {
            // Sets the text limit for each built-in text field: 100 for client, vendor,
            // correspondence reference and document numbers, 255 for the description, 250 for the
            // external agency transmittal number, and 15 for sheet number and number of sheets.
            bool bFlag = false;

            try
            {
                if (sPropertyFieldName == FieldNames.sClientDocNo || sPropertyFieldName == FieldNames.sVendorDocNo || sPropertyFieldName == FieldNames.sCorresRefNo || sPropertyFieldName==FieldNames.sDocNo)
                {
                    rpiText.MaxLength = 100;
                }
                else if (sPropertyFieldName == FieldNames.sDocDesc)
                {
                    rpiText.MaxLength = 255;
                }
                else if (sPropertyFieldName == FieldNames.sExtAgncyTrnsNo)
                {
                    rpiText.MaxLength = 250;
                }
                else if (sPropertyFieldName == FieldNames.sSheetNo || sPropertyFieldName == FieldNames.sNoSheets)
                {
                    rpiText.MaxLength = 15;
                }

                // Every field that SelectEditor sends here matches one of the branches above, so
                // rpiText never keeps a limit left by an earlier row.
                gcPropertyValue.ColumnEdit = rpiText;
                gcPropertyValue.OptionsColumn.AllowEdit = true;

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
            }

            return bFlag;
        }
        //
        // Setting Button row editor properties
        private bool ButtonRpi(ref string sErr)
        {
            // Shows both buttons on the shared button editor. The lookup fields are read-only, so
            // their values come only from the search dialogs; REPLAY_EXPECTED_FROM also accepts up
            // to 32 typed characters.
            bool bFlag = false;
            try
            {
                if (sPropertyFieldName == FieldNames.sLcsStatusCode || sPropertyFieldName == FieldNames.sOrderId ||
                    sPropertyFieldName == FieldNames.sGenoKey || sPropertyFieldName == FieldNames.sReplyToBeRcvdBy    
                    || sPropertyFieldName == FieldNames.sToBeRepliedBy)
                {
                    // Both buttons are restored here because SelectEditorCustom hides the second
                    // one for custom lookups.
                    rpiButton.Buttons[0].Visible = true;
                    rpiButton.Buttons[1].Visible = true;
                    rpiButton.ReadOnly = true;

                }
                else if (sPropertyFieldName == FieldNames.sReplyExpectedFrom)
                {
                    // MaxLength 32 is set only for this field and stays on rpiButton afterwards.
                    rpiButton.Buttons[0].Visible = true;
                    rpiButton.Buttons[1].Visible = true;
                    if (sPropertyFieldName == FieldNames.sReplyExpectedFrom)
                        rpiButton.MaxLength = 32;
                    rpiButton.ReadOnly = false;
                }

                gcPropertyValue.ColumnEdit = rpiButton;
                gcPropertyValue.OptionsColumn.AllowEdit = true;

                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
            }

            return bFlag;
        }
        //
        // Events for "rpiIncomingOutgoin" and // "rpiCmbYesNo"
        // With these we SET type of correspondence
        // will be setter value of relevant row
        private void rpiIncomingOutgoin_SelectedValueChanged(object sender, EventArgs e)
        {
            // Reads the direction the user just picked and swaps in the correspondence rows for
            // it. Text other than OUTGOING or INCOMING (case-insensitive, trimmed), or a blank
            // value, changes nothing.
            DataRow[] drCtype = null;
            int iCType;
            string sErr = string.Empty;
            try
            {
                // Pushes the combo's value into the MAIL_DIRECTION row before that row is read;
                // without this the row would still hold the previous direction.
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
                oDsDocProp.AcceptChanges();

                drCtype = oDsDocProp.Tables[0].Select("FIELD_NAME='" + Shared.Enumerators.CorrespondenceFieldName.MAIL_DIRECTION.ToString() + "'");

                if (drCtype != null && drCtype.Length > 0)
                {
                    if (drCtype[0]["DEFAULT_VALUE"] != null && drCtype[0]["DEFAULT_VALUE"].ToString().Trim() != string.Empty)
                    {
                        // Compared in upper case so that the "Outgoing"/"Incoming" text written by
                        // SetCorrespondanceType and the combo's items both match.
                        if (drCtype[0]["DEFAULT_VALUE"].ToString().Trim().ToUpper() == "OUTGOING")
                        {
                            iCType = (int)CorresType.Outgoing;
                            ChangeCorresTypes(iCType, ref sErr);                            
                        }
                        else if (drCtype[0]["DEFAULT_VALUE"].ToString().Trim().ToUpper() == "INCOMING")
                        {
                            iCType = (int)CorresType.Incoming;
                            ChangeCorresTypes(iCType, ref sErr);                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiIncomingOutgoin_SelectedValueChanged" , this.Name, " Smart folder");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Switches the correspondence rows to one direction: rows of the other direction are
        /// removed, then the rows of the chosen direction are queried from the field master and
        /// merged in with empty defaults. Incoming loads EXPT_REPLAY_DATE, TO_BE_REPLIED_BY and
        /// RECEIPT_DATE; Outgoing loads RCV_BACK_DATE, REPLIED_RECEIVED_BY, REPLAY_EXPECTED_FROM
        /// and ISSUE_RECEIPT_DATE.
        /// </summary>
        private bool ChangeCorresTypes(int iCorresType, ref string sErr)
        {
            bool bFlag = false;
            string[] sSQL = new string[1];
            DataSet oDSCorrFields = new DataSet();

            try
            {
                if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                {                    
                    // Also writes the new direction into the MAIL_DIRECTION row, so its text and
                    // internal value follow the selection.
                    if (!SetCorrespondanceType(iCorresType, ref sErr))
                        throw new Exception(sErr);

                    // Any other value leaves sSQL[0] null, and that null query is passed on to
                    // GetData below.
                    if (iCorresType == (int)CorresType.Incoming)
                    {
                        //Incoming for Outgoing
                        sSQL[0] = "*,SELECT " + iFolderId + " AS FOLDER_ID, OFM.*,OGG.GROUP_DESCRIPTION,'' AS DEFAULT_VALUE,'' AS DEFAULT_VALUE_INTERNAL,0 AS IS_CUSTOM FROM OBJECT_FIELD_MSTR OFM LEFT OUTER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID=OGG.GROUP_ID "
                                 + " WHERE OFM.CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.Document + " AND (FIELD_NAME =N'" + Shared.Enumerators.CorrespondenceFieldName.EXPT_REPLAY_DATE.ToString()
                                 + "' OR FIELD_NAME= N'" + Shared.Enumerators.CorrespondenceFieldName.TO_BE_REPLIED_BY.ToString() 
                                 +  "' OR FIELD_NAME =N'" + Shared.Enumerators.CorrespondenceFieldName.RECEIPT_DATE.ToString() + "')";
                    }
                    else if (iCorresType == (int)CorresType.Outgoing)
                    {
                        //Outgoing for Incoming
                        sSQL[0] = "*,SELECT " + iFolderId + " AS FOLDER_ID, OFM.*,OGG.GROUP_DESCRIPTION,'' AS DEFAULT_VALUE,'' AS DEFAULT_VALUE_INTERNAL,0 AS IS_CUSTOM FROM OBJECT_FIELD_MSTR OFM LEFT OUTER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID=OGG.GROUP_ID "
                                 + " WHERE OFM.CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.Document + " AND (FIELD_NAME =N'" + Shared.Enumerators.CorrespondenceFieldName.RCV_BACK_DATE.ToString()
                                 + "' OR FIELD_NAME= N'" + Shared.Enumerators.CorrespondenceFieldName.REPLIED_RECEIVED_BY.ToString()
                                 + "' OR FIELD_NAME =N'" + Shared.Enumerators.CorrespondenceFieldName.REPLAY_EXPECTED_FROM.ToString()
                                 + "'OR FIELD_NAME =N'" + Shared.Enumerators.CorrespondenceFieldName.ISSUE_RECEIPT_DATE.ToString() + "')";
                    }

                    // Uses a local DataSet, so the fetched rows reach the grid only through the
                    // merge below.
                    if (oTools.GetData(oTools.Native, sSQL, ref oDSCorrFields, ref sErr) != 1)
                        throw new Exception(sErr);

                    if (oDSCorrFields != null && oDSCorrFields.Tables.Count > 0 && oDSCorrFields.Tables[0].Rows.Count > 0)
                    {
                        // Merged rows get the FOLDER_ID of this folder and IS_CUSTOM 0 from the
                        // query, so Save writes them like the other master rows.
                        oDsDocProp.Merge(oDSCorrFields.Tables[0]);
                        oDsDocProp.AcceptChanges();
                    }
                }
                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                sSQL = null;
                oDSCorrFields = null;
            }

            return bFlag;
        }


        /// <summary>
        /// Removes every correspondence row; used when the selected genealogy is not a
        /// correspondence one. An empty table leaves everything unchanged and returns true.
        /// </summary>
        private bool RemoveCoressFields(ref string sErr)
        {
            bool bFlag = false;
            DataRow[] drCoress = null;
            try
            {
                if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                {
                    // IS_CORRESPONDENCE comes from the master rows; custom rows added by
                    // AddCustomFieldsToGrid have 0 there and are kept.
                    drCoress = oDsDocProp.Tables[0].Select("IS_CORRESPONDENCE=1");
                    if (drCoress != null && drCoress.Length > 0)
                    {
                        for (int i = 0; i < drCoress.Length; i++)
                        {
                            oDsDocProp.Tables[0].Rows.Remove(drCoress[i]);

                        }
                        oDsDocProp.AcceptChanges();
                    }
                }
                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                drCoress = null;
            }

            return bFlag;
        }
        /// <summary>
        /// Adds the correspondence rows when a correspondence genealogy is picked. The master rows
        /// are fetched once and cached in oDsCoressFields, and they are merged only when the grid
        /// has no correspondence rows yet. After the merge, the Outgoing filter is applied.
        /// </summary>
        private bool GetCoressFields(ref string sErr)
        {
            bool bFlag = false;
            string[] sSQL = new string[1];
            DataRow[] drCoress = null;
            try
            {
                //Get Coress fields 
                if (oDsCoressFields == null || oDsCoressFields.Tables.Count < 1 || oDsCoressFields.Tables[0].Rows.Count < 1)
                {
                    // Loads every correspondence field of the document object with empty defaults;
                    // the direction filter is applied afterwards by SetCorrespondanceType.
                    sSQL[0] = "*,SELECT " + iFolderId + " AS FOLDER_ID, OFM.*,OGG.GROUP_DESCRIPTION,'' AS DEFAULT_VALUE,'' AS DEFAULT_VALUE_INTERNAL,0 AS IS_CUSTOM FROM OBJECT_FIELD_MSTR OFM LEFT OUTER JOIN OBJECT_GENO_GROUP OGG ON OFM.GROUP_ID=OGG.GROUP_ID "
               + " WHERE OFM.CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.Document
               + " AND OFM.IS_CORRESPONDENCE=1";

                    if (oTools.GetData(oTools.Native, sSQL, ref oDsCoressFields, ref sErr) != 1)
                        throw new Exception(sErr);

                }

                //check the data table contains records and DocProperties grid does not contain these coress fields
                if (oDsCoressFields != null && oDsCoressFields.Tables.Count > 0 && oDsCoressFields.Tables[0].Rows.Count > 0)
                {
                    // Any existing correspondence row stops the merge, which keeps the rows and
                    // the direction the user already chose.
                    drCoress = oDsDocProp.Tables[0].Select("IS_CORRESPONDENCE=1");
                    //add if no coress fields are added alreay
                    if (drCoress == null || drCoress.Length < 1)
                    {
                        // The cached table holds both directions' rows; the call below trims them
                        // to the Outgoing set and sets MAIL_DIRECTION to Outgoing.
                        oDsDocProp.Merge(oDsCoressFields.Tables[0]);

                        if (!SetCorrespondanceType((int)CorresType.Outgoing, ref sErr))
                            throw new Exception(sErr);

                        oDsDocProp.AcceptChanges();
                    }
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                sSQL = null;
            }
            return bFlag;
        }
        /// <summary>
        /// Handles both buttons of the lookup editor. Tag 0 opens a search dialog and Tag 1 clears
        /// the value. The focused field decides the search: order, genealogy, life-cycle status or
        /// group user, and otherwise the custom LOV for custom rows. A search that returns no rows
        /// leaves the value unchanged. A tag other than 0 or 1 writes the starting values, which
        /// are the same as a clear.
        /// </summary>
        private void rpiButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);// searching for the lookups
            DataSet oDs = new DataSet(); // to store search result
            string sErr = string.Empty;


            DataRow[] dr = null;
            int iOrderID = -2;
            string sOrderNo = string.Empty;
            int iGenoKey = -1;
            string sGenoName = string.Empty;
            DataTable dtGeno = new DataTable();
            string sCcStatus = string.Empty;
            string sCcStatusCaption = string.Empty;

            string sUserName = string.Empty;
            string sNLogin = string.Empty;

            int iIsCoress = -1;

            try
            {
                // The wait cursor is reset in finally, so early returns also restore it.
                Cursor.Current = Cursors.WaitCursor;

                if (sPropertyFieldName == FieldNames.sOrderId)//Order
                {
                    // A dialog result other than OK is raised as an error carrying sErr.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 0)// " ... "
                    {
                        if (oSearch.Get_Order(ref oDs, false, ref sErr, "", false) != Convert.ToInt16(DialogResult.OK))
                            throw new Exception(sErr);

                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            // Only the first row of the search result is used; a non-numeric
                            // ORDER_ID becomes 0.
                            Int32.TryParse(oDs.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim(), out iOrderID);
                            sOrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                        }
                        else
                            return;
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 1) // "cross"
                    {
                        // A cleared order is stored as "-2" with empty text, the same value the
                        // status search below turns 0 into.
                        iOrderID = -2;
                        sOrderNo = string.Empty;
                    }

                    // The order number is shown in the cell and the ORDER_ID is kept in
                    // DEFAULT_VALUE_INTERNAL, which the status lookup reads.
                    if (!SetSelectedLOV(FieldNames.sOrderId, iOrderID.ToString(), sOrderNo, ref sErr))
                        throw new Exception(sErr);
                }
                else if (sPropertyFieldName == FieldNames.sGenoKey)//Geno Name
                {
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 0)// " ... "
                    {
                        // A result other than OK is an error only when sErr is set. Without an
                        // error, the code continues only if a key of at least 1 and a name came
                        // back; otherwise it returns without changing anything.
                        if (oSearch.Get_Genealogy((Shared.Enumerators.Objects)Shared.Enumerators.CustomizeObject.Document, true, ref iGenoKey, ref sGenoName, ref dtGeno, ref sErr) != Convert.ToInt16(DialogResult.OK))
                        {
                            if (sErr != null && sErr.ToString().Trim() != string.Empty)
                                throw new Exception(sErr);
                            else if (!(iGenoKey >= 1 && sGenoName != null && sGenoName.ToString().Trim() != string.Empty))
                                return;
                        }
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 1) // "cross"
                    {
                        sGenoName = string.Empty;
                        iGenoKey = -1;
                    }

                    if (!SetSelectedLOV(FieldNames.sGenoKey,
                        iGenoKey.ToString(), sGenoName, ref sErr))
                        throw new Exception(sErr);

                    // Replaces the custom rows with those of the new key. A cleared key (-1)
                    // removes them and adds none, because GetCustomFields skips the query for keys
                    // that are not positive.
                    if (!AddCustomFieldsToGrid(iGenoKey, ref sErr))
                        throw new Exception(sErr);

                    //Check is Coress or not
                    if (!CheckIsCoressGeno(iGenoKey, ref iIsCoress, ref sErr))
                        throw new Exception(sErr);

                    // A GENO_CORRES value of 1 adds the correspondence rows; any other value
                    // removes them. A cleared key gets the numeric value of
                    // DocCorrespondence.Corr.
                    if (iIsCoress == 1)
                    {
                        if (!GetCoressFields(ref sErr))
                            throw new Exception(sErr);
                    }
                    else
                    {
                        if (!RemoveCoressFields(ref sErr))
                            throw new Exception(sErr);
                    }
                }
                else if (sPropertyFieldName == "LCS_STATUS_CODE")//CC status
                {
                    sCcStatus = string.Empty;
                    sCcStatusCaption = string.Empty;
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 0)// " ... "
                    {

                        // The status search is limited by the order chosen in the ORDER_ID row;
                        // without that row, iOrderID keeps its starting value of -2.
                        dr = oDsDocProp.Tables[0].Select("FIELD_NAME='" + Shared.Enumerators.DocumentFieldNames.ORDER_ID.ToString() + "'");
                        if (dr != null && dr.Length > 0)
                            Int32.TryParse(dr[0]["DEFAULT_VALUE_INTERNAL"].ToString().Trim(), out iOrderID);

                        // An empty or non-numeric order key parses as 0 and is turned into -2, the
                        // value used for no order.
                        if (iOrderID == 0)
                            iOrderID = -2;
                       

                        // The order id is passed so that the status list depends on the chosen
                        // order; a result other than OK is raised as an error with sErr.
                        if (oSearch.Get_LifeCycleStatus(-1, 1, iOrderID, ref oDs, ref sErr, false) != Convert.ToInt16(DialogResult.OK))
                            throw new Exception(sErr);

                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            sCcStatus = oDs.Tables[0].Rows[0]["STATUS_CODE"].ToString();
                            sCcStatusCaption = oDs.Tables[0].Rows[0]["STATUS_DESC"].ToString();
                        }
                        else
                            return;
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 1) // "cross"
                    {
                        sCcStatus = string.Empty;
                        sCcStatusCaption = string.Empty;
                    }

                    if (!SetSelectedLOV("LCS_STATUS_CODE", sCcStatus,
                    sCcStatusCaption, ref sErr))
                        throw new Exception(sErr);
                }
                else if (sPropertyFieldName == FieldNames.sReplyToBeRcvdBy || sPropertyFieldName == FieldNames.sReplyExpectedFrom ||
                    sPropertyFieldName == FieldNames.sToBeRepliedBy)
                {
                    // The user fields show the user name and keep the login name in
                    // DEFAULT_VALUE_INTERNAL.
                    sUserName = string.Empty;
                    sNLogin = string.Empty;
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 0)// " ... "
                    {
                        if (oSearch.Get_GroupUsers(ref oDs, ref sErr) != Convert.ToInt16(DialogResult.OK))
                            throw new Exception(sErr);

                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            // Only the first selected user is used.
                            sUserName = oDs.Tables[0].Rows[0]["USER_NAME"].ToString();
                            sNLogin = oDs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                        }
                        else
                            return;
                    }
                    else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 &&
                        Convert.ToInt32(e.Button.Tag) == 1) // "cross"
                    {
                        sUserName = string.Empty;
                        sNLogin = string.Empty;
                    }

                    // The row is found by field name, so each user field stores its own pick.
                    if (sPropertyFieldName == FieldNames.sReplyToBeRcvdBy)
                    {
                        if (!SetSelectedLOV("REPLIED_RECEIVED_BY", sNLogin,
                       sUserName, ref sErr))
                            throw new Exception(sErr);
                    }
                    else if (sPropertyFieldName == FieldNames.sReplyExpectedFrom)
                    {
                        if (!SetSelectedLOV("REPLAY_EXPECTED_FROM", sNLogin,
                       sUserName, ref sErr))
                            throw new Exception(sErr);

                    }
                    else if (sPropertyFieldName == FieldNames.sToBeRepliedBy)
                    {
                        if (!SetSelectedLOV("TO_BE_REPLIED_BY", sNLogin,
                       sUserName, ref sErr))
                            throw new Exception(sErr);

                    }
                }
                else if (iSCustom == 1)
                {
                    // Custom lookup rows get this far only when their field name matches none of
                    // the built-in branches above.
                    if (!ShowCustomLov(ref sErr))
                        throw new Exception(sErr);
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiIncomingOutgoin_SelectedValueChanged", this.Name, " Smart folder");
                }
                catch
                { }
            }
            finally
            {
                // Runs on every exit, including the early returns when a search finds nothing.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reports whether a genealogy is a correspondence one. A key below 1 returns
        /// DocCorrespondence.Corr without a query. Otherwise GENO_CORRES is read from the first
        /// DP_LEVEL_DOC row for that key. When there is no row or the value is blank, iIsCoress
        /// keeps the caller's value (-1 from rpiButton_ButtonClick).
        /// </summary>
        private bool CheckIsCoressGeno(int iGenokey, ref int iIsCoress, ref string sErr)
        {
            bool bFlag = false;
            string[] sSQL = new string[1];
            DataSet oDS = new DataSet();
            try
            {

                // A cleared genealogy is stored as -1, so it takes this branch.
                if (iGenokey < 1)
                {
                    iIsCoress = (int)Shared.Enumerators.DocCorrespondence.Corr;
                    bFlag = true;
                    return bFlag;
                }

                // The key is an int, so it is put into the SQL text directly.
                sSQL[0] = "*, SELECT * FROM DP_LEVEL_DOC WHERE GENO_KEY=" + iGenokey;
                if (oTools.GetData(oTools.Native, sSQL, ref oDS, ref sErr) != 1)
                    throw new Exception(sErr);

                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    if (oDS.Tables[0].Rows[0]["GENO_CORRES"] != null && oDS.Tables[0].Rows[0]["GENO_CORRES"].ToString().Trim() != string.Empty)
                    {
                        // Non-numeric text makes TryParse set 0, which the caller treats as not
                        // correspondence.
                        Int32.TryParse(oDS.Tables[0].Rows[0]["GENO_CORRES"].ToString().Trim(), out iIsCoress);
                    }
                }

                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
                sSQL = null;
                oDS = null;
            }

            return bFlag;
        }
        /// <summary>
        /// Writes a lookup result into the row with the given FIELD_NAME: the description into
        /// DEFAULT_VALUE and the id into DEFAULT_VALUE_INTERNAL. The text is copied into the open
        /// editor so the cell shows it at once. If no row matches, only AcceptChanges runs and true
        /// is returned.
        /// </summary>
        private bool SetSelectedLOV(string sFieldName, string sFieldID, string sFielDesc, ref string sErr)
        {
            DataRow[] dr = null;
            bool bFlag = false;

            try
            {
                // sFieldName is put into the filter expression without escaping; callers pass
                // FieldNames constants or enum names.
                dr = oDsDocProp.Tables[0].Select("FIELD_NAME='" + sFieldName + "'");
                if (dr != null && dr.Length > 0)
                {
                    dr[0]["DEFAULT_VALUE"] = sFielDesc;
                    dr[0]["DEFAULT_VALUE_INTERNAL"] = sFieldID;
                    // Expects an open in-cell editor; with none, ActiveEditor is null and the
                    // exception turns into a false return.
                    grdviewDoc.ActiveEditor.Text = dr[0]["DEFAULT_VALUE"].ToString();

                }
                // Commits the new values so later Select calls and Save see them as current.
                oDsDocProp.AcceptChanges();

                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                dr = null;
            }

            return bFlag;
        }
        /// <summary>
        /// Pushes each date change into the row at once, so the value is already in the table if
        /// the user clicks OK or Apply without leaving the cell.
        /// </summary>
        private void rpiDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
                oDsDocProp.AcceptChanges();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same immediate commit for text typed into the REPLAY_EXPECTED_FROM button editor.
        /// </summary>
        private void rpiButton_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
                oDsDocProp.AcceptChanges();
            }
            catch
            {
            }
        }
        //
        // Events for "rpiCmbYesNo"
        // With these we SET type of correspondence
        // will be setter value of relevant row
        private void rpiCmbYesNo_SelectedValueChanged(object sender, EventArgs e)
        {
            // Keeps REPLY_REQUIRED's internal value in step with the shown text: NO stores 0 and
            // YES stores 1, case-insensitive. Other text leaves the internal value as it was.
            // Errors are logged without a message box.
            DataRow[] drType = null;
            string sValue = string.Empty;

            try
            {
                // The yes/no combo is used only by this field, but the check keeps a stale event
                // from another row from writing.
                if (sPropertyFieldName == FieldNames.sReplyRequired)
                {
                    grdviewDoc.PostEditor();
                    grdviewDoc.RefreshData();
                    oDsDocProp.AcceptChanges();

                    drType = oDsDocProp.Tables[0].Select("FIELD_NAME='" + Shared.Enumerators.CorrespondenceFieldName.REPLY_REQUIRED.ToString() + "'");

                    if (drType != null && drType.Length > 0)
                    {
                        if (drType[0]["DEFAULT_VALUE"] != null && drType[0]["DEFAULT_VALUE"].ToString().Trim() != string.Empty)
                        {
                            sValue = drType[0]["DEFAULT_VALUE"].ToString();
                            // The comparison is on trimmed upper-case text, so the stored
                            // DEFAULT_VALUE keeps the combo item's original case.
                            if (sValue.ToString().Trim().ToUpper() == "NO")
                            {
                                drType[0]["DEFAULT_VALUE_INTERNAL"] = 0;

                            }
                            else if (sValue.ToString().Trim().ToUpper() == "YES")
                            {
                                drType[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiCmbYesNo_SelectedValueChanged" , this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {
                drType = null;
                sValue = null;
            }
        }


        //
        // Events for "rpiCombo"
        // With these we SET Sheet size
        // will be setter value of relevant row
        private void rpiCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            // Turns the chosen sheet description into its size code. A matching description stores
            // SHT_SIZE through SetSelectedLOV; the blank entry clears DEFAULT_VALUE_INTERNAL.
            // Errors are swallowed.
            DataRow[] drSizeID = null;//sheet size, desc
            DataRow[] drType = null;//status code

            string sDes = string.Empty;
            string sVal = string.Empty;
            string sErr = string.Empty;
            try
            {
                // Only the sheet-size row uses rpiCombo, so any other focused field ignores the
                // event.
                if (sPropertyFieldName == FieldNames.sSheetSize)
                {
                    grdviewDoc.PostEditor();
                    grdviewDoc.RefreshData();
                    oDsDocProp.AcceptChanges();

                    if (oDsSheetSize != null && oDsSheetSize.Tables.Count > 0 && oDsSheetSize.Tables[0].Rows.Count > 0)
                    {
                        drType = oDsDocProp.Tables[0].Select("FIELD_NAME='" + Shared.Enumerators.DocumentFieldNames.SHEET_SIZE.ToString() + "'");
                        if (drType != null && drType.Length > 0)
                        {
                            if (drType[0]["DEFAULT_VALUE"] != null && drType[0]["DEFAULT_VALUE"].ToString().Trim() != string.Empty)
                            {
                                // The chosen text goes through CompileSQL before it is placed in
                                // the SHT_DESC filter expression.
                                drSizeID = oDsSheetSize.Tables[0].Select("SHT_DESC='" + oTools.CompileSQL(drType[0]["DEFAULT_VALUE"].ToString().Trim()) + "'");
                                if (drSizeID != null && drSizeID.Length > 0)
                                {
                                    // Example: picking a description whose row holds size code S
                                    // stores S in DEFAULT_VALUE_INTERNAL, with the description in
                                    // DEFAULT_VALUE.
                                    sVal = drSizeID[0]["SHT_SIZE"].ToString();
                                    sDes = drSizeID[0]["SHT_DESC"].ToString();
                                    if (!SetSelectedLOV(Shared.Enumerators.DocumentFieldNames.SHEET_SIZE.ToString(), sVal, sDes, ref sErr))
                                        throw new Exception(sErr);
                                }
                            }
                            else
                            {
                                // The blank entry (DBNull description) gives an empty
                                // DEFAULT_VALUE, so the stored size code is cleared to match.
                                drType[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                                oDsDocProp.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                drSizeID = null;
                drType = null;

                sDes = null;
                sVal = null;
                sErr = null;
            }
        }

        private void rpiCombo_Leave(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Limits NO_OF_SHEETS to the keys allowed by Shared.Tools.AllowOnlyNumbersOnKeyPress;
        /// SHEET_NO shares the editor but accepts any key.
        /// </summary>
        private void rpiText_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // rpiText is shared by all text rows, so the focused field name decides whether
                // the filter applies.
                if (sPropertyFieldName == FieldNames.sNoSheets)
                    Shared.Tools.AllowOnlyNumbersOnKeyPress(sender, e, false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the custom rows for a genealogy key. Old IS_CUSTOM rows are removed, then one
        /// row per characteristic is appended with empty defaults, zero flags and IS_CUSTOM 1.
        /// Nothing is done when the field table is empty. On failure it returns false without
        /// setting sErr.
        /// </summary>
        private bool AddCustomFieldsToGrid(int iGenoKey, ref string sErr)
        {
            bool bFlag = false;
            DataRow drCustom = null;

            try
            {
                // The guard also keeps NewRow from running against a table with no rows.
                if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                {
                    if (!RemoveCustFields(ref sErr))
                        throw new Exception(sErr);

                    // Passing false keeps the given key instead of rereading it from the GENO_KEY
                    // row, which SetSelectedLOV has already updated.
                    if (!GetCustomFields(iGenoKey, false, ref sErr))
                        throw new Exception(sErr);

                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                        {
                            drCustom = oDsDocProp.Tables[0].NewRow();
                            drCustom["FOLDER_ID"] = iFolderId;
                            drCustom["FIELD_NAME"] = oDsCustom.Tables[0].Rows[i]["FIELD_NAME"];
                            drCustom["FIELD_DESCRIPTION"] = oDsCustom.Tables[0].Rows[i]["CHAR_NAME"];
                            drCustom["IS_MANDATORY"] = 0;
                            drCustom["IS_CORRESPONDENCE"] = 0;
                            drCustom["DOC_BASIC"] = 0;
                            drCustom["CORR_BASIC"] = 0;
                            // A fixed GROUP_ID and GROUP_DESCRIPTION place every custom row in one
                            // grid group, and Save writes both values back for these rows.
                            drCustom["GROUP_ID"] = 4;
                            drCustom["CUSTOMIZE_OBJECT"] = 0;
                            drCustom["GROUP_DESCRIPTION"] = "Custom Details";
                            drCustom["DEFAULT_VALUE"] = string.Empty;
                            drCustom["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                            // IS_CUSTOM 1 sends this row to SelectEditorCustom on focus and lets
                            // the next genealogy change remove it.
                            drCustom["IS_CUSTOM"] = 1;

                            // Add the row to the table
                            oDsDocProp.Tables[0].Rows.Add(drCustom);
                        }
                    }
                }
                oDsDocProp.AcceptChanges();

                bFlag = true;
            }
            catch
            {
                bFlag = false;
            }
            finally
            {
            }

            return bFlag;
        }
        /// <summary>
        /// Removes every row with IS_CUSTOM 1; with no such rows it changes nothing and returns
        /// true.
        /// </summary>
        private bool RemoveCustFields(ref string sErr)
        {
            bool bFlag = false;
            DataRow[] drCusts = null;
            try
            {
                // Custom rows saved earlier also carry IS_CUSTOM 1 after a reload, so they are
                // removed too.
                drCusts = oDsDocProp.Tables[0].Select("IS_CUSTOM=1");
                if (drCusts != null && drCusts.Length > 0)
                {
                    for (int i = 0; i < drCusts.Length; i++)
                    {
                        oDsDocProp.Tables[0].Rows.Remove(drCusts[i]);
                    }
                    oDsDocProp.AcceptChanges();
                }
                bFlag = true;
            }
            catch (Exception ex)
            {
                bFlag = false;
                sErr = ex.Message.ToString();
            }
            finally
            {
                drCusts = null;
            }

            return bFlag;
        }
        /// <summary>
        /// Opens the value picker for the focused custom row. CLASS_ID and CHAR_ID come from
        /// oDsCustom, and values collected earlier for that characteristic are passed in. The
        /// picked LOV_VALUEs are joined with commas into DEFAULT_VALUE, and the picks are stored in
        /// oDsCustomLov. If the row or characteristic is not found, true is returned without
        /// opening the dialog.
        /// </summary>
        private bool ShowCustomLov(ref string sErr)
        {
            bool bFlag = false;
            int iClassID = -1;
            int iCharID = -1;
            DataRow[] dtCust = null;
            DataTable dt = new DataTable();
            frmSearchLOV frm = null;
            Custom cCust = null;

            DataRow[] drCustVal = null;
            DataSet dsCustLov = null;
  
            try
            {
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    // The grid row holds the current text, which is handed to the dialog as the
                    // current selection.
                    drCustVal = oDsDocProp.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                    if (drCustVal == null || drCustVal.Length < 1)
                    {
                        bFlag = true;
                        return bFlag;
                    }

                    dtCust = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                    if (dtCust != null && dtCust.Length > 0)
                    {
                        // Non-numeric ids parse as 0.
                        Int32.TryParse(dtCust[0]["CLASS_ID"].ToString(), out iClassID);
                        Int32.TryParse(dtCust[0]["CHAR_ID"].ToString(), out iCharID);

                        if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0)
                        {
                            // Only values of this characteristic are passed to the dialog; the
                            // filter stays on the cached view after the call.
                            oDsCustomLov.Tables[0].DefaultView.RowFilter = "CHAR_ID=" + iCharID;
                            dt = oDsCustomLov.Tables[0].DefaultView.ToTable();
                        }

                        // dt is an empty table when nothing has been collected yet.
                        frm = new frmSearchLOV(ref oTools, iClassID, iCharID, 0, 0, 0, dt, false);
                        frm.StartPosition = FormStartPosition.CenterScreen;
                        // The existing text is passed only when it is not empty, so a blank row
                        // opens the dialog with no current selection.
                        if (drCustVal[0]["DEFAULT_VALUE"].ToString().Length > 0)
                        {
                            frm.sLOVvalues = drCustVal[0]["DEFAULT_VALUE"].ToString();
                            frm.bfromAddDocument = true;
                        }
                        frm.ShowDialog();
                        dsCustLov = frm.coDs;
                        cCust = new Custom(ref oTools);

                        //update the lov values            
                        if (dsCustLov != null && dsCustLov.Tables.Count > 0 && dsCustLov.Tables[0].Rows.Count > 0)
                        {
                            string sTxtCombo = string.Empty;
                            // Joins with a trailing comma. Example: picks A and B give "A,B," and
                            // the last character is dropped below, so "A,B" is stored.
                            foreach (DataRow dr in dsCustLov.Tables[0].Rows)
                                sTxtCombo = sTxtCombo + dr["LOV_VALUE"].ToString() + ",";
                            // Strings over 98 characters are cut. A 120-character joined string
                            // becomes its first 98 characters plus "...", and after the last
                            // character is dropped the stored text is those 98 characters followed
                            // by two dots.
                            if (sTxtCombo.Length > 98)
                            {
                                sTxtCombo = sTxtCombo.Substring(0, 98) + "...";
                            }
                            if (drCustVal != null && drCustVal.Length != 0)
                            {
                                // DEFAULT_VALUE_INTERNAL is not changed for custom LOV rows; only
                                // the shown text is stored.
                                drCustVal[0]["DEFAULT_VALUE"] = sTxtCombo.Substring(0, sTxtCombo.Length - 1);
                                grdviewDoc.ActiveEditor.Text = drCustVal[0]["DEFAULT_VALUE"].ToString();
                            }

                            // A return of -1 means the collection failed, with the message in
                            // sErr.
                            if (cCust.CollectingCustomLovs(ref oDsCustomLov, dsCustLov, iCharID, false, ref sErr, 0) == -1)
                                throw new Exception(sErr);
                        }
                        else
                        {
                            // Runs when the dialog returns no rows, so the stored picks for this
                            // characteristic are updated from the empty result as well.
                            if (cCust.CollectingCustomLovs(ref oDsCustomLov, dsCustLov, iCharID, false, ref sErr, 0) == -1)
                                throw new Exception(sErr);

                            if (drCustVal != null && drCustVal.Length != 0)
                            {
                                // The cell is cleared only when the dialog's sLOVvalues is an
                                // empty string; null leaves the previous text.
                                if (frm.sLOVvalues != null && frm.sLOVvalues.Length == 0)
                                    drCustVal[0]["DEFAULT_VALUE"] = string.Empty;                                
                            }
                        }

                    }
                }
                bFlag = true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                dtCust = null;
                dt = null;
                frm = null;
                cCust = null;
                drCustVal = null;
                dsCustLov = null;
            }

            return bFlag;
        }

        //Handling the Button events
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Closes the form only when Save succeeds; on failure the message is shown and the
            // form stays open with the edits.
            string sErr = string.Empty;

            try
            {                
                if (!Save(ref sErr))
                    throw new Exception(sErr);

                // Reached only after Save has shown its success message.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " btnOk_Click " , this.Name, " Smart folder");
                }
                catch
                { }
            }
            finally
            {
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving; edits exist only in oDsDocProp and are lost with the form.
            Close();
        }

        /// <summary>
        /// Saves and keeps the form open for further edits.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;

            try
            {
                if (!Save(ref sErr))
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " btnApply_Click ", this.Name, " Smart folder");
                }
                catch
                { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Replaces the folder's stored document rules with the grid rows. Statement 0 deletes all
        /// rules for the folder and the Document object, and statements 1 to n insert one row each,
        /// all sent in one ExecuteSQL call. Example: 20 grid rows give 21 statements. An empty
        /// table sends nothing, but the success message still shows and true is returned.
        /// </summary>
        private bool Save(ref string sErr)
        {
            bool bFlag = false;
            int iMand = -1;
            int iCorres = 1;
            int iDocBasic = -1;
            int iCorrBasic = -1;
            int iGroupId = -1;
            int iISCustom = -1;

            string sFieldName = string.Empty;
            string sFieldDesc = string.Empty;
            string sDefVal = string.Empty;
            string sDefValIn = string.Empty;

            string[] sArrSql = null;
            string[] sArrOut = null;            

            try
            {
                if (oDsDocProp != null && oDsDocProp.Tables.Count > 0 && oDsDocProp.Tables[0].Rows.Count > 0)
                {
                    // One slot per row plus one for the DELETE.
                    sArrSql = new string[oDsDocProp.Tables[0].Rows.Count + 1];
                    sArrOut = new string[oDsDocProp.Tables[0].Rows.Count + 1];
                       
                    // Deleting first lets the inserts rewrite the whole set, so rows removed in
                    // the grid disappear from the table.
                    sArrSql[0] = "DELETE FROM PRSNL_FLDR_INHERIT_RULE WHERE FOLDER_ID=" + iFolderId + " AND CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.Document ;

                    for (int i = 0; i < oDsDocProp.Tables[0].Rows.Count; i++)
                    {
                        iMand = -1;
                        iCorres = 1;
                        iDocBasic = -1;
                        iCorrBasic = -1;
                        iGroupId = -1;
                        iISCustom = -1;

                        sFieldName = string.Empty;
                        sFieldDesc = string.Empty;
                        sDefVal = string.Empty;
                        sDefValIn = string.Empty;
                                                

                        // Int32.TryParse sets its out argument to 0 when parsing fails, so the -1
                        // and 1 starting values never reach the INSERT; an empty or DBNull column
                        // is written as 0.
                        Int32.TryParse(oDsDocProp.Tables[0].Rows[i]["IS_MANDATORY"].ToString().Trim(), out iMand);
                        Int32.TryParse(oDsDocProp.Tables[0].Rows[i]["IS_CORRESPONDENCE"].ToString().Trim(), out iCorres);
                        Int32.TryParse(oDsDocProp.Tables[0].Rows[i]["CORR_BASIC"].ToString().Trim(), out iCorrBasic);
                        Int32.TryParse(oDsDocProp.Tables[0].Rows[i]["DOC_BASIC"].ToString().Trim(), out iDocBasic);
                        Int32.TryParse(oDsDocProp.Tables[0].Rows[i]["GROUP_ID"].ToString().Trim(), out iGroupId);
                        Int32.TryParse(oDsDocProp.Tables[0].Rows[i]["IS_CUSTOM"].ToString().Trim(), out iISCustom);


                        sFieldName = oDsDocProp.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim();
                        sFieldDesc = oDsDocProp.Tables[0].Rows[i]["FIELD_DESCRIPTION"].ToString().Trim();
                        sDefVal = oDsDocProp.Tables[0].Rows[i]["DEFAULT_VALUE"].ToString().Trim();
                        sDefValIn = oDsDocProp.Tables[0].Rows[i]["DEFAULT_VALUE_INTERNAL"].ToString().Trim();

                        // Text values go through CompileSQL inside N'' literals. CUSTOMIZE_OBJECT
                        // is always written as the Document value, whatever the row holds.
                        sArrSql[i + 1] = "INSERT INTO PRSNL_FLDR_INHERIT_RULE(FOLDER_ID,FIELD_NAME,FIELD_DESCRIPTION,IS_MANDATORY,IS_CORRESPONDENCE"
                            + ",DOC_BASIC,CORR_BASIC,GROUP_ID,CUSTOMIZE_OBJECT,DEFAULT_VALUE,DEFAULT_VALUE_INTERNAL,IS_CUSTOM)"
                            + "VALUES(" + iFolderId + ",N'" + oTools.CompileSQL(sFieldName) + "',N'" + oTools.CompileSQL(sFieldDesc) + "',"
                            + iMand + "," + iCorres + "," + iDocBasic + " ," + iCorrBasic + "," + iGroupId + "," + (int)Shared.Enumerators.CustomizeObject.Document + ",N'"
                            + oTools.CompileSQL(sDefVal) + "',N'" + oTools.CompileSQL(sDefValIn) + "'," + iISCustom + ")";

                    }//end of for

                    if (sArrSql != null && sArrSql.Length > 0)
                    {
                        // Any result other than 1 is a failure, reported through sErr to the OK or
                        // Apply handler.
                        if (oTools.ExecuteSQL(oTools.Native, sArrSql, ref sArrOut, ref sErr) != 1)
                            throw new Exception(sErr);
                    }
                }
                // Shown after every save that raised no error, including one where there was
                // nothing to write.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                bFlag = true;

            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                bFlag = false;
            }
            finally
            {
                sFieldName = null;
                sFieldDesc = null;
                sDefVal = null;
                sDefValIn = null;

                sArrSql = null;
                sArrOut = null;
            }

            return bFlag;
        }
    }
}
