/*
 * Checks and rewrites the text of a rule condition before it is used. Check_LOV_Operator looks for
 * field and operator pairs that are not allowed for each field type in oDsFieldsDtls and for the
 * custom properties in oDsCustomProp. It shows a message and returns -1 at the first pair it
 * finds. Correct_Recipients_Condition splits the query into conditions with BuildRuleTable and
 * loads the user table. It then rewrites recipient and sender conditions so they match both the
 * mail-address columns and the user-name columns. Correct_Null_Operator makes Is Null and Is Not
 * Null also cover empty strings, and it rejects In lists that have no value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;


namespace WelleRa
{
    public partial class frmCreateRuleExplorer : System.Windows.Forms.Form
    {
        #region Validate Condition

        /// <summary>
        /// Returns 1 when none of the forbidden pairs occur in sQuery and -1 otherwise. Matching is
        /// plain case-sensitive substring search, so the field and operator text must match
        /// exactly, spacing included. Each field is tested in two forms: bracketed "[ALIAS.FIELD]"
        /// and bare "ALIAS.FIELD". The query is not modified.
        /// </summary>
        private int Check_LOV_Operator(ref string sQuery)
        {
            // Starts at -1, so the early return for an empty query and every path through the
            // catch report failure.
            int iReturn = -1;
            DataRow[] oClsFields = null;
            string sField = string.Empty;
            string sFieldOriginalName = string.Empty;
            string sFieldName = string.Empty;
            // Lets the catch tell the two kinds of exception apart. False means the throw was
            // raised on purpose to report an invalid operator, so the field-specific message is
            // shown. True means some other exception occurred, so its own message is shown.
            Boolean bCheck = true;
            DataRow[] oClsFields1 = null;
            DataRow[] oClsFields2 = null;
            DataRow[] oClsFields3 = null;
            DataRow[] oClsFields4 = null;
            DataRow[] oClsFields5 = null;
            string sCustomTableAlis = string.Empty;

            try
            {
                // Check if Empty        
                if (sQuery.Trim().Length == 0)
                {
                    // An empty or whitespace-only query gets a message and returns -1 before any
                    // field is examined.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2928"), oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return iReturn;
                }

                #region Bool

                // FIELD_TYPE 0 rows (the Bool region) reject ordering comparisons and Between. For
                // example, with TABLE_ALIAS T and FIELD_NAME ACTIVE, the text "[T.ACTIVE] > 1"
                // contains "[T.ACTIVE] > " and stops the scan.
                oClsFields5 = oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 0");
                foreach (DataRow objDataRow in oClsFields5)
                {
                    sField = "[" + objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString() + "]";
                    sFieldOriginalName = objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString();
                    // The description of the row being tested goes into the error message. Because
                    // the loop breaks as soon as a test matches, it names the offending field.
                    sFieldName = objDataRow["DESCRIPTION"].ToString();
                    // The trailing space keeps the operators apart. "[T.F] <= 5" does not contain
                    // "[T.F] < " because '=' follows the '<', so only the "<=" test matches it.
                    if (sQuery.Contains(sField + " < ") || sQuery.Contains(sFieldOriginalName + " < "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " > ") || sQuery.Contains(sFieldOriginalName + " > "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " >= ") || sQuery.Contains(sFieldOriginalName + " >= "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " <= ") || sQuery.Contains(sFieldOriginalName + " <= "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Between") || sQuery.Contains(sFieldOriginalName + " Between"))
                    {
                        bCheck = false;
                        break;
                    }
                }
                // An empty Exception is thrown only to jump to the catch. Since bCheck is false
                // there, the invalid-operator message is shown.
                if (!bCheck)
                    throw new Exception();
                #endregion Bool
                #region Decimal

                // FIELD_TYPE 4 rows (the Decimal region) reject the same set of comparisons and
                // Between that the Bool rows do.
                oClsFields4 = oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 4");
                foreach (DataRow objDataRow in oClsFields4)
                {
                    sField = "[" + objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString() + "]";
                    sFieldOriginalName = objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString();
                    sFieldName = objDataRow["DESCRIPTION"].ToString();
                    if (sQuery.Contains(sField + " < ") || sQuery.Contains(sFieldOriginalName + " < "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " > ") || sQuery.Contains(sFieldOriginalName + " > "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " < ") || sQuery.Contains(sFieldOriginalName + " < "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " >= ") || sQuery.Contains(sFieldOriginalName + " >= "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " <= ") || sQuery.Contains(sFieldOriginalName + " <= "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Between") || sQuery.Contains(sFieldOriginalName + " Between"))
                    {
                        bCheck = false;
                        break;
                    }
                }
                if (!bCheck)
                    throw new Exception();

                #endregion Decimal
                #region Date

                // FIELD_TYPE 3 rows (the Date region) reject comparisons and Between, and also
                // Like, Not Like, Is Null, Is Not Null and In.
                oClsFields2 = oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 3");
                foreach (DataRow objDataRow in oClsFields2)
                {
                    sField = "[" + objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString() + "]";
                    sFieldOriginalName = objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString();
                    sFieldName = objDataRow["DESCRIPTION"].ToString();
                    if (sQuery.Contains(sField + " < ") || sQuery.Contains(sFieldOriginalName + " < "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " > ") || sQuery.Contains(sFieldOriginalName + " > "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " < ") || sQuery.Contains(sFieldOriginalName + " < "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " >= ") || sQuery.Contains(sFieldOriginalName + " >= "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " <= ") || sQuery.Contains(sFieldOriginalName + " <= "))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Between") || sQuery.Contains(sFieldOriginalName + " Between"))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Like") || sQuery.Contains(sFieldOriginalName + " Like"))
                    {
                        bCheck = false;
                        break;
                    }
                    // This is its own test because "[T.F] Not Like" does not contain "[T.F] Like":
                    // the word Not sits between the field and Like.
                    if (sQuery.Contains(sField + " Not Like") || sQuery.Contains(sFieldOriginalName + " Not Like"))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Is Null") || sQuery.Contains(sFieldOriginalName + " Is Null"))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Is Not Null") || sQuery.Contains(sFieldOriginalName + " Is Not Null"))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " In") || sQuery.Contains(sFieldOriginalName + " In"))
                    {
                        bCheck = false;
                        break;
                    }
                }
                if (!bCheck)
                    throw new Exception();

                #endregion
                #region String

                // FIELD_TYPE 2 rows (the String region) reject Between, Like, Not Like and the
                // negated In form.
                oClsFields3 = oDsFieldsDtls.Tables[0].Select("FIELD_TYPE = 2");
                foreach (DataRow objDataRow in oClsFields3)
                {
                    sField = "[" + objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString() + "]";
                    sFieldOriginalName = objDataRow["TABLE_ALIAS"].ToString() + "." + objDataRow["FIELD_NAME"].ToString();
                    sFieldName = objDataRow["DESCRIPTION"].ToString();
                    if (sQuery.Contains(sField + " Between") || sQuery.Contains(sFieldOriginalName + " Between"))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Like") || sQuery.Contains(sFieldOriginalName + " Like"))
                    {
                        bCheck = false;
                        break;
                    }
                    if (sQuery.Contains(sField + " Not Like"))
                    {
                        bCheck = false;
                        break;
                    }
                    // A negated In list is written with Not before the field, as in "Not [T.F] In
                    // (...)", so the pattern puts "Not " in front of the field.
                    if (sQuery.Contains("Not " + sField + " In") || sQuery.Contains("Not " + sFieldOriginalName + " In"))
                    {
                        bCheck = false;
                        break;
                    }
                }
                if (!bCheck)
                    throw new Exception();

                #endregion

                // Custom properties are checked only when oDsCustomProp has a first table with
                // rows. Each one is addressed as CUSTOM_OBJECT_CHAR_DETAILS.<FIELD_NAME> and
                // reported by its CHAR_NAME.
                if (oDsCustomProp != null && oDsCustomProp.Tables.Count > 0 && oDsCustomProp.Tables[0].Rows.Count > 0)
                {
                    // DATA_TYPE 3 rows reject Between, Like and the negated In form, as the
                    // standard string fields do.
                    oClsFields = oDsCustomProp.Tables[0].Select("DATA_TYPE = 3");    // String Control
                    if (oClsFields.Length > 0)
                    {
                        foreach (DataRow objDataRow in oClsFields)
                        {
                            sCustomTableAlis = "CUSTOM_OBJECT_CHAR_DETAILS." + objDataRow["FIELD_NAME"].ToString();
                            sField = "[" + sCustomTableAlis + "]";
                            sFieldOriginalName = sCustomTableAlis;
                            sFieldName = objDataRow["CHAR_NAME"].ToString();
                            if (sQuery.Contains(sField + " Between") || sQuery.Contains(sFieldOriginalName + " Between"))
                            {
                                bCheck = false;
                                break;
                            }
                            if (sQuery.Contains(sField + " Like") || sQuery.Contains(sFieldOriginalName + " Like"))
                            {
                                bCheck = false;
                                break;
                            }
                            if (sQuery.Contains("Not " + sField + " In") || sQuery.Contains("Not " + sFieldOriginalName + " In"))
                            {
                                bCheck = false;
                                break;
                            }
                        }
                    }
                    // Throws here only if one of the string custom properties matched. A match in
                    // the custom checks that follow is thrown by the shared check after the
                    // recipient tests.
                    if (!bCheck)
                        throw new Exception();

                    // DATA_TYPE 1 rows are tested against > and < operators. These patterns have
                    // no trailing space, so any operator text that begins with > or < right after
                    // the bracketed field matches.
                    oClsFields1 = oDsCustomProp.Tables[0].Select("DATA_TYPE = 1");  // Integer Control
                    if (oClsFields1.Length > 0)
                    {
                        foreach (DataRow objDataRow in oClsFields1)
                        {
                            sCustomTableAlis = "CUSTOM_OBJECT_CHAR_DETAILS." + objDataRow["FIELD_NAME"].ToString();
                            sField = "[" + sCustomTableAlis + "]";
                            sFieldOriginalName = "[" + sCustomTableAlis + "]";
                            sFieldName = objDataRow["CHAR_NAME"].ToString();
                            // This loop has no throw of its own. A false bCheck carries through to
                            // the throw after the recipient tests, where it still selects the
                            // invalid-operator message.
                            if (sQuery.Contains(sField + " >") || sQuery.Contains(sFieldOriginalName + " >"))
                            {
                                bCheck = false;
                                break;
                            }
                            if (sQuery.Contains(sField + " <") || sQuery.Contains(sFieldOriginalName + " <"))
                            {
                                bCheck = false;
                                break;
                            }
                            if (sQuery.Contains(sField + " <=") || sQuery.Contains(sFieldOriginalName + " <="))
                            {
                                bCheck = false;
                                break;
                            }
                            if (sQuery.Contains(sField + " >=") || sQuery.Contains(sFieldOriginalName + " >="))
                            {
                                bCheck = false;
                                break;
                            }
                        }
                    }
                    // LOV_TYPE 1 rows reject an In list written directly after the bracketed
                    // field, as in "[CUSTOM_OBJECT_CHAR_DETAILS.X] In (".
                    oClsFields1 = oDsCustomProp.Tables[0].Select("LOV_TYPE = 1");
                    if (oClsFields1.Length > 0)
                    {
                        foreach (DataRow objDataRow in oClsFields1)
                        {
                            sCustomTableAlis = "CUSTOM_OBJECT_CHAR_DETAILS." + objDataRow["FIELD_NAME"].ToString();
                            sField = "[" + sCustomTableAlis + "]";
                            sFieldOriginalName = "[" + sCustomTableAlis + "]";
                            sFieldName = objDataRow["CHAR_NAME"].ToString();
                            if (sQuery.Contains(sField + " In (") || sQuery.Contains(sFieldOriginalName + " In ("))
                            {
                                bCheck = false;
                                break;
                            }
                        }
                    }

                }

                // A recipients condition that uses an In list of quoted values is rejected.
                // sFieldName is set by hand because this field does not come from a data row.
                if (sQuery.Contains("[CORRESPONDENCE_RECIPIENTS.RECIPIENTS] In ('") || sQuery.Contains("CORRESPONDENCE_RECIPIENTS.RECIPIENTS In ('"))
                {
                    bCheck = false;
                    sFieldName = "Recipients";
                }


                if (sQuery.Contains("[MB.MAIL_FROM] In ('") || sQuery.Contains("CORRESPONDENCE_RECIPIENTS.RECIPIENTS In ('"))
                {
                    bCheck = false;
                    sFieldName = "Recipients";
                }
                // This one throw covers the custom integer and LOV checks and both recipient
                // tests.
                if (!bCheck)
                    throw new Exception();


                // Reached only when no test matched.
                iReturn = 1;
            }
            catch (Exception ee)
            {
                // The invalid-operator text combines the text of message M_8076, the operation
                // name in sOpeartion and the field description that was last assigned.
                if (!bCheck)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_8076") + sOpeartion + " Rule. Operator specified for " + sFieldName + " is invalid.\r\nPlease select valid operator.", oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ee.Message, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                iReturn = -1;
            }

            return iReturn;
        }

        /// <summary>
        /// This method Corrects the Recipients Name to User Name
        /// </summary>
        /// <param name="sQuery">Contains the Query</param>
        private int Correct_Recipients_Condition(ref string sQuery)
        {
            // The method reads the condition rows that BuildRuleTable makes from sQuery and
            // rewrites sQuery in place. It returns 1 on success. It returns -1 when no user table
            // is loaded or when any exception occurs, and in that case it shows no message.
            bool bgroupcondition = false;
            bool bcorrect = false;
            int iCounter = 0;
            int iIndex = 0;
            int iIndex1 = 0;
            int iFieldIndex = 0;
            string sValue = string.Empty;
            string sCondition = string.Empty;
            string sConditionNew = string.Empty;
            DataTable oDtResult = new DataTable();
            string slogincondition = string.Empty;
            string sconditionlog = string.Empty;
            string[] sCriteria = new string[1];
            DataSet dsUsers = new DataSet();
            int iRetVal = 0;
            string sDescription = string.Empty;
            DataRow[] objusers = null;
            string sname = string.Empty;
            string sFUserName = string.Empty;
            string sslivecrriterian = string.Empty;
            string sLiveCriterian = string.Empty;
            string sExtEmail = string.Empty;
            try
            {
                // Each row of oDtResult is read below for its CONDITION text, FIELD, OPERATOR and
                // VALUE. Rewriting works by finding the CONDITION text inside sQuery, so that text
                // must appear in the query word for word.
                BuildRuleTable(sQuery, ref oDtResult);

                // Every user's login name, user name and external mail id is loaded once, so each
                // condition row can be resolved in memory instead of by its own query.
                sCriteria[0] = "*,SELECT LOGIN_NAME,USER_NAME,EXT_MAIL_ID FROM USER_MSTR";
                iRetVal = oTools.GetData(oTools.Native, sCriteria, ref dsUsers, ref sDescription);
                // Only the returned DataSet is checked; the status in iRetVal is not examined.
                if (dsUsers == null || dsUsers.Tables.Count == 0)
                    return -1;

                if (oDtResult != null && oDtResult.Rows.Count > 0)
                {
                    for (int iRowIndex = 0; iRowIndex < oDtResult.Rows.Count; iRowIndex++)
                    {
                        // Every per-row value is reset, so a live-criteria subquery or a user name
                        // found for one row cannot leak into the next row's rewrite.
                        sFUserName = string.Empty;
                        sLiveCriterian = string.Empty;
                        sExtEmail = string.Empty;
                        sname = string.Empty;
                        sslivecrriterian = string.Empty;
                        sCondition = string.Empty;
                        sConditionNew = string.Empty;
                        objusers = null;
                        sCondition = oDtResult.Rows[iRowIndex]["CONDITION"].ToString();
                        // Quotes and % wildcards are stripped from VALUE, so "'%abc%'" becomes
                        // "abc". That bare value is then looked up as a login name and placed into
                        // new Like patterns.
                        sValue = oDtResult.Rows[iRowIndex]["VALUE"].ToString().Replace("'", "").Replace("%", "");
                        // A row with no value is skipped, and its condition stays as written.
                        if (sValue.Trim().Length == 0)
                            continue;
                        // The logged-in-user placeholder produces three pieces: a tag-wrapped
                        // LOGINNAME token, and two subqueries that fetch USER_NAME and EXT_MAIL_ID
                        // for that token. A non-empty sLiveCriterian marks the row as live for the
                        // branches below.
                        if (sValue == "<<LOGGED IN USER>>")
                        {
                            sslivecrriterian = "_#WRENCH_TAG_START#_" + ((NucleusEnumerators.PersonalFolder.LiveCriteria.LOGINNAME).ToString()) + "_#WRENCH_TAG_END#_";
                            sLiveCriterian = "(SELECT USER_NAME FROM USER_MSTR WHERE LOGIN_NAME=N'_#WRENCH_TAG_START#_" + ((NucleusEnumerators.PersonalFolder.LiveCriteria.LOGINNAME).ToString()) + "_#WRENCH_TAG_END#_')";
                            sExtEmail = "(SELECT EXT_MAIL_ID FROM USER_MSTR WHERE LOGIN_NAME=N'_#WRENCH_TAG_START#_" + ((NucleusEnumerators.PersonalFolder.LiveCriteria.LOGINNAME).ToString()) + "_#WRENCH_TAG_END#_')";
                        }
                        // The value is passed through oTools.CompileSQL before it goes into the
                        // DataTable filter. Only the first match is used, and its single quotes
                        // are doubled so it can sit inside the N'...' literals built below.
                        objusers = dsUsers.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(sValue) + "'");
                        if (objusers != null && objusers.Length > 0)
                            sFUserName = objusers[0]["USER_NAME"].ToString().Replace("'", "''");
                        // The rewrite ORs a test on MAIL_TO with a test on RECIPIENTS_TO. Each
                        // column has ';' replaced by ',' and is wrapped as ", " + list + ",", so a
                        // pattern like '%, x,%' matches whole entries only. For example, "a@x;
                        // b@y" becomes ", a@x, b@y,".
                        if (oDtResult.Rows[iRowIndex]["FIELD"].ToString().Trim() == "[DOC_CORRESPONDENCE.RECIPIENTS_TO]")
                        {
                            // With no '@' in the condition and no live placeholder, the value is
                            // treated as a login name. For login abc with user name "Abc Def",
                            // MAIL_TO is tested against N'%, abc(Abc Def),%' and RECIPIENTS_TO
                            // against N'%, Abc Def,%'.
                            if (!sCondition.Contains("@") && sLiveCriterian.Length == 0)
                            {
                                slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_TO,';',',') + ','";
                                sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_TO,';',',') + ','";
                                // Both "<>" and "Not Like" become Not Like patterns; every other
                                // operator becomes Like.
                                if (oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "<>" || oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "Not Like")
                                {
                                    slogincondition = slogincondition.Trim() + " Not Like N'%, " + sValue.Trim() + "(" + sFUserName + "),%'";
                                    sconditionlog = sconditionlog.Trim() + " Not Like N'%, " + sFUserName.Trim() + ",%'";
                                }
                                else
                                {
                                    slogincondition = slogincondition.Trim() + " Like N'%, " + sValue.Trim() + "(" + sFUserName + "),%'";
                                    sconditionlog = sconditionlog.Trim() + " Like N'%, " + sFUserName.Trim() + ",%'";
                                }
                            }
                            else if (!sCondition.Contains("@") && sLiveCriterian.Length > 0)
                            {
                                // For the logged-in-user placeholder, the patterns are built by
                                // SQL string concatenation ('+...+'). The subquery results are
                                // spliced in where the literal user name would otherwise go.
                                slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_TO,';',',') + ','";
                                sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_TO,';',',') + ','";
                                if (oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "<>" || oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "Not Like")
                                {
                                    slogincondition = slogincondition.Trim() + " Not Like N'%, " + sslivecrriterian.Trim() + "('+" + sLiveCriterian + "+'),%'";
                                    sconditionlog = sconditionlog.Trim() + " Not Like N'%, '+" + sLiveCriterian.Trim() + "+',%'";
                                }
                                else
                                {
                                    slogincondition = slogincondition.Trim() + " Like N'%, " + sslivecrriterian.Trim() + "('+" + sLiveCriterian + "+'),%'";
                                    sconditionlog = sconditionlog.Trim() + " Like N'%, '+" + sLiveCriterian.Trim() + "+',%'";
                                }
                            }
                            else
                            {
                                // A condition containing '@' is treated as a mail address, and the
                                // bare value is matched as a whole entry against both columns.
                                if (oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "<>" || oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "Not Like")
                                {
                                    slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_TO,';',',') + ',' Not Like N'%, " + sValue.Trim() + ",%'";
                                    sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_TO,';',',') + ',' Not Like N'%, " + sValue.Trim() + ",%'";
                                }
                                else
                                {
                                    slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_TO,';',',') + ',' Like N'%, " + sValue.Trim() + ",%'";
                                    sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_TO,';',',') + ',' Like N'%, " + sValue.Trim() + ",%'";
                                }
                            }
                            // Both column tests are wrapped in one parenthesized OR.
                            // String.Replace swaps every occurrence of the original condition text
                            // in sQuery.
                            sConditionNew = "(" + slogincondition + " Or " + sconditionlog + ")";
                            sQuery = sQuery.Replace(sCondition, sConditionNew);
                        }
                        // The CC field is rewritten exactly like the To field, using the MAIL_CC
                        // and RECIPIENTS_CC columns.
                        if (oDtResult.Rows[iRowIndex]["FIELD"].ToString().Trim() == "[DOC_CORRESPONDENCE.RECIPIENTS_CC]")
                        {
                            if (!sCondition.Contains("@") && sLiveCriterian.Length == 0)
                            {
                                slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_CC,';',',') + ','";
                                sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_CC,';',',') + ','";
                                if (oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "<>" || oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "Not Like")
                                {
                                    slogincondition = slogincondition.Trim() + " Not Like N'%, " + sValue.Trim() + "(" + sFUserName + "),%'";
                                    sconditionlog = sconditionlog.Trim() + " Not Like N'%, " + sFUserName.Trim() + ",%'";
                                }
                                else
                                {
                                    slogincondition = slogincondition.Trim() + " Like N'%, " + sValue.Trim() + "(" + sFUserName + "),%'";
                                    sconditionlog = sconditionlog.Trim() + " Like N'%, " + sFUserName.Trim() + ",%'";
                                }
                            }
                            else if (!sCondition.Contains("@") && sLiveCriterian.Length > 0)
                            {
                                slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_CC,';',',') + ','";
                                sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_CC,';',',') + ','";
                                if (oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "<>" || oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "Not Like")
                                {
                                    slogincondition = slogincondition.Trim() + " Not Like N'%, " + sslivecrriterian.Trim() + "('+" + sLiveCriterian + "+'),%'";
                                    sconditionlog = sconditionlog.Trim() + " Not Like N'%, '+" + sLiveCriterian.Trim() + "+',%'";
                                }
                                else
                                {
                                    slogincondition = slogincondition.Trim() + " Like N'%, " + sslivecrriterian.Trim() + "('+" + sLiveCriterian + "+'),%'";
                                    sconditionlog = sconditionlog.Trim() + " Like N'%, '+" + sLiveCriterian.Trim() + "+',%'";
                                }
                            }
                            else
                            {
                                if (oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "<>" || oDtResult.Rows[iRowIndex]["OPERATOR"].ToString() == "Not Like")
                                {
                                    slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_CC,';',',') + ',' Not Like N'%, " + sValue.Trim() + ",%'";
                                    sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_CC,';',',') + ',' Not Like N'%, " + sValue.Trim() + ",%'";
                                }
                                else
                                {
                                    slogincondition = "', ' +REPLACE(DOC_CORRESPONDENCE.MAIL_CC,';',',') + ',' Like N'%, " + sValue.Trim() + ",%'";
                                    sconditionlog = "', ' + REPLACE(DOC_CORRESPONDENCE.RECIPIENTS_CC,';',',') + ',' Like N'%, " + sValue.Trim() + ",%'";
                                }
                            }
                            sConditionNew = "(" + slogincondition + " Or " + sconditionlog + ")";
                            sQuery = sQuery.Replace(sCondition, sConditionNew);
                        }

                        // The sender condition keeps its original test and adds an alternative
                        // that matches on the external mail id.
                        if (oDtResult.Rows[iRowIndex]["FIELD"].ToString().Trim() == "[DOC_CORRESPONDENCE.MAIL_FROM]")
                        {
                            if (sLiveCriterian.Length > 0)
                            {
                                // The placeholder in slogincondition is replaced without its
                                // quotes, so the token stays inside the literal. The quoted
                                // placeholder in sconditionlog is replaced by the EXT_MAIL_ID
                                // subquery, which takes the place of the literal.
                                slogincondition = sCondition.Replace("<<LOGGED IN USER>>", sslivecrriterian);
                                sconditionlog = sCondition.Replace("'<<LOGGED IN USER>>'", sExtEmail);
                                sConditionNew = "(" + slogincondition + " Or " + sconditionlog + ")";
                                // Brackets are removed from the field name so the new text names
                                // the column directly.
                                sConditionNew = sConditionNew.Replace("[DOC_CORRESPONDENCE.MAIL_FROM]", "DOC_CORRESPONDENCE.MAIL_FROM");
                                sQuery = sQuery.Replace(sCondition, sConditionNew);
                            }
                            else
                            {
                                // Without the placeholder, the alternative is added only when the
                                // login was found and has a non-empty EXT_MAIL_ID. Otherwise the
                                // condition stays unchanged.
                                if (objusers != null && objusers.Length > 0)
                                {
                                    if (objusers[0]["EXT_MAIL_ID"].ToString().Length > 0)
                                    {
                                        // String.Replace swaps every occurrence of the bare value
                                        // in the condition text for the escaped external mail id.
                                        slogincondition = sCondition.Replace(sValue, objusers[0]["EXT_MAIL_ID"].ToString().Replace("'", "''"));
                                        sConditionNew = "(" + sCondition + " Or " + slogincondition + ")";
                                        sConditionNew = sConditionNew.Replace("[DOC_CORRESPONDENCE.MAIL_FROM]", "DOC_CORRESPONDENCE.MAIL_FROM");
                                        sQuery = sQuery.Replace(sCondition, sConditionNew);
                                    }
                                }
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                // Every exception is swallowed and reported only through the -1 result.
                return -1;
            }
        }

        /// <summary>
        /// Check the Null operator and correct the operator in case of empty
        /// </summary>
        /// <param name="sQuery">Query to be corrected</param>
        /// <returns>1 on success, -1 on failure</returns>
        private int Correct_Null_Operator(ref string sQuery)
        {
            int iReturn = -1;
            string sField = string.Empty;
            string sFieldOriginalName = string.Empty;
            string sFieldName = string.Empty;

            try
            {
                // Every field row in oDsFieldsDtls is processed. Only the bracketed
                // "[ALIAS.FIELD]" form of each field is searched for and rewritten.
                foreach (System.Data.DataRow objDataRow in oDsFieldsDtls.Tables[0].Rows)
                {
                    sField = "[" + objDataRow["TABLE_ALIAS"] + "." + objDataRow["FIELD_NAME"] + "]";
                    if (sQuery.Contains(sField))
                    {
                        // Null tests are widened to count empty strings. "[T.F] Is Null" becomes "
                        // ([T.F] Is Null Or [T.F] ='')". This replacement leaves "[T.F] Is Not
                        // Null" alone, because that text does not contain "[T.F] Is Null".
                        sQuery = sQuery.Replace(sField + " Is Null", " (" + sField + " Is Null Or " + sField + " ='')");
                        // "[T.F] Is Not Null" becomes " ([T.F] Is Not Null and [T.F] <>'') ", so a
                        // row needs a non-empty value to match.
                        sQuery = sQuery.Replace(sField + " Is Not Null", " (" + sField + " Is Not Null and " + sField + " <>'') ");
                        // An In list that is empty, or that holds only the "?" marker, means no
                        // value was given. The first such field gets a message naming its
                        // description, and the method returns -1 with sQuery already partly
                        // rewritten.
                        if (sQuery.Contains(sField + " In ()"))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8076") + sOpeartion + " rule. Value is not specified for " + objDataRow["DESCRIPTION"].ToString() + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            iReturn = -1;
                            return iReturn;
                        }
                        if (sQuery.Contains(sField + " In (?)"))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8076") + sOpeartion + " rule. Value is not specified for " + objDataRow["DESCRIPTION"].ToString() + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            iReturn = -1;
                            return iReturn;
                        }
                        // The negated form is written with Not before the field, as in " Not [T.F]
                        // In ()".
                        if (sQuery.Contains(" Not " + sField + " In ()"))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8076") + sOpeartion + " rule. Value is not specified for " + objDataRow["DESCRIPTION"].ToString() + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            iReturn = -1;
                            return iReturn;
                        }
                        if (sQuery.Contains(" Not " + sField + " In (?)"))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8076") + sOpeartion + " rule. Value is not specified for " + objDataRow["DESCRIPTION"].ToString() + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            iReturn = -1;
                            return iReturn;
                        }
                        sField = string.Empty;
                    }
                }

                // Reached only when no field had an empty In list. The Null rewrites made above
                // stay in sQuery.
                iReturn = 1;
            }
            catch (Exception es)
            {
                // Any exception shows its message and yields -1.
                iReturn = -1;
                MessageBox.Show(es.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return iReturn;
        }

        #endregion
    }
}
