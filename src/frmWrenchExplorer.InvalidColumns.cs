/*
 * Filters a comma-separated list of requested view columns down to those valid for an object type,
 * and checks whether the explorer grid holds a named column. RemoveInvalidCols builds the allowed
 * set from ColumnList, then adds mandatory columns from CheckMandatoryColsAvailability and custom
 * field names from FillCustomChar. It keeps each requested column, in its original order, only if
 * it appears in that set. Errors are shown and logged rather than thrown, so the caller may get
 * the list unchanged or partly rebuilt.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using MenuItem = System.Windows.Forms.MenuItem;
using WrenchDrive;
using WSecurity;
using DevExpress.XtraVerticalGrid;
using System.Linq;
using System.Data.OleDb;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using OptionsEditor;
using DevExpress.XtraSplashScreen;

namespace WelleRa
{
    /// <summary>
    /// Summary description for frmExplorer.
    /// </summary>
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
   
    {
        
        private void RemoveInvalidCols(int iObjType, int iObjSubType, int iCorrSource, int iGenokey, int iCriteriaID, bool bIsPF, ref string sViewCols)
        {
            int iIndex = -1;
            string sFullColList = string.Empty;
            string sNewColList = string.Empty;
            DataSet oCustDs = new DataSet();
            string NCustomCharSel = string.Empty;

            FrameworkTools oTool = new FrameworkTools(ref oTools);

            string sCols = string.Empty;

            try
            {
                string[] sViewList = sViewCols.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // An empty or comma-only input returns with sViewCols untouched.
                if (sViewList.Length == 0) return;
                ColumnList(iObjType, iObjSubType, iCriteriaID, iCorrSource, bIsPF, ref sFullColList, ref sCols);
                // Timesheet user lists return here with sViewCols left unfiltered, after
                // ColumnList has run.
                if (iObjType == (int)Shared.Enumerators.Objects.TimeSheet && iObjSubType == (int)Shared.Enumerators.TimeSheetSubObjects.TimeSheetUsers)
                {
                    return;
                }

                CheckMandatoryColsAvailability(iObjType, iObjSubType, iCriteriaID, ref sNewColList);

                if (sNewColList.Length > 0)
                {
                    // The separator is added only when both parts are non-empty, so no empty entry
                    // appears between them.
                    if (sFullColList.Length > 0) sFullColList += ",";
                    sFullColList += sNewColList;
                }

                oTool.FillCustomChar((Shared.Enumerators.Objects)iObjType, -1, ref oCustDs, ref NCustomCharSel);
                string sCustomCols = string.Empty;
                if (oCustDs != null && oCustDs.Tables.Count > 0 && oCustDs.Tables[0].Rows.Count > 0)
                {
                    // The leading comma lets the Contains check below match whole names only,
                    // which removes duplicates: rows A, B, A give ",A,B," and then ",A,B" once
                    // trimmed.
                    sCustomCols = ",";
                    for (int iCnt = 0; iCnt < oCustDs.Tables[0].Rows.Count; iCnt++)
                    {
                        if (sCustomCols.Contains("," + oCustDs.Tables[0].Rows[iCnt]["FIELD_NAME"].ToString() + ","))
                        {
                            continue;
                        }

                        sCustomCols = sCustomCols + oCustDs.Tables[0].Rows[iCnt]["FIELD_NAME"].ToString() + ",";
                    }
                    if (sCustomCols.Length > 1)
                    {
                        // Only the trailing comma is dropped; the leading one acts as the
                        // separator when appended to sFullColList, and if that list is empty it
                        // becomes an empty entry that the split discards.
                        sCustomCols = sCustomCols.Substring(0, sCustomCols.Length - 1);
                    }
                }

                if(sCustomCols.Length > 1)
                {
                    sFullColList += sCustomCols;
                }

                string[] sFullList = sFullColList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // The list is cleared before the check, so an empty allowed set returns with every
                // requested column removed.
                sViewCols = string.Empty;
                if (sFullList.Length == 0) return;
                for (int jCnt = 0; jCnt < sViewList.Length; jCnt++)
                {
                    // The match is exact and case-sensitive, and duplicate requested names are
                    // kept as often as they appear.
                    if (sFullList.Contains(sViewList[jCnt].ToString()))
                    {
                        if(sViewCols.Length>0) sViewCols += ",";
                        sViewCols += sViewList[jCnt].ToString();
                    }
                }

           

            }
            catch (System.Exception excep)
            {
                MessageBox.Show(excep.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "RemoveInvalidCols", this.Name, "Framework");
                }
                catch { }
            }
            finally
            {

            }
        }

        private bool CheckGridColContains(string sColName)
        {
            try
            {
                // The column is looked up by name and confirmed to be in the collection; any
                // exception counts as not found.
                if (gvObjects.Columns.Contains(gvObjects.Columns[sColName]))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }


    }

}
