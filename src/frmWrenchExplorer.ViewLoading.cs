#region "Using Directives"
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using WrenchColumn.Forms;
using System.Drawing;
using WrenchColumn;
using System.IO;
using CorrespondenceBL;
using ModuleBO;
using Services.AIGService;
using System.Globalization;
using Shared;
#endregion

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, IExplorer
    {

        /// <summary>
        /// Maps object type, sub type, criteria id, correspondence source and PF flag to the name
        /// of a built-in default layout file, then prefixes it with the DefaultView folder under
        /// the application path. Combinations with no match leave only the folder path, which later
        /// fails the File.Exists check and shows the "Default view is not available" message.
        /// </summary>
        private void GetDefaultViewName(int iObjectType, int iObjSubType, int iCriteriaID, int iCorrSource, bool bIsPF, ref string sCacheFileName)
        {
            // Any exception is swallowed, so the caller must check the returned path with
            // File.Exists rather than rely on it being set.
            try
            {
                // Reset first because the parameter is ref; an unmatched type must not keep the
                // caller's previous value.
                sCacheFileName = string.Empty;

                // Getting Default View from AppPath
                if (iObjectType == (int)DocumentType.Project)
                    sCacheFileName = "ExplorerViewProject.XML";
                else
                {
                    if (iObjectType == (int)DocumentType.WBS)
                        sCacheFileName = "ExplorerViewWBS.XML";
                    else
                    {
                        if (iObjectType == (int)DocumentType.CR)
                            sCacheFileName = "ExplorerViewCR.XML";
                        else
                        {
                            if (iObjectType == (int)DocumentType.CN)
                                sCacheFileName = "ExplorerViewCN.XML";
                            else
                            {
                                if (iObjectType == (int)DocumentType.Task)
                                {
                                    // Task views depend on the criteria id: zero or below gives
                                    // the normal task view, 10 gives the WS variant, and any other
                                    // positive value leaves the name empty.
                                    if (iCriteriaID <= 0)
                                        sCacheFileName = "ExplorerViewTask.XML";
                                    else if (iCriteriaID == 10)
                                        sCacheFileName = "ExplorerViewTaskWS.XML";
                                }
                                else
                                {
                                    if (iObjectType == (int)DocumentType.Part)
                                        sCacheFileName = "ExplorerViewPart.XML";
                                    else
                                    {
                                        if (iObjectType == (int)DocumentType.BOM)
                                            sCacheFileName = "ExplorerViewBOM.XML";
                                        else
                                        {
                                            if (iObjectType == (int)DocumentType.CorrespondenceSmartFolder)
                                                sCacheFileName = "ExplorerCorresSmartFolder.XML";
                                            else
                                            {
                                                if (iObjectType == (int)DocumentType.Document)
                                                {
                                                    // For documents a criteria id of zero or below means
                                                    // a normal folder, so the choice falls to
                                                    // correspondence source, sub type and the PF flag; a
                                                    // positive criteria id means a system or WS folder.
                                                    if (iCriteriaID <= 0)
                                                    {
                                                        // Correspondence source 1 takes priority over every
                                                        // sub type and the PF flag.
                                                        if (iCorrSource == 1)
                                                            sCacheFileName = "ExplorerViewWCorrDocument.XML";
                                                        else
                                                        {
                                                            // Sub type 0 splits on the PF flag. Sub types 5, 6
                                                            // and 7 share one associated-main layout, 8 has its
                                                            // own layout, and any other sub type falls back to
                                                            // the associated-doc layout.
                                                            if (iObjSubType == 0 && bIsPF == false)
                                                                sCacheFileName = "ExplorerViewDocument.XML";
                                                            else if (iObjSubType == 0 & bIsPF == true)
                                                                sCacheFileName = "ExplorerViewDocumentPF.XML";
                                                            else if (iObjSubType == 5 || iObjSubType == 7 || iObjSubType == 6)
                                                                sCacheFileName = "ExplorerViewAssoMainDoc.XML";
                                                            else if (iObjSubType == 8)
                                                                sCacheFileName = "ExplorerViewFileRecycleBin.XML";
                                                            else
                                                                sCacheFileName = "ExplorerViewAssoDoc.XML";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Criteria id 6 gives the document WS layout and 1
                                                        // to 5 share the correspondence system folder
                                                        // layout. Other positive ids stay unmatched.
                                                        if (iCriteriaID == 6)
                                                            sCacheFileName = "ExplorerViewDocumentWS.XML";
                                                        else
                                                        {
                                                            if (iCriteriaID == 1 || iCriteriaID == 2 || iCriteriaID == 3 || iCriteriaID == 4 || iCriteriaID == 5)
                                                                sCacheFileName = "ExplorerViewCorrSysFolder.XML";
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    if (iObjectType == (int)DocumentType.Transmittal)
                                                        sCacheFileName = "ExplorerViewTransmittal.XML";
                                                    else
                                                    {
                                                        if (iObjectType == (int)DocumentType.Submittal)
                                                            sCacheFileName = "ExplorerViewSubmittal.XML";
                                                        else
                                                        {
                                                            if (iObjectType == (int)DocumentType.Report)
                                                                sCacheFileName = "ExplorerViewReport.XML";
                                                            else
                                                            {
                                                                if (iObjectType == (int)DocumentType.FactoryOrder)
                                                                    sCacheFileName = "ExplorerViewFO.XML";
                                                                else
                                                                {
                                                                    if (iObjectType == (int)DocumentType.CertificationBreakdownStructure)
                                                                        sCacheFileName = "ExplorerViewCBS.XML";
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Folder is for cache folder under appdata
                sCacheFileName = oTools.ApplicationPath + "\\DefaultView\\" + sCacheFileName;
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        ///  This method loads the custom view from citrix path to cache, and applies the cached view to the explorer grid.
        /// </summary>
        /// <param name="iViewID">View ID</param>
        /// <param name="iObjectType">Object Type</param>
        /// <param name="iObjSubType">Sub Object Type</param>
        /// <param name="iGenoKey">Geno key </param>
        /// <param name="iCorrSource">Document Source : For Correspondence</param>
        /// <param name="bFromPF"> True : Getting data from PF folder.</param>
        /// <returns>1 on success, -1 on failure.</returns>
        private int LoadAndCacheView(int iViewID, int iObjectType, int iObjSubType, int iGenoKey, int iCorrSource, bool bFromPF = false)
        {
            // Replaced with one-element arrays before each query, so this initial size of three is
            // never used for a query.
            string[] arrStrSQL = new string[3];
            int iFileID = 0;
            string sCacheFileName = string.Empty;
            string sViewName = string.Empty;
            string sLastEditedOn = string.Empty;
            DataSet oDsViewData = new DataSet();
            string sMsg = string.Empty;
            DataSet oDsFileData = new DataSet();

            // Set when the local cache already settled the view, either by a FILE_ID of -1 or by
            // an explicit view id of -1; it stops the assigned-view lookup further down.
            bool bExistsInLoadedDT = false;


            // DataSet holding Custom View Details
            string sLocalCustomViewPath = System.IO.Path.Combine(Application.LocalUserAppDataPath, "Cache", "Explorer", "ExplorerObjectViews.xml");
            // The whole method returns -1 on any exception; callers only get 1 after the grid
            // layout is restored and the index file is written.
            try
            {
                //Getting cache file path for side controls
                sCacheFileName = oTools.LocalUserAppDataPath + "\\Cache\\Explorer\\Explorer_" + iGenoKey + ".XML";

                //Create directory if not exist in appdata
                if (!System.IO.Directory.Exists(oTools.LocalUserAppDataPath + "\\Cache"))
                    System.IO.Directory.CreateDirectory(oTools.LocalUserAppDataPath + "\\Cache");

                //Create directory if not exist in appdata
                if (!System.IO.Directory.Exists(oTools.LocalUserAppDataPath + "\\Cache" + "\\Explorer"))
                {
                    // Creation must come before any copy into the cache, since the copy targets
                    // Explorer_<geno key>.XML inside this folder.
                    System.IO.Directory.CreateDirectory(oTools.LocalUserAppDataPath + "\\Cache" + "\\Explorer");
                }

                // Getting view id from folder click
                if (iViewID > 0)
                {
                    //Reason   : Code Efficiency & quicker code, fetch viewdetails from corresponding DT
                    DataRow[] orowsv = null;

                    // Uses the views already loaded in memory first, and only queries CUSTOM_VIEWS
                    // when the id is not found there.
                    if (iViewID > 0 && oDtLoadedViews != null && oDtLoadedViews.Rows.Count > 0)
                    {
                        // iViewID is an int, so concatenating it into the filter expression cannot
                        // inject text.
                        orowsv = oDtLoadedViews.Select("VIEW_ID=" + iViewID);
                        if (orowsv != null && orowsv.Length > 0)
                        {
                            iFileID = oTools.ConvertToInt(orowsv[0]["FILE_ID"].ToString());
                            // Reassigned from the row so that the id and name recorded in the
                            // cache index match the source row.
                            iViewID = oTools.ConvertToInt(orowsv[0]["VIEW_ID"].ToString());
                            sLastEditedOn = orowsv[0]["LAST_EDITED_ON"].ToString();
                            sViewName = orowsv[0]["VIEW_NAME"].ToString();
                        }
                    }


                    //Adding as a separate if condition, since it can be overwrittened
                    if (orowsv == null || orowsv.Length == 0)
                    {

                        // Fetching file id and view name for new objects
                        arrStrSQL = new string[1];
                        // The leading "*," is part of the string format GetData expects; the same
                        // prefix appears on every query in this file.
                        arrStrSQL[0] = "*,SELECT VIEW_NAME, FILE_ID, VIEW_OBJECT,OBJECT_TYPE,VIEW_ID,LAST_EDITED_ON FROM CUSTOM_VIEWS WHERE VIEW_ID =" + iViewID;
                        // A GetData result of zero or below throws; the outer catch turns this
                        // into a -1 return with no message shown.
                        if (oTools.GetData(oTools.Native, arrStrSQL, ref oDsViewData, ref sMsg) <= 0)
                            throw new Exception(sMsg);

                        // url filedata id 0 to default view / path / filename set
                        if (oDsViewData != null && oDsViewData.Tables.Count > 0 && oDsViewData.Tables[0].Rows.Count > 0)
                        {
                            iFileID = oTools.ConvertToInt(oDsViewData.Tables[0].Rows[0]["FILE_ID"].ToString());
                            iViewID = oTools.ConvertToInt(oDsViewData.Tables[0].Rows[0]["VIEW_ID"].ToString());
                            sLastEditedOn = oDsViewData.Tables[0].Rows[0]["LAST_EDITED_ON"].ToString();
                            sViewName = oDsViewData.Tables[0].Rows[0]["VIEW_NAME"].ToString();

                            //Reason   : Code Efficiency & quicker code, re-use object row if we find to save memory, otherwise reaload again
                            if (oDtLoadedViews == null || oDtLoadedViews.Columns.Count == 0)
                            {
                                // Clone copies only the schema. It is needed so ImportRow has
                                // matching columns when oDtLoadedViews is empty or was never
                                // created.
                                oDtLoadedViews = oDsViewData.Tables[0].Clone();
                            }
                            // Caches the fetched row so the next click on the same view skips the
                            // database query.
                            oDtLoadedViews.ImportRow(oDsViewData.Tables[0].Rows[0]);
                        }
                    }

                    // If file id is greater than zero
                    if (iFileID > 0)
                    {
                        // Copying view from server to local cache folder
                        FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                        // An explicit view id always copies the server file, even when a cached
                        // copy exists; only the default-view branch below compares edit times.
                        if (oFileManager.Copy(iFileID, sCacheFileName, ref sMsg, 0) != 1)
                        {
                            MessageBox.Show("Unable to load selected view." + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return -1;
                        }
                    }
                }
                else  // For default view - No view is assigned
                {
                    // When user clicks on explorer - an explorer - no view is assigned. In this case view copy is not required
                    if (iViewID != -1)
                    {
                        // If default view xml is available. 
                        if (System.IO.File.Exists(sLocalCustomViewPath))
                        {
                            // Rebuilt on every read so rows from an earlier call cannot mix with
                            // the file contents.
                            oDsFileData = null;
                            oDsFileData = new DataSet();

                            // Data Set Reading 
                            oDsFileData.ReadXml(sLocalCustomViewPath, XmlReadMode.ReadSchema);

                            // Data Set Reading is completed
                            if (oDsFileData != null && oDsFileData.Tables.Count > 0 && oDsFileData.Tables[0].Rows.Count > 0)
                            {
                                // True when the index lists a view for this geno key but its
                                // layout file is missing from the cache, which forces the refetch
                                // below.
                                bool bUseDefaultView = false;
                                // Only the first matching row is used. The index is keyed on
                                // GENO_KEY when this method creates it, so at most one row should
                                // match.
                                DataRow[] oViewRow = oDsFileData.Tables[0].Select(" GENO_KEY=" + iGenoKey);
                                // Region : If genokey exists in data set starts
                                if (oViewRow.Length > 0)
                                {
                                    // FILE ID IN DataSet
                                    iFileID = oTools.ConvertToInt(oViewRow[0]["FILE_ID"].ToString());
                                    // View Id Extraction
                                    iViewID = oTools.ConvertToInt(oViewRow[0]["VIEW_ID"].ToString());
                                    // Last edited time Extraction
                                    sLastEditedOn = oViewRow[0]["LAST_EDITED_ON"].ToString();
                                    // Name of The View
                                    sViewName = oViewRow[0]["VIEW_NAME"].ToString();

                                    // If File_id is -1 - Nothing to do. Use Default View
                                    if (iFileID != -1)
                                    {
                                        // If Cache File of State Info is not existing - Download from network again
                                        if (!System.IO.File.Exists(sCacheFileName))
                                        {
                                            // The layout file is gone, so the edit-time comparison
                                            // below must be able to copy it again even though the
                                            // times may still match.
                                            bUseDefaultView = true;

                                        } // Region : If cache file does not exists.
                                        // Region : file id is greater than zero and view id is greater than zero
                                        if (iFileID > 0 && iViewID > 0 || (iViewID > 0 && bUseDefaultView))
                                        {

                                            //Reason   : Code Efficiency & quicker code, re-use if possitble 
                                            DataRow oRowView = null;

                                            // When oDtLoadedViews has rows but none match,
                                            // oRowView stays null and no copy happens, even when
                                            // the cache file is missing. Only an empty table
                                            // reaches the database.
                                            if (oDtLoadedViews != null && oDtLoadedViews.Rows.Count > 0)
                                            {
                                                DataRow[] orows = oDtLoadedViews.Select("VIEW_ID=" + iViewID);
                                                if (orows.Length > 0)
                                                {
                                                    oRowView = orows[0];
                                                }
                                            }
                                            else
                                            {
                                                //Fetch corresponding file id
                                                arrStrSQL = new string[1];
                                                // This refetch exists to read the current
                                                // LAST_EDITED_ON, which tells whether the server
                                                // copy is newer than the cached one.
                                                arrStrSQL[0] = "*,SELECT FILE_ID,VIEW_ID,VIEW_NAME,LAST_EDITED_ON FROM CUSTOM_VIEWS WHERE VIEW_ID =" + iViewID;

                                                // Getting file id and view id and viewname from database
                                                if (oTools.GetData(oTools.Native, arrStrSQL, ref oDsViewData, ref sMsg) <= 0)
                                                    throw new Exception(sMsg);

                                                if (oDsViewData != null && oDsViewData.Tables.Count > 0 && oDsViewData.Tables[0].Rows.Count > 0)
                                                {
                                                    oRowView = oDsViewData.Tables[0].Rows[0];

                                                    //Reason   : Code Efficiency & quicker code, re-use object row if we find
                                                    if (oDtLoadedViews == null || oDtLoadedViews.Columns.Count == 0)
                                                    {
                                                        oDtLoadedViews = oDsViewData.Tables[0].Clone();
                                                    }
                                                    oDtLoadedViews.ImportRow(oRowView);

                                                }

                                            }

                                            // A null row leaves the cached file and the index
                                            // values as they were.
                                            if (oRowView != null)
                                            {
                                                // Last Edited on time is received
                                                string sNewLastEd = oRowView["LAST_EDITED_ON"].ToString();
                                                // The server values are used for the id and name, so
                                                // a renamed view shows its new name on the
                                                // toolstrip.
                                                iViewID = oTools.ConvertToInt(oRowView["VIEW_ID"].ToString());
                                                sViewName = oRowView["VIEW_NAME"].ToString();

                                                // Condition if the cache file is missing or the last edited on times are different in citrix in Cache folder then copying file
                                                if (bUseDefaultView || Convert.ToDateTime(sNewLastEd).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) != Convert.ToDateTime(sLastEditedOn).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")))
                                                {
                                                    // File id is extracted
                                                    iFileID = oTools.ConvertToInt(oRowView["FILE_ID"].ToString());

                                                    // Last edited on time is set
                                                    sLastEditedOn = sNewLastEd;

                                                    // File copying from citrix to Cache Folder
                                                    FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                                                    // Overwrites the cached layout for this geno key; on
                                                    // failure the index is left untouched because the
                                                    // method returns early.
                                                    if (oFileManager.Copy(iFileID, sCacheFileName, ref sMsg, 0) != 1)
                                                    {
                                                        MessageBox.Show("Unable to load selected view." + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return -1;
                                                    }
                                                } // Region : File Copying complete.
                                            } // View id is greater than zero or use default view status is true
                                        }
                                        else
                                            iFileID = -1;


                                    }
                                    else
                                        bExistsInLoadedDT = true;
                                } // Region : Condition to check View Row Length >0 complete

                                else
                                {
                                    // If No row found for the Geno key then dummy value for cache is added.
                                    iFileID = -1;
                                }


                            } // Region :Condition to check dataSet row count >0 
                            else
                                // if dataSet row count < 0 then dummy file_ID is added
                                iFileID = -1;

                        }
                        // IF cache does not have custom view stored
                        else
                            iFileID = -1;
                    }
                    // IF view id = -1 no view is assigned to geno key.
                    else
                    {
                        // View id -1 means the explorer has no view at all, so the built-in
                        // default is used and the assigned-view lookup is skipped.
                        iFileID = -1;
                        bExistsInLoadedDT = true;
                    }

                }
                // Region : View id is not assigned
                // Region : Default view is assigned to user or team

                if (iFileID == -1 && bExistsInLoadedDT == false && bFromPF == false & iObjSubType <= 0)
                {
                    // Assigned views are only looked up for geno keys in the loaded folder list,
                    // outside PF and for sub type zero or below. Any other case goes straight to
                    // the built-in default.
                    if (oDsFolderList.Tables[0].Select("GENO_KEY=" + iGenoKey).Length > 0)
                    {
                        // May update iFileID, iViewID, the name and the edit time through ref, and
                        // copies the layout into the same Explorer_<geno key>.XML cache file.
                        GetAssignedView(iObjectType, iObjSubType, iGenoKey, ref iFileID, ref iViewID, ref sViewName, ref sLastEditedOn);
                    }
                }

                // File ID is < 0 . i.e. Nothing is assigned or View have been removed for existing user.
                if (iFileID <= 0)
                {
                    // Clearing this before GetDefaultViewName matters, because on an exception
                    // that method leaves the value unchanged.
                    sCacheFileName = string.Empty;
                    iFileID = -1;
                    iViewID = -1;
                    // This exact name is stored in the index and shown on the toolstrip.
                    sViewName = "Default View";
                    sMsg = string.Empty;

                    // Setting Date time
                    oTools.GetDate(ref sLastEditedOn, ref sMsg);
                    // Getting Default View from AppPath
                    GetDefaultViewName(iObjectType, iObjSubType, iLastCriteriaID, iCorrSource, bFromPF, ref sCacheFileName);
                    
                    // Checking File
                    if (!System.IO.File.Exists(sCacheFileName))
                    {
                        // Returns before the index is written, so no row is recorded for a folder
                        // that has no default layout.
                        MessageBox.Show("Default view is not available. Please contact administrator." + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return -1;
                    }
                }

                //Writing time into file
                try
                {
                    System.IO.File.AppendAllText(Application.StartupPath + "\\\\WBS.txt", "\r\nFORM NAME : frmTaskDetails " + "\r\nEVENT : LoadDetails" + " \r\nOBJECT NAME : " + this.Text + "  " + "\r\nStart Time : " + DateTime.Now + "\r\n");
                }
                catch
                {
                }

                // Setting custom view file path in Cache
                if (System.IO.File.Exists(sCacheFileName))
                {
                    // Assigning visible state for required columns
                    if (gvObjects.VisibleColumns.Count > 0)
                    {
                        // Make visible to false
                        DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection oColls = null;
                        // Columns are hidden before RestoreLayoutFromXml so that columns not named
                        // in the saved layout do not stay visible from the previous folder.
                        oColls = gvObjects.VisibleColumns;
                        // Loops from the end because hiding a column removes it from
                        // VisibleColumns; counting forward would skip every other column.
                        for (int i = gvObjects.VisibleColumns.Count - 1; i >= 0; i--)
                        {
                            oColls[i].Visible = false;
                        }
                    }

                    gvObjects.RestoreLayoutFromXml(sCacheFileName); // Loading cached file in gvObjects - Explorer Values.
                    // Runs only when a layout file was found and restored, so the toolstrip keeps
                    // the previous name otherwise.
                    ToolStrip_ChangeImage(sViewName); // Setting Name the Toolstrip with Custom View Name
                }

                // Storing custom view in the Global file - LOCALCACHEFILE
                DataRow[] orows2 = null;

                if (!System.IO.File.Exists(sLocalCustomViewPath))
                {
                    // The first write creates the index schema. GENO_KEY is the primary key, so
                    // each folder keeps at most one row.
                    oDsFileData = new DataSet();
                    oDsFileData.Tables.Add();

                    oDsFileData.Tables[0].Columns.Add("OBJECT_TYPE", typeof(int));
                    oDsFileData.Tables[0].Columns.Add("OBJECT_SUB_TYPE", typeof(int));
                    oDsFileData.Tables[0].Columns.Add("GENO_KEY", typeof(int));
                    oDsFileData.Tables[0].Columns.Add("FILE_ID", typeof(int));
                    oDsFileData.Tables[0].Columns.Add("VIEW_NAME", typeof(string));
                    oDsFileData.Tables[0].Columns.Add("VIEW_ID", typeof(int));
                    oDsFileData.Tables[0].Columns.Add("CACHE_FILE_NAME_PATH", typeof(string));
                    oDsFileData.Tables[0].Columns.Add("LAST_EDITED_ON", typeof(string));

                    oDsFileData.Tables[0].PrimaryKey = new DataColumn[] { oDsFileData.Tables[0].Columns["GENO_KEY"] };
                    // The table starts with no rows, so this marks the new empty table as
                    // committed before any row is added.
                    oDsFileData.AcceptChanges();
                }
                // Data set reading if file exists.
                else
                {
                    try
                    {
                        // Reads only when earlier code did not already fill oDsFileData. A read
                        // error is swallowed, and then the NewRow call below throws and the method
                        // returns -1.
                        if (oDsFileData == null || oDsFileData.Tables.Count == 0)
                        {
                            oDsFileData.ReadXml(sLocalCustomViewPath, XmlReadMode.ReadSchema);
                        }
                    }
                    catch
                    {
                    }

                    //if the cache doesn't have any row based on the geno key, then we are creating a new row
                    if (oDsFileData != null && oDsFileData.Tables.Count > 0 && oDsFileData.Tables[0].Rows.Count > 0)
                    {
                        // An existing row for this geno key is updated in place; otherwise a new
                        // row is added, which keeps the primary key unique.
                        orows2 = oDsFileData.Tables[0].Select("GENO_KEY=" + iGenoKey);
                    }
                    
                }

                if (orows2 != null && orows2.Length > 0)
                {
                    orows2[0]["OBJECT_TYPE"] = iObjectType;
                    orows2[0]["OBJECT_SUB_TYPE"] = iObjSubType;
                    orows2[0]["GENO_KEY"] = iGenoKey;
                    orows2[0]["FILE_ID"] = iFileID;
                    orows2[0]["VIEW_NAME"] = sViewName;
                    orows2[0]["VIEW_ID"] = iViewID;
                    // For the built-in default this is the DefaultView path under the application
                    // folder, not the cache path.
                    orows2[0]["CACHE_FILE_NAME_PATH"] = sCacheFileName;
                    orows2[0]["LAST_EDITED_ON"] = sLastEditedOn;
                }
                else
                {
                    DataRow odr = null;
                    odr = oDsFileData.Tables[0].NewRow();
                    odr["OBJECT_TYPE"] = iObjectType;
                    odr["OBJECT_SUB_TYPE"] = iObjSubType;
                    odr["GENO_KEY"] = iGenoKey;
                    odr["FILE_ID"] = iFileID;
                    odr["VIEW_NAME"] = sViewName;
                    odr["VIEW_ID"] = iViewID;
                    odr["CACHE_FILE_NAME_PATH"] = sCacheFileName;
                    odr["LAST_EDITED_ON"] = sLastEditedOn;
                    oDsFileData.Tables[0].Rows.Add(odr);
                }

                oDsFileData.Tables[0].AcceptChanges();
                // WriteSchema keeps the column types and key, so the next ReadXml with ReadSchema
                // gets the same structure back.
                oDsFileData.WriteXml(sLocalCustomViewPath, XmlWriteMode.WriteSchema);

                return 1;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Resolves the view assigned to a folder in priority order: the user default from
        /// EXPLORER_USER_DEFAULT_VIEWS, then for documents the view set on the folder in
        /// DP_LEVEL_DOC, then the CONFIG_WS default. When one is found it copies that layout into
        /// the geno key's cache file. Exceptions show a message and leave the ref values as they
        /// were.
        /// </summary>
        private void GetAssignedView(int iObjectType, int iObjSubType, int iGenoKey, ref int iFileID, ref int iViewID, ref string sViewNAme, ref string sLastEditedOn)
        {
            string[] arrSQL = new string[3];

            try
            {
                //Getting table name based on object type
                string sTableName = string.Empty;

                // The table name picks the CONFIG_WS column that holds each type's default file
                // id. Only these types and documents without a sub type are looked up.
                if (iObjectType == (int)DocumentType.WBS)
                    sTableName = "EVW_WBS";
                else if (iObjectType == (int)DocumentType.Project)
                    sTableName = "EVW_PROJECT";
                else if (iObjectType == (int)DocumentType.CR)
                    sTableName = "EVW_CR";
                else if (iObjectType == (int)DocumentType.CN)
                    sTableName = "EVW_CN";
                else if (iObjectType == (int)DocumentType.Part)
                    sTableName = "EVW_PART";
                else if (iObjectType == (int)DocumentType.BOM)
                    sTableName = "EVW_PS";
                else if (iObjectType != (int)DocumentType.Document || iObjSubType > 0)
                {
                    iFileID = -1;
                    iViewID = -1;
                    sViewNAme = "Default View";
                    return;
                }

                // The login name goes through CompileSQL before it is placed in quotes; the geno
                // key and object type are ints.
                if (iObjectType != (int)DocumentType.Document)
                {
                    //refer to the user default  view // we should have the view assigned to the login name. This is to enforce the situation of explorer to have only one view assigned to one user/team.
                    arrSQL[0] = string.Format("*, SELECT  DISTINCT EX.FILE_ID,CV.VIEW_NAME,CV.VIEW_ID,CV.LAST_EDITED_ON FROM EXPLORER_USER_DEFAULT_VIEWS EX\r\n                                            INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=EX.FILE_ID  \r\n                                            WHERE EX.TYPE={0} AND EX.LOGIN_NAME=N'{1}' AND EX.DOC_TYPE=0", iObjectType, oTools.CompileSQL(oTools.LoginName));
                    //refer to the user default for the object type assigned here. This will pick custom view for explorer folders in config ws page.
                    arrSQL[1] = string.Format("*,select  DISTINCT  {0}  AS FILE_ID,CV.VIEW_NAME,CV.VIEW_ID,CV.LAST_EDITED_ON  from CONFIG_WS \r\n                                            INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID={0} ", sTableName);
                }
                else
                {
                    //refer to the user default  view // we should have the view assigned to the login name. This is to enforce the situation of explorer to have only one view assigned to one user/team.
                    arrSQL[0] = string.Format("*, IF EXISTS(SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_CORRES=0 AND GENO_KEY={0})\r\n                                        SELECT  DISTINCT  EX.FILE_ID,CV.VIEW_NAME,CV.VIEW_ID ,CV.LAST_EDITED_ON  FROM EXPLORER_USER_DEFAULT_VIEWS EX\r\n                                        INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=EX.FILE_ID\r\n                                        WHERE EX.TYPE={1} AND EX.LOGIN_NAME=N'{2}' AND EX.DOC_TYPE=2\r\n                                        ELSE \r\n                                        SELECT  DISTINCT EX.FILE_ID,CV.VIEW_NAME,CV.VIEW_ID,CV.LAST_EDITED_ON  FROM EXPLORER_USER_DEFAULT_VIEWS EX\r\n                                        INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=EX.FILE_ID\r\n                                        WHERE EX.TYPE={1} AND EX.LOGIN_NAME=N'{2}' AND EX.DOC_TYPE=1\r\n                                        ", iGenoKey, iObjectType, oTools.CompileSQL(oTools.LoginName));
                    //refer to the user default for the object type assigned here. This will pick custom view for explorer folders in config ws page.
                    arrSQL[1] = string.Format("*, IF EXISTS(SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_CORRES=0 AND GENO_KEY={0})\r\n                                        SELECT  DISTINCT  EVW_DOC AS FILE_ID,CV.VIEW_NAME,CV.VIEW_ID ,CV.LAST_EDITED_ON  FROM CONFIG_WS \r\n                                        INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=EVW_DOC\r\n                                        ELSE \r\n                                        SELECT  DISTINCT EVW_CORRES AS FILE_ID,CV.VIEW_NAME,CV.VIEW_ID ,CV.LAST_EDITED_ON FROM CONFIG_WS  \r\n                                        INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=EVW_CORRES", iGenoKey);
                    //assigned from the explorer properties, stored in the explorer_user_default_views, getting from the corresponding level doc tbl
                    arrSQL[2] = string.Format("*,SELECT  DISTINCT  isnull(EXPLORER_DEFAULT_VIEW_FILE_ID,-1) FILE_ID,CV.VIEW_NAME,CV.VIEW_ID,CV.LAST_EDITED_ON  FROM DP_LEVEL_DOC  \r\n                                        INNER JOIN CUSTOM_VIEWS CV ON CV.FILE_ID=EXPLORER_DEFAULT_VIEW_FILE_ID\r\n                                        WHERE GENO_KEY={0}", iGenoKey);
                }

                DataSet oDsView = new DataSet();
                string sMsg = string.Empty;
                // All queries run as one batch, and the result tables come back in array order:
                // user default, then CONFIG_WS, then the folder-level view.
                if (oTools.GetData(oTools.Native, arrSQL, ref oDsView, ref sMsg) <= 0)
                    throw new Exception(sMsg);

                if (oDsView != null && oDsView.Tables.Count > 0)
                {

                    // Zero here means "not found yet" for the fallback chain. A FILE_ID of 0 in a
                    // returned row also counts as not found and falls through to the next source.
                    iFileID = 0;

                    //get the values gained from sql with login name and corresponding object type first 
                    if (oDsView.Tables[0].Rows.Count > 0)
                    {
                        iFileID = oTools.ConvertToInt(oDsView.Tables[0].Rows[0]["FILE_ID"].ToString());
                        iViewID = oTools.ConvertToInt(oDsView.Tables[0].Rows[0]["VIEW_ID"].ToString());
                        sViewNAme = oDsView.Tables[0].Rows[0]["VIEW_NAME"].ToString();
                        sLastEditedOn = oDsView.Tables[0].Rows[0]["LAST_EDITED_ON"].ToString();
                    }
                    if (iFileID == 0)
                    {

                        // if the sql does not access the above if case, then get the values gained from CONFIG_WS tbl for EVW_DOC,EVW_CORRES
                        if (iObjectType == (int)DocumentType.Document)
                        {
                            // For documents, the folder-level view (table 2) is checked before the
                            // CONFIG_WS default (table 1), even though the array places it last.
                            if (oDsView.Tables.Count > 2 && oDsView.Tables[2].Rows.Count > 0)
                            {
                                iFileID = oTools.ConvertToInt(oDsView.Tables[2].Rows[0]["FILE_ID"].ToString());
                                iViewID = oTools.ConvertToInt(oDsView.Tables[2].Rows[0]["VIEW_ID"].ToString());
                                sViewNAme = oDsView.Tables[2].Rows[0]["VIEW_NAME"].ToString();
                                sLastEditedOn = oDsView.Tables[2].Rows[0]["LAST_EDITED_ON"].ToString();
                            }
                        }
                        if (iFileID == 0)
                        {
                            if (oDsView.Tables.Count > 1 && oDsView.Tables[1].Rows.Count > 0)
                            {
                                iFileID = oTools.ConvertToInt(oDsView.Tables[1].Rows[0]["FILE_ID"].ToString());
                                iViewID = oTools.ConvertToInt(oDsView.Tables[1].Rows[0]["VIEW_ID"].ToString());
                                sViewNAme = oDsView.Tables[1].Rows[0]["VIEW_NAME"].ToString();
                                sLastEditedOn = oDsView.Tables[1].Rows[0]["LAST_EDITED_ON"].ToString();
                            }
                        }
                    }
                }

                // A negative FILE_ID also lands here; the isnull(...,-1) in the folder-level query
                // produces that value.
                if (iFileID <= 0)
                {
                    iFileID = -1;
                    iViewID = -1;
                    sViewNAme = "Default View";
                    return;
                }

                // Must match the cache path LoadAndCacheView builds for the same geno key, because
                // that method restores the layout from it.
                string path = oTools.LocalUserAppDataPath + "\\Cache\\Explorer\\Explorer_" + iGenoKey + ".XML";

                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // On a failed copy the caller falls back to the built-in default; the empty edit
                // time is then replaced by GetDate.
                if (oFileManager.Copy(iFileID, path, ref sMsg, 0) != 1)
                {
                    MessageBox.Show("Unable to load view. " + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    iFileID = -1;
                    iViewID = -1;
                    sLastEditedOn = "";
                    sViewNAme = "Default View";
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }
    }
}
