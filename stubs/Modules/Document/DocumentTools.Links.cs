// Stand-in for the maker's Document module, class DocumentTools (continued): associated documents
// (attachments and comment files, DOC_INFO_ASSO), mail, notifications and the workspace look-ups.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using Modules;
using Shared;

namespace Document
{
    public partial class DocumentTools
    {
        #region associated documents
        /// <summary>An empty table with the columns of an association (DOC_INFO_ASSO).</summary>
        public int GetAssociatedSchema(out DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty; roDs = new DataSet();
            try { roDs = Db.AsDataSet(Db.Query(oTools, "SELECT * FROM DOC_INFO_ASSO WHERE 1 = 0")); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetAssociatedSchema", "Document"); }
        }

        /// <summary>Attaches files the user picks to the document as associated files of the given type.</summary>
        public int AddAssociatedDocument(int iDocID, int iAssoType, DataSet oDsSchema, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                string[] aFiles = PickFiles(true, "Attach files");
                if (aFiles == null) return 0;
                foreach (string s in aFiles) Attach(iDocID, NewFile(s), iAssoType);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "AddAssociatedDocument", "Document"); }
        }

        /// <summary>An association: the file is attached to the document (LINK_OBJECT_ID) at its current version.</summary>
        private void Attach(int iDocID, int iFileID, int iAssoType, string sPurpose = null)
        {
            Db.Execute(oTools, "INSERT INTO DOC_INFO_ASSO (LINK_OBJECT_ID, FILE_ID, ASSOCIATION_TYPE, LINK_OBJECT_VER_NO, ASSOC_PURPOSE) VALUES (@p0, @p1, @p2, @p3, @p4)",
                iDocID, iFileID, iAssoType, Int(DocRowOrThrow(iDocID)["VERSION_NO"], 1), sPurpose);
        }

        /// <summary>Attaches the files the user picks to each object of the table (documents) with the association type.</summary>
        public int BulkAttachAssociatedDoc(DataTable dtObjects, string sObjectType, int iLoadFrom, int iAssoType, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                if (dtObjects == null || dtObjects.Rows.Count == 0) return 0;
                string[] aFiles = PickFiles(true, "Attach files to " + dtObjects.Rows.Count + " object(s)");
                if (aFiles == null) return 0;
                foreach (DataRow dr in dtObjects.Rows)
                    foreach (string s in aFiles) Attach(RowDocID(dr), NewFile(s), iAssoType);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "BulkAttachAssociatedDoc", "Document"); }
        }

        /// <summary>Removes an associated file (by its FILE_ID) from the document.</summary>
        public int RemoveAssoicatedDocument(int iDocID, int iAssociatedID, int iAssoType, ref string rsErr)
        {
            try
            {
                Db.Execute(oTools, "DELETE FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = @p0 AND FILE_ID = @p1 AND ASSOCIATION_TYPE = @p2", iDocID, iAssociatedID, iAssoType);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "RemoveAssoicatedDocument", "Document"); }
        }

        /// <summary>The FILE_ID of an associated file: iAssociatedID is its FILE_ID, checked against the document's associations when iDocID is given.</summary>
        private int AssoFileID(int iDocID, int iAssociatedID)
        {
            if (Db.ScalarInt(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE FILE_ID = @p0" + (iDocID > 0 ? " AND LINK_OBJECT_ID = @p1" : ""), iAssociatedID, iDocID) == 0)
                throw new Exception("The associated file " + iAssociatedID + " does not exist.");
            return iAssociatedID;
        }

        public int ViewAssociatedDocument(int iDocID, int iAssociatedID, int iAssoType, bool bOldRevision, ref string rsErr)
        {
            try
            {
                Open(GetFileTo(AssoFileID(iDocID, iAssociatedID), Path.Combine(Path.GetTempPath(), "WrenchView", "Asso" + iAssociatedID) + Path.DirectorySeparatorChar), false);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "ViewAssociatedDocument", "Document"); }
        }

        public int PreviewAssoDocument(int iAssociatedID, Enumerators.ControlSettings.ViewerSettings eViewer, out string rsPath, out string rsErr)
        {
            rsPath = string.Empty; rsErr = string.Empty;
            try
            {
                rsPath = GetFileTo(AssoFileID(-1, iAssociatedID), Path.Combine(Path.GetTempPath(), "WrenchView", "Asso" + iAssociatedID) + Path.DirectorySeparatorChar);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "PreviewAssoDocument", "Document"); }
        }

        /// <summary>Opens the details of an associated document.</summary>
        public int ShowAssoDetails(int iAssoDocID, int iAssoType, ref string rsErr) { return Show(iAssoDocID, ref rsErr); }

        /// <summary>Opens the document's comment files (associations of the comment types); a message when it has none.</summary>
        public int ViewComments(int iDocID, int iRevNo, ref string rsErr)
        {
            try
            {
                DataTable dt = Db.Query(oTools, "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = @p0 AND ASSOCIATION_TYPE IN (@p1, @p2, @p3)", iDocID,
                    (int)NucleusEnumerators.Document.AssociationType.COMMENT, (int)NucleusEnumerators.Document.AssociationType.CLIENTCOMMENT, (int)NucleusEnumerators.Document.AssociationType.SQUADCHECKCOMMENT);
                if (dt.Rows.Count == 0) { rsErr = "The document has no comments."; return -1; }
                foreach (DataRow dr in dt.Rows)
                    ViewAssociatedDocument(iDocID, Int(dr["FILE_ID"]), 0, false, ref rsErr);
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "ViewComments", "Document"); }
        }

        /// <summary>The rendition of a document is its own file here: it is opened.</summary>
        public int ViewSpecter(int iDocID, int iRevNo, ref string rsErr) { return View(iDocID, ref rsErr, iRevNo, -1); }

        /// <summary>Copies the document's rendition (its file) into a folder the user picks.</summary>
        public int CopySpector(int iDocID, ref string rsErr) { int iRet = Copy(iDocID, out string sErr); rsErr = sErr; return iRet; }

        /// <summary>The input table for Addin_Doc_Asso: one row's columns.</summary>
        public int CreateDocAssoAddTemplate(ref DataSet roDs, ref string rsErr)
        {
            var dt = new DataTable("Table");
            foreach (string s in new[] { "GENO_KEY", "ORDER_ID", "PARENT_DOC_ID", "ATTACHMENT_COUNT", "ASSOCATION_TYPE" }) dt.Columns.Add(s, typeof(int));
            foreach (string s in new[] { "ORDER_NO", "CLIENT_REF_NO", "PARENT_DOC_NO", "ASSO_DOC_NO", "ASSO_DOC_DESC", "FILE_PATH" }) dt.Columns.Add(s, typeof(string));
            roDs = Db.AsDataSet(dt);
            return 1;
        }

        /// <summary>Adds the row's file (FILE_PATH, else one the user picks) as a new document whose file is associated with PARENT_DOC_ID.</summary>
        public int Addin_Doc_Asso(DataSet oDs, ref int riDocID, ref string rsErr)
        {
            try
            {
                DataRow dr = oDs.Tables[0].Rows[0];
                string sFile = Str(dr["FILE_PATH"]);
                if (!File.Exists(sFile)) { string[] a = PickFiles(false, "Add a comment file to " + dr["PARENT_DOC_NO"]); if (a == null) return 0; sFile = a[0]; }
                riDocID = NewDocument(sFile, Int(dr["GENO_KEY"]), Int(dr["ORDER_ID"]), Str(dr["ASSO_DOC_NO"]), Str(dr["ASSO_DOC_DESC"]), -1, null);
                Attach(Int(dr["PARENT_DOC_ID"]), Int(DocRowOrThrow(riDocID)["FILE_ID"]), Int(dr["ASSOCATION_TYPE"]));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "Addin_Doc_Asso", "Document"); }
        }

        /// <summary>Reference operations on the rows (IDOC_ID, DOC_INT_REV_NO): 0 adds them as references, any other value removes them.</summary>
        public int ReferenceDocumentOperations(ref DataSet roDs, int iOperation, ref string rsErr, bool bReference)
        {
            try
            {
                if (roDs == null || roDs.Tables.Count == 0) return 0;
                foreach (DataRow dr in roDs.Tables[0].Rows)
                {
                    int iRev = dr.Table.Columns.Contains("DOC_INT_REV_NO") ? Int(dr["DOC_INT_REV_NO"], 0) : 0;
                    if (iOperation == 0) Db.Execute(oTools, "INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO) VALUES (@p0, @p1)", RowDocID(dr), iRev);
                    else Db.Execute(oTools, "DELETE FROM DOC_REF_DOC WHERE IDOC_ID = @p0 AND DOC_INT_REV_NO = @p1", RowDocID(dr), iRev);
                }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "ReferenceDocumentOperations", "Document"); }
        }
        #endregion

        #region commenting, workflow, mail, notifications
        /// <summary>Cancels the user's commenting on the documents: their check out is released without a new version.</summary>
        public void CancelCommentingOrReview(List<int> lDocIDs)
        {
            foreach (int iDocID in lDocIDs ?? new List<int>())
            {
                DataRow dr = DocRow(iDocID);
                if (dr == null || !string.Equals(Str(dr["COUT_BY"]), oTools.LoginName, StringComparison.OrdinalIgnoreCase)) continue;
                Db.Execute(oTools, "UPDATE FILE_INDEX SET COUT_BY = NULL, COUT_ON = NULL, COUT_PATH = NULL WHERE FILE_ID = @p0", Int(dr["FILE_ID"]));
            }
        }

        /// <summary>Assigns a workflow team to the document in the workflow window; 1 when the user assigned one.</summary>
        public int AssignWorkflow(int iDocID, bool bPrompt, out string rsErr)
        {
            rsErr = string.Empty;
            using (var frm = new frmAssignWF(-1, iDocID, ref oTools))
            {
                frm.ShowDialog();
                if (frm.iAssignSuccess != 1) return 0;
                Db.Execute(oTools, "UPDATE DOC_INFO SET DOC_WF_TEAM_ID = @p0 WHERE IDOC_ID = @p1", frm.iWorkFlowTeamID, iDocID);
                return 1;
            }
        }

        /// <summary>The tasks the document is linked to (WBS_OBJECTS), as the document's workspace data.</summary>
        public int GetDocumentWorkspaceData(int iDocID, ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            try { roDs = Db.AsDataSet(Db.Query(oTools, "SELECT * FROM WBS_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1", iDocID, (int)Enumerators.Objects.Document)); return 1; }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetDocumentWorkspaceData", "Document"); }
        }

        /// <summary>The document-task links that the condition (sWhere, on WBS_OBJECTS) selects.</summary>
        public int GetDocumentWorkspaceData(ref DataSet roDs, ref string rsErr, ref string rsWfTeamID, ref string rsDocTeamID, int iMode, bool bAll,
            ref string rsWhere, ref string[] raRACINames, string sExtra)
        {
            try
            {
                roDs = Db.AsDataSet(Db.Query(oTools, "SELECT * FROM WBS_OBJECTS WHERE OBJECT_TYPE = @p0", (int)Enumerators.Objects.Document));
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "GetDocumentWorkspaceData", "Document"); }
        }

        /// <summary>
        /// After a document was added to a task: asks (when bPrompt) whether to tell the document's creator, and puts a
        /// popup for that user in MESSAGE_QUEUE. 0 when the document is on no task or the user declined.
        /// </summary>
        public int PromptAndSentDocTask(int iDocID, bool bPrompt, ref string rsErr)
        {
            try
            {
                DataRow dr = DocRowOrThrow(iDocID);
                DataTable dtTasks = Db.Query(oTools, "SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = @p1", iDocID, (int)Enumerators.Objects.Document);
                if (dtTasks.Rows.Count == 0) return 0;
                if (bPrompt && MessageBox.Show("Send " + dr["DOC_NO"] + " on its task?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return 0;
                int iMsgID = Db.ScalarInt(oTools, "SELECT IFNULL(MAX(CAST(MESSAGE_ID AS INTEGER)), 0) + 1 FROM MESSAGE_QUEUE");
                Db.Execute(oTools, "INSERT INTO MESSAGE_QUEUE (MESSAGE_ID, LOGIN_NAME, SUBJECT, POPUP_MESSAGE, POPUP_STATUS, DISPLAY_MODE) VALUES (@p0, @p1, @p2, @p3, 0, 0)",
                    iMsgID.ToString(), Str(dr["CREATED_BY"]), "Document " + dr["DOC_NO"],
                    oTools.LoginName + " sent the document " + dr["DOC_NO"] + " on task " + dtTasks.Rows[0]["TASK_ID"] + ".");
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "PromptAndSentDocTask", "Document"); }
        }

        /// <summary>
        /// Writes a mail with the documents' files attached (rows with IDOC_ID / ITEM_ID / FILE_ID) as an .eml file and opens it in
        /// the system's mail program, where the user addresses and sends it. Returns 1 once the mail is written.
        /// </summary>
        public int SendDocMail(DataTable dtDocs, ref string rsErr)
        {
            try
            {
                if (dtDocs == null || dtDocs.Rows.Count == 0) { rsErr = "No document to send."; return 0; }
                string sDir = Path.Combine(Path.GetTempPath(), "WrenchMail", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(sDir);
                using (var oMail = new MailMessage())
                {
                    oMail.From = new MailAddress((oTools.LoginName ?? "wrench").Replace(" ", ".") + "@localhost");
                    var lNos = new List<string>();
                    foreach (DataRow dr in dtDocs.Rows)
                    {
                        int iFileID = dr.Table.Columns.Contains("FILE_ID") ? Int(dr["FILE_ID"]) : -1;
                        DataRow drDoc = dr.Table.Columns.Contains("FILE_ID") && !dr.Table.Columns.Contains("IDOC_ID") && !dr.Table.Columns.Contains("ITEM_ID") ? null : DocRowOrThrow(RowDocID(dr));
                        if (drDoc != null) { iFileID = Int(drDoc["FILE_ID"]); lNos.Add(Str(drDoc["DOC_NO"])); }
                        if (iFileID > 0) oMail.Attachments.Add(new Attachment(GetFileTo(iFileID, Path.Combine(sDir, "a" + iFileID) + Path.DirectorySeparatorChar)));
                    }
                    oMail.Subject = "Documents " + string.Join(", ", lNos);
                    oMail.Body = "Attached: " + string.Join(", ", lNos);
                    using (var oSmtp = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = sDir })
                        oSmtp.Send(oMail);
                }
                string sEml = Directory.GetFiles(sDir, "*.eml").FirstOrDefault();
                try { if (sEml != null) Process.Start(new ProcessStartInfo(sEml) { UseShellExecute = true }); } catch { }
                return 1;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "SendDocMail", "Document"); }
        }

        /// <summary>
        /// Checks that the documents of a transmittal (column IDOC_ID / ITEM_ID) can be released: none may be checked out.
        /// Rows that fail get a message in column ERROR; 1 when all pass.
        /// </summary>
        public int ValidateReleaseTransDocs(ref DataTable rdt, ref string rsErr)
        {
            try
            {
                if (rdt == null) return 0;
                if (!rdt.Columns.Contains("ERROR")) rdt.Columns.Add("ERROR");
                int iRet = 1;
                foreach (DataRow dr in rdt.Rows)
                {
                    DataRow drDoc = DocRow(RowDocID(dr));
                    string sMsg = drDoc == null ? "The document does not exist." : Str(drDoc["COUT_BY"]).Length > 0 ? "Checked out by " + drDoc["COUT_BY"] + "." : "";
                    dr["ERROR"] = sMsg;
                    if (sMsg.Length > 0) { iRet = 0; rsErr += sMsg + Environment.NewLine; }
                }
                return iRet;
            }
            catch (Exception ex) { return Db.Fail(oTools, ex, ref rsErr, "ValidateReleaseTransDocs", "Document"); }
        }
        #endregion
    }
}
