// Stand-in for the maker's Document module, class DocumentTools (continued): adding documents and
// correspondence, replies, associations, references and the smaller look-ups the program asks for.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Document
{
    /// <summary>The kinds of object a correspondence reply is linked to (DOC_CORRESPONDENCE_DET.OBJECT_TYPE).</summary>
    public static class CorrespondenceTools
    {
        public enum ObjectType { DOCUMENT = 0, WBSTASK = 1, FACTORY_ORDER = 10 }
    }

    public partial class DocumentTools
    {
        #region adding documents
        /// <summary>
        /// Adds documents under a level (and project): the files given, else those the user picks. When IsCorrespondence,
        /// each becomes a correspondence (DOC_CORRESPONDENCE) with the mail direction, linked below iParentCorMailId.
        /// riDocID and riMailID receive the first new document and correspondence; 0 when the user picked nothing.
        /// </summary>
        public int Add(int iOrderID, ref int riDocID, ref int riWorkflowStarted, bool IsCorrespondence, ref DataSet roDsCorDet, int iGroupCorMailId,
            int iParentCorMailId, ref string rsGroupCaption, int iMailDirection, int iGenoKey, ref int riMailID, int iParentDocID, string sDocNo,
            ref string rsErr, StringCollection scFiles)
        {
            try
            {
                string[] aFiles = scFiles != null && scFiles.Count > 0 ? scFiles.Cast<string>().ToArray() : PickFiles(true, IsCorrespondence ? "Add correspondence" : "Add documents");
                if (aFiles == null) return 0;
                riWorkflowStarted = 0;
                for (int i = 0; i < aFiles.Length; i++)
                {
                    int iDocID = NewDocument(aFiles[i], iGenoKey, iOrderID, i == 0 && iParentDocID <= 0 ? sDocNo : null, null, -1, null);
                    int iMailID = IsCorrespondence ? NewCorrespondence(iDocID, iMailDirection, iParentCorMailId, iGroupCorMailId, rsGroupCaption, -1, -1) : -1;
                    if (i == 0) { riDocID = iDocID; riMailID = iMailID; }
                }
                roDsCorDet = IsCorrespondence ? Db.AsDataSet(Db.Query(oTools, "SELECT * FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", riDocID)) : roDsCorDet;
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Add", "Document"); }
        }

        /// <summary>As Add, and the new documents are linked to the task (WBS_OBJECTS).</summary>
        public int Add_InWBS(int iTaskID, int iTaskRevNo, int iOrderID, ref int riDocID, DocumentTaskRevsionData oRevData, bool IsCorrespondence, int iPreventWF,
            ref DataSet roDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string rsGroupCaption, int iMailDirection, int iGenoKey, ref int riMailID,
            int iParentDocID, string sDocNo, ref string rsErr)
        {
            int iWF = 0;
            int iRet = Add(iOrderID, ref riDocID, ref iWF, IsCorrespondence, ref roDsCorDet, iGroupCorMailId, iParentCorMailId, ref rsGroupCaption, iMailDirection,
                iGenoKey, ref riMailID, iParentDocID, sDocNo, ref rsErr, null);
            if (iRet == 1) LinkToTask(iTaskID, riDocID);
            return iRet;
        }

        /// <summary>Adds one document on the file given, with its numbers, under the level and project, linked to the task.</summary>
        public int Add_InWBS(int iTaskID, int iOrderID, ref int riDocID, Enumerators.DocumentTaskRevsionData oRevData, int iSelectedIndex, int iGenoKey,
            string sDocumentNo, string sClientDocNo, string sVendorDocNo, string sSheetNumber, bool IsCorrespondence, int iPreventWF, string sFilePath, ref string rsErr)
        {
            try
            {
                if (string.IsNullOrEmpty(sFilePath)) { string[] a = PickFiles(false, "Add a document"); if (a == null) return 0; sFilePath = a[0]; }
                riDocID = NewDocument(sFilePath, iGenoKey, iOrderID, sDocumentNo, null, -1, null);
                Db.Execute(oTools, "UPDATE DOC_INFO SET CLIENT_DOC_NO = @p0, VENDOR_DOC_NO = @p1, SHEET_NO = @p2 WHERE IDOC_ID = @p3", sClientDocNo, sVendorDocNo, sSheetNumber, riDocID);
                if (IsCorrespondence) NewCorrespondence(riDocID, 0, -1, -1, null, -1, -1);
                LinkToTask(iTaskID, riDocID);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Add_InWBS", "Document"); }
        }

        private void LinkToTask(int iTaskID, int iDocID)
        {
            if (iTaskID > 0 && iDocID > 0)
                Db.Execute(oTools, "INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) VALUES (@p0, @p1, @p2, 0)", iTaskID, iDocID, (int)Enumerators.Objects.Document);
        }

        /// <summary>Adds a correspondence under a level: as Add with IsCorrespondence.</summary>
        public int AddCorrespondenceLevel(int iOrderID, ref int riDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iMailDirection, int iGenoKey,
            ref int riMailID, int iParentID, string sDocNo, ref string rsErr)
        {
            int iWF = 0; DataSet oDs = null;
            return Add(iOrderID, ref riDocID, ref iWF, true, ref oDs, iGroupMailId, iParentMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref riMailID, iParentID, sDocNo, ref rsErr, null);
        }

        /// <summary>
        /// Adds a dropped file or folder (zipped first) as a document under the level: riDocID is the new document.
        /// Returns 1 when added, 0 when there is no file (a pasted document) or the user cancelled (the caller then opens its
        /// add form; -2 would tell it the document was added but its workflow did not start), -1 on failure.
        /// </summary>
        public int AssignDocumentProperties(int iGenoKey, ref int riDocID, string sGenoName, string sFilePath, Enumerators.AddFileType eAddFileType, DataSet oDsGeno, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(sFilePath) || MessageBox.Show("Add " + Path.GetFileName(sFilePath) + " to " + sGenoName + "?", oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return 0;
                int iOrderID = oDsGeno != null && oDsGeno.Tables.Count > 0 && oDsGeno.Tables[0].Rows.Count > 0 && oDsGeno.Tables[0].Columns.Contains("ORDER_ID") ? Int(oDsGeno.Tables[0].Rows[0]["ORDER_ID"]) : -1;
                riDocID = NewDocument(sFilePath, iGenoKey, iOrderID, null, null, -1, null);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AssignDocumentProperties", "Document"); }
        }

        /// <summary>Zips a folder into "folder.zip" beside it (a dropped folder is added as one zip document).</summary>
        public int ZipFolder(string sFolder, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                string sZip = sFolder.TrimEnd('\\', '/') + ".zip";
                if (File.Exists(sZip)) File.Delete(sZip);
                ZipFile.CreateFromDirectory(sFolder, sZip);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "ZipFolder", "Document"); }
        }

        /// <summary>
        /// Adds the saved mails of oDsMails (table "MailDetails", column FilePath) as separate documents under the level;
        /// roDsResult lists the new documents.
        /// </summary>
        public int AddMailAttachmentAsSeperateDocs(Form oOwner, int iGenoKey, int iDragDropOption, DataSet oDsMails, ref DataSet roDsResult,
            WBizLogics.CEnum.MultipleDocumentAccessMode eMode, ref string rsErr)
        {
            try
            {
                var lIds = new List<int>();
                if (oDsMails != null)
                    foreach (DataTable dt in oDsMails.Tables)
                        if (dt.Columns.Contains("FilePath"))
                            foreach (DataRow dr in dt.Rows)
                                if (File.Exists(Str(dr["FilePath"])))
                                    lIds.Add(NewDocument(Str(dr["FilePath"]), iGenoKey, -1, null, dt.Columns.Contains("Subject") ? Str(dr["Subject"]) : null, -1, null));
                roDsResult = Db.AsDataSet(Db.Query(oTools, SelDoc + "WHERE DI.IDOC_ID IN (" + (lIds.Count == 0 ? "-1" : string.Join(",", lIds)) + ")"));
                if (lIds.Count == 0) { rsErr = "No saved mail to add."; return 0; }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AddMailAttachmentAsSeperateDocs", "Document"); }
        }
        #endregion

        #region correspondence
        /// <summary>The document's correspondence (DOC_CORRESPONDENCE.CORR_ID), made when it has none; linked below iParentCorrID when given.</summary>
        internal int NewCorrespondence(int iDocID, int iMailDirection, int iParentCorrID, int iGroupCorrID, string sGroupCaption, int iObjectType, int iObjectID)
        {
            int iCorrID = Db.ScalarInt(oTools, "SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", iDocID);
            if (iCorrID <= 0)
            {
                iCorrID = Db.ScalarInt(oTools, "SELECT IFNULL(MAX(CORR_ID), 0) + 1 FROM DOC_CORRESPONDENCE");
                Db.Execute(oTools, "INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID, MAIL_DIRECTION, MAIL_FROM, MAIL_RECEIPT_DATE) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    iCorrID, iDocID, iMailDirection, oTools.LoginName, DateTime.Now);
            }
            if (iParentCorrID > 0 || iObjectID > 0)
                Db.Execute(oTools, "INSERT INTO DOC_CORRESPONDENCE_DET (CORR_ID, PARENT_CORR_ID, GROUP_CORR_ID, GROUP_CAPTION, OBJECT_ID, OBJECT_TYPE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    iCorrID, iParentCorrID, iGroupCorrID, sGroupCaption, iObjectID, iObjectType);
            return iCorrID;
        }

        /// <summary>Links the document (a correspondence) as a reply to the correspondence iMailID.</summary>
        public int AddCorrespondenceReply(int iDocID, int iMailID, int iParentMailID, int iGroupMailID, string sGroupCaption, int iObjectType, int iObjectID, int iObjRevNo, ref string rsErr)
        {
            try { NewCorrespondence(iDocID, 0, iMailID > 0 ? iMailID : iParentMailID, iGroupMailID, sGroupCaption, iObjectType, iObjectID); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AddCorrespondenceReply", "Document"); }
        }

        /// <summary>
        /// The user picks an existing document, which becomes a reply to the correspondence iMailID;
        /// roDsReply returns the reply's DOC_CORRESPONDENCE row (CORR_ID).
        /// </summary>
        public int AddExisitingCorrespondenceReply(int iDocID, int iMailID, int iParentMailID, int iGroupMailID, string sGroupCaption, int iObjectType, int iObjectID,
            ref DataSet roDsReply, ref string rsErr)
        {
            try
            {
                DataSet oDsPick = null;
                if (Get_Documents(ref oDsPick, ref rsErr, false) != 1 || oDsPick.Tables[0].Rows.Count == 0) return 0;
                int iReplyDoc = RowDocID(oDsPick.Tables[0].Rows[0]);
                int iCorrID = NewCorrespondence(iReplyDoc, 0, iMailID > 0 ? iMailID : iParentMailID, iGroupMailID, sGroupCaption, iObjectType, iObjectID);
                roDsReply = Db.AsDataSet(Db.Query(oTools, "SELECT * FROM DOC_CORRESPONDENCE WHERE CORR_ID = @p0", iCorrID));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AddExisitingCorrespondenceReply", "Document"); }
        }

        /// <summary>
        /// The documents listed (ids joined by commas) become replies to the correspondence whose CORR_ID is the first value of
        /// oDsCorr; without oDsCorr the user picks the correspondence they reply to.
        /// </summary>
        public int AddExisitingCorrespondenceReply(string sDocIDs, ref string rsErr, DataSet oDsCorr)
        {
            try
            {
                int iParentCorrID;
                if (oDsCorr != null && oDsCorr.Tables.Count > 0 && oDsCorr.Tables[0].Rows.Count > 0) iParentCorrID = Int(oDsCorr.Tables[0].Rows[0][0]);
                else
                {
                    DataTable dtPick = StandInForm.Pick("Reply to correspondence", Db.Query(oTools, "SELECT DC.CORR_ID, DI.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DC.MAIL_FROM, DC.MAIL_RECEIPT_DATE " +
                        "FROM DOC_CORRESPONDENCE DC INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID ORDER BY DC.CORR_ID DESC"), false);
                    if (dtPick == null) return 0;
                    iParentCorrID = Int(dtPick.Rows[0]["CORR_ID"]);
                }
                foreach (string s in (sDocIDs ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    NewCorrespondence(Int(s.Trim()), 0, iParentCorrID, -1, null, -1, -1);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AddExisitingCorrespondenceReply", "Document"); }
        }

        /// <summary>rbSentForReview: the correspondence has readers (CORRESPONDENCE_RECIPIENTS) besides its sender.</summary>
        public int CheckCorresSentForReview(int iDocID, ref bool rbSent, ref string rsErr)
        {
            try
            {
                rbSent = Db.ScalarInt(oTools, "SELECT COUNT(*) FROM CORRESPONDENCE_RECIPIENTS CR INNER JOIN DOC_CORRESPONDENCE DC ON DC.CORR_ID = CR.CORR_ID WHERE DC.IDOC_ID = @p0", iDocID) > 0;
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "CheckCorresSentForReview", "Document"); }
        }

        /// <summary>True when the user is among the correspondence's addressees (MAIL_TO) or its sender.</summary>
        public bool CheckUserinToCcUsers(int iDocID, string sLoginName)
        {
            DataTable dt = Db.Query(oTools, "SELECT MAIL_TO, MAIL_FROM FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", iDocID);
            return dt.Rows.Cast<DataRow>().Any(dr => (Str(dr["MAIL_TO"]) + ";" + Str(dr["MAIL_FROM"])).Split(';', ',').Any(s => string.Equals(s.Trim(), sLoginName, StringComparison.OrdinalIgnoreCase)));
        }
        #endregion

        #region search and pick lists
        private const string SelPick = "SELECT DI.IDOC_ID, DI.IDOC_ID AS ITEM_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DI.REV_NO_VALUE, DI.VERSION_NO, DI.INT_REV_NO, DI.FILE_ID, " +
            "DI.GENO_KEY, DI.ORDER_ID, DI.SHEET_NO, DI.CLIENT_DOC_NO, DI.VENDOR_DOC_NO, DI.CREATED_BY, DC.CORR_ID FROM DOC_INFO DI LEFT JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID ";

        /// <summary>Lists the documents and returns the user's pick (several when bMulti); 0 when nothing was picked.</summary>
        public int Get_Documents(ref DataSet roDs, ref string rsErr, bool bMulti)
        {
            try
            {
                DataTable dt = StandInForm.Pick("Documents", Db.Query(oTools, SelPick + "ORDER BY DI.DOC_NO"), bMulti);
                roDs = Db.AsDataSet(dt ?? new DataTable());
                return dt == null ? 0 : 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_Documents", "Document"); }
        }

        /// <summary>Lists the documents of a project (ORDER_NO) and returns the user's pick.</summary>
        public int Get_Documents(bool bFromTimesheet, string sOrderNo, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable dt = StandInForm.Pick("Documents of " + sOrderNo, Db.Query(oTools, SelPick + "INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID WHERE OM.ORDER_NO = @p0 ORDER BY DI.DOC_NO", sOrderNo), !bFromTimesheet);
                roDs = Db.AsDataSet(dt ?? new DataTable());
                return dt == null ? 0 : 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_Documents", "Document"); }
        }

        /// <summary>Lists the correspondence and returns the user's pick.</summary>
        public int Get_Documents(Enumerators.Document.CorrespondenceDisplayMode eMode, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable dt = StandInForm.Pick("Correspondence", Db.Query(oTools, SelPick + "WHERE DC.CORR_ID IS NOT NULL ORDER BY DI.DOC_NO"), true);
                roDs = Db.AsDataSet(dt ?? new DataTable());
                return dt == null ? 0 : 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Get_Documents", "Document"); }
        }
        #endregion

        #region revision series, file types, links
        /// <summary>The level's revision series (DP_LEVEL_DOC.REVISION_SERIES_ID) and its rows (REV_SERIES_DTL_MSTR).</summary>
        public int GetGenealogyRevisionSeries(int iGenoKey, ref int riSeriesID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                riSeriesID = Db.ScalarInt(oTools, "SELECT REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iGenoKey);
                roDs = Db.AsDataSet(Db.Query(oTools, "SELECT *, REV_SERIES_ID AS REVISION_SERIES_ID FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 ORDER BY INTERNAL_REV_NO", riSeriesID));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetGenealogyRevisionSeries", "Document"); }
        }

        /// <summary>The rows of the first revision series (the default).</summary>
        public int DefaultRevisionSeries(ref DataSet roDs)
        {
            string sErr = string.Empty;
            try
            {
                roDs = Db.AsDataSet(Db.Query(oTools, "SELECT *, REV_SERIES_ID AS REVISION_SERIES_ID FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = (SELECT MIN(REV_SERIES_ID) FROM REV_SERIES_HDR_MST) ORDER BY INTERNAL_REV_NO"));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref sErr, "DefaultRevisionSeries", "Document"); }
        }

        /// <summary>The file types (FILE_TYPE) that the object's documents already use, to offer them as the allowed ones.</summary>
        public int GetRestrictedFileTypes(ref DataSet roDs, int iObjectID, NucleusEnumerators.Document.Objects eObject, NucleusEnumerators.Document.ObjectSubType eSubType, ref string rsErr)
        {
            try
            {
                roDs = Db.AsDataSet(Db.Query(oTools, "SELECT DISTINCT FI.FILE_TYPE FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.GENO_KEY = @p0 AND FI.FILE_TYPE IS NOT NULL", iObjectID));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetRestrictedFileTypes", "Document"); }
        }

        /// <summary>rsStatus: who has the document's file checked out, else "IN"; 1 unless the document is missing.</summary>
        public int HandlePrevFileTransportStatus(int iDocID, DataSet oDsDoc, Enumerators.FileOperationType eOperation, ref string rsStatus)
        {
            DataRow dr = DocRow(iDocID);
            if (dr == null) { rsStatus = "The document " + iDocID + " does not exist."; return -1; }
            rsStatus = Str(dr["COUT_BY"]).Length > 0 ? "OUT:" + dr["COUT_BY"] : "IN";
            return 1;
        }

        /// <summary>Removes the association of a child document's file from its parent document.</summary>
        public int DelinkDocument(int iParentID, int iChildID, int iParentRevNo, int iChildRevNo, ref string rsErr)
        {
            try { Db.Execute(oTools, "DELETE FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = @p0 AND FILE_ID = @p1", iParentID, Int(DocRowOrThrow(iChildID)["FILE_ID"])); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "DelinkDocument", "Document"); }
        }

        /// <summary>
        /// Lets the user pick existing documents of the source document's project (the first row of oDsSelected) and links each
        /// as a reference (DOC_REF_DOC): Incoming refers the source to the picks, Outgoing the picks to the source. Cancel adds nothing (1, rbAdded false).
        /// </summary>
        public int AddReference(DataSet oDsSelected, ReferenceAddType eType, ref bool rbAdded, ref string rsErr)
        {
            try
            {
                rbAdded = false;
                if (oDsSelected == null || oDsSelected.Tables.Count == 0 || oDsSelected.Tables[0].Rows.Count == 0) return 0;
                DataRow drSource = DocRowOrThrow(RowDocID(oDsSelected.Tables[0].Rows[0]));
                DataTable dt = StandInForm.Pick("Reference documents of " + drSource["DOC_NO"], Db.Query(oTools, SelPick + "WHERE DI.ORDER_ID IS @p0 AND DI.IDOC_ID <> @p1 ORDER BY DI.DOC_NO",
                    drSource["ORDER_ID"], drSource["IDOC_ID"]), true);
                if (dt == null) return 1;
                foreach (DataRow dr in dt.Rows)
                {
                    DataRow drFrom = eType == ReferenceAddType.Outgoing ? dr : drSource, drTo = eType == ReferenceAddType.Outgoing ? drSource : dr;
                    Db.Execute(oTools, "INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID) VALUES (@p0, @p1, @p2)", Int(drFrom["IDOC_ID"]), Int(drFrom["INT_REV_NO"], 0), Int(drTo["IDOC_ID"]));
                    rbAdded = true;
                }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AddReference", "Document"); }
        }

        /// <summary>Removes a reference (DOC_REF_DOC row) from the document.</summary>
        public int RemoveReferencedDocument(int iRefDocID, int iRefRevNo, int iDocID, int iDocRevNo, ref string rsErr)
        {
            try { Db.Execute(oTools, "DELETE FROM DOC_REF_DOC WHERE IDOC_ID = @p0 AND DOC_INT_REV_NO = @p1", iRefDocID, iRefRevNo); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "RemoveReferencedDocument", "Document"); }
        }
        #endregion
    }
}
