/*
 * Adds the explorer form's navigation-bar and context-menu handlers for BOMs, projects, enquiries,
 * orders, documents and the recent list. Most handlers read the first selected row of the gcObjets
 * grid or the first selected node of xtlExplorer. They then pass its ids to routines such as
 * OpenPartDetails, AddNewItems, OpenScreens, GotoFolder or the DocumentTools print and open-with
 * calls. Errors travel through the form-level sErr and iRet fields and the shared oTools instance,
 * which also supplies queries, logging and message text. The factory-order loader checks read
 * access through a CSecurity object that it creates when needed and releases afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraPivotGrid;

using Factory_Order;
using WorkSpace;
using WorkBreakdown;
using Correspondence;
using Workflow;
using WBizLogics;
using FileManager;
using Document;
using PartMaster;
using Search;
using LevelManager;
using Utilities;
using Transmittal;
using Reports;
using Masters;
using WorkOrder;
using ChangeManagement;
using WSecurity;
using Nucleus_GateWay;
using Shared;
using DevExpress.XtraBars;
using System.Text.RegularExpressions;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer

    {
        #region Open all items from properties link
        /// <summary>
        /// When the first selected grid row is a BOM, looks up the part that heads that BOM and
        /// opens its part details; rows of any other object type do nothing. Example: a row with
        /// OBJECT equal to the BOM value and ITEM_ID 42 runs the join for BOM_ID 42, and the first
        /// row's PART_ID and PART_NO go to OpenPartDetails.
        /// </summary>
        private void nbiPartProperties_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gvTree = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow oRow = null;
                int iPartID = -1;
                int iObjectID = -1;
                int iObject = -1;
                string sPartNo = string.Empty;
                DataSet dsBOM = new DataSet();
                string[] sSQLs = new string[1];
                
                // With nothing selected the user sees message M_2815 and the method stops.
                if (gvTree.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                
                // Only the first selected row is used, even when several are selected.
                oRow = gvTree.GetDataRow(gvTree.GetSelectedRows()[0]);
                
                // Cells go through ToString and then Convert.ToInt32, so a DBNull cell becomes an
                // empty string and throws FormatException, which the catch below reports.
                iObjectID = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                iObject = Convert.ToInt32(oRow["OBJECT"].ToString());
                
                if (iObject == (int)Enumerators.Objects.BOM)
                {
                    // The BOM id is appended as an integer, so the query text is built from a
                    // number. The join on PARENT_PART_ID returns the part at the head of this BOM.
                    sSQLs[0] = "*,SELECT DISTINCT PART_ID,PART_NO FROM PART_MASTER PM INNER JOIN BOM_HDR BH ON PM.PART_ID=BH.PARENT_PART_ID WHERE BH.BOM_ID =" + iObjectID;
                    
                    // Only a return value of 1 counts as success here. sErr is the form-level
                    // error string that GetData fills.
                    if (oTools.GetData(oTools.Native, sSQLs, ref dsBOM, ref sErr) == 1)
                    {
                        if (dsBOM != null && dsBOM.Tables.Count > 0 && dsBOM.Tables[0].Rows.Count > 0)
                        {
                            // Each column is checked before reading. If a column is missing,
                            // iPartID stays -1 or sPartNo stays empty, and OpenPartDetails is
                            // still called with those defaults.
                            if (dsBOM.Tables[0].Columns.Contains("PART_ID"))
                            {
                                iPartID = Convert.ToInt32(dsBOM.Tables[0].Rows[0]["PART_ID"].ToString());
                            }

                            if (dsBOM.Tables[0].Columns.Contains("PART_NO"))
                            {
                                sPartNo = dsBOM.Tables[0].Rows[0]["PART_NO"].ToString();
                            }

                            OpenPartDetails(iPartID, sPartNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown first and then logged. The empty inner catch keeps a failing
                // log call from raising a second exception out of the event handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Explorer");
                }
                catch
                {
                }
            }
        }
        #endregion Open all items from properties link        

        #region Doc search View
        /// <summary>
        /// Reads the current user's DOC_SEARCH_VIEW_FILE_ID and maps it to a view name: the text
        /// "0" gives "Comprehensive View" and any other value gives "Normal View". No matching row,
        /// a non-SUCCESS return or an exception all leave the default, "Normal View".
        /// </summary>
        private string CheckDocSearchView()
        {
            string sErr = string.Empty;
            string[] sSQLs = new string[1];
            DataSet dsForm = new DataSet();
            CEnum.ReturnCodes iRet = CEnum.ReturnCodes.ERROR;
            string sDefaultView = "Normal View";
            try
            {
                // Doubling single quotes keeps a login name that contains an apostrophe inside the
                // N'...' literal; for example ab'c becomes N'ab''c'.
                sSQLs[0] = "*, SELECT DOC_SEARCH_VIEW_FILE_ID FROM USER_MSTR WHERE LOGIN_NAME = N'" + oTools.LoginName.ToString().Replace("'", "''") + "'";

                // This query goes through CAccessGateway and is checked against
                // CEnum.ReturnCodes.SUCCESS rather than against the integer 1 used by
                // oTools.GetData elsewhere in this class.
                iRet = CAccessGateway.GetData(sSQLs, ref dsForm, ref sErr);

                if (iRet == CEnum.ReturnCodes.SUCCESS)
                {
                    if (dsForm != null && dsForm.Tables.Count > 0 && dsForm.Tables[0].Rows.Count > 0)
                    {
                        // The value is compared as text, so a DBNull cell gives an empty string
                        // and falls through to "Normal View".
                        if (dsForm.Tables[0].Rows[0]["DOC_SEARCH_VIEW_FILE_ID"].ToString() == "0")
                        {
                            sDefaultView = "Comprehensive View";
                        }
                        else
                        {
                            sDefaultView = "Normal View";
                        }
                    }
                }
                return sDefaultView;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckDocSearchView", this.Name, "Explorer");
                }
                catch
                {
                }
                return sDefaultView;
            }
            finally
            {
                // The finally block runs after the return value is already fixed, so clearing
                // these locals does not change the result.
                dsForm = null;
                sSQLs = null;
            }
        }
        #endregion

        #region Add New Items

        /// <summary>
        /// Takes the first selected node of the explorer tree and starts creating a new item of
        /// type PROJECT at that node's level. It returns quietly when no node is selected.
        /// </summary>
        private void navNewProject_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (xtlExplorer.Selection.Count == 0 || xtlExplorer.Selection[0] == null) return;
                int iLEVELNO = -1;
                string sHTML = string.Empty;
                // LEVEL_NUMBER goes through Convert, but OBJECT is unboxed straight into the enum.
                // The OBJECT cell must therefore hold a boxed int, or the cast throws
                // InvalidCastException.
                iLEVELNO = Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);
                Enumerators.Objects iObjectType = (Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                // For a MultipleBreakdown node, OBJECT_CATEGORY supplies the object type, so
                // AddNewItems gets the category instead of the breakdown marker.
                if (iObjectType == Enumerators.Objects.MultipleBreakdown) iObjectType = (Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT_CATEGORY"];
                AddNewItems(iLEVELNO, iObjectType, Enumerators.Project_Type.PROJECT, ref sHTML);
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or from AddNewItems are shown to the user but not
                // logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }      

        /// <summary>
        /// Follows the same path as navNewProject_LinkClicked, including the MultipleBreakdown
        /// substitution, but asks AddNewItems for an ENQUIRY instead of a PROJECT.
        /// </summary>
        private void nabiNewEnquiry_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (xtlExplorer.Selection.Count == 0 || xtlExplorer.Selection[0] == null) return;
                int iLEVELNO = -1;
                string sHTML = string.Empty;
                iLEVELNO = Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);
                Enumerators.Objects iObjectType = (Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                if (iObjectType == Enumerators.Objects.MultipleBreakdown) iObjectType = (Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT_CATEGORY"];
                AddNewItems(iLEVELNO, iObjectType, Enumerators.Project_Type.ENQUIRY, ref sHTML);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }       
        #endregion

        #region Enquiry request form list        
        private void nbiEnquirySearch_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DataSet dsSearch = null;
            // The search helper is built around the form's shared oTools, which it receives by
            // reference.
            Search.CommomSearch search = new Search.CommomSearch(ref oTools);
            search.Get_Enquiry(ref dsSearch, false, ref sErr);
        }        
        #endregion

        #region Print Documents       

        /// <summary>
        /// The nav-bar link and the tsmPrint menu item both call PrintDocument, so the two behave
        /// the same.
        /// </summary>
        private void nbiPrint_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            PrintDocument();
        }

        /// <summary>
        /// Builds one INT_REV_NO query per selected grid row and keeps only the items whose query
        /// returned a row. It then asks FileManager which viewer applies in WEB mode and sends the
        /// item and revision lists to the HTML bulk printer or the document bulk printer. Example:
        /// if rows 10 and 11 are selected and only 10 has a DOC_INFO row, arrItemID ends as ["10"]
        /// and arrRevID holds 10's revision.
        /// </summary>
        private void PrintDocument()
        {
            try
            {
                string[] SQLs = new string[1];
                ArrayList arrItemID = new ArrayList(1);
                ArrayList arrRevID = new ArrayList(1);
                DevExpress.XtraGrid.Views.Grid.GridView gvTree = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                int iItemID = -1;
                DataSet dsTaskAndCount = new DataSet();
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                Utilities.DocumentTools oWebDocumentTools = new Utilities.DocumentTools(ref oTools);
                Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);

                Enumerators.ControlSettings.ViewerSettings eViewerSettings = Enumerators.ControlSettings.ViewerSettings.PDF;

                if (gvTree.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The lists and the SQL array are resized to the selection count, replacing the
                // size-1 versions created above.
                arrItemID = new ArrayList(gvTree.SelectedRowsCount);
                arrRevID = new ArrayList(gvTree.SelectedRowsCount);
                SQLs = new string[gvTree.SelectedRowsCount];

                // The loop counts from 1 and subtracts 1 for each index, so SQLs[k] belongs to the
                // k-th selected row.
                for (int i = 1; i <= gvTree.SelectedRowsCount; i++)
                {
                    DataRow oRow = gvTree.GetDataRow(gvTree.GetSelectedRows()[i - 1]);

                    iItemID = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                    // Item ids are stored as strings, while revisions are added later as ints.
                    arrItemID.Add(iItemID.ToString());
                    // The loop after GetData reads result table t as the answer to the t-th query,
                    // so the order of SQLs must match the order of arrItemID.
                    SQLs[i - 1] = "*,SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iItemID;
                }

                string sErr = string.Empty;
                DataSet dsRevId = new DataSet();

                // Any positive return from GetData is accepted here. If it fails, printing does
                // not go ahead.
                if (oTools.GetData(oTools.Native, SQLs, ref dsRevId, ref sErr) > 0)
                {
                    ArrayList arrPrintItemID = new ArrayList(arrItemID.Count);
                    if (dsRevId != null && dsRevId.Tables.Count > 0)
                    {
                        // Bounding t by both counts keeps the index inside arrItemID if more
                        // tables come back than ids were collected.
                        for (int t = 0; t < dsRevId.Tables.Count && t < arrItemID.Count; t++)
                        {
                            DataTable dtResult = dsRevId.Tables[t];
                            if (dtResult != null && dtResult.Rows.Count > 0)
                            {
                                // An item and its revision are added only for a result table
                                // that has rows, so arrItemID and arrRevID line up by position.
                                arrPrintItemID.Add(arrItemID[t]);
                                // Only the first row's INT_REV_NO is used for each item.
                                arrRevID.Add(Convert.ToInt32(dtResult.Rows[0]["INT_REV_NO"].ToString()));
                            }
                        }
                    }
                    // Replacing arrItemID with the filtered list drops items that have no DOC_INFO
                    // row, so they are not sent to the printer.
                    arrItemID = arrPrintItemID;
                }
                else
                {
                    // If GetData fails and sErr is empty, the method returns without showing any
                    // message.
                    if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // eViewerSettings starts as PDF and GetViewer may overwrite it through ref. iRet
                // is the form-level field, and only a return of 1 lets printing continue.
                iRet = oFileManager.GetViewer(-1, -1, -1, Enumerators.ControlSettings.ViewMode.WEB, ref eViewerSettings, ref sErr);
                if (!(iRet == 1))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // An HTML viewer setting sends the job to the web printer in
                // Utilities.DocumentTools. Any other setting, including the PDF default, uses
                // Document.DocumentTools.
                if (eViewerSettings == Enumerators.ControlSettings.ViewerSettings.HTML)
                {
                    iRet = oWebDocumentTools.Print_BulkWeb(arrItemID, arrRevID, ref dsTaskAndCount, ref sErr);
                    if (!(iRet == 1))
                    {
                        if (!(iRet == 1))
                        {
                            if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                else
                {
                    iRet = oDocumentTools.Print_Bulk(arrItemID, arrRevID, ref dsTaskAndCount, ref sErr);
                    if (!(iRet == 1))
                    {
                        if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised while printing are shown to the user but not logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void tsmPrint_Click(object sender, EventArgs e)
        {
            PrintDocument();
        }
        #endregion

        #region OpenProject

        /// <summary>
        /// Decides what to open from the first selected grid row, or from the first result of the
        /// enquiry search when nothing is selected. It then calls GotoFolder or OpenScreens. A
        /// search result is always set up as an Order with level "-999" and key -999, so it always
        /// reaches OpenScreens.
        /// </summary>
        private void nbiOpenEnquiry_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DataSet dsSearch = null;
            try
            {
                Enumerators.Objects iObject;
                DevExpress.XtraGrid.Views.Grid.GridView gvTree = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow oRow = null;
                string sLevelNo = string.Empty;
                int iObjKey = -1;
                int iObjectID = -1;
                string sObjectID = string.Empty;
                int iRetValue = -1;
                Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);

                if (gvTree.SelectedRowsCount == 0)
                {
                    // If the search does not return 1, or returns no rows, the method exits
                    // without a message.
                    iRetValue = oCommonSearch.Get_Enquiry(ref dsSearch, false, ref sErr);
                    if (iRetValue == 1 && dsSearch != null && dsSearch.Tables.Count > 0 && dsSearch.Tables[0].Rows.Count > 0)
                    {
                        iObject = Enumerators.Objects.Order;
                        sLevelNo = "-999";
                        iObjKey = -999;
                        sObjectID = dsSearch.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        // ORDER_ID goes through int.Parse, so an empty cell throws FormatException
                        // and the catch below reports it.
                        iObjectID = int.Parse(dsSearch.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    }
                    else return;
                }
                else
                {
                    oRow = gvTree.GetDataRow(gvTree.GetSelectedRows()[0]);

                    // The grid row supplies the object type, level, key, id and number. The level
                    // is kept as a string so it can be compared with "-999".
                    iObject = (Enumerators.Objects)Convert.ToInt32(oRow["OBJECT"].ToString());
                    sLevelNo = oRow["LEVEL_NUMBER"].ToString();
                    iObjKey = Convert.ToInt32(oRow["OBJECT_KEY"].ToString());
                    iObjectID = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                    sObjectID = oRow["ITEM_NO"].ToString();
                }

                if (sLevelNo != "-999")
                {
                }
                else if (iObjKey == 1)
                {
                    // With object key 1, the item id goes to GotoFolder instead of opening a
                    // screen.
                    GotoFolder(iObjectID);
                }
                else
                {
                    // Here the row's object key is passed as the third argument, whereas
                    // tsmOpenProject_Click and tsmOpenEnquiry_Click pass -1.
                    OpenScreens(iObject, iObjectID, iObjKey, sObjectID);                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Follows the same selection and branching as nbiOpenEnquiry_LinkClicked. The fallback
        /// search here is the order search, and OpenScreens receives a mode of -1 instead of the
        /// object key.
        /// </summary>
        private void tsmOpenProject_Click(object sender, EventArgs e)
        {
            DataSet dsSearch = null;
            try
            {
                Enumerators.Objects iObject;

                DevExpress.XtraGrid.Views.Grid.GridView gvTree = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow oRow = null;
                string sLevelNo = string.Empty;
                int iObjKey = -1;
                int iObjectID = -1;
                string sObjectID = string.Empty;
                int iRetValue = -1;
                Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);

                if (gvTree.SelectedRowsCount == 0)
                {
                    // Get_Order is called with an empty filter string and both flags false. As
                    // with the enquiry search, only a return of 1 with at least one row continues.
                    iRetValue = oCommonSearch.Get_Order(ref dsSearch, false, ref sErr, "", false);
                    if (iRetValue == 1 && dsSearch != null && dsSearch.Tables.Count > 0 && dsSearch.Tables[0].Rows.Count > 0)
                    {
                        iObject = Enumerators.Objects.Order;
                        sLevelNo = "-999";
                        iObjKey = -999;
                        sObjectID = dsSearch.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        iObjectID = int.Parse(dsSearch.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    }
                    else return;
                }
                else
                {
                    oRow = gvTree.GetDataRow(gvTree.GetSelectedRows()[0]);

                    iObject = (Enumerators.Objects)Convert.ToInt32(oRow["OBJECT"].ToString());
                    sLevelNo = oRow["LEVEL_NUMBER"].ToString();
                    iObjKey = Convert.ToInt32(oRow["OBJECT_KEY"].ToString());
                    iObjectID = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                    sObjectID = oRow["ITEM_NO"].ToString();
                }
                if (sLevelNo != "-999")
                {
                }
                else if (iObjKey == 1)
                {
                    GotoFolder(iObjectID);
                }
                else
                {
                    int iMode = -1;
                    // A mode of -1 is passed in place of the object key read from the row or set
                    // to -999 above.
                    OpenScreens(iObject, iObjectID, iMode, sObjectID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Open Enquiry

        /// <summary>
        /// Follows the same path as nbiOpenEnquiry_LinkClicked: a grid selection or the enquiry
        /// search, then GotoFolder or OpenScreens. The one difference is that OpenScreens receives
        /// a mode of -1.
        /// </summary>
        private void tsmOpenEnquiry_Click(object sender, EventArgs e)
        {
            DataSet dsSearch = null;
            try
            {
                Enumerators.Objects iObject;
                DataRow oRow = null;
                string sLevelNo = string.Empty;
                int iObjKey = -1;
                int iObjectID = -1;
                string sObjectID = string.Empty;
                int iRetValue = -1;
                Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);

                DevExpress.XtraGrid.Views.Grid.GridView gvTree = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (gvTree.SelectedRowsCount == 0)
                {
                    iRetValue = oCommonSearch.Get_Enquiry(ref dsSearch, false, ref sErr);
                    if (iRetValue == 1 && dsSearch != null && dsSearch.Tables.Count > 0 && dsSearch.Tables[0].Rows.Count > 0)
                    {
                        // A result from the enquiry search is opened as an Order object, using the
                        // ORDER_NO and ORDER_ID columns of the search result.
                        iObject = Enumerators.Objects.Order;
                        sLevelNo = "-999";
                        iObjKey = -999;
                        sObjectID = dsSearch.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        iObjectID = int.Parse(dsSearch.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    }
                    else return;
                }
                else
                {
                    oRow = gvTree.GetDataRow(gvTree.GetSelectedRows()[0]);

                    iObject = (Enumerators.Objects)Convert.ToInt32(oRow["OBJECT"].ToString());
                    sLevelNo = oRow["LEVEL_NUMBER"].ToString();
                    iObjKey = Convert.ToInt32(oRow["OBJECT_KEY"].ToString());
                    iObjectID = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                    sObjectID = oRow["ITEM_NO"].ToString();
                }
                if (sLevelNo != "-999")
                {
                }
                else if (iObjKey == 1)
                {
                    GotoFolder(iObjectID);
                }
                else
                {
                    int iMode = -1;

                    OpenScreens(iObject, iObjectID, iMode, sObjectID);                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion 

        #region Load Factory Order Form

        /// <summary>
        /// Only when IntegrateFactoryOrder equals 1, checks that the login has Read access to
        /// FACTORY_ORDER. With access, it creates a new frmNewFO as a child of this form's MDI
        /// parent. Any other flag value makes the method do nothing.
        /// </summary>
        private void ShowFOInExplorer()
        {
            bool bRet = true;

            bool bMenuAccess = false;

            try
            {
                if (oTools.IntegrateFactoryOrder == 1)
                {
                    // oCSecurity is created only if it is null. The finally block resets it to
                    // null, so each call ends up building a fresh instance.
                    if (oCSecurity == null)
                    {
                        oCSecurity = new CSecurity(ref oTools);
                    }

                    bMenuAccess = oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.FACTORY_ORDER, -1, oTools.LoginName, CSecurity.SecurityAccess.Read, ref sErr);

                    if (!bMenuAccess)
                    {
                        // When access is denied, the message shown is the sErr text filled in by
                        // SM_CheckSecurity.
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // oNewFO is replaced on every call, so the field refers to the most recently
                    // opened factory order form.
                    oNewFO = new frmNewFO(ref oTools);
                    oNewFO.StartPosition = FormStartPosition.CenterScreen;
                    oNewFO.Text = "Factory Order";
                    // UIOperations.Load runs before MdiParent is set and before Show, using the
                    // window title as its key argument.
                    UIOperations.Load(oNewFO.Text, oNewFO, ref bRet);
                    // Using this form's own MdiParent places the factory order form beside the
                    // explorer under the same MDI container.
                    oNewFO.MdiParent = this.MdiParent;
                    oNewFO.Show();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and not shown; an empty inner catch keeps a logging
                // error from escaping.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oCSecurity = null;
            }
        }        
        #endregion

        #region Open With Document

        /// <summary>
        /// Requires exactly one selected grid row. It acts only when that row's level number is
        /// -999, checking open-with rights for the item before calling DocumentOpenWith. Rows at
        /// other levels do nothing.
        /// </summary>
        private void OpenWithDocument()
        {
            string sDocName = string.Empty;
            Document.DocumentTools oDocumentTools = null;

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gvTree = gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow oRow = null;
                int iLevelNo = -1;
                int iItemID = -1;

                if (gvTree.SelectedRowsCount == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Selecting more than one row gives message M_2666, because open-with works on a
                // single item.
                if (gvTree.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2666"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                oRow = gvTree.GetDataRow(gvTree.GetSelectedRows()[0]);
                iLevelNo = Convert.ToInt32(oRow["LEVEL_NUMBER"].ToString());
                iItemID = Convert.ToInt32(oRow["ITEM_ID"].ToString());
                if (iLevelNo == -999)
                {
                    Document.DocumentTools objOBJDocument = null;
                    objOBJDocument = new Document.DocumentTools(ref oTools);
                    // The rights check must return 1 before the open call runs; otherwise its sErr
                    // is shown and the method stops.
                    if (objOBJDocument.CheckRightForOpenWith(iItemID, -1, -1, ref sErr) != 1)
                    {
                        MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    oDocumentTools = new Document.DocumentTools(ref oTools);
                    // Both calls pass -1 for the two arguments after the item id. Any return other
                    // than 1 shows sErr.
                    if (oDocumentTools.DocumentOpenWith(iItemID, -1, -1, ref sErr) != 1)
                    {
                        MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The menu item and the nav-bar link (nbiObjOpenWith) both call OpenWithDocument.
        /// </summary>
        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            OpenWithDocument();
        }

        private void nbiObjOpenWith_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenWithDocument();
        }        
        #endregion OpenWithdDocument

        /// <summary>
        /// Hit-tests the mouse position twice. The navigation-pane hit info catches the expand and
        /// overflow buttons; the general hit info finds the group under the pointer, and that
        /// group's name picks which panel to load. Expand and overflow clicks return before any
        /// group is loaded.
        /// </summary>
        private void nbcOptions_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                DevExpress.XtraNavBar.NavBarControl navControl = sender as DevExpress.XtraNavBar.NavBarControl;
                DevExpress.XtraNavBar.ViewInfo.NavBarNavigagationPaneHitInfo hitInfo = navControl.CalcHitInfo(e.Location) as DevExpress.XtraNavBar.ViewInfo.NavBarNavigagationPaneHitInfo;
                DevExpress.XtraNavBar.NavBarHitInfo hit = navControl.CalcHitInfo(new Point(e.X, e.Y));

                // isFromPersonalFolder is cleared on every mouse down, before any group is
                // handled.
                isFromPersonalFolder = false;

                if (gcObjets.Visible)
                {
                    if (hit.Group != null && hit.Group.Name == this.nbgFolders.Name)
                    {
                    }
                }

                // Marking the DX mouse args as handled keeps the nav bar from processing the
                // expand click itself, then the pane is forced to Expanded.
                if (hitInfo.HitTest == DevExpress.XtraNavBar.NavBarHitTest.ExpandButton)
                {
                    ((DevExpress.Utils.DXMouseEventArgs)e).Handled = true;
                    nbcOptions.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Expanded;
                    return;
                }

                // The overflow panel button toggles the pane between Expanded and Collapsed.
                if (hitInfo.HitTest == DevExpress.XtraNavBar.NavBarHitTest.NavigationPaneOverflowPanelButton)
                {
                    if (nbcOptions.OptionsNavPane.NavPaneState == DevExpress.XtraNavBar.NavPaneState.Expanded)
                    {
                        nbcOptions.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Collapsed;
                    }
                    else
                    {
                        nbcOptions.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Expanded;
                    }
                    return;
                }

                // Each group check is a separate if, except that the Folders check is chained to
                // the BOM search check with else if. Folders is therefore reached whenever the
                // group is not BOM search and its name matches.
                if (hit.Group != null)
                {

                    if (hit.Group.Name == this.nbgMyWrench.Name)
                    {
                        LoadWS();
                    }

                    if (hit.Group.Name == this.nbgRecentItems.Name)
                    {
                        LoadRecentItems();
                    }
                    if (hit.Group.Name == this.nbgTransmittal.Name)
                    {
                        ShowTransmittal();
                    }

                    if (hit.Group.Name == this.nbgCustomReport.Name)
                    {
                        ShowCustomReport();
                    }

                    if (hit.Group.Name == this.nbgDashBoard.Name)
                    {
                        ShowDashboard();
                    }

                    if (hit.Group.Name == this.nbgDocumentSearch.Name)
                    {
                        ShowDocSearch();
                    }

                    if (hit.Group.Name == this.nbgPartSearch.Name)
                    {
                        ShowPartSearch();
                    }

                    if (hit.Group.Name == this.nbgBOMSearch.Name)
                    {
                        ShowBOMSearch();
                    }

                    else if (hit.Group.Name == this.nbgFolders.Name)
                    {
                        isFromPersonalFolder = false;

                        // For Folders, the tree grid is reloaded for the OBJECT of the first
                        // selected explorer node, with an empty filter and false as the last
                        // argument.
                        LoadGridAndHandleEvents(FormControls.Tree, "", oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString()), false);
                    }
                }
                else if (navControl.ActiveGroup.Name == this.nbgRecentItems.Name)
                {
                    // When no group is under the pointer but Recent Items is the active group, the
                    // recent list is reloaded anyway.
                    LoadRecentItems();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " nbrDocPreview_MouseDown ", this.Name, " Explorer");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the fields of the first selected row in the recent list, saves them back through
        /// saveRecentItems with 0 as the third argument, and reloads the list. Empty cells leave
        /// the defaults: -1 for ids and types, and an empty string for text.
        /// </summary>
        private void tsmPin_Click(object sender, EventArgs e)
        {
            int iItemID = -1;
            int iItemType = -1;
            string sItemName = string.Empty;
            string sIconType = string.Empty;
            string sLoginName = string.Empty;
            string sDate = string.Empty;

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gvRecentList = grdResentList.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                // An empty list returns silently. A list with rows but no selection shows M_2761
                // through oTools.GetMessage with code 713021.
                if (gvRecentList.RowCount == 0)
                {
                    return;
                }
                else if (gvRecentList.SelectedRowsCount == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2761"), 713021, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                int[] iSelRowsObjectNew = gvRecentList.GetSelectedRows();
                try
                {
                    // Each cell is checked against an empty string before use, so blank numeric
                    // cells stay -1 instead of throwing in Convert.ToInt32.
                    if (gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "OBJECT_ID").ToString() != string.Empty)
                        iItemID = Convert.ToInt32(gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "OBJECT_ID").ToString());
                    if (gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "OBJECT_TYPE").ToString() != string.Empty)
                        iItemType = Convert.ToInt32(gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "OBJECT_TYPE").ToString());
                    if (gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "OBJECT_NAME").ToString() != string.Empty)
                        sItemName = gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "OBJECT_NAME").ToString();
                    if (gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "ICON_TYPE").ToString() != string.Empty)
                        sIconType = gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "ICON_TYPE").ToString();
                    if (gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "LOGIN_NAME").ToString() != string.Empty)
                        sLoginName = gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "LOGIN_NAME").ToString();
                    if (gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "LAST_USED_DATE").ToString() != string.Empty)
                        sDate = gvRecentList.GetRowCellValue(iSelRowsObjectNew[0], "LAST_USED_DATE").ToString();
                    // LOGIN_NAME comes from the row, not from oTools.LoginName. Any exception here
                    // is caught by the inner catch, so the list is not reloaded.
                    oTools.saveRecentItems(iItemID, iItemType, 0, sItemName, sIconType, sLoginName, ref sErr);
                    LoadRecentItems();
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " tsmPin_Click ", this.Name, " Explorer");
                }
                catch
                {
                }
            }
            finally
            {
                // The finally block calls oTools.Msg and restores the default cursor on every
                // exit, including the early returns above.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
