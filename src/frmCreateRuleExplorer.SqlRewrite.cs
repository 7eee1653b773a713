/*
 * Prepares the rule builder's filter editor and turns the criteria text it produces into SQL-ready
 * text. FillCustomProp queries the custom characteristics that apply to an object type, keeps them
 * in the shared oDsCustomProp data set and registers one unbound filter column per distinct
 * characteristic on fltrRule. Correct_Field_Name then rewrites a criteria string in place: it
 * strips the brackets from known field names (from oDsFieldsDtls and from oDsCustomProp), swaps
 * some fields for other columns or expressions, and widens some conditions. FillCustomProp should
 * therefore run before Correct_Field_Name, or bracketed custom fields stay in the text.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using System.Data;
using Shared;
using DevExpress.XtraEditors;
using WSecurity;
using DevExpress.XtraTreeList.ViewInfo;

namespace WelleRa
{
    public partial class frmCreateRuleExplorer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads the custom characteristics for iObjectType and adds them to fltrRule as filter
        /// columns. Returns 0 when the query gives no rows, 1 when GetData returned 1 and rows came
        /// back, and -1 on any failure or other GetData result.
        /// </summary>
        private int FillCustomProp(int iObjectType, ref string sErr)
        {
            string[] sSqlQuery = new string[1];
            int iExecStatus = -1;
            int iRetVal = -1;
            string sFieldName = string.Empty;
            // Replaced before the query runs, so the custom properties from an earlier call never
            // mix with this object type's.
            oDsCustomProp = new DataSet();
            DataTable dtTemp = new DataTable();
            try
            {
                // Object types 0, 1, 2, 3, 5, 6, 8 and 13 each get a query. Any other value leaves
                // sSqlQuery[0] null, and that null goes to GetData.
                switch (iObjectType)
                {
                    // Types 0, 1, 2 and 5 share one query shape and differ only in the DP_LEVEL_*
                    // table joined. Class links are kept only when their OBJ_TYPE_ID is a
                    // genealogy key that appears in that level table and that no GENEALOGY row of
                    // the same object type names as its parent.
                    case 0:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " + 
    "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " +
     "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN " +
   "( SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G INNER JOIN DP_LEVEL_DOC D " + 
                "ON G.GENO_KEY=D.GENO_KEY WHERE G.GENO_KEY NOT IN " +
                "( SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=" + iObjectType + "))" +
                 " AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + iObjectType + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME ";
                            break;
                        }
                    case 1:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " +
     "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN " +
   "( SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G INNER JOIN DP_LEVEL_TASK D " +
                "ON G.GENO_KEY=D.GENO_KEY WHERE G.GENO_KEY NOT IN " +
                "( SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=" + iObjectType + "))" +
                 " AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + iObjectType + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME ";
                            break;
                        }
                    case 2:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " + 
       "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + 
       "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
       "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 2" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN " +
     "( SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G INNER JOIN DP_LEVEL_PART D " + 
                "ON G.GENO_KEY=D.GENO_KEY WHERE G.GENO_KEY NOT IN " +
                "( SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=" + iObjectType + "))" +
                 " AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + iObjectType + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME "; 


                            break;
                        }
                    case 5:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " + 
        "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " +
        "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
        "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 5" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN " +
      "( SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G INNER JOIN DP_LEVEL_PROJECT D " +
                 "ON G.GENO_KEY=D.GENO_KEY WHERE G.GENO_KEY NOT IN " +
                 "( SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=" + iObjectType + "))" +
                  " AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + iObjectType + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME ";
                            break;
                        }

                    // Type 6 sends exactly the type 5 query, with a literal 5 in place of
                    // iObjectType, so it gets the same characteristics as type 5.
                    case 6:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " + 
       "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + 
       "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
       "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 5" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN " +
     "( SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G INNER JOIN DP_LEVEL_PROJECT D " + 
                "ON G.GENO_KEY=D.GENO_KEY WHERE G.GENO_KEY NOT IN " +
                "( SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=" + 5 + "))" +
                 " AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + 5 + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME "; 
                            break;
                        }
                    // Types 8, 3 and 13 have no genealogy filter. They match the link table's
                    // OBJ_TYPE against a fixed value, which is not always the same as the
                    // COT.OBJECT_TYPE value in the join.
                    case 8:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " +
    "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " +
    "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
    "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 8" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + 502 + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME ";
                            break;
                        }
                    case 3:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " +
     "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 3" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + 3 + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME ";
                            break;
                        }
                    case 13:
                        {
                            sSqlQuery[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID,CUSTOM_CHAR_MSTR.DATA_TYPE, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID , CUSTOM_CHAR_MSTR.LOV_TYPE , CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID FROM CUSTOM_CHAR_MSTR INNER JOIN  CUSTOM_CLASS_CHAR_MSTR " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " +
     "ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT " +
     "ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 13" + " WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=" + 23 + "  ORDER BY CUSTOM_CHAR_MSTR.CHAR_NAME ";
                            break;
                        }
                    
                }
                // A negative return is raised as an exception carrying sErr, so the catch below
                // reports it and the method returns -1.
                iRetVal =  oTools.GetData(oTools.Native, sSqlQuery, ref oDsCustomProp, ref sErr);
                if (iRetVal < 0) throw new Exception(sErr);
                // An empty first table sets status 0, but execution still goes on. The distinct
                // view below is then empty and no filter columns are added.
                if (oDsCustomProp != null && oDsCustomProp.Tables.Count > 0 && oDsCustomProp.Tables[0].Rows.Count == 0)
                {
                    iExecStatus = 0;
                }
                else if (iRetVal == 1)
                {
                    iExecStatus = 1;
                }

                // Distinct over these five columns only, so rows that differ only in CHAR_ID or
                // CLASS_ID become one filter column. If the data set has no table, this line
                // throws and the method returns -1.
                dtTemp = new DataView(oDsCustomProp.Tables[0]).ToTable(true, new string[] { "TABLE_ID", "FIELD_NAME", "LOV_TYPE", "DATA_TYPE", "CHAR_NAME" });
                foreach (DataRow dr in dtTemp.Rows)
                {
                    // Gives the column the same qualified name that Correct_Field_Name later
                    // strips of brackets, using the rows of oDsCustomProp.
                    sFieldName = "CUSTOM_OBJECT_CHAR_DETAILS." + dr["FIELD_NAME"].ToString();

                    // LOV_TYPE "1" is checked first, so a list-of-values characteristic always
                    // gets the string type and the button editor, whatever its DATA_TYPE.
                    if (dr["LOV_TYPE"].ToString() == "1")
                    {
                        fltrRule.FilterColumns.Add(new DevExpress.XtraEditors.Filtering.UnboundFilterColumn(dr["CHAR_NAME"].ToString(), sFieldName, typeof(string), rpiBtnLov, DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass.String));
                    }
                    else if (dr["DATA_TYPE"].ToString() == "0")
                    {                        
                        // DATA_TYPE "0" maps to int and "2" to decimal, and both use the number
                        // editor. "1" maps to a string with the text editor. Any other value adds
                        // no column.
                        fltrRule.FilterColumns.Add(new DevExpress.XtraEditors.Filtering.UnboundFilterColumn(dr["CHAR_NAME"].ToString(), sFieldName, typeof(int), rpiNumber, DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass.String));
                    }
                    else if (dr["DATA_TYPE"].ToString() == "1")
                    {
                        fltrRule.FilterColumns.Add(new DevExpress.XtraEditors.Filtering.UnboundFilterColumn(dr["CHAR_NAME"].ToString(), sFieldName, typeof(string), rpiString, DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass.String));
                    }
                    else if (dr["DATA_TYPE"].ToString() == "2")
                    {
                        fltrRule.FilterColumns.Add(new DevExpress.XtraEditors.Filtering.UnboundFilterColumn(dr["CHAR_NAME"].ToString(), sFieldName, typeof(decimal), rpiNumber, DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass.String));
                    }
                    else if (dr["DATA_TYPE"].ToString() == "3")
                    {
                        // DATA_TYPE "3" is typed as string but edited with the date picker. All
                        // columns use the String clause class.
                        fltrRule.FilterColumns.Add(new DevExpress.XtraEditors.Filtering.UnboundFilterColumn(dr["CHAR_NAME"].ToString(), sFieldName, typeof(string), rpiSelectDate, DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass.String));
                    }
                }
            }
            catch (Exception Ex)
            {
                // The message box is skipped when the message is empty, for example when GetData
                // failed and left sErr empty.
                iExecStatus = -1;
                if(Ex.Message!=string.Empty)
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                sSqlQuery = null;
            }
            // The caller sees -1 for every failure, so it cannot tell a failed query from an
            // unhandled object type.
            return iExecStatus;
        }
        /// <summary>
        /// Rewrites the filter editor's criteria text in sQuery into text the SQL layer accepts.
        /// Returns 1 on success and -1 on empty input or any exception. Because sQuery is passed by
        /// ref, edits made before an exception stay in the caller's string.
        /// </summary>
        private int Correct_Field_Name(ref string sQuery)
        {
            int iExecStatus = -1;
            string sFieldName = string.Empty;
            string sRplFieldName = string.Empty;

            try
            {
                // Whitespace-only input counts as empty. The user gets message M_2928 and sQuery
                // is left as it was.
                if (sQuery.Trim().Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2928"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return iExecStatus;
                }

                int iStart = 0;
                int iOrgnStart = 0;
                bool isOrgn = false;

                int iEndOR = 0;
                int iEndAnd = 0;

                // Each row of oDsFieldsDtls describes one field as TABLE_ALIAS plus FIELD_NAME.
                // Every rule below is applied per row, in row order, after that row's brackets are
                // removed.
                foreach (DataRow dr in oDsFieldsDtls.Tables[0].Rows)
                {
                    sFieldName = dr["TABLE_ALIAS"].ToString() + "." + dr["FIELD_NAME"].ToString();
                    sRplFieldName = "[" + sFieldName + "]";

                    // The filter editor writes field names in brackets, for example
                    // [MB.MAIL_FROM]. Unbracketing first lets the Contains checks that follow
                    // match the bare name.
                    if (sQuery.Contains(sRplFieldName)) sQuery = sQuery.Replace(sRplFieldName, sFieldName);

                    // For FIELD_TYPE "0" fields, a null test also counts empty strings. "X.F Is
                    // Null" becomes "ISNULL(X.F,'')=''" and "X.F Is Not Null" becomes
                    // "ISNULL(X.F,'')<>''".
                    if (dr["FIELD_TYPE"].ToString() == "0")
                    {
                        if (sQuery.Contains(sFieldName + " Is Null"))
                            sQuery = sQuery.Replace(sFieldName + " Is Null", "ISNULL(" + sFieldName + ",'')=''");
                        if (sQuery.Contains(sFieldName + " Is Not Null"))
                            sQuery = sQuery.Replace(sFieldName + " Is Not Null", "ISNULL(" + sFieldName + ",'')<>''");
                    }

                    // A sender condition is widened so that it also matches on the internal user
                    // name and on the external e-mail id, each only when the matching MAIL_MODE is
                    // 0, 1 or 2.
                    if (sFieldName == "MB.MAIL_FROM")
                    {
                        if (sQuery.Contains(sFieldName))
                        {
                            DataTable dtCondition = new DataTable();
                            BuildRuleTable(sQuery, ref dtCondition);
                            // BuildRuleTable splits the query into FIELD/CONDITION rows, and only
                            // the first condition on this field is used. If none is found, dr1[0]
                            // throws and the method returns -1.
                            DataRow[] dr1 = dtCondition.Select("FIELD='" + sFieldName + "'");

                            string sCondtion = dr1[0]["CONDITION"].ToString();
                            // The original condition is kept as the first alternative. Example: c
                            // becomes "c OR (c on UM.USER_NAME AND (MR.MAIL_MODE=0 OR ...=2)) OR
                            // (c on MRE.EXTERNAL_EMAIL_ID AND (...))".
                            string sNewCondition = sCondtion + " OR (" + sCondtion.Replace("MB.MAIL_FROM", "UM.USER_NAME") + " AND (MR.MAIL_MODE=0 OR MR.MAIL_MODE=1 OR MR.MAIL_MODE=2)) " +
                                                             "OR (" + sCondtion.Replace("MB.MAIL_FROM", "MRE.EXTERNAL_EMAIL_ID") + " AND (MRE.MAIL_MODE=0 OR MRE.MAIL_MODE=1 OR MRE.MAIL_MODE=2))";
                            // String.Replace makes a single pass, so the condition text inside
                            // sNewCondition is not expanded again. Every identical copy of the
                            // condition in the query is widened.
                            sQuery = sQuery.Replace(sCondtion, sNewCondition);

                        }
                    }

                    // The =, Like and In comparisons on the revision value are each prefixed with
                    // "FILE_INDEX.DOC_TYPE <> 2 AND". For example "DOC_INFO.REV_NO_VALUE = 'B'"
                    // becomes " FILE_INDEX.DOC_TYPE <> 2 AND DOC_INFO.REV_NO_VALUE = 'B'".
                    if (sFieldName == "DOC_INFO.REV_NO_VALUE")
                    {
                        if (sQuery.Contains("DOC_INFO.REV_NO_VALUE ="))
                            sQuery = sQuery.Replace(sFieldName + " =", " FILE_INDEX.DOC_TYPE <> 2 AND " + sFieldName + " =");
                        if (sQuery.Contains("DOC_INFO.REV_NO_VALUE Like"))
                            sQuery = sQuery.Replace(sFieldName + " Like", " FILE_INDEX.DOC_TYPE <> 2 AND " + sFieldName + " Like");
                        if (sQuery.Contains("DOC_INFO.REV_NO_VALUE In"))
                            sQuery = sQuery.Replace(sFieldName + " In", " FILE_INDEX.DOC_TYPE <> 2 AND " + sFieldName + " In");

                    }
                    // Filters on this field are run against G.GEN_STR_DISP_STYLE_CODE instead.
                    if (sFieldName == "G.GENEALOGY_STRING")
                    {
                        if (sQuery.Contains("G.GENEALOGY_STRING"))
                            sQuery = sQuery.Replace(sFieldName, "G.GEN_STR_DISP_STYLE_CODE");
                    }
                    // The due date becomes a fallback chain: NEXT_MAND_DATE if not null, else
                    // FORECAST_FINISH_DATE, else PLAN_FINISH_DATE.
                    if (sFieldName == "WD.DUE_DATE")
                    {
                        if (sQuery.Contains("WD.DUE_DATE"))
                            sQuery = sQuery.Replace(sFieldName, "ISNULL(ISNULL(WD.NEXT_MAND_DATE,WD.FORECAST_FINISH_DATE),WD.PLAN_FINISH_DATE)");
                    }
                    // Origin names come with a trailing tag such as "(Customer)". Each comparison
                    // on this field is rewritten to also test ORIGIN.ORIGIN (Customer 0, Vendor 1,
                    // Other Unit 2, Internal 3), and the tag is cut from the compared value.
                    if ((iFolderType == 0 || iFolderType == 1) && sFieldName == "ORIGIN.ORIGIN_NAME")
                    {
                        int iCnt = 0;
                        int iOrCnt = 0;
                        string sBefore = string.Empty;
                        string sBetween = string.Empty;
                        string sAfter = string.Empty;

                        // The rewritten text still contains ORIGIN.ORIGIN_NAME, so this condition
                        // stays true. The loop ends only through the break, when no occurrence is
                        // found from iCnt onward.
                        while (sQuery.IndexOf("ORIGIN.ORIGIN_NAME") >= 0)
                        {
                            iCnt = sQuery.IndexOf("ORIGIN.ORIGIN_NAME", iCnt);
                            if (iCnt < 0)
                            {
                                break;
                            }

                            // A condition on a string value ends at its closing quote followed by
                            // " And " or " Or ". The nearer of the two is taken as the end of this
                            // occurrence's condition.
                            iEndAnd = sQuery.IndexOf("' And ", iCnt);
                            iEndOR = sQuery.IndexOf("' Or ", iCnt);

                            // If only " Or " exists, it is the end. If both exist, the earlier one
                            // wins. Otherwise iEndAnd keeps the " And " position or -1.
                            if (iEndOR != -1 && iEndAnd == -1)
                            {
                                iEndAnd = iEndOR;
                            }
                            else if (iEndOR > -1 && iEndAnd > -1 && iEndOR < iEndAnd)
                            {
                                iEndAnd = iEndOR;
                            }

                            // Both terminators were searched from iCnt, so a match is always past
                            // the field name. This branch handles every condition that has a
                            // following And/Or.
                            if (iEndAnd > iCnt)
                            {
                                sBefore = sQuery.Substring(0, iCnt);
                                // The +1 keeps the closing quote in sBetween, and sAfter starts at
                                // the space before And/Or. For example sBetween is
                                // "ORIGIN.ORIGIN_NAME = 'Acme(Customer)'".
                                sBetween = sQuery.Substring(iCnt, (iEndAnd - iCnt) + 1);
                                sAfter = sQuery.Substring(iEndAnd + 1);

                                try
                                {
                                    // Each cut removes the tag together with the closing quote:
                                    // "(Customer)'" is 11 characters, "(Vendor)'" 9, "(Other
                                    // Unit)'" 13 and "(Internal)'" 11. "'Acme(Customer)'" gives "
                                    // (ORIGIN.ORIGIN = 0 AND ORIGIN.ORIGIN_NAME = 'Acme') ".
                                    if (sBetween.Contains("(Customer)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 0 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                    }
                                    else if (sBetween.Contains("(Vendor)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 1 + " AND " + sBetween.Substring(0, sBetween.Length - 9) + "') ";
                                    }
                                    else if (sBetween.Contains("(Other Unit)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 2 + " AND " + sBetween.Substring(0, sBetween.Length - 13) + "') ";
                                    }
                                    else if (sBetween.Contains("Internal)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 3 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                    }
                                    sQuery = sBefore + sBetween + sAfter;
                                }
                                catch (Exception)
                                {
                                }
                                // The search resumes at the closing parenthesis of the rewritten
                                // text, past the field name that was just inserted. If a Substring
                                // cut threw, the catch left sQuery as it was and sBetween is still
                                // the original text, so the search still moves on.
                                iCnt = sBefore.Length + sBetween.Length - 2;
                                iOrCnt++;
                            }
                            else if (iEndAnd == -1 && iEndOR == -1)
                            {
                                // With no following And/Or, the condition runs to the end of the
                                // query. The tag and closing quote must be its last characters for
                                // the fixed-length cuts to work. This branch has no inner try, so
                                // a failing cut returns -1.
                                sBefore = sQuery.Substring(0, iCnt);
                                sBetween = sQuery.Substring(iCnt, sQuery.Length - iCnt);
                                if (sBetween.Contains("(Customer)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 0 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                }
                                else if (sBetween.Contains("(Vendor)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 1 + " AND " + sBetween.Substring(0, sBetween.Length - 9) + "') ";
                                }
                                else if (sBetween.Contains("(Other Unit)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 2 + " AND " + sBetween.Substring(0, sBetween.Length - 13) + "') ";
                                }
                                else if (sBetween.Contains("(Internal)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 3 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                }

                                sQuery = sBefore + sBetween;
                                // Placing iCnt at the end makes the next IndexOf find nothing and
                                // break the loop.
                                iCnt = sQuery.Length;
                            }
                            else iCnt++;
                        }
                    }
                    else if ((iFolderType == 0 && sFieldName == "DOC_INFO.DOC_ORIGIN") || (iFolderType == 1 && sFieldName == "WD.ORGIN_NAME_CODE"))
                    {

                        // Same scan and rewrite as the ORIGIN.ORIGIN_NAME branch, applied to the
                        // folder-specific origin field. Folder 0 uses DOC_INFO.DOC_ORIGIN and
                        // folder 1 uses WD.ORGIN_NAME_CODE.
                        int iCnt = 0;
                        int iOrCnt = 0;

                        string sBefore = string.Empty;
                        string sBetween = string.Empty;
                        string sAfter = string.Empty;

                        // The inserted text does not contain this field name, but the loop still
                        // ends through the break or through iCnt reaching the end of the query.
                        while (sQuery.IndexOf(sFieldName) >= 0)
                        {
                            iCnt = sQuery.IndexOf(sFieldName, iCnt);
                            if (iCnt < 0)
                            {
                                break;
                            }

                            iEndAnd = sQuery.IndexOf("' And ", iCnt);
                            iEndOR = sQuery.IndexOf("' Or ", iCnt);

                            if (iEndOR != -1 && iEndAnd == -1)
                            {
                                iEndAnd = iEndOR;
                            }
                            else if (iEndOR > -1 && iEndAnd > -1 && iEndOR < iEndAnd)
                            {
                                iEndAnd = iEndOR;
                            }

                            if (iEndAnd > iCnt)
                            {
                                sBefore = sQuery.Substring(0, iCnt);
                                sBetween = sQuery.Substring(iCnt, (iEndAnd - iCnt) + 1);
                                sAfter = sQuery.Substring(iEndAnd + 1);

                                try
                                {
                                    if (sBetween.Contains("(Customer)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 0 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                    }
                                    else if (sBetween.Contains("(Vendor)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 1 + " AND " + sBetween.Substring(0, sBetween.Length - 9) + "') ";
                                    }
                                    else if (sBetween.Contains("(Other Unit)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 2 + " AND " + sBetween.Substring(0, sBetween.Length - 13) + "') ";
                                    }
                                    else if (sBetween.Contains("Internal)"))
                                    {
                                        sBetween = " (ORIGIN.ORIGIN = " + 3 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                    }
                                    sQuery = sBefore + sBetween + sAfter;
                                }
                                catch (Exception)
                                {
                                }
                                // This resumes just past the rewritten condition, so the same
                                // occurrence is not matched again.
                                iCnt =  sBefore.Length + sBetween.Length - 2;
                                iOrCnt++;
                            }
                            else if (iEndAnd == -1 && iEndOR == -1)
                            {
                                sBefore = sQuery.Substring(0, iCnt);
                                sBetween = sQuery.Substring(iCnt, sQuery.Length - iCnt);
                                if (sBetween.Contains("(Customer)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 0 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                }
                                else if (sBetween.Contains("(Vendor)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 1 + " AND " + sBetween.Substring(0, sBetween.Length - 9) + "') ";
                                }
                                else if (sBetween.Contains("(Other Unit)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 2 + " AND " + sBetween.Substring(0, sBetween.Length - 13) + "') ";
                                }
                                else if (sBetween.Contains("(Internal)"))
                                {
                                    sBetween = " (ORIGIN.ORIGIN = " + 3 + " AND " + sBetween.Substring(0, sBetween.Length - 11) + "') ";
                                }

                                sQuery = sBefore + sBetween;
                                iCnt = sQuery.Length;
                            }
                            else iCnt++;
                        }
                    }
                }

                // Custom characteristic fields loaded by FillCustomProp are unbracketed the same
                // way. When oDsCustomProp is empty or null, they stay bracketed.
                if (oDsCustomProp != null && oDsCustomProp.Tables.Count > 0 && oDsCustomProp.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsCustomProp.Tables[0].Rows)
                    {
                        sFieldName = "CUSTOM_OBJECT_CHAR_DETAILS." + dr["FIELD_NAME"].ToString();
                        sRplFieldName = "[" + sFieldName + "]";

                        if (sQuery.Contains(sRplFieldName))
                        {
                            sQuery = sQuery.Replace(sRplFieldName, sFieldName);
                        }
                    }
                }

                // The next three field renames run after all row-driven rules. Replace on a
                // missing name does nothing, so the Contains checks only skip work.
                sQuery = sQuery.Replace("DOC_CORRESPONDENCE.REPLAYRECEIPTDATE", "DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE");

                if(sQuery.Contains("OM.ORDER_NAME"))
                {
                    sQuery = sQuery.Replace("OM.ORDER_NAME", "OM.ORDER_DESCRIPTION");
                }

                if (sQuery.Contains("OM.PM_NAME"))
                {
                    sQuery = sQuery.Replace("OM.PM_NAME", "OM.PROJECT_MANAGER");
                }
                // Reached only when every rewrite completed. The caller should use sQuery only
                // when this method returns 1.
                iExecStatus = 1;
            }
            catch (Exception Ex)
            {
                // Failures from BuildRuleTable, missing columns in the field tables or an empty
                // condition match all end here. sQuery may then be partly rewritten.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                iExecStatus = -1;
            }
            return iExecStatus;
        }
    }
}
