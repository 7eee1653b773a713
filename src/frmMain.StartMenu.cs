/*
 * Drives the main window's start menu. Opening the drop-down rebuilds the recent and pinned lists
 * and shows or hides each entry from feature flags on oTools. Each menu click routes to a Show or
 * Search method that builds or reuses a child window and makes this form its MDI parent. Windows
 * kept in class members are rebuilt only when null or disposed, while the part, BOM, WBS and
 * project search forms are created on each call. Report entries first pass a WSecurity check, and
 * failures are logged through oTools.ErrorLog or shown in a message box so they never escape the
 * event.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
namespace WelleRa
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the custom report window after two gates. When GetAdminAccess returns less than 1,
        /// the object security check must pass. A second GetAdminAccess call returning exactly 0
        /// then stops with message M_4858. The window instance lives in oReports and is reused
        /// while it is still open.
        /// </summary>
        private void ShowReport()
        {
            int iRetVal = -1;
            string sTemp = string.Empty;
            // The security object is built before the try, so a failure in its constructor is not
            // caught here and reaches tsmAdminReports_Click's logging branch instead.
            WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
            try
            {
                bool IsNew = true;
                oTools.Msg("Initialising...");
                sErr = string.Empty;

                WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
                iRetVal = oSecTools.GetAdminAccess(oTools.LoginName, ref sTemp);
                // A result of 1 or more skips the object-level check entirely. Zero and negative
                // results fall through to it.
                if (iRetVal < 1)
                {
                    // The object is the report view (Nucleus_Objects.ReportView). Insert access is
                    // what gates the report window.
                    bool bSecurity =oSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ReportView, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Insert, ref sErr);
                    if (bSecurity == false)
                    {
                        // A failed check with an empty sErr returns without telling the user
                        // anything.
                        if (sErr != string.Empty)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return;
                    }
                }

                     // This second call writes into the member sErr rather than sTemp. A result of
                     // exactly 0 ends here even when the check above passed, while negative
                     // results go on to open the window.
                     if (oSecTools.GetAdminAccess(oTools.LoginName, ref sErr) == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4858"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The wait cursor is set only after both gates, so the early returns above leave
                // the cursor untouched.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Keeping the form in a member lets a second click reuse the open window. It is
                // recreated only when it was never made or has been closed and disposed.
                if (oReports == null)
              {
                  oReports = new Reports.CustomReports.frmCustomReport(ref oTools);
              }
              else if (oReports.IsDisposed) 
              {
                  oReports = new Reports.CustomReports.frmCustomReport(ref oTools);
              }

              oReports.WindowState = System.Windows.Forms.FormWindowState.Normal;
              // Load runs before MdiParent is assigned and before Show. It is handed the form's
              // Text, and IsNew is passed by reference.
              Shared.UIOperations.Load(oReports.Text, oReports, ref IsNew);
              oReports.MdiParent = this;
              oReports.StartPosition = FormStartPosition.CenterScreen;
              oReports.TopMost = true;
              oReports.Show();
              // BringToFront raises an instance that was already visible, which Show alone would
              // leave where it sits in the z-order.
              oReports.BringToFront();

              oTools.Msg();
              System.Windows.Forms.Cursor.Current = Cursors.Default;
          
            }
            catch (Exception ex)
            {
                // Every failure, including one from the security calls inside the try, ends in
                // this box with caption M_7943 and is not rethrown.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
             }
        }

        /// <summary>
        /// Shows the bulk attach dialog modally and disposes it when the dialog closes. The
        /// IsDisposed test therefore recreates it on each later call. It is constructed with an
        /// empty DataTable, and its exceptions are swallowed without any message.
        /// </summary>
        private void BulkAttachSpector()
        {

            System.Data.DataTable TempTable = new System.Data.DataTable();
            try
            {
                // The one-line guard recreates the form when the member is null or the previous
                // dialog was disposed.
                if ((oBulkAttach == null) || (oBulkAttach.IsDisposed)) oBulkAttach = new Document.frmBulkAttachSpector(false, ref oTools, 0, 1, TempTable);
                oBulkAttach.ShowDialog();
                oBulkAttach.Dispose();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens the multiple-replace window modelessly as an MDI child, reusing ofrmReplaceFiles
        /// while it is not disposed. Exceptions are swallowed here, so the caller's log entry only
        /// covers failures outside this try.
        /// </summary>
        private void BulkReplace()
        {
            bool IsNew = true;
            try
            {
                // Only a null or disposed member is replaced, so an already open replace window is
                // reused with whatever state it holds.
                if ((ofrmReplaceFiles == null) || (ofrmReplaceFiles.IsDisposed)) ofrmReplaceFiles = new Document.frmMultipleReplace(ref oTools);
                ofrmReplaceFiles.ObjectType = Shared.Enumerators.BulkReplace.DOCUMENT;
                // ObjectType is set to DOCUMENT before Load on every call, so even a reused
                // instance is in DOCUMENT mode when it is loaded and shown.
                Shared.UIOperations.Load(ofrmReplaceFiles.Text, ofrmReplaceFiles, ref IsNew);
                ofrmReplaceFiles.MdiParent = this;
                ofrmReplaceFiles.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens a part search window unless CheckMinimizedFormName reports 1 for frmPartSearch
        /// through its reference argument. In that case no form is built, and only the status text
        /// and cursor are reset. When the search came from the explorer's search button, the first
        /// selected explorer node seeds the form.
        /// </summary>
        private void ShowPartSearch()
        {
            try
            {
                bool IsNew = true;
                oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                int WinFrmJustOpenedOrNot = -1;

                // The form name passed here must match the search form's name for the minimised
                // check to find it. Only the value 1 suppresses creating a new window.
                Shared.UIOperations.CheckMinimizedFormName("frmPartSearch", ref WinFrmJustOpenedOrNot);
                if (WinFrmJustOpenedOrNot != 1)
                {
                    // The variable is a local that starts as null, so a fresh instance is built on
                    // each call that reaches this point.
                    PartMaster.frmPartSearch purPartSearch = null;
                    if (purPartSearch == null)
                    {
                        purPartSearch = new PartMaster.frmPartSearch(ref oTools);
                    }
                    else if (purPartSearch.IsDisposed)
                    {
                        purPartSearch = new PartMaster.frmPartSearch(ref oTools);
                    }
                    Shared.UIOperations.Load(purPartSearch.Text, purPartSearch, ref IsNew);
                    purPartSearch.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    purPartSearch.MdiParent = this;
                    purPartSearch.TopMost = true;
                    // bIsFromPersonalFolder is always passed on. The two seed strings below are
                    // set only when bIsFromSearcButtonClick is true, and at most one of them is
                    // set.
                    purPartSearch.bIsFromPersonalFolder = bIsFromPersonalFolder;
                    if (bIsFromPersonalFolder == true && bIsFromSearcButtonClick == true)
                    {
                        // Inside a personal folder, the node's LEVEL_DESCRIPTION becomes the
                        // folder name. Outside one, its GENEALOGY_STRING is used as the default.
                        // Only Selection[0] is read, so further selected nodes are ignored.
                        purPartSearch.sPersonalFolderName = xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString();
                    }
                    if(bIsFromPersonalFolder == false && bIsFromSearcButtonClick == true)
                    {
                        purPartSearch.sDefaultGenealogyString = xtlExplorer.Selection[0]["GENEALOGY_STRING"].ToString();
                    }
                    purPartSearch.Show();
                    purPartSearch.BringToFront();
                }

                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
             
            }
            catch (Exception ex)
            {
                // Errors show with an error icon and caption M_7943, so tsmPart_Click logs only
                // what escapes this handler.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the ShowPartSearch flow for frmBOMDisplay, with the form centred, selection
        /// disabled and both explorer flags handed over. When the search button was used outside a
        /// personal folder, the selected node's OBJECT_CATEGORY picks the BOM category.
        /// </summary>
        private void ShowBOMSearch()
        {
            try
            {
                bool IsNew = true;
                oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                int WinFrmJustOpenedOrNot = -1;

                // The form name checked here is frmBOMDisplay, the same name the part search uses
                // its own form name for.
                Shared.UIOperations.CheckMinimizedFormName("frmBOMDisplay", ref WinFrmJustOpenedOrNot);
                if (WinFrmJustOpenedOrNot != 1)
                {
                    BOM.frmBOMDisplay OfrmBOM = null;
                    if (OfrmBOM == null)
                    {
                        OfrmBOM = new BOM.frmBOMDisplay(ref oTools);
                    }
                    else if (OfrmBOM.IsDisposed)
                    {
                        OfrmBOM = new BOM.frmBOMDisplay(ref oTools);
                    }
                    Shared.UIOperations.Load(OfrmBOM.Text, OfrmBOM, ref IsNew);
                    OfrmBOM.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    OfrmBOM.StartPosition = FormStartPosition.CenterScreen;
                    OfrmBOM.MdiParent = this;
                    OfrmBOM.TopMost = true;
                    OfrmBOM.bEnableSelection = false;
                    OfrmBOM.bIsFromPersonalFolder = bIsFromPersonalFolder;
                    OfrmBOM.bIsFromSearchButtonClick = bIsFromSearcButtonClick;
                    // In a personal folder, only the folder name is passed. The category branch
                    // below runs only outside personal folders.
                    if (bIsFromPersonalFolder == true && bIsFromSearcButtonClick == true)
                    {
                        OfrmBOM.sPersonalFolderName = xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString();
                    }
                    if (bIsFromPersonalFolder == false && bIsFromSearcButtonClick == true)
                    {
                        // OBJECT_CATEGORY goes through ToString and Convert.ToInt32, so an empty
                        // or non-numeric value throws FormatException into the catch. A number
                        // matching neither STANDARD_BOM nor MATERIAL_BOM leaves sBOMCategory and
                        // eBOMCategory as the new form set them.
                        if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == (int)WBizLogics.CEnum.BOMCategory.STANDARD_BOM)
                        {
                            // The display text and the enum are set as a pair so that the two
                            // agree.
                            OfrmBOM.sBOMCategory = "Standard BOM";
                            OfrmBOM.eBOMCategory = WBizLogics.CEnum.BOMCategory.STANDARD_BOM;
                        }
                        else if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == (int)WBizLogics.CEnum.BOMCategory.MATERIAL_BOM)
                        {
                            OfrmBOM.sBOMCategory = "Material BOM";
                            OfrmBOM.eBOMCategory = WBizLogics.CEnum.BOMCategory.MATERIAL_BOM;
                        }
                    }
                    OfrmBOM.Show();
                    OfrmBOM.BringToFront();
                }
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // This opener shows the raw message under the application name with an information
                // icon instead of caption M_7943.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Calls ShowControlPanel and writes any exception to the log under the label
        /// tsiControlPanel_Click in module Framework. Nothing is shown to the user.
        /// </summary>
        private void tsmCOntrolPanel_Click(object sender, EventArgs e)
        {
            try
            {
                ShowControlPanel();
            }
            catch (Exception ex)
            {
                try
                {
                    // The inner empty catch keeps a failing logger from throwing out of the click
                    // handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsiControlPanel_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Uses the same log-only wrapper as the control panel entry, under the label
        /// tsiGenealogy_Click.
        /// </summary>
        private void tsmGenealogy_Click(object sender, EventArgs e)
        {
            try
            {
                ShowGenealogy();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsiGenealogy_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void tsmDocSearch_Click(object sender, EventArgs e)
        {
            try
            {
                ShowDocSearch();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmDocSearch_Click", this.Name, "Framework");
                }
                catch { }
            }

        }

        /// <summary>
        /// ShowPartSearch catches its own errors, so this log entry appears only for exceptions
        /// that escape that method's catch.
        /// </summary>
        private void tsmPart_Click(object sender, EventArgs e)
        {
            try
            {
                ShowPartSearch();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmPart_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// ShowBOMSearch also catches its own errors, so this branch is seldom reached.
        /// </summary>
        private void tsmBom_Click(object sender, EventArgs e)
        {
            try
            {
                ShowBOMSearch();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmBom_Click", this.Name, "Framework");
                }
                catch { }
            }

        }

        /// <summary>
        /// ShowReport shows its own errors, and the security object it builds before its try is the
        /// main source of exceptions that land here.
        /// </summary>
        private void tsmAdminReports_Click(object sender, EventArgs e)
        {
            try
            {
                ShowReport();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmAdminReports_Click", this.Name, "Framework");
                }
                catch { }
            }

        }

        /// <summary>
        /// Shows and then logs any exception. BulkAttachSpector swallows errors inside its try, so
        /// only a failure before that try reaches this catch.
        /// </summary>
        private void tsmBulkAttach_Click(object sender, EventArgs e)
        {
            try
            {
                string Temp = string.Empty;
                int iRetVal = -1;
                BulkAttachSpector();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmBulkAttach_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// BulkReplace swallows its own exceptions, so the log written here covers very little.
        /// </summary>
        private void tsmBulkReplace_Click(object sender, EventArgs e)
        {
            try
            {
                BulkReplace();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmBulkReplace_Click", this.Name, "Framework");
                }
                catch { }
            }

        }

        /// <summary>
        /// The mail, MOM, print manager, reassign, scan and timesheet entries below all share one
        /// shape: call the opener, log under the handler's name on failure, and show nothing.
        /// </summary>
        private void tsmMail_Click(object sender, EventArgs e)
        {
            try
            {
                ShowMail();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmMail_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void tsmMom_Click(object sender, EventArgs e)
        {
            try
            {
                ShowMOM();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmMom_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void tsmPrintManager_Click(object sender, EventArgs e)
        {
            try
            {
                ShowPrintManager();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmPrintManager_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void tsmReassign_Click(object sender, EventArgs e)
        {
            try
            {
                ShowReAssignUser();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmReassign_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void tsmScan_Click(object sender, EventArgs e)
        {
            try
            {
                ShowScanManager();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmScan_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void tsmTimeSheet_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTimeSheet();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmTimeSheet_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps the blog window in pBlog and reuses it while it is not disposed. Failures are
        /// shown first and then logged under the name WrenchBlog in module Explorer.
        /// </summary>
        private void tsmWrenchBlog_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsNew = true;
                if ((pBlog == null))
                {
                    pBlog = new WrenchBlog.frmBLOGMain(ref oTools);
                }
                else if ((pBlog).IsDisposed)
                {
                    pBlog = new WrenchBlog.frmBLOGMain(ref oTools);
                }

                // The Tag is assigned before Load because Load receives the Tag here, not the
                // form's Text as in ShowReport.
                pBlog.Tag = "Blog";
                Shared.UIOperations.Load(pBlog.Tag, pBlog, ref IsNew);
                pBlog.WindowState = System.Windows.Forms.FormWindowState.Normal;
                pBlog.MdiParent = this;
                pBlog.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "WrenchBlog", this.Name, "Explorer");
                }
                catch { }
            }
        }
        /// <summary>
        /// Shows the message before logging, so the user sees the error even when logging fails.
        /// </summary>
        private void tsmTransmittal_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTransmittal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Transmittal", this.Name, "Explorer");
                }
                catch { }
            }
          
        }

        /// <summary>
        /// Opens the dashboard with the same reuse-and-Tag pattern as the blog entry. Failures are
        /// shown but not logged.
        /// </summary>
        private void tsmDashBoard_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsNew = true;
                // The dashboard form is recreated only when oDBPS is null or disposed. Otherwise
                // the open window is reused.
                if ((oDBPS == null)) oDBPS = new Dash_Board.frmDashBoardMainUI(ref oTools); else if ((oDBPS).IsDisposed) oDBPS = new Dash_Board.frmDashBoardMainUI(ref oTools);
                oDBPS.Tag = "DashBoard";
                Shared.UIOperations.Load(oDBPS.Tag, oDBPS, ref IsNew);
                oDBPS.WindowState = System.Windows.Forms.FormWindowState.Normal;
                oDBPS.MdiParent = this;            
                oDBPS.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// ShowCustomReport handles its own errors, so this catch sees only failures from building
        /// its security objects, which happens outside its try.
        /// </summary>
        private void tsmCustomReport_Click(object sender, EventArgs e)
        {

            try
            {
                ShowCustomReport();
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CustomReport", this.Name, "Explorer");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the report main window maximised after the same first gate as ShowReport: an admin
        /// result below 1 requires insert access on ReportView. There is no second admin check, so
        /// a user with result 0 who passes the object check gets the window. The instance lives in
        /// oReportMain.
        /// </summary>
        private void ShowCustomReport()
        {
            int iRetVal = -1;
            string sTemp = string.Empty;
            WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
            WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
            try
            {
                bool IsNew = true;
                sErr = string.Empty;
                // sTemp only carries the call's text back. The member sErr is cleared above so
                // that the check below starts from an empty string.
                iRetVal = oSecTools.GetAdminAccess(oTools.LoginName, ref sTemp);
                if (iRetVal < 1)
                {
                    bool bSecurity =oSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ReportView, -1, oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Insert, ref sErr);
                    if (bSecurity == false)
                    {
                        if (sErr != string.Empty)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK,

MessageBoxIcon.Warning);
                        }
                        // Returning from here still runs the finally block, which drops the local
                        // security reference.
                        return;
                    }
                }
                // Reuses an open oReportMain, and recreates it only when it is null or has been
                // closed and disposed.
                if ((oReportMain == null))
                {
                    oReportMain = new Reports.frmReportMainUI(ref oTools);
                }
                else if ((oReportMain).IsDisposed)
                {
                    oReportMain = new Reports.frmReportMainUI(ref oTools);
                }

                oReportMain.Tag = "Reports";
                Shared.UIOperations.Load(oReportMain.Tag, oReportMain, ref IsNew);
                // Unlike the other openers, which use Normal, this window is set to Maximized on
                // every open, including reuse.
                oReportMain.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                oReportMain.MdiParent = this;
                oReportMain.Show();
            }
            catch (Exception ex)
            {
                // Caption M_7943 as in ShowReport. Exceptions are not rethrown to
                // tsmCustomReport_Click.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                oSec = null;
            }
        }

        /// <summary>
        /// SearchDCR reports failures through its reference string instead of throwing. This catch
        /// covers only exceptions raised before its try, such as from the CommomSearch constructor.
        /// </summary>
        private void tsmDCR_Click(object sender, EventArgs e)
        {
            string sRetVal = string.Empty;
            try
            {
                SearchDCR(ref sRetVal);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }
        /// <summary>
        /// Runs the DCR search, takes the first returned row and opens its screen through
        /// OpenScreens with object DCR, the CR_ID as id and CR_REF_NO as the name. The oDCR member
        /// is then loaded and parented to this form, so OpenScreens must leave it set. Exceptions
        /// are stored in rsErr, and finally always resets the status text and cursor.
        /// </summary>
        private void SearchDCR(ref string rsErr)
        {
            Search.CommomSearch objCommGet = new Search.CommomSearch(ref oTools);
            DataSet Rds = new DataSet();
            int iRetVal;
            int iFormTypeID = -1;
            try
            {
                oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // MdiParent here is this form's own MdiParent property, and sErr is the member
                // string that receives the call's error text.
                iRetVal = objCommGet.Get_DCR(ref Rds, MdiParent, 0, ref sErr);
                // Any return value other than 1, a null DataSet, no tables or an empty first table
                // ends the method quietly. The finally block still clears the status text and
                // cursor.
                if (iRetVal != 1 || Rds == null || Rds.Tables.Count == 0 || Rds.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                // iRetVal is reused to hold the record id. For example, a CR_ID of "42" gives 42.
                // An empty or non-numeric CR_ID makes int.Parse throw, and the message goes to
                // rsErr.
                iRetVal = int.Parse(Rds.Tables[0].Rows[0]["CR_ID"].ToString());

                string strFolderTypeName = Rds.Tables[0].Rows[0]["CR_REF_NO"].ToString();

                OpenScreens(Shared.Enumerators.Objects.DCR, iRetVal, iFormTypeID, strFolderTypeName);

                // Status and cursor are cleared here and again in finally. The second clear covers
                // the early return and the exception path.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // IsNew here is a class member, not a local as in the other openers, and oDCR must
                // be non-null at this point or the catch receives the exception.
                Shared.UIOperations.Load(oDCR.Text, oDCR, ref IsNew);
                oDCR.MdiParent = this;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                objCommGet = null;
                Rds = null;
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Mirrors SearchDCR for change notices. It calls Get_DCN with false, reads DCN_ID and
        /// DCN_REF_NO from the first row, opens object DCN, and then loads and parents oDCN. The
        /// same empty-result return and finally cleanup apply.
        /// </summary>
        private void SearchDCN(ref string rsErr)
        {
            Search.CommomSearch objCommGet = new Search.CommomSearch(ref oTools);
            DataSet Rds = new DataSet();
            int iRetVal;
            int iFormTypeID = -1;

            try
            {
                oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Success is again signalled by a return value of exactly 1. Any other value is
                // treated like an empty result.
                iRetVal = objCommGet.Get_DCN(ref Rds, false, ref sErr);
                if (iRetVal != 1 || Rds == null || Rds.Tables.Count == 0 || Rds.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                // A row with DCN_ID "7" opens notice 7 under its reference number. A non-numeric
                // id throws, and the message goes to rsErr.
                iRetVal = int.Parse(Rds.Tables[0].Rows[0]["DCN_ID"].ToString());

                string strFolderTypeName = Rds.Tables[0].Rows[0]["DCN_REF_NO"].ToString();

                OpenScreens(Shared.Enumerators.Objects.DCN, iRetVal, iFormTypeID, strFolderTypeName);

                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                Shared.UIOperations.Load(oDCN.Text, oDCN, ref IsNew);
                oDCN.MdiParent = this;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                objCommGet = null;
                Rds = null;
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// SearchDCN is handed the member sErr as its reference argument, so a caught failure
        /// overwrites that shared string.
        /// </summary>
        private void tsmDCN_Click(object sender, EventArgs e)
        {
            string sRetVal = string.Empty;
            try
            {
                SearchDCN(ref sErr);

                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Shows the WBS search modally and then reads WBS_NAME and WBS_ID from the first row of
        /// coDs when a table with rows exists. OpenScreens runs only when the dialog set
        /// bIsSelected, so rows alone open nothing.
        /// </summary>
        private void tsmWBS_Click(object sender, EventArgs e)
        {
            string strFolderTypeName = string.Empty; 
            int iTimeSheet = 0;

            Search.frmWBSSearch FrmWBSSearch = new Search.frmWBSSearch(ref oTools);
            try
            {
                

                FrmWBSSearch.ShowDialog();
                // Each nested check guards the next access: the DataSet, its table collection, at
                // least one table, and at least one row.
                if (FrmWBSSearch.coDs != null)
                {
                 
                    if (FrmWBSSearch.coDs.Tables != null)
                    {
                        if (FrmWBSSearch.coDs.Tables.Count > 0)
                        {

                            if (FrmWBSSearch.coDs.Tables[0].Rows.Count > 0)
                            {
                                strFolderTypeName = FrmWBSSearch.coDs.Tables[0].Rows[0]["WBS_NAME"].ToString();
                                // TryParse leaves iTimeSheet at 0 when WBS_ID is empty or not a
                                // number, and OpenScreens then receives that 0. For example, "15"
                                // gives 15.
                                int.TryParse(FrmWBSSearch.coDs.Tables[0].Rows[0]["WBS_ID"].ToString(), out iTimeSheet);
                            }
                        }
                    }
                }
                // bIsSelected, not the presence of rows, decides whether a screen opens.
                if (FrmWBSSearch.bIsSelected == true)
                {
                    OpenScreens(Shared.Enumerators.Objects.WBS, iTimeSheet, -999, strFolderTypeName);
                }
                 
            }
            catch (Exception ex)
            {
                try
                {
                    // The failure is logged under the label tsSearch_Click and form
                    // frmWrenchExplorer, not under this handler's own name.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsSearch_Click ", "frmWrenchExplorer", " Framework");
                }

                catch { }
            }
            finally
            {
                // The flag is cleared in finally, so it is reset even when OpenScreens throws.
                FrmWBSSearch.bIsSelected = false;
            }        
        }

        /// <summary>
        /// Follows the tsmWBS_Click flow with frmOrderSearch and its oDsSearchResult. ORDER_NO
        /// becomes the name and ORDER_ID the id, and the screen opens as object PROJECT.
        /// </summary>
        private void tsmProject_Click(object sender, EventArgs e)
        {
            int iTimeSheet = 0;
            string strFolderTypeName = string.Empty;
            Search.frmOrderSearch FrmProjSearch = new Search.frmOrderSearch(ref oTools);

            try
            {

                // The search runs modally, so the result fields below are read only after the user
                // closes the dialog.
                FrmProjSearch.ShowDialog();
                if (FrmProjSearch.oDsSearchResult != null)
                {

                    if (FrmProjSearch.oDsSearchResult.Tables != null)
                    {
                        if (FrmProjSearch.oDsSearchResult.Tables.Count > 0)
                        {

                            if (FrmProjSearch.oDsSearchResult.Tables[0].Rows.Count > 0)
                            {
                                strFolderTypeName = FrmProjSearch.oDsSearchResult.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                // An ORDER_ID that does not parse leaves the id at 0, in the same
                                // way as the WBS handler.
                                int.TryParse(FrmProjSearch.oDsSearchResult.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iTimeSheet);
                            }
                        }
                    }
                }
                // As in the WBS handler, only a selection made in the dialog opens the project
                // screen.
                if (FrmProjSearch.bIsSelected == true)
                {
                    OpenScreens(Shared.Enumerators.Objects.PROJECT, iTimeSheet, -999, strFolderTypeName);
                }  
         
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsSearch_Click ", "frmWrenchExplorer", " Framework");
                }

                catch { }
            }
            finally
            {
                FrmProjSearch.bIsSelected = false;
            }
        
        }

        /// <summary>
        /// Each time the start menu opens, this rebuilds the recent and pinned items and sets every
        /// entry's visibility from oTools flags. While iTimes is 1, the rebuild happens only when
        /// oTools.UserName differs from sUser, and iTimes then becomes 2. On any other value of
        /// iTimes the list is rebuilt every time. The catch is empty, so a failure leaves later
        /// entries as they were.
        /// </summary>
        private void tsbStartMenu_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (iTimes == 1)
                {
                    if (sUser != oTools.UserName.ToString())
                    {
                        int icount = tsmRecent.DropDownItems.Count;
                        // Items are removed from the last index down so that each removal leaves
                        // the lower indices valid. With 3 items it removes index 2, then 1, then
                        // 0.
                        for (int i = icount - 1; i >= 0; i--)
                        {
                            System.Windows.Forms.ToolStripItem ritem = new ToolStripMenuItem();
                            ritem = tsmRecent.DropDownItems[i];
                            tsmRecent.DropDownItems.Remove(ritem);
                        }
                        // Recent items are loaded before pinned items each time the list is
                        // rebuilt.
                        LoadRecentItems();
                        ShowPinnedItems();
                    }
                    // After this increment, iTimes is no longer 1, so every later opening takes
                    // the unconditional branch below.
                    iTimes += 1;
                }
                else
                {
                    // This branch clears and refills the recent list on every opening.
                    int icount = tsmRecent.DropDownItems.Count;
                    for (int i = icount - 1; i >= 0; i--)
                    {
                        System.Windows.Forms.ToolStripItem ritem = new ToolStripMenuItem();
                        ritem = tsmRecent.DropDownItems[i];
                        tsmRecent.DropDownItems.Remove(ritem);
                    }
                    LoadRecentItems();                
                    ShowPinnedItems();
                }


                // Part search and plant switching both need the enterprise flag and IntegratePart
                // equal to 1. tsmPart's value is overwritten below by blShowPartSearch, so only
                // tsiSwitchPlant keeps this result.
                if (oTools.blShowWrenchEnterprise == true && oTools.IntegratePart==1)
                {
                    tsmPart.Visible = true;
                    tsiSwitchPlant.Visible = true;
                }
                else
                {
                    tsmPart.Visible = false;
                    tsiSwitchPlant.Visible = false;
                }
                if (oTools.blShowWrenchEnterprise == true)
                {
                    tsmDCN.Visible = true;
                    tsmProject.Visible = true;
                    tsmWBS.Visible = true;
                    
                }
                else
                {
                    tsmDCN.Visible = false;
                    tsmProject.Visible = false;
                    tsmWBS.Visible = false;
                }

                // These single-line assignments copy each flag straight into the matching item's
                // visibility.
                if (oTools.blShowDocSearch == true) tsmDocSearch.Visible = true; else tsmDocSearch.Visible = false;
                if (oTools.blShowPartSearch == true) tsmPart.Visible = true; else tsmPart.Visible = false;
                if (oTools.blShowBOMSearch == true) tsmBom.Visible = true; else tsmBom.Visible = false;
                // The Search parent is hidden only when all three search flags are false. One true
                // flag is enough to show it.
                if (( oTools.blShowDocSearch == false  && oTools.blShowPartSearch == false  && oTools.blShowBOMSearch == false)) tsmSearch.Visible = false; else tsmSearch.Visible = true;
                if (oTools.blShowGenealogy == true) tsmGenealogy.Visible = true; else tsmGenealogy.Visible = false;

                // Separator 5 is hidden only when genealogy, search and the enterprise entries are
                // all off.
                if (tsmGenealogy.Visible == false && tsmSearch.Visible == false && oTools.blShowWrenchEnterprise==false ) { toolStripSeparator5.Visible = false; }

                // The control panel entry and toolStripSeparator1 always share the same
                // visibility.
                if (oTools.blShowContolPanel == true)
                {
                    tsmControlPanels.Visible = true;
                    toolStripSeparator1.Visible = true;
                }
                else
                {
                    tsmControlPanels.Visible = false;
                    toolStripSeparator1.Visible = false;
                }
                // When a feature is off, its pin entry is hidden along with the main entry. When
                // it is on, only the main entry is shown, and the pin entry is not changed here.
                if (oTools.blShowTransmittal == true)
                {
                    tsmTransmittal.Visible = true;
                }
                else
                {
                    tsmPinTransmittal.Visible = false;
                    tsmTransmittal.Visible = false;
                }
                if (oTools.blShowCustomReport == true)
                {
                    tsmCustomReport.Visible = true;
                }
                else
                {
                    tsmCustomReport.Visible = false;
                    tsmPinCustomReport.Visible = false;
                }
                if (oTools.blShowDashboard == true)
                {
                    tsmDashBoard.Visible = true;
                }
                else
                {
                    tsmPinDashBoard.Visible = false;
                    tsmDashBoard.Visible = false;
                }
                // The utilities flag controls the admin, bulk, MOM, print, reassign, scan,
                // submittal and blog entries together. The blog also needs IntegrateBlog equal to
                // 1.
                if (oTools.blShowUtilities == true)
                {
                    tsmUtilities.Visible = true;
                    tsmAdminReports.Visible = true;
                    tsmBulkAttach.Visible = true;
                    tsmBulkReplace.Visible = true;
                    tsmMom.Visible = true;
                    tsmPrintManager.Visible = true;
                    tsmReassign.Visible = true;
                    tsmScan.Visible = true;

                    tsmBulkAttachComments.Visible = true;
                    tsmBulkAttachAttachments.Visible = true;
                    tsmBulkAttachMarkups.Visible = true;
                    tsmDocSubmittal.Visible = true;
                    tsmBulkReassign.Visible = true;
                    // With utilities on, any IntegrateBlog value other than 1 hides the blog
                    // entry.
                    if (oTools.IntegrateBlog == 1)
                    { tsmWrenchBlog.Visible = true; }
                    else
                        tsmWrenchBlog.Visible = false;
                }
                else
                {
                    // The off branch also hides every pin counterpart, following the rule used for
                    // transmittal, custom report and dashboard.
                    tsmUtilities.Visible = false;
                    tsmPinAdminReports.Visible = false;
                    tsmPinBulkAttach.Visible = false;
                    tsmPinBulkReplace.Visible = false;
                    tsmPinMOM.Visible = false;
                    tsmPinPrintManager.Visible = false;
                    tsmPinReassignUser.Visible = false;
                    tsmPinScanManager.Visible = false;

                    tsmPinBulkAttachComments.Visible = false;
                    tsmPinBulkAttachAttachments.Visible = false;
                    tsmPinBulkAttachMarkUps.Visible = false;
                    tsmPinDocSubmittal.Visible = false;
                    tsmPinBulkReassign.Visible = false;
                    tsmPinWrenchBlog.Visible = false;
                    tsmAdminReports.Visible = false;
                    tsmBulkAttach.Visible = false;
                    tsmBulkReplace.Visible = false;
                    tsmMom.Visible = false;
                    tsmPrintManager.Visible = false;
                    tsmReassign.Visible = false;
                    tsmScan.Visible = false;


                    tsmBulkAttachComments.Visible = false;
                    tsmBulkAttachAttachments.Visible = false;
                    tsmBulkAttachMarkups.Visible = false;
                    tsmDocSubmittal.Visible = false;
                    tsmBulkReassign.Visible = false;
                    tsmWrenchBlog.Visible = false;
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Performs the same action and uses the same log label as tsmCOntrolPanel_Click, for the
        /// second control panel menu item.
        /// </summary>
        private void tsmControlPanels_Click(object sender, EventArgs e)
        {
            try
            {
                ShowControlPanel();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsiControlPanel_Click", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Each mouse-up handler passes a fixed index to ShowPinUnpinMenu: 0 admin reports, 1 bulk
        /// attach, 2 bulk replace, 3 custom report, 4 dashboard, 5 mail and 6 MOM. The menu item is
        /// identified only by that number, and any error is ignored.
        /// </summary>
        private void tsmAdminReports_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(0, sender, e);
            }
            catch
            {
            }
        }

        private void tsmBulkAttach_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(1, sender, e);
            }
            catch
            {
            }
        }

        private void tsmBulkReplace_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(2, sender, e);
            }
            catch
            {
            }
        }

        private void tsmCustomReport_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(3, sender, e);
            }
            catch
            {
            }
        }

        private void tsmDashBoard_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(4, sender, e);
            }
            catch
            {
            }

        }

        private void tsmMail_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(5, sender, e);
            }
            catch
            {
            }
        }

        private void tsmMom_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                ShowPinUnpinMenu(6, sender, e);
            }
            catch
            {
            }
        }
    }
}
