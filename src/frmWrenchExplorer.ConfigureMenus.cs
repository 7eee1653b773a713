/*
 * Builds and maintains the explorer form's right-click menus and the tree's expanded state. The
 * two menu builders read a per-user layout from MENU_ITEM_DETAILS joined to FORM_MENU_MSTR,
 * falling back to the layout stored under the 'WRENCH' login. They then refill cmnuProjs or
 * cmnuTask from the objCmnu or objCmnuTask item arrays, using each row's SL_NO as the array index
 * and MENU_ORDER as the display order. The configure handler makes sure a FORM_MENU_MSTR row
 * exists and then opens the configuration dialog on the same arrays. The other handlers keep
 * lstExpGenos in step with the nodes the user expands, restore that state after modules are hidden
 * or unhidden, supply folder tooltips, build a parent path string, and forward genealogy commands
 * while setting copy and cut flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Dynamic;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraTreeList.Menu;

using WMsg;

namespace WelleRa
{
    public partial class frmWrenchExplorer : Form, Shared.IExplorer
    {
        /// <summary>
        /// Rebuilds cmnuProjs from the stored layout for the current login, form and sMenuName.
        /// When no layout data set comes back, it instead restores a fixed default item set and
        /// records the current layout into a Details table. Errors are logged under the Framework
        /// category and otherwise swallowed, so a failure leaves the menu in whatever partial state
        /// it had reached.
        /// </summary>
        private void ConfigureSearchMenu()
        {
            DataSet oDsIn = new System.Data.DataSet();
            DataTable oTmpDt = new DataTable();
            int iMnuCount = objCmnu.Length;
            string sFormName = this.Name;

            string[] sSQLSTring1 = new string[2];
            string sError = string.Empty;

            int iRet = -1;
            int iProP = -1;


            try
            {
                cmnuProjs.Hide();
                oDsIn = new DataSet();
                // iProP stays -1 when nothing is selected or the OBJECT value does not parse. Only
                // the value 27 lets the 'Remove From Smart Folder' item through later.
                if (xtlExplorer.Selection.Count > 0)
                {
                    int.TryParse(((xtlExplorer.Selection[0]["OBJECT"])).ToString(), out iProP);
                }

                // Query 0 reads the current login's layout. Query 1 reads the layout stored under
                // the 'WRENCH' login with the same form, menu and object filters, and is used only
                // when query 0 yields no rows. Both sort by MENU_ORDER, which becomes the order of
                // items in the menu.
                sSQLSTring1[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO ,MID.MENU_ORDER,MID.IS_DENIED " +
                              "   FROM MENU_ITEM_DETAILS  MID " +
                              "    INNER JOIN FORM_MENU_MSTR " +
                              "    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                              "    WHERE LOGIN_NAME = N'" + oTools.CompileSQL((oTools).LoginName) + "' and " +
                              "    FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                              "    MENU_NAME = N'" + oTools.CompileSQL(sMenuName) + "'  and " +
                              "   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.OBJECT_TYPE + "   ORDER BY MENU_ORDER ASC ";


                sSQLSTring1[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                              "   FROM MENU_ITEM_DETAILS  MID " +
                              "    INNER JOIN FORM_MENU_MSTR " +
                              "    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                              "    WHERE LOGIN_NAME = 'WRENCH' and " +
                              "    FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                              "    MENU_NAME = N'" + oTools.CompileSQL(sMenuName) + "'  and " +
                              "   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.OBJECT_TYPE + "   ORDER BY MENU_ORDER ASC ";

                // Any return value other than 1 ends the method here, with the menu left hidden
                // and its items unchanged.
                iRet = oTools.GetData(oTools.Native, sSQLSTring1, ref oDsIn, ref sError);

                if (!(iRet == 1))
                    return;

                // Bind When Data Avilabel in Table
                if (oDsIn != null && oDsIn.Tables.Count > 0)
                {
                    // The user's rows are taken if there are any, otherwise the default login's
                    // rows; with neither, the method returns. The chosen table is copied into a
                    // fresh single-table data set, so Tables[0] below always means the selected
                    // layout.
                    if (oDsIn.Tables[0].Rows.Count > 0)
                        oTmpDt = oDsIn.Tables[0].Copy();
                    else if (oDsIn.Tables.Count > 1 && oDsIn.Tables[1].Rows.Count > 0)
                        oTmpDt = oDsIn.Tables[1].Copy();
                    else
                        return;
                    oDsIn = new DataSet();
                    oDsIn.Tables.Add(oTmpDt);
                }
                // Empty results have already returned above, so this default branch is reached
                // only when oDsIn is null or holds no tables. Any data set with rows goes to the
                // else branch.
                if (!(oDsIn != null && oDsIn.Tables.Count > 0 && oDsIn.Tables[0].Rows.Count > 0))
                {

                    int iSno = 1;
                    int iMntAddSl = 0;
                    cmnuProjs.Visible = true;

                    // Items are removed from the last index down, so each removal does not shift
                    // the indexes still to be visited.
                    int iItmCnt = -1; if (cmnuProjs.Items != null) iItmCnt = cmnuProjs.Items.Count;
                    for (int i = iItmCnt - 1; i >= 0; i--)
                        cmnuProjs.Items.Remove(cmnuProjs.Items[i]);

                    // The fixed default set is made visible and re-added in this order. The
                    // Details rows built below read visibility by position, so objCmnu entry i is
                    // paired with whatever item now sits at index i of cmnuProjs.
                    tsmView.Visible = true;
                    tsmDocNew.Visible = true;
                    tsmCheckIn.Visible = true;

                    tsmCheckOut.Visible = true;

                    tsmCopyDocument.Visible = true;

                    tsmPasteDocument.Visible = true;

                    tsmRelease.Visible = true;

                    tsmConfigure.Visible = true;
                    tsmOpenforCommenting.Visible = true;
                    tsmCancelCommentinReview.Visible = true;
                    tsmAttachComments.Visible = true;
                    tsmCopyOutComment.Visible = true;

                    cmnuProjs.Items.Add(tsmView);
                    cmnuProjs.Items.Add(tsmDocNew);
                    cmnuProjs.Items.Add(tsmCheckIn);
                    cmnuProjs.Items.Add(tsmCheckOut);
                    cmnuProjs.Items.Add(tsmCopyDocument);
                    cmnuProjs.Items.Add(tsmPasteDocument);
                    cmnuProjs.Items.Add(tsmRelease);
                    cmnuProjs.Items.Add(tsmConfigure);
                    cmnuProjs.Items.Add(tsmShowDocWorkflow);
                    cmnuProjs.Items.Add(tsmAddDocReference);
                    cmnuProjs.Items.Add(tsmOpenforCommenting);
                    cmnuProjs.Items.Add(tsmCancelCommentinReview);
                    cmnuProjs.Items.Add(tsmAttachComments);
                    cmnuProjs.Items.Add(tsmCopyOutComment);


                    oDsIn = new DataSet();
                    // oDtDetails is a form field, so the recorded layout stays reachable after
                    // this call; the local data set only gives it the name 'Details'.
                    oDtDetails = new DataTable();
                    oDtDetails.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    oDtDetails.Columns.Add("VISIBLE", typeof(int));
                    oDtDetails.Columns.Add("SL_NO", typeof(int));
                    oDtDetails.AcceptChanges();

                    oDsIn.Tables.Add(oDtDetails);
                    oDsIn.AcceptChanges();

                    oDsIn.Tables[0].TableName = "Details";
                    oDsIn.AcceptChanges();


                    // Adds one Details row per objCmnu entry except 'Configure Menu'. Ampersands
                    // are stripped, and any text containing 'Separator' is renamed with a running
                    // number. iMntAddSl advances for every entry, including the skipped one, so
                    // SL_NO equals the objCmnu index. Example: [View, Separator, Configure Menu,
                    // Check In, Separator] yields View/0, Separator 1/1, Check In/3, Separator
                    // 2/4.
                    for (int i = 0; i < iMnuCount; i++)
                    {
                        sTmp = objCmnu[i].ToString();
                        if (sTmp != "Configure Menu")
                        {
                            sTmp = sTmp.Replace("&", "");
                            if (sTmp.Contains("Separator"))
                            {
                                string sNo = iSno.ToString();
                                string sSeparator = "Separator ";
                                sTmp = sSeparator + sNo;
                                iSno++;
                            }
                            oRowDetails = oDsIn.Tables["Details"].NewRow();
                            oRowDetails["MENU_ITEM_NAME"] = sTmp;
                            // Entries beyond the current item count are recorded as hidden rather
                            // than read from a missing item.
                            if (cmnuProjs.Items.Count > i)
                            {
                                if (cmnuProjs.Items[i].Visible)
                                {
                                    oRowDetails["VISIBLE"] = "1";
                                }
                                else
                                {
                                    oRowDetails["VISIBLE"] = "0";
                                }
                            }
                            else
                            {
                                oRowDetails["VISIBLE"] = "0";
                            }
                            // SL_NO is the objCmnu index that the else branch later uses to fetch
                            // this item back.
                            oRowDetails["SL_NO"] = iMntAddSl;
                            oDsIn.Tables["Details"].Rows.Add(oRowDetails);
                            oDsIn.AcceptChanges();
                        }
                        iMntAddSl++;
                    }
                }
                else
                {

                    // Records the first 'Configure Menu' position in objCmnu. iConfureIndex is a
                    // field, so if no entry matches it keeps whatever value it had before.
                    for (int i = 0; i < objCmnu.Length; i++)
                    {
                        if (objCmnu[i].ToString().Equals("Configure Menu"))
                        {
                            iConfureIndex = i;
                            break;
                        }
                    }

                    if (oDsIn.Tables[0].Rows.Count != 0)
                    {
                        // Every current item is removed, again from the end, before the stored
                        // layout is replayed.
                        int iItemCnt = cmnuProjs.Items.Count;
                        for (int i = iItemCnt - 1; i >= 0; i--)
                        {
                            cmnuProjs.Items.Remove(cmnuProjs.Items[i]);
                        }

                        int iCnt = 0;
                        int j = 0;
                        try
                        {
                            // Rows arrive in MENU_ORDER. j counts only the items actually added,
                            // so cmnuProjs.Items[j] is always the item just appended.
                            while (iCnt < oDsIn.Tables[0].Rows.Count)
                            {
                                int iVisible = -1;
                                int iSlno = -1;

                                // A VISIBLE or SL_NO that fails to parse becomes 0, as
                                // int.TryParse writes 0 on failure. Rows with VISIBLE other than 1
                                // are skipped but still advance iCnt.
                                int.TryParse(oDsIn.Tables[0].Rows[iCnt]["VISIBLE"].ToString(), out iVisible);
                                int.TryParse(oDsIn.Tables[0].Rows[iCnt]["SL_NO"].ToString(), out iSlno);

                                if (iVisible == 1)
                                {
                                    // The 'Remove From Smart Folder' row is dropped unless the
                                    // selected node's OBJECT value is 27.
                                    if (!(iProP == 27) && oDsIn.Tables[0].Rows[iCnt]["MENU_ITEM_NAME"].ToString().Equals("Remove From Smart Folder"))
                                    {
                                        iCnt++;
                                        continue;
                                    }
                                    // SL_NO is used directly as an index into objCmnu. An index
                                    // outside the array throws, and the catch after the loop ends
                                    // the replay with the items added so far.
                                    if (objCmnu[iSlno] != null)
                                    {
                                        // The cast is chosen from the row name, and a failed cast
                                        // falls back to the other type. A row whose name and
                                        // stored item kind disagree is therefore still added.
                                        if (oDsIn.Tables[0].Rows[iCnt]["MENU_ITEM_NAME"].ToString().Contains("Separator"))
                                        {
                                            try
                                            {
                                                cmnuProjs.Items.Add((ToolStripSeparator)objCmnu[iSlno]);
                                            }
                                            catch (Exception)
                                            {
                                                cmnuProjs.Items.Add((ToolStripMenuItem)objCmnu[iSlno]);
                                            }

                                        }
                                        else
                                        {
                                            try
                                            {
                                                cmnuProjs.Items.Add((ToolStripMenuItem)objCmnu[iSlno]);
                                            }
                                            catch (Exception)
                                            {
                                                cmnuProjs.Items.Add((ToolStripSeparator)objCmnu[iSlno]);
                                            }
                                        }
                                        // Visible is forced on because stored items may have been
                                        // hidden earlier, for example by the configure handler
                                        // hiding items from index 9 on.
                                        cmnuProjs.Items[j].Visible = true;
                                        j++;
                                    }
                                }

                                iCnt++;
                            }
                        }
                        catch (Exception) { }

                        // The configure entry is appended after the loop, even when the loop
                        // stopped early, so it ends the rebuilt menu.
                        tsmConfigure.Visible = true;
                        cmnuProjs.Items.Add((ToolStripMenuItem)objCmnu[iConfureIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is ignored as well.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ConfigureSearchMenu", this.Name, "Framework");
                }
                catch
                { }
            }
        }

        private void RemoveAndAddMEnus()
        {
        }


        /// <summary>
        /// Applies the same layout scheme as ConfigureSearchMenu to cmnuTask and objCmnuTask, with
        /// the menu name fixed to 'cmnuTask' and the TASK object type. The default branch hides
        /// items from index 6 on instead of rebuilding the list. The replay neither filters 'Remove
        /// From Smart Folder' nor forces Visible. Every exception is swallowed without logging.
        /// </summary>
        private void ConfigureSearchMenuTask()
        {
            DataSet oDsIn;
            DataTable oTmpDt = new DataTable();
            // iMnuCount comes from cmnuTask.Items, yet it bounds both the objCmnuTask lookup and
            // the cmnuTask.Items visibility read in the default branch.
            int iMnuCount = cmnuTask.Items.Count;
            string sFormName = this.Name;
            string[] sSQLSTring1 = new string[2];
            string sError = string.Empty;
            int iRet;
            try
            {
                oDsIn = new DataSet();
                sSQLSTring1[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED ,MENU_ORDER " +
                                 "   FROM MENU_ITEM_DETAILS  MID " +
                                 "    INNER JOIN FORM_MENU_MSTR " +
                                 "    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                                 "    WHERE LOGIN_NAME = N'" + oTools.CompileSQL((oTools).LoginName) + "' and " +
                                 "    FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                                 "    MENU_NAME = 'cmnuTask' and " +
                                 "   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.TASK + "  ORDER BY MENU_ORDER ASC ";

                // Fallback query for the 'WRENCH' login, read only when the current login's query
                // returns no rows.
                sSQLSTring1[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED,MENU_ORDER " +
                                 "   FROM MENU_ITEM_DETAILS  MID " +
                                 "    INNER JOIN FORM_MENU_MSTR " +
                                 "    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                                 "    WHERE LOGIN_NAME = 'WRENCH' and " +
                                 "    FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                                 "    MENU_NAME = 'cmnuTask'  and " +
                                 "   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.TASK + "   ORDER BY MENU_ORDER ASC ";

                iRet = oTools.GetData(oTools.Native, sSQLSTring1, ref oDsIn, ref sError);

                if (!(iRet == 1))
                    return;

                // Bind When Data Avilabel in Table
                if (oDsIn != null && oDsIn.Tables.Count > 0)
                {
                    if (oDsIn.Tables[0].Rows.Count > 0)
                        oTmpDt = oDsIn.Tables[0].Copy();
                    else if (oDsIn.Tables.Count > 1 && oDsIn.Tables[1].Rows.Count > 0)
                        oTmpDt = oDsIn.Tables[1].Copy();
                    else
                        return;
                    oDsIn = new DataSet();
                    oDsIn.Tables.Add(oTmpDt);
                }
                // Data sets with rows go to the else branch, and a null data set leads into the
                // default branch. A data set with no tables makes the Tables[0] lookup throw,
                // which the empty outer catch absorbs.
                if (!(oDsIn != null && oDsIn.Tables.Count >= 0 && oDsIn.Tables[0].Rows.Count > 0))
                {
                    int iSno = 1;
                    int iMntAddSl = 0;
                    cmnuTask.Visible = false;
                    // The first six items keep their state and every later item is hidden, with
                    // the menu toggled invisible around the change.
                    for (int i = 6; i < cmnuTask.Items.Count; i++)
                    {
                        cmnuTask.Items[i].Visible = false;
                    }
                    cmnuTask.Visible = true;
                    oDsIn = new DataSet();
                    // Columns are added to the existing oDtDetailsTsk field rather than to a new
                    // table; the table is then named 'Details' inside the local data set.
                    oDtDetailsTsk.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    oDtDetailsTsk.Columns.Add("VISIBLE", typeof(int));
                    oDtDetailsTsk.Columns.Add("SL_NO", typeof(int));
                    oDtDetailsTsk.AcceptChanges();

                    oDsIn.Tables.Add(oDtDetailsTsk);
                    oDsIn.AcceptChanges();

                    oDsIn.Tables[0].TableName = "Details";
                    oDsIn.AcceptChanges();

                    for (int i = 0; i < iMnuCount; i++)
                    {
                        // Same naming rules as the project menu: 'Configure Menu' is skipped,
                        // ampersands are removed, separators are numbered from 1, and SL_NO keeps
                        // the array index.
                        sTmp = objCmnuTask[i].ToString();

                        if (sTmp != "Configure Menu")
                        {
                            sTmp = sTmp.Replace("&", "");
                            if (sTmp.Contains("Separator"))
                            {
                                string sNo = iSno.ToString();
                                string sSeparator = "Separator ";
                                sTmp = sSeparator + sNo;
                                iSno++;
                            }
                            oRowDetailsTsk = oDsIn.Tables["Details"].NewRow();
                            oRowDetailsTsk["MENU_ITEM_NAME"] = sTmp;
                            // Visibility is read from cmnuTask.Items at the same position as
                            // objCmnuTask entry i. Unlike the project menu there is no bounds
                            // check, so a shorter item list throws into the outer catch.
                            if (cmnuTask.Items[i].Visible)
                            {
                                oRowDetailsTsk["VISIBLE"] = "1";
                            }
                            else
                            {
                                oRowDetailsTsk["VISIBLE"] = "0";
                            }
                            oRowDetailsTsk["SL_NO"] = iMntAddSl;
                            oDsIn.Tables["Details"].Rows.Add(oRowDetailsTsk);
                            oDsIn.AcceptChanges();
                        }
                        iMntAddSl++;
                    }
                }

                else
                {
                    // There is no break, so iConfureIndex ends at the last 'Configure Menu' match.
                    for (int i = 0; i < objCmnuTask.Length; i++)
                    {
                        if (objCmnuTask[i].ToString().Equals("Configure Menu"))
                        {
                            iConfureIndex = i;
                        }
                    }

                    if (oDsIn.Tables[0].Rows.Count != 0)
                    {
                        int iItemCnt = cmnuTask.Items.Count;
                        for (int i = iItemCnt - 1; i >= 0; i--)
                        {

                            cmnuTask.Items.Remove(cmnuTask.Items[i]);

                        }

                        try
                        {
                            // Stored rows are replayed in MENU_ORDER, and each item keeps its
                            // current Visible value. A bad SL_NO throws into the local catch,
                            // which skips the remaining rows and the configure entry appended
                            // after the loop.
                            for (int iCnt = 0; iCnt < oDsIn.Tables[0].Rows.Count; iCnt++)
                            {
                                int iVisible = -1;
                                int iSlno = -1;

                                int.TryParse(oDsIn.Tables[0].Rows[iCnt]["VISIBLE"].ToString(), out iVisible);
                                int.TryParse(oDsIn.Tables[0].Rows[iCnt]["SL_NO"].ToString(), out iSlno);
                                if (iVisible == 1)
                                {
                                    if (oDsIn.Tables[0].Rows[iCnt]["MENU_ITEM_NAME"].ToString().Contains("Separator"))
                                    {
                                        try
                                        {
                                            cmnuTask.Items.Add((ToolStripSeparator)objCmnuTask[iSlno]);
                                        }
                                        catch (Exception)
                                        {
                                            cmnuTask.Items.Add((ToolStripMenuItem)objCmnuTask[iSlno]);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            cmnuTask.Items.Add((ToolStripMenuItem)objCmnuTask[iSlno]);
                                        }
                                        catch (Exception)
                                        {
                                            cmnuTask.Items.Add((ToolStripSeparator)objCmnuTask[iSlno]);
                                        }
                                    }
                                }

                            }
                            // end for

                            cmnuTask.Items.Add((ToolStripMenuItem)objCmnuTask[iConfureIndex]);
                        }
                        catch (Exception) { }
                    }

                }
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Builds sParentFolderName by walking oDtFolder from iFolderId up through PARENT_GENO_KEY,
        /// prepending '----&gt;' plus each non-empty LEVEL_DESCRIPTION. The walk stops when a key
        /// has no row or the parent key is 0 or less. The field is prepended to, not reset.
        /// Example: rows 12 ('B', parent 5) and 5 ('A', parent 0), with an empty start, give
        /// '----&gt;A----&gt;B' and leave iFlderId at 0.
        /// </summary>
        private void SelectFolderName(int iFolderId)
        {
            try
            {
                DataRow[] drs = oDtFolder.Select("GENO_KEY=" + iFolderId);
                if (drs.Length > 0)
                {
                    // The direct (int) cast requires PARENT_GENO_KEY to hold an int; any other
                    // value, including DBNull, throws and is logged under the Document category.
                    iFlderId = (int)drs[0]["PARENT_GENO_KEY"];

                    if (drs[0]["LEVEL_DESCRIPTION"].ToString().Length > 0) sParentFolderName = "---->" + drs[0]["LEVEL_DESCRIPTION"].ToString() + sParentFolderName;
                    if (iFlderId > 0)
                        SelectFolderName(iFlderId);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectFolderName", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the configuration dialog for the project menu. Before that, it makes sure the
        /// current login has a FORM_MENU_MSTR row for this form, menu and object type.
        /// </summary>
        private void tsmConfigure_Click_1(object sender, EventArgs e)
        {
            DataSet oDsIn = new DataSet();
            DataTable oTmpDt = new DataTable();

            int iCount = cmnuProjs.Items.Count;
            string sFormName = this.Name;

            string[] sSQLStr = new string[2];
            string[] sResult = new string[2];
            string sError = string.Empty;

            int iRet = -1;
            int iPageNno = -1;
            try
            {

                cmnuProjs.Hide();
                cmnuProjs.Visible = false;
                // Items from index 9 onward are hidden before the dialog opens, with the menu
                // toggled invisible around the change.
                for (int i = 9; i < cmnuProjs.Items.Count; i++)
                {

                    cmnuProjs.Items[i].Visible = false;

                }
                cmnuProjs.Visible = true;
                oDsIn = new DataSet();
                // Unlike the builder queries, these exclude denied rows (IS_DENIED null or 0). The
                // fallback query for the 'WRENCH' login is also filtered by sProject.
                sSQLStr[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO " +
                                "   FROM MENU_ITEM_DETAILS  MID " +
                                "    INNER JOIN FORM_MENU_MSTR " +
                                "    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                                "    WHERE LOGIN_NAME = N'" + oTools.CompileSQL((oTools).LoginName) + "' and " +
                                "    FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                                "    MENU_NAME = N'" + oTools.CompileSQL(sMenuName) + "'  and " +
                                "   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.OBJECT_TYPE + " AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";


                sSQLStr[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED " +
                           "   FROM MENU_ITEM_DETAILS  MID " +
                           "    INNER JOIN FORM_MENU_MSTR " +
                           "    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                           "    WHERE LOGIN_NAME = 'WRENCH' and " +
                           "    FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                           "    PROJECT = N'" + oTools.CompileSQL(sProject) + "' and " +
                           "    MENU_NAME = N'" + oTools.CompileSQL(sMenuName) + "' and " +
                           "    OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.OBJECT_TYPE + "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";


                iRet = oTools.GetData(oTools.Native, sSQLStr, ref oDsIn, ref sError);

                if (!(iRet == 1))
                    return;

                // Bind When Data Avilabel in Table
                if (oDsIn != null && oDsIn.Tables.Count > 0)
                {
                    if (oDsIn.Tables[0].Rows.Count > 0)
                        oTmpDt = oDsIn.Tables[0].Copy();
                    else if (oDsIn.Tables.Count > 1 && oDsIn.Tables[1].Rows.Count > 0)
                        oTmpDt = oDsIn.Tables[1].Copy();
                    else
                        return;
                    oDsIn = new DataSet();
                    oDsIn.Tables.Add(oTmpDt);
                }
                // Reached with a null data set, since rows were handled above. The login's master
                // row is then recreated: existing rows for this login, menu, form and object type
                // are deleted, and a new row takes its MENU_ID from the NEXT_MENU_ID counter in
                // SYS_COUNTERS.
                if (!(oDsIn != null && oDsIn.Tables.Count >= 0 && oDsIn.Tables[0].Rows.Count > 0))
                {

                    cmnuProjs.Visible = false;

                    for (int i = 9; i < cmnuProjs.Items.Count; i++)
                    {
                        cmnuProjs.Items[i].Visible = false;
                    }

                    cmnuProjs.Visible = true;

                    sSQLStr[0] = "DELETE  FORM_MENU_MSTR " +
                                  "WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                                  "  MENU_NAME = N'" + oTools.CompileSQL(sMenuName) + "' and " +
                                  "  FORM_NAME = N'" + oTools.CompileSQL(sFormName) + "' and " +
                                  "  OBJECT=" + (int)Shared.Enumerators.ConfigureDetail.OBJECT_TYPE;

                    iRet = oTools.ExecuteSQL(oTools.Native, sSQLStr, ref sResult, ref sError);

                    // GetNextID writes the new ID into iPageNno by reference; the variable starts
                    // at -1.
                    iRet = oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iPageNno, ref sError);
                    // OBJECT is written as a quoted form of the enum's integer value, and PROJECT
                    // comes from sProject, while the delete above does not filter by project.
                    sSQLStr[0] = "INSERT " +
                                 " INTO FORM_MENU_MSTR (MENU_ID, FORM_NAME, MENU_NAME, PROJECT, LOGIN_NAME, OBJECT) " +
                                 "VALUES   ( " + iPageNno + ", N'" + oTools.CompileSQL(sFormName) + "' ,N'" + oTools.CompileSQL(sMenuName) + "' , N'" + oTools.CompileSQL(sProject) + "' , N'" + oTools.CompileSQL(oTools.LoginName) + "' , N'" + (int)Shared.Enumerators.ConfigureDetail.OBJECT_TYPE + "')";
                    iRet = oTools.ExecuteSQL(oTools.Native, sSQLStr, ref sResult, ref sError);
                }

                // The dialog receives the menu, the item array, the tools object and the project,
                // menu and form names by reference, so it can replace them in place. Afterwards
                // iNoOfTimes is incremented and the menu is hidden.
                Utilities.frmConfigureDetails ofrmConfigureDetails = new Utilities.frmConfigureDetails(ref cmnuProjs, ref objCmnu, ref oTools, ref sProject, ref sMenuName, ref sFormName, Shared.Enumerators.ConfigureDetail.OBJECT_TYPE);
                ofrmConfigureDetails.ShowDialog();
                iNoOfTimes++;
                cmnuProjs.Hide();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmConfigure_Click_1", this.Name, "Framework");
                }
                catch
                { }
            }
        }

        private void cmnuProjs_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Supplies tooltips for xtlExplorer cells; for any other control, or a hit that is not a
        /// cell, nothing is set. Only nodes whose OBJECT column is 27 get text, and every other
        /// cell gets an empty tooltip. Example: category 0, subcategory 4 and an empty column 4
        /// give 'Personalised Markups Folder'.
        /// </summary>
        private void tlpFolder_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            string sToolTip = string.Empty;
            int iActiveObject = 0;
            int iGenoKey = 0;

            try
            {
                if (e.SelectedControl != xtlExplorer)
                    return;
                TreeList tree = (TreeList)e.SelectedControl;
                TreeListHitInfo tli = tree.CalcHitInfo(e.ControlMousePosition);
                if (tli.HitInfoType == HitInfoType.Cell)
                {
                    // The hit node and column together form the object key passed to
                    // ToolTipControlInfo at the end.
                    object info = new TreeListCellToolTipInfo(tli.Node,
                    tli.Column, null);

                    iActiveObject = oTools.ConvertToInt(tli.Node[tlcObject].ToString());
                    iGenoKey = oTools.ConvertToInt(tli.Node[tlcGenoKey].ToString());
                    if (iActiveObject == 27)
                    {
                        int iObjectCategory = oTools.ConvertToInt(tli.Node[tlcObjectCategory].ToString());
                        int iObjectSubCategory = oTools.ConvertToInt(tli.Node[tlcObjectSubCategory].ToString());
                        // The value is read from column 4 by position, not through a named column.
                        // When it is non-empty it is appended in parentheses on a new line.
                        string sAuthName = tli.Node[4].ToString();
                        // Category 0 is split by subcategory, and any unlisted subcategory shows
                        // 'Documents'. A category not listed below leaves the kind empty, which
                        // gives 'Personalised  Folder'.
                        if (iObjectCategory == 0)
                        {
                            if (iObjectSubCategory == 5)
                                sToolTip = "Client Comments";
                            else if (iObjectSubCategory == 3)
                                sToolTip = "Comments";
                            else if (iObjectSubCategory == 4)
                                sToolTip = "Markups";
                            else if (iObjectSubCategory == 7)
                                sToolTip = "Reference Documents";
                            else if (iObjectSubCategory == 2)
                                sToolTip = "Related Files";
                            else if (iObjectSubCategory == 1)
                                sToolTip = "Specter";
                            else if (iObjectSubCategory == 6)
                                sToolTip = "Squad Check Comments";
                            else
                                sToolTip = "Documents";
                        }
                        else if (iObjectCategory == 1)
                        {
                            sToolTip = "Task";
                        }
                        else if (iObjectCategory == 5)
                        {
                            sToolTip = "Enquiry/Project";
                        }
                        else if (iObjectCategory == 6)
                        {
                            sToolTip = "Work Breakdown Structure";
                        }
                        else if (iObjectCategory == 2)
                        {
                            sToolTip = "Part";
                        }
                        else if (iObjectCategory == 8)
                        {
                            sToolTip = "Product Structure";
                        }
                        else if (iObjectCategory == 4)
                        {
                            sToolTip = "Change Note";
                        }
                        else if (iObjectCategory == 3)
                        {
                            sToolTip = "Change Request";
                        }
                        else if (iObjectCategory == 13)
                        {
                            sToolTip = "Transmittal";
                        }
                        else if (iObjectCategory == 16)
                        {
                            sToolTip = "Reports";
                        }
                        else if (iObjectCategory == -1)
                        {
                            sToolTip = "General";
                        }
                        else if (iObjectCategory == 39)
                        {
                            sToolTip = "Submittal";
                        }

                        if (sAuthName.Length > 0)
                            sAuthName = " \r\n(" + sAuthName + ")";

                        sToolTip = "Personalised " + sToolTip + " Folder" + sAuthName;
                    }

                    e.Info = new DevExpress.Utils.ToolTipControlInfo(info, sToolTip);
                }
            }
            catch
            {

            }
        }

        // Modules
        private void tsmHideModule_Click(object sender, EventArgs e)
        {
            // Hides the focused node's module for the current login, then rebuilds the tree and
            // restores the user's expanded nodes and position.
            TreeListNode oSelectedNode = xtlExplorer.FocusedNode;
            // IsGotoFolderExplicit stays cleared for the whole rebuild and is set back in finally.
            IsGotoFolderExplicit = false;
            try
            {
                // Nothing happens without a focused node and a loaded oDsFolderList that has rows.
                if (oSelectedNode != null && oDsFolderList != null && oDsFolderList.Tables.Count > 0 && oDsFolderList.Tables[0].Rows.Count > 0)
                {
                    string[] sSql = new string[1];
                    string[] sResult = new string[1];
                    string sError = string.Empty;
                    int iGenokey = -1;
                    int iSudmodule = -1;
                    int.TryParse(((oSelectedNode)["GENO_KEY"]).ToString(), out iGenokey);
                    int.TryParse(((oSelectedNode)["OBJECT"]).ToString(), out iSudmodule);
                    // The conditional insert keeps at most one HIDDEN_EXPLORER_MODULES row per
                    // login and module object type. Hiding the same module again adds no row,
                    // though NumHiddenModules is still incremented.
                    sSql[0] = " if not exists (select * from HIDDEN_EXPLORER_MODULES where LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                              " and MODULE_OBJ_TYPE = " + iSudmodule + ") insert into HIDDEN_EXPLORER_MODULES (LOGIN_NAME,MODULE_OBJ_TYPE) values (N'" + oTools.CompileSQL(oTools.LoginName) + "', " + iSudmodule + ")";
                    // A result other than 1 throws only when sError has text; a failure with no
                    // message goes on to rebuild the tree.
                    if (oTools.ExecuteSQL(oTools.Native, sSql, ref sResult, ref sError) != 1)
                        if (sError.Length > 0)
                            throw (new Exception(sError));

                    NumHiddenModules += 1;
                    IsModulesHidden = true;
                    // The order matters. History is cleared and the tree reloaded, then it is
                    // collapsed with IsExpColl_CallExplicit false so the collapse events do not
                    // empty lstExpGenos. The saved nodes are then re-expanded before
                    // MoveToLastVisitedAvailableNode runs.
                    DeleteBrowseHistory();
                    RefreshExplorerTree();
                    IsExpColl_CallExplicit = false;
                    xtlExplorer.CollapseAll();
                    ExpandXtlExplorerNodes();
                    MoveToLastVisitedAvailableNode();
                    // The hidden module's own GENO_KEY is dropped from the expanded list only
                    // after the restore.
                    if (lstExpGenos != null && lstExpGenos.Contains(iGenokey))
                        lstExpGenos.Remove(iGenokey);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmHideModule_Click", this.Name, "Framework");
                }
                catch
                { }
            }
            finally
            {
                // Expand/collapse tracking and folder navigation are re-enabled here even when
                // hiding fails.
                oSelectedNode = null;
                IsExpColl_CallExplicit = true;
                IsGotoFolderExplicit = true;
            }
        }
        /// <summary>
        /// Re-expands every node whose GENO_KEY is in lstExpGenos. Keys with no matching node in
        /// the reloaded tree are skipped and stay in the list. Errors are shown to the user and
        /// logged.
        /// </summary>
        private void ExpandXtlExplorerNodes()
        {
            TreeListNode oNode = null;
            try
            {
                if (lstExpGenos != null)
                {
                    for (int i = 0; i < lstExpGenos.Count; i++)
                    {
                        oNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", lstExpGenos[i]);
                        if (oNode != null)
                            oNode.Expanded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ExpandXtlExplorerNodes", this.Name, "Framework");
                }
                catch
                { }
            }
            finally
            {
                oNode = null;
            }
        }
        private void MoveToLastVisitedAvailableNode()
        {
            // IsSaveBrowseHis_Implicit is true only while BackToPrevNode runs, and finally resets
            // it even if BackToPrevNode throws.
            IsSaveBrowseHis_Implicit = true;
            try
            {
                BackToPrevNode();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MoveToLastVisitedAvailableNode", this.Name, "Framework");
                }
                catch
                { }
            }
            finally
            {
                IsSaveBrowseHis_Implicit = false;
            }
        }
        /// <summary>
        /// frmUnhidePF is shown only when it reports hidden objects. The tree goes through the same
        /// collapse and re-expand sequence as hiding, but only when the dialog sets Updated to 1.
        /// NumHiddenModules is not changed here.
        /// </summary>
        private void tsmUnhideModule_Click(object sender, EventArgs e)
        {
            IsGotoFolderExplicit = false;
            frmUnhidePF ofrmUnhide = null;
            try
            {
                ofrmUnhide = new frmUnhidePF(ref oTools, 1);
                if (ofrmUnhide.HiddenObj_Exists)
                {
                    ofrmUnhide.ShowDialog();
                    if (ofrmUnhide.Updated == 1)
                    {
                        RefreshExplorerTree();
                        IsExpColl_CallExplicit = false;
                        xtlExplorer.CollapseAll();
                        ExpandXtlExplorerNodes();
                        MoveToLastVisitedAvailableNode();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmUnhideModule_Click", this.Name, "Framework");
                }
                catch
                { }
            }
            finally
            {
                IsGotoFolderExplicit = true;
                IsExpColl_CallExplicit = true;
                ofrmUnhide = null;
            }
        }

        /// <summary>
        /// Adds the expanded node's GENO_KEY to lstExpGenos, creating the list on first use. This
        /// happens only while IsExpColl_CallExplicit is true, so expansion done during a rebuild is
        /// not recorded. A key that fails to parse is stored as 0, and duplicates are never added.
        /// </summary>
        private void xtlExplorer_AfterExpand(object sender, NodeEventArgs e)
        {
            try
            {
                if (e.Node != null && IsExpColl_CallExplicit)
                {
                    if (lstExpGenos == null)
                        lstExpGenos = new List<int>(50);
                    int iGenokey = 0;
                    int.TryParse(((e.Node)["GENO_KEY"]).ToString(), out iGenokey);
                    if (!lstExpGenos.Contains(iGenokey))
                        lstExpGenos.Add(iGenokey);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xtlExplorer_AfterExpand", this.Name, "Framework");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Removes the collapsed node's key under the same IsExpColl_CallExplicit rule. Only that
        /// node's key is removed; keys of its descendants stay in the list.
        /// </summary>
        private void xtlExplorer_AfterCollapse(object sender, NodeEventArgs e)
        {
            try
            {
                if (e.Node != null && IsExpColl_CallExplicit && lstExpGenos != null && lstExpGenos.Count > 0)
                {
                    int iGenokey = 0;
                    int.TryParse(((e.Node)["GENO_KEY"]).ToString(), out iGenokey);
                    if (lstExpGenos.Contains(iGenokey))
                        lstExpGenos.Remove(iGenokey);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xtlExplorer_AfterCollapse", this.Name, "Framework");
                }
                catch
                { }
            }
        }

        private void tsmRename_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// If GetAdminAccess returns -1 or 0, the user must pass CheckManageSecurity, otherwise
        /// message M_9164 is thrown and shown. Any other return value goes straight to
        /// AddNewGenealogy.
        /// </summary>
        private void tsmCreateGenealogy_Click(object sender, EventArgs e)
        {

            int iRetval = -1;
            bool bDel = false;
            // oCsecurity is created before the try, so an exception from its constructor is not
            // caught by this handler.
            oCsecurity = new WSecurity.CSecurity(ref oTools);
            try
            {
                oChkEdit = false;
                WSecurity.Tools oWsTools = new WSecurity.Tools(ref oTools);
                iRetval = oWsTools.GetAdminAccess(oTools.LoginName, ref sFillErr);

                if (iRetval == -1 || iRetval == 0)
                {
                    bDel = CheckManageSecurity();

                    if (!bDel)
                    {
                        throw new System.Exception(MsgManager.GetMessage("M_9164"));

                    }
                }

                AddNewGenealogy();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ctmCreate_Click", this.Name, "LevelManager");
                }
                catch
                { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void tsmRemoveGenealogy_Click(object sender, EventArgs e)
        {
            RemoveGenealogy();

        }
        private void tsmRenameGenealogy_Click(object sender, EventArgs e)
        {
            EditGenealogy();

        }
        /// <summary>
        /// Copy and cut share CopyGenealogy and differ only in the flags. Copy sets isCut false,
        /// iCopy 1 and icut -1; cut sets isCut true, icut 1 and iCopy -1.
        /// </summary>
        private void tsmCopyGenealogy_Click(object sender, EventArgs e)
        {
            isCut = false;
            CopyGenealogy();
            iCopy = 1;
            icut = -1;
        }

        private void tsmPasteGenealogy_Click(object sender, EventArgs e)
        {
            PasteGenealogNew();
        }

        private void tsmCutGenealogy_Click(object sender, EventArgs e)
        {
            try
            {
                // isCut is set before CopyGenealogy runs. If that call throws, isCut stays true
                // while iCopy and icut keep their earlier values, and the exception is swallowed.
                isCut = true;
                CopyGenealogy();
                icut = 1;
                iCopy = -1;
            }
            catch
            {
                return;
            }

        }
    }
}
