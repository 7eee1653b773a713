/*
 * Fills in the value part of a rule condition by opening the lookup that matches the field being
 * edited. The click handler reads form-level state set elsewhere: iFolderType picks the kind of
 * folder, sSelFieldDesc names the chosen field and sSelOperand the operator. It then routes to a
 * search dialog from Search.CommomSearch, Workflow.CommonSearch or a small selection form. Each
 * lookup returns rows through a ref DataSet or DataTable, and the matching column of the first row
 * is written into the third child control of fltrRule, the filter control. For user fields with
 * the AnyOf operator, the rows also go to EnableMultiSelectUsers along with the quoted text that
 * was in that control before the lookup. Lookup errors come back as an int status plus a message
 * string, are raised as exceptions and are shown in one message box at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WToolsObject;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace WelleRa
{
    public partial class frmCreateRuleExplorer : Form
    {
        /// <summary>
        /// Handles the click on the value selector and returns nothing. Its result is the new Text
        /// of fltrRule.Controls[2], and the form-level iRet holds the status of the last lookup
        /// that assigned it. When neither the folder type nor the field name matches a branch, the
        /// method does nothing and the control keeps its old text. A lookup that yields no rows
        /// also leaves the existing value as it was.
        /// </summary>
        private void rpiSelection_Click(object sender, EventArgs e)
        {
            // One search helper serves most branches. Flags such as bFromPersonalFolder,
            // bShowAllGen and Category are set on it just before the call they affect. Branches
            // that build their own helper (Attachment purpose, Area Code, System Code and some
            // Project ID branches) do not see those flags.
            Search.CommomSearch search = new Search.CommomSearch(ref oTools);

            // Receives the lookup rows by ref. Most branches read only Tables[0].Rows[0], so when
            // a dialog returns several rows, only the first becomes the single value written to
            // the control.
            DataSet dsColleqURs = new DataSet();
            // Filled only by Get_Genealogy, which also returns the selected ID in iTemp and a
            // display string in sTemp.
            DataTable dtGenealogies = new DataTable();
            // Passed only as the second result set of the four-argument Get_GroupUsers overload
            // used with the AnyOf operator.
            DataSet coDsDummy = new DataSet();
            DataTable dtTemp = new DataTable();
            string strMsg = string.Empty;
            string sNameForSrch = string.Empty;
            string sTemp = string.Empty;
            // Starts at -1 and is overwritten through ref by Get_Genealogy with the chosen
            // genealogy ID. Only folder type 0 copies it into iSelectedGenealogyID.
            int iTemp = -1;

            string multiOrders = string.Empty;
            string dg = string.Empty;
            try
            {
                //Multi Order
                if (fltrRule.Controls[2].Text.Length > 0)
                {
                    // The current text is captured before the switch runs. The user branches
                    // overwrite Controls[2].Text with the first login name before calling
                    // EnableMultiSelectUsers, so dg is the only way the earlier value reaches that
                    // call.
                    dg = fltrRule.Controls[2].Text;
                    // Wraps the value in single quotes, so text abc becomes 'abc'. When the
                    // control was empty, dg stays an empty string and is not turned into a pair of
                    // quotes.
                    dg = "'" + dg + "'";
                }


                // iFolderType selects which set of field names is recognised. Folder numbers with
                // no case fall out of the switch with no lookup, and inside a case a field name
                // with no branch does the same.
                switch (iFolderType)
                {
                    case 0:
                        // Field names are compared exactly and case-sensitively here, so a
                        // description with different casing or spacing reaches no branch. Folder
                        // types 3 and 4 compare upper-cased text instead.
                        if (sSelFieldDesc == "Created By" || sSelFieldDesc == "Current Stage user" || sSelFieldDesc == "Current Stage user(Information)" || sSelFieldDesc == "Current Stage user(Action)" || sSelFieldDesc == "Checked out By" || sSelFieldDesc == "Sent By" ||
                            sSelFieldDesc == "To be replied by" || sSelFieldDesc == "Reply expected from" || sSelFieldDesc == "Reply to be received by" || sSelFieldDesc == "Attached by" || sSelFieldDesc == "From" || sSelFieldDesc == "Sent To")
                        {
                            // Set on the shared helper before either Get_GroupUsers overload, so
                            // the flag is in place for whichever lookup runs next.
                            search.bFromPersonalFolder = true;
                            // AnyOf uses the overload with a second result set and an extra string
                            // argument. Every other operand uses the two-argument form, and both
                            // fill dsColleqURs.
                            if (sSelOperand == "AnyOf")
                            {
                                // The four-argument overload receives coDsDummy and an empty
                                // string. Its rows in dsColleqURs feed both the single value
                                // written below and the multi-select call.
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            // Status 1 means success. An error is raised only when the status is
                            // not 1 and a message came back, so a failing status with an empty
                            // message falls through to the row check below.
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            // The three checks guard each step of Tables[0].Rows[0]. A null set, a
                            // set with no tables or an empty first table all leave the control
                            // text as it was.
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (sSelOperand == "AnyOf")
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                {
                                    // Runs after the first login has been written. It receives the
                                    // full rows, the pre-lookup quoted text in dg, the field
                                    // description, and strMsg by ref as the lookups do.
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                }
                        }

                        else if (sSelFieldDesc == "Recipients(To)" || sSelFieldDesc == "Recipients(Cc)")
                        {
                            // Recipient fields use the single-value user lookup whatever the
                            // operand, and the status is not checked. Only the presence of rows
                            // decides whether the first login name is written.
                            search.bFromPersonalFolder = true;
                            iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                        }

                        else if (sSelFieldDesc == "Project ID")
                        {
                            // Project IDs come from the order lookup with fixed false flags and an
                            // empty filter string. The ORDER_NO of the first selected row becomes
                            // the value, untrimmed.
                            iRet = search.Get_Order(ref dsColleqURs, false, ref strMsg, string.Empty,false);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }
                        else if (sSelFieldDesc == "Document Genealogy")
                        {
                            // This is the only Document Genealogy branch that sets bShowAllGen
                            // before calling Get_Genealogy.
                            search.bShowAllGen = true;
                            // Returns the chosen ID in iTemp and a display string in sTemp. This
                            // branch writes a display column from the first returned row rather
                            // than sTemp, which the other genealogy branches use.
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Document, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                            {
                                // The GEN_STR_DISP_STYLE_CODE column of the first row is written,
                                // so the text matches what the genealogy table shows.
                                fltrRule.Controls[2].Text = dtGenealogies.Rows[0]["GEN_STR_DISP_STYLE_CODE"].ToString();
                                // The numeric ID is kept in iSelectedGenealogyID next to the
                                // displayed text. It is stored only when rows came back, so a
                                // lookup without rows keeps the previous ID.
                                iSelectedGenealogyID = iTemp;
                            }
                        }
                        else if (sSelFieldDesc == "Origin Code")
                        {
                            // The origin dialog exposes a type number and both a code and a name.
                            // This branch reads the code.
                            Search.frmSelectOrigin frmOrigin = new Search.frmSelectOrigin(ref oTools);
                            string sOriginCode = string.Empty;
                            int iOriginType = 0;

                            // ShowDialog blocks until the dialog closes, so iOriginType and
                            // sOriginCode are read only after the user has finished with it.
                            frmOrigin.ShowDialog();

                            iOriginType = frmOrigin.iOriginType;
                            sOriginCode = frmOrigin.sOriginCode;

                            // A negative type, or a code that is blank after trimming, leaves the
                            // control unchanged.
                            if (iOriginType >= 0 && sOriginCode.Trim().Length > 0)
                            {

                                // The type is appended as a readable suffix: 0 is Customer, 1
                                // Vendor, 2 Other Unit and 3 Internal. For example, code C01 with
                                // type 1 becomes C01(Vendor), while a type above 3 is written with
                                // no suffix.
                                if (iOriginType == 0)
                                {
                                    sOriginCode = sOriginCode + "(Customer)";
                                }
                                else if (iOriginType == 1)
                                {
                                    sOriginCode = sOriginCode + "(Vendor)";
                                }
                                else if (iOriginType == 2)
                                {
                                    sOriginCode = sOriginCode + "(Other Unit)";
                                }
                                else if (iOriginType == 3)
                                {
                                    sOriginCode = sOriginCode + "(Internal)";
                                }
                                // Only reached inside the guard. The written text includes the
                                // suffix, so later reads of this control see C01(Vendor) rather
                                // than C01.
                                fltrRule.Controls[2].Text = sOriginCode;
                            }


                        }
                        else if (sSelFieldDesc == "Origin Name")
                        {
                            // Uses the same dialog and suffix mapping as Origin Code but reads the
                            // name instead. For example, name X1 with type 0 becomes X1(Customer).
                            Search.frmSelectOrigin frmOrigin = new Search.frmSelectOrigin(ref oTools);
                            string sOriginName = string.Empty;
                            int iOriginType = 0;

                            frmOrigin.ShowDialog();

                            iOriginType = frmOrigin.iOriginType;
                            sOriginName = frmOrigin.sOriginName;

                            if (iOriginType >= 0 && sOriginName.Trim().Length > 0)
                            {

                                if (iOriginType == 0)
                                {
                                    sOriginName = sOriginName + "(Customer)";
                                }
                                else if (iOriginType == 1)
                                {
                                    sOriginName = sOriginName + "(Vendor)";
                                }
                                else if (iOriginType == 2)
                                {
                                    sOriginName = sOriginName + "(Other Unit)";
                                }
                                else if (iOriginType == 3)
                                {
                                    sOriginName = sOriginName + "(Internal)";
                                }
                                fltrRule.Controls[2].Text = sOriginName;
                            }

                        }

                        else if (sSelFieldDesc == "Customer Code")
                        {
                            // Customer Code writes CUSTOMER_CODE. The Customer Name branches in
                            // folder types 5 and 6 write the NAME column from the same lookup.
                            iRet = search.Get_Customer(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString();
                        }

                        else if (sSelFieldDesc == "Workflow Team")
                        {
                            // A separate workflow search object is used. ICalledFrom is 0 here and
                            // 1 in the Workflow branch of folder type 1, which is the only
                            // difference in how the two branches call Get_WFTeam.
                            Workflow.CommonSearch commonSrch = new Workflow.CommonSearch(ref oTools);
                            commonSrch.ICalledFrom = 0;
                            // The status is not checked here; the row check alone decides whether
                            // WF_TEAM_NAME is written.
                            iRet = commonSrch.Get_WFTeam(ref dsColleqURs, ref strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                        }

                        else if (sSelFieldDesc == "Attachment purpose")
                        {
                            DataSet ds = new DataSet();
                            strMsg = string.Empty;
                            // The shared helper is replaced with a fresh instance, so flags set on
                            // the old one do not reach this call. No other branch runs later in
                            // the same click.
                            search = new Search.CommomSearch(ref oTools);
                            // Any positive status counts as success here, unlike the == 1 tests
                            // elsewhere. A zero or negative status skips the write and shows no
                            // message.
                            if (search.Get_AssocPurpose(ref ds, ref strMsg) > 0)
                                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                    fltrRule.Controls[2].Text = ds.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();
                        }

                        else if (sSelFieldDesc == "Internal Approval Status Code")
                        {
                            DataSet ds = new DataSet();
                            strMsg = string.Empty;
                            // The status-code form returns its selection in coDs, which is read
                            // after the modal dialog closes and before the form is disposed.
                            Search.frmSelectInternalStatusCode intCode = new Search.frmSelectInternalStatusCode(ref oTools);
                            intCode.ShowDialog();
                            ds = intCode.coDs;
                            // The form is disposed right after coDs is read; ds keeps its own
                            // reference to the returned result set.
                            intCode.Dispose();
                            // A null result set counts as no selection and leads to the warning
                            // below instead of a write.
                            if (ds != null)
                            {
                                fltrRule.Controls[2].Text = ds.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString();
                            }
                            else
                            {
                                // Only warns and writes nothing, so the previous value stays in
                                // the control.
                                MessageBox.Show("You cannot put empty values for Internal Approval Status Code", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        else if (sSelFieldDesc == "Documents sent to current user through Transmittal type")
                        {
                            // Category is set to 0 on the shared helper before the
                            // transmittal-type lookup. The Transmittal Type branch of folder type
                            // 13 does the same.
                            search.Category = 0;
                            iRet = search.Get_TransType(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                            {
                                throw new Exception(strMsg);
                            }
                            // Folder type 0 writes TRANS_CODE, whereas folder type 13 writes
                            // TRANS_DESC from the same lookup.
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["TRANS_CODE"].ToString();
                        }

                        else if (sSelFieldDesc == "Life Cycle Status/Issue Purpose")
                        {
                            // Called with the fixed arguments -1, 1, -1 and false, and the
                            // STATUS_CODE of the first row is written. Folder type 13 makes the
                            // same call for both of its life cycle field names.
                            iRet = search.Get_LifeCycleStatus(-1, 1, -1, ref dsColleqURs, ref strMsg, false);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["STATUS_CODE"].ToString();
                        }
                        else if (sSelFieldDesc == "Area Code")
                        {
                            // A fresh search object serves the area lookup. Its status is ignored,
                            // and only the returned rows decide whether AREA_CODE is written.
                            Search.CommomSearch csObj = new Search.CommomSearch(ref oTools);
                            iRet = csObj.Get_ProjectArea(ref dsColleqURs, ref strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["AREA_CODE"].ToString();
                        }
                        else if (sSelFieldDesc == "System Code")
                        {
                            Search.CommomSearch csObj = new Search.CommomSearch(ref oTools);
                            // Part groups use early returns. A status other than 1, a null set, no
                            // tables or no rows each leave the method at once, with no message and
                            // no change to the control.
                            iRet = csObj.Get_Part_Group(ref dsColleqURs, ref strMsg);
                            if (iRet != 1)
                            {
                                return;
                            }
                            if (dsColleqURs == null)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables.Count == 0)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables[0].Rows.Count == 0)
                            {
                                return;
                            }
                            // Once the early returns have passed, all three conditions hold, so
                            // the GROUP_CODE of the first row is always written at this point.
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = (dsColleqURs.Tables[0].Rows[0]["GROUP_CODE"].ToString());
                        }
                        // Leaves the switch. Nothing follows the try block, so the method ends
                        // here.
                        break;

                    // DrawNo Start
                    case 1:
                        // Folder type 1 repeats the user-lookup pattern of folder type 0 with its
                        // own list of field names.
                        if (sSelFieldDesc == "Scheduled by" || sSelFieldDesc == "Current Stage user" || sSelFieldDesc == "Current Stage user(Information)" || sSelFieldDesc == "Current Stage user(Action)" || sSelFieldDesc == "Scheduled by"
                            || sSelFieldDesc == "Sent By")
                        {
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (sSelOperand == "AnyOf")
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                {
                                    // As in folder type 0, the AnyOf path first writes the first
                                    // login, then passes all rows plus the quoted prior text in dg
                                    // to EnableMultiSelectUsers.
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                }
                        }
                        else if (sSelFieldDesc == "Document Genealogy")
                        {
                            // Unlike folder type 0, no bShowAllGen flag is set. The display string
                            // returned in sTemp is written, and the ID in iTemp is not copied to
                            // iSelectedGenealogyID.
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Document, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }

                        else if (sSelFieldDesc == "Resources")
                        {
                            // Resources use the single-value user lookup whatever the operand and
                            // ignore its status. The first LOGIN_NAME is written when rows exist.
                            search.bFromPersonalFolder = true;
                            iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                        }
                        else if (sSelFieldDesc == "Project Genealogy")
                        {
                            // Project, Part and Task Genealogy differ only in the object kind
                            // passed to Get_Genealogy (Project, Part and WorkPackage). Each writes
                            // sTemp when the returned table has rows.
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Project, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        else if (sSelFieldDesc == "Part Genealogy")
                        {
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Part, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        else if (sSelFieldDesc == "Task Genealogy")
                        {
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.WorkPackage, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        else if (sSelFieldDesc == "Project ID")
                        {
                            // This branch resets the result set and uses its own search object. On
                            // failure it returns early with a warning instead of throwing into the
                            // catch block.
                            dsColleqURs = new DataSet();
                            Search.CommomSearch com = new Search.CommomSearch(ref oTools);
                            iRet = com.Get_Order(ref dsColleqURs, false, ref strMsg, "",false);
                            // Any status other than 1 shows strMsg in a warning box captioned with
                            // the application name and leaves the method. This happens even when
                            // strMsg is empty.
                            if (iRet != 1)
                            {
                                MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (dsColleqURs == null)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables.Count == 0)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables[0].Rows.Count == 0)
                            {
                                return;
                            }

                            // The order number is trimmed here, so " P100 " becomes "P100". The
                            // folder type 0 Project ID branch writes it untrimmed.
                            fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                        }
                        else if (sSelFieldDesc == "Origin Code")
                        {
                            // Origin Code and Origin Name in folder type 1 follow the same modal
                            // dialog, guard and suffix rules as in folder type 0.
                            Search.frmSelectOrigin frmOrigin = new Search.frmSelectOrigin(ref oTools);
                            string sOriginCode = string.Empty;
                            int iOriginType = 0;

                            frmOrigin.ShowDialog();

                            iOriginType = frmOrigin.iOriginType;
                            sOriginCode = frmOrigin.sOriginCode;

                            if (iOriginType >= 0 && sOriginCode.Trim().Length > 0)
                            {

                                if (iOriginType == 0)
                                {
                                    sOriginCode = sOriginCode + "(Customer)";
                                }
                                else if (iOriginType == 1)
                                {
                                    sOriginCode = sOriginCode + "(Vendor)";
                                }
                                else if (iOriginType == 2)
                                {
                                    sOriginCode = sOriginCode + "(Other Unit)";
                                }
                                else if (iOriginType == 3)
                                {
                                    sOriginCode = sOriginCode + "(Internal)";
                                }
                                fltrRule.Controls[2].Text = sOriginCode;
                            }


                        }
                        else if (sSelFieldDesc == "Origin Name")
                        {
                            // Reads sOriginName once the dialog has closed. A type above 3 leaves
                            // the name with no suffix, and a negative type writes nothing.
                            Search.frmSelectOrigin frmOrigin = new Search.frmSelectOrigin(ref oTools);
                            string sOriginName = string.Empty;
                            int iOriginType = 0;

                            frmOrigin.ShowDialog();

                            iOriginType = frmOrigin.iOriginType;
                            sOriginName = frmOrigin.sOriginName;

                            if (iOriginType >= 0 && sOriginName.Trim().Length > 0)
                            {

                                if (iOriginType == 0)
                                {
                                    sOriginName = sOriginName + "(Customer)";
                                }
                                else if (iOriginType == 1)
                                {
                                    sOriginName = sOriginName + "(Vendor)";
                                }
                                else if (iOriginType == 2)
                                {
                                    sOriginName = sOriginName + "(Other Unit)";
                                }
                                else if (iOriginType == 3)
                                {
                                    sOriginName = sOriginName + "(Internal)";
                                }
                                fltrRule.Controls[2].Text = sOriginName;
                            }


                        }

                        else if (sSelFieldDesc == "Internal Approval Status Code")
                        {
                            DataSet ds = new DataSet();
                            strMsg = string.Empty;
                            // Same status-code selection as folder type 0: show the modal form,
                            // read coDs, dispose the form, and warn when nothing came back.
                            Search.frmSelectInternalStatusCode intCode = new Search.frmSelectInternalStatusCode(ref oTools);
                            intCode.ShowDialog();
                            ds = intCode.coDs;
                            intCode.Dispose();
                            if (ds != null)
                            {
                                fltrRule.Controls[2].Text = ds.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString();
                            }
                            else
                            {
                                MessageBox.Show("You cannot put empty values for Internal Approval Status Code", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        else if (sSelFieldDesc == "Workflow")
                        {
                            Workflow.CommonSearch commonSrch = new Workflow.CommonSearch(ref oTools);
                            // ICalledFrom is 1 here, while the folder type 0 Workflow Team branch
                            // passes 0. The same WF_TEAM_NAME column is written.
                            commonSrch.ICalledFrom = 1;
                            iRet = commonSrch.Get_WFTeam(ref dsColleqURs, ref strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                        }

                        else if (sSelFieldDesc == "Area Code")
                        {
                            Search.CommomSearch csObj = new Search.CommomSearch(ref oTools);
                            // Area Code and System Code mirror the folder type 0 branches,
                            // including the silent early returns for part groups.
                            iRet = csObj.Get_ProjectArea(ref dsColleqURs, ref strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["AREA_CODE"].ToString();
                        }
                        else if (sSelFieldDesc == "System Code")
                        {
                            Search.CommomSearch csObj = new Search.CommomSearch(ref oTools);
                            iRet = csObj.Get_Part_Group(ref dsColleqURs, ref strMsg);
                            if (iRet != 1)
                            {
                                return;
                            }
                            if (dsColleqURs == null)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables.Count == 0)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables[0].Rows.Count == 0)
                            {
                                return;
                            }
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = (dsColleqURs.Tables[0].Rows[0]["GROUP_CODE"].ToString());
                        }

                        break;
                    // DrawNo End

                    // Workspace start
                     
                    case 8:
                        {
                            // Folder type 8 is a braced case block. Part Number opens the part
                            // search only when oTools.IntegratePart equals 1; otherwise the click
                            // does nothing for that field.
                            if (sSelFieldDesc == "Part Number")
                            {
                                string sFetchData = string.Empty;
                                if (oTools.IntegratePart == 1)
                                {
                                    // ShowPartSearch receives sFetchData by ref. This branch
                                    // itself writes nothing to Controls[2].
                                    ShowPartSearch(ref sFetchData);
                                }
                            }
                            else if (sSelFieldDesc == "Created By" || sSelFieldDesc == "Approved By" || sSelFieldDesc == "Released By" || sSelFieldDesc == "Rejected By" || sSelFieldDesc == "Revised By" || sSelFieldDesc == "Last Edited By"
                                || sSelFieldDesc == "Completed By")
                            {
                                // Workspace user fields add Completed By to the creation, approval
                                // and edit fields that folder type 2 recognises.
                                search.bFromPersonalFolder = true;
                                if (sSelOperand == "AnyOf")
                                {
                                    iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                                }
                                else
                                {
                                    iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                                }

                                if (iRet != 1 && strMsg != string.Empty)
                                    throw new Exception(strMsg);
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                    fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                                //Multi
                                if (sSelOperand == "AnyOf")
                                    if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                    {
                                        this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                    }
                            }
                        }
                        break;

                    case 2:
                        if (sSelFieldDesc == "Part Genealogy")
                        {
                            // Part Genealogy writes the display string from sTemp, as in folder
                            // type 1.
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Part, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        else if (sSelFieldDesc == "Part Number")
                        {
                            string sFetchData = string.Empty;
                            if (oTools.IntegratePart == 1)
                            {
                                // As in folder type 8, the part search opens only when part
                                // integration is set to 1.
                                ShowPartSearch(ref sFetchData);
                            }
                        }
                        else if (sSelFieldDesc == "Created By" || sSelFieldDesc == "Approved By" || sSelFieldDesc == "Revised By" || sSelFieldDesc == "Released By" || sSelFieldDesc == "Rejected By" || sSelFieldDesc == "Last Edited By")
                        {
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (sSelOperand == "AnyOf")
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                {
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                }
                        }
                        else if (sSelFieldDesc == "Part Type")
                        {
                            // GetPartType returns no status, so there is no error path.
                            // PART_TYPE_CODE is written only when the first table has rows.
                            search.GetPartType(ref dsColleqURs);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                            {
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                            }
                        }
                        break;
                    // Workspace end

                    // Enquiry start
                    case 6:
                        // Folder type 6 uses the Project object kind for its genealogy and the
                        // shared order lookup for its ID.
                        if (sSelFieldDesc == "Enquiry/Project Genealogy")
                        {
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Project, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        else if (sSelFieldDesc == "Enquiry/Project ID")
                        {
                            iRet = search.Get_Order(ref dsColleqURs, false, ref strMsg, string.Empty,false);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }
                        else if (sSelFieldDesc == "Enquiry/Project Manager")
                        {
                            // The manager lookup Get_PE returns user rows, and the first
                            // LOGIN_NAME becomes the value.
                            iRet = search.Get_PE(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                        }
                        else if (sSelFieldDesc == "Customer Name")
                        {
                            iRet = search.Get_Customer(ref dsColleqURs, ref strMsg);
                            // Here any status other than 1 raises an error even when the message
                            // is empty. The folder type 5 Customer Name branch raises only when a
                            // message exists.
                            if (iRet != 1)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["NAME"].ToString();
                        }
                        break;
                    // Enquiry end

                    // Project book start
                    case 5:
                        // Folder type 5 writes the customer NAME column, not CUSTOMER_CODE.
                        if (sSelFieldDesc == "Customer Name")
                        {
                            iRet = search.Get_Customer(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["NAME"].ToString();
                        }
                        else if (sSelFieldDesc == "Enquiry/Project ID")
                        {
                            iRet = search.Get_Order(ref dsColleqURs, false, ref strMsg, string.Empty,false);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }
                        else if (sSelFieldDesc == "Enquiry/Project Type")
                        {
                            // The order-type lookup writes the description column ORDER_TYPE_DESC
                            // rather than a code.
                            iRet = search.Get_OrderType(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_TYPE_DESC"].ToString();
                        }
                        else if (sSelFieldDesc == "Enquiry/Project Manager")
                        {
                            iRet = search.Get_PE(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                        }
                        else if (sSelFieldDesc == "Enquiry/Project Genealogy")
                        {
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Project, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        break;
                    // Project book end

                    // Change management start
                    case 3:
                        // Folder types 3 and 4 upper-case the field description before comparing,
                        // so Created by and CREATED BY both match.
                        if (sSelFieldDesc.ToUpper() == "CR CATEGORY")
                        {
                            String crCategory = String.Empty;
                            int crCategoryID = -1;
                            int iRet = -1;
                            Search.CommomSearch csObj = new Search.CommomSearch(ref oTools);
                            // Get_CRCategory returns the chosen ID and name through ref
                            // parameters, and its return value is not captured. Whether the next
                            // line throws therefore rests on strMsg.
                            csObj.Get_CRCategory(ref crCategoryID, ref crCategory, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (crCategory != null)
                                fltrRule.Controls[2].Text = crCategory;
                        }
                        else if (sSelFieldDesc.ToUpper() == "CREATED BY" || sSelFieldDesc.ToUpper() == "PENDING USER")
                        {
                            // Created By and Pending User share the usual user lookup, with the
                            // multi-select step for AnyOf.
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (sSelOperand == "AnyOf")
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                {
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                }
                        }
                        break;
                    // Change management end

                    //  Change Notes start
                    case 4:
                        // Folder type 4 recognises only these two user fields and handles them the
                        // same way as folder type 3.
                        if (sSelFieldDesc.ToUpper() == "CREATED BY"|| sSelFieldDesc.ToUpper() == "PENDING USER")
                        {
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (sSelOperand == "AnyOf")
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                {
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                }
                        }
                        break;
                    // Change Notes end

                    // Transmittal start
                    case 13:
                        // Transmittal user fields, including Cc, To and Distribution List, use the
                        // shared user lookup.
                        if (sSelFieldDesc == "Created By" || sSelFieldDesc == "Released By" || sSelFieldDesc == "Cc" || sSelFieldDesc == "To" || sSelFieldDesc == "Distribution List")
                        {
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            // In this folder type the two operands are exclusive. AnyOf hands the
                            // rows to EnableMultiSelectUsers without writing the first login, and
                            // any other operand writes only the first LOGIN_NAME.
                            if (sSelOperand == "AnyOf")
                            {
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                            }
                            else
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                    fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                        }
                        else if (sSelFieldDesc == "Project ID")
                        {
                            iRet = search.Get_Order(ref dsColleqURs, false, ref strMsg, string.Empty,false);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }
                        else if (sSelFieldDesc == "Document Genealogy")
                        {
                            // Document Genealogy here writes sTemp and neither sets bShowAllGen
                            // nor stores the ID, unlike folder type 0.
                            iRet = search.Get_Genealogy(Shared.Enumerators.Objects.Document, false, ref iTemp, ref sTemp, ref dtGenealogies, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dtGenealogies != null && dtGenealogies.Rows.Count > 0)
                                fltrRule.Controls[2].Text = sTemp;
                        }
                        else if (sSelFieldDesc == "Life Cycle Status/Issue Purpose" || sSelFieldDesc == "Life Cycle Status")
                        {
                            iRet = search.Get_LifeCycleStatus(-1, 1, -1, ref dsColleqURs, ref strMsg, false);
                            if (iRet != 1 && strMsg != string.Empty)
                            {
                                throw new Exception(strMsg);
                            }
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["STATUS_CODE"].ToString();
                        }
                        else if (sSelFieldDesc == "Transmittal Type")
                        {
                            search.Category = 0;
                            iRet = search.Get_TransType(ref dsColleqURs, ref strMsg);
                            if (iRet != 1 && strMsg != string.Empty)
                            {
                                throw new Exception(strMsg);
                            }
                            // The description column TRANS_DESC is written here, where folder type
                            // 0 writes the code.
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["TRANS_DESC"].ToString();
                        }
                        break;
                    // Transmittal end

                    //MOM change starts
                    case 39:
                        // Folder type 39 accepts both Project ID and Project Number for the order
                        // lookup and adds Completed By to its user fields.
                        if (sSelFieldDesc == "Created By" || sSelFieldDesc == "Completed By" || sSelFieldDesc == "Cc" || sSelFieldDesc == "To")
                        {
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (sSelOperand == "AnyOf")
                                if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                {
                                    this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                                }
                        }
                        else if (sSelFieldDesc == "Project ID" || sSelFieldDesc == "Project Number")
                        {
                            iRet = search.Get_Order(ref dsColleqURs, false, ref strMsg, string.Empty, false);
                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }
                        else if (sSelFieldDesc == "Origin Name")
                        {

                            // Origin Name in this folder type depends on a [DOM.ID] condition
                            // already present in the filter expression. Without one, nothing
                            // happens.
                            if (fltrRule.FilterString.Contains("[DOM.ID]"))
                            {

                                // Matching is a plain substring search on FilterString, so the
                                // condition must read exactly [DOM.ID] = 'Customer' with that
                                // spacing and quoting. The tests run in the order Customer,
                                // Vendor, Other Unit, Internal, and the first match wins. For
                                // example, a filter containing [DOM.ID] = 'Vendor' opens the
                                // vendor lookup and writes VENDOR_CODE.
                                if (fltrRule.FilterString.Contains("[DOM.ID] = 'Customer'"))
                                {
                                    iRet = search.Get_Customer(ref dsColleqURs, ref strMsg);
                                    if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                        fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["CUSTOMER_CODE"].ToString();
                                }
                                else if (fltrRule.FilterString.Contains("[DOM.ID] = 'Vendor'"))
                                {
                                    iRet = search.Get_Vendor(ref dsColleqURs, ref strMsg);
                                    if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                        fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["VENDOR_CODE"].ToString();
                                }
                                else if (fltrRule.FilterString.Contains("[DOM.ID] = 'Other Unit'"))
                                {
                                    iRet = search.Get_OtherUnit(ref dsColleqURs, ref strMsg);
                                    if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                        fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["OTHER_UNIT_CODE"].ToString();
                                }
                                else if (fltrRule.FilterString.Contains("[DOM.ID] = 'Internal'"))
                                {
                                    // Internal origins come from the discipline lookup with
                                    // argument 0, which writes DISPLN_CODE. None of these four
                                    // lookups has its status checked, so only the returned rows
                                    // matter.
                                    iRet = search.Get_Discipline(ref dsColleqURs, 0, ref strMsg);
                                    if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                        fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                                }
                            }



                        }
                        break;


                    //MOM change ends

                    // WorkOrder start
                    case 24:
                        // WorkOrder user fields From, To and User use the shared user lookup.
                        if (sSelFieldDesc == "From" || sSelFieldDesc == "To" ||sSelFieldDesc == "User")
                        {
                            search.bFromPersonalFolder = true;
                            if (sSelOperand == "AnyOf")
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref coDsDummy, ref strMsg, string.Empty);
                            }
                            else
                            {
                                iRet = search.Get_GroupUsers(ref dsColleqURs, ref strMsg);
                            }

                            if (iRet != 1 && strMsg != string.Empty)
                                throw new Exception(strMsg);
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                                fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                            //Multi
                            if (dsColleqURs != null && dsColleqURs.Tables.Count > 0 && dsColleqURs.Tables[0].Rows.Count > 0)
                            {
                                this.EnableMultiSelectUsers(ref dsColleqURs, dg, sSelFieldDesc, ref strMsg);
                            }
                        }
                        else if (sSelFieldDesc == "Project Id")
                        {
                            // The field name tested here is Project Id with a lower-case d, and
                            // the comparison is case-sensitive. The flow matches the folder type 1
                            // Project ID branch: a warning on a failing status, silent returns on
                            // empty results, and a trimmed ORDER_NO.
                            dsColleqURs = new DataSet();
                            Search.CommomSearch com = new Search.CommomSearch(ref oTools);
                            iRet = com.Get_Order(ref dsColleqURs, false, ref strMsg, "",false);
                            if (iRet != 1)
                            {
                                MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            if (dsColleqURs == null)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables.Count == 0)
                            {
                                return;
                            }
                            if (dsColleqURs.Tables[0].Rows.Count == 0)
                            {
                                return;
                            }

                            fltrRule.Controls[2].Text = dsColleqURs.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                        }
                        break;
                    // Folder types 7, 9, 10, 11 and 12 are recognised but run no lookup, so a
                    // click there leaves the value unchanged.
                    case 7:
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                    case 12:
                        break;
                    // WorkOrder end
                }
            }

            catch (Exception e1)
            {
                // Every exception raised in the try block, whether from a lookup message or
                // elsewhere, ends here. It is shown in an information box captioned with the
                // application name, and any text written to the control before the error stays in
                // place.
                MessageBox.Show(e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
