/*
 * Works out which saved grid layout applies to the item selected in xtlExplorer and prepares it,
 * along with the explorer's context menu and several toolbar and nav-bar actions.
 * GetViewSettingDetails first looks in the per-user cache (GenealogyCache.xml plus one layout XML
 * per saved view). It then falls back to database defaults. It downloads a missing layout file and
 * stages it as CurrentSearchGridView.XML under the startup folder, where the caller finds it
 * through the ref parameter. DeleteCachFiles undoes that caching for one genealogy key, so the
 * next lookup goes back to the database. The methods share form state such as oTools, iViewStyle,
 * iViewFileId and the public and private view DataSets. The mail, notification and transmittal
 * actions read selected grid rows only when iViewStyle is 1, 6 or 7.
 */
namespace WelleRa
{
    using MsgBox = System.Windows.Forms.MessageBox;

    #region NameSpaces.

    using System;
    using System.IO;
    using System.Xml.Schema;

    using System.Data;
    using System.Windows.Forms;

    using System.ComponentModel;

    using Nucleus_GateWay;
    using FactoryOrder;
    using Document;    
    using Shared;    
    using Utilities;
    using Transmittal;
    using MOM;   
    using Mail;
    using WBizLogics;
    using WSecurity;
    using Masters;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.Data;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Card;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;
    using DevExpress.XtraSplashScreen;
    using DevExpress.XtraBars.Docking;
    using DevExpress.Utils;
    using System.Linq;
    using DevExpress.Skins;
    using System.Collections.Generic;
    using DevExpress.XtraPrinting;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using DevExpress.PivotGrid.Data;

    #endregion Namespaces Ref....


    public partial class frmWrenchExplorer : System.Windows.Forms.Form, Shared.IExplorer
    {
        #region Members......

        /// <summary>
        /// Returns 1 on success, including when no saved view exists at any level, and -1 when
        /// anything throws. The ref parameter is set only where a layout file is actually found or
        /// staged, and otherwise keeps the caller's value. One route runs when no custom view is
        /// selected and another when one is. Both then share a download fallback and a final switch
        /// that turns iViewFileId into iViewStyle and sCachedViewName.
        /// </summary>
        private int GetViewSettingDetails(int iGenoKey, int iDocType, ref string sCurrentSearchGridViewFilePath)
        {
            string[] strSQLQuery = new string[3];
            DataSet oViewNameDataSet = new DataSet();
            string sErrorMSG = string.Empty;
            int iRetVal = 0;
            bool blIsThisPivotView = false;
            int iFileId = 0;
            string sViewName = string.Empty;
            string sFileName = string.Empty;
            string sCachedFilePath = string.Empty;
            int iViewType = 0;
            int iViewControlType = 0;
            int iIsPublic = 0;
            string sCachedViewFilePath = string.Empty;

            try
            {
                // Default route: the local cache is tried first, and the three database defaults
                // are queried only when the cache yields no usable layout file.
                if (!IsCustomViewSelected)
                {
                    // The cache index is read with its schema and matched on LOGIN_NAME and
                    // GENO_KEY; only the first matching row is used.
                    string sCachedViewInfo = oTools.LocalUserAppDataPath + "\\Cache\\GenealogyCache.xml";
                    if (File.Exists(sCachedViewInfo))
                    {
                        DataSet oDataSet = null;
                        oDataSet = new DataSet();
                        oDataSet.ReadXml(sCachedViewInfo, XmlReadMode.ReadSchema);
                        string strSql = "LOGIN_NAME = '" + oTools.LoginName + "' AND GENO_KEY=" + iGenoKey;
                        DataRow[] oDataRow = oDataSet.Tables[0].Select(strSql);
                        // Resetting to 0 before the lookup means a missing row leaves 0. That
                        // sends the method to the database query below and to case 0 of the final
                        // switch.
                        iViewFileId = 0;
                        if (oDataRow.Length > 0)
                        {
                            // TryParse writes 0 into the out field when the cell is DBNull or not
                            // numeric, so a damaged row behaves like a row with no saved view.
                            int.TryParse(oDataRow[0]["FILE_ID"].ToString(), out iViewFileId);
                            int.TryParse(oDataRow[0]["VIEW_STYLE"].ToString(), out iViewStyle);
                            // FILE_NAME is optional in older cache files. When present, it becomes
                            // the candidate layout path, used below only if that file exists.
                            if (oDataRow[0].Table.Columns.Contains("FILE_NAME"))
                                sCachedViewFilePath = oDataRow[0]["FILE_NAME"].ToString();
                        }

                        // These fields are set from the cache row, or to 0 when no row matched.
                        iFileID = iViewFileId;
                        iViewFileIdToCache = iViewFileId;

                        string sViewNameP = string.Empty;

                        // When no public views are loaded yet, Set_Cust_Views(0) runs first, so
                        // the name lookups below read oDsPublicViews and oDsPrivateViews after it.
                        if (oDsPublicViews == null || oDsPublicViews.Tables.Count == 0)
                        {
                            Shared.Enumerators.Objects objectType = 0;

                            if (this.xtlExplorer.Selection != null && this.xtlExplorer.Selection.Count > 0)
                                objectType = (Shared.Enumerators.Objects)this.xtlExplorer.Selection[0]["OBJECT"];

                            Set_Cust_Views(0);
                        }

                        // The view name is looked up in the public list and then the private list,
                        // so a private match overwrites a public one. With no match the name stays
                        // empty and the file name becomes, for example, "42_.xml".
                        if (oDsPublicViews != null && oDsPublicViews.Tables.Count > 0 && oDsPublicViews.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] rows = oDsPublicViews.Tables[0].Select("FILE_ID=" + iViewFileId);
                            if (rows.Length != 0)
                            {
                                sViewNameP = rows[0]["VIEW_NAME"].ToString();
                            }
                        }
                        if (oDsPrivateViews != null && oDsPrivateViews.Tables.Count > 0 && oDsPrivateViews.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] rows = oDsPrivateViews.Tables[0].Select("FILE_ID=" + iViewFileId);
                            if (rows.Length != 0)
                            {
                                sViewNameP = rows[0]["VIEW_NAME"].ToString();
                            }
                        }

                        if (iViewFileId > 0)
                        {
                            // Example: cached FILE_ID 42 with private view name "Sales" gives
                            // "42_Sales.xml" in the Cache folder.
                            sFileName = iViewFileId + "_" + sViewNameP + ".xml";
                            sCachedFilePath = oTools.LocalUserAppDataPath + "\\Cache\\" + sFileName;
                            if (File.Exists(sCachedFilePath))
                            {
                                // The per-view file is copied to "<iGenoKeyToCahe>_<login>.xml",
                                // replacing any FILE_NAME candidate. File.Delete does not throw
                                // when the target is absent, and deleting first lets File.Copy,
                                // which will not overwrite by default, succeed.
                                sCachedViewFilePath = oTools.LocalUserAppDataPath + "\\Cache\\" + iGenoKeyToCahe + "_" + oTools.LoginName + ".xml";
                                if (File.Exists(sCachedFilePath))
                                {
                                    File.Delete(sCachedViewFilePath);
                                    File.Copy(sCachedFilePath, sCachedViewFilePath);
                                }
                                else
                                    sCachedViewFilePath = string.Empty;
                            }
                        }
                    }

                    // A layout resolved from the cache is restored straight onto gvObjects and the
                    // database is skipped. The view ids then stay as read from the cache row.
                    if (sCachedViewFilePath.Length > 0 && File.Exists(sCachedViewFilePath))
                    {
                        sCurrentSearchGridViewFilePath = sCachedViewFilePath;
                        gvObjects.RestoreLayoutFromXml(sCachedViewFilePath);
                    }
                    else
                    {
                        // The three queries go in one GetData call and come back as one table per
                        // query, in this order: the user's default for the selected node's OBJECT
                        // type, the genealogy level's default from DP_LEVEL_DOC, and the default
                        // held in CONFIG_WS. A node must be selected in xtlExplorer, because its
                        // OBJECT value is read here.
                        strSQLQuery[0] = "*,SELECT EX.FILE_ID,CV.VIEW_NAME,VIEW_TYPE,CONTROL_TYPE,CV.IS_PUBLIC " +
                                        " FROM EXPLORER_USER_DEFAULT_VIEWS EX inner join CUSTOM_VIEWS CV\r\n                        " +
                                        "ON CV.FILE_ID=EX.FILE_ID  WHERE EX.LOGIN_NAME=N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND EX.TYPE=" + xtlExplorer.Selection[0]["OBJECT"].ToString();

                        strSQLQuery[1] = "*,SELECT ISNULL(EXPLORER_DEFAULT_VIEW_FILE_ID,0) AS FILE_ID,CV.VIEW_NAME,VIEW_TYPE,CONTROL_TYPE,CV.IS_PUBLIC " +
                                         "  FROM DP_LEVEL_DOC DPD INNER JOIN CUSTOM_VIEWS CV\r\n                        " +
                                         "ON CV.FILE_ID=DPD.EXPLORER_DEFAULT_VIEW_FILE_ID WHERE DPD.GENO_KEY=" + iGenoKey;

                        strSQLQuery[2] = "*,SELECT EVW_DOC as FILE_ID ,CV.VIEW_NAME,VIEW_TYPE,CONTROL_TYPE,CV.IS_PUBLIC " +
                                         "  FROM CONFIG_WS inner join CUSTOM_VIEWS CV ON CV.FILE_ID=CONFIG_WS.EVW_DOC " ;
                        // A non-positive GetData result throws with its message, so the catch
                        // resets the grid to the normal view and the method returns -1.
                        iRetVal = oTools.GetData(oTools.Native, strSQLQuery, ref oViewNameDataSet, ref sErrorMSG);

                        if (!(iRetVal > 0))
                            throw new Exception(sErrorMSG);

                        // The first non-empty table wins, and only its first row is read: the user
                        // default beats the genealogy default, which beats CONFIG_WS. Only the
                        // genealogy choice sets bIsGenoDefaultView.
                        if (oViewNameDataSet != null && oViewNameDataSet.Tables.Count > 0 && oViewNameDataSet.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oViewNameDataSet.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
                            sViewName = oViewNameDataSet.Tables[0].Rows[0]["VIEW_NAME"].ToString();
                            sFileName = iFileId + "_" + sViewName + ".xml";
                            int.TryParse(oViewNameDataSet.Tables[0].Rows[0]["VIEW_TYPE"].ToString(), out iViewType);
                            int.TryParse(oViewNameDataSet.Tables[0].Rows[0]["CONTROL_TYPE"].ToString(), out iViewControlType);
                            int.TryParse(oViewNameDataSet.Tables[0].Rows[0]["IS_PUBLIC"].ToString(), out iIsPublic);
                        }
                        else
                            if (oViewNameDataSet != null && oViewNameDataSet.Tables.Count > 1 && oViewNameDataSet.Tables[1].Rows.Count > 0)
                            {
                                int.TryParse(oViewNameDataSet.Tables[1].Rows[0]["FILE_ID"].ToString(), out iFileId);
                                sViewName = oViewNameDataSet.Tables[1].Rows[0]["VIEW_NAME"].ToString();
                                sFileName = iFileId + "_" + sViewName + ".xml";
                                int.TryParse(oViewNameDataSet.Tables[1].Rows[0]["VIEW_TYPE"].ToString(), out iViewType);
                                int.TryParse(oViewNameDataSet.Tables[1].Rows[0]["CONTROL_TYPE"].ToString(), out iViewControlType);
                                int.TryParse(oViewNameDataSet.Tables[1].Rows[0]["IS_PUBLIC"].ToString(), out iIsPublic);
                                bIsGenoDefaultView = true;
                            }
                        else
                            if (oViewNameDataSet != null && oViewNameDataSet.Tables.Count > 2 && oViewNameDataSet.Tables[2].Rows.Count > 0)
                            {
                                int.TryParse(oViewNameDataSet.Tables[2].Rows[0]["FILE_ID"].ToString(), out iFileId);
                                sViewName = oViewNameDataSet.Tables[2].Rows[0]["VIEW_NAME"].ToString();
                                sFileName = iFileId + "_" + sViewName + ".xml";
                                int.TryParse(oViewNameDataSet.Tables[2].Rows[0]["VIEW_TYPE"].ToString(), out iViewType);
                                int.TryParse(oViewNameDataSet.Tables[2].Rows[0]["CONTROL_TYPE"].ToString(), out iViewControlType);
                                int.TryParse(oViewNameDataSet.Tables[2].Rows[0]["IS_PUBLIC"].ToString(), out iIsPublic);
                            }

                        // With no configured view at any level, the layout falls back to "Normal"
                        // and the label to "Default View". The method returns 1 at once, so
                        // nothing is downloaded and the final switch does not run.
                        if (iFileId <= 0)
                        {
                            sUserViewXMLFilePathGL = "Normal";
                            sCachedViewName = "Default View";
                            return 1;
                        }

                        iExplorerViewFileID = iFileID;
                        // Any positive VIEW_TYPE counts as a pivot layout and forces iViewStyle 7.
                        // For grid layouts, RemoveCustomCharFields runs instead.
                        if (iViewType > 0){
                            blIsThisPivotView = true;
                            iViewStyle = 7;
                        }
                        if (!blIsThisPivotView){
                            RemoveCustomCharFields();
                        }

                        // sPubViewName is replaced only for public views or the genealogy default;
                        // a private user default leaves its earlier value in place.
                        if (iIsPublic > 0 || bIsGenoDefaultView == true)
                            sPubViewName = sViewName;

                        iControlType = iViewControlType;

                        // A cached copy is reused when present. Otherwise Copy_File downloads file
                        // iFileId into sCachedFilePath and PrintDiagResult records how long that
                        // took. In both cases the layout is staged as CurrentSearchGridView.XML,
                        // and the ref parameter is set only if that staging happens.
                        sCachedFilePath = oTools.LocalUserAppDataPath + "\\Cache\\" + sFileName;
                        if (File.Exists(sCachedFilePath))
                        {
                            sCurrentSearchGridViewFilePath = System.Windows.Forms.Application.StartupPath + "\\CurrentSearchGridView.XML";
                            if (File.Exists(sCurrentSearchGridViewFilePath))
                                File.Delete(sCurrentSearchGridViewFilePath);

                            File.Copy(sCachedFilePath, sCurrentSearchGridViewFilePath);
                        }
                        else
                        {
                            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                            TimeSpan oTimeStart = DateTime.Now.TimeOfDay;
                            iRetVal = oDocumentTools.Copy_File(iFileId, ref sCachedFilePath, ref sErrorMSG);
                            oTools.PrintDiagResult("Download File", oTimeStart);

                            // A download result other than 1, or a missing file after download,
                            // leaves the ref parameter unset without raising an error.
                            if (iRetVal == 1)
                            {
                                if (File.Exists(sCachedFilePath))
                                {
                                    sCurrentSearchGridViewFilePath = System.Windows.Forms.Application.StartupPath + "\\CurrentSearchGridView.XML";
                                    if (File.Exists(sCurrentSearchGridViewFilePath))
                                        File.Delete(sCurrentSearchGridViewFilePath);

                                    File.Copy(sCachedFilePath, sCurrentSearchGridViewFilePath);
                                }
                            }
                        }

                        // The three id fields are synchronised to the view just resolved, so the
                        // final switch and later caching both work with it.
                        iViewFileId = iFileId;
                        iViewFileIdToCache = iFileId;
                        iFileID = iViewFileId;
                    }
                }
                else 
                {
                    // Custom route: the selected custom view's id and name build the cache file
                    // name in the same "<id>_<name>.xml" form as the default route.
                    string sCachedViewInfo = oTools.LocalUserAppDataPath + "\\Cache\\GenealogyCache.xml";

                    string[] strSQL = new string[2];
                    DataSet oDataSetFileInfo = new DataSet();

                    sViewName = sCustomViewNameSelected;
                    iFileId = CustomViewFileId;
                    sFileName = iFileId + "_" + sViewName + ".xml";
                    sCachedFilePath = oTools.LocalUserAppDataPath + "\\Cache\\" + sFileName;

                    // The upload time is looked up for iViewFileId as it stands on entry to the
                    // method, and any result other than 1 throws to the catch.
                    strSQL[0] = "*, SELECT FILE_ID, FILE_UPLOADED_ON FROM FILE_INDEX WHERE FILE_ID IN (" + iViewFileId + ")";
                    if (oTools.GetData(oTools.Native, strSQL, ref oDataSetFileInfo, ref sErrorMSG) != 1)
                        throw new ApplicationException(sErrorMSG);

                    if (oDataSetFileInfo != null && oDataSetFileInfo.Tables.Count > 0 && oDataSetFileInfo.Tables[0].Rows.Count > 0)
                    {
                        DataSet oDataSet = new DataSet();
                        // The staleness check runs only when the server returned a FILE_INDEX row
                        // and a cached copy exists. It compares the server's FILE_UPLOADED_ON text
                        // with the value stored in the cache index for this file, login and
                        // genealogy key.
                        if (File.Exists(sCachedFilePath))
                        {
                            oDataSet.ReadXml(sCachedViewInfo);
                            DataRow[] oDataRow = oDataSet.Tables[0].Select("FILE_ID = " + iViewFileId + " AND LOGIN_NAME = '" + oTools.LoginName + "' AND GENO_KEY=" + iGenoKey);
                            // A different upload time triggers a fresh download that overwrites
                            // the cached copy. The same time, or no matching index row, sends
                            // control to the else branch, which uses the cached file directly.
                            if (oDataRow.Length != 0 && (oDataSetFileInfo.Tables[0].Rows[0]["FILE_UPLOADED_ON"].ToString() != oDataRow[0]["FILE_UPLOADED_ON"].ToString()))
                            {
                                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                                TimeSpan oTimeStart = DateTime.Now.TimeOfDay;
                                iRetVal = oDocumentTools.Copy_File(iFileId, ref sCachedFilePath, ref sErrorMSG);
                                if (iRetVal == 1)
                                {
                                    if (File.Exists(sCachedFilePath))
                                    {
                                        sCurrentSearchGridViewFilePath = System.Windows.Forms.Application.StartupPath + "\\CurrentSearchGridView.XML";
                                        if (File.Exists(sCurrentSearchGridViewFilePath))
                                            File.Delete(sCurrentSearchGridViewFilePath);

                                        File.Copy(sCachedFilePath, sCurrentSearchGridViewFilePath);
                                    }
                                }
                                else
                                {
                                    // A failed download only fills in a default message and throws
                                    // nothing. The method goes on and still returns 1.
                                    if (sErrorMSG.Length == 0)
                                        sErrorMSG = "Failed to fetch file from server.";
                                }
                            }
                            else
                            {
                                // Here the cached file itself is handed back as the layout path,
                                // with no copy into CurrentSearchGridView.XML.
                                sCurrentSearchGridViewFilePath = sCachedFilePath;
                                iViewFileId = iFileId;
                                iViewFileIdToCache = iFileId;
                                iFileID = iViewFileId;
                            }
                        }
                    }
                }
                // Whichever route ran, if the cache path still has no file (for example, a custom
                // view never cached), file iFileId is downloaded and staged. Failure again only
                // records a message.
                if (!File.Exists(sCachedFilePath))
                {
                    Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                    TimeSpan oTimeStart = DateTime.Now.TimeOfDay;
                    iRetVal = oDocumentTools.Copy_File(iFileId, ref sCachedFilePath, ref sErrorMSG);
                    if (iRetVal == 1)
                    {
                        if (File.Exists(sCachedFilePath))
                        {
                            sCurrentSearchGridViewFilePath = System.Windows.Forms.Application.StartupPath + "\\CurrentSearchGridView.XML";
                            if (File.Exists(sCurrentSearchGridViewFilePath))
                                File.Delete(sCurrentSearchGridViewFilePath);

                            File.Copy(sCachedFilePath, sCurrentSearchGridViewFilePath);
                        }
                    }
                    else
                    {
                        if (sErrorMSG.Length == 0)
                            sErrorMSG = "Failed to fetch file from server.";
                    }
                }

                // Negative ids name built-in views: -1 Advanced (style 7), -3 Default (1), -2
                // Modified (6) and -5 Thumbnail (8). Each sets iViewStyle and sCachedViewName.
                // Case 0 changes no field. Other negative values fall into default and change
                // nothing, because its body needs a positive id.
                switch (iViewFileId)
                {
                    case -1:
                        iFileId = 7;
                        iViewStyle = 7;
                        sViewName = "Advanced View";
                        sCachedViewName = sViewName;
                        break;
                    case -3:
                        iFileId = 1;
                        iViewStyle = 1;
                        sViewName = "Default View";
                        sCachedViewName = sViewName;
                        break;
                    case -2:
                        iFileId = 6;
                        iViewStyle = 6;
                        sViewName = "Modified";
                        sCachedViewName = sViewName;
                        break;
                    case -5:
                        iFileId = 8;
                        iViewStyle = 8;
                        sViewName = "Thumbnail View";
                        sCachedViewName = sViewName;
                        break;
                    case 0:
                        iFileId = 0;
                        break;
                    default:
                        // For a saved view, sCachedViewName comes from the public list and then
                        // the private list, with the private list winning. When neither contains
                        // the id, the earlier value is kept.
                        if (iViewFileId > 0)
                        {
                            iFileId = iViewFileId;
                            if (oDsPublicViews != null && oDsPublicViews.Tables.Count > 0 && oDsPublicViews.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] rows = oDsPublicViews.Tables[0].Select("FILE_ID=" + iFileId);
                                if (rows.Length != 0)
                                {
                                    sCachedViewName = rows[0]["VIEW_NAME"].ToString();
                                }
                            }
                            if (oDsPrivateViews != null && oDsPrivateViews.Tables.Count > 0 && oDsPrivateViews.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] rows = oDsPrivateViews.Tables[0].Select("FILE_ID=" + iFileId);
                                if (rows.Length != 0)
                                {
                                    sCachedViewName = rows[0]["VIEW_NAME"].ToString();
                                }
                            }
                        }
                        break;
                }

                return 1;
            }
            catch (Exception)
            {
                // Any failure, such as file I/O, a query error or no explorer selection, resets
                // the grid through SetNormalView(iObjectType, -999) before returning -1. Field
                // updates made before the throw are not rolled back.
                SetNormalView(iObjectType, -999);
                return -1;  
            }
        }

        /// <summary>
        /// Mails the selected document rows: it builds an ITEM_ID list, filters the loaded object
        /// items down to those rows and hands them to SendDocMail.
        /// </summary>
        private void tsmSendMail_Click(object sender, System.EventArgs e)
        {
            int iMailSent = -1;
            string sErrorMsg = string.Empty;
            DataTable dtRecievers = new DataTable();
            DataSet dsRecievers = new DataSet();
            int[] drsSelectedRows = null;
     
            GridView gvbj = gcObjets.DefaultView as GridView;

            Enumerators.Objects objects;
            string sItemNumber = string.Empty;
            DataRow drData = null;
            int iLevel = -1;
            int iItemID = -1;
            int iObjectData = -1;
            string iItemIDs = string.Empty;

            // This test is true exactly when iViewStyle is 1, 6 or 7. For any other style no row
            // is read, iObjectData stays -1 and the handler does nothing.
            if (!(iViewStyle != 1 && iViewStyle != 7) || iViewStyle == 6)
            {
                if (gvbj.SelectedRowsCount == 0)
                {
                    MsgBox.Show(WMsg.MsgManager.GetMessage("M_2587"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The object type comes from the first selected row of DefaultView only, and the
                // mail path runs only when that row is a Document.
                drData = gvbj.GetDataRow(gvbj.GetSelectedRows()[0]);
                objects = (Enumerators.Objects)System.Convert.ToInt32(drData["OBJECT"].ToString());
                iLevel = System.Convert.ToInt32(drData["LEVEL_NUMBER"].ToString());
                iItemID = System.Convert.ToInt32(drData["ITEM_ID"].ToString());
                iObjectData = System.Convert.ToInt32(drData["OBJECT"].ToString());
                sItemNumber = drData["ITEM_NO"].ToString();
            }

            if (iObjectData == (int)Enumerators.Objects.Document)
            {
                // The rows actually mailed are taken from FocusedView rather than DefaultView.
                drsSelectedRows = (this.gcObjets.FocusedView as ColumnView).GetSelectedRows();
                
                // In style 7 at least one row must be selected in the focused view; otherwise a
                // warning is shown and nothing is sent.
                if (iViewStyle == 7 && drsSelectedRows.Length < 1)
                {
                    MsgBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6680"), 713009, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try
                {
                    int[] iarrSelectedRowsHandles = new int[100];
                    DataRow[] drSelectedRows = new DataRow[iarrSelectedRowsHandles.Length];
                    int iiArrSlctdRws = 0;

                    iarrSelectedRowsHandles = (this.gcObjets.FocusedView as ColumnView).GetSelectedRows();
                    drSelectedRows = new DataRow[iarrSelectedRowsHandles.Length];

                    for (int i = 0; i < iarrSelectedRowsHandles.Length; i++)
                    {
                        drSelectedRows[i] = (this.gcObjets.FocusedView as ColumnView).GetDataRow(iarrSelectedRowsHandles[i]);
                        iiArrSlctdRws++;
                    }

                    // Example: selected rows with ITEM_ID 12 and 15 give "12,15". A non-numeric
                    // ITEM_ID makes Convert.ToInt32 throw, and that reaches the catch below.
                    for (int k = 0; k < iiArrSlctdRws; k++)
                    {
                        if (iItemIDs.Length > 0)
                        {
                            iItemIDs += ",";
                        }
                        iItemIDs += System.Convert.ToInt32(drSelectedRows[k]["ITEM_ID"].ToString());
                    }

                    // An empty id list returns silently, with no message.
                    if (iItemIDs.Trim().Length == 0)
                        return;

                    // Mail is sent only when oDsObjectItems has rows. The filter is applied to a
                    // copy, so setting RowFilter does not alter the default view of
                    // oDsObjectItems' own table.
                    if (oDsObjectItems != null && oDsObjectItems.Tables.Count > 0 && oDsObjectItems.Tables[0].Rows.Count > 0)
                    {
                        DataSet dsTemp = oDsObjectItems.Copy();
                        dsTemp.Tables[0].DefaultView.RowFilter = "ITEM_ID IN (" + iItemIDs + ")";
                        DataTable dt = new DataTable();
                        dt = dsTemp.Tables[0].DefaultView.ToTable();

                        // dtRecievers is a new table with no columns here, so this check always
                        // passes and ITEM_ID is renamed to IDOC_ID before the table goes to
                        // SendDocMail.
                        if (!dtRecievers.Columns.Contains("IDOC_ID"))
                        {
                            dt.Columns["ITEM_ID"].Caption = "IDOC_ID";
                            dt.Columns["ITEM_ID"].ColumnName = "IDOC_ID";
                            dt.AcceptChanges();
                        }

                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                        iMailSent = oDocumentTools.SendDocMail(dt, ref sErrorMsg);

                        // SendDocMail reports failure through sErrorMsg. A non-empty message is
                        // thrown so that the catch shows it and logs it under "Document".
                        if (sErrorMsg.Length > 0)
                            throw new Exception(sErrorMsg);
                    }
                }
                catch (Exception ex)
                {
                    MsgBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "tsmSendMail_Click", this.Name, "Document");
                    }
                    catch { }
                }
            }
        }
        
        /// <summary>
        /// Clears the cached layout files and cache-index rows for the selected genealogy key, so
        /// the next GetViewSettingDetails call finds no cache entry and queries the database.
        /// Errors are only logged.
        /// </summary>
        private void DeleteCachFiles()
        {
            try
            {
                // Example: GENO_KEY 15 gives "15_<login>.xml" and then "15_<login>_PivotView.xml".
                // Both are under Application.LocalUserAppDataPath, while the index below is under
                // oTools.LocalUserAppDataPath.
                string sGenealogy = Application.LocalUserAppDataPath + "\\Cache\\" + xtlExplorer.Selection[0]["GENO_KEY"].ToString() + "_" + oTools.LoginName + ".xml";
                if (File.Exists(sGenealogy))
                {
                    File.Delete(sGenealogy);
                }

                sGenealogy = Application.LocalUserAppDataPath + "\\Cache\\" + xtlExplorer.Selection[0]["GENO_KEY"].ToString() + "_" + oTools.LoginName + "_PivotView" + ".xml";
                if (File.Exists(sGenealogy))
                {
                    File.Delete(sGenealogy);
                }

                // Remove this GenoKey record from 'GenealogyCache.xml' file.
                string sCachedViewInfo = oTools.LocalUserAppDataPath + "\\Cache\\GenealogyCache.XML";
                if (File.Exists(sCachedViewInfo))
                {
                    DataSet oDataSet = new DataSet();
                    oDataSet.ReadXml(sCachedViewInfo, XmlReadMode.ReadSchema);
                    // Every row for the key is removed, whatever its LOGIN_NAME, so other logins'
                    // cached choices for that key go too.
                    DataRow[] oDataRow = oDataSet.Tables[0].Select("GENO_KEY = " + xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                    if (oDataRow.Length != 0)
                    {
                        foreach (DataRow dr in oDataRow)
                        {
                            oDataSet.Tables[0].Rows.Remove(dr);
                        }
                        oDataSet.AcceptChanges();
                    }
                    // Write changes back to GenealogyCacheXML
                    oDataSet.WriteXml(sCachedViewInfo, XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    // A missing selection or file error ends up here and is only logged; the user
                    // sees no message.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Explorer");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// A click on the tree rebuilds the context menu for the node now selected; any error is
        /// shown and then logged.
        /// </summary>
        private void xtlExplorer_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                setContextMenu();
            }
            catch (Exception Ex)
            {
                MsgBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Picks the tree's context menu from the selected node's OBJECT type. With no selection,
        /// or an empty OBJECT value, the current menu is left as it is.
        /// </summary>
        private void setContextMenu()
        {
            int bCount = 0;
            try
            {
                if (this.xtlExplorer.Selection != null && this.xtlExplorer.Selection.Count > 0)
                {
                    if (this.xtlExplorer.Selection[0]["OBJECT"] != null && this.xtlExplorer.Selection[0]["OBJECT"].ToString().Length > 0)
                    {
                        // Personal folder nodes get cmnuPersonalFolder, or no menu at all when
                        // blShowPersonalFolderOnly is set. Every other object type gets
                        // cmnuProject.
                        if (Enumerators.Objects.PersonalFolder == (Enumerators.Objects)Convert.ToInt32(this.xtlExplorer.Selection[0]["OBJECT"].ToString()))
                        {
                            if (this.oTools.blShowPersonalFolderOnly)
                            {
                                this.xtlExplorer.ContextMenuStrip = null;
                            }
                            else
                            {
                                this.xtlExplorer.ContextMenuStrip = this.cmnuPersonalFolder;
                                // The cmnuProjs.Opening handler is detached here and reattached in
                                // finally only when bCount is 1, that is, only after this detach.
                                // If it was attached at most once before, it ends up attached
                                // exactly once, even when an exception occurs in between.
                                this.cmnuProjs.Opening -= new System.ComponentModel.CancelEventHandler(this.cmnuProjs_Opening);
                                bCount = 1;
                            }
                            
                            // isFromPersonalFolder is cleared whenever a personal folder node is
                            // handled, whichever menu was chosen.
                            isFromPersonalFolder = false;
                        }
                        else
                        {
                            this.xtlExplorer.ContextMenuStrip = this.cmnuProject;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
            }
            finally
            {
                if(bCount==1)
                    this.cmnuProjs.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuProjs_Opening);
            }
        }
        
        /// <summary>
        /// The toolbar item and the nav-bar link share SendNotification, so both behave the same.
        /// </summary>
        private void tsmSendNotification_Click(object sender, System.EventArgs e)
        {
            SendNotification();
        }

        private void nbiObjDocSendNotification_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            SendNotification();
        }

        /// <summary>
        /// Sends workflow notifications for the selected grid rows, with one item and multiple
        /// items handled by different workflow calls.
        /// </summary>
        private void SendNotification()
        {
            string[] strSQLQuery = new string[1];
            int iObjectType = 0;
            try
            {
                GridView oGridViewExplorerView = this.gcObjets.DefaultView as GridView;
                DataRow dr = null;
                DataSet oDataSet = new DataSet();
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                string sErrorMSG = string.Empty;

                int iLevelNo = -1;
                int iSelectedItemID = -1;
                int iOrderID = -1;
                int iGenoKey = -1;

                // iToMaintainRampView is 1 only while this runs; finally sets it back to 0 even
                // after an early return or an error.
                iToMaintainRampView = 1;

                if (oGridViewExplorerView.SelectedRowsCount == 0)
                {
                    MsgBox.Show(WMsg.MsgManager.GetMessage("M_2587"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // For a single row, a notification goes out only when LEVEL_NUMBER is -999 and the
                // DOC_INFO query returned 1. Other levels, and a failed query, send nothing and
                // show no message.
                if (oGridViewExplorerView.SelectedRowsCount == 1)
                {
                    dr = oGridViewExplorerView.GetDataRow(oGridViewExplorerView.GetSelectedRows()[0]);
                    int.TryParse(dr["LEVEL_NUMBER"].ToString(), out iLevelNo);
                    int.TryParse(dr["ITEM_ID"].ToString(), out iSelectedItemID);
                    strSQLQuery[0] = " *,SELECT GENO_KEY,ORDER_ID FROM DOC_INFO WHERE IDOC_ID = " + iSelectedItemID + "";
                    iRet = oTools.GetData(oTools.Native, strSQLQuery, ref oDataSet, ref sErrorMSG);
                    if (iLevelNo == -999 && oDataSet != null && iRet == 1)
                    {
                        // When DOC_INFO returns several rows, the last one decides GENO_KEY and
                        // ORDER_ID. An empty ORDER_ID leaves -1 for the order.
                        foreach (DataRow dr2 in oDataSet.Tables[0].Rows)
                        {
                            iGenoKey = System.Convert.ToInt32(dr2["GENO_KEY"].ToString());
                            if (dr2["ORDER_ID"].ToString() != string.Empty)
                                iOrderID = System.Convert.ToInt32(dr2["ORDER_ID"].ToString());
                        }
                        oWorkFlow.SendNotification(iOrderID, iGenoKey, iSelectedItemID, (Shared.NucleusEnumerators.Nucleus_Objects)0);
                    }
                }
                else if (oGridViewExplorerView.SelectedRowsCount > 1)
                {
                    string strItemid = string.Empty;
                    string strorderid = string.Empty;
                    string strgenokey = string.Empty;
                    // For several rows the ITEM_IDs are joined, for example "12,15,20". Unlike the
                    // single-row case, a failed query here throws.
                    for (int i = 0; i < oGridViewExplorerView.SelectedRowsCount; i++)
                    {
                        dr = oGridViewExplorerView.GetDataRow(oGridViewExplorerView.GetSelectedRows()[i]);
                        if (strItemid.Length == 0)
                            strItemid = dr["ITEM_ID"].ToString();
                        else
                            strItemid = strItemid + "," + dr["ITEM_ID"].ToString();
                    }
                    strSQLQuery[0] = " *,SELECT GENO_KEY,ORDER_ID FROM DOC_INFO WHERE IDOC_ID in (" + strItemid + ")";
                    if (oTools.GetData(oTools.Native, strSQLQuery, ref oDataSet, ref sErrorMSG) < 1)
                        throw new ApplicationException(sErrorMSG);

                    if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        // GENO_KEY is collected from every returned row, but ORDER_ID only from
                        // rows where it is not empty, so the two lists can differ in length (for
                        // example genokeys "3,4" with orderids "9").
                        foreach (DataRow dr2 in oDataSet.Tables[0].Rows)
                        {
                            if (strgenokey.Length == 0)
                                strgenokey = dr2["GENO_KEY"].ToString();
                            else
                                strgenokey = strgenokey + "," + dr2["GENO_KEY"].ToString();

                            if (dr2["ORDER_ID"].ToString() != string.Empty)
                            {
                                if (strorderid.Length == 0)
                                    strorderid = dr2["ORDER_ID"].ToString();
                                else
                                    strorderid = strorderid + "," + dr2["ORDER_ID"].ToString();
                            }
                        }

                        oWorkFlow.SendNotificationMultiple(strorderid, strgenokey, strItemid, (Shared.NucleusEnumerators.Nucleus_Objects)0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown but not logged here.
                MsgBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iToMaintainRampView = 0;
            }
        }
                
        private void tsmTransCreateFrom_Click(object sender, System.EventArgs e)
        {
            TranmittalOrSubMittalCreateFrom();
        }

        /// <summary>
        /// Opens the transmittal or submittal in the selected row. Exactly one row must be selected
        /// when iViewStyle is 1, 6 or 7. For other styles iItemID stays 0 and nothing opens.
        /// </summary>
        private void TranmittalOrSubMittalCreateFrom()
        {
            CSecurity oSecurity = null;
            bool blSecurity = false;
            string strTransSecurity = string.Empty;
            GridView oGridViewExplorerView = this.gcObjets.DefaultView as GridView;
            DataRow dr = null;
            int iItemID = 0;
            int iObjectType = 0;
            try
            {
                if (!(iViewStyle != 1 && iViewStyle != 7) || iViewStyle == 6)
                {
                    if (oGridViewExplorerView.SelectedRowsCount == 0)
                    {
                        MsgBox.Show(WMsg.MsgManager.GetMessage("M_2766"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (oGridViewExplorerView.SelectedRowsCount > 1)
                    {
                        MsgBox.Show(WMsg.MsgManager.GetMessage("M_2871"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        dr = oGridViewExplorerView.GetDataRow(oGridViewExplorerView.GetSelectedRows()[0]);
                        if (dr != null)
                        {
                            int.TryParse(dr["ITEM_ID"].ToString(), out iItemID);
                            int.TryParse(dr["OBJECT"].ToString(), out iObjectType);
                        }
                    }
                }

                // Opening a transmittal needs view permission from SM_CheckSecurity. A submittal
                // opens without a check in this method.
                if (iItemID > 0 && iObjectType == (int)Shared.NucleusEnumerators.Nucleus_Objects.Transmittal)
                {
                    oSecurity = new CSecurity(ref this.oTools);

                    blSecurity = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Transmittal, -1, this.oTools.LoginName, CSecurity.SecurityAccess.SECURITY_VIEW, ref strTransSecurity);

                    // A failed check blocks access; its message is shown when there is one.
                    if (!blSecurity)
                    {
                        if (strTransSecurity != string.Empty)
                            MsgBox.Show(strTransSecurity, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The cursor is reset before the early return so a denied check does not
                        // leave a busy cursor.
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        return;
                    }

                    oTools.oIShowObj.ShowTransmittal(iItemID, true);
                }
                else if (iItemID > 0 && iObjectType == (int)Shared.NucleusEnumerators.Nucleus_Objects.Submittal)
                {
                    oTools.oIShowObj.ShowDocSubmittal(iItemID, 2);
                }
            }
            catch (Exception ex)
            {
                // An exception with an empty message is logged but not shown.
                if (ex.Message.Length > 0)
                    MsgBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
            }
            finally
            {
                oSecurity = null;
            }
        }

        private void tsmSearchTrans_Click(object sender, System.EventArgs e)
        {
            SearchTransmittal();
        }

        /// <summary>
        /// Opens the transmittal search through CommomSearch.Get_Transmittal, passing this form's
        /// MdiParent and starting from a null DataSet.
        /// </summary>
        private void SearchTransmittal()
        {
            Search.CommomSearch oSearch = null;
            string sErrorMSg = string.Empty;

            try
            {
                oSearch = new Search.CommomSearch(ref oTools);
                DataSet oTempDS = null;
                oSearch.Get_Transmittal(ref oTempDS, MdiParent, ref sErrorMSg);
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MsgBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
            }
            finally
            {
                oSearch = null;
            }
        }

        /// <summary>
        /// Feeds the pivot chart: for cell items a string value is replaced by 0 so the chart gets
        /// a number, and other item types are passed through unchanged.
        /// </summary>
        private void pgvObjects_CustomChartDataSourceData(object sender, DevExpress.XtraPivotGrid.PivotCustomChartDataSourceDataEventArgs e)
        {
            try
            {
                if (e.ItemType != DevExpress.XtraPivotGrid.PivotChartItemType.CellItem)
                    return;
                else if (e.Value is string)
                    e.Value = 0;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// The nav-bar report links only delegate to ShowReport and ShowCustomReport.
        /// </summary>
        private void nbiAdminReports_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowReport();
        }

        private void nbiCustomReport_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowCustomReport();
        }
        #endregion - Methods Ends -
    }
}
