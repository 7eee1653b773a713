/*
 * Handles the main window's toolbar and menu commands (exit, change user, help, about, show
 * desktop). It also builds the Recent dropdown from the user's recent-object list and reopens a
 * chosen entry as an MDI child form. LoadRecentItems tags each menu item with a "type_id" string
 * in AccessibleName. tsmRecent_DropDownItemClicked splits that string back, finds the matching row
 * in a freshly loaded list and sends it to OpenScreens or to the transmittal viewer. The openers
 * check for an already-open form by caption through Shared.UIOperations, register new forms with
 * Shared.UIOperations.Load and parent them to this window. Most failures are either logged through
 * oTools.ErrorLog or swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WMsg;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraBars.Localization;
using WrenchBlog;
namespace WelleRa
{
    public partial class frmMain : Form
    {
        
        #region Changes done for tool bar



        //Logoff
        private void tsiexit_Click(object sender, System.EventArgs e)
        {
           
            try
            {
                // LoggingOff is raised before EventCloseApplication, so it is already true while
                // that close path runs; an exception from either call is swallowed and the
                // application stays open.
                oTools.LoggingOff = true;
                EventCloseApplication();
            }
            catch
            {
            }

        }


        //Change user
        private void tsilogoff_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The flag is set first, as on exit, and ReLogin then runs with both arguments
                // true; the menu refresh below happens only after ReLogin returns without
                // throwing.
                oTools.LoggingOff = true;

                oExplorer.ReLogin(true, true);

               
                // The outbox indicator is hidden on every user change;
                // ShowOutBoxPendingItem(false) is what shows it again.
                tslOutBoxImage.Visible = false;

                // The control panel item and its separator are toggled together from
                // blShowContolPanel, so the menu is not left with a lone separator.
                if (oTools.blShowContolPanel)
                {
                    tsmControlPanels.Visible = true;
                    toolStripSeparator1.Visible = true;
                }
                else
                {
                    tsmControlPanels.Visible = false;
                    toolStripSeparator1.Visible = false;
                }

                // The genealogy and utilities items follow their own flags, read after the new
                // login has completed.
                if (oTools.blShowGenealogy)
                    tsmGenealogy.Visible = true;
                else
                    tsmGenealogy.Visible = false;

                if (oTools.blShowUtilities)
                    tsmUtilities.Visible = true;
                else
                    tsmUtilities.Visible = false;
            }

            catch (Exception Ex)
            {
                try
                {
                    // Logging sits in its own try so a failure while writing the log cannot escape
                    // the click handler.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Framework");
                }
                catch
                {

                }
            }
        }



        //Help
        private void tsihelp_Click(object sender, System.EventArgs e)
        {
            // Help is delegated to oTools; ShowHelpFile below is a separate path that opens the
            // .chm directly.
            oTools.ShowHelp_Event();
            
        }


        //About
        private void tsiAbout_Click(object sender, System.EventArgs e)
        {
            ShowAboutMe();
        }


        //Show Desk Top 
        private void TsishowDesktop_Click(object sender, System.EventArgs e)
        {
            
            try
            {
                // timMessage is started before any window is touched, so it is running even if the
                // loop below throws.
                timMessage.Start();
                
                // Minimizing changes WindowState without closing anything, so OpenForms.Count
                // stays stable while indexing through it.
                for (int i = 0; i < Application.OpenForms.Count; i++)
                {
                    // Only forms whose MdiParent is this window are minimized, and frmMain,
                    // frmLogin and frmWrenchExplorer are excluded by name. A project child window
                    // is minimized; a free-standing dialog with no MdiParent is left alone.
                    if (Application.OpenForms[i].Name != "frmMain" && Application.OpenForms[i].Name != "frmLogin" && Application.OpenForms[i].Name != "frmWrenchExplorer" && Application.OpenForms[i].MdiParent == this)
                    {
                        // Each minimize has its own try, so one form rejecting the state change
                        // does not stop the rest of the loop.
                        try
                        {
                            Application.OpenForms[i].WindowState = FormWindowState.Minimized;
                        }
                        catch
                        {
                        }
                    }
                }

                
                // Once the children are minimized, the explorer views are torn down with the
                // DestoryAll operation.
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.DestoryAll);
            
            }
            catch
            {
            }
        }
    
        #endregion
        
      
        
        #region About me 


        /// <summary>
        /// Sets a status message and the wait cursor while the About dialog is built, then shows it
        /// modally.
        /// </summary>
        private void ShowAboutMe()
        {
            
            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                // ShowDialog blocks until the dialog closes, so the finally below runs only after
                // it closes or after construction fails.
                frmAboutWrench oAbout = new frmAboutWrench(ref oTools);
                oAbout.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                // Msg with no arguments clears the status text set above; this and the cursor
                // reset run on success and on failure.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Help
        private void ShowHelpFile()
        {
            try
            {
                // The help file is started only when no process named "hh" exists, so repeated
                // clicks do not open several viewers; an already open viewer is not brought
                // forward.
                System.Diagnostics.Process[] p = System.Diagnostics.Process.GetProcessesByName("hh");
                // The path is ApplicationPath joined with WelleRa.chm, and Process.Start opens it
                // with the shell's handler for that file type.
                if (p.Length == 0)
                    System.Diagnostics.Process.Start(oTools.ApplicationPath + "\\WelleRa.chm");
            }
            catch
            {
                // Any failure, including a missing help file, shows message M_1823 as a warning
                // titled with the application name.
                MessageBox.Show( MsgManager.GetMessage("M_1823"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        #endregion
       
        #region tabevents
        private void tsmiStartup_Click(object sender, System.EventArgs e)
        {
        }

        private void tsmTakeATour_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The welcome form runs modally with 1 as its first argument; errors are shown to
                // the user rather than logged, unlike the neighbouring handlers.
                frmWelcome oWelcome = new frmWelcome(1,ref oTools);
                oWelcome.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        
        }
        
        
        
       
        
        private void ShowControlPanel()
        {

            try
            {
                // Control settings are opened through oExplorer; a failure is logged under the
                // name ShowControlPanel and then dropped.
                oExplorer.ShowControlSettings();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowControlPanel", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }



        /// <summary>
        /// Opens the level configurator through oExplorer, with the same log-and-swallow handling
        /// as ShowControlPanel.
        /// </summary>
        private void ShowGenealogy()
        {

            try
            {
                // CALLING BASIC FORM OPEN FROM CONTROLS 
                oExplorer.ShowLevelConfigurator();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog (ex.ToString() , ex.Message ,"ShowGenealogy" , this.Name ,"Framework");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// The inner catch handles errors from ShowUserPreference, and the outer finally resets the
        /// cursor whether or not that call threw.
        /// </summary>
        private void ShowPersonalPreferences()
        {

            try
            {
                // CALLING BASIC FORM OPEN FROM CONTROLS 
                try
                {
                    oExplorer.ShowUserPreference();
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPersonalPreferences", this.Name, "Framework");
                    }
                    catch
                    {
                    }
                }

            }
            finally
            {

                Cursor.Current = Cursors.Default;
            }

        }



        #endregion
         
        private void tsiControlPanel_Click(object sender, System.EventArgs e)
        {
        }

        private void tsiGenealogy_Click(object sender, System.EventArgs e)
        {
        }

        private void tsiPersonalPreferences_Click(object sender, System.EventArgs e)
        {
            try
            {

                ShowPersonalPreferences();


            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsiPersonalPreferences_Click", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        private void tsiSwitchPlant_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The plant switch dialog runs modally; exceptions are logged under the name
                // tsmSwitchPlant_Click.
                Utilities.frmSwitchPlant oSwitch = new Utilities.frmSwitchPlant(ref oTools);
                oSwitch.ShowDialog();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmSwitchPlant_Click", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Appends one menu item per row to tsmRecent in the order the rows arrive, without the
        /// type grouping and separators that LoadRecentItems adds.
        /// </summary>
        public void createitems(DataSet oDsResent)
        {
            try
            {
                int iObjectType = -1;
                string sRet=string.Empty;
                
                // Tables[0] is read directly, so the caller must pass a DataSet holding at least
                // one table; otherwise the exception is swallowed and nothing is added.
                for (int i = 0; i < oDsResent.Tables[0].Rows.Count; i++)
                {
                    string sobjectName = oDsResent.Tables[0].Rows[i]["OBJECT_NAME"].ToString();
                    // TryParse leaves iObjectType at 0 when OBJECT_TYPE is not a number, which
                    // matches no case below; rows with types outside 1 to 6 are skipped the same
                    // way.
                    int.TryParse(oDsResent.Tables[0].Rows[i]["OBJECT_TYPE"].ToString(), out iObjectType);
                  
                    ToolStripItem oItem = new ToolStripMenuItem();

                    switch (iObjectType)
                    {

                        case 1:
                            // Name holds a type tag and the index into imgImages32 picks the icon.
                            // The pairs match LoadRecentItems: type 1 uses 20, 2 uses 7, 3 uses
                            // 14, 4 uses 6, 5 uses 4 and 6 uses 5.
                            oItem.Name = ".DOCX";
                            oItem.Image = imgImages32.Images[20];
                            oItem.Text = sobjectName;
                            tsmRecent.DropDownItems.Add(oItem);
                            break;
                        case 2:
                            oItem.Name = "WBS";
                            oItem.Image = imgImages32.Images[7];
                            oItem.Text = sobjectName;
                            tsmRecent.DropDownItems.Add(oItem);
                            break;
                        case 3:
                            oItem.Name = "TRANS";
                            oItem.Image = imgImages32.Images[14];
                            oItem.Text = sobjectName;
                            tsmRecent.DropDownItems.Add(oItem);
                            break;
                        case 4:
                            oItem.Name = "PROJECT";
                            oItem.Image = imgImages32.Images[6];
                            oItem.Text = sobjectName;
                            tsmRecent.DropDownItems.Add(oItem);
                            break;
                        case 5:
                            oItem.Name = "CR";
                            oItem.Image = imgImages32.Images[4];
                            oItem.Text = sobjectName;
                            tsmRecent.DropDownItems.Add(oItem);
                            break;
                        case 6:
                            oItem.Name = "CN";
                            oItem.Image = imgImages32.Images[5];
                            oItem.Text = sobjectName;
                            tsmRecent.DropDownItems.Add(oItem);
                            break;

                    }

                    
                }
                int iResentCount;
                int.TryParse(tsmRecent.DropDownItems.Count.ToString(), out iResentCount);
             
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Loads the logged-in user's recent objects into the oDsResent field and appends them to
        /// tsmRecent, grouped by type, with a separator after each group. Entries already in the
        /// dropdown are not removed first.
        /// </summary>
        public void LoadRecentItems()
        {
            try
            {
               int iObjectType = -1;
                // A fresh DataSet replaces the field on each call, so afterwards oDsResent holds
                // only this load's rows.
                oDsResent = new DataSet();
                string sRet = string.Empty;
                oTools.LoadRecentItems(ref oDsResent, oTools.LoginName, ref sRet);
                // Nothing is built when the load returns no table or no rows; the trailing-entry
                // removal further down still runs.
                if (oDsResent != null && oDsResent.Tables.Count > 0 && oDsResent.Tables[0].Rows.Count > 0)
                {
                   
                    // count is the object type collected on each outer pass. Pass 1 adds every row
                    // of type 1, pass 2 every row of type 2, and so on, so the menu is grouped by
                    // type in ascending order whatever order the rows arrive in. The outer loop
                    // tries every type the menu knows, 1 to 6.
                    int count = 1;
                    
                   // Loop 1 - Recent Item wise
                    
                    
                    for (int i = 0; i < 6; i++)
                    {
                       
                        // flag records whether this pass added any item, so a separator follows
                        // only non-empty type groups. Rows of types 2 and 4 only give type 2
                        // items, a separator, type 4 items, a separator.
                        bool flag = false;
                        
                        //Loop2 - Recent Item Wise Each Data
                        
                        
                        for (int j = 0; j < oDsResent.Tables[0].Rows.Count; j++)
                        {
                            // Every row is read on every pass, so the table is scanned six times
                            // in all.
                            string sobjectName = oDsResent.Tables[0].Rows[j]["OBJECT_NAME"].ToString();
                            string sObjectId = oDsResent.Tables[0].Rows[j]["OBJECT_ID"].ToString();
                            // A non-numeric OBJECT_TYPE parses as 0 and never equals count, so
                            // such a row is never shown.
                            int.TryParse(oDsResent.Tables[0].Rows[j]["OBJECT_TYPE"].ToString(), out iObjectType);
                            
                            ToolStripItem oItem = new ToolStripMenuItem();
                          

                            // Only rows whose type equals this pass's count are added; rows of
                            // other types are added on their own pass.
                            if (iObjectType == count)
                            {   
                                switch (iObjectType)
                                {

                                    case 1:
                                        oItem.Name = ".DOCX";
                                        oItem.Image = imgImages32.Images[20];
                                        oItem.Text = sobjectName;
                                        // AccessibleName stores "type_id": type 4 with OBJECT_ID
                                        // 123 gives "4_123". tsmRecent_DropDownItemClicked splits
                                        // this back apart to find the row.
                                        oItem.AccessibleName = iObjectType + "_" + sObjectId;
                                        tsmRecent.DropDownItems.Add(oItem);
                                        flag = true;
                                        break;
                                    case 2:
                                        oItem.Name = "WBS";
                                        oItem.Image = imgImages32.Images[7];
                                        oItem.Text = sobjectName;
                                        oItem.AccessibleName = iObjectType + "_" + sObjectId;
                                        tsmRecent.DropDownItems.Add(oItem);
                                        flag = true;
                                        break;
                                    case 3:
                                        oItem.Name = "TRANS";
                                        oItem.Image = imgImages32.Images[14];
                                        oItem.Text = sobjectName;
                                        oItem.AccessibleName = iObjectType + "_" + sObjectId;
                                        tsmRecent.DropDownItems.Add(oItem);
                                        flag = true;
                                        break;
                                    case 4:
                                        oItem.Name = "PROJECT";
                                        oItem.Image = imgImages32.Images[6];
                                        oItem.Text = sobjectName;
                                        oItem.AccessibleName = iObjectType + "_" + sObjectId;
                                        tsmRecent.DropDownItems.Add(oItem);
                                        flag = true;
                                        break;
                                    case 5:
                                        oItem.Name = "CR";
                                        oItem.Image = imgImages32.Images[4];
                                        oItem.Text = sobjectName;
                                        oItem.AccessibleName = iObjectType + "_" + sObjectId;
                                        tsmRecent.DropDownItems.Add(oItem);
                                        flag = true;
                                        break;
                                    case 6:
                                        oItem.Name = "CN";
                                        oItem.Image = imgImages32.Images[5];
                                        oItem.Text = sobjectName;
                                        oItem.AccessibleName = iObjectType + "_" + sObjectId;
                                        tsmRecent.DropDownItems.Add(oItem);
                                        flag = true;
                                        break;

                                }
                            }
                            

                        }
                        if (flag == true)
                        {
                            ToolStripSeparator oSepItem = new ToolStripSeparator();
                            tsmRecent.DropDownItems.Add(oSepItem);
                        }
                        // count advances once per outer pass, so pass i handles type i + 1.
                        count++;
                    }
                }
               
                // Removing the last entry drops the separator added after the final non-empty
                // group, so the menu does not end in one. In the types 2 and 4 example, the
                // separator after the type 4 items goes.
                if(tsmRecent.DropDownItems.Count>0)
               {
                if(tsmRecent.DropDownItems[tsmRecent.DropDownItems.Count-1]!=null) 
                    tsmRecent.DropDownItems.RemoveAt(tsmRecent.DropDownItems.Count-1);
               }
            }
            catch
            {
            }


        }
        


        /// <summary>
        /// Reloads the recent list instead of using oDsResent, finds the row that matches the
        /// clicked item and opens it according to its type.
        /// </summary>
        private void tsmRecent_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {

            DataSet oResDs = new DataSet();
            int iObjectId=-1;
            int iObjectKey=-1;
            int iObjectType=-1;
            
            string sObjectNo=string.Empty;
            string sID=string.Empty;
            try
            {
                // The list is re-read for LoginName before the lookup; if the clicked object's row
                // is no longer returned, iObjectType stays -1 and nothing opens.
                oTools.LoadRecentItems(ref oResDs, oTools.LoginName, ref sErr);
                sID = e.ClickedItem.AccessibleName.ToString();
                // The type is the first character and the id is everything from index 2, after the
                // underscore: "4_123" gives "4" and "123". This relies on types being single
                // digits, as 1 to 6 are.
                string sType = sID.Substring(0,1);
                string sindexvalue = sID.Substring(2);
                for (int i = 0; i < oResDs.Tables[0].Rows.Count; i++)
                {
                    
                    // OBJECT_ID and OBJECT_TYPE are compared as strings, and the loop keeps going
                    // after a match, so if several rows match, the last one's values are used.
                    if (oResDs.Tables[0].Rows[i]["OBJECT_ID"].ToString().Equals(sindexvalue) && oResDs.Tables[0].Rows[i]["OBJECT_TYPE"].ToString().Equals(sType))
                    {
                        sObjectNo = oResDs.Tables[0].Rows[i]["OBJECT_NAME"].ToString();
                        int.TryParse(oResDs.Tables[0].Rows[i]["OBJECT_TYPE"].ToString(), out iObjectType);
                        int.TryParse(oResDs.Tables[0].Rows[i]["OBJECT_ID"].ToString(), out iObjectId);

                    }
                }

               
                // iObjectKey stays -1 for every call below. Type 3 opens through
                // oIShowObj.ShowTransmittal instead of OpenScreens, and any other value falls to
                // the default and does nothing.
                switch (iObjectType)
                {
                    case 1:
                        OpenScreens(Shared.Enumerators.Objects.Document, iObjectId, iObjectKey, sObjectNo);
                        break;
                    case 2:
                        OpenScreens(Shared.Enumerators.Objects.WBSMaster, iObjectId, iObjectKey, sObjectNo);
                        break;
                    case 3:
                        oTools.oIShowObj.ShowTransmittal(iObjectId);
                        break;
                    case 4:
                        OpenScreens(Shared.Enumerators.Objects.Project, iObjectId, iObjectKey, sObjectNo);
                        break;
                    case 5:
                        OpenScreens(Shared.Enumerators.Objects.DCR, iObjectId, iObjectKey, sObjectNo);
                        break;
                    case 6:
                        OpenScreens(Shared.Enumerators.Objects.DCN, iObjectId, iObjectKey, sObjectNo);
                        break;

                    default:
                        break;

                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Opens or re-activates the MDI child for one object. For each kind, ShowExistingForm is
        /// given a caption key; a result below 1 means a new form is built, its Text set to that
        /// key, registered with Shared.UIOperations.Load and shown as a child of this window. A
        /// project named P-7 uses the key "Project-P-7".
        /// </summary>
        private void OpenScreens(Shared.Enumerators.Objects eExpType, int iObjId, int iObjectKey, string sObjNo)
        {

            bool bFHLock = true;
            string sErr = string.Empty;
            bool bIsDocRevExists = false;

            Shared.UIOperations oUIOperations = new Shared.UIOperations();
            try
            {
                switch (eExpType)
                {

                    case Shared.Enumerators.Objects.Project:

                        if (oUIOperations.ShowExistingForm("Project-" + sObjNo) < 1)
                        {
                            WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
                            bool blAllowed = false;

                            // View access to the project is checked for this id and login; on
                            // denial the message in sErr is shown and break leaves the switch
                            // before any form is built.
                            blAllowed = oSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Project, iObjId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.View, ref sErr);

                            if (!blAllowed)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }

                            
                            WorkOrder.frmOrder oFrmOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");

                            if (oFrmOrder != null)
                            {
                                oFrmOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");
                                //Event code added for automatically change the explorer node name while any project updates
                                oFrmOrder.ChangNameOnOpen += new EventHandler(ChangeFormName);
                                oFrmOrder.ChangNameOnClose += new EventHandler(ChangeFormNameToDefault);
                                //Event code ends here 
                            }

                             oFrmOrder.Text = "Project-" + sObjNo;
                            // iProjectId is set before Show, so it is in place when the form's
                            // Load event fires.
                            oFrmOrder.iProjectId = iObjId;
                            

                            Shared.UIOperations.Load(oFrmOrder.Text, oFrmOrder, ref bFHLock);
                            // MdiParent is set before Show so the form opens inside this window.
                            oFrmOrder.MdiParent = this;
                            oFrmOrder.Show();
                        }
                        break;

                    case Shared.Enumerators.Objects.Document:

                        // Documents are matched by sObjNo alone, with no prefix, unlike the other
                        // kinds of object.
                        if (oUIOperations.ShowExistingForm(sObjNo) < 1)
                        {
                            Document.DocumentTools oToolsDoc = new Document.DocumentTools(ref oTools);
                            // IsDocumentExists must return 1 and report a revision through
                            // bIsDocRevExists. A document with no revision shows M_6185; any other
                            // return value shows sErr when it is not empty.
                            if (oToolsDoc.IsDocumentExists(iObjId,ref bIsDocRevExists, ref sErr) == 1)
                            {
                                if (!bIsDocRevExists)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_6185"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }
                                    Document.frmDocDetails oFrmDocDetails = new Document.frmDocDetails(ref oTools);
                                    oFrmDocDetails.DocumentID = iObjId;
                                    oFrmDocDetails.WS_CalledFromWorkspace = 0;
                                    oFrmDocDetails.WS_CalledForTask = 0;
                                    // Revision and project come from frmMain's iSelectedDocRevNo
                                    // and iProjectId, not from the recent-items row.
                                    oFrmDocDetails.iDocRevNo = iSelectedDocRevNo;
                                    oFrmDocDetails.iProject_id = iProjectId;
                                    
                                    Shared.UIOperations.Load(oFrmDocDetails.Text, oFrmDocDetails, ref bFHLock);
                                    oFrmDocDetails.MdiParent = this;
                                    oFrmDocDetails.Show();

                            }
                            else
                            {
                                if (sErr != "")
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;

                    case Shared.Enumerators.Objects.WBSMaster:
                        if (oUIOperations.ShowExistingForm("WBS-" + sObjNo) < 1)
                        {
                            WorkBreakdown.frmWBSMain oFWbs = new WorkBreakdown.frmWBSMain(ref oTools);
                            oFWbs.iWBS_ID = iObjId;
                            oFWbs.iDisplayWBSForOrder = 1;
                            oFWbs.Text = "WBS-" + sObjNo;
                            oFWbs.Tag = "WBS-" + sObjNo;
                            // The InvokeDCN handler is removed and then added, which leaves a
                            // single subscription on this form instance.
                            oFWbs.NewDCNFromTask -= new WorkBreakdown.frmWBSMain.InvokeDCNFromTask(InvokeDCN);
                            oFWbs.NewDCNFromTask += new WorkBreakdown.frmWBSMain.InvokeDCNFromTask(InvokeDCN);
                            Shared.UIOperations.Load(oFWbs.Text, oFWbs, ref bFHLock);
                            oFWbs.MdiParent = this;
                            oFWbs.Show();
                        }
                        break;

                    // Transmittals open as a modal dialog through OpenTransmittal rather than as
                    // an MDI child.
                    case Shared.Enumerators.Objects.Transmittal:
                        OpenTransmittal(iObjId);
                        break;
                    case Shared.Enumerators.Objects.DCR:
                        if (oUIOperations.ShowExistingForm("CR-" + sObjNo) < 1)
                        {
                            // The change request form gets its id and the eExplorer origin at
                            // construction; Text and Tag both carry the "CR-" key.
                            ChangeManagement.frmDCR oFrmDCR = new ChangeManagement.frmDCR(ref oTools, Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.eExplorer, iObjId);
                            oFrmDCR.Text = "CR-" + sObjNo;
                            oFrmDCR.Tag = "CR-" + sObjNo;
                            Shared.UIOperations.Load(oFrmDCR.Text, oFrmDCR, ref bFHLock);
                            oFrmDCR.MdiParent = this;
                            oFrmDCR.Show();
                        }
                        break;
                    case Shared.Enumerators.Objects.DCN:
                        if (oUIOperations.ShowExistingForm("CN-" + sObjNo) < 1)
                        {
                            ChangeManagement.frmDCN oFrmDCN = new ChangeManagement.frmDCN(ref oTools, iObjId);
                            oFrmDCN.Text = "CN-" + sObjNo;
                            Shared.UIOperations.Load(oFrmDCN.Text, oFrmDCN, ref bFHLock);
                            oFrmDCN.MdiParent = this;
                            oFrmDCN.Show();
                        }
                        break;

                    case Shared.Enumerators.Objects.Part:
                        OpenPartDetails(iObjId, sObjNo);
                        break;

                    // Search objects open nothing.
                    case Shared.Enumerators.Objects.Search:

                        break;
                }
            }
            catch
            {
            }
            finally
            {
                sErr = null;
                oUIOperations = null;

            }

        }


        /// <summary>
        /// Looks up the part's plant in PLANT_OBJECTS, then opens the part form with that plant id.
        /// </summary>
        private void OpenPartDetails(int iObjectId, string sObjNo)
        {
            bool bFHLock = true;
            string[] sSelect = new string[1];
            string sErr = string.Empty;
            int iRet = 0;
            int iPlantId = 0;
            Shared.UIOperations oUIOperations = new Shared.UIOperations();
            DataSet dsPlant = new DataSet();
            try
            {
                sSelect[0] = "*, select PLANT_ID from PLANT_OBJECTS where OBJECT_ID =" + iObjectId + " and OBJECT_TYPE = 2 and OPERATION_TYPE = 0";

                // GetData returns 1 on success. Any other value is rethrown as an exception
                // carrying sErr, which the catch swallows, so no part form opens.
                iRet = oTools.GetData(oTools.Native, sSelect, ref dsPlant, ref sErr);

                if (iRet != 1)
                {
                    throw new Exception(sErr);
                }

                if (dsPlant != null && dsPlant.Tables.Count > 0 && dsPlant.Tables[0].Rows.Count > 0)
                {
                    // The first column of the first row is parsed as the plant id; when there are
                    // no rows or the value is not numeric, iPlantId stays 0.
                    int.TryParse(dsPlant.Tables[0].Rows[0][0].ToString(), out iPlantId);
                }


                if (oUIOperations.ShowExistingForm("Part-" + sObjNo) < 1)
                {
                    PartMaster.frmPartDetails oFrmPart = new PartMaster.frmPartDetails(iObjectId, ref oTools);
                    oFrmPart.Text = "Part-" + sObjNo;
                    Shared.UIOperations.Load(oFrmPart.Text, oFrmPart, ref bFHLock);

                    // PlantID is set after the Load registration and before Show.
                    oFrmPart.PlantID = iPlantId;
                    // The part form is parented to this window's own MdiParent rather than to this
                    // window.
                    oFrmPart.MdiParent = this.MdiParent;
                    oFrmPart.Show();
                }

                oUIOperations = null;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Any form captioned "Document Transmittal" is first disposed through
        /// DisposeExistingTransForm. The new transmittal is then shown modally and centred on
        /// screen, and the method returns only once it closes.
        /// </summary>
        private void OpenTransmittal(int iTransID)
        {
            Shared.UIOperations oUIOperations = new Shared.UIOperations();

            oUIOperations.DisposeExistingTransForm("Document Transmittal");
            oUIOperations = null;
            Transmittal.frmTransmittal oFrmTransmittal = new Transmittal.frmTransmittal(ref oTools, iTransID);
            oFrmTransmittal.StartPosition = FormStartPosition.CenterScreen;
            oFrmTransmittal.ShowDialog();

        }

        private void tsbStartMenu_Click(object sender, System.EventArgs e)
        {
        }
        #region slot 7 changes

        private void ShowTimeSheet()
        {

            Timesheet.frmNewTimeSheetNew frmTimeSheets = null;
        
            try
            {
                bool bFHLock = true;
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;
           
                // Every open form is searched for an existing timesheet so the same instance can
                // be reused; the first match ends the search.
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm is Timesheet.frmNewTimeSheetNew)
                    {
                        frmTimeSheets = (Timesheet.frmNewTimeSheetNew)frm;
                        break;
                    }
                }
            
                // A new form is built when none is open or when the one found has been disposed.
                if (frmTimeSheets == null)
                {
                    frmTimeSheets = new Timesheet.frmNewTimeSheetNew(ref oTools);
                }

                else if (frmTimeSheets.IsDisposed)
                {
                    frmTimeSheets = new Timesheet.frmNewTimeSheetNew(ref oTools);
                }
            
                // Load is called for both reused and new instances, before the form is parented
                // and shown.
                Shared.UIOperations.Load(frmTimeSheets.Text, frmTimeSheets, ref bFHLock);
                frmTimeSheets.MdiParent = this;
                frmTimeSheets.WindowState = FormWindowState.Normal;
                // TopMost together with BringToFront puts the timesheet above the other windows.
                frmTimeSheets.TopMost = true;
                frmTimeSheets.Show();
                frmTimeSheets.BringToFront();
        
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // The status text is cleared even when opening failed.
                oTools.Msg();
            }
        }

        public void ShowOutBoxPendingItem(bool isHide)
        {
            try
            {
                // isHide true hides the outbox indicator and false shows it.
                if (isHide)
                    tslOutBoxImage.Visible = false;
                else
                    tslOutBoxImage.Visible = true;
            }
            catch (Exception exErr)
            {
                try
                {
                    oTools.ErrorLog(exErr.ToString(), exErr.Message, "ShowOutBoxPendingItem ", this.Name, "frmMain");
                }
                catch (Exception exLogErr)
                {
                }
                
            }
        }

        private void tslOutBoxImage_Click(object sender, EventArgs e)
        {
        }

        private void timPDFReport_Tick(object sender, EventArgs e)
        {
            try
            {
                // bStopReportChecking acts as a one-shot stop request: the tick that sees it stops
                // the timer and clears the flag, so a later Start resumes checking. Otherwise each
                // tick runs ProcessBackGroundCheckingForPDF.
                if (oTools.bStopReportChecking)
                {
                    timPDFReport.Stop();
                    oTools.bStopReportChecking = false;
                }
                else
                    ProcessBackGroundCheckingForPDF();
            }
            catch(Exception exErr)
            {
                try
                {
                    oTools.ErrorLog(exErr.ToString(), exErr.Message, "", "frmMain.cs", "Framework");
                }
                catch(Exception exLogErr)
                {
                }
                
            }
        }

        #endregion

        public void EventCheckMinimizedUIName()
        {
            try
            {
                // The handler is removed before it is added, so repeated calls leave one
                // subscription on the static event rather than stacking copies.
                Shared.UIOperations.eCheckMinimizedUIName -= new Shared.UIOperations.CheckMinimizedUIName(this.CheckMinimizedUIName);
                Shared.UIOperations.eCheckMinimizedUIName += new Shared.UIOperations.CheckMinimizedUIName(this.CheckMinimizedUIName);

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "PlantOutBoxPendingItem", "frmMain", "PlantOutBoxPendingItem");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The first MDI child whose Name equals sFormName is focused and maximized, and iRet is
        /// set to 1. With no match, iRet keeps the caller's value; on an exception it becomes -1.
        /// </summary>
        public void CheckMinimizedUIName(string sFormName, ref int iRet)
        {
            try
            {
                Form oMdiChidren;

                for (int i = 0; i < this.MdiChildren.Length; i++)
                {

                    oMdiChidren = this.MdiChildren[i];

                    if (oMdiChidren.Name == sFormName)
                    {
                        oMdiChidren.Focus();
                        oMdiChidren.WindowState = FormWindowState.Maximized;
                        iRet = 1;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetMinimizedUIName ", this.Name, " FrameWork");
                }
                catch
                {
                }
                iRet = -1;
            }
        }

        #region Changes done in Task Bar #region Slot 9 Int

        /// <summary>
        /// The reassign form is cached in oReAssignUser and rebuilt only when it is missing or
        /// disposed, so a closed form is replaced while an open one is reused.
        /// </summary>
        private void ShowReAssignUser()
        {
            try
            {
                bool bFHLock = true;

                if (oReAssignUser == null)
                {
                    oReAssignUser = new Workflow.frmReAssignUser(ref oTools);
                }
                else if (oReAssignUser.IsDisposed)
                {
                    oReAssignUser = new Workflow.frmReAssignUser(ref oTools);
                }

                // Registration through Load comes before MdiParent and Show, in the same order as
                // the other openers.
                Shared.UIOperations.Load(oReAssignUser.Text, oReAssignUser, ref bFHLock);

                oReAssignUser.WindowState = FormWindowState.Normal;
                oReAssignUser.MdiParent = this;
                oReAssignUser.TopMost = true;
                oReAssignUser.Show();
                oReAssignUser.BringToFront();

            }
            catch (Exception ex)
            {
                // Errors are shown with message M_7944 as the caption.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7944"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region Slot 10 Int

        /// <summary>
        /// Same caching and opening order as ShowReAssignUser, using the oBulkReAssignUser field.
        /// </summary>
        private void ShowBulkReAssignUser()
        {
            try
            {
                bool bFHLock = true;

                if (oBulkReAssignUser == null)
                {
                    oBulkReAssignUser = new Workflow.frmBulkReAssignUser(ref oTools);
                }
                else if (oBulkReAssignUser.IsDisposed)
                {
                    oBulkReAssignUser = new Workflow.frmBulkReAssignUser(ref oTools);
                }

                Shared.UIOperations.Load(oBulkReAssignUser.Text, oBulkReAssignUser, ref bFHLock);

                oBulkReAssignUser.WindowState = FormWindowState.Normal;
                oBulkReAssignUser.MdiParent = this;
                oBulkReAssignUser.TopMost = true;
                oBulkReAssignUser.Show();
                oBulkReAssignUser.BringToFront();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7944"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion
    

        /// <summary>
        /// Caches the scan manager in oScanManager, rebuilding it when missing or disposed. The
        /// status message and wait cursor are cleared only on the success path, after Show.
        /// </summary>
        private void ShowScanManager()
        {
            try
            {
                bool bFHLock = true;
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oScanManager == null)
                {
                    oScanManager = new Document.frmScanManager(ref oTools);
                }
                else if (oScanManager.IsDisposed)
                {
                    oScanManager = new Document.frmScanManager(ref oTools);
                }

                Shared.UIOperations.Load(oScanManager.Text, oScanManager, ref bFHLock);

                oScanManager.WindowState = FormWindowState.Normal;
                oScanManager.MdiParent = this;
                oScanManager.TopMost = true;
                oScanManager.Show();
                oScanManager.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Errors are shown with message M_7943 as the caption.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Same caching, opening order and status handling as ShowScanManager, using the
        /// oPrintManager field.
        /// </summary>
        private void ShowPrintManager()
        {
            try
            {
                bool bFHLock = true;
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                if (oPrintManager == null)
                {
                    oPrintManager = new Document.frmPrintManager(ref oTools);
                }
                else if (oPrintManager.IsDisposed)
                {
                    oPrintManager = new Document.frmPrintManager(ref oTools);
                }

                Shared.UIOperations.Load(oPrintManager.Text, oPrintManager, ref bFHLock);

                oPrintManager.WindowState = FormWindowState.Normal;
                oPrintManager.MdiParent = this;
                oPrintManager.TopMost = true;
                oPrintManager.Show();
                oPrintManager.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
       






    }
}
