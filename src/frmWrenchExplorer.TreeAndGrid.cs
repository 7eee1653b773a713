// frmWrenchExplorer's missing core: loading, the tree of levels, the grid of the focused node's
// objects (through FrameworkTools and the gateway), paging, browse history, the address bar,
// views and layouts, and the tree and grid events that the designer code wires.
namespace WelleRa
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraGrid.Views.Grid;
    using Shared;
    using WMsg;

    public partial class frmWrenchExplorer
    {
        /// <summary>Rows of one page of the grid.</summary>
        private const int PAGE_ROWS = 500;

        #region Database helpers for the explorer's own queries

        /// <summary>Runs one SELECT with @p0, @p1, ... bound, through Tools' data calls.</summary>
        private DataTable Qry(string sSql, params object[] aValues)
        {
            return DlgDb.Query(oTools, sSql, aValues);
        }

        /// <summary>Runs one statement with @p0, @p1, ... bound; returns the rows affected.</summary>
        private int Exec(string sSql, params object[] aValues)
        {
            return DlgDb.Execute(oTools, sSql, aValues);
        }

        /// <summary>The grid row the user works on (the first selected, else the focused one), or null.</summary>
        private DataRow SelectedGridRow()
        {
            GridView oView = gcObjets.DefaultView as GridView;
            if (oView == null) return null;
            if (oView.SelectedRowsCount > 0) return oView.GetDataRow(oView.GetSelectedRows()[0]);
            return oView.FocusedRowHandle >= 0 ? oView.GetDataRow(oView.FocusedRowHandle) : null;
        }

        /// <summary>An int column of the focused tree node, or -1.</summary>
        private int NodeInt(string sColumn)
        {
            if (xtlExplorer.Selection.Count == 0) return -1;
            return oTools.ConvertToInt(xtlExplorer.Selection[0][sColumn].ToString());
        }

        #endregion

        #region Load

        /// <summary>
        /// Form load: localises the texts, records the menus for the menu configurator (objAll holds
        /// every item of cmnuProjs, objCmnu the document part), loads the file icons, and runs the
        /// full load at once unless the caller asked for it at the first activation (_LoadType 0).
        /// </summary>
        private void frmWrenchExplorer_Load(object sender, EventArgs e)
        {
            try
            {
                Localise();
                objAll = new object[cmnuProjs.Items.Count];
                for (int i = 0; i < cmnuProjs.Items.Count; i++) objAll[i] = cmnuProjs.Items[i];
                CreateMenuObject(Enumerators.ConfigureDetail.DocMenu);
                CreateMenuObject(Enumerators.ConfigureDetail.TaskMenu);
                FillImageList();
                LoadRecentIcons();
                // The bullet that marks the current view in the view menu.
                oBullet = new Bitmap(16, 16);
                using (Graphics oGraphics = Graphics.FromImage(oBullet))
                {
                    oGraphics.FillEllipse(Brushes.Black, 5, 5, 6, 6);
                }
                tsPageBar.Visible = false;
                tsBack.Enabled = false;
                tsForeward.Enabled = false;
                // Modules ask the explorer to refresh through UIOperations.ExplorerViewOperations.
                UIOperations.EO_ExplorerViewOperations += ExplorerViewOperations;
                Disposed += new EventHandler(frmWrenchExplorer_Disposed);
                if (_LoadType != 0 && _LoadType != 1)
                {
                    ExplorerFormLoad();
                    _LoadType = 2;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWrenchExplorer_Load", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>The explorer is gone: modules no longer ask it to refresh.</summary>
        private void frmWrenchExplorer_Disposed(object sender, EventArgs e)
        {
            UIOperations.EO_ExplorerViewOperations -= ExplorerViewOperations;
        }

        /// <summary>
        /// The full load: the user's details, the view style, the tree of levels, security of the
        /// log reports, the navigation items, the recent items and the welcome flag; then focuses
        /// My Desktop so that the grid shows its content.
        /// </summary>
        private void ExplorerFormLoad()
        {
            string sView = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Loading explorer...");
                SetUserInformation();
                SetExplorerView(sView);
                iRefreshCallFromLoad = 0;
                FillExplorerTree();
                CheckSecurity();
                EnableNavbarMenu();
                SetDisplaySettings();
                LoadRecentItems();
                DataTable oDtWelcome = Qry("SELECT HIDE_WELCOME_SCREEN FROM USER_MSTR WHERE LOGIN_NAME = @p0", oTools.LoginName);
                iShowWelcomeWindow = (oDtWelcome.Rows.Count > 0 && oTools.ConvertToInt(oDtWelcome.Rows[0][0].ToString()) == 1) ? 0 : 1;
                iRefreshCallFromLoad = 1;
                if (xtlExplorer.Nodes.Count > 0)
                {
                    xtlExplorer.Nodes[0].Expanded = true;
                    xtlExplorer.FocusedNode = xtlExplorer.Nodes[0];
                    xtlExplorer.Nodes[0].Selected = true;
                }
                isFromLoad = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ExplorerFormLoad", this.Name, "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Shows the logged-on user, the server and the logon time in the header.</summary>
        public void SetUserInformation()
        {
            try
            {
                lblUserName.Text = oTools.UserName + " (" + oTools.LoginName + ")";
                lblServerName.Text = oTools.LogOnServerName;
                lblLoginDate.Text = DateTime.Now.ToString("dd-MMM-yyyy HH:mm");
                TtpPublicIp.SetToolTip(lblServerName, oTools.ServerURL);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the user's display settings: the grid's colours follow the system colours, and
        /// "always show content" is the user's saved choice (USER_MSTR.EXPLORER_SHOWCONTENT).
        /// </summary>
        private void SetDisplaySettings()
        {
            try
            {
                iRet = oTools.changeColour(this, gvObjects, ref sErr);
                DataTable oDtShowContent = Qry("SELECT ISNULL(EXPLORER_SHOWCONTENT, 0) FROM USER_MSTR WHERE LOGIN_NAME = @p0", oTools.LoginName);
                chkAlwaysContent.CheckedChanged -= new EventHandler(chkAlwaysContent_CheckedChanged);
                chkAlwaysContent.Checked = oDtShowContent.Rows.Count > 0 && oTools.ConvertToInt(oDtShowContent.Rows[0][0].ToString()) == 1;
                chkAlwaysContent.CheckedChanged += new EventHandler(chkAlwaysContent_CheckedChanged);
                bShowContents = chkAlwaysContent.Checked;
                // The "show content" link lies over the (empty) grid, as HideContent puts it.
                lblShowContent.BringToFront();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetDisplaySettings", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>Copies the file types the session knows and builds an icon for each (16 and 32 pixels).</summary>
        private void FillImageList()
        {
            objAListIcon = new ArrayList(oTools.objAListIcon ?? new ArrayList());
            if (!objAListIcon.Contains(".UNKNOWN")) objAListIcon.Add(".UNKNOWN");
            objIconArray = new object[1, objAListIcon.Count, 4];
            if (imgIcons16 == null) imgIcons16 = new ImageList();
            if (imgIcons32 == null) imgIcons32 = new ImageList();
            if (imgPFIcons16 == null) imgPFIcons16 = new ImageList();
            if (imgPFIcons32 == null) imgPFIcons32 = new ImageList();
            imgIcons32.ImageSize = imgPFIcons32.ImageSize = new Size(32, 32);
            for (int i = 0; i < objAListIcon.Count; i++)
            {
                Icon oIcon = SystemIcons.WinLogo;
                for (int j = 0; j < 4; j++) objIconArray[0, i, j] = oIcon;
                string sKey = objAListIcon[i].ToString();
                imgIcons16.Images.Add(sKey, oIcon);
                imgIcons32.Images.Add(sKey, oIcon);
                imgPFIcons16.Images.Add(sKey, oIcon);
                imgPFIcons32.Images.Add(sKey, oIcon);
            }
        }

        #endregion

        #region Tree of levels

        /// <summary>
        /// Reads the tree from the database and binds it: oDsGenealogy holds the levels (table 0:
        /// GENEALOGY rows and the user's personal folders, table 1: the user's hidden modules,
        /// table 2: the user's shortcuts, table 3: the leaf level of each object type);
        /// oDsFolderList/oDtFolder hold the rows the tree shows (hidden modules left out).
        /// Personal folders (EXPLORER_FOLDER, OBJECT PersonalFolder) hang under the Smart Folders level
        /// (iPersonalFoderId: the GENEALOGY row of the personal-folders root).
        /// </summary>
        private void FillExplorerTree()
        {
            int iFocused = NodeInt("GENO_KEY");
            DataSet oDs = new DataSet();
            DataTable oDtLevels = Qry("SELECT G.GENO_KEY, G.PARENT_GENO_KEY, G.LEVEL_NUMBER, G.OBJECT, G.LEVEL_CODE, G.LEVEL_DESCRIPTION,"
                + " CASE WHEN ISNULL(G.LEVEL_DESCRIPTION, '') = '' THEN G.LEVEL_CODE ELSE G.LEVEL_DESCRIPTION END LVL_CODE_DISP_STRING,"
                + " G.OBJECT OBJECT_CATEGORY, 0 OBJECT_SUB_CATEGORY, G.GENEALOGY_STRING, G.GEN_STR_DISP_STYLE_CODE, ISNULL(D.CORR_SOURCE, 0) CORR_SOURCE,"
                + " 0 IS_P_FOLDER_ITEM, 0 CRITERIA_ID, 0 IS_PUBLISHED_FOLDER FROM GENEALOGY G LEFT JOIN DP_LEVEL_DOC D ON D.GENO_KEY = G.GENO_KEY"
                + " ORDER BY G.LEVEL_NUMBER, G.LEVEL_CODE");
            oDtLevels.TableName = "GENEALOGY";
            foreach (DataColumn oCol in oDtLevels.Columns) oCol.ReadOnly = false;
            // The levels also make the cached list of values (table "LOV") that remove and paste look up and keep in step.
            oDsLOVs = new DataSet();
            oDsLOVs.Tables.Add(oDtLevels.Copy());
            oDsLOVs.Tables[0].TableName = "LOV";
            DataRow[] oDrRoot = oDtLevels.Select("OBJECT IN (" + (int)Enumerators.Objects.PersonalFoldersRoot + ", " + (int)Enumerators.Objects.Personal_Folders
                + ", " + (int)Enumerators.Objects.PersonalFolder + ")");
            if (oDrRoot.Length > 0) iPersonalFoderId = oTools.ConvertToInt(oDrRoot[0]["GENO_KEY"].ToString());
            DataTable oDtPFolders = Qry("SELECT EF.FOLDER_ID, EF.PARENT_FOLDER_ID, EF.FOLDER_NAME, ISNULL(EF.FOLDER_TYPE, 0) FOLDER_TYPE,"
                + " ISNULL(EF.FOLDER_SUB_TYPE, 0) FOLDER_SUB_TYPE, ISNULL(EF.IS_PUBLISHED_FOLDER, 0) IS_PUBLISHED_FOLDER, ISNULL(EF.CRITERIA_ID, 0) CRITERIA_ID,"
                + " CASE WHEN EXISTS (SELECT 1 FROM EXPLORER_FOLDER EC WHERE EC.PARENT_FOLDER_ID = EF.FOLDER_ID) THEN 1 ELSE 0 END CHILD_EXISTS FROM EXPLORER_FOLDER EF"
                + " WHERE (EF.LOGIN_NAME = @p0 OR EF.FOLDER_ID IN (SELECT FOLDER_ID FROM PUBLISH_FOLDER_USER WHERE LOGIN_NAME = @p0))"
                + " AND EF.FOLDER_ID NOT IN (SELECT WS_FOLDER_ID FROM WS_HIDDEN_DETAILS WHERE LOGIN_NAME = @p0) ORDER BY EF.FOLDER_NAME", oTools.LoginName);
            oDsSmartFolderList = new DataSet();   // the folders with CHILD_EXISTS (publishPF: subfolders are published too)
            oDsSmartFolderList.Tables.Add(oDtPFolders);
            string sRootPath = oDrRoot.Length > 0 ? oDrRoot[0]["GEN_STR_DISP_STYLE_CODE"].ToString() : "Smart Folders";
            // A folder whose parent the user does not see (a published sub-folder) hangs under the root.
            Hashtable htVisible = new Hashtable();
            foreach (DataRow oDr in oDtPFolders.Rows) htVisible[oTools.ConvertToInt(oDr["FOLDER_ID"].ToString())] = true;
            foreach (DataRow oDr in oDtPFolders.Rows)
            {
                DataRow oDrNew = oDtLevels.NewRow();
                int iParent = oTools.ConvertToInt(oDr["PARENT_FOLDER_ID"].ToString());
                oDrNew["GENO_KEY"] = oDr["FOLDER_ID"];
                oDrNew["PARENT_GENO_KEY"] = iParent > 0 && htVisible.ContainsKey(iParent) ? iParent : iPersonalFoderId;
                oDrNew["LEVEL_NUMBER"] = -1;
                oDrNew["OBJECT"] = (int)Enumerators.Objects.PersonalFolder;
                oDrNew["LEVEL_CODE"] = oDrNew["LEVEL_DESCRIPTION"] = oDrNew["LVL_CODE_DISP_STRING"] = oDr["FOLDER_NAME"];
                oDrNew["OBJECT_CATEGORY"] = oDr["FOLDER_TYPE"];
                oDrNew["OBJECT_SUB_CATEGORY"] = oDr["FOLDER_SUB_TYPE"];
                oDrNew["IS_P_FOLDER_ITEM"] = 1;
                oDrNew["CRITERIA_ID"] = oDr["CRITERIA_ID"];
                oDrNew["IS_PUBLISHED_FOLDER"] = oDr["IS_PUBLISHED_FOLDER"];
                oDrNew["CORR_SOURCE"] = 0;
                oDtLevels.Rows.Add(oDrNew);
            }
            // The address of a personal folder is its parents' names under the Smart Folders level.
            foreach (DataRow oDr in oDtLevels.Select("IS_P_FOLDER_ITEM = 1"))
            {
                string sPath = oDr["LEVEL_DESCRIPTION"].ToString();
                int iParent = oTools.ConvertToInt(oDr["PARENT_GENO_KEY"].ToString());
                for (int iGuard = 0; iParent != iPersonalFoderId && iGuard < 64; iGuard++)
                {
                    DataRow[] oDrParent = oDtLevels.Select("IS_P_FOLDER_ITEM = 1 AND GENO_KEY = " + iParent);
                    if (oDrParent.Length == 0) break;
                    sPath = oDrParent[0]["LEVEL_DESCRIPTION"] + "-->" + sPath;
                    iParent = oTools.ConvertToInt(oDrParent[0]["PARENT_GENO_KEY"].ToString());
                }
                oDr["GEN_STR_DISP_STYLE_CODE"] = oDr["GENEALOGY_STRING"] = sRootPath + "-->" + sPath;
            }
            oDs.Tables.Add(oDtLevels);
            DataTable oDtHidden = Qry("SELECT MODULE_OBJ_TYPE FROM HIDDEN_EXPLORER_MODULES WHERE LOGIN_NAME = @p0", oTools.LoginName);
            oDtHidden.TableName = "HIDDEN_MODULES";
            oDs.Tables.Add(oDtHidden);
            DataTable oDtShortcuts = Qry("SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR, SHORTCUT_TYPE, OBJECT_NO, ISNULL(PROJECT_ENQUIRY, 0) PROJECT_ENQUIRY"
                + " FROM SHORTCUTS WHERE LOGIN_NAME = @p0", oTools.LoginName);
            oDtShortcuts.TableName = "SHORTCUTS";
            foreach (DataColumn oCol in oDtShortcuts.Columns) oCol.ReadOnly = false;
            oDs.Tables.Add(oDtShortcuts);
            // The personal folders (level -1) are the leaves of the personal-folder object, so a refresh refills a focused folder.
            DataTable oDtLeaf = Qry("SELECT OBJECT, MAX(LEVEL_NUMBER) LEAF_LEVEL FROM GENEALOGY WHERE OBJECT <> @p0 GROUP BY OBJECT UNION ALL SELECT @p0, -1", (int)Enumerators.Objects.PersonalFolder);
            oDtLeaf.TableName = "LEAF_LEVELS";
            oDs.Tables.Add(oDtLeaf);
            oDsGenealogy = oDs;

            // The tree shows every level except the modules the user hid (and their sub-levels).
            DataTable oDtTree = oDtLevels.Copy();
            foreach (DataRow oDrHidden in oDtHidden.Rows)
                foreach (DataRow oDr in oDtTree.Select("IS_P_FOLDER_ITEM = 0 AND PARENT_GENO_KEY = 1 AND OBJECT = " + oTools.ConvertToInt(oDrHidden[0].ToString())))
                    RemoveTreeBranch(oDtTree, oTools.ConvertToInt(oDr["GENO_KEY"].ToString()));
            oDtTree.AcceptChanges();
            // A personal folder's image index is its folder type (the type of object it holds) + 1, as the menus and inheritance read it.
            oDtTree.Columns.Add("IMAGE_INDEX", typeof(int), "IIF(IS_P_FOLDER_ITEM = 1, OBJECT_CATEGORY, OBJECT) + 1");
            oDsFolderList = new DataSet();
            oDsFolderList.Tables.Add(oDtTree);
            oDtFolder = oDtTree;

            xtlExplorer.KeyFieldName = "GENO_KEY";
            xtlExplorer.ParentFieldName = "PARENT_GENO_KEY";
            xtlExplorer.DataSource = oDtTree.DefaultView;
            ExpandXtlExplorerNodes();
            if (iFocused > 0)
            {
                TreeListNode oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iFocused);
                if (oNode != null) xtlExplorer.FocusedNode = oNode;
            }
        }

        /// <summary>Deletes a level and everything below it from the tree's table.</summary>
        private void RemoveTreeBranch(DataTable oDtTree, int iGenoKey)
        {
            foreach (DataRow oDr in oDtTree.Select("PARENT_GENO_KEY = " + iGenoKey))
                RemoveTreeBranch(oDtTree, oTools.ConvertToInt(oDr["GENO_KEY"].ToString()));
            foreach (DataRow oDr in oDtTree.Select("GENO_KEY = " + iGenoKey)) oDr.Delete();
        }

        /// <summary>True when the level is a recycle bin (OBJECT_CATEGORY of the Recycle kind).</summary>
        private bool IsRecycleBinType(int iGenoKey)
        {
            if (oDsFolderList == null || oDsFolderList.Tables.Count == 0) return false;
            DataRow[] oDrLevel = oDsFolderList.Tables[0].Select("GENO_KEY = " + iGenoKey);
            return oDrLevel.Length > 0 && (oTools.ConvertToInt(oDrLevel[0]["OBJECT"].ToString()) == (int)Enumerators.Objects.Recycle
                || oTools.ConvertToInt(oDrLevel[0]["OBJECT_CATEGORY"].ToString()) == (int)Enumerators.Objects.Recycle);
        }

        /// <summary>0 when the level has no child levels (it holds objects), 1 when it has, -1 on failure.</summary>
        private int CheckChildLevelExists(int iGenoKey, ref string sReturn)
        {
            try
            {
                DataTable oDtCount = Qry("SELECT COUNT(1) FROM GENEALOGY WHERE PARENT_GENO_KEY = @p0", iGenoKey);
                int iCount = oTools.ConvertToInt(oDtCount.Rows[0][0].ToString());
                sReturn = iCount.ToString();
                return iCount > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Collects the focused node for the "new item" screens: iFolderID is the personal folder
        /// (or -1), iGeno_Key the level, and oDsGenealogySearch its genealogy row.
        /// </summary>
        private void FetchGenealogyInfo2Search_New()
        {
            iFolderID = -1;
            iGeno_Key = NodeInt("GENO_KEY");
            if (NodeInt("IS_P_FOLDER_ITEM") == 1) iFolderID = iGeno_Key;
            oDsGenealogySearch = new DataSet();
            if (oDsGenealogy.Tables.Count > 0)
            {
                DataTable oDtLevel = oDsGenealogy.Tables[0].Clone();
                foreach (DataRow oDr in oDsGenealogy.Tables[0].Select("GENO_KEY = " + iGeno_Key)) oDtLevel.ImportRow(oDr);
                oDsGenealogySearch.Tables.Add(oDtLevel);
            }
        }

        /// <summary>
        /// The document level a document is added to when the user adds from the generic document
        /// root: the level the user last added a document to (cached per user in
        /// ExplorerCache.xml by SaveUserCacheSettings(2)), else the first document leaf level.
        /// </summary>
        private void GetGeneologyCachedOperationOnAdd(ref int iDCID)
        {
            try
            {
                string sValue = string.Empty, sErrCache = string.Empty;
                Manager.ReadData("EXPLORER_CACHE", "CACHE_2", ref sValue, ExplorerCacheFile(), ref sErrCache);
                iDCID = oTools.ConvertToInt(sValue);
                if ((iDCID <= 0 || oDsGenealogy.Tables[0].Select("GENO_KEY = " + iDCID).Length == 0) && oDsGenealogy.Tables.Count > 3)
                {
                    iDCID = -1;
                    DataRow[] oDrLeaf = oDsGenealogy.Tables[3].Select("OBJECT = " + (int)Enumerators.Objects.Document);
                    if (oDrLeaf.Length > 0)
                    {
                        DataRow[] oDrDoc = oDsGenealogy.Tables[0].Select("OBJECT = " + (int)Enumerators.Objects.Document + " AND LEVEL_NUMBER = " + oDrLeaf[0]["LEAF_LEVEL"]);
                        if (oDrDoc.Length > 0) iDCID = oTools.ConvertToInt(oDrDoc[0]["GENO_KEY"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetGeneologyCachedOperationOnAdd", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>The user's explorer cache file (in the user's application-data folder).</summary>
        private string ExplorerCacheFile()
        {
            return Path.Combine(oTools.LocalUserAppDataPath, "ExplorerCache_" + oTools.LoginName + ".xml");
        }

        /// <summary>
        /// Remembers a user's choice in the explorer cache (iCacheType 2: the level of the last
        /// document add, taken from the focused node).
        /// </summary>
        private void SaveUserCacheSettings(int iCacheType)
        {
            try
            {
                string sErrCache = string.Empty;
                int iValue = NodeInt("GENO_KEY");
                if (iValue > 0) Manager.WriteData("EXPLORER_CACHE", "CACHE_" + iCacheType, iValue.ToString(), ExplorerCacheFile(), ref sErrCache);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SaveUserCacheSettings", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>Re-reads the levels after the level configurator changed them, keeping the focused node.</summary>
        private void DisplayGenealogyDetails()
        {
            FillExplorerTree();
            TreeListNode oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", this.sGenoKey);
            if (oNode != null) xtlExplorer.FocusedNode = oNode;
            ShowAddress();
        }

        /// <summary>
        /// Renames the focused level (F2 or "Rename" on the tree): asks for the new description,
        /// checks that the user may manage levels, saves it to GENEALOGY and re-reads the tree.
        /// </summary>
        private void EditGenealogy()
        {
            try
            {
                if (xtlExplorer.Selection.Count == 0 || NodeInt("LEVEL_NUMBER") < 0) return;
                WSecurity.Tools oWSsecur = new WSecurity.Tools(ref oTools);
                int nReturn = oWSsecur.GetAdminAccess(oTools.LoginName, ref sFillErr);
                if ((nReturn == -1 || nReturn == 0) && !CheckManageSecurity())
                    throw new Exception(MsgManager.GetMessage("M_9164"));
                this.sGenoKey = NodeInt("GENO_KEY");
                sFolderNameOld = xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString();
                Utilities.frmInputBox objInput = new Utilities.frmInputBox(ref oTools, true);
                objInput.lblPrompt.Text = "New description of " + xtlExplorer.Selection[0]["LEVEL_CODE"];
                objInput.Text = tsmRenameGenealogy.Text;
                objInput.PropInputText = sFolderNameOld;
                objInput.StartPosition = FormStartPosition.CenterScreen;
                objInput.ShowDialog();
                string sNewName = (string)objInput.PropInputText;
                if (string.IsNullOrEmpty(sNewName) || sNewName.Trim() == sFolderNameOld) return;
                Exec("UPDATE GENEALOGY SET LEVEL_DESCRIPTION = @p0 WHERE GENO_KEY = @p1", sNewName.Trim(), this.sGenoKey);
                // The level's path strings (and its sub-levels') carry the description too.
                DataTable oDtPattern = Qry("SELECT GEN_STR_DISP_PATTERN FROM GENEALOGY_VIEW_SETTINGS WHERE OBJECT = @p0", NodeInt("OBJECT"));
                int iPattern = oDtPattern.Rows.Count > 0 ? oTools.ConvertToInt(oDtPattern.Rows[0][0].ToString()) : 0;
                Exec("EXEC UPDATE_OBJ_GENO_STR @p0, @p1, @p2", NodeInt("OBJECT"), this.sGenoKey, Math.Max(iPattern, 0));
                CachDirty();
                DisplayGenealogyDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Grid of the focused node

        /// <summary>
        /// Fills the grid for a level. A level that has child levels shows them (and, on My Desktop,
        /// the user's shortcuts) as rows of LEVEL_NUMBER -1; a leaf level shows its objects through
        /// FillLeafLevelObjects (the gateway), in the view iViewID; then the page bar is set up.
        /// </summary>
        private void FillGridNew(int iGenoKey, int iViewID)
        {
            int iCriteriaID = 0;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                iGeno_Key = iGenoKey;
                oObjectValue = (Enumerators.Objects)NodeInt("OBJECT");
                CurrentPage = 1;
                NoofPages = 1;
                if (oDsFolderList == null || oDsFolderList.Tables.Count == 0) return;
                DataRow[] oDrChildren = oDsFolderList.Tables[0].Select("PARENT_GENO_KEY = " + iGenoKey, "LEVEL_CODE");
                if (oDrChildren.Length > 0 && NodeInt("IS_P_FOLDER_ITEM") != 1)
                {
                    DataTable oDtFolders = new DataTable("FOLDERS");
                    oDtFolders.Columns.Add("ITEM_ID", typeof(int));
                    oDtFolders.Columns.Add("ITEM_NO", typeof(string));
                    oDtFolders.Columns.Add("ITEM_DESCR", typeof(string));
                    oDtFolders.Columns.Add("OBJECT", typeof(int));
                    oDtFolders.Columns.Add("LEVEL_NUMBER", typeof(int));
                    oDtFolders.Columns.Add("SHORTCUT", typeof(int));
                    oDtFolders.Columns.Add("SHORTCUT_TYPE", typeof(int));
                    oDtFolders.Columns.Add("OBJECT_NO", typeof(string));
                    oDtFolders.Columns.Add("PROJECT_ENQUIRY", typeof(int));
                    oDtFolders.Columns.Add("ROWNUM", typeof(int));
                    foreach (DataRow oDr in oDrChildren)
                        oDtFolders.Rows.Add(oDr["GENO_KEY"], oDr["LEVEL_CODE"], oDr["LVL_CODE_DISP_STRING"], oDr["OBJECT"], -1, 0, 0, oDr["LEVEL_CODE"], 0, oDtFolders.Rows.Count + 1);
                    if (iGenoKey == 1 && oDsGenealogy.Tables.Count > 2)
                        foreach (DataRow oDr in oDsGenealogy.Tables[2].Rows)
                            oDtFolders.Rows.Add(oDr["OBJECT_ID"], oDr["OBJECT_NO"], oDr["SHORTCUT_NAME"], oDr["OBJECT"], -999, 1, oDr["SHORTCUT_TYPE"], oDr["OBJECT_NO"], oDr["PROJECT_ENQUIRY"], oDtFolders.Rows.Count + 1);
                    oDtFolders.Columns.Add("IMAGE_INDEX", typeof(int), "OBJECT + 1");
                    oDtFolders.Columns.Add("OBJECT_KEY", typeof(int), "-999");
                    bIsLastSetLeafLeval = false;
                    iLastSelObject = iLastSelObjType = iLastSelObjSubtype = iLastCriteriaID = iLastCorrSource = -1;
                    oDsObjectItems = new DataSet();
                    oDsObjectItems.Tables.Add(oDtFolders);
                    gvObjects.ActiveFilterString = null;
                    gvObjects.Columns.Clear();
                    gcObjets.DataSource = oDtFolders.DefaultView;
                    if (gvObjects.Columns.Count == 0) gvObjects.PopulateColumns();
                    foreach (string sCol in new string[] { "ITEM_ID", "OBJECT", "LEVEL_NUMBER", "SHORTCUT", "SHORTCUT_TYPE", "OBJECT_NO", "PROJECT_ENQUIRY", "ROWNUM", "IMAGE_INDEX", "OBJECT_KEY" })
                        if (gvObjects.Columns[sCol] != null) gvObjects.Columns[sCol].Visible = false;
                    if (gvObjects.Columns["ITEM_NO"] != null) gvObjects.Columns["ITEM_NO"].Caption = "Name";
                    if (gvObjects.Columns["ITEM_DESCR"] != null) gvObjects.Columns["ITEM_DESCR"].Caption = "Description";
                    lblShowContent.Visible = false;
                    ShowAddress();
                }
                else
                {
                    // The custom characteristics of the level's objects go with every page fetched.
                    string sCustomJoins = string.Empty;
                    sCustomCharFieldsDoc = string.Empty;
                    sFilterconditionDoc = string.Empty;
                    if (ReadCustomeChar(ref sCustomCharFieldsDoc, ref sCustomJoins, ref sErr) != 1) sCustomCharFieldsDoc = string.Empty;
                    // The previous level's rows go first, so that a level without a list shows none.
                    gcObjets.DataSource = null;
                    FillLeafLevelObjects(iGenoKey, ref iCriteriaID, iViewID);
                    iPFCriteriaID = iCriteriaID;
                    sFieldListDoc = string.Empty;
                    GetVisibleColumns(ref sFieldListDoc, iLastSelObjType, iLastSelObjSubtype, iLastSelObject);
                    // A page fetched later (paging, the refresh after a new reply) carries the columns the menus read, as the first fill does.
                    CheckMandatoryColsAvailability(iLastSelObjType, iLastSelObjSubtype, iLastCriteriaID, ref sFieldListDoc);
                    TotalRecords = (oDsObjectItems != null && oDsObjectItems.Tables.Count > 0) ? oDsObjectItems.Tables[0].Rows.Count : 0;
                    NoofPages = Math.Max(1, (TotalRecords + PAGE_ROWS - 1) / PAGE_ROWS);
                    if (NoofPages > 1 && NodeInt("IS_P_FOLDER_ITEM") != 1) FetchPageDetails();
                }
                // A level (or personal folder) of tasks gets the task menu (cmnuTask), any other the grid's own menu.
                gcObjets.ContextMenuStrip = iLastSelObjType == (int)Enumerators.Objects.Task ? cmnuTask : cmnuProjs;
                SetPageBar();
                ShowItemCount();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillGridNew", this.Name, "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Shows the page bar when there is more than one page, with one entry per page.</summary>
        private void SetPageBar()
        {
            this.tscPage.SelectedIndexChanged -= new EventHandler(this.tscPage_SelectedIndexChanged);
            tscPage.Items.Clear();
            for (int i = 1; i <= NoofPages; i++) tscPage.Items.Add(i.ToString());
            if (tscPage.Items.Count > 0) tscPage.SelectedIndex = Math.Min(CurrentPage, NoofPages) - 1;
            this.tscPage.SelectedIndexChanged += new EventHandler(this.tscPage_SelectedIndexChanged);
            tsPageBar.Visible = NoofPages > 1;
            tsbFirst.Enabled = tsbPrevious.Enabled = CurrentPage > 1;
            tsbNext.Enabled = tsbLast.Enabled = CurrentPage < NoofPages;
        }

        /// <summary>
        /// Fetches page CurrentPage of the focused leaf level through the gateway (page size
        /// PAGE_ROWS, the grid's visible columns and those the explorer's menus need) and shows it; the total count sets NoofPages.
        /// A level with child levels, or a personal folder, is simply refilled.
        /// </summary>
        private void FetchPageDetails()
        {
            DataSet oDsPage = new DataSet();
            int iPageRows = PAGE_ROWS;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (iGeno_Key <= 0) iGeno_Key = NodeInt("GENO_KEY");
                if (iGeno_Key <= 0) return;
                if (oDsFolderList.Tables[0].Select("PARENT_GENO_KEY = " + iGeno_Key).Length > 0 || !bIsLastSetLeafLeval || NodeInt("IS_P_FOLDER_ITEM") == 1)
                {
                    FillGridNew(iGeno_Key, 0);
                    return;
                }
                if (sFieldListDoc.Length == 0)
                {
                    GetVisibleColumns(ref sFieldListDoc, iLastSelObjType, iLastSelObjSubtype, iLastSelObject);
                    CheckMandatoryColsAvailability(iLastSelObjType, iLastSelObjSubtype, iLastCriteriaID, ref sFieldListDoc);
                }
                FrameworkTools oFramework = new FrameworkTools(ref oTools);
                iRet = oFramework.GetExplorerObjectDetailsNucleusPageWise(CurrentPage, iGeno_Key, oObjectType, sFilterconditionDoc, ref sFieldListDoc,
                    iViewStyle, ref iPageRows, sCustomCharFieldsDoc, ref oDsPage, ref sErr, 1);
                if (iRet < 0) throw new ApplicationException(sErr);
                if (oDsPage.Tables.Count == 0) return;
                if (oDsPage.Tables.Count > 1 && oDsPage.Tables[1].Rows.Count > 0 && oDsPage.Tables[1].Columns.Contains("TOTAL_COUNT"))
                {
                    TotalRecords = oTools.ConvertToInt(oDsPage.Tables[1].Rows[0]["TOTAL_COUNT"].ToString());
                    iTotalExplorerCount = TotalRecords;
                    NoofPages = Math.Max(1, (TotalRecords + PAGE_ROWS - 1) / PAGE_ROWS);
                }
                DataTable oDtPage = oDsPage.Tables[0].Copy();
                if (!oDtPage.Columns.Contains("IMAGE_INDEX") && oDtPage.Columns.Contains("OBJECT")) oDtPage.Columns.Add("IMAGE_INDEX", typeof(int), "OBJECT + 1");
                if (!oDtPage.Columns.Contains("ADDED_BY_USER")) oDtPage.Columns.Add("ADDED_BY_USER", typeof(int));
                oDsObjectItems = new DataSet();
                oDsObjectItems.Tables.Add(oDtPage);
                gcObjets.DataSource = oDtPage.DefaultView;
                SetPageBar();
                ShowItemCount();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Gives the grid's columns their captions from the fields the view knows (LOC texts), else the field name.</summary>
        private void SetColumnCaption(int iObjType, int iObjSubType, int iCorrSource, int iGenoKey, int iCriteriaID, bool bIsPF)
        {
            string sColumnNames = string.Empty, sDateCols = string.Empty;
            ColumnList(iObjType, iObjSubType, iCriteriaID, iCorrSource, bIsPF, ref sColumnNames, ref sDateCols);
            DataTable oDtCaptions = ViewFields(iObjType, iObjSubType, iCorrSource, bIsPF);
            for (int i = 0; i < gvObjects.Columns.Count; i++)
            {
                DevExpress.XtraGrid.Columns.GridColumn oCol = gvObjects.Columns[i];
                DataRow[] oDrCaption = oDtCaptions.Select("FIELD_NAME = '" + oTools.CompileSQL(oCol.FieldName) + "'");
                if (oDrCaption.Length > 0 && oDrCaption[0]["CAPTION"].ToString().Length > 0) oCol.Caption = oDrCaption[0]["CAPTION"].ToString();
                else if (string.IsNullOrEmpty(oCol.Caption)) oCol.Caption = oCol.FieldName.Replace('_', ' ');
            }
        }

        /// <summary>
        /// The columns an object type can show (OBJECT_FIELD_MSTR of the type); sColumnNames gets
        /// them comma-separated, sDateFormatColumns the date ones. Correspondence fields only for
        /// correspondence levels.
        /// </summary>
        private void ColumnList(int iObjType, int iObjSubType, int iCriteriaID, int iCorrSource, bool bIsPF, ref string sColumnNames, ref string sDateFormatColumns)
        {
            sColumnNames = sDateFormatColumns = string.Empty;
            foreach (DataRow oDr in ViewFields(iObjType, iObjSubType, iCorrSource, bIsPF).Rows)
            {
                if (("," + sColumnNames + ",").Contains("," + oDr["FIELD_NAME"] + ",")) continue;
                sColumnNames += (sColumnNames.Length > 0 ? "," : "") + oDr["FIELD_NAME"];
                if (oDr["DATA_TYPE"].ToString().ToUpper().StartsWith("DATE"))
                    sDateFormatColumns += (sDateFormatColumns.Length > 0 ? "," : "") + oDr["FIELD_NAME"];
            }
        }

        /// <summary>The fields of an object type (see ColumnList), with their captions (FIELD_DESCRIPTION).</summary>
        private DataTable ViewFields(int iObjType, int iObjSubType, int iCorrSource, bool bIsPF)
        {
            return Qry("SELECT FIELD_NAME, CASE WHEN ISNULL(FIELD_DESCRIPTION, '') = '' THEN FIELD_NAME ELSE FIELD_DESCRIPTION END CAPTION,"
                + " ISNULL(DATA_TYPE, '') DATA_TYPE FROM OBJECT_FIELD_MSTR WHERE CUSTOMIZE_OBJECT = @p0 AND (@p1 = 1 OR ISNULL(IS_CORRESPONDENCE, 0) = 0)"
                + " ORDER BY FIELD_NAME", iObjType, iCorrSource > 0 ? 1 : 0);
        }

        /// <summary>
        /// Keeps in sQuery's field list only the columns the data table holds, so that a cached view
        /// asks for no field the object type lacks; the kept fields are cached for the level.
        /// </summary>
        private void ValidateExplorerColHeads(ref string sQuery, int iType, DataTable oDtData, int iGenoKey, int iObjType)
        {
            string sKept = string.Empty;
            foreach (string sField in sQuery.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (oDtData.Columns.Contains(sField.Trim().Trim('[', ']')))
                    sKept += (sKept.Length > 0 ? "," : "") + sField.Trim();
            sQuery = sKept;
            if (iType == 1)
            {
                iGenoKeyToCahe = iGenoKey;
                iObjectTypeToCache = iObjType;
                sFieldListDoc = sKept;
            }
        }

        /// <summary>Refreshes the rows the user has selected from the database and keeps the selection.</summary>
        private void RefreshSelectedItems()
        {
            IsRefreshCalledForSelectedItems = true;
            try
            {
                GridView oView = gcObjets.DefaultView as GridView;
                int[] aRows = oView.GetSelectedRows();
                SaveTemporaryLayout();
                FillGridNew(iGeno_Key > 0 ? iGeno_Key : NodeInt("GENO_KEY"), 0);
                LoadTemporaryLayout();
                oView.ClearSelection();
                foreach (int iRow in aRows) if (iRow < oView.RowCount) oView.SelectRow(iRow);
            }
            finally
            {
                IsRefreshCalledForSelectedItems = false;
            }
        }

        /// <summary>Saves the grid's layout to a temporary file so that a refill can restore it.</summary>
        private void SaveTemporaryLayout()
        {
            try
            {
                if (gcObjets.DataSource != null && gvObjects.Columns.Count > 0)
                    gvObjects.SaveLayoutToXml(Path.Combine(oTools.LocalUserAppDataPath, "ExplorerTempLayout.xml"));
            }
            catch
            {
            }
        }

        /// <summary>Restores the layout SaveTemporaryLayout saved, when the grid shows the same kind of objects.</summary>
        private void LoadTemporaryLayout()
        {
            try
            {
                string sFile = Path.Combine(oTools.LocalUserAppDataPath, "ExplorerTempLayout.xml");
                if (File.Exists(sFile) && gcObjets.DataSource != null && bIsLastSetLeafLeval)
                    gvObjects.RestoreLayoutFromXml(sFile);
            }
            catch
            {
            }
        }

        /// <summary>The first selected grid row; 1 when there is one, 0 (with a message) when none is selected.</summary>
        private int GetSelectedDatarow(ref DataRow oRow, ref string sErrMessage)
        {
            oRow = SelectedGridRow();
            if (oRow != null) return 1;
            sErrMessage = MsgManager.GetMessage("M_2815");
            return 0;
        }

        /// <summary>The details view: rows with column headers, grouping panel, multi-select.</summary>
        private void DetailsView()
        {
            gcObjets.MainView = gvObjects;
            gvObjects.OptionsView.ShowColumnHeaders = true;
            gvObjects.OptionsView.ShowGroupPanel = true;
            gvObjects.OptionsSelection.MultiSelect = true;
            tsmiDetails.Checked = true;
        }

        /// <summary>The "modified" view: the details view sorted by the last modification, newest first.</summary>
        private void ModifiedListView()
        {
            FillItemsArrangedByModify();
            tsmArrangeByModified.Checked = true;
            tsmArrangeByName.Checked = false;
        }

        /// <summary>Shows the view's name and icon on the view button.</summary>
        private void ToolStrip_ChangeImage(string sViewName)
        {
            toolStripDropDownButton2.Text = sViewName;
            toolStripDropDownButton2.ToolTipText = sViewName;
            if (sViewName == "Advanced View") toolStripDropDownButton2.Image = tsbAdvanced.Image;
            else if (sViewName == "Default View" || sViewName == tsmiDetails.Text) toolStripDropDownButton2.Image = tsmiDetails.Image;
            else toolStripDropDownButton2.Image = tsmiCustomView.Image;
        }

        #endregion

        #region Address bar and browse history

        /// <summary>Writes the focused node's path into the address bar and its name into the header (its icon repaints).</summary>
        private void ShowAddress()
        {
            if (xtlExplorer.Selection.Count == 0) return;
            string sPath = xtlExplorer.Selection[0]["GEN_STR_DISP_STYLE_CODE"].ToString();
            if (sPath.Length == 0) sPath = xtlExplorer.Selection[0]["LVL_CODE_DISP_STRING"].ToString();
            tsComboAddress.Text = sPath.Replace("-->", "\\");
            lblObject.Text = xtlExplorer.Selection[0]["LVL_CODE_DISP_STRING"].ToString();
            pctObjectIcon.Invalidate();
        }

        /// <summary>Shows the number of objects of the level in the header.</summary>
        private void ShowItemCount()
        {
            GridView oView = gcObjets.DefaultView as GridView;
            lblObjectCount.Text = (NoofPages > 1 ? TotalRecords : (oView != null ? oView.RowCount : 0)) + " Items";
        }

        /// <summary>
        /// Records the focused node in the browse history (oDsStoreHistory: SlNo, GENOKEY); a new
        /// visit after going back drops the forward entries.
        /// </summary>
        private void SaveBrowseHistory()
        {
            if (bIsBackButtonClicked || bIsForewardButtonClicked) return;
            if (oDsStoreHistory.Tables.Count == 0)
            {
                DataTable oDtNew = oDsStoreHistory.Tables.Add("HISTORY");
                oDtNew.Columns.Add("SlNo", typeof(int));
                oDtNew.Columns.Add("GENOKEY", typeof(int));
                oDtNew.Columns.Add("ADDRESS", typeof(string));
            }
            DataTable oDtHistory = oDsStoreHistory.Tables[0];
            foreach (DataRow oDr in oDtHistory.Select("SlNo > " + iCurrentSlNo)) oDr.Delete();
            oDtHistory.AcceptChanges();
            iCurrentSlNo = oDtHistory.Rows.Count + 1;
            oDtHistory.Rows.Add(iCurrentSlNo, NodeInt("GENO_KEY"), tsComboAddress.Text);
            iLastSlNo = iCurrentSlNo;
            tsBack.Enabled = iCurrentSlNo > 1;
            tsForeward.Enabled = false;
        }

        /// <summary>Empties the browse history (the tree changed under it).</summary>
        private void DeleteBrowseHistory()
        {
            oDsStoreHistory = new DataSet();
            iCurrentSlNo = iLastSlNo = 0;
            tsBack.Enabled = tsForeward.Enabled = false;
        }

        /// <summary>Goes to the history entry iSlNo; entries whose node no longer exists are skipped in direction iStep.</summary>
        private bool GoToHistory(int iSlNo, int iStep)
        {
            if (oDsStoreHistory.Tables.Count == 0) return false;
            for (; iSlNo >= 1 && iSlNo <= iLastSlNo; iSlNo += iStep)
            {
                DataRow[] oDrEntry = oDsStoreHistory.Tables[0].Select("SlNo = " + iSlNo);
                if (oDrEntry.Length == 0) continue;
                TreeListNode oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", oTools.ConvertToInt(oDrEntry[0]["GENOKEY"].ToString()));
                if (oNode == null) continue;
                iCurrentSlNo = iSlNo;
                xtlExplorer.FocusedNode = oNode;
                oNode.Selected = true;
                tsBack.Enabled = iCurrentSlNo > 1;
                tsForeward.Enabled = iCurrentSlNo < iLastSlNo;
                return true;
            }
            return false;
        }

        /// <summary>Back to the last visited node that still exists (after a level was hidden or removed); else My Desktop.</summary>
        private void BackToPrevNode()
        {
            bIsBackButtonClicked = true;
            try
            {
                if (!GoToHistory(iCurrentSlNo, -1)) GotoFolder(1);
            }
            finally
            {
                bIsBackButtonClicked = false;
            }
        }

        private void tsBack_Click(object sender, EventArgs e)
        {
            bIsBackButtonClicked = true;
            try
            {
                GoToHistory(iCurrentSlNo - 1, -1);
            }
            finally
            {
                bIsBackButtonClicked = false;
            }
        }

        private void tsForeward_Click(object sender, EventArgs e)
        {
            bIsForewardButtonClicked = true;
            try
            {
                GoToHistory(iCurrentSlNo + 1, 1);
            }
            finally
            {
                bIsForewardButtonClicked = false;
            }
        }

        /// <summary>Home: My Desktop (GENO_KEY 1).</summary>
        private void tsHome_Click(object sender, EventArgs e)
        {
            IsGotoFolderExplicit = true;
            nbgFolders.Expanded = true;
            GotoFolder(1);
        }

        private void tsRefresh_Click(object sender, EventArgs e)
        {
            bIsFromRefreshButtonClick = true;
            try
            {
                RefreshExplorerTree();
                RefreshRightClick();
            }
            finally
            {
                bIsFromRefreshButtonClick = false;
            }
        }

        /// <summary>Fills the address bar's list with the known addresses when it drops down.</summary>
        private void tsComboAddress_DropDown(object sender, EventArgs e)
        {
            if (blnTypedInCombo || oDsFolderList == null || oDsFolderList.Tables.Count == 0) return;
            tsComboAddress.Items.Clear();
            foreach (DataRow oDr in oDsFolderList.Tables[0].Rows)
            {
                string sAddr = oDr["GEN_STR_DISP_STYLE_CODE"].ToString().Replace("-->", "\\");
                if (sAddr.Length > 0 && !tsComboAddress.Items.Contains(sAddr)) tsComboAddress.Items.Add(sAddr);
            }
        }

        /// <summary>Enter goes to the typed address; other keys offer the matching addresses (BreadCrumbDisplayStyle).</summary>
        private void tsComboAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                IsGotoFolderExplicit = true;
                GotoFolder();
                e.Handled = true;
            }
        }

        private void tsComboAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) e.Handled = true;
        }

        #endregion

        #region Tree events

        /// <summary>True while tsmRenameFolder_Click's rename runs: its refresh moves the focus, which must not start it again.</summary>
        private bool bRenameUnderWay = false;

        /// <summary>Finishes a rename in progress before the focus moves to another node.</summary>
        private void xtlExplorer_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            if (RN_FolderId != 0 && !bRenameUnderWay)
            {
                string sErrRename = string.Empty;
                RenamePersonalFolders(ref sErrRename);
            }
        }

        /// <summary>Keeps the address bar and the header on the focused node and leaves edit mode.</summary>
        private void xtlExplorer_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null) return;
            xtlExplorer.OptionsBehavior.Editable = false;
            iLevelNumber = oTools.ConvertToInt(e.Node.GetValue("LEVEL_NUMBER").ToString());
            ShowAddress();
        }

        /// <summary>Published personal folders are shown in blue, hidden-in-WrenchENT ones greyed.</summary>
        private void xtlExplorer_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node == null) return;
            if (e.Node.GetValue("IS_PUBLISHED_FOLDER") != null && e.Node.GetValue("IS_PUBLISHED_FOLDER").ToString() == "1")
                e.Appearance.ForeColor = Color.Blue;
        }

        #endregion

        #region Form events

        /// <summary>Asks before closing the explorer from the keyboard; closing it exits the application.</summary>
        private void frmWrenchExplorer_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                SaveTemporaryLayout();
                if (e.CloseReason == CloseReason.UserClosing && !oTools.LoggingOff && MethodApplicationExit != null)
                {
                    e.Cancel = true;
                    MethodApplicationExit();
                }
            }
            catch
            {
            }
        }

        /// <summary>F5 refreshes, Alt+Left/Right browse back and forward, Alt+Home goes home, Delete removes.</summary>
        private void frmWrenchExplorer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5) tsRefresh_Click(sender, e);
            else if (e.Alt && e.KeyCode == Keys.Left && tsBack.Enabled) tsBack_Click(sender, e);
            else if (e.Alt && e.KeyCode == Keys.Right && tsForeward.Enabled) tsForeward_Click(sender, e);
            else if (e.Alt && e.KeyCode == Keys.Home) tsHome_Click(sender, e);
            else return;
            e.Handled = true;
        }

        /// <summary>Keeps the content pane's splitter usable when the explorer is resized.</summary>
        private void frmWrenchExplorer_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState != FormWindowState.Minimized && splitContainer2.Height > splitContainer2.Panel1MinSize + 30)
                    splitContainer2.SplitterDistance = Math.Min(splitContainer2.SplitterDistance, splitContainer2.Height - 30);
            }
            catch
            {
            }
        }

        #endregion
    }
}
