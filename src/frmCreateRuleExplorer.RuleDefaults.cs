/*
 * Sets up the rule filter editor. It configures the repository editors that the filter columns use
 * for value entry. One GetData call then loads the rule field definitions, their list values and
 * the current folder's record. Each field row becomes an unbound filter column on fltrRule, and
 * its FIELD_TYPE picks the editor. FillCustomProp then runs for the same folder type, and any
 * failure is logged through oTools.ErrorLog rather than rethrown, so the form keeps whatever
 * columns were added before it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Filtering;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils;

namespace WelleRa
{
    public partial class frmCreateRuleExplorer : System.Windows.Forms.Form
    {
        #region Page Events..
        /// <summary>
        /// Reads the form fields iFolderSubType, iFolderType and iFolderID, and writes
        /// oDsFieldsDtls and iRet.
        /// </summary>
        private void LoadRuleDefaults()
        {
            string[] strQry = new string[3];
            string strMsg = string.Empty;
            // A new DataSet replaces any earlier one; GetData fills it through the ref argument.
            oDsFieldsDtls = new DataSet();
            string strConfigQry = string.Empty;

            try
            {
                rpiBtnLov.AutoHeight = false;
                rpiBtnLov.Name = "LOV";
                // Handlers are attached with +=, so each further call of this method would attach
                // them again and run them once more per click.
                rpiBtnLov.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(rpiBtnLov_Click);

                rpiDate.AutoHeight = false;
                rpiDate.Name = "rpiDate";
                // "d" is the standard short date pattern.
                rpiDate.DisplayFormat.FormatString = "d";
                rpiDate.DisplayFormat.FormatType = FormatType.Custom;
                rpiDate.DisplayFormat.FormatType = FormatType.DateTime;

                rpiSelectDate.Name = "rpiSelectDate";
                rpiSelectDate.AutoHeight = false;
                // Read-only with a button handler: the user cannot type a date, and the value is
                // set through rpiSelectDate_ButtonClick.
                rpiSelectDate.ReadOnly = true;
                rpiSelectDate.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(rpiSelectDate_ButtonClick);

                rpiString.AutoHeight = false;
                rpiString.Name = "rpiString";

                // Numeric values for FIELD_TYPE 1 fields are limited to the range -99999 to 99999.
                rpiNumber.MaxValue = 99999;
                rpiNumber.MinValue = -99999;

                rpiSelection.AutoHeight = false;
                rpiSelection.Name = "rpiSelection";
                rpiSelection.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(rpiSelection_Click);

                // Added before the database fields, so this free-text column comes first in the
                // column list, with "[Enter a value]" as its field name.
                fltrRule.FilterColumns.Add(new UnboundFilterColumn("Enter a value",
                    "[Enter a value]", typeof(string), rpiString, FilterColumnClauseClass.String));

                ricbStatus.AutoHeight = false;
                ricbStatus.Items.AddRange(new object[] { "Obsolete", 
                    "Issued", "Released", 
                    "Work In Progress"});
                ricbStatus.Name = "ricbStatus";
                // DisableTextEditor together with ReadOnly leaves the fixed items as the only
                // possible values.
                ricbStatus.TextEditStyle = TextEditStyles.DisableTextEditor;
                ricbStatus.ReadOnly = true;

                ricbOriginType.AutoHeight = false;
                ricbOriginType.Items.AddRange(new object[] { "Customer", "Internal",
                     "Other Unit", "Vendor"});
                ricbOriginType.Name = "ricbOriginType";
                ricbOriginType.TextEditStyle = TextEditStyles.DisableTextEditor;
                ricbOriginType.ReadOnly = true;
                
                #region Create Field dataset

                // Builds extra AND clauses for the field query; with both flags 0 it becomes " AND
                // CONFIG_OBJECT<>2 AND CONFIG_OBJECT<>8", appended after the OBJECT_TYPE
                // condition.
                if (oTools.IntegratePart == 0)
                {
                    strConfigQry = strConfigQry + " AND CONFIG_OBJECT<>" + 2;
                }
                if (oTools.IntegrateBOM == 0)
                {
                    strConfigQry = strConfigQry + " AND CONFIG_OBJECT<>" + 8;
                }

                // Sub types 5, 6 and 7 exclude the attachment fields, sub types 1 to 4 exclude the
                // main document fields, and any other sub type excludes both sets.
                if (iFolderSubType == 5 || iFolderSubType == 7 ||
                    iFolderSubType == 6)
                {
                    strQry[0] = "*,SELECT FIELD_ID,OBJECT_TYPE,DESCRIPTION,TABLE_NAME,TABLE_ALIAS,FIELD_NAME,FIELD_TYPE " +
                    "FROM EXPLORER_RULE_FIELDS WHERE DESCRIPTION NOT IN ('ATTACHMENT PURPOSE','ATTACHED ON','ATTACHED BY') AND OBJECT_TYPE =" + iFolderType + strConfigQry;
                }
                else if (iFolderSubType == 3 || iFolderSubType == 4 ||
                    iFolderSubType == 2 || iFolderSubType == 1)
                {
                    strQry[0] = "*,SELECT FIELD_ID,OBJECT_TYPE,DESCRIPTION,TABLE_NAME,TABLE_ALIAS,FIELD_NAME,FIELD_TYPE " +
                    "FROM EXPLORER_RULE_FIELDS WHERE DESCRIPTION NOT IN ('MAIN DOCUMENT SHEET NUMBER','MAIN DOCUMENT NUMBER') AND OBJECT_TYPE =" + iFolderType + strConfigQry;
                }
                else
                {
                    strQry[0] = "*,SELECT FIELD_ID,OBJECT_TYPE,DESCRIPTION,TABLE_NAME,TABLE_ALIAS,FIELD_NAME,FIELD_TYPE " +
                    "FROM EXPLORER_RULE_FIELDS WHERE DESCRIPTION NOT IN ('ATTACHMENT PURPOSE','ATTACHED ON','ATTACHED BY','MAIN DOCUMENT SHEET NUMBER','MAIN DOCUMENT NUMBER') AND OBJECT_TYPE =" + iFolderType + strConfigQry;
                }
                // Result table 1 holds the list values for this folder type.
                strQry[1] = "*,SELECT FIELD_ID,OBJECT_TYPE,LOV_VALUE,LOV_INT_VALUE FROM EXPLORER_RULE_FIELDS_LOV WHERE OBJECT_TYPE =" + iFolderType;
                // Result tables follow query order, so this folder row becomes table 2, which is
                // read below.
                strQry[2] = "*,SELECT FOLDER_SUB_TYPE,* FROM EXPLORER_FOLDER WHERE FOLDER_ID=" + iFolderID + "";
                // GetData returns 1 on success; any other value carries its message in strMsg,
                // which is thrown so the catch block logs it.
                iRet = oTools.GetData(oTools.Native, strQry, ref oDsFieldsDtls, ref strMsg);
                if (iRet != 1) throw new Exception(strMsg);
                if (oDsFieldsDtls != null && oDsFieldsDtls.Tables.Count > 1 && oDsFieldsDtls.Tables[2].Rows.Count > 0)
                {
                    Int32 iSubType = 0;
                    // A DBNull sub type turns into an empty string, which Convert.ToInt32 rejects
                    // with a FormatException that the catch block logs.
                    iSubType = Convert.ToInt32(oDsFieldsDtls.Tables[2].Rows[0]["FOLDER_SUB_TYPE"].ToString());
                    if (iSubType == 0)
                    {
                        // Select returns an array, so deleting rows inside this loop does not
                        // change the collection being enumerated.
                        foreach (DataRow dr in oDsFieldsDtls.Tables[0].Select("DESCRIPTION='Resources'"))
                        {
                            dr.Delete();
                        }
                        // AcceptChanges removes the deleted rows from Rows, so the loop below
                        // never reads a deleted row, which would throw.
                        oDsFieldsDtls.AcceptChanges();
                    }
                }
                #region Create fields

                // FIELD_TYPE picks the editor: 0 plain text, 1 numeric, 2 date via button, 3
                // rpiLov, 4 selection button; any other code adds no column. The column field name
                // is TABLE_ALIAS.FIELD_NAME, so alias D with field TITLE gives "D.TITLE".
                foreach (DataRow drfld in oDsFieldsDtls.Tables[0].Rows)
                {
                    if (drfld["FIELD_TYPE"].ToString() == "0")
                        fltrRule.FilterColumns.Add(new UnboundFilterColumn(drfld["DESCRIPTION"].ToString(),
                            drfld["TABLE_ALIAS"].ToString() + "." + drfld["FIELD_NAME"].ToString(),
                            typeof(string), rpiString, FilterColumnClauseClass.String));
                    else if (drfld["FIELD_TYPE"].ToString() == "1")
                        fltrRule.FilterColumns.Add(new UnboundFilterColumn(drfld["DESCRIPTION"].ToString(),
                            drfld["TABLE_ALIAS"].ToString() + "." + drfld["FIELD_NAME"].ToString(),
                            typeof(string),rpiNumber,FilterColumnClauseClass.String));
                    else if (drfld["FIELD_TYPE"].ToString() == "2")
                        fltrRule.FilterColumns.Add(new UnboundFilterColumn(drfld["DESCRIPTION"].ToString(),
                            drfld["TABLE_ALIAS"].ToString() + "." + drfld["FIELD_NAME"].ToString(),
                            typeof(string), rpiSelectDate, FilterColumnClauseClass.String));
                    else if (drfld["FIELD_TYPE"].ToString() == "3")
                        fltrRule.FilterColumns.Add(new UnboundFilterColumn(drfld["DESCRIPTION"].ToString(),
                            drfld["TABLE_ALIAS"].ToString() + "." + drfld["FIELD_NAME"].ToString(),
                            typeof(string), rpiLov, FilterColumnClauseClass.String));
                    else if (drfld["FIELD_TYPE"].ToString() == "4")
                        fltrRule.FilterColumns.Add(new UnboundFilterColumn(drfld["DESCRIPTION"].ToString(), drfld["TABLE_ALIAS"].ToString() + "." + drfld["FIELD_NAME"].ToString(),
                            typeof(string), rpiSelection, FilterColumnClauseClass.String));
                }
                #endregion
                #endregion
                // A return value of -1 means failure, with the message in strMsg.
                iRet = FillCustomProp(iFolderType, ref strMsg);
                if (iRet == -1) throw new Exception(strMsg);
            }
            catch (Exception ex)
            {
                try
                {
                    // The inner try with an empty catch means a failure while logging is dropped,
                    // so this method does not throw to its caller.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Utilities");
                }
                catch { }
            }
            finally
            {
                // Runs on both the success and error paths.
                strQry = null;
            }
        }
        #endregion
    }
}
