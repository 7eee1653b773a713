using System;
using System.Data;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    /// The requests that the program and its modules hand to the main window. The ones the modules
    /// raise are public delegate fields, so that any holder of the Tools can invoke them
    /// (oTools.oShowDocDetail?.Invoke(id)); the main window subscribes with += (frmMain_New).
    /// </summary>
    public partial class Tools
    {
        #region Delegates and args
        public enum LightsMode
        {
            Grey,
            Green,
            Red
        }

        public enum RefreshWS
        {
            ActiveTree
        }

        public class ToolsArgs : EventArgs
        {
            public LightsMode veLightMode;

            public ToolsArgs(LightsMode eLightMode)
            {
                veLightMode = eLightMode;
            }
        }

        /// <summary>A link in a mail that points to an object: its type, its id and whether it came from a workspace.</summary>
        public class GotoObjectEventArgs : EventArgs
        {
            public int Obj { get; set; }
            public int ObjId { get; set; }
            public int FromWS { get; set; }

            public GotoObjectEventArgs(int iObj, int iObjId, int iFromWS)
            {
                Obj = iObj;
                ObjId = iObjId;
                FromWS = iFromWS;
            }
        }

        public delegate void DelegateCallLights(object Sender, ToolsArgs e);
        public delegate void delegateStartExplorer();
        public delegate void BackgroundMailing();
        public delegate void BackgroundRouting();
        public delegate void PostTimer();
        public delegate void PostTimer_Report();
        public delegate void ShowHelp(object sender, HelpEventArgs hlpevent);
        public delegate void ReviseDocFromSearch(object Sender, DCRArgs e);
        public delegate void FastTrackRevision(object Sender, DCRArgs e);
        public delegate void Revise_Documents(object Sender, DCRArgs e);
        public delegate void Fasttrack_Documents(object Sender, DCRArgs e);
        public delegate void ReviseBOMFromSearch(object Sender, DCRArgs e);
        public delegate void FastTrackBOMRevision(object Sender, DCRArgs e);
        public delegate void RevisePartFromSearch(object Sender, DCRArgs e);
        public delegate void FastTrackPartRevision(object Sender, DCRArgs e);
        public delegate void ShowUserDeatils(object Sender, UserArgs e);
        public delegate void DisplayCR(object sender, DCRArgs oDcrArgs);
        public delegate void OpenCN(object sender, ToolsDCNArgs oDcnArgs);
        public delegate void DisplayCN(object Sender, ToolsDCNArgs e);
        public delegate void ShowExternalMail(object Sender, EventArgs e);
        public delegate void OpenPartSearch(string sCriteria, int iSearchAndSelectData, ref DataSet oDsResult);
        public delegate void OpenRelatedPart(string sCriteria, int iSearchAndSelectData, ref DataSet oDsResult);
        public delegate void OpenBomDetails(int iBomCategory, int iBomGenokey, int iBomID, int iCalledFromWS);
        public delegate void OpenBomSearch(int iBomCategory, ref DataSet roDs, bool bMultipleSel, int iPartGenoKey, ref string rsErr, bool is_task_refer);
        public delegate void OpenBomGroupSearch(int isConfigurable, ref DataSet roDs, ref string rsErr);
        public delegate void OpenBomUsageSearch(ref DataSet roDs, ref string rsErr);
        public delegate void OpenDocSearch(ref DataSet oDsResult);
        public delegate void ShowPartDetail(int iPart_ID);
        public delegate void ShowDocDetail(int iIDoc_ID);
        public delegate void ShowTaskDetails(int iTaskId);
        public delegate void ShowFactoryOrder(int iFO_ID, string sObjName);
        public delegate void OpenXrefGenealogy(Enumerators.XrefGenelogyOrgin enumXrefType);
        public delegate void SavePartCustomProperty(int iRevPartID, int iPartRevNo);
        public delegate void Get_BOM(ref DataSet oDsSearch, int iBOM_Category);
        public delegate void New_Bom(ref int iNewBomId);
        #endregion

        #region Events raised here
        /// <summary>The state of the server calls changed (green: working, red: the last call failed).</summary>
        public event DelegateCallLights CallLights;
        public event delegateStartExplorer eventStartExplorer;
        public event ShowHelp eShowHelp;
        /// <summary>Raised when the session ended and the user did not log in again.</summary>
        public event EventHandler SessionExpireEventHandler;
        /// <summary>Raised when the mail interval changes (iMailIntervel), so the main window restarts its mail timer.</summary>
        public event PostTimer ePostTimer;
        /// <summary>Raised when bStopReportChecking is set: false starts PDF-report checking, true stops it.</summary>
        public event PostTimer_Report ePostTimer_PDF;
        #endregion

        #region Requests the modules raise (delegate fields)
        public BackgroundMailing eBackgroundMailing;
        public BackgroundRouting eBackgroundRouting;
        public ReviseDocFromSearch ReviseDoc;
        public FastTrackRevision FastTrackDoc;
        public Revise_Documents ReviseDocuments;
        public Fasttrack_Documents FastTrackDocuments;
        public ReviseBOMFromSearch ReviseBOM;
        public FastTrackBOMRevision FastTrackBOM;
        public RevisePartFromSearch RevisePart;
        public FastTrackPartRevision FastTrackPart;
        public ShowUserDeatils ShowUserDetail;
        public DisplayCR oDisplayCR;
        public OpenCN oOpenCN;
        public DisplayCN oDisplayCn;
        public ShowExternalMail oExternalMail;
        public OpenPartSearch oOpenPartSearch;
        public OpenRelatedPart oOpenRelatedPart;
        public OpenBomDetails oOpenBomDetails;
        public OpenBomSearch oOpenBomSearch;
        public OpenBomGroupSearch oOpenBomGroupSearch;
        public OpenBomUsageSearch oOpenBomUsageSearch;
        public OpenDocSearch oOpenDocSearch;
        public ShowPartDetail oShowPartDetail;
        public ShowDocDetail oShowDocDetail;
        public ShowTaskDetails oShowTaskDetails;
        public ShowFactoryOrder oShowFactoryOrder;
        public OpenXrefGenealogy oOpenXrefGenealogy;
        public SavePartCustomProperty SavePartCustom;
        public Get_BOM oGet_BOM;
        public New_Bom oNew_Bom;
        /// <summary>Check-out states changed (a download finished): the explorer refreshes the items shown.</summary>
        public EventHandler oRefreshCheckOutStatus;
        #endregion

        #region Properties that raise events
        int iMailInterval;
        bool bStopReport, bRaisingPDF;

        /// <summary>Minutes between mail checks; a change raises ePostTimer.</summary>
        public int iMailIntervel
        {
            get { return iMailInterval; }
            set
            {
                iMailInterval = value;
                if (ePostTimer != null) ePostTimer();
            }
        }

        /// <summary>Set true to stop PDF-report checking, false to start it; every set (but one made by the handler) raises ePostTimer_PDF.</summary>
        public bool bStopReportChecking
        {
            get { return bStopReport; }
            set
            {
                bStopReport = value;
                // The handler's own reset to false (HandlePDFTimer, after it stopped the timer) only
                // consumes the stop request: a set made while the event runs raises nothing.
                if (bRaisingPDF || ePostTimer_PDF == null) return;
                bRaisingPDF = true;
                try
                {
                    ePostTimer_PDF();
                }
                finally
                {
                    bRaisingPDF = false;
                }
            }
        }
        #endregion

        #region Raising the events
        LightsMode eLights = LightsMode.Grey;

        /// <summary>Raises CallLights when the state of the server calls changes.</summary>
        void RaiseLights(LightsMode eMode)
        {
            if (eMode == eLights) return;
            eLights = eMode;
            try
            {
                if (CallLights != null) CallLights(this, new ToolsArgs(eMode));
            }
            catch
            {
            }
        }

        internal void RaiseSessionExpired()
        {
            if (SessionExpireEventHandler != null) SessionExpireEventHandler(this, EventArgs.Empty);
        }

        public void StartExplorer()
        {
            if (eventStartExplorer != null) eventStartExplorer();
        }

        public void ShowHelp_Event()
        {
            if (eShowHelp != null) eShowHelp(this, new HelpEventArgs(Cursor.Position));
        }
        #endregion

        #region Requests to the main window and the explorer
        public void ShowBOMDetails(int iBomCategory, int iBomGenoKey, int iBomID, int iCalledFromWS)
        {
            if (oOpenBomDetails != null) oOpenBomDetails(iBomCategory, iBomGenoKey, iBomID, iCalledFromWS);
        }

        /// <summary>Fast-track revision of the documents listed (IDOC_ID rows).</summary>
        public void FastTrakDocs(DataTable oDtDocs, int iCalledFrom)
        {
            if (FastTrackDocuments != null) FastTrackDocuments(this, new DCRArgs { voDtObjects = oDtDocs, viCalledFrom = iCalledFrom });
        }

        /// <summary>Revision of the documents listed.</summary>
        public void ReviseDocs(DataTable oDtDocs)
        {
            if (ReviseDocuments != null) ReviseDocuments(this, new DCRArgs { voDtObjects = oDtDocs });
        }

        /// <summary>Raises a change request (revision) for a part.</summary>
        public void RaisePartCR_Event(int iPartID, int iCalledFrom)
        {
            if (RevisePart != null) RevisePart(this, new DCRArgs { viObject_ID = iPartID, viCalledFrom = iCalledFrom, viObject_Type = (int)Enumerators.Objects.Part });
        }

        /// <summary>Fast-track revision of a part.</summary>
        public void FastTrakPartCR_Event(int iPartID, int iCalledFrom)
        {
            if (FastTrackPart != null) FastTrackPart(this, new DCRArgs { viObject_ID = iPartID, viCalledFrom = iCalledFrom, viObject_Type = (int)Enumerators.Objects.Part });
        }

        /// <summary>Refreshes the workspace: the explorer rebuilds its tree.</summary>
        public void RefreshWorkspace_Event(RefreshWS eRefresh, int iObjectType, int iObjectID, int iGenoKey, bool bSelect)
        {
            UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.RefreshExplorer);
        }

        /// <summary>Handler for another Tools' oRefreshCheckOutStatus: the explorer refreshes the items shown.</summary>
        public void Refresh_CheckOutStatus(object sender, EventArgs e)
        {
            UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.RefreshData);
        }

        /// <summary>
        /// Handler for the download manager's status: when a download window closes, the check-out
        /// states are refreshed (oRefreshCheckOutStatus, else the explorer directly).
        /// </summary>
        public void Update_FileOperationDataset(Enumerators.DownloadStatus eStatus, DataRow oDrow)
        {
            if (eStatus != Enumerators.DownloadStatus.Close) return;
            if (oRefreshCheckOutStatus != null) oRefreshCheckOutStatus(this, EventArgs.Empty);
            else Refresh_CheckOutStatus(this, EventArgs.Empty);
        }
        #endregion
    }
}
