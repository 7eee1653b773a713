/*
 * Builds and runs the explorer form's database queries for custom characteristics and old
 * transmittals, handles dropping a grid row onto the explorer tree, and opens the workspace
 * window. ReadCustomeChar reads the first selected tree node and returns, through ref strings, a
 * select-list fragment and a LEFT JOIN fragment for a caller to splice into a larger query.
 * ReadOldTransmittalData turns a quoted, comma-separated id list into plain integers before
 * querying. The drag handlers reset the shared isFromPersonalFolder flag that ReadCustomeChar
 * reads. The drop handler checks read access first and then places the dragged item in a normal
 * folder or a personal folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form, IExplorer
    {  
        #region Functions
        /// <summary>
        /// Returns 1 only when oTools.GetData reports 1, and -1 otherwise. That covers an unhandled
        /// object type, a failed query and an exception thrown before the query runs. sFields and
        /// sJoinQuery are replaced only when rows come back, so on an empty result the caller's
        /// values are left as they were. The method needs at least one selected tree node; with
        /// none, Selection[0] throws and the catch returns -1.
        /// </summary>
        int ReadCustomeChar(ref string sFields, ref string sJoinQuery, ref string sErr)
        {
            Shared.Enumerators.Objects eObject = Enumerators.Objects.None;
            // Stays -1 when GENO_KEY is null or empty. The Documents and PartMaster queries then
            // filter on OBJ_TYPE_ID = -1.
            int iGenokey = -1;
            int iRet = -1;
            try
            {
                string[] query = null;
                StringBuilder sQuery = null;
                sQuery = new StringBuilder();
                // oDsCustom is a form field, so the characteristic rows from this call remain on
                // the form after the method returns.
                oDsCustom = new DataSet();
                // Only Documents, PartMaster, WorkOrder, BOM, ECR and ECO build a query below. Any
                // other value leaves sQuery empty, so no query runs and the method returns -1.
                eObject = (Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"];

                if (xtlExplorer.Selection[0]["GENO_KEY"] != DBNull.Value && xtlExplorer.Selection[0]["GENO_KEY"].ToString() != string.Empty)
                {
                    iGenokey = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                }

                // Every branch selects the same six columns. The loop below depends on FIELD_NAME,
                // DATA_TYPE, LOV_TYPE and TABLE_ID being among them.
                switch (eObject)
                {
                    // From a normal folder, only characteristics of the class linked to the
                    // selected node's GENO_KEY are returned. From a personal folder, the filter is
                    // on object type alone, so characteristics of every Documents class link
                    // match.
                    case Enumerators.Objects.Documents:
                        sQuery.Append("*,");
                        sQuery.Append(" SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID,");
                        sQuery.Append("CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN ");
                        sQuery.Append("dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID LEFT OUTER JOIN ");
                        sQuery.Append("dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                        sQuery.Append("INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.Documents + " ");
                        if (!isFromPersonalFolder)
                            sQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Documents + " AND COTCL.OBJ_TYPE_ID = " + iGenokey + ")");
                        else
                            sQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.Documents + ")");

                        break;
                    // Same shape and personal-folder switch as the Documents branch, keyed on
                    // PartMaster.
                    case Enumerators.Objects.PartMaster:
                        sQuery.Append("*,");
                        sQuery.Append("SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID,CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE ");
                        sQuery.Append("FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                        sQuery.Append("LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                        sQuery.Append("INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.PartMaster + " ");
                        if (!isFromPersonalFolder)
                            sQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.PartMaster + " AND COTCL.OBJ_TYPE_ID = " + iGenokey + ")");
                        else
                            sQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.PartMaster + ")");


                        break;
                    // No GENO_KEY filter here, so characteristics of every WorkOrder class link
                    // are returned, whichever node is selected.
                    case Enumerators.Objects.WorkOrder:
                        sQuery.Append("*, ");
                        sQuery.Append("SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE ");
                        sQuery.Append("FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                        sQuery.Append("LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                        sQuery.Append("INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.WorkOrder + " ");
                        sQuery.Append("WHERE COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.WorkOrder);
                        break;
                    // Class links are joined to BOM_HDR through BOM_USAGE_ID and filtered on the
                    // BOM_Moulding type, while the characteristic link itself uses the BOM type.
                    case Enumerators.Objects.BOM:
                        sQuery.Append("*, ");
                        sQuery.Append("SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE ");
                        sQuery.Append("FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                        sQuery.Append("LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = ");
                        sQuery.Append("COTCL.CLASS_ID INNER JOIN BOM_HDR AS BH ON BH.BOM_USAGE_ID=COTCL.OBJ_TYPE_ID ");
                        sQuery.Append("INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.BOM + " ");
                        sQuery.Append("WHERE(COTCL.OBJ_TYPE =" + (int)Enumerators.Objects.BOM_Moulding + ")");
                        // An OBJECT_CATEGORY of 1 selects BOM category 1, and any other number
                        // selects 0. A null or non-numeric value throws, and the method returns
                        // -1.
                        if (Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT_CATEGORY"].ToString()) == 1)
                            sQuery.Append("AND BOM_CATEGORY_ID=1");
                        else sQuery.Append("AND BOM_CATEGORY_ID=0");
                        break;
                    // Class links are joined to CR_MST on CR_ID. The ECO branch below differs only
                    // in the object type used.
                    case Enumerators.Objects.ECR:
                        sQuery.Append("*, ");
                        sQuery.Append("SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE ");
                        sQuery.Append("FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                        sQuery.Append("LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                        sQuery.Append("INNER JOIN CR_MST AS CM ON CM.CR_ID=COTCL.OBJ_TYPE_ID ");
                        sQuery.Append("INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.ECR + " ");
                        sQuery.Append("WHERE (COTCL.OBJ_TYPE = " + (int)Shared.Enumerators.Objects.ECR + ")");
                        break;
                    case Enumerators.Objects.ECO:
                        sQuery.Append("*, ");
                        sQuery.Append("SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID,CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE ");
                        sQuery.Append("FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                        sQuery.Append("LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                        sQuery.Append("INNER JOIN CR_MST AS CM ON CM.CR_ID=COTCL.OBJ_TYPE_ID ");
                        sQuery.Append("INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.ECO + " ");
                        sQuery.Append("WHERE (COTCL.OBJ_TYPE =" + (int)Shared.Enumerators.Objects.ECO + ")");
                        break;
                }
                // sQuery is empty only when no case above matched.
                if (sQuery.Length > 0)
                {
                    query = new string[1];
                    query[0] = sQuery.ToString();
                    // GetData takes an array of statements, here a single one. A result of 1 sets
                    // the return value even if no rows come back.
                    if (oTools.GetData(oTools.Native, query, ref oDsCustom, ref sErr) == 1)
                        iRet = 1;
                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                    {
                        // Each field adds a leading comma, so the fragment is meant to follow
                        // existing columns. Two plain fields F1 and F2 give ",CONVERT(VARCHAR,
                        // CUSTOM_OBJECT_CHAR_DETAILS.F1) AS F1,CONVERT(VARCHAR,
                        // CUSTOM_OBJECT_CHAR_DETAILS.F2) AS F2".
                        sFields = string.Empty;
                        foreach (DataRow dr in oDsCustom.Tables[0].Rows)
                        {
                           
                            // DATA_TYPE "3" with a non-empty LOV_TYPE of 0 or less is converted to
                            // DATETIME through style 106, which keeps only the day. For example,
                            // LOV_TYPE "0" gives the date form. LOV_TYPE "" fails the length check
                            // before Convert.ToInt16 runs and falls to VARCHAR, as do all other
                            // types.
                            if (dr["DATA_TYPE"].ToString() == "3" && dr["LOV_TYPE"].ToString().Length > 0 && Convert.ToInt16(dr["LOV_TYPE"].ToString()) <= 0)
                                sFields = sFields + ",CONVERT(DATETIME,CONVERT(VARCHAR," + 
                                    "CUSTOM_OBJECT_CHAR_DETAILS." + dr["FIELD_NAME"].ToString() + ",106)) AS " + dr["FIELD_NAME"].ToString();
                            else
                                sFields = sFields + ",CONVERT(VARCHAR, CUSTOM_OBJECT_CHAR_DETAILS." + dr["FIELD_NAME"].ToString() + ") AS " + dr["FIELD_NAME"].ToString();
                        }
                        // Cleared only after rows were found, so a join is added just when there
                        // are characteristic columns to select.
                        sJoinQuery = string.Empty;
                        // A single LEFT JOIN is appended when the highest TABLE_ID returned is 1
                        // or more. For example, a highest id of 3 still gives one join. If
                        // MAX(TABLE_ID) is null or not numeric, the conversion throws and the
                        // catch below ends the method.
                        Int32 iMaxTableID = Convert.ToInt32(oDsCustom.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                        if (iMaxTableID >= 1)
                        {
                            // Each join expects the caller's query to define a particular alias:
                            // WD for Projects, ORD for WorkOrder, DOC_INFO for Documents, CR_MST
                            // for ECO, DCN_MST for ECR, PART_MASTER for PartMaster and BH for BOM.
                            // Projects and Documents also match the revision number.
                            switch (eObject)
                            {
                                case Enumerators.Objects.Projects:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                                    else
                                        sJoinQuery = sJoinQuery + "  LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=WD.TASK_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=WD.TASK_REVNO";
                                    break;
                                case Enumerators.Objects.WorkOrder:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=ORD.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    else
                                        sJoinQuery = sJoinQuery + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=ORD.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    break;
                                case Enumerators.Objects.Documents:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID    AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO ";
                                    else
                                        sJoinQuery = sJoinQuery + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString()) + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO ";
                                    break;
                                case Enumerators.Objects.ECO:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=CR_MST.CR_ID  AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    else
                                        sJoinQuery = sJoinQuery + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=CR_MST.CR_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    break;
                                case Enumerators.Objects.ECR:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=DCN_MST.DCN_ID  AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());                                    
                                    else
                                        sJoinQuery = sJoinQuery + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=DCN_MST.DCN_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    break;
                                case Enumerators.Objects.PartMaster:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=PART_MASTER.PART_ID   AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    else
                                        sJoinQuery = sJoinQuery + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=PART_MASTER.PART_ID  AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"].ToString());
                                    break;
                                // Uses BOM_Moulding as the detail OBJECT_TYPE, matching the
                                // class-link filter of the BOM query above rather than the node's
                                // OBJECT value.
                                case Enumerators.Objects.BOM:
                                    if (sJoinQuery == string.Empty)
                                        sJoinQuery = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=BH.BOM_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Enumerators.Objects.BOM_Moulding ;
                                    else
                                        sJoinQuery = sJoinQuery + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=BH.BOM_ID AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=" + (int)Enumerators.Objects.BOM_Moulding ;                                    
                                    break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // sErr is not set here. iRet keeps whatever it already held, so an exception after
                // a successful GetData, such as in the MAX(TABLE_ID) conversion, still returns 1.
                // A failure while logging is swallowed.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name,"FrameWork");
                }
                catch { }
            }
            return iRet;
        }
        /// <summary>
        /// Returns 1 when transmittal rows are found, 0 when the query succeeds with no rows, and
        /// -1 on a failed query or an exception. An exception also puts its message in sErr. The
        /// method expects sIdocID to end with one extra character, such as a trailing comma. An
        /// empty string makes Remove throw, so the method returns -1.
        /// </summary>
        int ReadOldTransmittalData(ref DataSet oDsTransmittal, string sIdocID, ref string sErr)
        {
            string[] sQuery = null;
            oDsTransmittal = new DataSet();
            int iRet = -1;
            try
            {
                StringBuilder sIds = new StringBuilder();
                // The last character is dropped before splitting, and quotes and spaces are
                // trimmed from each entry. Only entries that parse as integers are kept. For
                // example, "'12', 'x','15'," becomes "12, 'x','15'", then "12", "x" and "15",
                // giving "12,15".
                foreach (string sId in sIdocID.Remove(sIdocID.Length - 1, 1).Split(','))
                {
                    int iId;
                    if (int.TryParse(sId.Trim(' ', '\''), out iId))
                        sIds.Append(sIds.Length > 0 ? "," : "").Append(iId);
                }
                sQuery = new string[1];
                // Only the integers collected above are placed inside IN( ), and the list is empty
                // when none parsed. The dates are cut to the day through style 106, and rows come
                // back newest transmittal first.
                sQuery[0] = "*, SELECT TD.IDOC_ID ,TD.INT_REV_NO,TD.TRANS_ID,TM.TRANS_REF_NO, TM.TRANS_CATEGORY,TM.TRANS_STATUS," +
                            "CONVERT(DATETIME,CONVERT(VARCHAR,TM.RELEASED_ON,106)) as RELEASED_ON,CONVERT(DATETIME,CONVERT(VARCHAR, TM.CREATED_ON,106)) as CREATED_ON," +
                            " TM.TRANS_TYPE_CODE AS TRANSMITTAL_TYPE_CODE " +
                            " FROM TRANS_DOC_DET TD LEFT OUTER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TD.TRANS_ID WHERE TD.IDOC_ID IN(" + sIds.ToString() +
                            ")ORDER  BY TRANS_ID DESC,created_on DESC ";
                if (oTools.GetData(oTools.Native, sQuery, ref oDsTransmittal, ref sErr) == 1)
                    iRet = 0;
                // Checked after the GetData result, so finding rows overrides the 0 set above.
                if (oDsTransmittal != null && oDsTransmittal.Tables.Count > 0 && oDsTransmittal.Tables[0].Rows.Count > 0)
                    iRet = 1;

            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name,"FrameWork");
                }
                catch { }
            }
            finally
            {
                sQuery = null;
            }
            return iRet;
        }
        #endregion Functions
        #region Events
        /// <summary>
        /// Opens the workspace window as a child of this form's MDI parent, passing oTools by ref.
        /// Unlike navBarItem1_LinkClicked, it sets no Tag, skips UIOperations.Load and does not
        /// maximize.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        { WorkSpace.frmWorkspaceMainUI frmWorkSpace = new WorkSpace.frmWorkspaceMainUI(ref  oTools);
            frmWorkSpace.MdiParent= this.MdiParent;
            frmWorkSpace.Show();
        }
        #endregion Events

        /// <summary>
        /// The drop uses the first selected grid row as the source and the tree node under the
        /// pointer as the target. When no grid row is selected, rSelectedRow stays null, the first
        /// try throws, and the drop ends silently. Exceptions in the placement phase are swallowed
        /// with no message.
        /// </summary>
        private void xtlExplorer_DragDrop(object sender, DragEventArgs e)
        {           
            DataRow rSelectedRow = null;          
            DevExpress.XtraGrid.Views.Grid.GridView gv = (this.gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
            if (gv.SelectedRowsCount > 0)
                rSelectedRow = gv.GetDataRow(gv.GetSelectedRows()[0]);
           
            try
            {
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                // Cleared on every drop, before ReadCustomeChar might next read it.
                isFromPersonalFolder = false;
                if (Convert.ToInt32(rSelectedRow["OBJECT"].ToString()) == (int)Shared.NucleusEnumerators.Nucleus_Objects.Document)
                {
                    // Runs only when the user lacks read access to the dragged document.
                    // CopySpector is then called with its ITEM_ID, and only a result of -1 shows
                    // M_4678 and stops the drop.
                    if (oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, Convert.ToInt32(rSelectedRow["ITEM_ID"].ToString()),  oTools.LoginName, WSecurity.CSecurity.SecurityAccess.eRead, ref sErr) == false)
                    {
                        Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                        iRet = oDocumentTools.CopySpector(Convert.ToInt32(rSelectedRow["ITEM_ID"].ToString()), ref sErr);
                        if (iRet == -1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4678"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }
            }
            catch
            {
                return;
            }

            try
            {
                int iSourceID =Convert.ToInt32(rSelectedRow["ITEM_ID"].ToString());
                int iNodeKey = 0;
                int iTargetLevel = 0;
                // Position is a form field. The drop coordinates are screen-based and are
                // converted to tree client coordinates so that CalcHitInfo can find the node under
                // the pointer. With no node there, HI.Node is null and the exception is swallowed.
                Position.X = e.X;
                Position.Y = e.Y;
                Position = xtlExplorer.PointToClient(Position);
                DevExpress.XtraTreeList.TreeListHitInfo HI = xtlExplorer.CalcHitInfo(Position);                
                // A target that is not a personal folder accepts only document rows, and only onto
                // a node whose OBJECT value equals the row's.
                if (Convert.ToInt32(HI.Node.GetValue("OBJECT").ToString()) != (int)Shared.Enumerators.Objects.Personal)
                {
                    if (Convert.ToInt32(rSelectedRow["OBJECT"].ToString()) == (int)Shared.NucleusEnumerators.Nucleus_Objects.Document)
                    {
                        if (Convert.ToInt32(HI.Node.GetValue("OBJECT").ToString()) == Convert.ToInt32(rSelectedRow["OBJECT"].ToString()))
                        {
                            // Only leaf nodes accept a document. A node with children shows M_871.
                            if (HI.Node.HasChildren)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_871"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            iNodeKey = Convert.ToInt32(HI.Node.GetValue("GENO_KEY").ToString());
                            // The tree's DataView is copied to a table and filtered by GENO_KEY to
                            // find the target row's LEVEL_NUMBER. A key of 0 or less does nothing.
                            DataTable dt = ((DataView)this.xtlExplorer.DataSource).ToTable();
                            DataView dataView = dt.DefaultView;
                            if (iNodeKey > 0)
                            {
                                dataView.RowFilter = "GENO_KEY =" + iNodeKey + " ";
                                DataTable dtObject = dataView.ToTable();
                                dtObject.AcceptChanges();
                                // Rows[0] assumes the filter matched. With no match, the exception
                                // is swallowed and nothing is pasted.
                                iTargetLevel = Convert.ToInt32(dtObject.Rows[0]["LEVEL_NUMBER"].ToString());
                                // GotoFolder is called with the target key before pasteDocument
                                // receives the source id and target level.
                                GotoFolder(Convert.ToInt32(dtObject.Rows[0]["GENO_KEY"].ToString()));
                                pasteDocument(iSourceID, iTargetLevel, 0);
                            }
                        }
                        else
                            return;
                    }
                    else
                        return;
                }
                else
                {
                    // int.TryParse sets its output to 0 on failure, so these -1 starting values
                    // are replaced by 0 for unparseable text.
                    int iNodeFolderID = -1, iSourceFolderID = -1 , iTargetCategoryID= -1, iTargetSubCategoryID= -1;

                    int.TryParse(HI.Node.GetValue("OBJECT_CATEGORY").ToString(), out iTargetCategoryID);
                    int.TryParse(HI.Node.GetValue("OBJECT_SUB_CATEGORY").ToString(), out iTargetSubCategoryID);

                    // The target folder's category must equal the dragged row's OBJECT value.
                    // Otherwise the message below names both types.
                    if (iTargetCategoryID == Convert.ToInt32(rSelectedRow["OBJECT"].ToString()))
                    {
                        // The source subcategory is read from the selected tree node, not from the
                        // dragged row. For example, a target of 2 and a source of 3 is rejected
                        // with M_9341 and M_9342. If neither parses, both are 0 and the check
                        // passes.
                        int.TryParse(xtlExplorer.Selection[0]["OBJECT_SUB_CATEGORY"].ToString().Trim(), out iSourceFolderID);
                        if(iTargetSubCategoryID != iSourceFolderID)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9341") + WMsg.MsgManager.GetMessage("M_9342"));
                            return;
                        }
                        
                        int.TryParse(HI.Node.GetValue("GENO_KEY").ToString(), out iNodeFolderID);

                        // A GENO_KEY of 0 or less, including unparseable text, shows M_870 and
                        // stops. That makes the next check always true when reached.
                        if (iNodeFolderID <= 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_870"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        if (iNodeFolderID > 0)
                        {
                            // A subcategory of 0 or less is passed on as -1.
                            if (iTargetSubCategoryID <= 0)
                                iTargetSubCategoryID = -1;

                            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                            // A result other than 1 throws only when sErr has text, and the empty
                            // catch below then hides it. A result other than 1 with an empty sErr
                            // does nothing.
                            int iTempResult = oDocumentTools.UpdateInPersonalFolder(iNodeFolderID, iSourceID, ref sErr, iTargetCategoryID, iTargetSubCategoryID,false);
                            if (iTempResult != 1 && sErr.Length > 0)
                                throw new Exception(sErr);
                        }
                    }
                    else
                    {
                        // The text is built from M_1213 plus enum names. An OBJECT value with no
                        // named member prints as its number.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1213") + (Enumerators.Objects)Convert.ToInt32(rSelectedRow["OBJECT"].ToString()) + ". The target folder is a " + (Enumerators.Objects)iTargetCategoryID + " folder. Please select a " + (Enumerators.Objects)Convert.ToInt32(rSelectedRow["OBJECT"].ToString()) + " folder and try again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            catch
            {
            }
        }
        
        
        /// <summary>
        /// With more than one grid row selected, the method returns early and leaves e.Effect
        /// unchanged. Otherwise it allows a copy only when the drag carries a DataRow, and it
        /// clears isFromPersonalFolder as the drop does.
        /// </summary>
        private void xtlExplorer_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gv = (this.gcObjets.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView);
                if (gv.SelectedRowsCount > 1)
                    return;
                isFromPersonalFolder = false;
                if (e.Data.GetDataPresent(typeof(DataRow)))
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch (Exception ex)
            {
                try
                {
                    // Logged under "WorkBreakDown", where the methods above use "FrameWork". A
                    // failure while logging is swallowed.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }

        
        /// <summary>
        /// Opens the workspace window maximized as a child of this form's MDI parent. Any exception
        /// is logged, and the window may then not appear.
        /// </summary>
        private void navBarItem1_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Boolean bAllowToLoad = true;
            try
            {
                WorkSpace.frmWorkspaceMainUI frmWorkSpace = new WorkSpace.frmWorkspaceMainUI(ref oTools);                
                // The Tag is set before UIOperations.Load, which receives both the Tag and the
                // form, together with bAllowToLoad by ref.
                frmWorkSpace.Tag = "Workspace";
                UIOperations.Load(frmWorkSpace.Tag, frmWorkSpace, ref bAllowToLoad);
                frmWorkSpace.WindowState = FormWindowState.Maximized;
                frmWorkSpace.MdiParent = this.MdiParent;
                frmWorkSpace.Show();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }
            }
        }
    }
}
