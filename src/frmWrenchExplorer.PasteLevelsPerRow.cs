/*
 * Pastes copied genealogy levels from oDsCopy under the level selected in xtlExplorer, creating
 * one database level for each copied row. For each row it checks access, selection, object type
 * and level-code clashes. It reads the parent's child count, its stored row and its subtree codes,
 * builds display strings from the parent's stored strings, and runs CREATE_LEVEL_LOV. The GenoKeys
 * table maps each copied key to the key the database returned, so a row whose parent was pasted
 * earlier in the same run is placed under that new level instead of the selected target. After
 * each created level the genealogy strings are refreshed, the level cache is marked dirty and the
 * explorer view reloads. Exceptions raised inside the try block end the paste and are shown in a
 * message box rather than passed to the caller.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using System.Collections.Generic;
using System.Linq;


using WSecurity;
using WMsg;
using LevelManager;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, Shared.IExplorer
    {
        #region Paste and Cut
        /// <summary>
        /// Works only from form state: oDsCopy table 1 holds the copied rows, table 0 must have
        /// rows, the first selected node of xtlExplorer is the target, and isCut marks a cut. Rows
        /// are handled in table order, so a parent row must come before its children for them to
        /// land under its new copy. A child seen first falls back to the selected target.
        /// </summary>
        private void PasteGenealogy()
        {
            // The wait cursor is set back to the default only after a row's parent data has been
            // processed.
            Cursor.Current = Cursors.WaitCursor;

            string sCheckErr = string.Empty;
            string sGenStrDisp = string.Empty;
            string sGenStrDispCode = string.Empty;
            string sGenStrDispDesc = string.Empty;
            string sGenStrDispCodeDesc = string.Empty;
            string sGenStrDispDescCode = string.Empty;
            string sLvlStrCodeDesc = string.Empty;
            string sLvlStrDescCode = string.Empty;
           
            string sMapCode = string.Empty;
            string Codes = string.Empty;
            frmListofValuesDetails frm = new frmListofValuesDetails(ref oTools);
            DataSet odsState = new DataSet();
            ArrayList arlLvlDetails = new ArrayList();
            int iRetval;
            string sErrMsg = string.Empty;
            string sCode;
            int iPrtGenoKeys = 0;
            string sLvlDesc;
            // The three queries return their results in odsState tables 0, 1 and 2 in the same
            // order: the child count, the parent row, and the subtree level codes.
            string[] arlSQL = new string[3];
            string[] arlOutParams = new string[1];
            int iLvlOutput=0;
            // PasteGenoKey is the parent key for the current row. iTargetGenoKey keeps the
            // selected node's key so that each row can start from it again.
            int PasteGenoKey = -1;
            int iTargetGenoKey = -1;
            int iResult=-1;
            bool hasAccess = false;
            LevelTools oLevelTools = new LevelTools(ref oTools);
            // Filled as levels are created, one row per pasted copy, pairing the copied key
            // (Geno_Key_Result) with the key returned for the new level (Paste_Geno_Key_Result).
            DataTable GenoKeys = new DataTable();
            // -1 means the duplicate-code check has not run yet. It is set to 1 on the first row,
            // so the check runs once per paste.
            int MAXLEVELCHECK = -1;
            DataSet dsRes = new DataSet();
            // Once set, later blocked parents are not added to Codes, so the final message names
            // only the first blocked level.
            bool bLevelExists = false;

            // Zero until the target has been read from the selection on the first row.
            int Cnt = 0;
           
            try
            {
                // GenoKeys starts from GetTable() and gains a row after each successful create.
                // The lookups below rely on its Geno_Key_Result and Paste_Geno_Key_Result columns.
                GenoKeys = GetTable();
                for (int iCpyCnt = 0; iCpyCnt < oDsCopy.Tables[1].Rows.Count; iCpyCnt++)
                {
                    

                    if (oDsCopy == null || oDsCopy.Tables.Count == 0 || oDsCopy.Tables[1].Rows.Count == 0)
                        return;
                    // If OBJECT does not parse, TryParse leaves iResult at 0, which is then
                    // treated like a Document value below.
                    int.TryParse(oDsCopy.Tables[1].Rows[iCpyCnt]["OBJECT"].ToString(), out iResult);
                    // iGenDispStyle is filled by reference for this row's object value and is
                    // later read as 0 to 3 to choose the code, description or combined form.
                    frm.GetDisplayStyle(ref iGenDispStyle, iResult);

                    WSecurity.Tools oToolSecurity = new WSecurity.Tools(ref oTools);

                    // A result of -1 or 0 lets the paste go on only if CheckManageSecurity grants
                    // access. Any other result skips that second check.
                    iRetval = oToolSecurity.GetAdminAccess(oTools.LoginName, ref sErrMsg);
                    if (iRetval == -1 || iRetval == 0)
                    {

                        hasAccess = CheckManageSecurity();
                        if (!hasAccess)
                        {
                            throw (new ApplicationException("You are not permitted to remove list of values, Please contact your administrator"));
                        }
                    }
                    if (xtlExplorer.Selection.Count < 1)
                    {
                        throw (new ApplicationException("Select atleast one level"));
                    }
                    // Runs on the first row only. Only Selection[0] is read, so other selected
                    // nodes are ignored. oObject is taken from the first copied row's OBJECT
                    // value: 5 gives Enquiry, 0 gives Document and 2 gives Part. Any other value
                    // leaves oObject as it was.
                    if (Cnt == 0)
                    {
                        Cnt++;
                        // Holds the selected node's OBJECT value. It decides which create branch
                        // runs and must match every copied row's OBJECT.
                        iPrtGenoKeys = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                        if (iResult == 5)
                            oObject = Shared.Enumerators.Objects.Enquiry;
                        else if (iResult == 0)
                            oObject = Shared.Enumerators.Objects.Document;
                        else if (iResult == 2)
                            oObject = Shared.Enumerators.Objects.Part;

                        sCode = xtlExplorer.Selection[0]["LEVEL_CODE"].ToString();
                        PasteGenoKey = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                        iTargetGenoKey = PasteGenoKey;
                        sLvlDesc = xtlExplorer.Selection[0]["LEVEL_DESCRIPTION"].ToString();
                        iObjectType = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                    }
                    // Each row starts from the selected target and is remapped if its copied
                    // parent was already pasted. Example: the target key is 100, and copied row 11
                    // is created as new key 501, so GenoKeys gets 11→501. The next row, whose
                    // parent is 11, then uses PasteGenoKey 501.
                    PasteGenoKey = iTargetGenoKey;
                    if (GenoKeys.AsEnumerable().Any(row => Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()) == row.Field<int>("Geno_Key_Result")))
                    {
                        DataRow[] ParentData = GenoKeys.Select("Geno_Key_Result=" + Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()));
                        int.TryParse(ParentData[0]["Paste_Geno_Key_Result"].ToString(), out PasteGenoKey);
                    }
                    // Counts the children of the row's actual parent, which is the target or a
                    // level created earlier in this paste.
                    arlSQL[0] = "*,SELECT COUNT(1) AS COUNT FROM GENEALOGY WHERE PARENT_GENO_KEY =" + PasteGenoKey;

                    // Reads the parent's level number and stored genealogy strings. These become
                    // the prefix for the new level's strings.
                    arlSQL[1] = "*,SELECT PARENT_GENO_KEY,GENO_KEY,LEVEL_NUMBER,LEVEL_CODE,LEVEL_DESCRIPTION,GEN_STR_DISP_STYLE_CODE,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE_DESCR,GEN_STR_DISP_STYLE_DESCR_CODE,LVL_STR_CODE_DESC, LVL_STR_DESC_CODE FROM GENEALOGY WHERE GENO_KEY =N'" + PasteGenoKey+"'";

                    // The recursive CTE collects the LEVEL_CODE of the parent and of every level
                    // beneath it, for the duplicate-code check.
                    arlSQL[2] = "*,WITH MyCTE AS ( SELECT GENO_KEY FROM GENEALOGY WHERE parent_geno_key =  " + PasteGenoKey + " " +
                                "UNION ALL SELECT GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN MyCTE ON GENEALOGY.parent_geno_key = MyCTE.GENO_KEY WHERE GENEALOGY.parent_geno_key IS NOT NULL ) " +
                                " select LEVEL_CODE from GENEALOGY where GENO_KEY = " + PasteGenoKey + " or GENO_KEY in (select geno_key from MyCTE)";
                    iRetval = oTools.GetData(oTools.Native, arlSQL, ref odsState, ref sErrMsg);
                    if (oDsCopy == null || odsState == null || oDsCopy.Tables == null || odsState.Tables == null)
                    {
                        throw (new ApplicationException("Copy a leaf node."));
                    }
                    if ((oDsCopy.Tables.Count > 0))
                    {
                        // An empty table 0 in the copy stops the paste before anything is created.
                        if (oDsCopy.Tables[0].Rows.Count == 0)
                        {
                            throw (new ApplicationException("Please copy a leaf node to paste."));
                        }
                    }
                    if ((oDsCopy.Tables.Count < 1) || (oDsCopy.Tables[0].Rows.Count < 1))
                    {
                        if (Convert.ToInt32(odsState.Tables[0].Rows[0]["COUNT"].ToString()) > 0)
                        {
                            throw (new ApplicationException("Please select a leaf node."));
                        }
                    }

                    // A row can only be pasted under a target whose OBJECT value equals its own.
                    // The first mismatch aborts the rest of the paste, while rows already created
                    // stay in place.
                    if (iPrtGenoKeys != Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["OBJECT"].ToString()))
                    {
                        throw (new ApplicationException("You cannot paste this genealogy at this level"));
                    }

                    string sLvlCodes = string.Empty;
                    // Builds a quoted, comma-separated list of subtree codes, each passed through
                    // oTools.CompileSQL. Example: codes A and B give N'A',N'B'.
                    for (int iLvlCode = 0; iLvlCode < odsState.Tables[2].Rows.Count; iLvlCode++)
                    {
                        if ((iLvlCode == 0))
                        {
                            sLvlCodes = "N'" + oTools.CompileSQL(odsState.Tables[2].Rows[iLvlCode]["LEVEL_CODE"].ToString()) + "'";
                        }
                        else
                        {
                            sLvlCodes = sLvlCodes + ",N'" + oTools.CompileSQL(odsState.Tables[2].Rows[iLvlCode]["LEVEL_CODE"].ToString()) + "'";
                        }
                    }

                    // Runs on the first row only. Any copied row whose LEVEL_CODE is already in
                    // the target's subtree aborts the paste. Example: the subtree holds A and B
                    // and the copy contains B, so the loop throws on its first match.
                    if (MAXLEVELCHECK == -1) {
                        MAXLEVELCHECK = 1;
                        DataRow[] BRows = oDsCopy.Tables[1].Select("LEVEL_CODE in (" + sLvlCodes + ")");
                        for (int j = 0; j < BRows.Length; j++)
                        {
                            DataRow objCurrentRow = BRows[j];
                           
                            throw (new ApplicationException("This level code already exists."));
                        }
                    }

                    //isCut set to true when paste is performed for cut.
                    if (isCut)
                    {
                        
                        // Pasting a cut row onto its own level ends the method at once, with no
                        // message and no later rows.
                        if (oDsCopy.Tables[1].Rows[iCpyCnt]["GENO_KEY"].ToString() == odsState.Tables[1].Rows[0]["GENO_KEY"].ToString())
                        {
                            return;
                        }
                    }
                    
                    
                    //Get the selected node level number
                    LevelNumber = Convert.ToInt32(odsState.Tables[1].Rows[0]["LEVEL_NUMBER"].ToString()) + 1;


                    // LevelNumber, computed just above, is the parent's LEVEL_NUMBER plus one. For
                    // example, a parent at level 2 gives the new level 3, and a root parent at -1
                    // gives 0.
                    if (odsState != null && odsState.Tables.Count > 0 && odsState.Tables[1].Rows.Count > 0)
                    {


                        // sMapCode follows the display style. Example: code P1 and description
                        // Pump give P1, Pump, "P1 (Pump) " or "Pump (P1) " for styles 0 to 3, the
                        // last two with a trailing space.
                        if (iGenDispStyle > -1)
                        {
                            if (iGenDispStyle == 0)
                            {
                                sMapCode = oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString();
                            }
                            else if (iGenDispStyle == 1)
                            {
                                sMapCode = oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString();
                            }
                            else if (iGenDispStyle == 2)
                            {
                                sMapCode = oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + ") ";
                            }
                            else if (iGenDispStyle == 3)
                            {
                                sMapCode = oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + ") ";
                            }
                        }

                        // A parent at level -1 has no stored path, so the strings start from a
                        // fixed label chosen by Object. Example: a Document root and code P1 give
                        // "Documents --> P1".
                        if (odsState.Tables[1].Rows[0]["LEVEL_NUMBER"].ToString() == "-1" && Object == Shared.Enumerators.Objects.Document)
                        {
                            sGenStrDispCode = "Documents --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString();
                            sGenStrDispDesc = "Documents --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString();
                            sGenStrDispCodeDesc = "Documents --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + ")";
                            sGenStrDispDescCode = "Documents --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + ")";
                        }
                        else if (odsState.Tables[1].Rows[0]["LEVEL_NUMBER"].ToString() == "-1" && Object == Shared.Enumerators.Objects.Part)
                        {

                            sGenStrDispCode = "Part --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString();
                            sGenStrDispDesc = "Part --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString();
                            sGenStrDispCodeDesc = "Part --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + ")";
                            sGenStrDispDescCode = "Part --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + ")";
                        }
                        else if (odsState.Tables[1].Rows[0]["LEVEL_NUMBER"].ToString() == "-1" && Object == Shared.Enumerators.Objects.Enquiry)
                        {
                            sGenStrDispCode = "Enquiry/Project --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString();
                            sGenStrDispDesc = "Enquiry/Project --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString();
                            sGenStrDispCodeDesc = "Enquiry/Project --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + ")";
                            sGenStrDispDescCode = "Enquiry/Project --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + ")";
                        }
                        else
                        {
                            // Otherwise the parent's stored strings are extended by one step.
                            // Example: a parent code string of "A --> B" and new code C give "A
                            // --> B --> C".
                            sGenStrDispCode = odsState.Tables[1].Rows[0]["GEN_STR_DISP_STYLE_CODE"].ToString() + " --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString();
                            sGenStrDispDesc = odsState.Tables[1].Rows[0]["GEN_STR_DISP_STYLE_DESCR"].ToString() + " --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString();
                            sGenStrDispCodeDesc = odsState.Tables[1].Rows[0]["GEN_STR_DISP_STYLE_CODE_DESCR"].ToString() + " --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + ")";
                            sGenStrDispDescCode = odsState.Tables[1].Rows[0]["GEN_STR_DISP_STYLE_DESCR_CODE"].ToString() + " --> " + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + ")";
                        }
                        // sGenStrDisp takes whichever of the four strings matches the style. If
                        // the style is outside 0 to 3, it keeps the value it had for the previous
                        // row, or empty on the first row.
                        if (iGenDispStyle > -1)
                        {
                            if (iGenDispStyle == 0)
                            {
                                sGenStrDisp = sGenStrDispCode;
                            }
                            else if (iGenDispStyle == 1)
                            {
                                sGenStrDisp = sGenStrDispDesc;
                            }
                            else if (iGenDispStyle == 2)
                            {
                                sGenStrDisp = sGenStrDispCodeDesc;
                            }
                            else if (iGenDispStyle == 3)
                            {
                                sGenStrDisp = sGenStrDispDescCode;
                            }
                        }

                        // These level-only strings leave out the parent path and, unlike sMapCode,
                        // have no trailing space.
                        sLvlStrCodeDesc = oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + ")";
                        sLvlStrDescCode = oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString() + " (" + oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString() + ")";

                        // Cleared for every row, so each row sends at most one create command.
                        arlLvlDetails.Clear();





                        // The four branches differ only in the flag passed after the description:
                        // 1 for object value 1 and 0 for 0, 2 and 5. Any other value adds no
                        // command, so nothing is created for that row.
                        if (iPrtGenoKeys == 0)
                        {
                            // A result of 1 means objects are already linked under the parent. The
                            // row is skipped, and the parent's code is kept for the final message.
                            if (CheckObjectExistsUnderALevel(PasteGenoKey, iPrtGenoKeys, ref sCheckErr) == 1)
                            {
                                if (!bLevelExists)
                                {
                                    bLevelExists = true;
                                    if (Codes == string.Empty)
                                        Codes = odsState.Tables[1].Rows[0]["LEVEL_CODE"].ToString();
                                    else
                                        Codes = Codes + "," + System.Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString());
                                }
                            }
                            else
                            {
                                // If the copied parent was created earlier in this paste, its new
                                // key becomes the parent for this row. Otherwise PasteGenoKey
                                // stays as the selected target.
                                if (GenoKeys.AsEnumerable().Any(row => Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()) == row.Field<int>("Geno_Key_Result")))
                                {
                                    DataRow[] FilterData = GenoKeys.Select("Geno_Key_Result=" + Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()));
                                    int.TryParse(FilterData[0]["Paste_Geno_Key_Result"].ToString(), out PasteGenoKey);
                                }
                                // The arguments are, in order: parent key, server id, object
                                // value, level number, code, description, flag, the five genealogy
                                // strings, sMapCode and the two level strings. Text values are
                                // passed through oTools.CompileSQL and wrapped in N'...'.
                                arlLvlDetails.Add("*,CREATE_LEVEL_LOV " + PasteGenoKey + "," + oTools.ServerIDOfLoginURL + "," + iPrtGenoKeys + "," + (LevelNumber) + ",N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString()) + "',N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString()) + "',0,N'" + oTools.CompileSQL(sGenStrDisp) + "',N'" + oTools.CompileSQL(sGenStrDispCode) + "',N'" + oTools.CompileSQL(sGenStrDispDesc) + "',N'" + oTools.CompileSQL(sGenStrDispCodeDesc) + "',N'" + oTools.CompileSQL(sGenStrDispDescCode) + "',N'" + oTools.CompileSQL(sMapCode) + "',N'" + oTools.CompileSQL(sLvlStrCodeDesc) + "',N'" + oTools.CompileSQL(sLvlStrDescCode) + "'");
                            }                            
                        }
                        else if (iPrtGenoKeys == 1)
                        {
                            if (CheckObjectExistsUnderALevel(PasteGenoKey, iPrtGenoKeys, ref sCheckErr) == 1)
                            {
                                if (!bLevelExists)
                                {
                                    bLevelExists = true;
                                    if (Codes == string.Empty)
                                        Codes = odsState.Tables[1].Rows[0]["LEVEL_CODE"].ToString();
                                    else
                                        Codes = Codes + "," + System.Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString());
                                }
                            }
                            else
                            {
                                if (GenoKeys.AsEnumerable().Any(row => Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()) == row.Field<int>("Geno_Key_Result")))
                                {
                                    DataRow[] FilterData = GenoKeys.Select("Geno_Key_Result=" + Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()));
                                    int.TryParse(FilterData[0]["Paste_Geno_Key_Result"].ToString(), out PasteGenoKey);
                                }
                                // This branch is the only one that passes 1 as the flag.
                                arlLvlDetails.Add("*,CREATE_LEVEL_LOV " + PasteGenoKey + "," + oTools.ServerIDOfLoginURL + "," + iPrtGenoKeys + "," + (LevelNumber) + ",N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString()) + "',N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString()) + "',1,N'" + oTools.CompileSQL(sGenStrDisp) + "',N'" + oTools.CompileSQL(sGenStrDispCode) + "',N'" + oTools.CompileSQL(sGenStrDispDesc) + "',N'" + oTools.CompileSQL(sGenStrDispCodeDesc) + "',N'" + oTools.CompileSQL(sGenStrDispDescCode) + "',N'" + oTools.CompileSQL(sMapCode) + "',N'" + oTools.CompileSQL(sLvlStrCodeDesc) + "',N'" + oTools.CompileSQL(sLvlStrDescCode) + "'");
                            }
                        }
                        else if (iPrtGenoKeys == 2)
                        {
                            if (CheckObjectExistsUnderALevel(PasteGenoKey, iPrtGenoKeys, ref sCheckErr) == 1)
                            {
                                if (!bLevelExists)
                                {
                                    bLevelExists = true;
                                    if (Codes == string.Empty)
                                        Codes = odsState.Tables[1].Rows[0]["LEVEL_CODE"].ToString();
                                    else
                                        Codes = Codes + "," + System.Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString());
                                }
                            }
                            else
                            {
                                if (GenoKeys.AsEnumerable().Any(row => Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()) == row.Field<int>("Geno_Key_Result")))
                                {
                                    DataRow[] FilterData = GenoKeys.Select("Geno_Key_Result=" + Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()));
                                    int.TryParse(FilterData[0]["Paste_Geno_Key_Result"].ToString(), out PasteGenoKey);
                                }
                                arlLvlDetails.Add("*,CREATE_LEVEL_LOV " + PasteGenoKey + "," + oTools.ServerIDOfLoginURL + "," + iPrtGenoKeys + "," + (LevelNumber) + ",N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString()) + "',N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString()) + "',0,N'" + oTools.CompileSQL(sGenStrDisp) + "',N'" + oTools.CompileSQL(sGenStrDispCode) + "',N'" + oTools.CompileSQL(sGenStrDispDesc) + "',N'" + oTools.CompileSQL(sGenStrDispCodeDesc) + "',N'" + oTools.CompileSQL(sGenStrDispDescCode) + "',N'" + oTools.CompileSQL(sMapCode) + "',N'" + oTools.CompileSQL(sLvlStrCodeDesc) + "',N'" + oTools.CompileSQL(sLvlStrDescCode) + "'");
                            }
                        }
                        else if (iPrtGenoKeys == 5)
                        {
                            if (CheckObjectExistsUnderALevel(PasteGenoKey, iPrtGenoKeys, ref sCheckErr) == 1)
                            {
                                if (!bLevelExists)
                                {
                                    bLevelExists = true;
                                    if (Codes == string.Empty)
                                        Codes = odsState.Tables[1].Rows[0]["LEVEL_CODE"].ToString();
                                    else
                                        Codes = Codes + "," + System.Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString());
                                }
                            }
                            else
                            {
                                if (GenoKeys.AsEnumerable().Any(row => Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()) == row.Field<int>("Geno_Key_Result")))
                                {
                                    DataRow[] FilterData = GenoKeys.Select("Geno_Key_Result=" + Convert.ToInt32(oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString()));
                                    int.TryParse(FilterData[0]["Paste_Geno_Key_Result"].ToString(), out PasteGenoKey);
                                }
                                arlLvlDetails.Add("*,CREATE_LEVEL_LOV " + PasteGenoKey + "," + oTools.ServerIDOfLoginURL + "," + iPrtGenoKeys + "," + (LevelNumber) + ",N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString()) + "',N'" + oTools.CompileSQL(oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_DESCRIPTION"].ToString()) + "',0,N'" + oTools.CompileSQL(sGenStrDisp) + "',N'" + oTools.CompileSQL(sGenStrDispCode) + "',N'" + oTools.CompileSQL(sGenStrDispDesc) + "',N'" + oTools.CompileSQL(sGenStrDispCodeDesc) + "',N'" + oTools.CompileSQL(sGenStrDispDescCode) + "',N'" + oTools.CompileSQL(sMapCode) + "',N'" + oTools.CompileSQL(sLvlStrCodeDesc) + "',N'" + oTools.CompileSQL(sLvlStrDescCode) + "'");
                            }
                        }
                        // Turns the single queued command, if there is one, into the string array
                        // that GetData expects.
                        string[] NArlSQL = new string[arlLvlDetails.Count];
                        string[] NArlOutParams = new string[arlLvlDetails.Count];
                        arlLvlDetails.CopyTo(NArlSQL);
                        if (NArlSQL.Length != 0)
                        {
                            // dsRes must come back with a GenoKey column in table 0, row 0. That
                            // value becomes the new level's key in GenoKeys.
                            iLvlOutput = oTools.GetData(oTools.Native, NArlSQL, ref dsRes, ref sErrMsg);
                            // Any result other than 1 aborts the paste. The message comes from
                            // sErrMsg.
                            if (iLvlOutput != 1)
                                throw new ApplicationException(sErrMsg);

                            NArlSQL = new string[1];

                            sErr = string.Empty;
                            DataSet odsDispAttributes = new DataSet();
                            int iGeno_Disp_Attr = -1;
                            iRetval = -1;

                            // Reads the stored display pattern for the current oObject. The
                            // strings are only rewritten when a settings row exists.
                            NArlSQL[0] = "*,SELECT GEN_STR_DISP_PATTERN FROM GENEALOGY_VIEW_SETTINGS WHERE OBJECT  = " + (int)oObject;
                            iRetval = oTools.GetData(oTools.Native, NArlSQL, ref odsDispAttributes, ref sErr);
                            if (iRetval != -1)
                            {
                                if (odsDispAttributes != null && odsDispAttributes.Tables.Count > 0 && odsDispAttributes.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(odsDispAttributes.Tables[0].Rows[0]["GEN_STR_DISP_PATTERN"].ToString(), out iGeno_Disp_Attr);
                                    iRetval = -1;

                                    NArlSQL = new string[1];
                                    NArlOutParams = new string[1];

                                    // Rewrites the stored genealogy strings for oObject from
                                    // DefGenoKey using that pattern.
                                    NArlSQL[0] = " EXEC [UPDATE_OBJ_GENO_STR] " + (int)oObject + "," + DefGenoKey + ", " + iGeno_Disp_Attr;

                                    iRetval = oTools.ExecuteSQL(oTools.Native, NArlSQL, ref NArlOutParams, ref sErr);
                                }
                            }
                            // Marks the pending edits in the list-of-values table as accepted
                            // after the level is created.
                            oDsLOVs.Tables[0].AcceptChanges();

                            // Records the copied key, its parent, its code and the new key, so
                            // later rows whose parent is this copy are placed under the new level.
                            GenoKeys.Rows.Add(oDsCopy.Tables[1].Rows[iCpyCnt]["GENO_KEY"].ToString(), oDsCopy.Tables[1].Rows[iCpyCnt]["PARENT_GENO_KEY"].ToString(), oDsCopy.Tables[1].Rows[iCpyCnt]["LEVEL_CODE"].ToString(), dsRes.Tables[0].Rows[0]["GenoKey"].ToString());
                            GenoKeys.AcceptChanges();


                            // Refreshes the details display after each created level, not once at
                            // the end.
                            DisplayGenealogyDetails();


                        }

                        // Cache invalidation and the explorer refresh run for every row whose
                        // parent row was found, even when no command was sent.
                        oLevelTools.MakeCacheDirty();
                        Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.Refresh);
                        Cursor.Current = Cursors.Default;
                    }
                }

                // Shown after all rows have been handled. The wording depends on Object. For any
                // object other than the four listed, Codes holds only the bare level code.
                if (Codes != string.Empty)
                {
                    if (Object == Shared.Enumerators.Objects.Document)
                        Codes = "List of value cannot be created under the following levels since documents are already linked: \n" + Codes;
                    else if (Object == Shared.Enumerators.Objects.Task)
                        Codes = "List of value cannot be created under the following levels since tasks are already linked: \n" + Codes;
                    else if (Object == Shared.Enumerators.Objects.Part)
                        Codes = "List of value cannot be created under the following levels since parts are already linked: \n" + Codes;
                    else if (Object == Shared.Enumerators.Objects.Enquiry)
                        Codes = "List of value cannot be created under the following levels since Project(s) are already linked: \n" + Codes;

                    MessageBox.Show(Codes, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // iLvlOutput holds the result of the last create call, so the success message
                // appears if at least one level was created. Casting iPrtGenoKeys to the Objects
                // enumeration prints its member name.
                if (iLvlOutput == 1)
                    MessageBox.Show((Shared.Enumerators.Objects)iPrtGenoKeys + " " + MsgManager.GetMessage("M_19"), "Wrench EPC", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                MAXLEVELCHECK = -1;
                bLevelExists = false;

            }
            catch (Exception exc)
            {
                // exc.ToString() also includes inner exceptions, so the level-limit text is
                // matched even when it is nested in another exception's message.
                string sMsg = exc.ToString();
                if (sMsg.Contains("Maximum number of levels exceeded"))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_7649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        #endregion
    }
}
