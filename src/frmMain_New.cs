/*
 * Keeps two help files on the client in step with the server and connects the shared tool object's
 * events to main-window handlers that open search, detail, BOM, task, change and mail dialogs.
 * DownloadLatestHelp reads the server's version rows and vault path in one GetData call and
 * compares each file against the local Version.xml. If any file is missing or stale, it fetches
 * the files through oTools.GetFile, checks each one, and writes the server's version numbers back
 * into Version.xml. HandleEvents and the Plant methods subscribe the handlers, mostly by removing
 * and then adding, so a handler stays attached once. Each handler builds a helper or form around
 * the shared oTools, often shows it modally, and hands results back through ref parameters. On
 * failure a handler usually shows a message and logs through oTools.ErrorLog, ignoring any failure
 * of the logging itself.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Shared;
using WBizLogics;
using WMsg;
using Utilities;
using WSecurity;
using WSecurity.BizLogic;
using DevExpress.XtraEditors;
using Tools = Shared.Tools;
namespace WelleRa
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Download Latest Help file from Server to Client Machine
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int DownloadLatestHelp(ref string sErr)
        {
            // Return contract: 1 on success and -1 on a caught failure, with sErr set. GetData's
            // own code is returned when it is not 1, and a failing download or verify returns its
            // result as is.
            int iRows = -1;
            int iServerVersion = 0;
            int iClientVersion = 0;
            int iRet = 0;
            int iDownload = 0;
            // Replaced by oTools.ServerURL only when the server row comes back. Otherwise GetFile
            // receives this bare object.
            object objUrl = new object();
            string[] sHlpFile = new string[2];
            DataSet oDsClientHelpFile = null;
            DataSet oDsSettings = new DataSet();
            string strSQL = string.Empty;
            string sSvrFilePath = string.Empty;
            string sSvrLocalPath = string.Empty;
            DataRow[] oDataRows = null;
            DataRow oDr;
            // Version.xml in the startup folder records the versions the client holds. If the file
            // is absent, the method stops with message M_7235 and downloads nothing.
            string sHlpVerPath = Application.StartupPath + "\\Version.xml";
            string sTarget_File_path = string.Empty;
            try
            {
                // Check whether the administrative manual is latest in the Client machine
                // If the help file is newer in the server, then download it.
                sHlpFile[0] = "*,Select * From VERSION_INDEX WHERE VI_IS_ESSENTIAL<>-1 and ( VI_COMPONENT ='Administrators Manual.chm' OR VI_COMPONENT = 'WrenchENT.chm' ) Order By VI_COMPONENT";
                // Both statements go to a single GetData call. Tables[0] then holds the help-file
                // version rows ordered by component, and Tables[1] holds this server's vault path
                // and URLs.
                sHlpFile[1] = "*, SELECT SERVER_VAULT_PATH,SERVER_URL,EXT_SERVER_URL FROM SERVER_MST WHERE SERVER_ID =" + oTools.ServerID.ToString();           
                iRows = oTools.GetData(oTools.Native, sHlpFile, ref oDsClientHelpFile, ref sErr);
                // Any code other than 1 is passed back unchanged, without setting -1.
                if (iRows != 1)
                    return iRows;
                if (File.Exists(sHlpVerPath))
                {
                    oDsSettings.ReadXml(sHlpVerPath);
                    oDsSettings.Tables[0].DefaultView.RowFilter = " VI_COMPONENT ='Administrators Manual.chm' OR VI_COMPONENT = 'WrenchENT.chm'";
                    if (oDsClientHelpFile != null && oDsClientHelpFile.Tables.Count > 0 && oDsClientHelpFile.Tables[0].Rows.Count > 0)
                    {
                        // The first pass only decides whether a download is needed. It stops at
                        // the first file that is missing or out of date. For example, if the first
                        // component's file is absent from the startup folder, iDownload becomes 1
                        // and the second file is not checked in this pass.
                        foreach (DataRow oHlpRow1 in oDsClientHelpFile.Tables[0].Rows)
                        {
                            sTarget_File_path = Application.StartupPath + "\\" + oHlpRow1["VI_COMPONENT"].ToString();
                            if (!File.Exists(sTarget_File_path))
                            {
                                iDownload = 1;
                                break;
                            }
                            try
                            {
                                // A non-numeric VI_VERSION makes Convert.ToInt32 throw. The catch
                                // below turns that into a return of -1 with the exception message
                                // in sErr.
                                iServerVersion = Convert.ToInt32(oHlpRow1["VI_VERSION"].ToString());
                                if (oDsSettings != null && oDsSettings.Tables.Count > 0 && oDsSettings.Tables["VERSION_INDEX"].Rows.Count > 0)
                                {
                                    // Case-insensitive matching, together with TRIM on the stored
                                    // name and Trim on the server name, lets names differing only
                                    // in case or surrounding spaces still match.
                                    oDsSettings.Tables["VERSION_INDEX"].CaseSensitive = false;
                                    oDataRows = oDsSettings.Tables["VERSION_INDEX"].Select("TRIM(VI_COMPONENT) = '" + oHlpRow1["VI_COMPONENT"].ToString().Trim() + "'");
                                    if (oDataRows.Length == 0)
                                    {
                                        // A component with no local record gets client version -1.
                                        // Unless the server version is also -1, the comparison
                                        // below then forces a download.
                                        iClientVersion = -1;
                                    }
                                    else
                                    {
                                        oDr = oDataRows[0];
                                        // CheckVersion compares the local file, its local record
                                        // and the server row. A result of 1 means they agree, so
                                        // both versions are set to 1 and the comparison below
                                        // passes. A result of 2 aborts through the exception,
                                        // which the catch turns into -1. Any other result forces a
                                        // download.
                                        iRet = oTools.CheckVersion(sTarget_File_path, oDr, oHlpRow1, ref sErr);
                                        if (iRet == 1)
                                        {
                                            iClientVersion = 1;
                                            iServerVersion = 1;
                                        }
                                        else if (iRet == 2)
                                        {
                                            throw new Exception("Your client file " + oHlpRow1["VI_COMPONENT"].ToString() + " contains Greatest version than in Server.  Please contact your administrator");
                                        }
                                        else
                                        {
                                            iDownload = 1;
                                            break;
                                        }
                                    }
                                }
                                else iClientVersion = -1;

                                // Reached only with client version -1 or after CheckVersion
                                // returned 1. In the second case both values are 1, so no download
                                // is triggered here.
                                if (iClientVersion != iServerVersion)
                                {
                                    iDownload = 1;
                                    break;
                                }
                            }
                            catch (Exception excep)
                            {
                                sErr = excep.Message;
                                return -1;
                            }
                        }
                        // The vault path comes from the second result table. Without it
                        // sSvrLocalPath stays empty, and the source path becomes just
                        // "\CLIENT_FILES\" plus the component name.
                        if (oDsClientHelpFile.Tables.Count > 1 && oDsClientHelpFile.Tables[1].Rows.Count > 0)
                        {
                            objUrl = oTools.ServerURL;
                            sSvrLocalPath = oDsClientHelpFile.Tables[1].Rows[0]["SERVER_VAULT_PATH"].ToString();
                        }
                        // Once any file needs fetching, every row is revisited. Each row is
                        // checked again, so files that are already current are not fetched a
                        // second time.
                        if (iDownload == 1)
                        {
                            // Getting latest file from server.
                            foreach (DataRow oHlpRow2 in oDsClientHelpFile.Tables[0].Rows)
                            {
                                strSQL = oHlpRow2["VI_VAULT_PATH"].ToString();
                                // Server-side source path, for example vault "D:\Vault" and
                                // component "Guide.chm" give "D:\Vault\CLIENT_FILES\Guide.chm".
                                sSvrFilePath = sSvrLocalPath + "\\CLIENT_FILES\\" + oHlpRow2["VI_COMPONENT"].ToString();
                                // An empty target path places the file directly in the startup
                                // folder.
                                if (oHlpRow2["VI_TARGET_PATH"].ToString() == "")
                                {
                                    sTarget_File_path = Application.StartupPath + "\\" + oHlpRow2["VI_COMPONENT"].ToString();
                                }
                                else
                                {
                                    // A colon in the second character marks an absolute drive path
                                    // such as "C:\Help", which is used as it stands. Anything else
                                    // is taken as relative to the startup folder.
                                    if (oHlpRow2["VI_TARGET_PATH"].ToString().Length > 1 && oHlpRow2["VI_TARGET_PATH"].ToString().Substring(1, 1) == ":")
                                    {
                                        if (!Directory.Exists(oHlpRow2["VI_TARGET_PATH"].ToString()))
                                        {
                                            Directory.CreateDirectory(oHlpRow2["VI_TARGET_PATH"].ToString());
                                        }
                                        sTarget_File_path = oHlpRow2["VI_TARGET_PATH"].ToString() + "\\" + oHlpRow2["VI_COMPONENT"].ToString();
                                    }
                                    else
                                    {
                                        // Relative target, for example startup folder "C:\App"
                                        // with target "Help" gives "C:\App\Help\Guide.chm". The
                                        // folder is created below if it is missing.
                                        sTarget_File_path = Application.StartupPath + "\\" + oHlpRow2["VI_TARGET_PATH"].ToString() + "\\" + oHlpRow2["VI_COMPONENT"].ToString();

                                        if (!Directory.Exists(Application.StartupPath + "\\" + oHlpRow2["VI_TARGET_PATH"].ToString()))
                                        {
                                            Directory.CreateDirectory(Application.StartupPath + "\\" + oHlpRow2["VI_TARGET_PATH"].ToString());
                                        }
                                    }
                                }

                                // A missing file is fetched, with one retry if the first GetFile
                                // does not return 1. It is then verified against the server row if
                                // it now exists. If it still does not exist, iRet keeps GetFile's
                                // result.
                                if (!File.Exists(sTarget_File_path))
                                {
                                    try
                                    {
                                        iRet = oTools.GetFile(sSvrFilePath, sTarget_File_path, objUrl, ref sErr);
                                        if (iRet != 1)
                                        {
                                            iRet = oTools.GetFile(sSvrFilePath, sTarget_File_path, objUrl, ref sErr);
                                        }
                                        if (File.Exists(sTarget_File_path))
                                        {
                                            iRet = oTools.CheckVersionWithServer(sTarget_File_path, oHlpRow2, ref sErr);
                                        }
                                        // Any result other than 1 ends the method at once and
                                        // leaves Version.xml unwritten, so the next call repeats
                                        // the check.
                                        if (iRet != 1)
                                        {
                                            return iRet;
                                        }
                                    }
                                    catch (Exception excep)
                                    {
                                        sErr = excep.Message;
                                        return -1;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // An existing file is checked again before deciding to
                                        // replace it.
                                        iServerVersion = Convert.ToInt32(oHlpRow2["VI_VERSION"].ToString());
                                        if (oDsSettings != null && oDsSettings.Tables.Count > 0 && oDsSettings.Tables["VERSION_INDEX"].Rows.Count > 0)
                                        {
                                            oDsSettings.Tables["VERSION_INDEX"].CaseSensitive = false;
                                            oDataRows = oDsSettings.Tables["VERSION_INDEX"].Select("TRIM(VI_COMPONENT) = '" + oHlpRow2["VI_COMPONENT"].ToString().Trim() + "'");
                                            if (oDataRows.Length == 0)
                                            {
                                                iClientVersion = -1;
                                            }
                                            else
                                            {
                                                oDr = oDataRows[0];
                                                iRet = oTools.CheckVersion(sTarget_File_path, oDr, oHlpRow2, ref sErr);
                                                // Here a CheckVersion result below 1 marks the file
                                                // as stale. A result of 2 aborts, and 1 keeps the
                                                // file.
                                                if (iRet < 1)
                                                {
                                                    iClientVersion = -1;
                                                    iServerVersion = 1;
                                                }
                                                else if (iRet == 2)
                                                {
                                                    throw new Exception("Version conflict. Wrench client is higher version than server.\nYou may need to upgrade server or install a different client to work with this server");
                                                }
                                                else if (iRet == 1)
                                                {
                                                    iClientVersion = 1;
                                                    iServerVersion = 1;
                                                }
                                            }
                                        }
                                        else iClientVersion = -1;

                                        // A mismatch re-fetches over the existing file with the
                                        // same single retry and verify used for missing files.
                                        if (iClientVersion != iServerVersion)
                                        {
                                            iRet = oTools.GetFile(sSvrFilePath, sTarget_File_path, objUrl, ref sErr);
                                            if (iRet != 1)
                                            {
                                                iRet = oTools.GetFile(sSvrFilePath, sTarget_File_path, objUrl, ref sErr);
                                            }
                                            if (File.Exists(sTarget_File_path))
                                            {
                                                iRet = oTools.CheckVersionWithServer(sTarget_File_path, oHlpRow2, ref sErr);
                                            }
                                            if (iRet != 1)
                                            {
                                                return iRet;
                                            }
                                        }
                                    }
                                    catch (Exception excep)
                                    {
                                        sErr = excep.Message;
                                        return -1;
                                    }
                                }
                            }
                            // Reached only after every file was fetched or found current. The
                            // server's version, file version and type are copied into the matching
                            // local rows. The match is exact, without the trimming used above, and
                            // components with no local row are not added.
                            foreach (DataRow oDtRow in oDsClientHelpFile.Tables[0].Rows)
                            {
                                oDataRows = oDsSettings.Tables[0].Select("VI_COMPONENT='" + oDtRow["VI_COMPONENT"].ToString() + "'");
                                if (oDataRows.Length != 0)
                                {
                                    oDataRows[0]["VI_VERSION"] = oDtRow["VI_VERSION"];
                                    oDataRows[0]["FILE_VERSION"] = oDtRow["FILE_VERSION"];
                                    oDataRows[0]["FILE_TYPE"] = oDtRow["FILE_TYPE"];
                                }
                            }
                            // The rows are committed before WriteXml rewrites Version.xml with its
                            // schema. This happens only when a download pass ran; otherwise the
                            // file is left untouched.
                            oDsSettings.Tables[0].AcceptChanges();
                            // Empty the version and re-write it from the latest version
                            oDsSettings.WriteXml(sHlpVerPath, XmlWriteMode.WriteSchema);
                        }
                    }
                }
                else
                {
                    sErr = MsgManager.GetMessage("M_7235");
                    return -1;
                }
                // Also reached when the query returned no version rows, in which case nothing is
                // compared or downloaded.
                iRet = 1;
            }
            catch (Exception excep)
            {
                sErr = excep.Message;
                iRet = -1;
            }
            return iRet;
        }
        /// <summary>
        /// This method integrates all the events, which are programmed in different
        /// classes or forms
        /// </summary>
        private void HandleEvents()
        {
            // These first subscriptions use += alone. Each call to HandleEvents adds them again,
            // unlike the pairs below, which remove the handler first.
            oTools.ReviseDoc += new Shared.Tools.ReviseDocFromSearch(ReviseFromMain);
            oTools.FastTrackDoc += new Shared.Tools.FastTrackRevision(FastTrackFromMain);

            // Revise/FastTrack Documents
            oTools.ReviseDocuments += new Tools.Revise_Documents(ReviseDocuments);
            oTools.FastTrackDocuments += new Tools.Fasttrack_Documents(FastTrackDocs);

            oTools.ReviseBOM += new Shared.Tools.ReviseBOMFromSearch(ReviseBOMFromMain);
            oTools.FastTrackBOM += new Shared.Tools.FastTrackBOMRevision(FastTrackBOMFromMain);

            oTools.RevisePart += new Shared.Tools.RevisePartFromSearch(RevisePartFromMain);
            oTools.FastTrackPart += new Shared.Tools.FastTrackPartRevision(FastTrackPartFromMain);

            oTools.ShowUserDetail += new Shared.Tools.ShowUserDeatils(ShowUserDetails);

            // Removing a delegate that is not attached does nothing. Each remove-then-add pair
            // therefore leaves exactly one subscription, however often it runs.
            oTools.oDisplayCR -= new Shared.Tools.DisplayCR(ShowDcrWindow);
            oTools.oDisplayCR += new Shared.Tools.DisplayCR(ShowDcrWindow);

            oTools.oOpenCN -= new Shared.Tools.OpenCN(ShowDcnWindow);
            oTools.oOpenCN += new Shared.Tools.OpenCN(ShowDcnWindow);

            oTools.oDisplayCn -= new Tools.DisplayCN(InvokeDCN);
            oTools.oDisplayCn += new Tools.DisplayCN(InvokeDCN);

            oTools.oExternalMail -= new Tools.ShowExternalMail(ShowExternalMail);
            oTools.oExternalMail += new Tools.ShowExternalMail(ShowExternalMail);


            // To display mail agent task status (sent mails & message window)
            PlantRoutingEvent();
            // These helpers attach the background-task handlers, such as routing status and the
            // PDF report timer.
            PlantMailingEvent();
            PlantTimerEvent();
            PlantTimerEvent_PDF();
            PlantTaskBarMessage();
            PlantOutBoxPendingItem();
            EventCheckMinimizedUIName();

            //Generic Searches
            oTools.oOpenPartSearch -= new Tools.OpenPartSearch(SearchPart);
            oTools.oOpenPartSearch += new Tools.OpenPartSearch(SearchPart);

            oTools.oOpenRelatedPart -= new Tools.OpenRelatedPart(Link3DwithPart);
            oTools.oOpenRelatedPart += new Tools.OpenRelatedPart(Link3DwithPart);

            oTools.oOpenBomDetails -= new Tools.OpenBomDetails(ShowBOMDetails);
            oTools.oOpenBomDetails += new Tools.OpenBomDetails(ShowBOMDetails);

            oTools.oOpenBomSearch -= new Tools.OpenBomSearch(SearchBOM);
            oTools.oOpenBomSearch += new Tools.OpenBomSearch(SearchBOM);

            oTools.oOpenBomGroupSearch -= new Tools.OpenBomGroupSearch(SearchBOMGroup);
            oTools.oOpenBomGroupSearch += new Tools.OpenBomGroupSearch(SearchBOMGroup);

            oTools.oOpenBomUsageSearch -= new Tools.OpenBomUsageSearch(SearchBOMUsage);
            oTools.oOpenBomUsageSearch += new Tools.OpenBomUsageSearch(SearchBOMUsage);

            oTools.oOpenDocSearch -= new Tools.OpenDocSearch(SearchDoc);
            oTools.oOpenDocSearch += new Tools.OpenDocSearch(SearchDoc);

            oTools.oShowPartDetail -= new Tools.ShowPartDetail(Show_PartDetails);
            oTools.oShowPartDetail += new Tools.ShowPartDetail(Show_PartDetails);

            oTools.oShowDocDetail -= new Tools.ShowDocDetail(Show_DocDetails);
            oTools.oShowDocDetail += new Tools.ShowDocDetail(Show_DocDetails);

            oTools.oShowTaskDetails -= new Tools.ShowTaskDetails(ShowTaskDetails);
            oTools.oShowTaskDetails += new Tools.ShowTaskDetails(ShowTaskDetails);

            oTools.oShowFactoryOrder -= new Tools.ShowFactoryOrder(ShowFactoryOrder);
            oTools.oShowFactoryOrder += new Tools.ShowFactoryOrder(ShowFactoryOrder);

            oTools.oOpenXrefGenealogy -= new Tools.OpenXrefGenealogy(ShowXrefGenealogy);
            oTools.oOpenXrefGenealogy += new Tools.OpenXrefGenealogy(ShowXrefGenealogy);

            oTools.eShowHelp -= new Tools.ShowHelp(GetHelp);
            oTools.eShowHelp += new Tools.ShowHelp(GetHelp);

            oTools.SavePartCustom -= new Shared.Tools.SavePartCustomProperty(SavePartCustomChar);
            oTools.SavePartCustom += new Shared.Tools.SavePartCustomProperty(SavePartCustomChar);

            oTools.oGet_BOM -= new Tools.Get_BOM(Get_Boms);
            oTools.oGet_BOM += new Tools.Get_BOM(Get_Boms);

            oTools.oNew_Bom -= new Tools.New_Bom(New_Boms);
            oTools.oNew_Bom += new Tools.New_Bom(New_Boms);

        }

        /// <summary>
        /// Public and built on remove-then-add, so repeated calls do not double the routing-status
        /// handler. Subscription errors are logged, and a failing log call is ignored.
        /// </summary>
        public void PlantRoutingEvent()
        {
            try
            {
                
                this.oTools.eBackgroundRouting -= new Shared.Tools.BackgroundRouting(ShowRoutingStatusUI);
                this.oTools.eBackgroundRouting += new Shared.Tools.BackgroundRouting(ShowRoutingStatusUI);
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", "frmMain", "PlantRoutingEvent");
                }
                catch
                {
                }
            }
        }
       
        public void PlantPDFReportMessage()
        {
            try
            {
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "PlantTaskBarMessage", "frmMain", "PlantTimer");
                }
                catch (Exception) { }
            }
        }

        public void PlantTimerEvent_PDF()
        {
            try
            {
                // Attaches HandlePDFTimer to the PDF timer event, again removing it first so it is
                // attached once.
                oTools.ePostTimer_PDF -= new Tools.PostTimer_Report(HandlePDFTimer);
                oTools.ePostTimer_PDF += new Tools.PostTimer_Report(HandlePDFTimer);
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", "frmMain", "FrameWork");
                }
                catch (Exception) { }
            }

        }

        #region Generic Searches from Main Window

        private void SearchPart(string sCriteria, int iSearchAndSelectData, ref DataSet oDsResult)
        {
            try
            {
                // The criteria and the search-and-select flag go straight to the part search form,
                // which is shown modally without maximize or minimize buttons.
                PartMaster.frmPartSearch oFrmPartSearch = new PartMaster.frmPartSearch(ref oTools, iSearchAndSelectData, sCriteria);

                oFrmPartSearch.MaximizeBox = false;
                oFrmPartSearch.MinimizeBox = false;
                oFrmPartSearch.ShowDialog();
                // The results are read after the dialog closes and before Dispose.
                oDsResult = oFrmPartSearch.PropDsSearchResults;
                oFrmPartSearch.Dispose();
            }
            catch (Exception excep)
            {
                // On failure the caller's oDsResult is left as it was passed in.
                MessageBox.Show(MsgManager.GetMessage("M_1263"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// To save customproperties input to wsessioncontext table 
        /// </summary>      
        private void SavePartCustomChar(int iRevPartID, int iPartRevNo)
        {
            PartTools oPartTools;
            try
            {
                // Negative part IDs are ignored. The result goes to the class-level iRet and sErr,
                // because the void signature gives the caller no return value.
                if (iRevPartID < 0) return;
                oPartTools = new PartTools(ref oTools);
                iRet = oPartTools.SavePartCustomChars(iRevPartID, iPartRevNo, ref sErr);
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Explorer");
                }
                catch { }
            }
        }

        private void Link3DwithPart(string sCriteria, int iSearchAndSelectData, ref DataSet oDsResult)
        {
            try
            {
                // Same modal pattern as SearchPart, but the results come from the related-parts
                // form.
                PartMaster.frmRelatedParts oFrmRelatedParts = new PartMaster.frmRelatedParts(ref oTools, iSearchAndSelectData, sCriteria);

                oFrmRelatedParts.ShowDialog();
                oDsResult = oFrmRelatedParts.PropDsSearchResults;
                oFrmRelatedParts.Dispose();
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1264"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void SearchDoc(ref DataSet oDsResult)
        {
            try
            {
                Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                string sErr = string.Empty;
                int iRet = -1;
                // DocumentTools fills oDsResult in Search display mode. Its error text stays in
                // the local sErr.
                iRet = oDocumentTools.Get_Documents(Enumerators.Document.CorrespondenceDisplayMode.Search, ref oDsResult, ref sErr);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1263"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void Show_PartDetails(int iPart_ID)
        {
            try
            {
                // Opens the part detail form modally for the given part ID.
                PartMaster.frmPartDetails oFrmPartDetails = new PartMaster.frmPartDetails(iPart_ID, ref oTools);
                oFrmPartDetails.ShowDialog();
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1263"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void Get_Boms(ref DataSet oDsSearch, int iBOM_Category)
        {
            CEnum.BOMCategory eBOMCategory;
            BOM.BOMUtilities oBOMUtilities = null;
            try
            {
                // The integer is cast straight to the enum. Values outside the defined categories
                // pass through unchanged. The false argument sits where SearchBOM passes its
                // multiple-selection flag.
                eBOMCategory = (CEnum.BOMCategory)iBOM_Category;
                oBOMUtilities = new BOM.BOMUtilities(ref oTools);
                iRet = oBOMUtilities.Get_BOM(eBOMCategory, ref oDsSearch, false, ref sErr);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void New_Boms(ref int iNewBomId)
        {
            try
            {
                DataTable oDtBomID = new DataTable();
                // The new-BOM form opens with an empty ID table and is marked as new before it is
                // shown.
                BOM.frmNewBOM oFrmNewBOM = new BOM.frmNewBOM(ref oTools, 0, oDtBomID, Enumerators.ObjectType.BOM, true);
                oFrmNewBOM.IsNew = true;
                oFrmNewBOM.ShowDialog();
                // The caller's ID changes only when the form reports a positive BOM ID, so a
                // cancelled dialog leaves it unchanged.
                if (oFrmNewBOM.iBOM_iD > 0)
                    iNewBomId = oFrmNewBOM.iBOM_iD;
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void Show_DocDetails(int iIDoc_ID)
        {
            try
            {
                string sErrMsg = string.Empty;
                Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                oDocumentTools.Show(iIDoc_ID, ref sErrMsg);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1263"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void ShowTaskDetails(int iTaskId)
        {
            try
            {
                string sErr = string.Empty;
                WorkBreakdown.frmTaskDetails oFrmTaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools, 5);
                // The task ID and call options are set first, Get_TaskDetails is called next, and
                // only then is the dialog shown.
                oFrmTaskDetails.iTask_ID = iTaskId;
                oFrmTaskDetails.iCalledFromUsageInformation = 1;
                oFrmTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.Normal;
                oFrmTaskDetails.Get_TaskDetails(ref sErr);
                oFrmTaskDetails.ShowDialog();
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1265"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void ShowFactoryOrder(int iFO_ID, string sObjName)
        {
            try
            {
                string sErrMsg = string.Empty;
                // Opens the factory order by ID through cFactoryOrder.
                Factory_Order.cFactoryOrder oFactoryOrder = new Factory_Order.cFactoryOrder(ref oTools);
                oFactoryOrder.cFactoryOrder_open(iFO_ID);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1262"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void SearchBOM(int iBomCategory, ref DataSet roDs, bool bMultipleSel, int iPartGenoKey, ref string rsErr, bool is_task_refer)
        {
            try
            {
                BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);
                // Every argument is passed through, with the category cast to the BOM category
                // enum.
                oBOMUtilities.Get_BOM((CEnum.BOMCategory)iBomCategory, ref roDs, bMultipleSel, ref rsErr, iPartGenoKey, is_task_refer);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void SearchBOMGroup(int isConfigurable, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);
                oBOMUtilities.Get_BOMGroup(isConfigurable, ref roDs, ref rsErr);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1259"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void SearchBOMUsage(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);
                oBOMUtilities.Get_BOMUsage(ref roDs, ref rsErr);
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1261"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void ShowBOMDetails(int iBomCategory, int iBomGenokey, int iBomID, int iCalledFromWS)
        {
            int iLinkedPartId = -1;
            string slinkedPartRev = string.Empty;
            try
            {
                // Read access on the BOM is checked first. If it is denied, message M_4812 is
                // shown and nothing opens.
                CSecurity oSecurity = new CSecurity(ref oTools);          
                if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iBomID, oTools.LoginName, CSecurity.SecurityAccess.Read, ref sErr))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4812"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                CBom oBomBizLogic = new CBom();
                sErr = string.Empty;
                // The BOM's linked part must also be viewable. The denial message has the part
                // revision and ")." appended. If no linked part is found, M_6064 is shown and
                // nothing opens.
                if (oBomBizLogic.GetPartIDByBOM(iBomID, ref iLinkedPartId, ref slinkedPartRev, ref sErr) == CEnum.ReturnCodes.Success)
                {
                    if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Part, iLinkedPartId, oTools.LoginName, CSecurity.SecurityAccess.ViewPart, ref sErr))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4816")+ slinkedPartRev + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // A caller value of -1 opens the explorer, and any other value opens the
                // property-values form with that value passed on.
                if (iCalledFromWS == -1)
                {
                    int iType = 0;
                    BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);
                    // A failing lookup of the last cached view throws with sErr. The catch below
                    // reports it with M_1258.
                    iRet = oBOMUtilities.GetLastCachedBOMView(ref iType,ref sErr);
                    if(iRet !=(int)CEnum.ReturnCodes.Success) throw new Exception(sErr);
                    // The cached view type selects the explorer's constructor mode: -1 gives 0, -2
                    // gives 1, -3 gives 2, and any other value gives 1. For example, a cached type
                    // of -3 opens the explorer with mode 2.
                    if (iType ==-1)
                    {
                        // Call BOM Explorer
                        BOM.frmBOMExplorerComprehensiveView ofrmBOMExplorerComprehensiveView = new BOM.frmBOMExplorerComprehensiveView(0, ref oTools);
                        ofrmBOMExplorerComprehensiveView.iParentBOMId = iBomID;
                        ofrmBOMExplorerComprehensiveView.eBOMCategory = (CEnum.BOMCategory)iBomCategory;
                        ofrmBOMExplorerComprehensiveView.iGenoKey = iBomGenokey;
                        ofrmBOMExplorerComprehensiveView.ShowDialog();
                    }
                    else if (iType ==-2)
                    {
                        BOM.frmBOMExplorerComprehensiveView ofrmBOMExplorerComprehensiveView = new BOM.frmBOMExplorerComprehensiveView(1, ref oTools);
                        ofrmBOMExplorerComprehensiveView.iParentBOMId = iBomID;
                        ofrmBOMExplorerComprehensiveView.eBOMCategory = (CEnum.BOMCategory)iBomCategory;
                        ofrmBOMExplorerComprehensiveView.iGenoKey = iBomGenokey;
                        ofrmBOMExplorerComprehensiveView.ShowDialog();
                    }
                    else  if(iType==-3)
                    {
                        BOM.frmBOMExplorerComprehensiveView ofrmBOMExplorerComprehensiveView = new BOM.frmBOMExplorerComprehensiveView(2, ref oTools);
                        ofrmBOMExplorerComprehensiveView.iParentBOMId = iBomID;
                        ofrmBOMExplorerComprehensiveView.eBOMCategory = (CEnum.BOMCategory)iBomCategory;
                        ofrmBOMExplorerComprehensiveView.iGenoKey = iBomGenokey;
                        ofrmBOMExplorerComprehensiveView.ShowDialog();
                    }
                    else
                    {
                        BOM.frmBOMExplorerComprehensiveView ofrmBOMExplorerComprehensiveView = new BOM.frmBOMExplorerComprehensiveView(1, ref oTools);
                        ofrmBOMExplorerComprehensiveView.iParentBOMId = iBomID;
                        ofrmBOMExplorerComprehensiveView.eBOMCategory = (CEnum.BOMCategory)iBomCategory;
                        ofrmBOMExplorerComprehensiveView.iGenoKey = iBomGenokey;
                        ofrmBOMExplorerComprehensiveView.ShowDialog();
                    }
                }
                else
                {
                    // The property-values form receives the category, genealogy key, BOM ID and
                    // the caller value.
                    BOM.frmBOMPropertyValues ofrmBomPropValues = new BOM.frmBOMPropertyValues(ref oTools);
                    ofrmBomPropValues.BOMCategory = (CEnum.BOMCategory)iBomCategory;
                    ofrmBomPropValues.GenoKey = iBomGenokey;
                    ofrmBomPropValues.BOM_ID = iBomID;
                    ofrmBomPropValues.WS_CalledFromWorkspace = iCalledFromWS;
                    ofrmBomPropValues.ShowDialog();


                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1258"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Framework");
                }
                catch { }
            }
        }

        private void InvokeDCN(object Sender, ToolsDCNArgs e)
        {
            try
            {
                int iRetVal = -1;
                ChangeManagement.CChangeManagement oChangeMngment = new ChangeManagement.CChangeManagement(ref oTools);
                // Starts the change notice as an external origin, using the document and task IDs
                // carried in the event arguments. Any exception is dropped silently, with no
                // message or log.
                iRetVal = oChangeMngment.InvokeDCN(Enumerators.ChangeManagement.EDCN_ORIGINS.eDCN_External, e.viDOC_ID, e.viTask_ID, this, this, FormWindowState.Normal, false, true);
                if (iRetVal != 1) return;
            }
            catch
            {
            }
        }
        #endregion
        /// <summary>
        /// To open External Mail Configure form from wrench task bar
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void ShowExternalMail(object Sender, EventArgs e)
        {
            try
            {
                DataSet ods = new DataSet();
                string sErr = string.Empty;
                string[] sSql;
                int iConfigAllowInternalMail = 0, iConfigAllowExternalMail = 0, iConfigAllowSMS = 0;
                sSql = new string[2];
                // The first statement reads the global mail switches, and the second reads the
                // current user's own switches. Quotes in the login name are doubled for the SQL
                // literal, and a null name becomes an empty string.
                sSql[0] = "*,SELECT ALLOW_INTERNAL_MAIL,ALLOW_EXTERNAL_MAIL,ALLOW_SMS FROM CONFIG_MAIL";
                sSql[1] = "*,SELECT ALLOW_EXTERNAL_MAIL,ALLOW_SMS FROM USER_MSTR WHERE LOGIN_NAME=N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                if (oTools.GetData(oTools.Native, sSql, ref ods, ref sErr) == (int)CEnum.ReturnCodes.Success)
                {
                    // The global values are read only when GetData succeeds. TryParse leaves 0 for
                    // any value it cannot parse.
                    int.TryParse(ods.Tables[0].Rows[0]["ALLOW_INTERNAL_MAIL"].ToString(), out iConfigAllowInternalMail);
                    int.TryParse(ods.Tables[0].Rows[0]["ALLOW_EXTERNAL_MAIL"].ToString(), out iConfigAllowExternalMail);
                    int.TryParse(ods.Tables[0].Rows[0]["ALLOW_SMS"].ToString(), out iConfigAllowSMS);
                }
                // The user's row overrides the external-mail and SMS switches, while internal mail
                // comes only from the global row. For example, global ALLOW_EXTERNAL_MAIL 1 with
                // user value 0 passes 0 to the form.
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[1].Rows.Count > 0)
                {
                    int.TryParse(ods.Tables[1].Rows[0]["ALLOW_EXTERNAL_MAIL"].ToString(), out iConfigAllowExternalMail);
                    int.TryParse(ods.Tables[1].Rows[0]["ALLOW_SMS"].ToString(), out iConfigAllowSMS);
                }
                // The form receives the three switches followed by the constants 0 and 1. The
                // current login name is set before the dialog opens.
                Mail.frmExternalMailConfigure frmMailConfig = new Mail.frmExternalMailConfigure(ref oTools, iConfigAllowInternalMail, iConfigAllowExternalMail, iConfigAllowSMS, 0, 1);
                frmMailConfig.sCurrentLoginName = oTools.LoginName;
                frmMailConfig.ShowDialog();
            }
            catch { }
        }
    }
}
