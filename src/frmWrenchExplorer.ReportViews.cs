/*
 * Handles report-view and grid-view actions for the explorer form: deleting, opening and editing
 * saved report views, restoring a saved grid layout, and working out which view name applies to a
 * genealogy node. The three report methods follow one sequence. Each reads the view's MODE and
 * CREATED_BY, allows a mode 0 view only to its creator, and otherwise asks CSecurity for the
 * access level the action needs. It then acts and shows any exception in a warning box.
 * LoadViewFromCache and GetSelctedView also update form fields such as iViewStyle, bIsSavedView,
 * iViewFileId and iViewFileIdToCache, which the rest of the form reads.
 */
#region Using Directives
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList;
using DevExpress.XtraPivotGrid;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.XtraGrid.Views.Grid;
using WSecurity;
using System.Data.SqlTypes;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using WMsg;
using DevExpress.LookAndFeel;
#endregion

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {

        /// <summary>
        /// Deletes one report view after a permission check and a Yes/No confirmation. The view's
        /// rows are removed from REPORT_CONFIG_VIEW, REPORT_PARAMETERS and SHORTCUTS in a single
        /// ExecuteSQL batch. An id of zero or less produces the "Select atleast one item." warning.
        /// Every error ends in the catch below, so nothing propagates to the caller.
        /// </summary>
        private void DeleteReportView(int iViewID)
        {

            DataSet ds = new DataSet();
            CSecurity oSec = new CSecurity(ref oTools);
            bool bVal = false;
            string sMsg = string.Empty;
            string[] sSQLs = new string[1];
            // Holds exactly the three DELETE statements built below; the array size must change if
            // a statement is added.
            string[] sSQLsDel = new string[3];
            string[] sSQLSExec = new string[2];
            try
            {
                if (iViewID > 0)
                {
                    sSQLs[0] = "*,SELECT RCV.MODE,RCV.CREATED_BY " +
                                " FROM " +
                                " REPORT_CONFIG_VIEW RCV " +
                                " WHERE RCV.VIEW_ID=" + iViewID;


                    // A GetData result above zero counts as success. If the lookup returns no row,
                    // no permission branch runs and the method still goes on to the confirmation
                    // prompt.
                    if (oTools.GetData(oTools.Native, sSQLs, ref ds, ref sMsg) > 0)
                    {

                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {

                            // MODE 0 marks a view private to its creator, and other modes go to
                            // the role check that needs DELUPDATE access. Convert.ToInt32 throws
                            // on a null or empty MODE, and the catch below shows that error.
                            if (Convert.ToInt32(ds.Tables[0].Rows[0]["MODE"].ToString()) == 0)
                            {
                                // Both names are upper-cased, so "jdoe" matches "JDOE". The
                                // lowercase "CREATED_by" still resolves, because a DataTable
                                // column lookup falls back to a case-insensitive match when no
                                // exact name exists.
                                if (!oTools.LoginName.ToString().ToUpper().Equals(ds.Tables[0].Rows[0]["CREATED_by"].ToString().ToUpper()))
                                {
                                    throw (new Exception("You don't have enough permissions to delete this view."));
                                }
                            }
                            else
                            {
                                bVal = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.REPORTS, -1, oTools.LoginName, CSecurity.SecurityAccess.DELUPDATE, ref sMsg);
                                if (bVal == false)
                                {
                                    // When access is denied and no message came back, the method
                                    // returns silently with nothing deleted.
                                    if (sMsg.Trim().Length > 0)
                                        MessageBox.Show(sMsg, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }

                        }
                    }
                    string sPrompt = string.Empty;
                    sPrompt = "Do you want to delete the report?";

                    if (MessageBox.Show(sPrompt, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                    sSQLsDel[0] = "DELETE FROM REPORT_CONFIG_VIEW WHERE " +
                                    " VIEW_ID=" + iViewID;

                    sSQLsDel[1] = "DELETE FROM REPORT_PARAMETERS WHERE " +
                                    " VIEW_ID=" + iViewID;

                    // Also removes the view's shortcut rows, matched by the fixed OBJECT value and
                    // the view id.
                    sSQLsDel[2] = "DELETE FROM SHORTCUTS WHERE OBJECT = " + 16 + " AND OBJECT_ID=" + iViewID;



                    // Only a negative result counts as failure; zero or positive is treated as
                    // success, and the error text comes from sMsg.
                    if (oTools.ExecuteSQL(oTools.Native, sSQLsDel, ref sSQLSExec, ref sMsg) < 0)
                    {
                        throw (new Exception(sMsg));
                    }
                    // Set before the refresh so other code on the form can tell the delete went
                    // through.
                    bOperationSuccess = true;
                    MessageBox.Show(MsgManager.GetMessage("M_3141"), "Wrench Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.REFRESH);
                }
                else
                {
                    throw (new Exception("Select atleast one item."));
                }
            }
            catch (Exception oET)
            {
                // Shows both thrown permission denials and database failures here, under the title
                // from message M_7942.
                MessageBox.Show(oET.Message, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            finally
            {
                sSQLs = null;
                sSQLsDel = null;
                sSQLSExec = null;
                oSec = null;
            }
        }


        /// <summary>
        /// Opens a saved report view with its stored parameters. It loads every parameter row of
        /// the view, joined with the parameter definitions and the view's config row. If the
        /// PARM_ID 1 row has IS_SELECT_ALL set, its SELECTED_ID is refreshed from Get_All_Projects.
        /// After the permission check (OPENREPORT for shared views), a view with no variable
        /// parameters goes straight to frmSelectedReportCriteria. Otherwise frmVariableParameter
        /// asks for the variable values. A null or non-positive id produces a warning.
        /// </summary>
        private void ReportOpenWith(int? iViewID)
        {
            string[] sSQLs = new string[1];
            string sOpenWithErrmsg = string.Empty;
            DataSet odsOpenWith = new DataSet();
            DataTable dsOpenWith = null;
            DataTable dtOpenWith = null;
            bool bFlgNoData = false;
            CSecurity oSec = new CSecurity(ref oTools);
            bool bVal = false;
            try
            {


                if (iViewID != null && iViewID > 0)
                {

                    // Stored text 'NULL' in SELECTED_VALUE becomes an empty string, and an empty
                    // SELECTION column is added to every row. With the LEFT JOINs, a missing
                    // config row leaves MODE null, and the Convert.ToInt32 below then throws into
                    // the catch.
                    sSQLs[0] = @"*,SELECT RP.REPORT_TYPE,RP.PARM_ID,RP.SELECTED_ID,
 CASE WHEN RP.SELECTED_VALUE = 'NULL' THEN '' ELSE RP.SELECTED_VALUE END  AS  SELECTED_VALUE ,RP.IS_VARIABLE,
RP.IS_SINGLE,
RP.VIEW_ID,RCV.VIEW_NAME,RPD.PARM_NAME,RPD.SELECTION_TYPE,''
  as SELECTION ,RCV.TEMPLATE_ID,RCV.MODE,RCV.CREATED_BY,RP.IS_SELECT_ALL
FROM REPORT_PARAMETERS RP
LEFT OUTER JOIN RPT_PARM_DEF RPD
ON RP.FIELD_ID=RPD.ID
LEFT OUTER JOIN REPORT_CONFIG_VIEW RCV on RCV.VIEW_ID=RP.VIEW_ID
WHERE RP.VIEW_ID=" + iViewID.Value;

                    if (oTools.GetData(oTools.Native, sSQLs, ref odsOpenWith, ref sOpenWithErrmsg) > 0)
                    {
                        if (odsOpenWith != null && odsOpenWith.Tables.Count > 0 && odsOpenWith.Tables[0].Rows.Count > 0)
                        {
                           


                            // Only the first row with PARM_ID 1 is used, and only when
                            // IS_SELECT_ALL is not null.
                            DataRow[] drAllProj = odsOpenWith.Tables[0].Select("PARM_ID= " + 1);

                            if (drAllProj != null && drAllProj.Length > 0 && drAllProj[0]["IS_SELECT_ALL"] != DBNull.Value)
                            {
                                if (Convert.ToInt32(drAllProj[0]["IS_SELECT_ALL"]) == 1)
                                {
                                    string sSelStr = string.Empty;
                                    Reports.CustomReports.cCustomReports oCustomReport = new Reports.CustomReports.cCustomReports(ref oTools);
                                    // Get_All_Projects fills sSelStr by reference. A result below
                                    // 1 aborts the open with an exception.
                                    if (oCustomReport.Get_All_Projects(ref sSelStr, sOpenWithErrmsg) < 1)
                                    {
                                        throw (new Exception(sOpenWithErrmsg));
                                    }
                                    drAllProj[0]["SELECTED_ID"] = sSelStr;
                                    // Commits the replaced SELECTED_ID so the DataSet passed to
                                    // the criteria dialog holds it as an unchanged value.
                                    odsOpenWith.AcceptChanges();
                                }
                            }



                            // The permission check comes after the select-all substitution, so
                            // Get_All_Projects runs even for a user who is then denied. MODE and
                            // CREATED_BY come from the first row, and all rows share the same
                            // VIEW_ID.
                            if (Convert.ToInt32(odsOpenWith.Tables[0].Rows[0]["MODE"].ToString()) == 0)
                            {
                                if (!oTools.LoginName.ToString().ToUpper().Equals(odsOpenWith.Tables[0].Rows[0]["CREATED_by"].ToString().ToUpper()))
                                {
                                    throw (new Exception("You don't have enough permissions to view this Report."));
                                }
                            }
                            else
                            {
                                bVal = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.REPORTS, -1, oTools.LoginName, CSecurity.SecurityAccess.OPENREPORT, ref sOpenWithErrmsg);
                                if (bVal == false)
                                {
                                    if (sOpenWithErrmsg.Trim().Length > 0)
                                        MessageBox.Show(sOpenWithErrmsg, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }

                            if (odsOpenWith != null && odsOpenWith.Tables.Count > 0 && odsOpenWith.Tables[0].Rows.Count > 0)
                            {

                                string sFilter = "IS_VARIABLE=1";

                                // Filters a copy of the table rather than the original, so
                                // odsOpenWith keeps all its rows for the dialog. The filtered copy
                                // only serves to count the variable parameters.
                                dtOpenWith = odsOpenWith.Tables[0].DefaultView.ToTable();
                                dtOpenWith.DefaultView.RowFilter = sFilter;
                                dsOpenWith = dtOpenWith.DefaultView.ToTable();
                                // For example, three fixed parameters and no variable one leave
                                // zero rows here, so the criteria form opens with the full DataSet
                                // and bFlgNoData by reference. Any row with IS_VARIABLE=1 sends
                                // the user to frmVariableParameter with just the view id.
                                if (dsOpenWith != null && dsOpenWith.Rows.Count < 1)
                                {
                                    Reports.CustomReports.frmSelectedReportCriteria frmSelectDetails = new Reports.CustomReports.frmSelectedReportCriteria(ref oTools, ref odsOpenWith, ref bFlgNoData);
                                    frmSelectDetails.ShowDialog();
                                }
                                else
                                {
                                    Reports.CustomReports.frmVariableParameter frmVarble = new Reports.CustomReports.frmVariableParameter(ref oTools, ref iViewID);
                                    frmVarble.ShowDialog();
                                }
                            }
                        }
                    }
                }
                else
                {
                    throw (new Exception("Select atleast one item"));
                }
            }
            catch (Exception oET)
            {
                MessageBox.Show(oET.Message, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sSQLs = null;
            }
        }



        /// <summary>
        /// Opens the configuration dialog for one report view. The admin level is read first.
        /// Non-admins get a visibility clause added to the query, so a view they cannot see returns
        /// no row and the method ends without a message. The first row found is passed by reference
        /// to frmConfigureReport.
        /// </summary>
        private void ManageSingleView(int iViewID)
        {
            DataSet dsView = new DataSet();
            string[] sSQLs = new string[1];
            string scatName = string.Empty;
            CSecurity oSec = new CSecurity(ref oTools);
            bool bVal = false;
            DataRow drView = null;
            int iAdminId = -1;
            string sAdminErrMsg = string.Empty;
            WSecurity.Tools oTls = new WSecurity.Tools(ref oTools);

            try
            {
                // A result below 1 counts as non-admin. This call runs before the id check, so it
                // happens even for an invalid id.
                iAdminId = oTls.GetAdminAccess(oTools.LoginName, ref sAdminErrMsg);

                if (iViewID > 0)
                {
                    // REPORT_ORGIN maps to a description: 0 is 'Wrench Reports', 1 is 'Hybrid
                    // Reports', and any other value is 'SQL Reporting Service'. The INNER JOIN
                    // drops views without a REPORT_CATEGORY row.
                    sSQLs[0] = "*,SELECT VIEW_ID, VIEW_NAME, VIEW_DES, MODE, TEMPLATE_ID, CREATED_BY,    CREATED_ON, LAST_EDITED_ON, REPORT_ORGIN, RDL_FILE_NAME, OUTPUT_FORMAT,RV.REPORT_CAT_ID, " +
                                        " REPORT_TYPE_ID, RDL_FILE_NAME, RDL_FILE_ID,   TABLE_VIEW_NAME, FILTER_CRITERIA, FILTER_CRITERIA_ORG,RC.DESCRIPTION CATEGORY_DESCR " +
                                        "  , CASE when REPORT_ORGIN= 0 then 'Wrench Reports'   when REPORT_ORGIN= 1 then 'Hybrid Reports' else  'SQL Reporting Service' end as REPORT_ORGIN_DESC " +
                                        " FROM REPORT_CONFIG_VIEW RV INNER JOIN REPORT_CATEGORY RC ON RC. REPORT_CAT_ID=RV.REPORT_CAT_ID  ";
                    if (iAdminId < 1)
                    {
                        // Extends the JOIN's ON condition, so it must be appended before the WHERE
                        // below. Mode 1 views are visible to everyone. Mode 2 views are visible to
                        // users listed in REPORT_VIEW_USERS or belonging to a group in
                        // REPORT_VIEW_GROUPS. Mode 0 views are visible only to their creator. The
                        // login passes through CompileSQL before being embedded.
                        sSQLs[0] = sSQLs[0] + " AND (" +
                                                    "        RV.MODE=1 " +
                                                    "        OR " +
                                                    "         " +
                                                    "        (" +
                                                    "            RV.MODE=2 AND " +
                                                    "                (" +
                                                    "\tRV.VIEW_ID IN " +
                                                    "(SELECT VIEW_ID FROM REPORT_VIEW_USERS WHERE LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "') " +
                                                    "               OR " +
                                                    "               RV.VIEW_ID IN " +
                                                    "(SELECT VIEW_ID FROM REPORT_VIEW_GROUPS RG" +
                                                    "\tINNER JOIN USERS_IN_GROUP " +
                                                    "                    UG ON UG.GROUP_CODE=RG.GROUP_CODE" +
                                                    " WHERE UG.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "')" +
                                                    "            )" +
                                                    "        )" +
                                                    " OR " +
                                                    "\t         " +
                                                    "\t         ( " +
                                                    "\t             RV.MODE=0  and RV.CREATED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                                    "         )" +
                                                    "      )";
                             
                    }
                    sSQLs[0] = sSQLs[0] + " WHERE RV.VIEW_ID=" + iViewID;

                    // scatName is reused as the error buffer for both GetData and
                    // SM_CheckSecurity, despite its name.
                    if (oTools.GetData(oTools.Native, sSQLs, ref dsView, ref scatName) > 0)
                    {
                        if (dsView != null && dsView.Tables.Count > 0 && dsView.Tables[0].Rows.Count > 0)
                        {
                            // Admins skip the visibility clause but still hit this check. An admin
                            // opening another user's mode 0 view therefore gets the "edit"
                            // permission error. Shared views need only READ access.
                            if (Convert.ToInt32(dsView.Tables[0].Rows[0]["MODE"].ToString()) == 0)
                            {
                                if (!oTools.LoginName.ToString().ToUpper().Equals(dsView.Tables[0].Rows[0]["CREATED_by"].ToString().ToUpper()))
                                {
                                    throw (new Exception("You don't have enough permissions to edit this Report."));
                                }
                            }
                            else
                            {
                                bVal = oSec.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.REPORTS, -1, oTools.LoginName, CSecurity.SecurityAccess.READ, ref scatName);
                                if (bVal == false)
                                {
                                    if (scatName.Trim().Length > 0)
                                        MessageBox.Show(scatName, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            drView = dsView.Tables[0].Rows[0];
                            Reports.frmConfigureReport frm = new Reports.frmConfigureReport(ref oTools, iViewID, ref drView);
                            frm.ShowDialog();
                        }
                    }
                }
                else
                {
                    throw (new Exception("Select atleast one item"));
                }
            }
            catch (Exception oET)
            {
                MessageBox.Show(oET.Message, MsgManager.GetMessage("M_7942"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oSec = null;
                sSQLs = null;
            }
        }

        /// <summary>
        /// Navigation-bar links reuse the toolstrip click handlers with a fresh EventArgs, and any
        /// exception is ignored. The next two handlers work the same way for Open With and Manage.
        /// </summary>
        private void nbiOpenReport_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                System.EventArgs args = new System.EventArgs();
                tsmOpenReport_Click(sender, args);
            }
            catch (Exception)
            {
            }
        }

        private void nbiReportOpenwith_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                System.EventArgs args = new System.EventArgs();
                tsmOpenWithReport_Click(sender, args);
            }
            catch (Exception)
            {
            }
        }

        private void nbiManage_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                System.EventArgs args = new System.EventArgs();
                tsmManage_Click(sender, args);
            }
            catch (Exception)
            {
            }
        }


        public void SaveGenealogyViewToCache(int iObjectType, int iGenoKey, int iViewFileId, string sLoginName, ref string rsErrStr)
        {

        }

        /// <summary>
        /// Applies a saved grid layout and returns the view's name, or an empty string if none was
        /// read. It reads VIEW_NAME and VIEW_TYPE from CUSTOM_VIEWS; a VIEW_TYPE above zero marks a
        /// system view, which switches iViewStyle to 7 and reloads page details. For a positive
        /// file id, the stored layout is copied to a local XML file and restored into gvObjects.
        /// The method then clears the drop-down menu images, marks the named entry and sets
        /// bIsSavedView. Errors are logged, not shown.
        /// </summary>
        private string LoadViewFromCache(int iViewFileId, ref string rsErr)
        {
            int intRes = -1;
            string sErrMsg = "";
            string[] sSQLs = new string[1];
            string[] arrSQLToExecute = new string[1];
            DataSet dsResult = new DataSet();
            string sTempFile;
            int iResult = -1;
            System.Windows.Forms.ToolStripItem oItem = null;
            bool bIsSysView = false;
            string sViewName = string.Empty;
            int iObjTypeForDataBinding = -1;
            GridView view = (gcObjets.DefaultView as GridView);
            Utilities.DocumentTools oDocTools;

            try
            {
                gcObjets.Visible = true;
                // Reads the OBJECT value of the first selected tree node. With nothing selected
                // this throws, and the outer catch logs it and returns the still-empty name.
                iObjTypeForDataBinding = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());


                view.ClearSelection();
                try
                {


                    sSQLs[0] = "*, SELECT VIEW_NAME,VIEW_TYPE,CONTROL_TYPE FROM CUSTOM_VIEWS WHERE FILE_ID=" + iViewFileId;
                    // Unlike the report methods, this one requires GetData to return exactly 1.
                    if (oTools.GetData(oTools.Native, sSQLs, ref dsResult, ref sErrMsg) == 1)
                    {



                        if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                        {
                            if (dsResult.Tables[0].Rows[0]["VIEW_TYPE"] != System.DBNull.Value && dsResult.Tables[0].Rows[0]["VIEW_TYPE"].ToString().Length > 0)
                            {
                                // The name is taken only when VIEW_TYPE is non-empty. A row with a
                                // null VIEW_TYPE leaves sViewName empty, so the toolstrip entry is
                                // not marked later.
                                if (Convert.ToInt16(dsResult.Tables[0].Rows[0]["VIEW_TYPE"].ToString()) > 0)
                                    bIsSysView = true;

                                sViewName = dsResult.Tables[0].Rows[0]["VIEW_NAME"].ToString();
                            }
                        }
                    }

                    // Runs for any non-system outcome, including when the lookup found no row or
                    // failed.
                    if (!bIsSysView)
                    {
                        RemoveCustomCharFields();
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, " Framework");
                    }
                    catch
                    {
                    }

                }
                finally
                {
                    dsResult = null;
                    sSQLs = null;
                }



                if (bIsSysView)
                {
                    iViewStyle = 7;
                    FetchPageDetails();
                }

                if (iViewFileId > 0)
                {
                    // Uses one fixed file under the application folder, which each call
                    // overwrites.
                    sTempFile = System.Windows.Forms.Application.StartupPath + "\\CurrentSearchGridView.XML";
                    if (File.Exists(sTempFile))
                    {
                        // Resets attributes to Normal, clearing a read-only flag so Copy_File can
                        // write over an existing copy.
                        File.SetAttributes(sTempFile, FileAttributes.Normal);
                    }

                    oDocTools = new Utilities.DocumentTools(ref oTools);
                    // Copy_File receives the target path by reference. Any result other than 1
                    // skips the restore and leaves bIsSavedView unchanged.
                    intRes = oDocTools.Copy_File(iViewFileId, ref sTempFile, ref sErrMsg);

                    if (intRes == 1)
                    {
                        if (File.Exists(sTempFile))
                        {
                            gvObjects.RestoreLayoutFromXml(sTempFile);
                        }
                        // iResult has not been changed since its initial value, so this call
                        // always passes -1 and -999.
                        SaveDeafultView(iResult, -999);


                        // Unless iRefresh is 1, every drop-down item gets the blank image. Items
                        // that are not ToolStripMenuItem fail the cast and are skipped one by one.
                        if (iRefresh != 1)
                        {

                           for (int i = 0; i < toolStripDropDownButton2.DropDownItems.Count; i++)
                           {
                                oItem = toolStripDropDownButton2.DropDownItems[i];
                                try
                                {
                                    ((System.Windows.Forms.ToolStripMenuItem)(oItem)).Image = oBlankImage;
                                }
                                catch
                                {
                                }
                           }
                        }
                        if (sViewName.Trim().Length > 0)
                        {
                            // Marks the menu entry whose text matches the view name, after the
                            // blank images were set above.
                            ToolStrip_ChangeImage(sViewName);
                        }
                        bIsSavedView = true;
                    }
                }


                // The finally block below sets sViewName to null, but the value returned here was
                // already evaluated, so the caller still gets the name.
                return sViewName;
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "Explorer");
                }
                catch
                {
                }
                return sViewName;
            }
            finally
            {
                sErrMsg = null;
                sSQLs = null;
                arrSQLToExecute = null;
                dsResult = null;
                sTempFile = null;
                oItem = null;
                sViewName = null;
                view = null;
                oDocTools = null;
            }
        }


        /// <summary>
        /// Toggling the checkbox reloads the page details, and any exception is ignored.
        /// </summary>
        private void chkIncludeCurrentStage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FetchPageDetails();
            }
            catch
            {
            }
        }
        public void SaveGenealogyViewToCacheForCustomViews(int iObjectType, int iGenoKey, int iViewFileId, string sLoginName, ref string rsErrStr)
        {


        }

        /// <summary>
        /// Works out which view name applies to a genealogy node. It writes the result into
        /// sViewName and the form fields iViewFileId and iViewFileIdToCache. Object types other
        /// than 0, 1, 6 and 27 return at once, leaving sViewName unchanged. The local
        /// GenealogyCache.xml is checked first for a row matching the login and geno key. Only if
        /// that yields no name are three database sources tried in priority order. Every exception
        /// is swallowed.
        /// </summary>
        private void GetSelctedView(int iGenoKey, int iObject, ref string sViewName)
        {

            string cacheFilepath = oTools.LocalUserAppDataPath + "\\Cache\\GenealogyCache.xml";
            DataSet dsCache = new DataSet();
            string sCachedViewName = string.Empty;
            string sValue = string.Empty;
            DataRow[] foundCustomRow = null;
            string[] sSqls = new string[3];
            string sMsg = string.Empty;

            try
            {
                switch (iObject)
                {
                    case 0: break;
                    case 1: break;
                    case 6: break;
                    case 27: break;
                    default: return;
                }
                if (File.Exists(cacheFilepath))
                {
                    // ReadSchema uses the schema stored in the file, so column types match what
                    // was saved.
                    dsCache.ReadXml(cacheFilepath, XmlReadMode.ReadSchema);
                }

                if (dsCache != null && dsCache.Tables.Count > 0 && dsCache.Tables[0].Rows.Count > 0)
                {
                    // Doubles single quotes for DataTable.Select syntax; a login O'Brien becomes
                    // O''Brien. Only the first matching row is used, and an empty FILE_ID text
                    // skips the cache.
                    sValue = "LOGIN_NAME = '" + Convert.ToString((object)oTools.LoginName).Replace("'", "''") + "' AND GENO_KEY=" + iGenoKey;
                    foundCustomRow = dsCache.Tables[0].Select(sValue);
                    if (foundCustomRow != null && foundCustomRow.Length > 0 && foundCustomRow[0]["FILE_ID"].ToString().Trim().Length > 0)
                    {
                        iViewFileId = Convert.ToInt32(foundCustomRow[0]["FILE_ID"].ToString());

                        if (sCachedViewName.Trim().Length == 0 && dsCache.Tables[0].Columns.Contains("VIEW_NAME"))
                        {
                            sCachedViewName = foundCustomRow[0]["VIEW_NAME"].ToString();
                        }

                        // If this is not default or detail view simply return it since that's all we have to do.
                        if (iViewFileId <= 0)
                        {
                            // Maps reserved non-positive ids to fixed labels: -1 is Advanced View,
                            // -2 Modified, -3 Default View and -5 Thumbnail View. These labels
                            // replace any cached VIEW_NAME. Any other value, such as 0 or -4, is
                            // normalised to Default View with -3 stored in both fields.
                            switch (iViewFileId)
                            {
                                case -1:
                                    sCachedViewName = "Advanced View";
                                    break;
                                case -3:
                                    sCachedViewName = "Default View";
                                    break;
                                case -2:
                                    sCachedViewName = "Modified";
                                    break;
                                case -5:
                                    sCachedViewName = "Thumbnail View";
                                    break;
                                default:
                                    sViewName = "Default View";
                                    sCachedViewName = "Default View";
                                    iViewFileId = -3;
                                    iViewFileIdToCache = -3;
                                    break;
                            }
                        }
                    }
                }

                // Any non-empty cached name ends the search, so the database is not queried.
                if (sCachedViewName.Trim().Length > 0)
                {
                    sViewName = sCachedViewName;
                }
                else
                {
                    // The three queries are read back as Tables[0], [1] and [2] in this order.
                    // They return the node's own default from DP_LEVEL_DOC, the user's default
                    // from EXPLORER_USER_DEFAULT_VIEWS (TYPE 0, DOC_TYPE 2), and the workspace
                    // default from CONFIG_WS.
                    sSqls[0] = " *,SELECT EXPLORER_DEFAULT_VIEW_FILE_ID FILE_ID,CV.VIEW_NAME FROM DP_LEVEL_DOC DP LEFT JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=DP.EXPLORER_DEFAULT_VIEW_FILE_ID  WHERE DP.GENO_KEY=" + iGenoKey;
                    sSqls[1] = " *,SELECT  ED.FILE_ID,CV.VIEW_NAME FROM EXPLORER_USER_DEFAULT_VIEWS ED LEFT JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=ED.FILE_ID WHERE ED.TYPE=0 AND ED.LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND ED.DOC_TYPE =2";
                    sSqls[2] = " *,SELECT CW.EVW_DOC as FILE_ID ,CV.VIEW_NAME FROM CONFIG_WS CW  LEFT JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=CW.EVW_DOC";
                    int iRes = oTools.GetData(oTools.Native, sSqls, ref dsCache, ref sMsg);
                    // A result other than 1 throws into the empty catch, leaving sViewName as the
                    // caller passed it.
                    if (iRes != 1)
                        throw (new Exception(sMsg));


                    if (dsCache != null && dsCache.Tables.Count > 0)
                    {
                        // The first source with a positive FILE_ID wins. This branch updates
                        // iViewFileId but leaves iViewFileIdToCache unchanged, unlike the other
                        // two sources.
                        if (dsCache.Tables[0].Rows.Count > 0 && dsCache.Tables[0].Rows[0]["FILE_ID"] != DBNull.Value && oTools.ConvertToInt(dsCache.Tables[0].Rows[0]["FILE_ID"].ToString()) > 0)
                        {
                            iViewFileId = oTools.ConvertToInt(dsCache.Tables[0].Rows[0]["FILE_ID"].ToString());
                            if (dsCache.Tables[0].Rows[0]["VIEW_NAME"].ToString().Length > 0)
                                sViewName = dsCache.Tables[0].Rows[0]["VIEW_NAME"].ToString();

                            if (iViewFileId <= 0)
                            {
                                switch (iViewFileId)
                                {
                                    case -1:
                                        sCachedViewName = "Advanced View";
                                        break;
                                    case -3:
                                        sCachedViewName = "Default View";
                                        break;
                                    case -2:
                                        sCachedViewName = "Modified";
                                        break;
                                    case -5:
                                        sCachedViewName = "Thumbnail View";
                                        break;
                                    default:
                                        sViewName = "Default View";
                                        sCachedViewName = "Default View";
                                        iViewFileId = -3;
                                        iViewFileIdToCache = -3;
                                        break;
                                }
                            }

                        }
                        else if (dsCache.Tables[1].Rows.Count > 0 && dsCache.Tables[1].Rows[0]["FILE_ID"] != DBNull.Value && oTools.ConvertToInt(dsCache.Tables[1].Rows[0]["FILE_ID"].ToString()) > 0)
                        {
                            // The user default applies only when it has a view name. For example,
                            // FILE_ID 12 with no CUSTOM_VIEWS row gives an empty VIEW_NAME.
                            // Nothing is applied, the third source is not tried, and the method
                            // ends with Default View and -3.
                            if (dsCache.Tables[1].Rows[0]["VIEW_NAME"].ToString().Length > 0)
                            {
                                sViewName = dsCache.Tables[1].Rows[0]["VIEW_NAME"].ToString();
                                iViewFileId = Convert.ToInt32(dsCache.Tables[1].Rows[0]["FILE_ID"].ToString());
                                iViewFileIdToCache = iViewFileId;
                            }

                        }
                        else if (dsCache.Tables[2].Rows.Count > 0 && dsCache.Tables[2].Rows[0]["FILE_ID"] != DBNull.Value && oTools.ConvertToInt(dsCache.Tables[2].Rows[0]["FILE_ID"].ToString()) > 0)
                        {
                            if (dsCache.Tables[2].Rows[0]["VIEW_NAME"].ToString().Length > 0)
                            {
                                sViewName = dsCache.Tables[2].Rows[0]["VIEW_NAME"].ToString();
                                iViewFileId = Convert.ToInt32(dsCache.Tables[2].Rows[0]["FILE_ID"].ToString());
                                iViewFileIdToCache = iViewFileId;
                            }

                        }

                        // When no source supplied a name, it falls back to Default View, with -3
                        // stored in both file id fields.
                        if (sViewName.Trim().Length == 0)
                        {
                            sViewName = "Default View";
                            iViewFileId = -3;
                            iViewFileIdToCache = -3;
                        }
                    }


                }
            }
            catch (Exception)
            {
            }

        }
    }
}
