// Stand-in for the gateway (Nucleus_GateWay): cDocument, the document calls of the server replacement
// (details, check-out prerequisites, updates, associated files, correspondence read status) on its database.
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay.Network;
using Nucleus_GateWay.Filemgnt;
using System.Linq;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;
using DocumentProperties = Shared.NucleusEnumerators.Document.DocumentProperties;

namespace Nucleus_GateWay
{
    public class cDocument
    {
        Shared.Tools oTools;

        public cDocument(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>
        /// The documents' details: DOC_DETAILS (DOC_INFO's columns with ORDER_NO, ORIGINAL_F_NAME, ITEM_ID), the files
        /// associated with the current revision (ASSO_*), DOC_REFERENCES (referred documents' files by DOC_INT_REV_NO)
        /// and REVISION_HISTORY (the revisions' files).
        /// </summary>
        public RC GetDocumentDetails(int[] aDocIds, List<DocumentProperties> lProperties, ref DataSet oDs, ref string sError)
        {
            try
            {
                oDs = new DataSet();
                object[] aIds = (aDocIds ?? new int[0]).Cast<object>().ToArray();
                string sIds = string.Join(",", aIds.Select((o, i) => "@p" + i));
                if (sIds.Length == 0) { sError = "No document was given."; return RC.Failure; }
                Add(oDs, "DOC_DETAILS", "SELECT DI.*, DI.IDOC_ID AS ITEM_ID, OM.ORDER_NO, FI.ORIGINAL_F_NAME, FI.VAULT_PATH FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID" +
                    " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID WHERE DI.IDOC_ID IN (" + sIds + ")", aIds);
                foreach (var kv in AssociatedFiles.Tables)
                    Add(oDs, kv.Key, "SELECT DIA.*, FI.ORIGINAL_F_NAME FROM DOC_INFO_ASSO DIA INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DIA.FILE_ID INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DIA.LINK_OBJECT_ID" +
                        " WHERE DIA.LINK_OBJECT_ID IN (" + sIds + ") AND DIA.ASSOCIATION_TYPE = @p" + aIds.Length + " AND IFNULL(DIA.LINK_OBJECT_VER_NO, DI.INT_REV_NO) = DI.INT_REV_NO", aIds.Concat(new object[] { kv.Value }).ToArray());
                Add(oDs, "DOC_REFERENCES", "SELECT DRD.IDOC_ID, DRD.DOC_INT_REV_NO, DRD.REF_IDOC_ID, RD.DOC_NO, RD.FILE_ID, FI.ORIGINAL_F_NAME FROM DOC_REF_DOC DRD INNER JOIN DOC_INFO RD ON RD.IDOC_ID = DRD.REF_IDOC_ID" +
                    " INNER JOIN FILE_INDEX FI ON FI.FILE_ID = RD.FILE_ID WHERE DRD.IDOC_ID IN (" + sIds + ")", aIds);
                Add(oDs, "REVISION_HISTORY", "SELECT DR.IDOC_ID, DR.INT_REV_NO, DR.REV_NO_VALUE, DR.FILE_ID, FI.ORIGINAL_F_NAME FROM DOC_INFO_REV DR LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DR.FILE_ID" +
                    " WHERE DR.IDOC_ID IN (" + sIds + ") ORDER BY DR.INT_REV_NO", aIds);
                return oDs.Tables["DOC_DETAILS"].Rows.Count > 0 ? RC.Successful : RC.NoRecords;
            }
            catch (Exception ex) { sError = ex.Message; return RC.Failure; }
        }

        void Add(DataSet oDs, string sName, string sSql, object[] aValues)
        {
            DataTable oDt = GatewayDb.Query(oTools, sSql, aValues).Copy();
            oDt.TableName = sName;
            oDs.Tables.Add(oDt);
        }

        /// <summary>
        /// What checking the document out asks for: REVISION_REQUIRED 1 once it is released (DOC_STATUS 3 or a RELEASED_ON), USER_REVISION_REQUIRED 1 when it
        /// then also has a user revision series. Fail when it does not exist or another user has it checked out.
        /// </summary>
        public RC CheckoutPrerequisites(int iDocId, ref DataSet oDs, ref string sErr)
        {
            try
            {
                DataTable oDt = GatewayDb.Query(oTools, "SELECT DI.IDOC_ID, DI.RELEASED_ON, DI.DOC_STATUS, DI.USER_REV_SERIES_ID, FI.COUT_BY FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = @p0", iDocId);
                if (oDt.Rows.Count == 0) { sErr = "The document does not exist."; return RC.Fail; }
                DataRow oDr = oDt.Rows[0];
                string sBy = GatewayDb.Str(oDr["COUT_BY"]);
                if (sBy.Length > 0 && !sBy.Equals(oTools.LoginName, StringComparison.OrdinalIgnoreCase)) { sErr = "The document is checked out by " + sBy + "."; return RC.Fail; }
                bool bReleased = oDr["RELEASED_ON"] != DBNull.Value || GatewayDb.ToInt(oDr["DOC_STATUS"]) == 3; // Document.DocumentStatus.Released
                oDs = GatewayDb.Schema("PREREQUISITES:IDOC_ID/i,REVISION_REQUIRED/i,USER_REVISION_REQUIRED/i");
                oDs.Tables[0].Rows.Add(iDocId, bReleased ? 1 : 0, bReleased && GatewayDb.ToInt(oDr["USER_REV_SERIES_ID"]) > 0 ? 1 : 0);
                oDs.AcceptChanges();
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Fail; }
        }

        public RC GetSchemaUpdateDocument(ref DataSet oDs, ref string sErr)
        {
            oDs = GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,IDOC_ID/i,REV_NO_VALUE,REV_SERIES_ID/i,REV_NO_INDEX/i,GENO_KEY/i,EXT_AGENCY_TRN_NO,EXT_AGENCY_TRN_RCPT_DATE");
            return RC.Success;
        }

        /// <summary>
        /// Writes each INPUT_MAIN row's given values into its document (DOC_INFO); an empty date clears it.
        /// With bValidateOnly only checks that the documents exist.
        /// </summary>
        public RC UpdateDocument(ref DataSet oDs, ref string sErr, bool bValidateOnly)
        {
            try
            {
                foreach (DataRow oDr in oDs.Tables["INPUT_MAIN"].Rows)
                {
                    int iDoc = GatewayDb.ToInt(oDr["IDOC_ID"]);
                    if (GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc)) == 0) { sErr = "Document " + iDoc + " does not exist."; return RC.Error; }
                    if (bValidateOnly) continue;
                    var d = new Dictionary<string, object>();
                    foreach (DataColumn oCol in oDr.Table.Columns)
                        if (oCol.ColumnName != "PROCESS_ID" && oCol.ColumnName != "IDOC_ID" && oDr[oCol] != DBNull.Value)
                            d[oCol.ColumnName] = oCol.ColumnName.EndsWith("_DATE") && GatewayDb.Str(oDr[oCol]).Length == 0 ? null : oDr[oCol];
                    d["LAST_EDITED_BY"] = oTools.LoginName;
                    d["LAST_EDITED_ON"] = DateTime.Now;
                    GatewayDb.Update(oTools, "DOC_INFO", d, "IDOC_ID", iDoc);
                }
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }

        public RC GetSchemaAddAssoDocument(ref DataSet oDs, ref string sErr)
        {
            oDs = GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,MAIN_DOC_ID/i,MAIN_DOC_REV_NO/i",
                "INPUT_DOC_ATTACHMENTS:PROCESS_ID/i,ASSO_TYPE/i,SHARE_TYPE/o,FILE_NAME,FILE_ID/i,DESCRIPTION,ASSO_PURPOSE,RUN_ID/i,ROUTING_ID/i,ROUTING_SUB_ID/i");
            return RC.PROCSSED;
        }

        /// <summary>Associates each INPUT_DOC_ATTACHMENTS file with the main document of its PROCESS_ID (DOC_INFO_ASSO).</summary>
        public RC AddAssoDocument(ref DataSet oDs, ref string sErr)
        {
            try
            {
                foreach (DataRow oDrMain in oDs.Tables["INPUT_MAIN"].Rows)
                {
                    int iDoc = GatewayDb.ToInt(oDrMain["MAIN_DOC_ID"]);
                    foreach (DataRow oDr in oDs.Tables["INPUT_DOC_ATTACHMENTS"].Select("PROCESS_ID = " + GatewayDb.ToInt(oDrMain["PROCESS_ID"])))
                    {
                        GatewayDb.Insert(oTools, "DOC_INFO_ASSO", new Dictionary<string, object> {
                            { "LINK_OBJECT_ID", iDoc }, { "LINK_OBJECT_VER_NO", oDrMain["MAIN_DOC_REV_NO"] }, { "LINK_OBJECT_INT_REV_NO", oDrMain["MAIN_DOC_REV_NO"] },
                            { "FILE_ID", oDr["FILE_ID"] }, { "ASSOCIATION_TYPE", oDr["ASSO_TYPE"] }, { "ASSOC_PURPOSE", oDr["ASSO_PURPOSE"] }, { "SHARE_TYPE", oDr["SHARE_TYPE"] },
                            { "DESCRIPTION", oDr["DESCRIPTION"] }, { "RUN_ID", oDr["RUN_ID"] }, { "ROUTING_ID", oDr["ROUTING_ID"] }, { "ROUTING_SUB_ID", oDr["ROUTING_SUB_ID"] },
                            { "CREATED_BY", oTools.LoginName }, { "CREATED_ON", DateTime.Now } });
                    }
                    GatewayDb.Execute(oTools, "UPDATE DOC_INFO SET ASSOCIATION_STATUS = 1 WHERE IDOC_ID = @p0", iDoc);
                }
                return RC.PROCSSED;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Error; }
        }

        public RC GetSchemaManageCorrespondenceReadStatus(ref DataSet oDs, ref string sErr)
        {
            oDs = GatewayDb.Schema("INPUT_MAIN:PROCESS_ID/i,IDOC_ID/i,RECIPIENTS,RECIPIENTS_TYPE/i,READ_STATUS/i,READ_ON/d");
            return RC.Success;
        }

        /// <summary>Records each recipient's read status (and when it was read) on the correspondence of the document.</summary>
        public RC ManageCorrespondenceReadStatus(ref DataSet oDs, ref string sErr)
        {
            try
            {
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                {
                    int iCorr = GatewayDb.ToInt(GatewayDb.Scalar(oTools, "SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", GatewayDb.ToInt(oDr["IDOC_ID"])));
                    if (iCorr < 0) { sErr = "Document " + oDr["IDOC_ID"] + " is no correspondence."; return RC.Failure; }
                    GatewayDb.Execute(oTools, "UPDATE CORRESPONDENCE_RECIPIENTS SET READ_STATUS = @p2, READ_ON = COALESCE(@p3, READ_ON, @p4) WHERE CORR_ID = @p0 AND RECIPIENTS = @p1",
                        iCorr, GatewayDb.Str(oDr["RECIPIENTS"]), GatewayDb.ToInt(oDr["READ_STATUS"]), oDr["READ_ON"], DateTime.Now);
                }
                return RC.Success;
            }
            catch (Exception ex) { sErr = ex.Message; return RC.Failure; }
        }
    }
}

namespace Nucleus_GateWay.Filemgnt
{
    /// <summary>The files associated with a document (DOC_INFO_ASSO), by the table GetDocumentDetails returns them in.</summary>
    internal static class AssociatedFiles
    {
        /// <summary>DOC_INFO_ASSO.ASSOCIATION_TYPE of each associated-file table (the link distribution options' numbers).</summary>
        internal static readonly KeyValuePair<string, int>[] Tables = {
            new KeyValuePair<string, int>("ASSO_MARKUP", 0), new KeyValuePair<string, int>("ASSO_COMMENTS", 1), new KeyValuePair<string, int>("ASSO_SPECTOR", 4),
            new KeyValuePair<string, int>("ASSO_ATTACHMENT", 6), new KeyValuePair<string, int>("ASSO_SQUAD_CHECK", 10), new KeyValuePair<string, int>("ASSO_CLIENT_COMMENT", 11),
            new KeyValuePair<string, int>("ASSO_DOC_REFERENCES", 13) };
    }
}
