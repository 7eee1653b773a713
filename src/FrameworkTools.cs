/*
 * Builds the SQL pieces for listing explorer items of each object type: the select list, the
 * FROM/JOIN text, the WHERE text and the ORDER BY. It also assembles the field lists and row
 * limits sent to the Nucleus_GateWay explorer calls. GetObjectTypeSQL picks a base query per
 * object type, then, in a fixed order, lets GetCurrentStageSQL, GetPlanningTemplateSQL,
 * GetAdvancedSQL with GetCustomCharSQL, and GetProjectSecuritySQL append to the same ref strings.
 * FillCustomChar reads custom characteristic metadata into the shared oDsCustom cache, which
 * GetCustomCharSQL and AppendAddJoins reuse until it is replaced or empty. GetItSplit parses a
 * filter text back into field/value rows. Most methods return 1 on success and -1 on failure, with
 * the message in the error argument; the Nucleus wrappers also return 0 for no records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Shared;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using WBSIcons;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using Nucleus_GateWay;
using System.Globalization;

namespace WelleRa
{
    /// <summary>
    /// An instance keeps state between calls: the option flags, iAction, iInfo and the custom
    /// characteristic cache all shape what later builder calls emit. One instance therefore
    /// reflects whatever was last set on it.
    /// </summary>
    public class FrameworkTools
    {
        /// <summary>
        /// Exposes the custom characteristic cache. GetCustomCharSQL and AppendAddJoins refill it
        /// through FillCustomChar only when it is null, has no tables, or its first table has no
        /// rows; otherwise they reuse it, whatever object type filled it. Assigning null here
        /// forces a fresh read on the next call.
        /// </summary>
        public DataSet DsCustom
        {
            get { return oDsCustom; }
            set { oDsCustom = value; }
        }

        /// <summary>
        /// Only the value 1 counts as on. When it is 1, GetObjectTypeSQL adds the WBS_TASK_RULES
        /// columns and join for tasks, and GetFieldstoDisplay adds the RULE_ date columns to the
        /// task list. AppendAddJoins then skips its own WSD join, so the alias is not joined twice.
        /// </summary>
        public int IncludePlanningTamplate
        {
            get { return iIncludePlanningTamplate; }
            set { iIncludePlanningTamplate = value; }
        }

        /// <summary>
        /// Only the value 1 counts as on. GetObjectTypeSQL then adds CURRENT_STAGE and
        /// CURRENT_USER_NAME through GetCurrentStageSQL. GetFieldstoDisplay appends
        /// CURRENT_STAGE_RESOURCES and CURRENT_STAGE to the lists of documents, change requests,
        /// change notes, parts, BOMs and tasks.
        /// </summary>
        public int IncludeCurrentStage
        {
            get { return iIncludeCurrentStage; }
            set { iIncludeCurrentStage = value; }
        }

        public string WhereClauseForSelectedItems
        {
            get { return WhereClauseForSelectedData; }
            set { WhereClauseForSelectedData = value; }
        }

        /// <summary>
        /// Shared data access and settings object. Data reads (GetData), error logging, the login
        /// name, ProjectSecurity, ShowProjIndependentDocs, the custom table name lookup and
        /// sLocalDateFormat all come from it. It is used without null checks.
        /// </summary>
        private Shared.Tools oTools = null;
        /// <summary>
        /// Holds the result of FillCustomChar. Only its first table is read: one row per
        /// characteristic per class, with CHAR_NAME, FIELD_NAME, CHAR_ID, CLASS_ID, TABLE_ID,
        /// DATA_TYPE, FIELD_SIZE, DECIMAL_SIZE and LOV_TYPE.
        /// </summary>
        private DataSet oDsCustom = null;
        private int iIncludePlanningTamplate = 0;
        private int iIncludeCurrentStage = 0;
        private string WhereClauseForSelectedData = string.Empty;
        /// <summary>
        /// Read only by AppendAddJoins, for documents whose rule query mentions WRRH.SENT_TO.
        /// iAction 1 joins open routing rows with ROUTE_SUB_TYPE 2, and iInfo 1 joins those with
        /// ROUTE_SUB_TYPE below 2. The default -1, like any value other than 1, adds neither join.
        /// </summary>
        public int iAction = -1;
        public int iInfo = -1;

        /// <summary>
        /// The ref keyword only passes the caller's variable by reference for this call. The field
        /// keeps the object that variable referred to at that moment, so reassigning the caller's
        /// variable later does not change what this instance uses.
        /// </summary>
        public FrameworkTools(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        // Views that limit the result to the first 1500 rows
        private static bool IsTopRowsView(int iViewType)
        {
            // Takes an int rather than the enum, so GetObjectTypeSQL (which casts its
            // EnumExplorerView) and GetFieldstoDisplay (which receives a raw iViewType) can share
            // it. Any other view type, including numbers outside the enum, gives false and
            // therefore no 1500-row limit.
            return iViewType == (int)Shared.Enumerators.EnumExplorerView.Normal
                || iViewType == (int)Shared.Enumerators.EnumExplorerView.Advanced
                || iViewType == (int)Shared.Enumerators.EnumExplorerView.AdvancedSearch
                || iViewType == (int)Shared.Enumerators.EnumExplorerView.Recent
                || iViewType == (int)Shared.Enumerators.EnumExplorerView.Search;
        }

        // A view column is a plain (optionally qualified) column name
        private static bool IsColumnName(string sName)
        {
            // Null and empty names fail here. An empty entry produced by a doubled comma in a view
            // column list is therefore dropped rather than emitted.
            if (string.IsNullOrEmpty(sName))
                return false;
            foreach (char c in sName)
            {
                // char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII. A
                // single space, comma, quote, parenthesis or operator makes the whole name fail,
                // so DOC_INFO.REMARK passes while "A B" or LEN(A) is dropped.
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '$' || c == '#'))
                    return false;
            }
            return true;
        }

        private static bool IsAdvancedView(Shared.Enumerators.EnumExplorerView eExplorerView)
        {
            // In GetObjectTypeSQL these three views add the aggregate columns and the custom
            // characteristic columns. AppendAddJoins works the other way round: it adds its
            // CUSTOM_OBJECT_CHAR_DETAILS join only for views not listed here.
            return eExplorerView == Shared.Enumerators.EnumExplorerView.Advanced
                || eExplorerView == Shared.Enumerators.EnumExplorerView.PersonalFolder
                || eExplorerView == Shared.Enumerators.EnumExplorerView.AdvancedPersonalFolder;
        }

        /// <summary>
        /// Fills the four ref strings for listing one object type; the caller joins them into one
        /// statement. sFields opens with the same "*, " marker that FillCustomChar and the
        /// page-wise Nucleus method put before the SELECT they send to oTools.GetData.
        /// iGenoKey_OR_BOMCategory is a genealogy key for documents, parts and projects, where only
        /// values above 0 filter, and a BOM category for BOMs, where 0 or 1 filters. Returns 1 on
        /// success. On any failure, including one from an add-on builder, it logs the error, puts
        /// the message in rsErr and returns -1; the ref strings may then be half built.
        /// </summary>
        public int GetObjectTypeSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, Shared.Enumerators.EnumExplorerView eExplorerView, string ViewColumns, ref string sFields, ref string sJoins, ref string sWhere, ref string sOrderBy, ref string rsErr)
        {
            int iReturn = -1;
            int iResult = -1;
            string sCustomCharFields = string.Empty;
            // These two document brands are left out of every document list by the WHERE text
            // built below. Their enum values are cast to int and written straight into the SQL.
            Shared.Enumerators.Document.DocumentBrand eExcludedBrand = Shared.Enumerators.Document.DocumentBrand.Correspondence;
            Shared.Enumerators.Document.DocumentBrand eExcludedBrand2 = Shared.Enumerators.Document.DocumentBrand.Mail;
            // Chooses between the TOP 1500 SELECT and the unlimited SELECT in every branch.
            // GetFieldstoDisplay uses the same test to set a 1500 row count on the Nucleus path.
            bool bTopRows = IsTopRowsView((int)eExplorerView);

            try
            {
                // An object type with no case here leaves all four ref strings as the caller
                // passed them. The add-on steps below still run and, unless one of them fails, the
                // method returns 1.
                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Document:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT ";

                        // For documents, a null ViewColumns throws here and ends in the catch with
                        // -1. A non-empty list means only the requested columns are built, and the
                        // tail appended after the loop always adds the fixed OBJECT to DOC_VIEW
                        // columns.
                        if (ViewColumns.Length > 0)
                        {
                            string sField = string.Empty;
                            // Entries are not trimmed before the switch below, so "DOC_NO,
                            // REV_NO_VALUE" yields " REV_NO_VALUE" with a leading space.
                            string[] aColumns = ViewColumns.Split(new char[] { ',' });
                            for (int iCol = 0; iCol < aColumns.Length; iCol++)
                            {
                                sField = string.Empty;
                                // Matching uses the upper-cased but untrimmed name. "
                                // REV_NO_VALUE" matches no case and reaches default, where it is
                                // trimmed and, after passing IsColumnName, emitted as a bare
                                // REV_NO_VALUE without the DOC_INFO qualifier.
                                switch (aColumns[iCol].ToUpper())
                                {
                                    case "ITEM_NO":
                                    case "ITEM_ID":
                                    case "OBJECT":
                                    case "LEVEL_NUMBER":
                                    case "SHORTCUT":
                                    case "OBJECT_KEY":
                                    case "IMAGE_INDEX":
                                    case "DETAILS":
                                    case "DOC_VIEW":
                                    case "ADDED_BY_USER":
                                    case "WF_OBJ":
                                        sField = "WF_RUN_TD.WF_OBJ";
                                        break;
                                    // Adds the stage id and a comma list of the logins assigned to
                                    // that stage of the run. The subquery builds ",a,b" via FOR
                                    // XML PATH, and STUFF removes the first character, giving
                                    // "a,b".
                                    case "CURRENT_STAGE_RESOURCES":
                                        sField = " WFRSS.STAGE_ID, STUFF((SELECT (','+ WFRRL.LOGIN_NAME)  FROM WF_RUN_STAGE_RES_LIST WFRRL WHERE WFRRL.STAGE_ID=WFRSS.STAGE_ID AND WFRRL.RUN_ID =  WF_RUN_TD.RUN_ID ORDER BY WFRRL.LOGIN_NAME FOR XML PATH ('')),1,1,'') AS CURRENT_STAGE_RESOURCES ";
                                        break;
                                    case "CURRENT_STAGE":
                                        sField = "  WFTD.STAGE_NAME CURRENT_STAGE";
                                        break;
                                    case "STAGE_ID":
                                        sField = " WFRSS.STAGE_ID";
                                        break;
                                    case "WF_TEAM_NAME":
                                        sField = "WM.WF_TEAM_NAME";
                                        break;
                                    // These transmittal names add nothing. Transmittal columns
                                    // come from the OUTER APPLY in the joins, under the _CT names
                                    // handled further down.
                                    case "TRANS_REF_NO":
                                    case "TRANS_CREATED_ON":
                                    case "TRANS_RELEASED_ON":
                                    case "TRANSMITTAL_TYPE_CODE":
                                        break;
                                    // Plain DOC_INFO columns. IDOC_ID and DOC_NO get the aliases
                                    // ITEM_ID and ITEM_NO, the key and number columns that every
                                    // branch of this switch returns; the other names keep their
                                    // own.
                                    case "IDOC_ID":
                                    case "DOC_NO":
                                    case "USER_REV_NO_INDEX":
                                    case "USER_REV_SERIES_ID":
                                    case "REV_NO_VALUE":
                                    case "INT_REV_NO":
                                    case "LAST_EDITED_BY":
                                    case "APR_REQ_CODE":
                                    case "OBSOLETE_BY":
                                    case "OBSOLETE_ON":
                                    case "CREATED_BY":
                                    case "ASSOCIATION_STATUS":
                                    case "RELEASED_BY":
                                    case "EXT_AGENCY_TRN_RCPT_DATE":
                                    case "FILE_ID":
                                        if (aColumns[iCol].ToUpper().Trim() != "ITEM_NO")
                                            sField = " DOC_INFO." + aColumns[iCol].ToUpper().Trim();
                                        if (aColumns[iCol].ToUpper() == "IDOC_ID")
                                            sField += " AS ITEM_ID";
                                        else if (aColumns[iCol].ToUpper() == "DOC_NO")
                                            sField += " AS ITEM_NO";
                                        break;
                                    // ORDER_ID and ORDER_NO come from the left-joined
                                    // ORDER_MASTER, so documents without a project give NULL.
                                    case "ORDER_ID":
                                    case "ORDER_NO":
                                        sField = " OM." + aColumns[iCol].ToUpper().Trim();
                                        break;
                                    // Either name produces the column under the alias ORDER_NAME,
                                    // which is also the name GetFieldstoDisplay maps both of them
                                    // to.
                                    case "ORDER_DESCRIPTION":
                                    case "ORDER_NAME":
                                        sField = "OM.ORDER_DESCRIPTION AS ORDER_NAME";
                                        break;
                                    case "DOC_TYPE":
                                    case "ORIGINAL_F_NAME":
                                    case "VAULT_PATH":
                                    case "SERVER_ID":
                                    case "IS_ENCRYPTED":
                                    case "TN_STATUS":
                                    case "TN_FILE_PATH":
                                        sField = " FILE_INDEX." + aColumns[iCol].ToUpper().Trim();
                                        break;
                                    // G is the genealogy of the document itself. The project's
                                    // genealogy comes from G1, under PROJECT_GENEALOGY.
                                    case "GENEALOGY_STRING":
                                    case "GENO_KEY":
                                        sField = " G." + aColumns[iCol].ToUpper().Trim();
                                        break;
                                    case "REPLAY_EXPECTED_FROM":
                                    case "TO_BE_REPLIED_BY":
                                    case "MAIL_FROM":
                                    case "MAIL_TO":
                                        sField = " DOC_CORRESPONDENCE." + aColumns[iCol].ToUpper().Trim();
                                        break;
                                    // These are columns of the most recent transmittal that holds
                                    // the document, picked by the OUTER APPLY on TRANSMITTAL_MST
                                    // ordered by CREATED_ON descending. A document that was never
                                    // transmitted gives NULLs.
                                    case "TRANS_REF_NO_CT":
                                    case "CREATED_ON_CT":
                                    case "RELEASED_ON_CT":
                                    case "TRANS_TYPE_CODE_CT":
                                        sField = " TRANSMITTAL_DETIALS." + aColumns[iCol].ToUpper().Trim();
                                        break;
                                    // Date columns here pass through this double CONVERT with
                                    // style 106, so the grid receives DATETIME values rather than
                                    // text. The same shape is used for the correspondence dates
                                    // below and for date characteristics in GetCustomCharSQL.
                                    case "CREATED_ON":
                                    case "RELEASED_ON":
                                    case "LAST_EDITED_ON":
                                    case "RECIVE_BACK_ON":
                                    case "EXPECTED_RCPT_DATE":
                                        sField = "CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO." + aColumns[iCol].ToUpper() + ",106)) AS " + aColumns[iCol].ToUpper();
                                        break;
                                    case "EXPECTED_REPLY_DATE":
                                    case "EXPECTED_REPLY_RECEIPT_DATE":
                                    case "AGEING_DAYS_PRIORITY":
                                    case "LETTER_DATE":
                                    case "CORR_ISSUE_DATE":
                                    case "CORR_RECEIPT_DATE":
                                    case "REPLAY_RECEIPT_DATE":
                                        sField = "CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE." + aColumns[iCol].ToUpper() + ",106))as " + aColumns[iCol].ToUpper();
                                        break;
                                    // Numeric document columns are returned as VARCHAR, so they
                                    // sort and filter as text in the result.
                                    case "SHEET_NO":
                                    case "VERSION_NO":
                                    case "NO_OF_SHEETS":
                                    case "PERCENTAGE_COMPLETED_DOC":
                                        sField = "CONVERT(VARCHAR, DOC_INFO." + aColumns[iCol].ToUpper() + ") AS " + aColumns[iCol].ToUpper();
                                        break;
                                    // ISNULL turns NULL into an empty string and the CASE then
                                    // returns an empty string for it, so these columns never come
                                    // back NULL. A non-empty value passes through unchanged.
                                    case "CLIENT_REF":
                                    case "CLIENT_DOC_NO":
                                    case "VENDOR_DOC_NO":
                                    case "APP_STAT_CODE":
                                    case "EXT_AGENCY_TRN_NO":
                                    case "INT_APPR_STATUS_CODE":
                                        sField = "CASE WHEN ISNULL(DOC_INFO." + aColumns[iCol].ToUpper() + ",'')= '' then '' else DOC_INFO." + aColumns[iCol].ToUpper() + " END AS " + aColumns[iCol].ToUpper();
                                        break;
                                    case "ITEM_DESCR":
                                        sField = "CASE WHEN ISNULL(DOC_INFO.DOC_DESCRIPTION,'')='' THEN '' ELSE DOC_INFO.DOC_DESCRIPTION END AS ITEM_DESCR";
                                        break;
                                    case "ORDER_SHORT_DESCRIPTION":
                                    case "ORDER_DESC":
                                        sField = " CASE WHEN ISNULL(OM.ORDER_SHORT_DESCRIPTION,'')= '' then '' else OM.ORDER_SHORT_DESCRIPTION END AS ORDER_DESC";
                                        break;
                                    // Gives 1 when the document has a positive ASSOCIATION_STATUS,
                                    // or a row in DRD (referenced documents) or DXREF (links) for
                                    // its current INT_REV_NO; gives 0 when none of these exist.
                                    // Example: status NULL with DOC_COUNT 2 fails the first WHEN,
                                    // meets the second, and gives 1.
                                    case "ATTACHMENTS":
                                        sField = " (CASE WHEN ISNULL(DOC_INFO.ASSOCIATION_STATUS,0) = 0 AND DRD.DOC_COUNT IS NULL AND DXREF.XREF_COUNT IS NULL THEN 0  WHEN ISNULL(DOC_INFO.ASSOCIATION_STATUS,0) > 0 OR DRD.DOC_COUNT > 0\tOR DXREF.XREF_COUNT  > 0 THEN 1  ELSE '0' END) as ATTACHMENTS";
                                        break;
                                    // Icon key: ".CHECKOUTICON" when COUT_BY is set, ".UNKNOWN"
                                    // when there is no FILE_TYPE, ".FOLDER" when FILE_COMPOSITION
                                    // is 1, and otherwise the FILE_TYPE itself. The outer UPPER
                                    // makes every result upper case.
                                    case "FILE_ICONS":
                                        sField = "UPPER(CASE ISNULL(FILE_INDEX.COUT_BY,'') WHEN '' THEN (CASE ISNULL(FILE_INDEX.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE CASE FILE_COMPOSITION WHEN 1 THEN '.FOLDER' ELSE FILE_TYPE END END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS";
                                        break;
                                    case "REFERRED_DOC_COUNT":
                                        sField = "DRD.DOC_COUNT REFERRED_DOC_COUNT";
                                        break;
                                    case "USER_REV_NO_VALUE":
                                        sField = "CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') WHEN '' THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END AS USER_REV_NO_VALUE";
                                        break;
                                    case "FILE_TYPE":
                                        sField = "LOWER(FILE_INDEX.FILE_TYPE) AS FILE_TYPE";
                                        break;
                                    // ISNULL only replaces NULL. COUT_BY NULL therefore gives
                                    // "IN", and any other value, even an empty string, gives
                                    // "OUT".
                                    case "COUT_STATUS":
                                        sField = "CASE ISNULL(COUT_BY,'-1') WHEN '-1' THEN 'IN' ELSE 'OUT' END AS COUT_STATUS";
                                        break;
                                    case "COUT_ON":
                                        sField = "CONVERT(DATETIME,CONVERT(VARCHAR,COUT_ON,106))AS COUT_ON";
                                        break;
                                    case "PROJECT_GENEALOGY":
                                        sField = "G1.GENEALOGY_STRING AS PROJECT_GENEALOGY";
                                        break;
                                    case "DOC_STATUS":
                                        sField = "DSM.DOC_STATUS_DESC AS DOC_STATUS";
                                        break;
                                    // Uses the project-specific lifecycle description from
                                    // ORDER_LCS when one exists; otherwise it shows the document's
                                    // raw LCS_CODE.
                                    case "STATUS_DESC":
                                        sField = "CASE WHEN ISNULL(ORDER_LCS.STATUS_DESC,'')= '' then DOC_INFO.LCS_CODE else ORDER_LCS.STATUS_DESC END AS STATUS_DESC";
                                        break;
                                    case "SHEET_SIZE":
                                        sField = "DOC_SIZE_MSTR.SHT_DESC AS SHEET_SIZE";
                                        break;
                                    case "SHEET_SIZE_VAL":
                                        sField = "DOC_INFO.SHEET_SIZE SHEET_SIZE_VAL";
                                        break;
                                    case "IS_PUBLISHED":
                                        sField = "case when isnull(DOC_INFO.IS_PUBLISHED,0)=0 then 'No' else 'Yes' end as IS_PUBLISHED";
                                        break;
                                    // The project's own approval-status description wins.
                                    // APPROV_STAT_MSTR supplies the description when the project
                                    // has none for that code.
                                    case "DESCRIPTION":
                                        sField = "CASE WHEN ISNULL(ORDER_APP_STATUS_CODES.DESCRIPTION,'')=  '' THEN APPROV_STAT_MSTR.DESCRIPTION ELSE ORDER_APP_STATUS_CODES.DESCRIPTION END DESCRIPTION";
                                        break;
                                    // A document with no project (OM.ORDER_ID NULL, turned into
                                    // -2) takes its client code from the DP_LEVEL_DOC_APPR_MAP row
                                    // for its genealogy and approval code. A document in a project
                                    // takes the project's ORDER_APP_STATUS_CODES value. In both
                                    // cases NULL becomes an empty string.
                                    case "CLIENT_CODE":
                                        sField = "CASE WHEN ISNULL(OM.ORDER_ID,-2)=-2 THEN CASE WHEN ISNULL(DM.CLIENT_CODE,'')='' THEN '' ELSE  DM.CLIENT_CODE END ELSE CASE WHEN ISNULL(ORDER_APP_STATUS_CODES.CLIENT_CODE,'')='' THEN '' ELSE  ORDER_APP_STATUS_CODES.CLIENT_CODE END END AS CLIENT_CODE";
                                        break;
                                    // MAIL_DIRECTION 0 gives "Incoming" and 1 gives "Outgoing".
                                    // NULL becomes 2, which matches neither branch, and the inner
                                    // CASE has no ELSE, so documents without correspondence data
                                    // get NULL.
                                    case "DOC_BRAND":
                                        sField = "CASE WHEN isnull(DOC_CORRESPONDENCE.MAIL_DIRECTION,2)=0 THEN 'Incoming' ELSE (CASE WHEN isnull(DOC_CORRESPONDENCE.MAIL_DIRECTION,2)=1 then  'Outgoing' end) END as DOC_BRAND";
                                        break;
                                    case "REPLY_REQUIRED":
                                        sField = "case when isnull(DOC_CORRESPONDENCE.REPLY_REQUIRED,0)=0 then 'No' else 'Yes' end as REPLY_REQUIRED";
                                        break;
                                    // This case and the next read TEMP_TABLE, the derived table in
                                    // the joins that links a document through its WBS task to the
                                    // order system and the part group.
                                    case "SYSTEM_CODE_DESCRIPTION":
                                        sField = "TEMP_TABLE.GROUP_CODE AS SYSTEM_CODE_DESCRIPTION";
                                        break;
                                    case "SYSTEM_DESCRIPTION":
                                        sField = "TEMP_TABLE.DESCRIPTION AS SYSTEM_DESCRIPTION";
                                        break;
                                    // Unknown names: CHAR_ names are collected for
                                    // GetCustomCharSQL, which builds their expressions from the
                                    // characteristic metadata. Other names go in bare if
                                    // IsColumnName accepts them; anything else is dropped without
                                    // an error.
                                    default:
                                        if (aColumns[iCol].ToUpper().Trim().StartsWith("CHAR_"))
                                        {
                                            if (sCustomCharFields.Length > 0)
                                                sCustomCharFields = sCustomCharFields + "," + aColumns[iCol].ToUpper().Trim();
                                            else
                                                sCustomCharFields = aColumns[iCol].ToUpper().Trim();
                                        }
                                        else if (IsColumnName(aColumns[iCol].ToUpper().Trim()))
                                            sField = aColumns[iCol].ToUpper().Trim();
                                        break;
                                }
                                // Each kept field ends with a comma. The tail appended after the
                                // loop closes the list, so no dangling comma reaches the SQL, even
                                // when every requested name was dropped.
                                if (sField.Trim().Length > 0)
                                    sFields = sFields + sField + ",";
                            }
                            sFields = sFields + "0 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,1 AS IMAGE_INDEX, '' AS DETAILS, '' AS DOC_VIEW ";
                        }
                        else
                        {
                            // With no view columns, the fixed document column set is used. It
                            // repeats the expressions the loop uses for the named columns and adds
                            // extras such as XREF_COUNT, COUT_BY, COUT_MCID, COUT_PATH and
                            // INTR_STAT_DESC.
                            sFields = sFields + " DOC_INFO.IDOC_ID AS ITEM_ID,  (CASE  WHEN ISNULL(DOC_INFO.ASSOCIATION_STATUS,0) = 0 AND DRD.DOC_COUNT IS NULL\tAND DXREF.XREF_COUNT  IS NULL THEN 0  WHEN ISNULL(DOC_INFO.ASSOCIATION_STATUS,0) > 0 OR DRD.DOC_COUNT > 0\t\tOR DXREF.XREF_COUNT  > 0\t  THEN 1  ELSE '0' END)as ATTACHMENTS, UPPER(CASE ISNULL(FILE_INDEX.COUT_BY,'') WHEN '' THEN (CASE ISNULL(FILE_INDEX.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE CASE FILE_COMPOSITION WHEN 1 THEN '.FOLDER' ELSE FILE_TYPE END END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS, DRD.DOC_COUNT REFERRED_DOC_COUNT ,XREF_COUNT ,  DOC_INFO.DOC_NO AS ITEM_NO,OM.ORDER_ID,DOC_INFO.USER_REV_NO_INDEX,DOC_INFO.USER_REV_SERIES_ID,  CASE WHEN ISNULL(DOC_INFO.DOC_DESCRIPTION,'')='' THEN '' ELSE DOC_INFO.DOC_DESCRIPTION END AS ITEM_DESCR, 0 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,1 AS IMAGE_INDEX, DOC_INFO.REV_NO_VALUE,DOC_INFO.INT_REV_NO,FILE_INDEX.DOC_TYPE,CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') WHEN '' THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END AS USER_REV_NO_VALUE,CONVERT(VARCHAR,DOC_INFO.SHEET_NO)SHEET_NO,FILE_INDEX.ORIGINAL_F_NAME,  LOWER(FILE_INDEX.FILE_TYPE) AS FILE_TYPE,CASE WHEN  ISNULL(DOC_INFO.CLIENT_DOC_NO,'')= '' then '' else DOC_INFO.CLIENT_DOC_NO END AS CLIENT_DOC_NO,  CASE WHEN  ISNULL(DOC_INFO.VENDOR_DOC_NO,'')= '' then '' else DOC_INFO.VENDOR_DOC_NO END AS VENDOR_DOC_NO,CASE WHEN ISNULL(DOC_INFO.CLIENT_REF,'')='' THEN '' ELSE DOC_INFO.CLIENT_REF END AS CLIENT_REF,   CASE ISNULL(COUT_BY,'-1') WHEN '-1' THEN 'IN' ELSE 'OUT' END AS COUT_STATUS,COUT_BY,CONVERT(DATETIME,CONVERT(VARCHAR,COUT_ON,106))AS COUT_ON, COUT_MCID,COUT_PATH,G.GENEALOGY_STRING,G.GENO_KEY,G1.GENEALOGY_STRING AS PROJECT_GENEALOGY ,OM.ORDER_NO, DSM.DOC_STATUS_DESC AS DOC_STATUS, DOC_INFO.LAST_EDITED_BY,DOC_INFO.APR_REQ_CODE, DOC_INFO.OBSOLETE_BY, DOC_INFO.OBSOLETE_ON, CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,DOC_INFO.CREATED_BY,DOC_INFO.ASSOCIATION_STATUS, CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.CREATED_ON,106)) AS CREATED_ON,DOC_INFO.RELEASED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.RELEASED_ON,106))AS RELEASED_ON,  CASE WHEN  ISNULL(ORDER_LCS.STATUS_DESC,'')= '' then DOC_INFO.LCS_CODE else ORDER_LCS.STATUS_DESC END AS STATUS_DESC,CONVERT(VARCHAR,DOC_INFO.VERSION_NO) AS VERSION_NO,OM.ORDER_DESCRIPTION AS ORDER_NAME,CASE WHEN ISNULL(OM.ORDER_SHORT_DESCRIPTION,'')= '' then '' else OM.ORDER_SHORT_DESCRIPTION END AS ORDER_DESC,CONVERT(VARCHAR,DOC_INFO.NO_OF_SHEETS)AS NO_OF_SHEETS,DOC_SIZE_MSTR.SHT_DESC AS SHEET_SIZE ,DOC_INFO.SHEET_SIZE SHEET_SIZE_VAL,CONVERT(VARCHAR, DOC_INFO.PERCENTAGE_COMPLETED_DOC) AS PERCENTAGE_COMPLETED_DOC,CASE WHEN  ISNULL(DOC_INFO.INT_APPR_STATUS_CODE,'')= '' then '' else DOC_INFO.INT_APPR_STATUS_CODE END AS INT_APPR_STATUS_CODE, ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC , CASE WHEN  ISNULL(DOC_INFO.EXT_AGENCY_TRN_NO,'')= '' then '' else DOC_INFO.EXT_AGENCY_TRN_NO END AS EXT_AGENCY_TRN_NO,  DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.EXPECTED_RCPT_DATE,106))AS EXPECTED_RCPT_DATE,case when isnull(DOC_INFO.IS_PUBLISHED,0)=0 then 'No' else 'Yes' end as IS_PUBLISHED, CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.RECIVE_BACK_ON,106))AS RECIVE_BACK_ON,CASE WHEN  ISNULL(DOC_INFO.APP_STAT_CODE,'')= '' then '' else DOC_INFO.APP_STAT_CODE END AS APP_STAT_CODE,CASE WHEN ISNULL(ORDER_APP_STATUS_CODES.DESCRIPTION,'')=  '' THEN APPROV_STAT_MSTR.DESCRIPTION ELSE ORDER_APP_STATUS_CODES.DESCRIPTION END DESCRIPTION ,CASE WHEN ISNULL(OM.ORDER_ID,-2)=-2 THEN CASE WHEN ISNULL(DM.CLIENT_CODE,'')='' THEN '' ELSE  DM.CLIENT_CODE END ELSE CASE WHEN ISNULL(ORDER_APP_STATUS_CODES.CLIENT_CODE,'')='' THEN '' ELSE  ORDER_APP_STATUS_CODES.CLIENT_CODE END END AS CLIENT_CODE, CASE WHEN isnull(DOC_CORRESPONDENCE.MAIL_DIRECTION,2)=0 THEN 'Incoming' ELSE (CASE WHEN isnull(DOC_CORRESPONDENCE.MAIL_DIRECTION,2)=1 then  'Outgoing' end) END as DOC_BRAND,case when isnull(DOC_CORRESPONDENCE.REPLY_REQUIRED,0)=0 then 'No' else 'Yes' end as REPLY_REQUIRED,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE ,106))as EXPECTED_REPLY_DATE ,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE ,106))AS EXPECTED_REPLY_RECEIPT_DATE ,DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM,DOC_CORRESPONDENCE.AGEING_DAYS_PRIORITY, DOC_CORRESPONDENCE.TO_BE_REPLIED_BY,DOC_CORRESPONDENCE.MAIL_FROM,DOC_CORRESPONDENCE.MAIL_TO,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.LETTER_DATE,106))as LETTER_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.CORR_ISSUE_DATE,106))as CORR_ISSUE_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.CORR_RECEIPT_DATE,106))as CORR_RECEIPT_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE,106))as REPLAY_RECEIPT_DATE,  TEMP_TABLE.GROUP_CODE AS SYSTEM_CODE_DESCRIPTION, TEMP_TABLE.DESCRIPTION AS SYSTEM_DESCRIPTION,  FILE_INDEX.VAULT_PATH,FILE_INDEX.SERVER_ID,FILE_INDEX.IS_ENCRYPTED,FILE_INDEX.TN_STATUS,FILE_INDEX.TN_FILE_PATH, DOC_INFO.FILE_ID,'' AS DETAILS, '' AS DOC_VIEW  ,TRANSMITTAL_DETIALS.TRANS_REF_NO_CT,TRANSMITTAL_DETIALS.CREATED_ON_CT,TRANSMITTAL_DETIALS.RELEASED_ON_CT,TRANSMITTAL_DETIALS.TRANS_TYPE_CODE_CT, WFRSS.STAGE_ID, STUFF((SELECT (','+ WFRRL.LOGIN_NAME)  FROM WF_RUN_STAGE_RES_LIST WFRRL WHERE WFRRL.STAGE_ID=WFRSS.STAGE_ID AND WFRRL.RUN_ID =  WF_RUN_TD.RUN_ID ORDER BY WFRRL.LOGIN_NAME FOR XML PATH ('')),1,1,'') AS CURRENT_STAGE_RESOURCES,WFTD.STAGE_NAME CURRENT_STAGE,WM.WF_TEAM_NAME,WF_RUN_TD.WF_OBJ";
                        }
                        // DOC_INFO drives the query. The WF_RUN_TD derived table unions workflow
                        // runs on the document itself ("Document") with runs on a task that links
                        // the document through WBS_OBJECTS ("Task"). WFRSS keeps only open stage
                        // rows (STATUS=0). A document with several runs or open stages yields one
                        // row for each, and only the top-row views use DISTINCT. The INNER JOIN to
                        // DOC_STATUS_MSTR drops documents whose DOC_STATUS has no master row.
                        sJoins = " FROM DOC_INFO LEFT JOIN ORDER_MASTER OM ON DOC_INFO.ORDER_ID=OM.ORDER_ID  INNER JOIN DOC_STATUS_MSTR DSM ON DOC_INFO.DOC_STATUS = DSM.DOC_STATUS_ID  OUTER APPLY (SELECT TOP 1 TM.TRANS_REF_NO AS TRANS_REF_NO_CT, CONVERT(DATETIME,CONVERT(VARCHAR,TM.CREATED_ON,106))  AS CREATED_ON_CT,  CONVERT(DATETIME,CONVERT(VARCHAR,TM.RELEASED_ON,106)) AS RELEASED_ON_CT, TM.TRANS_TYPE_CODE AS TRANS_TYPE_CODE_CT  FROM TRANS_DOC_DET TDD LEFT OUTER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDD.TRANS_ID  WHERE TDD.IDOC_ID = DOC_INFO.IDOC_ID  ORDER BY TM.CREATED_ON DESC ) AS TRANSMITTAL_DETIALS     left JOIN  (  SELECT R_1.OBJECT_ID IDOC_ID, R_1.OBJECT_ID,R_1.OBJECT_TYPE,R_1.WF_TEAM_ID,R_1.RUN_ID,R_1.STATUS,'Document' as WF_OBJ  FROM WF_RUN R_1    INNER JOIN DOC_INFO DI ON DI.IDOC_ID=R_1.OBJECT_ID    where R_1.OBJECT_TYPE=N'DOC'    UNION    SELECT WO.OBJECT_ID IDOC_ID, R_1.OBJECT_ID,R_1.OBJECT_TYPE,R_1.WF_TEAM_ID,R_1.RUN_ID,R_1.STATUS,'Task'  as WF_OBJ   FROM   WF_RUN R_1    INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=R_1.OBJECT_ID AND WO.LINK_TYPE=0 AND WO.OBJECT_TYPE=0   INNER JOIN DOC_INFO DI ON DI.IDOC_ID=WO.OBJECT_ID    where R_1.OBJECT_TYPE=N'TSK' ) WF_RUN_TD ON WF_RUN_TD.IDOC_ID=DOC_INFO.IDOC_ID  LEFT JOIN WF_RUN_STAGE_STATUS WFRSS ON WF_RUN_TD.RUN_ID=WFRSS.RUN_ID AND WFRSS.STATUS=0  LEFT JOIN WF_TEAM_STAGE_DET WFTD ON WFTD.STAGE_ID=WFRSS.STAGE_ID AND  WFTD.WF_TEAM_ID=WF_RUN_TD.WF_TEAM_ID   LEFT JOIN WF_TEAM_MST WM ON  WM.WF_TEAM_ID=WF_RUN_TD.WF_TEAM_ID   LEFT JOIN GENEALOGY G ON DOC_INFO.GENO_KEY=G.GENO_KEY  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  LEFT JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID  LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE  LEFT OUTER JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE LEFT OUTER JOIN DOC_CORRESPONDENCE ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID LEFT OUTER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=OM.ORDER_ID AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE LEFT OUTER JOIN ORDER_APP_STATUS_CODES ON  DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE and DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID LEFT OUTER JOIN  DP_LEVEL_DOC_APPR_MAP DM ON DOC_INFO.GENO_KEY = DM.GENO_KEY and DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE LEFT OUTER JOIN DOC_SIZE_MSTR ON SHT_SIZE=DOC_INFO.SHEET_SIZE  LEFT OUTER JOIN APPROV_STAT_MSTR ON DOC_INFO.APP_STAT_CODE=APPROV_STAT_MSTR.APP_STAT_CODE  LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID,DOC_INT_REV_NO FROM DOC_REF_DOC GROUP BY IDOC_ID,DOC_INT_REV_NO) AS DRD ON DRD.IDOC_ID=DOC_INFO.IDOC_ID AND DRD.DOC_INT_REV_NO = DOC_INFO.INT_REV_NO LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS XREF_COUNT ,IDOC_ID,INT_REV_NO from DOC_INFO_LINKS  GROUP BY IDOC_ID,INT_REV_NO) AS DXREF ON DXREF.IDOC_ID=DOC_INFO.IDOC_ID  AND DXREF.INT_REV_NO =DOC_INFO.INT_REV_NO   left JOIN(SELECT  OBJECT_ID ,ORDER_SYSTEM.SYSTEM_CODE AS GROUP_CODE,PART_GROUP_MSTR.GROUP_DESC  DESCRIPTION FROM   WBS_OBJECTS INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID  INNER JOIN ORDER_SYSTEM  ON WBS_DETAILS.SYSTEM_ID =  ORDER_SYSTEM.ORD_SYS_ID  inner join PART_GROUP_MSTR on PART_GROUP_MSTR.GROUP_CODE = ORDER_SYSTEM.SYSTEM_CODE  WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 AND WBS_DETAILS.SYSTEM_ID IS NOT NULL  ) AS TEMP_TABLE ON TEMP_TABLE.OBJECT_ID=DOC_INFO.IDOC_ID ";
                        // The test is on the left-joined FILE_INDEX, and NULL <> n is not true in
                        // SQL, so documents with no FILE_INDEX row are filtered out as well.
                        // sWhere is assigned rather than appended, so any value passed in is
                        // replaced for documents.
                        sWhere = " WHERE FILE_INDEX.DOC_TYPE <> " + (int)eExcludedBrand + " and  FILE_INDEX.DOC_TYPE <> " + (int)eExcludedBrand2;
                        // Only a positive key restricts the list to one genealogy. Zero or a
                        // negative value lists documents of every genealogy.
                        if (iGenoKey_OR_BOMCategory > 0)
                        {
                            sWhere = sWhere + " AND DOC_INFO.GENO_KEY = " + iGenoKey_OR_BOMCategory;
                        }
                        // This is always applied, so dependent documents never appear in this
                        // list.
                        sWhere = sWhere + " AND DOC_INFO.IS_DEPENDENT=0";
                        // ORDER BY may use a SELECT alias. When the converted CREATED_ON column is
                        // in the list, the sort uses that value, newest first.
                        sOrderBy = " ORDER BY CREATED_ON DESC";
                        break;

                    // Parts. The left joins to plants and PART_DOCUMENTS give one row per
                    // combination, and DISTINCT merges rows whose selected columns are equal. A
                    // positive key filters by genealogy; otherwise sWhere is left as passed in.
                    case Shared.Enumerators.Objects.Part:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        // LINK_REFER and IMAGE_INDEX both test the PD row of the current result
                        // row (IMAGE_INDEX 26 when it has a document, 3 when not). LINK_DOC and
                        // REFER_DOC count the part's PART_DOCUMENTS rows with LINK_TYPE 0 and 1.
                        // ERP_STATUS values 0, 1 and 2 map to fixed texts, and any other value
                        // maps to "Data Error".
                        sFields = sFields + " PART_MASTER.PART_ID AS ITEM_ID, PART_NO AS ITEM_NO,  PART_DESC AS ITEM_DESCR, 2 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS,CONVERT(DATETIME,ISNULL(PART_MASTER.LAST_EDITED_ON,PART_MASTER.CREATED_ON),106) AS LAST_EDITED_ON,  PART_LONG_DESC,PLM.PLANT_DESC,GENEALOGY_STRING,EXTERNAL_REV_NO,UOM_MSTR.UOM,SOURCE_MASTER.SOURCE_NAME,PART_TYPE_MASTER.PART_TYPE_CODE,  (SELECT CASE PART_MASTER.PART_STATUS WHEN '0' THEN 'WORK IN PROGRESS' WHEN '1' THEN  'Approved' WHEN '2' THEN  'Released' WHEN '3' THEN  'Obsoleted' ELSE 'WIP' END) AS PART_STATUS,  CASE WHEN  ISNULL(OLD_PART_NO,'')= '' then '' else OLD_PART_NO END AS OLD_PART_NO,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.END_OF_LIFE,106)) as END_OF_LIFE,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,SHAPE_DESC, SHAPE_CODE,(SELECT CASE PART_MASTER.IS_UNDER_REV WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_UNDER_REV,  (SELECT CASE PART_MASTER.IS_DESIGN_DRIVEN WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_DESIGN_DRIVEN,  (SELECT CASE PART_MASTER.IS_CONFIGURABLE WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_CONFIGURABLE,  (SELECT CASE PART_MASTER.IS_APPROVAL_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_APPROVAL_REQD,  (SELECT CASE PART_MASTER.IS_CIR_REF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_CIR_REF_REQD,  (SELECT CASE PART_MASTER.IS_ASSEMBLY WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_ASSEMBLY,  (SELECT CASE PART_MASTER.IS_WF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_WF_REQD,  PART_MASTER.CREATED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.CREATED_ON,106))as CREATED_ON, PART_MASTER.LAST_EDITED_BY, PART_MASTER.APPROVED_BY, CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.APPROVED_ON,106))as APPROVED_ON , PART_MASTER.REJECTED_BY, CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.REJECTED_ON,106))as REJECTED_ON,  PART_MASTER.RELEASED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.RELEASED_ON,106))as RELEASED_ON , PART_MASTER.REVISED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.REVISED_ON,106))as REVISED_ON, PART_MASTER.OBSOLETED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.OBSOLETED_ON,106))as OBSOLETED_ON  ,CASE WHEN(SELECT TOP 1 PD.IDOC_ID)>0 THEN 1 ELSE 0 END AS LINK_REFER, CASE WHEN(SELECT COUNT( PD_LINK.IDOC_ID) FROM PART_DOCUMENTS PD_LINK  WHERE PD_LINK.LINK_TYPE=0  AND PD_LINK.PART_ID =PD.PART_ID )>0  THEN 1 ELSE 0 END AS LINK_DOC ,  CASE WHEN (SELECT COUNT( PD_REFER.IDOC_ID) FROM PART_DOCUMENTS PD_REFER  WHERE PD_REFER.LINK_TYPE=1 AND PD_REFER.PART_ID =PD.PART_ID)>0  THEN 1 ELSE 0 END AS REFER_DOC, CASE WHEN(SELECT TOP 1 PD.IDOC_ID)>0 THEN 26 ELSE 3 END AS IMAGE_INDEX  ,PART_MASTER.ERP_STATUS, CASE PART_MASTER.ERP_STATUS WHEN 0 then 'Created in Wrench' when 1 then 'Available in Wrench and ERP' when 2 then 'Available in Interface Tables' else 'Data Error' END AS ERP_STATUS_DESC ";
                        // PLANT_OBJECTS is joined only for OPERATION_TYPE 0 with OBJECT_TYPE equal
                        // to the Part enum value, so a part in several plants yields one row per
                        // plant.
                        sJoins = " FROM PART_MASTER LEFT OUTER JOIN SHAPE_MASTER  ON SHAPE_MASTER.SHAPE_ID=PART_MASTER.SHAPE_ID  LEFT OUTER JOIN SOURCE_MASTER  ON SOURCE_MASTER.SOURCE_ID=PART_MASTER.SOURCE_ID LEFT OUTER JOIN REV_SERIES_DTL_MSTR   ON REV_SERIES_DTL_MSTR.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID and REV_SERIES_DTL_MSTR.INTERNAL_REV_NO=PART_MASTER.INT_REV_NO_INDEX  LEFT OUTER JOIN PART_TYPE_MASTER  ON PART_TYPE_MASTER.PART_TYPE_ID=PART_MASTER.PART_TYPE_ID  LEFT OUTER JOIN UOM_MSTR  ON UOM_MSTR.UOM_CODE=PART_MASTER.UOM_CODE  LEFT OUTER JOIN REV_SERIES_HDR_MST  ON REV_SERIES_HDR_MST.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID  LEFT OUTER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY  LEFT OUTER JOIN PLANT_OBJECTS PO ON PART_MASTER.PART_ID=PO.OBJECT_ID AND PO.OPERATION_TYPE= 0 AND PO.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Part + " LEFT OUTER JOIN PLANT_MASTER PLM ON PO.PLANT_ID=PLM.PLANT_ID  LEFT OUTER JOIN PART_DOCUMENTS PD ON PART_MASTER.PART_ID=PD.PART_ID   LEFT OUTER JOIN DOC_INFO DI ON DI.IDOC_ID=PD.IDOC_ID ";
                        if (iGenoKey_OR_BOMCategory > 0)
                        {
                            sWhere = " WHERE PART_MASTER.GENO_KEY= " + iGenoKey_OR_BOMCategory;
                        }
                        sOrderBy = " ORDER BY PART_MASTER.PART_ID DESC ";
                        break;

                    // Tasks: WBS_HEADER joined to its WBS_DETAILS rows. There is no genealogy
                    // filter and sWhere is not touched, so only the caller's value or
                    // GetProjectSecuritySQL restricts the list.
                    case Shared.Enumerators.Objects.Task:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        // IS_DOCUMENTTASK is rewritten. A task with WBS_OBJECTS rows gives 3 if
                        // its flag is 0 and 2 if it is 1; a task with none keeps its stored flag.
                        // ORIGIN_NAME looks up the origin code in the customer, vendor, discipline
                        // or other-unit master, chosen by DOC_ORGIN_CODE 0, 1, 3 or 2.
                        sFields = sFields + " WD.TASK_ID AS ITEM_ID, WD.TASK_NAME AS ITEM_NO,  OM.ORDER_NO AS ITEM_DESCR, 1 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,  -999 AS OBJECT_KEY, '' AS  COUT_STATUS ,CONVERT(DATETIME,WD.LAST_EDITED_ON,106) AS LAST_EDITED_ON,OM.ORDER_ID,  OM.ORDER_DESCRIPTION AS ORDER_DESC,WD.STATUS,WD.WF_TEAM_ID,WD.IS_SUMMARY ,WD.TASK_LEVEL, CASE WHEN (((SELECT COUNT(*) FROM WBS_OBJECTS WHERE WBS_OBJECTS.TASK_ID = WD.TASK_ID) > 0 ) AND WD.IS_DOCUMENTTASK = 0 ) THEN 3 ELSE(CASE WHEN (((SELECT COUNT(*) FROM WBS_OBJECTS WHERE WBS_OBJECTS.TASK_ID = WD.TASK_ID) > 0 ) AND WD.IS_DOCUMENTTASK = 1 ) THEN 2 ELSE WD.IS_DOCUMENTTASK END)END AS IS_DOCUMENTTASK, WD.TASK_CODE,OM.ORDER_NO AS WBS_REF_NO,WH.WBS_NAME,WH.WBS_ID,WH.STATUS WBS_STATUS,  WD.FORECAST_START_DATE,WD.FORECAST_FINISH_DATE,WD.PERCENT_COMPLETED,WD.WORK_PERCENT,WD.PLANNED_PERCENT, WD.ACT_START_DATE,WD.ACT_FINISH_DATE,G2.GENEALOGY_STRING AS TASK_GENEALOGY,G2.GENO_KEY,  OAC.AREA_DESCRIPTION,WD.TASK_REVNO,WD.DOC_NO, WD.SHEET_NO,G3.GENEALOGY_STRING AS DOC_GENEALOGY,  WD.VENDOR_DOC_NO,WD.CLIENT_DOC_NO,WD.BUDGETED_DURATION,G4.GENEALOGY_STRING AS PART_GENEALOGY,  PGM.GROUP_DESC,CASE WD.DOC_ORGIN_CODE WHEN 0 THEN 'Customer' WHEN 1 THEN 'Vendor'  WHEN 3 THEN 'Internal' WHEN 2 THEN 'Other Unit' END AS ORIGIN_TYPE,  CASE WD.DOC_ORGIN_CODE WHEN 0 THEN  (SELECT  NAME FROM  CUSTOMER_MSTR WHERE CUSTOMER_CODE = WD.ORGIN_NAME_CODE)  WHEN 1 THEN (SELECT VENDOR_NAME FROM VENDOR_HDR_MST  WHERE VENDOR_CODE = WD.ORGIN_NAME_CODE)  WHEN 3 THEN (SELECT DISPLN_NAME FROM DISCIPLINE_MSTR WHERE DISPLN_CODE = WD.ORGIN_NAME_CODE)  WHEN 2 THEN (SELECT OTHER_UNIT_NAME FROM OTHUNIT_HDR_MSTR WHERE OTHER_UNIT_CODE = WD.ORGIN_NAME_CODE) END AS ORIGIN_NAME,  WD.APP_STATUS_CODE,ARM.DESCRIPTION AS APP_REQ_DESCRIPTION,WD.RECIVE_BACK_ON,  WD.INTR_START_DATE,WD.INTR_FINISH_DATE,  CASE WD.PRIORITY WHEN 0 THEN 'High' WHEN 1 THEN 'Low' WHEN 2 THEN 'Medium' END AS PRIORITY, WD.IS_MILESTONE, WD.IS_CUST_SCH,WD.CUST_WEIGHTAGE,WD.REMARKS,WTM.WF_TEAM_NAME,  WD.BUDGETED_COST,WD.BASELINE_START_DATE,WD.BASELINE_FINISH_DATE,WD.APPROVED_BY,WD.DOC_CREATED_ON,  WD.ACT_START_DATE_MANUAL,WD.ACT_FINISH_DATE_MANUAL,WD.NEXT_MAND_DATE,CASE WD.STATUS WHEN 0 THEN 'Un Scheduled' WHEN 1 THEN 'Scheduled' WHEN 2 THEN 'Work In Progress' WHEN 3 THEN 'Issued' WHEN 4 THEN 'Completed' END AS TASK_STATUS ";
                        // APPROV_STAT_MSTR is joined twice: as ASM by APP_STATUS_CODE and as ARM
                        // by APR_REQ_CODE. ARM's DESCRIPTION becomes APP_REQ_DESCRIPTION.
                        sJoins = " FROM WBS_HEADER WH INNER JOIN WBS_DETAILS WD ON WH.WBS_ID = WD.WBS_ID  LEFT JOIN ORDER_MASTER OM ON WH.ORDER_ID = OM.ORDER_ID  LEFT JOIN GENEALOGY G1 ON G1.GENO_KEY = OM.GENO_KEY  LEFT JOIN GENEALOGY G2 ON G2.GENO_KEY = WD.GENO_KEY  LEFT JOIN GENEALOGY G3 ON G3.GENO_KEY = WD.DOC_GENO_KEY   LEFT JOIN GENEALOGY G4 ON G4.GENO_KEY = WD.PART_GENO_KEY  LEFT JOIN ORDER_AREA OAC ON OAC.ORD_AREA_ID = WD.AREACODE_ID  LEFT OUTER JOIN ORDER_SYSTEM  OS ON WD.SYSTEM_ID = OS.ORD_SYS_ID  LEFT OUTER JOIN PART_GROUP_MSTR  PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE  LEFT JOIN APPROV_STAT_MSTR ASM ON WD.APP_STATUS_CODE = ASM.APP_STAT_CODE  LEFT JOIN APPROV_STAT_MSTR ARM ON WD.APR_REQ_CODE = ARM.APP_STAT_CODE  LEFT JOIN WBS_TASK_RULE_SET WTRS ON WD.TASK_ID = WTRS.TASK_ID AND WD.TASK_REVNO = WTRS.TASK_REV_NO  LEFT JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WD.WF_TEAM_ID ";
                        sOrderBy = " ORDER BY WD.TASK_ID DESC ";
                        break;

                    // Change requests, with the category description from CR_CATEGORY_MSTR. No
                    // WHERE is added here.
                    case Shared.Enumerators.Objects.ChangeRequest:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        sFields = sFields + " CR_MST.CR_ID AS ITEM_ID, CR_MST.CR_REF_NO AS ITEM_NO,  '' AS ITEM_DESCR, 3 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS, CONVERT(DATETIME,CONVERT(VARCHAR,CR_MST.RAISED_ON,106)) AS RAISED_ON,  CONVERT(DATETIME,CONVERT(VARCHAR,CR_MST.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,CR_MST.RAISED_BY ,CR_MST.REMARKS,CATEGORY_DESCR,  CASE CR_MST.STATUS WHEN 0 THEN 'Open' WHEN 1 THEN 'Forwarded' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' WHEN 4 THEN 'Submitted' WHEN 5 THEN 'Closed' ELSE 'Unknown' END AS CR_STATUS,CR_MST.RAISED_BY ";
                        sJoins = " FROM CR_MST    LEFT JOIN CR_CATEGORY_MSTR CRCM ON CR_MST.CR_CATEGORY = CRCM.CATEGORY_ID ";
                        sOrderBy = " ORDER BY CR_MST.CR_ID DESC ";
                        break;

                    case Shared.Enumerators.Objects.ChangeNote:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        sFields = sFields + " DCN_MST.DCN_ID AS ITEM_ID, DCN_MST.DCN_REF_NO AS ITEM_NO,  '' AS ITEM_DESCR, 4 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS, CONVERT(DATETIME,CONVERT(VARCHAR,DCN_MST.RAISED_ON,106)) AS RAISED_ON, CONVERT(DATETIME,CONVERT(VARCHAR,DCN_MST.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,  CASE DCN_MST.STATUS WHEN 0 THEN 'Open' WHEN 1 THEN 'Work In Progress' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' ELSE 'Unkown' END AS CN_STATUS,DCN_MST.RAISED_BY,CR_MST.CR_REF_NO,CASE WHEN  ISNULL(DCN_MST.REMARKS,'')= '' then '' else DCN_MST.REMARKS END AS REMARKS , CASE CR_MST.STATUS WHEN 0 THEN 'Action Pending' WHEN 1 THEN 'Work in Progress' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' WHEN 4 THEN 'Submitted' WHEN 5 THEN 'Closed' ELSE 'Unknown' END AS CR_STATUS ";
                        // The INNER JOIN to DCN_OBJECTS drops change notes that have no objects
                        // and repeats the others once per object. DISTINCT merges those repeats,
                        // because no DCN_OBJECTS column is selected.
                        sJoins = " FROM DCN_MST  INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID=DCN_MST.DCN_ID  LEFT JOIN CR_MST ON DCN_MST.CR_ID=CR_MST.CR_ID ";
                        sOrderBy = " ORDER BY DCN_MST.DCN_ID DESC ";
                        break;

                    case Shared.Enumerators.Objects.Project:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        // ORDER_STATUS maps 0 to "Work in Progress" and 2 to "Approved"; every
                        // other value, NULL included, falls to "Completed".
                        sFields = sFields + " OM.ORDER_ID AS ITEM_ID, OM.ORDER_NO AS ITEM_NO, OM.ORDER_DESCRIPTION AS ITEM_DESCR,  5 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS,CONVERT(DATETIME,CONVERT(VARCHAR,OM.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,OM.LAST_EDITED_ON AS LAST_MODIFIED,OM.ORDER_SHORT_DESCRIPTION,ISNULL(convert(decimal(10,2),OM.PERCENTAGE_COMPLETED_ORDER),0.00) AS TOTAL_PERCENT,  CASE OM.ORDER_STATUS WHEN 0 THEN 'Work in Progress' WHEN 2 THEN 'Approved' ELSE 'Completed' END AS ORDER_STATUS,OM.PROJECT_MANAGER AS PROJECT_MANAGER,CONVERT(DATETIME,CONVERT(VARCHAR,OM.START_DATE,106))AS START_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,OM.END_DATE,106))AS END_DATE,  CASE WHEN OM.CUSTOMER  IS NULL  THEN OM.CUSTOMER_NAME ELSE OM.CUSTOMER END AS CUSTOMER, CASE WHEN OM.CUSTOMER  IS NULL  THEN OM.CUSTOMER_NAME ELSE CU.NAME  END CUSTOEMR_NAME,G1.GENEALOGY_STRING AS PROJECT_GENEALOGY,OM.PROJECT_ENQUIRY ,CASE OM.PROJECT_ENQUIRY WHEN 0 THEN 'Project' ELSE 'Enquiry' END AS PROJECT_ENQUIRY_DESC ,TBL_CAT.ORDER_TYPE_DESC ";
                        // TBL_CAT gives each project its order types as one text. FOR XML PATH
                        // builds ", A, B" and SUBSTRING from position 3 gives "A, B", up to 1000
                        // characters. TBL_CAT is built from ORDER_MASTER itself, so the INNER JOIN
                        // keeps projects that have no types, with a NULL text.
                        sJoins = " FROM ORDER_MASTER OM LEFT JOIN CUSTOMER_MSTR CU ON OM.CUSTOMER=CU.CUSTOMER_CODE  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  INNER JOIN( SELECT ORDER_ID,  SUBSTRING((SELECT (', ' + ORDER_TYPE_DESC )   FROM   (SELECT  ORDER_TYPE_DESC ,ORDER_TYPE_MSTR.ORDER_TYPE_ID,ORDER_ID   FROM ORDER_TYPE  INNER JOIN ORDER_TYPE_MSTR ON ORDER_TYPE.ORDER_TYPE_ID =ORDER_TYPE_MSTR.ORDER_TYPE_ID )  TBL_TPYPE  WHERE TBL_TPYPE.ORDER_ID = TBL_TPYPE_MST.ORDER_ID  FOR XML PATH ('')),3,1000) AS ORDER_TYPE_DESC  FROM ORDER_MASTER TBL_TPYPE_MST ) As TBL_CAT ON TBL_CAT.ORDER_ID  =  OM.ORDER_ID ";
                        // Only a positive key filters by genealogy; otherwise sWhere is left as
                        // passed in.
                        if (iGenoKey_OR_BOMCategory > 0)
                        {
                            sWhere = " WHERE OM.GENO_KEY=" + iGenoKey_OR_BOMCategory;
                        }
                        sOrderBy = " ORDER BY OM.ORDER_ID ";
                        break;

                    // WBS headers, with their project's number, description, customer and percent
                    // complete. No WHERE is added here, and neither SELECT variant uses DISTINCT.
                    case Shared.Enumerators.Objects.WBS:
                        if (bTopRows)
                            sFields = "*, SELECT TOP 1500 ";
                        else
                            sFields = "*, SELECT ";
                        // ISSUE_STATUS maps 0 to "CREATED", 1 to "SCHEDULED and BASELINED", and
                        // any other value to "CLOSED".
                        sFields = sFields + " WBS.WBS_ID AS ITEM_ID, OM.ORDER_NO /*AS WBS_REF_NO */AS ITEM_NO,  WBS.WBS_NAME AS ITEM_DESCR,ISNULL(convert(decimal(10,2),OM.PERCENTAGE_COMPLETED_ORDER),0.00) AS TOTAL_PERCENT , 6 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT ,-999 AS OBJECT_KEY,'' as  COUT_STATUS,CONVERT(DATETIME,CONVERT(VARCHAR,WBS.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,WBS.LAST_EDITED_ON AS LAST_MODIFIED,  G1.GENEALOGY_STRING AS PROJECT_GENEALOGY,OM.ORDER_NO AS PROJECT_ID, OM.ORDER_DESCRIPTION AS ORDER_DESC, CASE WHEN OM.CUSTOMER IS NULL  THEN OM.CUSTOMER_NAME ELSE CU.NAME  END  CUSTOEMR_NAME,OM.PROJECT_MANAGER ,CONVERT(VARCHAR,WBS.WBS_REVNO,50) AS ISSUE_LEVEL,  CASE WBS.STATUS WHEN 0 THEN 'CREATED' WHEN 1 THEN 'SCHEDULED and BASELINED' ELSE 'CLOSED' END ISSUE_STATUS,OM.START_DATE,CASE WHEN  ISNULL(WBS.REMARKS,'')= '' then '' else WBS.REMARKS END AS REMARKS ";
                        sJoins = " FROM WBS_HEADER WBS  LEFT JOIN ORDER_MASTER OM ON WBS.ORDER_ID=OM.ORDER_ID  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  LEFT JOIN CUSTOMER_MSTR CU ON OM.CUSTOMER=CU.CUSTOMER_CODE";
                        sOrderBy = " ORDER BY  WBS.WBS_ID DESC";
                        break;

                    case Shared.Enumerators.Objects.BOM:
                        if (bTopRows)
                            sFields = "*, SELECT TOP 1500 ";
                        else
                            sFields = "*, SELECT ";
                        // ITEM_NO joins the part number, the usage and, for category 1, the
                        // alternate or variant number. Example: part "P1" with usage "U",
                        // IS_VARIANT 0 and BOM_ALT 2 gives "P1 (U) (ALT: 2) ". ITEM_DESCR follows
                        // the same pattern with longer labels. A NULL usage makes the whole
                        // concatenation NULL.
                        sFields = sFields + " BOM_ID AS ITEM_ID, PM.PART_NO + ' ('+ BOM_USAGE +')' + CASE BOM_CATEGORY_ID WHEN 1 THEN CASE IS_VARIANT WHEN 0 THEN ' (ALT: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' ELSE\t' (VAR: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' END\tELSE '' END ITEM_NO,    PM.PART_DESC + ' (BOM Usage - '+ BOM_USAGE +')' + CASE BOM_CATEGORY_ID\tWHEN 1 THEN CASE IS_VARIANT WHEN 0 THEN ' (Alternate No.: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' ELSE ' (Variant No.: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' END\tELSE ''\tEND ITEM_DESCR,  8 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY ,'' as  COUT_STATUS,  CONVERT(DATETIME,CONVERT(VARCHAR,ISNULL(BH.LAST_EDITED_ON,BH.CREATED_ON),106)) AS LAST_EDITED_ON,  PM.PART_NO,PM.PART_DESC,PLM.PLANT_DESC,BUM.BOM_USAGE,BGM.BOM_GROUP,EXTERNAL_REV_NO, 7 AS IMAGE_INDEX,  CASE BOM_STATUS WHEN 0 THEN 'WORK IN PROGRESS' WHEN 1 THEN 'COMPLETED' ELSE 'RELEASED' END BOM_STATUS, CASE BH.IS_VARIANT WHEN 0 THEN 'ALTERNATE' ELSE 'VARIANT' END BOM_TYPE,CONVERT(NVARCHAR(20),BOM_ALT) AS BOM_ALT,BH.CREATED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,BH.CREATED_ON,106))AS CREATED_ON,BH.APPROVED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,BH.APPROVED_ON,106))AS APPROVED_ON,BH.RELEASED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,BH.RELEASED_ON,106)) AS RELEASED_ON  ,BH.BOM_ERP_STATUS, CASE BH.BOM_ERP_STATUS WHEN 0 then 'Created in Wrench' when 1 then 'Available in Wrench and ERP' when 2 then 'Available in Interface Tables' else 'Data Error' END AS BOM_ERP_STATUS_DESC ";
                        sJoins = " FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID  LEFT JOIN BOM_USAGE_MASTER BUM ON BH.BOM_USAGE_ID= BUM.BOM_USAGE_ID   LEFT JOIN BOM_GROUP_MASTER BGM ON BH.BOM_GROUP_ID= BGM.BOM_GROUP_ID  LEFT JOIN PLANT_MASTER PLM on BH.PLANT_ID = PLM.PLANT_ID  LEFT JOIN REV_SERIES_DTL_MSTR RM ON BH.REV_SERIES_ID= RM.REV_SERIES_ID AND BH.INT_REV_NO_INDEX=RM.INTERNAL_REV_NO ";
                        // The values 1 and 0 select that BOM category; any other value, such as
                        // -1, lists both. The text is appended to sWhere as a new WHERE clause.
                        if (iGenoKey_OR_BOMCategory == 1)
                        {
                            sWhere = sWhere + " WHERE BOM_CATEGORY_ID =1";
                        }
                        else if (iGenoKey_OR_BOMCategory == 0)
                        {
                            sWhere = sWhere + " WHERE BOM_CATEGORY_ID =0";
                        }
                        // Sorts by the day of the last edit, falling back to the creation date
                        // when the BOM was never edited, newest first.
                        sOrderBy = " ORDER BY CONVERT(DATETIME,CONVERT(VARCHAR,ISNULL(BH.LAST_EDITED_ON,BH.CREATED_ON),106)) DESC ";
                        break;

                    case Shared.Enumerators.Objects.CBS:
                        if (bTopRows)
                            sFields = "*, SELECT TOP 1500 ";
                        else
                            sFields = "*, SELECT ";
                        sFields = sFields + " CBS.CBS_ID AS ITEM_ID, CBS_REF_NO AS ITEM_NO, CBS_NAME AS ITEM_DESCR, 17 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT ,-999 AS OBJECT_KEY,'' AS  COUT_STATUS, CBS.LAST_EDITED_ON AS LAST_EDITED_ON ";
                        sJoins = " FROM CBS_HEADER CBS ";
                        sOrderBy = "  ORDER BY CBS.CBS_ID DESC ";
                        break;

                    case Shared.Enumerators.Objects.FactoryOrder:
                        if (bTopRows)
                            sFields = "*, SELECT TOP 1500 ";
                        else
                            sFields = "*, SELECT ";
                        // FO_STATUS values outside 1 to 3 give NULL, because the CASE has no ELSE.
                        sFields = sFields + " FO_ID AS ITEM_ID, FO_NO AS ITEM_NO,  OM.ORDER_NO AS ITEM_DESCR, 26 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT , -999 AS OBJECT_KEY,'' as  COUT_STATUS, CREATED_ON AS LAST_EDITED_ON,  CREATED_BY, RELEASED_BY, RELEASED_ON, CASE FO_STATUS WHEN 1 THEN 'OPEN' WHEN 2 THEN 'RELEASED' WHEN 3 then 'CANCELLED' END FO_STATUS ";
                        sJoins = " FROM FO_HDR LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = FO_HDR.ORDER_ID ";
                        sOrderBy = " ORDER BY FO_ID DESC ";
                        break;

                    case Shared.Enumerators.Objects.Transmittal:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        // [TO] is bracketed because TO is a reserved word in SQL Server. TO, CC
                        // and DL are built from TRANS_TO_CC_DL_DET rows with TO_CC_DL 0, 1 and 2;
                        // ", u1, u2" becomes "u1, u2" after SUBSTRING from position 3.
                        sFields = sFields + " TM.TRANS_ID AS ITEM_ID, TM.TRANS_REF_NO AS ITEM_NO,OM.ORDER_NO AS ITEM_DESCR, 13 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT , -999 AS OBJECT_KEY,'' as  COUT_STATUS, TM.LAST_EDITED_ON,  CASE TM.TRANS_CATEGORY WHEN 1 THEN 'General' WHEN 2 THEN 'Released' WHEN 3 THEN 'Final Released' END AS TRANS_CATEGORY ,  TTM.TRANS_DESC AS TRANS_TYPE_DESC,LCSM.STATUS_DESC,  SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID)  FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 0 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS [TO],  SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID)  FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 1 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS CC,  SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID)  FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 2 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS DL,  TM.TRANS_DESC,TM.CREATED_BY,TM.CREATED_ON,TM.RELEASED_BY,TM.RELEASED_ON,  CASE TM.TRANS_STATUS WHEN 0 THEN 'Not Released' WHEN 1 THEN 'Released' WHEN 2 THEN 'Acknowledged' WHEN 3 THEN 'Deleted' END AS STATUS ";
                        // The TDD, TRANS_TO, TRANS_CC, TRANS_DL, DI and G joins repeat a
                        // transmittal once per combination of their rows. DISTINCT merges those
                        // repeats, because none of their columns are selected.
                        sJoins = " FROM TRANSMITTAL_MST TM LEFT JOIN TRANS_DOC_DET TDD ON TM.TRANS_ID = TDD.TRANS_ID  LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = TM.PROJECT_ID  LEFT JOIN TRANSMITTAL_TYPE_MSTR TTM ON TTM.TRANS_CODE = TM.TRANS_TYPE_CODE  LEFT JOIN TRANS_TO_CC_DL_DET TRANS_TO ON TRANS_TO.TRANS_ID = TM.TRANS_ID AND TRANS_TO.TO_CC_DL = 0  LEFT JOIN TRANS_TO_CC_DL_DET TRANS_CC ON TRANS_CC.TRANS_ID = TM.TRANS_ID AND TRANS_CC.TO_CC_DL = 1  LEFT JOIN TRANS_TO_CC_DL_DET TRANS_DL ON TRANS_DL.TRANS_ID = TM.TRANS_ID AND TRANS_DL.TO_CC_DL = 2  LEFT JOIN LIFECYCLE_STATUS_MASTER LCSM ON LCSM.STATUS_CODE = TM.LCS_CODE  LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = TDD.IDOC_ID  LEFT JOIN GENEALOGY G ON G.GENO_KEY = DI.GENO_KEY ";
                        sOrderBy = " ORDER BY TM.TRANS_ID DESC ";
                        break;

                    // Report views come from REPORT_CONFIG_VIEW alone. LAST_EDITED_ON is returned
                    // twice, the second time as LAST_MODIFIED.
                    case Shared.Enumerators.Objects.ReportView:
                        if (bTopRows)
                            sFields = "*, SELECT DISTINCT TOP 1500 ";
                        else
                            sFields = "*, SELECT DISTINCT ";
                        sFields = sFields + " RCV.VIEW_ID AS ITEM_ID, RCV.VIEW_NAME AS ITEM_NO,RCV.VIEW_DES AS ITEM_DESCR, 16 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT , -999 AS OBJECT_KEY,'' as  COUT_STATUS, RCV.LAST_EDITED_ON, RCV.LAST_EDITED_ON LAST_MODIFIED ";
                        sJoins = " FROM REPORT_CONFIG_VIEW RCV ";
                        sOrderBy = " ORDER BY RCV.VIEW_ID DESC ";
                        break;
                }

                // The add-ons run in this order, each appending to what the branch built: columns
                // and joins first, the security filter last. The security filter goes last because
                // its document clause continues, with AND, the WHERE that the Document branch
                // always starts. An add-on that fails throws its message, so the first failure
                // stops the rest.
                if (iIncludeCurrentStage == 1)
                {
                    iResult = GetCurrentStageSQL(eObjectType, ref sFields, ref sJoins, ref rsErr);
                    if (iResult != 1) throw new Exception(rsErr);
                }
                // Has effect only for tasks; GetPlanningTemplateSQL returns 1 without changes for
                // other types.
                if (iIncludePlanningTamplate == 1)
                {
                    iResult = GetPlanningTemplateSQL(eObjectType, ref sFields, ref sJoins, ref rsErr);
                    if (iResult != 1) throw new Exception(rsErr);
                }

                if (IsAdvancedView(eExplorerView))
                {
                    // Advanced views add the aggregate columns of GetAdvancedSQL (tasks, change
                    // requests and change notes only), then the custom characteristic columns and
                    // their join.
                    iResult = GetAdvancedSQL(eObjectType, ref sFields, ref rsErr);
                    if (iResult != 1) throw new Exception(rsErr);

                    // bFetchColumns is false only for a document with explicit view columns and no
                    // CHAR_ names among them; only the join is then added. A document with no view
                    // columns fetches all characteristics, and one with CHAR_ names fetches only
                    // those.
                    bool bFetchColumns = true;
                    if (eObjectType == Shared.Enumerators.Objects.Document && ViewColumns.Length > 0 && !(sCustomCharFields.Length > 0))
                    {
                        bFetchColumns = false;
                    }
                    iResult = GetCustomCharSQL(eObjectType, iGenoKey_OR_BOMCategory, bFetchColumns, sCustomCharFields, ref sFields, ref sJoins, ref rsErr);
                    if (iResult != 1) throw new Exception(rsErr);
                }

                // ProjectSecurity is read from oTools on every call. Only the value 1 adds the
                // per-user restriction.
                if (oTools.ProjectSecurity == 1)
                {
                    iResult = GetProjectSecuritySQL(eObjectType, ref sJoins, ref sWhere, ref rsErr);
                    if (iResult != 1) throw new Exception(rsErr);
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                // Logging is wrapped so that a failing logger cannot replace the original message.
                // rsErr gets the caught exception's message, and sFields, sJoins and sWhere keep
                // whatever was built before it.
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetObjectTypeSQL", "FrameWorkTools", "FrameWork");
                }
                catch
                {
                }
                rsErr = oAllErr.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Appends aggregate columns that refer to the aliases WD, CR_MST and DCN_MST from the base
        /// queries of GetObjectTypeSQL, so it only makes sense after that base is built. Other
        /// object types get nothing. Each addition starts with a comma, because the field list
        /// built before it ends without one. A failure appends its message to sErr and returns -1
        /// without logging.
        /// </summary>
        private int GetAdvancedSQL(Shared.Enumerators.Objects eObjectType, ref string sFields, ref string sErr)
        {
            int iReturn = -1;
            try
            {
                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Task:
                        // LINK_DOC_NO, LINK_CLIENT_DOC_NO and LINK_VENDOR_DOC_NO list the
                        // documents linked to the task through WBS_OBJECTS; TASK_RESOURCE lists
                        // the distinct resource logins. Each uses ", " separators removed by
                        // SUBSTRING from position 3, so ", D1, D2" gives "D1, D2". The client and
                        // vendor lists skip empty numbers, so a document without one adds nothing.
                        sFields = sFields + " ,SUBSTRING((SELECT (', '+DI1.DOC_NO)  FROM WBS_OBJECTS WO1 LEFT JOIN DOC_INFO DI1 ON DI1.IDOC_ID = WO1.OBJECT_ID AND WO1.OBJECT_TYPE = 0  AND WO1.LINK_TYPE = 0 WHERE WO1.TASK_ID =WD.TASK_ID  ORDER BY  DI1.DOC_NO FOR XML PATH ('')),3,10000) AS LINK_DOC_NO  ,SUBSTRING((SELECT (CASE WHEN ISNULL(DI1.CLIENT_DOC_NO,'')='' THEN '' ELSE ', '+DI1.CLIENT_DOC_NO END)  FROM WBS_OBJECTS WO1 LEFT JOIN DOC_INFO DI1 ON DI1.IDOC_ID = WO1.OBJECT_ID AND WO1.OBJECT_TYPE = 0  AND WO1.LINK_TYPE = 0 WHERE WO1.TASK_ID = WD.TASK_ID  ORDER BY  DI1.CLIENT_DOC_NO FOR XML PATH ('')),3,10000) AS LINK_CLIENT_DOC_NO  ,SUBSTRING((SELECT (CASE WHEN ISNULL(DI1.VENDOR_DOC_NO,'')='' THEN '' ELSE ', '+DI1.VENDOR_DOC_NO END)  FROM WBS_OBJECTS WO1 LEFT JOIN DOC_INFO DI1 ON DI1.IDOC_ID = WO1.OBJECT_ID AND WO1.OBJECT_TYPE = 0  AND WO1.LINK_TYPE = 0 WHERE WO1.TASK_ID = WD.TASK_ID  ORDER BY  DI1.VENDOR_DOC_NO FOR XML PATH ('')),3,10000) AS LINK_VENDOR_DOC_NO  ,SUBSTRING(( SELECT ', '+ RES.LOGIN_NAME FROM(SELECT DISTINCT  RD.LOGIN_NAME FROM WBS_TASK_RESOURCE_DUR RD WHERE RD.TASK_ID = WD.TASK_ID) RES ORDER BY RES.LOGIN_NAME FOR XML PATH ('')),3,10000) AS TASK_RESOURCE ";
                        break;
                    case Shared.Enumerators.Objects.ChangeRequest:
                        // PENDING_USERS lists SENT_TO of the open routing rows (STATUS 0) of the
                        // change request's "DCR" runs. Its separator is a single comma, so
                        // SUBSTRING starts at 2 and ",u1,u2" becomes "u1,u2". DCN_REF_NO lists the
                        // change notes raised against the request.
                        sFields = sFields + " ,SUBSTRING((SELECT (','+WF_RH.SENT_TO) FROM WF_RUN LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WF_RUN.RUN_ID=WF_RH.RUN_ID WHERE WF_RUN.OBJECT_TYPE='DCR' AND WF_RUN.OBJECT_ID=CR_MST.CR_ID AND WF_RH.STATUS=0  FOR XML PATH ('')),2,10000) AS PENDING_USERS  ,SUBSTRING((SELECT (', '+DCN.DCN_REF_NO)  FROM DCN_MST DCN  WHERE DCN.CR_ID=CR_MST.CR_ID  ORDER BY  DCN.DCN_REF_NO  FOR XML PATH ('')),3,10000) AS DCN_REF_NO ";
                        break;
                    case Shared.Enumerators.Objects.ChangeNote:
                        // The same pending-user list for change notes, taken from runs with
                        // OBJECT_TYPE "DCN".
                        sFields = sFields + " ,SUBSTRING((SELECT (','+WF_RH.SENT_TO) FROM WF_RUN LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WF_RUN.RUN_ID=WF_RH.RUN_ID WHERE WF_RUN.OBJECT_TYPE='DCN' AND WF_RUN.OBJECT_ID=DCN_MST.DCN_ID AND WF_RH.STATUS=0  FOR XML PATH ('')),2,10000) AS PENDING_USERS ";
                        break;
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                sErr = sErr + oAllErr.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Appends one converted column per custom characteristic, plus the join to the object's
        /// custom detail table. With FetchColumns false, only the join is added.
        /// NeededCustomFields, a comma list of FIELD_NAME values, limits the columns when it is
        /// non-empty. Returns 1 even when nothing is added, for example when no characteristics
        /// exist. Errors are logged and returned in rsErr with -1.
        /// </summary>
        public int GetCustomCharSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, bool FetchColumns, string NeededCustomFields, ref string sFields, ref string sJoins, ref string rsErr)
        {
            int iReturn = -1;
            int iResult = -1;
            int iFieldSize = 0;
            string[] aNeededFields = null;
            DataTable dtChars = null;
            DataView dvCustom = null;
            string sTableName = string.Empty;

            try
            {
                // The column expressions below are qualified with this table name. The lookup runs
                // before the cache check, so a failing lookup ends the call before any SQL is
                // added.
                sTableName = oTools.GetCustomObjectTableName((int)eObjectType, false);
                // The cache is refilled only when it is missing or empty. It is not tied to an
                // object type or key, so a cache filled for one type is reused here for another
                // until DsCustom is reset.
                if (!(oDsCustom != null && oDsCustom.Tables.Count != 0) || oDsCustom.Tables[0].Rows.Count == 0)
                {
                    // FillCustomChar assigns a new DataSet to oDsCustom through the ref before it
                    // queries, so from this point the old cache is gone even if the read fails.
                    iResult = FillCustomChar(eObjectType, iGenoKey_OR_BOMCategory, ref oDsCustom, ref rsErr);
                    if (iResult != 1) throw new Exception(rsErr);
                }

                // No characteristics means no columns and no join, but the call still succeeds.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    // The list is split without trimming. Names from GetObjectTypeSQL are already
                    // trimmed and upper-cased, so a FIELD_NAME stored in lower case never matches
                    // them in the case-sensitive Contains below.
                    if (NeededCustomFields.Length > 0)
                        aNeededFields = NeededCustomFields.Split(new char[] { ',' });

                    dvCustom = oDsCustom.Tables[0].DefaultView;
                    // The metadata query also selects CLASS_ID, so a characteristic in two classes
                    // comes back twice. Projecting to these columns with distinct set to true
                    // leaves one row, and so one SELECT column, per characteristic.
                    dtChars = dvCustom.ToTable(true, new string[] { "CHAR_NAME", "FIELD_NAME", "CHAR_ID", "TABLE_ID", "DATA_TYPE", "FIELD_SIZE", "DECIMAL_SIZE", "LOV_TYPE" });

                    if (FetchColumns)
                    {
                        foreach (DataRow oRow in dtChars.Rows)
                        {
                            // When a needed-field list is given, characteristics not in it are
                            // skipped; the match is exact and case-sensitive.
                            if (aNeededFields != null && aNeededFields.Length != 0 && !aNeededFields.Contains(oRow["FIELD_NAME"].ToString()))
                                continue;

                            string sFieldName = oRow["FIELD_NAME"].ToString();
                            string sDataType = oRow["DATA_TYPE"].ToString();
                            string sLovType = oRow["LOV_TYPE"].ToString();

                            // Only a LOV_TYPE that parses to 0 or less allows the typed
                            // conversions. An empty LOV_TYPE, and any positive LOV_TYPE other than
                            // 1, both end in the VARCHAR branch. A LOV_TYPE that is not a number
                            // makes Convert.ToInt16 throw, and the method returns -1.
                            if (sDataType == "3" && sLovType.Length > 0 && !(Convert.ToInt16(sLovType) > 0))
                            {
                                sFields = sFields + ",CONVERT(DATETIME,CONVERT(VARCHAR," + sTableName + "." + sFieldName + ",106)) AS " + sFieldName;
                            }
                            else if (sDataType == "0" && sLovType.Length > 0 && !(Convert.ToInt16(sLovType) > 0))
                            {
                                sFields = sFields + ",CONVERT(INT," + sTableName + "." + sFieldName + ") AS " + sFieldName;
                            }
                            else if (sDataType == "2" && oRow["DECIMAL_SIZE"].ToString().Length > 0 && Convert.ToInt16(oRow["DECIMAL_SIZE"].ToString()) > 0 && sLovType.Length > 0 && !(Convert.ToInt16(sLovType) > 0))
                            {
                                sFields = sFields + ",CONVERT(DECIMAL(" + oRow["FIELD_SIZE"].ToString() + "," + oRow["DECIMAL_SIZE"].ToString() + ")," + sTableName + "." + sFieldName + ") AS " + sFieldName;
                            }
                            else if (sLovType.Length > 0 && Convert.ToInt16(sLovType) == 1)
                            {
                                sFields = sFields + ", RTRIM( " + sTableName + "." + sFieldName + ") AS " + sFieldName;
                            }
                            else
                            {
                                // TryParse sets iFieldSize to 0 when FIELD_SIZE is empty or not a
                                // number, so an earlier row's value never carries over. A size of
                                // 0 gives plain VARCHAR without a length, and 50 gives
                                // VARCHAR(50).
                                int.TryParse(oRow["FIELD_SIZE"].ToString(), out iFieldSize);
                                sFields = sFields + ",CONVERT(VARCHAR" + (iFieldSize > 0 ? "(" + oRow["FIELD_SIZE"].ToString() + ")" : "") + "," + sTableName + "." + sFieldName + ") AS " + sFieldName;
                            }
                        }
                    }

                    // The join is added once when the highest TABLE_ID in the cache is 1 or more,
                    // so a cache whose highest id is 0 adds no join. If every TABLE_ID is NULL,
                    // Compute returns DBNull, its empty text fails Convert.ToInt32, and the method
                    // returns -1.
                    int iMaxTableId = Convert.ToInt32(oDsCustom.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                    if (iMaxTableId >= 1)
                    {
                        // Each type joins its own custom detail table on the key alias from its
                        // base query. Project and WBS both join the project table on OM.ORDER_ID.
                        // Task, Document and Part also match a revision column. CBS, FactoryOrder
                        // and ReportView get no join.
                        switch (eObjectType)
                        {
                            case Shared.Enumerators.Objects.Task:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_TASK_CHAR_DETAILS  ON CUSTOM_TASK_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID   AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Task + " AND CUSTOM_TASK_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO ";
                                break;
                            case Shared.Enumerators.Objects.Project:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_PROJECT_CHAR_DETAILS  ON CUSTOM_PROJECT_CHAR_DETAILS.OBJECT_ID=OM.ORDER_ID   AND CUSTOM_PROJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Project;
                                break;
                            case Shared.Enumerators.Objects.WBS:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_PROJECT_CHAR_DETAILS  ON CUSTOM_PROJECT_CHAR_DETAILS.OBJECT_ID=OM.ORDER_ID   AND CUSTOM_PROJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Project;
                                break;
                            case Shared.Enumerators.Objects.Document:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS  ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Document + " AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO ";
                                break;
                            case Shared.Enumerators.Objects.ChangeRequest:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_CHANGE_REQUEST_CHAR_DETAILS  ON CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.OBJECT_ID=CR_MST.CR_ID AND CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.ChangeRequest;
                                break;
                            case Shared.Enumerators.Objects.ChangeNote:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_CHANGE_NOTE_CHAR_DETAILS  ON CUSTOM_CHANGE_NOTE_CHAR_DETAILS.OBJECT_ID=DCN_MST.DCN_ID AND CUSTOM_CHANGE_NOTE_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.ChangeNote;
                                break;
                            case Shared.Enumerators.Objects.Part:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_PART_CHAR_DETAILS  ON CUSTOM_PART_CHAR_DETAILS.OBJECT_ID=PART_MASTER.PART_ID  AND CUSTOM_PART_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Part + " AND CUSTOM_PART_CHAR_DETAILS.OBJECT_REV_NO=PART_MASTER.INT_REV_NO ";
                                break;
                            case Shared.Enumerators.Objects.BOM:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS  ON CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS.OBJECT_ID=BH.BOM_ID AND CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS.OBJECT_TYPE=" + 502;
                                break;
                            case Shared.Enumerators.Objects.Transmittal:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_TRANSMITTAL_CHAR_DETAILS  ON CUSTOM_TRANSMITTAL_CHAR_DETAILS.OBJECT_ID=TM.TRANS_ID AND CUSTOM_TRANSMITTAL_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Transmittal;
                                break;
                        }
                    }
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetCustomCharSQL", "FrameWorkTools", "FrameWork");
                }
                catch
                {
                }
                rsErr = oAllErr.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Restricts the list to objects the logged-in user may see. It appends joins and WHERE
        /// text that name the aliases of GetObjectTypeSQL's base queries. Part, BOM, FactoryOrder
        /// and ReportView get no restriction. For Task, Project, WBS, CBS and Transmittal, an empty
        /// sWhere starts a new WHERE; otherwise the clause is added with AND. The document clause
        /// always continues with AND, and change requests and change notes always start with WHERE.
        /// </summary>
        public int GetProjectSecuritySQL(Shared.Enumerators.Objects eObjectType, ref string sJoins, ref string sWhere, ref string rsErr)
        {
            int iReturn = -1;
            try
            {
                // CSecurity supplies the extra join and condition used by Task, Project and
                // Transmittal. It is asked for them with the join keyword "LEFT JOIN", the raw
                // login name and the project alias OM, on every call whatever the object type.
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                string sSecurityJoins = string.Empty;
                string sSecurityWhere = string.Empty;
                oSecurity.ProjectViewResourcesSecurity(ref sSecurityJoins, ref sSecurityWhere, "LEFT JOIN", oTools.LoginName.ToString(), "OM");
                // The clauses below put the login name, after it passes through oTools.CompileSQL,
                // between N' and '.
                string sLoginName = oTools.CompileSQL(oTools.LoginName);

                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Document:
                        // A document passes when it belongs to a project where the user is in
                        // ORDER_RESOURCES or ORDER_VIEW_RESOURCES, or the project has
                        // ORDER_VIEW_ALL_RESOURCES 1, or when the user created it. Duplicate ids
                        // from UNION ALL do not change the outcome of the IN test.
                        sWhere = sWhere + " AND DOC_INFO.IDOC_ID IN (SELECT IDOC_ID FROM DOC_INFO DI1 INNER JOIN ORDER_MASTER OM1 ON OM1.ORDER_ID = DI1.ORDER_ID  INNER JOIN  (SELECT ORDER_ID,LOGIN_NAME FROM  ORDER_RESOURCES UNION  SELECT ORDER_ID,LOGIN_NAME FROM  ORDER_VIEW_RESOURCES) ORV ON ORV.ORDER_ID = OM1.ORDER_ID WHERE (ORV.LOGIN_NAME = N'" + sLoginName + "' OR OM1.ORDER_VIEW_ALL_RESOURCES =1 ) UNION ALL SELECT IDOC_ID FROM DOC_INFO WHERE CREATED_BY = N'" + sLoginName + "'";
                        // With ShowProjIndependentDocs 1, documents whose ORDER_ID is NULL or not
                        // above 0 pass for every user. The closing parenthesis is added after this
                        // optional part, so both shapes end the IN list.
                        if (oTools.ShowProjIndependentDocs == 1)
                        {
                            sWhere = sWhere + " UNION ALL SELECT IDOC_ID FROM DOC_INFO WHERE ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 ";
                        }
                        sWhere = sWhere + " ) ";
                        break;

                    case Shared.Enumerators.Objects.Task:
                        // A task row is joined once per project resource. The filter keeps rows
                        // where the resource is the user, and sSecurityWhere, appended right after
                        // that test inside the same parentheses, adds to it. DISTINCT in the task
                        // SELECT merges the remaining duplicates.
                        sJoins = sJoins + " LEFT JOIN ORDER_RESOURCES RES ON OM.ORDER_ID=RES.ORDER_ID  ";
                        sJoins = sJoins + sSecurityJoins;
                        if (sWhere == string.Empty)
                        {
                            sWhere = sWhere + " WHERE (RES.LOGIN_NAME=N'" + sLoginName + "' " + sSecurityWhere + ") ";
                        }
                        else
                        {
                            sWhere = sWhere + " AND (RES.LOGIN_NAME=N'" + sLoginName + "' " + sSecurityWhere + ") ";
                        }
                        break;

                    // With ShowProjIndependentDocs 0, a request passes when it is linked (object
                    // type 0, same revision, in DOC_INFO or DOC_INFO_REV) to a project-less
                    // document the user created, or to a document of a project where the user is a
                    // resource, or when it has no document objects at all. Value 1 drops the
                    // creator test for project-less documents. Any other value adds no filter.
                    case Shared.Enumerators.Objects.ChangeRequest:
                        if (oTools.ShowProjIndependentDocs == 0)
                        {
                            sWhere = sWhere + " where CR_MST.CR_ID in  ( select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and  CREATED_BY=N'" + sLoginName + "' and ORDER_ID <1 and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0   union  select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct CR_ID from CR_OBJECTS CO  inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and CREATED_BY=N'" + sLoginName + "' and ORDER_ID <1 and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0  UNION (SELECT DISTINCT CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE CR_ID NOT IN(SELECT DISTINCT  CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE OBJECT_TYPE=0))) ";
                        }
                        else if (oTools.ShowProjIndependentDocs == 1)
                        {
                            sWhere = sWhere + " where CR_MST.CR_ID in  ( select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0  and ORDER_ID <1 and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0   union  select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct CR_ID from CR_OBJECTS CO  inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0  and ORDER_ID <1 and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.INT_REV_NO  = Di.INT_REV_NO and CO.OBJECT_TYPE=0  UNION (SELECT DISTINCT CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE CR_ID NOT IN(SELECT DISTINCT  CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE OBJECT_TYPE=0))) ";
                        }
                        break;

                    // Change notes follow the change request rules above, using DCN_OBJECTS and
                    // matching REVISION_NO instead of INT_REV_NO.
                    case Shared.Enumerators.Objects.ChangeNote:
                        if (oTools.ShowProjIndependentDocs == 0)
                        {
                            sWhere = sWhere + "  where  DCN_MST.DCN_ID in( select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and CREATED_BY=N'" + sLoginName + "' and ORDER_ID <1 and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and CREATED_BY=N'" + sLoginName + "' and ORDER_ID <1 and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  UNION  SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE DCN_OBJECTS.DCN_ID NOT IN  (SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE=0))";
                        }
                        else if (oTools.ShowProjIndependentDocs == 1)
                        {
                            sWhere = sWhere + "  where  DCN_MST.DCN_ID in( select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0  and ORDER_ID <1 and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0  and ORDER_ID <1 and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  union  select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RESOURCES.order_id from ORDER_RESOURCES where ORDER_RESOURCES.LOGIN_NAME=N'" + sLoginName + "' ) and  CO.REVISION_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  UNION  SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE DCN_OBJECTS.DCN_ID NOT IN  (SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE=0))";
                        }
                        break;

                    case Shared.Enumerators.Objects.Project:
                        // The INNER JOIN keeps only projects with at least one ORDER_RESOURCES
                        // row, repeating each once per resource until the WHERE picks the user's
                        // row. ORDER_VIEW_RESOURCES is not read directly here, unlike in the
                        // document and WBS clauses.
                        sJoins = sJoins + " INNER JOIN ORDER_RESOURCES RES ON OM.ORDER_ID=RES.ORDER_ID ";
                        sJoins = sJoins + sSecurityJoins;
                        if (sWhere == string.Empty)
                            sWhere = " WHERE ( RES.LOGIN_NAME=N'" + sLoginName + "'" + sSecurityWhere + " )";
                        else
                            sWhere = sWhere + " AND ( RES.LOGIN_NAME=N'" + sLoginName + "'" + sSecurityWhere + " )";
                        break;

                    case Shared.Enumerators.Objects.WBS:
                        if (sWhere != string.Empty)
                            sWhere = sWhere + " AND ";
                        else
                            sWhere = " WHERE ";
                        // A WBS passes when its project lists the user in ORDER_RESOURCES or
                        // ORDER_VIEW_RESOURCES, or under a condition on the outer row's
                        // OM.ORDER_VIEW_ALL_RESOURCES, or when the WBS has no project
                        // (ISNULL(ORDER_ID,'') = '').
                        sWhere = sWhere + " WBS.WBS_ID IN ( SELECT W_H.WBS_ID FROM WBS_HEADER W_H   INNER JOIN (SELECT ORDER_ID,LOGIN_NAME FROM  ORDER_RESOURCES UNION  SELECT ORDER_ID,LOGIN_NAME FROM  ORDER_VIEW_RESOURCES) ORV on ORV.ORDER_ID=W_H.ORDER_ID  AND (ORV.LOGIN_NAME=N'" + sLoginName + "' OR OM.ORDER_VIEW_ALL_RESOURCES =1)  UNION SELECT WBS_ID FROM  WBS_HEADER W_H1 WHERE ISNULL(W_H1.ORDER_ID,'')='')";
                        break;

                    case Shared.Enumerators.Objects.CBS:
                        // A CBS uses its own CBS_RESOURCES list. The INNER JOIN and the login test
                        // keep only the CBS where the user is a resource.
                        sJoins = sJoins + "  INNER JOIN CBS_RESOURCES RES ON RES.CBS_ID=CBS.CBS_ID ";
                        if (sWhere == string.Empty)
                            sWhere = " WHERE RES.LOGIN_NAME=N'" + sLoginName + "' ";
                        else
                            sWhere = sWhere + " AND RES.LOGIN_NAME=N'" + sLoginName + "' ";
                        break;

                    case Shared.Enumerators.Objects.Transmittal:
                        // Transmittals follow the task pattern on their project OM. A transmittal
                        // without a project has a NULL RES.LOGIN_NAME, so the login test alone
                        // does not admit it.
                        sJoins = sJoins + " LEFT JOIN ORDER_RESOURCES RES ON OM.ORDER_ID=RES.ORDER_ID ";
                        sJoins = sJoins + sSecurityJoins;
                        if (sWhere == string.Empty)
                            sWhere = " WHERE ( RES.LOGIN_NAME=N'" + sLoginName + "' " + sSecurityWhere + ")";
                        else
                            sWhere = sWhere + " AND ( RES.LOGIN_NAME=N'" + sLoginName + "' " + sSecurityWhere + ")";
                        break;
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetProjectSecuritySQL", "FrameWorkTools", "FrameWork");
                }
                catch
                {
                }
                rsErr = oAllErr.Message;
            }
            return iReturn;
        }

        public int GetPersonalFolderContents(Shared.Enumerators.Objects eObjectType, int iPersonalFoderId, Shared.Enumerators.EnumExplorerView eExplorerView, string ViewColumns, ref DataSet oDsObjectItems, string sCondition, ref string rsErr)
        {
            int iReturn = -1;
            return iReturn;
        }

        public int GetPersonalFolderContents(Shared.Enumerators.Objects eObjectType, int iPersonalFoderId, Shared.Enumerators.EnumExplorerView eExplorerView, string ViewColumns, ref DataSet oDsObjectItems, string sCondition, ref string[] sSql, ref string rsErr)
        {
            int iReturn = -1;
            return iReturn;
        }

        /// <summary>
        /// Adds the joins that a personal-folder rule query needs. It finds them through
        /// case-sensitive substring checks on sRuleQuery for alias-qualified names, then, for views
        /// that are not advanced, adds the CUSTOM_OBJECT_CHAR_DETAILS join. The joins name
        /// WF_RUN_TD, WFRSS, WD, CR_MST and other aliases from GetObjectTypeSQL's base joins, so
        /// sJoins must already hold those. Errors are logged under the name
        /// GetPersonalFolderContents.
        /// </summary>
        private int AppendAddJoins(string sRuleQuery, ref string sJoins, Shared.Enumerators.Objects eObjectType, Shared.Enumerators.EnumExplorerView eExplorerView, ref string rsErr)
        {
            int iReturn = -1;
            int iResult = -1;
            try
            {
                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Document:
                        // For documents, the WRRH join depends on the public flags: iAction 1
                        // takes open routing rows with ROUTE_SUB_TYPE 2, and iInfo 1 takes those
                        // below 2. Both tie WRRH to the open stage through WFRSS.ROUTING_ID. With
                        // neither flag at 1, a rule naming WRRH.SENT_TO gets no WRRH join from
                        // these two steps.
                        if (sRuleQuery.Contains("WRRH.SENT_TO") && iAction == 1)
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WF_RUN_TD.OBJECT_ID AND WR.OBJECT_TYPE=WF_RUN_TD.OBJECT_TYPE AND WR.STATUS=0  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WRRH.ROUTE_SUB_TYPE = 2 AND WFRSS.ROUTING_ID=WRRH.ROUTING_ID";
                        }
                        if (sRuleQuery.Contains("WRRH.SENT_TO") && iInfo == 1)
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WF_RUN_TD.OBJECT_ID AND WR.OBJECT_TYPE=WF_RUN_TD.OBJECT_TYPE AND WR.STATUS=0  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WRRH.ROUTE_SUB_TYPE < 2 AND WFRSS.ROUTING_ID=WRRH.ROUTING_ID";
                        }
                        // WRRH1 and WRRH2 join every routing row of every run of the object, open
                        // or closed, so one document can repeat once per routing row.
                        if (sRuleQuery.Contains("WRRH1.SENT_BY"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=WF_RUN_TD.OBJECT_ID AND WR1.OBJECT_TYPE=WF_RUN_TD.OBJECT_TYPE  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH1 ON WR1.RUN_ID=WRRH1.RUN_ID ";
                        }
                        if (sRuleQuery.Contains("WRRH2.REQUEST"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=WF_RUN_TD.OBJECT_ID AND WR2.OBJECT_TYPE=WF_RUN_TD.OBJECT_TYPE  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH2 ON WR2.RUN_ID=WRRH2.RUN_ID ";
                        }
                        if (sRuleQuery.Contains("WTM.WF_TEAM_NAME"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID=WF_RUN_TD.WF_TEAM_ID ";
                        }
                        // The stage join needs WR and WRRH, which are added only when not already
                        // present. The check includes " ON", so the WR1, WR2, WRRH1 and WRRH2
                        // joins above do not count as present.
                        if (sRuleQuery.Contains("WFTS.STAGE_NAME"))
                        {
                            if (!sJoins.Contains("WF_RUN WR ON"))
                            {
                                sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WF_RUN_TD.OBJECT_ID AND WR.OBJECT_TYPE=WF_RUN_TD.OBJECT_TYPE AND WR.STATUS=0 ";
                            }
                            if (!sJoins.Contains("WF_RUN_ROUTING_HISTORY WRRH ON"))
                            {
                                sJoins = sJoins + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE = WF_RUN_TD.OBJECT_TYPE  ";
                            }
                            sJoins = sJoins + " LEFT JOIN WF_TEAM_STAGE_DET WFTS ON WRRH.SENT_TO_STAGE_ID=WFTS.STAGE_ID AND WR.WF_TEAM_ID=WFTS.WF_TEAM_ID";
                        }
                        break;

                    case Shared.Enumerators.Objects.Task:
                        if (sRuleQuery.Contains("WRRH.SENT_TO"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WD.TASK_ID AND WR.STATUS=0 LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE = N'TSK'";
                        }
                        if (sRuleQuery.Contains("WRRH1.SENT_BY"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=WD.TASK_ID  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH1 ON WR1.RUN_ID=WRRH1.RUN_ID AND WR1.OBJECT_TYPE = N'TSK'";
                        }
                        if (sRuleQuery.Contains("WRRH2.REQUEST"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=WD.TASK_ID  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH2 ON WR2.RUN_ID=WRRH2.RUN_ID AND WR2.OBJECT_TYPE = N'TSK'";
                        }
                        if (sRuleQuery.Contains("WFTS.STAGE_NAME"))
                        {
                            if (!sJoins.Contains("WF_RUN WR ON"))
                            {
                                sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WD.TASK_ID AND WR.STATUS=0";
                            }
                            if (!sJoins.Contains("WF_RUN_ROUTING_HISTORY WRRH ON"))
                            {
                                sJoins = sJoins + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE = N'TSK'";
                            }
                            sJoins = sJoins + " LEFT JOIN WF_TEAM_STAGE_DET WFTS ON WRRH.SENT_TO_STAGE_ID=WFTS.STAGE_ID AND WR.WF_TEAM_ID=WFTS.WF_TEAM_ID";
                        }
                        // With IncludePlanningTamplate 1, GetPlanningTemplateSQL has already
                        // joined WBS_TASK_RULES as WSD, so joining it again here would repeat the
                        // alias.
                        if ((sRuleQuery.Contains("WSD.PLAN_FINISH_DATE") || sRuleQuery.Contains("WSD.FORECAST_FINISH_DATE") || sRuleQuery.Contains("WSD.ACT_FINISH_DATE")) && iIncludePlanningTamplate != 1)
                        {
                            sJoins = sJoins + " LEFT JOIN WBS_TASK_RULES WSD ON WD.TASK_ID=WSD.TASK_ID AND WD.TASK_REVNO = WSD.TASK_REV_NO";
                        }
                        break;

                    case Shared.Enumerators.Objects.ChangeRequest:
                        // Joins the open routing rows (STATUS 0) of "DCR" runs. The type test sits
                        // in the WF_RH ON clause, so runs of other types with the same OBJECT_ID
                        // still join WR but leave WF_RH NULL.
                        if (sRuleQuery.Contains("WF_RH.SENT_TO"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=CR_MST.CR_ID  LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WR.RUN_ID=WF_RH.RUN_ID AND WR.OBJECT_TYPE = N'DCR' AND WF_RH.STATUS=0";
                        }
                        break;

                    case Shared.Enumerators.Objects.ChangeNote:
                        if (sRuleQuery.Contains("WF_RH.SENT_TO"))
                        {
                            sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DCN_MST.DCN_ID  LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WR.RUN_ID=WF_RH.RUN_ID AND WR.OBJECT_TYPE = N'DCN' AND WF_RH.STATUS=0";
                        }
                        break;
                }

                // Advanced views already received their characteristic join from GetCustomCharSQL.
                // Only other views get the generic CUSTOM_OBJECT_CHAR_DETAILS join here, under the
                // same rule that the highest cached TABLE_ID must be 1 or more.
                if (!IsAdvancedView(eExplorerView))
                {
                    if (!(oDsCustom != null && oDsCustom.Tables.Count != 0) || oDsCustom.Tables[0].Rows.Count == 0)
                    {
                        // A key of -1 makes FillCustomChar read the characteristics of the whole
                        // object type; for BOMs it reads both categories.
                        iResult = FillCustomChar(eObjectType, -1, ref oDsCustom, ref rsErr);
                        if (iResult != 1) throw new Exception(rsErr);
                    }
                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                    {
                        int iMaxTableId = Convert.ToInt32(oDsCustom.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                        if (iMaxTableId >= 1)
                        {
                            switch (eObjectType)
                            {
                                case Shared.Enumerators.Objects.Project:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=OM.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Project;
                                    break;
                                case Shared.Enumerators.Objects.WBS:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=OM.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Project;
                                    break;
                                case Shared.Enumerators.Objects.Document:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Document + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO ";
                                    break;
                                case Shared.Enumerators.Objects.Task:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Task + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO ";
                                    break;
                                case Shared.Enumerators.Objects.ChangeRequest:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=CR_MST.CR_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.ChangeRequest;
                                    break;
                                case Shared.Enumerators.Objects.ChangeNote:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=DCN_MST.DCN_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.ChangeNote;
                                    break;
                                case Shared.Enumerators.Objects.Part:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=PART_MASTER.PART_ID  AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Part;
                                    break;
                                case Shared.Enumerators.Objects.BOM:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=BH.BOM_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + 502;
                                    break;
                                case Shared.Enumerators.Objects.Transmittal:
                                    sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=TM.TRANS_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Shared.Enumerators.Objects.Transmittal;
                                    break;
                            }
                        }
                    }
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetPersonalFolderContents", "FrameWorkTools", "FrameWork");
                }
                catch
                {
                }
                rsErr = oAllErr.Message;
            }
            return iReturn;
        }

        public int GetPersonalFolderRules(Shared.Enumerators.Objects eObjectType, int iPersonalFoderId, ref string sWhere, ref string rsErr)
        {
            int iReturn = -1;
            return iReturn;
        }

        /// <summary>
        /// Reads the characteristic metadata for one object type into oDsCustomChar and, on
        /// success, also stores that DataSet as the shared oDsCustom cache. A positive
        /// iGenoKey_OR_BOMCategory narrows the read to classes linked with that OBJ_TYPE_ID; for
        /// BOMs the value is a category instead. CBS, FactoryOrder and ReportView build no query:
        /// the result is an empty DataSet with no tables, and 1 is returned.
        /// </summary>
        public int FillCustomChar(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, ref DataSet oDsCustomChar, ref string rsErr)
        {
            int iReturn = -1;
            string[] aSql = null;
            StringBuilder sbQuery = null;
            StringBuilder sbBaseQuery = null;
            try
            {
                sbQuery = new StringBuilder();
                sbBaseQuery = new StringBuilder();
                // A new DataSet replaces the caller's before anything is read. GetCustomCharSQL
                // and AppendAddJoins pass ref oDsCustom, so the old cache is dropped here whether
                // or not the read below succeeds.
                oDsCustomChar = new DataSet();

                // DISTINCT runs over characteristic and class, so a characteristic linked through
                // two classes yields two rows, which GetCustomCharSQL later collapses. The leading
                // "*, " is the same marker the explorer queries carry.
                sbBaseQuery.Append("*, SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCCM.CLASS_ID, CCM.TABLE_ID, CCM.DATA_TYPE, CCM.FIELD_SIZE, CCM.DECIMAL_SIZE, CCM.LOV_TYPE ");
                // The left joins go from characteristic to class, to the object-type class link,
                // to the object-type field link; the last supplies FIELD_NAME, the column name
                // GetCustomCharSQL selects. The WHERE on COTCL added below turns these left joins
                // into a filter, so characteristics without a class link for the type are
                // excluded.
                sbBaseQuery.Append(" FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                sbBaseQuery.Append(" LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                sbBaseQuery.Append(" LEFT JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = COTCL.FIELD_OBJECT_TYPE ");

                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Document:
                        sbQuery.Append(sbBaseQuery.ToString());
                        if (iGenoKey_OR_BOMCategory > 0)
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Document + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                        else
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Document + ")");
                        break;
                    case Shared.Enumerators.Objects.Task:
                        sbQuery.Append(sbBaseQuery.ToString());
                        if (iGenoKey_OR_BOMCategory > 0)
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Task + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                        else
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Task + ")");
                        break;
                    case Shared.Enumerators.Objects.Part:
                        sbQuery.Append(sbBaseQuery.ToString());
                        if (iGenoKey_OR_BOMCategory > 0)
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Part + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                        else
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Part + ")");
                        break;
                    // Projects and WBS share the Project characteristic set, matching
                    // GetCustomCharSQL, where both join the project detail table on OM.ORDER_ID.
                    case Shared.Enumerators.Objects.Project:
                    case Shared.Enumerators.Objects.WBS:
                        sbQuery.Append(sbBaseQuery.ToString());
                        if (iGenoKey_OR_BOMCategory > 0)
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Project + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                        else
                            sbQuery.Append("WHERE COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Project);
                        break;
                    // BOMs use the literal object type 502 and are joined to BOM_HDR through
                    // BOM_USAGE_ID = OBJ_TYPE_ID, so the category filter can test BOM_CATEGORY_ID.
                    // A value of 1 or 0 picks that category; other values keep both. The join adds
                    // one row per BOM header, which the DISTINCT of the base query merges.
                    case Shared.Enumerators.Objects.BOM:
                        sbQuery.Append(sbBaseQuery.ToString());
                        sbQuery.Append("INNER JOIN BOM_HDR AS BH ON BH.BOM_USAGE_ID=COTCL.OBJ_TYPE_ID ");
                        sbQuery.Append("WHERE(COTCL.OBJ_TYPE =" + 502 + ")");
                        if (iGenoKey_OR_BOMCategory == 1)
                            sbQuery.Append("AND BOM_CATEGORY_ID=1");
                        else if (iGenoKey_OR_BOMCategory == 0)
                            sbQuery.Append("AND BOM_CATEGORY_ID=0");
                        break;
                    case Shared.Enumerators.Objects.ChangeNote:
                        sbQuery.Append(sbBaseQuery.ToString());
                        if (iGenoKey_OR_BOMCategory > 0)
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.ChangeNote + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                        else
                            sbQuery.Append("WHERE COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.ChangeNote);
                        break;
                    case Shared.Enumerators.Objects.ChangeRequest:
                        sbQuery.Append(sbBaseQuery.ToString());
                        if (iGenoKey_OR_BOMCategory > 0)
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.ChangeRequest + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                        else
                            sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.ChangeRequest + ")");
                        break;
                    // Transmittals use the literal object type 23 and ignore the key.
                    case Shared.Enumerators.Objects.Transmittal:
                        sbQuery.Append(sbBaseQuery.ToString());
                        sbQuery.Append("WHERE (COTCL.OBJ_TYPE = " + 23 + ")");
                        break;
                }

                // Types not handled above leave sbQuery empty, so nothing is read and the method
                // still returns 1 with an empty DataSet.
                if (sbQuery.Length > 0)
                {
                    aSql = new string[1];
                    aSql[0] = sbQuery.ToString();
                    // GetData returns 1 on success. Any other result throws with the message it
                    // put in rsErr, which the catch then logs and returns.
                    if (oTools.GetData(oTools.Native, aSql, ref oDsCustomChar, ref rsErr) != 1) throw new Exception(rsErr);
                    // The cache is updated even when the caller passed its own DataSet variable,
                    // so a direct call also changes what later GetCustomCharSQL calls reuse.
                    oDsCustom = oDsCustomChar;
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "FillCustomChar", "FrameWorkTools", "FrameWork");
                }
                catch
                {
                }
                rsErr = oAllErr.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Adds the WBS_TASK_RULES stage and finish-date columns, with their WSD join, for tasks
        /// only; other types return 1 unchanged. Failures are appended to rsErr without logging.
        /// </summary>
        private int GetPlanningTemplateSQL(Shared.Enumerators.Objects eObjectType, ref string sFields, ref string sJoins, ref string rsErr)
        {
            int iReturn = -1;
            try
            {
                if (eObjectType == Shared.Enumerators.Objects.Task)
                {
                    sFields = sFields + " ,WSD.STAGE_NAME,WSD.FORECAST_FINISH_DATE,WSD.ACT_FINISH_DATE,WSD.PLAN_FINISH_DATE,WSD.RULE_DESCRIPTION ";
                    sJoins = sJoins + " LEFT JOIN WBS_TASK_RULES WSD ON WD.TASK_ID=WSD.TASK_ID AND WD.TASK_REVNO = WSD.TASK_REV_NO";
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                rsErr = rsErr + oAllErr.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// For documents, tasks, change requests, change notes, parts and BOMs, adds CURRENT_STAGE
        /// and CURRENT_USER_NAME from the open routing rows (STATUS 0) of the object's workflow
        /// runs. Runs are matched by type "DOC", "TSK", "DCR", "DCN", "PRT" or "BOM". The _S
        /// aliases keep these joins from clashing with the WR and WRRH joins of AppendAddJoins. An
        /// object with several open routing rows appears once per row; one with none keeps its row
        /// with NULLs.
        /// </summary>
        private int GetCurrentStageSQL(Shared.Enumerators.Objects eObjectType, ref string sFields, ref string sJoins, ref string rsErr)
        {
            int iReturn = -1;
            try
            {
                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Document:
                        sFields = sFields + " ,WTSD_S.STAGE_NAME AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON DOC_INFO.IDOC_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'DOC'  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0  LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                        break;
                    case Shared.Enumerators.Objects.Task:
                        sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON WD.TASK_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'TSK'  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0  LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                        break;
                    case Shared.Enumerators.Objects.ChangeRequest:
                        sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON CR_MST.CR_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'DCR'  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0  LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                        break;
                    case Shared.Enumerators.Objects.ChangeNote:
                        sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON DCN_MST.DCN_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'DCN'  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0  LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                        break;
                    case Shared.Enumerators.Objects.Part:
                        sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON PART_MASTER.PART_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'PRT'  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0  LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                        break;
                    case Shared.Enumerators.Objects.BOM:
                        sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON BOM_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'BOM'  LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0  LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                        break;
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                rsErr = rsErr + oAllErr.Message;
            }
            return iReturn;
        }

        public void GetChildFoldersp(int iFolderId, int iParentId, ref DataSet oDsChd, ref string sErr)
        {
            // The folder and every folder below it (EXPLORER_FOLDER rows), for extending its rule.
            oTools.GetData(oTools.Native, "WITH TREETABLE AS (SELECT * FROM EXPLORER_FOLDER WHERE FOLDER_ID = @p0 UNION ALL " +
                "SELECT EF.* FROM EXPLORER_FOLDER EF INNER JOIN TREETABLE TT ON TT.FOLDER_ID = EF.PARENT_FOLDER_ID) SELECT * FROM TREETABLE", new object[] { iFolderId }, ref oDsChd, ref sErr);
        }

        /// <summary>
        /// Parses a rule WHERE text into rows of a new table (TABLE_PREFIX, PROPERTY_FIELD_NAME,
        /// PROPERTY_COLUMN_NAME, PROPERTY_VALUE) for the known alias prefixes. It handles only
        /// "PREFIX.COLUMN = value" tests joined by And or Or. iPFObjectType 0 uses the prefixes of
        /// the document query and 1 those of the task query; any other value leaves aPrefixes null,
        /// which throws and returns -1. The table is added in finally, so the caller gets it,
        /// possibly partial, even on failure.
        /// </summary>
        private int GetItSplit(string vsIN, int iPFObjectType, ref DataSet oDsPFProperties2Inherit, ref string sErr_GetITSplit)
        {
            int iReturn = -1;
            int iStart = 0;
            int iSpace = 0;
            int iEnd = 0;
            string[] aPrefixes = null;
            string sPrefix = string.Empty;
            string sAnd = " And";
            string sQuoteAnd = "' And";
            string sParenAnd = "')  And";
            string sFieldName = string.Empty;
            string sColumnName = string.Empty;
            string sValue = string.Empty;
            DataRow drNew = null;
            DataRow[] aFound = null;
            DataTable dtProperties = null;
            List<string> lstFields = null;
            int iOr = 0;
            DateTime dtValue = DateTime.Now;
            string sDateFormat = "yyyy/MM/dd";

            try
            {
                oDsPFProperties2Inherit = new DataSet();
                dtProperties = new DataTable();
                dtProperties.Columns.Add("TABLE_PREFIX", typeof(string));
                dtProperties.Columns.Add("PROPERTY_FIELD_NAME", typeof(string));
                dtProperties.Columns.Add("PROPERTY_COLUMN_NAME", typeof(string));
                dtProperties.Columns.Add("PROPERTY_VALUE", typeof(string));
                lstFields = new List<string>();

                // Normalises the text first. Doubled quotes become single. The text "  ,111)  = '"
                // at the end of a CONVERT comparison collapses to " = '", so the column name is
                // followed by " = " like any other test. A double space before And is reduced to
                // one.
                vsIN = vsIN.Replace("''", "'");
                vsIN = vsIN.Replace("  ,111)  = '", " = '");
                vsIN = vsIN.Replace("'  And", "' And");

                if (iPFObjectType == 0)
                {
                    // The status test written as "=3 or =1" is rewritten to the single equality
                    // "DOC_INFO.DOC_STATUS = 1 ", in the spaced form the scanner below expects.
                    if (vsIN.Contains("(DOC_INFO.DOC_STATUS=3 or  DOC_INFO.DOC_STATUS=1)"))
                    {
                        vsIN = vsIN.Replace("(DOC_INFO.DOC_STATUS=3 or  DOC_INFO.DOC_STATUS=1)", "DOC_INFO.DOC_STATUS = 1 ");
                    }
                    aPrefixes = new string[] { "G.", "DOC_INFO.", "CUSTOM_OBJECT_CHAR_DETAILS.", "DOC_CORRESPONDENCE.", "OM.", "WTM.", "ORIGIN." };
                }
                else if (iPFObjectType == 1)
                {
                    // G2 and G3 are both genealogy joins in the task query, so without this
                    // renaming both would yield the column name GENEALOGY_STRING. The new names
                    // keep them apart as TASK_GENEALOGY_STRING and DOC_GENEALOGY_STRING.
                    if (vsIN.Contains("G2.GENEALOGY_STRING"))
                    {
                        vsIN = vsIN.Replace("G2.GENEALOGY_STRING", "G2.TASK_GENEALOGY_STRING");
                    }
                    if (vsIN.Contains("G3.GENEALOGY_STRING"))
                    {
                        vsIN = vsIN.Replace("G3.GENEALOGY_STRING", "G3.DOC_GENEALOGY_STRING");
                    }
                    aPrefixes = new string[] { "G2.", "G3.", "CUSTOM_OBJECT_CHAR_DETAILS.", "OM.", "WD.", "WH.", "PGM.", "OAC.", "WTM." };
                }

                // iStart, iSpace and iEnd restart at 0 for every prefix, so each prefix scans the
                // whole text once, from the start.
                for (int iPrefix = 0; iPrefix < aPrefixes.Length; iPrefix++)
                {
                    sPrefix = aPrefixes[iPrefix];
                    iStart = 0;
                    iSpace = 0;
                    iEnd = 0;
                    while (iStart >= 0)
                    {
                        iStart = vsIN.IndexOf(sPrefix, iStart);
                        // When the prefix is no longer found, continue jumps to the while test,
                        // which sees iStart as -1 and ends the scan for this prefix.
                        if (iStart < 0)
                            continue;

                        // The field name ends at the first space after the prefix, so the parser
                        // needs the form "DOC_INFO.X = v", with one space on each side of "=". If
                        // no space follows, iSpace is -1 and the next check reads the first
                        // character of the text.
                        iSpace = vsIN.IndexOf(" ", iStart + sPrefix.Length, StringComparison.CurrentCultureIgnoreCase);
                        // Only an "=" directly after the space is taken as a property test. Other
                        // operators, such as LIKE, <> or >, are skipped by moving iStart to the
                        // space.
                        if (vsIN.Substring(iSpace + 1, 1) == "=")
                        {
                            // Unquoted value: it runs from two characters after "=" up to the
                            // nearer of the first " And" or " Or" (case-insensitive), or to the
                            // end of the text. Example: "DOC_INFO.DOC_STATUS = 1 And G.GENO_KEY =
                            // 5" gives field DOC_INFO.DOC_STATUS, column DOC_STATUS and value "1",
                            // with iSpace 19 and iEnd 23.
                            if (vsIN.Substring(iSpace + 3, 1) != "'")
                            {
                                iEnd = vsIN.IndexOf(sAnd, iSpace + 3, StringComparison.CurrentCultureIgnoreCase);
                                iOr = vsIN.IndexOf(" Or", iSpace + 3, StringComparison.CurrentCultureIgnoreCase);
                                if (iOr != -1 && (iEnd < 1 || iEnd > iOr)) iEnd = iOr;
                                if (iEnd < 0) iEnd = vsIN.Length;
                                sFieldName = vsIN.Substring(iStart, iSpace - iStart);
                                sValue = vsIN.Substring(iSpace + 3, iEnd - (iSpace + 3));
                            }
                            else if (sPrefix == "ORIGIN.")
                            {
                                // ORIGIN. values are quoted inside parentheses, so they end before
                                // "')  And" or "')  Or", or two characters before the end of the
                                // text.
                                iEnd = vsIN.IndexOf(sParenAnd, iSpace + 4, StringComparison.CurrentCultureIgnoreCase);
                                iOr = vsIN.IndexOf("')  Or", iSpace + 4, StringComparison.CurrentCultureIgnoreCase);
                                if (iOr != -1 && (iEnd < 1 || iEnd > iOr)) iEnd = iOr;
                                if (iEnd < 0)
                                {
                                    iEnd = vsIN.Length - 2;
                                }
                                sFieldName = vsIN.Substring(iStart, iSpace - iStart);
                                sValue = vsIN.Substring(iSpace + 4, iEnd - (iSpace + 4));
                            }
                            else
                            {
                                // Quoted value: it runs from after the opening quote up to the
                                // closing quote before " And" or " Or". When neither follows, the
                                // end is one character before the end of the text, or two when the
                                // text ends with ")". Example: OM.ORDER_NO = 'P1' (18 characters)
                                // gives iSpace 11, a value start of 15, iEnd 17 and the value P1.
                                iEnd = vsIN.IndexOf(sQuoteAnd, iSpace + 4, StringComparison.CurrentCultureIgnoreCase);
                                iOr = vsIN.IndexOf("' Or", iSpace + 4, StringComparison.CurrentCultureIgnoreCase);
                                if (iOr != -1 && (iEnd < 1 || iEnd > iOr)) iEnd = iOr;
                                if (iEnd < 0)
                                {
                                    string sLastChar = vsIN.Substring(vsIN.Length - 1);
                                    if (!sLastChar.Contains(")"))
                                        iEnd = vsIN.Length - 1;
                                    else
                                        iEnd = vsIN.Length - 2;
                                }
                                sFieldName = vsIN.Substring(iStart, iSpace - iStart);
                                sValue = vsIN.Substring(iSpace + 4, iEnd - (iSpace + 4));
                            }

                            // The column is the part after the prefix, so DOC_INFO.DOC_STATUS
                            // gives DOC_STATUS. The scan then resumes at the end of the value.
                            sColumnName = vsIN.Substring(iStart + sPrefix.Length, iSpace - iStart - sPrefix.Length);
                            iStart = iEnd;

                            // lstFields keeps a name even after its row is deleted, so a third
                            // occurrence finds no row and does not add one back.
                            if (lstFields.Contains(sFieldName))
                            {
                                // A property given more than once is not inherited
                                aFound = dtProperties.Select("PROPERTY_FIELD_NAME = '" + sFieldName + "' and TABLE_PREFIX ='" + sPrefix + "'");
                                if (aFound != null && aFound.Length != 0)
                                {
                                    aFound[0].Delete();
                                    dtProperties.AcceptChanges();
                                }
                            }
                            else
                            {
                                lstFields.Add(sFieldName);
                                drNew = dtProperties.NewRow();
                                drNew["TABLE_PREFIX"] = sPrefix;
                                drNew["PROPERTY_FIELD_NAME"] = sFieldName;
                                drNew["PROPERTY_COLUMN_NAME"] = sColumnName;
                                // Dates are reformatted only when the value also parses exactly as
                                // yyyy/MM/dd in the invariant culture; it is then written in
                                // oTools.sLocalDateFormat with en-US formatting. A value that
                                // parses as a date in any other form is kept as written.
                                if (DateTime.TryParse(sValue, out dtValue))
                                {
                                    if (DateTime.TryParseExact(sValue, sDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                                    {
                                        sValue = Convert.ToDateTime(dtValue.ToShortDateString()).ToString(oTools.sLocalDateFormat, CultureInfo.CreateSpecificCulture("en-US"));
                                    }
                                }
                                drNew["PROPERTY_VALUE"] = sValue;
                                dtProperties.Rows.Add(drNew);
                            }
                        }
                        else
                        {
                            // Not an equality: the scan restarts from the space, so the next
                            // IndexOf finds the prefix's next occurrence. If iSpace is -1, this
                            // also ends the scan.
                            iStart = iSpace;
                        }
                    }
                }
                iReturn = 1;
            }
            catch (Exception oAllErr)
            {
                iReturn = -1;
                sErr_GetITSplit = oAllErr.Message;
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetItSplit", "FrameworkTools", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                aPrefixes = null;
                lstFields = null;
                aFound = null;
                try
                {
                    // Adding the table is guarded on its own, so a failure here leaves the DataSet
                    // without the table but does not change the return value.
                    oDsPFProperties2Inherit.Tables.Add(dtProperties);
                    oDsPFProperties2Inherit.AcceptChanges();
                }
                catch
                {
                }
                dtProperties = null;
            }
            return iReturn;
        }

        /// <summary>
        /// Wraps cUtilities.GetObjectExplorerDetails, returning 1 for Success, 0 for NoRecords, and
        /// -1 for any other result or an exception. sFieldList is passed as given, unlike the
        /// page-wise variant, which rebuilds it first. An exception is only logged; this method
        /// does not set sError.
        /// </summary>
        public int GetExplorerObjectDetailsNucleus(int iGenokey, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iReturn = -1;
            try
            {
                eResult = oUtilities.GetObjectExplorerDetails(iGenokey, sFilterCondition, iRowCount, sFieldList, ref oDsExplorer, ref sError);
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iReturn = 1;
                }
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoRecords)
                    iReturn = 0;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetExplorerObjectDetailsNucleus", "", "Explorer");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Starts cUtilities.GetObjectExplorerDetailsAsync and returns nothing. Only an exception
        /// thrown by that call itself is caught and logged here.
        /// </summary>
        public void GetExplorerObjectDetailsNucleusAsync(int iGenokey, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            try
            {
                oUtilities.GetObjectExplorerDetailsAsync(iGenokey, sFilterCondition, iRowCount, sFieldList, ref oDsExplorer, ref sError);
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetExplorerObjectDetailsNucleus", "", "Explorer");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds sFieldList, and may set iRowCount, through GetFieldstoDisplay. It then removes
        /// workflow and other fields for correspondence documents and asks cUtilities for page
        /// iPagewise of the explorer data, with iShowCount. Returns 1, 0 or -1 for Success,
        /// NoRecords and Failure; exceptions are logged.
        /// </summary>
        public int GetExplorerObjectDetailsNucleusPageWise(int iPagewise, int iGenokey, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError, int iShowCount)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iReturn = -1;
            // Fields that do not apply to correspondence levels
            string[] aCorrespondenceExcludedFields = new string[] { ",CURRENT_STAGE_RESOURCES", ",CURRENT_STAGE", ",WF_TEAM_NAME", ",WF_OBJ", ",REF_DOCS", ",SUBMITTAL_REF_NO", ",MAIL_SUBJECT", ",STAGE_ID", ",PLANT_ID", ",AREACODE_ID", ",AREA_CODE", ",AREA_DESCRIPTION", ",SYSTEM_ID", ",SYSTEM_CODE", ",ORDER_SYSTEM_DESCRIPTION", ",EXPECTED_RECEIVE_BACK_DATE", ",IDOC_ID", ",DOC_NO", ",LEVEL_0_0", ",LEVEL_0_1", ",LEVEL_0_2", ",LEVEL_0_3", ",LEVEL_0_4", ",LEVEL_0_5", ",LEVEL_0_6", ",LEVEL_0_7", ",REPLAY_RECEIPT_DATE_DESCRIPTION" };
            string[] aSql = new string[1];
            DataSet dsLevel = new DataSet();
            string sErr = string.Empty;
            try
            {
                // sFieldList comes back rebuilt. For documents, the incoming text is read as view
                // column names; for other types, it is replaced by a fixed list. An iRowCount
                // below 0 becomes 1500 or -1, depending on the view type.
                GetFieldstoDisplay(ref sFieldList, oObjectType, iViewType, ref iRowCount, sCustomCharFields);
                if (oObjectType == Shared.NucleusEnumerators.Nucleus_Objects.Document)
                {
                    // Reads the correspondence flag of the document level for this genealogy key.
                    // The key is an int and is written straight into the SQL.
                    aSql[0] = "*, SELECT GENO_CORRES,CORRESPONDENCE_TYPE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenokey;
                    iReturn = oTools.GetData(oTools.Native, aSql, ref dsLevel, ref sErr);
                    // Only a first row whose GENO_CORRES text is exactly "1" counts. No row, NULL
                    // or any other value keeps the field list unchanged.
                    if (dsLevel != null && dsLevel.Tables.Count > 0 && dsLevel.Tables[0].Rows.Count > 0 && dsLevel.Tables[0].Rows[0]["GENO_CORRES"].ToString().Length > 0 && dsLevel.Tables[0].Rows[0]["GENO_CORRES"].ToString().Equals("1"))
                    {
                        if (sFieldList.Length > 0)
                        {
                            // Replace removes every occurrence of each entry, and each entry
                            // includes its leading comma, so a field standing first in the list,
                            // with no comma before it, stays. Order matters:
                            // ",CURRENT_STAGE_RESOURCES" is listed before ",CURRENT_STAGE", so it
                            // is removed whole rather than leaving "_RESOURCES" behind.
                            foreach (string sExcluded in aCorrespondenceExcludedFields)
                            {
                                if (sFieldList.Contains(sExcluded))
                                {
                                    sFieldList = sFieldList.Replace(sExcluded, "");
                                }
                            }
                        }
                    }
                }
                eResult = oUtilities.GetObjectExplorerDetailsPageWise(iPagewise, iGenokey, sFilterCondition, iRowCount, sFieldList, ref oDsExplorer, ref sError, iShowCount);
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iReturn = 1;
                }
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoRecords)
                    iReturn = 0;
                else if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                    iReturn = -1;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetExplorerObjectDetailsNucleus", "", "Explorer");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Page-wise call without the field-list rebuilding and correspondence filtering of the
        /// method above. sFieldList and iRowCount go to cUtilities as given.
        /// </summary>
        public int GetExplorerObjectDetailsNucleusPageWiseAsync(int iPagewise, int iGenokey, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError, int iShowCount)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iReturn = -1;
            try
            {
                eResult = oUtilities.GetObjectExplorerDetailsPageWiseAsync(iPagewise, iGenokey, sFilterCondition, iRowCount, sFieldList, ref oDsExplorer, ref sError, iShowCount);
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iReturn = 1;
                }
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoRecords)
                    iReturn = 0;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetExplorerObjectDetailsNucleus", "", "Explorer");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Lists a personal folder through cUtilities, passing the page number and whether to
        /// compute a count (bGetCount). Returns 1 for Success, 0 for NoRecords, and -1 otherwise or
        /// on an exception.
        /// </summary>
        public int GetObjectPersonalFolderDetails(int iFolderID, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFiltercondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError, int iPageNumber = 1, bool bGetCount = true)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iReturn = -1;
            try
            {
                eResult = oUtilities.GetObjectPersonalFolderDetails(iFolderID, sFiltercondition, iRowCount, iPageNumber, bGetCount, sFieldList, ref oDsExplorer, ref sError);
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iReturn = 1;
                }
                else if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoRecords)
                    iReturn = 0;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetObjectPersonalFolderDetailsNucleus", "", "Explorer");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Asks cUtilities whether sRuleCriteria is valid for the folder. The verdict comes back in
        /// bSuccess, while the return value only reports Success (1), NoRecords (0) or anything
        /// else (-1).
        /// </summary>
        public int ValidatePersonalFolderRuleCriteria(int iFolderID, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFiltercondition, string sRuleCriteria, int iRowCount, ref bool bSuccess, ref string sError)
        {
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eResult = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iReturn = -1;
            try
            {
                eResult = oUtilities.ValidatePersonalFolderRuleCriteria(iFolderID, sFiltercondition, 0, sRuleCriteria, ref bSuccess, ref sError);
                if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iReturn = 1;
                }
                else if (eResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.NoRecords)
                    iReturn = 0;
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetObjectPersonalFolderDetailsNucleus", "", "Explorer");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Produces the comma list of result column names that the Nucleus calls request, and sets
        /// a row count when the caller passed one below 0: 1500 for the top-row views, -1
        /// otherwise. For documents, the incoming sFields is the user's view columns, translated
        /// name by name. For other types it is replaced by a fixed list per type, plus
        /// current-stage, planning and custom characteristic names where enabled.
        /// </summary>
        public int GetFieldstoDisplay(ref string sFields, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, int iViewType, ref int iRowCount, string sCustomCharFields)
        {
            int iReturn = -1;
            bool bTopRows = IsTopRowsView(iViewType);

            // Cleared up front for every type except documents, whose incoming value is still
            // needed as the view column list. A Nucleus type not handled below therefore gets an
            // empty list.
            if (oObjectType != Shared.NucleusEnumerators.Nucleus_Objects.Document)
            {
                sFields = string.Empty;
            }

            try
            {
                switch (oObjectType)
                {
                    case Shared.NucleusEnumerators.Nucleus_Objects.Document:
                        {
                            string sViewColumns = string.Empty;
                            string sCustomFields = string.Empty;
                            // The view column list is saved and sFields is rebuilt from scratch.
                            // With no view columns the document list stays empty, because
                            // sCustomFields can only be filled by the loop.
                            sViewColumns = sFields;
                            sFields = string.Empty;
                            if (sViewColumns.Length > 0)
                            {
                                string sField = string.Empty;
                                string[] aColumns = sViewColumns.Split(new char[] { ',' });
                                for (int iCol = 0; iCol < aColumns.Length; iCol++)
                                {
                                    sField = string.Empty;
                                    // As in GetObjectTypeSQL, the switch tests the untrimmed
                                    // upper-cased name, so a name with spaces around it goes to
                                    // default.
                                    switch (aColumns[iCol].ToUpper())
                                    {
                                        // These names are dropped. OBJECT, LEVEL_NUMBER, SHORTCUT,
                                        // OBJECT_KEY, IMAGE_INDEX, DETAILS and DOC_VIEW come back
                                        // through the fixed tail; ITEM_ID and ITEM_NO appear only
                                        // when IDOC_ID or DOC_NO is requested.
                                        case "ITEM_NO":
                                        case "ITEM_ID":
                                        case "OBJECT":
                                        case "LEVEL_NUMBER":
                                        case "SHORTCUT":
                                        case "OBJECT_KEY":
                                        case "IMAGE_INDEX":
                                        case "DETAILS":
                                        case "DOC_VIEW":
                                        case "ADDED_BY_USER":
                                        case "READ_STATUS":
                                            break;
                                        case "WF_OBJ":
                                            sField = "WF_OBJ";
                                            break;
                                        case "CURRENT_STAGE_RESOURCES":
                                            sField = "CURRENT_STAGE_RESOURCES ";
                                            break;
                                        case "CURRENT_STAGE":
                                            sField = "CURRENT_STAGE";
                                            break;
                                        case "STAGE_ID":
                                            sField = "STAGE_ID";
                                            break;
                                        case "WF_TEAM_NAME":
                                            sField = "WF_TEAM_NAME";
                                            break;
                                        case "TRANS_REF_NO":
                                        case "TRANS_CREATED_ON":
                                        case "TRANS_RELEASED_ON":
                                        case "TRANSMITTAL_TYPE_CODE":
                                            break;
                                        // IDOC_ID and DOC_NO become ITEM_ID and ITEM_NO, the
                                        // aliases GetObjectTypeSQL gives them.
                                        case "IDOC_ID":
                                            sField = "ITEM_ID";
                                            break;
                                        case "DOC_NO":
                                            sField = "ITEM_NO";
                                            break;
                                        case "USER_REV_NO_INDEX":
                                        case "USER_REV_SERIES_ID":
                                        case "REV_NO_VALUE":
                                        case "INT_REV_NO":
                                        case "LAST_EDITED_BY":
                                        case "APR_REQ_CODE":
                                        case "OBSOLETE_BY":
                                        case "OBSOLETE_ON":
                                        case "CREATED_BY":
                                        case "ASSOCIATION_STATUS":
                                        case "RELEASED_BY":
                                        case "EXT_AGENCY_TRN_RCPT_DATE":
                                        case "FILE_ID":
                                        case "ORDER_ID":
                                        case "ORDER_NO":
                                        case "DOC_TYPE":
                                        case "ORIGINAL_F_NAME":
                                        case "VAULT_PATH":
                                        case "SERVER_ID":
                                        case "IS_ENCRYPTED":
                                        case "TN_STATUS":
                                        case "TN_FILE_PATH":
                                        case "GENEALOGY_STRING":
                                        case "GENO_KEY":
                                        case "REPLAY_EXPECTED_FROM":
                                        case "TO_BE_REPLIED_BY":
                                        case "MAIL_FROM":
                                        case "MAIL_TO":
                                        case "TRANS_REF_NO_CT":
                                        case "CREATED_ON_CT":
                                        case "RELEASED_ON_CT":
                                        case "TRANS_TYPE_CODE_CT":
                                            sField = aColumns[iCol].ToUpper().Trim();
                                            break;
                                        case "ORDER_DESCRIPTION":
                                        case "ORDER_NAME":
                                            sField = "ORDER_NAME";
                                            break;
                                        // These columns keep their own names here; the CONVERT and
                                        // CASE wrappers of GetObjectTypeSQL are not applied on
                                        // this path.
                                        case "CREATED_ON":
                                        case "RELEASED_ON":
                                        case "LAST_EDITED_ON":
                                        case "RECIVE_BACK_ON":
                                        case "EXPECTED_RCPT_DATE":
                                        case "EXPECTED_REPLY_DATE":
                                        case "EXPECTED_REPLY_RECEIPT_DATE":
                                        case "AGEING_DAYS_PRIORITY":
                                        case "LETTER_DATE":
                                        case "CORR_ISSUE_DATE":
                                        case "CORR_RECEIPT_DATE":
                                        case "REPLAY_RECEIPT_DATE":
                                        case "SHEET_NO":
                                        case "VERSION_NO":
                                        case "NO_OF_SHEETS":
                                        case "PERCENTAGE_COMPLETED_DOC":
                                        case "CLIENT_REF":
                                        case "CLIENT_DOC_NO":
                                        case "VENDOR_DOC_NO":
                                        case "APP_STAT_CODE":
                                        case "EXT_AGENCY_TRN_NO":
                                        case "INT_APPR_STATUS_CODE":
                                            sField = aColumns[iCol].ToUpper();
                                            break;
                                        case "ITEM_DESCR":
                                            sField = "ITEM_DESCR";
                                            break;
                                        case "ORDER_SHORT_DESCRIPTION":
                                        case "ORDER_DESC":
                                            sField = "ORDER_DESC";
                                            break;
                                        case "ATTACHMENTS":
                                            sField = "ATTACHMENTS";
                                            break;
                                        case "FILE_ICONS":
                                            sField = "FILE_ICONS";
                                            break;
                                        case "REFERRED_DOC_COUNT":
                                            sField = "REFERRED_DOC_COUNT";
                                            break;
                                        case "USER_REV_NO_VALUE":
                                            sField = "USER_REV_NO_VALUE";
                                            break;
                                        case "FILE_TYPE":
                                            sField = "FILE_TYPE";
                                            break;
                                        case "COUT_STATUS":
                                            sField = "COUT_STATUS";
                                            break;
                                        case "COUT_ON":
                                            sField = "COUT_ON";
                                            break;
                                        case "PROJECT_GENEALOGY":
                                            sField = "PROJECT_GENEALOGY";
                                            break;
                                        case "DOC_STATUS":
                                            sField = "DOC_STATUS";
                                            break;
                                        case "STATUS_DESC":
                                            sField = "STATUS_DESC";
                                            break;
                                        case "SHEET_SIZE":
                                            sField = "SHEET_SIZE";
                                            break;
                                        case "SHEET_SIZE_VAL":
                                            sField = "SHEET_SIZE_VAL";
                                            break;
                                        case "IS_PUBLISHED":
                                            sField = "IS_PUBLISHED";
                                            break;
                                        case "DESCRIPTION":
                                            sField = "DESCRIPTION";
                                            break;
                                        case "CLIENT_CODE":
                                            sField = "CLIENT_CODE";
                                            break;
                                        case "DOC_BRAND":
                                            sField = "DOC_BRAND";
                                            break;
                                        case "REPLY_REQUIRED":
                                            sField = "REPLY_REQUIRED";
                                            break;
                                        case "SYSTEM_CODE_DESCRIPTION":
                                            sField = "SYSTEM_CODE_DESCRIPTION";
                                            break;
                                        case "SYSTEM_DESCRIPTION":
                                            sField = "SYSTEM_DESCRIPTION";
                                            break;
                                        default:
                                            // Here CHAR_ names must also pass IsColumnName before
                                            // they are collected, unlike in GetObjectTypeSQL. They
                                            // are placed after the fixed tail and the stage
                                            // columns.
                                            if (aColumns[iCol].ToUpper().Trim().StartsWith("CHAR_"))
                                            {
                                                if (!IsColumnName(aColumns[iCol].ToUpper().Trim()))
                                                    break;
                                                if (sCustomFields.Length > 0)
                                                    sCustomFields = sCustomFields + "," + aColumns[iCol].ToUpper().Trim();
                                                else
                                                    sCustomFields = aColumns[iCol].ToUpper().Trim();
                                            }
                                            else if (IsColumnName(aColumns[iCol].ToUpper().Trim()))
                                                sField = aColumns[iCol].ToUpper().Trim();
                                            break;
                                    }
                                    if (sField.Trim().Length > 0)
                                        sFields = sFields + sField + ",";
                                }
                                // Closes the list. The loop left a trailing comma after every
                                // field, so the tail starts right after it.
                                sFields = sFields + "OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,IMAGE_INDEX,DETAILS,DOC_VIEW";
                            }
                            // Current-stage names are added only when the view produced a list, so
                            // they never start an otherwise empty list.
                            if (IncludeCurrentStage == 1)
                            {
                                if (sFields.Length > 0)
                                {
                                    sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                                }
                            }
                            if (sCustomFields.Length > 0)
                            {
                                sFields = sFields + "," + sCustomFields;
                            }
                            // When the caller gives no row count, the top-row views get 1500. The
                            // other views get -1 and an emptied field list, so they send no field
                            // list at all.
                            if (iRowCount < 0)
                            {
                                if (bTopRows)
                                {
                                    iRowCount = 1500;
                                }
                                else
                                {
                                    iRowCount = -1;
                                    sFields = string.Empty;
                                }
                            }
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.Project:
                        // Some source columns appear twice under a second name (LAST_EDITED_ON AS
                        // LAST_MODIFIED, PROJECT_ENQUIRY AS PROJECT_ENQUIRY_DESC). Custom
                        // characteristic names are appended exactly as given in sCustomCharFields.
                        sFields = "ITEM_ID,ITEM_NO, ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY, COUT_STATUS,LAST_EDITED_ON,LAST_EDITED_ON AS LAST_MODIFIED,ORDER_SHORT_DESCRIPTION,TOTAL_PERCENT, ORDER_STATUS,PROJECT_MANAGER,START_DATE,END_DATE,CUSTOMER,CUSTOEMR_NAME,PROJECT_GENEALOGY,PROJECT_ENQUIRY,PROJECT_ENQUIRY AS PROJECT_ENQUIRY_DESC,ORDER_TYPE_DESC";
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        // Every non-document type follows the same rule: a row count below 0
                        // becomes 1500 for the top-row views and -1 otherwise, and an explicit
                        // count is kept.
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.WBS:
                        sFields = "ITEM_ID,ITEM_NO, ITEM_DESCR ,TOTAL_PERCENT,OBJECT, LEVEL_NUMBER,SHORTCUT,OBJECT_KEY, COUT_STATUS, LAST_EDITED_ON,LAST_EDITED_ON AS LAST_MODIFIED, PROJECT_GENEALOGY,PROJECT_ID,ORDER_DESC,CUSTOEMR_NAME,PROJECT_MANAGER ,ISSUE_LEVEL,  ISSUE_STATUS,START_DATE,REMARKS";
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.ChangeRequest:
                        sFields = "ITEM_ID,ITEM_NO,  ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,RAISED_ON,RAISED_BY AS RAISED_BY1,  LAST_EDITED_ON,RAISED_BY,REMARKS,CATEGORY_DESCR,  CR_STATUS";
                        if (iIncludeCurrentStage == 1)
                        {
                            sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                        }
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.ChangeNote:
                        sFields = "ITEM_ID,ITEM_NO,  ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,RAISED_ON,LAST_EDITED_ON,  CN_STATUS,RAISED_BY,CR_REF_NO,REMARKS,CR_STATUS";
                        if (iIncludeCurrentStage == 1)
                        {
                            sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                        }
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.CBS:
                        sFields = " ITEM_ID, ITEM_NO, ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT ,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON ";
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.FactoryOrder:
                        sFields = "ITEM_ID, ITEM_NO,  ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT , OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  CREATED_BY, RELEASED_BY,RELEASED_ON,FO_STATUS ";
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.Part:
                        sFields = " ITEM_ID, ITEM_NO, ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT, OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  PART_LONG_DESC,PLANT_DESC,GENEALOGY_STRING,EXTERNAL_REV_NO,UOM,SOURCE_NAME,PART_TYPE_CODE,  PART_STATUS,OLD_PART_NO,END_OF_LIFE,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,SHAPE_DESC, SHAPE_CODE, IS_UNDER_REV,  IS_DESIGN_DRIVEN,IS_CONFIGURABLE,IS_APPROVAL_REQD,IS_CIR_REF_REQD,IS_ASSEMBLY,IS_WF_REQD,  CREATED_BY,CREATED_ON, LAST_EDITED_BY,APPROVED_BY, APPROVED_ON ,REJECTED_BY,REJECTED_ON,  RELEASED_BY,RELEASED_ON ,REVISED_BY,REVISED_ON,OBSOLETED_BY,OBSOLETED_ON  ,LINK_REFER,LINK_DOC ,REFER_DOC,IMAGE_INDEX ,ERP_STATUS, ERP_STATUS_DESC ";
                        if (iIncludeCurrentStage == 1)
                        {
                            sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                        }
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.BOM:
                        // BOM_ERP_STATUS_DESC is produced here as a copy of BOM_ERP_STATUS under
                        // that alias.
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY ,COUT_STATUS, LAST_EDITED_ON,PART_NO,PART_DESC,PLANT_DESC,BOM_USAGE,BOM_GROUP,EXTERNAL_REV_NO,IMAGE_INDEX, BOM_STATUS,BOM_TYPE,BOM_ALT,CREATED_BY,CREATED_ON,APPROVED_BY,APPROVED_ON,RELEASED_BY,RELEASED_ON, BOM_ERP_STATUS,BOM_ERP_STATUS AS BOM_ERP_STATUS_DESC ";
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        if (iIncludeCurrentStage == 1)
                        {
                            sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                        }
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.Task:
                        // The task date columns are converted to DATETIME here, with the same
                        // double CONVERT the SQL builders use.
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT,  OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,ORDER_ID,  ORDER_DESC,STATUS,WF_TEAM_ID,IS_SUMMARY,TASK_LEVEL,IS_DOCUMENTTASK, TASK_CODE,WBS_REF_NO,WBS_NAME,WBS_ID,WBS_STATUS,  CONVERT(DATETIME,CONVERT(VARCHAR, FORECAST_START_DATE ,106)) AS FORECAST_START_DATE,CONVERT(DATETIME,CONVERT(VARCHAR, FORECAST_FINISH_DATE ,106)) AS FORECAST_FINISH_DATE,PERCENT_COMPLETED,WORK_PERCENT,PLANNED_PERCENT, CONVERT(DATETIME,CONVERT(VARCHAR, ACT_START_DATE ,106)) AS  ACT_START_DATE,CONVERT(DATETIME,CONVERT(VARCHAR, ACT_FINISH_DATE ,106)) AS  ACT_FINISH_DATE,TASK_GENEALOGY,GENO_KEY,  AREA_CODE,AREA_DESCRIPTION,TASK_REVNO,DOC_NO,SHEET_NO,DOC_GENEALOGY,  VENDOR_DOC_NO,CLIENT_DOC_NO,BUDGETED_DURATION,PART_GENEALOGY,  GROUP_DESC,ORIGIN_TYPE,ORIGIN_NAME,APP_STATUS_CODE,APP_REQ_DESCRIPTION,RECIVE_BACK_ON,CONVERT(DATETIME,CONVERT(VARCHAR, INTR_START_DATE ,106)) AS  INTR_START_DATE,CONVERT(DATETIME,CONVERT(VARCHAR, INTR_FINISH_DATE ,106)) AS INTR_FINISH_DATE,  PRIORITY, IS_MILESTONE,IS_CUST_SCH,CUST_WEIGHTAGE,REMARKS,WF_TEAM_NAME,  BUDGETED_COST,CONVERT(DATETIME,CONVERT(VARCHAR, BASELINE_START_DATE ,106)) AS  BASELINE_START_DATE,CONVERT(DATETIME,CONVERT(VARCHAR, BASELINE_FINISH_DATE ,106)) AS  BASELINE_FINISH_DATE,APPROVED_BY,CONVERT(DATETIME,CONVERT(VARCHAR, DOC_CREATED_ON ,106)) AS DOC_CREATED_ON,  CONVERT(DATETIME,CONVERT(VARCHAR, ACT_START_DATE_MANUAL ,106)) AS ACT_START_DATE_MANUAL,CONVERT(DATETIME,CONVERT(VARCHAR, ACT_FINISH_DATE_MANUAL ,106)) AS ACT_FINISH_DATE_MANUAL,CONVERT(DATETIME,CONVERT(VARCHAR, NEXT_MAND_DATE ,106)) AS NEXT_MAND_DATE,TASK_STATUS,ITEM_SLNO,FORECAST_PERCENT";
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        if (iIncludeCurrentStage == 1)
                        {
                            sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                        }
                        // Requests the planning template columns, the WBS_TASK_RULES data that
                        // GetPlanningTemplateSQL adds, under RULE_ names.
                        if (iIncludePlanningTamplate == 1)
                        {
                            sFields = sFields + ",STAGE_NAME,CONVERT(DATETIME,CONVERT(VARCHAR, RULE_FORECAST_FINISH_DATE ,106)) AS  RULE_FORECAST_FINISH_DATE,CONVERT(DATETIME,CONVERT(VARCHAR, RULE_ACT_FINISH_DATE ,106)) AS RULE_ACT_FINISH_DATE, CONVERT(DATETIME,CONVERT(VARCHAR, RULE_PLAN_FINISH_DATE ,106)) AS RULE_PLAN_FINISH_DATE,RULE_DESCRIPTION";
                        }
                        if (sCustomCharFields.Length > 0)
                        {
                            sFields = sFields + "," + sCustomCharFields;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.Transmittal:
                        // [TO] keeps its brackets because TO is a reserved word in SQL Server.
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT ,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  TRANS_CATEGORY ,TRANS_TYPE_DESC,STATUS_DESC,[TO],CC,DL,TRANS_DESC,CREATED_BY,CREATED_ON,RELEASED_BY,RELEASED_ON,STATUS";
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;

                    case Shared.NucleusEnumerators.Nucleus_Objects.ReportView:
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,LAST_MODIFIED";
                        if (iRowCount < 0)
                        {
                            iRowCount = bTopRows ? 1500 : -1;
                        }
                        break;
                }
            }
            catch (Exception oAllErr)
            {
                try
                {
                    oTools.ErrorLog(oAllErr.ToString(), oAllErr.Message, "GetFieldstoDisplay", "", "FameWork");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Nested inside FrameworkTools, so other code refers to it as
        /// FrameworkTools.ShowPFContentsMode. The explicit values 0 to 3 are what a cast from int
        /// yields.
        /// </summary>
        public enum ShowPFContentsMode : int
        {
            ShowBoth = 0,
            ShowManual = 1,
            ShowRuleBased = 2,
            HideAll = 3,
        }
    }
}
