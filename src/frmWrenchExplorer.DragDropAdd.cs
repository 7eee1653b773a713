/*
 * Adds a dropped or pasted item as a document under the node selected in the explorer tree, and
 * holds two small helpers for view style and grid columns. AddDocumentByDragAndDrop branches on
 * the node's object type. On a document level it checks access, tries AssignDocumentProperties,
 * and otherwise opens a frmAddDocument built from oDtDocDetails, filePath or a mail DataSet. On a
 * folder it either inherits folder properties into that form or calls AddReference. pasteDocument
 * loads a stored document into the shared oDtDocDetails field, clears filePath and then runs the
 * same routine. The fields filePath, oDtDocDetails, oDsMails, iGeno_Key, iRet and sErr are shared
 * between these methods, and the finally block resets oDsMails and bIsFromPersonalFolder after
 * every call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WBizLogics;
using Shared;

using System.IO;
using static Shared.NucleusEnumerators;


using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using DevExpress.Data;
using MultiThreadControl;
using DevExpress.Skins;
using System.Collections.Generic;
using System.Linq;
using Document;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars.Docking;
using System.Globalization;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Win32;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;


namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        #region "Drag and Drop functionality"

        /// <summary>
        /// This funciton is to add objects by using drag and drop operation
        /// </summary>
        /// <param name="iLevelNumber">level number passed on when several mails are dropped</param>
        /// <param name="oObjects">contains object type(File (or)Correspondence)</param>
        /// <param name="rsErr">returns error description if it occurs</param>
        /// <returns>returns int</returns>
        /// 

        private int AddDocumentByDragAndDrop(int iLevelNumber, Shared.Enumerators.Objects oObjects, ref string rsErr, DataTable oDtDocDesc, Shared.Enumerators.AddFileType eAddFileType)
        {
            // One slot holds whichever single statement is sent to oTools.GetData; it is reused
            // for the level lookup and the duplicate-mail lookup.
            string[] sSQL = new string[1];
            string sDocType = string.Empty;
            System.Data.DataSet oDsDocindex = new System.Data.DataSet();
            bool bcorr = false;
            LevelManager.LevelSecurity oLValidate = new LevelManager.LevelSecurity(ref oTools);
            // This default form is shown when no branch below replaces it, for example a PFFile
            // drop with no detail rows on a level that is not correspondence.
            Document.frmAddDocument oFDoc = new Document.frmAddDocument(ref oTools);

            // Passed to the form as DragDropOption unless the mail-choice prompt replaces it; per
            // the prompt branches, 3 or 4 send attachments as separate documents and 1 or 2 keep
            // only the mail.
            int iDragDropOption = 2;
            // Despite its name, this receives the PROMPT_MAIL_CHOICE value from CONFIG_DOC; only
            // the trimmed value "1" turns the prompt on.
            string DocNumberingMode = string.Empty;

            //--To set Document Access Security...
            bool isCheckAccess;
            // Starts at 0 and is set only by the document case or by the folder-property
            // inheritance, so on a folder drop with nothing inherited the form receives 0.
            int DocGenKey = 0;

            // Any exception inside the switch makes the method return 0, and the finally block
            // still clears the per-drop state.
            try
            {

                // Reads the first selected node, so at least one node must be selected; if parsing
                // fails, TryParse leaves iGeno_Key at 0.
                int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iGeno_Key);

                switch (oObjects)
                {
                    case Enumerators.Objects.Object_Document:
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);

                        isCheckAccess = false;
                        // Checks AddingFiles rights on the correspondence genealogy of the
                        // selected level; a refusal warns and returns 0 before anything is read or
                        // zipped.
                        isCheckAccess = oCsecurity.SM_CheckGenealogySecurity(Nucleus_Objects.Correspondence, iGeno_Key, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.AddingFiles, ref sErr);

                        if (!isCheckAccess)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4662"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return 0;
                        }

                        // bcorr becomes true only when the level's GENO_CORRES parses to a
                        // positive number, e.g. "5" gives true while "", "0" or no row leave it
                        // false; a non-numeric value throws and the method returns 0.
                        sSQL[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGeno_Key;
                        iRet = oTools.GetData(oTools.Native, sSQL, ref oDsDocindex, ref rsErr);

                        if (iRet != -1)
                        {
                            if (oDsDocindex != null && oDsDocindex.Tables.Count > 0 && oDsDocindex.Tables[0].Rows.Count > 0)
                            {
                                if (oDsDocindex.Tables[0].Rows[0]["GENO_CORRES"] != null && oDsDocindex.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(oDsDocindex.Tables[0].Rows[0]["GENO_CORRES"].ToString()) > 0)
                                {
                                    bcorr = true;
                                }
                            }
                        }

                        // Same key as iGeno_Key, kept in a local because later calls and the form
                        // take it separately.
                        int.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out DocGenKey);

                        int idoc = 0, docTemp = -1;

                        DocumentTools docTools = new DocumentTools(ref oTools);
                        DataSet dsGeno = new DataSet();

                        // For a File drop the folder at filePath is zipped first, and the field
                        // itself gains the extension, e.g. "C:\Work\Set" becomes
                        // "C:\Work\Set.zip", which every later step receives.
                        if (eAddFileType == Shared.Enumerators.AddFileType.File)
                        {
                            if (filePath.Trim().Length > 0)
                            {
                                filePath += ".zip";
                                iRet = docTools.ZipFolder(filePath, out sErr);
                            }
                        }

                        // idoc stays 0 unless the supplied table has an IDOC_ID column; it is
                        // passed by ref, so AssignDocumentProperties may change it.
                        if (oDtDocDesc != null && oDtDocDesc.Rows.Count > 0)
                            if (oDtDocDesc.Columns.Contains("IDOC_ID"))
                                int.TryParse(oDtDocDesc.Rows[0]["IDOC_ID"].ToString(), out idoc);

                        string sGenoName = string.Empty;

                        // sGenoName is empty and is passed by value, so it is still empty when it
                        // is later copied to the form's DocumentNo.
                        docTemp = docTools.AssignDocumentProperties(DocGenKey, ref idoc, sGenoName, filePath, eAddFileType, dsGeno, out sErr);

                        // A result of 1 means a plain success and -2 means added without workflow;
                        // both end here with the outcome read from oTools.DOC_OPERATION. Any other
                        // result falls through to the interactive form.
                        if (docTemp == 1 || docTemp == -2)
                        {
                            if (docTemp == 1)
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_814"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                MessageBox.Show("\u00A0Document Added successfully, but failed to start workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                            FetchPageDetails();

                            if (oTools.DOC_OPERATION == "SUCCESS")
                                return 1;
                            else
                                return 0;
                        }

                        //Code added to copy document
                        if (oDtDocDetails.Rows.Count > 1)
                        {
                            // Detail rows may only repeat the same document: with IDOC_ID values
                            // 7,7,7 the table is reduced to one row of 7, while 7,7,9 shows M_1084
                            // and returns 0.
                            for (int i = 1; i < oDtDocDetails.Rows.Count; i++)
                            {
                                if (!oDtDocDetails.Rows[i]["IDOC_ID"].ToString().Equals(oDtDocDetails.Rows[0]["IDOC_ID"].ToString()))
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1084"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return 0;
                                }
                            }
                            // Clone copies only the schema, so importing row 0 and replacing the
                            // field leaves exactly one row and lets the single-row branch below
                            // apply.
                            DataTable oDT = oDtDocDetails.Clone();
                            DataRow oDR = oDtDocDetails.Rows[0];
                            oDT.ImportRow(oDR);
                            oDtDocDetails.Clear();
                            oDtDocDetails = oDT.Copy();
                            oDT = null;
                            oDR = null;
                        }
                        // Chooses the form's source: one detail row seeds it from that row; no
                        // rows (except Email or PFFile drops) seed it from filePath; everything
                        // else goes to the mail path or keeps the default form.
                        if (oDtDocDesc != null && oDtDocDetails.Rows.Count == 1)
                        {
                            oFDoc = new Document.frmAddDocument(ref oTools, oDtDocDetails, eAddFileType);
                        }
                        else if (oDtDocDetails.Rows.Count <= 0 && eAddFileType != Shared.Enumerators.AddFileType.Email && eAddFileType != Shared.Enumerators.AddFileType.PFFile)
                        {
                            oFDoc = new Document.frmAddDocument(ref oTools, filePath, eAddFileType);
                        }
                        else
                        {
                            //-------Drag & Drop from Outlook
                            if (bcorr || eAddFileType == Enumerators.AddFileType.Email)
                            {
                                DataSet oDs = null;
                                DataSet oDsTemp = null;
                                // Mails collected earlier in oDsMails take precedence; only when
                                // that is empty are the currently selected mails fetched through
                                // WrenchOutlookLink.
                                if (oDsMails != null && oDsMails.Tables.Count > 0 && oDsMails.Tables[0].Rows.Count > 0)
                                {
                                    oDs = oDsMails;
                                }
                                else
                                {
                                    AppLink.WrenchOutlookLink oWrenchOutlookLink = new AppLink.WrenchOutlookLink();
                                    oDs = oWrenchOutlookLink.Get_SelectedMails(0, out sErr);
                                }
                                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4304"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return 0;
                                }
                                // Duplicate check on the first mail only: sender, subject and
                                // received time are matched, with the time written as yyyy-MM-dd
                                // HH:mm:ss in en-US so it compares equal to SQL Server's style-20
                                // conversion; single quotes are doubled for the literal.
                                sSQL[0] = "*,SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE MAIL_FROM=N'" + oDs.Tables[0].Rows[0]["SenderName"].ToString().Replace("'", "''") + "' AND MAIL_SUBJECT=N'" + oDs.Tables[0].Rows[0]["Subject"].ToString().Replace("'", "''") + "'" +
                                    " AND convert(varchar,MAIL_RECEIPT_DATE,20)=N'" + Convert.ToDateTime(oDs.Tables[0].Rows[0]["ReceivedTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr);
                                if (iRet != -1)
                                {
                                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                    {
                                        // An existing non-empty CORR_ID means the mail is already
                                        // stored, so M_3421 is shown and nothing is added.
                                        if (oDsTemp.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3421"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return 0;
                                        }
                                    }
                                }

                                // Attachments are only considered when the DataSet has an
                                // Attachments table with rows; the Add right on documents then
                                // decides whether they may be kept.
                                if (oDs.Tables.Contains("Attachments") && oDs.Tables["Attachments"].Rows.Count > 0)
                                {
                                    if (oCsecurity == null)
                                        oCsecurity = new WSecurity.CSecurity(ref oTools);

                                    isCheckAccess = false;
                                    isCheckAccess = oCsecurity.SM_CheckSecurity(Nucleus_Objects.Document, iGeno_Key, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Add, ref sErr);

                                    oTools.GetFieldValue("PROMPT_MAIL_CHOICE", "CONFIG_DOC", "", ref DocNumberingMode, ref sErr);
                                    if (DocNumberingMode.Trim().Equals("1"))
                                    {
                                        Document.frmPromptMailChoice pmc = new Document.frmPromptMailChoice(ref oTools, isCheckAccess);
                                        pmc.ShowDialog();
                                        iDragDropOption = pmc.iChoice;
                                        // Cancelling the prompt returns -1, distinct from the 0
                                        // used for refusals and errors.
                                        if (pmc.DialogResult == DialogResult.OK)
                                        {
                                            if (iDragDropOption == 3 || iDragDropOption == 4)
                                            {
                                                // If will go here when user has selected both or attachments only
                                                DataSet dsTemp = new DataSet();
                                                docTools = new DocumentTools(ref oTools);
                                                // Choices 3 and 4 are handled entirely by
                                                // AddMailAttachmentAsSeperateDocs; its result is
                                                // returned directly, skipping the form, the refresh
                                                // and the DOC_OPERATION check.
                                                iRet = docTools.AddMailAttachmentAsSeperateDocs(this, DocGenKey, iDragDropOption, oDs, ref dsTemp, WBizLogics.CEnum.MultipleDocumentAccessMode.NORMALPROCESS, ref sErr);
                                                return iRet;
                                            }
                                            else if (!isCheckAccess)
                                            {
                                                if (iDragDropOption == 2 || iDragDropOption == 1)
                                                {
                                                    // Since user has selected email only, we need to remove Attachments.
                                                    if (oDs.Relations.Count > 0 && oDs.Relations.Contains("Relation_Attachments"))
                                                        oDs.Relations.Remove("Relation_Attachments");
                                                    for (int i = oDs.Tables["Attachments"].Constraints.Count - 1; i >= 0; i--)
                                                    {
                                                        oDs.Tables["Attachments"].Constraints.Remove(oDs.Tables["Attachments"].Constraints[i]);
                                                    }
                                                    oDs.Tables.Remove("Attachments");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return -1;
                                        }
                                    }
                                    else
                                    {

                                        // Without the prompt, attachments are silently dropped
                                        // whenever the Add right is missing, using the same
                                        // removal order as above.
                                        if (!isCheckAccess)
                                        {
                                            // Since we donot allow user to send attachments, we need to remove Attachments.
                                            if (oDs.Relations.Count > 0 && oDs.Relations.Contains("Relation_Attachments"))
                                                oDs.Relations.Remove("Relation_Attachments");
                                            for (int i = oDs.Tables["Attachments"].Constraints.Count - 1; i >= 0; i--)
                                            {
                                                oDs.Tables["Attachments"].Constraints.Remove(oDs.Tables["Attachments"].Constraints[i]);
                                            }
                                            oDs.Tables.Remove("Attachments");
                                        }
                                    }
                                }

                                // Several mails are handed to AddObjectsByDragAndDrop with a null
                                // array; the break skips the form and goes on to the refresh and
                                // DOC_OPERATION result.
                                if (oDs.Tables[0].Rows.Count > 1)
                                {
                                    string[] arr = null;
                                    AddObjectsByDragAndDrop(iLevelNumber, oObjects, arr, ref rsErr, oDtDocDesc, eAddFileType);
                                    break;
                                }
                                // A single mail gets a fresh form carrying the chosen option and
                                // the (possibly attachment-stripped) mail DataSet.
                                oFDoc = new Document.frmAddDocument(ref oTools);
                                oFDoc.DragDropOption = iDragDropOption;
                                oFDoc.oDsCorrespondence = oDs;
                            }
                        }

                        // Convert.ToInt32 throws on a non-numeric key, which ends the call with 0
                        // through the outer catch.
                        oFDoc.DocGenKey = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                        oFDoc.CallingFromWorksspace = 1;
                        oFDoc.DocumentNo = sGenoName;


                        // The correspondence flag takes precedence, so at most one of
                        // CalledForCorrespondence and CalledFromOutlook is set.
                        if (bcorr)
                        {
                            oFDoc.CalledForCorrespondence = 1;
                        }
                        else if (eAddFileType == Enumerators.AddFileType.Email)
                        {
                            oFDoc.CalledFromOutlook = 1;
                        }
                        oFDoc.BringToFront();
                        // ShowDialog blocks, so GotoFolder runs only after the user closes the
                        // form.
                        oFDoc.ShowDialog();

                        GotoFolder();
                        break;
                    case Enumerators.Objects.Object_Folder:
                        int ifolobj = -1;
                        // A positive OBJECT_SUB_CATEGORY sends the drop to AddReference; 0, a
                        // negative value or an unparsable one adds a document into the folder.
                        int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out ifolobj);
                        if (!(ifolobj > 0))
                        {
                            if (nbgFolders.Expanded)
                            {
                                if (xtlExplorer.Selection.Count > 0)
                                {
                                    // The nested mail handling applies only when the folders group
                                    // is expanded and the node's OBJECT is 27;
                                    // bIsFromPersonalFolder is set before
                                    // FetchGenealogyInfo2Search_New and is reset in finally.
                                    if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == 27)
                                    {
                                        bIsFromPersonalFolder = true;//for doc
                                        FetchGenealogyInfo2Search_New();
                                        // If datat is dragged and dropped from outlook
                                        if (bcorr || eAddFileType == Enumerators.AddFileType.Email)
                                        {
                                            DataSet oDs = null;
                                            DataSet oDsTemp = null;
                                            if (oDsMails != null && oDsMails.Tables.Count > 0 && oDsMails.Tables[0].Rows.Count > 0)
                                            {
                                                oDs = oDsMails;
                                            }
                                            else
                                            {
                                                AppLink.WrenchOutlookLink oWrenchOutlookLink = new AppLink.WrenchOutlookLink();
                                                oDs = oWrenchOutlookLink.Get_SelectedMails(0, out sErr);
                                            }
                                            if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4304"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                return 0;
                                            }
                                            sSQL[0] = "*,SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE MAIL_FROM=N'" + oDs.Tables[0].Rows[0]["SenderName"].ToString().Replace("'", "''") + "' AND MAIL_SUBJECT=N'" + oDs.Tables[0].Rows[0]["Subject"].ToString().Replace("'", "''") + "'" +
                                                " AND convert(varchar,MAIL_RECEIPT_DATE,20)=N'" + Convert.ToDateTime(oDs.Tables[0].Rows[0]["ReceivedTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                            iRet = oTools.GetData(oTools.Native, sSQL, ref oDsTemp, ref sErr);
                                            if (iRet != -1)
                                            {
                                                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                                {
                                                    if (oDsTemp.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
                                                    {
                                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3421"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return 0;
                                                    }
                                                }
                                            }
                                            // As on the document path, several mails go to
                                            // AddObjectsByDragAndDrop and the form is skipped.
                                            if (oDs.Tables[0].Rows.Count > 1)
                                            {
                                                string[] arr = null;
                                                AddObjectsByDragAndDrop(iLevelNumber, oObjects, arr, ref rsErr, oDtDocDesc, eAddFileType);
                                                break;
                                            }

                                            oFDoc = new Document.frmAddDocument(ref oTools);
                                            oFDoc.oDsCorrespondence = oDs;
                                            int iColIndex = -1, iOrderId = -1;
                                            string sOrderNo = string.Empty;
                                            // IMAGE_INDEX minus one is passed as the column index,
                                            // e.g. 4 becomes 3; an unparsable value gives 0 and
                                            // then -1.
                                            int.TryParse(xtlExplorer.Selection[0]["IMAGE_INDEX"].ToString(), out iColIndex);
                                            iColIndex--;
                                            // Fills the inherited-property DataSet, DocGenKey and
                                            // the order id and number by ref; only positive values
                                            // are copied to the form and flagged as inherited.
                                            oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderID, iColIndex, ref oDsPFProperties2Inherit, ref DocGenKey, ref iOrderId, ref sOrderNo);
                                            if (DocGenKey > 0)
                                            {
                                                oFDoc.DocGenKey = DocGenKey;
                                                oFDoc.bGenoFromPFExist = true;
                                            }
                                            if (iOrderId > 0)
                                            {
                                                oFDoc.OrderID = iOrderId;
                                                oFDoc.OrderNo = sOrderNo;
                                                oFDoc.bOrderFromPFExist = true;
                                            }
                                            oFDoc.PFProperties2Inherit = oDsPFProperties2Inherit;
                                            oFDoc.CallingFromWorksspace = 1;

                                            if (bcorr)
                                            {
                                                oFDoc.CalledForCorrespondence = 1;
                                            }
                                            else if (eAddFileType == Enumerators.AddFileType.Email)
                                            {
                                                oFDoc.CalledFromOutlook = 1;
                                            }
                                            oFDoc.BringToFront();
                                            oFDoc.ShowDialog();

                                            GotoFolder();
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (xtlExplorer.Selection.Count == 0 && xtlExplorer.Selection[0] == null)
                                            return -1;

                                        int iobjecttype = -1;
                                        iobjecttype = Convert.ToInt32(xtlExplorer.Selection[0]["LEVEL_NUMBER"]);
                                        Shared.Enumerators.Objects oge = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                                    }
                                }
                            }

                            // Unlike the document path, several detail rows are not collapsed
                            // here: they show M_1084 and return 0, and Email or PFFile drops with
                            // no rows still use filePath.
                            if (oDtDocDesc != null && oDtDocDetails.Rows.Count == 1)
                            {
                                oFDoc = new Document.frmAddDocument(ref oTools, oDtDocDetails, eAddFileType);
                            }
                            else if (oDtDocDetails.Rows.Count <= 0)
                            {
                                oFDoc = new Document.frmAddDocument(ref oTools, filePath, eAddFileType);
                            }
                            else if (oDtDocDetails.Rows.Count > 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1084"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return 0;
                            }

                            // Inheritance is applied only for a positive iFolderID on an object-27
                            // node, and any error in it is swallowed so the form still opens
                            // without inherited values.
                            try
                            {
                                if (iFolderID > 0)
                                {
                                    if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) == 27)
                                    {
                                        int iColIndex = -1, iOrderId = -1;
                                        string sOrderNo = string.Empty;
                                        int.TryParse(xtlExplorer.Selection[0]["IMAGE_INDEX"].ToString(), out iColIndex);
                                        iColIndex--;
                                        oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderID, iColIndex, ref oDsPFProperties2Inherit, ref DocGenKey, ref iOrderId, ref sOrderNo);
                                        oFDoc.FolderID = iFolderID;
                                        if (DocGenKey > 0)
                                        {
                                            oFDoc.DocGenKey = DocGenKey;
                                            oFDoc.bGenoFromPFExist = true;
                                        }

                                        if (iOrderId > 0)
                                        {
                                            oFDoc.OrderID = iOrderId;
                                            oFDoc.OrderNo = sOrderNo;
                                            oFDoc.bOrderFromPFExist = true;
                                        }
                                        oFDoc.PFProperties2Inherit = oDsPFProperties2Inherit;
                                    }
                                }
                            }
                            catch { }

                            // Assigned unconditionally, so the form gets 0 unless inheritance set
                            // a key.
                            oFDoc.DocGenKey = DocGenKey;
                            oFDoc.CallingFromWorksspace = 1;

                            // Only the correspondence flag is set on this path; CalledFromOutlook
                            // is never set for a plain folder drop.
                            if (bcorr)
                            {
                                oFDoc.CalledForCorrespondence = 1;
                            }

                            oFDoc.BringToFront();
                            oFDoc.ShowDialog();
                        }
                        else
                        {
                            // Both outcomes throw, Exception for a negative result and
                            // ApplicationException otherwise, and the outer catch turns either
                            // into a return value of 0.
                            iRet = AddReference(ifolobj, filePath, out sErr);

                            if (iRet < 0)
                                throw (new System.Exception(sErr));
                            else
                                throw (new System.ApplicationException(sErr));
                        }
                        break;
                }
                // Paths that returned early skip this refresh; the others report 1 only when
                // oTools.DOC_OPERATION is "SUCCESS".
                UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Refresh);
                if (oTools.DOC_OPERATION == "SUCCESS") return 1;
                else return 0;
            }
            catch
            {
                return 0;
            }
            finally
            {
                // Clearing the collected mails keeps a later drop from reusing them instead of
                // fetching the current selection.
                this.oDsMails = null;
                this.bIsFromPersonalFolder = false;
            }
        }
        #endregion

        #region Paste document
        /// <summary>
        /// Reuses the drag-and-drop path for pasting: the stored document's details become
        /// oDtDocDetails, the add type comes from FILE_COMPOSITION, and the selected node's OBJECT
        /// picks the switch case. Returns the routine's result, or -1 after showing and logging any
        /// exception.
        /// </summary>
        private int pasteDocument(int iDocID, int iMaxLvlNo, int iFrm)
        {
            try
            {
                DataSet oDs = new DataSet();
                int iParentId = iDocID;
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                iRet = oDocumentTools.Get_DocumentDetails(iParentId, ref oDs, ref sErr);

                oDtDocDetails = new System.Data.DataTable();
                Shared.Enumerators.AddFileType oFileAddType = 0;
                // With IDOC_ID as a temporary primary key, Merge folds rows of the second table
                // into the matching rows of the first and appends rows with new ids; the key is
                // removed again so later copies carry no constraint.
                if (oDs.Tables.Count > 1 && oDs.Tables[1] != null && oDs.Tables[1].Rows.Count > 0)
                {
                    oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["IDOC_ID"] };
                    oDs.Tables[0].Merge(oDs.Tables[1]);
                    oDs.Tables[0].PrimaryKey = null;
                }
                // Copy detaches the table from oDs, and AddDocumentByDragAndDrop reads it through
                // the shared field; an empty DataSet throws here and lands in the catch.
                oDtDocDetails = oDs.Tables[0].Copy();

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                    {
                        int iFileTmp = -1;
                        // FILE_COMPOSITION 1 selects File; any other value, including an
                        // unparsable one read as 0, selects Document. A missing column leaves the
                        // type at 0.
                        Int32.TryParse(oDs.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iFileTmp);
                        if (iFileTmp == 1)
                        {
                            oFileAddType = Shared.Enumerators.AddFileType.File;
                        }
                        else
                        {
                            oFileAddType = Shared.Enumerators.AddFileType.Document;
                        }
                    }
                }

                Shared.Enumerators.Objects oObjects = (Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];
                // An empty filePath keeps the zip step from running, so the copy is built from the
                // detail row instead of a file.
                filePath = string.Empty;
                iRet = AddDocumentByDragAndDrop(iMaxLvlNo, oObjects, ref sErr, oDtDocDetails, oFileAddType);
                // The copy marker is reset whatever the result was.
                oTools.iDOCID_COPY = 0;
                return iRet;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // Logging failures are ignored so that the -1 result is still returned.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
                return -1;
            }
        }
        #endregion


        /// <summary>
        /// This function set the explorer style for the each logged in user.
        /// </summary>
        /// 


        private void updateUserExplorerStyle()
        {
            // Saves the current iViewStyle as the logged-in user's DESKTOP_VIEW_STYLE; a null
            // login name becomes an empty string and single quotes are doubled. Any error is
            // ignored, and iRet keeps the ExecuteSQL result.
            string[] sSQL = new string[1];
            string[] sTransSQL = new string[1];
            string sErr = string.Empty;

            try
            {
                sSQL[0] = "UPDATE USER_MSTR SET DESKTOP_VIEW_STYLE=" + iViewStyle + " WHERE LOGIN_NAME=N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sTransSQL, ref sErr);
            }

            catch
            {

            }
        }


        /// <summary>
        /// Removes every grid column listed in grdlstcl from gvObjects, matched by FieldName.
        /// Columns no longer present in the view are skipped, and grdlstcl itself is left
        /// unchanged.
        /// </summary>
        private void RemoveCustomCharFields()
        {
            try
            {
                if (grdlstcl != null && grdlstcl.Count > 0)
                {
                    DataRow[] oDr = null;
                    DataSet oDS = new DataSet();
                    // Iterating a separate array keeps the loop independent of the column removals
                    // made inside it.
                    GridColumn[] strArrColumns = grdlstcl.ToArray();
                    GridColumn gvColumn = null;
                    foreach (GridColumn gc in strArrColumns)
                    {
                        gvColumn = gvObjects.Columns.ColumnByFieldName(gc.FieldName);
                        if (gvColumn != null)
                        {
                            if (oDS.Tables.Count > 0 && oDS.Tables[0].Columns.Contains("FieldName"))
                            {
                                oDr = oDS.Tables[0].Select("FieldName='" + oTools.CompileSQL(gc.FieldName) + "'");

                                if (oDr.Length != 0)
                                {
                                    oDr[0].Delete();
                                    oDS.AcceptChanges();
                                }
                            }

                            gvObjects.Columns.Remove(gvColumn);
                        }
                    }
                    // Refreshes the view once, after all the columns have been removed.
                    gvObjects.RefreshData();
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    // Errors are only logged, and a failure while logging is ignored too, so the
                    // caller never sees an exception.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Framework");
                }
                catch { }
            }
        }
    }
}
