/*
 * Drives the explorer form's grid and view menus. It reselects grid rows for documents touched by
 * an operation, chooses and applies the explorer view style, fills the views dropdown with public
 * and per-user custom views read from CUSTOM_VIEWS, and applies a view when one of those items is
 * clicked. Set_Cust_Views fills oDtLoadedViews and adds menu items whose Tag holds the FILE_ID.
 * ToolStripMenuItem_Click looks that id up in oDtLoadedViews to get the VIEW_ID, and
 * Sel_Cust_Views marks the active item with a bullet. Dynamic entries are told apart from built-in
 * ones only by a Name that does not start with "tsm". The refresh paths rebuild the tree and
 * context menus, guarded by the shared flags iRefresh, iRefreshCallFromLoad and iLoadFromCache.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using SpreadsheetGear;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using System.Linq;


namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        /// <summary>
        /// Reselects rows of the focused grid view whose ITEM_ID display text matches an IDOC_ID in
        /// oDtDocuments. Returns 1 on every normal path, including when nothing matches or nothing
        /// applies. Returns -1 only when an exception occurs, with its message placed in sErr.
        /// </summary>
        private int ChangeCheckOutIconAfterOperation(DataTable oDtDocuments, ref string sErr)
        {
            ColumnView clView = null;
            FrameworkTools oFTools = new FrameworkTools(ref oTools);
            string sId = string.Empty;            
            string sIdStr = string.Empty;
            string sIdQueryString = string.Empty;
            string sIdList = string.Empty;
            string sOperation = string.Empty;            
            string sWhere = string.Empty;
            string[] sTables = new string[1];
            DataSet oDsItems = new DataSet();
            DataTable oDt = new DataTable();
            int iIndex = -1;
            int[] iSelectedRows = { 0 };
            
            string sIdIndex = string.Empty;
            string sStatement = string.Empty;
            int iTemp = -1;

            try
            {
                // Nothing is done unless there are document rows and both oObjectValue and
                // oObjectType are zero; these early exits still count as success.
                if (oDtDocuments == null || oDtDocuments.Rows.Count==0) return 1;
                if ((int)(oObjectValue) != 0) return 1;
                if ((int)oObjectType != 0) return 1;

                // The helper is created once and saves the grid's view info only on that first
                // call; LoadViewInfo below restores that saved state on later calls.
                if (gridViewRefreshHelper == null)
                {
                    gridViewRefreshHelper = new Utilities.GridViewRefreshHelper(gvObjects, oTools, "ITEM_ID");
                    gridViewRefreshHelper.SaveViewInfo();
                }
                clView = gcObjets.FocusedView as ColumnView;
                // The current selection is copied before the grid is touched. Because
                // iSelectedRows starts as a one-element array, the later length check passes even
                // when nothing was selected.
                if (clView.SelectedRowsCount > 0)
                {
                    iSelectedRows = new int[clView.SelectedRowsCount];
                    for (int i = 0; i < clView.SelectedRowsCount; i++)
                    {
                        iSelectedRows[i] = clView.GetSelectedRows()[i];
                    }
                }
                GridColumn tempGridColumn = clView.Columns["ITEM_ID"];
                if (tempGridColumn != null)
                {
                    for (int i = 0; i < oDtDocuments.Rows.Count; i++)
                    {
                        sId = Convert.ToString(oDtDocuments.Rows[i]["IDOC_ID"]);
                        // LocateByDisplayText searches from row handle 0 and returns int.MinValue
                        // when no row shows that text, so only documents present in the grid make
                        // it into the list.
                        iIndex = clView.LocateByDisplayText(0, tempGridColumn, sId);
                        if (iIndex != int.MinValue)
                        {
                            sIdStr = sIdStr + sId + ", ";
                        }
                    }
                    if (sIdStr != string.Empty)
                    {
                        // Strips the trailing separator. For found ids 12 and 15, with 20 missing,
                        // "12, 15, " becomes "12, 15".
                        sIdStr = sIdStr.Substring(0, sIdStr.Length - 2);
                    }

                    // An empty list means none of the documents is in the grid, so the selection
                    // is left as it is.
                    if (sIdStr.Trim().Length <= 0)
                        return 1;

                    List<string> viewVisibleCols = null;
                    GetViewsVisibleColumns(ref viewVisibleCols);
                    string stViewVisibleColumn = string.Join(",", viewVisibleCols);

                    if (iSelectedRows != null && iSelectedRows.Length > 0)
                    {
                        try
                        {
                            if (gridViewRefreshHelper != null)
                            {
                                // Rows are located a second time after the saved view state is
                                // restored, so the handles used for selecting come from the view
                                // as it stands after LoadViewInfo.
                                gridViewRefreshHelper.LoadViewInfo();
                            }
                            clView.ClearSelection();
                            // The SelectionChanged handler is detached so that clearing and
                            // reselecting several rows does not run gvObjects_SelectionChanged for
                            // each change; the finally block reattaches it even if selecting
                            // fails.
                            this.gvObjects.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.gvObjects_SelectionChanged);
                            // The list was joined with ", ", so every piece after the first keeps
                            // a leading space, which Trim removes before the lookup.
                            string[] sIdArr = sIdStr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < sIdArr.Length; i++)
                            {
                                iIndex = clView.LocateByDisplayText(0, tempGridColumn, sIdArr[i].Trim());
                                if (iIndex != int.MinValue)
                                {
                                    // Each match also takes focus, so when several documents
                                    // match, the focused row ends up being the last one in the
                                    // list.
                                    clView.FocusedRowHandle = iIndex;
                                    clView.SelectRow(iIndex);
                                }
                            }
                        }
                        finally
                        {
                            this.gvObjects.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvObjects_SelectionChanged);
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Marks the Modified menu entry as the active arrangement. When the selected tree node
        /// holds items, documents or projects, it sorts the DefaultView of the first table in
        /// oDsObjectItems by LAST_MODIFIED, newest first. The sort is set on DefaultView, so it
        /// stays in effect for anything bound to that view until Sort is changed again.
        /// </summary>
        private void FillItemsArrangedByModify()
        {
            tsmArrangeByName.Checked = false;
            tsmArrangeByName.CheckState = CheckState.Unchecked;
            tsmArrangeByModified.Checked = true;
            tsmArrangeByModified.CheckState = CheckState.Indeterminate;

            int iObjectType = -1;
            int iLeafLevel = -1;

            try
            {
                // Only the first selected node is read. A folder-manager node is classified by its
                // OBJECT_CATEGORY, so a folder of documents is treated like a document node.
                iObjectType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                if (iObjectType == (int)Shared.Enumerators.Objects.FolderManager)
                    iObjectType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                if (iObjectType == (int)Shared.Enumerators.Objects.Item
                    || iObjectType == (int)Shared.Enumerators.Objects.Document
                        || iObjectType == (int)Shared.Enumerators.Objects.Project)
                {
                    // iLeafLevel never changes from -1 in this method, so this block always runs
                    // for the three matching object types.
                    if (iLeafLevel == -1)
                    {
                        try
                        {
                            // If setting Sort throws, for example because the table has no
                            // LAST_MODIFIED column, message M_2406 is shown and the method stops
                            // without the outer error logging.
                            oDsObjectItems.Tables[0].DefaultView.Sort = "LAST_MODIFIED DESC";
                            DataTable oGridDataTable = oDsObjectItems.Tables[0].DefaultView.ToTable();
                        }
                        catch
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2406") , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Logging failures are swallowed, so the message box is the only visible effect of
                // an error.
                try { oTools.ErrorLog(e.ToString(), e.Message, "FillItemsArrangedByModify", this.Name, "Framework"); }
                catch { }
            }
        }

        /// <summary>
        /// Applies an explorer view style given as a numeric string. Every style starts from
        /// DetailsView, stores the chosen style in iViewStyle and updates the toolbar button
        /// through ToolStrip_ChangeImage.
        /// </summary>
        private void SetExplorerView(string sExplorerViews)
        {
            if (sExplorerViews == string.Empty)
            {
                // With no style given, the current iViewStyle is reused when it is positive.
                // Otherwise the stored style is read from the cached explorer settings, and
                // ReadExploerViewStyle writes it back into sExplorerViews through the ref
                // parameter.
                if (iViewStyle <= 0)
                {
                    string sErr = string.Empty;
                    int iColumnWidth = ReadExploerViewStyle(ref sExplorerViews, ref sErr);
                }
                else
                {
                    int expView = iViewStyle;
                    sExplorerViews = expView.ToString();
                }
            }          
            // A non-numeric string makes Convert.ToInt32 throw, and there is no catch here, so the
            // exception reaches the caller. A null string converts to 0 and takes the default
            // branch.
            switch (Convert.ToInt32(sExplorerViews))
            {
                case (int)Shared.Enumerators.EnumExplorerView.Details:
                    DetailsView();
                    iViewStyle = Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Details);
                    ToolStrip_ChangeImage("Default View");
                    break;

                case (int)Shared.Enumerators.EnumExplorerView.Advanced:
                    DetailsView();
                    iViewStyle = Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Advanced);
                    ToolStrip_ChangeImage("Advanced View");
                    break;                

                // Modified is the only style that does extra work: ModifiedListView runs after
                // DetailsView and after iViewStyle is updated.
                case (int)Shared.Enumerators.EnumExplorerView.Modified:
                    DetailsView();
                    iViewStyle = Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Modified);
                    ModifiedListView();
                    ToolStrip_ChangeImage("Modified");
                    break;
                // Any unknown value, including the 0 returned when no stored style exists, falls
                // back to Details. Example: an empty argument with iViewStyle 0 and no settings
                // row gives "0", so Details is applied and iViewStyle takes the Details value.
                default:
                    DetailsView();
                    iViewStyle = Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Details);
                    ToolStrip_ChangeImage("Default View");
                    break;

            }
            
        }

        /// <summary>
        /// Reads the stored view style from oTools.oDsReadExplorer, which must hold exactly three
        /// tables. The style is returned both as a string through sExpViewStyle and as the int
        /// result. Any shape it cannot use, and any exception, yields "0" and 0.
        /// </summary>
        private int ReadExploerViewStyle(ref string sExpViewStyle, ref string rsErr)
        {
            string sWhere = string.Empty;
            string[] sTables = new string[3];
            DataSet oDs = new DataSet();
            try
            {
                if (oTools.oDsReadExplorer != null && oTools.oDsReadExplorer.Tables.Count == 3)
                {
                    if (oTools.oDsReadExplorer.Tables[1].Rows.Count != 0)
                    {
                        // As a side effect, IS_CR_REQ_PART from the first row of the second table
                        // is parsed into the iCRReq field; TryParse leaves 0 there if the text is
                        // not a number.
                        Int32.TryParse(oTools.oDsReadExplorer.Tables[1].Rows[0]["IS_CR_REQ_PART"].ToString(), out iCRReq);
                    }

                    if (oTools.oDsReadExplorer != null && oTools.oDsReadExplorer.Tables.Count > 0 && oTools.oDsReadExplorer.Tables[0].Rows.Count > 0)
                    {
                        // The style is the first cell of the first row of the first table.
                        sExpViewStyle = oTools.oDsReadExplorer.Tables[0].Rows[0][0].ToString();
                        return Convert.ToInt32(oTools.oDsReadExplorer.Tables[0].Rows[0][0].ToString());
                    }
                    else
                    {
                        sExpViewStyle = "0";
                        return 0;
                    }
                }
                else
                {
                    sExpViewStyle = "0";
                    return 0;
                }
            }
            catch
            {
                // A non-numeric style cell makes Convert.ToInt32 throw after sExpViewStyle was
                // already set, so this branch overwrites it with "0" to keep both outputs in
                // agreement.
                sExpViewStyle = "0";
                return 0;
            }
        }

        /// <summary>
        /// Rebuilds the dynamic part of the views dropdown from CUSTOM_VIEWS for the node selected
        /// in the tree: public views first, then the current user's private views, each group
        /// preceded by a separator. It also replaces oDsPublicViews, oDsPrivateViews and
        /// oDtLoadedViews, which ToolStripMenuItem_Click relies on. Every error, including a failed
        /// query, is swallowed and leaves only the built-in "tsm" items.
        /// </summary>
        private void Set_Cust_Views(Shared.Enumerators.Objects oObj)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] sTables = new string[1];
            string[] sSelect = new string[2];
            DataSet oDs = new DataSet();
            DataSet oDsPubViews = new DataSet();
            DataSet oDsPrvViews = new DataSet();

            ToolStripItem oToolItem = null;
            int iObjectType = -1;
            int iSvrObject = -1;
            int iFolderType = 0;
            int iFolderSubType = -1;
            int iCritFId =0;
            Shared.Enumerators.Objects objType ;
            bool bRefreshLeaf = false;
            DataTable oDtCurrentView = null ;
            string stItemTypeWhereClause = string.Empty;
            int CriteriaId = -1;
            try
            {
                // During a refresh, when iRefresh is 1, the dropdown and the loaded views are left
                // untouched.
                if (iRefresh == 1) return;
                
                oDtLoadedViews = new DataTable();
                // Items added by this method have an empty Name, so every item not named with the
                // "tsm" prefix is removed. i is decremented because Remove shifts the following
                // items down one place.
                for (int i = 0; i < toolStripDropDownButton2.DropDownItems.Count; i++)
                {
                    oToolItem = toolStripDropDownButton2.DropDownItems[i];
                    if (!oToolItem.Name.StartsWith("tsm"))
                    {
                        toolStripDropDownButton2.DropDownItems.Remove(oToolItem);
                        i--;
                    }
                }               

                // Both branches below overwrite iObjectType from the selected tree node, so the
                // queries use the node's type.
                iObjectType = (int)oObj;
                if (oObj == Shared.Enumerators.Objects.Part) iObjectType = 0;
                objType = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                objType = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                if (objType == Shared.Enumerators.Objects.FolderManager)
                {
                    iObjectType = (int)Shared.Enumerators.Objects.FolderManager;
                    iSvrObject = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                    iFolderType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                    iFolderSubType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString());
                    CriteriaId = oTools.ConvertToInt(xtlExplorer.Selection[0]["CRITERIA_ID"].ToString());
                    // A folder node whose category converts to -1 gets no custom views, and the
                    // dropdown keeps only its built-in items.
                    if (iSvrObject == -1) return;
                }
                else
                {
                    iObjectType = System.Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                }
                if (objType == Shared.Enumerators.Objects.FolderManager)
                {
                    // For a plain folder node with a sub type, the sub types are grouped. Saved
                    // searches and special folders share one set of views, and My Views,
                    // favorites, recent and deleted items share another. Any other sub type adds
                    // no sub-type filter.
                    if (iFolderType == (int)Shared.Enumerators.FolderType.Normal_Folders && iFolderSubType > 0 && CriteriaId == 0)
                    {
                        switch (iFolderSubType)
                        {
                            case (int)Shared.Enumerators.FolderSubType.Public_Saved_Searches:
                            case (int)Shared.Enumerators.FolderSubType.Private_Saved_Searches:
                            case (int)Shared.Enumerators.FolderSubType.Special_Folder:
                                {
                                    stItemTypeWhereClause = string.Format(" AND ISNULL(FOLDER_CRITERIA_ID,0) <=0 AND ( FOLDER_SUB_TYPE={0} OR FOLDER_SUB_TYPE={1} OR FOLDER_SUB_TYPE={2}) ", 
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.Public_Saved_Searches),
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.Private_Saved_Searches),
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.Special_Folder));
                                    break;
                                }
                            case (int)Shared.Enumerators.FolderSubType.My_Views:
                            case (int)Shared.Enumerators.FolderSubType.Deleted_Items:
                            case (int)Shared.Enumerators.FolderSubType.My_Favorites:
                            case (int)Shared.Enumerators.FolderSubType.Recent_Items:
                                {
                                    stItemTypeWhereClause = string.Format(" AND ISNULL(FOLDER_CRITERIA_ID,0) <=0 AND ( FOLDER_SUB_TYPE={0} OR FOLDER_SUB_TYPE={1} OR FOLDER_SUB_TYPE={2} OR FOLDER_SUB_TYPE={3}) ", 
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.My_Views),
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.My_Favorites),
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.Recent_Items),
                                                                            Convert.ToInt32(Shared.Enumerators.FolderSubType.Deleted_Items));
                                    break;
                                }
                        }
                    }                    
                    else if (iFolderType == (int)Shared.Enumerators.FolderType.Normal_Folders && iFolderSubType == 0 && CriteriaId == 0)
                    {
                        // A plain folder with no sub type matches only views saved for folders
                        // that have no criteria and a null or zero sub type.
                        stItemTypeWhereClause = " AND ISNULL(FOLDER_CRITERIA_ID,0) <=0 AND   ISNULL(FOLDER_SUB_TYPE,0)=0 ";
                    }
                    else if(CriteriaId>0)
                    {
                        // A criteria folder matches only views saved for that same criteria id.
                        stItemTypeWhereClause = "  AND FOLDER_CRITERIA_ID=" + CriteriaId;
                    }
                    // Folder views are always limited to CORR_SOURCE 0, which is appended after
                    // whichever filter was chosen.
                    stItemTypeWhereClause += " AND  CORR_SOURCE=0 ";
                }
                else
                {
                    // For other nodes, a CORR_SOURCE of 1 selects only views with source 1, a
                    // project node selects source 0, and any other node adds no source filter.
                    if(oTools.ConvertToInt(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString())==1)
                    {
                        stItemTypeWhereClause = " AND  CORR_SOURCE=1 ";
                    }
                    else if(objType ==  Shared.Enumerators.Objects.Project)
                    {
                         stItemTypeWhereClause = " AND  CORR_SOURCE=0 ";                       
                    }

                }

                // The code reads the first result table as the public views and the second as the
                // private ones, so the order of the two sSelect entries matters.
                sSelect[0] = "*,SELECT VIEW_NAME, FILE_ID, VIEW_OBJECT,OBJECT_TYPE,VIEW_ID,LAST_EDITED_ON FROM CUSTOM_VIEWS WHERE  IS_PUBLIC=1 AND OBJECT_TYPE = " + iObjectType;
                if (iObjectType == (int)Shared.Enumerators.Objects.FolderManager)
                {
                    // Example: folder type 3 with criteria id 7 appends " AND FOLDER_TYPE = 3  AND
                    // FOLDER_CRITERIA_ID=7 AND  CORR_SOURCE=0 ".
                    sSelect[0] += " AND FOLDER_TYPE = " + iFolderType + stItemTypeWhereClause ;
                }
                else
                {
                    sSelect[0] = sSelect[0] + stItemTypeWhereClause;
                }
                
                // Private views are limited to the current login name, written as an N'' Unicode
                // literal with every single quote doubled, so a login a'b becomes N'a''b'. A null
                // login becomes an empty literal.
                sSelect[1] = "*,SELECT VIEW_NAME, FILE_ID, VIEW_OBJECT,OBJECT_TYPE,VIEW_ID,LAST_EDITED_ON FROM CUSTOM_VIEWS" + " WHERE  IS_PUBLIC=0 " + " AND OBJECT_TYPE = " + iObjectType + " AND LOGIN_NAME=N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                if (iObjectType == (int)Shared.Enumerators.Objects.FolderManager)
                {
                    sSelect[1] += " AND FOLDER_TYPE = " + iFolderType + stItemTypeWhereClause;
                }
                else
                {
                    sSelect[1] = sSelect[1] + stItemTypeWhereClause;
                }
             
                iRetVal = oTools.GetData(oTools.Native, sSelect, ref oDs, ref sErr);
                // A failed query is turned into an exception, which the empty catch below absorbs.
                if (iRetVal != 1) throw new Exception(sErr);
                // With no public and no private views, the method returns with oDtLoadedViews
                // empty and the dropdown holding only built-in items.
                if (oDs == null || oDs.Tables.Count == 0 || (oDs.Tables[0].Rows.Count == 0 && oDs.Tables[1].Rows.Count == 0)) return;

                if (gvObjects.DataSource != null)
                    oDtCurrentView = ((System.Data.DataView)gvObjects.DataSource).ToTable();

                DataTable oCurrentView = new DataTable();
                oCurrentView = oDs.Tables[0].Copy();
                // The field datasets hold copies of the two result tables, so they stay usable
                // after oDs is released.
                oDsPublicViews = new DataSet();
                oDsPublicViews.Tables.Add(oCurrentView);
                oDsPublicViews.AcceptChanges();

                oCurrentView = new DataTable();
                oCurrentView = oDs.Tables[1].Copy();
                oDsPrivateViews = new DataSet();
                oDsPrivateViews.Tables.Add(oCurrentView);
                oDsPrivateViews.AcceptChanges();

                if (gvObjects.DataSource == null)
                {
                    bRefreshLeaf = true;
                }
                else if (oDtCurrentView != null && oDtCurrentView.Columns.Contains("LEVEL_NUMBER") && oDtCurrentView.Rows.Count > 0)
                {
                    if (oDtCurrentView.Rows[0]["LEVEL_NUMBER"].ToString() == "-999") bRefreshLeaf = true;
                }
                else
                {
                    bRefreshLeaf = false;
                }


                if(oDs.Tables.Count >0)
                {
                    // oDtLoadedViews takes the schema of the public table, and the rows of both
                    // groups are then merged into it. This is the table searched by FILE_ID when a
                    // view is clicked.
                    oDtLoadedViews = oDs.Tables[0].Clone();
                }
                
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    oDtLoadedViews.Merge(oDs.Tables[0]);
                    toolStripDropDownButton2.DropDownItems.Add(new ToolStripSeparator());
                    for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                    {
                        oToolItem = new ToolStripMenuItem();
                        // Tag carries the FILE_ID as text and AccessibleName carries the
                        // OBJECT_TYPE. ToString does not return null here, so every item gets the
                        // click handler.
                        oToolItem.Tag = oDs.Tables[0].Rows[i]["FILE_ID"].ToString();
                        oToolItem.AccessibleName = oDs.Tables[0].Rows[i]["OBJECT_TYPE"].ToString();
                        oToolItem.Text = oDs.Tables[0].Rows[i]["VIEW_NAME"].ToString();
                        
                        if (oToolItem.Tag != null) oToolItem.Click += new System.EventHandler(ToolStripMenuItem_Click);
                        oToolItem.Visible = true;
                        toolStripDropDownButton2.DropDownItems.Add(oToolItem);
                    }
                }

                if (oDs.Tables[1].Rows.Count > 0)
                {
                    oDtLoadedViews.Merge(oDs.Tables[1]);
                    toolStripDropDownButton2.DropDownItems.Add(new ToolStripSeparator());
                    for (int i = 0; i < oDs.Tables[1].Rows.Count; i++)
                    {
                        oToolItem = new ToolStripMenuItem();
                        oToolItem.Tag = oDs.Tables[1].Rows[i]["FILE_ID"].ToString();
                        oToolItem.AccessibleName = oDs.Tables[1].Rows[i]["OBJECT_TYPE"].ToString();
                        oToolItem.Text = oDs.Tables[1].Rows[i]["VIEW_NAME"].ToString();
                        
                        if (oToolItem.Tag != null) oToolItem.Click += new System.EventHandler(ToolStripMenuItem_Click);
                        oToolItem.Visible = true;
                        toolStripDropDownButton2.DropDownItems.Add(oToolItem);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                sSelect = null;
                sTables = null;
                oDs = null;
                oDsPubViews = null;
                oDsPrvViews = null;
                oToolItem = null;
            }
        }

        /// <summary>
        /// Removes the dynamically added view items and separators, keeping only items whose Name
        /// starts with "tsm", and skips the work during a refresh. Unlike Set_Cust_Views, it leaves
        /// oDtLoadedViews and the view datasets as they are.
        /// </summary>
        private void Clear_Cust_Views()
        {
            ToolStripItem oToolItem = null;
            
            try
            {
                if (iRefresh == 1) return;

                for (int i = 0; i < toolStripDropDownButton2.DropDownItems.Count; i++)
                {
                    oToolItem = toolStripDropDownButton2.DropDownItems[i];
                    if (!oToolItem.Name.StartsWith("tsm"))
                    {
                        toolStripDropDownButton2.DropDownItems.Remove(oToolItem);
                        i--;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the dropdown item for a view FILE_ID with the bullet image and blanks the image of
        /// every other menu item. A positive iViewFileIdToCache takes precedence over the argument.
        /// When the resulting id is not positive, nothing changes, so an earlier bullet stays.
        /// </summary>
        private void Sel_Cust_Views(int iLViewFileID)
        {
            try
            {
                if (iViewFileIdToCache > 0) iLViewFileID = iViewFileIdToCache;
                if (iLViewFileID > 0)
                {
                    ToolStripItem oToolItem = null;

                    for (int i = 0; i < toolStripDropDownButton2.DropDownItems.Count; i++)
                    {
                        try
                        {
                            // Separators are not ToolStripMenuItem, so the cast throws for them
                            // and the per-item catch moves on to the next item without stopping
                            // the loop.
                            oToolItem = toolStripDropDownButton2.DropDownItems[i];
                            ((ToolStripMenuItem)oToolItem).Image = oBlankImage;
                            if (!oToolItem.Name.StartsWith("tsm"))
                            {
                                // Built-in "tsm" items are only blanked, never matched.
                                if (Convert.ToInt32(oToolItem.Tag) == iLViewFileID)
                                {
                                    ((ToolStripMenuItem)oToolItem).Image = oBullet;
                                    // bIsSavedView is only set to true here; this method never
                                    // resets it.
                                    bIsSavedView = true;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the custom view behind the clicked dropdown item to the grid. The item's Tag
        /// gives the FILE_ID, which is mapped to a VIEW_ID through oDtLoadedViews or, failing that,
        /// a direct query. The grid is then reloaded for the selected tree node. Errors are logged,
        /// not shown.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            int iLViewFileID = 0;
            int iLObjectType = -1;
            int iLSubObjectType = -1;
            int iLGenoKey = -1;
            string sErr = "";
            string[] sSelect = new string[1];
            DataSet oDs = new DataSet();
            int ViewId = 0;

            try
            {
                // A Tag that is not a number leaves the id at 0, which leads to a ViewId of -1;
                // the same happens when no views are loaded.
                Int32.TryParse(((ToolStripMenuItem)sender).Tag.ToString(), out iLViewFileID);            

                if (iLViewFileID > 0 && oDtLoadedViews != null && oDtLoadedViews.Rows.Count>0)
                {
                    // FILE_ID is an int here, so the filter string looks like "FILE_ID=42".
                    DataRow[] viewRows = oDtLoadedViews.Select("FILE_ID=" + iLViewFileID);
                    if (viewRows != null && viewRows.Length > 0)
                    {
                        ViewId = oTools.ConvertToInt(viewRows[0]["VIEW_ID"].ToString());
                    }
                    else
                    {
                        // A view missing from the loaded table is fetched by FILE_ID and imported
                        // into oDtLoadedViews, so the next click finds it locally. If the query
                        // fails or finds nothing, the click does nothing more.
                        sSelect[0] = "*, SELECT VIEW_NAME, FILE_ID, VIEW_OBJECT,OBJECT_TYPE,VIEW_ID,LAST_EDITED_ON FROM CUSTOM_VIEWS WHERE FILE_ID=" + iLViewFileID;
                        if (oTools.GetData(oTools.Native, sSelect, ref oDs, ref sErr) == 1)
                        {
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                oDtLoadedViews.ImportRow(oDs.Tables[0].Rows[0]);
                                ViewId = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["VIEW_ID"].ToString());
                            }
                            else
                                return;
                        }
                        else 
                            return;
                    }
                }
                else
                    ViewId = -1;

                // The grid is reloaded only when the folder list has rows and a tree node is
                // selected; otherwise the click only resolves the view id.
                if (oDsFolderList != null && oDsFolderList.Tables.Count > 0 && oDsFolderList.Tables[0].Rows.Count > 0)
                {
                    if (xtlExplorer.Selection.Count > 0)
                    {
                        bool isItemFolder = false;
                        // For folder nodes, the category and sub category take the place of the
                        // object type and sub type. Other nodes use OBJECT with SubObjects.None.
                        if (oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString()) == (int)Shared.Enumerators.Objects.FolderManager)
                        {
                            isItemFolder = true;
                            iLObjectType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString());
                            iLSubObjectType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString());
                        }
                        else
                        {
                            iLObjectType = oTools.ConvertToInt(xtlExplorer.Selection[0]["OBJECT"].ToString());
                            iLSubObjectType = (int)Shared.Enumerators.SubObjects.None;
                        }
                        iLGenoKey = oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                        int iCorrSource = oTools.ConvertToInt(xtlExplorer.Selection[0]["CORR_SOURCE"].ToString());
                        // When the always-content box is enabled but unchecked, it is checked with
                        // its CheckedChanged handler detached, so chkAlwaysContent_CheckedChanged
                        // does not trigger a second reload. The grid is then filled directly by
                        // FillGridNew using only the geno key and view id.
                        if (chkAlwaysContent.Enabled && chkAlwaysContent.CheckState == CheckState.Unchecked)
                        {
                            chkAlwaysContent.CheckedChanged -= new System.EventHandler(chkAlwaysContent_CheckedChanged);
                            chkAlwaysContent.CheckState = CheckState.Checked;
                            chkAlwaysContent.CheckedChanged += new System.EventHandler(chkAlwaysContent_CheckedChanged);
                            FillGridNew(iLGenoKey, ViewId);
                        }
                        else
                        {
                            // Otherwise the view goes through LoadAndCacheView, which also
                            // receives the type, sub type, geno key, CORR_SOURCE and folder flag.
                            LoadAndCacheView(ViewId, iLObjectType, iLSubObjectType, iLGenoKey, iCorrSource, isItemFolder);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ToolStripMenuItem_Click", this.Name, "Framework"); }
                catch { }
            }
            finally
            {
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Enables the user log and operations log navigation items unless WSecurity reports no
        /// admin access for the current login. Only a return value of 0 disables them; any other
        /// value enables them, and an exception leaves them as they were.
        /// </summary>
        private void CheckSecurity()
        {
            try
            {
                int iIsViewLog = -1;
                string sErr = string.Empty;
                WSecurity.Tools oTool = new WSecurity.Tools(ref oTools);
                iIsViewLog = oTool.GetAdminAccess(oTools.LoginName, ref sErr);
                if (iIsViewLog == 0)
                {
                    nbiUserLogReport.Enabled = false;
                    nbiOperationsLog.Enabled = false;
                }
                else
                {
                    nbiUserLogReport.Enabled = true;
                    nbiOperationsLog.Enabled = true;
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the explorer tree and context menus only when iRefreshCallFromLoad is 2, then
        /// sets it to 1 so later calls skip that work until the flag is 2 again. RefreshRightClick
        /// runs on every call. Exceptions are swallowed.
        /// </summary>
        public void RefreshDesktopView()
        {
            try
            {
               
                if (iRefreshCallFromLoad == 2)
                {
                    
                    FillExplorerTree();
                   
                    // objAll holds the saved context-menu items. Each is re-added using a cast
                    // chosen by its type name, and the other cast is tried if the first one
                    // throws.
                    for (int i = 0; i < objAll.Length; i++)
                    {
                        //when you remove and add the tool strip items again after removing them, Menu item class cannot be converted to Separator class then
                        if (objAll[i].ToString().Contains("System.Windows.Forms.ToolStripSeparator"))
                        {
                            try
                            {
                                cmnuProjs.Items.Add((ToolStripSeparator)objAll[i]);
                            }
                            catch
                            {
                                cmnuProjs.Items.Add((ToolStripMenuItem)objAll[i]);
                            }
                        }
                        else
                        {
                            try
                            {
                                cmnuProjs.Items.Add((ToolStripMenuItem)objAll[i]);
                            }
                            catch
                            {
                                cmnuProjs.Items.Add((ToolStripSeparator)objAll[i]);
                            }
                        }
                        // Items[i] is the item just added only when cmnuProjs was empty before the
                        // loop.
                        cmnuProjs.Items[i].Visible = true;
                    }

                    Utilities.DocumentTools oDocTls = new Utilities.DocumentTools(ref oTools);
                    oDocTls.iExplorerDocMenuCnt = iDocMenuItemCnt;
                    // Positions are corrected after all items are back, using iDocMenuItemCnt as
                    // the document menu item count.
                    oDocTls.CorrectMenuPosition(ref cmnuProjs, this.Name.ToString(), sMenuName, sProject, Shared.Enumerators.ConfigureDetail.Menu);

                    // objCmnu is reallocated to iDocMenuItemCnt entries before CreateMenuObject
                    // fills it, and the task menu is rebuilt and repositioned in the same pass.
                    objCmnu = new Object[iDocMenuItemCnt];
                    CreateMenuObject(Shared.Enumerators.ConfigureDetail.Menu);
                    ReloadTaskMenu();
                    oDocTls.CorrectMenuPosition(ref cmnuTask, this.Name.ToString(), "cmnuTask", sProject, Shared.Enumerators.ConfigureDetail.MenuTask);
                    SetDisplaySettings();
                    iRefreshCallFromLoad = 1;
                    xtlExplorer.FocusedNode = xtlExplorer.Nodes.FirstNode;
                }                
                RefreshRightClick();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties cmnuTask and refills it from objCmnuTask in array order. Items are removed from
        /// the last index down so the indexes still to be removed do not shift. When there is
        /// anything to add, the menu is hidden first. An exception, such as a null objCmnuTask,
        /// leaves the menu partly or fully empty.
        /// </summary>
        private void ReloadTaskMenu()
        {
            try
            {
                int s = cmnuTask.Items.Count;
                for (int i = s - 1; i >= 0; i--)
                {
                    cmnuTask.Items.Remove(cmnuTask.Items[i]);
                }
                if (objCmnuTask.Length != 0)
                {
                    cmnuTask.Hide();
                    for (int i = 0; i < objCmnuTask.Length; i++)
                    {
                        if (objCmnuTask[i].ToString().Contains("Separator"))
                        {
                            try
                            {
                                cmnuTask.Items.Add((ToolStripSeparator)objCmnuTask[i]);
                            }
                            catch (Exception)
                            {
                                cmnuTask.Items.Add((ToolStripMenuItem)objCmnuTask[i]);
                            }
                        }
                        else
                        {
                            try
                            {
                                cmnuTask.Items.Add((ToolStripMenuItem)objCmnuTask[i]);
                            }
                            catch (Exception)
                            {
                                cmnuTask.Items.Add((ToolStripSeparator)objCmnuTask[i]);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void AppendItemCount()
        {
        }

        /// <summary>
        /// Dispatches an explorer operation by the name of the enum value. Values other than the
        /// three handled do nothing, and all exceptions are swallowed.
        /// </summary>
        private void ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes oOprTypes)
        {
            try
            {
                switch (oOprTypes.ToString())
                {
                    case "RefreshDeskTop":
                        RefreshDesktopView();
                        break;

                    case "FillExplorer":
                        RefreshExplorerTree();
                        try
                        {
                            // After a tree refill, the pending check-out or check-in marker is
                            // cleared. If the marker is null, Trim throws and the error is logged
                            // instead.
                            if (sCheckoutorCheckin.Trim().Length > 0)
                            {
                                sCheckoutorCheckin = string.Empty;
                            }
                        }
                        catch (Exception ex)
                        {
                            try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Framework"); }
                            catch { }
                        }
                        break;
                    case "RefreshSelectedItems":
                        try
                        {
                            // Failures while refreshing selected items are ignored.
                            RefreshSelectedItems();
                        }
                        catch { }
                        break;
                }
            }
            catch
            {
            }
            finally
            {
            }
        }
        /// <summary>
        /// Refills the explorer tree, returns to the previous folder and reloads the grid for the
        /// selected node. It keeps the address text and, for the grid view styles, the column
        /// layout. The FocusedNodeChanged handler stays detached for the whole refresh.
        /// </summary>
        private void RefreshExplorerTree()
        {
            try
            {
                // FillExplorerTree may change the address box, so its text is saved here and put
                // back after the fill.
                string sAddText = tsComboAddress.Text;
                try
                {
                    // When iRefreshCallFromLoad is 0, iLoadFromCache is set to 0 for this fill;
                    // the finally block always sets it back to 1.
                    if (iRefreshCallFromLoad == 0) iLoadFromCache = 0;
                    FillExplorerTree();
                }
                catch
                {
                }
                tsComboAddress.Text = sAddText;
                // Detached so GotoFolder does not fire the focus handler. It is reattached in the
                // finally block.
                xtlExplorer.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(xtlExplorer_FocusedNodeChanged);
                
                // GotoFolder is skipped when iRemoveClicked is 1.
                if (iRemoveClicked != 1)
                {
                    GotoFolder();
                }
                // An OBJECT that is empty or -1 goes to the else branch, which fills the grid from
                // the node's GENO_KEY with view id 0.
                if (xtlExplorer.Selection[0]["OBJECT"].ToString() != string.Empty && Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) != -1)
                {
                    // LEAF_LEVEL comes from the row of the fourth genealogy table whose Object
                    // matches the node. If there is no such row, indexing [0] throws and the outer
                    // catch ends the refresh.
                    int iLeafLevel = Convert.ToInt32(oDsGenealogy.Tables[3].Select("Object=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()))[0]["LEAF_LEVEL"].ToString());
                    if (Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"].ToString()) == iLeafLevel)
                    {
                        if (iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Details)
                            || iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Modified)
                                || iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Advanced)
                                    || iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Icon))
                        {
                            // For the four grid view styles, the layout is written to
                            // refreshView.xml under the user's local app data path before
                            // FetchPageDetails reloads the page, then restored from that file
                            // afterwards, so column changes survive the reload.
                            if (gcObjets.DataSource != null)
                                gvObjects.SaveLayoutToXml(oTools.LocalUserAppDataPath + "\\refreshView.xml");
                        }
                        FetchPageDetails();
                        if (iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Details)
                            || iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Modified)
                                || iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Advanced)
                                    || iViewStyle == Convert.ToInt32(Shared.Enumerators.EnumExplorerView.Icon))
                        {
                            if (gcObjets.DataSource != null)
                                if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\refreshView.xml"))
                                    gvObjects.RestoreLayoutFromXml(oTools.LocalUserAppDataPath + "\\refreshView.xml");
                        }
                        // A cached custom view is marked again in the dropdown after the reload.
                        if(iViewFileIdToCache>0)
                            Sel_Cust_Views(iViewFileIdToCache);
                    }
                }
                else
                {
                    try
                    {
                        FillGridNew(oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString()), 0);
                    }
                    catch { }
                }

            }
            catch 
            {
            }
            finally
            {
                iLoadFromCache = 1;
                // Detaching before attaching leaves exactly one subscription: removing a handler
                // that is not attached does nothing, so the handler is never added twice.
                xtlExplorer.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(xtlExplorer_FocusedNodeChanged);
                xtlExplorer.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(xtlExplorer_FocusedNodeChanged);
            }
        }             
    }
}
