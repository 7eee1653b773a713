// Stand-in for the maker's Document module, class DocumentTools: the document jobs that the program
// hands to the module (add, check out, check in, copy out, replace, revise, remove, view, details),
// done minimally on the server replacement's database (DOC_INFO, FILE_INDEX, DOC_INFO_REV, ...) and
// its vault (files under "Files/<FILE_ID>/<name>"; see /tmp/modA_notes.md for the layout).
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Document
{
    /// <summary>DOC_INFO.DOC_STATUS values: a new or revised document is In_Work; checking it out and in sets FILE_INDEX's COUT_* columns, not a status.</summary>
    public enum DocumentStatus { In_Work = 0, Checked_In = 1, Checked_Out = 2, Released = 3, Obsolete = 4 }

    public partial class DocumentTools
    {
        public enum DocType { INVALID = -1, REGULAR_DOC = 0, WBS = 1, FACTORY_ORDER = 2 }
        public enum ReferenceAddType { Incoming = 0, Outgoing = 1 }

        public struct DocumentTaskRevsionData
        {
            public int iPredefined_RevisionNo, iPredefined_MajorNumber, iPredefined_MinorNumber;
            public string sPredefined_UserRevisionNumber;

            public DocumentTaskRevsionData(int iRevisionNo, int iMajorNumber, int iMinorNumber, string sUserRevisionNumber)
            {
                iPredefined_RevisionNo = iRevisionNo; iPredefined_MajorNumber = iMajorNumber;
                iPredefined_MinorNumber = iMinorNumber; sPredefined_UserRevisionNumber = sUserRevisionNumber;
            }
        }

        private Tools oTools;
        /// <summary>True when the user cancelled the last check out / replace.</summary>
        public bool bCheckOutCancelled, bReplaceCancelled, bFromDocDetailsLoad;
        /// <summary>Whether adding an associated document asks to send it (AssoDocStatus value).</summary>
        public int PromptToSend;

        public DocumentTools(ref Tools oTools) { this.oTools = oTools; }

        private const string SelDoc = "SELECT DI.*, FI.ORIGINAL_F_NAME, FI.VAULT_PATH, FI.COUT_BY, FI.DOC_TYPE, DSM.DOC_STATUS_DESC AS STATUS_DESC, " +
            "DI.USER_REV_NO_INDEX AS REV_NO_INDEX, DI.USER_REV_SERIES_ID AS REV_SERIES_ID, (SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC DLD WHERE DLD.GENO_KEY = DI.GENO_KEY) AS ID " +
            "FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID LEFT JOIN DOC_STATUS_MSTR DSM ON DSM.DOC_STATUS_ID = DI.DOC_STATUS ";

        #region database and vault helpers
        /// <summary>The document's row (DOC_INFO with its file's name, vault path and checked-out user), or null.</summary>
        internal DataRow DocRow(int iDocID)
        {
            DataTable dt = Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID = @p0", iDocID);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        private DataRow DocRowOrThrow(int iDocID)
        {
            DataRow dr = DocRow(iDocID);
            if (dr == null) throw new Exception("The document " + iDocID + " does not exist.");
            return dr;
        }

        internal static string Str(object o) { return o == null || o == DBNull.Value ? string.Empty : o.ToString(); }
        internal static int Int(object o, int iDefault = -1) { int i; return int.TryParse(Str(o), out i) ? i : iDefault; }

        /// <summary>The id of a document row: IDOC_ID, else ITEM_ID, else DOCID, else OBJECT_ID, else the first column.</summary>
        internal static int RowDocID(DataRow dr)
        {
            foreach (string s in new[] { "IDOC_ID", "ITEM_ID", "DOCID", "OBJECT_ID" })
                if (dr.Table.Columns.Contains(s)) return Int(dr[s]);
            return Int(dr[0]);
        }

        internal static string VaultName(int iFileID, string sFileName, string sVaultPath)
        {
            return string.IsNullOrEmpty(sVaultPath) ? "Files/" + iFileID + "/" + sFileName : sVaultPath;
        }

        /// <summary>Stores a local file in the vault as a new FILE_INDEX row; returns its FILE_ID.</summary>
        internal int NewFile(string sLocalPath)
        {
            int iFileID = Db.ScalarInt(oTools, "SELECT IFNULL(MAX(FILE_ID), 0) + 1 FROM FILE_INDEX");
            string sName = Path.GetFileName(sLocalPath), sVault = VaultName(iFileID, sName, null);
            Db.Srv(oTools).PutFile(sLocalPath, sVault);
            Db.Execute(oTools, "INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH, FILE_TYPE, DOC_TYPE, FILE_UPLOADED_ON) VALUES (@p0, @p1, @p2, @p3, 1, @p4)",
                iFileID, sName, sVault, Path.GetExtension(sLocalPath).ToUpperInvariant(), DateTime.Now);
            return iFileID;
        }

        /// <summary>Copies a vault file out to a local file path; throws when the vault has no such file.</summary>
        internal string GetFileTo(int iFileID, string sTarget)
        {
            DataTable dt = Db.Query(oTools, "SELECT ORIGINAL_F_NAME, VAULT_PATH FROM FILE_INDEX WHERE FILE_ID = @p0", iFileID);
            if (dt.Rows.Count == 0) throw new Exception("The file " + iFileID + " is not in the vault.");
            string sName = Str(dt.Rows[0]["ORIGINAL_F_NAME"]);
            if (Directory.Exists(sTarget) || sTarget.EndsWith(Path.DirectorySeparatorChar.ToString()) || sTarget.EndsWith("\\"))
                sTarget = Path.Combine(sTarget, sName);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sTarget)));
            if (File.Exists(sTarget)) File.SetAttributes(sTarget, FileAttributes.Normal);
            if (!Db.Srv(oTools).GetFile(VaultName(iFileID, sName, Str(dt.Rows[0]["VAULT_PATH"])), sTarget))
                throw new Exception("The file " + sName + " is missing from the vault.");
            return sTarget;
        }

        /// <summary>The local folder that holds the user's checked-out copy of a document.</summary>
        internal string WorkFolder(int iDocID)
        {
            return Path.Combine(string.IsNullOrEmpty(oTools.LocalUserAppDataPath) ? Path.GetTempPath() : oTools.LocalUserAppDataPath, "CheckOut", iDocID.ToString());
        }

        /// <summary>A local copy of the document's current file (under the temp folder), for viewing.</summary>
        internal string ViewCopy(DataRow dr)
        {
            int iFileID = Int(dr["FILE_ID"]);
            if (iFileID <= 0) throw new Exception("The document " + Str(dr["DOC_NO"]) + " has no file.");
            return GetFileTo(iFileID, Path.Combine(Path.GetTempPath(), "WrenchView", Str(dr["IDOC_ID"]), Path.GetFileName(Str(dr["ORIGINAL_F_NAME"]))));
        }

        private static void Open(string sPath, bool bOpenWith)
        {
            if (bOpenWith && Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + sPath);
            else
                Process.Start(new ProcessStartInfo(sPath) { UseShellExecute = true });
        }

        /// <summary>An OPERATION_LOG row of a document (OBJECT_TYPE 0) as the operation log report reads it: 6 check in, 7 check out.</summary>
        private void Log(int iDocID, DataRow dr, int iOperation)
        {
            Db.Execute(oTools, "INSERT INTO OPERATION_LOG (LOGIN_NAME, OBJECT_ID, OBJECT_TYPE, OPERATION_TYPE, LOG_TIME, DESCRIPTION, REVISION_NO, VERSION_NO) VALUES (@p0, @p1, 0, @p2, @p3, @p4, @p5, @p6)",
                oTools.LoginName, iDocID, iOperation, DateTime.Now, Str(dr["ORIGINAL_F_NAME"]), Int(dr["INT_REV_NO"], 0), Int(dr["VERSION_NO"], 1));
        }

        /// <summary>
        /// Creates a document on a file: its FILE_INDEX and DOC_INFO rows, the file in the vault, and (when iFolderID is a
        /// personal folder) its link to that folder. The values a personal folder hands on (PROPERTY_NAME, PROPERTY_KEY_VALUE,
        /// PROPERTY_VALUE_DESC rows) fill the matching DOC_INFO columns. Returns the new IDOC_ID.
        /// </summary>
        internal int NewDocument(string sFile, int iGenoKey, int iOrderID, string sDocNo, string sDescr, int iFolderID, DataSet oDsInherit)
        {
            int iFileID = string.IsNullOrEmpty(sFile) ? -1 : NewFile(sFile);
            int iDocID = Db.ScalarInt(oTools, "SELECT IFNULL(MAX(IDOC_ID), 0) + 1 FROM DOC_INFO");
            if (string.IsNullOrEmpty(sDocNo)) sDocNo = "DOC-" + iDocID.ToString("00000");
            if (string.IsNullOrEmpty(sDescr)) sDescr = string.IsNullOrEmpty(sFile) ? sDocNo : Path.GetFileNameWithoutExtension(sFile);
            // Without a project given, the document belongs to the project of its level or of the nearest level above it (ORDER_MASTER.GENO_KEY).
            if (iOrderID <= 0) iOrderID = Db.ProjectOfLevel(oTools, iGenoKey);
            Db.Execute(oTools, "INSERT INTO DOC_INFO (IDOC_ID, FILE_ID, GENO_KEY, ORDER_ID, DOC_NO, DOC_DESCRIPTION, INT_REV_NO, REV_NO_VALUE, VERSION_NO, DOC_STATUS, " +
                "CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 0, '0', 1, @p6, @p7, @p8, @p7, @p8)",
                iDocID, iFileID, iGenoKey, iOrderID, sDocNo, sDescr, (int)DocumentStatus.In_Work, oTools.LoginName, DateTime.Now);
            int iSeries = Db.ScalarInt(oTools, "SELECT REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iGenoKey);
            Db.Execute(oTools, "UPDATE DOC_INFO SET USER_REV_SERIES_ID = @p0, USER_REV_NO_INDEX = 0, USER_REV_NO_VALUE = @p1 WHERE IDOC_ID = @p2", iSeries, RevLabel(iSeries, 0), iDocID);
            if (oDsInherit != null && oDsInherit.Tables.Count > 0 && oDsInherit.Tables[0].Columns.Contains("PROPERTY_NAME"))
            {
                var lCols = new HashSet<string>(Db.Query(oTools, "SELECT * FROM DOC_INFO WHERE 1 = 0").Columns.Cast<DataColumn>().Select(c => c.ColumnName), StringComparer.OrdinalIgnoreCase);
                foreach (DataRow dr in oDsInherit.Tables[0].Rows)
                {
                    string sCol = Str(dr["PROPERTY_NAME"]), sKey = oDsInherit.Tables[0].Columns.Contains("PROPERTY_KEY_VALUE") ? Str(dr["PROPERTY_KEY_VALUE"]) : "";
                    string sVal = oDsInherit.Tables[0].Columns.Contains("PROPERTY_VALUE_DESC") ? Str(dr["PROPERTY_VALUE_DESC"]) : sKey;
                    if (sCol == "ORDER_NO") { sCol = "ORDER_ID"; sVal = sKey; }
                    else if (sCol == "GENEALOGY_STRING") { sCol = "GENO_KEY"; sVal = sKey; }
                    if (sCol == "IDOC_ID" || sCol == "FILE_ID" || !lCols.Contains(sCol) || sVal.Length == 0) continue;
                    Db.Execute(oTools, "UPDATE DOC_INFO SET " + sCol + " = @p0 WHERE IDOC_ID = @p1", sVal, iDocID);
                }
            }
            if (iFolderID > 0)
                Db.Execute(oTools, "INSERT INTO EXPLORER_FOLDER_OBJECTS (FOLDER_ID, OBJECT_ID, OBJECT_TYPE, ADDED_BY, ADDED_ON) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    iFolderID, iDocID, (int)Enumerators.Objects.Document, oTools.LoginName, DateTime.Now);
            return iDocID;
        }

        /// <summary>The revision label of index iIndex in the series (REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO), else the index itself.</summary>
        private string RevLabel(int iSeries, int iIndex)
        {
            object o = Db.Scalar(oTools, "SELECT EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND INTERNAL_REV_NO = @p1", iSeries, iIndex);
            return o == null || o == DBNull.Value || o.ToString().Length == 0 ? iIndex.ToString() : o.ToString();
        }

        /// <summary>Asks for one or several files to add; null when the user cancels.</summary>
        internal static string[] PickFiles(bool bMulti, string sTitle)
        {
            using (var dlg = new OpenFileDialog { Multiselect = bMulti, Title = sTitle, CheckFileExists = true })
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileNames : null;
        }
        #endregion

        #region details and checks
        public int Get_DocumentDetails(int iDocID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = Db.AsDataSet(Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID = @p0", iDocID));
                if (roDs.Tables[0].Rows.Count == 0) { rsErr = "The document " + iDocID + " does not exist."; return 0; }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_DocumentDetails", "Document"); }
        }

        /// <summary>The document's details, as Get_DocumentDetails (the details window's load).</summary>
        public int DocumentDetailsLoad(int iDocID, ref DataSet roDs, ref string rsErr) { return Get_DocumentDetails(iDocID, ref roDs, ref rsErr); }

        /// <summary>The details of the documents whose ids are in the input table's IDOC_ID column.</summary>
        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                var lIds = oDsInput == null || oDsInput.Tables.Count == 0 ? new List<int>() : oDsInput.Tables[0].Rows.Cast<DataRow>().Select(RowDocID).Where(i => i > 0).Distinct().ToList();
                DataTable dt = Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID IN (" + (lIds.Count == 0 ? "-1" : string.Join(",", lIds)) + ")");
                roDs = Db.AsDataSet(dt);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_DocumentDetails", "Document"); }
        }

        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDs, ref int riRet, ref string rsErr)
        {
            riRet = Get_DocumentDetails(oDsInput, ref roDs, ref rsErr);
            return riRet;
        }

        /// <summary>1 when the document exists; rbPathExist tells whether its file is in the vault.</summary>
        public int IsDocumentExists(int iDocID, ref bool rbPathExist, ref string rsErr)
        {
            try
            {
                DataRow dr = DocRow(iDocID);
                rbPathExist = false;
                if (dr == null) { rsErr = "The document " + iDocID + " does not exist."; return 0; }
                int iFileID = Int(dr["FILE_ID"]);
                rbPathExist = iFileID > 0 && File.Exists(Path.Combine(Db.Srv(oTools).VaultFolder, VaultName(iFileID, Str(dr["ORIGINAL_F_NAME"]), Str(dr["VAULT_PATH"]))));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "IsDocumentExists", "Document"); }
        }

        /// <summary>The document's DOC_STATUS, or -1.</summary>
        public int GetDocStatus(int iDocID, ref string rsErr)
        {
            try { return Db.ScalarInt(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = @p0", iDocID); }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetDocStatus", "Document"); }
        }

        /// <summary>True when the document is linked to a task, a transmittal or a part.</summary>
        public bool IsDocLinkedToOtherObjects(int iDocID, ref string rsErr)
        {
            try
            {
                return Db.ScalarInt(oTools, "SELECT COUNT(*) FROM WBS_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1", iDocID, (int)Enumerators.Objects.Document) > 0
                    || IsDocLinkedToOtherTransmittal(iDocID, ref rsErr) == 1
                    || Db.ScalarInt(oTools, "SELECT COUNT(*) FROM PART_DOCUMENTS WHERE IDOC_ID = @p0", iDocID) > 0;
            }
            catch (Exception ex) { Db.Fail(oTools, ex, ref rsErr, "IsDocLinkedToOtherObjects", "Document"); return false; }
        }

        /// <summary>1 when the document is on a transmittal, 0 when not, -1 on failure.</summary>
        public int IsDocLinkedToOtherTransmittal(int iDocID, ref string rsErr)
        {
            try { return Db.ScalarInt(oTools, "SELECT COUNT(*) FROM TRANS_DOC_DET WHERE IDOC_ID = @p0", iDocID) > 0 ? 1 : 0; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "IsDocLinkedToOtherTransmittal", "Document"); }
        }

        /// <summary>1 when the user may add documents under at least one document level (WSecurity's check on each), else 0.</summary>
        public int CheckCurrentUserHaveaddpermissionInanyOfGenealogy(string sLoginName, bool bCorrespondence, ref string rsErr)
        {
            try
            {
                var oSec = new WSecurity.CSecurity(ref oTools);
                string sErr = string.Empty;
                foreach (DataRow dr in Db.Query(oTools, "SELECT GENO_KEY FROM GENEALOGY WHERE OBJECT = @p0", (int)Enumerators.Objects.Document).Rows)
                    if (oSec.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.Document, Int(dr["GENO_KEY"]), sLoginName, WSecurity.CSecurity.SecurityAccess.Add, ref sErr))
                        return 1;
                rsErr = "You may not add documents to any level." + (sErr.Length > 0 ? " " + sErr : "");
                return 0;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "CheckCurrentUserHaveaddpermissionInanyOfGenealogy", "Document"); }
        }

        /// <summary>
        /// riFlag 1 when the level needs its documents to belong to a project (it has a DP_LEVEL_PROJECT row) and the document
        /// being pasted (Tools.iDOCID_COPY) has none; else 0.
        /// </summary>
        public int CheckProjectMandatory(ref int riFlag, int iGenoKey)
        {
            string sErr = string.Empty;
            try
            {
                bool bNeeds = Db.ScalarInt(oTools, "SELECT COUNT(*) FROM DP_LEVEL_PROJECT WHERE GENO_KEY = @p0", iGenoKey) > 0;
                DataRow dr = DocRow(oTools.iDOCID_COPY);
                riFlag = bNeeds && (dr == null || Int(dr["ORDER_ID"]) <= 0) ? 1 : 0;
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref sErr, "CheckProjectMandatory", "Document"); }
        }

        /// <summary>1 when the level is a correspondence level (DP_LEVEL_DOC.GENO_CORRES); rbIncoming when it holds incoming mail.</summary>
        public int IsCorrspondenceGeno(ref bool rbIncoming, int iGenoKey)
        {
            string sErr = string.Empty;
            try
            {
                DataTable dt = Db.Query(oTools, "SELECT GENO_CORRES, CORR_SOURCE FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iGenoKey);
                rbIncoming = dt.Rows.Count > 0 && Int(dt.Rows[0]["GENO_CORRES"], 0) > 0 && Int(dt.Rows[0]["CORR_SOURCE"], 0) == 0;
                return (int)Enumerators.EntLayer.NoErrors;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref sErr, "IsCorrspondenceGeno", "Document"); }
        }

        /// <summary>1 when the user may open the document's file with another program: the user may open the document
        /// (WSecurity.CSecurity) and it has a file.</summary>
        public int CheckRightForOpenWith(int iDocID, int iRevNo, int iVerNo, ref string rsErr)
        {
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                if (!new WSecurity.CSecurity(ref oTools).SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.OPEN, ref rsErr)) return 0;
                if (Int(dr["FILE_ID"]) > 0) return 1;
                rsErr = "The document has no file.";
                return 0;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "CheckRightForOpenWith", "Document"); }
        }
        #endregion

        #region lifecycle: check out, check in, copy out, replace, revise, remove
        /// <summary>Whether the session's user may change the document (the security module's Modify check); rsErr says why not.</summary>
        bool MayModify(int iDocID, ref string rsErr)
        {
            return new WSecurity.CSecurity(ref oTools).SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref rsErr);
        }

        /// <summary>
        /// Checks the document out (after the user confirms; a cancel returns 1 with bCheckOutCancelled): its file is copied
        /// into the user's work folder and opened; COUT_BY holds the user, COUT_ON the time and COUT_PATH the work folder.
        /// </summary>
        public int Checkout(int iDocID, ref DataSet roDsWS, out string rsErr)
        {
            rsErr = string.Empty;
            bCheckOutCancelled = false;
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                if (!MayModify(iDocID, ref rsErr)) return -1;
                if (Str(dr["COUT_BY"]).Length > 0) { rsErr = "The document is already checked out by " + dr["COUT_BY"] + "."; return -1; }
                if (MessageBox.Show("Check out " + dr["DOC_NO"] + " (" + dr["ORIGINAL_F_NAME"] + ")?", oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                { bCheckOutCancelled = true; return 1; }
                string sLocal = GetFileTo(Int(dr["FILE_ID"]), WorkFolder(iDocID) + Path.DirectorySeparatorChar);
                Db.Execute(oTools, "UPDATE FILE_INDEX SET COUT_BY = @p0, COUT_ON = @p1, COUT_PATH = @p2 WHERE FILE_ID = @p3", oTools.LoginName, DateTime.Now, WorkFolder(iDocID), Int(dr["FILE_ID"]));
                Db.Execute(oTools, "UPDATE DOC_INFO SET LAST_EDITED_BY = @p0, LAST_EDITED_ON = @p1 WHERE IDOC_ID = @p2", oTools.LoginName, DateTime.Now, iDocID);
                Log(iDocID, dr, 7);
                roDsWS = Db.AsDataSet(Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID = @p0", iDocID));
                try { Open(sLocal, false); } catch { }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Checkout", "Document"); }
        }

        /// <summary>
        /// Checks a document in (when the user has it checked out): the work folder's copy, or a file the user picks,
        /// becomes the document's file as the next version (a cancelled pick returns 1 with bCheckOutCancelled);
        /// otherwise the document is checked out.
        /// </summary>
        public int Check_In_Out(int iDocID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                string sBy = Str(dr["COUT_BY"]);
                if (sBy.Length == 0) return Checkout(iDocID, ref roDs, out rsErr);
                if (!string.Equals(sBy, oTools.LoginName, StringComparison.OrdinalIgnoreCase)) { rsErr = "The document is checked out by " + sBy + "."; return -1; }
                int iRet = CheckIn(dr, null, ref rsErr);
                if (iRet == 0) { bCheckOutCancelled = true; iRet = 1; }
                roDs = Db.AsDataSet(Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID = @p0", iDocID));
                return iRet;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Check_In_Out", "Document"); }
        }

        /// <summary>Checks in the documents of the list that the user has checked out.</summary>
        public int MultipleCheckIn(ref List<int> rlDocIDs, ref string rsErr)
        {
            int iRet = 1;
            foreach (int iDocID in rlDocIDs ?? new List<int>())
            {
                string sErr = string.Empty;
                try { if (CheckIn(DocRowOrThrow(iDocID), null, ref sErr) != 1) iRet = -1; }
                catch (Exception ex) { sErr = ex.Message; iRet = -1; }
                if (sErr.Length > 0) rsErr += sErr + Environment.NewLine;
            }
            return iRet;
        }

        /// <summary>The check in itself: sFile, else the work folder's copy, else a file the user picks.</summary>
        internal int CheckIn(DataRow dr, string sFile, ref string rsErr)
        {
            int iDocID = Int(dr["IDOC_ID"]);
            if (!string.Equals(Str(dr["COUT_BY"]), oTools.LoginName, StringComparison.OrdinalIgnoreCase))
            { rsErr = "The document " + dr["DOC_NO"] + " is not checked out by you."; return -1; }
            if (string.IsNullOrEmpty(sFile))
            {
                string sWork = Path.Combine(WorkFolder(iDocID), Str(dr["ORIGINAL_F_NAME"]));
                if (File.Exists(sWork)) sFile = sWork;
                else { string[] a = PickFiles(false, "Check in " + dr["DOC_NO"]); if (a == null) return 0; sFile = a[0]; }
            }
            int iFileID = Int(dr["FILE_ID"]);
            string sName = Str(dr["ORIGINAL_F_NAME"]);
            Db.Srv(oTools).PutFile(sFile, VaultName(iFileID, sName, Str(dr["VAULT_PATH"])));
            Db.Execute(oTools, "UPDATE FILE_INDEX SET COUT_BY = NULL, COUT_ON = NULL, COUT_PATH = NULL, FILE_UPLOADED_ON = @p0 WHERE FILE_ID = @p1", DateTime.Now, iFileID);
            Db.Execute(oTools, "UPDATE DOC_INFO SET VERSION_NO = IFNULL(VERSION_NO, 0) + 1, LAST_EDITED_BY = @p0, LAST_EDITED_ON = @p1 WHERE IDOC_ID = @p2",
                oTools.LoginName, DateTime.Now, iDocID);
            Log(iDocID, DocRow(iDocID), 6);
            return 1;
        }

        /// <summary>Copies the files of the documents (rows with FILE_ID, or document ids) into a folder the user picks
        /// (a cancelled pick returns 1, as a cancelled check out does).</summary>
        public int CopyOut(DataSet oDs, ref string rsErr)
        {
            try
            {
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) { rsErr = "No file to copy out."; return 0; }
                string sFolder;
                using (var dlg = new FolderBrowserDialog { Description = "Copy out to" })
                {
                    if (dlg.ShowDialog() != DialogResult.OK) return 1;
                    sFolder = dlg.SelectedPath;
                }
                // The program's download manager (IShowObjects.ShowDownload) copies the files: one job per file,
                // FILE_OPERATION_TYPE 2 (a copy out: no check-out or add follow-up).
                DataTable dtJobs = new DataTable();
                foreach (DataRow dr in oDs.Tables[0].Rows)
                {
                    int iFileID = dr.Table.Columns.Contains("FILE_ID") ? Int(dr["FILE_ID"]) : Int(DocRowOrThrow(RowDocID(dr))["FILE_ID"]);
                    dtJobs.Merge(Db.Query(oTools, "SELECT FILE_ID, ORIGINAL_F_NAME, @p0 AS CLIENT_FILE_PATH, 2 AS FILE_OPERATION_TYPE, 0 AS TO_BE_WATCHED FROM FILE_INDEX WHERE FILE_ID = @p1", sFolder, iFileID));
                }
                oTools.oIShowObj.ShowDownload(ref oTools, Db.AsDataSet(dtJobs));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "CopyOut", "Document"); }
        }

        public int Copy(int iDocID, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                DataTable dt = new DataTable();
                dt.Columns.Add("FILE_ID", typeof(int));
                dt.Rows.Add(Int(dr["FILE_ID"]));
                return CopyOut(Db.AsDataSet(dt), ref rsErr);
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Copy", "Document"); }
        }

        public int CopyOutWorkspace(int iDocID, int iCategory, out string rsErr) { return Copy(iDocID, out rsErr); }

        /// <summary>Replaces the document's file with one the user picks: a new file in the vault, the next version.</summary>
        public int Replace_Doc(int iDocID, out DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty; roDs = new DataSet();
            bReplaceCancelled = false;
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                string sBy = Str(dr["COUT_BY"]);
                if (sBy.Length > 0 && !string.Equals(sBy, oTools.LoginName, StringComparison.OrdinalIgnoreCase)) { rsErr = "The document is checked out by " + sBy + "."; return -1; }
                if (!MayModify(iDocID, ref rsErr)) return -1;
                string[] a = PickFiles(false, "Replace the file of " + dr["DOC_NO"]);
                if (a == null) { bReplaceCancelled = true; return 1; }
                int iFileID = NewFile(a[0]);
                Db.Execute(oTools, "UPDATE DOC_INFO SET FILE_ID = @p0, VERSION_NO = IFNULL(VERSION_NO, 0) + 1, LAST_EDITED_BY = @p1, LAST_EDITED_ON = @p2 WHERE IDOC_ID = @p3",
                    iFileID, oTools.LoginName, DateTime.Now, iDocID);
                roDs = Db.AsDataSet(Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID = @p0", iDocID));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Replace_Doc", "Document"); }
        }

        /// <summary>
        /// A new revision of the document: the current one is kept in DOC_INFO_REV, INT_REV_NO and the index in its revision
        /// series grow by one (USER_REV_NO_VALUE is the series' label for it), the version starts again at 1.
        /// </summary>
        public int Revise(int iDocID, ref string rsErr)
        {
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                if (!MayModify(iDocID, ref rsErr)) return -1;
                if (Str(dr["COUT_BY"]).Length > 0) { rsErr = "The document is checked out by " + dr["COUT_BY"] + "; check it in first."; return -1; }
                int iRev = Int(dr["INT_REV_NO"], 0);
                Db.Execute(oTools, "INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, REV_NO_VALUE, FILE_ID, VERSION_NO) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    iDocID, iRev, Str(dr["REV_NO_VALUE"]), Int(dr["FILE_ID"]), Int(dr["VERSION_NO"], 1));
                int iIndex = Int(dr["USER_REV_NO_INDEX"], iRev) + 1;
                Db.Execute(oTools, "UPDATE DOC_INFO SET INT_REV_NO = @p0, REV_NO_VALUE = @p1, USER_REV_NO_INDEX = @p2, USER_REV_NO_VALUE = @p3, VERSION_NO = 1, DOC_STATUS = @p4, " +
                    "LAST_EDITED_BY = @p5, LAST_EDITED_ON = @p6 WHERE IDOC_ID = @p7", iRev + 1, (iRev + 1).ToString(), iIndex, RevLabel(Int(dr["USER_REV_SERIES_ID"]), iIndex),
                    (int)DocumentStatus.In_Work, oTools.LoginName, DateTime.Now, iDocID);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Revise", "Document"); }
        }

        /// <summary>
        /// Releases the document: DOC_STATUS Released, with the releasing user and time. Fails when the user may not modify it
        /// (WSecurity's check) or it is checked out.
        /// </summary>
        public int Release(int iDocID, ref string rsErr)
        {
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                if (!MayModify(iDocID, ref rsErr)) return -1;
                if (Str(dr["COUT_BY"]).Length > 0) { rsErr = "The document " + dr["DOC_NO"] + " is checked out by " + dr["COUT_BY"] + "."; return -1; }
                Db.Execute(oTools, "UPDATE DOC_INFO SET DOC_STATUS = @p0, RELEASED_BY = @p1, RELEASED_ON = @p2 WHERE IDOC_ID = @p3", (int)DocumentStatus.Released, oTools.LoginName, DateTime.Now, iDocID);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Release", "Document"); }
        }

        /// <summary>
        /// sMode "check": 1 when the document may be removed or moved (it exists and nobody has it checked out).
        /// Any other mode removes it (after asking, when bPrompt).
        /// </summary>
        public int Remove(int iDocID, bool bPrompt, ref string rsErr, string sMode)
        {
            try
            {
                DataRow dr = DocRow(iDocID);
                if (dr == null) { rsErr = "The document " + iDocID + " does not exist."; return -1; }
                if (Str(dr["COUT_BY"]).Length > 0) { rsErr = "The document " + dr["DOC_NO"] + " is checked out by " + dr["COUT_BY"] + "."; return -1; }
                if (!MayModify(iDocID, ref rsErr)) return -1;
                if (sMode == "check") return 1;
                if (bPrompt && MessageBox.Show("Remove the document " + dr["DOC_NO"] + "?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return 0;
                Db.Execute(oTools, "DELETE FROM EXPLORER_FOLDER_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1", iDocID, (int)Enumerators.Objects.Document);
                Db.Execute(oTools, "DELETE FROM DOC_INFO WHERE IDOC_ID = @p0", iDocID);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Remove", "Document"); }
        }

        /// <summary>Removes a document; rdCount receives the number removed; the explorer is refreshed.</summary>
        public int Remove(int iDocID, bool bPrompt, bool bShowResult, ref decimal rdCount, ref string rsErr, string sMode)
        {
            int iRet = Remove(iDocID, bPrompt, ref rsErr, sMode);
            rdCount = iRet == 1 ? 1 : 0;
            // The explorer that removed it reloads its list (it kept its layout in refreshView.xml for that).
            if (iRet == 1 && sMode != "check") UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Refresh);
            return iRet;
        }

        /// <summary>Removes the documents of the table (column docID) after one question; rdtResult lists those removed.</summary>
        public int RemoveMultipleDoc(ref DataTable rdtDocs, bool bPrompt, ref string rsErr, ref DataTable rdtResult)
        {
            if (rdtDocs == null || rdtDocs.Rows.Count == 0) return 0;
            if (bPrompt && MessageBox.Show("Remove " + rdtDocs.Rows.Count + " documents?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return 0;
            rdtResult = rdtDocs.Clone();
            int iRet = 1;
            foreach (DataRow dr in rdtDocs.Rows)
            {
                string sErr = string.Empty;
                if (Remove(Int(dr[0]), false, ref sErr, "remove") == 1) rdtResult.ImportRow(dr);
                else { iRet = -1; if (dr.Table.Columns.Contains("error_log")) dr["error_log"] = sErr; rsErr += sErr + Environment.NewLine; }
            }
            return iRet;
        }
        #endregion

        #region viewing
        /// <summary>Opens a copy of the document's file (the current one, or revision iRevNo's) in the program the system gives it.</summary>
        public int View(int iDocID, ref string rsErr, int iRevNo, int iVersionNo)
        {
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                if (iRevNo >= 0 && iRevNo != Int(dr["INT_REV_NO"], 0))
                {
                    int iFileID = Db.ScalarInt(oTools, "SELECT FILE_ID FROM DOC_INFO_REV WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1", iDocID, iRevNo);
                    if (iFileID > 0) dr["FILE_ID"] = iFileID;
                }
                Open(ViewCopy(dr), false);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "View", "Document"); }
        }

        public int View(int iDocID, int iRevNo, ref string rsErr) { return View(iDocID, ref rsErr, iRevNo, -1); }

        public int DocumentOpenWith(int iDocID, int iRevNo, int iVerNo, ref string rsErr)
        {
            try { Open(ViewCopy(DocRowOrThrow(iDocID)), true); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "DocumentOpenWith", "Document"); }
        }

        /// <summary>Opens the document's details window.</summary>
        public int Show(int iDocID, ref string rsErr)
        {
            try
            {
                var frm = new frmDocDetails(ref oTools) { DocumentID = iDocID };
                frm.ShowDialog();
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Show", "Document"); }
        }

        public int Show(int iDocID, int iRevNo, ref string rsErr) { return Show(iDocID, ref rsErr); }
        public int Show(int iDocID, DataSet oDsWorkspace, bool bCallFromTask, out string rsErr) { rsErr = string.Empty; return Show(iDocID, ref rsErr); }

        public int Show(int iDocID, out int riMoveUpDownStatus, out string rsErr, int iRevNo, int iVerNo)
        {
            riMoveUpDownStatus = 0; rsErr = string.Empty;
            return Show(iDocID, ref rsErr);
        }

        /// <summary>Copies the document's file out and opens it (preview of a revision).</summary>
        public int PRevViewDocuments(int iDocID, int iRevNo, int iVerNo, Enumerators.ControlSettings.ViewerSettings eViewer, ref string rsPath, ref DataSet roDsErr, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                rsPath = ViewCopy(dr);
                Open(rsPath, false);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "PRevViewDocuments", "Document"); }
        }

        /// <summary>Copies a file out to sTargetPath (a folder) and opens it; rsSourcePath is the copy.</summary>
        public int OpenSaveDocuments(int iFileID, string sTargetPath, int iObjID, int iAssoType, out string rsSourcePath, out string rsErr, Panel oPanel)
        {
            rsSourcePath = string.Empty; rsErr = string.Empty;
            try
            {
                rsSourcePath = GetFileTo(iFileID, (string.IsNullOrEmpty(sTargetPath) ? Path.Combine(Path.GetTempPath(), "WrenchView") : sTargetPath) + Path.DirectorySeparatorChar);
                Open(rsSourcePath, false);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "OpenSaveDocuments", "Document"); }
        }

        /// <summary>Hands the file to the system's print command (lp) where there is one, else (or when it fails) keeps a copy in
        /// the print folder (WrenchPrint in the temp folder); the outcome's text.</summary>
        internal static string PrintFile(string sPath)
        {
            if (File.Exists("/usr/bin/lp"))
                using (Process oProc = Process.Start(new ProcessStartInfo("/usr/bin/lp", "\"" + sPath + "\"") { UseShellExecute = false, RedirectStandardError = true }))
                {
                    oProc.StandardError.ReadToEnd();
                    oProc.WaitForExit();
                    if (oProc.ExitCode == 0) return "Sent to printer";
                }
            string sDir = Path.Combine(Path.GetTempPath(), "WrenchPrint");
            Directory.CreateDirectory(sDir);
            File.Copy(sPath, Path.Combine(sDir, Path.GetFileName(sPath)), true);
            return "Kept in " + sDir;
        }

        /// <summary>Prints the documents' files (PrintFile); rdsResult lists each document with its outcome.</summary>
        public int Print_Bulk(System.Collections.ArrayList aDocIDs, System.Collections.ArrayList aRevIDs, ref DataSet rdsResult, ref string rsErr)
        {
            var dt = new DataTable("Table");
            dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("DOC_NO"); dt.Columns.Add("STATUS");
            int iRet = 1;
            foreach (object o in aDocIDs ?? new System.Collections.ArrayList())
            {
                int iDocID = Int(o);
                try
                {
                    DataRow dr = DocRowOrThrow(iDocID);
                    dt.Rows.Add(iDocID, dr["DOC_NO"], PrintFile(ViewCopy(dr)));
                }
                catch (Exception ex) { iRet = -1; dt.Rows.Add(iDocID, "", ex.Message); rsErr += ex.Message + Environment.NewLine; }
            }
            rdsResult = Db.AsDataSet(dt);
            return iRet;
        }
        #endregion
    }
}
