/*
 * Creates new items from the explorer's selected tree node and opens project, transmittal and
 * report views for the explorer form. AddNewItems branches on the requested object kind, runs the
 * matching add-permission check against the selected genealogy key, then opens the matching editor
 * form as an MDI child or modal dialog and finally decides whether the explorer view is
 * regenerated or refreshed. It shares form state with the rest of the partial class: iGeno_Key and
 * iFolderID are filled by FetchGenealogyInfo2Search_New, bIsFromPersonalFolder is set per branch,
 * and scFileList carries a dropped file path into the add dialogs. ShowProjects reacts to
 * project-argument events, while the transmittal, submittal and correspondence helpers read single
 * columns from the database through oTools.GetData and act on the parsed value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using DevExpress.XtraWizard;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Data;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Card;
using SpreadsheetGear.Shapes;

namespace WelleRa
{
    public partial class frmWrenchExplorer : System.Windows.Forms.Form,Shared.IExplorer
    {
        #region "    Object Operations" +
        /// <summary>
        /// Every branch reads xtlExplorer.Selection[0], so at least one tree node must be selected;
        /// with none, the indexing throws and the outer catch only logs it. iReturn starts at 1 and
        /// a branch sets it to 0 when the explorer view must not be rebuilt afterwards. A branch
        /// that returns early skips the rebuild, but the finally block still runs. iLevelNumber is
        /// not read here; failures are logged, not returned through rsErr.
        /// </summary>
        private void AddNewItems(int iLevelNumber, Shared.Enumerators.Objects oObjects, Shared.Enumerators.Project_Type eProjectType, ref string rsErr)
        {
            bool flag = true;
            String[] sDisp = new String[1];
            string DocGenealogyName = string.Empty;
            int iReturn = 1;
            int iDCID = -1;
            DataSet oDSCorrDtls = new DataSet();
            bool bIsCorrespondence = false;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            bool functionReturnValue = false;
            int currFocusedRowHnd = 0;
            bool bIsWrenchCorreSource = false;

            try
            {
                // The grid's focused row is remembered so the finally block can restore focus and
                // selection after dialogs and refreshes may have moved it.
                currFocusedRowHnd=gvObjects.FocusedRowHandle;

                switch (oObjects)
                {
                    case Shared.Enumerators.Objects.Project:
                        oTools.OrderID = 0;
                        WorkOrder.frmOrder frmNewOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");
                        // This call refreshes the shared genealogy fields before the selected
                        // node's own GENO_KEY is read on the next line.
                        FetchGenealogyInfo2Search_New();
                        iGeno_Key = oTools.ConvertToInt(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                        // Pass the genealogy key so the order form knows where the new project or enquiry is added
                        frmNewOrder.iPrjGenKey = iGeno_Key;
                        // The first project/enquiry under a level needs a revision series
                        bool bIsFirstProject = true;
                        // bIsFirstProject stays true unless the cached folder list has a row whose
                        // parent is this key. For example, with iGeno_Key 42 the filter is
                        // "PARENT_GENO_KEY = 42", and any match means the level already has
                        // children, so the revision-series check below is skipped.
                        if (oDsFolderList != null && oDsFolderList.Tables.Count > 0 && oDsFolderList.Tables[0].Rows.Count > 0)
                        {
                            System.Data.DataRow[] dr_prj = null;
                            dr_prj = oDsFolderList.Tables[0].Select("PARENT_GENO_KEY = " + iGeno_Key);
                            if (dr_prj != null && dr_prj.Length != 0)
                                bIsFirstProject = false;
                        }
                        // For a personal folder, the order form gets the folder id instead of
                        // relying on the genealogy; the flag set here also skips the
                        // revision-series check further down.
                        if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder)
                        {
                            bIsFromPersonalFolder = true;
                            FetchGenealogyInfo2Search_New();
                            frmNewOrder.FolderID = iFolderID;
                        }

                        // Only genealogy nodes need the document-level ADD right; personal folders
                        // skip this check. On denial the error text from the security call is
                        // shown and nothing is opened.
                        if (!(((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder))
                        {
                            functionReturnValue = oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document_Level, iGeno_Key, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ADD, ref sErr);
                            if (!functionReturnValue)
                            {
                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        if (eProjectType == Shared.Enumerators.Project_Type.Project)
                        {
                            frmNewOrder.Text = "New Project";
                            frmNewOrder.Tag = "New Project";
                            frmNewOrder.PROJECT_ENQUIRY = (int)eProjectType;
                        }
                        else
                        {
                            frmNewOrder.Text = "New Enquiry";
                            frmNewOrder.Tag = "New Enquiry";
                            frmNewOrder.PROJECT_ENQUIRY = (int)eProjectType;
                        }
                        try
                        {
                            // Removing the handlers before adding them keeps ChangeFormName and
                            // ChangeFormNameToDefault from being attached twice; on a fresh form
                            // the removals do nothing. Any error while wiring the handlers is
                            // swallowed so the form still opens.
                            frmNewOrder.ChangNameOnOpen -= new EventHandler(ChangeFormName);
                            frmNewOrder.ChangNameOnClose -= new EventHandler(ChangeFormNameToDefault);
                            frmNewOrder.ChangNameOnOpen += new EventHandler(ChangeFormName);
                            frmNewOrder.ChangNameOnClose += new EventHandler(ChangeFormNameToDefault);
                        }
                        catch { }
                        // The parent project must have a revision series before a first project is added
                        if (!bIsFromPersonalFolder)
                        {
                            if (eProjectType == Shared.Enumerators.Project_Type.Project && bIsFirstProject)
                            {
                                // The query uses the same leading "*," form as the other GetData
                                // queries in this file and reads the level's
                                // PROJECT_REVISION_SERIES_ID.
                                sDisp[0] = "*, select PROJECT_REVISION_SERIES_ID from DP_LEVEL_PROJECT where GENO_KEY = " + iGeno_Key;
                                iRet = oTools.GetData(oTools.Native, sDisp, ref oDSCorrDtls, ref rsErr);
                                // When the query does not return 1, the check is skipped and the
                                // project form still opens. Only a successful query with no row or
                                // an empty first column blocks with message M_3166.
                                if (iRet == 1)
                                {
                                    if (oDSCorrDtls != null && oDSCorrDtls.Tables.Count > 0 && oDSCorrDtls.Tables[0].Rows.Count > 0)
                                    {
                                        if (oDSCorrDtls.Tables[0].Rows[0][0].ToString() == null || oDSCorrDtls.Tables[0].Rows[0][0].ToString().Length == 0)
                                        {
                                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                }
                            }
                        }
                        // Registration through UIOperations.Load happens before MdiParent and
                        // Show, so the form is known to the shared UI list by its caption. iReturn
                        // becomes 0 because opening the form needs no explorer rebuild.
                        Shared.UIOperations.Load(frmNewOrder.Text, frmNewOrder, ref flag);
                        frmNewOrder.MdiParent = this.MdiParent;
                        frmNewOrder.Show();
                        iReturn = 0;
                        break;
                    case Shared.Enumerators.Objects.Generic:
                        LevelManager.LevelSecurity oSecureLevel = new LevelManager.LevelSecurity(ref oTools);
                        // Personal folders skip both permission checks below. Any other node first
                        // refreshes iGeno_Key from the selection.
                        if (!(((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder))
                        {
                            FetchGenealogyInfo2Search_New();
                            // A genealogy key of 1 is not checked at folder level. Instead the
                            // user must have add permission somewhere in any genealogy, as judged
                            // by DocumentTools.
                            if (iGeno_Key != 1)
                            {
                                functionReturnValue = oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Folder_Level, iGeno_Key, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ADD, ref sErr);
                                if (!functionReturnValue)
                                {
                                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                            else
                            {
                                Document.DocumentTools DocTool = new Document.DocumentTools(ref oTools);
                                iRet = DocTool.CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref sErr);
                                if (!(iRet == 1))
                                {
                                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    DocTool = null;
                                    return;
                                }
                                DocTool = null;
                            }
                        }

                        // GENO_CORRES and CORR_SOURCE decide which dialog opens: both are needed
                        // for the correspondence dialog, and otherwise the document dialog is
                        // used. A failed query (-1) leaves both flags false.
                        sDisp[0] = "*,SELECT GENO_CORRES,CORR_SOURCE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGeno_Key;
                        iRet = oTools.GetData(oTools.Native, sDisp, ref oDSCorrDtls, ref rsErr);
                        if (!(iRet == -1))
                        {
                            if (oDSCorrDtls != null && oDSCorrDtls.Tables.Count > 0 && oDSCorrDtls.Tables[0].Rows.Count > 0)
                            {
                                // GENO_CORRES must be non-empty and convert to a number above
                                // zero. A non-numeric value makes Convert.ToInt32 throw, which the
                                // outer catch logs.
                                if ((oDSCorrDtls.Tables[0].Rows[0]["GENO_CORRES"] != null) && (oDSCorrDtls.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty) && (Convert.ToInt32(oDSCorrDtls.Tables[0].Rows[0]["GENO_CORRES"].ToString()) > 0))
                                {
                                    bIsCorrespondence = true;
                                }
                                int iCorrSource = 0;
                                if (oDSCorrDtls.Tables[0].Rows[0]["CORR_SOURCE"] != null)
                                {
                                    // A CORR_SOURCE of 1 marks the source as a Wrench
                                    // correspondence. A DBNull or empty value turns into an empty
                                    // string, TryParse fails, and the value stays 0.
                                    Int32.TryParse(oDSCorrDtls.Tables[0].Rows[0]["CORR_SOURCE"].ToString(), out iCorrSource);
                                    if (iCorrSource == 1)
                                        bIsWrenchCorreSource = true;
                                }
                            }
                        }
                        // The level counts as a document folder only when no cached folder-list
                        // row names it as parent. Such a level gets the key directly; one with
                        // children goes through the cached lookup below.
                        bool bIsDocumentFolder = true;
                        if (oDsFolderList != null && oDsFolderList.Tables.Count > 0 && oDsFolderList.Tables[0].Rows.Count > 0)
                        {
                            System.Data.DataRow[] dr = null;
                            dr = oDsFolderList.Tables[0].Select("PARENT_GENO_KEY = " + iGeno_Key);
                            if (dr != null && dr.Length != 0)
                                bIsDocumentFolder = false;
                        }
                        // Both flags must hold. For example, GENO_CORRES 5 with CORR_SOURCE 1
                        // opens this dialog, while GENO_CORRES 5 with CORR_SOURCE 0 falls to the
                        // document dialog with CalledForCorrespondence set.
                        if (bIsCorrespondence && bIsWrenchCorreSource)
                        {
                            Correspondence.frmNewCorrespondence oCorrespondence = new Correspondence.frmNewCorrespondence(ref oTools);
                            if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder)
                            {
                                // For a personal folder, the selected node's GENO_KEY is sent as
                                // the folder id, with no genealogy key.
                                oCorrespondence.FolderID = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                            }
                            else
                            {
                                if (bIsDocumentFolder)
                                {
                                    oCorrespondence.DocGenKey = iGeno_Key;
                                }
                                else
                                {
                                    // The explorer's data view is searched for the first Generic
                                    // row at LEVEL_NUMBER -1. Only when the selected node is that
                                    // very row does GetGeneologyCachedOperationOnAdd fill iDCID;
                                    // otherwise iDCID keeps its initial -1 and is passed on as the
                                    // key.
                                    DataRow[] drs = ((DataView)xtlExplorer.DataSource).ToTable().Select("OBJECT = " + (int)Shared.Enumerators.Objects.Generic + " and LEVEL_NUMBER = -1");
                                    if (drs.Length>0)
                                    {
                                        int old_iDocGenKey = oTools.ConvertToInt(drs[0]["GENO_KEY"].ToString());
                                        if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Generic && (xtlExplorer.Selection[0]["LEVEL_NUMBER"]).ToString() == "-1" && (iGeno_Key == old_iDocGenKey))
                                        {
                                            GetGeneologyCachedOperationOnAdd(ref iDCID);
                                        }
                                    }   
                                    oCorrespondence.DocGenKey = iDCID;
                                    oCorrespondence.CallingFromExplore = 1;
                                }
                            }
                            oCorrespondence.CallingFromWorksspace = 1;
                            // Only the first entry of scFileList is passed on as the file to
                            // attach.
                            if (scFileList != null && scFileList.Count > 0)
                            {
                                oCorrespondence.FilePath = scFileList[0];
                            }
                            // The correspondence dialog is modal, and the right-click menu is
                            // refreshed whatever the result. iReturn stays 1, so this path ends
                            // with a full REG_ALL regeneration.
                            oCorrespondence.ShowDialog();
                            RefreshRightClick();
                        }
                        else
                        {
                            Document.frmAddDocument oDocument = new Document.frmAddDocument(ref oTools);
                            if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder)
                            {
                                oDocument.FolderID = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                            }
                            else
                            {
                                if (bIsDocumentFolder)
                                {
                                    // For a document folder, the same key is set both as the
                                    // target genealogy and as the key the add form uses.
                                    oDocument.DocGenKey = iGeno_Key;
                                    oDocument.iGENOKEY_ADD = iGeno_Key;
                                }
                                else
                                {
                                    // The lookup matches the correspondence branch: iDCID is
                                    // filled only when the selection is the first Generic row at
                                    // level -1, and otherwise stays -1.
                                    DataRow[] drs = ((DataView)xtlExplorer.DataSource).ToTable().Select("OBJECT = " + (int)Shared.Enumerators.Objects.Generic + " and LEVEL_NUMBER = -1");
                                    if (drs.Length > 0)
                                    {
                                        int old_iDocGenKey = oTools.ConvertToInt(drs[0]["GENO_KEY"].ToString());
                                        if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Generic && (xtlExplorer.Selection[0]["LEVEL_NUMBER"]).ToString() == "-1" && (iGeno_Key == old_iDocGenKey))
                                        {
                                            GetGeneologyCachedOperationOnAdd(ref iDCID);
                                        }
                                    }   
                                    oDocument.DocGenKey = iDCID;
                                    oDocument.CallingFromExplore = 1;
                                }
                            }
                            oDocument.CallingFromWorksspace = 1;
                            // Levels marked as correspondence that are not Wrench-sourced still
                            // open the plain document dialog, but tell it the document belongs to
                            // correspondence.
                            if (bIsCorrespondence)
                            {
                                oDocument.CalledForCorrespondence = 1;
                            }
                            if (scFileList != null && scFileList.Count > 0)
                            {
                                oDocument.FilePath = scFileList[0];
                            }
                            oDocument.BringToFront();
                            // The right-click menu is refreshed only when the dialog closes with
                            // OK. iReturn is set to 0 either way, so the document path never
                            // rebuilds the explorer.
                            if (oDocument.ShowDialog() == DialogResult.OK)
                            {
                                RefreshRightClick();
                            }

                            // Setting it to null as Add Document Form And Explorer in same thread so may include Data corruption at the time of load (since static variable in AddDocument is at Class Level)
                            scFileList = null;
                            iReturn = 0;
                        }
                        break;


                    case Shared.Enumerators.Objects.WBS_Tree:
                        try
                        {
                            bool bActive = false;
                            string sErrWBS = string.Empty;
                            oTools.OrderID = 0;
                            // The WBS form's constructor reports through bActive whether it may be
                            // used; when it is false, sErrWBS holds the text shown to the user.
                            WorkBreakdown.frmWBSMain frmNewWBSTree = new WorkBreakdown.frmWBSMain(ref oTools, ref bActive, ref sErrWBS);
                            if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder)
                            {
                                bIsFromPersonalFolder = true;
                                FetchGenealogyInfo2Search_New();
                                frmNewWBSTree.FolderID = iFolderID;
                            }
                            // Both outcomes set iReturn to 0. Only an exception, which this inner
                            // catch logs, leaves it at 1 and lets the explorer refresh.
                            if (bActive)
                            {
                                frmNewWBSTree.Text = "New WBS";
                                Shared.UIOperations.Load(frmNewWBSTree.Text, frmNewWBSTree, ref flag);
                                frmNewWBSTree.MdiParent = this.MdiParent;
                                frmNewWBSTree.iWBSLoadedForNew = 1;
                                frmNewWBSTree.Show();
                                iReturn = 0;
                            }
                            else
                            {
                                iReturn = 0;
                                System.Windows.Forms.MessageBox.Show(sErrWBS,
                                    oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        catch(Exception Exc)
                        {
                            try
                            {
                                oTools.ErrorLog(Exc.ToString(), sErr, "AddNewItems", this.Name, "Framework");
                            }
                            catch { }
                        }
                        break;

                    case Shared.Enumerators.Objects.Change:
                        // The explorer window is restored from minimized or maximized before the
                        // change-request form opens over it.
                        WindowState = FormWindowState.Normal;
                        ChangeManagement.frmDCR frmNewDCR = new ChangeManagement.frmDCR(ref oTools);
                        if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder)
                        {
                            bIsFromPersonalFolder = true;
                            FetchGenealogyInfo2Search_New();
                            frmNewDCR.FolderID = iFolderID;
                        }
                        frmNewDCR.Text = "New CR";
                        frmNewDCR.Tag = "New CR";

                        Shared.UIOperations.Load(frmNewDCR.Text, frmNewDCR, ref flag);
                        frmNewDCR.MdiParent = this.MdiParent;
                        frmNewDCR.StartPosition =
                         FormStartPosition.CenterScreen;
                        // Show is modeless, so bIsCRCreated is read as soon as Show returns.
                        frmNewDCR.Show();
                        // When no CR was created, the form is unregistered under its caption and
                        // disposed, and iReturn becomes 0. When one was created, iReturn stays 1
                        // and the explorer is refreshed.
                        if (!frmNewDCR.bIsCRCreated)
                        {
                            iReturn = 0;
                            Shared.UIOperations.Close(frmNewDCR.Text, frmNewDCR);
                            frmNewDCR.Dispose();
                        }
                        RefreshRightClick();
                        break;

                    case Shared.Enumerators.Objects.DCN:
                        ChangeManagement.frmDCN frmNewDCN = new ChangeManagement.frmDCN(ref oTools);

                        if (((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder)
                        {
                            bIsFromPersonalFolder = true;
                            FetchGenealogyInfo2Search_New();
                            frmNewDCN.FolderID = iFolderID;
                        }

                        // The change-notice ADD right is checked against the Doc_Change object as
                        // a whole rather than the selected genealogy. A denial with empty error
                        // text returns silently.
                        functionReturnValue = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Doc_Change, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ADD, ref sErr);
                        if (!(functionReturnValue))
                        {
                            if (sErr.Length > 0)
                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        frmNewDCN.Text = "CN";

                        Shared.UIOperations.Load(frmNewDCN.Text, frmNewDCN, ref flag);
                        frmNewDCN.MdiParent = this.MdiParent;

                        frmNewDCN.Show();
                        // This follows the CR branch: an uncreated notice is unregistered,
                        // disposed and causes no refresh.
                        if (!frmNewDCN.bIsCNCreated)
                        {
                            iReturn = 0;
                            Shared.UIOperations.Close(frmNewDCN.Text, frmNewDCN);
                            frmNewDCN.Dispose();
                        }
                        break;


                    case Shared.Enumerators.Objects.Parts_List:

                        // The result of ShowPartsInExplorer is converted to bool. A false result
                        // suppresses the refresh.
                        if (!(Convert.ToBoolean(ShowPartsInExplorer())))
                        {
                            iReturn = 0;
                        }
                        break;

                    case Shared.Enumerators.Objects.BOM:
                        // iIsBomCreated is reset before ShowBOMInExplorer runs so a value from an
                        // earlier call cannot leak in. Personal folders never open the BOM view; a
                        // result of -1 suppresses the refresh.
                        iIsBomCreated = 0;
                        if (!(((Shared.Enumerators.Objects)xtlExplorer.Selection[0]["OBJECT"]) == Shared.Enumerators.Objects.Personal_Folder))
                        {
                            ShowBOMInExplorer();
                        }
                        if (iIsBomCreated == -1)
                            iReturn = 0;
                        break;

                    case Shared.Enumerators.Objects.Transmittal: ;
                        // Transmittal, certificate-structure, factory-order and submittal branches
                        // leave iReturn at 1, so each ends with an explorer refresh.
                        ShowTransmittal();
                        iReturn = 1;
                        break;

                    case Shared.Enumerators.Objects.Certificate_Structure:
                        ShowCBSInExplorer();
                        break;

                    case Shared.Enumerators.Objects.Factory_Order:
                        ShowFOInExplorer();
                        break;

                    // Security check for submittal
                    case Shared.Enumerators.Objects.Submittal:
                        WSecurity.CSecurity oSecurity_sub = new WSecurity.CSecurity(ref this.oTools);
                        WSecurity.Tools oTools_sub = new WSecurity.Tools(ref this.oTools);
                        bool bSecAccess_sub = false;

                        // Submittal ADD rights are checked on the Submittal object, not the
                        // selected genealogy, using a separate security instance. The error text
                        // lands in the form's sErr field.
                        bSecAccess_sub = oSecurity_sub.SM_CheckSecurity(
                            Shared.NucleusEnumerators.Nucleus_Objects.Submittal,
                            -1,
                            oTools.LoginName,
                            WSecurity.CSecurity.SecurityAccess.ADD,
                            ref this.sErr);
                                                              
                        if (!bSecAccess_sub)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        // One submittal form is kept in a field and reused while it is still
                        // alive. It is rebuilt only when missing or already disposed.
                        if (oSubmittalTrans == null)
                            oSubmittalTrans = new Transmittal.frmSubmittalTransmital(ref oTools, 0);
                        else if (oSubmittalTrans.IsDisposed)
                        {
                            oSubmittalTrans = new Transmittal.frmSubmittalTransmital(ref oTools, 0);
                        }
                        // The selected node's GENO_KEY becomes the submittal folder id; TryParse
                        // leaves iFolderID at 0 when the key is not numeric.
                        Int32.TryParse(xtlExplorer.Selection[0]["GENO_KEY"].ToString(), out iFolderID);
                        oSubmittalTrans.Tag = "Document Submittal";
                        Shared.UIOperations.Load(oSubmittalTrans.Tag, oSubmittalTrans, ref flag);
                        oSubmittalTrans.WindowState = FormWindowState.Normal;
                        oSubmittalTrans.MdiParent = this.MdiParent;
                        // TopMost together with BringToFront keeps the reused submittal form in
                        // front when it is shown again.
                        oSubmittalTrans.TopMost = true;
                        oSubmittalTrans.StartPosition = FormStartPosition.CenterScreen;
                        oSubmittalTrans.iPFolderID = iFolderID;
                        oSubmittalTrans.Show();
                        oSubmittalTrans.BringToFront();
                        RefreshRightClick();
                        break;
                }

                // A Generic add that reaches here came through the correspondence dialog and asks
                // for REG_ALL; every other kind asks for a plain REFRESH. For example, a created
                // CR keeps iReturn at 1 and refreshes, while an opened project sets 0 and skips
                // both.
                if (iReturn == 1)
                {
                    if (oObjects == Shared.Enumerators.Objects.Generic)
                    {
                        // Please note that We did not try to regenerate whole Explorer tree. Rather, We just regenerate the LOB/Generic for the selected node.
                        Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REG_ALL);
                    }
                    else
                    {
                        Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH);
                    }
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddNewItems", this.Name, "Framework");
                }
                catch { }
            }
            finally
            {
                // The personal-folder flag is a form field, so it is cleared here whatever the
                // outcome, keeping the next add from reading a stale value. The grid is then
                // returned to the row focused on entry.
                bIsFromPersonalFolder = false;
                gvObjects.ClearSelection();
                gvObjects.FocusedRowHandle = currFocusedRowHnd;
                gvObjects.SelectRow(currFocusedRowHnd);
            }

        }
        #endregion

        #region "    Manage Project Events" +
        /// <summary>
        /// Handles a project-argument event. A Project opens the order form as an MDI child titled
        /// "Project-" plus the order name and marked as called from WBS. A Transmittal first
        /// disposes any open "Document Transmittal" form, then shows a new one modally for the
        /// given id. Any other object kind does nothing.
        /// </summary>
        private void ShowProjects(object sender, Shared.ToolsProjectArgs oProjectArg)
        {
            int iProjectId = 0;
            bool flag = true;
            string sOrderName = string.Empty;
            Shared.Enumerators.Objects eObType = Shared.Enumerators.Objects.Personal_Folder;

            iProjectId = oProjectArg.iProjectId;
            eObType = oProjectArg.eObType;
            sOrderName = oProjectArg.sOrderName;

            if (eObType == Shared.Enumerators.Objects.Project)
            {
                WorkOrder.frmOrder frmNewOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");
                if (frmNewOrder != null)
                {
                    frmNewOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");
                    // The caption-change handlers are attached to the order form that is actually
                    // shown.
                    frmNewOrder.ChangNameOnOpen += new EventHandler(ChangeFormName);
                    frmNewOrder.ChangNameOnClose += new EventHandler(ChangeFormNameToDefault);
                }
                frmNewOrder.Text = "Project" + "-" + sOrderName;
                frmNewOrder.iProjectId = iProjectId;
                frmNewOrder.iCallFromWBS = 1;
                Shared.UIOperations.Load(frmNewOrder.Text, frmNewOrder, ref flag);
                frmNewOrder.MdiParent = this.MdiParent;
                frmNewOrder.Show();
            }
            else if (eObType == Shared.Enumerators.Objects.Transmittal)
            {
                Shared.UIOperations oTmp = new Shared.UIOperations();
                oTmp.DisposeExistingTransForm("Document Transmittal");
                oTmp = null;

                // iCalledDirectly is set before ShowDialog so the transmittal form starts in its
                // direct-call mode.
                Transmittal.frmTransmittal oTransmittal = new Transmittal.frmTransmittal(ref oTools, iProjectId);
                oTransmittal.StartPosition = FormStartPosition.CenterScreen;
                oTransmittal.iCalledDirectly = 1;
                oTransmittal.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the transmittal with the given id modally, after disposing any open "Document
        /// Transmittal" form so only one stays alive.
        /// </summary>
        private void OpenTransmittal(int iTransID)
        {
            Shared.UIOperations oTmp = new Shared.UIOperations();
            oTmp.DisposeExistingTransForm("Document Transmittal");
            oTmp = null;

            Transmittal.frmTransmittal oTransmittal = new Transmittal.frmTransmittal(ref oTools, iTransID);
            oTransmittal.StartPosition = FormStartPosition.CenterScreen;
            oTransmittal.ShowDialog();
        }

        /// <summary>
        /// Looks up the report file attached to a transmittal and views it. A failed query returns
        /// silently, while a missing file id or a failed View_File throws, so the caller must catch
        /// and show the message.
        /// </summary>
        private void OpenTransmittalReport(int iTransID)
        {
            string sErr = string.Empty;
            int iReportFileID = -1;
            string[] sCommonList = new string[1];
            DataSet oDs = new DataSet();
            int iRet = -1;

            sCommonList[0] = "*,SELECT REPORT_FILE_ID FROM TRANSMITTAL_MST WHERE TRANS_ID = " + iTransID;
            iRet = oTools.GetData(oTools.Native, sCommonList, ref oDs, ref sErr);
            if (iRet != 1) return;
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
            // A DBNull REPORT_FILE_ID becomes an empty string, TryParse fails and iReportFileID
            // drops to 0, which leads to the "not attached" exception below.
            Int32.TryParse(oDs.Tables[0].Rows[0]["REPORT_FILE_ID"].ToString(), out iReportFileID);
            if (iReportFileID > 0)
            {
                iRet = oDocumentTools.View_File(iReportFileID, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);
            }
            else
            {
                throw new Exception("Failed to open report. Report is not attached to transmittal. Please attach report and try again.");
            }
        }

        /// <summary>
        /// Same flow as OpenTransmittalReport, but reading SUBMITTAL_MST by submittal id. A failed
        /// query returns silently, and a missing report or a failed view throws.
        /// </summary>
        private void OpenSubmittalReport(int iSubmittalID)
        {
            string sErr = string.Empty;
            int iReportFileID = -1;
            string[] sCommonList = new string[1];
            DataSet oDs = new DataSet();
            int iRet = -1;

            sCommonList[0] = "*,SELECT REPORT_FILE_ID FROM SUBMITTAL_MST WHERE SUBMITTAL_ID = " + iSubmittalID;
            iRet = oTools.GetData(oTools.Native, sCommonList, ref oDs, ref sErr);
            if (iRet != 1) return;
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
            // Only a positive id is viewed; 0 or a value that does not parse throws the "not
            // attached" message.
            Int32.TryParse(oDs.Tables[0].Rows[0]["REPORT_FILE_ID"].ToString(), out iReportFileID);
            if (iReportFileID > 0)
            {
                iRet = oDocumentTools.View_File(iReportFileID, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);
            }
            else
            {
                throw new Exception("Failed to open report. Report is not attached to submittal. Please attach report and try again.");
            }
        }

        /// <summary>
        /// Returns true only when the level behind the document with the given idoc_id has
        /// CORR_SOURCE 1. A failed query (-1), an empty value or any other number gives false.
        /// </summary>
        private bool IsWrenchCorrespondence(int iObjId)
        {
            DataSet oDtSet_DocDtls = new DataSet();
            string[] sDisp = new String[1];
            string sErr = string.Empty;
            bool bIsWrenchCorre = false;
            int iRet = -1;
            int iCorrSource = -1;

            // The document is joined to its level through geno_key, so the source flag comes from
            // the level record, not from the document itself.
            sDisp[0] = "*,SELECT CORR_SOURCE FROM DP_LEVEL_DOC dpd inner join doc_info di on di.geno_key=dpd.geno_key WHERE di.idoc_id = " + iObjId;
            iRet = oTools.GetData(oTools.Native, sDisp, ref oDtSet_DocDtls, ref sErr);
            if (iRet != -1)
            {
                // Only the first returned row is read. For example, CORR_SOURCE "1" gives true,
                // while "0" or DBNull gives false.
                Int32.TryParse(oDtSet_DocDtls.Tables[0].Rows[0]["CORR_SOURCE"].ToString(), out iCorrSource);
                if (iCorrSource == 1) //1 - Wrench correspondence source
                {
                    bIsWrenchCorre = true;
                }
            }
            return bIsWrenchCorre;
        }
        #endregion
    }
}
