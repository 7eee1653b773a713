/*
 * Builds the comma-separated list of columns an explorer view must fetch. It starts from the
 * caller's selected column names and adds the names that each object type, document sub-tab and
 * workflow criterion needs. The single method edits the list in place through a ref string. It
 * first wraps the list in commas so that whole names can be matched. It then either rebuilds the
 * list from a fixed set (change-request documents) or appends each missing name followed by a
 * comma. On every exit path it strips the wrapper commas again. It returns 1 on success and -1
 * after showing and logging an exception, using oTools from the rest of the form for the caption
 * and the error log.
 */
#region NameSpaces

using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Collections.Generic;
using Shared;
using Managers = Shared;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.XtraPivotGrid;
using Nucleus.Model;
#endregion
namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, Shared.IExplorer
    {
        /// <summary>
        /// This Method Will Returns Some Mandatory Columns According To Module
        /// </summary>
        private int CheckMandatoryColsAvailability(int iObjectType, int iObjSubType, int iCriteriaId, ref string sColsList)
        {
            // Returns 1 when the list was built and -1 when an exception was caught. In both cases
            // the finally block below has already trimmed sColsList before the caller sees it, so
            // a -1 result may still carry a partly extended list.
            try
            {
                // Puts a comma at the start so every name, the first included, is bounded by
                // commas and can be matched as a whole with Contains(",NAME,"). Without it a
                // leading "ITEM_ID,..." would not match ",ITEM_ID," and would be appended a second
                // time. Bounding also keeps ",ITEM_NO," from matching inside ",MAIN_ITEM_NO,". An
                // empty string becomes just ",".
                if (sColsList.Length == 0 || (sColsList.Length > 0 && !sColsList.Substring(0, 1).Equals(","))) sColsList = "," + sColsList;
                // Adds the closing comma, so "ITEM_ID" is now ",ITEM_ID,". An empty input already
                // became "," above and is left as it is. Every later append writes NAME followed
                // by a comma, which keeps this trailing-comma rule true for the next Contains
                // test.
                if (sColsList.Length > 0 && !sColsList.Substring(sColsList.Length - 1, 1).Equals(",")) sColsList = sColsList + ",";
                // Change-request documents take a separate path. The list is rebuilt from the
                // fixed names below, and the method returns before any of the shared appends
                // further down run.
                if (iObjectType == (int)ObjectType.Document && iObjSubType == (int)Wrench.Global.DocTabs.ChangeRequest)
                {
                    string sMandatoryCols = "FILE_TYPE,ORIGINAL_F_NAME,ASSO_ITEM_TYPE,ASSO_TYPE,ASSO_TYPE_DESC,ASSO_ITEM_NAME,ASSO_ITEM_NO,DELETED_BY,DELETED_ON,DOC_TYPE,INT_REV_NO,VERSION_NO,OBJECT_ID,OBJECT_TYPE,DELETED_BY_USER,ITEM_ID";
                    // Splitting the comma-wrapped caller list gives empty strings at both ends, so
                    // ",DOC_NO," yields "", "DOC_NO", "". These empty entries never equal a
                    // mandatory name and so never reach the result.
                    string[] sMandatoryColsList = sMandatoryCols.Split(',');
                    string[] sPreSelectedList = sColsList.Split(',');
                    List<string> listOfFields = new List<string>();
                    // For each of the 16 fixed names, the inner loop compares it case-sensitively
                    // with every caller entry. It adds the name once per match, or once if there
                    // is no match, so a name the caller listed twice appears twice. The result
                    // holds only the fixed names in their fixed order, and caller names outside
                    // the set are not carried over. Example: ",DOC_NO,ITEM_ID," gives the 16 names
                    // from FILE_TYPE to ITEM_ID, with DOC_NO absent.
                    for (int i = 0; i < sMandatoryColsList.Length; i++)
                    {
                        bool bFound = false;
                        for (int j = 0; j < sPreSelectedList.Length; j++)
                        {
                            if (sPreSelectedList[j].Equals(sMandatoryColsList[i]))
                            {
                                listOfFields.Add(sMandatoryColsList[i]);
                                bFound = true;
                            }
                        }

                        if (!bFound)
                        {
                            listOfFields.Add(sMandatoryColsList[i]);
                        }
                    }
                    // Join writes no leading or trailing comma, so the finally block finds nothing
                    // to trim on this path.
                    sColsList = string.Join(",", listOfFields);
                    return 1;
                }
                // These seven names are appended for every object type that gets past the
                // change-request check. That includes Correspondence, which returns further down,
                // and any type with no branch below. Example: an empty list becomes
                // ",ITEM_ID,ITEM_NO,ITEM_DESCR,SHORTCUT,LEVEL_NUMBER,OBJECT,OBJECT_KEY,", then
                // loses its outer commas in finally. Matching is exact, so "item_id" or " ITEM_ID"
                // does not count and ITEM_ID is appended.
                if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                if (!sColsList.Contains(",ITEM_NO,")) { sColsList = sColsList + "ITEM_NO,"; }
                if (!sColsList.Contains(",ITEM_DESCR,")) { sColsList = sColsList + "ITEM_DESCR,"; }
                if (!sColsList.Contains(",SHORTCUT,")) { sColsList = sColsList + "SHORTCUT,"; }
                if (!sColsList.Contains(",LEVEL_NUMBER,")) { sColsList = sColsList + "LEVEL_NUMBER,"; }
                if (!sColsList.Contains(",OBJECT,")) { sColsList = sColsList + "OBJECT,"; }
                if (!sColsList.Contains(",OBJECT_KEY,")) { sColsList = sColsList + "OBJECT_KEY,"; }
                // Documents on sub-tabs other than change request get file, revision, status,
                // check-out and genealogy columns. The blocks after these appends add more
                // according to the workflow criterion and the sub-tab.
                if (iObjectType == (int)ObjectType.Document)
                {
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (!sColsList.Contains(",INT_REV_NO,")) { sColsList = sColsList + "INT_REV_NO,"; }
                    if (!sColsList.Contains(",VERSION_NO,")) { sColsList = sColsList + "VERSION_NO,"; }
                    if (!sColsList.Contains(",ITEM_NO,")) { sColsList = sColsList + "ITEM_NO,"; }
                    if (!sColsList.Contains(",ATTACHMENTS,")) { sColsList = sColsList + "ATTACHMENTS,"; }
                    if (!sColsList.Contains(",ORIGINAL_F_NAME,")) { sColsList = sColsList + "ORIGINAL_F_NAME,"; }
                    if (!sColsList.Contains(",FILE_ICONS,")) { sColsList = sColsList + "FILE_ICONS,"; }
                    if (!sColsList.Contains(",FILE_ID,")) { sColsList = sColsList + "FILE_ID,"; }
                    if (!sColsList.Contains(",FILE_COMPOSITION,")) { sColsList = sColsList + "FILE_COMPOSITION,"; }
                    if (!sColsList.Contains(",CREATED_ON,")) { sColsList = sColsList + "CREATED_ON,"; }
                    if (!sColsList.Contains(",CREATED_BY,")) { sColsList = sColsList + "CREATED_BY,"; }
                    if (!sColsList.Contains(",DOC_STATUS,")) { sColsList = sColsList + "DOC_STATUS,"; }
                    if (!sColsList.Contains(",ORDER_ID,")) { sColsList = sColsList + "ORDER_ID,"; }
                    if (!sColsList.Contains(",GENO_KEY,")) { sColsList = sColsList + "GENO_KEY,"; }
                    if (!sColsList.Contains(",COUT_STATUS,")) { sColsList = sColsList + "COUT_STATUS,"; }
                    if (!sColsList.Contains(",ASSOCIATION_STATUS,")) { sColsList = sColsList + "ASSOCIATION_STATUS,"; }
                    if (!sColsList.Contains(",DOC_TYPE,")) { sColsList = sColsList + "DOC_TYPE,"; }
                    if (!sColsList.Contains(",REFERRED_DOC_COUNT,")) { sColsList = sColsList + "REFERRED_DOC_COUNT,"; }
                    if (!sColsList.Contains(",XREF_COUNT,")) { sColsList = sColsList + "XREF_COUNT,"; }
                    if (!sColsList.Contains(",GENEALOGY_STRING,")) { sColsList = sColsList + "GENEALOGY_STRING,"; }
                    if (!sColsList.Contains(",REV_NO_VALUE,")) { sColsList = sColsList + "REV_NO_VALUE,"; }
                    // The criterion checks compare WF_CRITERIA values numerically, so which
                    // columns are added depends on the declared order of that enum, and reordering
                    // its members changes the result. MYPENDINGLIST, and every value up to and
                    // including ALLRECIEVED, add nothing in this block.
                    if (iCriteriaId != (int)Wrench.Global.WF_CRITERIA.MYPENDINGLIST)
                    {
                        if (iCriteriaId > (int)Wrench.Global.WF_CRITERIA.ALLRECIEVED)
                        {
                            // The equality test runs before the range test. ALLSENTNOTIFICATIONS
                            // therefore gets LETTER_DATE alone, wherever its value falls relative
                            // to ALLRECIEVEDAPPROVAL.
                            if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.ALLSENTNOTIFICATIONS)
                            {
                                if (!sColsList.Contains(",LETTER_DATE,")) { sColsList = sColsList + "LETTER_DATE,"; }
                            }
                            else if (iCriteriaId > (int)Wrench.Global.WF_CRITERIA.ALLRECIEVEDAPPROVAL)
                            {
                                if (!sColsList.Contains(",CORR_ISSUE_DATE,")) { sColsList = sColsList + "CORR_ISSUE_DATE,"; }

                            }
                            else if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.OVERDUE)
                            {
                                // OVERDUE reaches this branch only when its value lies above
                                // ALLRECIEVED and not above ALLRECIEVEDAPPROVAL, because higher
                                // values are taken by the CORR_ISSUE_DATE branch first.
                                if (!sColsList.Contains(",FIRST_REPLIED_BY,")) { sColsList = sColsList + "FIRST_REPLIED_BY,"; }
                                if (!sColsList.Contains(",FIRST_REPLIED_ON,")) { sColsList = sColsList + "FIRST_REPLIED_ON,"; }
                            }
                        }
                    }
                    // This test is separate from the range block above, so one criterion can
                    // collect columns from both. The MYCORRESPONDANCES and MBOX additions exclude
                    // each other.
                    if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.MYCORRESPONDANCES)
                    {
                        if (!sColsList.Contains(",OPERATION_TYPE,")) { sColsList = sColsList + "OPERATION_TYPE,"; }
                        if (!sColsList.Contains(",OBJECT_ID,")) { sColsList = sColsList + "OBJECT_ID,"; }
                        if (!sColsList.Contains(",RUN_ID,")) { sColsList = sColsList + "RUN_ID,"; }
                        if (!sColsList.Contains(",ROUTING_ID,")) { sColsList = sColsList + "ROUTING_ID,"; }
                        if (!sColsList.Contains(",SENT_DATE,")) { sColsList = sColsList + "SENT_DATE,"; }
                    }
                    else if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.MBOX)
                    {
                        if (!sColsList.Contains(",TRACK_MAIL,")) { sColsList = sColsList + "TRACK_MAIL,"; }
                    }
                    // The sub-tab groups are tested on iObjSubType alone, so their columns are
                    // added on top of whatever the criterion contributed.
                    if (iObjSubType == (int)Wrench.Global.DocTabs.MasterDocList || iObjSubType == (int)Wrench.Global.DocTabs.Comm || iObjSubType == (int)Wrench.Global.DocTabs.Hyperlink || iObjSubType == (int)Wrench.Global.DocTabs.MasLink)
                    {
                        if (!sColsList.Contains(",ATTACHMENT_IDOC_ID,")) { sColsList = sColsList + "ATTACHMENT_IDOC_ID,"; }
                        if (!sColsList.Contains(",ATTACHMENT_FILE_ID,")) { sColsList = sColsList + "ATTACHMENT_FILE_ID,"; }
                        if (!sColsList.Contains(",ASSO_ID,")) { sColsList = sColsList + "ASSO_ID,"; }
                        if (!sColsList.Contains(",SHEET_NO,")) { sColsList = sColsList + "SHEET_NO,"; }
                    }
                    // ASSO_ID is also in the previous group. The Contains test keeps it from being
                    // listed twice if both groups ever match.
                    if (iObjSubType == (int)Wrench.Global.DocTabs.EmailList || iObjSubType == (int)Wrench.Global.DocTabs.TransmittalList || iObjSubType == (int)Wrench.Global.DocTabs.CorrespondenceList)
                    {
                        if (!sColsList.Contains(",MAIN_DOC_DOC_NO,")) { sColsList = sColsList + "MAIN_DOC_DOC_NO,"; }
                        if (!sColsList.Contains(",MAIN_DOC_SHEET_NO,")) { sColsList = sColsList + "MAIN_DOC_SHEET_NO,"; }
                        if (!sColsList.Contains(",MAIN_DOC_IDOC_ID,")) { sColsList = sColsList + "MAIN_DOC_IDOC_ID,"; }
                        if (!sColsList.Contains(",ASSO_ID,")) { sColsList = sColsList + "ASSO_ID,"; }


                    }
                }
                else if (iObjectType == (int)ObjectType.Wbs)
                {
                    if (!sColsList.Contains(",WBS_ID,")) { sColsList = sColsList + "WBS_ID,"; }
                    if (!sColsList.Contains(",ITEM_SLNO,")) { sColsList = sColsList + "ITEM_SLNO,"; }
                    if (!sColsList.Contains(",ORDER_ID,")) { sColsList = sColsList + "ORDER_ID,"; }
                    if (!sColsList.Contains(",STATUS,")) { sColsList = sColsList + "STATUS,"; }
                    if (!sColsList.Contains(",ORDER_DESC,")) { sColsList = sColsList + "ORDER_DESC,"; }
                    if (!sColsList.Contains(",REMAINING_QUANTITY,")) { sColsList = sColsList + "REMAINING_QUANTITY,"; }
                    if (!sColsList.Contains(",WBS_STATUS,")) { sColsList = sColsList + "WBS_STATUS,"; }
                    if (!sColsList.Contains(",IS_DOCUMENTTASK,")) { sColsList = sColsList + "IS_DOCUMENTTASK,"; }
                    if (!sColsList.Contains(",IS_MILESTONE,")) { sColsList = sColsList + "IS_MILESTONE,"; }
                    if (!sColsList.Contains(",IS_CUST_SCH,")) { sColsList = sColsList + "IS_CUST_SCH,"; }
                    if (!sColsList.Contains(",IS_SUMMARY,")) { sColsList = sColsList + "IS_SUMMARY,"; }
                    if (!sColsList.Contains(",WBS_LEVEL_STRING,")) { sColsList = sColsList + "WBS_LEVEL_STRING,"; }
                    // Every criterion except MYMAILS adds LAST_EDITED_ON, and MYWFTASKS also adds
                    // the routing, run and stage identifiers. MYMAILS takes the else branch, which
                    // adds object, run, routing and send columns plus LAST_EDITED_ON.
                    if (iCriteriaId != (int)Wrench.Global.WF_CRITERIA.MYMAILS)
                    {
                        if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                        if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.MYWFTASKS)
                        {
                            if (!sColsList.Contains(",OPERATION_TYPE,")) { sColsList = sColsList + "OPERATION_TYPE,"; }
                            if (!sColsList.Contains(",ROUTE_SUB_TYPE,")) { sColsList = sColsList + "ROUTE_SUB_TYPE,"; }
                            if (!sColsList.Contains(",RUN_ID,")) { sColsList = sColsList + "RUN_ID,"; }
                            if (!sColsList.Contains(",ROUTING_ID,")) { sColsList = sColsList + "ROUTING_ID,"; }
                            if (!sColsList.Contains(",ROUTING_SUB_ID,")) { sColsList = sColsList + "ROUTING_SUB_ID,"; }
                            if (!sColsList.Contains(",STAGE_ID,")) { sColsList = sColsList + "STAGE_ID,"; }
                        }
                    }
                    else //MyMails
                    {
                        if (!sColsList.Contains(",OBJECT_ID,")) { sColsList = sColsList + "OBJECT_ID,"; }
                        if (!sColsList.Contains(",RUN_ID,")) { sColsList = sColsList + "RUN_ID,"; }
                        if (!sColsList.Contains(",ROUTING_ID,")) { sColsList = sColsList + "ROUTING_ID,"; }
                        if (!sColsList.Contains(",SEND_ON,")) { sColsList = sColsList + "SEND_ON,"; }
                        if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }

                    }
                }
                else if (iObjectType == (int)ObjectType.Invoice)
                {
                    if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.MYINVOICES)
                    {
                        if (!sColsList.Contains(",IDOC_ID,")) { sColsList = sColsList + "IDOC_ID,"; }
                        if (!sColsList.Contains(",VERSION_NO,")) { sColsList = sColsList + "VERSION_NO,"; }
                        if (!sColsList.Contains(",INT_REV_NO,")) { sColsList = sColsList + "INT_REV_NO,"; }
                        if (!sColsList.Contains(",COUT_STATUS,")) { sColsList = sColsList + "COUT_STATUS,"; }
                    }
                }
                else if (iObjectType == (int)ObjectType.Report)
                {
                    // Reports add LAST_EDITED_ON and SQL_REPORT_URL to the shared columns.
                    if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (!sColsList.Contains(",SQL_REPORT_URL,")) { sColsList = sColsList + "SQL_REPORT_URL,"; }
                }
                else if (iObjectType == (int)ObjectType.Blog)
                {
                    // Blogs add LAST_EDITED_ON and CREATED_ON to the shared columns.
                    if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (!sColsList.Contains(",CREATED_ON,")) { sColsList = sColsList + "CREATED_ON,"; }
                }
                else if (iObjectType == (int)ObjectType.SRS)
                {
                    // SRS, CBS and SMS below check the same hierarchy columns as the shared block,
                    // plus LAST_EDITED_ON. SMS also adds CREATED_ON.
                    if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (!sColsList.Contains(",OBJECT,")) { sColsList = sColsList + "OBJECT,"; }
                    if (!sColsList.Contains(",OBJECT_KEY,")) { sColsList = sColsList + "OBJECT_KEY,"; }
                    if (!sColsList.Contains(",LEVEL_NUMBER,")) { sColsList = sColsList + "LEVEL_NUMBER,"; }
                    if (!sColsList.Contains(",SHORTCUT,")) { sColsList = sColsList + "SHORTCUT,"; }
                }
                else if (iObjectType == (int)ObjectType.CBS)
                {
                    if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (!sColsList.Contains(",OBJECT,")) { sColsList = sColsList + "OBJECT,"; }
                    if (!sColsList.Contains(",SHORTCUT,")) { sColsList = sColsList + "SHORTCUT,"; }
                    if (!sColsList.Contains(",LEVEL_NUMBER,")) { sColsList = sColsList + "LEVEL_NUMBER,"; }
                    if (!sColsList.Contains(",OBJECT_KEY,")) { sColsList = sColsList + "OBJECT_KEY,"; }
                }
                else if (iObjectType == (int)ObjectType.SMS)
                {
                    if (!sColsList.Contains(",ITEM_ID,")) { sColsList = sColsList + "ITEM_ID,"; }
                    if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                    if (!sColsList.Contains(",OBJECT,")) { sColsList = sColsList + "OBJECT,"; }
                    if (!sColsList.Contains(",OBJECT_KEY,")) { sColsList = sColsList + "OBJECT_KEY,"; }
                    if (!sColsList.Contains(",LEVEL_NUMBER,")) { sColsList = sColsList + "LEVEL_NUMBER,"; }
                    if (!sColsList.Contains(",SHORTCUT,")) { sColsList = sColsList + "SHORTCUT,"; }
                    if (!sColsList.Contains(",CREATED_ON,")) { sColsList = sColsList + "CREATED_ON,"; }
                }
                else if (iObjectType == (int)ObjectType.FACTORY_ORDER)
                {
                    // Factory orders add creator, release and factory-order status columns.
                    if (!sColsList.Contains(",CREATED_BY,")) { sColsList = sColsList + "CREATED_BY,"; }
                    if (!sColsList.Contains(",RELEASED_BY,")) { sColsList = sColsList + "RELEASED_BY,"; }
                    if (!sColsList.Contains(",RELEASED_ON,")) { sColsList = sColsList + "RELEASED_ON,"; }
                    if (!sColsList.Contains(",FO_STATUS,")) { sColsList = sColsList + "FO_STATUS,"; }
                }
                else if (iObjectType == (int)ObjectType.Correspondence)
                {
                    // Correspondence returns here with the seven shared columns already appended.
                    // The finally block still strips the outer commas before the caller gets the
                    // list.
                    return 1;
                }
                else if (iObjectType == (int)ObjectType.MAIL)
                {
                    // Mail repeats the criterion rules used for documents, with the same
                    // dependence on the numeric order of WF_CRITERIA values.
                    if (iCriteriaId != (int)Wrench.Global.WF_CRITERIA.MYPENDINGLIST)
                    {
                        if (iCriteriaId > (int)Wrench.Global.WF_CRITERIA.ALLRECIEVED)
                        {
                            if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.ALLSENTNOTIFICATIONS)
                            {
                                if (!sColsList.Contains(",LETTER_DATE,")) { sColsList = sColsList + "LETTER_DATE,"; }
                            }
                            else if (iCriteriaId > (int)Wrench.Global.WF_CRITERIA.ALLRECIEVEDAPPROVAL)
                            {
                                if (!sColsList.Contains(",CORR_ISSUE_DATE,")) { sColsList = sColsList + "CORR_ISSUE_DATE,"; }

                            }
                            else if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.OVERDUE)
                            {
                                if (!sColsList.Contains(",FIRST_REPLIED_BY,")) { sColsList = sColsList + "FIRST_REPLIED_BY,"; }
                                if (!sColsList.Contains(",FIRST_REPLIED_ON,")) { sColsList = sColsList + "FIRST_REPLIED_ON,"; }
                            }
                        }
                    }
                    if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.MYCORRESPONDANCES)
                    {
                        if (!sColsList.Contains(",OPERATION_TYPE,")) { sColsList = sColsList + "OPERATION_TYPE,"; }
                        if (!sColsList.Contains(",OBJECT_ID,")) { sColsList = sColsList + "OBJECT_ID,"; }
                        if (!sColsList.Contains(",RUN_ID,")) { sColsList = sColsList + "RUN_ID,"; }
                        if (!sColsList.Contains(",ROUTING_ID,")) { sColsList = sColsList + "ROUTING_ID,"; }
                        if (!sColsList.Contains(",SENT_DATE,")) { sColsList = sColsList + "SENT_DATE,"; }
                    }
                    else if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.MBOX)
                    {
                        if (!sColsList.Contains(",TRACK_MAIL,")) { sColsList = sColsList + "TRACK_MAIL,"; }
                    }
                    // ALLRECIEVED fails the greater-than test above, so this block is where that
                    // criterion gains its columns. For that reason it lists LETTER_DATE and
                    // CORR_ISSUE_DATE itself, along with the mail, order, stage, receipt-date,
                    // read-status and user columns.
                    if (iCriteriaId == (int)Wrench.Global.WF_CRITERIA.ALLRECIEVED)//Mail
                    {
                        if (!sColsList.Contains(",ATTACHMENTS,")) { sColsList = sColsList + "ATTACHMENTS,"; }
                        if (!sColsList.Contains(",INT_REV_NO,")) { sColsList = sColsList + "INT_REV_NO,"; }
                        if (!sColsList.Contains(",MAIL_FROM,")){sColsList = sColsList +"MAIL_FROM,"; }
                        if (!sColsList.Contains(",MAIL_SUBJECT,")){sColsList = sColsList +"MAIL_SUBJECT,"; }
                        if (!sColsList.Contains(",CORR_ISSUE_DATE,")) { sColsList = sColsList + "CORR_ISSUE_DATE,"; }
                        if (!sColsList.Contains(",MAIL_TO,")) { sColsList = sColsList + "MAIL_TO,"; }
                        if (!sColsList.Contains(",MAIL_CC,")) { sColsList = sColsList + "MAIL_CC,"; }
                        if (!sColsList.Contains(",LETTER_DATE,")) { sColsList = sColsList + "LETTER_DATE,"; }
                        if (!sColsList.Contains(",TO_BE_REPLIED_BY,")) { sColsList = sColsList + "TO_BE_REPLIED_BY,"; }
                        if (!sColsList.Contains(",ACTUAL_REPLY_DATE,")) { sColsList = sColsList + "ACTUAL_REPLY_DATE,"; }
                        if (!sColsList.Contains(",EXPECTED_REPLY_DATE,")) { sColsList = sColsList + "EXPECTED_REPLY_DATE,"; }
                        if (!sColsList.Contains(",ORDER_ID,")) { sColsList = sColsList + "ORDER_ID,"; }
                        if (!sColsList.Contains(",ORDER_NO,")) { sColsList = sColsList + "ORDER_NO,"; }
                        if (!sColsList.Contains(",ORDER_NAME,")) { sColsList = sColsList + "ORDER_NAME,"; }
                        if (!sColsList.Contains(",LAST_EDITED_BY,")) { sColsList = sColsList + "LAST_EDITED_BY,"; }
                        if (!sColsList.Contains(",LAST_EDITED_ON,")) { sColsList = sColsList + "LAST_EDITED_ON,"; }
                        if (!sColsList.Contains(",CORRESPONCE_REF_NO,")) { sColsList = sColsList + "CORRESPONCE_REF_NO,"; }
                        if (!sColsList.Contains(",AGEING_DAYS_PRIORITY,")) { sColsList = sColsList + "AGEING_DAYS_PRIORITY,"; }
                        if (!sColsList.Contains(",DOC_STATUS,")) { sColsList = sColsList + "DOC_STATUS,"; }
                        if (!sColsList.Contains(",CREATED_BY,")) { sColsList = sColsList + "CREATED_BY,"; }
                        if (!sColsList.Contains(",CREATED_BY,")) { sColsList = sColsList + "CREATED_BY,"; }
                        if (!sColsList.Contains(",CREATED_ON,")) { sColsList = sColsList + "CREATED_ON,"; }
                        if (!sColsList.Contains(",STAGE_ID,")) { sColsList = sColsList + "STAGE_ID,"; }

                        if (!sColsList.Contains(",CURRENT_STAGE_RESOURCES,")) { sColsList = sColsList + "CURRENT_STAGE_RESOURCES,"; }
                        if (!sColsList.Contains(",CURRENT_STAGE,")) { sColsList = sColsList + "CURRENT_STAGE,"; }
                        if (!sColsList.Contains(",WF_OBJ,")) { sColsList = sColsList + "WF_OBJ,"; }
                        if (!sColsList.Contains(",SENT_BY,")) { sColsList = sColsList + "SENT_BY,"; }
                        if (!sColsList.Contains(",WF_TEAM_NAME,")) { sColsList = sColsList + "WF_TEAM_NAME,"; }

                        if (!sColsList.Contains(",CORR_RECEIPT_DATE,")) { sColsList = sColsList + "CORR_RECEIPT_DATE,"; }
                        if (!sColsList.Contains(",REPLAY_RECEIPT_DATE,")) { sColsList = sColsList + "REPLAY_RECEIPT_DATE,"; }
                        if (!sColsList.Contains(",MAIL_RECEIPT_DATE,")) { sColsList = sColsList + "MAIL_RECEIPT_DATE,"; }
                        if (!sColsList.Contains(",MAIL_SENT_DATE,")) { sColsList = sColsList + "MAIL_SENT_DATE,"; }
                        if (!sColsList.Contains(",TRACK_MAIL,")) { sColsList = sColsList + "TRACK_MAIL,"; }
                        if (!sColsList.Contains(",READ_STATUS,")) { sColsList = sColsList + "READ_STATUS,"; }
                        if (!sColsList.Contains(",READ_UNREAD,")) { sColsList = sColsList + "READ_UNREAD,"; }

                        if (!sColsList.Contains(",ORDER_DESCRIPTION,")) { sColsList = sColsList + "ORDER_DESCRIPTION,"; }
                        if (!sColsList.Contains(",PRIORITY,")) { sColsList = sColsList + "PRIORITY,"; }
                        if (!sColsList.Contains(",CORR_REF_NO,")) { sColsList = sColsList + "CORR_REF_NO,"; }
                        if (!sColsList.Contains(",CREATED_BY_USER,")) { sColsList = sColsList + "CREATED_BY_USER,"; }
                        if (!sColsList.Contains(",LAST_EDITED_BY_USER,")) { sColsList = sColsList + "LAST_EDITED_BY_USER,"; }
                        if (!sColsList.Contains(",SENT_BY_USER,")) { sColsList = sColsList + "SENT_BY_USER,"; }
                        if (!sColsList.Contains(",FIRST_REPLIED_ON,")) { sColsList = sColsList + "FIRST_REPLIED_ON,"; }
                        if (!sColsList.Contains(",REPLAY_EXPECTED_FROM,")) { sColsList = sColsList + "REPLAY_EXPECTED_FROM,"; }
                    }
                }
                // Every branch that does not return earlier ends here with success. The outer
                // commas are removed in finally.
                return 1;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown to the user with the
                // application name from oTools as the caption.
                MessageBox.Show(ex.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Logging sits in its own try with an empty catch, so a failing logger cannot
                // replace the original exception or stop the -1 return.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckMandatoryColsAvailability", this.Name, "Framework,"); }
                catch { }
                // -1 tells the caller the list may be incomplete. Finally still runs and tidies
                // whatever sColsList holds at this point.
                return -1;
            }
            finally
            {
                // Runs on every exit, including both early returns and the catch path. A doubled
                // comma from a caller list such as "A,,B" is collapsed so the output has no empty
                // entry.
                sColsList = sColsList.Replace(",,", ",");
                // Removes the wrapper comma added at the start, so ",ITEM_ID,OBJECT," becomes
                // "ITEM_ID,OBJECT,".
                if (sColsList.Length > 0 && sColsList.Substring(0, 1).Equals(",")) sColsList = sColsList.Substring(1, sColsList.Length - 1);
                // Removes the trailing comma left by the last append, so "ITEM_ID,OBJECT," becomes
                // "ITEM_ID,OBJECT", the form the caller receives.
                if (sColsList.Length > 0 && sColsList.Substring(sColsList.Length - 1, 1).Equals(",")) sColsList = sColsList.Substring(0, sColsList.Length - 1);
            }
        }
    }
}
