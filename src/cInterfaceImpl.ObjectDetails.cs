/*
 * Opens modal windows for BOMs, parts, change requests and change notices, factory orders, action
 * items, mail settings and consolidated comments, and passes workflow, cache, inherit-rule and
 * SQL-building requests on to helper classes. Most UI methods follow one pattern: set the wait
 * cursor, build a form around the shared oTools instance, restore the cursor, show the form
 * modally, read any selection back from a DataSet on the form, then close it. The search methods
 * return the first selected row through ref parameters. The BOM views first look up the category
 * and genealogy key, then check BOM read access and then parent part access before any window
 * opens. In the UI methods, exceptions are mostly shown in a message box and passed to
 * oTools.ErrorLog, and a failure of the logging call itself is swallowed.
 */
using System;
using System.Windows.Forms;
using BOM;
using PartMaster;
using PartMaster.Reports;
using ChangeManagement;
using MOM;
using FactoryOrderProcess;
using StructureView;
using Search;
using System.Data;
using Transmittal;
using Document;
using Query;
using Mail;
using Shared;
using WSecurity;
using Workflow;
using WMsg;
using LevelManager;
using WBS_BOM_LevelGeneration;
using Reports;
using WrenchImport;
using TIMESHEET;
using WBSBOMMapping;
using UserGroupMapping;
using WorkBreakdown;
using Factory_Order;
using ApplicationSettings;
using WindowMonitor;
using Transmittal_Audit;
using Nucleus_GateWay;
using FileManager;
using WorkOrder;
using Transfer_Obsoleted_Docs;
using TIMESHEET.Reports;
using MOM.Reports;
using WBizLogics;
using Services;
namespace WelleRa
{
    internal partial class cInterfaceImpl : Shared.IShowObjects
    {
        #region IShowObjects Members


        /// <summary>
        /// Shows the BOM search dialog and returns the BOM_ID and PART_NO of the first result row
        /// through the ref parameters. Only iBOMId is reset beforehand, so sPPartNo keeps the
        /// caller's value when nothing is chosen or the PART_NO column is absent.
        /// </summary>
        public void ShowBOMSearch(ref int iBOMId, ref string sPPartNo)
        {
            try
            {
                // Resetting before the dialog means a cancelled search, an empty result or an
                // unparsable id all leave 0 rather than the caller's old value. For example, a
                // BOM_ID of "abc" makes TryParse write 0.
                iBOMId = 0; //Reset

                DataSet oData = new DataSet();
                // The wait cursor covers only the form construction. It is restored before
                // ShowDialog, so the user sees a normal cursor inside the dialog.
                Cursor.Current = Cursors.WaitCursor;

                oBOMSearch = new BOM.frmBOMDisplay(ref this.oTools);

                Cursor.Current = Cursors.Default;


                oBOMSearch.ShowDialog();

                // ShowDialog blocks until the dialog closes, so coDs holds the user's final
                // selection by the time it is read here.
                oData = oBOMSearch.coDs;

                // All three tests are needed before Rows[0] can be read: a null set, a set with no
                // tables and a table with no rows all mean nothing was picked.
                if ((oData != null) && (oData.Tables.Count > 0) && (oData.Tables[0].Rows.Count > 0))
                {
                    // Each column is tested separately, so a result that carries only one of the
                    // two columns still fills that value. TryParse turns a DBNull or non-numeric
                    // value into 0 instead of throwing.
                    if (oData.Tables[0].Columns.Contains("BOM_ID"))
                        int.TryParse(oData.Tables[0].Rows[0]["BOM_ID"].ToString(), out iBOMId);
                    if (oData.Tables[0].Columns.Contains("PART_NO"))
                        sPPartNo = oData.Tables[0].Rows[0]["PART_NO"].ToString();
                }
                else
                {
                    // When nothing was selected, the method closes the form and returns here,
                    // skipping the oTools.Msg calls that follow.
                    oBOMSearch.Close();
                    return;
                }
                oBOMSearch.Close();

                oTools.Msg();
                Cursor.Current = Cursors.Default;

                oBOMSearch.BringToFront();

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                // The user sees only the exception message under the application name. The full
                // exception text goes to ErrorLog, tagged with the method name and the Framework
                // module, and the inner try keeps a logging failure from escaping this handler.
                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowBOMSearch", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the part details form for iPartId as a modal dialog. CalledFrom and LockEdit are
        /// assigned after construction but before ShowDialog, so both are in place when the form is
        /// displayed.
        /// </summary>
        public void ShowPartDetails(int iPartId)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oPartDetails = new PartMaster.frmPartDetails(iPartId, ref oTools);
                oPartDetails.CalledFrom = 1;
                oPartDetails.LockEdit = 1;
                Cursor.Current = Cursors.Default;
                oPartDetails.ShowDialog();
                oPartDetails.Close();

                oTools.Msg();
                Cursor.Current = Cursors.Default;

                oPartDetails.BringToFront();

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowPartDetails", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the change request form for iCRId modally with LockEdit set to 1. Unlike the part
        /// form, this constructor takes oTools first and the id second.
        /// </summary>
        public void ShowCRDetails(int iCRId)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oCRDetails = new ChangeManagement.frmDCR(ref oTools, iCRId);
                oCRDetails.LockEdit = 1;
                Cursor.Current = Cursors.Default;
                oCRDetails.ShowDialog();
                oCRDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oCRDetails.BringToFront();

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowCRDetails", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the change notice form for iCNId modally with LockEdit set to 1. No wait cursor is
        /// set before the form is built here; the Default assignment only makes sure the normal
        /// cursor is showing.
        /// </summary>
        public void ShowCNDetails(int iCNId)
        {
            try
            {
                oCNDetails = new ChangeManagement.frmDCN(ref oTools, iCNId);
                Cursor.Current = Cursors.Default;
                oCNDetails.LockEdit = 1;
                oCNDetails.ShowDialog();
                oCNDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oCNDetails.BringToFront();

                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowCNDetails", "Framework");
                }
                catch { }
            }
        }

        public void CreateProcessStructureFromPartSearch(int iPartID,
            string sProcessExists,
            string sPartNo,
            string sPartDesc,
            string sUOM)
        {
            try
            {
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // Errors on this path are logged under the ProcessStructure module instead of
                    // Framework.
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ProcessStructure Details", "ProcessStructure");
                }
                catch { }
            }
        }

        public void ViewProcessStructureDetails(int iPartID)
        {
            try
            {
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ProcessStructure Details", "ProcessStructure");
                }
                catch { }
            }
        }
        #endregion


        #region IShowWorkSpaceObjects Members

        /// <summary>
        /// Shows the factory order search dialog and returns the FO_ID and FO_NO of the first
        /// result row. As in the BOM search, only the id is reset up front, so sFONo keeps the
        /// caller's value when nothing comes back.
        /// </summary>
        public void ShowFOSearch(ref int iFOId, ref string sFONo)
        {
            try
            {
                iFOId = 0;// Initialize it to 0;

                DataSet oData = new DataSet();
                Cursor.Current = Cursors.WaitCursor;

                oFOSearch = new Factory_Order.frmSearchFO(ref oTools);

                Cursor.Current = Cursors.Default;
                oFOSearch.ShowDialog();


                // This form exposes its results as coDsSearchResults, not coDs as the BOM search
                // does.
                oData = oFOSearch.coDsSearchResults;

                // The same null, table and row checks as the BOM search guard the Rows[0] reads
                // below.
                if ((oData != null) && (oData.Tables.Count > 0) && (oData.Tables[0].Rows.Count > 0))
                {
                    if (oData.Tables[0].Columns.Contains("FO_ID"))
                        int.TryParse(oData.Tables[0].Rows[0]["FO_ID"].ToString(), out iFOId);
                    if (oData.Tables[0].Columns.Contains("FO_NO"))
                        sFONo = oData.Tables[0].Rows[0]["FO_NO"].ToString();
                }
                else
                {
                    oFOSearch.Close();
                    return;
                }
                oFOSearch.Close();

                oTools.Msg();
                Cursor.Current = Cursors.Default;

                oFOSearch.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowBOMSearch", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the minutes-of-meeting points form for the given meeting and action item. An empty
        /// string goes in as the last constructor argument, and CallForEdit is set to 3. With the
        /// minimize and maximize boxes turned off and the state set to Normal, the modal window
        /// stays at its normal size.
        /// </summary>
        public void ShowActionItemDetails(int iMOMID, int iActItemId)
        {
            try
            {
                oActDetails = new MOM.frmMOMPointsAdd(ref oTools, iMOMID, iActItemId, "");
                oActDetails.WindowState = FormWindowState.Normal;
                oActDetails.CallForEdit = 3;
                oActDetails.MinimizeBox = false;
                oActDetails.MaximizeBox = false;
                oActDetails.ShowDialog();
                oActDetails.BringToFront();
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowMOMDetails", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the BOM explorer for iBOMId after three gates. First the category and genealogy
        /// key are looked up, then BOM read access is checked, then ViewBOMParts access on the
        /// parent part. A failure at any gate shows a message and returns without opening anything.
        /// </summary>
        public void ViewBOM(int iBOMId)
        {
            // Init Variables
            int iPartId = -1;
            // Starting at -1 means that if the lookup succeeds without filling the genealogy key,
            // the iBOMGenokey > 0 test below skips the whole display.
            int iBOMGenokey = -1;
            int iCategory = 0;
            string sErr = string.Empty;
            string sPartNo = string.Empty;

            CEnum.BOMCategory eBOMCategory = CEnum.BOMCategory.BOM;
            WBizLogics.CBom oBOM = new WBizLogics.CBom();
            BOMUtilities oBOMUtilities = new BOMUtilities(ref this.oTools);

            try
            {
                // Get the BOM Type and BOM Genealogy Key
                sErr = string.Empty;
                // Only an ERR return stops here with sErr shown. Any other return code goes on to
                // the id and key checks.
                if (oBOM.GetBOMCategoryGenoKey(iBOMId, ref iCategory, ref iBOMGenokey, ref sErr) == CEnum.ReturnCodes.ERR)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A non-positive BOM id or genealogy key ends the method with no message. For
                // example, iBOMId 0 shows nothing at all.
                if (iBOMId > 0 && iBOMGenokey > 0)
                {
                    // BOM Security Check 
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    if (!oSecurity.SM_CheckSecurity(
                                                   NucleusEnumerators.Nucleus_Objects.Nucleus_Objects_BOMS,
                                                    iBOMId, oTools.LoginName, CSecurity.SecurityAccess.Access_Read,
                                                    ref sErr))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4811"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Parent Part Security Check
                    int iParentPartID = -1;
                    sErr = string.Empty;
                    // The parent part number fetched here is used only in the access-denied
                    // message. If the lookup fails, the user gets the M_6064 text and nothing
                    // opens.
                    if (oBOM.GetPartIDByBOM(iBOMId, ref iParentPartID, ref sPartNo, ref sErr) == CEnum.ReturnCodes.SUCCESS)
                    {
                        iPartId = -1;
                        if (!oSecurity.SM_CheckSecurity(
                            NucleusEnumerators.Nucleus_Objects.Nucleus_Objects_PARTMASTER,
                            iParentPartID, oTools.LoginName,
                            CSecurity.SecurityAccess.Access_ViewBOMParts, ref sErr))
                        {
                            // The part number is appended to the M_4816 text and closed with "),".
                            // For part P-100 the tail reads "P-100)."
                            MessageBox.Show(MsgManager.GetMessage("M_4816") + sPartNo + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Category 0 maps to BOM. Any other value, including unexpected ones such as 2
                    // or -1, maps to PBOM.
                    if (iCategory == 0) eBOMCategory = CEnum.BOMCategory.BOM;
                    else eBOMCategory = CEnum.BOMCategory.PBOM;

                    //Show BOM explorer.
                    oBOMUtilities.ShowBOMExplorer(iBOMId, eBOMCategory, iBOMGenokey, ref sErr);
                    if (iPartId == -1) return;
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ViewBOM", "FrameWork");
                }
                catch { }
            }
            finally
            {
                oBOM = null;
                oBOMUtilities = null;
            }
        }

        /// <summary>
        /// Shows the BOM property form, but first checks whether a form titled "BOM-" plus sBOMNo
        /// already exists. Only when ShowExistingForm returns below 1 does it run the same
        /// category, BOM-access and parent-part checks as ViewBOM and open a new form. That form
        /// gets the same title, which keeps the lookup string and the form caption in step.
        /// </summary>
        public void ViewBOMDetails(int iBOMId, string sBOMNo)
        {
            try
            {
                int iPartId = -1;
                // This starts at 1 rather than the -1 used in ViewBOM, so the > 0 guard passes if
                // the lookup leaves the key untouched.
                int iBOMGenokey = 1;
                int iCategory = 0;
                string sPartNo = string.Empty;
                string sErr = string.Empty;
                Shared.UIOperations oUIOperation = new Shared.UIOperations();

                Cursor.Current = Cursors.WaitCursor;

                WBizLogics.CBom oBOM = new WBizLogics.CBom();

                if (oUIOperation.ShowExistingForm("BOM-" + sBOMNo) < 1)
                {
                    // Get the BOM Type and BOM Genealogy Key
                    sErr = string.Empty;
                    // As in ViewBOM, only an ERR return aborts. A BOM id that is not positive
                    // falls through the guard below and nothing is shown.
                    if (oBOM.GetBOMCategoryGenoKey(iBOMId, ref iCategory, ref iBOMGenokey, ref sErr) == CEnum.ReturnCodes.ERR)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    if (iBOMId > 0 && iBOMGenokey > 0)
                    {
                        // BOM Security Check 
                        WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                        if (!oSecurity.SM_CheckSecurity(
                            NucleusEnumerators.Nucleus_Objects.Nucleus_Objects_BOMS,
                            iBOMId, oTools.LoginName,
                            CSecurity.SecurityAccess.Access_Read, ref sErr))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4811"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Parent Part Security Check
                        if (oBOM.GetPartIDByBOM(iBOMId, ref iPartId, ref sPartNo, ref sErr) ==
                            CEnum.ReturnCodes.SUCCESS)
                        {
                            // The part id filled by GetPartIDByBOM is checked for ViewBOMParts
                            // access. If it is denied, the part number is added to the M_4816
                            // text, and if the lookup fails the M_6064 text is shown instead.
                            if (!oSecurity.SM_CheckSecurity(
                                NucleusEnumerators.Nucleus_Objects.Nucleus_Objects_PARTMASTER,
                                iPartId, oTools.LoginName,
                                CSecurity.SecurityAccess.Access_ViewBOMParts, ref sErr))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_4816") + sPartNo + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        oBOMDetails = new BOM.frmBOMPropertyValues(ref oTools);


                        // Category 0 selects BOM and any other value selects PBOM, matching the
                        // mapping in ViewBOM.
                        if (iCategory == 0)
                            oBOMDetails.BOMCategory = CEnum.BOMCategory.BOM;
                        else
                            oBOMDetails.BOMCategory = CEnum.BOMCategory.PBOM;

                        //Show BOM properties.
                        Cursor.Current = Cursors.Default;
                        // GenoKey, BOM_ID, the workspace flag and the caption are all assigned
                        // before the blocking ShowDialog call.
                        oBOMDetails.GenoKey = iBOMGenokey;
                        oBOMDetails.BOM_ID = iBOMId;
                        oBOMDetails.WS_CalledFromWorkspace = 1;
                        oBOMDetails.Text = "BOM-" + sBOMNo;
                        oBOMDetails.ShowDialog();
                        oBOMDetails.Close();

                        oTools.Msg();
                        Cursor.Current = Cursors.Default;

                        oBOMDetails.BringToFront();
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            catch (Exception ex1)
            {

                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", "ShowBOMDetails", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Passes the document-in-WBS request on to DocumentTools, which is created on first use,
        /// kept in the oDocTools field and reused on later calls. Any positive helper result
        /// becomes 1 and anything else, including 0, becomes -1. This method has no try block, so
        /// exceptions from the helper reach the caller.
        /// </summary>
        public int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID,
            Shared.Enumerators.DocumentTaskRevsionData structDocumentTaskRevisionData, int iSelectedIndex, int iGeno,
            string vsDocumentNo, string vsClientDocNo, string vsVendorDocNo, string vsSheetNumber,
            bool IsCorrespondence, int iPreventWF, string sFilePath, ref string rsErr)
        {
            int iRet = -1;
            if (oDocTools == null)
                oDocTools = new Document.DocumentTools(ref this.oTools);

            if (oDocTools.Add_InWBS(iTaskID, viOrderID, ref riDocID, structDocumentTaskRevisionData, iSelectedIndex, iGeno,
                vsDocumentNo, vsClientDocNo, vsVendorDocNo, vsSheetNumber, IsCorrespondence, iPreventWF, sFilePath, ref rsErr) > 0)
            {
                iRet = 1;
            }
            return iRet;
        }

        /// <summary>
        /// Returns 1 when oTools.StartExplorer returns without throwing. Otherwise it returns -1
        /// with the exception message in sErr, and sErr is left untouched on success.
        /// </summary>
        public int ShowExplorer(ref string sErr)
        {
            int iRet = -1;
            try
            {
                oTools.StartExplorer();
                iRet = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            return iRet;
        }

        #endregion

        #region Bypass TASKS VIEW
        /// <summary>
        /// Passes the task ids and iCalledFor to WBSTools.BypassTasks. Any exception is swallowed,
        /// so the caller gets no sign of failure.
        /// </summary>
        public void BypassTasks(string[] TaskIdsToBypass, bool bAskConfirmation, int iCalledFor)
        {
            try
            {
                WorkBreakdown.WBSTools oWBSTools = new WorkBreakdown.WBSTools(ref this.oTools);

                oWBSTools.BypassTasks(TaskIdsToBypass, true, iCalledFor);
            }
            catch
            {
                //Ignore it
            }
        }
        #endregion
        #region Configure Mail Interface method

        /// <summary>
        /// Opens the mail configuration dialog built from this instance's oTools, with the three
        /// allow flags, the control-settings flag (default 0) and the prefix flag (default 1). The
        /// current login name is assigned before the form is shown, and any exception is ignored.
        /// </summary>
        public void ConfigureMail(ref Shared.Tools roTools, int iAllowInternalMail, int iAllowExternalMail, int iAllowSMS, int iCtrlSettings = 0, int iPrefix = 1)
        {
            try
            {
                Mail.frmExternalMailConfigure oExtMail = new Mail.frmExternalMailConfigure(ref this.oTools, iAllowInternalMail, iAllowExternalMail, iAllowSMS, iCtrlSettings, iPrefix);
                oExtMail.sCurrentLoginName = oTools.LoginName;
                oExtMail.ShowDialog();
            }
            catch (Exception)
            {
                //Ignore it                
            }
        }
        #endregion Configure Mail Interface method
        #region FILE REPOSITORY CACHE METHOD
        /// <summary>
        /// Decides whether files should be fetched from the remote server, returning 1 for yes and
        /// 0 for no. The stored cache entry is read first. When that read does not return SUCCESS,
        /// the result is 0 and the user is not asked, and any exception also gives 0 without
        /// writing sErr.
        /// </summary>
        public int GetFileRepCacheDtls(ref string sErr)
        {
            int iFetch = 0;
            int iCacheTypeKey = -1;
            int iExpirationRequired = -1;
            string sCacheName = string.Empty;
            string sCacheValue = string.Empty;
            string sErrDesc = string.Empty;
            DataSet oDS = new DataSet();
            Nucleus_GateWay.cUtilities oNUtilities = new Nucleus_GateWay.cUtilities(ref this.oTools);
            NucleusEnumerators.ReturnCode_Nucleus retCode = NucleusEnumerators.ReturnCode_Nucleus.Fail;
            try
            {
                // These are the fixed cache type, expiration flag and cache name that
                // GetCacheDetails is queried with.
                iCacheTypeKey = 44;
                iExpirationRequired = 0;
                sCacheName = "Fetch from remote server";
                retCode = oNUtilities.GetCacheDetails(ref oDS, iCacheTypeKey, iExpirationRequired, sCacheName, ref sErrDesc);
                if (retCode == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        sCacheValue = oDS.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        // Equals is an exact, case-sensitive comparison, so "yes", "YES" or "Yes "
                        // with a trailing space falls through to the dialog instead of returning
                        // 1.
                        if (sCacheValue.Equals("Yes"))
                        {
                            iFetch = 1;
                        }
                        else if (sCacheValue.Equals("No"))
                        {
                            iFetch = 0;
                        }
                        else
                        {
                            // An undecided stored value lets the user choose, and the dialog's
                            // FetchFromServer value becomes the result.
                            WelleRa.frmDownloadFrmRmtServer oDwn = new WelleRa.frmDownloadFrmRmtServer(ref this.oTools);
                            oDwn.ShowDialog();
                            iFetch = oDwn.FetchFromServer;
                        }
                    }
                    else
                    {
                        // When the lookup succeeds but returns no rows, the user is asked in the
                        // same way as for an undecided value.
                        WelleRa.frmDownloadFrmRmtServer oDwn = new WelleRa.frmDownloadFrmRmtServer(ref this.oTools);
                        oDwn.ShowDialog();
                        iFetch = oDwn.FetchFromServer;
                    }
                }
                return iFetch;
            }
            catch
            {
                return 0;
            }
        }
        #endregion FILE REPOSITORY CACHE METHOD
        #region "Consolidated Comment"
        /// <summary>
        /// Opens the consolidated comment form for a document revision, setting DocID and iDocRevNo
        /// before showing it. Errors are ignored.
        /// </summary>
        public void ConsolidatedComments(int iDocID, int iRev_No)
        {
            try
            {
                Document.frmConsolidatedComment oCDocConsolidatedComment = new Document.frmConsolidatedComment(ref this.oTools);
                oCDocConsolidatedComment.DocID = iDocID;
                oCDocConsolidatedComment.iDocRevNo = iRev_No;
                oCDocConsolidatedComment.ShowDialog();
            }
            catch { }
        }
        #endregion
        #region Start Workflow, Level View related Methods
        /// <summary>
        /// Marks the level cache dirty and then asks the explorer view to refresh its data, in that
        /// order, before restoring the cursor. Errors are ignored.
        /// </summary>
        public void MakeCacheDirty()
        {
            try
            {
                LevelTools oLevelTools = new LevelTools(ref this.oTools);
                oLevelTools.MakeCacheDirty();
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.RefreshData);
                Cursor.Current = Cursors.Default;
            }
            catch { }

        }

        /// <summary>
        /// Passes the copied rows and order on to WBSTools.StartWF and returns its result. The ref
        /// arguments go straight through, so the helper fills sErr, bRouteSuccess, iRet_Bypass and
        /// bEnableMenu directly. An escaping exception gives -1.
        /// </summary>
        public int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu)
        {
            int iRet = 0;
            try
            {
                WorkBreakdown.WBSTools oWBSTools = new WorkBreakdown.WBSTools(ref oTools);
                iRet = oWBSTools.StartWF(oDsCopiedRows, iOrderId, ref sErr, ref bRouteSuccess, ref iRet_Bypass, ref bEnableMenu);
            }
            catch { iRet = -1; }
            return iRet;
        }

        /// <summary>
        /// This overload differs only in passing bAssignRequired to the WBSTools constructor.
        /// </summary>
        public int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu, bool bAssignRequired)
        {
            int iRet = 0;
            try
            {
                WorkBreakdown.WBSTools oWBSTools = new WorkBreakdown.WBSTools(ref oTools, bAssignRequired);
                iRet = oWBSTools.StartWF(oDsCopiedRows, iOrderId, ref sErr, ref bRouteSuccess, ref iRet_Bypass, ref bEnableMenu);
            }
            catch { iRet = -1; }
            return iRet;
        }
        #endregion Start Workflow, Level View related Methods

        #region Common Search Utility

        /// <summary>
        /// Shows the order search and returns 1 with oDs set to the results when the dialog ends
        /// with OK. It returns 0 otherwise, leaving oDs as passed in, and -1 on an exception with
        /// the message in sErr. The form is disposed after its results are read.
        /// </summary>
        public int Get_Order(ref DataSet oDs, ref string sProjectTypeID, ref string sErr, bool bFromReport)
        {
            int iRet = -1;
            try
            {
                bool bAllowEdit = true;
                // sErr doubles as an input flag: the exact string "#Don't allow edit#" turns
                // editing off in the search form and is cleared before the form opens.
                if (sErr == "#Don't allow edit#")
                {
                    bAllowEdit = false;
                    sErr = "";
                }
                Search.frmOrderSearch oOrderSearch = new Search.frmOrderSearch(ref oTools, ref sProjectTypeID, ref bFromReport, bAllowEdit);
                oOrderSearch.ShowDialog();

                // OK is the only result treated as a selection. Cancel or closing the window
                // returns 0.
                if (oOrderSearch.DialogResult == DialogResult.OK)
                {
                    iRet = 1;
                    oDs = oOrderSearch.oDsSearchResult;
                }
                else
                {
                    iRet = 0;
                }
                oOrderSearch.Dispose();
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "CommomSearch", "Search");
                }
                catch { }
                iRet = -1;
            }
            return iRet;
        }

        #endregion
        #region Inherit Rule related Methods
        /// <summary>
        /// Reads the inherit rules of a personal folder and copies the GENO_KEY and ORDER_ID
        /// default values into the ref outputs. A folder id below 1 returns true at once, leaving
        /// every output untouched. After the query it returns true whether or not any rows matched,
        /// and it returns false only when an exception occurs.
        /// </summary>
        public bool ShowInheritRulePF(int iFolderID, ref int iGenoKey, ref int iOrderID, 
            ref string sOrderNo, ref DataSet oDsPrsnlFldr, ref string sErr)
        {
            bool breturn = false;
            string[] sMultipleCmd = new string[1];

            try
            {
                if (iFolderID < 1)
                {
                    breturn = true;
                    return breturn;
                }
                oDsPrsnlFldr = new DataSet();
                // The query picks the folder's rules that have CUSTOMIZE_OBJECT 0, with the group
                // description joined in. The LEFT JOIN keeps rules that have no matching group.
                // The folder id is an int, so it goes into the text as a plain number.
                sMultipleCmd[0] = "*,SELECT *,OGG.GROUP_DESCRIPTION " +
                    "FROM PRSNL_FLDR_INHERIT_RULE PFIR " +
                    "LEFT JOIN OBJECT_GENO_GROUP OGG ON  PFIR.GROUP_ID=OGG.GROUP_ID " +
                    "WHERE PFIR.FOLDER_ID=" + iFolderID +
                    " AND PFIR.CUSTOMIZE_OBJECT=" + 0;
                if (oTools.GetData(oTools.Native, sMultipleCmd, ref oDsPrsnlFldr, ref sErr) > 0)
                {
                    if (oDsPrsnlFldr != null && oDsPrsnlFldr.Tables.Count > 0 && 
                        oDsPrsnlFldr.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsPrsnlFldr.Tables[0].Rows.Count; i++)
                        {
                            // Rows are matched on the trimmed FIELD_NAME, and each match
                            // overwrites the output. If two GENO_KEY rows hold "5" and "7",
                            // iGenoKey ends as 7, and a non-numeric value makes TryParse write 0
                            // over the caller's value.
                            if (oDsPrsnlFldr.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim() ==
                                "GENO_KEY")
                                    int.TryParse(
                                        oDsPrsnlFldr.Tables[0].Rows[i]["DEFAULT_VALUE_INTERNAL"].ToString(), 
                                        out iGenoKey);
                            else if (oDsPrsnlFldr.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim() ==
                                "ORDER_ID")
                            {
                                int.TryParse(oDsPrsnlFldr.Tables[0].Rows[i]["DEFAULT_VALUE_INTERNAL"].ToString(), 
                                    out iOrderID);
                                // The order number is replaced only by a non-blank DEFAULT_VALUE.
                                // A database NULL converts to an empty string, so it leaves
                                // sOrderNo unchanged.
                                if (oDsPrsnlFldr.Tables[0].Rows[i]["DEFAULT_VALUE"] != null &&
                                    oDsPrsnlFldr.Tables[0].Rows[i]["DEFAULT_VALUE"].ToString().Trim() != string.Empty)
                                                sOrderNo = oDsPrsnlFldr.Tables[0].Rows[i]["DEFAULT_VALUE"].ToString().Trim();
                            }
                        }
                    }
                }
                breturn = true;
                    
            }
            catch
            {
                breturn = false;
            }
            finally
            {
                sMultipleCmd = null;
            }
            return breturn;
        }

        public
            void Prepare_PFPropertiesToInherit(int iFolderID,int iFolderType,
            ref DataSet oDsPFProperties2Inherit, ref int iDocGenoKey, ref int iOrderID, ref string sOrderNo)
        {
        }

        /// <summary>
        /// Fetches the personal folder's properties and extracts the order id and number, plus the
        /// genealogy key for folder type 0. For folder type 1 with no order yet, it resolves the
        /// order through the WBS reference number, else the order name, else the WBS name. Errors
        /// are shown in a message box, and the outputs keep whatever was set before the failure.
        /// </summary>
        public void Prepare_PFPropertiesToInherit_New(int iFolderID, int iFolderType,
            ref DataSet oDsPFProperties2Inherit, ref int iDocGenoKey, ref int iOrderID, ref string sOrderNo)
        {
            int ret = -1;
            DataRow[] drs = null;
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref this.oTools);
            string sErr = string.Empty;
            try
            {
                // The output is cleared first, so a failed fetch leaves null rather than the
                // caller's earlier dataset.
                oDsPFProperties2Inherit = null;

                ret = oDocumentTools.GetPersonalFolderDetails(iFolderID, true, ref oDsPFProperties2Inherit, ref sErr);
                // An error is raised only when the result is negative and a message exists. A
                // negative result with an empty message falls through, and the ret > 0 test below
                // skips all processing.
                if (ret < 0 && sErr.Length > 0)
                    throw new Exception(sErr);

                if (ret > 0 && oDsPFProperties2Inherit != null &&
                    oDsPFProperties2Inherit.Tables.Count > 0 &&
                    oDsPFProperties2Inherit.Tables[0].Rows.Count > 0)
                {
                    // Get Order ID
                    drs = oDsPFProperties2Inherit.Tables[0].Select("PROPERTY_NAME = 'ORDER_NO'");
                    // Only the first ORDER_NO row is used: its key value becomes the order id
                    // through ConvertToInt, and its description becomes the order number.
                    if (drs != null && drs.Length > 0)
                    {
                        iOrderID = oTools.ConvertToInt(drs[0]["PROPERTY_KEY_VALUE"].ToString());
                        sOrderNo = drs[0]["PROPERTY_VALUE_DESC"].ToString();
                    }

                    // Get Secondary Genealogy Key
                    if (iFolderType == 0)
                    {
                        drs = oDsPFProperties2Inherit.Tables[0].Select("PROPERTY_NAME = 'GENEALOGY_STRING'");
                        if (drs != null && drs.Length > 0)
                        {
                            iDocGenoKey = oTools.ConvertToInt(drs[0]["PROPERTY_KEY_VALUE"].ToString());
                        }
                    }

                    // Look up the order from the WBS data when the order is not known yet
                    if (iFolderType == 1 && iOrderID < 0)
                    {
                        string[] sMultipleCmd = new string[1];
                        DataSet oDsOrderDetails = new DataSet();
                        string sGetErr = string.Empty;

                        // A WBS reference number takes precedence over the name-based lookups. Its
                        // text is resolved to a WBS id, and an error from that call is raised at
                        // once.
                        drs = oDsPFProperties2Inherit.Tables[0].Select("PROPERTY_NAME = 'WBS_REF_NO'");
                        if (drs != null && drs.Length > 0)
                        {
                            int iWBSID = -1;
                            oTools.GetObjectIDFromObjectNo(drs[0]["PROPERTY_VALUE_DESC"].ToString(), 6, ref iWBSID, ref sGetErr);
                            if (sGetErr.Length > 0)
                                throw new Exception(sGetErr);

                            // The join command is built only for a positive WBS id.
                            if (iWBSID > 0)
                            {
                                sMultipleCmd[0] = "*, select * from ORDER_MASTER OM inner join WBS_HEADER WH on OM.ORDER_ID = WH.ORDER_ID where WH.WBS_ID = " + iWBSID;
                            }
                        }
                        else
                        {
                            string sWBSName = string.Empty;
                            string sOrderName = string.Empty;

                            drs = oDsPFProperties2Inherit.Tables[0].Select("PROPERTY_NAME = 'WBS_NAME'");
                            if (drs != null && drs.Length > 0)
                            {
                                sWBSName = drs[0]["PROPERTY_VALUE_DESC"].ToString();
                            }
                            drs = oDsPFProperties2Inherit.Tables[0].Select("PROPERTY_NAME = 'ORDER_NAME'");
                            if (drs != null && drs.Length > 0)
                            {
                                sOrderName = drs[0]["PROPERTY_VALUE_DESC"].ToString();
                            }

                            // The order name is preferred over the WBS name. Single quotes are
                            // doubled so the name stays inside its N'...' literal; for example,
                            // Plant 'A' becomes N'Plant ''A'''.
                            if (sOrderName.Length > 0)
                                sMultipleCmd[0] = "*, select * from ORDER_MASTER where ORDER_SHORT_DESCRIPTION = N'" + sOrderName.Replace("'", "''") + "'";
                            else if (sWBSName.Length > 0)
                                sMultipleCmd[0] = "*, select * from ORDER_MASTER OM inner join WBS_HEADER WH on OM.ORDER_ID = WH.ORDER_ID where WH.WBS_NAME = N'" + sWBSName.Replace("'", "''") + "'";
                        }

                        // As with the folder fetch, a failure is raised only when the result is
                        // negative and an error text is present.
                        if (oTools.GetData(oTools.Native, sMultipleCmd, ref oDsOrderDetails, ref sGetErr) < 0 && sGetErr.Length > 0)
                            throw new Exception(sGetErr);

                        if (oDsOrderDetails != null &&
                            oDsOrderDetails.Tables.Count > 0 &&
                            oDsOrderDetails.Tables[0].Rows.Count > 0)
                        {
                            // The first matching order supplies both outputs, and a non-numeric
                            // ORDER_ID makes TryParse write 0.
                            int.TryParse(oDsOrderDetails.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim(), out iOrderID);
                            sOrderNo = oDsOrderDetails.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                drs = null;
            }
        }
        #endregion Inherit Rule related Methods

        public int GetPersonalFolderContents(Shared.Enumerators.Objects eObjectType, int iPersonalFoderId, Shared.Enumerators.EnumExplorerView eExplorerView, 
                                                ref DataSet oDsObjectItems, string sCondition, ref string rsErr)
        {
            int ret = 0;
            try
            {
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Builds the change request form for iDCRId without showing it and returns the result of
        /// its mandatory custom property check. On an exception it shows the message and returns
        /// -1.
        /// </summary>
        public int CheckMandatoryCustomProperties(int iDCRId)
        {
            int iReturn = 0;

            try
            {
                frmDCR oDCRpage = new frmDCR(ref this.oTools, iDCRId);
                iReturn = oDCRpage.CheckMandatoryCustomProperties();
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                iReturn = -1;
            }

            return iReturn;
        }

        /// <summary>
        /// Passes the request on to FrameworkTools.GetObjectTypeSQL with an empty string as the
        /// extra argument. The field, join, where and order-by fragments come back through the ref
        /// strings, and an exception shows a message and returns -1.
        /// </summary>
        public int GetObjectTypeSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, 
            Shared.Enumerators.EnumExplorerView eExplorerView, ref string sFields, ref string sJoins, 
            ref string sWhere, ref string sOrderBy, ref string rsErr)
        {
            int ret = 0;

            try
            {
                FrameworkTools oFrameworkTools = new FrameworkTools(ref this.oTools);
                ret = oFrameworkTools.GetObjectTypeSQL(eObjectType, iGenoKey_OR_BOMCategory, eExplorerView, string.Empty, ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref rsErr);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ret = -1;
            }

            return ret;
        }
    }
}
