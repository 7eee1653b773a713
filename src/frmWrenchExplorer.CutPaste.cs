/*
 * Moves a cut document into the genealogy selected in the explorer tree, and handles several
 * explorer actions on the object grid: opening attachments, reapplying colours, running the
 * details, workflow and routing actions, and showing a task's details dialog. The paste reads the
 * cut state held on oTools (iDOCID_COPY and DOC_GENOKEY). It clears that state and calls
 * UIOperations only after one of its save paths sets SaveDocFlag. Along the way it checks modify
 * rights and correspondence compatibility, may map the revision number onto the target's revision
 * series, and checks mandatory custom characteristics before calling the gateway's UpdateDocument.
 * The form members iRet and sErr are shared scratch values across these methods, and the catch
 * blocks show errors in a message box, most also sending them to oTools.ErrorLog.
 */
using System;
using System.Windows.Forms;
using Utilities;
using Shared;
using System.Data;
using DevExpress.XtraTreeList;
using System.Diagnostics;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.Collections.Generic;
using System.Linq;
using WSecurity;

namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {
        /// <summary>
        /// Pastes the document recorded by an earlier cut (oTools.iDOCID_COPY, taken from genealogy
        /// oTools.DOC_GENOKEY) into the genealogy of the first node selected in xtlExplorer. It
        /// returns early when the genealogy is the same, when the user declines a prompt or when no
        /// revision mapping is found. Those exits leave the cut state in place, so the paste can be
        /// tried again. Exceptions raised inside the try are shown and logged, not rethrown.
        /// </summary>
        private void PasteDocumentFromCut()
        {
            //  ***********************************************************
            //  ***********************************************************
            //  This function moves the selected document genealogy to a new genealogy.
            //  ***********************************************************
            //  ***********************************************************
            Int32 iSelGeneKey = -1;
            // iPreSelGeneKey and iGeneKey both end up holding the target genealogy key, while
            // iSelGeneKey holds the source one; the -1 starting values are what the check further
            // down treats as unset.
            Int32 iPreSelGeneKey = -1;
            Int32 iSrcGeneKey = -1;
            Int32 iGeneKey = -1;
            // iRet and sErr are not declared in this method; they are members of the form, so the
            // values left in them here are also seen by other handlers such as
            // gcObjets_SystemColorsChanged.
            iRet = -1;
            Int32 sqlCount = -1;
            CSecurity cSec = null;
            Document.DocumentTools oDoc = null;
            Utilities.DocumentTools oDocTools = null;
            CustomProperties.frmCUstomCharValues oCusCharForm = null;
            System.Data.DataSet odsDocument = null;
            System.Data.DataSet odsLatestRev = null;
            sErr = string.Empty;
            Int32 iLatestRevSeriesId = -1;
            Int32 iLatestRevNo = -1;
            bool bAppliedRule = false;
            bool bMultiObjPopUp = false;
            sErr = string.Empty;
            string oRevno = string.Empty;
            string sConfigId = string.Empty;
            string sModel = string.Empty;
            string sParam = string.Empty;
            Int32 iRevSeriesId = -1;
            // Becomes 1 only on the save paths near the end; the finally block uses it to decide
            // whether to clear the cut state.
            int SaveDocFlag = -1;
            string extAgencyTransmittalReceiptDate = string.Empty;

            // Stays -1 unless the DOC_ORIGIN_CODE lookup below returns exactly one result with a
            // row.
            int intDocOriginCode = -1;

            // Created before the try so the finally block can release it. It is used first to
            // fetch the update schema and then to submit UpdateDocument.
            Nucleus_GateWay.cDocument napisGat = new Nucleus_GateWay.cDocument(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus retcode = NucleusEnumerators.ReturnCode_Nucleus.Error;
            try
            {
                //  ***********************************************************
                //  Set the Pre-Selected .... and the Selected ...
                //  ***********************************************************
                iSelGeneKey = oTools.DOC_GENOKEY;
                // TryParse writes 0, not -1, when the GENO_KEY text does not parse. Only
                // Selection[0] is read, so with several nodes selected the first one becomes the
                // target.
                Int32.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iPreSelGeneKey);
                Int32.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iGeneKey);
                //--------
                if (iSelGeneKey == iPreSelGeneKey)
                    return;
                //  ***********************************************************
                //  We need to get the source genealogy key.
                //  ***********************************************************   
                if (oDoc == null)
                    oDoc = new Document.DocumentTools(ref oTools);
                // Loads the cut document's details, and the call must return exactly 1. Every
                // later step reads and edits Tables[0].Rows[0] of odsDocument, so a result without
                // rows fails with an exception that the catch reports.
                if (!(oDoc.Get_DocumentDetails(oTools.iDOCID_COPY, ref odsDocument, ref sErr) == 1))
                {
                    // When the call leaves no error text, a message fetched by key from
                    // WMsg.MsgManager is used instead.
                    if (!(sErr.Length > 0))
                        sErr = WMsg.MsgManager.GetMessage("M_6002");
                    throw new Exception(sErr);
                }
                // iSrcGeneKey takes the document's current REV_SERIES_ID, and comparing it later
                // with iLatestRevSeriesId decides whether the update row carries new revision
                // fields. iRevSeriesId takes the ID column. oRevno takes the current external
                // revision value, which stays as it is unless a mapping below replaces it.
                Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iSrcGeneKey);
                Int32.TryParse(odsDocument.Tables[0].Rows[0]["ID"].ToString(), out iRevSeriesId);
                oRevno = odsDocument.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                //  ***********************************************************
                //  Now get all co-responsence genealogy's.
                //  ***********************************************************                
                string[] sqlCommand = new string[1];
                bool bPermitMove = false;

                System.Data.DataSet odataset2 = new System.Data.DataSet();
                // DOC_ORIGIN_CODE of the target genealogy feeds the agency-transmittal check
                // further down.
                sqlCommand[0] = "*,SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iPreSelGeneKey;
                sqlCount = oTools.GetData(oTools.Native, sqlCommand, ref odataset2, ref sErr);
                // Only a count of exactly 1 is accepted; any other result leaves intDocOriginCode
                // at -1.
                if (sqlCount == 1)
                {
                    if (odataset2 != null && odataset2.Tables.Count > 0 && odataset2.Tables[0].Rows.Count > 0)
                    {
                        Int32.TryParse(odataset2.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out intDocOriginCode);
                    }
                }

                string[] arSqlCommand;
                System.Data.DataSet odtCommDs;
                System.Data.DataRow row;
                int iresult;
                System.Data.DataSet ds;

                CustomProperties.Custom cCustomProperties;

                if (!(iSelGeneKey == iPreSelGeneKey))
                {
                    sqlCommand[0] = "*,SELECT GENO_KEY,GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + oTools.DOC_GENOKEY + " OR " +  oTools.DOC_GENOKEY + "";
                    //  ***********************************************************
                    if (!(iPreSelGeneKey == -1))
                    {
                        iPreSelGeneKey = iGeneKey;
                        if (cSec == null)
                            cSec = new CSecurity(ref oTools);
                        bPermitMove = false;
                        // Modify rights are checked on the target genealogy for the logged-in
                        // user.
                        bPermitMove = cSec.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.Document, iPreSelGeneKey, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErr);
                        // The paste stops only when access is refused and an error text was
                        // returned; on that path iPreSelGeneKey is set back to the source key
                        // before the exception is thrown.
                        if (!(bPermitMove) && !(string.Equals(string.Empty, sErr)))
                        {
                            iPreSelGeneKey = iSelGeneKey;
                            throw new Exception(sErr);
                        }
                        //  ***********************************************************
                        System.Data.DataSet odsCorrGenekey = new DataSet();
                        sqlCommand[0] = string.Empty;
                        // Fetches the GENO_CORRES flag of both the source and the target genealogy
                        // in one query; this replaces the query text set a few lines above before
                        // anything runs it.
                        sqlCommand[0] = "*,SELECT GENO_KEY,GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY IN (" + iPreSelGeneKey + " ," + iSelGeneKey + ")";
                        iRet = oTools.GetData(oTools.Native, sqlCommand, ref odsCorrGenekey, ref sErr);

                        if (!(iRet == -1))
                        {
                            // The rule is applied only when more than one row came back, so both
                            // genealogies are present. The source row is matched by iSelGeneKey
                            // and the target row by iPreSelGeneKey.
                            if (odsCorrGenekey != null && odsCorrGenekey.Tables.Count > 0 && odsCorrGenekey.Tables[0].Rows.Count > 1)
                            {
                                DataRow[] oGeneKeyCoRes = odsCorrGenekey.Tables[0].Select("GENO_KEY =" + iSelGeneKey);
                                DataRow[] oPreGeneKeyCoRes = odsCorrGenekey.Tables[0].Select("GENO_KEY =" + iPreSelGeneKey);
                                // A source flagged 0 or empty cannot go into a target flagged 1.
                                // Every other pairing passes; for example, a source flagged 1 may
                                // move into a target flagged 0.
                                if (oGeneKeyCoRes[0]["GENO_CORRES"].ToString() == "0" || oGeneKeyCoRes[0]["GENO_CORRES"].ToString() == "")
                                {
                                    if (oPreGeneKeyCoRes[0]["GENO_CORRES"].ToString() == "1")
                                        throw new Exception("Failed to change genealogy!  The selected document is from a non correspondence genealogy, you can not update that in to a correspondence genealogy.");
                                }
                            }
                        }
                        //  ***********************************************************
                        //If the revision has moved to new revision series.. we should not allow Agency Transmittal  Number and 
                        //Receipt Date for the first revision on other revision series.
                        //  ***********************************************************
                        if (iRevSeriesId == 1)
                        {
                            // Reached only when the document's ID value is 1. The agency check
                            // then runs when the target's DOC_ORIGIN_CODE differs from it, for
                            // example with origin code 2, or with -1 when the lookup above
                            // returned no usable row.
                            if (!(iRevSeriesId == intDocOriginCode))
                            {
                                string ExtAgencyTransmittalNumber = string.Empty;
                                string ExtAgencyTransmittalReceiptDate = string.Empty;

                                ExtAgencyTransmittalNumber = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                                ExtAgencyTransmittalReceiptDate = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();

                                // If either agency field holds text, the user must confirm
                                // clearing them, and answering No abandons the paste with the cut
                                // state kept.
                                if (ExtAgencyTransmittalNumber != string.Empty || ExtAgencyTransmittalReceiptDate != string.Empty)
                                {
                                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_3921"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        // The fields are cleared only in the in-memory row, and
                                        // AcceptChanges marks that row unchanged. The empty values
                                        // then reach the database through the EXT_AGENCY fields
                                        // copied into the update row below, since DBNull converts
                                        // to an empty string.
                                        odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"] = DBNull.Value;
                                        odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"] = DBNull.Value;
                                        odsDocument.AcceptChanges();
                                    }
                                    else
                                        return;
                                }
                            }
                        }

                        // Both branches below settle iLatestRevSeriesId, and possibly a new
                        // revision value, for the target. Without a valid order, the target
                        // genealogy's own revision series or the default one is used. With a valid
                        // order, the order's series is used.
                        if (odsDocument.Tables[0].Columns.Contains("ORDER_ID"))
                        {
                            // True when ORDER_ID is null, empty or not above 0. The ||
                            // short-circuits, so Convert.ToInt32 only sees a non-empty value. For
                            // example, ORDER_ID 0 enters this branch and ORDER_ID 42 goes to the
                            // else branch. A non-numeric ORDER_ID throws, and the catch reports
                            // it.
                            if (!(odsDocument.Tables[0].Rows[0]["ORDER_ID"] != DBNull.Value && odsDocument.Tables[0].Rows[0]["ORDER_ID"].ToString().Length > 0) || !(System.Convert.ToInt32(odsDocument.Tables[0].Rows[0]["ORDER_ID"].ToString()) > 0))
                            {
                                // this module will excute if the ORDER_ID is not valid for the document
                                //  ***********************************************************
                                if (oDoc == null)
                                    oDoc = new Document.DocumentTools(ref oTools);
                                int iProjectIDMandatory = 0;

                                // If the target genealogy requires a project (flag 1), a document
                                // without a valid order cannot move there, and the paste ends with
                                // the cut state kept.
                                oDoc.CheckProjectMandatory(ref iProjectIDMandatory, iGeneKey);
                                if (iProjectIDMandatory == 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_381"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }

                                // Fills iLatestRevSeriesId and odsLatestRev with the target
                                // genealogy's revision series. A result of 0 or less skips all
                                // mapping, and iLatestRevSeriesId keeps whatever value it then
                                // holds.
                                iRet = oDoc.GetGenealogyRevisionSeries(iGeneKey, ref iLatestRevSeriesId, ref odsLatestRev, ref sErr);
                                if (iRet > 0)
                                {
                                    if (odsLatestRev != null && odsLatestRev.Tables.Count > 0 && odsLatestRev.Tables[0].Rows.Count > 0)
                                    {
                                        // The document's REV_NO_INDEX is looked up as
                                        // INTERNAL_REV_NO in the target series. For example, index
                                        // 3 finds the row whose INTERNAL_REV_NO is 3, and that
                                        // row's EXTERNAL_REV_NO can become the new revision value.
                                        // No matching row ends the paste with a warning.
                                        Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iLatestRevNo);
                                        DataRow[] oDataRows = odsLatestRev.Tables[0].Select("INTERNAL_REV_NO=" + iLatestRevNo + "");
                                        if (oDataRows.Length != 0)
                                        {
                                            // The document's series is compared only with the
                                            // first row of odsLatestRev. When they differ,
                                            // ShowRememberMessage asks whether to apply the
                                            // target's revision numbering. bAppliedRule carries
                                            // the answer, and a negative return aborts.
                                            if (!(odsDocument.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() == odsLatestRev.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString()))
                                            {
                                                if (oDocTools == null)
                                                    oDocTools = new Utilities.DocumentTools(ref oTools);
                                                iRet = oDocTools.ShowRememberMessage(bMultiObjPopUp, Enumerators.MessagesDialog.MessageType.RevToLatestGeneaRev, ref bAppliedRule);
                                                if (iRet < 0)
                                                    throw new Exception("Error Occurred");
                                                // Accepted: REV_NO_VALUE takes the mapped external
                                                // number, USER_REV_NO_VALUE does too when
                                                // STATUS_DESC is empty, and iLatestRevSeriesId
                                                // becomes the target series. Declined:
                                                // iLatestRevSeriesId becomes the document's own
                                                // series. With document series 5 and target series
                                                // 7, accepting gives 7, and since 5 differs from 7
                                                // the revision fields are sent. Declining gives 5,
                                                // so only GENO_KEY and the agency fields are sent.
                                                if (bAppliedRule)
                                                {
                                                    oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                    odsDocument.Tables[0].Rows[0]["REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                    if (!(odsDocument.Tables[0].Rows[0]["STATUS_DESC"].ToString().Length > 0))
                                                    {
                                                        oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                        odsDocument.Tables[0].Rows[0]["USER_REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                    }
                                                    odsDocument.AcceptChanges();
                                                    Int32.TryParse(odsLatestRev.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iLatestRevSeriesId);
                                                }
                                                else
                                                {
                                                    Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iLatestRevSeriesId);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2048"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // With no series rows for the target genealogy, the
                                        // default revision series is used in the same way. The
                                        // difference is that iLatestRevSeriesId is taken from the
                                        // matched row's REV_SERIES_ID before the comparison.
                                        if (oDoc == null)
                                            oDoc = new Document.DocumentTools(ref oTools);
                                        iRet = oDoc.DefaultRevisionSeries(ref odsLatestRev);
                                        if (odsLatestRev != null && odsLatestRev.Tables.Count > 0 && odsLatestRev.Tables[0].Rows.Count > 0)
                                        {
                                            Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iLatestRevNo);
                                            DataRow[] oDataRows = odsLatestRev.Tables[0].Select("INTERNAL_REV_NO=" + iLatestRevNo + "");
                                            if (oDataRows.Length != 0)
                                            {
                                                iLatestRevSeriesId = System.Convert.ToInt32(oDataRows[0]["REV_SERIES_ID"].ToString());
                                                // Here the comparison uses the REV_SERIES_ID column
                                                // of the first default-series row. When they are
                                                // equal, no prompt is shown and iLatestRevSeriesId
                                                // keeps the matched row's value.
                                                if (!(odsDocument.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() == odsLatestRev.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()))
                                                {
                                                    if (oDocTools == null)
                                                        oDocTools = new Utilities.DocumentTools(ref oTools);
                                                    iRet = oDocTools.ShowRememberMessage(bMultiObjPopUp, Enumerators.MessagesDialog.MessageType.RevToLatestGeneaRev, ref bAppliedRule);
                                                    if (iRet < 0)
                                                        throw new Exception("Error Occurred");
                                                    if (bAppliedRule)
                                                    {
                                                        oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                        odsDocument.Tables[0].Rows[0]["REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                        if (!(odsDocument.Tables[0].Rows[0]["STATUS_DESC"].ToString().Length > 0))
                                                        {
                                                            oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                            odsDocument.Tables[0].Rows[0]["USER_REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                        }
                                                        odsDocument.AcceptChanges();
                                                        Int32.TryParse(odsLatestRev.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iLatestRevSeriesId);
                                                    }
                                                    else
                                                        Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iLatestRevSeriesId);
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2048"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Else Part of ORDER_ID
                                //Here need to cross check for ORDER_ID with corresponding REV_SERIES_ID
                                //  ***********************************************************
                                sqlCommand = new string[1];
                                System.Data.DataSet odstemp = new DataSet();
                                int iOrderId = -1;
                                int.TryParse(odsDocument.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                                Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iLatestRevNo);
                                // With a valid order, the REV_SERIES_ID stored for that order in
                                // ORDER_MASTER decides the target series, and the document's
                                // revision values stay as they are when it is above 0.
                                sqlCommand[0] = "*,SELECT REV_SERIES_ID " +
                                                " FROM ORDER_MASTER WHERE ORDER_ID =" + iOrderId + "";


                                iRet = oTools.GetData(oTools.Native, sqlCommand, ref odstemp, ref sErr);

                                // An empty value or a missing row sets -1. When GetData does not
                                // return 1, iLatestRevSeriesId stays at its initial -1, because
                                // nothing on this branch set it earlier.
                                if (iRet == 1)
                                {
                                    if (odstemp != null && odstemp.Tables.Count > 0 && odstemp.Tables[0].Rows.Count > 0)
                                    {
                                        // Convert.ToInt32 runs only on a non-empty value;
                                        // non-numeric text throws, and the catch reports it.
                                        if (odstemp.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                            iLatestRevSeriesId = System.Convert.ToInt32(odstemp.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                        else
                                            iLatestRevSeriesId = -1;
                                    }
                                    else
                                        iLatestRevSeriesId = -1;
                                }
                                //iLatestRevSeriesId is 0 or -1 means new series created
                                if (iLatestRevSeriesId == 0 || iLatestRevSeriesId == -1)
                                {
                                    // A series of 0 or -1 falls back to the target genealogy's
                                    // series, or failing that the default series. Unlike the
                                    // branch above, the revision number is then mapped without
                                    // asking the user.
                                    if (oDoc == null)
                                        oDoc = new Document.DocumentTools(ref oTools);
                                    iRet = oDoc.GetGenealogyRevisionSeries(iGeneKey, ref iLatestRevSeriesId, ref odsLatestRev, ref sErr);
                                    if (iRet > 0)
                                    {
                                        if (odsLatestRev != null && odsLatestRev.Tables.Count > 0 && odsLatestRev.Tables[0].Rows.Count > 0)
                                        {
                                            Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iLatestRevNo);
                                            // Same INTERNAL_REV_NO lookup as above; a missing
                                            // match ends the paste with a warning and the cut
                                            // state kept.
                                            DataRow[] oDataRows = odsLatestRev.Tables[0].Select("INTERNAL_REV_NO=" + iLatestRevNo + "");
                                            if (oDataRows.Length != 0)
                                            {
                                                oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                odsDocument.Tables[0].Rows[0]["REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                if (!(odsDocument.Tables[0].Rows[0]["STATUS_DESC"].ToString().Length > 0))
                                                {
                                                    oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                    odsDocument.Tables[0].Rows[0]["USER_REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                }
                                                odsDocument.AcceptChanges();
                                            }
                                            else
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2048"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            if (oDoc == null)
                                                oDoc = new Document.DocumentTools(ref oTools);
                                            iRet = oDoc.DefaultRevisionSeries(ref odsLatestRev);
                                            if (odsLatestRev != null && odsLatestRev.Tables.Count > 0 && odsLatestRev.Tables[0].Rows.Count > 0)
                                            {
                                                // On this path iLatestRevSeriesId is taken from the
                                                // first default-series row before the revision match
                                                // is made.
                                                iLatestRevSeriesId = System.Convert.ToInt32(odsLatestRev.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                                Int32.TryParse(odsDocument.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iLatestRevNo);
                                                DataRow[] oDataRows = odsLatestRev.Tables[0].Select("INTERNAL_REV_NO=" + iLatestRevNo + "");
                                                if (oDataRows.Length != 0)
                                                {
                                                    oRevno = oDataRows[0]["EXTERNAL_REV_NO"].ToString();
                                                    odsDocument.Tables[0].Rows[0]["REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                    if (!(odsDocument.Tables[0].Rows[0]["STATUS_DESC"].ToString().Length > 0))
                                                    {
                                                        odsDocument.Tables[0].Rows[0]["USER_REV_NO_VALUE"] = oDataRows[0]["EXTERNAL_REV_NO"];
                                                    }
                                                    odsDocument.AcceptChanges();
                                                }
                                                else
                                                {
                                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2048"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Else Part ends of ORDER_ID
                            }
                        }
                    }
                }
                //  ***********************************************************
                //  We need to Switch Genealogies.
                //  ***********************************************************   

                sqlCommand[0] = string.Empty;
                arSqlCommand = new string[1];
                sParam = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                extAgencyTransmittalReceiptDate = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                if (!(extAgencyTransmittalReceiptDate.Length > 0))
                    extAgencyTransmittalReceiptDate = ",EXT_AGENCY_TRN_RCPT_DATE=null ";
                else
                    extAgencyTransmittalReceiptDate = ",EXT_AGENCY_TRN_RCPT_DATE=N'" + odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString() + "'";

                sModel = string.Empty;
                // oTools.GetDate must return 1; otherwise its error text aborts the paste before
                // anything is written.
                if (!(oTools.GetDate(ref sModel, ref sErr) == 1))
                {
                    throw new Exception(sErr);
                }

                ds = new DataSet();
                // Gets a dataset shaped for UpdateDocument, and only an Error return aborts.
                // retcode is then reset to Error and is next set by UpdateDocument.
                retcode = napisGat.GetSchemaUpdateDocument(ref ds, ref sErr);
                if (retcode == NucleusEnumerators.ReturnCode_Nucleus.Error)
                {
                    napisGat = null;
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }
                retcode = NucleusEnumerators.ReturnCode_Nucleus.Error;

                // A changed series, where iSrcGeneKey differs from iLatestRevSeriesId, sends a row
                // with the new revision value, series and index as well as the target GENO_KEY and
                // the agency fields. Otherwise the row carries only GENO_KEY and the agency
                // fields. An empty receipt date goes as an empty string in both shapes.
                if (!(iSrcGeneKey == iLatestRevSeriesId))
                {
                    row = ds.Tables["INPUT_MAIN"].NewRow();
                    row["PROCESS_ID"] = 1;
                    row["IDOC_ID"] = oTools.iDOCID_COPY;
                    row["REV_NO_VALUE"] = oRevno.ToString();
                    row["REV_SERIES_ID"] = iLatestRevSeriesId;
                    // iLatestRevNo holds the document's REV_NO_INDEX here, or -1 when no branch
                    // above read it.
                    row["REV_NO_INDEX"] = iLatestRevNo;
                    row["GENO_KEY"] = iPreSelGeneKey;
                    row["EXT_AGENCY_TRN_NO"] = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                    if (odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Length > 0)
                        row["EXT_AGENCY_TRN_RCPT_DATE"] = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                    else
                        row["EXT_AGENCY_TRN_RCPT_DATE"] = string.Empty;
                    ds.Tables["INPUT_MAIN"].Rows.Add(row);
                }
                else if (!(iSelGeneKey == iPreSelGeneKey))
                {
                    // In both row shapes IDOC_ID is the cut document and GENO_KEY the target
                    // genealogy.
                    row = ds.Tables["INPUT_MAIN"].NewRow();
                    row["PROCESS_ID"] = 1;
                    row["IDOC_ID"] = oTools.iDOCID_COPY;
                    row["GENO_KEY"] = iPreSelGeneKey;
                    row["EXT_AGENCY_TRN_NO"] = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                    if (odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Length > 0)
                        row["EXT_AGENCY_TRN_RCPT_DATE"] = odsDocument.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                    else
                        row["EXT_AGENCY_TRN_RCPT_DATE"] = string.Empty;
                    ds.Tables["INPUT_MAIN"].Rows.Add(row);
                }

                iresult = -1;
                // iresult is the document's INT_REV_NO. It is -1 when that column is empty and 0
                // when it does not parse, and it is the revision passed to the
                // custom-characteristic save and dialog.
                if (odsDocument.Tables[0].Rows[0]["INT_REV_NO"].ToString() != string.Empty)
                {
                    Int32.TryParse(odsDocument.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iresult);
                }


                odtCommDs = new DataSet();
                cCustomProperties = new CustomProperties.Custom(ref oTools);
                // Loads the custom characteristics defined for the target genealogy with object
                // type 0; whether any rows come back decides which of the three save paths runs.
                iRet = cCustomProperties.GetCustomChar(iPreSelGeneKey, 0, ref odtCommDs, ref sErr);
                if (odtCommDs != null && odtCommDs.Tables.Count != 0 && odtCommDs.Tables[0].Rows.Count != 0)
                {
                    // When all mandatory values are present, the document is updated and the
                    // characteristics are saved directly. The update runs only when ds.Tables[0]
                    // has rows, but SaveDocFlag is set either way.
                    if (cCustomProperties.CheckMandatoryEntered(odtCommDs, ref sErr) > 0)
                    {
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            retcode = napisGat.UpdateDocument(ref ds, ref sErr, false);
                            if (retcode == NucleusEnumerators.ReturnCode_Nucleus.Error)
                                throw new Exception("Failed to update the document details." + sErr);
                        }
                        SaveDocFlag = 1;
                        if (odsDocument.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() != string.Empty)
                        {
                            // With a revision value, the characteristics are saved against
                            // iresult. Without one, they are saved with revision 0, and only for
                            // DOC_TYPE 2; other document types without a revision value save
                            // nothing here.
                            iRet = cCustomProperties.SaveCustomChar(oTools.iDOCID_COPY, 0, iresult, ref odtCommDs, ref sErr, false);
                        }
                        else
                        {
                            if (System.Convert.ToInt32(odsDocument.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 2)
                            {
                                iRet = cCustomProperties.SaveCustomChar(oTools.iDOCID_COPY, 0, 0, ref odtCommDs, ref sErr, false);
                            }

                        }
                    }
                    else
                    {
                        // When mandatory values are missing, the user fills them in a modal dialog
                        // bound to the cut document. The update and SaveDocFlag happen only if
                        // that dialog reports bSaveSucceed, so closing it without saving leaves
                        // the document and the cut state untouched.
                        oCusCharForm = new CustomProperties.frmCUstomCharValues(ref oTools);
                        oCusCharForm.ObjectId = oTools.iDOCID_COPY;
                        oCusCharForm.ObjectType = 0;
                        oCusCharForm.RevisionNumber = iresult;
                        oCusCharForm.Datasourse = odtCommDs;
                        oCusCharForm.bSaveSucceed = false;
                        oCusCharForm.ShowDialog();
                        if (oCusCharForm.bSaveSucceed)
                        {
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                retcode = napisGat.UpdateDocument(ref ds, ref sErr, false);
                                if (retcode == NucleusEnumerators.ReturnCode_Nucleus.Error)
                                    throw new Exception("Failed to update the document details." + sErr);
                            }
                            SaveDocFlag = 1;
                        }
                    }
                }
                else
                {
                    // No characteristics for the target, so the update runs directly and the paste
                    // counts as saved.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        retcode = napisGat.UpdateDocument(ref ds, ref sErr, false);
                        if (retcode == NucleusEnumerators.ReturnCode_Nucleus.Error)
                            throw new Exception("Failed to update the document details." + sErr);
                    }
                    SaveDocFlag = 1;
                }
            }
            catch (Exception ex)
            {
                // The logging call is wrapped so that a failure while logging cannot replace the
                // error already shown.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                // The cut state is cleared only after a save path set SaveDocFlag: the document id
                // becomes -1, the operation "NULL" and the genealogy -1, and
                // ExplorerViewOperations is called with the Cut type. Early returns and exceptions
                // leave the cut state, so the user can paste again.
                if (SaveDocFlag == 1)
                {
                    oTools.iDOCID_COPY = -1;
                    oTools.DOC_OPERATION = "NULL";
                    oTools.DOC_GENOKEY = -1;
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Cut);
                }

                // Resets the locals and drops the object references, including napisGat, on both
                // the success and the error paths.
                iSelGeneKey = -1;
                iPreSelGeneKey = -1;
                iSrcGeneKey = -1;
                iGeneKey = -1;
                iRet = -1;
                sqlCount = -1;
                cSec = null;
                oDoc = null;
                oDocTools = null;
                oCusCharForm = null;
                odsDocument = null;
                odsLatestRev = null;
                iLatestRevSeriesId = -1;
                iLatestRevNo = -1;
                bAppliedRule = false;
                bMultiObjPopUp = false;
                oRevno = string.Empty;
                sConfigId = string.Empty;
                sModel = string.Empty;
                iRevSeriesId = -1;
               napisGat = null;

            }
        }

        /// <summary>
        /// Context-menu entry that opens the attachments of the selected grid row.
        /// </summary>
        private void tsmAttachments_Click(object sender, System.EventArgs e)
        {
            view_attachements();
        }

        /// <summary>
        /// Opens the attachment viewer for the one selected row of the focused grid view, using its
        /// ITEM_ID. A status text and a wait cursor are set at the start and reset by the last
        /// lines.
        /// </summary>
        private void view_attachements()
        {
            Int32 iRet = -1;
            Int32 idoc = 0;
            string sError = "";

            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Document.DocumentTools docTools = new Document.DocumentTools(ref oTools);
            try
            {
                int[] rowHandlesArray = new int[1];
                // FocusedView is cast to ColumnView, so the selection comes from whichever grid
                // level has focus.
                rowHandlesArray = (gcObjets.FocusedView as ColumnView).GetSelectedRows();
                DataRow[] drSelectedRows = new DataRow[rowHandlesArray.Length]; 
                // Exactly one row is required. No selection, or a handle without a data row, shows
                // one message; several rows show another.
                if (rowHandlesArray.Length == 1)
                {
                    drSelectedRows[0] = (gcObjets.FocusedView as ColumnView).GetDataRow(rowHandlesArray[0]);
                    if (drSelectedRows[0] == null)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // An ITEM_ID that is missing or does not parse leaves idoc at 0, and nothing
                    // is opened.
                    Int32.TryParse(drSelectedRows[0]["ITEM_ID"].ToString(), out idoc);
                }
                else if (rowHandlesArray.Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2666"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (idoc != 0)
                {
                    // Show must return 1; any other value displays the error text it filled.
                    iRet = docTools.Show(idoc, 0, ref sError);
                    if (iRet != 1)
                    {
                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and then logged; a failure in logging itself is
                // swallowed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            oTools.Msg();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            docTools = null;
        }
        /// <summary>
        /// Reapplies the application colours to the form and gvObjects when the system colours
        /// change, and shows a message for any result other than 1. It writes the form's shared
        /// iRet and sErr.
        /// </summary>
        void gcObjets_SystemColorsChanged(object sender, EventArgs e)
        {
            try
            {
                iRet = oTools.changeColour(this, gvObjects, ref sErr);
                if (!(iRet == 1))
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The navigation-bar links and the context-menu items below call the same ShowDetails,
        /// ShowWorkflow and RouteTask methods, so both entry points behave alike.
        /// </summary>
        private void nbiShowDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowDetails();
        }

        private void nbiShowWorkflow_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowWorkflow();
        }

        private void nbiRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            RouteTask();
        }

        private void tsmShowWrokflow_Click(object sender, System.EventArgs e)
        {
            ShowWorkflow();
        }

        private void tsmRoute_Click(object sender, System.EventArgs e)
        {
            RouteTask();
        }

        /// <summary>
        /// Shows the task details form for iTask_ID in Approve mode, preloaded with the task's
        /// basic information. The revision comes from the selected grid row's TASK_REVNO. The form
        /// is modal and is closed and disposed once it returns.
        /// </summary>
        private void ShowTaskDetails(int iTask_ID)
        {
            try
            {
                int[] ikeys = new int[1];
                ikeys[0] = iTask_ID;
                string sInputOutput = "Simple";
                // sInputOutput and ikeys are passed by ref to the constructor, and ikeys holds
                // only this task id.
                WorkBreakdown.frmTaskDetails oTaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools, ref sInputOutput, ref ikeys);
                oTaskDetails.iTask_ID = iTask_ID;
                oTaskDetails.MaximizeBox = true;
                oTaskDetails.MinimizeBox = true;
                oTaskDetails.StartPosition = FormStartPosition.CenterScreen;
                oTaskDetails.WindowState = FormWindowState.Normal;
                oTaskDetails.iCalledFromPersonalFolder = 1; //When called from personal folder
                oTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.Approve;
                oTaskDetails.BringToFront();

                List<Shared.NucleusEnumerators.Task.TaskProperties> oTaskProperties = new List<Shared.NucleusEnumerators.Task.TaskProperties>();
                string serr = string.Empty;
                DataSet odsTaskDetails = new DataSet();
                Nucleus_GateWay.cWorkBreakdownStructure WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                oTaskProperties.Add(NucleusEnumerators.Task.TaskProperties.BasicTaskInformation);
                string strrevno = string.Empty;

                try
                {
                    // TASK_REVNO is read only when exactly one row is selected. Otherwise, or if
                    // the lookup throws, strrevno stays empty and is passed through
                    // oTools.ConvertToInt as it is.
                    int[] rowHandlesArray = new int[100];
                    DataRow drSelectedRows = null;
                    rowHandlesArray = (gcObjets.FocusedView as ColumnView).GetSelectedRows();
                    if (rowHandlesArray.Length == 1)
                    {
                        drSelectedRows = (gcObjets.FocusedView as ColumnView).GetDataRow(rowHandlesArray[0]);
                        strrevno = drSelectedRows["TASK_REVNO"].ToString();
                    }
                }
                catch
                {
                }

                // Any result other than Clean from GetTaskDetails aborts with the gateway's error
                // text.
                if (!(WBS.GetTaskDetails(iTask_ID, oTools.ConvertToInt(strrevno), oTaskProperties, ref odsTaskDetails, ref serr) == NucleusEnumerators.ReturnCode_Nucleus.Clean))
                {
                    throw new Exception(serr);
                }
                if (odsTaskDetails != null && odsTaskDetails.Tables.Count > 0 && odsTaskDetails.Tables.Contains("TASK_DETAILS"))
                {
                    // A copy of TASK_DETAILS is handed to the form, and AcceptChanges marks its
                    // rows unchanged so the form starts from an unmodified table. Without a
                    // TASK_DETAILS table the form gets no preloaded data.
                    oTaskDetails.ODtNucleusTasks_OnLoad = odsTaskDetails.Tables["TASK_DETAILS"].Copy();
                    oTaskDetails.ODtNucleusTasks_OnLoad.AcceptChanges();
                }

                oTaskDetails.ShowDialog();
                oTaskDetails.Close();
                oTaskDetails.Dispose();
            }
            catch (Exception ex)
            {
                // The user sees a fixed message fetched by key rather than the exception text. The
                // details go to ErrorLog, and failures inside it are ignored.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1266"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch
                {
                }
            }
        }
       
    }
}
