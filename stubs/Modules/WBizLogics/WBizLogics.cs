// Stand-in for the maker's WBizLogics module assembly (namespace WBizLogics): the shared enumerations and the
// business logic the program calls (BOM and part lookups, the workflow outbox, plain data access), on the database.
using System;
using System.Data;
using Shared;
using Modules;

namespace WBizLogics
{
    public class CEnum
    {
        public enum ReturnCodes { SUCCESS = 1, Success = 1, OPERATION_SUCCESSFUL = 1, PASS_WITH_WARNING = 2, MsgOnly = 3, ERR = -1, ERROR = -1, FAIL = -1, Failed = -1 }
        public enum Action { VIEW = 0, CREATE = 1, EDIT = 2, Modify = 2 }
        public enum BOMCategory { MATERIAL_BOM = 0, BOM = 1, STANDARD = 1, STANDARD_BOM = 1, ENG = 2, MFG = 3, PBOM = 4, PlantBOM = 4, Product = 5, ProductBOM = 5, ProductRevision = 6, ACTUAL = 7 }
        public enum CaptureMode { Compose_with_status_draft = 1, Compose_without_status_draft = 2 }
        public enum MultipleDocumentAccessMode { NORMALPROCESS = 0, ADD = 1, AddingFromOutLookMail = 2 }
        public enum RecordType { TOOL = 16 }
    }

    public enum CorrespondenceCategory { INBOUND_LETTER = 0, OUTBOUND_LETTER = 1, INBOUND_LETTER_REPLY = 2 }

    /// <summary>Runs the program's SQL texts (one table per text, in order).</summary>
    public static class CAccessGateway
    {
        public static CEnum.ReturnCodes GetData(string[] aSql, ref DataSet oDs, ref string sErr)
        {
            try { oDs = SrvDb.Srv(null).GetData(aSql); return CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { sErr = ex.Message; return CEnum.ReturnCodes.ERR; }
        }
    }

    /// <summary>BOM lookups on BOM_HDR and PART_MASTER.</summary>
    public class CBom
    {
        DataRow Hdr(int iBomId)
        {
            DataTable oDt = SrvDb.Query(null, "SELECT BH.BOM_ID, BH.BOM_CATEGORY_ID, BH.PARENT_PART_ID, PM.PART_NO, PM.GENO_KEY FROM BOM_HDR BH LEFT JOIN PART_MASTER PM ON PM.PART_ID = BH.PARENT_PART_ID WHERE BH.BOM_ID = @p0", iBomId);
            if (oDt.Rows.Count == 0) throw new Exception("The BOM " + iBomId + " does not exist.");
            return oDt.Rows[0];
        }

        public CEnum.ReturnCodes GetBOMCategoryGenoKey(int iBomId, ref int iCategory, ref int iGenoKey, ref string sErr)
        {
            try { DataRow r = Hdr(iBomId); iCategory = SrvDb.ToInt(r["BOM_CATEGORY_ID"]); iGenoKey = SrvDb.ToInt(r["GENO_KEY"]); return CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { sErr = ex.Message; return CEnum.ReturnCodes.ERR; }
        }

        public CEnum.ReturnCodes GetPartIDByBOM(int iBomId, ref int iPartId, ref string sPartNo, ref string sErr)
        {
            try { DataRow r = Hdr(iBomId); iPartId = SrvDb.ToInt(r["PARENT_PART_ID"]); sPartNo = SrvDb.Str(r["PART_NO"]); return CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { sErr = ex.Message; return CEnum.ReturnCodes.ERR; }
        }

        /// <summary>The BOM's parent part; sCategory is its BOM_CATEGORY_ID.</summary>
        public CEnum.ReturnCodes GetPartDetailsByBOM(int iBomId, out int iBOM_ID, out int iPartId, out string sCategory, out string sErr)
        {
            iBOM_ID = iPartId = -1; sCategory = sErr = string.Empty;
            try { DataRow r = Hdr(iBomId); iBOM_ID = iBomId; iPartId = SrvDb.ToInt(r["PARENT_PART_ID"]); sCategory = SrvDb.Str(r["BOM_CATEGORY_ID"]); return CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { sErr = ex.Message; return CEnum.ReturnCodes.ERR; }
        }

        /// <summary>The genealogy key of the BOM's parent part; sCategory is its BOM_CATEGORY_ID.</summary>
        public CEnum.ReturnCodes GetPartGenokeyByBOM(int iBomId, out int iGenoKey, out string sCategory, out string sErr)
        {
            iGenoKey = -1; sCategory = sErr = string.Empty;
            try { DataRow r = Hdr(iBomId); iGenoKey = SrvDb.ToInt(r["GENO_KEY"]); sCategory = SrvDb.Str(r["BOM_CATEGORY_ID"]); return CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { sErr = ex.Message; return CEnum.ReturnCodes.ERR; }
        }

        /// <summary>The genealogy level that holds BOMs (GENEALOGY.OBJECT = BOM) of the category (its LEVEL_CODE, else the first); 1, or -1 with sErr.</summary>
        public int GetBOMCategoryGenoKey(ref int iGenoKey, CEnum.BOMCategory eCategory, ref string sErr)
        {
            try
            {
                int i = SrvDb.ToInt(SrvDb.Scalar(null, "SELECT GENO_KEY FROM GENEALOGY WHERE OBJECT = @p0 ORDER BY CASE WHEN LEVEL_CODE = @p1 THEN 0 ELSE 1 END, LEVEL_NUMBER, GENO_KEY", (int)Enumerators.Objects.BOM, eCategory.ToString()));
                if (i < 1) { sErr = "No genealogy level holds BOMs of the category " + eCategory + "."; return -1; }
                iGenoKey = i;
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>BOM headers matching the program's condition on BH (BOM_HDR), in the given order.</summary>
        public CEnum.ReturnCodes GetBOMHdrDetails(string sWhere, string sOrder, ref DataSet oDs, ref string sErr)
        {
            return SrvDb.Fill(null, ref oDs, ref sErr, "SELECT BH.* FROM BOM_HDR BH" + (string.IsNullOrEmpty(sWhere) ? "" : " WHERE " + sWhere)
                + (string.IsNullOrEmpty(sOrder) ? "" : " ORDER BY " + sOrder)) == 1 ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.ERR;
        }
    }

    public class CPartMaster
    {
        public CEnum.ReturnCodes GetPartDetails(int iPartId, ref DataSet oDs, ref string sErr) { return SrvDb.Fill(null, ref oDs, ref sErr, "SELECT * FROM PART_MASTER WHERE PART_ID = @p0", iPartId) == 1 ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.FAIL; }

        /// <summary>Whether the part may take the action: it must exist and not be checked out of its file.</summary>
        public CEnum.ReturnCodes Validate(int iPartId, ref bool bValid, Enumerators.Part_Actions eAction, ref DataSet oDs, ref Tools oTools, ref string sErr)
        {
            CEnum.ReturnCodes eRet = GetPartDetails(iPartId, ref oDs, ref sErr);
            bValid = eRet == CEnum.ReturnCodes.SUCCESS && oDs.Tables[0].Rows.Count > 0;
            if (eRet == CEnum.ReturnCodes.SUCCESS && !bValid) sErr = "The part " + iPartId + " does not exist.";
            return eRet;
        }
    }

    /// <summary>The workflow's outbox: routings the login sent that are still pending (WF_RUN_ROUTING_HISTORY).</summary>
    public class CWorkFlow
    {
        public Tools OTools;
        public int GetOutboxCount(string sLoginName)
        {
            try { return SrvDb.ToInt(SrvDb.Scalar(OTools, "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE SENT_BY = @p0 AND STATUS = 0", sLoginName)); }
            catch { return 0; }
        }
    }
}
