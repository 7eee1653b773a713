// Stand-in for the maker's FileManager module: copies files out of the server replacement's vault
// (FILE_INDEX.VAULT_PATH), the viewer setting, replication requests (one server here), the personal-folder
// list that objects are sent to, and the object kinds personal folders hold (DMObjects).
using System;
using System.Data;
using System.Windows.Forms;
using Modules;
using Shared;

namespace FileManager
{
    /// <summary>The kinds of object a personal folder holds, numbered as the explorer's objects.</summary>
    public enum DMObjects
    {
        eDocument = Enumerators.Objects.Document, eDocumentObject = Enumerators.Objects.Documents, eTask = Enumerators.Objects.Task,
        ePart = Enumerators.Objects.Part, eECN = Enumerators.Objects.ChangeNote, eWRSProject = Enumerators.Objects.Project,
        eMom = Enumerators.Objects.MOM, eCorrespondence = Enumerators.Objects.Correspondence, eTransmittal = Enumerators.Objects.Transmittal,
        eTransmittalObject = Enumerators.Objects.TRANSMITTAL, ePersonalFolder = Enumerators.Objects.Personal_Folder, eEntity = Enumerators.Objects.Entity
    }

    public class FileManager
    {
        private Tools oTools;

        public FileManager(ref Tools oTools) { this.oTools = oTools; }

        /// <summary>Copies the vault file to sTarget (a file path, or a folder that receives it under its own name); 1 on success.</summary>
        public int Copy(int iFileID, string sTarget, ref string rsErr)
        {
            try { new Document.DocumentTools(ref oTools).GetFileTo(iFileID, sTarget); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Copy", "FileManager"); }
        }

        public int Copy(int iFileID, string sTarget, ref string rsErr, int iMode) { return Copy(iFileID, sTarget, ref rsErr); }

        /// <summary>Copies the vault file to the path given first (as in the archive's calls).</summary>
        public int Copy(string sTarget, int iFileID, ref string rsErr) { return Copy(iFileID, sTarget, ref rsErr); }

        /// <summary>The viewer the session uses: the PDF viewer when it is integrated (SYS_CONFIG.INTEGRATE_PDFVIEWER), else the desktop viewer.</summary>
        public int GetViewer(int iDocID, int iRevNo, int iVerNo, Enumerators.ControlSettings.ViewMode eMode, ref Enumerators.ControlSettings.ViewerSettings reViewer, ref string rsErr)
        {
            reViewer = oTools.IntegratePDFViewer == 1 ? Enumerators.ControlSettings.ViewerSettings.PDF : Enumerators.ControlSettings.ViewerSettings.Maximize;
            return 1;
        }

        /// <summary>
        /// A file needs copying to another server only when its project is served from a different vault; the server
        /// replacement keeps one vault for all its servers, so no request is raised: 0, with the reason in rsMessage.
        /// </summary>
        public int CheckAndRaiseReplicationRequest(int iOrderID, int iDocID, bool bPrompt, bool bTask, string sMessage, int iServerID, ref string rsMessage)
        {
            rsMessage = "The file is in the vault that every server here uses (" + Db.Srv(oTools).VaultFolder + ").";
            return 0;
        }
    }

    /// <summary>Lists the user's personal folders of the objects' kind (FOLDER_TYPE); the objects (oDtObjects, column OBJECT_ID) are sent to the folder picked.</summary>
    public class frmPersonalFolderList : Form
    {
        public bool bWindowCallForSendToPersonalFolder;
        public int getFolderType, iSubType;
        private Tools oTools;
        private DataTable dtObjects;

        public frmPersonalFolderList(ref Tools oTools, DataTable dtObjects) { this.oTools = oTools; this.dtObjects = dtObjects; Text = "Send to Personal Folder"; }

        public new DialogResult ShowDialog()
        {
            DataTable dtPick = StandInForm.Pick(Text, Db.Query(oTools, "SELECT FOLDER_ID, FOLDER_NAME, FOLDER_STRING FROM EXPLORER_FOLDER WHERE LOGIN_NAME = @p0 AND (FOLDER_TYPE = @p1 OR @p1 < 0) ORDER BY FOLDER_STRING, FOLDER_NAME",
                oTools.LoginName, getFolderType), false);
            if (dtPick == null) return DialogResult = DialogResult.Cancel;
            int iFolderID = Document.DocumentTools.Int(dtPick.Rows[0]["FOLDER_ID"]);
            foreach (DataRow dr in (dtObjects ?? new DataTable()).Rows)
            {
                int iID = Document.DocumentTools.RowDocID(dr);
                if (Db.ScalarInt(oTools, "SELECT COUNT(*) FROM EXPLORER_FOLDER_OBJECTS WHERE FOLDER_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", iFolderID, iID, getFolderType) == 0)
                    Db.Execute(oTools, "INSERT INTO EXPLORER_FOLDER_OBJECTS (FOLDER_ID, OBJECT_ID, OBJECT_TYPE, ADDED_BY, ADDED_ON) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        iFolderID, iID, getFolderType, oTools.LoginName, DateTime.Now);
            }
            return DialogResult = DialogResult.OK;
        }
    }
}
